/*
 * Models one prescription item for a catalogue drug: code, name, ATC, form, pack, route of
 * administration and strength, each with UI metadata such as a maximum length or a list loader. It
 * extends LecivyPripravek and supplies Titulek as Nazev and ZkracenyPopis as a one-line summary.
 * All three constructors set JeRegistrovany and create an empty Slozky list, so a new object can
 * take components at once.
 */
using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Model.Ciselniky;
using Daltetec.ElRecept.Model.ListItemsLoaders;
using System;
using System.Collections.Generic;
using Daltetec.ElRecept.Model.Formatters;
using System.Linq;

namespace Daltetec.ElRecept.Model.Recepty
{
	[Serializable]
	[ResourceEntityUIMetadata(Cultures = "en")]
	public class HromadnyLecivyPripravek : LecivyPripravek
	{
		/// <summary>
		/// Without proUI the base leaves Mnozstvi at 0, and the item is marked registered.
		/// </summary>
		public HromadnyLecivyPripravek()
		{
			this.JeRegistrovany = true;
			this.Slozky = new List<IndividualniLecivyPripravekSlozkaHVLP>();
		}

		/// <summary>
		/// Registered by default; base(proUI) sets Mnozstvi to -1 when proUI is true.
		/// </summary>
		public HromadnyLecivyPripravek(bool proUI):
			this(proUI, true)
		{
		}

		/// <summary>
		/// Lets subclasses pick the registration flag and still get the UI default for Mnozstvi.
		/// </summary>
		protected HromadnyLecivyPripravek(bool proUI, bool jeRegistrovany):
			base(proUI)
		{
			this.JeRegistrovany = jeRegistrovany;
			this.Slozky = new List<IndividualniLecivyPripravekSlozkaHVLP>();
		}

		[ResourceMemberUIMetadata(MaxLength = 7)]
		public string KodSellanor { get; set; }

		[ResourceMemberUIMetadata(IsRequired = true, MaxLength = 146)]
		public string Nazev { get; set; }

		[ResourceMemberUIMetadata(MaxLength = 512)]
		public string OrigPopis { get; set; }

		[ResourceMemberUIMetadata(MaxLength = 7)]
		public string ATC { get; set; }


		[ResourceMemberUIMetadata]
		public string ATCNazev { get; set; }
		
		[ResourceMemberUIMetadata(MaxLength = 27, ListItemsLoader = typeof(FormaListItemsLoader), Modes = "short")]
		public string Forma { get; set; }


		[ResourceMemberUIMetadata]
		public string FormaNazev { get; set; }
		
		[ResourceMemberUIMetadata(MaxLength = 22, Modes = "short")]
		public string Baleni { get; set; }

		[ResourceMemberUIMetadata(MaxLength = 15, ListItemsLoader = typeof(CestaPodaniListItemsLoader))]
		public string CestaPodani { get; set; }

		[ResourceMemberUIMetadata]
		public string CestaPodaniNazev {get; set; }
		
		[ResourceMemberUIMetadata(MaxLength = 24, Modes = "short")]
		public string Sila { get; set; }


		[ResourceMemberUIMetadata]
		public bool JeRegistrovany { get; set; }

		[ResourceMemberUIMetadata]
		public bool Obchodovan { get; set; }

		[ResourceMemberUIMetadata]
		public bool Hrazeny { get; set; }

		[ResourceMemberUIMetadata]
		public bool PouzeObchodovane { get; set; }

		[ResourceMemberUIMetadata]
		public NotifikaceLp Notifikace { get; set; }

		[ResourceMemberUIMetadata()]
		public IList<IndividualniLecivyPripravekSlozkaHVLP> Slozky { get; set; }

		public override string Titulek
		{
			get { return this.Nazev; }
		}

		public override string ZkracenyPopis
		{
			get {
				// Example: Mnozstvi 2, Nazev "X", Sila "10mg", Forma null, Baleni "30" gives "2x X
				// 10mg  30". string.Join treats null as empty, so a missing middle part leaves a
				// double space. Mnozstvi 0 drops the count prefix, and Trim only strips the ends.
				string[] strings = { this.Mnozstvi == 0 ? null : this.Mnozstvi + "x",this.Nazev,this.Sila,this.Forma,this.Baleni};
				return string.Join(" ", strings).Trim(); }
		}
	}
}
