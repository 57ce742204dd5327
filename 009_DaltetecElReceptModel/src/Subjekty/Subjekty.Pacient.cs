/*
 * Patient record extending the natural person with insurance, birth, contact, identity-document
 * and notification data. UI metadata sets lengths, masks, formats and list loaders for these
 * fields.
 */
using Selvadex.Core.UI.Metadata.Attributes;
using Selvadex.Core.UI.Mvvm.Attributes;
using Selvadex.Core.UI.Metadata.ListItemsLoading;
using Daltetec.ElRecept.Model.Formatters;
using Daltetec.ElRecept.Model.ListItemsLoaders;
using Daltetec.ElRecept.Model.Security;
using System;

namespace Daltetec.ElRecept.Model.Subjekty
{
    [Serializable]
    [ResourceEntityUIMetadata(Cultures = "en")]
    public class Pacient : FyzickaOsoba
    {
        /// <summary>
        /// Metadata allows 9 to 10 characters under a ten-digit mask.
        /// </summary>
        [ResourceMemberUIMetadata(MinLength = 9, MaxLength = 10, Mask = "0000000000", Modes = "PreshranicniVydej")]
        public string CisloPojistence { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so an unset value reads as DateTime.MinValue rather than null.
        /// </summary>
        [ResourceMemberUIMetadata(Format = "d")]
        public DateTime DatumNarozeni { get; set; }
        /// <summary>
        /// Nullable, so "not chosen" differs from every enum value.
        /// </summary>
        [ResourceMemberUIMetadata(ListItemsLoader = typeof(EnumItemsLoader))]
        public Pohlavi? Pohlavi { get; set; }
        [ResourceMemberUIMetadata(MaxLength = 256)]
        public string Email { get; set; }
        /// <summary>
        /// The only field here marked required. It is chosen from a loader list and shown through
        /// the code-list formatter.
        /// </summary>
        [ResourceMemberUIMetadata(IsRequired = true, ListItemsLoader = typeof(ZdravotniPojistovnaListItemsLoader), Formatter = typeof(CiselnikFormatter))]
        public Ciselniky.ZdravotniPojistovna ZdravotniPojistovna { get; set; }
        [ResourceMemberUIMetadata(MaxLength = 20)]
        public string Telefon { get; set; }
        [ResourceMemberUIMetadata]
        public decimal? Hmotnost { get; set; }
        [ResourceMemberUIMetadata(MaxLength = 9)]
        public string CisloDokladu { get; set; }
        [ResourceMemberUIMetadata(ListItemsLoader = typeof(EnumItemsLoader))]
        public DruhDokladu? DruhDokladu { get; set; }
        [ResourceMemberUIMetadata]
        public string NazevVeznice { get; set; }
        [ResourceMemberUIMetadata]
        public string KontaktniAdresa { get; set; }
        /// <summary>
        /// Not nullable, so an unset value is the enum's zero value.
        /// </summary>
        [ResourceMemberUIMetadata(ListItemsLoader = typeof(EnumItemsLoader))]
        public DruhNotifikacePacienta Notifikace { get; set; }
        /// <summary>
        /// Bound regardless of UI metadata, with no length limits.
        /// </summary>
        [AlwaysBindable]
        public string Identifikator { get; set; }
        [AlwaysBindable]
        public string IdentifikatorRoot { get; set; }
    }
}
