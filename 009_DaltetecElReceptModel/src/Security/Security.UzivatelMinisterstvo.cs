/*
 * User type for a ministry user, whose Roles array decides ministry capabilities such as
 * ZurnalPacienta.
 */
using System;
using Selvadex.Core.UI.Metadata.Attributes;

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
