using System;
using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Resources.Ministerstvo;

namespace Daltetec.ElRecept.Model.Skartace
{
	/// <summary>
	/// Obsahuje data jednoho spuštění úlohy na skartaci.
	/// </summary>
	[Serializable, ResourceEntityUIMetadata(Cultures = "en")]
	public class ZaznamSkartace
	{
		/// <summary>
		/// Konstruktor.
		/// </summary>
		public ZaznamSkartace()
		{
		}

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="uloha">Skartační úloha, ke které se záznam vztahuje.</param>
		/// <param name="spusteno">Čas spuštění.</param>
		/// <param name="dokonceno">Čas dokončení (<c>null</c> nebylo-li dokončeno).</param>
		/// <param name="stav">Stav úlohy.</param>
		/// <param name="vysledek">Výsledek (nepovinný, doplněno je v případě chyby a přerušení).</param>
		public ZaznamSkartace(SkartacniUloha uloha, DateTime spusteno, DateTime? dokonceno, StavUlohy stav, string vysledek = null)
		{
			Spusteno = spusteno;
			Dokonceno = dokonceno;
			Vysledek = vysledek;
			Stav = stav;
			Uloha = uloha;
		}

		/// <summary>
		/// Datum a čas spuštění.
		/// </summary>
		[ResourceMemberUIMetadata]
		public DateTime Spusteno { get; set; }

		/// <summary>
		/// Datum a čas dokončení (<c>null</c> nebylo-li dokončeno).
		/// </summary>
		[ResourceMemberUIMetadata]
		public DateTime? Dokonceno { get; set; }

		/// <summary>
		/// Výsledek (doplněno je v případě chyby a přerušení).
		/// </summary>
		[ResourceMemberUIMetadata]
		public string Vysledek { get; set; }

		/// <summary>
		/// Stav úlohy.
		/// </summary>
		[ResourceMemberUIMetadata]
		public StavUlohy Stav { get; set; }

		/// <summary>
		/// Skartační úloha, ke které se záznam vztahuje.
		/// </summary>
		[ResourceMemberUIMetadata]
		public SkartacniUloha Uloha { get; set; }
	}

	/// <summary>
	/// Skartační úloha.
	/// </summary>
	public enum SkartacniUloha
	{
		/// <summary>
		/// Údaje o předpisech.
		/// </summary>
		[ResourceEnumUIMetadata(typeof(PlanSkartace), Cultures = "en")]
		Predpis,
		/// <summary>
		/// Údaje o vydaném ZLP.
		/// </summary>
		[ResourceEnumUIMetadata(typeof(PlanSkartace), Cultures = "en")]
		Vydej,
		/// <summary>
		/// AuditLog.
		/// </summary>
		[ResourceEnumUIMetadata(typeof(PlanSkartace), Cultures = "en")]
		AuditLog,
		/// <summary>
		/// Záznam o změnách stavu ordinace.
		/// </summary>
		[ResourceEnumUIMetadata(typeof(PlanSkartace), Cultures = "en")]
		Historie,
		/// <summary>
		/// Záznamy o zpracovaných dávkách ze SÚKL do lokálního eReceptu.
		/// </summary>
		[ResourceEnumUIMetadata(typeof(PlanSkartace), Cultures = "en")]
		Davka,
		/// <summary>
		/// Záznamy o změnách v kmenové databázi PacientRS
		/// </summary>
		[ResourceEnumUIMetadata(typeof(PlanSkartace), Cultures = "en")]
		Pacient
	}

	/// <summary>
	/// Stav úlohy.
	/// </summary>
	public enum StavUlohy
	{
		/// <summary>
		/// Příprava na úlohu ještě neproběhla.
		/// </summary>
		[ResourceEnumUIMetadata(typeof(ZaznamSkartace), Cultures = "en")]
		Pripravena,
		/// <summary>
		/// Úloha běží.
		/// </summary>
		[ResourceEnumUIMetadata(typeof(ZaznamSkartace), Cultures = "en")]
		Spustena,
		/// <summary>
		/// Úloha doběhla do konce.
		/// </summary>
		[ResourceEnumUIMetadata(typeof(ZaznamSkartace), Cultures = "en")]
		Dokoncena,
		/// <summary>
		/// Během úlohy došlo k chybě.
		/// </summary>
		[ResourceEnumUIMetadata(typeof(ZaznamSkartace), Cultures = "en")]
		Chyba,
		/// <summary>
		/// Úloha byla přerušena.
		/// </summary>
		[ResourceEnumUIMetadata(typeof(ZaznamSkartace), Cultures = "en")]
		Prerusena
	}
}
