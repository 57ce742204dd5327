/*
 * Tells whether UI building is loading entity values or saving them.
 */
namespace Selvadex.Core.UI.UIBuilding
{
    public enum UIBuildingContextType
    {
        LoadingEntityValues,
        SavingEntityValues
    }
}
