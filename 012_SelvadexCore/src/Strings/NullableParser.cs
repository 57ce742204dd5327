/*
 * Wraps another parser so a null input gives null without reaching it, which SimpleParsers uses
 * for nullable value types; an empty string is not null and still goes to the wrapped parser,
 * which may reject it.
 */
using System;

namespace Selvadex.Core.Strings
{
    public class NullableParser : ISimpleParser
    {
        private readonly ISimpleParser simpleParser;

        #region Implementation of ISimpleParser

        public NullableParser(ISimpleParser simpleParser)
        {
            this.simpleParser = simpleParser;
        }

        public object Parse(string s)
        {
            return s == null ? null : this.simpleParser.Parse(s);
        }

        public object Parse(string s, IFormatProvider formatProvider)
        {
            return s == null ? null : this.simpleParser.Parse(s, formatProvider);
        }

        #endregion
    }
}
