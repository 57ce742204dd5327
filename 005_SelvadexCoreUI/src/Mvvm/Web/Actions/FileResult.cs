using System.Text;
using System.Web;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;

namespace Selvadex.Core.UI.Mvvm.Web.Actions
{
    /// <summary>
    ///   Represents a base class used to send binary file content to the response.
    /// </summary>
    public abstract class FileResult : ActionResult
    {
        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see 
        ///    cref="FileResult" /> class.
        /// </summary>
        protected FileResult()
        {
            // set the default value of the 'BufferOutput' property
            BufferOutput = true;
        }

        #endregion

        #region File params

        /// <summary>
        ///   Gets or sets the name of the file to be downloaded.
        /// </summary>
        /// <value>The name of the file to be downloaded.</value>
        public string FileDownloadName
        {
            get; set;
        }

        #endregion

        #region Content type property

        /// <summary>
        ///   Gets or sets the content type of the file to be 
        ///    streamed to the response.
        /// </summary>
        /// <value>The content type of the file to be streamed.</value>
        public string ContentType
        {
            get; set;
        }

        #endregion

        #region Content encoding property

        /// <summary>
        ///   Gets or sets the content encoding of the file to be 
        ///    streamed to the response.
        /// </summary>
        /// <value>The content encoding of the file to be streamed.</value>
        public Encoding ContentEncoding
        {
            get; set;
        }

        #endregion

        #region Buffering property

        /// <summary>
        ///   Gets or sets whether to buffer output to the response.
        /// </summary>
        /// <value><c>true</c> if buffer output; otherwise, <c>false</c>.</value>
        public bool BufferOutput
        {
            get; set;
        }

        #endregion

        #region Abstract methods

        /// <summary>
        ///   Writes the file.
        /// </summary>
        /// <param name = "response">The response.</param>
        protected abstract void WriteFile( HttpResponse response );

        #endregion

        #region Overrides of ActionResult
        
        /// <summary>
        /// Executes the result.
        /// </summary>
        /// <param name="inputController">The input controller.</param>
        [Log]
        [Assert]
        public override void ExecuteResult( IInputController inputController )
        {
            // get the HTTP response object
            HttpResponse response = ( ( IPageController )inputController ).Context.HttpContext.Response;

            // set the content disposition value
            if ( !string.IsNullOrEmpty( ContentType ) )
            {
                response.ContentType = ContentType;
            }

            // set the content encoding value
            if ( ContentEncoding != null )
            {
                response.ContentEncoding = ContentEncoding;
            }

            // set the output buffering value
            response.BufferOutput = BufferOutput;

            // let everyone know that we're sending a file
            response.AddHeader( "Content-Disposition", "attachment; filename=" + FileDownloadName );

            // let the derived class do the actual work of writing 
            // the appropriate content to the response
            WriteFile( response );

            // end the response (to cause any buffered output to be sent to the response)
            response.End();
        }

        /// <summary>
        /// Executes the result.
        /// </summary>
        /// <param name="httpContext">The HTTP context.</param>
        [Log]
        [Assert]
        public void ExecuteResult( HttpContext httpContext )
        {
            // get the HTTP response object
            HttpResponse response = httpContext.Response;

            // set the content disposition value
            if ( !string.IsNullOrEmpty( ContentType ) )
            {
                response.ContentType = ContentType;
            }

            // set the content encoding value
            if ( ContentEncoding != null )
            {
                response.ContentEncoding = ContentEncoding;
            }

            // set the output buffering value
            response.BufferOutput = BufferOutput;

            // let everyone know that we're sending a file
            response.AddHeader( "Content-Disposition", "attachment; filename=" + FileDownloadName );

            // let the derived class do the actual work of writing 
            // the appropriate content to the response
            WriteFile( response );

            // end the response (to cause any buffered output to be sent to the response)
            response.End();
        }

        #endregion
    }
}
