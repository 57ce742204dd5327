using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Model.Recepty;

namespace Daltetec.ElRecept.Model.Recepty
{
    /// <summary>
    /// Akce u SMS identifikátoru receptu.
    /// </summary>
    public enum SMSIdentifikatorType
    {
        /// <summary>
        /// Vygeneruj hromadný kód.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        GENEROVAT_HROMADNY_KOD = 0,

        /// <summary>
        /// Vygeneruj i/nebo zobraz individuální URL.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        GENEROVAT_INDIVIDUALNI_KOD = 1,
            
        /// <summary>
        /// Storno vygenerovaného kódu.
        /// </summary>
        [ResourceEnumUIMetadata(ResourceBaseType = typeof(Predpis), Cultures = "en")]
        STORNOVAT_VYGENEROVANY_KOD = 2
    }
}
