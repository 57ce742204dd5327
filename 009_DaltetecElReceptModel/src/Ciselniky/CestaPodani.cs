/*
 * A code-list record that adds nothing to the code and name it inherits.
 */
using System;

namespace Daltetec.ElRecept.Model.Ciselniky
{
    /// <summary>
    /// Cesta podání.
    /// </summary>
    [Serializable]
    public class CestaPodani : Ciselnik
    {
        public CestaPodani() { }

        public CestaPodani(string kod, string nazev) : base(kod, nazev) { }
    }
}
