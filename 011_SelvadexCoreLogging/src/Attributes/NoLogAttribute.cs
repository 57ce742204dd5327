/*
 * Marks a parameter or return value to be left out of logs. IsApplied tests a parameter, counting
 * inherited attributes.
 */
using System;
using System.Reflection;

namespace Selvadex.Core.Logging.Attributes
{
    [AttributeUsage(AttributeTargets.Parameter|AttributeTargets.ReturnValue)]
    public class NoLogAttribute : ParamLogAttribute
    {
        public static bool IsApplied(ParameterInfo pi)
        {
            return pi.GetCustomAttributes(typeof(NoLogAttribute), true).Length != 0;
        }
    }
}
