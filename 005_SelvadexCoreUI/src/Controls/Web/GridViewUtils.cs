/*
 * Merges table metadata into a GridView's column collection. Metadata is processed in ascending
 * ColumnIndex order; each entry reuses the first existing field whose data field matches the
 * column name, or adds a new BoundField. Fields implementing IDataControlField receive the
 * metadata and apply it themselves; other fields get sort expression, visibility and caption set
 * here.
 */
using System.Linq;
using System.Web.UI.WebControls;
using Selvadex.Core.UI.Metadata;

namespace Selvadex.Core.UI.Controls.Web
{
    public static class GridViewUtils
    {
        public static void CreateColumns(this GridView gridView, TableUIMetadata tableMetadata)
        {
            foreach (var metadata in
                tableMetadata.Columns.OrderBy(c => c.ColumnIndex))
            {
                var column = gridView.Columns.OfType<DataControlField>().FirstOrDefault(c => Match(c, metadata));
                if (column == null)
                {
                    column = new BoundField();
                    // A negative ColumnIndex appends at the end, while other values insert at that
                    // position, shifting later columns right.
                    if (metadata.ColumnIndex >= 0)
                        gridView.Columns.Insert(metadata.ColumnIndex, column);
                    else
                        gridView.Columns.Add(column);
                }

                if(column is IDataControlField)
                    ((IDataControlField)column).ColumnMetadata = metadata;
                else
                {
                    column.SortExpression = metadata.ColumnName;
                    column.Visible = metadata.Visible;
                    // Hidden columns keep whatever header text they already had.
                    if (metadata.Visible)
                        column.HeaderText = metadata.Caption;
                }
            }
        }

        private static bool Match(DataControlField field, IColumnUIMetadata metadata)
        {
            if(field is IDataControlField)
                return ((IDataControlField) field).DataField == metadata.ColumnName;
            // Fields that are neither IDataControlField nor BoundField never match, so a new
            // BoundField is added for their column.
            return field is BoundField && ((BoundField) field).DataField == metadata.ColumnName;
        }
    }
}
