using System;
using System.Reflection;

namespace Selvadex.Core.Logging.Attributes
{
    /// <summary>
    ///  Marks a method parameter or return value to log the
    /// class name only with the logger defined by the attribute
    /// <see cref="LoggingAspect"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class ParameterTypeLogAttribute : ParamLogAttribute
    {
        public override string Log(object obj)
        {
            // Logs the runtime type, not the value or the declared type: a string passed as object
            // logs "System.String". obj must be non-null; the factory answers null values before
            // reaching attributes.
            return obj.GetType().FullName;
        }

        /// <summary>
        /// Returns if this attribute is set on a method parameter.
        /// </summary>
        /// <param name="pi">The method parameter.</param>
        /// <returns>True if it is set, false otherwise.</returns>
        public static bool IsApplied(ParameterInfo pi)
        {
            return pi.GetCustomAttributes(typeof (ParameterTypeLogAttribute), true).Length > 0;
        }
    }
}
