/*
 * Casts the object to an ASP.NET HttpContext, so any other object type throws
 * InvalidCastException, and builds a multi-line log entry. The entry is three separator lines,
 * then host and raw URL, then the user name, then browser name and version.
 */
using System.Text;
using Selvadex.Core.Logging.ObjectLogFormatters;

namespace Selvadex.Core.UI.Mvvm.Logging
{
    /// <summary>
    /// Formats http context request log data
    /// </summary>
    public class HttpContextRequestLogFormatter : IObjectLogFormatter
    {
        #region Implementation of IObjectLogFormatter

        /// <summary>
        /// Logs the specified object.
        /// </summary>
        /// <param name="o">The object.</param>
        /// <returns></returns>
        public string Log( object o )
        {
            var httpContext = ( System.Web.HttpContext )o;
            var sb = new StringBuilder();
            
            sb.AppendLine();
            sb.AppendLine( "=============================================================================================================================" );
            sb.AppendLine( "=============================================================================================================================" );
            sb.AppendLine( "=============================================================================================================================" );

            // The arguments are swapped against their placeholders: {1} takes the host and {0} the
            // raw URL, so the host still prints first.
            sb.AppendFormat( "Host={1}, URL={0}", httpContext.Request.RawUrl, httpContext.Request.Url.Host );
            sb.AppendLine();

            var userName = "<anonymous>";
            // Identity.Name is read only for an authenticated principal, so a missing or
            // unauthenticated user logs as "<anonymous>".
            if ( httpContext.User != null && httpContext.User.Identity.IsAuthenticated )
            {
                userName = httpContext.User.Identity.Name;
            }
            sb.AppendFormat( "User={0}", userName );
            sb.AppendLine();

            // No line break follows the browser line, so whatever the caller appends comes
            // straight after it.
            sb.AppendFormat( "Browser={0} {1}", httpContext.Request.Browser.Browser, httpContext.Request.Browser.Version );
            return sb.ToString();
        }

        #endregion
    }
}
