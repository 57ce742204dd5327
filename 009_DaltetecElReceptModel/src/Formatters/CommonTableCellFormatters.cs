/*
 * Holds the grid formatters and numeric mask providers used by the medication-record model. The
 * boolean icon formatters reuse BooleanTableCellFormatter with their own icons. The cell
 * formatters write HTML directly through HtmlTextWriter, and the row formatter adds a CSS class
 * per row. The mask providers share SellanorDecimalMaskProvider, which builds "number;…" mask
 * strings from the decimal digits, the precision and an optional minimum.
 */
using System;
using System.Web;
using System.Web.UI;
using Selvadex.Core.Aspects;
using Selvadex.Core.UI.Controls;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.Metadata.Formatting;
using Selvadex.Core.UI.Metadata.Formatting.Mvc;
using Daltetec.ElRecept.Model.Subjekty;
using Selvadex.Core.Utils;
using Daltetec.ElRecept.Model.Recepty;
using Daltetec.ElRecept.Resources.Ministerstvo;

namespace Daltetec.ElRecept.Model.Formatters
{
    /// <summary>
    /// This gives 0 decimal digits, a precision of 8 and a minimum of 0, so the lower bound in the
    /// mask is 0 rather than a negative limit.
    /// </summary>
    public class ICMaskProvider : SellanorDecimalMaskProvider
    {
        public ICMaskProvider() : base(0, 8, 0)
        {
        }
    }

    public class DateTimeMillisecondsFormatter : DateTimeFormatter
    {
        public DateTimeMillisecondsFormatter() : base(false, true)
        {
        }
    }
    
    /// <summary>
    /// This gives 0 decimal digits, a precision of 10 and a minimum of 0. In the fixed-digit mask,
    /// the maximum is 10^10 − 1 = 9999999999 plus a fraction of (1 − 1) / 1 = 0.
    /// </summary>
    public class CisloPojistenceMaskProvider : SellanorDecimalMaskProvider
    {
        public CisloPojistenceMaskProvider() : base(0, 10, 0)
        {
        }
    }    

    /// <summary>
    /// Because PouzeYesIkona is true, only duplicate rows show the duplicity icon, and
    /// non-duplicates render an empty cell.
    /// </summary>
    public class LekovyZaznamDuplicitaWarningTableCellFormatter : BooleanTableCellFormatter
    {
        public LekovyZaznamDuplicitaWarningTableCellFormatter() : base(true, "~/Content/img/icons/duplicity_32.png", null) {

        }
    }

    /// <summary>
    /// Renders the cell's Guid value as a link to the LekovyZaznamDetail action.
    /// DetailActionController names the controller, so it must be set before rendering.
    /// </summary>
    public class LekovyZaznamDetailLinkTableCellFormatter : ITableCellFormatter
    {
        public string DetailActionController { get; set; }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            throw new NotImplementedException();
        }

        public object Parse(Type targetType, string format, string arg, IFormatProvider formatProvider)
        {
            throw new NotImplementedException();
        }

        public void FormatCell(HtmlTextWriter htmlWriter, object value, IColumnUIMetadata columnUIMetadata)
        {
            if(value == null)
                return;

            Guid idVydeje = (Guid) value;
            // The Guid is passed as the route value idVydeje.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Href,
                UrlResolver.Instance.ActionUrl(DetailActionController, "LekovyZaznamDetail", new { idVydeje }));
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "hvr-outline-out small");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.A);
            // The link text is the column caption, not the value, and it is written with Write
            // rather than WriteEncodedText.
            htmlWriter.Write(columnUIMetadata.Caption);
            htmlWriter.RenderEndTag();
        }

        public void FormatCellAttributes(HtmlTextWriter htmlWriter, object value, IColumnUIMetadata columnUIMetadata)
        {
        }

    }  
        
    public class LekovyZaznamOsobaTableCellFormatter : ITableCellFormatter
    {
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg == null)
                return null;

            return arg.ToString();
        }

        public object Parse(Type targetType, string format, string arg, IFormatProvider formatProvider)
        {
            throw new NotImplementedException();
        }

        public void FormatCell(HtmlTextWriter htmlWriter, object value, IColumnUIMetadata columnUIMetadata)
        {
            if (value == null)
                return;

            // The value must be a FyzickaOsoba. A provider line is added only for a Lekar or a
            // Lekarnik; other persons get just the name.
            FyzickaOsoba osoba = (FyzickaOsoba)value;
            Subjekt poskytovatel = null;
            if (osoba is Lekar lekar)
                poskytovatel = lekar.Poskytovatel;
            else if (osoba is Lekarnik lekarnik)
                poskytovatel = lekarnik.Poskytovatel;

            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            htmlWriter.WriteEncodedText(osoba.CeleJmeno);
            htmlWriter.RenderEndTag();

            if (poskytovatel != null)
            {
                // The same limit of 25 is used in the length check below, so "..." is added only
                // when the provider's name is longer than 25 characters.
                string l = StringUtils.TrimEndToMaxLength(poskytovatel.CeleJmeno, 25);
                if (poskytovatel.CeleJmeno.Length > 25)
                    l += "...";

                // The tooltip holds the untruncated provider name followed by the full address, so
                // any truncated text can still be read in full.
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, poskytovatel.CeleJmeno + ", " + poskytovatel.Adresa.PlnyNazev);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Small);
                htmlWriter.WriteEncodedText(l);
                htmlWriter.RenderEndTag();
                htmlWriter.RenderEndTag();
            }
        }

        public void FormatCellAttributes(HtmlTextWriter htmlWriter, object value, IColumnUIMetadata columnUIMetadata)
        {
        }

    }

    public class LekovyZaznamTypDokladuTableCellFormatter : ITableRowFormatter
    {
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg == null)
                return null;

            return arg.ToString();
        }

        public object Parse(Type targetType, string format, string arg, IFormatProvider formatProvider)
        {
            throw new NotImplementedException();
        }

        public void FormatRowAttributes(HtmlTextWriter htmlWriter, object value, IColumnUIMetadata columnUIMetadata)
        {
            // A null value or one that converts to an empty string adds no class.
            if(!string.IsNullOrEmpty(value?.ToString()))
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "LZ-TypDokladu-" + value);
        }
    }
    
    public class LekovyZaznamOdlisnyVydejWarningTableCellFormatter : BooleanTableCellFormatter
    {
        public LekovyZaznamOdlisnyVydejWarningTableCellFormatter() : base(true, "~/Content/img/icons/jiny_vydej_32.png", null)
        {
            // This is the only formatter here that sets imgTitle, so its icon carries the resource
            // message as a tooltip.
            this.imgTitle = Resources.Ministerstvo.LekovyZaznam.MSG_VYDEJ_ODLISNY_PREDPISU;
        }
    }

    public class MnozstviMaskProvider : SellanorDecimalMaskProvider
    {
        /// <summary>
        /// This gives 2 decimal digits, a precision of 5 and a minimum of 0. In the fixed-digit
        /// mask, the maximum is 10^(5−2) − 1 = 999 plus (100 − 1) / 100 = 0.99, which gives 999.99
        /// with a lower bound of 0.
        /// </summary>
        public MnozstviMaskProvider() : base(2, 5, 0)
        {
        }
    }

    public class PocetOpakovaniFormatter : IMemberFormatter
    {
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg == null)
                return null;

            int pocetOpakovani = (int) arg;
            // A repeat count of 3 displays as "3", while 0 displays as the resource text for a
            // prescription that is not repeated.
            if (pocetOpakovani != 0)
                return pocetOpakovani.ToString();
            
            return Resources.Common.NENI_OPAKOVACI_RECEPT;
        }

        public object Parse(Type targetType, string format, string arg, IFormatProvider formatProvider)
        {
            throw new NotImplementedException();
        }
    }

    public class SubjektFormatter : IMemberFormatter
    {
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg == null)
                return null;
            // The argument must implement ISubjekt; its CeleJmeno is returned as the display text.
            return ((ISubjekt)arg).CeleJmeno;
        }

        public object Parse(Type targetType, string format, string arg, IFormatProvider formatProvider)
        {
            throw new NotImplementedException();
        }
    }

    public class WarningBooleanTableCellFormatter : BooleanTableCellFormatter
    {
        public WarningBooleanTableCellFormatter() : base(true, "~/Content/img/icons/warning_32.png", null)
        {
            
        }
    }
    
    public class SellanorDecimalMaskProvider : Selvadex.Core.UI.Metadata.MaskProviders.DecimalMaskProvider
    {
        public SellanorDecimalMaskProvider(int decimalDigits) : base(decimalDigits)
        {
        }

        /// <summary>
        /// MinimumValue replaces the default negative lower bound in both mask builders; a null
        /// minimum makes the range symmetric around zero.
        /// </summary>
        public SellanorDecimalMaskProvider(int decimalDigits, int precision, double? minimumValue) : base(decimalDigits, precision)
        {
            this.MinimumValue = minimumValue;
        }

        protected override string CreateMaskForUnlimitedDecimalDigits(System.Globalization.NumberFormatInfo numberFormatInfo)
        {
            // Precision here counts integer digits only. The upper bound is the largest
            // Precision-digit integer plus a fraction of ten nines, and the literal 10 sits in the
            // mask slot where the fixed-digit variant places DecimalDigits.
            double maxValue = Math.Pow(10, Precision) - 1;
            
            double pobocneCislo = 0.9999999999;
            double minValue = MinimumValue ?? -maxValue - pobocneCislo;

            return string.Format("number;{0};10;{1};{2}", numberFormatInfo.NumberDecimalSeparator, (maxValue + pobocneCislo).ToString(System.Globalization.CultureInfo.InvariantCulture), minValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        protected override string CreateMaskForFixedDecimalDigits(System.Globalization.NumberFormatInfo numberFormatInfo)
        {
            // Integer digits equal Precision minus DecimalDigits, and the fraction is the largest
            // value with DecimalDigits places. With 2 and 5, this gives 999 + 0.99 = 999.99, and
            // without a minimum the lower bound becomes −999.99.
            double maxValue = Math.Pow(10, Precision - DecimalDigits) - 1;

            double pobocneCislo = (Math.Pow(10, DecimalDigits) - 1) / Math.Pow(10,DecimalDigits);
            double minValue = MinimumValue ?? -maxValue - pobocneCislo;

            // The bounds are formatted with the invariant culture so that the mask always uses "."
            // inside the numbers, while the first field carries the culture's own decimal
            // separator.
            return string.Format("number;{0};{1};{2};{3}", numberFormatInfo.NumberDecimalSeparator, this.DecimalDigits, (maxValue + pobocneCislo).ToString(System.Globalization.CultureInfo.InvariantCulture), minValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
