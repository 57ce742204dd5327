/*
 * Declares the police service, which signs in with username, password, certificate issuer OU and
 * validity date, like the prescriber and pharmacist services. Searches are paged with firstRow and
 * pageSize and sorted by an expression and a direction. Patient identification here starts from a
 * PacientFilter and yields a string.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using Selvadex.Core.Assertion.Attributes;
using Daltetec.ElRecept.Model.Filters.Prehledy;
using Daltetec.ElRecept.Model.Filters.Recepty;
using Daltetec.ElRecept.Model.Prehledy;
using Daltetec.ElRecept.Model.Recepty;
using Daltetec.ElRecept.Model.Security;
using Daltetec.ElRecept.Model.Subjekty;
using System.ComponentModel;
using Selvadex.Core.Logging.Attributes;
using System.Web;

namespace Daltetec.ElRecept.Model.Wsc
{
    public interface IPolicieWsc
    {
        UzivatelPolicie Prihlasit(string userName, string password, string certIssuerOu, DateTime certValidityTo);

        UzivatelPolicie NacistDataUzivatele(string userName);

        Subjekt NacistDataPracoviste(string idPracoviste);

        Tuple<PrehledZaPacienta[], long> NacistPrehledVydeju(PoliciePrehledFilter filter, long firstRow, int pageSize, string sortExpression, ListSortDirection sortDirection);

        /// <summary>
        /// Has exactly the same parameters and result type as NacistPrehledVydeju, so callers
        /// choose between the two by name alone.
        /// </summary>
        Tuple<PrehledZaPacienta[], long> NacistSeznamVydeju(PoliciePrehledFilter filter, long firstRow, int pageSize, string sortExpression, ListSortDirection sortDirection);

        Tuple<Predpis[], long> NacistPrehledPredpisu(ReceptFilter filter, long firstRow, int pageSize, string sortExpression, ListSortDirection sortDirection);

        Predpis NacistPredpis(String receptID);

        string ZtotoznitPacienta(PacientFilter pacient);

        void AppPing(string url = null);
    }
}
