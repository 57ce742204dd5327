using System;
using Selvadex.Core.Logging.Attributes;

namespace Selvadex.Core.Logging
{
    /// <summary>
    /// Scope that defines which log messages shall be written and which not.
    /// </summary>
    public class LogOverridesScope : ThreadScope<LogOverridesScope>
    {
        public LogOverridesScope(Type loggerType, LogLevel logLevel)
        {
            // Only a logger whose name equals this full type name exactly, by ordinal and
            // case-sensitive comparison, is affected.
            LoggerName = loggerType.FullName;
            LogLevel = logLevel;
            InitializeScope();
        }

        public string LoggerName {get; set;}
        public LogLevel LogLevel {get; set;}

        public bool? IsLogEnabled(string loggerName, LogLevel level)
        {
            if(loggerName == LoggerName)
            {
                return level >= LogLevel;
            }
            // Null means this scope has no say for other loggers. A matching logger compares level
            // with the scope's level.
            return null;
        }
    }
}
