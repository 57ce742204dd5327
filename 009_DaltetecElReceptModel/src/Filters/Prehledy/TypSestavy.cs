namespace Daltetec.ElRecept.Model.Filters.Prehledy
{
    /// <summary>
    /// Typ sestavy
    /// </summary>
    public enum TypSestavy
    {
        /// <summary>
        /// Prehled vydeju
        /// </summary>
        PrehledVydeju,

        /// <summary>
        /// Prehled vydeju za lekare
        /// </summary>
        PrehledVydejuZaLekare,

        /// <summary>
        /// Prehled výdeju za lékárnu
        /// </summary>
        PrehledVydejuZaLekarnu,

        /// <summary>
        /// Prehled výdeju za pacienta
        /// </summary>
        PrehledVydejuZaPacienta,

        /// <summary>
        /// Prehled výdeju dle šarže
        /// </summary>
        PrehledVydejuDleSarze
    }
}
