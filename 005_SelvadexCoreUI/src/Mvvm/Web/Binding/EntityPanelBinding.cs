/*
 * Connects an EntityPanel to its metadata and to the entity it shows. The first constructor sets
 * both at once. The second sets the metadata immediately and pulls the entity from a provider at
 * the panel's Load, and again at PreRender when asked, so changes made by event handlers between
 * Load and PreRender reach the panel.
 */
using Selvadex.Core.UI.Mvvm.Web.Controls;
using Selvadex.Core.UI.Controls.Web;
using System.Web.UI;
using Selvadex.Core.UI.Metadata;
using System;
using Selvadex.Core.Aspects;
using Selvadex.Core.Assertion.Attributes;

namespace Selvadex.Core.UI.Mvvm.Web.Binding
{
    public class EntityPanelBinding : Binding
    {
        private readonly Func<object> entityProvider;

        /// <summary>
        /// entity may be null, which is what Binding.Bind passes by default.
        /// </summary>
        [AssertAttribute]
        protected internal EntityPanelBinding(EntityPanel control, EntityUIMetadata entityUIMetadata, [NoAssert]object entity) : base(control)
        {
            MethodExecutionEventArgs eventArgs = new MethodExecutionEventArgs(this, new object[] { control, entityUIMetadata, entity }, null);
            WovenAspects.AssertAttribute_123.OnEnter(eventArgs);
            control.EntityMetadata = entityUIMetadata;
            control.Entity = entity;
        }

        [AssertAttribute]
        protected internal EntityPanelBinding(EntityPanel control, EntityUIMetadata entityUIMetadata, Func<object> entityProvider, bool rebindOnPreRender = false)
            : base(control)
        {
            MethodExecutionEventArgs eventArgs = new MethodExecutionEventArgs(this, new object[] { control, entityUIMetadata, entityProvider, rebindOnPreRender }, null);
            WovenAspects.AssertAttribute_124.OnEnter(eventArgs);
            control.EntityMetadata = entityUIMetadata;
            this.entityProvider = entityProvider;
            // The provider is not called during construction, so it may depend on state that only
            // exists by Load.
            control.Load += control_Load;
            if (rebindOnPreRender) {
                control.PreRender += control_PreRender;
            }
        }

        void control_Load(object sender, EventArgs e)
        {
            ((EntityPanel)control).Entity = entityProvider();
        }

        /// <summary>
        /// Subscribed only when rebindOnPreRender is true; it calls the provider a second time in
        /// the same request.
        /// </summary>
        void control_PreRender(object sender, EventArgs e)
        {
            ((EntityPanel)control).Entity = entityProvider();
        }

        /// <summary>
        /// Prepares the assert aspect hooks for both constructors before either one runs.
        /// </summary>
        static EntityPanelBinding()
        {
            ((MethodLevelAspect) WovenAspects.AssertAttribute_124).RuntimeInitialization(ReflectionHelper.GetMethod(typeof(EntityPanelBinding), ".ctor", @"Void .ctor(Selvadex.Core.UI.Controls.Web.EntityPanel, Selvadex.Core.UI.Metadata.EntityUIMetadata, System.Func`1[System.Object], Boolean)"));
            ((MethodLevelAspect) WovenAspects.AssertAttribute_123).RuntimeInitialization(ReflectionHelper.GetMethod(typeof(EntityPanelBinding), ".ctor", @"Void .ctor(Selvadex.Core.UI.Controls.Web.EntityPanel, Selvadex.Core.UI.Metadata.EntityUIMetadata, System.Object)"));
        }
    }
}
