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

        /// <summary>
        /// Opens the scope of one web service call: the logger of its messages and the call's context id.
        /// It overrides no level: IsLogEnabled answers null, as for any logger not named.
        /// </summary>
        public LogOverridesScope(object logger, Guid? contextId)
        {
            Logger = logger;
            ContextId = contextId;
            InitializeScope();
        }

        public object Logger { get; private set; }
        public Guid? ContextId { get; private set; }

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
