/*
 * Carries one view-model property between the view model and the place its attributes name. With a
 * query-string attribute, LoadState parses the request parameter into the property and SaveState
 * does nothing. Without one, the StateStorage value sends the value either to page view state,
 * through LoadFromViewState and SaveToViewState, or to session, local session, application state
 * or the web cache, through LoadState and SaveState. Values go through PropertyInfo.GetValue and
 * SetValue with a null index, so loading needs a setter and saving needs a getter.
 */
using System.Reflection;
using System.Web;
using Selvadex.Core.UI.Mvvm.Exceptions;
using Selvadex.Core.UI.Mvvm.Web.Attributes;
using Selvadex.Core.Utils;

namespace Selvadex.Core.UI.Mvvm.Web.State
{
    public class PropertyState : IState
    {
        private readonly PropertyInfo property;
        private readonly StateStorage stateStorage;
        private readonly string key;
        /// <summary>
        /// Set only by the query-string constructor. The methods branch on whether it is null.
        /// </summary>
        private readonly QueryStringAttribute queryStringAttribute;

        public PropertyState(PropertyInfo property, StateStorage stateStorage)
        {
            this.property = property;
            this.stateStorage = stateStorage;
            // Property Total on App.Models.OrderViewModel gives the key
            // "App.Models.OrderViewModel.Total".
            this.key = string.Format("{0}.{1}", property.DeclaringType.FullName, property.Name);
        }

        public PropertyState(PropertyInfo property, QueryStringAttribute queryStringAttribute)
        {
            this.property = property;
            this.queryStringAttribute = queryStringAttribute;
            // Uses the attribute's Key as the query parameter name, or the property name when Key
            // is empty.
            this.key = string.IsNullOrEmpty(queryStringAttribute.Key) ? property.Name : queryStringAttribute.Key;
        }

        public PropertyState(string key, PropertyInfo property, StateStorage stateStorage)
        {
            this.property = property;
            this.stateStorage = stateStorage;
            // Keeps an explicit key, such as one given on the Stateful attribute. Otherwise it
            // builds the type-qualified default.
            this.key = string.IsNullOrEmpty(key) ? string.Format("{0}.{1}", property.DeclaringType.FullName, property.Name) : key;
        }
        
        public IViewModel LoadFromViewState(IViewModel viewModel, PageView pageView)
        {
            if (queryStringAttribute == null)
            {
                // View state is page-scoped, so it has its own load and save pair. LoadState and
                // SaveState skip ViewState storage.
                if (stateStorage == StateStorage.ViewState)
                {
                    // Restore view model state from View State
                    property.SetValue(viewModel, pageView.GetViewStateItem(key), null);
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
                    pageView.StoreViewStateItem(key, property.GetValue(viewModel, null));
                }
            }
        }

        public IViewModel LoadState(IViewModel viewModel, IPageControllerContext context)
        {
            if (queryStringAttribute != null)
            {
                object parsedValue = ViewModelStateManager.ParseQueryStringItem(
                    context.HttpContext.Request.QueryString[key], key, property.PropertyType, queryStringAttribute.IsRequired);
                // Null means the parameter was absent and optional, so the property keeps what it
                // held. Parse failures surface as ViewModelException.
                if (parsedValue != null) property.SetValue(viewModel, parsedValue, null);
            }
            else
            {
                // Whatever the context returns for the key is assigned. Storage kinds not listed
                // leave the property unchanged.
                switch (stateStorage)
                {
                    case StateStorage.SessionState:
                        property.SetValue(viewModel, context.GetSessionStateItem<object>(key), null);
                        break;
                    case StateStorage.LocalSessionState:
                        property.SetValue(viewModel, context.GetLocalSessionStateItem<object>(key), null);
                        break;
                    case StateStorage.ApplicationState:
                        property.SetValue(viewModel, context.GetApplicationStateItem<object>(key), null);
                        break;
                    case StateStorage.WebCache:
                        property.SetValue(viewModel, context.GetCacheItem<object>(key), null);
                        break;
                }
            }
            return viewModel;
        }

        public void SaveState(IViewModel viewModel, IPageControllerContext context)
        {
            // Query-string properties are input only, so nothing is stored.
            if (queryStringAttribute != null) return;
           
            switch (stateStorage)
            {
                case StateStorage.SessionState:
                    context.StoreSessionStateItem(key, property.GetValue(viewModel, null));
                    break;
                case StateStorage.LocalSessionState:
                    context.StoreLocalSessionStateItem(key, property.GetValue(viewModel, null));
                    break;
                case StateStorage.ApplicationState:
                    context.StoreApplicationStateItem(key, property.GetValue(viewModel, null));
                    break;
                case StateStorage.WebCache:
                    context.StoreCacheItem(key, property.GetValue(viewModel, null));
                    break;
            }
        }
    }
}
