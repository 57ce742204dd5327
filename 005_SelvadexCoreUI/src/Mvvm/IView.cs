namespace Selvadex.Core.UI.Mvvm
{
    /// <summary>
    /// Interface for View.
    /// </summary>
    public interface IView
    {
        /// <summary>
        /// ViewModel
        /// </summary>
        IViewModel ViewModel { get; }
    }

    /// <summary>
    /// Interface for view by ViewModel type.
    /// </summary>
    /// <typeparam name="TViewModel">The type of the view model.</typeparam>
    public interface IView<TViewModel> : IView where TViewModel : IViewModel
    {
        /// <summary>
        /// ViewModel
        /// </summary>
        new TViewModel ViewModel { get; }
    }
}
