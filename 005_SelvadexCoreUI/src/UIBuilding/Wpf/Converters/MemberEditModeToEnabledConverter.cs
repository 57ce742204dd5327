/*
 * Maps a member edit mode to a control's enabled flag: null, or any mode other than Disabled,
 * gives true.
 */
using System;
using System.Windows.Data;
using Selvadex.Core.UI.Metadata;

namespace Selvadex.Core.UI.UIBuilding.Wpf.Converters
{
    public class MemberEditModeToEnabledConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return true;
            else return (MemberEditMode)value != MemberEditMode.Disabled;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting back from a flag produces only Editable or Disabled, so any other mode
            // round-trips to Editable; null stays null.
            if (value == null)
                return null;
            else if ((bool)value)
                return MemberEditMode.Editable;
            else
                return MemberEditMode.Disabled;
        }
    }
}
