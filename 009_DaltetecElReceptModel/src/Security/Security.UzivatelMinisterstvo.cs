using System;
using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Resources.Roles;

namespace Daltetec.ElRecept.Model.Security
{
    [Serializable]
    [ResourceEntityUIMetadata(Cultures = "en")]
    public class UzivatelMinisterstvo : Uzivatel
    {
       public MinisterskaRole[] Roles { get; set; }
        public override UzivatelskaRole Role => UzivatelskaRole.Ministerstvo;
   }
}
