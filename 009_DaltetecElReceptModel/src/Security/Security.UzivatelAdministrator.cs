/*
 * User type with the Administrator role, which ZurnalPacientaPermission grants without checking
 * any roles.
 */
using Selvadex.Core.UI.Metadata.Attributes;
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
