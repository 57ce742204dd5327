using Selvadex.Core.Assertion.Attributes;

namespace Selvadex.Core.Logging.ObjectLogFormatters
{
	/// <summary>
	/// Provides a log formatter that uses a custom log function to
	/// convert a specific .NET type into a suitable form for a structured
	/// log message.
	/// </summary>
	public class DelegateLogFormatter : IObjectLogFormatter
	{
		#region LogHandler (delegate)

		/// <summary>
		/// The prototype of the function for converting a specific .NET object type
		/// into a log text segment.
		/// </summary>
		/// <param name="o">The object to log.</param>
		/// <returns>The string of the object that will appear in the log message.</returns>
		public delegate string LogHandler(object o);

		#endregion

		/// <summary>
		/// Creates a log formatter instance that uses the provided <c>LogHandler</c> function
		/// to convert a specific .NET type to a suitable form for a structured log message.
		/// </summary>
		/// <param name="handler">The log message generating function.</param>
		[Assert]
		public DelegateLogFormatter(LogHandler handler) {
			// The handler is kept for the formatter's lifetime and called on every Log.
			this.handler = handler;
		}

		#region IObjectLogFormatter Members

		/// <summary>
		/// Converts the specified object to a log string term.
		/// </summary>
		/// <param name="o">The object.</param>
		/// <returns>The final string of this object that should appear in a log message.</returns>
		public string Log(object o) {
			// Unlike DefaultObjectLogFormatter, null is passed to the handler as is, so the
			// handler must accept it. Its result is logged verbatim.
			return handler(o);
		}

		#endregion

		#region Private members

		private readonly LogHandler handler;

		#endregion
	}
}
