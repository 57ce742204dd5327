/*
 * Declares the ministry service. Sign-in takes only a session ID, not credentials and certificate
 * data. The two overview reads share one filter type and the same paging and sort arguments, and
 * both return ZakladniPrehled rows paired with a long.
 */
using System;
using Daltetec.ElRecept.Model.Security;
using Daltetec.ElRecept.Model.Recepty;
using System.ComponentModel;
using Selvadex.Core.Logging.Attributes;
using Daltetec.ElRecept.Model.Prehledy;
using Daltetec.ElRecept.Model.Filters.Recepty;
using Daltetec.ElRecept.Model.Filters.Prehledy;
using Daltetec.ElRecept.Model.Admin;
using System.Web;
using Daltetec.ElRecept.Model.Filters.Admin;
using System.Security.Cryptography.X509Certificates;
using Selvadex.Core.Assertion.Attributes;

namespace Daltetec.ElRecept.Model.Wsc
{
    public interface IMinisterstvoWsc
    {
        UzivatelMinisterstvo Prihlasit(string sessionId);

        Tuple<ZakladniPrehled[], long> NacistPrehledVydeju(MinisterstvoPrehledFilter filter, long firstRow, int pageSize, string sortExpression, ListSortDirection sortDirection);

        Tuple<ZakladniPrehled[], long> NacistPrehledPredpisu(MinisterstvoPrehledFilter filter, long firstRow, int pageSize, string sortExpression, ListSortDirection sortDirection);

        /// <summary>
        /// The log read has no firstRow argument. It takes a page size and an optional upper time
        /// bound, datumCasDo, and it includes dispenses only when vcetneVydeju is true.
        /// </summary>
        Tuple<AplikacniLog[], long> NacistLog(LogFilter filter, int pageSize, DateTime? datumCasDo = null, bool vcetneVydeju = false);

        ZkontrolovatNotifikaciVysledek ZkontrolovatNotifikaci(String idPredpisu, String kontakt);
    }
}
