/*
 * Edits a member holding several values through a MultiSelectComboBox whose entries are the
 * loader's objects, each wrapped in a SelectableListItem and shown as a checkbox with a text
 * label. The member is bound to the control's SelectedValues through
 * ComboBoxSelectedValueConverter, unless an attached control's binding brings its own converter.
 * Items come from the metadata's ListItemsLoader: during Build or Attach when CreateItemsOnBuild
 * is set, and during Refresh when CreateItemsOnRefresh is set. The item template is built in code
 * and stores its label converter in its resources under a key derived from the builder's runtime
 * type. Attach looks for that key to decide between building a new template and pointing the
 * existing converter at this builder's metadata.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.UIBuilding;
using Selvadex.Core.UI.UIBuilding.Exceptions;
using Selvadex.Core.UI.UIBuilding.Wpf;
using Selvadex.Core.UI.UIBuilding.Wpf.BindingStrategies;
using Selvadex.Core.UI.UIBuilding.Wpf.Converters;
using Selvadex.Core.UI.Wpf.Controls;
using Binding = System.Windows.Data.Binding;
using BindingOperations = System.Windows.Data.BindingOperations;
using PresentationTraceLevel = System.Diagnostics.PresentationTraceLevel;
using PresentationTraceSources = System.Diagnostics.PresentationTraceSources;
using UserControl = System.Windows.Controls.UserControl;

namespace Selvadex.Core.UI.Wpf.UIBuilding
{
	/// <summary>
	/// Конструктор интерфейса для списка с возможностью множественного выбора. 
	/// </summary>
	public class MultiSelectComboBoxUIMemberBuilder : MemberUIBuilder, IWpfMemberUIBuilder
	{
		/// <summary>
		/// Целевой составной контрол.
		/// </summary>
		private Controls.MultiSelectComboBox comboBox;

		/// <summary>
		/// No state beyond the base class is set up here; the control is only stored by Build or
		/// Attach.
		/// </summary>
		public MultiSelectComboBoxUIMemberBuilder ( MemberUIMetadata memberMetadata ) : base ( memberMetadata )
		{
		}

		/// <summary>
		/// Получает целевой <see cref="Controls.MultiSelectComboBox" /> составной контрол.
		/// </summary>
		public override object Control
			{ get { return this.comboBox; } }

		/// <summary>
		/// Определяет, создан ли целевой редактор интерфейса.
		/// </summary>
		public override bool IsBuilt
			{ get { return ( this.comboBox != null ); } }

		/// <summary>
		/// Задает или получает объект-источник значения, устанавливаемого
		/// для свойства привязываемого контрола. 
		/// Если ресурс не задан, контрол использует в качестве источника
		/// значения <see cref="UserControl.DataContext" /> для параметра контрола.
		/// </summary>
		/// <value>Объект-источник значения.</value>
		public object BindingSource { get; set; }

		/// <summary>
		/// Задает или получает декоратор элемента WPF-интерфейса.
		/// </summary>
		/// <value>Объект <see cref="IWpfMemberUIDecorator" />.</value>
		public IWpfMemberUIDecorator Decorator { get; set; }

		/// <summary>
		/// Задает или получает стратегию настройки привязки создаваемого контрола.
		/// </summary>
		/// <value>Объект <see cref="IBindingControlStrategy" />.</value>
		public IBindingControlStrategy BindingControlStrategy { get; set; }

		/// <summary>
		/// Извлекает выражение целевой привязки для значения из составного контрола.
		/// </summary>
		/// <param name="element">Элемент.</param>
		/// <returns>Выражение привязки.</returns>
		public Binding GetTargetBinding ( UIElement element )
		{
			// Any element that is not a MultiSelectComboBox, including null, yields null.
			if ( ( element is Controls.MultiSelectComboBox ) == false )
			{
				return null;
			}
			return BindingOperations.GetBinding ( element, Controls.MultiSelectComboBox.SelectedValuesProperty );
		}

		/// <summary>
		/// Извлекает выражение привязки для значения из составного контрола.
		/// </summary>
		/// <param name="element">Элемент.</param>
		/// <returns>Выражение привязки.</returns>
		public System.Windows.Data.BindingExpression GetTargetBindingExpression ( UIElement element )
		{
			if ( ( element is Controls.MultiSelectComboBox ) == false )
			{
				return null;
			}
			return BindingOperations.GetBindingExpression ( element, Controls.MultiSelectComboBox.SelectedValuesProperty );
		}

		/// <summary>
		/// Строит и присоединяет графический интерфейс.
		/// </summary>
		/// <param name="parent">Родительский графический компонент.</param>
		/// <returns>Добавленный графический компонент.</returns>
		[Assert]
		public override object Build ( [AssertInstanceOf ( typeof ( Panel ) )][AssertNotNull] object parent )
		{
			Panel panel = ( Panel ) parent;
			this.comboBox = new Controls.MultiSelectComboBox ( );
			MemberEditMode editMode = this.MemberMetadata.GetCurrentEditMode ( );
			// Items are loaded before the SelectedValues binding below exists, so null is passed
			// and there is no binding to clear or restore.
			if ( ( this.MemberMetadata.ListItemsLoader != null ) && this.MemberMetadata.ListItemsLoader.CreateItemsOnBuild )
			{
				this.CreateItems ( null, false );
			}
			Binding binding = new Binding ( this.MemberMetadata.MemberName );
			if ( this.BindingSource != null )
			{
				binding.Source = this.BindingSource;
			}
			// ValidatesOnDataErrors makes the binding report errors that a source implementing
			// IDataErrorInfo gives for the member.
			binding.Converter = new ComboBoxSelectedValueConverter ( this.MemberMetadata );
			binding.ValidatesOnDataErrors = true;
			BindingOperations.SetBinding ( this.comboBox, Controls.MultiSelectComboBox.SelectedValuesProperty, binding );
			this.comboBox.ItemTemplate = this.CreateItemTemplate ( );
			// Every mode except NotEditable leaves the combo box enabled, so ReadOnly mode is
			// handled by ReadOnlyControlStrategy rather than by disabling.
			this.comboBox.IsEnabled = ( editMode != MemberEditMode.NotEditable );
			this.comboBox.Visibility = this.MemberMetadata.Visible ? Visibility.Visible : Visibility.Collapsed;
			if ( this.ReadOnlyControlStrategy != null )
			{
				this.ReadOnlyControlStrategy.ApplyReadOnly ( this.comboBox, editMode == MemberEditMode.ReadOnly );
			}
			panel.Children.Add ( this.comboBox );
			if ( this.Decorator != null )
			{
				// The required look only applies while the control is enabled, and the handler
				// keeps it current when IsEnabled changes.
				this.Decorator.ApplyRequiredLookForValueControl ( this.comboBox, this.comboBox.IsEnabled && this.SpecifyRequiredStyle );
				this.comboBox.IsEnabledChanged += this.comboBox_IsEnabledChanged;
			}
			return this.comboBox;
		}

		/// <summary>
		/// Обновляет графический интерфейс.
		/// </summary>
		public override void Refresh ( )
		{
			if ( this.comboBox == null )
			{
				throw new UIBuildingException ( "Target UI control is not built." );
			}
			MemberEditMode editMode = this.MemberMetadata.GetCurrentEditMode ( );
			// The value binding is fetched before items are reloaded so CreateItems can detach it
			// and then put it back.
			Binding binding = BindingOperations.GetBinding ( this.comboBox, Controls.MultiSelectComboBox.SelectedValuesProperty );
			if ( ( this.MemberMetadata.ListItemsLoader != null ) && this.MemberMetadata.ListItemsLoader.CreateItemsOnRefresh )
			{
				// rebindAlways is true here, so the original binding is restored whether loading
				// succeeds or fails.
				this.CreateItems ( binding, true );
			}
			binding = BindingOperations.GetBinding ( this.comboBox, UIElement.IsEnabledProperty );
			if ( binding == null )
			{
				this.comboBox.IsEnabled = ( editMode != MemberEditMode.NotEditable );
			}
			binding = BindingOperations.GetBinding ( this.comboBox, UIElement.VisibilityProperty );
			if ( binding == null )
			{
				this.comboBox.Visibility = this.MemberMetadata.Visible ? Visibility.Visible : Visibility.Collapsed;
			}
			if ( this.ReadOnlyControlStrategy != null )
			{
				this.ReadOnlyControlStrategy.ApplyReadOnly ( this.comboBox, editMode == MemberEditMode.ReadOnly );
			}
			if ( this.Decorator != null )
			{
				this.Decorator.ApplyRequiredLookForValueControl ( this.comboBox, this.comboBox.IsEnabled && this.SpecifyRequiredStyle );
			}
		}

		/// <summary>
		/// Присоединяет существующий графический интерфейс.
		/// </summary>
		/// <param name="control">Графический компонент.</param>
		[Assert]
		public override void Attach ( [AssertInstanceOf ( typeof ( Controls.MultiSelectComboBox ) )][AssertNotNull] object control )
		{
			this.comboBox = ( Controls.MultiSelectComboBox ) control;
			MemberEditMode editMode = this.MemberMetadata.GetCurrentEditMode ( );
			Binding binding = BindingOperations.GetBinding ( this.comboBox, Controls.MultiSelectComboBox.SelectedValuesProperty );
			// A template carrying this builder's converter key is reused and only given the
			// current metadata; any other template, or none, is replaced.
			if ( this.IsItemTemplateRegistered ( ) == false )
			{
				this.comboBox.ItemTemplate = this.CreateItemTemplate ( );
			}
			else
			{
				this.UpdateItemTemplate ( this.comboBox.ItemTemplate );
			}
			if ( ( this.MemberMetadata.ListItemsLoader != null ) && this.MemberMetadata.ListItemsLoader.CreateItemsOnBuild )
			{
				// rebindAlways is false: on success the value binding stays cleared, and the block
				// below installs a rebuilt copy in its place.
				this.CreateItems ( binding, false );
			}
			if ( binding != null )
			{
				// A used binding cannot be modified in WPF, so a copy is built from the original's
				// settings.
				Binding targetBinding = new Binding ( )
				{
					Path = binding.Path,
					Mode = binding.Mode,
					StringFormat = binding.StringFormat,
					ConverterParameter = binding.ConverterParameter,
					ConverterCulture = binding.ConverterCulture,
					FallbackValue = binding.FallbackValue,
					TargetNullValue = binding.TargetNullValue
				};
				// The trace level is carried over so binding diagnostics configured on the
				// original keep working on the copy.
				PresentationTraceLevel traceLevel = PresentationTraceSources.GetTraceLevel ( binding );
				PresentationTraceSources.SetTraceLevel ( targetBinding, traceLevel );
				if ( binding.Converter == null )
				{
					targetBinding.Converter = new ComboBoxSelectedValueConverter ( this.MemberMetadata );
				}
				else
				{
					targetBinding.Converter = binding.Converter;
					// A custom converter that accepts UI metadata is given this builder's
					// metadata, so it works with the member being edited.
					IUIMetadataConverter metadataConverter = targetBinding.Converter as IUIMetadataConverter;
					if ( metadataConverter != null )
					{
						metadataConverter.UIMetadata = this.MemberMetadata;
					}
				}
				if ( binding.Source != null )
				{
					targetBinding.Source = binding.Source;
				}
				// Only a source kind that was set is copied, since WPF rejects a binding with more
				// than one source assigned.
				if ( binding.RelativeSource != null )
				{
					targetBinding.RelativeSource = binding.RelativeSource;
				}
				if ( binding.ElementName != null )
				{
					targetBinding.ElementName = binding.ElementName;
				}
				targetBinding.ValidatesOnDataErrors = true;
				// ValidationRules has no setter, so the rules are added one by one into the copy's
				// collection.
				foreach ( ValidationRule rule in binding.ValidationRules )
				{
					targetBinding.ValidationRules.Add ( rule );
				}
				targetBinding.Mode = binding.Mode;
				targetBinding.UpdateSourceTrigger = binding.UpdateSourceTrigger;
				// This replaces the original binding, or fills the place left empty when
				// CreateItems cleared it.
				BindingOperations.SetBinding ( this.comboBox, Controls.MultiSelectComboBox.SelectedValuesProperty, targetBinding );
			}
			binding = BindingOperations.GetBinding ( this.comboBox, UIElement.IsEnabledProperty );
			if ( binding == null )
			{
				this.comboBox.IsEnabled = ( editMode != MemberEditMode.NotEditable );
			}
			binding = BindingOperations.GetBinding ( this.comboBox, UIElement.VisibilityProperty );
			if ( binding == null )
			{
				this.comboBox.Visibility = this.MemberMetadata.Visible ? Visibility.Visible : Visibility.Collapsed;
			}
			if ( this.ReadOnlyControlStrategy != null )
			{
				this.ReadOnlyControlStrategy.ApplyReadOnly ( this.comboBox, editMode == MemberEditMode.ReadOnly );
			}
			if ( this.Decorator != null )
			{
				this.Decorator.ApplyRequiredLookForValueControl ( this.comboBox, this.comboBox.IsEnabled && this.SpecifyRequiredStyle );
				this.comboBox.IsEnabledChanged += this.comboBox_IsEnabledChanged;
			}
		}

		/// <summary>
		/// Загружает значение объекта.
		/// </summary>
		protected override void LoadMemberValue ( )
		{
			if ( this.comboBox == null )
			{
				throw new UIBuildingException ( "Target UI control is not built." );
			}
			// SelectedValues is handed to the base class field as it is.
			this.value = this.comboBox.SelectedValues;
		}

		/// <summary>
		/// Устанавливает значение объекта.
		/// </summary>
		protected override void SetMemberValue ( )
		{
			if ( this.comboBox == null )
			{
				throw new UIBuildingException ( "Target UI control is not built." );
			}
			// The stored value must be null or an array; any other type makes this cast throw
			// InvalidCastException.
			this.comboBox.SelectedValues = ( Array ) this.value;
		}

		/// <summary>
		/// Создает элементы списка ComboBox.
		/// </summary>
		/// <param name="currentBinding">Привязка.</param>
		/// <param name="rebindAlways">Обязательно выполнять переустановку привязки.</param>
		protected void CreateItems ( Binding currentBinding, bool rebindAlways )
		{
			try
			{
				// The selection binding is detached while items are replaced, so changes to
				// SelectedValues during the swap do not pass through it to the bound member.
				if ( currentBinding != null )
				{
					BindingOperations.ClearBinding ( this.comboBox, Controls.MultiSelectComboBox.SelectedValuesProperty );
				}
				// WPF does not allow Items to be changed while ItemsSource is set, and setting
				// ItemsSource requires Items to be empty, so Items are only cleared when no source
				// is in use.
				if ( this.comboBox.ItemsSource == null )
				{
					this.comboBox.Items.Clear ( );
				}
				IEnumerable items = this.MemberMetadata.ListItemsLoader.LoadObjects ( this.MemberMetadata );
				// Each loaded object is wrapped as an unchecked SelectableListItem and the list is
				// materialized once; an empty result gives an empty list, while a null result
				// makes Cast throw and ends in the catch block.
				this.comboBox.ItemsSource = items.Cast < object > ( ).Select ( o => new SelectableListItem ( o, false ) ).ToList ( );
			}
			catch
			{
				// With rebindAlways false the binding is only restored on failure. For example,
				// Attach calls with false: on success the binding stays cleared, and on an
				// exception it is put back before the exception is rethrown.
				if ( ( currentBinding != null ) && ( rebindAlways == false ) )
				{
					BindingOperations.SetBinding ( this.comboBox, Controls.MultiSelectComboBox.SelectedValuesProperty, currentBinding );
				}
				throw;
			}
			finally
			{
				// With rebindAlways true, as from Refresh, the binding is restored on success and
				// on failure alike; the catch block skips this case so it is not set twice.
				if ( ( currentBinding != null ) && ( rebindAlways ) )
				{
					BindingOperations.SetBinding ( this.comboBox, Controls.MultiSelectComboBox.SelectedValuesProperty, currentBinding );
				}
			}
		}

		/// <summary>
		/// Обновляет шаблон представления элементов раскрывающегося списка.
		/// </summary>
		/// <param name="dataTemplate">Шаблон</param>
		protected void UpdateItemTemplate ( DataTemplate dataTemplate )
		{
			// Callers must first make sure the template holds this key, as Attach does through
			// IsItemTemplateRegistered; if the key is absent the lookup gives null and the next
			// line throws NullReferenceException.
			ComboBoxItemConverter converter = ( ComboBoxItemConverter ) dataTemplate.Resources [ this.GetType ( ).FullName + ".ComboBoxItemConverter" ];
			converter.MemberUIMetadata = this.MemberMetadata;
		}

		/// <summary>
		/// Создает шаблон для представления элементов раскрывающегося списка.
		/// </summary>
		/// <returns>Шаблон данных.</returns>
		protected DataTemplate CreateItemTemplate ( )
		{
			// The same converter instance is stored in the template resources and used by the
			// label binding, so UpdateItemTemplate can later reach the converter through the key
			// and change its metadata.
			ComboBoxItemConverter converter = new ComboBoxItemConverter ( this.MemberMetadata );
			DataTemplate template = new DataTemplate
			                        {
			                        	Resources = { { this.GetType ( ).FullName + ".ComboBoxItemConverter", converter } }
			                        };
			FrameworkElementFactory factory = new FrameworkElementFactory ( typeof ( StackPanel ) );
			factory.SetValue ( StackPanel.OrientationProperty, Orientation.Horizontal );
			FrameworkElementFactory checkboxFactory = new FrameworkElementFactory ( typeof ( CheckBox ) );
			// The IsChecked and Item paths are resolved against each entry, which CreateItems
			// wraps in a SelectableListItem.
			Binding isCheckedBinding = new Binding ( "IsChecked" );
			checkboxFactory.SetBinding ( System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, isCheckedBinding );
			checkboxFactory.SetValue ( FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center );
			// The right margin of 5 separates the checkbox from its label; the other sides get 1.
			checkboxFactory.SetValue ( FrameworkElement.MarginProperty, new Thickness ( 1.0, 1.0, 5.0, 1.0 ) );
			factory.AppendChild ( checkboxFactory );
			FrameworkElementFactory labelFactory = new FrameworkElementFactory ( typeof ( TextBlock ) );
			Binding itemBinding = new Binding ( "Item" ) { Converter = converter };
			labelFactory.SetBinding ( TextBlock.TextProperty, itemBinding );
			labelFactory.SetValue ( FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center );
			factory.AppendChild ( labelFactory );
			template.VisualTree = factory;
			return template;
		}

		/// <summary>
		/// Определяет, зарегистрирован ли данным конструктором интерфейса шаблон для представления элементов списка.
		/// </summary>
		/// <returns><b>True</b> - шаблон был добавлен данным конструктором, <b>False</b> - шаблон добавлен не был.</returns>
		protected bool IsItemTemplateRegistered ( )
		{
			// A missing template or a template without resources counts as not registered.
			if ( ( this.comboBox.ItemTemplate == null ) || ( this.comboBox.ItemTemplate.Resources == null ) )
			{
				return false;
			}
			return this.comboBox.ItemTemplate.Resources.Contains ( this.GetType ( ).FullName + ".ComboBoxItemConverter" );
		}

		/// <summary>
		/// The required look follows the new enabled state, combined with SpecifyRequiredStyle as
		/// in Build.
		/// </summary>
		private void comboBox_IsEnabledChanged ( object sender, DependencyPropertyChangedEventArgs e )
		{
			if ( this.Decorator != null )
			{
				this.Decorator.ApplyRequiredLookForValueControl ( this.comboBox, ( bool ) e.NewValue && this.SpecifyRequiredStyle );
			}
		}
	}
}
