/*
 * Declares the pharmacist-side service. Sign-in takes the same arguments as the prescriber's:
 * username, password, certificate issuer OU and validity date. Workplace, prescription, dispense
 * and print data are then read by string ID. It has no search or creation, but ZmenitStavPredpisu
 * sets a prescription's state to a StavReceptuEnum value.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using Selvadex.Core.Assertion.Attributes;
using Daltetec.ElRecept.Model.Security;
using Daltetec.ElRecept.Model.Subjekty;
using Daltetec.ElRecept.Model.Filters.Recepty;
using Daltetec.ElRecept.Model.Recepty;
using Daltetec.ElRecept.Model.Prehledy;
using Selvadex.Core.Logging.Attributes;
using System.Web;

namespace Daltetec.ElRecept.Model.Wsc
{
    public interface ILekarnikWsc
    {
        Daltetec.ElRecept.Model.Security.UzivatelLekarnik Prihlasit(string userName, string password, string certIssuerOu, System.DateTime certValidityTo);

        Daltetec.ElRecept.Model.Security.UzivatelLekarnik NacistDataLekarnika(string userName);

        Daltetec.ElRecept.Model.Subjekty.Subjekt NacistDataPracoviste(string idPracoviste);

        Predpis NacistPredpis(string receptID);

        Vydej NacistVydej(string vydejID);

        void ZmenitStavPredpisu(string receptID, StavReceptuEnum stavReceptu);

        byte[] NacistTiskPredpisu(string receptID);

        void AppPing(string url = null);
    }
}
