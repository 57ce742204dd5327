/*
 * Models one prescription: its identifiers, paper and QR data, dates, symbols, repeat count,
 * notes, state and the people involved. It also holds the dispensings recorded against it and the
 * list of prescribed medicinal products. Several read-only members derive flags from stored
 * values: expiry, last valid day, repeat status and the acute or family symbols. Others derive
 * display texts. The arrays start empty in the parameterless constructor. The product list is
 * fixed per instance: the constructor chooses it, and callers change it only by mutating the list
 * returned from LecivePripravky.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Selvadex.Core.UI.Mvvm.Attributes;
using Selvadex.Core.UI.Metadata.ListItemsLoading;
using Selvadex.Core.UI.Metadata.Attributes;
using Selvadex.Core.UI.Metadata.Formatting;
using Selvadex.Core.UI.Mvvm.Binding.Converters;
using Selvadex.Core.Utils;

using Daltetec.ElRecept.Model.Formatters;
using Daltetec.ElRecept.Model.Subjekty;
using Daltetec.ElRecept.Model.ListItemsLoaders;
using Daltetec.ElRecept.Resources.Policie;

namespace Daltetec.ElRecept.Model.Recepty
{
    [Serializable]
    [ResourceEntityUIMetadata(Cultures = "en", Modes = "Recept,Digi")]
    public class Predpis
    {
        /// <summary>
        /// Readonly, so only a constructor can replace it. The parameterless path keeps this empty
        /// list.
        /// </summary>
        private readonly IList<LecivyPripravek> lecivePripravky = new List<LecivyPripravek>();

        public Predpis()
        {
            // Arrays start empty rather than null, so formatters and Contains checks get a value
            // until a setter assigns null.
            Symboly = new SymbolPredpisu[] { };
            Vydeje = new Vydej[] { };
            Vypisy = new string[] { };
        }

        public Predpis(params LecivyPripravek[] lecivePripravky) : this()
        {
            // ToList copies the products into a new list, so later changes to the caller's array
            // are not reflected. An explicit null argument leaves the field null, which
            // LecivePripravkyText tolerates.
            this.lecivePripravky = lecivePripravky?.ToList();
        }

        [ResourceMemberUIMetadata]
        public string IDDokladu { get; set; }

        [ResourceMemberUIMetadata]
        public string IDDokladuCode128 { get; set; }

        [ResourceMemberUIMetadata]
        public byte[] QRCode { get; set; }

        [ResourceMemberUIMetadata]
        public bool? Papirovy { get; set; }

        [ResourceMemberUIMetadata]
        public bool? ModryPruh { get; set; }

        [ResourceMemberUIMetadata(Format = "d")]
        public DateTime DatumVystaveni { get; set; }

        [ResourceMemberUIMetadata(Format = "d")]
        public DateTime DatumZmeny { get; set; }

        [ResourceMemberUIMetadata(Format = "d")]
        public DateTime PlatnostDo { get; set; }

        /// <summary>
        /// Compares PlatnostDo, including its time of day, with today at midnight. A value of today
        /// or tomorrow at 00:00 gives 0 or 1 day, so this is true. Tomorrow at noon gives 1.5, so
        /// it is false. Any past date gives a negative number and is also true.
        /// </summary>
        [ResourceMemberUIMetadata]
        public bool PosledniDen => PlatnostDo.Subtract(DateTime.Today).TotalDays <= 1;

        /// <summary>
        /// A PlatnostDo falling on today at any time is not yet expired, because DateTime.Today is
        /// midnight.
        /// </summary>
        [ResourceMemberUIMetadata]
        public bool VyprselaPlatnost => PlatnostDo < DateTime.Today;

        [TypeConverter(typeof(ArrayToStringConverter))]
        [ResourceMemberUIMetadata(ListItemsLoader = typeof(SymbolPredpisuItemsLoader), Formatter = typeof(ArrayFormatter))]
        public SymbolPredpisu[] Symboly { get; set; }

        /// <summary>
        /// The "000" mask and MaxLength of 3 limit UI input to at most three digits.
        /// </summary>
        [ResourceMemberUIMetadata(IsRequired = true, Formatter = typeof(PocetOpakovaniFormatter), MaxLength = 3, Mask = "000")]
        public int? PocetOpakovaniVydeje { get; set; }

        [ResourceMemberUIMetadata]
        public string PoznamkaProLekarnika { get; set; }

        [ResourceMemberUIMetadata(MaxLength = 1000)]
        public string PoznamkaProPacienta { get; set; }

        [ResourceMemberUIMetadata(Formatter = typeof(BooleanTableCellFormatter))]
        public bool Stornovan { get; set; }

        /// <summary>
        /// A lifted comparison: null and 1 both give false, and 2 or more gives true.
        /// </summary>
        [ResourceMemberUIMetadata(Formatter = typeof(BooleanTableCellFormatter))]
        public bool Opakovaci => PocetOpakovaniVydeje > 1;

        [ResourceMemberUIMetadata(Formatter = typeof(BooleanTableCellFormatter))]
        public bool PozadovanOpakovaci { get; set; }

        [ResourceMemberUIMetadata(ListItemsLoader = typeof(StavReceptuListItemsLoader))]
        public StavReceptuEnum StavReceptu { get; set; }

        [ResourceMemberUIMetadata(ListItemsLoader = typeof(EnumItemsLoader))]
        public SMSIdentifikatorType SmsIdentifikator { get; set; }

        [ResourceMemberUIMetadata(ListItemsLoader = typeof(EnumItemsLoader))]
        public DruhPojisteni? DruhPojisteni { get; set; }

        /// <summary>
        /// Null when Symboly has been set to null; otherwise true only if the acute-care symbol is
        /// present. Rodina below works the same way.
        /// </summary>
        public bool? Akutni => Symboly?.Contains(SymbolPredpisu.akutni_pece);

        public bool? Rodina => Symboly?.Contains(SymbolPredpisu.ad_usum_proprium);

        [ResourceMemberUIMetadata]
        public bool? Preshranicni { get; set; }

        [ResourceMemberUIMetadata(Formatter = typeof(ArrayFormatter))]
        public Vydej[] Vydeje { get; set; }

        [ResourceMemberUIMetadata(Formatter = typeof(ArrayFormatter))]
        public string[] Vypisy { get; set; }
        
        [AlwaysBindable]
        [ResourceMemberUIMetadata(Formatter = typeof(SubjektFormatter))]
        public Pacient Pacient { get; set; }

        [ResourceMemberUIMetadata(Formatter = typeof(SubjektFormatter))]
        [AlwaysBindable]
        public Lekar Lekar { get; set; }

        [ResourceMemberUIMetadata(Formatter = typeof(SubjektFormatter))]
        [AlwaysBindable]
        public Lekar DoporucujiciLekar { get; set; }

        [ResourceMemberUIMetadata(Formatter = typeof(SubjektFormatter))]
        [AlwaysBindable]
        public Lekar RevizniLekar { get; set; }

        [ResourceMemberUIMetadata]
        public string LecivePripravkyText =>
            ArrayUtils.IsNullOrEmpty(LecivePripravky)
            ? null
            : string.Join(", ", LecivePripravky.Select(p => p.Titulek));
        
        [ResourceMemberUIMetadata(Modes = "Leky")]
        [AlwaysBindable]
        public IList<LecivyPripravek> LecivePripravky
        {
            // No setter: callers add or remove products through the returned list itself.
            get { return lecivePripravky; }
        }

        public string GenerateQRCodeInputText()
        {
            // Builds the QR payload. IDDokladu is inserted as-is, and PlatnostDo becomes eight
            // digits: year, month, day.
            return string.Format("https://epreskripce.cz/erp?i={0}&d={1:yyyyMMdd}", IDDokladu, PlatnostDo);
        }
    }
}
