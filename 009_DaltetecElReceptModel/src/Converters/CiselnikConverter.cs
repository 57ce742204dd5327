/*
 * Converts between a code-list record and its code string for the record type given at
 * construction, resolving codes against the code-list cache.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Daltetec.ElRecept.Model.Caching;
using Daltetec.ElRecept.Model.Ciselniky;

namespace Daltetec.ElRecept.Model.Converters
{
    /// <summary>
    /// Převádí záznam číselníku na jeho kód a kód na záznam z cache číselníků.
    /// </summary>
    public class CiselnikConverter : TypeConverter
    {
        private readonly Type ciselnikType;

        public CiselnikConverter(Type ciselnikType)
        {
            this.ciselnikType = ciselnikType;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var kod = value as string;
            // Null, non-string or empty input yields null without touching the cache.
            if (string.IsNullOrEmpty(kod))
            {
                return null;
            }
            // Matching on Kod is exact and case-sensitive; the first match wins, and an unknown
            // code yields null.
            return CacheProviders.CiselnikyCacheProvider.LoadAll(ciselnikType).FirstOrDefault(c => c.Kod == kod);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Returns the code whatever destinationType is asked for; a value that is not a record
            // gives null.
            return (value as Ciselnik)?.Kod;
        }
    }
}
