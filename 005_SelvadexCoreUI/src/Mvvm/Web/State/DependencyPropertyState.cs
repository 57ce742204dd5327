/*
 * Binds one `DependencyProperty<T>` to a storage place under a key, so a view model's value can be
 * restored and persisted across requests. The value comes either from the query string, which is
 * read-only, or from one of the session, local session, application, cache or view-state stores.
 * View state is handled only by the `ViewState` pair of methods. The other stores are handled only
 * by `LoadState` and `SaveState`.
 */
using System;
using System.Web;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Mvvm.Web.Attributes;
using Selvadex.Core.UI.Mvvm.Web.Binding;

namespace Selvadex.Core.UI.Mvvm.Web.State
{
	public class DependencyPropertyState<T> : IState
	{
		private readonly DependencyProperty<T> property;
		private readonly StateStorage stateStorage;
		private readonly string key;
		private readonly Func<string> keyFunc;
		private readonly QueryStringAttribute queryStringAttribute;

		/// <summary>
		/// Initializes a new instance of the <see cref="DependencyPropertyState&lt;T&gt;" /> class.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="property">The value resolver.</param>
		/// <param name="stateStorage">The save to.</param>
		[Assert]
		public DependencyPropertyState(string key, DependencyProperty<T> property, StateStorage stateStorage)
		{
			this.key = key;
			this.stateStorage = stateStorage;
			this.property = property;
		}

		[Assert]
		public DependencyPropertyState(Func<string> keyFunc, DependencyProperty<T> property, StateStorage stateStorage)
		{
			// The key function is evaluated on every `Key` access, so the key can differ between
			// load and save.
			this.keyFunc = keyFunc;
			this.stateStorage = stateStorage;
			this.property = property;
		}

		[Assert]
		public DependencyPropertyState(DependencyProperty<T> property, QueryStringAttribute queryStringAttribute)
		{
			// A query-string binding needs its key from the attribute. `stateStorage` keeps its
			// default value here, which is harmless because query-string checks come first in
			// every method.
			if (string.IsNullOrEmpty(queryStringAttribute.Key))
				throw new NullReferenceException("Key property must be set in QueryStringAttribute parameter.");

			this.property = property;
			this.queryStringAttribute = queryStringAttribute;
			key = queryStringAttribute.Key;
		}

		#region Implementation of IState

		public IViewModel LoadFromViewState(IViewModel viewModel, PageView pageView)
		{
			if (queryStringAttribute == null && stateStorage == StateStorage.ViewState)
			{
				// A value already in the property is kept; view state only fills a property that
				// still holds `default(T)`.
				if (Equals(property.Value, default(T)))
					property.Value = (T)pageView.GetViewStateItem(Key);
			}

			return viewModel;
		}

		public void SaveToViewState(IViewModel viewModel, PageView pageView)
		{
			if (queryStringAttribute == null && stateStorage == StateStorage.ViewState)
				pageView.StoreViewStateItem(Key, property.Value);
		}

		public IViewModel LoadState(IViewModel viewModel, IPageControllerContext context)
		{
			// If the QueryString attribute is specified, the query value has greater precedence than anything else
			if (queryStringAttribute != null)
			{
				var value = ViewModelStateManager.ParseQueryStringItem(context.HttpContext.Request.QueryString[Key], Key, typeof(T), queryStringAttribute.IsRequired);
				// A null parse result leaves the current value untouched instead of resetting it.
				if (value != null)
					property.Value = (T)value;
			}
			else
			{
				switch (stateStorage)
				{
					case StateStorage.SessionState:
						// A missing item becomes `default(T)`. For example, with `T` as `int`,
						// null falls back to a boxed 0, and the cast yields 0 rather than
						// throwing.
						property.Value = (T)(context.GetSessionStateItem<object>(Key) ?? default(T));
						break;
					case StateStorage.LocalSessionState:
						property.Value = (T)(context.GetLocalSessionStateItem<object>(Key) ?? default(T));
						break;
					case StateStorage.ApplicationState:
						property.Value = (T)(context.GetApplicationStateItem<object>(Key) ?? default(T));
						break;
					case StateStorage.WebCache:
						property.Value = (T)(context.GetCacheItem<object>(Key) ?? default(T));
						break;
				}
			}

			return viewModel;
		}

		public void SaveState(IViewModel viewModel, IPageControllerContext context)
		{
			// The QueryString is read-only attribute
			if (queryStringAttribute != null)
				return;

			// View-state storage matches no case and falls through; it is saved by
			// `SaveToViewState` instead.
			switch (stateStorage)
			{
				case StateStorage.SessionState:
					context.StoreSessionStateItem(Key, property.Value);
					break;
				case StateStorage.LocalSessionState:
					context.StoreLocalSessionStateItem(Key, property.Value);
					break;
				case StateStorage.ApplicationState:
					context.StoreApplicationStateItem(Key, property.Value);
					break;
				case StateStorage.WebCache:
					context.StoreCacheItem(Key, property.Value);
					break;
			}
		}

		protected string Key
		{
			get
			{
				// A key function, when supplied, always overrides the fixed key.
				if (keyFunc != null)
					return keyFunc();

				return key;
			}
		}

		#endregion
	}
}
