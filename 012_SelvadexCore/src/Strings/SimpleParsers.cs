/*
 * Keeps a registry that maps an exact Type to a parser turning a string into a boxed value of that
 * type, and the static constructor fills it once. Each parser class forwards to its type's own
 * Parse method, so format, overflow and null failures surface as that method's exceptions.
 * Nullable value types get the same parsers wrapped in NullableParser. StringUtils.Parse looks
 * parsers up here.
 */
using System;
using System.Collections.Generic;

namespace Selvadex.Core.Strings
{
	public static class SimpleParsers
	{
	    /// <summary>
	    /// Keys match exactly, so int and int? are separate entries, and a type not added here,
	    /// such as an enum, makes an indexer lookup throw KeyNotFoundException. The dictionary
	    /// stays mutable, so other code can add parsers.
	    /// </summary>
	    public static readonly IDictionary<Type, ISimpleParser> Parsers;

        static SimpleParsers()
        {
            Parsers = new Dictionary<Type, ISimpleParser>();
            Parsers = new Dictionary<Type, ISimpleParser>();
            // Thirteen basic types are added here, String among them; String needs no nullable
            // entry because StringParser already passes null through.
            Parsers.Add(typeof (Byte), new ByteParser());
            Parsers.Add(typeof (Int16), new ShortParser());
            Parsers.Add(typeof (Int32), new IntParser());
            Parsers.Add(typeof (Int64), new LongParser());
            Parsers.Add(typeof (float), new FloatParser());
            Parsers.Add(typeof (Double), new DoubleParser());
            Parsers.Add(typeof (Decimal), new DecimalParser());
            Parsers.Add(typeof (Boolean), new BoolParser());
            Parsers.Add(typeof (DateTime), new DateTimeParser());
            Parsers.Add(typeof (TimeSpan), new TimeSpanParser());
            Parsers.Add(typeof (Char), new CharParser());
            Parsers.Add(typeof (String), new StringParser());
            Parsers.Add(typeof (Guid), new GuidParser());

            // Each of the twelve value types above gets a nullable key whose parser is a fresh
            // instance wrapped in NullableParser.
            Parsers.Add(typeof (Byte?), new NullableParser(new ByteParser()));
            Parsers.Add(typeof (Int16?), new NullableParser(new ShortParser()));
            Parsers.Add(typeof (Int32?), new NullableParser(new IntParser()));
            Parsers.Add(typeof (Int64?), new NullableParser(new LongParser()));
            Parsers.Add(typeof (float?), new NullableParser(new FloatParser()));
            Parsers.Add(typeof (Double?), new NullableParser(new DoubleParser()));
            Parsers.Add(typeof (Decimal?), new NullableParser(new DecimalParser()));
            Parsers.Add(typeof (Boolean?), new NullableParser(new BoolParser()));
            Parsers.Add(typeof (DateTime?), new NullableParser(new DateTimeParser()));
            Parsers.Add(typeof (TimeSpan?), new NullableParser(new TimeSpanParser()));
            Parsers.Add(typeof (Char?), new NullableParser(new CharParser()));
            Parsers.Add(typeof (Guid?), new NullableParser(new GuidParser()));
        }
	}

	public class CharParser : ISimpleParser
	{
		#region Implementation of ISimpleParser

		public object Parse(string s)
		{
			// Char.Parse needs exactly one character, so "a" works while "" or "ab" throws
			// FormatException; the provider is ignored.
			return Char.Parse(s);
		}

		public object Parse(string s, IFormatProvider formatProvider)
		{
			return Char.Parse(s);
		}

		#endregion
	}

	public class ByteParser : ISimpleParser
	{
		#region Implementation of ISimpleParser

		public object Parse(string s)
		{
			// A value outside 0..255, such as "256", throws OverflowException; without a provider
			// the current culture applies.
			return Byte.Parse(s);
		}

        public object Parse(string s, IFormatProvider formatProvider)
        {
            return Byte.Parse(s, formatProvider);
        }

		#endregion
	}

    public class ShortParser : ISimpleParser
    {
		#region Implementation of ISimpleParser

        public object Parse(string s)
        {
            return Int16.Parse(s);
        }

        public object Parse(string s, IFormatProvider formatProvider)
        {
            return Int16.Parse(s, formatProvider);
        }

        #endregion
    }

	public class IntParser : ISimpleParser
	{
		#region Implementation of ISimpleParser

		public object Parse(string s)
		{
			// The default integer style allows surrounding whitespace and a leading sign but no
			// thousands separators, so "1,000" throws FormatException.
			return Int32.Parse(s);
		}

		public object Parse(string s, IFormatProvider formatProvider)
		{
			return Int32.Parse(s, formatProvider);
		}

		#endregion
	}

    public class LongParser : ISimpleParser
    {
		#region Implementation of ISimpleParser

        public object Parse(string s)
        {
            return Int64.Parse(s);
        }

        public object Parse(string s, IFormatProvider formatProvider)
        {
            return Int64.Parse(s, formatProvider);
        }

        #endregion
    }

    public class BoolParser : ISimpleParser
    {
        #region Implementation of ISimpleParser

        public object Parse(string s)
        {
            // Boolean.Parse accepts "true" or "false" in any letter case with surrounding
            // whitespace; anything else, "1" included, throws FormatException, and the provider is
            // ignored.
            return Boolean.Parse(s);
        }

        public object Parse(string s, IFormatProvider formatProvider)
        {
            return Boolean.Parse(s);
        }

        #endregion
    }

    public class FloatParser : ISimpleParser
    {
		#region Implementation of ISimpleParser

        public object Parse(string s)
        {
            return Single.Parse(s);
        }

        public object Parse(string s, IFormatProvider formatProvider)
        {
            return Single.Parse(s, formatProvider);
        }

        #endregion
    }

    public class DoubleParser : ISimpleParser
    {
		#region Implementation of ISimpleParser

        public object Parse(string s)
        {
            // Without a provider the current culture decides the decimal and group separators, so
            // the same text such as "1.5" can give a different value or fail under another
            // culture.
            return Double.Parse(s);
        }

        public object Parse(string s, IFormatProvider formatProvider)
        {
            return Double.Parse(s, formatProvider);
        }

        #endregion
    }

    public class DecimalParser : ISimpleParser
    {
		#region Implementation of ISimpleParser

        public object Parse(string s)
        {
            return Decimal.Parse(s);
        }

        public object Parse(string s, IFormatProvider formatProvider)
        {
            return Decimal.Parse(s, formatProvider);
        }

        #endregion
    }

    public class DateTimeParser : ISimpleParser
    {
		#region Implementation of ISimpleParser

        public object Parse(string s)
        {
            // Without a provider, day and month order and the other date patterns follow the
            // current culture.
            return DateTime.Parse(s);
        }

        public object Parse(string s, IFormatProvider formatProvider)
        {
            return DateTime.Parse(s, formatProvider);
        }

        #endregion
    }

    public class TimeSpanParser : ISimpleParser
    {
		#region Implementation of ISimpleParser

        public object Parse(string s)
        {
            // TimeSpan.Parse expects a form such as d.hh:mm:ss, so "1.02:30:00" is one day, two
            // hours and thirty minutes.
            return TimeSpan.Parse(s);
        }

        public object Parse(string s, IFormatProvider formatProvider)
        {
            return TimeSpan.Parse(s, formatProvider);
        }

        #endregion
    }

    public class StringParser : ISimpleParser
    {
		#region Implementation of ISimpleParser

        public object Parse(string s)
        {
            // Returns the input as it is, null included.
            return s;
        }

        public object Parse(string s, IFormatProvider formatProvider)
        {
            return s;
        }

        #endregion
    }

    public class GuidParser : ISimpleParser
    {
		#region Implementation of ISimpleParser

        public object Parse(string s)
        {
            // Guid.Parse accepts the usual hex layouts, with or without hyphens and braces; the
            // provider is ignored, and other text throws FormatException.
            return Guid.Parse(s);
        }

        public object Parse(string s, IFormatProvider formatProvider)
        {
            return Guid.Parse(s);
        }

        #endregion
    }
}
