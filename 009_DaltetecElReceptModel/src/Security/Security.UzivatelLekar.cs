/*
 * User type for a doctor, whose workplace code is read through the linked Lekar record's provider.
 */
using System;
using System.Security.Principal;
using Selvadex.Core.UI.Metadata.Attributes;

namespace Daltetec.ElRecept.Model.Security
{
    [Serializable]
    [ResourceEntityUIMetadata(Cultures = "en")]
    public class UzivatelLekar : Uzivatel
    {
        public string Heslo { get; set; }
        [ResourceMemberUIMetadata]
        public string KodPracoviste => Lekar?.Poskytovatel?.KodPracoviste;
        public override UzivatelskaRole Role => UzivatelskaRole.Lekar; 
        public Model.Subjekty.Lekar Lekar { get; set; }
    }
}
