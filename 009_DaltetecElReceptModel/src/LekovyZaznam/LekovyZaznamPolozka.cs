/*
 * Describes one row of a medication record, backed by a prescription (Predpis) or by a dispensing
 * (Vydej), with child rows for grouped duplicates, prescriptions and dispensings. The derived
 * display properties look at Predpis first and fall back to Vydej. Several derived properties read
 * the first medicinal product, and the attribute-selected formatters turn the values into icons,
 * links and row classes.
 */
using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Model.Formatters;
using Daltetec.ElRecept.Model.Recepty;
using Daltetec.ElRecept.Model.Subjekty;
using System;
using System.Linq;
using Selvadex.Core.Utils;

namespace Daltetec.ElRecept.Model.LekovyZaznam
{
    [ResourceEntityUIMetadata(Cultures = "en")]
    [Serializable]
    public class LekovyZaznamPolozka
    {
        /// <summary>
        /// Jednoznačný identifikátor lékového záznamu
        /// </summary>
        public Guid Id { get; set; }
        
        /// <summary>
        /// Pacient, pro kterého v lékovém záznamu byla nalezena data pro zobrazení
        /// </summary>
        [ResourceMemberUIMetadata]
        public Pacient Pacient { get; set; }

        /// <summary>
        /// Lékařský předpis
        /// </summary>
        [ResourceMemberUIMetadata]
        public Predpis Predpis { get; set; }

        /// <summary>
        /// Vydej léků
        /// </summary>
        [ResourceMemberUIMetadata]
        public Vydej Vydej { get; set; }

        /// <summary>
        /// The prescription's issue date takes priority; a dispensing-only row uses its dispensing
        /// date, and a row with neither gives null.
        /// </summary>
        [ResourceMemberUIMetadata(Format = "d")]
        public DateTime? DatumDokladu => Predpis?.DatumVystaveni ?? Vydej?.DatumVydeje;

        /// <summary>
        /// Příznak, zda je lékový záznam duplicitní s jiným, tedy jestli existuje jiný, který má minimálně jeden shodný předpis a zároveň minimálně jeden shodný výdej
        /// </summary>
        [ResourceMemberUIMetadata(Formatter = typeof(LekovyZaznamDuplicitaWarningTableCellFormatter))]
        public bool JeDuplicitni { get; set; }

        /// <summary>
        /// Duplicitní záznamy pokud EI přinášelo více záznamů seskupených do jednoho
        /// </summary>
        [ResourceMemberUIMetadata]
        public LekovyZaznamPolozka[] Duplicity { get; set; }

        /// <summary>
        /// Předpisy seskupené v tomto lékovém záznamu
        /// </summary>
        [ResourceMemberUIMetadata]
        public LekovyZaznamPolozka[] Predpisy { get; set; }

        /// <summary>
        /// Výdeje seskupené v tomto lékovém záznamu
        /// </summary>
        [ResourceMemberUIMetadata]
        public LekovyZaznamPolozka[] Vydeje { get; set; }

        /// <summary>
        /// Only the first medicinal product of the prescription or dispensing is classified.
        /// LecivePripravky must hold at least one item whenever Predpis or Vydej is set, because
        /// First() throws on an empty sequence. The type checks run in this order, so a product
        /// matching more than one type gets the first label that applies.
        /// </summary>
        [ResourceMemberUIMetadata]
        public string TypLP
        {
            get
            {
                LecivyPripravek lp = null;
                if (Predpis != null)
                    lp = Predpis.LecivePripravky.First();
                else if (Vydej != null)
                    lp = Vydej.LecivePripravky.First().LecivyPripravek;

                if (lp is NeregHromadnyLecivyPripravek)
                    return "neregHVLP";

                if (lp is INNLecivyPripravek)
                    return "INN";

                if (lp is IndividualniLecivyPripravek)
                    return "IPLP";

                if (lp is HromadnyLecivyPripravek)
                    return "HVLP";

                return null;
            }
        }

        /// <summary>
        /// This value feeds LekovyZaznamTypDokladuTableCellFormatter, which turns it into a per-row
        /// CSS class.
        /// </summary>
        [ResourceMemberUIMetadata(Formatter = typeof(LekovyZaznamTypDokladuTableCellFormatter))]
        public string TypDokladu => Predpis != null ? "P" : Vydej != null ? "V" : null;

        /// <summary>
        /// Gives null unless the first product is a HromadnyLecivyPripravek, so rows for other
        /// product types show no code.
        /// </summary>
        [ResourceMemberUIMetadata]
        public string KodHVLP
        {
            get
            {
                LecivyPripravek lp = null;
                if (Predpis != null)
                    lp = Predpis.LecivePripravky.First();
                else if (Vydej != null)
                    lp = Vydej.LecivePripravky.First().LecivyPripravek;

                HromadnyLecivyPripravek h = lp as HromadnyLecivyPripravek;
                return h?.KodSellanor;
            }
        }

        [ResourceMemberUIMetadata]
        public string Nazev
        {
            get
            {
                LecivyPripravek lp = null;
                if (Predpis != null)
                    lp = Predpis.LecivePripravky.First();
                else if (Vydej != null)
                    lp = Vydej.LecivePripravky.First().LecivyPripravek;

                return lp?.ZkracenyPopis;
            }
        }
        /// <summary>
        /// The prescribing doctor or the dispensing person becomes the value handed to
        /// LekovyZaznamOsobaTableCellFormatter, which adds that person's provider under the name.
        /// </summary>
        [ResourceMemberUIMetadata(Formatter = typeof(LekovyZaznamOsobaTableCellFormatter))]
        public FyzickaOsoba Osoba
        {
            get
            {
                if (Predpis != null)
                    return Predpis.Lekar;
                if (Vydej != null)
                    return Vydej.Vydavajici;

                return null;
            }
        }

        /// <summary>
        /// This is true only for a dispensing-only row that has grouped Predpisy and whose first
        /// dispensed product is a HromadnyLecivyPripravek whose KodSellanor matches none of the
        /// mass-produced products in those prescriptions. For example, if code X was dispensed and
        /// the prescriptions hold Y and Z, the result is true; if one of them holds X, the result
        /// is false. Any other case gives false.
        /// </summary>
        [ResourceMemberUIMetadata(Formatter = typeof(LekovyZaznamOdlisnyVydejWarningTableCellFormatter))]
        public bool JeVydejJinyNezPredpis
        {
            get
            {
                if (Predpis != null)
                    return false;

                if (Vydej != null && ArrayUtils.NullToEmpty(Predpisy).Any())
                {
                    var vydanyLP = Vydej.LecivePripravky.First().LecivyPripravek;
                    if (vydanyLP is HromadnyLecivyPripravek vydanyHVLP)
                    {
                        // Grouped items without a Predpis or without a product list are skipped by
                        // the Where, so they add no codes to the comparison.
                        return !ArrayUtils.NullToEmpty(ArrayUtils.NullToEmpty(Predpisy)
                            .Where(p => p.Predpis?.LecivePripravky != null)
                            .SelectMany(p => p.Predpis?.LecivePripravky)).OfType<HromadnyLecivyPripravek>()
                            .Any(p => p.KodSellanor == vydanyHVLP.KodSellanor);
                    }
                    
                    return false;
                }

                return false;
            }
        }
    }
}
