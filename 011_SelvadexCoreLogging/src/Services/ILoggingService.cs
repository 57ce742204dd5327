/*
 * Logging backend contract in which loggers are opaque objects. CreateLogger makes one from a name
 * or a type, and the caller passes it back into every check and write. The Is*Enabled checks let
 * callers skip building messages for disabled levels. Each level has plain, format-with-arguments
 * and exception overloads. Only Warn, Error and Fatal also combine an exception with format
 * arguments.
 */
using System;

namespace Selvadex.Core.Logging.Services
{
    public interface ILoggingService
    {
        object CreateLogger(string loggerName);
        object CreateLogger(Type type);

        bool IsDebugEnabled(object logger);
        bool IsInfoEnabled(object logger);
        bool IsWarnEnabled(object logger);
        bool IsErrorEnabled(object logger);
        bool IsFatalEnabled(object logger);

        void Debug(object logger, string text);
        void Debug(object logger, string text, Exception e);
        void DebugFormat(object logger, string text, params object[] args);
        void Info(object logger, string text);
        void InfoFormat(object logger, string text, params object[] args);
        void Info(object logger, string text, Exception e);
        void Warn(object logger, string text);
        void WarnFormat(object logger, string text, params object[] args);
        void Warn(object logger, string text, Exception e);
        void WarnFormat(object logger, string text, Exception e, params object[] args);
        void Error(object logger, string text);
        void ErrorFormat(object logger, string text, params object[] args);
        void Error(object logger, string text, Exception e);
        void ErrorFormat(object logger, string text, Exception e, params object[] args);

        void Fatal(object logger, string text);
        void FatalFormat(object logger, string text, params object[] args);
        void Fatal(object logger, string text, Exception e);
        void FatalFormat(object logger, string text, Exception e, params object[] args);
    }
}
