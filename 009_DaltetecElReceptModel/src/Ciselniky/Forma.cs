/*
 * A code-list record that adds a nullable JeKonopi flag, so an unset value stays distinct from
 * false.
 */
using System;

namespace Daltetec.ElRecept.Model.Ciselniky
{
    /// <summary>
    /// Léková forma.
    /// </summary>
    [Serializable]
    public class Forma : Ciselnik
    {
        public Forma() { }

        public Forma(string kod, string nazev) : base(kod, nazev) { }

        public bool? JeKonopi { get; set; }
    }
}
