/*
 * Declares the patient service. Identification from a UzivatelPacient returns a string, and
 * prescriptions are read either paged or by ID. Prints come per prescription or as one statement
 * built from a filter. Mobile sign-in settings are read and saved as a NastaveniPacienta keyed by
 * the same patient ID string.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using Selvadex.Core.Assertion.Attributes;
using Daltetec.ElRecept.Model.Recepty;
using Daltetec.ElRecept.Model.Security;
using Daltetec.ElRecept.Model.Filters.Recepty;
using System.ComponentModel;
using System.Web;
using Selvadex.Core.Logging.Attributes;

namespace Daltetec.ElRecept.Model.Wsc
{
    public interface IPacientWsc
    {
        string ZtotoznitPacienta(UzivatelPacient uzivatel);

        Tuple<Predpis[], long> NacistPredpisy(ReceptFilter filter, long firstRow, int pageSize, string sortExpression, ListSortDirection sortDirection);

        Predpis NacistPredpis(string receptID);

        byte[] NacistTiskPredpisu(string receptID);

        byte[] NacistTiskVypisu(ReceptFilter filter);

        Vydej NacistVydej(string vydejID);

        NastaveniPacienta NacistMobilPrihlaseni(string idPacienta);

        void UlozitMobilPrihlaseni(string idPacienta, NastaveniPacienta nastaveniPacienta);

        void AppPing(string url = null);
    }
}
