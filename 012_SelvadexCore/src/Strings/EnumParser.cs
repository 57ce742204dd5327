/*
 * Turns strings into values of EnumType with Enum.Parse, which is case-sensitive and accepts
 * member names or numeric text.
 */
using System;

namespace Selvadex.Core.Strings
{
    public class EnumParser : ISimpleParser
    {
        public EnumParser(Type enumType)
        {
            this.EnumType = enumType;
        }

        public Type EnumType { get; set; }

        public object Parse(string s)
        {
            return Enum.Parse(EnumType, s);
        }

        public object Parse(string s, IFormatProvider formatProvider)
        {
            // The format provider is ignored.
            return Enum.Parse(EnumType, s);
        }
    }
}
