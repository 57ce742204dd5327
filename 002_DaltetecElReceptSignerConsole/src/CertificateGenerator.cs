/*
 * Creates a self-signed RSA root certificate and server certificates signed by it using
 * BouncyCastle. It turns each into an X509Certificate2 that carries its private key, and it adds,
 * finds and removes certificates in Windows stores. GenerateRootCertificate and
 * GenerateSslCertificate both go through GenerateCertificate. The SSL path needs a root made
 * first, because it takes its signing key from that root's PrivateKey. The Firefox helpers search
 * the registry for Firefox executable paths and write a policy that makes Firefox import roots
 * from the Windows store.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Prng;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.X509;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace Daltetec.ElRecept.SignerConsole {
    public class CertificateGenerator {
        /// <summary>
        /// Used as both subject and issuer of the root, so GenerateCertificate takes the
        /// self-signed CA branch. The uninstaller removes root-store certificates by this name.
        /// </summary>
        public const string CA_SUBJECT_NAME = "desktop-bridge-ca.example";
        public const string SSL_SUBJECT_NAME = "desktop-bridge.example";

        /// <summary>
        /// RSA modulus size in bits for every key generated here, root and server alike.
        /// </summary>
        private readonly int keyStrength = 2048;

        /// <summary>
        /// Same name for subject and issuer plus a null issuer key gives a self-signed CA valid for
        /// 100 years.
        /// </summary>
        public X509Certificate2 GenerateRootCertificate(string caName) {
            return GenerateCertificate(caName, caName, null);
        }

        public X509Certificate2 GenerateSslCertificate(string subjectName, string issuerName, X509Certificate2 caCertificate) {
            // The CA certificate must carry an RSA private key. GenerateCertificate only returns
            // certificates with HasPrivateKey set, so a root from GenerateRootCertificate meets
            // this.
            var caKeyPair = DotNetUtilities.GetRsaKeyPair((System.Security.Cryptography.RSA)caCertificate.PrivateKey);
            return GenerateCertificate(subjectName, issuerName, caKeyPair.Private);
        }

        /// <summary>
        /// The finally block closes the store even when Open or Add throws.
        /// </summary>
        public void InstallCertificate(X509Certificate2 rootCertificate, StoreName storeName, StoreLocation storeLocation) {
            var store = new X509Store(storeName, storeLocation);
            try {
                store.Open(OpenFlags.ReadWrite);
                store.Add(rootCertificate);
            } finally {
                store.Close();
            }
        }

        public X509Certificate2 FindCertificate(StoreName storeName, StoreLocation storeLocation, string subjectName) {
            var store = new X509Store(storeName, storeLocation);
            try {
                store.Open(OpenFlags.ReadOnly);
                // Returns the first certificate whose subject name matches, expired ones included
                // since validOnly is false, or null when nothing matches. The store is still
                // closed before the value is returned.
                foreach (var item in store.Certificates.Find(X509FindType.FindBySubjectName, subjectName, false)) {
                    return item;
                }
            } finally {
                store.Close();
            }
            return null;
        }

        public void UninstallCertificate(StoreName storeName, StoreLocation storeLocation, string subjectName) {
            var store = new X509Store(storeName, storeLocation);
            try {
                store.Open(OpenFlags.ReadWrite);
                // Removes every match, valid or expired, so several certificates with the same
                // subject are all cleared.
                foreach (var item in store.Certificates.Find(X509FindType.FindBySubjectName, subjectName, false)) {
                    store.Remove(item);
                }
            } finally {
                store.Close();
            }
        }

        public string[] FindFirefoxInstallPath(RegistryView registryView) {
            var registryKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView);
            var firefoxKey = registryKey.OpenSubKey(@"SOFTWARE\Mozilla\Mozilla Firefox");
            // No Firefox key in this registry view gives an empty array rather than null, so the
            // results of both views can be concatenated.
            if (firefoxKey == null) return new string[0];
            var paths = new List<string>();
            // Collects PathToExe from the Firefox key and every subkey beneath it. Distinct then
            // drops repeats within this view.
            FindRegistryValue(firefoxKey, "PathToExe", paths);
            firefoxKey.Close();
            return paths.Distinct().ToArray();
        }

        /// <summary>
        /// A missing file becomes {"policies":{"Certificates":{"ImportEnterpriseRoots":true}}}. In
        /// an existing file the other keys are kept and only this flag is set.
        /// </summary>
        public void InstallFirefoxCertificatePolicy(string firefoxFolder) {
            var distributionDirectory = Path.Combine(firefoxFolder, "distribution");
            var policyPath = Path.Combine(distributionDirectory, "policies.json");
            if (!Directory.Exists(distributionDirectory)) {
                Directory.CreateDirectory(distributionDirectory);
            }
            JObject configuration;
            if (File.Exists(policyPath)) {
                // The file must hold a JSON object; any other top-level value makes this cast
                // throw.
                configuration = (JObject)JsonConvert.DeserializeObject(File.ReadAllText(policyPath));
            } else {
                configuration = new JObject();
            }
            var policiesToken = configuration["policies"];
            if (policiesToken == null) {
                policiesToken = new JObject();
                configuration.Add(new JProperty("policies", policiesToken));
            }
            var certificatesToken = policiesToken["Certificates"];
            if (certificatesToken == null) {
                certificatesToken = new JObject();
                ((JContainer)policiesToken).Add(new JProperty("Certificates", certificatesToken));
            }
            // Setting the flag on a file that already has it leaves the content the same, so
            // repeated runs give the same file.
            certificatesToken["ImportEnterpriseRoots"] = true;

            // StreamWriter truncates the file and disposing the JsonTextWriter closes it, so the
            // whole file is rewritten from the in-memory object.
            using (var textWriter = new JsonTextWriter(new StreamWriter(policyPath) as TextWriter)) {
                configuration.WriteTo(textWriter);
            }
        }

        /// <summary>
        /// Depth-first walk: the key's own value is added before its subkeys are visited, and every
        /// match anywhere below is appended to values.
        /// </summary>
        protected void FindRegistryValue(RegistryKey registryKey, string name, IList<string> values) {
            if (registryKey.GetValueNames().Contains(name)) {
                values.Add(registryKey.GetValue(name).ToString());
            }
            foreach (var subKeyName in registryKey.GetSubKeyNames()) {
                var subKey = registryKey.OpenSubKey(subKeyName);
                FindRegistryValue(subKey, name, values);
                subKey?.Close();
            }
        }

        /// <summary>
        /// Makes one certificate with a fresh RSA key pair. A null issuerPrivateKey makes it
        /// self-signed with a 100-year lifetime; otherwise it is signed by that key and lasts one
        /// year. Separately, equal subject and issuer names select CA extensions and different
        /// names select server extensions. The two public generators keep these choices in step.
        /// </summary>
        protected X509Certificate2 GenerateCertificate(string subjectName, string issuerName, AsymmetricKeyParameter issuerPrivateKey) {
            var secureRandom = new SecureRandom((IRandomGenerator)new CryptoApiRandomGenerator());

            // Generating Random Numbers
            var certificateGenerator = new X509V3CertificateGenerator();
            // Random serial from 1 up to Int64.MaxValue, so it is positive and fits in eight
            // bytes.
            var serialNumber = BigIntegers.CreateRandomInRange(BigInteger.One, BigInteger.ValueOf(Int64.MaxValue), secureRandom);
            certificateGenerator.SetSerialNumber(serialNumber);

            // Subject Name
            var subjectDN = new X509Name("CN=" + subjectName); // see https://msdn.microsoft.com/en-us/library/system.security.cryptography.x509certificates.x500distinguishedname_properties(v=vs.110).aspx
            var issuerDN = new X509Name("CN=" + issuerName); // see https://msdn.microsoft.com/en-us/library/system.security.cryptography.x509certificates.x500distinguishedname_properties(v=vs.110).aspx
            certificateGenerator.SetIssuerDN(issuerDN);
            certificateGenerator.SetSubjectDN(subjectDN);

            // The subject name is repeated as a DNS alternative name, so a certificate for
            // desktop-bridge.example matches that host.
            var generalNames = new GeneralNames(new GeneralName(GeneralName.DnsName, subjectName));
            certificateGenerator.AddExtension(X509Extensions.SubjectAlternativeName.Id, false, generalNames);

            // Valid For
            var notBefore = DateTime.UtcNow.Date;
            // Validity starts at midnight UTC of the current day, so a certificate made in the
            // afternoon is valid from that morning. It ends 100 years or 1 year later on the same
            // calendar date.
            var notAfter = notBefore.AddYears(issuerPrivateKey == null ? 100 : 1);

            certificateGenerator.SetNotBefore(notBefore);
            certificateGenerator.SetNotAfter(notAfter);

            // Subject Public Key
            var keyGenerationParameters = new KeyGenerationParameters(secureRandom, keyStrength);
            var keyPairGenerator = new RsaKeyPairGenerator();
            keyPairGenerator.Init(keyGenerationParameters);
            // Every call, each retry included, generates a new key pair.
            var subjectKeyPair = keyPairGenerator.GenerateKeyPair();

            certificateGenerator.SetPublicKey(subjectKeyPair.Public);

            // Key usage
            if (issuerName != subjectName) { // If issuer and subject are different, issue an SSL certificate
                // Server certificate: critical key usage for key encipherment and digital
                // signatures, with no basic constraints extension.
                var keyUsage = new KeyUsage(KeyUsage.KeyEncipherment | KeyUsage.DigitalSignature);
                certificateGenerator.AddExtension(X509Extensions.KeyUsage, true, keyUsage);
            } else { // If issuer and subject are the same, generate self-signed CA cert
                // CA certificate: it may sign certificates and CRLs, and critical basic
                // constraints mark it as a CA with no path length limit.
                var keyUsage = new KeyUsage(KeyUsage.KeyCertSign | KeyUsage.CrlSign);
                certificateGenerator.AddExtension(X509Extensions.KeyUsage, true, keyUsage);
                var basicConstraints = new BasicConstraints(true);
                certificateGenerator.AddExtension(X509Extensions.BasicConstraints, true, basicConstraints);
            }

            // With a null issuer key, the certificate is signed with its own new private key.
            var signatureFactory = new Asn1SignatureFactory("SHA256WithRSA", issuerPrivateKey ?? subjectKeyPair.Private);

            var certificate = certificateGenerator.Generate(signatureFactory);

            // The BouncyCastle private key is re-read as an RSA CRT structure and converted to a
            // .NET RSA object. That object is then attached to the certificate parsed from the DER
            // bytes.
            var subjectPrivateKeyInfo = PrivateKeyInfoFactory.CreatePrivateKeyInfo(subjectKeyPair.Private);
            var mewCertificate = new X509Certificate2(certificate.GetEncoded());
            var rsaPrivateKeyStructure = RsaPrivateKeyStructure.GetInstance(subjectPrivateKeyInfo.PrivateKeyData.GetOctets());
            var rsaPrivateCrtKeyParameters = new RsaPrivateCrtKeyParameters(rsaPrivateKeyStructure.Modulus, rsaPrivateKeyStructure.PublicExponent, rsaPrivateKeyStructure.PrivateExponent, rsaPrivateKeyStructure.Prime1, rsaPrivateKeyStructure.Prime2, rsaPrivateKeyStructure.Exponent1, rsaPrivateKeyStructure.Exponent2, rsaPrivateKeyStructure.Coefficient);
            mewCertificate = mewCertificate.CopyWithPrivateKey(DotNetUtilities.ToRSA(rsaPrivateCrtKeyParameters));

            // Mono drops a key whose private fields begin with a zero byte (about one in twenty);
            // such a certificate is made again with a new key.
            return mewCertificate.HasPrivateKey ? mewCertificate : GenerateCertificate(subjectName, issuerName, issuerPrivateKey);
        }
    }
}
