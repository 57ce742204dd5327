using System.Data;

namespace Selvadex.Core.Logging.ObjectLogFormatters
{
    /// <summary>
    /// Converts a <see cref="DataTable"/> to its string representation.
    /// </summary>
    public class DataTableLogFormatter : DefaultObjectLogFormatter
    {
        protected override string DoLog(object obj)
        {
            DataTable t = (DataTable)obj;
            // Only the name and row count, e.g. "Orders - 3 rows". No cell data is written.
            return string.Format("{0} - {1} rows", t.TableName, t.Rows.Count);
        }
    }
}
