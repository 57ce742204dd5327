/*
 * Natural person implementing ISubjekt, holding identity, name, titles and address. The full name
 * joins the titles and names with spaces, skipping empty ones.
 */
using Selvadex.Core.UI.Metadata.ListItemsLoading;
using Selvadex.Core.UI.Mvvm.Attributes;
using Daltetec.ElRecept.Resources.Account;
using System;
using System.Linq;
using Selvadex.Core.UI.Metadata.Attributes;

namespace Daltetec.ElRecept.Model.Subjekty
{
    [Serializable]
    [ResourceEntityUIMetadata(Cultures = "en")]
    public class FyzickaOsoba : ISubjekt
    {
        [AlwaysBindable]
        public string Kod { get; set; }
        /// <summary>
        /// Raw bytes, bound regardless of UI metadata.
        /// </summary>
        [AlwaysBindable]
        public byte[] Aifo { get; set; }
        [ResourceMemberUIMetadata(IsRequired = true, MaxLength = 24)]
        public string Jmeno { get; set; }
        [ResourceMemberUIMetadata(IsRequired = true, MaxLength = 35)]
        public string Prijmeni { get; set; }
        [ResourceMemberUIMetadata]
        public string CeleJmeno => string.Join(" ",
            new[]
            {
                TitulPred, Jmeno, Prijmeni, TitulZa
            }.Where(s => !string.IsNullOrEmpty(s)));
        [ResourceMemberUIMetadata]
        public string TitulPred { get; set; }
        [ResourceMemberUIMetadata]
        public string TitulZa { get; set; }
        [ResourceMemberUIMetadata]
        public bool ZtotoznenRob { get; set; }
        [ResourceMemberUIMetadata]
        [AlwaysBindable]
        public Adresa Adresa { get; set; }
        /// <summary>
        /// A flag stored apart from Adresa, and not derived from it.
        /// </summary>
        [ResourceMemberUIMetadata(Modes = "ProDite")]
        public bool ObsahujeAdresu { get; set; }
    }
}
