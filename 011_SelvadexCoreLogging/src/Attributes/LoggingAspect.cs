/*
 * Base aspect that logs a method's entry, successful exit and exceptions, leaving the level checks
 * and the writes to subclasses through IsLogEnabled and both Log overloads. RuntimeInitialization
 * builds a template for each loggable parameter and one for the return value. Each call copies
 * those templates, fills in the live argument or return value, and hands each copy to a formatter
 * chosen by ObjectLogFormatterFactory. The Request and Response bits of DataBehavior decide
 * whether arguments and the result appear, and NoLog markers remove single parameters or the
 * result.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Selvadex.Core.Aspects;
using Selvadex.Core.Assertion;
using Selvadex.Core.Logging.ObjectLogFormatters;
using Selvadex.Core.Utils;

namespace Selvadex.Core.Logging.Attributes
{
    [Serializable]
    public abstract class LoggingAspect : BoundaryMethodAspect
    {
        public const int LOGGING_PRIORITY = 10000;

        /// <summary>
        /// Exposes the base Stages. The constructor enables Enter and Exit.
        /// </summary>
        public MethodBoundaryStage LoggingStages
        {
            get { return Stages;}
            set { Stages = value; }
        }

        /// <summary>
        /// Left unset, Level is Debug, the zero value of the enum. LevelForException defaults to
        /// Error.
        /// </summary>
        public LogLevel Level { get; set; }
        public LogLevel LevelForException { get; set; }

        public bool IgnoreException { get; set; }

        public LogDataBehavior DataBehavior { get; set; }

        /// <summary>
        /// Templates shared by all calls. They are not serialized, so only RuntimeInitialization
        /// fills them.
        /// </summary>
        [NonSerialized]
        private List<ParameterData> parametersData;

        [NonSerialized]
        private ParameterData resultData;

        protected LoggingAspect() : base(MethodBoundaryStage.Enter|MethodBoundaryStage.Exit)
        {
           LevelForException = LogLevel.Error;
           DataBehavior = LogDataBehavior.RequestResponse;
        }


        protected abstract bool IsLogEnabled(LogLevel level);

        protected abstract void Log(LogLevel level, string format, params object[] args);

        protected abstract void Log(LogLevel level, string mess, Exception e);


        public override int Priority
        {
            get
            {
                return LOGGING_PRIORITY;
            }
        }

        public override void RuntimeInitialization(MethodBase _method)
        {
            base.RuntimeInitialization(_method);
            parametersData = new List<ParameterData>();
            // A skipped parameter leaves later ones at their real index. For example, (a, [NoLog]
            // b, c) gives templates with indices 0 and 2, which index eventArgs.Arguments
            // directly.
            ParameterInfo[] pis = Method.GetParameters();
            for (int i = 0; i < pis.Length; ++i)
            {
                if (NoLogAttribute.IsApplied(pis[i]))
                    continue;
                parametersData.Add(new ParameterData()
                                      {
                                          Attributes = pis[i].GetCustomAttributes(typeof(ParamLogAttribute), true), 
                                          ParamIndex = i
                                      });
            }
            resultData = new ParameterData();
            // A constructor is not a MethodInfo, so its result template keeps null Attributes.
            // Unlike the parameter lookup, the return value lookup excludes inherited attributes.
            if (Method is MethodInfo)
            {
                resultData.Attributes = ((MethodInfo) Method).ReturnParameter.GetCustomAttributes(typeof (ParamLogAttribute), false);
            }
        }

        public override void OnEnter(MethodExecutionEventArgs eventArgs)
        {
            // If Interrupt is set or the level is disabled, no message is built at all.
            if ((!eventArgs.Interrupt) && (IsLogEnabled(Level)))
            {
                try
                {
                    List<ParameterData> paramsValue = GetParametersValues(eventArgs);
                    Log(Level, "Entering '{0}( {1} )'", Method.Name,
                        ArrayUtils.Print(paramsValue, true,
                            delegate(object o) { 
                                ParameterData paramData = (ParameterData)o;
                                return ObjectLogFormatterFactory.GetLogFormatter(paramData).Log(paramData.Value);
                            })
                    );
                }
                catch (Exception e)
                {
                    // A failure while reading or formatting values is logged at the same level,
                    // with the exception, instead of leaving the hook.
                    Log(Level, String.Format("Exception occured during logging OnEnter in '{0}' :", Method.Name), e);
                }
            }
        }

        public override void OnSuccess(MethodExecutionEventArgs eventArgs)
        {
            if (!eventArgs.Interrupt && IsLogEnabled(Level))
            {
                try
                {
                    List<ParameterData> paramsValue = GetParametersValues(eventArgs);
                    string result;
                    // && binds tighter than ||, so the result is hidden when the first ParamLog
                    // attribute on the return value is NoLog, or when the Response bit is clear.
                    // Only the first attribute is checked.
                    if ((resultData.Attributes!=null) && (resultData.Attributes.Length>0) && (resultData.Attributes[0] is NoLogAttribute) || (DataBehavior & LogDataBehavior.Response) == 0)
                    {
                        result = "";
                    }
                    else
                    {
                        result = String.Format(" : result = {0}", ObjectLogFormatterFactory.GetLogFormatter(PrepResultValue(eventArgs)).Log(eventArgs.ReturnValue));
                    }

                    // The two spaces after Exiting make the prefix as long as "Entering ".
                    Log(Level, "Exiting  '{0}( {1} )'{2}", Method.Name,
                        ArrayUtils.Print(paramsValue, true,
                            delegate(object o) {
                                ParameterData paramData = (ParameterData)o;
                                return ObjectLogFormatterFactory.GetLogFormatter(paramData).Log(paramData.Value);
                            }), result
                    );
                }
                catch (Exception e)
                {
                    Log(Level, string.Format("Exception occured during logging OnSuccess in '{0}' :", Method.Name), e);
                }
            }
        }

        public override void OnException(MethodExecutionEventArgs eventArgs)
        {
            // Uses LevelForException, independent of Level.
            if (!eventArgs.Interrupt && IsLogEnabled(LevelForException))
            {
                try
                {
                    Log(LevelForException, "Exception occured:", eventArgs.Exception);
                }
                catch (Exception e)
                {
                    Log(LevelForException, string.Format("Exception occured during logging OnException in '{0}' :", Method.Name), e);
                }
            }
            // The exception is set to null even when Interrupt is set or the level is disabled, so
            // it is cleared whether or not it was logged.
            if (IgnoreException)
                eventArgs.Exception = null;
        }

        protected virtual List<ParameterData> GetParametersValues(MethodExecutionEventArgs eventArgs)
        {
            object[] args = eventArgs.Arguments;
            List<ParameterData> paramsValue = new List<ParameterData>();
            // Null Arguments or a clear Request bit yields an empty list, so no parameter value is
            // formatted.
            if (args!=null && (DataBehavior & LogDataBehavior.Request) != 0)
            {
                foreach (ParameterData paramData in parametersData)
                {
                    // Copies the template instead of setting Value on it, because templates are
                    // shared across calls. The copy keeps the index and the same Attributes array.
                    paramsValue.Add(new ParameterData(paramData){Value = args[paramData.ParamIndex]});
                }
            }
            return paramsValue;
        }

        protected virtual ParameterData PrepResultValue(MethodExecutionEventArgs eventArgs)
        {
            return new ParameterData(resultData) { Value = eventArgs.ReturnValue };
        }

        /// <summary>
        /// Pairs a parameter's index and ParamLog attributes with a value. The copy constructor
        /// leaves Value null for the caller to set.
        /// </summary>
        public class ParameterData
        {
            public Object[] Attributes;
            public Object Value;
            public Int32 ParamIndex;

            public ParameterData()
            {
            }

            public ParameterData(int paramIndex, Object value)
            {
                this.ParamIndex = paramIndex;
                this.Value = value;
            }

            public ParameterData(ParameterData source)
            {
                this.ParamIndex = source.ParamIndex;
                Attributes = source.Attributes;
            }
        }
    }
}
