/*
 * Holds a view reference and, when given a controller, fills each ICommand-typed instance property
 * or field marked with ControllerActionAttribute with a ControllerActionCommand bound to that
 * controller and the attribute's action name. The reflection scan behind this runs once per
 * concrete type and is cached in a static map that all instances share under a lock. History hooks
 * produce HistoryItem records carrying a view type, data, query strings and a postback flag. The
 * explicit IViewModelInternal members forward to protected virtual methods, so framework code
 * calls them through the interface while subclasses override them. ViewModel<TView> only narrows
 * View to the typed view.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Selvadex.Core.UI.Mvvm.Attributes;
using Selvadex.Core.UI.Mvvm.Commands;

namespace Selvadex.Core.UI.Mvvm
{
	/// <summary>
	/// Represents a base class for all view models.
	/// </summary>
	[Serializable]
    public class ViewModel : IViewModel, IViewModelInternal
	{
		#region Nested types
		/// <summary>
		/// Pairs a reflected command member with its attribute, so the attribute lookup is paid
		/// once per type rather than on every registration.
		/// </summary>
		protected struct ActionMethodData
		{
			public MemberInfo memberInfo;
			public ControllerActionAttribute attribute;

			public ActionMethodData(MemberInfo memberInfo, ControllerActionAttribute attribute)
			{
				this.memberInfo = memberInfo;
				this.attribute = attribute;
			}
		}
		#endregion

        #region Static fields
        /// <summary>
        /// Keyed by the runtime type of the view model, so each subclass gets its own entry; shared
        /// across all instances and threads, hence the lock in RegisterCommands.
        /// </summary>
        private static readonly Dictionary<Type, ActionMethodData[]> commandsPropertiesMap = new Dictionary<Type, ActionMethodData[]>();
	    #endregion

	    #region Fields
		/// <summary>
		/// Excluded from serialization, so a deserialized view model has a null View.
		/// </summary>
		[NonSerialized]
        private IView view;
	    #endregion

	    #region Constructors
	    /// <summary>
	    /// Builds a new view model.
	    /// </summary>
	    /// <param name="view">The view.</param>
	    public ViewModel(IView view)
	    {
	        this.view = view;
            // History participation is on by default; SaveHistoryState returns null once this is
            // cleared.
            IsInHistoryIncluded = true;
	    }
	    #endregion

        #region Internal methods
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected virtual internal void Initialize()
        {
        }

	    /// <summary>
	    /// Registers the commands for the specified controller.
	    /// </summary>
	    protected virtual internal void RegisterCommands(IInputController controller)
	    {
	        // The lock covers both the cache check and the insert, so two threads registering the
	        // same type cannot both build and store the list.
	        lock (commandsPropertiesMap)
	        {
	            ActionMethodData[] properties;
	            commandsPropertiesMap.TryGetValue(GetType(), out properties);
	            // Only the first registration of a given type reflects; for example, a second
	            // instance of the same subclass finds the cached array and goes straight to
	            // assignment.
	            if (properties == null)
	            {
	                // Properties are listed before fields, and each becomes one ActionMethodData
	                // carrying the attribute read again from that member.
	                properties =
	                    GetType()
	                        .GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
	                        .Where(p => typeof (ICommand).IsAssignableFrom(p.PropertyType) && ControllerActionAttribute.GetAttribute(p) != null)
                            .Cast<MemberInfo>()
	                        .Concat(
	                            GetType()
	                                .GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
	                                .Where(p => typeof (ICommand).IsAssignableFrom(p.FieldType) &&
	                                            ControllerActionAttribute.GetAttribute(p) != null)
                                    .Cast<MemberInfo>())
	                        .Select(m => new ActionMethodData(m, ControllerActionAttribute.GetAttribute(m))).ToArray();

	                commandsPropertiesMap[GetType()] = properties;
	            }
	            // Every registration creates fresh command objects, so calling this again with
	            // another controller replaces the commands bound to the previous one.
	            foreach (ActionMethodData mData in properties)
	            {
	                if (mData.memberInfo is PropertyInfo)
	                    ((PropertyInfo) mData.memberInfo).SetValue(this, new ControllerActionCommand(controller, mData.attribute.ActionName), null);
	                else
	                    ((FieldInfo) mData.memberInfo).SetValue(this, new ControllerActionCommand(controller, mData.attribute.ActionName));
	            }
	        }
	    }

        /// <summary>
        /// Unregisters the commands.
        /// </summary>
        protected virtual internal void UnregisterCommands()
        {
            // Only the view reference is cleared here; command members set by RegisterCommands
            // keep their values.
            view = null;
        }

        /// <summary>
        /// Loads the history state for this view model.
        /// </summary>
        protected virtual void LoadHistoryState(HistoryItem data)
        {
        }

        /// <summary>
        /// Saves the history state for this view model.
        /// </summary>
        protected virtual HistoryItem SaveHistoryState()
        {
            // The default item records just the view type, with no data and ReplaceOnPostback
            // true; overrides supply state that LoadHistoryState can read back.
            return
                IsInHistoryIncluded
                    ? new HistoryItem(View.GetType(), null)
                    : null;
        }

        /// <summary>
        /// Gets the history item for the previous state of this view model, before this view model is saved and shown on the UI, but after invoking WindowController.OnExit on the previous view model.
        /// </summary>
        protected virtual HistoryItem GetPreviousHistoryItem()
        {
            return null;
        }
        #endregion

        #region IViewModel Members
        /// <summary>
        /// Gets the view.
        /// </summary>
        public IView View
        {
            [DebuggerStepThrough]
            get { return view; }
        }

        public bool IsInHistoryIncluded { get; set; }
        #endregion

        #region IViewModelInternal Members
        /// <summary>
        /// Each explicit member forwards to the protected virtual method of the same name, so
        /// subclass overrides take effect when called through the interface.
        /// </summary>
        void IViewModelInternal.Initialize()
        {
            Initialize();
        }

        void IViewModelInternal.RegisterCommands(IInputController controller)
        {
            RegisterCommands(controller);
        }

        void IViewModelInternal.UnregisterCommands()
        {
            UnregisterCommands();
        }

        void IViewModelInternal.LoadHistoryState(HistoryItem historyItem)
        {
            LoadHistoryState(historyItem);
        }

        HistoryItem IViewModelInternal.SaveHistoryState()
        {
            return SaveHistoryState();
        }

        HistoryItem IViewModelInternal.GetPreviousHistoryItem()
        {
            return GetPreviousHistoryItem();
        }
        #endregion
	}

    /// <summary>
    /// Represent a base class with a specific type of view for all view models.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This class is the most-commonly reused element.")]
    [Serializable]
    public class ViewModel<TView> : ViewModel
        where TView : IView
    {
        #region Constructors
        /// <summary>
        /// Builds a new view model.
        /// </summary>
        /// <param name="view">The view.</param>
        public ViewModel(TView view) : base(view)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the view.
        /// </summary>
        public new TView View
        {
            // The cast holds because the only constructor accepts a TView and passes it to the
            // base.
            [DebuggerStepThrough]
            get { return (TView)base.View; }
        }
        #endregion
    }

    /// <summary>
    /// A history entry naming the view to restore, optional state data and query strings, and
    /// whether a postback replaces it.
    /// </summary>
    [Serializable]
    public class HistoryItem
    {
        #region Constructors
        public HistoryItem(Type viewType, object data, bool replaceOnPostback = true)
        {
            ViewType = viewType;
            Data = data;
            ReplaceOnPostback = replaceOnPostback;
        }

        /// <summary>
        /// Same as the first constructor but also stores query strings; the first one leaves
        /// QueryStrings null.
        /// </summary>
        public HistoryItem(Type viewType, object data, System.Collections.Specialized.NameValueCollection queryStrings, bool replaceOnPostback = true)
        {
            ViewType = viewType;
            Data = data;
            QueryStrings = queryStrings;
            ReplaceOnPostback = replaceOnPostback;
        }
        #endregion

        public Type ViewType { get; set; }
        public object Data { get; set; }
        public System.Collections.Specialized.NameValueCollection QueryStrings { get; set; }
        public bool ReplaceOnPostback { get; set; }
    }
}
