/*
 * Creates or adopts a WPF ComboBox for one member. It fills the items from the member's list-items
 * loader, binds SelectedValue to the member through a converter that receives the metadata, and
 * shows each item through a template whose converter also holds the metadata. Build makes a new
 * box, template and binding, while Attach adopts an existing box, reusing or extending its item
 * template and rebuilding its SelectedValue binding with a metadata-aware converter. CreateItems
 * removes the SelectedValue binding while ItemsSource is replaced, and its rebindAlways flag
 * decides whether it restores that binding itself or leaves this to the caller. The item converter
 * sits in the template's resources under a key made from the builder's runtime type name, which is
 * how Attach recognises a template it prepared earlier.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.UIBuilding.Exceptions;
using Selvadex.Core.UI.UIBuilding.Wpf.BindingStrategies;
using Selvadex.Core.UI.UIBuilding.Wpf.Converters;
using Selvadex.Core.Validation;

namespace Selvadex.Core.UI.UIBuilding.Wpf
{
    /// <summary>
    /// Member UI steuer element builder
    /// </summary>
    public class ComboBoxMemberUIBuilder : MemberUIBuilder, IWpfMemberUIBuilder
    {
        /// <summary>
        /// erstelltes ComboBox-Element
        /// </summary>
        protected ComboBox comboBox;

        /// <summary>
        /// Konstructor
        /// </summary>
        /// <param name="memberMetadata">metadata member information</param>
        public ComboBoxMemberUIBuilder(MemberUIMetadata memberMetadata) : base(memberMetadata) { }

        /// <summary>
        /// Erstelltes Steuer-element. Wenn die Element ist noch nicht gebaut, gibt die Funktion "null" zurick.
        /// </summary>
        public override object Control { get { return comboBox; } }

        /// <summary>
        /// True once Build or Attach has assigned the comboBox field.
        /// </summary>
        public override bool IsBuilt { get { return comboBox != null; } }

        /// <summary>
        /// When null, the member path of the new binding resolves against the box's DataContext.
        /// </summary>
        public object BindingSource { get; set; }

        /// <summary>
        /// Decorator
        /// </summary>
        public IWpfMemberUIDecorator Decorator { get; set; }

        /// <summary>
        /// Optional hook that can adjust the SelectedValue binding before it is applied, in both
        /// Build and Attach.
        /// </summary>
        public IBindingControlStrategy BindingControlStrategy { get; set; }

        /// <summary>
        /// Prefers the SelectedValue binding. An editable box without one falls back to its Text
        /// binding, and a non-ComboBox element yields null.
        /// </summary>
        public Binding GetTargetBinding(UIElement element)
        {
            var comboBox = element as ComboBox;
            if (comboBox != null)
            {
                var binding = BindingOperations.GetBinding(element, ComboBox.SelectedValueProperty);
                if (binding == null && comboBox.IsEditable)
                { 
                    binding = BindingOperations.GetBinding(element, ComboBox.TextProperty); 
                }
                return binding;
            }
            return null;
        }

        /// <summary>
        /// Same fallback order as GetTargetBinding, but it returns binding expressions instead of
        /// binding descriptions.
        /// </summary>
        public BindingExpression GetTargetBindingExpression(UIElement element)
        {
            var comboBox = element as ComboBox;
            if (comboBox != null)
            {
                var binding = BindingOperations.GetBindingExpression(element, ComboBox.SelectedValueProperty);
                if (binding == null && comboBox.IsEditable)
                {
                    binding = BindingOperations.GetBindingExpression(element, ComboBox.TextProperty);
                }
                return binding;
            }
            return null;
        }

        /// <summary>
        /// Aktualisiert Steuerelement
        /// </summary>
        [Log]
        public override void Refresh()
        {
            if (comboBox == null)
                throw new UIBuildingException("Target UI control is not built.");

            MemberEditMode editMode = MemberMetadata.GetCurrentEditMode();

            // Read before the items are reloaded, so CreateItems can remove this binding and put
            // it back.
            Binding selectedValueBinding = BindingOperations.GetBinding(comboBox, ComboBox.SelectedValueProperty);
            if (MemberMetadata.ListItemsLoader != null && MemberMetadata.ListItemsLoader.CreateItemsOnRefresh)
            {
                // Passing true makes the finally block in CreateItems restore the binding whether
                // loading succeeds or fails.
                CreateItems(selectedValueBinding, true);
            }

            var binding = BindingOperations.GetBinding(comboBox, FrameworkElement.IsEnabledProperty);
            if (binding == null)
            {
                // Only an unbound IsEnabled or Visibility is driven by the edit mode and metadata.
                // Existing bindings win.
                comboBox.IsEnabled = editMode != MemberEditMode.Disabled;
            }

            binding = BindingOperations.GetBinding(comboBox, FrameworkElement.VisibilityProperty);
            if (binding == null)
            {
                comboBox.Visibility = MemberMetadata.Visible ? Visibility.Visible : Visibility.Collapsed;
            }

            if (ReadOnlyControlStrategy != null)
            {
                ReadOnlyControlStrategy.ApplyReadOnly(comboBox, editMode == MemberEditMode.ReadOnly);
            }

            if (Decorator != null)
            {
                // IsEnabled is read after the update above, so a disabled box loses the required
                // look.
                Decorator.ApplyRequiredLookForValueControl(comboBox, comboBox.IsEnabled && SpecifyRequiredStyle);
            }
        }

        /// <summary>
        /// Steuerelement erstellen
        /// </summary>
        /// <param name="parent">Panel, in das das Steuerelement eingefügt wird</param>
        [Log]
        [Assert]
        public override object Build([AssertNotNull, AssertInstanceOf(typeof(Panel))] object parent)
        {
            Panel panel = (Panel)parent;
            comboBox = new ComboBox();

            MemberEditMode editMode = MemberMetadata.GetCurrentEditMode();

            // Runs after comboBox is assigned because CreateItemTemplate reads its ItemTemplate.
            // On a new box that is null, so a TextBlock template is built.
            comboBox.ItemTemplate = CreateItemTemplate();

            if (MemberMetadata.ListItemsLoader != null && MemberMetadata.ListItemsLoader.CreateItemsOnBuild)
            {
                // Items are loaded before SelectedValue is bound, so they already exist when the
                // binding first pushes a value. There is no binding yet to remove, hence null.
                CreateItems(null, false);
            }

            var binding = new Binding(MemberMetadata.MemberName);
            if (BindingSource != null)
                binding.Source = BindingSource;
            binding.Converter = new ComboBoxSelectedValueConverter(MemberMetadata);
            if (MemberMetadata.IsMemberReadOnly)
            {
                binding.Mode = BindingMode.OneWay;
            }
            // Always on, so errors the source reports through IDataErrorInfo show on the box.
            binding.ValidatesOnDataErrors = true;
            if (BindingControlStrategy != null)
            {
                // Called last so the strategy sees the converter, source and mode already set.
                BindingControlStrategy.SetupBinding(comboBox, binding, MemberMetadata);
            }
            BindingOperations.SetBinding(comboBox, Selector.SelectedValueProperty, binding);

            comboBox.IsEnabled = editMode != MemberEditMode.Disabled;
            comboBox.Visibility = MemberMetadata.Visible ? Visibility.Visible : Visibility.Collapsed;

            if (ReadOnlyControlStrategy != null)
            {
                ReadOnlyControlStrategy.ApplyReadOnly(comboBox, editMode == MemberEditMode.ReadOnly);
            }

            panel.Children.Add(comboBox);

            if (Decorator != null)
            {
                Decorator.ApplyRequiredLookForValueControl(comboBox, comboBox.IsEnabled && SpecifyRequiredStyle);
                comboBox.IsEnabledChanged += comboBox_IsEnabledChanged;
            }

            return comboBox;
        }

        /// <summary>
        /// Steuerelement binden
        /// </summary>
        /// <param name="control">UI control element</param>
        [Log]
        [Assert]
        public override void Attach([AssertNotNull, AssertInstanceOf(typeof(ComboBox))]  object control)
        {
            this.comboBox = (ComboBox)control;

            MemberEditMode editMode = MemberMetadata.GetCurrentEditMode();

            // WPF throws if both DisplayMemberPath and ItemTemplate are set, so the template is
            // only touched when no display path is given.
            if (string.IsNullOrEmpty(comboBox.DisplayMemberPath))
            {
                if (!IsItemTemplateRegistered())
                {
                    // Without a registered converter, CreateItemTemplate either reuses the box's
                    // own template by adding the converter to its resources, or builds a new
                    // TextBlock template.
                    comboBox.ItemTemplate = CreateItemTemplate();
                }
                else
                {
                    // The template already holds a converter from an earlier Build or Attach by
                    // the same builder type, so only its metadata is swapped. For this class the
                    // key is
                    // "Selvadex.Core.UI.UIBuilding.Wpf.ComboBoxMemberUIBuilder.ComboBoxItemConverter".
                    UpdateItemTemplate(comboBox.ItemTemplate);
                }

                
            }

            Binding currentBinding = BindingOperations.GetBinding(comboBox, ComboBox.SelectedValueProperty);
            
            if (MemberMetadata.ListItemsLoader != null && MemberMetadata.ListItemsLoader.CreateItemsOnBuild)
            {
                // With rebindAlways false, a successful load leaves SelectedValue unbound, and the
                // block below sets the rebuilt binding in its place. A failed load has the
                // original restored before the exception propagates.
                CreateItems(currentBinding, false);
            }

            Binding binding;
            if (currentBinding != null)
            {
                binding = new Binding()
                {
                    Path = currentBinding.Path,
                    Mode = currentBinding.Mode,
                    StringFormat = currentBinding.StringFormat,
                };

                // Carries the diagnostic trace level over, so tracing enabled on the original
                // binding still applies to the copy.
                var traceLevel = PresentationTraceSources.GetTraceLevel(currentBinding);
                PresentationTraceSources.SetTraceLevel(binding, traceLevel);

                // A missing converter is replaced by the metadata-aware one. An existing converter
                // is kept, and it receives this member's metadata when it implements
                // IUIMetadataConverter.
                if (currentBinding.Converter == null)
                {
                    binding.Converter = new ComboBoxSelectedValueConverter(MemberMetadata);
                }
                else
                {
                    binding.Converter = currentBinding.Converter;
                    binding.ConverterParameter = currentBinding.ConverterParameter;
                    var converter = binding.Converter as IUIMetadataConverter;
                    if (converter != null)
                    {
                        converter.UIMetadata = MemberMetadata;
                    }
                }

                if (currentBinding.Source != null)
                    binding.Source = currentBinding.Source;
                if (currentBinding.RelativeSource != null)
                    binding.RelativeSource = currentBinding.RelativeSource;
                if (currentBinding.ElementName != null)
                    binding.ElementName = currentBinding.ElementName;

                if (MemberMetadata.IsMemberReadOnly)
                {
                    binding.Mode = BindingMode.OneWay;
                }

                binding.ValidatesOnDataErrors = true;

                foreach (var rule in currentBinding.ValidationRules)
                {
                    binding.ValidationRules.Add(rule);
                }

                binding.UpdateSourceTrigger = currentBinding.UpdateSourceTrigger;

                if (BindingControlStrategy != null)
                {
                    BindingControlStrategy.SetupBinding(comboBox, binding, MemberMetadata);
                }

                // If SelectedValue had no binding to begin with, Attach creates none.
                BindingOperations.SetBinding(comboBox, Selector.SelectedValueProperty, binding);
            }

            var isEnabledBinding = BindingOperations.GetBinding(comboBox, FrameworkElement.IsEnabledProperty);
            if (isEnabledBinding == null)
            {
                comboBox.IsEnabled = editMode != MemberEditMode.Disabled;
            }

            var visibilityBinding = BindingOperations.GetBinding(comboBox, FrameworkElement.VisibilityProperty);
            if (visibilityBinding == null)
            {
                comboBox.Visibility = MemberMetadata.Visible ? Visibility.Visible : Visibility.Collapsed;
            }

            if (ReadOnlyControlStrategy != null)
            {
                ReadOnlyControlStrategy.ApplyReadOnly(comboBox, editMode == MemberEditMode.ReadOnly);
            }

            if (Decorator != null)
            {
                Decorator.ApplyRequiredLookForValueControl(comboBox, comboBox.IsEnabled && SpecifyRequiredStyle);

                // Removing the handler before adding it keeps repeated Attach calls on the same
                // box from stacking handlers.
                comboBox.IsEnabledChanged -= comboBox_IsEnabledChanged;
                comboBox.IsEnabledChanged += comboBox_IsEnabledChanged;
            }
        }

        /// <summary>
        /// Lädt den value aus UI-Control
        /// </summary>
        protected override void LoadMemberValue()
        {
            if (comboBox == null)
                throw new UIBuildingException("Target UI control is not built.");

            // The raw SelectedValue is used, meaning the value picked by SelectedValuePath, or the
            // item itself when no path is set, without the binding's converter.
            value = comboBox.SelectedValue;
        }

        /// <summary>
        /// Setzt value in UI-Control
        /// </summary>
        protected override void SetMemberValue()
        {
            if (comboBox == null)
                throw new UIBuildingException("Target UI control is not built.");

            comboBox.SelectedValue = value;
        }

        /// <summary>
        /// Erstellt Items
        /// </summary>
        protected virtual void CreateItems(Binding currentBinding, bool rebindAlways)
        {
            // Requires comboBox and MemberMetadata.ListItemsLoader to be non-null, which every
            // caller shown here checks first.
            try
            {
                if (currentBinding != null)
                {
                    // The binding is removed, so the selection reset caused by replacing the items
                    // is not written back to the member.
                    BindingOperations.ClearBinding(comboBox, Selector.SelectedValueProperty);
                }

                // WPF refuses to set ItemsSource while Items holds entries, and Items cannot be
                // cleared while ItemsSource is in use. That is why clearing happens only when no
                // source is set yet.
                if (comboBox.ItemsSource == null)
                {
                    comboBox.Items.Clear();
                }

                comboBox.ItemsSource = MemberMetadata.ListItemsLoader.LoadObjects(MemberMetadata);
            }
            catch
            {
                // The failure path for rebindAlways false puts the original binding back before
                // the exception is rethrown.
                if (currentBinding != null && !rebindAlways)
                {
                    BindingOperations.SetBinding(comboBox, Selector.SelectedValueProperty, currentBinding);
                }
                throw;
            }
            finally
            {
                // Handles rebindAlways true on both success and failure, which is why the catch
                // block skips that case. Both operands are always evaluated, and the result
                // matches a logical and.
                if (currentBinding != null & rebindAlways)
                {
                    BindingOperations.SetBinding(comboBox, Selector.SelectedValueProperty, currentBinding);
                }
            }
            
        }

        protected bool IsItemTemplateRegistered()
        {
            // Without a template or resource dictionary, nothing can be registered.
            if (comboBox.ItemTemplate == null || comboBox.ItemTemplate.Resources == null)
            {
                return false;
            }
            // The key depends on the runtime type, so a subclass builder does not recognise a
            // converter registered by this class, and the reverse is also true.
            return this.comboBox.ItemTemplate.Resources.Contains(this.GetType().FullName + ".ComboBoxItemConverter");
        }

        protected void UpdateItemTemplate(DataTemplate dataTemplate)
        {
            // Expects the key to exist and to hold a ComboBoxItemConverter, otherwise the cast
            // fails. Call it only after IsItemTemplateRegistered returns true.
            var itemconverter = (ComboBoxItemConverter)dataTemplate.Resources[this.GetType().FullName + ".ComboBoxItemConverter"];
            itemconverter.MemberUIMetadata = this.MemberMetadata;
        }

        protected DataTemplate CreateItemTemplate()
        {
            var converter = new ComboBoxItemConverter(MemberMetadata);
            // An existing template keeps its own visual tree. Only the converter resource is added
            // to it.
            DataTemplate dataTemplate = comboBox.ItemTemplate;
            if (comboBox.ItemTemplate == null)
            {
                dataTemplate = new DataTemplate();
                FrameworkElementFactory factory = new FrameworkElementFactory(typeof(TextBlock));
                // The binding has no path, so each TextBlock shows the whole item passed through
                // the metadata-aware converter.
                var binding = new Binding();
                binding.Converter = converter;
                factory.SetBinding(TextBlock.TextProperty, binding);
                dataTemplate.VisualTree = factory;
            }

            // Adding a key that already exists throws, which is why Attach checks
            // IsItemTemplateRegistered before calling this.
            dataTemplate.Resources.Add(this.GetType().FullName + ".ComboBoxItemConverter", converter);
            return dataTemplate;
        }

        protected void comboBox_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Decorates the tracked comboBox using the new enabled value from the event arguments.
            if (Decorator != null)
                Decorator.ApplyRequiredLookForValueControl(comboBox, (bool)e.NewValue && SpecifyRequiredStyle);
        }

        
    }
}
