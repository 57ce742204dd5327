namespace Daltetec.ElRecept.Model
{
    /// <summary>
    /// Rozlisovani url.
    /// </summary>
    public interface IUrlResolver
    {
        /// <summary>
        /// Metoda resolveUrl nahradi v zadané adrese relativní cestu aplikace
        /// prefixem odpovídajícím umístění aplikace. 
        /// </summary>
        /// <remarks>
        /// Cesta v appPath je prohledávána za syntaxe "~\" pro relativní
        /// cestu k umístění aplikace. Je tedy vhodné do delegátu zavést
        /// prefix konstantu v podobě "~\". 
        /// </remarks>
        /// <param name="appPath">Adresa pro překlad.</param>
        /// <returns>Výsledek konverze.</returns>
        string ResolveUrl(string appPath);

        /// <summary>
        /// Metoda vygeneruje url pro zadany kontroller, action a s volitelnymi parametry.
        /// </summary>
        /// <param name="controller">Kontroller</param>
        /// <param name="action">Akce</param>
        /// <param name="routeValues">Parametry cesty.</param>
        /// <returns>Url</returns>
        string ActionUrl(string controller, string action, object routeValues);
    }
}
