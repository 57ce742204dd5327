/*
 * Handles a signing request end to end: it checks the request GUID, decodes the data the user will
 * see, finds the signer's certificates in the current user's personal store and signs the
 * request's Digest with the chosen one. The three Podepsat* entry points differ only in how they
 * decode the displayed data and which window they open, and each passes that window to Podepsat as
 * a ShowSignatureRequest. Podepsat first offers the certificate remembered for the signer in
 * Options.LastCertificates. Otherwise it uses the user's pick from the system certificate dialog,
 * and it shows the request window before signing. A cancellation at any step returns an empty
 * ResponseData instead of throwing.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Newtonsoft.Json;
using Selvadex.Core.Cryptography;
using Selvadex.Core.Utils;
using Daltetec.ElRecept.Business.Signer;
using Daltetec.ElRecept.Business.Signer.Model;
using Daltetec.ElRecept.Model.Recepty;
using Daltetec.ElRecept.Signer.Initialization;
using Daltetec.ElRecept.Signer.Server;
using Daltetec.ElRecept.Signer.Windows;

using Res = Daltetec.ElRecept.Business.Signer.Resources.Common;

namespace Daltetec.ElRecept.Signer.Business
{
    /// <summary>
    /// Podepisování požadavků: zobrazí data k podpisu, vybere certifikát podepisujícího a podepíše Digest.
    /// </summary>
    public class SignatureManager
    {
        /// <summary>
        /// GetKeyAlgorithm returns the key algorithm as an OID string, so Sign compares it with
        /// this RSA OID rather than with a name.
        /// </summary>
        private const string RsaKeyAlgorithm = "1.2.840.113549.1.1.1";

        /// <summary>
        /// Shows the request window for a certificate; only a true result lets signing go on, and
        /// the out value says whether the user kept that certificate.
        /// </summary>
        private delegate bool? ShowSignatureRequest(X509Certificate2 certificate, out bool pouzitPrednastavenyCertifikat);

        /// <summary>
        /// Služba Sign, ze které požadavek přišel; null u demo požadavku.
        /// </summary>
        private readonly WebSocketBehavior owner;

        public SignatureManager(WebSocketBehavior owner)
        {
            // A null owner marks a demo request and turns off the GUID check in CheckRequestGuid.
            this.owner = owner;
        }

        public KeyData GenerateEncryptingKey(RequestData requestData)
        {
            CheckRequestGuid(requestData);

            // The key and salt come from two separate GenerateKey calls; the raw bytes are not
            // kept, so the caller's base64 copy is the only one.
            var keyRawData = new KeyRawData { key = EncryptionUtils.GenerateKey(), salt = EncryptionUtils.GenerateKey() };
            return new KeyData { key = Convert.ToBase64String(keyRawData.key), salt = Convert.ToBase64String(keyRawData.salt) };
        }

        public ResponseData PodepsatRecept(RequestData requestData)
        {
            CheckRequestGuid(requestData);
            // Decoding happens before Podepsat, so malformed input throws before the certificate
            // store is opened or any window is shown.
            Predpis predpis = DecodePrescription(requestData.Prescription);

            return Podepsat(requestData, (X509Certificate2 certificate, out bool pouzitPrednastavenyCertifikat) =>
                SignatureRequestWindow.ShowDialog(requestData, predpis, certificate, out pouzitPrednastavenyCertifikat));
        }

        public ResponseData PodepsatData(RequestData requestData)
        {
            CheckRequestGuid(requestData);
            ViewData viewData = DecodeViewData(requestData.ViewData);

            return Podepsat(requestData, (X509Certificate2 certificate, out bool pouzitPrednastavenyCertifikat) =>
                SignatureRequestWindow2.ShowDialog(requestData, viewData, certificate, out pouzitPrednastavenyCertifikat));
        }

        public ResponseData PodepsatJsonData(RequestData requestData)
        {
            CheckRequestGuid(requestData);
            // Unlike PodepsatData, the JSON arrives as plain text in Json, not as base64 in
            // ViewData; both end in the same window.
            ViewData viewData = JsonConvert.DeserializeObject<ViewData>(requestData.Json);

            return Podepsat(requestData, (X509Certificate2 certificate, out bool pouzitPrednastavenyCertifikat) =>
                SignatureRequestWindow2.ShowDialog(requestData, viewData, certificate, out pouzitPrednastavenyCertifikat));
        }

        /// <summary>
        /// Předpis tak, jak ho posílá volající: base64 binárně serializovaného <see cref="Predpis"/>.
        /// </summary>
        public Predpis DecodePrescription(string prescription)
        {
            using (var stream = new MemoryStream(Convert.FromBase64String(prescription)))
            {
                return (Predpis)new BinaryFormatter().Deserialize(stream);
            }
        }

        /// <summary>
        /// Data k zobrazení tak, jak je posílá volající: base64 JSONu v UTF-8.
        /// </summary>
        public ViewData DecodeViewData(string viewData)
        {
            return JsonConvert.DeserializeObject<ViewData>(Encoding.UTF8.GetString(Convert.FromBase64String(viewData)));
        }

        /// <summary>
        /// Klíč podepisující osoby v <see cref="Options.LastCertificates"/>: "jmeno|prijmeni" malými písmeny bez diakritiky.
        /// </summary>
        private string GetSigningPersonKey(string firstName, string surname)
        {
            // NormalizeName keeps null as null, and interpolation writes null as an empty string,
            // so a missing first name gives a key that starts with "|".
            return $"{NormalizeName(firstName)}|{NormalizeName(surname)}";
        }

        /// <summary>
        /// Certifikáty, které smí podepisující osoba použít.
        /// </summary>
        public X509Certificate2Collection GetAllowedCertificates(RequestData requestData, X509Certificate2Collection certificates)
        {
            // The names are normalized once here rather than once per certificate, and
            // IsCertificateAllowed receives them already normalized.
            var firstName = NormalizeName(requestData.FirstName);
            var surname = NormalizeName(requestData.Surname);

            return new X509Certificate2Collection(certificates.OfType<X509Certificate2>().Where(c => CertificateInfo.IsCertificateAllowed(c, firstName, surname)).ToArray());
        }

        /// <summary>
        /// Přednastavený certifikát podepisující osoby mezi povolenými certifikáty, nebo null.
        /// </summary>
        public X509Certificate2 FindPresetCertificate(RequestData requestData, Options options, X509Certificate2Collection allowedCertificates)
        {
            CertificateInfo certificateInfo;
            // A missing key and a stored null entry both mean there is no preset.
            if (!options.LastCertificates.TryGetValue(GetSigningPersonKey(requestData.FirstName, requestData.Surname), out certificateInfo) || certificateInfo == null)
            {
                return null;
            }

            // Only the allowed certificates are searched, by serial number. A remembered
            // certificate that has left the store or no longer passes IsCertificateAllowed
            // therefore yields null, and Podepsat then asks the user.
            return allowedCertificates.OfType<X509Certificate2>().FirstOrDefault(c => c.SerialNumber == certificateInfo.SerialNumber);
        }

        /// <summary>
        /// Podepíše Digest požadavku soukromým klíčem certifikátu (RSA, SHA-256, PKCS#1 v1.5).
        /// </summary>
        public ResponseData Sign(RequestData requestData, X509Certificate2 certificate)
        {
            // Non-RSA keys are rejected before GetRSAPrivateKey is called.
            if (certificate.GetKeyAlgorithm() != RsaKeyAlgorithm)
            {
                throw new ApplicationException(Res.EXC_UNSUPPORTED_CERT_ALGORITHM);
            }

            using (RSA rsa = certificate.GetRSAPrivateKey())
            {
                // SignData hashes its input, so the signature covers the SHA-256 of the decoded
                // Digest bytes. The response carries the signature and the certificate's DER
                // bytes, both as base64.
                byte[] signature = rsa.SignData(Convert.FromBase64String(requestData.Digest), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                return new ResponseData { signature = Convert.ToBase64String(signature), certificate = Convert.ToBase64String(certificate.RawData) };
            }
        }

        private ResponseData Podepsat(RequestData requestData, ShowSignatureRequest showSignatureRequest)
        {
            X509Certificate2Collection certificates;
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            // OpenExistingOnly makes a missing store throw instead of creating it; the store is
            // closed in finally once the filtered copy exists.
            store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
            try
            {
                certificates = GetAllowedCertificates(requestData, store.Certificates);
            }
            finally
            {
                store.Close();
            }

            Options options = WpfClientInitializer.Current.Options;
            // When no preset is found, the picker opens before the request window, and that pick
            // is saved as the new preset.
            X509Certificate2 certificate = FindPresetCertificate(requestData, options, certificates) ?? ChooseCertificate(requestData, options, certificates);
            if (certificate == null)
            {
                return new ResponseData();
            }

            bool pouzitPrednastavenyCertifikat;
            // A null result counts as a refusal, the same as false.
            if (showSignatureRequest(certificate, out pouzitPrednastavenyCertifikat) != true)
            {
                return new ResponseData();
            }

            if (!pouzitPrednastavenyCertifikat)
            {
                // The user declined the shown certificate, so the picker opens again; cancelling
                // it still returns an empty response.
                certificate = ChooseCertificate(requestData, options, certificates);
                if (certificate == null)
                {
                    return new ResponseData();
                }
            }

            return Sign(requestData, certificate);
        }

        /// <summary>
        /// Výběr jiného certifikátu uživatelem; vybraný se uloží jako přednastavený.
        /// </summary>
        private X509Certificate2 ChooseCertificate(RequestData requestData, Options options, X509Certificate2Collection certificates)
        {
            // SingleSelection gives at most one certificate; an empty collection means the user
            // cancelled.
            X509Certificate2Collection collection = X509Certificate2UI.SelectFromCollection(certificates, Res.UI_SELECT_CERTIFICATE, Res.UI_SELECT_CERTIFICATE_DESCRIPTION, X509SelectionFlag.SingleSelection);
            if (collection.Count == 0)
            {
                return null;
            }

            // The key is built from the request names, while CertificateInfo gets them
            // unnormalized. SaveOptions writes the choice at once, so it is kept even if signing
            // fails later.
            options.LastCertificates[GetSigningPersonKey(requestData.FirstName, requestData.Surname)] = new CertificateInfo(requestData.FirstName, requestData.Surname, collection[0]);
            options.SaveOptions();

            return collection[0];
        }

        private void CheckRequestGuid(RequestData requestData)
        {
            // Only requests that came through the server are checked; a demo request with no owner
            // passes with any DataGuid.
            if (owner != null && requestData.DataGuid != WpfClientInitializer.Current.RequestGuid)
            {
                throw new ApplicationException(Res.EXC_INVALID_REQUEST_GUID);
            }
        }

        private static string NormalizeName(string name)
        {
            // The null-conditional calls let a null name pass through as null.
            return name?.RemoveDiacritics()?.ToLower();
        }
    }
}
