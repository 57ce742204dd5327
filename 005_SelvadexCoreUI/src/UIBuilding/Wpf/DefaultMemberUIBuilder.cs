/*
 * Shows a member as text in a WPF TextBlock whose Text is bound to the member through
 * MemberConverter. The factory chooses this builder for members in StaticText edit mode. Build
 * creates and binds the block and adds it to a Panel. Attach rebinds an existing block with a new
 * MemberConverter, and Refresh later re-applies visibility and the required look. LoadMemberValue
 * and SetMemberValue convert between the text and base.value with the metadata's ParseValue and
 * FormatValue, and need Build or Attach to have run first.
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
    public class DefaultMemberUIBuilder : MemberUIBuilder, IWpfMemberUIBuilder
    {
        /// <summary>
        /// Set by Build or Attach. Null means the builder is not built yet, and the value methods
        /// then throw.
        /// </summary>
        private TextBlock textBlock;

        public DefaultMemberUIBuilder(MemberUIMetadata memberMetadata)
            : base(memberMetadata)
        {
        }

        public object BindingSource { get; set; }

        public IWpfMemberUIDecorator Decorator { get; set; }

        public Selvadex.Core.UI.UIBuilding.Wpf.BindingStrategies.IBindingControlStrategy BindingControlStrategy { get; set; }

        public System.Windows.Data.Binding GetTargetBinding(System.Windows.UIElement element)
        {
            if (element as TextBlock == null) return null;
            return BindingOperations.GetBinding(element, TextBlock.TextProperty);
        }

        public System.Windows.Data.BindingExpression GetTargetBindingExpression(System.Windows.UIElement element)
        {
            if (element as TextBlock == null) return null;
            return BindingOperations.GetBindingExpression(element, TextBlock.TextProperty);
        }

        #region IUIBuilder Members

        public override object Control
        {
            get { return textBlock; }
        }

        public override bool IsBuilt
        {
            get { return textBlock != null; }
        }

        /// <summary>
        /// 標準生成　代入、読み取りOK
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        public override object Build(object parent)
        {
            // A parent that is not a Panel throws InvalidCastException here. A null parent passes
            // the cast and fails at panel.Children below.
            Panel panel = (Panel)parent;
            textBlock = new TextBlock();

            // UI component attributes evaluation
            MemberEditMode editMode = MemberMetadata.GetCurrentEditMode();

            // setup binding
            Binding binding = new Binding(MemberMetadata.MemberName);
            if (BindingSource != null)
            {
                binding.Source = BindingSource;
            }

            // No read-only override is made because TextBlock.Text binds one-way by default. The
            // member is only shown, never written back.
            binding.Converter = new MemberConverter(MemberMetadata);

            if (BindingControlStrategy != null)
            {
                BindingControlStrategy.SetupBinding(textBlock, binding, MemberMetadata);
            }

            BindingOperations.SetBinding(textBlock, TextBlock.TextProperty, binding);

            // NOTE:
            // The evaluation for "readonly" property is also done in framework level.
            // Set "IsReadOnly" to "true" if current member's edit mode is "readonly".
            // In the final refresh phase, some concreate control strategies will apply
            // extra change to control's properties.
            //

            // setup enabled
            textBlock.IsEnabled = (
                editMode == MemberEditMode.Editable ||
                editMode == MemberEditMode.ReadOnly
                );

            // setup visibility
            textBlock.Visibility = MemberMetadata.Visible
                ? Visibility.Visible
                : Visibility.Collapsed;

            // IsEnabled above is true only for Editable and ReadOnly. StaticText, the mode that
            // leads the factory to this builder, and Disabled both give false.
            panel.Children.Add(textBlock);

            if (Decorator != null)
            {
                // Because StaticText leaves IsEnabled false, a static-text member does not get the
                // required look at build time, whatever SpecifyRequiredStyle says.
                Decorator.ApplyRequiredLookForValueControl(textBlock, textBlock.IsEnabled && SpecifyRequiredStyle);

                // necessity check #1
                textBlock.IsEnabledChanged += new DependencyPropertyChangedEventHandler(textBlock_IsEnabledChanged);
            }

            return textBlock;
        }

        /// <summary>
        /// Refresh re-applies only visibility and the required look. IsEnabled keeps whatever value
        /// Build or outside code last set.
        /// </summary>
        public override void Refresh()
        {
            if (textBlock == null)
            {
                throw new UIBuildingException("Target UI control is not built.");
            }

            // refresh visibility
            textBlock.Visibility = MemberMetadata.Visible
                ? Visibility.Visible
                : Visibility.Collapsed;

            if (Decorator != null)
            {
                Decorator.ApplyRequiredLookForValueControl(textBlock, textBlock.IsEnabled && SpecifyRequiredStyle);
            }
        }

        [Log]
        [Assert]
        public override void Attach([AssertNotNull, AssertInstanceOf(typeof(TextBlock))] object control)
        {
            // Attach does not set IsEnabled, so the required look below depends on the block's
            // current IsEnabled value.
            textBlock = (TextBlock)control;

            // setup binding
            Binding binding = BindingOperations.GetBinding(textBlock, TextBlock.TextProperty);
            if (binding != null)
            {
                // A binding in use cannot be edited, so a copy is made. The copy always gets a new
                // MemberConverter and drops any converter the original had.
                Binding newBinding = new Binding
                {
                    Converter = new MemberConverter(MemberMetadata),
                    Path = binding.Path,
                    Mode = binding.Mode,
                    StringFormat = binding.StringFormat,
                };

                // A WPF binding may have only one of Source, RelativeSource and ElementName set,
                // so each is copied only when present.
                if (binding.Source != null)
                {
                    newBinding.Source = binding.Source;
                }

                if (binding.RelativeSource != null)
                {
                    newBinding.RelativeSource = binding.RelativeSource;
                }

                if (binding.ElementName != null)
                {
                    newBinding.ElementName = binding.ElementName;
                }

                if (MemberMetadata.IsMemberReadOnly)
                {
                    // override binding mode, if the member is read only
                    newBinding.Mode = BindingMode.OneWay;
                }

                newBinding.UpdateSourceTrigger = binding.UpdateSourceTrigger;

                if (BindingControlStrategy != null)
                {
                    BindingControlStrategy.SetupBinding(textBlock, newBinding, MemberMetadata);
                }

                BindingOperations.SetBinding(textBlock, TextBlock.TextProperty, newBinding);
            }

            // refresh visibility
            textBlock.Visibility = MemberMetadata.Visible
                ? Visibility.Visible
                : Visibility.Collapsed;

            if (Decorator != null)
            {
                Decorator.ApplyRequiredLookForValueControl(textBlock, textBlock.IsEnabled && SpecifyRequiredStyle);

                // necessity check #2
                textBlock.IsEnabledChanged -= new DependencyPropertyChangedEventHandler(textBlock_IsEnabledChanged);
                // Removing and then adding the handler leaves exactly one subscription when Attach
                // is repeated on the same block.
                textBlock.IsEnabledChanged += new DependencyPropertyChangedEventHandler(textBlock_IsEnabledChanged);
            }
        }

        protected override void LoadMemberValue()
        {
            if (textBlock == null)
            {
                throw new UIBuildingException("Target UI control is not built.");
            }

            // The displayed text is turned back into a member value through the metadata, the
            // reverse of the FormatValue call in SetMemberValue.
            base.value = MemberMetadata.ParseValue(textBlock.Text);
        }

        protected override void SetMemberValue()
        {
            if (textBlock == null)
            {
                throw new UIBuildingException("Target UI control is not built.");
            }

            textBlock.Text = MemberMetadata.FormatValue(base.value);
        }

        #endregion IUIBuilder Members

        private void textBlock_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (Decorator != null)
            {
                // Uses the new IsEnabled value carried by the event, so the required look follows
                // the block as it is enabled and disabled.
                Decorator.ApplyRequiredLookForValueControl(textBlock, (bool)e.NewValue && SpecifyRequiredStyle);
            }
        }
    }
}
