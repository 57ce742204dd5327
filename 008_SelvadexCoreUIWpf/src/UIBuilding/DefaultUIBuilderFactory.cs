using System;
using System.Diagnostics.CodeAnalysis;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.UIBuilding;
using Selvadex.Core.UI.UIBuilding.Wpf;
using Selvadex.Core.Utils;

namespace Selvadex.Core.UI.Wpf.UIBuilding
{
	/// <summary>
	/// Представляет фабрику конструкторов интерфейса для типовых возможностей WPF.
	/// </summary>
	public class DefaultUIBuilderFactory : Selvadex.Core.UI.UIBuilding.Wpf.DefaultUIBuilderFactory
	{
		public DefaultUIBuilderFactory ( )
		{
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="DefaultUIBuilderFactory" /> 
		/// с указанием символов отделения префикса текста. 
		/// </summary>
		/// <param name="labelPostfix">Postfix label.</param>
		public DefaultUIBuilderFactory ( string labelPostfix ) : base ( labelPostfix )
		{
		}

		/// <summary>
		/// Создает конструктор интерфейса для значения свойства типового класса.
		/// </summary>
		/// <param name="memberMetadata">Метаданные свойства.</param>
		/// <returns>Конструктор интерфейса для свойства.</returns>
		[SuppressMessage ( "Microsoft.Globalization", "CA1303:Не передавайте литеральные параметры методам локализации", Justification = "<Ожидание>" )]
		public override MemberUIBuilder CreateMemberValueUIBuilder ( MemberUIMetadata memberMetadata )
		{
			base.CreateMemberValueUIBuilder ( memberMetadata );
			MemberUIBuilder result;
			Type targetType = TypeUtils.GetTargetType ( memberMetadata.MemberType );
			// Both decimal and double members get the numeric box; every other type falls through
			// to the base factory's choice.
			if ( ( targetType == typeof ( decimal ) ) || ( targetType == typeof ( double ) ) )
			{
				result = new DecimalTextBoxMemberUIBuilder ( memberMetadata );
			}
			else
			{
				result = base.CreateMemberValueUIBuilder ( memberMetadata );
			}
			// A read-only strategy already set on the builder is kept; the default one only fills
			// the gap.
			if ( result.ReadOnlyControlStrategy == null )
			{
				result.ReadOnlyControlStrategy = new DefaultReadOnlyControlStrategy ( );
			}
			// The cast requires every builder produced here to implement IWpfMemberUIBuilder, or
			// it throws InvalidCastException. A binding strategy the builder already has is not
			// replaced.
			if ( ( ( IWpfMemberUIBuilder ) result ).BindingControlStrategy == null )
			{
				( ( IWpfMemberUIBuilder ) result ).BindingControlStrategy = this.BindingControlStrategy;
			}
			return result;
		}
	}
}
