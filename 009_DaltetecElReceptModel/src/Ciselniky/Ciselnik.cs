/*
 * Base of code-list records: a code and a name, set by the two-argument constructor or later
 * through the properties.
 */
using System;

namespace Daltetec.ElRecept.Model.Ciselniky
{
    /// <summary>
    /// Záznam číselníku.
    /// </summary>
    [Serializable]
    public abstract class Ciselnik
    {
        protected Ciselnik() { }

        protected Ciselnik(string kod, string nazev)
        {
            Kod = kod;
            Nazev = nazev;
        }

        public string Kod { get; set; }

        public string Nazev { get; set; }
    }
}
