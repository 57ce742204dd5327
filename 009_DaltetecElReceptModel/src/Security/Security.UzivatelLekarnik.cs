using System;
using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Resources.Roles;
using Daltetec.ElRecept.Resources.Subjekty;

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
