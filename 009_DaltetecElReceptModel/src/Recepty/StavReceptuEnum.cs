using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Model.Recepty;

namespace Daltetec.ElRecept.Model.Recepty
{
    /// <summary>
    /// Číslování stavů receptu.
    /// </summary>
    public enum StavReceptuEnum
    {
        /// <summary>
        /// Ke schválení.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        KE_SCHVALENI,

        /// <summary>
        /// Zamítnut.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        ZAMITNUTY,

        /// <summary>
        /// Předepsán.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        PREDEPSANY,

        /// <summary>
        /// Připravován.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        PRIPRAVOVANY,

        /// <summary>
        /// Částečně vydán.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        CASTECNE_VYDANY,

        /// <summary>
        /// Plně vydán.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        PLNE_VYDANY,

        /// <summary>
        /// Nedokončený výdej.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        NEDOKONCENY_VYDEJ,

        /// <summary>
        /// Uzavřen.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        UZAVRENY
   }
}
