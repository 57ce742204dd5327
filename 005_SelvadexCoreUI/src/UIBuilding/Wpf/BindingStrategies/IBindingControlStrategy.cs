/*
 * Applies a WPF data binding to a control, with the member's UI metadata passed in alongside it.
 */
namespace Selvadex.Core.UI.UIBuilding.Wpf.BindingStrategies
{
    using System.Windows.Data;
    using Metadata;

    public interface IBindingControlStrategy
    {
        void SetupBinding(object control, Binding binding, MemberUIMetadata memberMetadata);
    }
}
