/*
 * Shows a member's caption, plus an optional postfix, as a WPF label instead of the member's
 * value. Build creates a new TextBlock in a panel. Attach takes over either an existing TextBlock
 * or a HeaderedContentControl's header, replacing any binding on that property with the caption
 * text. Refresh rewrites the TextBlock's text and visibility. An optional Decorator applies the
 * required-member look, and from Refresh on an IsEnabledChanged handler keeps that look in step
 * with IsEnabled. Loading and setting a member value throw, since the control holds only the
 * caption.
 */
namespace Selvadex.Core.UI.UIBuilding.Wpf
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Selvadex.Core.Aspects;
    using Selvadex.Core.Assertion.Attributes;
    using Selvadex.Core.Logging.Attributes;
    using Selvadex.Core.UI.Metadata;
    using Selvadex.Core.UI.UIBuilding.Exceptions;

    public class LabelMemberUIBuilder : MemberUIBuilder, IWpfMemberUIBuilder
    {
        public const string LABEL_CONTROL_TAG = "LabelMember";
        /// <summary>
        /// GetTargetBinding skips a TextBlock whose Tag equals this value, so that block is not
        /// taken as a label during EntityCustomLayout's search.
        /// </summary>
        public const string VALUE_CONTROL_TAG = "ValueMember";

        /// <summary>
        /// Set by Build or by attaching a TextBlock; Control, IsBuilt and Refresh all read it.
        /// </summary>
        protected TextBlock label;
        /// <summary>
        /// Set only when a HeaderedContentControl is attached.
        /// </summary>
        protected HeaderedContentControl headeredContentControl;

        #region Constructors

        public LabelMemberUIBuilder(MemberUIMetadata memberMetadata)
            : base(memberMetadata)
        {
        }

        public LabelMemberUIBuilder(MemberUIMetadata memberMetadata, string labelPostfix)
            : base(memberMetadata)
        {
            LabelPostfix = labelPostfix;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Appended right after the caption: caption "Name" with postfix ":" shows "Name:". A null
        /// postfix formats as empty text, showing just "Name".
        /// </summary>
        public string LabelPostfix { get; set; }

        public override object Control
        {
            get { return label; }
        }

        public override bool IsBuilt
        {
            get { return label != null; }
        }

        #endregion

        public object BindingSource { get; set; }

        public IWpfMemberUIDecorator Decorator { get; set; }

        public Selvadex.Core.UI.UIBuilding.Wpf.BindingStrategies.IBindingControlStrategy BindingControlStrategy { get; set; }

        /// <summary>
        /// Used by EntityCustomLayout's search: a TextBlock yields its Text binding and a
        /// HeaderedContentControl its Header binding. Anything else gives null and is never
        /// matched.
        /// </summary>
        public Binding GetTargetBinding(UIElement element)
        {
            if (element is TextBlock &&
                !object.Equals(((TextBlock)element).Tag, VALUE_CONTROL_TAG))
            {
                return BindingOperations.GetBinding(element, TextBlock.TextProperty);
            }
            else if (element is HeaderedContentControl)
            {
                return BindingOperations.GetBinding(element, HeaderedContentControl.HeaderProperty);
            }
            return null;
        }

        public BindingExpression GetTargetBindingExpression(UIElement element)
        {
            if (element is TextBlock)
            {
                return BindingOperations.GetBindingExpression(element, TextBlock.TextProperty);
            }
            else if (element is HeaderedContentControl)
            {
                return BindingOperations.GetBindingExpression(element, HeaderedContentControl.HeaderProperty);
            }
            return null;
        }

        [Assert]
        public override object Build([AssertNotNull, AssertInstanceOf(typeof(Panel))] object parent)
        {
            Panel panel = (Panel)parent;
            label = new TextBlock();
            // Storing the metadata in Tag lets EntityCustomLayout find this TextBlock again for
            // the same member.
            label.Tag = MemberMetadata;
            label.Text = string.Format("{0}{1}", MemberMetadata.Caption, LabelPostfix);
            // Collapsed rather than Hidden, so an invisible member's caption takes no layout
            // space.
            label.Visibility = MemberMetadata.Visible ? Visibility.Visible : Visibility.Collapsed;

            panel.Children.Add(label);

            if (Decorator != null)
            {
                // At build time the required look is applied once, using the label's current
                // IsEnabled; the IsEnabledChanged handler is only added later by Refresh.
                Decorator.ApplyRequiredLookForLabelControl(label, label.IsEnabled && SpecifyRequiredStyle);
            }

            return label;
        }

        [Log]
        [Assert]
        public override void Attach([AssertNotNull] object control)
        {
            // This branch keeps the HeaderedContentControl separately and leaves label as it was.
            // IsBuilt and Refresh therefore still depend on a TextBlock from Build or an earlier
            // Attach.
            if (control is HeaderedContentControl)
            {
                headeredContentControl = (HeaderedContentControl)control;
                // The binding is cleared first, so the header holds the caption as a plain value
                // instead of bound data.
                if (BindingOperations.GetBinding(headeredContentControl, HeaderedContentControl.HeaderProperty) != null)
                {
                    BindingOperations.ClearBinding(headeredContentControl, HeaderedContentControl.HeaderProperty);
                }
                headeredContentControl.Header = string.Format("{0}{1}", MemberMetadata.Caption, LabelPostfix);
                headeredContentControl.Visibility = MemberMetadata.Visible ? Visibility.Visible : Visibility.Collapsed;
                if (Decorator != null)
                {
                    Decorator.ApplyRequiredLookForValueControl(headeredContentControl, headeredContentControl.IsEnabled && SpecifyRequiredStyle);
                }
            }
            else
            {
                // Any control that is not a HeaderedContentControl has to be a TextBlock; another
                // type fails the cast with InvalidCastException.
                label = (TextBlock)control;
                // Overwrites any earlier Tag, including VALUE_CONTROL_TAG, with the member
                // metadata.
                label.Tag = MemberMetadata;
                if (BindingOperations.GetBinding(label, TextBlock.TextProperty) != null)
                {
                    BindingOperations.ClearBinding(label, TextBlock.TextProperty);
                }
                label.Text = string.Format("{0}{1}", MemberMetadata.Caption, LabelPostfix);
                // A bound Visibility is left to its binding; only an unbound one follows the
                // metadata's Visible flag.
                if (BindingOperations.GetBinding(label, UIElement.VisibilityProperty) == null)
                {
                    label.Visibility = MemberMetadata.Visible ? Visibility.Visible : Visibility.Collapsed;
                }

                if (Decorator != null)
                {
                    Decorator.ApplyRequiredLookForValueControl(label, label.IsEnabled && SpecifyRequiredStyle);
                }
            }
        }

        public override void Refresh()
        {
            // Refresh works only on the TextBlock, so it throws until Build or a TextBlock Attach
            // has run.
            if (label == null)
                throw new UIBuildingException("Target UI control is not built.");

            label.Text = string.Format("{0}{1}", MemberMetadata.Caption, LabelPostfix);
            if (BindingOperations.GetBinding(label, UIElement.VisibilityProperty) == null)
            {
                label.Visibility = MemberMetadata.Visible ? Visibility.Visible : Visibility.Collapsed;
            }

            if (Decorator != null)
            {
                Decorator.ApplyRequiredLookForValueControl(label, label.IsEnabled && SpecifyRequiredStyle);
                // Removing before adding keeps a single subscription, however many times Refresh
                // runs.
                label.IsEnabledChanged -= new DependencyPropertyChangedEventHandler(label_IsEnabledChanged);
                label.IsEnabledChanged += new DependencyPropertyChangedEventHandler(label_IsEnabledChanged);
            }
        }

        protected override void LoadMemberValue()
        {
            // A caption has no member value to read or write, so both value hooks throw
            // NotSupportedException.
            throw new NotSupportedException(string.Format(
                "LoadMemberValue() is not supported for {0} instance.",
                GetType().Name));
        }

        protected override void SetMemberValue()
        {
            throw new NotSupportedException(string.Format(
                "SetMemberValue() is not supported for {0} instance.",
                GetType().Name));
        }

        void label_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (Decorator != null)
            {
                // Passes the new enabled state from the event combined with SpecifyRequiredStyle,
                // the same flag Refresh computes from IsEnabled.
                Decorator.ApplyRequiredLookForValueControl(label, (bool)e.NewValue && SpecifyRequiredStyle);
            }
        }
    }
}
