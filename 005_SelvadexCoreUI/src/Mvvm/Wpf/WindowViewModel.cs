namespace Selvadex.Core.UI.Mvvm.Wpf
{
	using System;
	using System.ComponentModel;
	using System.Linq;
	using System.Reflection;
	using System.Windows;
	using System.Windows.Input;
	using Selvadex.Core.UI.Mvvm.Commands;

	/// <summary>
	/// Базовая модель слоя просмотра. Если вы хотите использовать WindowController с автоматическим
	/// выполнением, модель должна быть производной от WindowViewModel.
	/// </summary>
	[Serializable]
	public class WindowViewModel : ViewModel
	{
		#region Constructors

		public WindowViewModel()
			: base(null)
		{
			if (!DesignerProperties.GetIsInDesignMode(new DependencyObject()))
			{
				throw new NotSupportedException("WindowModel constructor supported only for Design time.");
			}
		}

		/// <summary>
		/// Инициализация модели.
		/// </summary>
		public WindowViewModel(IView view)
			: base(view)
		{
		}

		#endregion Constructors

		#region Protected Methods

		protected internal override void UnregisterCommands()
		{
			var props = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(p => typeof(ICommand).IsAssignableFrom(p.PropertyType) && p.CanWrite);
			foreach (var item in props)
			{
				var cmd = item.GetValue(this, null) as Command;
				if (cmd != null)
				{
					cmd.DisposeCommand();
				}
				item.SetValue(this, null, null);
			}
			var fields = this.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(p => typeof(ICommand).IsAssignableFrom(p.FieldType));
			foreach (var item in fields)
			{
				var cmd = item.GetValue(this) as Command;
				if (cmd != null)
				{
					cmd.DisposeCommand();
				}
				item.SetValue(this, null);
			}

			base.UnregisterCommands();
		}

		#endregion Protected Methods
	}

	/// <summary>
	/// Базовая модель слоя просмотра. Если вы хотите использовать WindowController с автоматическим
	/// выполнением, модель должна быть производной от WindowViewModel.
	/// </summary>
	/// <typeparam name="TView">Тип представления для данной модели представления.</typeparam>
	[Serializable]
	public class WindowViewModel<TView> : WindowViewModel
		where TView : IView
	{
		#region Constructors

		public WindowViewModel()
		{
		}

		/// <summary>
		/// Инициализация модели.
		/// </summary>
		public WindowViewModel(TView view)
			: base(view)
		{
		}

		#endregion Constructors

		#region Public Properties

		/// <summary>
		/// Представление, к которому подключена модель.
		/// </summary>
		public new TView View
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (TView)base.View;
			}
		}

		#endregion Public Properties
	}
}
