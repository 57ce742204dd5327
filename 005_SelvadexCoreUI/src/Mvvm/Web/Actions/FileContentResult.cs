using System.Web;
using Selvadex.Core.Assertion.Attributes;

namespace Selvadex.Core.UI.Mvvm.Web.Actions
{
    /// <summary>
    ///   Enables an implementing controller method to write binary file content to the response.
    /// </summary>
    public class FileContentResult : FileResult
    {
        private byte[] content;

        #region Binary file property

        /// <summary>
        ///   Gets the binary file content to send to the response.
        /// </summary>
        /// <value>The binary file stream.</value>
        public byte[] Content
        {
            get
            {
                return content;
            }

            [Assert]
            set
            {
                content = value;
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
            response.OutputStream.Write( Content, 0, Content.Length );
        }

        #endregion
    }
}
