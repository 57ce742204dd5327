/*
 * Declares a session-based dispensing flow for pharmacists. ZahajitVydej returns a session ID
 * through its out parameter. Every later call except ZalozitVydejPodpis takes that ID, and
 * PrerusitVydej takes it to abort. Input fields are read for a given stat value, then sent back as
 * InputField arrays to load patient and prescription data.
 */
using Selvadex.Core.Logging.Attributes;
using System.Security.Cryptography.X509Certificates;

namespace Daltetec.ElRecept.Model.Wsc.eHealth
{
    public enum InputFieldScope { Pacient, Predpis }

	public interface ILekarnikWsc
	{
        string[] ZahajitVydej(out string sessionID);

        void PrerusitVydej(string sessionID);

        Fields NacistVstupniPole(string sessionID, string stat);

        Daltetec.ElRecept.Model.Subjekty.Pacient NacistDetailPacienta(string sessionID, InputField[] pole);

        Daltetec.ElRecept.Model.Recepty.Predpis[] NacistSeznamPredpisu(string sessionID, InputField[] pole);

        Daltetec.ElRecept.Model.Recepty.Predpis NacistDetailPredpisu(string sessionID, string idlp, string hcId, string repositoryID, InputField[] pole);

        byte[] NacistTiskPredpisu(string sessionID, string idlp, string hcId, string repositoryID, InputField[] pole);

        /// <summary>
        /// ZalozitVydejRequest returns bytes, and ZalozitVydejPodpis takes request bytes with
        /// signature and certificate data. This is a signed path beside the unsigned ZalozitVydej,
        /// which takes the same arguments as this method.
        /// </summary>
        byte[] ZalozitVydejRequest(string sessionID, string idlp, string hcId, string repositoryID,
            string pacientIdentifikator, string pacientIdentifikatorRoot,
            InputField[] pole, Daltetec.ElRecept.Model.Subjekty.Lekarnik lekarnik,
            Recepty.VydanyLecivyPripravek vlp);

        void ZalozitVydejPodpis(byte[] requestData, byte[] signatureValue, [NoLog] byte[] x509CertificateData, X509Certificate2 dummyCertificate);

        void ZalozitVydej(string sessionID, string idlp, string hcId, string repositoryID,
            string pacientIdentifikator, string pacientIdentifikatorRoot,
            InputField[] pole, Daltetec.ElRecept.Model.Subjekty.Lekarnik lekarnik,
            Recepty.VydanyLecivyPripravek vlp);
    }

}
