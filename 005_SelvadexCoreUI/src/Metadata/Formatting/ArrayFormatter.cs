/*
 * Formats an array property as one string by formatting each element with an inner formatter and
 * joining the parts with Separator. The inner formatter is an EnumFormatter for enum elements and
 * a DefaultFormatter otherwise. Parsing back is not supported.
 */
using System;
using System.Text;
using System.Threading;

namespace Selvadex.Core.UI.Metadata.Formatting
{
    [Serializable]
    public class ArrayFormatter : IMemberFormatter
    {
        protected readonly IMemberFormatter elementFormatter;
        protected Type elementType;

        public ArrayFormatter(Type propertyType)
        {
            // A non-array type is taken as the element type itself.
            elementType = propertyType.IsArray ? propertyType.GetElementType() : propertyType;
            Separator = ", ";
            if (elementType.IsEnum)
            {
                elementFormatter = new EnumFormatter(elementType);
            }
            else
            {
                elementFormatter = new DefaultFormatter();
            }
        }

        public String Separator { get; set; }

        #region IMemberFormatter  Members

        public String Format(String format, Object arg, IFormatProvider formatProvider)
        {
            // Any non-array argument, null included, yields null.
            var array = arg as Array;
            if (array == null)
            {
                return null;
            }
            var sb = new StringBuilder();
            for (int i = 0; i < array.GetLength(0); i++)
            {
                // The separator is added only once some text exists, so an element that formats to
                // null or empty before any text is dropped without a separator. For { null, 1, 2 }
                // the result is "1, 2".
                if (sb.Length > 0)
                {
                    sb.Append(Separator);
                }
                sb.Append(FormatElementValue(array.GetValue(i)));
            }
            return sb.ToString();
        }

        public Object Parse(Type targetType, String format, String arg, IFormatProvider formatProvider)
        {
            throw new NotSupportedException();
        }

        #endregion

        protected virtual String FormatElementValue(Object value)
        {
            // Elements get no format string and the current UI culture, whatever format and
            // provider were passed to Format.
            return elementFormatter.Format(null, value,
                                           Thread.CurrentThread.CurrentUICulture);
        }
    }
}
