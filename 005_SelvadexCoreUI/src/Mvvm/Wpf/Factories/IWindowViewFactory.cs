/*
 * Resolves a view interface to a concrete view type, then creates the view from a controller
 * context and extra constructor-style arguments.
 */
namespace Selvadex.Core.UI.Mvvm.Wpf.Factories
{
    using System;

    public interface IWindowViewFactory
    {
        Type GetViewType(Type interfaceType);
        Type GetViewType<TViewInterface>();

        IWindowView CreateView(Type viewType, IControllerContext context, params object[] args);
        TViewInterface CreateView<TViewInterface>(IControllerContext context, params object[] args) where TViewInterface : IWindowView;
    }
}
