namespace Selvadex.Core.UI.Mvvm.Web.Actions
{
    /// <summary>
    /// Result navigates to the view of type <see cref="IPageView{TPageView}"/>
    /// </summary>
    /// <typeparam name="TPageView">type of page view</typeparam>
    public class ViewResult<TPageView> : ViewResult
          where TPageView : IPageView
    {
        #region Constructors

        public ViewResult( TPageView view )
            : base( view )
        {

        }

        #endregion

        #region View properties

        /// <summary>
        /// View properties
        /// </summary>
        public new TPageView View
        {
            get
            {
                return (TPageView) base.View;
            }
        }
        #endregion
    }
}
