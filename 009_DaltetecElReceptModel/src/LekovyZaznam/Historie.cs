using Selvadex.Core.UI.Metadata.Attributes;

namespace Daltetec.ElRecept.Model.LekovyZaznam
{
    /// <summary>
    /// Typ operace.
    /// </summary>
    public enum DruhOperace
    {
        /// <summary>
        /// Načtení nastavení LZ.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        NacteniNastaveniLZ,

        /// <summary>
        /// Změna nastavení LZ.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        ZmenaNastaveniLZ,

        /// <summary>
        /// Založení předpisu.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        ZalozeniPredpisu,

        /// <summary>
        /// Změna předpisu.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        ZmenaPredpisu,

        /// <summary>
        /// Zrušení předpisu.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        ZruseniPredpisu,

        /// <summary>
        /// načtení předpisu.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        NacteniPredpisu,

        /// <summary>
        /// Načtení zrušeného předpisu.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        NacteniZrusenehoPredpisu,

        /// <summary>
        /// Založení výdeje.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        ZalozeniVydeje,

        /// <summary>
        /// Změna výdeje.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        ZmenaVydeje,

        /// <summary>
        /// Zrušení výdeje.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        ZruseniVydeje,

        /// <summary>
        /// Načtení výdeje.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        NacteniVydeje,

        /// <summary>
        /// Načtení zrušeného výdeje.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        NacteniZrusenehoVydeje,

        /// <summary>
        /// Načtení průvodky.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        NacteniPruvodky,

        /// <summary>
        /// Zobrazení LZ.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        ZobrazeniLZ,

        /// <summary>
        /// Změna ZP - CP.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        ZmenaZP_CP,

        /// <summary>
        /// Načtení předpisu dle dokladu.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        NacteniPredpisuDleDokladu,

        /// <summary>
        /// Načtení seznamu předpisů.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        NacteniSeznamuPredpisu,

        /// <summary>
        /// Založení elektronického záznamu.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        ZalozeniElektronickehoZaznamu,

        /// <summary>
        /// Změna elektronického záznamu.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        ZmenaElektronickehoZaznamu,

        /// <summary>
        /// Zrušení elektronického záznamu.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        ZruseniElektronickehoZaznamu,

        /// <summary>
        /// Zobrazeni Lekoveho zaznamu pro Czechpoint.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        ZobrazeniLekovehoZaznamuCzechpoint,

        /// <summary>
        /// Ověření duplicit
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        OvereniDuplicit
    }

    /// <summary>
    /// Typ osoby.
    /// </summary>
    public enum TypOsoby
    {
        /// <summary>
        /// Lékař.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(VyjimkaOsoba), Cultures = "en")]
        Lekar,

        /// <summary>
        /// Lékárník.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(VyjimkaOsoba), Cultures = "en")]
        Lekarnik
    }

    /// <summary>
    /// Typ přistupujiciho
    /// </summary>
    public enum TypPristupujiciho
    {
        /// <summary>
        /// Lekar
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        LEKAR,

        /// <summary>
        /// Lekarnik
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        LEKARNIK,

        /// <summary>
        /// Pacient
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        PACIENT,

        /// <summary>
        /// Pracovník zdravotní pojišťovny
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        PRAC_ZP,

        /// <summary>
        /// Policie ČR
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        POLICIE,

        /// <summary>
        /// Úředník
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        UREDNIK,

        /// <summary>
        /// Klinický farmaceut
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        KLINICKY_FARMACEUT,

        /// <summary>
        /// Jiný
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Historie), Cultures = "en")]
        JINY
    }

    /// <summary>
    /// Záznam historie lékového záznamu.
    /// </summary>
    public class Historie
    {
    }
}
