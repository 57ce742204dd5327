/*
 * Edits a member through a WPF PasswordBox. PasswordBox.Password is not a dependency property and
 * cannot be a binding target, so the class registers an attached Password property, binds that
 * property to the member, and keeps it and the box's Password in step through two static
 * callbacks. Build and Attach set up the box's binding, enabled, visibility, read-only and
 * MaxLength state, and Refresh re-applies all of these except the binding. LoadMemberValue and
 * SetMemberValue move text between the box and base.value through the metadata's ParseValue and
 * FormatValue, and need Build or Attach to have run first.
 */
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
    /// PasswordBoxMemberUIBuilder
    /// </summary>
    public class PasswordBoxMemberUIBuilder : MemberUIBuilder, IWpfMemberUIBuilder
    {
        /// <summary>
        /// Set by Build or Attach. Null means the builder is not built yet.
        /// </summary>
        private PasswordBox textBox;
        public PasswordBoxMemberUIBuilder(MemberUIMetadata memberMetadata) : base(memberMetadata)
        {
        }


        #region fix password binding

        /// <summary>
        /// Shared by every instance and every box. It is true only while HandlePasswordChanged
        /// writes a box's text into the attached property, so the property callback can tell that
        /// the change came from the box itself.
        /// </summary>
        private static  bool passwordChangedFired = false;

        // passwordプロパティのDependencyProperty
        public static readonly
          DependencyProperty PasswordProperty =
            DependencyProperty.RegisterAttached(
              "Password", typeof(string), typeof(PasswordBoxMemberUIBuilder),
              new FrameworkPropertyMetadata("<<xx>>",
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                OnBoundPasswordChanged));

        // Password プロパティの Get
        public static string GetPassword(DependencyObject o)
        {
            // Returns the attached value. On an element where it was never set or bound, this is
            // the default given at registration.
            return (string)o.GetValue(PasswordProperty);
        }

        // Password プロパティの Set
        public static void SetPassword(DependencyObject o, string value)
        {
            o.SetValue(PasswordProperty, value);
        }

        // Password プロパティの変更通知
        private static void OnBoundPasswordChanged(
          DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Returning here breaks the loop of box text to property to this callback and back to
            // box text.
            if (passwordChangedFired) { return; }

            // The property can be attached to any DependencyObject, but only a PasswordBox is
            // updated.
            PasswordBox pb = d as PasswordBox;
            if (pb == null) { return; }

            // PasswordBoxのイベントを一時的に削除、反応させない。
            pb.PasswordChanged -= new RoutedEventHandler(HandlePasswordChanged);

            string newPassword = (string)(e.NewValue);
            // Setting Password raises PasswordChanged. With the handler detached, that change is
            // not copied back into the property. Removing and then re-adding the handler also
            // leaves exactly one subscription however often this runs.
            pb.Password = newPassword;


            // PasswordBoxのイベントを元に戻す。以後プロパティに値を反映する。
            pb.PasswordChanged += new RoutedEventHandler(HandlePasswordChanged);
        }

        // PasswordBoxの PasswordChanged イベント
        private static void HandlePasswordChanged(
          object sender, RoutedEventArgs e)
        {
            // The finally block clears the flag even if the write throws, so later bound changes
            // are not ignored for good.
            try
            {
                passwordChangedFired = true;

                // This handler is attached only to PasswordBox instances, in
                // OnBoundPasswordChanged, so the cast holds.
                PasswordBox ob = (PasswordBox)sender;
                // Writing the attached property sends the typed text through the two-way binding
                // to the member.
                ob.SetValue(PasswordProperty, ob.Password);
            }
            finally
            {
                passwordChangedFired = false;
            }
        }

        #endregion fix password binding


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
            Panel panel = (Panel)parent;
            textBox = new PasswordBox();

            // UI component attributes evaluation
            MemberEditMode editMode = MemberMetadata.GetCurrentEditMode();

            // setup binding
            Binding binding = new Binding(MemberMetadata.MemberName);
            if (BindingSource != null)
            {
                binding.Source = BindingSource;
            }

            binding.Converter = new MemberConverter(MemberMetadata);

            if (MemberMetadata.IsMemberReadOnly)
            {
                binding.Mode = BindingMode.OneWay;
            }

            if (BindingControlStrategy != null)
            {
                BindingControlStrategy.SetupBinding(textBox, binding, MemberMetadata);
            }

            // The binding targets the attached PasswordProperty because PasswordBox.Password
            // cannot be bound. The property binds two-way by default, so only the read-only case
            // above changes the mode.
            BindingOperations.SetBinding(textBox, PasswordProperty, binding);

            // setup enabled
            textBox.IsEnabled = editMode != MemberEditMode.Disabled;

            // setup visibility
            textBox.Visibility = MemberMetadata.Visible
                ? Visibility.Visible
                : Visibility.Collapsed;

            if (ReadOnlyControlStrategy != null)
            {
                ReadOnlyControlStrategy.ApplyReadOnly(textBox, editMode == MemberEditMode.ReadOnly);
            }

            // MaxLength is applied only when it is positive. A value of 0 or less leaves the box's
            // own limit in place.
            if (MemberMetadata.MaxLength > 0)
            {
                textBox.MaxLength = MemberMetadata.MaxLength;
            }

            panel.Children.Add(textBox);

            if (Decorator != null)
            {
                Decorator.ApplyRequiredLookForValueControl(textBox, textBox.IsEnabled && SpecifyRequiredStyle);
                // Keeps the required look in step with later IsEnabled changes. In this code path
                // the box is new, so a single add is enough.
                textBox.IsEnabledChanged += new DependencyPropertyChangedEventHandler(textBox_IsEnabledChanged);
            }

            return textBox;
        }

        [Log]
        [Assert]
        public override void Attach([AssertNotNull, AssertInstanceOf(typeof(PasswordBox))] object control)
        {
            // Attach takes over an existing box. It rebuilds a binding only if one was declared on
            // the attached Password property, and it does not add the box to a panel.
            textBox = (PasswordBox)control;

            // UI component attributes evaluation
            MemberEditMode editMode = MemberMetadata.GetCurrentEditMode();

            // setup binding

            Binding orignalBinding = BindingOperations.GetBinding(textBox, PasswordProperty);

            if (orignalBinding != null)
            {
                // A binding already in use cannot be modified, so a copy with the original path,
                // mode and format replaces it.
                Binding newBinding = new Binding
                {
                    Path = orignalBinding.Path,
                    Mode = orignalBinding.Mode,
                    StringFormat = orignalBinding.StringFormat,
                };

                // An existing converter is kept. MemberConverter is used only when the original
                // binding has none.
                if (orignalBinding.Converter == null)
                {
                    newBinding.Converter = new MemberConverter(MemberMetadata);
                }
                else
                {
                    newBinding.Converter = orignalBinding.Converter;
                }


                // Only one of Source, RelativeSource and ElementName may be set on a WPF binding,
                // so each is copied only when present.
                if (orignalBinding.Source != null)
                {
                    newBinding.Source = orignalBinding.Source;
                }

                if (orignalBinding.RelativeSource != null)
                {
                    newBinding.RelativeSource = orignalBinding.RelativeSource;
                }

                if (orignalBinding.ElementName != null)
                {
                    newBinding.ElementName = orignalBinding.ElementName;
                }

                if (MemberMetadata.IsMemberReadOnly)
                {
                    // override binding mode, if the member is read only
                    newBinding.Mode = BindingMode.OneWay;
                }

                newBinding.UpdateSourceTrigger = orignalBinding.UpdateSourceTrigger;

                BindingOperations.SetBinding(textBox, PasswordProperty, newBinding);
            }


            // NOTE:
            // The evaluation for "readonly" property is also done in framework level.
            // Set "IsReadOnly" to "true" if current member's edit mode is "readonly".
            // In the final refresh phase, some concreate control strategies will apply
            // extra change to control's properties.
            //

            // setup enabled
            orignalBinding = BindingOperations.GetBinding(textBox, UIElement.IsEnabledProperty);

            // Assigning IsEnabled would replace an existing binding on it, so a local value is set
            // only when there is none. Visibility below follows the same rule.
            if (orignalBinding == null)
            {
                textBox.IsEnabled = editMode != MemberEditMode.Disabled;
            }

            // setup visibility
            orignalBinding = BindingOperations.GetBinding(textBox, UIElement.VisibilityProperty);

            if (orignalBinding == null)
            {
                textBox.Visibility = MemberMetadata.Visible
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }

            if (ReadOnlyControlStrategy != null)
            {
                ReadOnlyControlStrategy.ApplyReadOnly(textBox, editMode == MemberEditMode.ReadOnly);
            }

            // As in Build, MaxLength is set only when it is positive.
            if (MemberMetadata.MaxLength > 0)
            {
                textBox.MaxLength = MemberMetadata.MaxLength;
            }

            if (Decorator != null)
            {
                Decorator.ApplyRequiredLookForValueControl(textBox, textBox.IsEnabled && SpecifyRequiredStyle);


                // necessity check #1
                textBox.IsEnabledChanged -= new DependencyPropertyChangedEventHandler(textBox_IsEnabledChanged);
                // Removing the handler first keeps one subscription when Attach runs again on the
                // same box.
                textBox.IsEnabledChanged += new DependencyPropertyChangedEventHandler(textBox_IsEnabledChanged);
            }

        }

        protected override void LoadMemberValue()
        {
            if (textBox == null)
            {
                throw new UIBuildingException("Target UI control is not built.");
            }

            // Reads Password directly from the box and parses it through the metadata.
            base.value = MemberMetadata.ParseValue(textBox.Password);
        }

        protected override void SetMemberValue()
        {
            if (textBox == null)
            {
                throw new UIBuildingException("Target UI control is not built.");
            }

            // Setting Password raises PasswordChanged. If the sync handler is attached, this also
            // writes the text into the attached property and so through the binding.
            textBox.Password = MemberMetadata.FormatValue(base.value);
        }

        #endregion IUIBuilder Members

        public object BindingSource { get; set; }

        public IWpfMemberUIDecorator Decorator { get; set; }

        public Selvadex.Core.UI.UIBuilding.Wpf.BindingStrategies.IBindingControlStrategy BindingControlStrategy { get; set; }

        public Binding GetTargetBinding(UIElement element)
        {
            // Returns null for any element that is not a PasswordBox. Otherwise it returns the
            // binding on the attached property, not on Password.
            if (element as PasswordBox == null) return null;
            return BindingOperations.GetBinding(element, PasswordProperty);
        }

        public BindingExpression GetTargetBindingExpression(UIElement element)
        {
            if (element as PasswordBox == null) return null;
            return BindingOperations.GetBindingExpression(element, PasswordProperty);
        }

        /// <summary>
        /// Refresh needs Build or Attach to have run. It re-applies edit mode, visibility,
        /// MaxLength and the required look without touching the binding.
        /// </summary>
        public override void Refresh()
        {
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

            if (MemberMetadata.MaxLength > 0)
            {
                textBox.MaxLength = MemberMetadata.MaxLength;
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
                // Uses the new IsEnabled value from the event, so a box that becomes disabled
                // loses the required look.
                Decorator.ApplyRequiredLookForValueControl(textBox, (bool)e.NewValue && SpecifyRequiredStyle);
            }
        }
    }
}
