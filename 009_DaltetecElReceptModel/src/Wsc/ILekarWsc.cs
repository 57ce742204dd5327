/*
 * Declares the prescriber-side service: sign-in and profile reads, workplace lookups, paged
 * prescription search, reads of single prescriptions, dispenses and prints, and creation and
 * cancellation. Creating a prescription takes two calls. VytvoritReceptRequest turns a Predpis
 * into bytes, then VytvoritRecept submits data bytes with a separate signature value and
 * certificate bytes.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using Selvadex.Core.Assertion.Attributes;
using Daltetec.ElRecept.Model.Security;
using Daltetec.ElRecept.Model.Subjekty;
using Daltetec.ElRecept.Model.Filters.Recepty;
using Daltetec.ElRecept.Model.Recepty;
using Selvadex.Core.Logging.Attributes;
using System.Web;
using System.ComponentModel;

namespace Daltetec.ElRecept.Model.Wsc
{
    public interface ILekarWsc
    {
        Daltetec.ElRecept.Model.Security.UzivatelLekar Prihlasit(string userName, string password, string certIssuerOu, System.DateTime certValidityTo);

        Daltetec.ElRecept.Model.Security.UzivatelLekar NacistDataLekare(string userName);

        Daltetec.ElRecept.Model.Subjekty.Subjekt NacistDataPracoviste(string idPracoviste);

        string[] NacistSeznamPracovist(string idSubjektu);

        Tuple<Predpis[], long> NacistPredpisy(ReceptFilter filter, long firstRow, int pageSize, string sortExpression, ListSortDirection sortDirection);

        Predpis NacistPredpis(string receptID);

        Vydej NacistVydej(string vydejID);

        byte[] NacistTiskPredpisu(string receptID);

        byte[] VytvoritReceptRequest(Predpis predpis);

        VytvoritReceptResult VytvoritRecept(byte[] predpisData, byte[] signatureValue, byte[] x509CertificateData, X509Certificate2 dummyCertificate);

        /// <summary>
        /// autorizacniID defaults to null, so a cancellation can pass only the ID, date and reason.
        /// </summary>
        void ZrusitPredpis(string predpisID, DateTime datumZruseni, string duvodZruseni, string autorizacniID = null);

        void AppPing(string url = null);
    }
}
