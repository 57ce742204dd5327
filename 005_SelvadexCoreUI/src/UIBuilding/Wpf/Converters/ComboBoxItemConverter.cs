/*
 * Converts between loader list items and the text a WPF combo box shows for them. It uses the
 * member's metadata to format anything that is not a ListItem. Convert shows a ListItem's Text and
 * formats other values, treating an empty string like null. ConvertBack only swaps an item
 * carrying the loader's NullValue for that NullValue and returns everything else unchanged.
 */
using System;
using System.Windows.Data;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.Metadata.ListItemsLoading;
using System.Windows;

namespace Selvadex.Core.UI.UIBuilding.Wpf.Converters
{
    public class ComboBoxItemConverter : IUIMetadataConverter, IValueConverter
    {
        private MemberUIMetadata memberUIMetadata;

        public ComboBoxItemConverter(MemberUIMetadata memberUIMetadata)
        {
            MemberUIMetadata = memberUIMetadata;
        }

        public MemberUIMetadata MemberUIMetadata
        {
            get { return memberUIMetadata; }
            [Assert]
            set { memberUIMetadata = value; }
        }

        public IUIMetadata UIMetadata
        {
            get { return MemberUIMetadata; }
            // Throws InvalidCastException when given metadata that is not MemberUIMetadata.
            set { MemberUIMetadata = (MemberUIMetadata) value; }
        }

        #region IValueConverter Members

        public virtual object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is ListItem)
            {
                return ((ListItem)value).Text;
            }
            else if ("".Equals(value))
            {
                // An empty string is formatted as null, so it shows whatever the metadata shows
                // for a missing value.
                return MemberUIMetadata.FormatValue(null);
            }
            else
            {
                return MemberUIMetadata.FormatValue(value);
            }
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only an item whose Value equals the loader's NullValue is unwrapped; other items go
            // back as the ListItem itself.
            if (MemberUIMetadata.ListItemsLoader != null && value is ListItem && object.Equals(((ListItem) value).Value, MemberUIMetadata.ListItemsLoader.NullValue))
                return MemberUIMetadata.ListItemsLoader.NullValue;
            return value;
        }

        #endregion
    }
}
