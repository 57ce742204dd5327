using System;

namespace Selvadex.Core.Logging.Helpers
{
    /// <summary>
    /// Extension methods to provide easier access to the logging functionality.
    /// </summary>
    public static class LoggingServiceHelpers
    {
        /// <summary>
        /// Determines whether debugging messages are logged for the current logging object.
        /// </summary>
        /// <param name="logger">The logging object to use.</param>
        public static bool IsDebugEnabled(this object logger)
        {
            // These are extensions on object, so any value, including null, can act as the logger.
            // A call on the wrong receiver still compiles and uses that value as the logger.
            // Service is read on every call, so replacing LoggingService.Service takes effect at
            // once.
            return LoggingService.Service.IsDebugEnabled(logger);
        }
        /// <summary>
        /// Determines whether info messages are logged for the current logging object.
        /// </summary>
        /// <param name="logger">The logging object to use.</param>
        public static bool IsInfoEnabled(this object logger)
        {
            return LoggingService.Service.IsInfoEnabled(logger);
        }
        /// <summary>
        /// Determines whether warning messages are logged for the current logging object.
        /// </summary>
        /// <param name="logger">The logging object to use.</param>
        public static bool IsWarnEnabled(this object logger)
        {
            return LoggingService.Service.IsWarnEnabled(logger);
        }
        /// <summary>
        /// Determines whether error messages are logged for the current logging object.
        /// </summary>
        /// <param name="logger">The logging object to use.</param>
        public static bool IsErrorEnabled(this object logger)
        {
            return LoggingService.Service.IsErrorEnabled(logger);
        }
        /// <summary>
        /// Determines whether fatal messages are logged for the current logging object.
        /// </summary>
        /// <param name="logger">The logging object to use.</param>
        public static bool IsFatalEnabled(this object logger)
        {
            return LoggingService.Service.IsFatalEnabled(logger);
        }

        /// <summary>
        /// Log a debug message.
        /// </summary>
        /// <param name="logger">The logging object to use.</param>
        /// <param name="text">The text message.</param>
        public static void Debug(this object logger, string text)
        {
            // Forwards unchanged. The logger should be the one the current backend created.
            LoggingService.Service.Debug(logger, text);
        }

        /// <summary>
        /// Log a debug message with an associated exception.
        /// </summary>
        /// <param name="logger">The logging object to use.</param>
        /// <param name="text">The text message.</param>
        /// <param name="e">The exception to log.</param>
        public static void Debug(this object logger, string text, Exception e)
        {
            // There is no DebugFormat overload taking an exception, so an exception given to
            // DebugFormat becomes a format argument.
            LoggingService.Service.Debug(logger, text, e);
        }

        /// <summary>
        /// Log a debug message.
        /// Typically uses the <see cref="string.Format(string,object[])">String.Format</see> functions.
        /// </summary>
        /// <param name="logger">The logging object to use.</param>
        /// <param name="text">The format message string.</param>
        /// <param name="args">The format message arguments.</param>
        public static void DebugFormat(this object logger, string text, params object[] args)
        {
            // The params array is built at the call site before this runs. Checking IsDebugEnabled
            // first avoids that allocation and the formatting.
            LoggingService.Service.DebugFormat(logger, text, args);
        }

        /// <summary>
        /// Log an info message.
        /// </summary>
        /// <param name="logger">The logging object to use.</param>
        /// <param name="text">The text message.</param>
        public static void Info(this object logger, string text)
        {
            LoggingService.Service.Info(logger, text);
        }

        /// <summary>
        /// Log an info message.
        /// Typically uses the <see cref="string.Format(string,object[])">String.Format</see> functions.
        /// </summary>
        /// <param name="logger">The logging object to use.</param>
        /// <param name="text">The format message string.</param>
        /// <param name="args">The format message arguments.</param>
        public static void InfoFormat(this object logger, string text, params object[] args)
        {
            // InfoFormat has no exception overload either. An exception passed here becomes a
            // format argument.
            LoggingService.Service.InfoFormat(logger, text, args);
        }

        /// <summary>
        /// Log an info message with an associated exception.
        /// </summary>
        /// <param name="logger">The logging object to use.</param>
        /// <param name="text">The text message.</param>
        /// <param name="e">The exception to log.</param>
        public static void Info(this object logger, string text, Exception e)
        {
            LoggingService.Service.Info(logger, text, e);
        }

        /// <summary>
        /// Log an warning message.
        /// </summary>
        /// <param name="logger">The logging object to use.</param>
        /// <param name="text">The text message.</param>
        public static void Warn(this object logger, string text)
        {
            LoggingService.Service.Warn(logger, text);
        }

        /// <summary>
        /// Log a warning message.
        /// Typically uses the <see cref="string.Format(string,object[])">String.Format</see> functions.
        /// </summary>
        /// <param name="logger">The logging object to use.</param>
        /// <param name="text">The format message string.</param>
        /// <param name="args">The format message arguments.</param>
        public static void WarnFormat(this object logger, string text, params object[] args)
        {
            LoggingService.Service.WarnFormat(logger, text, args);
        }

        /// <summary>
        /// Log a warning message with an associated exception.
        /// </summary>
        /// <param name="logger">The logging object to use.</param>
        /// <param name="text">The text message.</param>
        /// <param name="e">The exception to log.</param>
        public static void Warn(this object logger, string text, Exception e)
        {
            LoggingService.Service.Warn(logger, text, e);
        }

        /// <summary>
        /// Log a warning message with an associated exception.
        /// Typically uses the <see cref="string.Format(string,object[])">String.Format</see> functions.
        /// </summary>
        /// <param name="logger">The logging object to use.</param>
        /// <param name="text">The text message.</param>
        /// <param name="e">The exception to log.</param>
        /// <param name="args">The format message arguments.</param>
        public static void WarnFormat(this object logger, string text, Exception e, params object[] args)
        {
            // An Exception placed right after the text binds to this overload rather than the
            // params-only one, so it is not treated as a format argument.
            LoggingService.Service.WarnFormat(logger, text, e, args);
        }

        /// <summary>
        /// Log an error message.
        /// </summary>
        /// <param name="logger">The logging object to use.</param>
        /// <param name="text">The text message.</param>
        public static void Error(this object logger, string text)
        {
            LoggingService.Service.Error(logger, text);
        }

        /// <summary>
        /// Log a error message.
        /// Typically uses the <see cref="string.Format(string,object[])">String.Format</see> functions.
        /// </summary>
        /// <param name="logger">The logging object to use.</param>
        /// <param name="text">The format message string.</param>
        /// <param name="args">The format message arguments.</param>
        public static void ErrorFormat(this object logger, string text, params object[] args)
        {
            LoggingService.Service.ErrorFormat(logger, text, args);
        }

        /// <summary>
        /// Log an error message with an associated exception.
        /// </summary>
        /// <param name="logger">The logging object to use.</param>
        /// <param name="text">The text message.</param>
        /// <param name="e">The exception to log.</param>
        public static void Error(this object logger, string text, Exception e)
        {
            LoggingService.Service.Error(logger, text, e);
        }

        /// <summary>
        /// Log an error message with an associated exception.
        /// Typically uses the <see cref="string.Format(string,object[])">String.Format</see> functions.
        /// </summary>
        /// <param name="logger">The logging object to use.</param>
        /// <param name="text">The format message string.</param>
        /// <param name="e">The exception to log.</param>
        /// <param name="args">The format message arguments.</param>
        public static void ErrorFormat(this object logger, string text, Exception e, params object[] args)
        {
            // As with WarnFormat, an Exception right after the text selects this overload.
            LoggingService.Service.ErrorFormat(logger, text, e, args);
        }

        /// <summary>
        /// Log a fatal error message.
        /// </summary>
        /// <param name="logger">The logging object to use.</param>
        /// <param name="text">The text message.</param>
        public static void Fatal(this object logger, string text)
        {
            LoggingService.Service.Fatal(logger, text);
        }

        /// <summary>
        /// Log a fatal error message.
        /// Typically uses the <see cref="string.Format(string,object[])">String.Format</see> functions.
        /// </summary>
        /// <param name="logger">The logging object to use.</param>
        /// <param name="text">The format message string.</param>
        /// <param name="args">The format message arguments.</param>
        public static void FatalFormat(this object logger, string text, params object[] args)
        {
            LoggingService.Service.FatalFormat(logger, text, args);
        }

        /// <summary>
        /// Log a fatal message with an associated exception.
        /// </summary>
        /// <param name="logger">The logging object to use.</param>
        /// <param name="text">The text message.</param>
        /// <param name="e">The exception to log.</param>
        public static void Fatal(this object logger, string text, Exception e)
        {
            LoggingService.Service.Fatal(logger, text, e);
        }

        /// <summary>
        /// Log a fatal message with an associated exception.
        /// Typically uses the <see cref="string.Format(string,object[])">String.Format</see> functions.
        /// </summary>
        /// <param name="logger">The logging object to use.</param>
        /// <param name="text">The format message string.</param>
        /// <param name="e">The exception to log.</param>
        /// <param name="args">The format message arguments.</param>
        public static void FatalFormat(this object logger, string text, Exception e, params object[] args)
        {
            LoggingService.Service.FatalFormat(logger, text, e, args);
        }
    }
}
