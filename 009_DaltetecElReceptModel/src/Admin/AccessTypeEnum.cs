using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Model.Admin;

namespace Daltetec.ElRecept.Model.Admin
{
    /// <summary>
    /// Typ přístupu.
    /// </summary>
    public enum AccessTypeEnum
    {
        /// <summary>
        /// Založení.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(AplikacniLog), Cultures = "en")]
        ZALOZENI,

        /// <summary>
        /// Načtení.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(AplikacniLog), Cultures = "en")]
        NACTENI,

        /// <summary>
        /// Změna.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(AplikacniLog), Cultures = "en")]
        ZMENA,

        /// <summary>
        /// Zrušení.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(AplikacniLog), Cultures = "en")]
        ZRUSENI,

        /// <summary>
        /// Info.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(AplikacniLog), Cultures = "en")]
        INFO,

        /// <summary>
        /// Stav.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(AplikacniLog), Cultures = "en")]
        STAV,

        /// <summary>
        /// Seznam.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(AplikacniLog), Cultures = "en")]
        SEZNAM
    }
}
