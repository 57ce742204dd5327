/*
 * Controller context that can run a delegate with arguments on the UI thread.
 */
namespace Selvadex.Core.UI.Mvvm.Wpf
{
    public interface IWindowControllerContext : IControllerContext
    {
        void InvokeInUIThread(System.Delegate method, params object[] args);
    }
}
