/*
 * Wraps another formatter so that a null value shows as the NullFormat text and that exact text
 * parses back to null. Other values go to the inner formatter, or to ToString and
 * Convert.ChangeType when there is no inner formatter.
 */
using System;

namespace Selvadex.Core.UI.Metadata.Formatting
{
    public class NullFormatter : IMemberFormatter
    {
        private readonly IMemberFormatter innerFormatter;

        public NullFormatter(String nullFormat, IMemberFormatter innerFormatter)
        {
            this.innerFormatter = innerFormatter;
            NullFormat = nullFormat;
        }

        public String NullFormat { get; set; }

        #region IMemberFormatter  Members

        public String Format(String format, Object arg, IFormatProvider formatProvider)
        {
            // Only null is mapped here, so DBNull goes on to the inner formatter.
            if (arg == null)
            {
                return NullFormat;
            }
            if (innerFormatter != null)
            {
                return innerFormatter.Format(format, arg, formatProvider);
            }
            return arg.ToString();
        }

        public Object Parse(Type targetType, String format, String arg, IFormatProvider formatProvider)
        {
            // The strings are compared by value and case-sensitively.
            if (arg == NullFormat)
                return null;
            if (innerFormatter != null)
                return innerFormatter.Parse(targetType, format, arg, formatProvider);
            return Convert.ChangeType(arg, targetType, formatProvider);
        }

        #endregion
    }
}
