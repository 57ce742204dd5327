/*
 * Hosts a WPF window whose construction wires up its view model and controller through
 * WindowViewBaseImpl. The window builds its view model via the overridable CreateViewModel.
 * Initialize then wraps the window in a WindowControllerContext, gets a controller from the global
 * WindowControllerFactory by the window's runtime type, initializes it with that context, and lets
 * the view model register commands through a controller proxy. Unhandled dispatcher exceptions go
 * to the controller's Error action while the window lives. Closing the window unregisters
 * commands, disposes the controller and drops both references.
 */
namespace Selvadex.Core.UI.Mvvm.Wpf
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using Selvadex.Core.Logging;
	using Selvadex.Core.Logging.Attributes;
	using Selvadex.Core.UI.Mvvm.Wpf.Factories;

	/// <summary>
	/// Слой просмотра сообщений.
	/// </summary>
	public class WindowView : Window, IWindowView, IWindowViewInternal
	{
		#region Private Fields

		private readonly WindowViewBaseImpl windowViewBaseImpl;

		#endregion Private Fields

		#region Constructors

		/// <summary>
		/// Инициализация слоя просмотра.
		/// Создаётся модель представления и устанавливается в DataContext,
		/// затем создаётся и инициализируется контроллер окна.
		/// </summary>
		[LogAttribute]
		public WindowView()
		{
			this.windowViewBaseImpl = new WindowViewBaseImpl();
			this.DataContext = this.CreateViewModel();
			// Runs only after DataContext is set, because the helper receives that view model cast
			// to ViewModel. CreateViewModel must therefore return a ViewModel subclass, or the
			// cast throws and construction fails.
			this.windowViewBaseImpl.Initialize(this, (ViewModel)this.DataContext);
		}
		#endregion Constructors

		#region IWindowView Members

		#region Public Properties

		/// <summary>
		/// Контекст, связанный со слоем просмотра.
		/// </summary>
		public IWindowControllerContext Context
		{
			get
			{
				return this.windowViewBaseImpl.Context;
			}
		}

		/// <summary>
		/// Модель слоя просмотра.
		/// </summary>
		public IViewModel ViewModel
		{
			get
			{
				return this.windowViewBaseImpl.ViewModel;
			}
		}

		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Отобразить данный слой просмотра.
		/// </summary>
		public new void Show()
		{
			base.Show();
			// Activate after Show brings an already open window to the foreground as well as a
			// newly shown one.
			this.Activate();
		}

		/// <summary>
		/// Обновить данные на слое просмотра.
		/// </summary>
		public void RefreshModel()
		{
			IViewModel vm = this.ViewModel;
			// Assigning the same object to DataContext raises no change, so it is cleared first to
			// make every binding re-read the view model.
			this.DataContext = null;
			this.DataContext = vm;
		}

		#endregion Public Methods

		public MessageBoxResult ShowMessageBox(string messageBoxText)
		{
			return this.windowViewBaseImpl.ShowMessageBox(messageBoxText);
		}

		public MessageBoxResult ShowMessageBox(string messageBoxText, string caption)
		{
			return this.windowViewBaseImpl.ShowMessageBox(messageBoxText, caption);
		}

		public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button)
		{
			return this.windowViewBaseImpl.ShowMessageBox(messageBoxText, caption, button);
		}

		public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage image)
		{
			return this.windowViewBaseImpl.ShowMessageBox(messageBoxText, caption, button, image);
		}

		public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult)
		{
			return this.windowViewBaseImpl.ShowMessageBox(messageBoxText, caption, button, image, defaultResult);
		}

		public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult, MessageBoxOptions options)
		{
			return this.windowViewBaseImpl.ShowMessageBox(messageBoxText, caption, button, image, defaultResult, options);
		}

		#endregion IWindowView Members

		#region IWindowViewInternal Members

		#region Public Methods

		void IWindowViewInternal.InvokeInUIThread(Delegate method, params object[] args)
		{
			this.windowViewBaseImpl.InvokeInUIThread(method, args);
		}

		#endregion Public Methods

		#endregion IWindowViewInternal Members

		#region Protected Properties

		protected IWindowController WindowController
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.windowViewBaseImpl.WindowController;
			}
		}

		#endregion Protected Properties

		#region Protected Methods

		/// <summary>
		/// Every concrete window must override this, because the base version throws and so aborts
		/// the constructor.
		/// </summary>
		protected virtual IViewModel CreateViewModel()
		{
			throw new NotImplementedException("CreateViewModel() must be implemented by concrete window type.");
		}

		#endregion Protected Methods

		bool IWindowView.IsVisible
		{
			get
			{
				return this.IsVisible;
			}
		}

		bool? IWindowView.ShowDialog()
		{
			return this.ShowDialog();
		}

		void IWindowView.Hide()
		{
			this.Hide();
		}

		void IWindowView.Close()
		{
			// Closing raises Window.Closed, which the helper uses to tear down the view model's
			// commands and the controller.
			this.Close();
		}
	}

	public class WindowViewBaseImpl
	{
		#region Private Fields

		private ContentControl window;
		private ViewModel viewModel;
		/// <summary>
		/// One logger is shared by all helper instances and is used only by HandleException.
		/// </summary>
		private static readonly object log = LoggingService.Service.CreateLogger(typeof(WindowViewBaseImpl));
		private WindowControllerContext context;
		private IWindowController windowController;

		#endregion Private Fields

		#region Public Properties

		public IWindowControllerContext Context
		{
			get
			{
				return this.context;
			}
		}

		public ViewModel ViewModel
		{
			get
			{
				return this.viewModel;
			}
		}

		public IWindowController WindowController
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.windowController;
			}
		}

		#endregion Public Properties

		#region Public Methods

		[LogAttribute]
		public void Initialize(ContentControl window, ViewModel viewModel)
		{
			this.window = window;
			this.viewModel = viewModel;

			if (this.window is Window && Application.Current != null)
			{
				// Removing before adding keeps at most one subscription of this helper's handler,
				// even if Initialize runs twice. Content controls that are not a Window never
				// subscribe.
				Application.Current.DispatcherUnhandledException -= this.HandleException;
				Application.Current.DispatcherUnhandledException += this.HandleException;
			}

			// View model initialization is deferred to WPF's Initialized event rather than run
			// here.
			this.window.Initialized += this.WindowView_Initialized;
			if (this.window is Window)
			{
				((Window)this.window).Closed += this.WindowView_Closed;
			}

			this.context = new WindowControllerContext((IWindowView)this.window);
			// The controller is chosen by the window's runtime type, so each window subclass gets
			// its own controller. The context passed to it lets controller results reach this
			// window as CurrentView.
			this.windowController = this.CreateWindowController();
			((InputController)this.windowController).Initialize(this.context);

			((IViewModelInternal)viewModel).RegisterCommands(ActionRecorder.CreateControllerProxy(this.windowController));
		}

		public MessageBoxResult ShowMessageBox(string messageBoxText)
		{
			return MessageBox.Show(messageBoxText);
		}

		public MessageBoxResult ShowMessageBox(string messageBoxText, string caption)
		{
			return MessageBox.Show(messageBoxText, caption);
		}

		public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button)
		{
			return MessageBox.Show(messageBoxText, caption, button);
		}

		public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage image)
		{
			return MessageBox.Show(messageBoxText, caption, button, image);
		}

		public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult)
		{
			return MessageBox.Show(messageBoxText, caption, button, image, defaultResult);
		}

		public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult, MessageBoxOptions options)
		{
			return MessageBox.Show(messageBoxText, caption, button, image, defaultResult, options);
		}

		public void InvokeInUIThread(Delegate method, params object[] args)
		{
			// BeginInvoke queues the delegate at Normal priority and returns without waiting. The
			// two branches pick the Dispatcher overload with or without an argument array.
			if (args == null || args.Length == 0)
			{
				this.window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, method);
			}
			else
			{
				this.window.Dispatcher.BeginInvoke(method, System.Windows.Threading.DispatcherPriority.Normal, args);
			}
		}

		#endregion Public Methods

		#region Protected Methods

		protected virtual IWindowController CreateWindowController()
		{
			// For a window of type MainWindow, DefaultControllerFactory looks for a controller
			// named MainWindowController.
			return WindowControllerFactory.Factory.GetWindowController(this.window.GetType());
		}

		#endregion Protected Methods

		#region Private Methods

		protected virtual void HandleException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
		{
			// DispatcherUnhandledException is raised application-wide, so handlers of windows on
			// another dispatcher ignore the event.
			if (e.Dispatcher != this.window.Dispatcher)
			{
				return;
			}

			if (LoggingService.Service.IsErrorEnabled(WindowViewBaseImpl.log))
			{
				LoggingService.Service.Error(WindowViewBaseImpl.log, "Unhandled error occured:", e.Exception);
			}

			// After Closed the controller is null, so the exception is left unhandled.
			if (this.WindowController == null)
			{
				e.Handled = false;
				return;
			}

			// Several windows on one dispatcher each receive the event. Once one of them has
			// handled it, the rest only log it.
			if (!e.Handled)
			{
				try
				{
					// The controller turns the exception into an ActionResult, which is executed
					// against the same controller. A null result still marks the exception
					// handled.
					ActionResult ar = this.WindowController.Error(e.Exception);
					if (ar != null)
					{
						ar.ExecuteResult(this.WindowController);
					}
					e.Handled = true;
				}
				catch (Exception ex)
				{
					// If the handling code rethrew the original exception, it is not logged a
					// second time. In every failure path the exception stays unhandled, so WPF's
					// default behaviour applies.
					if (ex != e.Exception)
					{
						if (LoggingService.Service.IsFatalEnabled(WindowViewBaseImpl.log))
						{
							LoggingService.Service.Error(WindowViewBaseImpl.log, "Error occured during handling another exception:", ex);
						}
					}
					e.Handled = false;
				}
			}
		}

		private void WindowView_Initialized(object sender, EventArgs e)
		{
			((IViewModelInternal)this.viewModel).Initialize();
		}

		private void WindowView_Closed(object sender, EventArgs e)
		{
			((IViewModelInternal)this.viewModel).UnregisterCommands();
			((InputController)this.windowController).Dispose();
			// These are cleared after disposal so the helper holds no reference to the closed
			// controller or its context.
			this.context = null;
			this.windowController = null;

			if (Application.Current != null)
			{
				// Unsubscribing from the application event lets the application drop its reference
				// to this helper.
				Application.Current.DispatcherUnhandledException -= this.HandleException;
			}
		}

		#endregion Private Methods
	}
}
