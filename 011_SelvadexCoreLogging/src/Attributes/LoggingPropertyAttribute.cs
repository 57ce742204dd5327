/*
 * Marks a property for logging. FindProperty returns the first public or non-public instance
 * property of a type that carries this attribute, inherited ones included, or null when none does.
 */
using System;
using System.Reflection;

namespace Selvadex.Core.Logging.Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class LoggingPropertyAttribute : ParamLogAttribute
    {

        public static PropertyInfo FindProperty(Type type)
        {
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (property.GetCustomAttributes(typeof(LoggingPropertyAttribute), true).Length == 1)
                    return property;
            }
            return null;
        }
    }
}
