using Selvadex.Core.UI.Metadata.Attributes;

namespace Daltetec.ElRecept.Model.Filters.Recepty
{
    /// <summary>
    /// Režim zobrazení předpisů v aplikaci Lékař
    /// </summary>
    public enum RezimZobrazeniPredpisuEnum
    {
        /// <summary>
        /// Pouze nevydané předpisy.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(LekarLekovyZaznamFilter), Cultures = "en")]
        PouzeNevydanePredpisy = 0,

        /// <summary>
        /// Všechny předpisy.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(LekarLekovyZaznamFilter), Cultures = "en")]
        VsechnyPredpisy = 1

    }
}
