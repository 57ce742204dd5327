/*
 * Organization or provider subject implementing ISubjekt, with identifiers, contacts and an
 * address. Its display name is simply Nazev. It counts as empty only when its seven name, contact
 * and identifier strings are all null or empty.
 */
using Selvadex.Core.Model;
using Selvadex.Core.UI.Metadata.Attributes;
using System;
using Selvadex.Core.UI.Metadata.ListItemsLoading;

namespace Daltetec.ElRecept.Model.Subjekty
{
    [Serializable]
    [ResourceEntityUIMetadata(Cultures = "en")]
    public class Subjekt : ISubjekt, IEmptyable
    {
        public Subjekt()
        { }

        public Subjekt(string nazev)
        {
            Nazev = nazev;
        }

        [ResourceMemberUIMetadata]
        public string Nazev { get; set; }
        /// <summary>
        /// Metadata requires exactly eight digits.
        /// </summary>
        [ResourceMemberUIMetadata(MaxLength = 8, MinLength = 8, Mask = "00000000")]
        public string ICZarizeni { get; set; }
        [ResourceMemberUIMetadata(MaxLength = 8, MinLength = 8, Mask = "00000000", Modes = "eHealth")]
        public string ICPracoviste { get; set; }
        /// <summary>
        /// Metadata allows 10 to 12 characters and no mask.
        /// </summary>
        [ResourceMemberUIMetadata(MinLength = 10, MaxLength = 12)]
        public string DIC { get; set; }
        [ResourceMemberUIMetadata(MinLength = 8, MaxLength = 10, Mask = "0000000000")]
        public string IC { get; set; }
        [ResourceMemberUIMetadata]
        public string KodPracoviste { get; set; }
        /// <summary>
        /// Has no UI metadata and is not part of IsEmpty.
        /// </summary>
        public string IdPracoviste { get; set; } 
        [ResourceMemberUIMetadata(MaxLength = 20)]
        public string Telefon { get; set; }
        [ResourceMemberUIMetadata(MaxLength = 127)]
        public string Email { get; set; }
        [ResourceMemberUIMetadata(Modes = "PredepisujiciLekar,DoporucujiciLekar")]
        public Adresa Adresa { get; set; }
        /// <summary>
        /// Gives the same display-name member that FyzickaOsoba exposes.
        /// </summary>
        public string CeleJmeno => Nazev;
        public bool IsEmpty
        {
            get
            {
                // KodPracoviste, IdPracoviste and Adresa are ignored, so a subject holding only an
                // address still counts as empty.
                return string.IsNullOrEmpty(Nazev) &&
                       string.IsNullOrEmpty(Telefon) &&
                       string.IsNullOrEmpty(Email) &&
                       string.IsNullOrEmpty(ICZarizeni) &&
                       string.IsNullOrEmpty(ICPracoviste) &&
                       string.IsNullOrEmpty(IC) &&
                       string.IsNullOrEmpty(DIC);
            }
        }
    }
}
