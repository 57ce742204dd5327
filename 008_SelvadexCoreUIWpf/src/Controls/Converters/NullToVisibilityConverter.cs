/*
 * Maps a binding value to a Visibility: null gives Collapsed, anything else gives Visible, and
 * converting back is refused.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
namespace Selvadex.Core.UI.Wpf.Controls.Converters
{
    public class NullToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The target type, parameter and culture are ignored, and Collapsed also frees the
            // element's layout space.
            if (value == null) return Visibility.Collapsed;
            else return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException(string.Format("{0}.ConvertBack not supported.", GetType().FullName));
        }
    }
}
