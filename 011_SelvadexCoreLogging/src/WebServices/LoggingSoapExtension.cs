using System;
using System.IO;
using System.Text;
using System.Web.Services.Protocols;
using Selvadex.Core.IO;

namespace Selvadex.Core.Logging.WebServices {
	/// <summary>
	/// Soap extension that logs the complete soap message content.
	/// </summary>
	public class LoggingSoapExtension : SoapExtension {
		/// <summary>
		/// Created once, from whichever service is set when this type is first initialized. A later
		/// Service swap does not replace this logger object.
		/// </summary>
		private static readonly object log = LoggingService.Service.CreateLogger(typeof(LoggingSoapExtension));

	    public const long MAX_LOG_MESSAGE_LENGTH = 5 * 1024 * 1024; // 5M

		private RepeatableStream newStream;

		/// <summary>
		/// Handles the chaining of the incoming or outgoing message into a log producing stream.
		/// </summary>
		/// <param name="stream">The incoming message, that should be logged.</param>
		/// <returns>An artificial incoming stream with logging abilities.</returns>
		public override Stream ChainStream(Stream stream) {
			// The wrapper is kept so that later stages of the same message can read back the bytes
			// that passed through it.
			return newStream = new RepeatableStream(stream);
		}

		/// <summary>
		/// Empty.
		/// </summary>
		/// <param name="methodInfo">Is ignored.</param>
		/// <param name="attribute">Is ignored.</param>
		/// <returns>Always null.</returns>
		public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute) {
			return null;
		}

		/// <summary>
		/// Empty.
		/// </summary>
		/// <param name="serviceType">Is ignored.</param>
		/// <returns>Always returns null.</returns>
		public override object GetInitializer(Type serviceType) {
			return null;
		}

		/// <summary>
		/// Empty.
		/// </summary>
		/// <param name="initializer">Is ignored.</param>
		public override void Initialize(object initializer) {
		}

		/// <summary>
		/// Called by the WebService attribute on each web service call.
		/// If logging is enabled, determines the incoming or outgoing
		/// stage and prepares the logging appropriately.
		/// </summary>
		public override void ProcessMessage(SoapMessage message) {
            // Only the two stages where raw bytes exist are logged. Any other stage value throws.
            switch(message.Stage)
            {
                case SoapMessageStage.AfterSerialize:
                    WriteOutput(message);
                    break;
                case SoapMessageStage.BeforeDeserialize:
                    WriteInput(message);
                    break;
                case SoapMessageStage.BeforeSerialize:
                    // nothing to do
                    break;
                case SoapMessageStage.AfterDeserialize:
                    // nothing to do
                    break;
                default:
                    throw new SystemException("Invalid SOAP stage within extension.");
            }
        }

        /// <summary>
        /// Logs outgoing messages.
        /// </summary>
        /// <param name="message">The originating soap message.</param>
        protected void WriteOutput(SoapMessage message)
        {
            if (LoggingService.Service.IsDebugEnabled(log))
            {
		        // After serialization, a server is sending its response and a client is sending
		        // its request.
		        string prefix = (message is SoapServerMessage) ? "RESPONSE" : "REQUEST";
		        // Rewinds TempStream so that reading starts at the first byte.
		        newStream.TempStream.Seek(0, SeekOrigin.Begin);

                using (StreamReader reader = new StreamReader(newStream.TempStream, new UTF8Encoding(false)))
                {
				    LoggingService.Service.DebugFormat(log, "{0}\n{1}", prefix, reader.ReadToEnd());
                }
		    }
        }

        /// <summary>
        /// Logs incoming messages.
        /// </summary>
        /// <param name="message">The originating soap message.</param>
        protected void WriteInput(SoapMessage message)
        {
            if(LoggingService.Service.IsDebugEnabled(log))
            {
		        // Before deserialization, a client is receiving a response and a server is
		        // receiving a request.
		        string prefix = (message is SoapClientMessage) ? "RESPONSE" : "REQUEST";

                using (StreamReader reader = new StreamReader(newStream, new UTF8Encoding(false)))
                {
				    LoggingService.Service.DebugFormat(log, "{0}\n{1}", prefix, reader.ReadToEnd());
                }
		    }
		    // Runs whether or not debug logging is on. It rewinds so that reading resumes from the
		    // first byte.
		    newStream.RepeatedReading = true;
		    newStream.Seek(0, SeekOrigin.Begin);
        }
    }
}
