/*
 * Tests SignatureManager, which xUnit builds anew with a null argument for each test. It must
 * decode a base64 BinaryFormatter prescription and base64 JSON view data, filter certificates by
 * the signer's name and validity, find a remembered certificate by a normalized name key, sign the
 * request digest with an RSA key and refuse other keys, and generate a random encrypting key and
 * salt. Test certificates are created on the fly with BouncyCastle as self-signed PKCS#12 data, so
 * no certificate store is involved.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Newtonsoft.Json;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Daltetec.ElRecept.Business.Signer;
using Daltetec.ElRecept.Business.Signer.Model;
using Daltetec.ElRecept.Model.Recepty;
using Daltetec.ElRecept.Model.Subjekty;
using Daltetec.ElRecept.Signer.Business;
using Xunit;

using Res = Daltetec.ElRecept.Business.Signer.Resources.Common;

namespace Security.Tests.Signing
{
    public class SigningTests
    {
        private readonly SignatureManager manager = new SignatureManager(null);

        /// <summary>
        /// The digest is the base64 of bytes 1, 2, 3, 4, the same bytes the signing test later
        /// verifies the signature against.
        /// </summary>
        private static RequestData Request(string firstName = "Karel", string surname = "Vzorový")
        {
            return new RequestData { DataGuid = "xxyyzz", FirstName = firstName, Surname = surname, Digest = Convert.ToBase64String(new byte[] { 1, 2, 3, 4 }) };
        }

        /// <summary>
        /// Generates an RSA 1024-bit or EC 256-bit key pair and a self-signed certificate with
        /// subject and issuer "CN=" plus the subject and the given validity window. The certificate
        /// is signed with SHA-256 using the matching algorithm. Key and certificate are then packed
        /// into PKCS#12 under a fixed password and loaded back as an exportable X509Certificate2.
        /// </summary>
        private static X509Certificate2 MakeCertificate(string subject, DateTime notBefore, DateTime notAfter, bool rsa = true)
        {
            IAsymmetricCipherKeyPairGenerator generator;
            if (rsa)
            {
                generator = new RsaKeyPairGenerator();
                generator.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
            }
            else
            {
                generator = new ECKeyPairGenerator();
                generator.Init(new KeyGenerationParameters(new SecureRandom(), 256));
            }
            AsymmetricCipherKeyPair keyPair = generator.GenerateKeyPair();

            var certificateGenerator = new X509V3CertificateGenerator();
            // The serial number only needs to be a positive, probably unique value; a random
            // 64-bit probable prime gives that.
            certificateGenerator.SetSerialNumber(BigInteger.ProbablePrime(64, new Random()));
            certificateGenerator.SetSubjectDN(new X509Name("CN=" + subject));
            certificateGenerator.SetIssuerDN(new X509Name("CN=" + subject));
            certificateGenerator.SetNotBefore(notBefore);
            certificateGenerator.SetNotAfter(notAfter);
            certificateGenerator.SetPublicKey(keyPair.Public);
            var certificate = certificateGenerator.Generate(new Asn1SignatureFactory(rsa ? "SHA256WithRSA" : "SHA256WithECDSA", keyPair.Private));

            var store = new Pkcs12StoreBuilder().Build();
            // The key entry binds the private key to the certificate, so the X509Certificate2
            // loaded from this store has a private key for Sign to use.
            store.SetKeyEntry("key", new AsymmetricKeyEntry(keyPair.Private), new[] { new X509CertificateEntry(certificate) });
            using (var stream = new MemoryStream())
            {
                store.Save(stream, "pw".ToCharArray(), new SecureRandom());
                return new X509Certificate2(stream.ToArray(), "pw", X509KeyStorageFlags.Exportable);
            }
        }

        private static X509Certificate2 ValidCertificate(string subject)
        {
            // Valid from yesterday through 30 days ahead, so it is current whenever the test runs.
            return MakeCertificate(subject, DateTime.Today.AddDays(-1), DateTime.Today.AddDays(30));
        }

        [Fact]
        public void Prescription_is_decoded_from_base64_binary_formatter()
        {
            // The prescription is encoded the way DecodePrescription reverses it: BinaryFormatter
            // bytes, then base64.
            var predpis = new Predpis { DatumVystaveni = DateTime.Today, StavReceptu = StavReceptuEnum.PREDEPSANY, Pacient = new Pacient { Jmeno = "Jan", Prijmeni = "Malý" } };
            predpis.LecivePripravky.Add(new HromadnyLecivyPripravek { Nazev = "ADRENALIN", Poradi = 1, TypUhrady = TypUhrady.ZAKLADNI });
            string prescription;
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, predpis);
                prescription = Convert.ToBase64String(stream.ToArray());
            }

            Predpis result = manager.DecodePrescription(prescription);

            Assert.Equal("Malý", result.Pacient.Prijmeni);
            Assert.Equal(StavReceptuEnum.PREDEPSANY, result.StavReceptu);
            Assert.Equal("ADRENALIN", Assert.IsType<HromadnyLecivyPripravek>(Assert.Single(result.LecivePripravky)).Nazev);
        }

        [Theory]
        [InlineData("cs-CZ", "Jméno")]
        [InlineData("en-US", "First name")]
        public void View_data_is_decoded_from_base64_json_and_localized(string culture, string caption)
        {
            // Title and caption each hold a default text with a null culture plus an English text
            // tagged "en".
            var tab = new ViewDataTab
            {
                Title = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Data obecná", null), new ViewDataLocalizableTextItem("Generic data", "en")),
                Items = new[] { new ViewDataItem { Caption = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Jméno", null), new ViewDataLocalizableTextItem("First name", "en")), Value = "Jan", Type = ViewDataValueType.TextBox, Colspan = 2 } }
            };
            // Serialized as JSON, then UTF-8, then base64, the chain that DecodeViewData undoes.
            string viewData = Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new ViewData { Tabs = new[] { tab } })));

            ViewData result = manager.DecodeViewData(viewData);

            CultureInfo uiCulture = CultureInfo.CurrentUICulture;
            // LocalizedText is read under the switched UI culture: cs-CZ gets the default item and
            // en-US the "en" item. The finally block restores the thread's culture for later
            // tests.
            try
            {
                CultureInfo.CurrentUICulture = new CultureInfo(culture);
                ViewDataItem item = Assert.Single(Assert.Single(result.Tabs).Items);
                Assert.Equal(caption, item.Caption.LocalizedText);
                Assert.Equal("Jan", item.Value);
                Assert.Equal(2, item.Colspan);
            }
            finally
            {
                CultureInfo.CurrentUICulture = uiCulture;
            }
        }

        /// <summary>
        /// shiftDays moves the validity window. At 0 it runs from yesterday to 30 days ahead. At
        /// -60 it ends 30 days ago, so the certificate has expired. At 2 it starts tomorrow, so it
        /// is not yet valid. For the name, a title prefix, upper case and missing diacritics still
        /// match, but a different surname or a first name alone does not.
        /// </summary>
        [Theory]
        [InlineData("MUDr. Karel Vzorový", 0, true)]
        [InlineData("KAREL VZOROVY", 0, true)]
        [InlineData("Karel Vzorovský", 0, false)]
        [InlineData("Karel", 0, false)]
        [InlineData("MUDr. Karel Vzorový", -60, false)]
        [InlineData("MUDr. Karel Vzorový", 2, false)]
        public void Certificates_are_allowed_for_the_signer_by_name_and_validity(string subject, int shiftDays, bool allowed)
        {
            var certificate = MakeCertificate(subject, DateTime.Today.AddDays(shiftDays - 1), DateTime.Today.AddDays(shiftDays + 30));

            var result = manager.GetAllowedCertificates(Request(), new X509Certificate2Collection(certificate));

            // Only one candidate is offered, so a count of 1 means it was allowed.
            Assert.Equal(allowed, result.Count == 1);
        }

        [Fact]
        public void Preset_certificate_is_found_by_the_normalized_signer_key()
        {
            var other = ValidCertificate("Karel Vzorový");
            var preset = ValidCertificate("MUDr. Karel Vzorový");
            var options = new Options();
            // The key is the lower-case first name and surname without diacritics, joined by '|'.
            // Request("KAREL", "Vzorovy") must normalize to it.
            options.LastCertificates["karel|vzorovy"] = new CertificateInfo("Karel", "Vzorový", preset);
            var allowed = new X509Certificate2Collection(new[] { other, preset });

            Assert.Equal(preset.Thumbprint, manager.FindPresetCertificate(Request("KAREL", "Vzorovy"), options, allowed).Thumbprint);
            // Different signer: no entry under that key, so null.
            Assert.Null(manager.FindPresetCertificate(Request("Jan", "Vzorový"), options, allowed));
            // Right signer, but the preset certificate is not in the allowed collection, so null.
            Assert.Null(manager.FindPresetCertificate(Request(), options, new X509Certificate2Collection(other)));
        }

        [Fact]
        public void Digest_is_signed_with_the_certificate_private_key()
        {
            var certificate = ValidCertificate("Karel Vzorový");

            ResponseData response = manager.Sign(Request(), certificate);

            // The response carries the signing certificate as base64 bytes; the thumbprint check
            // shows it is the same certificate.
            var returnedCertificate = new X509Certificate2(Convert.FromBase64String(response.certificate));
            Assert.Equal(certificate.Thumbprint, returnedCertificate.Thumbprint);
            // VerifyData hashes bytes 1 to 4 with SHA-256 and checks PKCS#1 v1.5 padding, so Sign
            // must have signed the decoded digest bytes the same way.
            Assert.True(returnedCertificate.GetRSAPublicKey().VerifyData(new byte[] { 1, 2, 3, 4 }, Convert.FromBase64String(response.signature), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
        }

        [Fact]
        public void Certificate_without_rsa_key_is_refused()
        {
            // An EC key pair, which Sign must reject with the resource's unsupported-algorithm
            // message.
            var certificate = MakeCertificate("Karel Vzorový", DateTime.Today.AddDays(-1), DateTime.Today.AddDays(30), rsa: false);

            var exception = Assert.Throws<ApplicationException>(() => manager.Sign(Request(), certificate));

            Assert.Equal(Res.EXC_UNSUPPORTED_CERT_ALGORITHM, exception.Message);
        }

        [Fact]
        public void Encrypting_key_and_salt_are_random_and_base64()
        {
            // Two calls on the same request are compared. Key and salt must each decode from
            // base64 to at least 16 bytes, the keys must differ between calls, and a key must
            // differ from its salt.
            KeyData first = manager.GenerateEncryptingKey(Request());
            KeyData second = manager.GenerateEncryptingKey(Request());

            Assert.True(Convert.FromBase64String(first.key).Length >= 16);
            Assert.True(Convert.FromBase64String(first.salt).Length >= 16);
            Assert.NotEqual(first.key, second.key);
            Assert.NotEqual(first.key, first.salt);
        }
    }
}
