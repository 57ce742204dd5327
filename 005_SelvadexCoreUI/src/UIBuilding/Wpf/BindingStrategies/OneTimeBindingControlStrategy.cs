/*
 * Sets a binding to one-time mode, so WPF reads the source value once and pushes no later changes
 * in either direction; the control and metadata are ignored.
 */
using System.Windows.Controls;
using System.Windows.Data;
using Selvadex.Core.UI.Metadata;

namespace Selvadex.Core.UI.UIBuilding.Wpf.BindingStrategies
{
    public class OneTimeBindingControlStrategy : IBindingControlStrategy
    {
        public void SetupBinding(object control, Binding binding, MemberUIMetadata memberMetadata)
        {
            binding.Mode = BindingMode.OneTime;
        }
    }
}
