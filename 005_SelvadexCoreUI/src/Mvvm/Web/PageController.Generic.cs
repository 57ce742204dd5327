/*
 * Narrows the page controller to one view type: CurrentView and View() return the context's
 * current view cast to TPageView, and a current view of another type throws InvalidCastException
 * when read.
 */
namespace Selvadex.Core.UI.Mvvm.Web
{
	public abstract class PageController<TPageView> : PageController
		where TPageView : IPageView
	{
		#region Constructors and Destructors

		protected PageController()
		{
		}

		protected PageController(IPageControllerContext context)
			: base(context)
		{
		}

		#endregion Constructors and Destructors

		#region Protected Properties

		protected TPageView CurrentView
		{
			get { return (TPageView)Context.CurrentView; }
		}

		protected Actions.ViewResult<TPageView> View()
		{
			return new Actions.ViewResult<TPageView>((TPageView)Context.CurrentView);
		}

		#endregion Protected Properties
	}
}
