using System;

namespace Selvadex.Core.Logging {
	/// <summary>
	/// Base class for exceptions that may be thrown by the Logging Service.
	/// </summary>
	[Serializable]
	public class LoggingException : ApplicationException {
		/// <summary>
		/// Initializes a new instance of the <see cref="LoggingException"/> class with a message.
		/// </summary>
		/// <param name="message">The message, which describes the reason for the Exception.</param>
		public LoggingException(string message) : base(message) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LoggingException"/> class with a message
		/// and a reference to an inner exception.
		/// </summary>
		/// <param name="message">The message, which describes the reason for the Exception.</param>
		/// <param name="innerException">The inner exception.</param>
		public LoggingException(string message, Exception innerException) : base(message, innerException) {
		}
	}
}
