using System;
using System.Reflection;

namespace Selvadex.Core.UI.Mvvm
{
    /// <summary>
    /// Interface controller contextu
    /// </summary>
    public interface IControllerContext
    {
        /// <summary>
        /// Aktuální view
        /// </summary>
        IView CurrentView { get; }
    }

    /// <summary>
    /// Interface controlleru pro vstupy
    /// </summary>
    public interface IInputController
    {
        /// <summary>
        /// Context
        /// </summary>
        IControllerContext Context { get; }

        /// <summary>
        /// Je viditelná položka v menu, která provádí danou akci?
        /// </summary>
        bool IsMenuItemVisible { get; }

        /// <summary>
        /// Vykoná danou akci.
        /// </summary>
        /// <param name="actionName">Jméno akce.</param>
        /// <param name="sender">Odesilatel.</param>
        /// <param name="args">Argumenty.</param>
        void ExecuteAction(string actionName, object sender, object args);

        /// <summary>
        /// Vykoná danou akci.
        /// </summary>
        /// <param name="action">Metoda.</param>
        /// <param name="sender">Odesilatel.</param>
        /// <param name="args">Argumenty.</param>
        void ExecuteAction(MethodInfo action, object sender, object args);

        /// <summary>
        /// Vykoná danou akci.
        /// </summary>
        /// <param name="actionName">Jméno akce.</param>
        void ExecuteAction(string actionName);

        /// <summary>
        /// Vykoná danou akci.
        /// </summary>
        /// <param name="action">Metoda.</param>
        void ExecuteAction(MethodInfo action);

        /// <summary>
        /// Navrací chybovou akci
        /// </summary>
        /// <param name="e">Samotná výjimka</param>
        /// <returns></returns>
        ActionResult Error(Exception e);
    }
}
