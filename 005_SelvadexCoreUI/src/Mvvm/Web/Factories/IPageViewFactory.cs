using System;
using System.Web.UI;

namespace Selvadex.Core.UI.Mvvm.Web.Factories
{
    /// <summary>
    /// MVC view abstract factory
    /// </summary>
    public interface IPageViewFactory
    {
        /// <summary>
        /// Gets the URL of view.
        /// </summary>
        /// <param name="viewType">Type of the view.</param>
        /// <returns>URL of view.</returns>
        string GetViewUrl(Type viewType);

        /// <summary>
        /// Gets the URL of view.
        /// </summary>
        /// <typeparam name="TViewInterface">Type of the view.</typeparam>
        /// <returns>URL of view.</returns>
        string GetViewUrl<TViewInterface>();

        /// <summary>
        /// Creates the view by page name.
        /// </summary>
        /// <param name="url">URL of the view.</param>
        /// <returns>View.</returns>
        IPageView CreateView(string url);

        /// <summary>
        /// Vytvoří view podle typu, pokud v mapování víc view má shodný typ, pak metoda navrátí první nalezené view.
        /// </summary>
        /// <param name="viewType">Typ view.</param>
        /// <returns>View odpovídájící zadanému typu.</returns>
        IPageView CreateView(Type viewType);

        /// <summary>
        /// Creates the view by given interface type. 
        /// </summary>
        /// <typeparam name="TViewInterface">The type of the view interface.</typeparam>
        /// <returns>View</returns>
        TViewInterface CreateView<TViewInterface>();
    }
}
