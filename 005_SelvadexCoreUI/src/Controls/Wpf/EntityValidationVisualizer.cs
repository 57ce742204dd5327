/*
 * Sets a single ErrorTemplate as the WPF Validation.ErrorTemplate of every member control built by
 * an EntityContentControl. The template is reapplied when the control is set, when ErrorTemplate
 * changes, and when the control raises MetadataChanged. Nothing is applied until both properties
 * are non-null. Visualize is the virtual step that applies the template to one control, so
 * subclasses can change it.
 */
using System.Windows.Controls;
using Selvadex.Core.UI.Metadata;
using System.Windows;

namespace Selvadex.Core.UI.Controls.Wpf
{
    public class EntityValidationVisualizer : FrameworkElement
    {
        public static readonly DependencyProperty EntityContentControlProperty =
            DependencyProperty.Register("EntityContentControl", typeof(EntityContentControl), typeof(EntityValidationVisualizer),
                new PropertyMetadata(
                    (d, e) =>
                    {
                        ((EntityValidationVisualizer)d).OnEntityContentControlChanged((EntityContentControl)e.OldValue);
                    }));

        /// <summary>
        /// Passes the current control as the old value, so the handler unsubscribes and then
        /// subscribes again, keeping one MetadataChanged subscription.
        /// </summary>
        public static readonly DependencyProperty ErrorTemplateProperty =
                DependencyProperty.Register("ErrorTemplate", typeof(ControlTemplate), typeof(EntityValidationVisualizer),
                    new PropertyMetadata(
                        (d, e) =>
                        {
                            ((EntityValidationVisualizer)d).OnEntityContentControlChanged(((EntityValidationVisualizer)d).EntityContentControl);
                        }));

        public EntityContentControl EntityContentControl
        {
            get { return (EntityContentControl)GetValue(EntityContentControlProperty); }
            set { SetValue(EntityContentControlProperty, value); }
        }

        public ControlTemplate ErrorTemplate
        {
            get { return (ControlTemplate)GetValue(ErrorTemplateProperty); }
            set { SetValue(ErrorTemplateProperty, value); }
        }

        /// <summary>
        /// When either property is null it returns after unsubscribing and before subscribing, so
        /// metadata changes are not followed in that state, and templates already set stay on the
        /// controls.
        /// </summary>
        protected virtual void OnEntityContentControlChanged(EntityContentControl oldValue)
        {
            if (oldValue != null)
            {
                oldValue.MetadataChanged -= EntityContentControl_MetadataChanged;
            }

            if (this.EntityContentControl == null || this.ErrorTemplate == null)
                return;

            if (this.EntityContentControl.EntityUIBuilder != null)
            {
                foreach (var memberMetadata in this.EntityContentControl.EntityUIBuilder.EntityMetadata.Members.Values)
                {
                    var targetElement = (UIElement)this.EntityContentControl.EntityUIBuilder.GetMemberValueUIBuilder(memberMetadata).Control;

                    // Members whose control has not been built are skipped.
                    if (targetElement != null)
                    {
                        this.Visualize(targetElement);
                    }
                }
            }
            
            this.EntityContentControl.MetadataChanged += EntityContentControl_MetadataChanged;
        }

        protected virtual void Visualize(UIElement targetElement)
        {
            System.Windows.Controls.Validation.SetErrorTemplate(targetElement, this.ErrorTemplate);
        }

        /// <summary>
        /// Reapplies the template to the controls of the current content control after its metadata
        /// changes.
        /// </summary>
        void EntityContentControl_MetadataChanged(object sender, System.EventArgs e)
        {
            this.OnEntityContentControlChanged(this.EntityContentControl);
        }
    }
}
