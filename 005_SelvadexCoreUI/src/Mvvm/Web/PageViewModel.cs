/*
 * Gathers the state handlers for a page view model and supplies its history lookup. Handlers come
 * from two sources: a per-type collection built once by reflecting over the view model's class and
 * cached for all instances, and whatever `OnGetStateObject` subscribers return on each call.
 * `GetStateObject` merges both into a fresh collection every time it is called. Callers then use
 * that collection to load and save the model's values.
 */
using System;
using System.Reflection;
using Selvadex.Core.UI.Mvvm.Web.Attributes;
using Selvadex.Core.UI.Mvvm.Web.Binding;
using Selvadex.Core.UI.Mvvm.Web.State;
using System.Collections.Generic;

namespace Selvadex.Core.UI.Mvvm.Web
{
	[Serializable]
	public class PageViewModel : ViewModel
	{
		/// <summary>
		/// Shared by every instance and thread, keyed by the concrete runtime type, so the
		/// reflection scan runs once per type.
		/// </summary>
		private static readonly IDictionary<Type, IState> staticStates = new Dictionary<Type, IState>();

		public event OnGetStateObjectHandler OnGetStateObject;

		public PageViewModel(IPageView view)
			: base(view)
		{
		}

		public virtual IState GetStateObject()
		{
			IState statefulness;

			// The lock makes lookup and insert one step, so two requests cannot both add the same
			// type.
			lock (staticStates)
			{
				if (!staticStates.TryGetValue(GetType(), out statefulness))
					staticStates.Add(GetType(), statefulness = CreateStateObject());
			}

			// A new wrapper is built on each call, so event-supplied handlers never enter the
			// shared cache.
			var stateCollection = new StateCollection(GetType(), false);
			stateCollection.Add(statefulness);

			var state = InvokeOnGetStateObject();
			if (state != null)
				stateCollection.Add(state);

			return stateCollection;
		}

		/// <summary>
		/// When this page is itself recorded in history, the top entry is its own. That entry is
		/// discarded so the second pop yields the page before it.
		/// </summary>
		protected override HistoryItem GetPreviousHistoryItem()
		{
			// Exclude current history item from pack-pop operation
			if (IsInHistoryIncluded)
				((PageView)View).PageHistory.PopHistoryItem();

			return ((PageView)View).PageHistory.PopHistoryItem();
		}

		/// <summary>
		/// Creates the state object.
		/// </summary>
		/// <returns></returns>
		protected IState CreateStateObject()
		{
			var state = new StateCollection(GetType(), false);

			// A class-level `Stateful` attribute takes precedence: the whole model becomes one
			// `ViewModelState`, and member attributes are not scanned.
			var stateAttribute = StatefulAttribute.GetAttribute(GetType());
			if (stateAttribute != null)
				state.Add(new ViewModelState(GetType(), stateAttribute.StateStorage));
			else
			{
				// Public and non-public instance properties are scanned. A member carrying both
				// `Stateful` and `QueryString` gets two entries.
				foreach (PropertyInfo field in GetType().GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
				{
					stateAttribute = StatefulAttribute.GetAttribute(field);
					if (stateAttribute != null)
						state.Add(new PropertyState(stateAttribute.Key, field, stateAttribute.StateStorage));

					var qsAttribute = QueryStringAttribute.GetAttribute(field);
					if (qsAttribute != null)
						state.Add(new PropertyState(field, qsAttribute));
				}

				foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
				{
					stateAttribute = StatefulAttribute.GetAttribute(field);
					if (stateAttribute != null)
						state.Add(new FieldState(stateAttribute.Key, field, stateAttribute.StateStorage));

					var qsAttribute = QueryStringAttribute.GetAttribute(field);
					if (qsAttribute != null)
						state.Add(new FieldState(field, qsAttribute));
				}
			}

			return state;
		}

		/// <summary>
		/// Returns null when there are no subscribers, so `GetStateObject` adds nothing. Handlers
		/// that return something other than an `IState` are ignored, which can leave an empty
		/// collection.
		/// </summary>
		protected IState InvokeOnGetStateObject()
		{
			if (OnGetStateObject != null)
			{
				Delegate[] goshl = OnGetStateObject.GetInvocationList();
				StateCollection sc = new StateCollection(GetType(), false);
				foreach (Delegate gosh in goshl)
				{
					var obj = gosh.DynamicInvoke(new object[] { this });
					if (obj is IState)
						sc.Add((IState)obj);
				}
				return sc;
			}

			return null;
		}
	}

	[Serializable]
	public class PageViewModel<TView> : PageViewModel
		where TView : IPageView
	{
		public PageViewModel(TView view)
			: base(view)
		{
		}

		public new TView View
		{
			get { return (TView)base.View; }
		}
	}
}
