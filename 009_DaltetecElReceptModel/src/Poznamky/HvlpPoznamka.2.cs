using Selvadex.Core.UI.Metadata.Attributes;

namespace Daltetec.ElRecept.Model.Poznamky
{
    /// <summary>
    /// Priorita poznámky.
    /// </summary>
    public enum PoznamkaPriorita
    {

        /// <summary>
        /// Vysoká
        /// </summary>
        [ResourceEnumUIMetadata(typeof(HvlpPoznamka), Cultures = "en")]
        Vysoka,

        /// <summary>
        /// Střední
        /// </summary>
        [ResourceEnumUIMetadata(typeof(HvlpPoznamka), Cultures = "en")]
        Stredni,

        /// <summary>
        /// Nízká
        /// </summary>
        [ResourceEnumUIMetadata(typeof(HvlpPoznamka), Cultures = "en")]
        Nizka
    }

    /// <summary>
    /// Role poznámky.
    /// </summary>
    public enum PoznamkaRole
    {
        /// <summary>
        /// Lékař.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(HvlpPoznamka), Cultures = "en")]
        Lekar,

        /// <summary>
        /// Lékárník.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(HvlpPoznamka), Cultures = "en")]
        Lekarnik,

        /// <summary>
        /// Pacient.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(HvlpPoznamka), Cultures = "en")]
        Pacient
    }

    /// <summary>
    /// Typ poznámky.
    /// </summary>
    public enum PoznamkaTyp
    {
        /// <summary>
        /// EM.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(HvlpPoznamka), Cultures = "en")]
        EM,

        /// <summary>
        /// DHPC.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(HvlpPoznamka), Cultures = "en")]
        DHPC,

        /// <summary>
        /// DI.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(HvlpPoznamka), Cultures = "en")]
        DI
    }
}
