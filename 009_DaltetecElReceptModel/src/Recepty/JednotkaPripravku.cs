using Selvadex.Core.UI.Metadata.Attributes;

namespace Daltetec.ElRecept.Model.Recepty
{
    /// <summary>
    /// Jednotka přípravku.
    /// </summary>
    public enum JednotkaPripravku
    {
        /// <summary>
        /// g.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(IndividualniLecivyPripravekSlozka), Cultures = "en")]
        g,

        /// <summary>
        /// ks.
        /// </summary>
        [ResourceEnumUIMetadata(typeof(IndividualniLecivyPripravekSlozka), Cultures = "en")]
        ks
    }
}
