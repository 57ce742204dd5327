/*
 * A ContentControl that builds its content from EntityUIMetadata through an EntityUIBuilder, made
 * from the UIBuilderFactory and EntityUILayout properties. The build happens on initialization, or
 * on first becoming visible when BuildOnVisible is true. Changing the factory or layout throws the
 * builder away and rebuilds. When the metadata raises MetadataChanged, the UI is refreshed on the
 * dispatcher thread. Build errors are logged, then passed to the Error event, or shown in a
 * message box if nothing handles Error.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.UIBuilding;
using Selvadex.Core.UI.UIBuilding.Wpf;

namespace Selvadex.Core.UI.Controls.Wpf
{
    /// <summary>
    /// ContentControl with automatic UI generation capability from EntityDefinition 
    /// </summary>
    public class EntityContentControl : ContentControl
    {
        #region Static and constant fields

        private static readonly object log = LoggingService.Service.CreateLogger(typeof (EntityContentControl));

        /// <summary>
        /// Only the old metadata is unsubscribed here. OnEntityMetadataChanged subscribes the new
        /// one once it has built.
        /// </summary>
        public static readonly DependencyProperty EntityMetadataProperty = DependencyProperty.Register(
            "EntityMetadata", typeof (EntityUIMetadata), typeof (EntityContentControl),
            new UIPropertyMetadata((d, e) =>
            {
                var control = (EntityContentControl) d;
                var oldMetadata = e.OldValue as EntityUIMetadata;
                if (oldMetadata != null)
                    oldMetadata.MetadataChanged -= control.EntityMetadata_MetadataChanged;
                control.OnEntityMetadataChanged();
            }));

        /// <summary>
        /// The default value is chosen once, when the class is first used. It is the global factory
        /// if that is already initialized, and otherwise one DefaultUIBuilderFactory that all
        /// controls share.
        /// </summary>
        public static readonly DependencyProperty UIBuilderFactoryProperty = DependencyProperty.Register(
             "UIBuilderFactory", typeof(IUIBuilderFactory), typeof(EntityContentControl),
             new UIPropertyMetadata(UIBuilding.UIBuilderFactory.IsInitialized ? UIBuilding.UIBuilderFactory.Factory : new DefaultUIBuilderFactory(), 
             (d, e) =>
             {
                 var control = (EntityContentControl)d;
                 control.entityUIBuilder = null;
                 control.OnEntityMetadataChanged();
             }));

	    /// <summary>
	    /// One EntityCustomLayout instance is the default for every control that sets no layout.
	    /// Changing either property clears the builder, so the UI is rebuilt with the new setting.
	    /// </summary>
	    public static readonly DependencyProperty EntityUILayoutProperty = DependencyProperty.Register(
	        "EntityUILayout", typeof(IEntityUILayout), typeof(EntityContentControl),
	        new UIPropertyMetadata(new EntityCustomLayout(),
	            (d, e) =>
	            {
	                var control = (EntityContentControl) d;
	                control.entityUIBuilder = null;
	                control.OnEntityMetadataChanged();
	            }));

        /// <summary>
        /// Read only in OnInitialized, so changing it after initialization has no effect.
        /// </summary>
        public static readonly DependencyProperty BuildOnVisibleProperty =
            DependencyProperty.Register("BuildOnVisible", typeof (bool), typeof (EntityContentControl));

        #endregion

        #region Fields

        /// <summary>
        /// Replaced whenever the metadata, factory or layout changes, and set to null when the
        /// metadata is null.
        /// </summary>
        protected EntityUIBuilder entityUIBuilder;

        #endregion

        public bool ShowWaitingCursorOnBuild { get; set; }

        public IUIBuilderFactory UIBuilderFactory
        {
            get { return (IUIBuilderFactory)GetValue(UIBuilderFactoryProperty); }

            [Assert]
            set { SetValue(UIBuilderFactoryProperty, value); }
        }

	    [Log]
        public void FocusMember(string memberName)
        {
            if (EntityUIBuilder != null)
            {
                // Throws if no member with this name exists, whatever the indexer does for an
                // unknown name. Nothing happens when the member's control is not a UIElement.
                UIElement uiElement = EntityUIBuilder.GetMemberValueUIBuilder(EntityMetadata[memberName]).Control as UIElement;
                if (uiElement != null)
                    uiElement.Focus();
            }
        }

        /// <summary>
        /// With no member name the whole UI is refreshed. Otherwise only that member is refreshed.
        /// Before the UI is built, the call does nothing.
        /// </summary>
        [Log]
        public void Refresh(string memberName = null)
        {
            if (EntityUIBuilder != null)
            {
                if (memberName == null)
                    EntityUIBuilder.Refresh();
                else
                    EntityUIBuilder.RefreshMember(memberName);
            }
        }

	    public IEntityUILayout EntityUILayout
	    {
	        get { return (IEntityUILayout) GetValue(EntityUILayoutProperty); }
            [Assert]
            set
            {
                SetValue(EntityUILayoutProperty, value);
                Debug.WriteLine("Layout set");
            }
	    }

	    public EntityUIMetadata EntityMetadata
        {
            get { return (EntityUIMetadata) GetValue(EntityMetadataProperty); }

            [Assert]
            set { SetValue(EntityMetadataProperty, value); }
        }
        
	    public EntityUIBuilder EntityUIBuilder
        {
            [DebuggerStepThrough]
            get { return entityUIBuilder; }
        }

        /// <summary>
        /// Gets or sets flag, that signal to build UI on first visible event
        /// If this value is false, UI is built imeddiately after EntityMetadata set
        /// </summary>
        public bool BuildOnVisible
        {
            get { return (bool) GetValue(BuildOnVisibleProperty); }

            [Assert]
            set { SetValue(BuildOnVisibleProperty, value); }
        }

        /// <summary>
        /// Occurs, whe UI generation finished
        /// </summary>
        public event EventHandler MetadataChanged;

        /// <summary>
        /// Occurs then error occured while UI is generation
        /// </summary>
        public event UnhandledExceptionEventHandler Error;

        public EntityContentControl()
        {
            Focusable = false;
            ShowWaitingCursorOnBuild = true;
            IsVisibleChanged += EntityContentControl_IsVisibleChanged;
        }

        /// <summary>
        /// Does nothing before initialization, so the visibility handler can still start the build
        /// later. The builder is reused when the metadata is unchanged and already built. In that
        /// case only the subscription is renewed, and MetadataChanged is not raised.
        /// </summary>
        protected virtual void OnEntityMetadataChanged()
        {
            try
            {
                // Unsubscribing before subscribing again keeps exactly one MetadataChanged
                // subscription, however often this runs.
                if (EntityMetadata != null)
                    EntityMetadata.MetadataChanged -= EntityMetadata_MetadataChanged;

                if (EntityMetadata == null)
                {
                    entityUIBuilder = null;
                    return;
                }

                // After a build on initialization, later visibility changes must not trigger
                // another pass.
                if (IsInitialized)
                {
                    // stop loading if isvisible
                    IsVisibleChanged -= EntityContentControl_IsVisibleChanged;

                    if (entityUIBuilder == null || entityUIBuilder.EntityMetadata != EntityMetadata)
                        entityUIBuilder = new EntityUIBuilder(EntityMetadata, UIBuilderFactory, EntityUILayout);

                    if (!entityUIBuilder.IsBuilt)
                    {
                        // Using a null resource is allowed in C#, so with the flag off the build
                        // runs without changing the cursor.
                        using (ShowWaitingCursorOnBuild ? new CursorScope(Cursors.Wait) : null)
                            entityUIBuilder.Build(this);

                        InvokeMetadataChanged(new EventArgs());
                    }

                    if (EntityMetadata != null)
                        EntityMetadata.MetadataChanged += EntityMetadata_MetadataChanged;
                }
            }
            catch (Exception e)
            {
                // Exceptions from building are swallowed here. The control then has no built UI,
                // and the error is reported instead.
                if (LoggingService.Service.IsErrorEnabled(log))
                    LoggingService.Service.Error(log, "Error occured within EntityContentControl:", e);
                OnError(e);
            }
        }

        protected void InvokeMetadataChanged(EventArgs e)
        {
            if (MetadataChanged != null)
                MetadataChanged(this, e);
        }

        /// <summary>
        /// The exception is reported as not terminating. Without subscribers, the message box is
        /// queued through BeginInvoke rather than shown during the failing call.
        /// </summary>
        protected virtual void OnError(Exception e)
        {
            if (Error != null)
                Error(this, new UnhandledExceptionEventArgs(e, false));
            else
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action) (() => MessageBox.Show(e.GetBaseException().Message,
                    "Error", MessageBoxButton.OK, MessageBoxImage.Error)));
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // With BuildOnVisible false, the build happens here. The constructor's visibility
            // handler is then removed, provided metadata is already set.
            if (!BuildOnVisible)
                OnEntityMetadataChanged();
        }

        /// <summary>
        /// Only the first change to visible builds, because the handler then removes itself. A
        /// false value is ignored.
        /// </summary>
        protected void EntityContentControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool) e.NewValue)
            {
                OnEntityMetadataChanged();
                IsVisibleChanged -= EntityContentControl_IsVisibleChanged;
            }
        }

        protected void EntityMetadata_MetadataChanged(object sender, EventArgs e)
        {
            // Invoke blocks the thread that raised the event until the refresh has finished on the
            // UI thread.
            this.Dispatcher.Invoke((Action) (() => Refresh()));
        }
    }
}
