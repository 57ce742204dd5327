using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Model.Ciselniky;

namespace Daltetec.ElRecept.Model.Recepty
{
    /// <summary>
    /// Typ úhrady.
    /// </summary>
    public enum TypUhrady
    {
        /// <summary>
        /// Nevybráno
        /// </summary>
        [ResourceEnumUIMetadata(typeof(LecivyPripravek), Cultures = "en")]
        Nevybrano = 0,
        
        /// <summary>
        /// Pacient
        /// </summary>
        [ResourceEnumUIMetadata(typeof(LecivyPripravek), Cultures = "en")]
        PACIENT = 1,

        /// <summary>
        /// Základní
        /// </summary>
        [ResourceEnumUIMetadata(typeof(LecivyPripravek), Cultures = "en")]
        ZAKLADNI = 2,

        /// <summary>
        /// Zvýšená
        /// </summary>
        [ResourceEnumUIMetadata(typeof(LecivyPripravek), Cultures = "en")]
        ZVYSENA = 3,

        /// <summary>
        /// Pacient (ZAM)
        /// </summary>
        [ResourceEnumUIMetadata(typeof(LecivyPripravek), Cultures = "en")]
        PACIENT_ZAM = 4,

        /// <summary>
        /// Základní (ZAM)
        /// </summary>
        [ResourceEnumUIMetadata(typeof(LecivyPripravek), Cultures = "en")]
        ZAKLADNI_ZAM = 5,

        /// <summary>
        /// Zvýšená (ZAM)
        /// </summary>
        [ResourceEnumUIMetadata(typeof(LecivyPripravek), Cultures = "en")]
        ZVYSENA_ZAM = 6
    }
}
