namespace Selvadex.Core.UI.Mvvm.Wpf
{
	using System;
	using System.Windows;

	/// <summary>
	/// Контекст окна для контроллеров.
	/// </summary>
	public class WindowControllerContext : IWindowControllerContext
	{
		#region Private Fields

		private readonly IWindowView currentVieww;

		#endregion Private Fields

		#region Constructors

		/// <summary>
		/// Инициализация контекста представления окна.
		/// </summary>
		/// <param name="currentVieww">Представление, для которого создаётся контекст.</param>
		public WindowControllerContext(IWindowView currentVieww)
		{
			this.currentVieww = currentVieww;
		}

		#endregion Constructors

		#region IWindowControllerContext Members

		#region Public Properties

		/// <summary>
		/// Представление, для которого был создан контекст.
		/// </summary>
		public IView CurrentView
		{
			get
			{
				return this.currentVieww;
			}
		}

		#endregion Public Properties

		#region Public Methods

		public void InvokeInUIThread(Delegate method, params object[] args)
		{
			((IWindowViewInternal)this.CurrentView).InvokeInUIThread(method, args);
		}

		#endregion Public Methods

		#endregion IWindowControllerContext Members
	}
}
