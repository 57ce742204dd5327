/*
 * Builds an edit-mask string for a decimal member. The mask is a run of optional-digit characters
 * and the number decimal separator of the given or current culture, followed by either more
 * optional digits or a fixed count of fixed-digit characters. CreateMask resolves the
 * NumberFormatInfo and picks one of the two builders by the sign of DecimalDigits, so a negative
 * count means no fixed decimal places.
 */
using System;
using System.Globalization;
using System.Threading;
using Selvadex.Core.Assertion.Attributes;

namespace Selvadex.Core.UI.Metadata.MaskProviders
{
    public class DecimalMaskProvider : IMaskProvider
    {
        /// <summary>
        /// -1 decimal digits selects the unlimited mask, and 18 is the default Precision.
        /// </summary>
        public DecimalMaskProvider() : this(-1, 18)
        {
        }

        public DecimalMaskProvider(int decimalDigits) : this(decimalDigits, 18)
        {
        }

        public DecimalMaskProvider(int decimalDigits, int precision) : this(decimalDigits, precision, '#', '0')
        {
        }

        public DecimalMaskProvider(int decimalDigits, int precision, char optionalDigitChar, char fixedDigitChar)
        {
            DecimalDigits = decimalDigits;
            Precision = precision;
            OptionalDigitChar = optionalDigitChar;
            FixedDigitChar = fixedDigitChar;
        }

        #region IMaskProvider Members

        [Assert]
        public virtual string CreateMask([NoAssert] IFormatProvider formatProvider, MemberUIMetadata memberUIMetadata)
        {
            // A null provider falls back to the current formatting culture, not the current UI
            // culture.
            if (formatProvider == null)
            {
                formatProvider = Thread.CurrentThread.CurrentCulture;
            }
            if (formatProvider == null)
            {
                throw new ApplicationException(string.Format("Cannot obtain Format provider object to create mask for member '{0}'.", memberUIMetadata.MemberName));
            }

            // The separator follows the resolved culture, e.g. "." for en-US and "," for de-DE.
            var numberFormatInfo = (NumberFormatInfo)formatProvider.GetFormat(typeof(NumberFormatInfo));
            if (numberFormatInfo == null)
            {
                throw new ApplicationException(string.Format("Cannot obtain Format provider object to create mask for member '{0}'.", memberUIMetadata.MemberName));
            }

            if (DecimalDigits < 0)
            {
                return CreateMaskForUnlimitedDecimalDigits(numberFormatInfo);
            }
            return CreateMaskForFixedDecimalDigits(numberFormatInfo);
        }

        #endregion

        protected virtual string CreateMaskForUnlimitedDecimalDigits(NumberFormatInfo numberFormatInfo)
        {
            // Precision optional digits go on both sides; with the defaults this is 18 '#'
            // characters, the separator, then 18 more.
            string numberMask = new string(OptionalDigitChar, Precision);
            return string.Format("{0}{1}{0}", numberMask, numberFormatInfo.NumberDecimalSeparator);
        }

        protected virtual string CreateMaskForFixedDecimalDigits(NumberFormatInfo numberFormatInfo)
        {
            // Precision counts all digits, so the integer part gets Precision - DecimalDigits; for
            // DecimalDigits 2 and Precision 10 in en-US the mask is "########.00". DecimalDigits
            // above Precision makes the count negative, and the string constructor throws
            // ArgumentOutOfRangeException. DecimalDigits 0 leaves a trailing separator.
            string optionalNumberMask = new string(OptionalDigitChar, Precision - DecimalDigits);
            string fixedMask = new string(FixedDigitChar, DecimalDigits);
            return string.Format("{0}{1}{2}", optionalNumberMask, numberFormatInfo.NumberDecimalSeparator, fixedMask);
        }

        #region Properties

        public int Precision { get; set; }

        public int DecimalDigits { get; set; }

        public char OptionalDigitChar { get; set; }

        public char FixedDigitChar { get; set; }

        public double? MinimumValue { get; set; }

        #endregion
    }
}
