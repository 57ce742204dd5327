/*
 * Moves one view-model field between a view model and a storage place chosen by attributes. A
 * field with a query-string attribute is read from the request's query string in LoadState and
 * never written back. Otherwise the StateStorage value decides where it lives: LoadFromViewState
 * and SaveToViewState handle page view state, while LoadState and SaveState handle session, local
 * session, application state or the web cache. All four methods read and write the field through
 * reflection under one key fixed at construction.
 */
using System.Reflection;
using System.Web;
using Selvadex.Core.UI.Mvvm.Exceptions;
using Selvadex.Core.UI.Mvvm.Web.Attributes;
using Selvadex.Core.Utils;

namespace Selvadex.Core.UI.Mvvm.Web.State
{
    public class FieldState : IState
    {
        private readonly FieldInfo field;
        private readonly StateStorage stateStorage;
        private readonly string key;
        /// <summary>
        /// Non-null only after the query-string constructor, and that decides which of the two
        /// modes the methods follow.
        /// </summary>
        private readonly QueryStringAttribute queryStringAttribute;

        public FieldState(FieldInfo field, StateStorage stateStorage)
        {
            this.field = field;
            this.stateStorage = stateStorage;
            // The key is the declaring type's full name plus the field name, e.g.
            // "App.Models.OrderViewModel.count".
            this.key = string.Format("{0}.{1}", field.DeclaringType.FullName, field.Name);
        }

        public FieldState(FieldInfo field, QueryStringAttribute queryStringAttribute)
        {
            this.field = field;
            this.queryStringAttribute = queryStringAttribute;
            // The attribute's Key names the query string parameter. When Key is empty, the field
            // name is used.
            this.key = string.IsNullOrEmpty(queryStringAttribute.Key) ? field.Name : queryStringAttribute.Key;
        }

        public FieldState(string key, FieldInfo field, StateStorage stateStorage)
        {
            this.field = field;
            this.stateStorage = stateStorage;
            // An empty key falls back to the same type-qualified name as the first constructor.
            this.key = string.IsNullOrEmpty(key) ? string.Format("{0}.{1}", field.DeclaringType.FullName, field.Name) : key;
        }

        public IViewModel LoadFromViewState(IViewModel viewModel, PageView pageView)
        {
            if (queryStringAttribute == null)
            {
                // Other storage kinds are handled by LoadState and SaveState, so only ViewState
                // storage acts here.
                if (stateStorage == StateStorage.ViewState)
                {
                    // Restore view model state from View State
                    field.SetValue(viewModel, pageView.GetViewStateItem(key));
                }
            }

            return viewModel;
        }

        public void SaveToViewState(IViewModel viewModel, PageView pageView)
        {
            if (queryStringAttribute == null)
            {
                if (stateStorage == StateStorage.ViewState)
                {
                    // Store view model in View State
                    pageView.StoreViewStateItem(key, field.GetValue(viewModel));
                }
            }
        }

        public IViewModel LoadState(IViewModel viewModel, IPageControllerContext context)
        {
            if (queryStringAttribute != null)
            {
                object parsedValue = ViewModelStateManager.ParseQueryStringItem(
                    context.HttpContext.Request.QueryString[key], key, field.FieldType, queryStringAttribute.IsRequired);
                // A missing optional parameter parses to null and leaves the field's current value
                // in place. A missing required parameter or a bad format throws
                // ViewModelException.
                if (parsedValue != null) field.SetValue(viewModel, parsedValue);
            }
            else
            {
                // No case matches ViewState storage, so such fields are left untouched here. The
                // retrieved value is assigned as it is.
                switch (stateStorage)
                {
                    case StateStorage.SessionState:
                        field.SetValue(viewModel, context.GetSessionStateItem<object>(key));
                        break;
                    case StateStorage.LocalSessionState:
                        field.SetValue(viewModel, context.GetLocalSessionStateItem<object>(key));
                        break;
                    case StateStorage.ApplicationState:
                        field.SetValue(viewModel, context.GetApplicationStateItem<object>(key));
                        break;
                    case StateStorage.WebCache:
                        field.SetValue(viewModel, context.GetCacheItem<object>(key));
                        break;
                }
            }
            return viewModel;
        }

        public void SaveState(IViewModel viewModel, IPageControllerContext context)
        {
            // Query string values are input only and are never stored.
            if (queryStringAttribute != null) return;
            
            switch (stateStorage)
            {
                case StateStorage.SessionState:
                    context.StoreSessionStateItem(key, field.GetValue(viewModel));
                    break;
                case StateStorage.LocalSessionState:
                    context.StoreLocalSessionStateItem(key, field.GetValue(viewModel));
                    break;
                case StateStorage.ApplicationState:
                    context.StoreApplicationStateItem(key, field.GetValue(viewModel));
                    break;
                case StateStorage.WebCache:
                    context.StoreCacheItem(key, field.GetValue(viewModel));
                    break;
            }
        }
    }
}
