/*
 * A log4net-backed logging aspect: at runtime initialization it binds a logger named after the
 * intercepted member's declaring type, then maps the base class's LogLevel values onto that
 * logger's level checks and write calls.
 */
using System;
using log4net;
using Selvadex.Core.Logging.Attributes;

namespace Selvadex.Core.Logging.Log4Net.Attributes
{
  [Serializable]
  [AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property,
                  AllowMultiple = false)]
  public class Log4NetAttribute:LoggingAspect
  {
    /// <summary>
    /// Not serialized with the aspect, so it is null until RuntimeInitialization sets it;
    /// IsLogEnabled and both Log overloads depend on that having run.
    /// </summary>
    [NonSerialized]
    private ILog log;

    public override void RuntimeInitialization(System.Reflection.MethodBase method)
    {
      base.RuntimeInitialization(method);
      log = log4net.LogManager.GetLogger(method.DeclaringType);
    }

    /// <summary>
    /// Any LogLevel outside the five handled cases reports as disabled.
    /// </summary>
    protected override bool IsLogEnabled(LogLevel level)
    {
      switch (level)
      {
        case LogLevel.Debug:
          return log.IsDebugEnabled;
        case LogLevel.Error:
          return log.IsErrorEnabled;
        case LogLevel.Fatal:
          return log.IsFatalEnabled;
        case LogLevel.Info:
          return log.IsInfoEnabled;
        case LogLevel.Warn:
          return log.IsWarnEnabled;
      }

      return false;
    }

    /// <summary>
    /// Each of the five levels goes to the matching log4net format method; a level not among them
    /// writes nothing.
    /// </summary>
    protected override void Log(LogLevel level, string format, params object[] args)
    {
      switch (level)
      {
        case LogLevel.Debug:
          log.DebugFormat(format, args);
          break;
        case LogLevel.Error:
          log.ErrorFormat(format, args);
          break;
        case LogLevel.Fatal:
          log.FatalFormat(format, args);
          break;
        case LogLevel.Info:
          log.InfoFormat(format, args);
          break;
        case LogLevel.Warn:
          log.WarnFormat(format, args);
          break;
      }

    }

    /// <summary>
    /// Same level mapping as the format overload, passing the exception to log4net alongside the
    /// message; an unmatched level writes nothing.
    /// </summary>
    protected override void Log(LogLevel level, string mess, Exception e)
    {
      switch (level)
      {
        case LogLevel.Debug:
          log.Debug(mess,e);
          break;
        case LogLevel.Error:
          log.Error(mess, e);
          break;
        case LogLevel.Fatal:
          log.Fatal(mess, e);
          break;
        case LogLevel.Info:
          log.Info(mess, e);
          break;
        case LogLevel.Warn:
          log.Warn(mess, e);
          break;
      }


    }


  }
}
