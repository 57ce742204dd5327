/*
 * One dispensing recorded against a prescription. It holds the dispensing document ID, the
 * prescription's document ID, dates, the dispensing pharmacist, the dispensed products, a note and
 * a doctor-notification choice. It works as a popup list item, with display text, an ID and a link
 * flag, and as an IFormattable that always yields its document ID.
 */
using System.Collections.Generic;

using Selvadex.Core.UI.Mvvm.Attributes;
using Selvadex.Core.UI.Metadata.Attributes;

using Daltetec.ElRecept.Model.Subjekty;
using System;
namespace Daltetec.ElRecept.Model.Recepty
{
    [Serializable]
    [ResourceEntityUIMetadata(Cultures = "en")]
    public class Vydej : IPopupListBoxItem, IFormattable
    {
        public Vydej()
        {
            // The product list is created here and has no setter, so it exists from construction;
            // items are added to it directly.
            LecivePripravky = new List<VydanyLecivyPripravek>();
        }

        [ResourceMemberUIMetadata]
        public string IDDokladu { get; set; }

        [ResourceMemberUIMetadata]
        public string IDDokladuReceptu { get; set; }

        [ResourceMemberUIMetadata(Format = "d")]
        public DateTime DatumVydeje { get; set; }

        [ResourceMemberUIMetadata]
        public DateTime? DatumZruseni { get; set; }

        [ResourceMemberUIMetadata(Formatter = typeof(Formatters.SubjektFormatter))]
        public Lekarnik Vydavajici { get; set; }

        [ResourceMemberUIMetadata(Modes = "Leky")]
        public IList<VydanyLecivyPripravek> LecivePripravky { get; }

        [ResourceMemberUIMetadata]
        public string Poznamka { get; set; }

        [ResourceMemberUIMetadata]
        public UpozornitLekareEnum? UpozornitLekare { get; set; }

        /// <summary>
        /// A missing Vydavajici leaves the name empty, giving ", " followed by the date in the
        /// current culture's short format.
        /// </summary>
        public string Text => $"{Vydavajici?.CeleJmeno}, {DatumVydeje.ToShortDateString()}";

        public string Id => IDDokladu;

        /// <summary>
        /// Only dispensings without a cancellation date are offered as links.
        /// </summary>
        public bool AsLink => DatumZruseni == null;

        /// <summary>
        /// Ignores both format and formatProvider, so every format string yields IDDokladu.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            return IDDokladu;
        }
    }
}
