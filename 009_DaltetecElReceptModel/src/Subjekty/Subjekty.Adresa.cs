/*
 * Postal address whose parts are combined into one display line, skipping empty parts. House
 * numbers join with "/", the street and house number with a space, and the line parts with ", ".
 */
using Selvadex.Core.UI.Metadata.Attributes;
using System;
using System.Linq;
using Daltetec.ElRecept.Model.ListItemsLoaders;
using Daltetec.ElRecept.Model.Ciselniky;

namespace Daltetec.ElRecept.Model.Subjekty
{
    [Serializable]
    [ResourceEntityUIMetadata(Cultures = "en")]
    public class Adresa
    {
        [ResourceMemberUIMetadata(MaxLength = 48)]
        public string Ulice { get; set; }
        [ResourceMemberUIMetadata(MaxLength = 5)]
        public string CisloPopisne { get; set; }
        [ResourceMemberUIMetadata(MaxLength = 4)]
        public string CisloOrientacni { get; set; }
        [ResourceMemberUIMetadata(MaxLength = 5)]
        public string CisloEvidencni { get; set; }
        [ResourceMemberUIMetadata(IsRequired = true, MaxLength = 48)]
        public string Obec { get; set; }
        [ResourceMemberUIMetadata(MaxLength = 48)]
        public string CastObce { get; set; }
        [ResourceMemberUIMetadata(MaxLength = 32)]
        public string Okres { get; set; }
        /// <summary>
        /// The UI metadata requires exactly five characters.
        /// </summary>
        [ResourceMemberUIMetadata(IsRequired = true, MaxLength = 5, MinLength = 5)]
        public string PSC { get; set; }
        /// <summary>
        /// Has no UI metadata and is left out of PlnyNazev.
        /// </summary>
        public string KodAdresnihoMista { get; set; }
        [ResourceMemberUIMetadata(Modes = "ReceptDetail")]
        public string PlnyNazev =>string.Join(", ", new[]
        {
            PlnyTextUlice, 
            CastObce,
            Obec,
            PSC
        }.Where(s => !string.IsNullOrEmpty(s)));

        /// <summary>
        /// Only the numbers present are joined, so "12" alone stays "12", with no slash.
        /// </summary>
        protected string CisloDomu =>
            string.Join("/", new[] {CisloPopisne, CisloOrientacni, CisloEvidencni}.Where(s => !string.IsNullOrEmpty(s)));

        protected string PlnyTextUlice => string.Join(" ",
            new[]
            {
                Ulice,
                CisloDomu
            }.Where(s => !string.IsNullOrEmpty(s)));
    }
}
