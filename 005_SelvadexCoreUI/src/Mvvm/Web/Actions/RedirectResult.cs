/*
 * Redirects the response to a given URL with optional query strings. ExecuteResult clears the
 * protected local session of the current PageView, if there is one. It then calls
 * Response.Redirect with endResponse true, which ends the request. The target comes from
 * CreateUrlWithQueryStrings, which joins Url with the non-null QueryStrings entries.
 */
using System.Collections.Specialized;
using System.Text;

namespace Selvadex.Core.UI.Mvvm.Web.Actions
{
    /// <summary>
    /// Redirects to a new url
    /// </summary>
    public class RedirectResult : ActionResult
    {
        #region Constructors

        public RedirectResult( string url )
        {
            Url = url;
        }

        public RedirectResult( string url, NameValueCollection queryStrings )
        {
            Url = url;
            QueryStrings = queryStrings;
        }
        #endregion

        #region Url property

        /// <summary>
        /// Url
        /// </summary>
        public string Url
        {
            get;
            set;
        }

        #endregion

        #region QueryStrings properties

        /// <summary>
        /// List of uri parameters
        /// </summary>
        public NameValueCollection QueryStrings
        {
            get;
            set;
        }

        #endregion
        
        #region Overrides of ActionResult
        
        /// <summary>
        /// Executes the result.
        /// </summary>
        /// <param name="inputController">The input controller.</param>
        public override void ExecuteResult( IInputController inputController )
        {
            PageView view = ( PageView )( ( IPageController )inputController ).Context.CurrentView;
            // A null current view skips the session cleanup, but a current view of any other type
            // than PageView makes the cast above throw.
            view?.LocalSession.CleanProtectedSession( view.GetType() );
            ( ( IPageController )inputController ).Context.HttpContext.Response.Redirect( this.CreateUrlWithQueryStrings(), true );
        }

        #endregion
        
        /// <summary>
        /// Creates url with params
        /// </summary>
        /// <returns></returns>
        protected string CreateUrlWithQueryStrings()
        {
            // With no query strings the Url is returned exactly as given.
            if ( QueryStrings == null || QueryStrings.Count == 0 )
            {
                return Url;
            }
            var sb = new StringBuilder( Url );
            sb.Append( "?" );
            var started = false;
            // Keys are appended unescaped and only values go through EscapeDataString. For
            // example, Url "/list" with {q:"a&b", page:"2"} gives "/list?q=a%26b&page=2". A key
            // holding several values reads back comma-joined, so the comma is escaped as %2C.
            foreach ( string key in QueryStrings.Keys )
            {
                if ( QueryStrings[key] != null )
                {
                    if ( started )
                    {
                        sb.Append( "&" );
                    }
                    sb.AppendFormat( "{0}={1}", key, System.Uri.EscapeDataString( QueryStrings[key] ) );
                    started = true;
                }
            }
            // Strips the trailing "?" when every value was null and nothing was appended.
            return sb.ToString().TrimEnd( '?' );
        }
    }
}
