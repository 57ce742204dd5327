/*
 * View-side interface that lets code run a delegate on the view's UI thread.
 */
namespace Selvadex.Core.UI.Mvvm.Wpf
{
    public interface IWindowViewInternal : IView
    {
        void InvokeInUIThread(System.Delegate method, params object[] args);
    }
}
