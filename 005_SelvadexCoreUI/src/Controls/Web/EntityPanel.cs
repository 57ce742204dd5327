/*
 * A Panel that builds an editing UI for an object from EntityUIMetadata through an
 * EntityUIBuilder, then moves values between that UI and the object. BuildEntityLayout runs from
 * CreateChildControls and whenever the metadata, factory, layout or entity is assigned, but it
 * does nothing until metadata is set and keeps an existing builder once it reports IsBuilt. In a
 * request, OnLoad copies posted control values into the entity on postback. OnPreRender then
 * optionally refreshes the builder and writes the entity's values back to the controls.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.UIBuilding;
using Selvadex.Core.UI.UIBuilding.Web;

namespace Selvadex.Core.UI.Controls.Web
{
    public class EntityPanel : Panel
    {
        private object entity;
        private EntityUIMetadata entityMetadata;
        private EntityUIBuilder entityUIBuilder;
        private IEntityUILayout entityUILayout;
        private IUIBuilderFactory uiBuilderFactory;
        private bool entityLoaded;
        public EntityPanel()
        {
            // Falls back to DefaultUIBuilderFactory when the global factory is not initialized,
            // and starts with a custom layout.
            uiBuilderFactory = Selvadex.Core.UI.UIBuilding.UIBuilderFactory.IsInitialized ? Selvadex.Core.UI.UIBuilding.UIBuilderFactory.Factory : new DefaultUIBuilderFactory();
            entityUILayout = new EntityCustomLayout();
        }

        [DefaultValue(false)]
        public bool IsRendered
        {
            // Kept in ViewState so it survives postbacks; while false, the panel writes no wrapper
            // element of its own and only its children render.
            get { return (bool)(ViewState["IsRendered"] ?? false); }
            set { ViewState["IsRendered"] = value; }
        }

        [DefaultValue(true)]
        public bool AutoRefreshEnabled
        {
            // When true, OnPreRender calls Refresh on the builder before pushing entity values.
            get { return (bool)(ViewState["AutoRefreshEnabled"] ?? true); }
            set { ViewState["AutoRefreshEnabled"] = value; }
        }

        public IUIBuilderFactory UIBuilderFactory
        {
            get { return uiBuilderFactory; }
            [Assert]
            set
            {
                uiBuilderFactory = value;
                BuildEntityLayout();
            }
        }

        public IEntityUILayout EntityUILayout
        {
            get { return entityUILayout; }
            [Assert]
            set
            {
                entityUILayout = value;
                BuildEntityLayout();
            }
        }

        public EntityUIMetadata EntityMetadata
        {
            get { return entityMetadata; }
            [Assert]
            set
            {
                entityMetadata = value;
                // As with the factory and layout setters, the rebuild only takes effect if no
                // built builder exists yet.
                BuildEntityLayout();
            }
        }

        public object Entity
        {
            get
            {
                // Forces CreateChildControls, so reading Entity may build the layout first.
                EnsureChildControls();
                return entity;
            }
            set
            {
                // Reference comparison on object, so assigning the same instance again does not
                // trigger a rebuild.
                if (value != entity)
                {
                    EnsureChildControls();
                    entity = value;
                    BuildEntityLayout();
                }
            }
        }

        public EntityUIBuilder EntityUIBuilder
        {
            [DebuggerStepThrough]
            get { return entityUIBuilder; }
        }

        public override void RenderBeginTag(HtmlTextWriter writer)
        {
            if (IsRendered)
                base.RenderBeginTag(writer);
        }

        public override void RenderEndTag(HtmlTextWriter writer)
        {
            if (IsRendered)
                base.RenderEndTag(writer);
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            BuildEntityLayout();
        }

        protected void BuildEntityLayout()
        {
            // With no metadata nothing is built; assigning EntityMetadata later calls this again.
            if (EntityMetadata == null)
                return;
            // Once the builder reports IsBuilt it is reused, so later property changes do not
            // replace the generated controls.
            if (entityUIBuilder == null || !entityUIBuilder.IsBuilt)
            {
                entityUIBuilder = new EntityUIBuilder(EntityMetadata, UIBuilderFactory, EntityUILayout);
                entityUIBuilder.ID = ID;
                entityUIBuilder.Build(this);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Values are pulled in only on postback, for a visible, enabled, built panel with an
            // entity, and at most once per instance because entityLoaded is a field reset on each
            // request.
            if (!Page.IsPostBack || !Visible || !Enabled || entityUIBuilder == null || entity == null || entityLoaded)
                return;
            entityUIBuilder.LoadEntityValue(Entity);
            entityLoaded = true;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (entityUIBuilder == null)
                return;
            if (AutoRefreshEnabled)
                entityUIBuilder.Refresh();
            // Runs on every request that has a builder, so the controls always show the entity's
            // values as of PreRender.
            entityUIBuilder.SetEntityValue(Entity);
        }
    }
}
