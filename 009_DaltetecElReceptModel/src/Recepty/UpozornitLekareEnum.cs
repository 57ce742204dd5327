using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Model.Recepty;

namespace Daltetec.ElRecept.Model.Recepty
{
    /// <summary>
    /// Upozornění lékaře.
    /// </summary>
    public enum UpozornitLekareEnum
    {
        /// <summary>
        /// Při příští návštěvě.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Vydej), Cultures = "en")]
        pristi_navsteva,

        /// <summary>
        /// Neodkladně.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(Vydej), Cultures = "en")]
        bezodkladne,
    }
}
