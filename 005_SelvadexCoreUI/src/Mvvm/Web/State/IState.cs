/*
 * Declares how a view model is loaded from and saved to either page view state or a page
 * controller context.
 */
namespace Selvadex.Core.UI.Mvvm.Web.State
{
    public interface IState
    {
        /// <summary>
        /// Returns a view model rather than filling the given one, so callers should use the
        /// result.
        /// </summary>
        IViewModel LoadFromViewState(IViewModel viewModel, PageView pageView);
        void SaveToViewState(IViewModel viewModel, PageView pageView);
        IViewModel LoadState(IViewModel viewModel, IPageControllerContext context);
        void SaveState(IViewModel viewModel, IPageControllerContext context);
    }
}
