/*
 * Lets a WPF date control show nothing for empty member values. Convert maps null, and any value
 * the metadata calls empty, to null. ConvertBack turns null back into the default of a value-type
 * target, for example default(DateTime).
 */
using System;
using System.Windows.Data;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Metadata;

namespace Selvadex.Core.UI.UIBuilding.Wpf.Converters
{
    public class DateTimeMemberConverter : IUIMetadataConverter, IValueConverter
    {
        private MemberUIMetadata memberMetadata;

        [Assert]
        public DateTimeMemberConverter(MemberUIMetadata memberMetadata)
        {
            this.memberMetadata = memberMetadata;
        }

        public IUIMetadata UIMetadata
        {
            get { return memberMetadata; }
            [Assert]
            set { memberMetadata = (MemberUIMetadata) value; }
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || memberMetadata.IsEmpty(value))
                return null;
            else
                return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // For a Nullable target such as DateTime?, IsValueType is true and
            // Activator.CreateInstance returns null, so null is kept.
            if (value == null && targetType.IsValueType)
                return Activator.CreateInstance(targetType);
            else
                return value;
        }

        #endregion
    }
}
