/*
 * Holds two enum loaders for prescription states and two autocomplete loaders for code lists. Both
 * enum loaders return null instead of an item for KE_SCHVALENI, ZAMITNUTY and UZAVRENY, and pass
 * every other state to the base class. The Forma loader looks up cached forms by the typed value.
 * It keeps only cannabis forms when customData is "1". The Surovina loader looks up cached items
 * by the typed value and returns their code and name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvadex.Core.Utils;
using Daltetec.ElRecept.Model.Ciselniky;
using Daltetec.ElRecept.Model.Recepty;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.Metadata.ListItemsLoading;
using System.Collections;
using static Daltetec.ElRecept.Model.Caching.CacheProviders;
using Selvadex.Core.Logging.Attributes;

namespace Daltetec.ElRecept.Model.ListItemsLoaders
{
	public class StavReceptuArrayListItemsLoader : ArrayEnumItemsLoader
	{
		protected override ListItem CreateListItem(object enumValue, Type _enumType, EnumUIMetadata enumMetadata,	MemberUIMetadata memberMetadata)
		{
			if (((StavReceptuEnum) enumValue).IsIn(StavReceptuEnum.KE_SCHVALENI,StavReceptuEnum.ZAMITNUTY, StavReceptuEnum.UZAVRENY)) return null; //do dropdownu je nepřidáme
			return base.CreateListItem(enumValue, _enumType, enumMetadata, memberMetadata);
		}
	}

	public class StavReceptuListItemsLoader : EnumItemsLoader
	{
		protected override ListItem CreateListItem(object enumValue, Type _enumType, EnumUIMetadata enumMetadata,	MemberUIMetadata memberMetadata)
		{
			if (((StavReceptuEnum)enumValue).IsIn(StavReceptuEnum.KE_SCHVALENI, StavReceptuEnum.ZAMITNUTY, StavReceptuEnum.UZAVRENY)) return null; //na obrazovku je nepřidáme
			return base.CreateListItem(enumValue, _enumType, enumMetadata, memberMetadata);
		}
	}

	/// <summary>
	/// načítá data z formy s přednastavenýmy knonopí v zadaném rozhraní - parametr customData="1"
	/// </summary>
	public class FormaListItemsLoader : CiselnikListItemsLoader, IAutocompleteListItemsLoader
	{
		public FormaListItemsLoader() : base(typeof(Forma))
		{
			this.ActionName = null;
		}

		public string ActionName { get; }

		[Log]
		public IEnumerable LoadObjects(string value, MemberUIMetadata memberUIMetadata, object customData)
		{
			// object.Equals compares strings by value, so the string "1" turns the filter on. The
			// integer 1 or a null does not, and in those cases every looked-up form is returned.
			bool jeKonopi = object.Equals(customData, "1");

			var data = from Forma c in CiselnikyCacheProvider.Lookup(typeof(Forma), value)
					   where jeKonopi ? (c.JeKonopi ?? false) : true
					   select new { Value = c.Kod, Text = c.Nazev};
			return data;
		}
	}

	/// <summary>
	/// načítá data z výhradní léčivé látky
	/// </summary>
	public class SurovinaListItemsLoader : CiselnikListItemsLoader, IAutocompleteListItemsLoader
	{
		public SurovinaListItemsLoader() : base(typeof(Surovina))
		{
			this.ActionName = null;
		}

		public string ActionName { get; }

		[Log]
		public IEnumerable LoadObjects(string value, MemberUIMetadata memberUIMetadata, object customData)
		{
			var data = from Surovina c in CiselnikyCacheProvider.Lookup(typeof(Surovina), value)
					   select new { Value = c.Kod, Text = c.Nazev, KodLP = c.Kod, Nazev = "" };
			return data;
		}
	}

}
