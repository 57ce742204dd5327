/*
 * User type for a pharmacist, whose workplace code is read through the linked Lekarnik record's
 * provider.
 */
using System;
using Selvadex.Core.UI.Metadata.Attributes;

namespace Daltetec.ElRecept.Model.Security
{
    [Serializable]
    [ResourceEntityUIMetadata(Cultures = "en")]
    public class UzivatelLekarnik : Uzivatel
    {
      public string Heslo { get; set; }
      [ResourceMemberUIMetadata]
      public string KodPracoviste => Lekarnik?.Poskytovatel?.KodPracoviste;
      public override UzivatelskaRole Role => UzivatelskaRole.Lekarnik; 
      public Model.Subjekty.Lekarnik Lekarnik { get; set; }
   }
}
