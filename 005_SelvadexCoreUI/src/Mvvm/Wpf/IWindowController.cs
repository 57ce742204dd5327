/*
 * Input controller for a window that exposes its window controller context.
 */
namespace Selvadex.Core.UI.Mvvm.Wpf
{
    public interface IWindowController : IInputController
    {
        IWindowControllerContext Context { get; }
    }
}
