using Daltetec.ElRecept.Model.EI;
using System.Web;
using Selvadex.Core.Assertion.Attributes;

namespace Daltetec.ElRecept.Model.Wsc
{
    public interface IExterniIdentityWsc
    {
        /// <summary>
        /// Načte seznam externích identit ze seznamu.
        /// </summary>
        Osoba[] NacistOsoby(HttpContext httpContext = null, bool onlyFromCache = false);

        /// <summary>
        /// Načte detail externí identity z dataprovideru.
        /// </summary>
        Osoba[] NacistOsobyProPacienta(string idPacienta);

        /// <summary>
        /// Načte detail externí identity z dataprovideru.
        /// </summary>
        Osoba[] NacistOsobyProPacientaCached(string idPacienta, HttpContext httpContext = null, string sessionId = null);

        Osoba[] VyhledatOsoby(string filter);

    }
}
