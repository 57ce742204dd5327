using System;

namespace Selvadex.Core.Utils
{
    /// <summary>
    /// DB null conversions
    /// </summary>
    public class ObjectUtils
    {
        /// <summary>
        /// If the value is DBNull returns null, otherwise returns the value
        /// </summary>
        public static object CheckDbNull(object value)
        {
            return value is DBNull ? null : value;
        }

    }
}
