using System.Web.UI.WebControls;

namespace Selvadex.Core.UI.Metadata.Formatting.Web
{
    /// <summary>
    /// Interface for provider allowing to render cell value
    /// </summary>
    public interface ITableCellFormatter : IMemberFormatter
    {
        /// <summary>
        /// Loads the value from <see cref="TableCell.Text"/> to native format.
        /// </summary>
        /// <param name="cell">The cell.</param>
        void LoadCellValue(TableCell cell);

        /// <summary>
        /// Formats the cell content.
        /// </summary>
        /// <param name="cell">The cell.</param>
        /// <param name="value">The value.</param>
        void FormatCell(TableCell cell, object value);
    }
}
