/*
 * User type for a police user. Unlike the doctor and pharmacist types, it stores KodPracoviste
 * directly rather than deriving it.
 */
using System;
using Selvadex.Core.UI.Metadata.Attributes;

namespace Daltetec.ElRecept.Model.Security
{
    [Serializable]
    [ResourceEntityUIMetadata(Cultures = "en")]
    public class UzivatelPolicie  : Uzivatel
    {
        public string Heslo { get; set; }
        public string KodPracoviste { get; set; }
        public override UzivatelskaRole Role => UzivatelskaRole.Policie;

   }
}
