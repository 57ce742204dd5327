/*
 * Extension helpers for DateTime: seconds since the Unix epoch, and conversion to local time that
 * passes a null through.
 */
using System;

namespace Selvadex.Core.Utils
{
    public static class DateTimeUtils
    {
        public static int ToUnixUTC(this DateTime dateTime)
        {
            // Only Local values are shifted; Utc and Unspecified values are taken as UTC, and the
            // int cast drops fractional seconds.
            if (dateTime.Kind == DateTimeKind.Local)
                dateTime = dateTime.ToUniversalTime();
            DateTime d = new DateTime(1970, 1, 1);
            TimeSpan ts = dateTime.Subtract(d);
            return (int)ts.TotalSeconds;
        }

        public static DateTime? ToLocalTime(this DateTime? dateTime)
        {
            return dateTime == null ? (DateTime?) null : dateTime.Value.ToLocalTime();
        }
    }
}
