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
        public object Build(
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
            memberUIBuilder.BindingSource = BindingSource;
            var memberControl = (FrameworkElement)memberUIBuilder.Build(parent);
            Grid.SetRow(memberControl, row);
            Grid.SetColumn(memberControl, column);
            if (memberMetadata.Colspan > 0)
                Grid.SetColumnSpan(memberControl, memberMetadata.Colspan);
            return memberControl;
        }
    }
}
