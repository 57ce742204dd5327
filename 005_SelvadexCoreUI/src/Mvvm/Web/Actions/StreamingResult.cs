using System.IO;
using System.Web;

namespace Selvadex.Core.UI.Mvvm.Web.Actions
{
    /// <summary>
    ///   Enables an implementing controller method to write the output stream to the response.
    /// </summary>
    public class StreamingResult : FileResult
    {
        #region File content properties

        /// <summary>
        ///   Gets the output stream of the response to send content to.
        /// </summary>
        /// <value>The output stream of the response.</value>
        public Stream OuptutStream
        {
            get
            {
                return HttpContext.Current.Response.OutputStream;
            }
        }

        #endregion

        #region Overrides of FileResult

        /// <summary>
        ///   Writes the file.
        /// </summary>
        /// <param name="response"> The response. </param>
        protected override void WriteFile( HttpResponse response )
        {
            // do nothing
        }

        #endregion
    }
}
