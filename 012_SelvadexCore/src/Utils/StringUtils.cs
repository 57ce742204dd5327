/*
 * String extension helpers for trimming and padding to a length, null and empty conversions,
 * joining, space-separated attribute lists, capitalization, diacritic removal and case-insensitive
 * comparison. The Parse methods look a parser up in SimpleParsers.Parsers by exact target type and
 * forward to it, so only types registered there can be parsed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Globalization;
using Selvadex.Core.Strings;

namespace Selvadex.Core.Utils
{
    public static class StringUtils
    {
        public static string TrimEndToMaxLength(this string s, int maxLength, bool appendEllipsis = false)
        {
            // Strings already within maxLength come back unchanged, and so does null.
            if (s == null || s.Length <= maxLength)
                return s;

            if (appendEllipsis)
            {
                // Room is kept for the three dots; when none is left, the result is the dots cut
                // to the original maxLength, so maxLength 2 gives "..".
                maxLength -= 3;
                if (maxLength <= 0)
                    return TrimEndToMaxLength("...", maxLength + 3);
            }

            using (StringReader r = new StringReader(s))
            {
                char[] c = new char[maxLength];
                // Copies the first maxLength characters, so "abcdefgh" with maxLength 6 and an
                // ellipsis gives "abc...".
                r.ReadBlock(c, 0, maxLength);
                return appendEllipsis ? new string(c) + "..." : new string(c);
            }
        }

        public static string TrimToNull(this string s)
        {
            if (s == null)
                return null;

            s = s.Trim();

            // Whitespace-only input becomes null, as does null.
            return string.IsNullOrEmpty(s) ? null : s;
        }

        public static string NullToEmpty(this string s)
        {
            return s ?? "";
        }

        public static string ExtendToLengthRight(this string s, int length, char character = ' ')
        {
            // Null becomes length copies of the pad character; longer strings are never cut.
            if (s == null)
                return new string(character, length);

            StringBuilder sb = new StringBuilder(s);

            while (sb.Length < length)
                sb.Append(character);

            return sb.ToString();
        }

        public static string ExtendToLengthLeft(this string s, int length, char character = ' ')
        {
            if (s == null)
                return new string(character, length);

            StringBuilder sb = new StringBuilder(s);

            // Pads on the left, so "42" with length 5 and '0' gives "00042".
            while (sb.Length < length)
                sb.Insert(0, character);

            return sb.ToString();
        }

        public static string PrintArray<T>(ICollection<T> arrays)
        {
            if (arrays == null)
                return null;

            StringBuilder sb = new StringBuilder();

            foreach (T o in arrays)
            {
                if (sb.Length > 0)
                    sb.Append(", ");

                sb.Append(o);
            }

            return sb.ToString();
        }

        public static string PrintArray<T>(ICollection<T> arrays, ToStringDelegate<T> toStringHandler)
        {
            // arrays must not be null, unlike the overload above, which returns null for it.
            StringBuilder sb = new StringBuilder();

            foreach (T o in arrays)
            {
                if (sb.Length > 0)
                    sb.Append(", ");

                sb.Append(toStringHandler(o));
            }

            return sb.ToString();
        }

        public static string Join(string separator, params string[] values)
        {
            return Join(separator, (IEnumerable<string>)values);
        }

        public static string Join(string separator, int count, Func<int, string> valueDelegate)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < count; i++)
            {
                string value = valueDelegate(i);

                // A separator is written only when text is already present and the value is
                // non-empty, so empty or null values vanish without doubled separators: "a", "",
                // "b" joined with a comma give "a,b".
                if (sb.Length > 0 && !string.IsNullOrEmpty(value))
                {
                    sb.Append(separator);
                }

                sb.Append(value);
            }

            return sb.ToString();
        }

        public static string Join(string separator, IEnumerable<string> values)
        {
            StringBuilder sb = new StringBuilder();

            foreach (string value in values)
            {
                if (sb.Length > 0 && !string.IsNullOrEmpty(value))
                {
                    sb.Append(separator);
                }

                sb.Append(value);
            }

            return sb.ToString();
        }

        public delegate string ToStringDelegate<T>(T t);

        public static T Parse<T>(string s)
        {
            // Parse<int>(null) throws from Int32.Parse, while Parse<int?>(null) returns null
            // through NullableParser; an unregistered T throws KeyNotFoundException.
            return (T)SimpleParsers.Parsers[typeof(T)].Parse(s);
        }

        public static T Parse<T>(string s, IFormatProvider formatProvider)
        {
            return (T)SimpleParsers.Parsers[typeof(T)].Parse(s, formatProvider);
        }

        public static object Parse(string s, Type targetType)
        {
            return SimpleParsers.Parsers[targetType].Parse(s);
        }

        public static object Parse(string s, Type targetType, IFormatProvider formatProvider)
        {
            return SimpleParsers.Parsers[targetType].Parse(s, formatProvider);
        }

        public static string AddAttr(this string values, string attr, string separator = " ")
        {
            // Every character of separator splits, but the whole separator string joins, so "btn
            // active" with "large" gives "btn active large", and adding "btn" again leaves it
            // unchanged.
            List<string> valueList = new List<string>(values.Split(separator.ToCharArray()));

            if (!valueList.Contains(attr))
                valueList.Add(attr);

            return string.Join(separator, valueList);
        }

        public static string RemoveAttr(this string values, string attr, string separator = " ")
        {
            List<string> valueList = new List<string>(values.Split(separator.ToCharArray()));

            // List.Remove drops only the first occurrence, so a repeated attribute keeps its other
            // copies.
            valueList.Remove(attr);

            return string.Join(separator, valueList);
        }

        public static string ToString(this object o)
        {
            // Member-call syntax always binds to object's own ToString, so this null-returning
            // version is reached only as StringUtils.ToString(o).
            return o == null ? null : o.ToString();
        }

        /// <summary>
        /// Capitalizes the first letter of each word.
        /// </summary>
        public static string Capitalize(this string s)
        {
            if (s == null)
                return null;

            StringBuilder sb = new StringBuilder();

            // Splitting on single spaces keeps empty pieces, so runs of spaces survive: "hELLO
            // wORLD" gives "Hello  World"; case changes follow the current culture.
            string[] a = s.Split(new[] { ' ' });
            int i = 0;

            foreach (string s1 in a)
            {
                if (s1.Length > 0)
                {
                    sb.Append(Char.ToUpper(s1[0]));
                }

                if (s1.Length > 1)
                {
                    sb.Append(s1.Substring(1).ToLower());
                }

                if (++i < a.Length)
                    sb.Append(' ');
            }

            return sb.ToString();
        }

        public static string RemoveDiacritics(this string s)
        {
            if (s == null)
                return null;

            // FormD splits an accented letter into its base letter and a combining mark, and the
            // marks are then dropped, so "café" becomes "cafe"; the result stays decomposed.
            s = s.Normalize(NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < s.Length; i++)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(s[i]) != UnicodeCategory.NonSpacingMark)
                    sb.Append(s[i]);
            }

            return sb.ToString();
        }

        public static bool EqualsCaseInsensitive(string a, string b)
        {
            // The same text, two nulls included, matches at once; otherwise the uppercased forms
            // are compared under the current culture.
            if (a == b)
                return true;

            if (a == null || b == null)
                return false;

            return a.ToUpper().Equals(b.ToUpper());
        }
    }
}
