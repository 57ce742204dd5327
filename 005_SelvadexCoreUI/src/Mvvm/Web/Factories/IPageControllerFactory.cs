using System;
using System.Web;
using System.Web.UI;
using Selvadex.Core.Logging;
using Castle.DynamicProxy;

namespace Selvadex.Core.UI.Mvvm.Web.Factories
{
    /// <summary>
    /// Web controller abstract factory.
    /// </summary>
    public interface IPageControllerFactory
    {
        /// <summary>
        /// Resolves the controller by page name.
        /// </summary>
        /// <param name="url">Aktuální url adresa stránky</param>
        /// <returns>Controller Mvc.</returns>
        IPageController GetPageController(string url);

        /// <summary>
        /// Resolves URL of action for a specific page controller.
        /// </summary>
        /// <param name="pageControllerType">Type of the page controller.</param>
        /// <param name="actionName">Name of the action.</param>
        /// <returns></returns>
        string ResolveActionUrl(Type pageControllerType, string actionName);
    }
}
