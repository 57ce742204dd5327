/*
 * Abstract base for a prescription item, with the fields shared by every item kind: quantity,
 * instructions, treatment period, dosing text, diagnoses, payment type, prescription symbols and
 * repository identifiers. Subclasses must supply Titulek and ZkracenyPopis, which carry UI
 * metadata like the stored fields. Nezamenovat and Prekroceni are read-only views of Symboly, so
 * they change only when that array is replaced.
 */
using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Model.Ciselniky;
using Daltetec.ElRecept.Model.Converters;
using Daltetec.ElRecept.Model.Formatters;
using Daltetec.ElRecept.Model.ListItemsLoaders;
using System;
using System.ComponentModel;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.Mvvm.Binding.Converters;
using Selvadex.Core.UI.Metadata.Formatting;
using System.Linq;
using Selvadex.Core.UI.Metadata.ListItemsLoading;

namespace Daltetec.ElRecept.Model.Recepty
{
	[Serializable]
	[ResourceEntityUIMetadata(Cultures = "en", Modes = "Polozka")]
	public abstract class LecivyPripravek
	{
		protected LecivyPripravek()
		{
		}

		/// <summary>
		/// When proUI is true, Mnozstvi becomes -1, the property's declared EmptyDecimalValue,
		/// instead of the default 0.
		/// </summary>
		protected LecivyPripravek(bool proUI):
			this()
		{
			if (proUI) {
				this.Mnozstvi = -1;
			}
		}

		[ResourceMemberUIMetadata(EmptyDecimalValue = -1, MaskProvider = typeof(MnozstviMaskProvider))]
		public decimal Mnozstvi { get; set; }

		[ResourceMemberUIMetadata(MaxLength = 80, IsRequired = true, Modes = "Lekarnik")]
		public string Navod { get; set; }

		[ResourceMemberUIMetadata(Format = "d")]
		public DateTime? LecebnyRezimOd { get; set; }

		[ResourceMemberUIMetadata(Format = "d")]
		public DateTime? LecebnyRezimDo { get; set; }

		[ResourceMemberUIMetadata]
		public string LecebnyRezimDelka { get; set; }

		[ResourceMemberUIMetadata(MaxLength = 2000)]
		public string FrekvenceAplikace { get; set; }

		[ResourceMemberUIMetadata(MaxLength = 500)]
		public string VelikostDavky { get; set; }

		[ResourceMemberUIMetadata]
		public string Url { get; set; }

		[ResourceMemberUIMetadata(MaxLength = 5, ListItemsLoader = typeof(DiagnozaListItemsLoader), Formatter = typeof(CiselnikFormatter))]
		public Diagnoza Diagnoza { get; set; }

		[TypeConverter(typeof(CiselnikConverter))]
		[ResourceMemberUIMetadata(MaxLength = 5, ListItemsLoader = typeof(DiagnozaListItemsLoader), Formatter = typeof(CiselnikFormatter))]
		public Diagnoza PridruzenaDiagnoza { get; set; }

		[ResourceMemberUIMetadata(EmptyValue = TypUhrady.Nevybrano,ListItemsLoader = typeof (EnumItemsLoader))]
		public TypUhrady TypUhrady { get; set; }

		[ResourceMemberUIMetadata(ListItemsLoader = typeof(SymbolPolozkyItemsLoader), Formatter = typeof(ArrayFormatter))]
		[TypeConverter(typeof(ArrayToStringConverter))]
		public SymbolPredpisu[] Symboly { get; set; }

		[ResourceMemberUIMetadata]
		public bool? Nezamenovat
		{
			get
			{
				var symboly = this.Symboly;
				// Three states: null when Symboly is null, false for an empty array or one without
				// the symbol, true when the symbol is present.
				return symboly == null ? (bool?)null: symboly.Contains(SymbolPredpisu.nezamenovat);
			}
		}

		[ResourceMemberUIMetadata]
		public bool? Prekroceni
		{
			get
			{
				var symboly = this.Symboly;
				// Same three-state rule as Nezamenovat, for SymbolPredpisu.prekroceni.
				return symboly == null ? (bool?)null : symboly.Contains(SymbolPredpisu.prekroceni);
			}
		}

		[ResourceMemberUIMetadata]
		public int Poradi { get; set; }

		/// <summary>
		/// IdLp, HcId and RepositoryId have no UI metadata attribute, unlike most members here.
		/// </summary>
		public string IdLp { get; set; }

		public string HcId { get; set; }

		public string RepositoryId { get; set; }

		/// <summary>
		/// MaxLength 7 and mask "0000000" allow at most seven digits; null means no value.
		/// </summary>
		[ResourceMemberUIMetadata(MaxLength = 7, Mask = "0000000")]
		public int? ZadankaZP { get; set; }

		/// <summary>
		/// HromadnyLecivyPripravek and IndividualniLecivyPripravek both return Nazev here.
		/// </summary>
		[ResourceMemberUIMetadata]
		public abstract string Titulek { get; }

		[ResourceMemberUIMetadata(Modes = "Lek")]
		public abstract string ZkracenyPopis { get; }
	}
}
