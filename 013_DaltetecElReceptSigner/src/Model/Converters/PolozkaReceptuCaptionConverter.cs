/*
 * Builds a multi-binding caption from a label and an item's Poradi, for example "Lék" and Poradi 2
 * give "Lék #2", and converts one way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using Daltetec.ElRecept.Model.Recepty;



namespace Daltetec.ElRecept.Signer.Model.Converters
{
	public class PolozkaReceptuCaptionConverter : IMultiValueConverter
	{
		public object Convert( object []values, Type targetType, object parameter, CultureInfo culture )
		{
			if( (null == values) || (values.Length == 0) || (null == values[0]) )
			{
				return null;
			}

			// A second value of any type other than LecivyPripravek makes the cast throw, and a
			// missing item leaves the caption as "Lék #".
			LecivyPripravek polozka = (values.Length > 1) ? (LecivyPripravek) values[1] : null;

			return string.Format( "{0} #{1}", values[0], polozka?.Poradi );
		}

		public object[] ConvertBack( object value, Type[] targetTypes, object parameter, CultureInfo culture )
		{
			throw new NotImplementedException();
		}
	}
}
