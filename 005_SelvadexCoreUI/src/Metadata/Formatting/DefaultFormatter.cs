/*
 * Formats null and DBNull as null, IFormattable values with the given format and provider, and
 * other values with ToString. Parsing converts the text with Convert.ChangeType.
 */
using System;
using Selvadex.Core.Utils;

namespace Selvadex.Core.UI.Metadata.Formatting
{
    public class DefaultFormatter : IMemberFormatter
    {
        public virtual String Format(String format, Object arg, IFormatProvider formatProvider)
        {
            if (arg == null || arg is DBNull)
            {
                return null;
            }
            if (arg is IFormattable)
            {
                return ((IFormattable) arg).ToString(format, formatProvider);
            }
            return arg.ToString();
        }

        public virtual Object Parse(Type targetType, String format, String arg, IFormatProvider formatProvider)
        {
            // Blank or whitespace input parses to null rather than to a default value.
            if (String.IsNullOrWhiteSpace(arg))
            {
                return null;
            }
            // The conversion targets the type that TypeUtils.GetTargetType returns for targetType.
            return Convert.ChangeType(arg, TypeUtils.GetTargetType(targetType), formatProvider);
        }
    }
}
