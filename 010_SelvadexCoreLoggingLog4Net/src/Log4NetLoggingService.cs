/*
 * Implements ILoggingService over log4net, handing loggers out as plain objects and casting them
 * back to log4net.ILog with as on every call. Level checks first consult
 * LogOverridesScope.Current, which can decide a logger's level by its name, and otherwise fall
 * back to log4net's own flags. The write methods go straight to log4net without that check.
 */
using System;
using log4net.Config;
using Selvadex.Core.Logging.Services;
using Selvadex.Core.Logging.Attributes;

namespace Selvadex.Core.Logging.Log4Net
{
  public class Log4NetLoggingService:ILoggingService
  {
    /// <summary>
    /// With the default true, XmlConfigurator.Configure() loads log4net settings from the
    /// application's configuration file; false leaves log4net's current configuration untouched.
    /// </summary>
    public Log4NetLoggingService(bool configureLogging =true)
    {
      if (configureLogging)
      {
        XmlConfigurator.Configure();
      }
    }

    /// <summary>
    /// The returned object is a log4net.ILog; it has to be passed back unchanged to the other
    /// methods, since each one casts it with as.
    /// </summary>
    public object CreateLogger(string loggerName)
    {
      return log4net.LogManager.GetLogger(loggerName);
    }

    public object CreateLogger(Type type)
    {
      return log4net.LogManager.GetLogger(type);
    }

    /// <summary>
    /// When no override scope is current, the ?. chain yields null and ?? falls back to the
    /// logger's own IsDebugEnabled; otherwise the scope's answer for this logger name and level is
    /// used. The other four IsXEnabled methods follow the same pattern.
    /// </summary>
    public bool IsDebugEnabled(object logger)
    {
      var l = logger as log4net.ILog;
      return LogOverridesScope.Current?.IsLogEnabled(l.Logger.Name, LogLevel.Debug)
        ??l.IsDebugEnabled;
    }

    public bool IsInfoEnabled(object logger)
    {
      var l = logger as log4net.ILog;
      return LogOverridesScope.Current?.IsLogEnabled(l.Logger.Name, LogLevel.Info)
        ?? l.IsInfoEnabled;
    }

    public bool IsWarnEnabled(object logger)
    {
      var l = logger as log4net.ILog;
      return LogOverridesScope.Current?.IsLogEnabled(l.Logger.Name, LogLevel.Warn)
        ?? l.IsWarnEnabled;
    }

    public bool IsErrorEnabled(object logger)
    {
      var l = logger as log4net.ILog;
      return LogOverridesScope.Current?.IsLogEnabled(l.Logger.Name, LogLevel.Error)
        ?? l.IsErrorEnabled;
    }

    public bool IsFatalEnabled(object logger)
    {
      var l = logger as log4net.ILog;
      return LogOverridesScope.Current?.IsLogEnabled(l.Logger.Name, LogLevel.Fatal)
        ?? l.IsFatalEnabled;
    }


    /// <summary>
    /// None of the write methods consult LogOverridesScope, so an override only takes effect where
    /// the caller checks the matching IsXEnabled first.
    /// </summary>
    public void Debug(object logger, string text)
    {
      (logger as log4net.ILog).Debug(text);
    }

    public void Debug(object logger, string text, Exception e)
    {
      (logger as log4net.ILog).Debug(text, e);
    }

    public void DebugFormat(object logger, string text, params object[] args)
    {
      (logger as log4net.ILog).DebugFormat(text, args);
    }


    public void Info(object logger, string text)
    {
      (logger as log4net.ILog).Info(text);
    }

    public void InfoFormat(object logger, string text, params object[] args)
    {
      (logger as log4net.ILog).InfoFormat(text, args);
    }

    public void Info(object logger, string text, Exception e)
    {
      (logger as log4net.ILog).Info(text, e);
    }


    public void Warn(object logger, string text)
    {
      (logger as log4net.ILog).Warn(text);
    }

    public void WarnFormat(object logger, string text, params object[] args)
    {
      (logger as log4net.ILog).WarnFormat(text, args);
    }

    public void Warn(object logger, string text, Exception e)
    {
      (logger as log4net.ILog).Warn(text, e);
    }

    /// <summary>
    /// log4net's WarnFormat has no exception parameter, so the message is formatted here with
    /// string.Format and passed to Warn along with the exception; ErrorFormat and FatalFormat below
    /// do the same.
    /// </summary>
    public void WarnFormat(object logger, string text, Exception e, params object[] args)
    {
      (logger as log4net.ILog).Warn(string.Format(text, args), e);
    }


    public void Error(object logger, string text)
    {
      (logger as log4net.ILog).Error(text);
    }

    public void ErrorFormat(object logger, string text, params object[] args)
    {
      (logger as log4net.ILog).ErrorFormat(text, args);
    }

    public void Error(object logger, string text, Exception e)
    {
      (logger as log4net.ILog).Error(text, e);
    }

    public void ErrorFormat(object logger, string text, Exception e, params object[] args)
    {
      (logger as log4net.ILog).Error(string.Format(text, args), e);
    }


    public void Fatal(object logger, string text)
    {
      (logger as log4net.ILog).Fatal(text);
    }

    public void FatalFormat(object logger, string text, params object[] args)
    {
      (logger as log4net.ILog).FatalFormat(text, args);
    }

    public void Fatal(object logger, string text, Exception e)
    {
      (logger as log4net.ILog).Fatal(text, e);
    }
    public void FatalFormat(object logger, string text, Exception e, params object[] args)
    {
      (logger as log4net.ILog).Fatal(string.Format(text, args), e);
    }


  }


}
