/*
 * Edits one member's value through a WPF TextBox. Build creates the TextBox with a Text binding on
 * the member name. Attach adopts an existing TextBox and replaces its Text binding with an
 * equivalent one carrying the member converter and the metadata's read-only rule. Build, Attach
 * and Refresh each set IsEnabled, Visibility, read-only state, MaxLength and required styling from
 * the metadata's current edit mode, but Attach and Refresh leave a bound IsEnabled or Visibility
 * alone. LoadMemberValue and SetMemberValue move the value between the box's text and the base
 * class's value field through ParseValue and FormatValue. They, like Refresh, throw
 * UIBuildingException until Build or Attach has set the TextBox.
 */
namespace Selvadex.Core.UI.UIBuilding.Wpf
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Selvadex.Core.Aspects;
    using Selvadex.Core.Assertion.Attributes;
    using Selvadex.Core.Logging.Attributes;
    using Selvadex.Core.UI.Metadata;
    using Selvadex.Core.UI.UIBuilding.Wpf.Converters;
    using Selvadex.Core.UI.UIBuilding.Exceptions;

    public class TextBoxMemberUIBuilder : MemberUIBuilder, IWpfMemberUIBuilder
    {
        /// <summary>
        /// Set by Build or Attach; while it is null, IsBuilt reports false.
        /// </summary>
        private TextBox textBox;

        #region Constructors

        public TextBoxMemberUIBuilder(MemberUIMetadata memberMetadata)
            : base(memberMetadata)
        {
        }

        #endregion

        #region Properties

        public override object Control
        {
            get { return textBox; }
        }

        public override bool IsBuilt
        {
            get { return textBox != null; }
        }

        #endregion

        #region IWpfMemberUIBuilder Members

        public object BindingSource { get; set; }

        public IWpfMemberUIDecorator Decorator { get; set; }

        public Selvadex.Core.UI.UIBuilding.Wpf.BindingStrategies.IBindingControlStrategy BindingControlStrategy { get; set; }

        /// <summary>
        /// Only a TextBox's Text binding counts, so EntityCustomLayout matches this member only to
        /// TextBoxes bound to its name.
        /// </summary>
        public Binding GetTargetBinding(UIElement element)
        {
            if (!(element is TextBox))
                return null;

            return BindingOperations.GetBinding(element, TextBox.TextProperty);
        }

        public BindingExpression GetTargetBindingExpression(UIElement element)
        {
            if (!(element is TextBox))
                return null;

            return BindingOperations.GetBindingExpression(element, TextBox.TextProperty);
        }


        #endregion

        /// <summary>
        /// Re-applies the metadata-driven state to the existing box without touching its Text
        /// binding.
        /// </summary>
        public override void Refresh()
        {
            if (textBox == null)
                throw new UIBuildingException("Target UI control is not built.");

            MemberEditMode mode = MemberMetadata.GetCurrentEditMode();

            if (BindingOperations.GetBinding(textBox, UIElement.IsEnabledProperty) == null)
            {
                // Only ReadWrite and ReadOnly keep the box enabled, and any other mode disables
                // it. In ReadOnly mode, making the box non-editable is left to
                // ReadOnlyControlStrategy when one is set.
                textBox.IsEnabled = mode == MemberEditMode.ReadWrite ||
                    mode == MemberEditMode.ReadOnly;
            }

            if (BindingOperations.GetBinding(textBox, UIElement.VisibilityProperty) == null)
            {
                textBox.Visibility = MemberMetadata.Visible ? Visibility.Visible : Visibility.Collapsed;
            }

            if (ReadOnlyControlStrategy != null)
            {
                ReadOnlyControlStrategy.ApplyReadOnly(
                    textBox, mode == MemberEditMode.ReadOnly);
            }

            // A MaxLength of 0 or less leaves the TextBox's current limit unchanged.
            if (MemberMetadata.MaxLength > 0)
            {
                textBox.MaxLength = MemberMetadata.MaxLength;
            }

            if (Decorator != null)
            {
                Decorator.ApplyRequiredLookForValueControl(textBox, textBox.IsEnabled && SpecifyRequiredStyle);
            }
        }

        [Assert]
        public override object Build(
            [AssertInstanceOf(typeof(Panel))]
            [AssertNotNull]
            object parent)
        {
            Panel panel = (Panel)parent;
            textBox = new TextBox();

            MemberEditMode mode = MemberMetadata.GetCurrentEditMode();

            // With no BindingSource the path resolves against the TextBox's inherited DataContext.
            Binding binding = new Binding(MemberMetadata.MemberName);
            if (BindingSource != null)
            {
                binding.Source = BindingSource;
            }
            binding.Converter = new MemberConverter(MemberMetadata);
            // A read-only member is bound one way, so edits never flow back to the source;
            // otherwise TextBox.Text's default two-way binding applies.
            if (MemberMetadata.IsMemberReadOnly)
            {
                binding.Mode = BindingMode.OneWay;
            }
            // The strategy gets the binding before SetBinding, because WPF no longer allows a
            // Binding to be changed once it is in use.
            if (BindingControlStrategy != null)
            {
                BindingControlStrategy.SetupBinding(textBox, binding, MemberMetadata);
            }
            BindingOperations.SetBinding(textBox, TextBox.TextProperty, binding);

            textBox.IsEnabled = mode == MemberEditMode.ReadWrite ||
                mode == MemberEditMode.ReadOnly;
            textBox.Visibility = MemberMetadata.Visible ? Visibility.Visible : Visibility.Collapsed;

            if (ReadOnlyControlStrategy != null)
            {
                ReadOnlyControlStrategy.ApplyReadOnly(
                    textBox, mode == MemberEditMode.ReadOnly);
            }

            if (MemberMetadata.MaxLength > 0)
            {
                textBox.MaxLength = MemberMetadata.MaxLength;
            }

            panel.Children.Add(textBox);

            if (Decorator != null)
            {
                Decorator.ApplyRequiredLookForValueControl(textBox, textBox.IsEnabled && SpecifyRequiredStyle);
                // Build subscribes the handler only when a decorator is set; Attach removes and
                // re-adds the same handler, so one TextBox never gets it twice.
                textBox.IsEnabledChanged += new DependencyPropertyChangedEventHandler(textBox_IsEnabledChanged);
            }

            return textBox;
        }

        [Log]
        [Assert]
        public override void Attach(
            [AssertInstanceOf(typeof(TextBox))]
            [AssertNotNull]
            object control)
        {
            textBox = (TextBox)control;

            MemberEditMode mode = MemberMetadata.GetCurrentEditMode();

            Binding textBinding =
                BindingOperations.GetBinding(textBox, TextBox.TextProperty);
            // A TextBox without a Text binding keeps its text as it is, and no member binding is
            // created for it.
            if (textBinding != null)
            {
                // A binding in use cannot be edited, so a fresh Binding copies the existing path,
                // mode and format (and later the update trigger) and then adds this member's
                // rules.
                Binding memberBinding = new Binding
                {
                    Path = textBinding.Path,
                    Mode = textBinding.Mode,
                    StringFormat = textBinding.StringFormat
                };
                // A converter already on the existing binding is kept; MemberConverter is only the
                // fallback.
                if (textBinding.Converter == null)
                {
                    memberBinding.Converter = new MemberConverter(MemberMetadata);
                }
                else
                {
                    memberBinding.Converter = textBinding.Converter;
                }
                // WPF allows only one of Source, RelativeSource and ElementName on a binding, so
                // each is copied only when it is set on the original.
                if (textBinding.Source != null)
                {
                    memberBinding.Source = textBinding.Source;
                }
                if (textBinding.RelativeSource != null)
                {
                    memberBinding.RelativeSource = textBinding.RelativeSource;
                }
                if (textBinding.ElementName != null)
                {
                    memberBinding.ElementName = textBinding.ElementName;
                }
                // Read-only metadata overrides the copied mode, even when that mode was TwoWay.
                if (MemberMetadata.IsMemberReadOnly)
                {
                    memberBinding.Mode = BindingMode.OneWay;
                }
                memberBinding.UpdateSourceTrigger = textBinding.UpdateSourceTrigger;
                if (BindingControlStrategy != null)
                {
                    BindingControlStrategy.SetupBinding(textBox, memberBinding, MemberMetadata);
                }
                BindingOperations.SetBinding(textBox, TextBox.TextProperty, memberBinding);
            }

            // A bound IsEnabled or Visibility stays under its binding; only unbound ones are set
            // from the metadata.
            if (BindingOperations.GetBinding(textBox, UIElement.IsEnabledProperty) == null)
            {
                textBox.IsEnabled = mode == MemberEditMode.ReadWrite ||
                    mode == MemberEditMode.ReadOnly;
            }

            if (BindingOperations.GetBinding(textBox, UIElement.VisibilityProperty) == null)
            {
                textBox.Visibility = MemberMetadata.Visible ? Visibility.Visible : Visibility.Collapsed;
            }

            if (ReadOnlyControlStrategy != null)
            {
                ReadOnlyControlStrategy.ApplyReadOnly(
                    textBox, mode == MemberEditMode.ReadOnly);
            }

            if (MemberMetadata.MaxLength > 0)
            {
                textBox.MaxLength = MemberMetadata.MaxLength;
            }

            if (Decorator != null)
            {
                Decorator.ApplyRequiredLookForValueControl(textBox, textBox.IsEnabled && SpecifyRequiredStyle);
                textBox.IsEnabledChanged -= new DependencyPropertyChangedEventHandler(textBox_IsEnabledChanged);
                textBox.IsEnabledChanged += new DependencyPropertyChangedEventHandler(textBox_IsEnabledChanged);
            }
        }

        protected override void LoadMemberValue()
        {
            if (textBox == null)
                throw new UIBuildingException("Target UI control is not built.");

            // Reads the box's current text, not the bound source, and parses it through the
            // metadata into the base class's value field.
            this.value = MemberMetadata.ParseValue(textBox.Text);
        }

        protected override void SetMemberValue()
        {
            if (textBox == null)
                throw new UIBuildingException("Target UI control is not built.");

            // The reverse of LoadMemberValue: the base value field is formatted by the metadata
            // and written into the text.
            textBox.Text = MemberMetadata.FormatValue(this.value);
        }

        void textBox_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (Decorator != null)
            {
                // e.NewValue holds the new IsEnabled state, so the required look follows later
                // enabling and disabling.
                Decorator.ApplyRequiredLookForValueControl(textBox, (bool)e.NewValue && SpecifyRequiredStyle);
            }
        }
    }
}
