/*
 * Formats a DateTime as its short date or, when DateOnly is off, with the caller's format. With
 * ShowMilliseconds it instead uses the culture's short date and long time patterns with
 * milliseconds added.
 */
using System;
using System.Globalization;
using System.Threading;

namespace Selvadex.Core.UI.Metadata.Formatting
{
    public class DateTimeFormatter : DefaultFormatter
    {
        public DateTimeFormatter(Boolean dateOnly = true, Boolean showMilliseconds = false)
        {
            DateOnly = dateOnly;
            ShowMilliseconds = showMilliseconds;
        }

        public Boolean DateOnly { get; set; }

        public Boolean ShowMilliseconds { get; set; }

        public override String Format(String format, Object arg, IFormatProvider formatProvider)
        {
            if (arg == null || arg is DBNull)
            {
                return null;
            }
            if (formatProvider == null)
            {
                formatProvider = Thread.CurrentThread.CurrentCulture;
            }
            if (DateOnly)
            {
                // This branch ignores both format and provider and uses the current culture's
                // short date pattern.
                return ((DateTime) arg).ToShortDateString();
            }
            // Without ShowMilliseconds, or when the provider offers no DateTimeFormatInfo, the
            // plain ToString path is used.
            var formatInfo = ShowMilliseconds
                                 ? (DateTimeFormatInfo) formatProvider.GetFormat(typeof (DateTimeFormatInfo))
                                 : null;
            if (formatInfo == null)
            {
                return ((DateTime) arg).ToString(format, formatProvider);
            }
            var pattern = String.Format("{0} {1}", formatInfo.ShortDatePattern, formatInfo.LongTimePattern);
            // Example: the pattern "dd.MM.yyyy HH:mm:ss" gets ".fff" inserted after its last "ss",
            // giving "dd.MM.yyyy HH:mm:ss.fff".
            int idx = pattern.LastIndexOf("ss", StringComparison.Ordinal);
            pattern = pattern.Insert(idx + 2, ".fff");
            return ((DateTime) arg).ToString(pattern, formatProvider);
        }
    }
}
