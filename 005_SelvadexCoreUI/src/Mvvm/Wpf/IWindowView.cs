/*
 * Declares what a window view offers its controller: its context and visibility, showing it
 * modeless or as a dialog, hiding, closing, refreshing its model, and message boxes. The generic
 * form adds a typed view model through IView<TViewModel>.
 */
namespace Selvadex.Core.UI.Mvvm.Wpf
{
    using System.Windows;

    public interface IWindowView : IView
    {
        IWindowControllerContext Context {get;}

        bool IsVisible { get; }

        void Show();
        bool? ShowDialog();

        void Hide();
        void Close();

        void RefreshModel();

        /// <summary>
        /// The overloads follow the System.Windows.MessageBox.Show parameter chain, each adding one
        /// argument to the previous one.
        /// </summary>
        MessageBoxResult ShowMessageBox(string messageBoxText);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage image);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult, MessageBoxOptions options);
    }

    /// <summary>
    /// Adds no members of its own; it only joins the window members with the typed view model
    /// members.
    /// </summary>
    public interface IWindowView<TViewModel> : IWindowView, IView<TViewModel> where TViewModel : IViewModel
    {
    }
}
