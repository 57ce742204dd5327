using System;
using System.Reflection;
using Selvadex.Core.Logging.ObjectLogFormatters;

namespace Selvadex.Core.Logging.Attributes
{
    /// <summary>
    /// Marks a method parameter or return value for generating a log
    /// messages with the logger defined by the attribute
    /// <see cref="LoggingAspect"/>. <see cref="FormatterLogAttribute"/>
    /// <remarks>
    /// <para>
    /// Returns logged strings as specified by the buildin
    /// <see cref="ArrayLogFormatter"/>, <see cref="DataTableLogFormatter"/>.
    /// </para>
    /// </remarks>
    /// </summary>
    /// <remarks>
    /// The usage of this attribute may be dropped whenever the logger
    /// has the capability to determine the custom logger itself.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class FormatterLogAttribute : ParamLogAttribute
    {
        public FormatterLogAttribute(Type formatterType)
        {
            // Goes through the setter, so a null type is rejected and the formatter is created
            // right away.
            Formatter = formatterType;
        }

        private Type formatterType;
        private IObjectLogFormatter formatter;
        public Type Formatter
        {
            get
            {
                return formatterType;
            }
            set
            {
                if(value == null)
                {
                    throw new ArgumentNullException("value", "Formatter must not be null.");
                }
                formatterType = value;
                // Needs a public parameterless constructor. A type that does not implement
                // IObjectLogFormatter fails with InvalidCastException. One formatter instance
                // serves every Log call of this attribute.
                formatter = (IObjectLogFormatter)formatterType.InvokeMember(
                    "", BindingFlags.CreateInstance, null, null, null);
            }
        }


        public override string Log(object obj)
        {
            return formatter.Log(obj);
        }

        /// <summary>
        /// Returns if this attribute is set on a method parameter.
        /// </summary>
        /// <param name="pi">The method parameter.</param>
        /// <returns>True if it is set, false otherwise.</returns>
        public static bool IsApplied(ParameterInfo pi)
        {
            return pi.GetCustomAttributes(typeof(FormatterLogAttribute), true).Length > 0;
        }
    }
}
