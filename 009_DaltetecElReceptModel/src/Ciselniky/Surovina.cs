using System;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;
using Daltetec.ElRecept.Model.Security;

namespace Daltetec.ElRecept.Model.Ciselniky
{
    /// <summary>
    /// Surovina
    /// </summary>
    [Serializable]
    public class Surovina: Ciselnik
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Surovina"/> class.
        /// </summary>
        public Surovina() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Surovina"/> class.
        /// </summary>
        /// <param name="kod">Kód suroviny.</param>
        /// <param name="nazev">Název suroviny.</param>
        /// <param name="lpo">Kód léčivého přípravku.</param>
        public Surovina(string kod, string nazev, string lpo = null) : base(kod, nazev) { LPO = lpo; }

        /// <summary>
        /// Gets or sets code of LPO.
        /// </summary>
        /// <value>
        /// Code of LPO.
        /// </value>
        public string LPO { get; set; }
    }
}
