/*
 * Row of the per-patient report: the ZakladniPrehled columns plus the dispensing date, shown in
 * short date format, and the dispenser.
 */
using System;

using Selvadex.Core.UI.Metadata.Attributes;

namespace Daltetec.ElRecept.Model.Prehledy
{
    [ResourceEntityUIMetadata(Cultures = "en")]
    public class PrehledZaPacienta : ZakladniPrehled
    {
        [ResourceMemberUIMetadata(Format = "d")]
        public DateTime DatumVydeje { get; set; }

        [ResourceMemberUIMetadata]
        public string Vydavajici { get; set; }
    }
}
