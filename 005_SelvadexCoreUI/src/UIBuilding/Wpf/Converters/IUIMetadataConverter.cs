/*
 * WPF value converter that also holds a settable UI metadata object.
 */
namespace Selvadex.Core.UI.UIBuilding.Wpf.Converters
{
    using System.Windows.Data;
    using Metadata;

    public interface IUIMetadataConverter : IValueConverter
    {
        IUIMetadata UIMetadata { get; set; }
    }
}
