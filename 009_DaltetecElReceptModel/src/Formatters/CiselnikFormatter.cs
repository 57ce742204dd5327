/*
 * Turns a Ciselnik into the display text "Kod / Nazev"; for example, code "A1" and name "Test"
 * give "A1 / Test". A null argument yields null.
 */
using System;
using Selvadex.Core.UI.Metadata.Formatting;
using Daltetec.ElRecept.Model.Ciselniky;

namespace Daltetec.ElRecept.Model.Formatters
{
    public class CiselnikFormatter : IMemberFormatter
    {
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg == null)
                return null;

            Ciselnik ciselnik = (Ciselnik)arg;

            return ciselnik.Kod + " / " + ciselnik.Nazev;
        }

        public object Parse(Type targetType, string format, string arg, IFormatProvider formatProvider)
        {
            throw new NotImplementedException();
        }
    }
}
