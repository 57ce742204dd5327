/*
 * Concrete logging aspect that sends the level checks and writes of LoggingAspect to
 * LoggingService.Service. Each aspect instance uses one logger, created from the declaring type of
 * the intercepted method. Until RuntimeInitialization runs, the logger handle is null, and every
 * call passes that null to the service.
 */
using System;
using System.Reflection;
using Selvadex.Core.Aspects;
using Selvadex.Core.Assertion;
using Selvadex.Core.Logging.Services;

namespace Selvadex.Core.Logging.Attributes
{
    [Serializable]
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false)]
    public class LogAttribute : LoggingAspect
    {
        /// <summary>
        /// Opaque logger handle from the service. It is excluded from serialization, so a
        /// deserialized instance has none until RuntimeInitialization assigns it.
        /// </summary>
        [NonSerialized]
        protected object log;

        /// <summary>
        /// Keeps the base defaults: RequestResponse data, Error for exceptions and exceptions not
        /// ignored. Level stays at its default, Debug.
        /// </summary>
        public LogAttribute()
        {
        }

        /// <summary>Logs the data <paramref name="dataBehavior"/> names; <paramref name="ignoreException"/> sets <see cref="LoggingAspect.IgnoreException"/> (an exception is logged, then swallowed).</summary>
        public LogAttribute(LogDataBehavior dataBehavior, bool ignoreException = false)
        {
            DataBehavior = dataBehavior;
            IgnoreException = ignoreException;
        }

        public override void RuntimeInitialization(MethodBase method)
        {
            // Base setup runs first, so the parameter templates exist. The logger is then created
            // from the declaring type, so every method of one class gets a logger built from the
            // same type.
            base.RuntimeInitialization(method);
            log = LoggingService.Service.CreateLogger(method.DeclaringType);
        }

        protected override bool IsLogEnabled(LogLevel level)
        {
            // Warn has the same value as Warning, so all five distinct levels are covered. Any
            // other value cast to LogLevel reports disabled.
            switch (level)
            {
                case LogLevel.Debug:
                    return LoggingService.Service.IsDebugEnabled(log);
                case LogLevel.Info:
                    return LoggingService.Service.IsInfoEnabled(log);
                case LogLevel.Warning:
                    return LoggingService.Service.IsWarnEnabled(log);
                case LogLevel.Error:
                    return LoggingService.Service.IsErrorEnabled(log);
                case LogLevel.Fatal:
                    return LoggingService.Service.IsFatalEnabled(log);
            }
            return false;
        }

        protected override void Log(LogLevel level, string format, params object[] args)
        {
            // A level outside the five writes nothing.
            switch (level)
            {
                case LogLevel.Debug:
                    LoggingService.Service.DebugFormat(log, format, args);
                    break;
                case LogLevel.Info:
                    LoggingService.Service.InfoFormat(log, format, args);
                    break;
                case LogLevel.Warning:
                    LoggingService.Service.WarnFormat(log, format, args);
                    break;
                case LogLevel.Error:
                    LoggingService.Service.ErrorFormat(log, format, args);
                    break;
                case LogLevel.Fatal:
                    LoggingService.Service.FatalFormat(log, format, args);
                    break;
            }
        }

        protected override void Log(LogLevel level, string mess, Exception e)
        {
            // Same dispatch as the format overload, but it passes the message text and the
            // exception instead of format arguments.
            switch (level)
            {
                case LogLevel.Debug:
                    LoggingService.Service.Debug(log, mess, e);
                    break;
                case LogLevel.Info:
                    LoggingService.Service.Info(log, mess, e);
                    break;
                case LogLevel.Warning:
                    LoggingService.Service.Warn(log, mess, e);
                    break;
                case LogLevel.Error:
                    LoggingService.Service.Error(log, mess, e);
                    break;
                case LogLevel.Fatal:
                    LoggingService.Service.Fatal(log, mess, e);
                    break;
            }
        }
    }
}
