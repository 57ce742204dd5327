using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Mvvm.Wpf.Factories;

namespace Selvadex.Core.UI.Mvvm.Wpf
{
    /// <summary>
    /// Represents a base class for all custom window views.
    /// </summary>
    public abstract class CustomWindowView : DependencyObject, IWindowView, IWindowViewInternal
    {
        #region Fields
        private readonly IViewModel viewModel;
        private WindowControllerContext context;
        private IWindowController windowController;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomWindowView"/> class.
        /// </summary>
        [Log]
        protected CustomWindowView()
        {
            context = new WindowControllerContext(this);
            viewModel = CreateViewModel();
            windowController = CreateWindowController();
            ((InputController)windowController).Initialize(context);
            ((IViewModelInternal)ViewModel).RegisterCommands(ActionRecorder.CreateControllerProxy(windowController));
        }
        #endregion

        #region Interface properties
        /// <summary>
        /// Gets a value indicating whether this instance is visible.
        /// </summary>
        public abstract bool IsVisible { get; }

        /// <summary>
        /// Gets the view model.
        /// </summary>
        public IViewModel ViewModel
        {
            get { return viewModel; }
        }

        /// <summary>
        /// Gets the context of the view.
        /// </summary>
        public IWindowControllerContext Context
        {
            get { return context; }
        }
        #endregion

        #region Interface methods
        /// <summary>
        /// Shows this view.
        /// </summary>
        public abstract void Show();

        /// <summary>
        /// Shows this view as a modal dialog.
        /// </summary>
        /// <returns>
        /// A <see cref="Nullable{Boolean}"/> value that specifies whether the activity was accepted (true) or canceled (false).
        /// </returns>
        public abstract bool? ShowDialog();

        /// <summary>
        /// Hides this instance.
        /// </summary>
        public abstract void Hide();

        /// <summary>
        /// Closes this view.
        /// </summary>
        public virtual void Close()
        {
            if (ViewModel != null)
                ((IViewModelInternal)ViewModel).UnregisterCommands();
            if (windowController != null)
                ((InputController)windowController).Dispose();

            context = null;
            windowController = null;
        }

        /// <summary>
        /// Sets the view model as the context for this view.
        /// </summary>
        public abstract void RefreshModel();

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <returns></returns>
        public virtual MessageBoxResult ShowMessageBox(string messageBoxText)
        {
            return MessageBox.Show(messageBoxText);
        }

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <param name="caption">The caption.</param>
        /// <returns></returns>
        public virtual MessageBoxResult ShowMessageBox(string messageBoxText, string caption)
        {
            return MessageBox.Show(messageBoxText, caption);
        }

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="button">The button.</param>
        /// <returns></returns>
        public virtual MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button)
        {
            return MessageBox.Show(messageBoxText, caption, button);
        }

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="button">The button.</param>
        /// <param name="image">The image.</param>
        /// <returns></returns>
        public virtual MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            return MessageBox.Show(messageBoxText, caption, button, image);
        }


        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="button">The button.</param>
        /// <param name="image">The image.</param>
        /// <param name="defaultResult">The default result.</param>
        /// <returns></returns>
        public virtual MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult)
        {
            return MessageBox.Show(messageBoxText, caption, button, image, defaultResult);
        }

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="button">The button.</param>
        /// <param name="image">The image.</param>
        /// <param name="defaultResult">The default result.</param>
        /// <param name="options">The options.</param>
        /// <returns></returns>
        public virtual MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            return MessageBox.Show(messageBoxText, caption, button, image, defaultResult, options);
        }
        #endregion

        #region Class properties
        /// <summary>
        /// Gets the window controller for this view.
        /// </summary>
        protected IWindowController WindowController
        {
            get { return windowController; }
        }
        #endregion

        /// <summary>
        /// Initializes concrete ViewModel.
        /// </summary>
        protected void InitializeViewModel()
        {
            ((IViewModelInternal)viewModel).Initialize();
        }

        #region Class methods
        /// <summary>
        /// Creates the view model for this view.
        /// </summary>
        /// <returns>The new view model for this view.</returns>
        protected abstract IViewModel CreateViewModel();

        /// <summary>
        /// Creates the window controller for this view.
        /// </summary>
        /// <returns>The window controller.</returns>
        protected virtual IWindowController CreateWindowController()
        {
            return WindowControllerFactory.Factory.GetWindowController(GetType());
        }

        /// <summary>
        /// Executes the specified Action asynchronously on the thread the Dispatcher was constructed on.
        /// </summary>
        /// <param name="method">A delegate to a method that takes parameters of the same number and type that are contained in args.</param>
        /// <param name="args">An array of objects to pass as arguments to the given method. Can be null.</param>
        protected abstract void InvokeInUIThread(Delegate method, params object[] args);
        #endregion

        #region IWindowViewInternal Members
        void IWindowViewInternal.InvokeInUIThread(Delegate method, params object[] args)
        {
            InvokeInUIThread(method, args);
        }
        #endregion
    }
}
