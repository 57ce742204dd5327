using System.Web.UI;

namespace Selvadex.Core.UI.Metadata.Formatting.Mvc
{
    /// <summary>
    /// Formats rows of a HTML table.
    /// </summary>
    public interface ITableRowFormatter : IMemberFormatter
    {
        /// <summary>
        /// Writes attributes of HTML row to the HTML writer.
        /// </summary>
        /// <param name="htmlWriter">The HTML writer.</param>
        /// <param name="value">The value.</param>
        /// <param name="columnUIMetadata">The column UI metadata.</param>
        void FormatRowAttributes(HtmlTextWriter htmlWriter, object value, IColumnUIMetadata columnUIMetadata);
    }
}
