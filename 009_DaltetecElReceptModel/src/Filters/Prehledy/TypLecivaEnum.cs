using Selvadex.Core.UI.Metadata.Attributes;

namespace Daltetec.ElRecept.Model.Filters.Prehledy
{
    /// <summary>
    /// Typ léčivého přípravku
    /// </summary>
    public enum TypLecivaEnum
    {
        /// <summary>
        /// Konopí
        /// </summary>
        [ResourceEnumUIMetadata(typeof(PoliciePrehledFilter), Cultures = "en")]
        Konopi
    }
}
