/*
 * Models an individually prepared prescription item. IndividualniLecivyPripravek holds the
 * preparation steps, name, route, form and a list of IndividualniLecivyPripravekSlozka components,
 * and builds ZkracenyPopis from them. Each component carries an amount, a unit, a name, a
 * catalogue code or a Surovina reference, and batch and serial data. Two subclasses add either an
 * ingredient code or strength, form, ATC and route fields. A component's JeKonopi first checks its
 * Surovina, then looks up KodSellanor in the cached LecivyPripravek code list, testing LPO for
 * "KON".
 */
using Selvadex.Core.UI.Metadata.Attributes;
using Selvadex.Core.UI.Metadata.ListItemsLoading;
using Daltetec.ElRecept.Model.Converters;
using Daltetec.ElRecept.Model.Formatters;
using Daltetec.ElRecept.Model.Recepty;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Selvadex.Core.UI.Metadata;
using Daltetec.ElRecept.Model.ListItemsLoaders;
using Daltetec.ElRecept.Model.Ciselniky;
using System.Globalization;
using Selvadex.Core.UI.Metadata.Formatting;
using System.Linq;
using System.Text;
using static Daltetec.ElRecept.Model.Caching.CacheProviders;

namespace Daltetec.ElRecept.Model.Recepty
{
	[Serializable]
	[ResourceEntityUIMetadata(Cultures = "en")]
	public class IndividualniLecivyPripravekSlozkaSurovina : IndividualniLecivyPripravekSlozka
	{
		[ResourceMemberUIMetadata]
		public string KodLeciveLatky { get; set; }
	}

	[Serializable]
	[ResourceEntityUIMetadata(Cultures = "en")]
	public class IndividualniLecivyPripravekSlozkaHVLP : IndividualniLecivyPripravekSlozka
	{
		[ResourceMemberUIMetadata]
		public string Sila { get; set; }

		[ResourceMemberUIMetadata]
		public string Forma { get; set; }

		[ResourceMemberUIMetadata(IsRequired = true)]
		public string ATC { get; set; }

		[ResourceMemberUIMetadata(Modes = "eHealth")]
		public string ATCNazev { get; set; }

		[ResourceMemberUIMetadata]
		public string ATCOrigNazev { get; set; }

		[ResourceMemberUIMetadata]
		public string CestaPodani { get; set; }
	}

	[Serializable]
	[ResourceEntityUIMetadata(Cultures = "en")]
	public class IndividualniLecivyPripravekSlozka
	{
		public IndividualniLecivyPripravekSlozka() { }

		/// <summary>
		/// With proUI true, Mnozstvi starts at -1, the value the property's metadata declares as
		/// EmptyDecimalValue.
		/// </summary>
		public IndividualniLecivyPripravekSlozka(bool proUI) : this()
		{
			if (proUI) {
				Mnozstvi = -1;
			}
		}


		[ResourceMemberUIMetadata(EmptyDecimalValue = -1, MaskProvider = typeof(MnozstviMaskProvider))]
		public decimal Mnozstvi { get; set; }

		[ResourceMemberUIMetadata(ListItemsLoader = typeof(EnumItemsLoader))]
		public JednotkaPripravku Jednotka { get; set; }

		[ResourceMemberUIMetadata(IsRequired = true, MaxLength = 200)]
		public string Nazev { get; set; }

		[ResourceMemberUIMetadata(MaxLength = 7, ListItemsLoader = typeof(KodSellanorListItemsLoader))]
		public string KodSellanor { get; set; }

		[TypeConverter(typeof(CiselnikConverter))]
		[ResourceMemberUIMetadata(MaxLength = 7, ListItemsLoader = typeof(SurovinaListItemsLoader), Formatter = typeof(CiselnikFormatter))]
		public Daltetec.ElRecept.Model.Ciselniky.Surovina Surovina { get; set; }


		[ResourceMemberUIMetadata()]
		public int Poradi { get; set; }

		[ResourceMemberUIMetadata]
		public string Sarze { get; set; }
		
		[ResourceMemberUIMetadata]
		public string SerioveCislo { get; set; }

		/// <summary>
		/// Not set by any constructor here.
		/// </summary>
		public IndividualniLecivyPripravek Polozka { get; set; }

		public bool JeKonopi
		{ 
			get
			{
				// A matching Surovina decides the result before the cache is touched.
				if (Surovina != null && Surovina.LPO == "KON")
					return true;
				if (!string.IsNullOrEmpty(KodSellanor))
				{
					// Loads every entry of the cached LecivyPripravek code list and takes the
					// first whose Kod equals KodSellanor exactly. No match gives null, and the
					// getter then falls through to false.
					var pripravek = (Daltetec.ElRecept.Model.Ciselniky.LecivyPripravek)CiselnikyCacheProvider.LoadAll(typeof(Daltetec.ElRecept.Model.Ciselniky.LecivyPripravek)).FirstOrDefault(c => c.Kod == KodSellanor);
					if (pripravek != null && pripravek.LPO == "KON")
						return true; 
				}
				// Also the result when KodSellanor is null or empty and Surovina does not match.
				return false;
			}
		}

	}

	[Serializable]
	[ResourceEntityUIMetadata(Cultures = "en")]
	public class IndividualniLecivyPripravek : LecivyPripravek
	{
		/// <summary>
		/// Slozky is created here, so ZkracenyPopis can enumerate it on a fresh object.
		/// </summary>
		public IndividualniLecivyPripravek()
		{
			Slozky = new List<IndividualniLecivyPripravekSlozka>();
		}

		/// <summary>
		/// base(proUI) sets Mnozstvi to -1 for UI use.
		/// </summary>
		public IndividualniLecivyPripravek(bool proUI)
			: base(proUI)
		{
			Slozky = new List<IndividualniLecivyPripravekSlozka>();
		}

		[ResourceMemberUIMetadata(IsRequired = true, MaxLength = 4000, TextRows = 4)]
		public string PostupPripravy { get; set; }

		[ResourceMemberUIMetadata(IsRequired = true, MaxLength = 146)]
		public string Nazev
		{
			get;
			set;
		}

		[ResourceMemberUIMetadata(MaxLength = 15, ListItemsLoader = typeof(CestaPodaniListItemsLoader))]
		public string CestaPodani { get; set; }

		[ResourceMemberUIMetadata(MaxLength = 27, ListItemsLoader = typeof(FormaListItemsLoader))]
		public string Forma { get; set; }
		
        [ResourceMemberUIMetadata()]
		public IList<IndividualniLecivyPripravekSlozka> Slozky { get; set; }

		public override string Titulek
		{
			get { return this.Nazev; }
		}

		public override string ZkracenyPopis
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				// The count is always written, unlike HromadnyLecivyPripravek, which omits it for
				// zero. decimal.ToString uses the current culture, so Mnozstvi 2 starts the text
				// with "2x ".
				sb.Append(this.Mnozstvi.ToString() + "x ");
				sb.Append(this.Nazev);
				
				if (!string.IsNullOrEmpty(this.Forma))
				{
					sb.Append(", ");
					sb.Append(this.Forma);
				}

				// Unit text comes from EnumFormatter over JednotkaPripravku, formatted in the
				// current UI culture.
				var jednotkaFormatter = new EnumFormatter(typeof(JednotkaPripravku));

				// Components appear in Slozky list order; Poradi is not used for sorting.
				foreach (var slozka in this.Slozky)
				{
					sb.Append(", ");
					// Each component appends ", name amount unit". The format 0.###### keeps at
					// most six decimals and drops trailing zeros, so Nazev "A" with Mnozstvi 1.500
					// gives "A 1.5" (decimal separator from the current culture), followed
					// directly by the unit text with no space.
					sb.AppendFormat("{0} {1:0.######}{2}", slozka.Nazev, slozka.Mnozstvi, jednotkaFormatter.Format(null, slozka.Jednotka, CultureInfo.CurrentUICulture));
				}

				return sb.ToString();
			}
		}
	}
}
