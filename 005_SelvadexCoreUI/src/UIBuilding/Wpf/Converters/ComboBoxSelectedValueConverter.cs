/*
 * Maps a member value to a WPF combo box selection and back when the metadata has a
 * ListItemsLoader. Convert turns null or the loader's NullValue into a new ListItem made from
 * NullValue and NullText, so the empty choice can be selected; other values pass through.
 * ConvertBack unwraps a ListItem to its Value unless the binding target itself expects a ListItem.
 * Without a loader, both directions return the value unchanged.
 */
using System;
using System.Windows.Data;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.Metadata.ListItemsLoading;

namespace Selvadex.Core.UI.UIBuilding.Wpf.Converters
{
    public class ComboBoxSelectedValueConverter : IUIMetadataConverter, IValueConverter
    {
        private MemberUIMetadata memberUIMetadata;

        public ComboBoxSelectedValueConverter(MemberUIMetadata memberUIMetadata)
        {
            this.memberUIMetadata = memberUIMetadata;
        }

        public IUIMetadata UIMetadata
        {
            get { return memberUIMetadata; }
            [Assert]
            set { memberUIMetadata = (MemberUIMetadata) value; }
        }

        #region IValueConverter Members

        public virtual object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (memberUIMetadata.ListItemsLoader != null)
            {
                // Each call creates a new ListItem, so the result is never the same instance as an
                // item already in the list.
                if (value == null || object.Equals(value, memberUIMetadata.ListItemsLoader.NullValue))
                {
                    return new ListItem(memberUIMetadata.ListItemsLoader.NullValue, memberUIMetadata.ListItemsLoader.NullText);
                }
            }
            return value;
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (memberUIMetadata.ListItemsLoader != null)
            {
                var item = value as ListItem;
                // When targetType is ListItem, the item is passed back whole.
                if (item != null && targetType != typeof(ListItem))
                {
                    return item.Value;
                }
            }
            return value;
        }

        #endregion
    }
}
