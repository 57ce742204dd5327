/*
 * Creates member UI builders from member metadata, one for the value control and one for its
 * label.
 */
namespace Selvadex.Core.UI.UIBuilding
{
    using Metadata;

    public interface IUIBuilderFactory 
    {
        MemberUIBuilder CreateMemberValueUIBuilder(MemberUIMetadata memberMetadata);
        MemberUIBuilder CreateMemberLabelUIBuilder(MemberUIMetadata memberMetadata);
    }
}
