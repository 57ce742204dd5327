namespace Selvadex.Core.UI.UIBuilding.Wpf
{
    using Metadata;

    public interface IWpfMemberUIDecorator
    {
        /// <param name="isRequired">
        /// True - if look of the control is set to Required
        /// False - if look of the control isn't set to Required</param>
        void ApplyRequiredLookForValueControl(object control, bool isRequired);
        void ApplyRequiredLookForLabelControl(object control, bool isRequired);
    }
}
