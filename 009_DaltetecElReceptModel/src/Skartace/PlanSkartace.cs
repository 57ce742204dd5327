using System;
using System.Linq;
using System.Web;
using Selvadex.Core.UI.Metadata.Attributes;
using Selvadex.Core.UI.Mvvm.Attributes;
using Daltetec.ElRecept.Model.Formatters;
using Daltetec.ElRecept.Model.ListItemsLoaders;
using Daltetec.ElRecept.Resources.Ministerstvo;

namespace Daltetec.ElRecept.Model.Skartace
{
	/// <summary>
	/// Obsahuje data o plánu spuštění úlohy na skartaci.
	/// </summary>
	[Serializable, ResourceEntityUIMetadata(Cultures = "en")]
	public class PlanSkartace
	{
		/// <summary>
		/// Konstruktor.
		/// </summary>
		public PlanSkartace()
		{
		}

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="id">ID plánu.</param>
		/// <param name="uloha">Úloha, pro kterou se plán zadává nebo edituje.</param>
		/// <param name="pristiSpusteni">Datum a čas příštího spuštění zadaného plánu.</param>
		/// <param name="parameterSkartace">Parametr skartace.</param>
		/// <param name="parameterSpusteni">Parametr spuštění.</param>
		/// <param name="casSpusteni">Čas spuštění.</param>
		public PlanSkartace(Guid id, SkartacniUloha uloha, DateTime? pristiSpusteni, decimal parameterSkartace, decimal parameterSpusteni, DateTime casSpusteni)
		{
			Id = id;
			Uloha = uloha;
			PristiSpusteni = pristiSpusteni;
			ParameterSkartace = parameterSkartace;
			ParameterSpusteni = parameterSpusteni;
			CasSpusteni = casSpusteni;
		}

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="id">ID plánu.</param>
		/// <param name="uloha">Úloha, pro kterou se plán zadává nebo edituje.</param>
		/// <param name="pristiSpusteni">Datum a čas příštího spuštění zadaného plánu.</param>
		/// <param name="parameterSkartace">Parametr skartace.</param>
		/// <param name="parameterSpusteni">Parametr spuštění.</param>
		/// <param name="casSpusteni">Čas spuštění.</param>
		/// <param name="povoleneDny">Dny, ve kterých je spouštění povoleno.</param>
		/// <param name="zakazanyCasOd">Počátek časového úseku, ve kterém je spouštění zakázáno.</param>
		/// <param name="zakazanyCasDo">Konec časového úseku, ve kterém je spouštění zakázáno.</param>
		public PlanSkartace(Guid id, SkartacniUloha uloha, DateTime? pristiSpusteni, decimal parameterSkartace, decimal parameterSpusteni, DateTime casSpusteni, DayOfWeek[] povoleneDny, DateTime? zakazanyCasOd, DateTime? zakazanyCasDo)
		{
			Id = id;
			Uloha = uloha;
			PristiSpusteni = pristiSpusteni;
			ParameterSkartace = parameterSkartace;
			ParameterSpusteni = parameterSpusteni;
			CasSpusteni = casSpusteni;
			PovoleneDny = povoleneDny;
			ZakazanyCasOd = zakazanyCasOd;
			ZakazanyCasDo = zakazanyCasDo;
		}

		/// <summary>
		/// ID plánu.
		/// </summary>
		[AlwaysBindable]
		public Guid Id { get; set; }

		/// <summary>
		/// Datum a čas příštího spuštění zadaného plánu. <see cref="SkartacePristiSpusteniFormatter"/>
		/// </summary>
		[ResourceMemberUIMetadata(Formatter = typeof(SkartacePristiSpusteniFormatter))]
		public DateTime? PristiSpusteni { get; set; }

		/// <summary>
		/// Parametr skartace.
		/// </summary>
		[ResourceMemberUIMetadata]
		public decimal ParameterSkartace { get; set; }

		/// <summary>
		/// Parametr spuštění.
		/// </summary>
		[ResourceMemberUIMetadata]
		public decimal ParameterSpusteni { get; set; }

		/// <summary>
		/// Čas spuštění.
		/// </summary>
		[ResourceMemberUIMetadata]
		public DateTime CasSpusteni { get; set; }

		/// <summary>
		/// Úloha, pro kterou se plán zadává nebo edituje.
		/// </summary>
		[ResourceMemberUIMetadata]
		public SkartacniUloha Uloha { get; set; }

		/// <summary>
		/// Dny, ve kterých je spouštění povoleno.
		/// </summary>
		[ResourceMemberUIMetadata(ListItemsLoader = typeof(SkartacePovoleneDnyItemsLoader))]
		public DayOfWeek[] PovoleneDny { get; set; }

		/// <summary>
		/// Dny, ve kterých je spouštění povoleno, v textové podobě (čísla dnů v týdnu).
		/// </summary>
		[ResourceMemberUIMetadata]
		public string PovoleneDnyText
		{
			get { return PovoleneDny == null ? null : String.Join("", PovoleneDny.Select(d => (int)d)); }
			set { PovoleneDny = value == null ? null : (from c in value select (DayOfWeek)int.Parse(new string(c, 1))).ToArray(); }
		}

		/// <summary>
		/// Počátek časového úseku, ve kterém je spouštění zakázáno.
		/// </summary>
		[ResourceMemberUIMetadata]
		public DateTime? ZakazanyCasOd { get; set; }

		/// <summary>
		/// Konec časového úseku, ve kterém je spouštění zakázáno.
		/// </summary>
		[ResourceMemberUIMetadata]
		public DateTime? ZakazanyCasDo { get; set; }

		/// <summary>
		/// Parametry spuštění naformátované do textového labelu.
		/// </summary>
		[ResourceMemberUIMetadata]
		public string ParametrSpusteniText
		{
			get { return String.Format(Resources.Ministerstvo.Skartace.UI_PARAMETRY_SPOUSTENI_TEXT, ParameterSpusteni, CasSpusteni.ToShortTimeString()); }
		}

		/// <summary>
		/// Poslední záznam o spuštění úlohy.
		/// </summary>
		public ZaznamSkartace PosledniZaznam { get; set; }

		/// <summary>
		/// Indikuje, zda je plán v seznamu plánů první pro danou úlohu.
		/// </summary>
		[AlwaysBindable]
		public bool JePrvniVSeznamu { get; set; }

		/// <summary>
		/// Indikuje, zda v plánu došlo ke změně nastavení z GUI.
		/// </summary>
		[AlwaysBindable]
		public bool JeZmena { get; set; }

		/// <summary>
		/// Vrací povolené dny ve formátu: Po, Út.
		/// </summary>
		/// <returns>Povolené dny ve formátu: Po, Út.</returns>
		public string GetPovoleneDnyLabel()
		{
			if (PovoleneDny == null) return null;
			return String.Join(", ", PovoleneDny.Select(d => System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName(d)));
		}
	}
}
