/*
 * Formats a column's cell values for WPF bindings, using the IColumnUIMetadata given to the
 * constructor or set later through UIMetadata. The single-value Convert formats the bound value
 * directly. The multi-value Convert takes the cell value and the row item, and passes both on when
 * the formatter is an IGridViewCellFormatter. Both ConvertBack methods throw
 * NotSupportedException, so these bindings only display.
 */
namespace Selvadex.Core.UI.UIBuilding.Wpf.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using Selvadex.Core.Aspects;
    using Selvadex.Core.Assertion.Attributes;
    using Selvadex.Core.Logging.Attributes;
    using Selvadex.Core.UI.Metadata;
    using Selvadex.Core.UI.Metadata.Formatting.Wpf;

    public class ColumnConverter : IUIMetadataConverter, IValueConverter, IMultiValueConverter
    {
        private IColumnUIMetadata columnMetadata;

        #region Constructors

        [Assert]
        public ColumnConverter(
            IColumnUIMetadata columnMetadata)
        {
            this.columnMetadata = columnMetadata;
        }

        #endregion

        #region IUIMetadataConverter Members

        public IUIMetadata UIMetadata
        {
            get { return columnMetadata; }
            // The setter casts, so a metadata object that is not an IColumnUIMetadata raises
            // InvalidCastException here.
            [Assert]
            set { columnMetadata = (IColumnUIMetadata)value; }
        }

        #endregion

        #region IValueConverter Members

        public object Convert(
            object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This single-value path does no NamedObject filtering; the raw bound value goes
            // straight to FormatValue.
            return columnMetadata.FormatValue(value);
        }

        public object ConvertBack(
            object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("ConvertBack() not supported.");
        }

        #endregion

        #region IMultiValueConverter Members

        [Assert]
        public object Convert(
            [AssertCollectionSizeEqual(2)]
            [AssertNotNull] object[] value,
            Type targetType,
            [NoAssert] object parameter,
            [NoAssert] CultureInfo culture)
        {
            // value[0] is the cell value and value[1] the row item, in the order
            // GridViewTabularLayout adds its two child bindings. A value whose runtime type is
            // WPF's internal NamedObject placeholder is treated like null, so formatters never
            // receive it.
            var cellValue = value[0] == null || value[0].GetType().FullName == "MS.Internal.NamedObject" ? null : value[0];

            // Only an IGridViewCellFormatter receives the row item along with the cleaned value;
            // any other formatter sees just the value.
            if (columnMetadata.Formatter is IGridViewCellFormatter)
            {
                return ((IGridViewCellFormatter)columnMetadata.Formatter).FormatCell(value[1], cellValue);
            }
            else
            {
                return columnMetadata.FormatValue(cellValue);
            }
        }

        public object[] ConvertBack(
            object value,
            Type[] targetType,
            object parameter,
            CultureInfo culture)
        {
            throw new NotSupportedException("ConvertBack() not supported.");
        }

        #endregion
    }
}
