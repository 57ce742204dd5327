/*
 * Produces enveloped XML-DSig signatures with RSA-SHA256 and a SHA-256 digest. CreateSignature
 * copies the given element into its own document, signs the whole copy and returns the Signature
 * element, which Sign appends to the root. CreateSigningKey prefers the certificate's private key,
 * then SigningKey, then a named key container. KeyInfo carries the certificate when one is set,
 * otherwise the RSA public key.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Selvadex.Core.Web.Services.Security
{
    public class XmlSignatureProvider
    {
        public AsymmetricAlgorithm SigningKey { get; set; }

        public X509Certificate2 SigningCertificate { get; set; }

        public virtual void Sign(XmlDocument document)
        {
	        // The signature ends up inside the element it signs; the enveloped transform removes
	        // it again when the digest is checked.
	        XmlElement signature = CreateSignature(document.DocumentElement);

            document.DocumentElement.AppendChild(document.ImportNode(signature, true));
        }

        protected string CanonicalizationMethod { get; set; }

        protected virtual XmlElement CreateSignature(XmlElement xmlElement)
        {
            var xml = new XmlDocument();
            xml.PreserveWhitespace = true;
            // Signing a copy lets the empty reference URI mean only this element, whatever
            // document it came from.
            xml.LoadXml(xmlElement.OuterXml);

            // This maps the rsa-sha256 URI to the SHA-256 description so SignedXml can create the
            // formatter when it computes the signature.
            CryptoConfig.AddAlgorithm(typeof(RSAPKCS1SHA256SignatureDescription), "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256");
            var signedXml = new SignedXml(xml);

            signedXml.SigningKey = CreateSigningKey();

            var reference = new Reference("");

            reference.DigestMethod = "http://www.w3.org/2001/04/xmlenc#sha256";
            // XmlDsigEnvelopedSignatureTransform
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            signedXml.AddReference(reference);
            signedXml.SignedInfo.SignatureMethod = "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256";
            
            if (!string.IsNullOrEmpty(CanonicalizationMethod)) {
                signedXml.SignedInfo.CanonicalizationMethod = CanonicalizationMethod;
            }
            
            signedXml.KeyInfo = new KeyInfo();
            if (SigningCertificate != null)
            {
                signedXml.KeyInfo.AddClause(new KeyInfoX509Data(SigningCertificate));
            }
            else
            {
                // This cast throws InvalidCastException when the key came from SigningKey and is
                // not an RSA key.
                signedXml.KeyInfo.AddClause(new RSAKeyValue((RSA)signedXml.SigningKey));
            }
            
            signedXml.ComputeSignature();
            
            return signedXml.GetXml();
        }

        protected virtual AsymmetricAlgorithm CreateSigningKey()
        {
            if (SigningCertificate != null) {
                return SigningCertificate.PrivateKey;
            }

            if (SigningKey != null) {
                return SigningKey;
            }

            // A CSP key container persists under its name, so every call that reaches this line
            // signs with the same stored key pair.
            return new RSACryptoServiceProvider(new CspParameters { KeyContainerName = "XML_SIGN_RSA_KEY" });
        }
    }
}
