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
            parentListView.View = gridView;

            return null;
        }

        #endregion
    }
}
