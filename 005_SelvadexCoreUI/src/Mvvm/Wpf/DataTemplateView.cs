using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Mvvm.Wpf.Factories;

namespace Selvadex.Core.UI.Mvvm.Wpf
{
    /// <summary>
    /// Represents a base class for all data template views.
    /// </summary>
    public abstract class DataTemplateView : CustomWindowView
    {
        #region Fields
        private readonly ContentControl contentControl;
        private readonly IWindowView parentView;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DataTemplateView"/> class.
        /// </summary>
        /// <param name="contentControl">The content control.</param>
        /// <param name="parentView">The parent view.</param>
        [Log, Assert]
        protected DataTemplateView(ContentControl contentControl, IWindowView parentView)
        {
            this.contentControl = contentControl;
            this.parentView = parentView;

            if (contentControl.IsInitialized)
                ((IViewModelInternal)ViewModel).Initialize();
            else
                contentControl.Initialized += contentControl_Initialized;

            //если основное окно закрывается, закрываем и частичное
            if (parentView is Window)
                ((Window)parentView).Closed += parentWindow_Closed;
        }
        #endregion

        #region Interface properties
        /// <summary>
        /// Gets a value indicating whether this instance is visible.
        /// </summary>
        public override bool IsVisible
        {
            get
            {
                return ContentControl.Content == ViewModel;
            }
        }
        #endregion

        #region Class properties
        /// <summary>
        /// Gets the content control.
        /// </summary>
        public ContentControl ContentControl
        {
            get { return contentControl; }
        }

        /// <summary>
        /// Gets the parent view.
        /// </summary>
        public IWindowView ParentView
        {
            get { return parentView; }
        }
        #endregion

        public override void Show()
        {
            contentControl.Content = ViewModel;
            contentControl.DataContext = ViewModel;
            contentControl.Visibility = Visibility.Visible;
        }

        public override bool? ShowDialog()
        {
            throw new NotSupportedException(String.Format("ShowDialog() not supported by {0}.", GetType().FullName));
        }

        public override void Hide()
        {
            contentControl.Initialized -= contentControl_Initialized;
            if (contentControl.Content == ViewModel) contentControl.Content = null;
            if (contentControl.DataContext == ViewModel) contentControl.DataContext = null;
            contentControl.Visibility = Visibility.Hidden;
        }

        #region Class methods
        /// <summary>
        /// Closes this view.
        /// </summary>
        public override void Close()
        {
            Window parentWindow = parentView as Window;
            if (parentWindow != null)
                parentWindow.Closed -= parentWindow_Closed;
            Hide();
            base.Close();
        }

        /// <summary>
        /// Sets the view model as the context for this view.
        /// </summary>
        public override void RefreshModel()
        {
            contentControl.DataContext = null;
            contentControl.DataContext = ViewModel;
        }

        /// <summary>
        /// Executes the specified Action asynchronously on the thread the Dispatcher was constructed on.
        /// </summary>
        /// <param name="method">A delegate to a method that takes parameters of the same number and type that are contained in args.</param>
        /// <param name="args">An array of objects to pass as arguments to the given method. Can be null.</param>
        protected override void InvokeInUIThread(Delegate method, params object[] args)
        {
            if (args == null || args.Length == 0)
                ContentControl.Dispatcher.BeginInvoke(method);
            else
                ContentControl.Dispatcher.BeginInvoke(method, args);
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Handles the Initialized event of the contentControl control.
        /// </summary>
        protected void contentControl_Initialized(object sender, EventArgs e)
        {
            ((IViewModelInternal)ViewModel).Initialize();
        }

        /// <summary>
        /// Handles the Closed event of the parentWindow control.
        /// </summary>
        private void parentWindow_Closed(object sender, EventArgs e)
        {
            Close();
        }
        #endregion
    }

    /// <summary>
    /// Represents a base class for all data template views with a specific view model type.
    /// </summary>
    /// <typeparam name="TViewModel">The type of the view model.</typeparam>
    public abstract class DataTemplateView<TViewModel> : DataTemplateView, IWindowView<TViewModel>
        where TViewModel : IViewModel
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DataTemplateView{TViewModel}"/> class.
        /// </summary>
        /// <param name="contentControl">The content control.</param>
        /// <param name="parentView">The parent view.</param>
        protected DataTemplateView(ContentControl contentControl, IWindowView parentView)
            : base(contentControl, parentView)
        {
        }
        #endregion

        #region Interface properties
        /// <summary>
        /// Gets the view model.
        /// </summary>
        public new TViewModel ViewModel
        {
            get { return (TViewModel)base.ViewModel; }
        }
        #endregion
    }
}
