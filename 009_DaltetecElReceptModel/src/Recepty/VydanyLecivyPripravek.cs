/*
 * A medicinal product as actually dispensed: expiry, batch, EAN, serial number, prices and
 * payments, dispensing order and a substitution flag. It extends LecivyPripravek but also wraps
 * the underlying product in its LecivyPripravek property. Two typed properties read and write that
 * same product as either a registered or an unregistered bulk product. Its title and short
 * description both come from the serial number.
 */
using Selvadex.Core.UI.Mvvm.Attributes;
using Selvadex.Core.UI.Metadata.Attributes;

using System;

namespace Daltetec.ElRecept.Model.Recepty
{
    [Serializable]
    [ResourceEntityUIMetadata(Cultures = "en", Modes = "Polozka")]
    public class VydanyLecivyPripravek : LecivyPripravek
    {
        [ResourceMemberUIMetadata(Format = "d")]
        public DateTime DatumExpirace { get; set; }

        [ResourceMemberUIMetadata]
        public string Sarze { get; set; }

        [ResourceMemberUIMetadata]
        public string EAN { get; set; }

        [ResourceMemberUIMetadata]
        public string SerioveCislo { get; set; }

        [ResourceMemberUIMetadata]
        public decimal? CenaPuvodce { get; set; }

        [ResourceMemberUIMetadata]
        public decimal? CenaCelkem { get; set; }

        [ResourceMemberUIMetadata]
        public decimal? HrazenoZP { get; set; }

        [ResourceMemberUIMetadata]
        public decimal? ZapocitatelnyDoplatek { get; set; }

        [ResourceMemberUIMetadata]
        public int? PoradoveCisloVydeje { get; set; }

        [ResourceMemberUIMetadata]
        public bool Zamena { get; set; }

        /// <summary>
        /// The single store behind HvlpRegLecivyPripravek and HvlpNeregLecivyPripravek. Setting
        /// either of those replaces this value.
        /// </summary>
        [ResourceMemberUIMetadata]
        public LecivyPripravek LecivyPripravek { get; set; }

        [ResourceMemberUIMetadata]
        public HromadnyLecivyPripravek HvlpRegLecivyPripravek
        {
            get
            {
                var reg = LecivyPripravek as HromadnyLecivyPripravek;
                // The "== true" comparison covers both a failed cast and a product that is not
                // registered. In each case the result is null, even though a product is stored.
                return reg?.JeRegistrovany == true ? reg : null;
            }
            // Assigning null clears the stored product for both typed views.
            set { this.LecivyPripravek = value; }
        }

        [ResourceMemberUIMetadata]
        public NeregHromadnyLecivyPripravek HvlpNeregLecivyPripravek
        {
            get { return LecivyPripravek as NeregHromadnyLecivyPripravek; }
            set { this.LecivyPripravek = value; }
        }

        /// <summary>
        /// Both overrides return SerioveCislo, so they are null until a serial number is set.
        /// </summary>
        public override string Titulek
        {
            get { return this.SerioveCislo; }
        }

        public override string ZkracenyPopis
        {
            get { return this.SerioveCislo; }
        }
    }
}
