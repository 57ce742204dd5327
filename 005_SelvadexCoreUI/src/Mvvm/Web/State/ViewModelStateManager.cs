/*
 * Keeps one StateCollection for each view-model type MvvmInitializer reports, built at
 * construction. It hands these out by a view model's runtime type and also parses query-string
 * values for the state classes.
 */
using System;
using System.Collections.Generic;
using Selvadex.Core.UI.Mvvm.Exceptions;
using Selvadex.Core.Utils;

namespace Selvadex.Core.UI.Mvvm.Web.State
{
    public class ViewModelStateManager
    {
        private readonly IDictionary<Type, IState> stateData = new Dictionary<Type, IState>();

        public ViewModelStateManager()
        {
            InitializeStateData();
        }

        public IState GetState(IViewModel viewModel)
        {
            IState state;
            if (stateData.TryGetValue(viewModel.GetType(), out state))
            {
                return state;
            }

            // Unknown types get a new collection on every call, and it is not added to the cache.
            return new StateCollection(viewModel.GetType());
        }

        protected void InitializeStateData()
        {
            // Initialize state data for every used view model
            foreach (Type viewModelType in MvvmInitializer.Instance.ViewModelsTypes)
            {
                // Dictionary.Add throws if the same type is listed twice.
                stateData.Add(viewModelType, new StateCollection(viewModelType));
            }
        }

        internal static object ParseQueryStringItem(string value, string key, Type targetType, bool isRequired)
        {
            try
            {
                if (value != null)
                {
                    return StringUtils.Parse(value, targetType);
                }
                if (isRequired)
                {
                    // This throw is not a FormatException, so the catch below lets it pass
                    // unchanged.
                    throw new ViewModelException(string.Format("Required query string item missing in the request: {0}", key));
                }
                return null;
            }
            catch (FormatException e)
            {
                throw new ViewModelException(string.Format("Query string item format is invalid: {0}", key), e);
            }
        }
    }
}
