/*
 * Puts a WPF DatePicker on screen for one member described by MemberUIMetadata, or takes over one
 * that already exists, and binds its SelectedDate to the member through DateTimeMemberConverter.
 * Build creates the picker, binds it, sets enabled, visibility and read-only state from the
 * current edit mode, and adds it to a Panel. Attach does the same for an existing picker,
 * rebuilding any SelectedDate binding it already has. Refresh later re-applies the edit-mode
 * state. LoadMemberValue and SetMemberValue copy the date between the picker and base.value, and
 * they throw UIBuildingException until Build or Attach has run.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.UIBuilding.Exceptions;
using Selvadex.Core.UI.UIBuilding.Wpf.Converters;

namespace Selvadex.Core.UI.UIBuilding.Wpf
{
    /// <summary>
    /// DateBoxMemberUIBuilder    
    /// </summary>    
    public class DateBoxMemberUIBuilder : MemberUIBuilder, IWpfMemberUIBuilder
    {
        /// <summary>
        /// Holds the picker created by Build or taken over by Attach. It stays null until one of
        /// them runs, which is what IsBuilt tests and what Refresh, LoadMemberValue and
        /// SetMemberValue refuse.
        /// </summary>
        private DatePicker textBox;

        public DateBoxMemberUIBuilder(MemberUIMetadata memberMetadata)
            : base(memberMetadata)
        {
        }


        #region IUIBuilder Members

        public override object Control
        {
            get { return textBox; }
        }

        public override bool IsBuilt
        {
            get { return textBox != null; }
        }

        [Assert]
        public override object Build([AssertNotNull, AssertInstanceOf(typeof(Panel))] object parent)
        {
            // The cast relies on the Assert attributes for a non-null Panel. The new picker
            // replaces any picker this builder held before.
            Panel panel = (Panel)parent;
            textBox = new DatePicker();

            // UI component attributes evaluation
            MemberEditMode editMode = MemberMetadata.GetCurrentEditMode();

            // setup binding
            Binding binding = new Binding(MemberMetadata.MemberName);
            if (BindingSource != null)
            {
                binding.Source = BindingSource;
            }

            binding.Converter = new DateTimeMemberConverter(MemberMetadata);

            if (MemberMetadata.IsMemberReadOnly)
            {
                // A read-only member is only pushed into the picker. OneWay keeps a date picked by
                // the user from being written back to the member.
                binding.Mode = BindingMode.OneWay;
            }

            if (BindingControlStrategy != null)
            {
                BindingControlStrategy.SetupBinding(textBox, binding, MemberMetadata);
            }

            // SetBinding comes after every other setting, including those made by the strategy,
            // because WPF does not allow a binding to be changed once it is in use.
            BindingOperations.SetBinding(textBox, DatePicker.SelectedDateProperty, binding);

            // setup enabled
            textBox.IsEnabled = editMode != MemberEditMode.Disabled;

            // setup visibility
            textBox.Visibility = MemberMetadata.Visible
                ? Visibility.Visible
                : Visibility.Collapsed;

            // Only Disabled turns the picker off. ReadOnly is expressed through the strategy
            // instead: a ReadOnly member gets IsEnabled true and ApplyReadOnly(true), while a
            // Disabled one gets IsEnabled false and ApplyReadOnly(false).
            if (ReadOnlyControlStrategy != null)
            {
                ReadOnlyControlStrategy.ApplyReadOnly(textBox, editMode == MemberEditMode.ReadOnly);
            }

            panel.Children.Add(textBox);

            if (Decorator != null)
            {
                // The required look is asked for only when the picker is enabled and
                // SpecifyRequiredStyle is set, so a disabled required member gets false. The
                // handler keeps this in step whenever IsEnabled changes later.
                Decorator.ApplyRequiredLookForValueControl(textBox, textBox.IsEnabled && SpecifyRequiredStyle);
                textBox.IsEnabledChanged += new DependencyPropertyChangedEventHandler(textBox_IsEnabledChanged);
            }

            return textBox;
        }

        [Log]
        [Assert]
        public override void Attach([AssertNotNull, AssertInstanceOf(typeof(DatePicker))] object control)
        {
            // Attach takes over a picker that already exists instead of creating one. The picker
            // is not added to any panel here.
            textBox = (DatePicker)control;

            // UI component attributes evaluation
            MemberEditMode editMode = MemberMetadata.GetCurrentEditMode();

            // setup binding

            Binding originalBinding = BindingOperations.GetBinding(textBox, DatePicker.SelectedDateProperty);

            if (originalBinding != null)
            {
                // A WPF binding that is already in use cannot be modified, so a copy is built with
                // the original path, mode and format and then swapped in.
                Binding newBinding = new Binding
                {
                    Path = originalBinding.Path,
                    Mode = originalBinding.Mode,
                    StringFormat = originalBinding.StringFormat,
                };

                // An existing converter is kept. DateTimeMemberConverter is only a fallback for
                // bindings that have none.
                if (originalBinding.Converter != null)
                {
                    newBinding.Converter = originalBinding.Converter;
                }
                else
                {
                    newBinding.Converter = new DateTimeMemberConverter(MemberMetadata);
                }


                // Source, RelativeSource and ElementName are each copied only when set, because
                // WPF throws if more than one of them is set on a single binding.
                if (originalBinding.Source != null)
                {
                    newBinding.Source = originalBinding.Source;
                }

                if (originalBinding.RelativeSource != null)
                {
                    newBinding.RelativeSource = originalBinding.RelativeSource;
                }

                if (originalBinding.ElementName != null)
                {
                    newBinding.ElementName = originalBinding.ElementName;
                }

                if (MemberMetadata.IsMemberReadOnly)
                {
                    // override binding mode, if the member is read only
                    newBinding.Mode = BindingMode.OneWay;
                }

                newBinding.UpdateSourceTrigger = originalBinding.UpdateSourceTrigger;

                if (BindingControlStrategy != null)
                {
                    BindingControlStrategy.SetupBinding(textBox, newBinding, MemberMetadata);
                }

                BindingOperations.SetBinding(textBox, DatePicker.SelectedDateProperty, newBinding);
            }


            // NOTE:
            // The evaluation for "readonly" property is also done in framework level.
            // Set "IsReadOnly" to "true" if current member's edit mode is "readonly".
            // In the final refresh phase, some concreate control strategies will apply
            // extra change to control's properties.
            //

            // setup enabled
            originalBinding = BindingOperations.GetBinding(textBox, UIElement.IsEnabledProperty);

            // A binding on IsEnabled is left alone, because assigning a local value would replace
            // it. Visibility below follows the same rule.
            if (originalBinding == null)
            {
                textBox.IsEnabled = editMode != MemberEditMode.Disabled;
            }

            // setup visibility
            originalBinding = BindingOperations.GetBinding(textBox, UIElement.VisibilityProperty);

            if (originalBinding == null)
            {
                textBox.Visibility = MemberMetadata.Visible
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }

            if (ReadOnlyControlStrategy != null)
            {
                ReadOnlyControlStrategy.ApplyReadOnly(textBox, editMode == MemberEditMode.ReadOnly);
            }

            if (Decorator != null)
            {
                Decorator.ApplyRequiredLookForValueControl(textBox, textBox.IsEnabled && SpecifyRequiredStyle);

                // necessity check #1
                textBox.IsEnabledChanged -= new DependencyPropertyChangedEventHandler(textBox_IsEnabledChanged);
                // Removing the handler before adding it keeps a single subscription when Attach
                // runs more than once on the same picker. Removing a handler that was never added
                // does nothing.
                textBox.IsEnabledChanged += new DependencyPropertyChangedEventHandler(textBox_IsEnabledChanged);
            }
        }

        protected override void LoadMemberValue()
        {
            if (textBox == null)
            {
                throw new UIBuildingException("Target UI control is not built.");
            }

            // SelectedDate is null when no date is picked, and in that case base.value becomes
            // null.
            base.value = textBox.SelectedDate;
        }

        protected override void SetMemberValue()
        {
            if (textBox == null)
            {
                throw new UIBuildingException("Target UI control is not built.");
            }

            // base.value must be null or a DateTime. Any other type makes the cast throw
            // InvalidCastException.
            textBox.SelectedDate = (DateTime?)base.value;
        }

        #endregion IUIBuilder Members

        public object BindingSource { get; set; }

        public IWpfMemberUIDecorator Decorator { get; set; }

        public Selvadex.Core.UI.UIBuilding.Wpf.BindingStrategies.IBindingControlStrategy BindingControlStrategy { get; set; }

        /// <summary>
        /// Returns null for any element that is not a DatePicker. Otherwise it returns the
        /// SelectedDate binding, which may itself be null.
        /// </summary>
        public Binding GetTargetBinding(UIElement element)
        {
            if (element as DatePicker == null) return null;
            return BindingOperations.GetBinding(element, DatePicker.SelectedDateProperty);
        }

        public BindingExpression GetTargetBindingExpression(UIElement element)
        {
            if (element as DatePicker == null) return null;
            return BindingOperations.GetBindingExpression(element, DatePicker.SelectedDateProperty);
        }

        public override void Refresh()
        {
            // Refresh needs Build or Attach to have run. It re-applies enabled state, visibility,
            // read-only state and the required look, and leaves the binding untouched.
            if (textBox == null)
            {
                throw new UIBuildingException("Target UI control is not built.");
            }

            // UI component attributes evaluation
            MemberEditMode editMode = MemberMetadata.GetCurrentEditMode();

            // refresh enabled
            if (BindingOperations.GetBinding(textBox, UIElement.IsEnabledProperty) == null)
            {
                textBox.IsEnabled = editMode != MemberEditMode.Disabled;
            }

            // refresh visibility
            if (BindingOperations.GetBinding(textBox, UIElement.VisibilityProperty) == null)
            {
                textBox.Visibility = MemberMetadata.Visible ? Visibility.Visible : Visibility.Collapsed;
            }

            if (ReadOnlyControlStrategy != null)
            {
                ReadOnlyControlStrategy.ApplyReadOnly(textBox, editMode == MemberEditMode.ReadOnly);
            }

            if (Decorator != null)
            {
                Decorator.ApplyRequiredLookForValueControl(textBox, textBox.IsEnabled && SpecifyRequiredStyle);
            }

        }

        private void textBox_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (Decorator != null)
            {
                // Uses e.NewValue from the event instead of reading IsEnabled again. For example,
                // turning the picker off removes the required look even when SpecifyRequiredStyle
                // is true.
                Decorator.ApplyRequiredLookForValueControl(textBox, (bool)e.NewValue && SpecifyRequiredStyle);
            }
        }
    }
}
