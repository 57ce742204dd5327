using System;

namespace Selvadex.Core.Logging.Services {
	/// <summary>
	/// Logging Service which performs no logging at all.
	/// </summary>
	public class EmptyLoggingService : ILoggingService {
		#region ILoggingService Members

		/// <summary>
		/// Creates a logger with the specified name.
		/// </summary>
		public object CreateLogger(string loggerName) {
			// Loggers from this service are null. Every member here ignores its logger, so that
			// null is accepted everywhere. The log methods do nothing and never apply format
			// strings, so mismatched format arguments raise no error here.
			return null;
		}

		/// <summary>
		/// Creates a logger for the specified type.
		/// </summary>
		public object CreateLogger(Type type) {
			// Returns the same null logger as the named overload, whatever the type.
			return null;
		}

		/// <summary>
		/// Determines whether debug is enabled for the specified logger.
		/// </summary>
		public bool IsDebugEnabled(object logger) {
			// All five level checks return false, so callers that check first skip building their
			// messages and arguments.
			return false;
		}

		/// <summary>
		/// Determines whether info is enabled for the specified logger.
		/// </summary>
		public bool IsInfoEnabled(object logger) {
			return false;
		}

		/// <summary>
		/// Determines whether warn is enabled for the specified logger.
		/// </summary>
		public bool IsWarnEnabled(object logger) {
			return false;
		}

		/// <summary>
		/// Determines whether error is enabled for the specified logger.
		/// </summary>
		public bool IsErrorEnabled(object logger) {
			return false;
		}

		/// <summary>
		/// Determines whether fatal is enabled for the specified logger.
		/// </summary>
		public bool IsFatalEnabled(object logger) {
			return false;
		}

		/// <summary>
		/// Log a debug message
		/// </summary>
		public void Debug(object logger, string text) {
		}

		/// <summary>
		/// Log a debug message and exception
		/// </summary>
		public void Debug(object logger, string text, Exception e) {
		}

		/// <summary>
		/// Log a formatted debug message.
		/// </summary>
		/// <param name="logger">The logger</param>
		/// <param name="text">The format text.</param>
		/// <param name="args">The format args.</param>
		public void DebugFormat(object logger, string text, params object[] args) {
		}

		/// <summary>
		/// Log an info message
		/// </summary>
		public void Info(object logger, string text) {
		}

		/// <summary>
		/// Log a formatted info message.
		/// </summary>
		/// <param name="logger">The logger</param>
		/// <param name="text">The format text.</param>
		/// <param name="args">The format args.</param>
		public void InfoFormat(object logger, string text, params object[] args) {
		}

		/// <summary>
		/// Log an info message and exception
		/// </summary>
		public void Info(object logger, string text, Exception e) {
		}

		/// <summary>
		/// Log a warning message
		/// </summary>
		public void Warn(object logger, string text) {
		}

		/// <summary>
		/// Log a formatted warning message.
		/// </summary>
		/// <param name="logger">The logger</param>
		/// <param name="text">The format text.</param>
		/// <param name="args">The format args.</param>
		public void WarnFormat(object logger, string text, params object[] args) {
		}

		/// <summary>
		/// Log a warning message and exception
		/// </summary>
		public void Warn(object logger, string text, Exception e) {
		}

		/// <summary>
		/// Log a formatted warning message and exception
		/// </summary>
		public void WarnFormat(object logger, string text, Exception e, params object[] args) {
		}

		/// <summary>
		/// Log an error message
		/// </summary>
		public void Error(object logger, string text) {
		}

		/// <summary>
		/// Log a formatted error message.
		/// </summary>
		/// <param name="logger">The logger</param>
		/// <param name="text">The format text.</param>
		/// <param name="args">The format args.</param>
		public void ErrorFormat(object logger, string text, params object[] args) {
		}

		/// <summary>
		/// Log an error message and exception
		/// </summary>
		public void Error(object logger, string text, Exception e) {
		}

		/// <summary>
		/// Log a formatted error message and exception
		/// </summary>
		public void ErrorFormat(object logger, string text, Exception e, params object[] args) {
		}

		/// <summary>
		/// Log a fatal message
		/// </summary>
		public void Fatal(object logger, string text) {
		}

		/// <summary>
		/// Log a formatted fatal message.
		/// </summary>
		/// <param name="logger">The logger</param>
		/// <param name="text">The format text.</param>
		/// <param name="args">The format args.</param>
		public void FatalFormat(object logger, string text, params object[] args) {
		}

		/// <summary>
		/// Log a fatal message and exception
		/// </summary>
		public void Fatal(object logger, string text, Exception e) {
		}

		/// <summary>
		/// Log a formatted fatal message and exception
		/// </summary>
		public void FatalFormat(object logger, string text, Exception e, params object[] args) {
		}
		#endregion
	}
}
