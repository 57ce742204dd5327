/*
 * Edits a decimal or double member of a bound object through a DecimalTextBox, either by creating
 * a new control in a panel (Build) or by taking over an existing one (Attach). The member type
 * resolved in the constructor decides, everywhere in the class, whether the control's DoubleValue
 * or DecimalValue property carries the binding and the value. Build and Attach both set up that
 * binding, then apply enabled state, visibility, read-only handling, MaxLength and the decorator's
 * required look from the member metadata. Refresh re-applies those settings later, and
 * LoadMemberValue and SetMemberValue move the value between the control and the base class field;
 * all three throw until Build or Attach has stored the control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.UIBuilding;
using Selvadex.Core.UI.UIBuilding.Exceptions;
using Selvadex.Core.UI.UIBuilding.Wpf;
using Selvadex.Core.UI.UIBuilding.Wpf.BindingStrategies;
using Selvadex.Core.UI.UIBuilding.Wpf.Converters;
using Selvadex.Core.Utils;
using Selvadex.Core.UI.Wpf.Controls;
using Binding = System.Windows.Data.Binding;
using BindingMode = System.Windows.Data.BindingMode;
using BindingOperations = System.Windows.Data.BindingOperations;
using UserControl = System.Windows.Controls.UserControl;

namespace Selvadex.Core.UI.Wpf.UIBuilding
{
	/// <summary>
	/// Редактор интерфейса, используемый по умолчанию для значений типа <see cref="System.Decimal" />, основанный на контроле <see cref="DecimalTextBox" />.
	/// </summary>
	public class DecimalTextBoxMemberUIBuilder : MemberUIBuilder, IWpfMemberUIBuilder
	{
		/// <summary>
		/// Целевой контрол.
		/// </summary>
		private DecimalTextBox textBox;

		/// <summary>
		/// Тип выводимого значения.
		/// </summary>
		private readonly Type memberType;

		public DecimalTextBoxMemberUIBuilder ( MemberUIMetadata memberMetadata ) : base(memberMetadata)
		{
			// The resolved type is cached once, and every later choice between the Double and
			// Decimal properties compares it with typeof(Double), so any type other than Double
			// goes through the Decimal properties.
			this.memberType = TypeUtils.GetTargetType ( memberMetadata.MemberType );
		}

		/// <summary>
		/// Получает целевой редактор интерфейса.
		/// </summary>
		public override object Control
			{ get { return this.textBox; } }

		/// <summary>
		/// Определяет, создан ли целевой редактор интерфейса.
		/// </summary>
		public override bool IsBuilt
			{ get { return ( this.textBox != null ); } }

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
		/// Извлекает выражение целевой привязки для значения из контрола.
		/// </summary>
		/// <param name="element">Элемент.</param>
		/// <returns>Выражение привязки.</returns>
		public Binding GetTargetBinding ( UIElement element )
		{
			// Any other element, including null, yields null rather than an exception, because the
			// builder only knows the value properties of its own control.
			if ( ( element is DecimalTextBox ) == false )
			{
				return null;
			}
			// A member resolved to Double is bound through DoubleValueProperty; any other type is
			// bound through DecimalValueProperty, matching the property that Build and Attach
			// bind.
			return BindingOperations.GetBinding ( element, this.memberType == typeof ( Double ) ? DecimalTextBox.DoubleValueProperty : DecimalTextBox.DecimalValueProperty );
		}

		/// <summary>
		/// Извлекает выражение привязки для значения из контрола.
		/// </summary>
		/// <param name="element">Элемент.</param>
		/// <returns>Выражение привязки.</returns>
		public System.Windows.Data.BindingExpression GetTargetBindingExpression ( UIElement element )
		{
			if ( ( element is DecimalTextBox ) == false )
			{
				return null;
			}
			return BindingOperations.GetBindingExpression ( element, this.memberType == typeof ( Double ) ? DecimalTextBox.DoubleValueProperty : DecimalTextBox.DecimalValueProperty );
		}

		/// <summary>
		/// Обновляет графический интерфейс.
		/// </summary>
		public override void Refresh ( )
		{
			// Refresh needs the control stored by Build or Attach.
			if ( this.textBox == null )
			{
				throw new UIBuildingException ( "Target UI control is not built." );
			}
			MemberEditMode editMode = this.MemberMetadata.GetCurrentEditMode ( );
			Binding binding = BindingOperations.GetBinding ( this.textBox, UIElement.IsEnabledProperty );
			// A local IsEnabled value is only written when nothing is bound to IsEnabled, because
			// assigning it would replace such a binding; the same rule guards Visibility below.
			if ( binding == null )
			{
				// Only the Editable and ReadOnly modes leave the control enabled, so the read-only
				// look is left to ReadOnlyControlStrategy rather than to disabling.
				this.textBox.IsEnabled = ( editMode == MemberEditMode.Editable ) || ( editMode == MemberEditMode.ReadOnly );
			}
			binding = BindingOperations.GetBinding ( this.textBox, UIElement.VisibilityProperty );
			if ( binding == null )
			{
				this.textBox.Visibility = this.MemberMetadata.Visible ? Visibility.Visible : Visibility.Collapsed;
			}
			if ( this.ReadOnlyControlStrategy != null )
			{
				this.ReadOnlyControlStrategy.ApplyReadOnly ( this.textBox, editMode == MemberEditMode.ReadOnly );
			}
			// Zero or a negative MaxLength leaves the control's current limit unchanged.
			if ( this.MemberMetadata.MaxLength > 0 )
			{
				this.textBox.MaxLength = this.MemberMetadata.MaxLength;
			}
			if ( this.Decorator != null )
			{
				// The required look is only requested while the control is enabled, so a disabled
				// field never shows as required.
				this.Decorator.ApplyRequiredLookForValueControl ( this.textBox, this.textBox.IsEnabled && this.SpecifyRequiredStyle );
			}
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
			this.textBox = new DecimalTextBox ( );
			MemberEditMode editMode = this.MemberMetadata.GetCurrentEditMode ( );
			// The binding path is the member name, resolved against BindingSource when one is
			// given and otherwise against the control's DataContext.
			Binding binding = new Binding ( this.MemberMetadata.MemberName );
			if ( this.BindingSource != null )
			{
				binding.Source = this.BindingSource;
			}
			binding.Converter = new MemberConverter ( this.MemberMetadata );
			if ( this.MemberMetadata.IsMemberReadOnly )
			{
				// A read-only member gets a OneWay binding, so edits never try to write back into
				// it; otherwise the mode is left unset.
				binding.Mode = BindingMode.OneWay;
			}
			if ( this.BindingControlStrategy != null )
			{
				// The strategy sees the binding before it is attached, so it can still change it.
				this.BindingControlStrategy.SetupBinding ( this.textBox, binding, this.MemberMetadata );
			}
			BindingOperations.SetBinding ( this.textBox, this.memberType == typeof ( Double ) ? DecimalTextBox.DoubleValueProperty : DecimalTextBox.DecimalValueProperty, binding );
			// No binding exists yet on a freshly created control, so IsEnabled and Visibility are
			// set directly here, unlike in Refresh and Attach.
			this.textBox.IsEnabled = ( editMode == MemberEditMode.Editable ) || ( editMode == MemberEditMode.ReadOnly );
			this.textBox.Visibility = this.MemberMetadata.Visible ? Visibility.Visible : Visibility.Collapsed;
			if ( this.ReadOnlyControlStrategy != null )
			{
				this.ReadOnlyControlStrategy.ApplyReadOnly ( this.textBox, editMode == MemberEditMode.ReadOnly );
			}
			if ( this.MemberMetadata.MaxLength > 0 )
			{
				this.textBox.MaxLength = this.MemberMetadata.MaxLength;
			}
			panel.Children.Add ( this.textBox );
			if ( this.Decorator != null )
			{
				this.Decorator.ApplyRequiredLookForValueControl ( this.textBox, this.textBox.IsEnabled && this.SpecifyRequiredStyle );
				// The handler keeps the required look in step with later changes to IsEnabled; it
				// is only hooked up when a decorator exists.
				this.textBox.IsEnabledChanged += this.textBox_IsEnabledChanged;
			}
			return this.textBox;
		}

		/// <summary>
		/// Присоединяет существующий графический интерфейс.
		/// </summary>
		/// <param name="control">Графический компонент.</param>
		[Assert]
		[Log]
		public override void Attach ( [AssertInstanceOf ( typeof ( DecimalTextBox ) )][AssertNotNull] object control )
		{
			this.textBox = ( DecimalTextBox ) control;
			MemberEditMode editMode = this.MemberMetadata.GetCurrentEditMode ( );
			// Attach only rebinds when the existing control already has a binding on the value
			// property chosen by member type; without one the value is left unbound.
			Binding binding = BindingOperations.GetBinding ( this.textBox, this.memberType == typeof ( Double ) ? DecimalTextBox.DoubleValueProperty : DecimalTextBox.DecimalValueProperty );
			if ( binding != null )
			{
				// A new Binding is built instead of editing the existing one, because WPF does not
				// allow a binding to be changed once it has been used.
				Binding targetBinding = new Binding ( )
				                  {
				                  	Path = binding.Path,
				                  	Mode = binding.Mode,
				                  	StringFormat = binding.StringFormat
				                  };
				// A converter already set on the control's binding is kept; MemberConverter is
				// only supplied when there is none.
				if ( binding.Converter == null )
				{
					targetBinding.Converter = new MemberConverter ( this.MemberMetadata );
				}
				else
				{
					targetBinding.Converter = binding.Converter;
				}
				// Source, RelativeSource and ElementName are only copied when set, since WPF
				// rejects a binding with more than one source assigned.
				if ( binding.Source != null )
				{
					targetBinding.Source = binding.Source;
				}
				if ( binding.RelativeSource != null )
				{
					targetBinding.RelativeSource = binding.RelativeSource;
				}
				if ( binding.ElementName != null )
				{
					targetBinding.ElementName = binding.ElementName;
				}
				// A read-only member overrides the copied mode with OneWay, just as in Build.
				if ( this.MemberMetadata.IsMemberReadOnly )
				{
					targetBinding.Mode = BindingMode.OneWay;
				}
				targetBinding.UpdateSourceTrigger = binding.UpdateSourceTrigger;
				if ( this.BindingControlStrategy != null )
				{
					this.BindingControlStrategy.SetupBinding ( this.textBox, targetBinding, this.MemberMetadata );
				}
				// Setting the new binding replaces the old one on the same property.
				if ( this.memberType == typeof ( Double ) )
				{
					BindingOperations.SetBinding ( this.textBox, DecimalTextBox.DoubleValueProperty, targetBinding );
				}
				else
				{
					BindingOperations.SetBinding ( this.textBox, DecimalTextBox.DecimalValueProperty, targetBinding );
				}
			}
			binding = BindingOperations.GetBinding ( this.textBox, UIElement.IsEnabledProperty );
			if ( binding == null )
			{
				this.textBox.IsEnabled = ( editMode == MemberEditMode.Editable ) || ( editMode == MemberEditMode.ReadOnly );
			}
			binding = BindingOperations.GetBinding ( this.textBox, UIElement.VisibilityProperty );
			if ( binding == null )
			{
				this.textBox.Visibility = this.MemberMetadata.Visible ? Visibility.Visible : Visibility.Collapsed;
			}
			if ( this.ReadOnlyControlStrategy != null )
			{
				this.ReadOnlyControlStrategy.ApplyReadOnly ( this.textBox, editMode == MemberEditMode.ReadOnly );
			}
			if ( this.MemberMetadata.MaxLength > 0 )
			{
				this.textBox.MaxLength = this.MemberMetadata.MaxLength;
			}
			if ( this.Decorator != null )
			{
				this.Decorator.ApplyRequiredLookForValueControl ( this.textBox, this.textBox.IsEnabled && this.SpecifyRequiredStyle );
				// Removing before adding keeps a single subscription when Attach is called again
				// on the same control.
				this.textBox.IsEnabledChanged -= this.textBox_IsEnabledChanged;
				this.textBox.IsEnabledChanged += this.textBox_IsEnabledChanged;
			}
		}

		/// <summary>
		/// Загружает значение объекта.
		/// </summary>
		protected override void LoadMemberValue ( )
		{
			if ( this.textBox == null )
			{
				throw new UIBuildingException ( "Target UI control is not built." );
			}
			// The value read from the control is boxed into the base class field, as a nullable
			// double or decimal depending on the member type.
			if ( this.memberType == typeof ( Double ) )
			{
				this.value = this.textBox.DoubleValue;
			}
			else
			{
				this.value = this.textBox.DecimalValue;
			}
		}

		/// <summary>
		/// Устанавливает значение объекта.
		/// </summary>
		protected override void SetMemberValue ( )
		{
			if ( this.textBox == null )
			{
				throw new UIBuildingException ( "Target UI control is not built." );
			}
			if ( this.memberType == typeof ( Double ) )
			{
				// The stored value must be null or of the type chosen by the member type; any
				// other boxed type makes this cast throw InvalidCastException.
				this.textBox.DoubleValue = ( Double? ) this.value;
			}
			else
			{
				this.textBox.DecimalValue = ( Decimal? ) this.value;
			}
		}

		/// <summary>
		/// The new IsEnabled value from the event decides whether the required look is shown,
		/// combined with SpecifyRequiredStyle as in Build.
		/// </summary>
		private void textBox_IsEnabledChanged ( object sender, DependencyPropertyChangedEventArgs e )
		{
			if ( this.Decorator != null )
			{
				this.Decorator.ApplyRequiredLookForValueControl ( this.textBox, ( bool ) e.NewValue && this.SpecifyRequiredStyle );
			}
		}
	}
}
