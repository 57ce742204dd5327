/*
 * Pharmacist record extending the natural person with a code, a phone number and a provider.
 */
using Selvadex.Core.UI.Metadata.Attributes;
using System;

namespace Daltetec.ElRecept.Model.Subjekty
{
    [Serializable]
    [ResourceEntityUIMetadata(Cultures = "en")]
    public class Lekarnik : FyzickaOsoba
    {
        /// <summary>
        /// Hides FyzickaOsoba.Kod, so access through a base-typed reference reaches the other
        /// property.
        /// </summary>
        [ResourceMemberUIMetadata]
        public string Kod { get; set; }
        [ResourceMemberUIMetadata(MaxLength = 20)]
        public string Telefon { get; set; }
        [ResourceMemberUIMetadata]
        public Subjekt Poskytovatel { get; set; }
    }
}
