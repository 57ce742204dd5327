/*
 * Maps a view type to the window controller that serves it.
 */
namespace Selvadex.Core.UI.Mvvm.Wpf.Factories
{
    public interface IWindowControllerFactory
    {
        IWindowController GetWindowController(System.Type viewType);
    }
}
