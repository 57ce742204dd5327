using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using Selvadex.Core.Logging.Attributes;

namespace Daltetec.ElRecept.Model.Ciselniky
{
    /// <summary>
    /// Odbornost.
    /// </summary>
    [Serializable]
    public class Odbornost : Ciselnik
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="Odbornost"/> class.
        /// </summary>
        public Odbornost() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Odbornost"/> class.
        /// </summary>
        /// <param name="kod">Kód odbornosti.</param>
        /// <param name="nazev">Název odbornosti.</param>
        public Odbornost(string kod, string nazev) : base(kod, nazev) { }
    }
}
