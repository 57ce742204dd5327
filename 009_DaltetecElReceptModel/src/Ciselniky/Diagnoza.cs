/*
 * Another code-list record kind with only the inherited code and name.
 */
using System;

namespace Daltetec.ElRecept.Model.Ciselniky
{
    /// <summary>
    /// Diagnóza.
    /// </summary>
    [Serializable]
    public class Diagnoza : Ciselnik
    {
        public Diagnoza() { }

        public Diagnoza(string kod, string nazev) : base(kod, nazev) { }
    }
}
