/*
 * Describes one person listed as an exception in NastaveniPristupu. Id is matched against the
 * patient's person lookup to fill Jmeno, and Typ decides whether the name appears among the
 * doctors or the pharmacists.
 */
using Selvadex.Core.UI.Metadata.Attributes;
using Selvadex.Core.UI.Mvvm.Attributes;
using Daltetec.ElRecept.Resources;
using System;
using Selvadex.Core.Utils;

namespace Daltetec.ElRecept.Model.LekovyZaznam
{
    [ResourceEntityUIMetadata(Cultures = "en")]
    [Serializable]
    public class VyjimkaOsoba
    {
        [ResourceMemberUIMetadata]
        public bool Selected { get; set; }
        [AlwaysBindable]
        public long Id { get; set; }
        [ResourceMemberUIMetadata]
        public TypOsoby Typ { get; set; }
        [ResourceMemberUIMetadata]
        public string Jmeno { get; set; }
        [ResourceMemberUIMetadata]
        public string Adresa { get; set; }
    }
}
