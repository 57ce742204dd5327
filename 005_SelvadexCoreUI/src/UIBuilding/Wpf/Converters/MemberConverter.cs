/*
 * Converts member values to and from what a WPF control binds, using the member metadata's
 * FormatValue and ParseValue. A non-string value that already fits the target type passes straight
 * through, except when the target is object; anything else is formatted to a string or parsed from
 * one. A null coming back becomes null for reference types and the type's default for value types.
 */
using System;
using System.Windows.Data;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Metadata;

namespace Selvadex.Core.UI.UIBuilding.Wpf.Converters
{
    public class MemberConverter : IUIMetadataConverter, IValueConverter
    {
        private MemberUIMetadata memberMetadata;

        [Assert]
        public MemberConverter(MemberUIMetadata memberMetadata)
        {
            this.memberMetadata = memberMetadata;
        }

        public IUIMetadata UIMetadata
        {
            get { return memberMetadata; }
            [Assert]
            set { memberMetadata = (MemberUIMetadata)value; }
        }

        #region IValueConverter Members

        public virtual object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // For example, an int 5 bound to an int target is returned as is, while the same 5
            // bound to a string or object target goes through FormatValue.
            if (value != null && !(value is string) && targetType != typeof(object) && targetType.IsInstanceOfType(value))
            {
                return value;
            }
            return memberMetadata.FormatValue(value);
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                if (!targetType.IsValueType)
                {
                    return null;
                }
                return Activator.CreateInstance(targetType);
            }
            else if (!(value is string) && targetType != typeof(object) && targetType.IsInstanceOfType(value))
            {
                return value;
            }
            // A string, or a value of another type, is parsed from its ToString text; for example,
            // "5" for an int target reaches ParseValue("5").
            return memberMetadata.ParseValue(value.ToString());
        }

        #endregion
    }
}
