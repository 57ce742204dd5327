using System;
using Selvadex.Core.Logging.Attributes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Daltetec.ElRecept.Model.Ciselniky
{
    /// <summary>
    /// Léčivý přípravek
    /// </summary>
    [Serializable]
    public class LecivyPripravek : Ciselnik
    {
        /// <summary>
        /// Léčiva pro léčebné použití konopí
        /// </summary>
        public const string LPO_KONOPI = "KON";

        /// <summary>
        /// Initializes a new instance of the <see cref="LecivyPripravek"/> class.
        /// </summary>
        public LecivyPripravek() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="LecivyPripravek"/> class.
        /// </summary>
        /// <param name="kod">Kód léčivého přípravku.</param>
        /// <param name="nazev">Název léčivého přípravku.</param>
        /// <param name="sila">Síla specifického léčivého přípravku.</param>
        /// <param name="forma">Lékové formy</param>
        /// <param name="baleni">Balení léčivého přípravku.</param>
        /// <param name="cestaPodani">Cesta podání specifického léčivého přípravku.</param>
        /// <param name="atc">Kód ATC</param>
        /// <param name="obchodovan">Specifické léčivý přípravek se obchoduje.</param>
        /// <param name="hrazeny">Specifické léčivý přípravek je hrazený.</param>
        /// <param name="lpo">Kód léčivého přípravku.</param>
        public LecivyPripravek(
            string kod,
            string nazev,
// ReSharper disable once InconsistentNaming
            string sila,
            string forma,
            string baleni,
            string cestaPodani,
// ReSharper disable once InconsistentNaming
            string atc,
            bool obchodovan,
            bool hrazeny,
            string lpo = null)
            : base(kod, nazev)
        {
            Sila = sila;
            Forma = forma;
            Baleni = baleni;
            CestaPodani = cestaPodani;
            ATC = atc;
            Obchodovan = obchodovan;
            Hrazeny = hrazeny;
            LPO = lpo;
        }

        /// <summary>
        /// Gets or sets ATC kód.
        /// </summary>
        /// <value>
        /// ATC kód.
        /// </value>
        public string ATC { get; set; }

        /// <summary>
        /// Gets or sets léková forma.
        /// </summary>
        /// <value>
        /// Léková forma.
        /// </value>
        public string Forma { get; set; }

        /// <summary>
        /// Gets or sets balení.
        /// </summary>
        /// <value>
        /// Balení.
        /// </value>
        public string Baleni { get; set; }

        /// <summary>
        /// Gets or sets cesta podání.
        /// </summary>
        /// <value>
        /// Cesta podání.
        /// </value>
        public string CestaPodani { get; set; }

        /// <summary>
        /// Gets or sets síla.
        /// </summary>
        /// <value>
        /// Síla.
        /// </value>
        public string Sila { get; set; }

        /// <summary>
        /// Gets or sets příznak léčivého přípravku se obchoduje.
        /// </summary>
        /// <value>
        /// Příznak léčivého přípravku se obchoduje.
        /// </value>
        public bool Obchodovan { get; set; }

        /// <summary>
        /// Gets or sets příznak léčivého přípravku je hrazený.
        /// </summary>
        /// <value>
        /// Příznak léčivého přípravku je hrazený.
        /// </value>
        public bool Hrazeny { get; set; }

        /// <summary>
        /// Gets or sets kód léčivého přípravku.
        /// </summary>
        /// <value>
        /// Kód léčivého přípravku.
        /// </value>
        public string LPO { get; set; }
    }
}
