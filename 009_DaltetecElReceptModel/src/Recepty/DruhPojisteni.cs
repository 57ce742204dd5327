using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Model.Recepty;

namespace Daltetec.ElRecept.Model.Recepty
{
    /// <summary>
    /// Druh pojištění.
    /// </summary>
    public enum DruhPojisteni
    {
        /// <summary>
        /// Veřejné
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        VEREJNE,

        /// <summary>
        /// Smluvní připojištění
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        SMLUVNI_PRIPOJISTENI,

        /// <summary>
        /// Cestovní připojištění
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        CESTOVNI_PRIPOJISTENI,

        /// <summary>
        /// Pojištění EU
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        POJISTENI_EU
    }
}
