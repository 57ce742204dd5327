using System;
using System.Reflection;

namespace Selvadex.Core.Logging.Services
{
    /// <summary>
    /// Provides an ILoggingService specified by the LoggingService setting in the application settings.
    /// </summary>
    public class ConfigLoggingService : ILoggingService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigLoggingService"/> class.
        /// </summary>
        public ConfigLoggingService()
        {
            // Type.GetType with throwOnError false returns null for an unknown name instead of
            // throwing. A type outside this assembly and mscorlib needs its assembly-qualified
            // name. The setting defaults to EmptyLoggingService.
            Type type = Type.GetType(Properties.Settings.Default.LoggingService, false);
            if(type == null)
            {
                throw new LoggingException(
                    string.Format("Unknown Logging Service specified in Config file: {0}",
                                  Properties.Settings.Default.LoggingService));
            }
            // Calls the public parameterless constructor. A type that does not implement
            // ILoggingService fails the cast with InvalidCastException. An exception thrown inside
            // its constructor arrives wrapped in TargetInvocationException.
            service = (ILoggingService)type.InvokeMember("", BindingFlags.CreateInstance,
                                                                   (Binder)null, (object)null, (object[])null);
        }

        #region ILoggingService Members

        /// <summary>
        /// Creates a logger with the specified name.
        /// </summary>
        /// <param name="loggerName"></param>
        /// <returns>the logger</returns>
        public object CreateLogger(string loggerName)
        {
            // The logger object is whatever the backend uses. Callers pass it back unchanged to
            // the members below.
            return service.CreateLogger(loggerName);
        }

        /// <summary>
        /// Creates a logger for the specified type.
        /// </summary>
        /// <param name="type"></param>
        /// <returns>the logger</returns>
        public object CreateLogger(Type type)
        {
            return service.CreateLogger(type);
        }

        /// <summary>
        /// Determines whether debug is enabled for the specified logger.
        /// </summary>
        /// <param name="logger"></param>
        /// <returns></returns>
        public bool IsDebugEnabled(object logger)
        {
            // Every member forwards to the wrapped backend with its arguments unchanged, so null
            // handling, level checks and formatting are all the backend's behaviour.
            return service.IsDebugEnabled(logger);
        }

        /// <summary>
        /// Determines whether info is enabled for the specified logger.
        /// </summary>
        /// <param name="logger"></param>
        /// <returns></returns>
        public bool IsInfoEnabled(object logger)
        {
            return service.IsInfoEnabled(logger);
        }

        /// <summary>
        /// Determines whether warn is enabled for the specified logger.
        /// </summary>
        /// <param name="logger"></param>
        /// <returns></returns>
        public bool IsWarnEnabled(object logger)
        {
            return service.IsWarnEnabled(logger);
        }

        /// <summary>
        /// Determines whether error is enabled for the specified logger.
        /// </summary>
        /// <param name="logger"></param>
        /// <returns></returns>
        public bool IsErrorEnabled(object logger)
        {
            return service.IsErrorEnabled(logger);
        }

        /// <summary>
        /// Determines whether fatal is enabled for the specified logger.
        /// </summary>
        /// <param name="logger"></param>
        /// <returns></returns>
        public bool IsFatalEnabled(object logger)
        {
            return service.IsFatalEnabled(logger);
        }

        /// <summary>
        /// Log a debug message
        /// </summary>
        /// <param name="logger">the logger</param>
        /// <param name="text">the text message</param>
        public void Debug(object logger, string text)
        {
            service.Debug(logger, text);
        }

        /// <summary>
        /// Log a debug message and exception
        /// </summary>
        /// <param name="logger">the logger</param>
        /// <param name="text">the text message</param>
        /// <param name="e">the exception</param>
        public void Debug(object logger, string text, Exception e)
        {
            service.Debug(logger, text, e);
        }

        /// <summary>
        /// Log a formatted debug message
        /// </summary>
        /// <param name="logger">the logger</param>
        /// <param name="text">the text message</param>
        /// <param name="args">the format arguments</param>
        public void DebugFormat(object logger, string text, params object[] args)
        {
            // The args array is handed on as the same array, not re-expanded into new arguments.
            service.DebugFormat(logger, text, args);
        }

        /// <summary>
        /// Log an info message
        /// </summary>
        /// <param name="logger">the logger</param>
        /// <param name="text">the text message</param>
        public void Info(object logger, string text)
        {
            service.Info(logger, text);
        }

        /// <summary>
        /// Log a formatted info message
        /// </summary>
        /// <param name="logger">the logger</param>
        /// <param name="text">the text message</param>
        /// <param name="args">the format arguments</param>
        public void InfoFormat(object logger, string text, params object[] args)
        {
            service.InfoFormat(logger, text, args);
        }

        /// <summary>
        /// Log an info message and exception
        /// </summary>
        /// <param name="logger">the logger</param>
        /// <param name="text">the text message</param>
        /// <param name="e">the exception</param>
        public void Info(object logger, string text, Exception e)
        {
            service.Info(logger, text, e);
        }

        /// <summary>
        /// Log a warning message
        /// </summary>
        /// <param name="logger">the logger</param>
        /// <param name="text">the text message</param>
        public void Warn(object logger, string text)
        {
            service.Warn(logger, text);
        }

        /// <summary>
        /// Log a formatted warning message
        /// </summary>
        /// <param name="logger">the logger</param>
        /// <param name="text">the text message</param>
        /// <param name="args">the format arguments</param>
        public void WarnFormat(object logger, string text, params object[] args)
        {
            service.WarnFormat(logger, text, args);
        }

        /// <summary>
        /// Log a warning message and exception
        /// </summary>
        /// <param name="logger">the logger</param>
        /// <param name="text">the text message</param>
        /// <param name="e">the exception</param>
        public void Warn(object logger, string text, Exception e)
        {
            service.Warn(logger, text, e);
        }

        /// <summary>
        /// Log a formatted warning message and exception
        /// </summary>
        /// <param name="logger">the logger</param>
        /// <param name="text">the text message</param>
        /// <param name="e">the exception</param>
        /// <param name="args">the format arguments</param>
        public void WarnFormat(object logger, string text, Exception e, params object[] args)
        {
            // The exception travels separately from the format arguments. The backend decides how
            // to place it.
            service.WarnFormat(logger, text, e, args);
        }

        /// <summary>
        /// Log an error message
        /// </summary>
        /// <param name="logger">the logger</param>
        /// <param name="text">the text message</param>
        public void Error(object logger, string text)
        {
            service.Error(logger, text);
        }

        /// <summary>
        /// Log a formatted error message
        /// </summary>
        /// <param name="logger">the logger</param>
        /// <param name="text">the text message</param>
        /// <param name="args">the format arguments</param>
        public void ErrorFormat(object logger, string text, params object[] args)
        {
            service.ErrorFormat(logger, text, args);
        }

        /// <summary>
        /// Log an error message and exception
        /// </summary>
        /// <param name="logger">the logger</param>
        /// <param name="text">the text message</param>
        /// <param name="e">the exception</param>
        public void Error(object logger, string text, Exception e)
        {
            service.Error(logger, text, e);
        }

        /// <summary>
        /// Log a formatted error message and exception
        /// </summary>
        /// <param name="logger">the logger</param>
        /// <param name="text">the text message</param>
        /// <param name="e">the exception</param>
        /// <param name="args">the format arguments</param>
        public void ErrorFormat(object logger, string text, Exception e, params object[] args)
        {
            service.ErrorFormat(logger, text, e, args);
        }

        /// <summary>
        /// Log a fatal message
        /// </summary>
        /// <param name="logger">the logger</param>
        /// <param name="text">the text message</param>
        public void Fatal(object logger, string text)
        {
            service.Fatal(logger, text);
        }

        /// <summary>
        /// Log a formatted fatal message
        /// </summary>
        /// <param name="logger">the logger</param>
        /// <param name="text">the text message</param>
        /// <param name="args">the format arguments</param>
        public void FatalFormat(object logger, string text, params object[] args)
        {
            service.FatalFormat(logger, text, args);
        }

        /// <summary>
        /// Log a fatal message and exception
        /// </summary>
        /// <param name="logger">the logger</param>
        /// <param name="text">the text message</param>
        /// <param name="e">the exception</param>
        public void Fatal(object logger, string text, Exception e)
        {
            service.Fatal(logger, text, e);
        }

        /// <summary>
        /// Log a formatted fatal message and exception
        /// </summary>
        /// <param name="logger">the logger</param>
        /// <param name="text">the text message</param>
        /// <param name="e">the exception</param>
        /// <param name="args">the format arguments</param>
        public void FatalFormat(object logger, string text, Exception e, params object[] args)
        {
            service.FatalFormat(logger, text, e, args);
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Fixed at construction. The setting is read once per instance, so a configuration change
        /// needs a new instance.
        /// </summary>
        private readonly ILoggingService service;

        #endregion
    }
}
