namespace Selvadex.Core.UI.Metadata.Formatting.Wpf
{
    /// <summary>
    /// Interface zajistujici rozdilne formatovani pri vypisu do gridovych elementu besic pisu
    /// </summary>
    public interface IGridViewCellFormatter : IMemberFormatter
    {
        /// <summary>
        /// Formats the cell.
        /// </summary>
        /// <param name="dataItem">The data object.</param>
        /// <param name="value">The value.</param>
        /// <returns>Formatted value</returns>
        string FormatCell(object dataItem, object value);
    }
}
