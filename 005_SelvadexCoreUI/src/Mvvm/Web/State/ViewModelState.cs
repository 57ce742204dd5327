/*
 * Stores or restores a whole view model under its type's full name, either in page view state or
 * in one of the request-level stores. It serves types marked Stateful at class level.
 */
using System;
using Selvadex.Core.UI.Mvvm.Web.Attributes;

namespace Selvadex.Core.UI.Mvvm.Web.State
{
    public class ViewModelState : IState
    {
        private readonly Type viewModelType;
        private readonly StateStorage stateStorage;

        public ViewModelState(Type viewModelType, StateStorage stateStorage)
        {
            this.viewModelType = viewModelType;
            this.stateStorage = stateStorage;
        }
        
        public IViewModel LoadFromViewState(IViewModel viewModel, PageView pageView)
        {
            // With ViewState storage, the stored object is returned in place of the input,
            // whatever it is, with no fallback.
            if (stateStorage == StateStorage.ViewState)
            {
                // Restore view model state from View State
                return (IViewModel)pageView.GetViewStateItem(viewModelType.FullName);
            }
            return viewModel;
        }

        public void SaveToViewState(IViewModel viewModel, PageView pageView)
        {
            if (stateStorage == StateStorage.ViewState)
            {
                // Store view model in View State
                pageView.StoreViewStateItem(viewModelType.FullName, viewModel);
            }
        }

        public IViewModel LoadState(IViewModel viewModel, IPageControllerContext context)
        {
            IViewModel result = null;
            // ViewState storage matches no case here, so result stays null and the input is
            // returned.
            switch (stateStorage)
            {
                case StateStorage.SessionState:
                    result = context.GetSessionStateItem<IViewModel>(viewModelType.FullName);
                    break;
                case StateStorage.LocalSessionState:
                    result = context.GetLocalSessionStateItem<IViewModel>(viewModelType.FullName);
                    break;
                case StateStorage.ApplicationState:
                    result = context.GetApplicationStateItem<IViewModel>(viewModelType.FullName);
                    break;
                case StateStorage.WebCache:
                    result = context.GetCacheItem<IViewModel>(viewModelType.FullName);
                    break;
            }
            // Falls back to the given view model when the store yields null for the key.
            return result ?? viewModel;
        }

        public void SaveState(IViewModel viewModel, IPageControllerContext context)
        {
            // The key is only the type's full name, so saving another view model of the same type
            // to the same store overwrites the earlier entry.
            switch (stateStorage)
            {
                case StateStorage.SessionState:
                    context.StoreSessionStateItem(viewModelType.FullName, viewModel);
                    break;
                case StateStorage.LocalSessionState:
                    context.StoreLocalSessionStateItem(viewModelType.FullName, viewModel);
                    break;
                case StateStorage.ApplicationState:
                    context.StoreApplicationStateItem(viewModelType.FullName, viewModel);
                    break;
                case StateStorage.WebCache:
                    context.StoreCacheItem(viewModelType.FullName, viewModel);
                    break;
            }
        }
    }
}
