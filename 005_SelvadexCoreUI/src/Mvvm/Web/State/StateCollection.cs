/*
 * Combines the state handlers a view-model type needs into one IState. Initialize inspects the
 * type once. A type-level Stateful attribute yields a single ViewModelState for the whole object.
 * Otherwise each instance property and field, public or not, is checked for Stateful and
 * QueryString attributes and gets a PropertyState or FieldState for each one. Each IState method
 * then runs over the entries in the order they were added.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Selvadex.Core.UI.Mvvm.Web.Attributes;

namespace Selvadex.Core.UI.Mvvm.Web.State
{
    public class StateCollection : IState
    {
        /// <summary>
        /// Entries keep the order in which Initialize or Add appended them, with properties before
        /// fields.
        /// </summary>
        private readonly IList<IState> stateCollection = new List<IState>();

        public StateCollection(Type viewModel, bool init = true)
        {
            // Passing false leaves the collection empty so callers can fill it through Add.
            if (init)
            {
                Initialize(viewModel);
            }
        }

        public IViewModel LoadFromViewState(IViewModel viewModel, PageView pageView)
        {
            IViewModel vm = viewModel;
            foreach (IState state in stateCollection)
            {
                // Every entry receives the original viewModel. The value returned is the one from
                // the last entry, or the input when the collection is empty.
                vm = state.LoadFromViewState(viewModel, pageView);
            }
            return vm;
        }

        public void SaveToViewState(IViewModel viewModel, PageView pageView)
        {
            foreach (IState state in stateCollection)
            {
                state.SaveToViewState(viewModel, pageView);
            }
        }

        public IViewModel LoadState(IViewModel viewModel, IPageControllerContext context)
        {
            IViewModel vm = viewModel;
            foreach (IState state in stateCollection)
            {
                // A ViewModelState entry may return an object taken from session or cache, and the
                // caller gets that object only when that entry is last.
                vm = state.LoadState(viewModel, context);
            }
            return vm;
        }

        public void SaveState(IViewModel viewModel, IPageControllerContext context)
        {
            foreach (IState state in stateCollection)
            {
                state.SaveState(viewModel, context);
            }
        }

        public void Add(IState state)
        {
            stateCollection.Add(state);
        }

        protected void Initialize(Type viewModelType)
        {
            // The type-level attribute wins, and member attributes are then not examined at all.
            StatefulAttribute stateAttribute = StatefulAttribute.GetAttribute(viewModelType);
            // Check whether view model is marked by Stateful attribute
            if (stateAttribute != null)
            {
                // All properties and fields are marked as IState
                stateCollection.Add(new ViewModelState(viewModelType, stateAttribute.StateStorage));
            }
            else
            {
                foreach (PropertyInfo property in viewModelType.GetProperties(
                    BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance))
                {
                    // Check whether the property is marked by Stateful attribute
                    stateAttribute = StatefulAttribute.GetAttribute(property);
                    if (stateAttribute != null)
                    {
                        stateCollection.Add(new PropertyState(stateAttribute.Key, property, stateAttribute.StateStorage));
                    }

                    // Check whether the property is marked by QueryString attribute
                    QueryStringAttribute queryStringAttribute = QueryStringAttribute.GetAttribute(property);
                    // A member carrying both attributes gets two entries, one for each storage
                    // route.
                    if (queryStringAttribute != null)
                    {
                        stateCollection.Add(new PropertyState(property, queryStringAttribute));
                    }
                }
                // NonPublic lets private fields take part, but GetFields does not return private
                // fields declared in base types.
                foreach (FieldInfo field in viewModelType.GetFields(
                    BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance))
                {
                    // Check whether the field is marked by Stateful attribute
                    stateAttribute = StatefulAttribute.GetAttribute(field);
                    if (stateAttribute != null)
                    {
                        stateCollection.Add(new FieldState(stateAttribute.Key, field, stateAttribute.StateStorage));
                    }
                    // Check whether the field is marked by QueryString attribute
                    QueryStringAttribute queryStringAttribute = QueryStringAttribute.GetAttribute(field);
                    if (queryStringAttribute != null)
                    {
                        stateCollection.Add(new FieldState(field, queryStringAttribute));
                    }
                }
            }
        }
    }
}
