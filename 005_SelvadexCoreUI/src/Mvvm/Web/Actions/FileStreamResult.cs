using System.IO;
using System.Web;

namespace Selvadex.Core.UI.Mvvm.Web.Actions
{
    /// <summary>
    ///   Enables an implementing controller method to write binary file stream content to the response.
    /// </summary>
    public class FileStreamResult : FileResult
    {
        #region Binary file properties

        /// <summary>
        ///   Gets or sets the binary file stream to send to the 
        ///    response.
        /// </summary>
        /// <value>The binary file stream to send to the response.</value>
        public Stream Stream
        {
            get; set;
        }

        #endregion

        #region Overrides of FileResult

        /// <summary>
        ///   Writes the file.
        /// </summary>
        /// <param name="response"> The response. </param>
        protected override void WriteFile( HttpResponse response )
        {
            var buffer = new byte[4096];
            using ( Stream )
            {
                while ( true )
                {
                    // read the next chunk from the stream
                    int byteCount = Stream.Read( buffer, 0, 4096 );
                    // are we finished?
                    if ( byteCount == 0 )
                    {
                        // make sure the buffer is flushed
                        response.OutputStream.Flush();
                        return;
                    }
                    // send the current buffer to the response
                    response.OutputStream.Write( buffer, 0, byteCount );
                }
            }
        }

        #endregion
    }
}
