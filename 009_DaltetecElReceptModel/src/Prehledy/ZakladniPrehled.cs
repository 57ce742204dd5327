/*
 * Base row shared by the reports: pharmacy, product name, ATC, HVLP and a quantity with its unit.
 * MnozstviText joins the quantity and unit into one display column.
 */
using Selvadex.Core.UI.Metadata.Attributes;
using Selvadex.Core.UI.Metadata.Formatting;

using Daltetec.ElRecept.Model.Recepty;

namespace Daltetec.ElRecept.Model.Prehledy
{
    [ResourceEntityUIMetadata(Cultures = "en")]
    public class ZakladniPrehled
    {
        [ResourceMemberUIMetadata]
        public string Lekarna { get; set; }

        [ResourceMemberUIMetadata]
        public string Nazev { get; set; }

        [ResourceMemberUIMetadata]
        public string Atc { get; set; }

        [ResourceMemberUIMetadata]
        public string Hvlp { get; set; }

        [ResourceMemberUIMetadata]
        public decimal Mnozstvi { get; set; }

        [ResourceMemberUIMetadata]
        public JednotkaPripravku Jednotka { get; set; }

        /// <summary>
        /// Mnozstvi is formatted with the current culture, and the unit goes through EnumFormatter.
        /// For example, 2.5 of some unit becomes "2.5 " or "2,5 " followed by the formatted unit
        /// name.
        /// </summary>
        [ResourceMemberUIMetadata]
        public string MnozstviText => string.Format("{0} {1}", Mnozstvi, EnumFormatter.FormatValue(null, Jednotka, null, null));
    }
}
