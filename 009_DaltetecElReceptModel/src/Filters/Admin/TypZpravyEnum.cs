using Selvadex.Core.UI.Metadata.Attributes;

namespace Daltetec.ElRecept.Model.Filters.Admin
{
    /// <summary>
    /// Typ zprávy
    /// </summary>
    public enum TypZpravyEnum
    {
        /// <summary>
        /// Všechny
        /// </summary>
        [ResourceEnumUIMetadata(typeof(LogFilter), Cultures = "en")]
        Vsechny,

        /// <summary>
        /// Chybové
        /// </summary>
        [ResourceEnumUIMetadata(typeof(LogFilter), Cultures = "en")]
        Chybove,

        /// <summary>
        /// Nechybové
        /// </summary>
        [ResourceEnumUIMetadata(typeof(LogFilter), Cultures = "en")]
        Nechybove
    }
}
