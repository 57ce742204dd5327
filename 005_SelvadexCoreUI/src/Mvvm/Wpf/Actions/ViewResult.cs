/*
 * Action result that shows a WPF window view. When executed, it can first reset the data context
 * to refresh the bindings. It then shows the view if forced, or if the view is not already the
 * controller's current view. It opens as a modal dialog when requested and the window is not yet
 * visible.
 */
using System;
using System.Windows;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;

namespace Selvadex.Core.UI.Mvvm.Wpf.Actions
{
	public class ViewResult : ActionResult
	{
		#region Fields

		private readonly IWindowView view;

		private readonly Boolean asDialog;
		private readonly Boolean forceShow;

		#endregion Fields

		#region Constructors and Destructors

		[Assert]
		public ViewResult(IWindowView view, Boolean asDialog = false, Boolean forceShow = false, Boolean rebindData = false)
		{
			this.view = view;
			this.asDialog = asDialog;
			this.forceShow = forceShow;
			this.RebindData = rebindData;
		}

		#endregion Constructors and Destructors

		#region Public Properties

		public IWindowView View
		{
			get { return view; }
		}

		public Boolean AsDialog
		{
			get { return asDialog; }
		}

		public Boolean ForceShow
		{
			get { return forceShow; }
		}

		public Boolean RebindData { get; private set; }

		#endregion Public Properties

		#region Public Methods

		[Assert]
		[Log]
		public override void ExecuteResult(IInputController inputController)
		{
			if (RebindData)
			{
				var viewElement = view as FrameworkElement;

				if (viewElement != null)
				{
					// Setting DataContext to null and back makes WPF re-evaluate the element's
					// bindings, even though the object is the same.
					Object dataContext = viewElement.DataContext;
					viewElement.DataContext = null;
					viewElement.DataContext = dataContext;
				}
			}

			if (ForceShow || !Object.ReferenceEquals(view, inputController.Context.CurrentView))
			{
				// ShowDialog throws on a window that is already visible, so a visible window falls
				// back to Show.
				if (AsDialog && !view.IsVisible)
				{
					ShowAsDialog();
				}
				else
				{
					view.Show();
				}
			}
		}

		protected virtual void ShowAsDialog()
		{
			view.ShowDialog();
		}

		#endregion Public Methods
	}
}
