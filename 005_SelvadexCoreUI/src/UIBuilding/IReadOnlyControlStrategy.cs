/*
 * Sets or clears the read-only state of a control passed as an untyped object.
 */
namespace Selvadex.Core.UI.UIBuilding
{
    public interface IReadOnlyControlStrategy
    {
        void ApplyReadOnly(object control, bool isReadOnly);
    }
}
