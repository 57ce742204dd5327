using System.Web.UI;

namespace Selvadex.Core.UI.Metadata.Formatting.Mvc
{
    /// <summary>
    /// Formats HTML table cell and their content.
    /// </summary>
    public interface ITableCellFormatter :  IMemberFormatter
    {
        /// <summary>
        /// Writes value formatted for display to the HTML writer.
        /// </summary>
        /// <param name="htmlWriter">The HTML writer.</param>
        /// <param name="value">The value.</param>
        /// <param name="columnUIMetadata">The column UI metadata.</param>
        void FormatCell(HtmlTextWriter htmlWriter, object value, IColumnUIMetadata columnUIMetadata);

        /// <summary>
        /// Writes attributes of HTML cell to the HTML writer.
        /// </summary>
        /// <param name="htmlWriter">The HTML writer.</param>
        /// <param name="value">The value.</param>
        /// <param name="columnUIMetadata">The column UI metadata.</param>
        void FormatCellAttributes(HtmlTextWriter htmlWriter, object value, IColumnUIMetadata columnUIMetadata);
    }
}
