using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Resources.Roles;
using System;

namespace Daltetec.ElRecept.Model.Security
{
    [Serializable]
    [ResourceEntityUIMetadata(Cultures = "en")]
    public class UzivatelAdministrator : Uzivatel
    {
        public override UzivatelskaRole Role => UzivatelskaRole.Administrator;
    }
}
