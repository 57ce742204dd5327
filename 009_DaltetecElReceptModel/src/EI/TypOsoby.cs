using Selvadex.Core.UI.Metadata.Attributes;

namespace Daltetec.ElRecept.Model.EI
{
    /// <summary>
    /// Typ osoby.
    /// </summary>
    public enum TypOsoby
    {
        /// <summary>
        /// Lékař.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Osoba), Cultures = "en")]
        Lekar,

        /// <summary>
        /// Lékárník.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Osoba), Cultures = "en")]
        Lekarnik
    }
}
