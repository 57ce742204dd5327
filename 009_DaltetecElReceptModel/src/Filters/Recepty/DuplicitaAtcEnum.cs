using Selvadex.Core.UI.Metadata.Attributes;

namespace Daltetec.ElRecept.Model.Filters.Recepty
{
    /// <summary>
    /// Duplicita ATC
    /// </summary>
    public enum DuplicitaAtcEnum
    {
        /// <summary>
        /// 7 znaků
        /// </summary>
        [ResourceEnumUIMetadata(typeof(LekarLekovyZaznamFilter), Cultures = "en")]
        Znaku7 = 7,

        /// <summary>
        /// 5 znaků
        /// </summary>
        [ResourceEnumUIMetadata(typeof(LekarLekovyZaznamFilter), Cultures = "en")]
        Znaku5 = 5
    }
}
