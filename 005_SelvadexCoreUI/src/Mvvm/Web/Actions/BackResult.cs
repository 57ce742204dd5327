/*
 * Sends the browser back one page in history. ExecuteResult takes the current PageView from the
 * page controller's context and asks its view model for the previous history item. It makes that
 * item current, clears the protected session for the view type and turns off saving to history. It
 * then redirects to the item's view URL rebuilt with its query strings. The controller must be an
 * IPageController and the current view a PageView, or the casts throw.
 */
using System.Text;
using Selvadex.Core.UI.Mvvm.Web.Factories;

namespace Selvadex.Core.UI.Mvvm.Web.Actions
{
    /// <summary>
    /// Used to rget back in history
    /// </summary>
    public class BackResult : ActionResult
    {
        #region Overrides of ActionResult

        /// <summary>
        /// Executes the result.
        /// </summary>
        /// <param name="inputController">The input Controller.</param>
        public override void ExecuteResult( IInputController inputController )
        {
            PageView view = ( PageView )( ( IPageController )inputController ).Context.CurrentView;
            HistoryItem historyItem = ( ( IViewModelInternal )view.ViewModel ).GetPreviousHistoryItem();
            // An empty history throws PageHistoryException instead of redirecting.
            if ( historyItem == null )
            {
                throw new PageHistoryException( "There is no item in the history page." );
            }
            // These state changes come before the redirect because Redirect with endResponse true
            // ends the request, so no line after it runs.
            view.CurrentHistoryItem = historyItem;
            view.LocalSession.CleanProtectedSession( view.GetType() );
            view.SaveToHistoryAllowed = false;
            ( ( IPageController )inputController ).Context.HttpContext.Response.Redirect( this.CreateUrlWithQueryStrings( historyItem ), true );
        }

        #endregion

        /// <summary>
        /// Creates url with params
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        protected string CreateUrlWithQueryStrings( HistoryItem item )
        {
            string url = PageViewFactory.Factory.GetViewUrl( item.ViewType );
            // A missing or empty query string collection yields the bare view URL.
            if ( item.QueryStrings == null || item.QueryStrings.Count == 0 )
            {
                return url;
            }
            var sb = new StringBuilder( url );
            sb.Append( "?" );
            var started = false;
            foreach ( string key in item.QueryStrings.Keys )
            {
                // Null values are skipped, and both key and value are escaped, the value via
                // ToString. For example, {a:"x y", b:null, c:1} gives url?a=x%20y&c=1.
                if ( item.QueryStrings[key] != null )
                {
                    if ( started )
                    {
                        sb.Append( "&" );
                    }
                    sb.AppendFormat( "{0}={1}", System.Uri.EscapeDataString( key ), System.Uri.EscapeDataString( item.QueryStrings[key].ToString() ) );
                    started = true;
                }
            }
            // Removes the lone "?" left when every value was null.
            return sb.ToString().TrimEnd( '?' );
        }
    }
}
