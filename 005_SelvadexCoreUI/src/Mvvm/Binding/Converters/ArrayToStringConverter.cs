/*
 * TypeConverter that turns a separator-delimited string into an array and turns an array back into
 * a string. The element type comes from the bound property's array type, or is string when there
 * is no property context. The separator is a semicolon unless another is given to the constructor.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Selvadex.Core.Logging.Attributes;

namespace Selvadex.Core.UI.Mvvm.Binding.Converters
{
    /// <summary>
    /// Converts between a separator-delimited string and an array
    /// </summary>
    public class ArrayToStringConverter : TypeConverter
    {
        private readonly string separator;

        [Log]
        public ArrayToStringConverter()
            : this(";")
        {
            
        }

        [Log]
        public ArrayToStringConverter(string separator)
        {
            this.separator = separator;
        }

        #region Overrides
        [Log]
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        [Log]
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string);
        }

        [Log]
        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            // Every value is reported valid, so bad items surface only as exceptions during
            // ConvertFrom.
            return true;
        }

        /// <summary>
        /// "a;b" gives an array of the property's element type (string without a property context).
        /// </summary>
        [Log]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);

            // GetElementType returns null for a non-array property type, and that case also falls
            // back to string.
            Type elementType = (context != null && context.PropertyDescriptor != null
                ? context.PropertyDescriptor.PropertyType.GetElementType()
                : null) ?? typeof(string);
            // Empty entries are dropped and items are not trimmed, so "a;;b" gives two items, "a;
            // b" gives "a" and " b", and an empty string gives a zero-length array.
            string[] items = text.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries);
            Array result = Array.CreateInstance(elementType, items.Length);
            for (int i = 0; i < items.Length; i++)
                result.SetValue(ConvertStringToArrayItem(items[i], elementType), i);
            return result;
        }

        [Log]
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            var array = value as Array;
            if (array == null || destinationType != typeof(string))
                return base.ConvertTo(context, culture, value, destinationType);

            // Each element is joined through its ToString, so an int array of 1 and 2 gives "1;2".
            return string.Join(separator, array.Cast<object>());
        }
        #endregion

        protected virtual object ConvertStringToArrayItem(string s, Type elementType)
        {
            if (elementType.IsEnum)
                return Enum.Parse(elementType, s);
            // Enum items are parsed by name or number, and all other items go through
            // Convert.ChangeType with the current culture, not the culture passed to ConvertFrom.
            return Convert.ChangeType(s, elementType);
        }
    }
}
