/*
 * Sets up MVVM for a WPF application. It replaces the shared MvvmInitializer instance with one
 * built from the given controller assemblies and installs the global controller and view
 * factories. The shorter Initialize overloads fill in DefaultControllerFactory and
 * DefaultWindowViewFactory for the views assembly, then funnel into the two full overloads.
 * Initialize must run before any WindowView is built, because window construction asks
 * WindowControllerFactory.Factory for a controller and the default factory searches the registered
 * controller types.
 */
namespace Selvadex.Core.UI.Mvvm.Wpf
{
	using System.Reflection;
	using Selvadex.Core.UI.Mvvm.Wpf.Factories;

	/// <summary>
	/// Запуск MVVM для WPF приложения.
	/// </summary>
	public class WpfInitializer : MvvmInitializer
	{
		protected WpfInitializer(params Assembly[] controllersAssemblies)
			: base(controllersAssemblies)
		{
		}
		
		public static new WpfInitializer Instance
		{
			get
			{
				// The cast throws InvalidCastException if the shared instance was created by a
				// different MvvmInitializer subclass.
				return (WpfInitializer)MvvmInitializer.Instance;
			}
		}

		public static void Initialize(Assembly controllersAssembly, Assembly viewsAssembly)
		{
			Initialize(controllersAssembly, new DefaultControllerFactory(), new DefaultWindowViewFactory(viewsAssembly));
		}

		public static void Initialize(
			Assembly controllersAssembly,
			Assembly viewsAssembly,
			IWindowControllerFactory windowControllerFactory)
		{
			Initialize(controllersAssembly, windowControllerFactory, new DefaultWindowViewFactory(viewsAssembly));
		}

		public static void Initialize(Assembly controllersAssembly, IWindowViewFactory viewFactory)
		{
			Initialize(controllersAssembly, new DefaultControllerFactory(), viewFactory);
		}

		public static void Initialize(Assembly[] controllersAssemblies, IWindowViewFactory viewFactory)
		{
			Initialize(controllersAssemblies, new DefaultControllerFactory(), viewFactory);
		}

		public static void Initialize(Assembly controllersAssembly,
			IWindowControllerFactory windowControllerFactory,
			IWindowViewFactory viewFactory)
		{
			instance = new WpfInitializer(controllersAssembly);
			WindowControllerFactory.Factory = windowControllerFactory;
			WindowViewFactory.Factory = viewFactory;
		}

		public static void Initialize(Assembly[] controllersAssemblies,
			IWindowControllerFactory windowControllerFactory,
			IWindowViewFactory viewFactory)
		{
			instance = new WpfInitializer(controllersAssemblies);
			WindowControllerFactory.Factory = windowControllerFactory;
			WindowViewFactory.Factory = viewFactory;
		}
	}
}
