/*
 * Supplies builders for a member's value and label; each call returns a new instance wrapping the
 * given metadata, DefaultMemberUIBuilder for the value and LabelMemberUIBuilder for the label.
 */
using Selvadex.Core.UI.Metadata;

namespace Selvadex.Core.UI.UIBuilding.Web
{
    public class StaticTextUIBuilderFactory : IUIBuilderFactory
    {
        #region IUIBuilderFactory Members

        public MemberUIBuilder CreateMemberValueUIBuilder(MemberUIMetadata memberMetadata)
        {
            return new DefaultMemberUIBuilder(memberMetadata);
        }

        public MemberUIBuilder CreateMemberLabelUIBuilder(MemberUIMetadata memberMetadata)
        {
            return new LabelMemberUIBuilder(memberMetadata);
        }

        #endregion
    }
}
