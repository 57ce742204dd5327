/*
 * This IOException subclass adds no members. Its constructors pass a message, an HRESULT, an inner
 * exception or serialization data straight to IOException.
 */
namespace Selvadex.Core.Net.Mail.Exceptions
{
    using System.IO;
    using System.Runtime.Serialization;

	/// <summary>
	/// Represents the exceptions that are thrown when I/O error occurs.
	/// </summary>
	public class MimeIOException : IOException
	{
        /// <summary>
        /// This is the protected serialization constructor, used when an instance is deserialized.
        /// </summary>
        protected MimeIOException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public MimeIOException(string message)
            : base(message)
        {
        }

        public MimeIOException(string message, int hresult) : base(message, hresult)
        {
        }

        public MimeIOException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }
}
