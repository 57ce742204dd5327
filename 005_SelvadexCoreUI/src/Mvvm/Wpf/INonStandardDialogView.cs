/*
 * Window view whose dialog is awaited asynchronously and closed with an explicit result.
 */
namespace Selvadex.Core.UI.Mvvm.Wpf
{
    using System.Threading.Tasks;

    public interface INonStandardDialogView : IWindowView
    {
        Task<bool?> ShowDialogAsync();
        void Close(bool? dialogResult);
    }
}
