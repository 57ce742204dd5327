using System;
using System.Collections.Generic;
using System.Web;
using Daltetec.ElRecept.Model.Ciselniky;

namespace Daltetec.ElRecept.Model.Caching
{
    /// <summary>
    /// Poskytuje cache pro ciselniky.
    /// </summary>
    public interface ICiselnikyCacheProvider
    {
        /// <summary>
        /// Vrací všechny záznamy ciselniku.
        /// </summary>
        /// <param name="ciselnikType">Typ cisenliku.</param>
        /// <returns>Vrácené záznamy ciselniku.</returns>
        IList<Ciselnik> LoadAll(Type ciselnikType);

        /// <summary>
        /// Vrací podobny zaznam ciselniku.
        /// </summary>
        /// <param name="ciselnikType">Typ ciselniku.</param>
        /// <param name="value">Zadaný text.</param>
        /// <returns>Vracene zaznamy ciselniku.</returns>
        IList<Ciselnik> Lookup(Type ciselnikType, string value);

        /// <summary>
        /// Načte ciselnik do cache, pokud není načten.
        /// </summary>
        /// <param name="ciselnikType">Typ ciselniku.</param>
        /// <param name="version">Verze ciselniku, pokud je null, aktualizuje ciselnik.</param>
        /// <param name="httpContext">HTTP kontext.</param>
        void Ensure(Type ciselnikType, string version = null, HttpContextBase httpContext = null);
        
        /// <summary>
        /// Pokud je to nutne, aktualizuje ciselniky.
        /// </summary>
        /// <param name="httpContext">HTTP kontext.</param>
        void EnsureAll(HttpContextBase httpContext = null);
    }
}
