/*
 * Drives a GridView from table metadata and, optionally, from a grid view model. When metadata is
 * present, columns are created and given their metadata at Load, and bound-field cells are
 * formatted as rows bind. At PreRender the grid binds its data unless something already bound it
 * during the request, which the DataBound event tracks. The model constructor also links the model
 * and an IGridView both ways and routes sorting and paging to the model's commands.
 */
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvadex.Core.UI.Mvvm.Web.Controls;
using GridView = System.Web.UI.WebControls.GridView;
using Selvadex.Core.UI.Metadata;
using System;
using Selvadex.Core.Aspects;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Metadata.Formatting.Web;
using Selvadex.Core.UI.Controls.Web;
using Selvadex.Core.UI.Metadata.Formatting;
using Selvadex.Core.UI.Mvvm.Web.Attributes;

namespace Selvadex.Core.UI.Mvvm.Web.Binding
{
    public class GridViewCommandsBinding : Binding
    {
        /// <summary>
        /// Indikátor naplnění datového zdroje gridu
        /// </summary>
        private bool isDataBound = false;
        /// <summary>
        /// Null disables column creation and cell formatting; both constructors subscribe Load and
        /// RowDataBound only when it is set.
        /// </summary>
        private readonly TableUIMetadata tableMetadata;

        [AssertAttribute]
        protected internal GridViewCommandsBinding(GridView control, GridViewModel gridViewModel) : base(control)
        {
            MethodExecutionEventArgs eventArgs = new MethodExecutionEventArgs(this, new object[] { control, gridViewModel }, null);
            WovenAspects.AssertAttribute_125.OnEnter(eventArgs);
            tableMetadata = gridViewModel.TableMetadata;
            // Only grids implementing IGridView get the two-way link; a plain GridView still gets
            // sorting, paging and automatic binding.
            if (control is IGridView) {
                gridViewModel.GridView = (IGridView) control;
                ((IGridView)control).GridViewModel = gridViewModel;
            }
            if (gridViewModel.TableMetadata != null)
            {
                control.RowDataBound += control_RowDataBound;
                control.Load += control_Load;
            }
            // This constructor always binds automatically at PreRender.
            control.PreRender += control_PreRender;
            control.Sorting += (sender, e) => gridViewModel.SortingCommand.Execute(e);
            control.PageIndexChanging += (sender, e) => gridViewModel.PageIndexChangingCommand.Execute(e);
            control.DataBound += (sender, e) => isDataBound = true;
        }
        
        [AssertAttribute]
        protected internal GridViewCommandsBinding(GridView control, TableUIMetadata tableMetadata, bool autoBind = true) : base(control)
        {
            MethodExecutionEventArgs eventArgs = new MethodExecutionEventArgs(this, new object[] { control, tableMetadata, autoBind }, null);
            WovenAspects.AssertAttribute_126.OnEnter(eventArgs);
            this.tableMetadata = tableMetadata;
            if (tableMetadata != null)
            {
                control.RowDataBound += control_RowDataBound;
                control.Load += control_Load;
            }
            // With autoBind false the caller must call DataBind. This constructor also wires no
            // sorting or paging, and the isDataBound flag goes unread because no PreRender handler
            // exists.
            if (autoBind)
                control.PreRender += control_PreRender;
            control.DataBound += (sender, e) => isDataBound = true;
        }

        private void control_Load(object sender, EventArgs e)
        {
            // Columns must exist before data binding so that RowDataBound finds them; then every
            // metadata-aware column receives the entry matching its DataField.
            GridViewUtils.CreateColumns((GridView)control, tableMetadata);
            foreach (var column in ((GridView)control).Columns.OfType<IDataControlField>()) {
                column.ColumnMetadata = tableMetadata[column.DataField];
            }
        }

        private void control_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow && tableMetadata != null) {
                foreach (DataControlFieldCell cell in e.Row.Cells) {
                    // IDataControlField columns got their metadata at Load, so they are skipped
                    // here. Only BoundField cells whose DataField has visible metadata are
                    // rewritten; all other cells keep their default rendering.
                    if (!(cell.ContainingField is IDataControlField)) {
                        BoundField boundField = cell.ContainingField as BoundField;
                        IColumnUIMetadata column = boundField == null ? null : tableMetadata[boundField.DataField];
                        if (column != null && column.Visible) {
                            // The value is read by the metadata's ColumnName, not by the field's
                            // DataField. A formatter implementing ITableCellFormatter fills the
                            // cell itself; otherwise FormatValue produces the text, with DBNull
                            // passed as null.
                            object value = DataBinder.Eval(e.Row.DataItem, column.ColumnName);
                            if (column.Formatter is ITableCellFormatter) {
                                ((ITableCellFormatter)column.Formatter).FormatCell(cell, value);
                            } else {
                                cell.Text = column.FormatValue(value is DBNull ? null : value);
                            }
                        }
                    }
                }
            }
        }

        private void control_PreRender(object sender, EventArgs e)
        {
            // Prevents a second DataBind when the page or a command handler has already bound the
            // grid earlier in the request.
            if (!this.isDataBound)
                control.DataBind();
        }

        static GridViewCommandsBinding()
        {
            ((MethodLevelAspect) WovenAspects.AssertAttribute_126).RuntimeInitialization(ReflectionHelper.GetMethod(typeof(GridViewCommandsBinding), ".ctor", @"Void .ctor(System.Web.UI.WebControls.GridView, Selvadex.Core.UI.Metadata.TableUIMetadata, Boolean)"));
            ((MethodLevelAspect) WovenAspects.AssertAttribute_125).RuntimeInitialization(ReflectionHelper.GetMethod(typeof(GridViewCommandsBinding), ".ctor", @"Void .ctor(System.Web.UI.WebControls.GridView, Selvadex.Core.UI.Mvvm.Web.Controls.GridViewModel)"));
        }
    }
}
