/*
 * Maps a view type to a window controller instance. An explicit TargetWindowControllerAttribute on
 * the view takes priority. Otherwise a controller name is derived from the view's type name and
 * matched against the controller types registered with MvvmInitializer, and the match is created
 * through its parameterless constructor.
 */
namespace Selvadex.Core.UI.Mvvm.Wpf.Factories
{
	using System;
	using System.Linq;
	using System.Reflection;

	using Selvadex.Core.UI.Mvvm.Exceptions;
	using Selvadex.Core.UI.Mvvm.Wpf.Attributes;

	/// <summary>
	/// Фабрика для создания WindowController.
	/// </summary>
	public class DefaultControllerFactory : IWindowControllerFactory
	{
		#region IWindowControllerFactory Members

		/// <summary>
		/// Создание контроллера окна.
		/// </summary>
		/// <param name="viewType">Тип представления для создаваемого контроллера.</param>
		public IWindowController GetWindowController(Type viewType)
		{
			TargetWindowControllerAttribute targetWindowControllerAttribute = TargetWindowControllerAttribute.GetAttribute(viewType);
			if (targetWindowControllerAttribute != null)
			{
				// InvokeMember with CreateInstance and a null argument array runs the controller
				// type's parameterless constructor. The result must implement IWindowController,
				// or the cast throws.
				return (IWindowController)targetWindowControllerAttribute.ControllerType.InvokeMember(null,
					BindingFlags.CreateInstance, null, null, null);
			}

			var controller = this.CreateController(this.GetDefaultControllerName(viewType), false);
			if (controller == null)
			{
				throw new ControllerFactoryException(String.Format("WindowController for '{0}' View type not found.", viewType.FullName));
			}
			return controller;
		}

		#endregion IWindowControllerFactory Members

		protected string GetDefaultControllerName(Type viewType)
		{
			string viewTypeName = viewType.Name;
			string result;
			// Example: MainWindow becomes MainWindowController, while Settings becomes
			// SettingsWindowController.
			if (viewTypeName.EndsWith("Window"))
			{
				result = String.Format("{0}Controller", viewTypeName);
			}
			else
			{
				result = String.Format("{0}WindowController", viewTypeName);
			}
			return result;
		}

		protected IWindowController CreateController(string controllerName, bool fullName)
		{
			Type controllerType;

			if (fullName)
			{
				controllerType = MvvmInitializer.Instance.GetControllerType(controllerName);
			}
			else
			{
				// Matching ignores case, so mainwindowcontroller finds MainWindowController. If
				// several registered types share that name, the first in enumeration order is
				// used.
				controllerType = MvvmInitializer.Instance.ControllersTypes.FirstOrDefault(
					(Type arg) =>
						(arg.Name.ToUpper() == controllerName.ToUpper())
				);
			}

			if (controllerType == null)
			{
				return null;
			}

			return (IWindowController)controllerType.InvokeMember(
				string.Empty,
				BindingFlags.CreateInstance,
				null,
				null,
				null);
		}
	}
}
