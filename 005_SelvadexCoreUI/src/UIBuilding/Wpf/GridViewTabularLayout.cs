/*
 * Turns table metadata into a WPF GridView and installs it as the View of a target ListView. Each
 * cell displays a MultiBinding over two things: the row item's property named by ColumnName and
 * the row item itself. A ColumnConverter holding that column's metadata converts them for display.
 * CellValueBindingMode, which is OneWay unless changed, applies to both the MultiBinding and its
 * property binding.
 */
namespace Selvadex.Core.UI.UIBuilding.Wpf
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Selvadex.Core.Aspects;
    using Selvadex.Core.Assertion.Attributes;
    using Selvadex.Core.Logging.Attributes;
    using Selvadex.Core.UI.Controls.Wpf;
    using Selvadex.Core.UI.Metadata;
    using Selvadex.Core.UI.UIBuilding.Wpf.Converters;

    public partial class GridViewTabularLayout : ITabularUILayout
    {
        #region Constructors

        public GridViewTabularLayout()
        {
            CellValueBindingMode = BindingMode.OneWay;
        }

        #endregion

        #region ITabularUILayout Members

        private bool isBuilt = false;

        public BindingMode CellValueBindingMode { get; set; }

        public bool IsBuilt
        {
            get { return isBuilt; }
        }

        [Assert]
        [Log]
        public object Build(
            [AssertInstanceOf(typeof(ListView))]
            [AssertNotNull]
            object parent,
            TableUIMetadata tableMetadata)
        {
            var parentListView = (ListView)parent;
            var gridView = BuildGridView(tableMetadata, CellValueBindingMode);
            // Each call replaces whatever View the ListView had, so building again swaps in a
            // fresh GridView.
            parentListView.View = gridView;

            return null;
        }

        #endregion

        /// <summary>
        /// One column for each column metadata: the cell shows the formatted value (ColumnConverter gets the value and the row item),
        /// a hidden column is kept collapsed through GridViewProperties.
        /// </summary>
        protected virtual GridView BuildGridView(TableUIMetadata tableMetadata, BindingMode cellValueBindingMode)
        {
            var gridView = new GridView();

            foreach (IColumnUIMetadata columnMetadata in tableMetadata.Columns)
            {
                var cellBinding = new MultiBinding
                {
                    Converter = new ColumnConverter(columnMetadata),
                    Mode = cellValueBindingMode
                };
                cellBinding.Bindings.Add(new Binding(columnMetadata.ColumnName) { Mode = cellValueBindingMode });
                // A Binding with no path yields the row item itself, which ColumnConverter
                // receives as value[1] for cell formatters.
                cellBinding.Bindings.Add(new Binding());

                var column = new GridViewColumn
                {
                    Header = columnMetadata.Caption,
                    DisplayMemberBinding = cellBinding
                };
                // A Width of 0 or less leaves the column at its default width, which WPF sizes to
                // its content.
                if (columnMetadata.Width > 0)
                {
                    column.Width = columnMetadata.Width;
                }
                // Stores the metadata column name on the GridViewColumn as an attached value,
                // since the column itself carries only a Header and a binding.
                GridViewProperties.SetColumnName(column, columnMetadata.ColumnName);
                GridViewProperties.SetIsColumnVisible(column, columnMetadata.Visible);

                gridView.Columns.Add(column);
            }

            isBuilt = true;
            return gridView;
        }
    }
}
