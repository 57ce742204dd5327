/*
 * Lays out an entity's members in a WPF Panel as caption/value pairs, placed by each member's Row
 * and Column metadata. Build casts the parent and hands off to BuildControls. BuildControls
 * validates positions, adds row and column definitions to a Grid parent when needed, and then asks
 * the entity builder for a label builder and a value builder for each member. When BindingSource
 * is set, it goes to each value builder before that builder builds its control. Every build step
 * is virtual, so subclasses can change how controls are placed.
 */
namespace Selvadex.Core.UI.UIBuilding.Wpf
{
    using System.Windows;
    using System.Windows.Controls;
    using Selvadex.Core.Aspects;
    using Selvadex.Core.Assertion.Attributes;
    using Selvadex.Core.Logging.Attributes;
    using Selvadex.Core.UI.Metadata;

    public partial class EntitySimpleLayout : IEntityUILayout
    {
        /// <summary>
        /// Stays false if BuildControls throws on a bad position part way through, even though the
        /// earlier members' controls are already in the panel.
        /// </summary>
        protected bool isBuilt = false;

        #region Constructors

        public EntitySimpleLayout()
        {
        }

        public EntitySimpleLayout(object bindingSource)
        {
            this.BindingSource = bindingSource;
        }

        #endregion

        #region IEntityUILayout Members

        public object BindingSource { get; set; }

        public bool IsBuilt
        {
            get { return isBuilt; }
        }

        [Log]
        [Assert]
        public virtual object Build(
            [AssertInstanceOf(typeof(Panel))]
            [AssertNotNull]
            object parent,
            [AssertNotNull]
            EntityUIMetadata entityMetadata,
            [AssertNotNull]
            EntityUIBuilder entityUIBuilder)
        {
            var parentPanel = (Panel)parent;
            BuildControls(parentPanel, entityMetadata, entityUIBuilder);
            return null;
        }

        #endregion

        /// <summary>
        /// Places each member in the row of its metadata: the caption in column 2 * Column, the value control in the next one.
        /// A Grid parent gets the row and column definitions these need.
        /// </summary>
        protected virtual void BuildControls(Panel parent, EntityUIMetadata entityMetadata, EntityUIBuilder entityUIBuilder)
        {
            var grid = parent as Grid;

            foreach (MemberUIMetadata memberMetadata in entityMetadata.Members.Values)
            {
                // A negative Row or Column means the position is unset, and every member needs
                // both set to be placed.
                if (memberMetadata.Row < 0 || memberMetadata.Column < 0)
                    throw new MemberUIMetadataException("Row and Column values must be set in MemberUIMetadata to be used in EntitySimpleLayout.");

                int row = memberMetadata.Row;
                // Each metadata column takes two grid columns: Column 1 puts the caption in grid
                // column 2 and the value in grid column 3.
                int column = memberMetadata.Column * 2;

                // For a panel that is not a Grid, the Grid.Row and Grid.Column values are still
                // set on each control but have no effect on layout.
                if (grid != null)
                {
                    while (grid.RowDefinitions.Count <= row)
                        grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                    // Definitions only grow, never shrink. For Row 2 the grid ends up with at
                    // least 3 rows. For Column 1 (grid column 2) with Colspan 0 the loop runs
                    // until Count is 4; with Colspan 2 it runs until Count is 5, so the value can
                    // cover columns 3 and 4.
                    while (grid.ColumnDefinitions.Count <= column + System.Math.Max(memberMetadata.Colspan, 1))
                        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                }

                BuildCaptionControl(parent, memberMetadata, entityUIBuilder, row, column);
                BuildMemberControl(parent, memberMetadata, entityUIBuilder, row, column + 1);
            }

            isBuilt = true;
        }

        protected virtual FrameworkElement BuildCaptionControl(
            Panel parent,
            MemberUIMetadata memberMetadata,
            EntityUIBuilder entityUIBuilder,
            int row,
            int column)
        {
            var captionControl = (FrameworkElement)entityUIBuilder.GetMemberLabelUIBuilder(memberMetadata).Build(parent);
            Grid.SetRow(captionControl, row);
            Grid.SetColumn(captionControl, column);
            return captionControl;
        }

        protected virtual FrameworkElement BuildMemberControl(
            Panel parent,
            MemberUIMetadata memberMetadata,
            EntityUIBuilder entityUIBuilder,
            int row,
            int column)
        {
            var memberUIBuilder = (IWpfMemberUIBuilder)entityUIBuilder.GetMemberValueUIBuilder(memberMetadata);
            // BindingSource has to be set before Build, because builders such as
            // TextBoxMemberUIBuilder read it while creating the binding.
            memberUIBuilder.BindingSource = BindingSource;
            var memberControl = (FrameworkElement)memberUIBuilder.Build(parent);
            Grid.SetRow(memberControl, row);
            Grid.SetColumn(memberControl, column);
            // A Colspan of 0 or less leaves the control at WPF's default span of one column.
            if (memberMetadata.Colspan > 0)
                Grid.SetColumnSpan(memberControl, memberMetadata.Colspan);
            return memberControl;
        }
    }
}
