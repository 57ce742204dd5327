/*
 * User type for a patient, which may act through a parent account held in Rodic.
 */
using System;
using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Model.Subjekty;

namespace Daltetec.ElRecept.Model.Security
{
    [Serializable]
    [ResourceEntityUIMetadata(Cultures = "en")]
    public class UzivatelPacient : Uzivatel
    {
        [ResourceMemberUIMetadata]
        public DateTime? DatumNarozeni { get; set; }
        [ResourceMemberUIMetadata]
        public string IDPacienta { get; set; }
        [ResourceMemberUIMetadata]
        public UzivatelPacient Rodic { get; set; }
        [ResourceMemberUIMetadata]
        public Adresa AdresaPobytu { get; set; }

        public override string CeleJmeno
        {
            // With a parent set, the PRIHLASEN_ZA resource pattern is filled with the parent's
            // full name as argument 0 and the patient's own name as argument 1. The parent's name
            // can itself include its own parent, because the call is recursive.
            get { return Rodic == null ? base.CeleJmeno : string.Format(Daltetec.ElRecept.Resources.Pacient.Pacient.PRIHLASEN_ZA, Rodic.CeleJmeno, base.CeleJmeno); }
        }

        public override UzivatelskaRole Role => UzivatelskaRole.Pacient;
    }
}
