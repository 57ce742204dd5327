/*
 * Creates or adopts a WPF CheckBox for one member described by metadata, binds its IsChecked to
 * that member by name, and keeps its enabled state, visibility, read-only handling and
 * required-field look in line with the member's current edit mode. Build makes a new box and adds
 * it to a panel, while Attach takes over an existing CheckBox and rebuilds any IsChecked binding
 * it already has. Both store the control in the checkBox field, and Refresh, LoadMemberValue and
 * SetMemberValue throw until one of them has run. Refresh and Attach leave IsEnabled and
 * Visibility alone when those are already bound, but Build sets them directly on the new box. When
 * a Decorator is present, an IsEnabledChanged handler reapplies the required look whenever the
 * enabled state changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.UIBuilding.Exceptions;
using Selvadex.Core.UI.UIBuilding.Wpf.BindingStrategies;

namespace Selvadex.Core.UI.UIBuilding.Wpf
{
    /// <summary>
    /// Steuerelement builder for CheckBox
    /// </summary>
    public class CheckBoxMemberUIBuilder : MemberUIBuilder, IWpfMemberUIBuilder
    {
        /// <summary>
        /// Erstelltes UI-Steurelelment
        /// </summary>
        private CheckBox checkBox;

        /// <summary>
        /// Konstructor
        /// </summary>
        public CheckBoxMemberUIBuilder(MemberUIMetadata memberMetadata) : base(memberMetadata) { }

        /// <summary>
        /// Erstelltes Steuerelement - null wenn noch nicht erzeugt.
        /// </summary>
        public override object Control { get { return checkBox; } }

        /// <summary>
        /// True after either Build or Attach, because both assign the checkBox field.
        /// </summary>
        public override bool IsBuilt { get { return checkBox != null; } }

        /// <summary>
        /// When null, the binding created in Build has no explicit Source, so WPF resolves the
        /// member path against the control's DataContext.
        /// </summary>
        public object BindingSource { get; set; }

        /// <summary>
        /// Optional. When it is null, the required look is never applied and no IsEnabledChanged
        /// handler is attached.
        /// </summary>
        public IWpfMemberUIDecorator Decorator { get; set; }

        /// <summary>
        /// Optional hook. Build calls it after Source and Mode are set but before the binding is
        /// applied, so it can still change the Binding object.
        /// </summary>
        public IBindingControlStrategy BindingControlStrategy { get; set; }

        /// <summary>
        /// Works on any element passed in, not only the box this builder created. It returns null
        /// for non-CheckBox elements and when IsChecked carries no binding.
        /// </summary>
        public Binding GetTargetBinding(UIElement element)
        {
            if (element is CheckBox)
            {
                var checkBox = (CheckBox)element;
                return BindingOperations.GetBinding(checkBox, CheckBox.IsCheckedProperty);
            }
            return null;
        }

        /// <summary>
        /// Same lookup as GetTargetBinding, but it returns the live BindingExpression rather than
        /// the Binding description.
        /// </summary>
        public BindingExpression GetTargetBindingExpression(UIElement element)
        {
            if (element is CheckBox)
            {
                var checkBox = (CheckBox)element;
                return BindingOperations.GetBindingExpression(checkBox, CheckBox.IsCheckedProperty);
            }
            return null;
        }

        /// <summary>
        /// Aktualisiert Steuerelement
        /// </summary>
        public override void Refresh()
        {
            if (checkBox == null)
                throw new UIBuildingException("Target UI control is not built.");

            var editMode = MemberMetadata.GetCurrentEditMode();

            // A binding someone else placed on IsEnabled takes precedence. Only an unbound
            // IsEnabled follows the edit mode, for example Disabled gives false and ReadOnly gives
            // true.
            var binding = BindingOperations.GetBinding(checkBox, FrameworkElement.IsEnabledProperty);
            if (binding == null)
            {
                checkBox.IsEnabled = editMode != MemberEditMode.Disabled;
            }

            binding = BindingOperations.GetBinding(checkBox, FrameworkElement.VisibilityProperty);
            if (binding == null)
            {
                // Collapsed rather than Hidden, so an invisible member takes no layout space.
                checkBox.Visibility = MemberMetadata.Visible ? Visibility.Visible : Visibility.Collapsed;
            }

            if (ReadOnlyControlStrategy != null)
            {
                // In ReadOnly mode the box stays enabled, and the strategy alone blocks input.
                // With DefaultReadOnlyControlStrategy that means no tab stop and no hit testing.
                ReadOnlyControlStrategy.ApplyReadOnly(checkBox, editMode == MemberEditMode.ReadOnly);
            }

            if (Decorator != null)
            {
                // Reads IsEnabled after the update above, so a box that has just been disabled
                // drops the required look.
                Decorator.ApplyRequiredLookForValueControl(checkBox, checkBox.IsEnabled && SpecifyRequiredStyle);
            }
        }

        /// <summary>
        /// Steuerelement erstellen
        /// </summary>
        /// <param name="parent">Panel, in das das Steuerelement eingefügt wird</param>
        [Assert]
        public override object Build([AssertInstanceOf(typeof(Panel)), AssertNotNull] object parent)
        {
            Panel panel = (Panel)parent;
            // Replaces any earlier control. A second Build leaves the previous CheckBox in its
            // panel, but this builder no longer tracks it.
            checkBox = new CheckBox();

            var editMode = MemberMetadata.GetCurrentEditMode();

            var binding = new Binding(MemberMetadata.MemberName);
            if (BindingSource != null)
                binding.Source = BindingSource;
            if (MemberMetadata.IsMemberReadOnly)
                binding.Mode = BindingMode.OneWay;
            if (BindingControlStrategy != null)
                BindingControlStrategy.SetupBinding(checkBox, binding, MemberMetadata);

            // CheckBox inherits IsCheckedProperty from ToggleButton, so this is the same property
            // that GetTargetBinding reads.
            BindingOperations.SetBinding(checkBox, System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, binding);

            // A fresh box has no bindings on these properties, so they are set without the binding
            // checks used in Refresh and Attach.
            checkBox.IsEnabled = editMode != MemberEditMode.Disabled;
            checkBox.Visibility = MemberMetadata.Visible ? Visibility.Visible : Visibility.Collapsed;

            if (ReadOnlyControlStrategy != null)
            {
                ReadOnlyControlStrategy.ApplyReadOnly(checkBox, editMode == MemberEditMode.ReadOnly);
            }

            panel.Children.Add(checkBox);

            if (Decorator != null)
            {
                Decorator.ApplyRequiredLookForValueControl(checkBox, checkBox.IsEnabled && SpecifyRequiredStyle);
                checkBox.IsEnabledChanged += checkBox_IsEnabledChanged;
            }

            return checkBox;
        }

        /// <summary>
        /// Steuerelement binden
        /// </summary>
        /// <param name="control">UI-Steuerelement</param>
        [Assert]
        [Log]
        public override void Attach([AssertInstanceOf(typeof(CheckBox)), AssertNotNull]object control)
        {
            // Adopts a CheckBox created elsewhere. Later Refresh and value calls operate on this
            // instance.
            this.checkBox = (CheckBox)control;

            var editMode = MemberMetadata.GetCurrentEditMode();

            Binding currentBinding = BindingOperations.GetBinding(checkBox, System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty);
            // WPF does not allow a Binding to be changed once it is in use, so a copy is built
            // instead. If IsChecked is unbound, no binding is created.
            if (currentBinding != null)
            {
                var binding = new Binding()
                {
                    Path = currentBinding.Path,
                    Mode = currentBinding.Mode,
                    StringFormat = currentBinding.StringFormat,
                };

                if (currentBinding.Converter != null)
                    binding.Converter = currentBinding.Converter;
                // Source, RelativeSource and ElementName are each copied only when set, because
                // WPF lets a Binding use just one of them.
                if (currentBinding.Source != null)
                    binding.Source = currentBinding.Source;
                if (currentBinding.RelativeSource != null)
                    binding.RelativeSource = currentBinding.RelativeSource;
                if (currentBinding.ElementName != null)
                    binding.ElementName = currentBinding.ElementName;

                // A read-only member overrides whatever mode was copied from the original binding.
                if (MemberMetadata.IsMemberReadOnly) 
                {
                    binding.Mode = BindingMode.OneWay;
                }

                binding.UpdateSourceTrigger = currentBinding.UpdateSourceTrigger;
                binding.ValidatesOnDataErrors = currentBinding.ValidatesOnDataErrors;
                // The copied rule objects are the same instances, so both the old and the new
                // binding share them.
                foreach (var rule in currentBinding.ValidationRules)
                    binding.ValidationRules.Add(rule);

                BindingOperations.SetBinding(checkBox, System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, binding);
            }

            var isEnabledBinding = BindingOperations.GetBinding(checkBox, FrameworkElement.IsEnabledProperty);
            if (isEnabledBinding == null)
            {
                checkBox.IsEnabled = editMode != MemberEditMode.Disabled;
            }

            var visibilityBinding = BindingOperations.GetBinding(checkBox, FrameworkElement.VisibilityProperty);
            if (visibilityBinding == null)
            {
                checkBox.Visibility = MemberMetadata.Visible ? Visibility.Visible : Visibility.Collapsed;
            }

            if (ReadOnlyControlStrategy != null)
            {
                ReadOnlyControlStrategy.ApplyReadOnly(checkBox, editMode == MemberEditMode.ReadOnly);
            }

            if (Decorator != null) 
            {
                Decorator.ApplyRequiredLookForValueControl(checkBox, checkBox.IsEnabled && SpecifyRequiredStyle);

                // Removing the handler before adding it keeps a repeated Attach on the same box
                // from attaching it twice.
                checkBox.IsEnabledChanged -= checkBox_IsEnabledChanged;
                checkBox.IsEnabledChanged += checkBox_IsEnabledChanged;
            }
        }

        protected override void LoadMemberValue()
        {
            if (checkBox == null)
                throw new UIBuildingException("Target UI control is not built.");

            // IsChecked is a nullable bool, so value is null when the box is in the indeterminate
            // state.
            value = checkBox.IsChecked;
        }

        protected override void SetMemberValue()
        {
            if (checkBox == null)
                throw new UIBuildingException("Target UI control is not built.");

            // A null value and false both uncheck the box. A non-null value that is not a bool
            // fails at the unboxing cast.
            checkBox.IsChecked = value != null && (bool)value;
        }

        private void checkBox_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Uses the new value from the event arguments and always decorates the tracked
            // checkBox, not the sender.
            if (Decorator != null)
                Decorator.ApplyRequiredLookForValueControl(checkBox, (bool)e.NewValue && SpecifyRequiredStyle);
        }

    }
}
