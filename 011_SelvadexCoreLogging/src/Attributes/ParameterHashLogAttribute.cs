/*
 * Logs an object as its runtime type and hash code, joined by a slash. The object must be
 * non-null, since GetType is called on it. IsApplied counts inherited attributes.
 */
using System;
using System.Reflection;


namespace Selvadex.Core.Logging.Attributes
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class ParameterHashLogAttribute : ParamLogAttribute
    {
        public override string Log(object obj)
        {
            return string.Format("{0}/{1}", obj.GetType(), obj.GetHashCode());
        }       
        
        public static bool IsApplied(ParameterInfo pi)
        {
            return pi.GetCustomAttributes(typeof(ParameterHashLogAttribute), true).Length != 0;
        }        
    }
}
