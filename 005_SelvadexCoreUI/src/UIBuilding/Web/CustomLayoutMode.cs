/*
 * Chooses between the two web custom layout modes, Attach and Build.
 */
namespace Selvadex.Core.UI.UIBuilding.Web
{
    public enum CustomLayoutMode
    {
        Attach,
        Build
    }
}
