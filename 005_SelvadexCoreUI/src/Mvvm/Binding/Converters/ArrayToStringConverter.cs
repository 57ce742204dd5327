using System;
using System.ComponentModel;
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
            return true;
        }
        #endregion

        protected virtual object ConvertStringToArrayItem(string s, Type elementType)
        {
            if (elementType.IsEnum)
                return Enum.Parse(elementType, s);
            return Convert.ChangeType(s, elementType);
        }
    }
}
