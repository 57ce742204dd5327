using Selvadex.Core.UI.Metadata.Attributes;

namespace Daltetec.ElRecept.Model.Filters.Prehledy
{
    /// <summary>
    /// Typ zadaní Pacienta
    /// </summary>
    public enum TypZadaniPacienta
    {
        /// <summary>
        /// Podle čísla pojištěnce.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(PacientFilter), Cultures = "en")]
        CisloPojistence,

        /// <summary>
        /// Podle jména a přijmení
        /// </summary>
        [ResourceEnumUIMetadata(typeof(PacientFilter), Cultures = "en")]
        JmenoPrijmeni
    }
}
