/*
 * A GridView template column driven by IColumnUIMetadata. Assigning metadata sets sort expression,
 * visibility and header caption. InitializeCell attaches handlers to each cell: on data binding a
 * formatter implementing ITableCellFormatter renders the item's column value into the cell, and on
 * Load of a data row with no data item it reads the cell's value back. On PreRender the cell's row
 * has view state turned on.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.Metadata.Formatting.Web;

namespace Selvadex.Core.UI.Controls.Web
{
    public class TemplateField : System.Web.UI.WebControls.TemplateField, IDataControlField
    {
        private IColumnUIMetadata columnMetadata;

        public IColumnUIMetadata ColumnMetadata
        {
            get { return columnMetadata; }
            set
            {
                columnMetadata = value;
                // Clearing the metadata leaves the previously applied sort expression, visibility
                // and caption in place.
                if (value == null) return;
                SortExpression = value.ColumnName;
                Visible = value.Visible;
                if (value.Visible)
                    HeaderText = value.Caption;
            }
        }

        public string DataField { get; set; }

        public override void InitializeCell(DataControlFieldCell cell, DataControlCellType cellType, DataControlRowState rowState, int rowIndex)
        {
            // The caption is reapplied for header cells so it reflects the current metadata.
            if (cellType == DataControlCellType.Header && ColumnMetadata != null)
                HeaderText = ColumnMetadata.Caption;
            base.InitializeCell(cell, cellType, rowState, rowIndex);

            // Handlers are attached per cell each time a cell is initialized.
            cell.Load += cell_Load;
            cell.DataBinding += cell_DataBinding;
            cell.PreRender += cell_PreRender;
        }

        private void cell_DataBinding(object sender, System.EventArgs e)
        {
            var tableCell = (TableCell)sender;
            var dataItem = DataBinder.GetDataItem(tableCell.NamingContainer);
            // Without a data item there is nothing to format, except in design mode where the
            // formatter still runs.
            if (dataItem == null && !DesignMode)
                return;
            if (ColumnMetadata != null && ColumnMetadata.Formatter is ITableCellFormatter)
            {
                // Looks up the value by the metadata's column name, not by DataField.
                var value = DataBinder.Eval(dataItem, ColumnMetadata.ColumnName);
                ((ITableCellFormatter)ColumnMetadata.Formatter).FormatCell(tableCell, value);
            }
        }

        private void cell_Load(object sender, System.EventArgs e)
        {
            var tableCell = (TableCell)sender;
            var dataItem = DataBinder.GetDataItem(tableCell.NamingContainer);
            // Assumes the cell's parent is a GridViewRow; only data rows without a bound data item
            // have their value read back.
            if (((GridViewRow)tableCell.Parent).RowType == DataControlRowType.DataRow 
                && dataItem == null
                && ColumnMetadata != null && ColumnMetadata.Formatter is ITableCellFormatter)
            {
                ((ITableCellFormatter)ColumnMetadata.Formatter).LoadCellValue(tableCell);
            }   
        }

        /// <summary>
        /// Turns on view state for the row that holds the cell.
        /// </summary>
        private void cell_PreRender(object sender, System.EventArgs e)
        {
            ((TableCell)sender).Parent.EnableViewState = true;
        }
    }
}
