using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Mvvm.Wpf.Factories;

namespace Selvadex.Core.UI.Mvvm.Wpf
{
    /// <summary>
    /// Represents a base class for all user control views.
    /// </summary>
    public class UserControlView : UserControl, IWindowView, IWindowViewInternal
    {
        #region Fields
        private readonly WindowViewBaseImpl windowViewBaseImpl;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="UserControlView"/> class.
        /// </summary>
        [Log]
        public UserControlView() : this(true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserControlView"/> class.
        /// </summary>
        protected UserControlView(bool shouldBeInitialized)
        {
            windowViewBaseImpl = new WindowViewBaseImpl();
            if (shouldBeInitialized && !DesignerProperties.GetIsInDesignMode(this))
            {
                DataContext = CreateViewModel();
                windowViewBaseImpl.Initialize(this, (ViewModel)DataContext);
            }
        }
        #endregion

        #region Interface properties
        /// <summary>
        /// Gets a value indicating whether this instance is visible.
        /// </summary>
        bool IWindowView.IsVisible
        {
            get { return IsVisible; }
        }

        /// <summary>
        /// Gets the context of the view.
        /// </summary>
        public IWindowControllerContext Context
        {
            get { return windowViewBaseImpl.Context; }
        }

        /// <summary>
        /// Gets the view model of the view.
        /// </summary>
        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
        }
        #endregion

        #region Interface methods
        /// <summary>
        /// Shows this view.
        /// </summary>
        public virtual void Show()
        {
            Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Shows this view as a modal dialog. It is not available for user control views.
        /// </summary>
        /// <returns>
        /// A <see cref="Nullable{Boolean}"/> value that specifies whether the activity was accepted (true) or canceled (false).
        /// </returns>
        /// <exception cref="InvalidOperationException">Cannot show user control as a dialog.</exception>
        public virtual bool? ShowDialog()
        {
            throw new InvalidOperationException("Cannot show user control as a dialog.");
        }

        /// <summary>
        /// Hides this instance.
        /// </summary>
        public virtual void Hide()
        {
            Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Closes this view. It is not available for user control views.
        /// </summary>
        /// <exception cref="InvalidOperationException">Cannot close user control.</exception>
        public virtual void Close()
        {
            throw new InvalidOperationException("Cannot close user control.");
        }

        /// <summary>
        /// Sets the view model as the context for this view.
        /// </summary>
        public virtual void RefreshModel()
        {
            IViewModel model = ViewModel;
            DataContext = null;
            DataContext = model;
        }

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <returns></returns>
        public MessageBoxResult ShowMessageBox(string messageBoxText)
        {
            return windowViewBaseImpl.ShowMessageBox(messageBoxText);
        }

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <param name="caption">The caption.</param>
        /// <returns></returns>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption)
        {
            return windowViewBaseImpl.ShowMessageBox(messageBoxText, caption);
        }

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="button">The button.</param>
        /// <returns></returns>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button)
        {
            return windowViewBaseImpl.ShowMessageBox(messageBoxText, caption, button);
        }

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="button">The button.</param>
        /// <param name="image">The image.</param>
        /// <returns></returns>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            return windowViewBaseImpl.ShowMessageBox(messageBoxText, caption, button, image);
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
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult)
        {
            return windowViewBaseImpl.ShowMessageBox(messageBoxText, caption, button, image, defaultResult);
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
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            return windowViewBaseImpl.ShowMessageBox(messageBoxText, caption, button, image, defaultResult, options);
        }
        #endregion

        #region Class properties
        /// <summary>
        /// Gets the window controller for this view.
        /// </summary>
        protected IWindowController WindowController
        {
            get { return windowViewBaseImpl.WindowController; }
        }
        #endregion

        #region Class methods
        /// <summary>
        /// Creates the view model for this view.
        /// </summary>
        /// <returns>The new view model for this view.</returns>
        protected virtual IViewModel CreateViewModel()
        {
            throw new NotImplementedException("CreateViewModel() must be implemented by concrete user control type.");
        }
        #endregion

        #region IWindowViewInternal Members
        void IWindowViewInternal.InvokeInUIThread(Delegate method, params object[] args)
        {
            windowViewBaseImpl.InvokeInUIThread(method, args);
        }
        #endregion
    }
}
