/*
 * Attached properties that hide and show a GridViewColumn, which has no visibility of its own.
 * Setting IsColumnVisible to false saves the column's width, header and header template in the
 * private ColumnProps attached property, then sets the width to 0 and puts a collapsed, disabled
 * header in place. Setting it back to true restores the saved values. The default is true, so a
 * column is visible until it is first hidden.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Selvadex.Core.UI.Controls.Wpf
{
    public class GridViewProperties
    {
        /// <summary>
        /// The change callback runs only when the value really changes, so a column is not saved
        /// twice through this property. The cast requires the property to be attached to a
        /// GridViewColumn.
        /// </summary>
        public static readonly DependencyProperty IsColumnVisibleProperty
            = DependencyProperty.RegisterAttached("IsColumnVisible", typeof(bool), typeof(GridViewProperties),
                new PropertyMetadata(true, (d, e) => UpdateColumnVisibility((GridViewColumn)d, (bool)e.NewValue)));

        public static readonly DependencyProperty ColumnNameProperty
            = DependencyProperty.RegisterAttached("ColumnName", typeof(string), typeof(GridViewProperties));

        /// <summary>
        /// Private, so only UpdateColumnVisibility reads and writes the saved state.
        /// </summary>
        private static readonly DependencyProperty ColumnPropsProperty
            = DependencyProperty.RegisterAttached("ColumnProps", typeof(GridViewColumnProperties), typeof(GridViewProperties));

        public static bool GetIsColumnVisible(GridViewColumn column)
        {
            return (bool)column.GetValue(IsColumnVisibleProperty);
        }

        public static void SetIsColumnVisible(GridViewColumn column, bool value)
        {
            column.SetValue(IsColumnVisibleProperty, value);
        }

        public static string GetColumnName(GridViewColumn column)
        {
            return (string)column.GetValue(ColumnNameProperty);
        }

        public static void SetColumnName(GridViewColumn column, string value)
        {
            column.SetValue(ColumnNameProperty, value);
        }

        private static GridViewColumnProperties GetColumnProps(GridViewColumn column)
        {
            return (GridViewColumnProperties)column.GetValue(ColumnPropsProperty);
        }

        private static void SetColumnProps(GridViewColumn column, GridViewColumnProperties value)
        {
            column.SetValue(ColumnPropsProperty, value);
        }

        /// <summary>
        /// Snapshot of the column values that hiding overwrites.
        /// </summary>
        private class GridViewColumnProperties
        {
            public double width;

            public object header;

            public DataTemplate headerTemplate;
        }

        /// <summary>
        /// Example: a column of Width 120 hidden saves 120 and sets 0; shown again, it gets 120
        /// back. Showing a column that was never hidden returns without changes.
        /// </summary>
        internal static void UpdateColumnVisibility(GridViewColumn gridViewColumn, bool value)
        {
            if (value)
            {
                var storedProps = GetColumnProps(gridViewColumn);
                if (storedProps == null) return;

                gridViewColumn.Width = storedProps.width;
                gridViewColumn.Header = storedProps.header;
                // HeaderTemplate is not changed while the column is hidden, so it is restored only
                // when a template was saved.
                if (storedProps.headerTemplate != null)
                    gridViewColumn.HeaderTemplate = storedProps.headerTemplate;
            }
            else
            {
                var props = new GridViewColumnProperties();
                props.width = gridViewColumn.Width;
                props.header = gridViewColumn.Header;
                props.headerTemplate = gridViewColumn.HeaderTemplate;

                SetColumnProps(gridViewColumn, props);

                gridViewColumn.Width = 0;
                // A collapsed header object stands in for the saved header.
                gridViewColumn.Header = new GridViewColumnHeader
                {
                    Visibility = Visibility.Collapsed,
                    IsEnabled = false
                };
            }
        }
    }
}
