/*
 * Describes RSA PKCS#1 v1.5 signing with a SHA-256 digest so that SignedXml can resolve the
 * rsa-sha256 signature method, which XmlSignatureProvider registers with CryptoConfig under that
 * URI before signing.
 */
using System;
using System.Security.Cryptography;

public sealed class RSAPKCS1SHA256SignatureDescription : SignatureDescription
{
    public RSAPKCS1SHA256SignatureDescription()
    {
        KeyAlgorithm = typeof(RSACryptoServiceProvider).FullName;
        DigestAlgorithm = typeof(SHA256Managed).FullName;
        FormatterAlgorithm = typeof(RSAPKCS1SignatureFormatter).FullName;
        DeformatterAlgorithm = typeof(RSAPKCS1SignatureDeformatter).FullName;
    }

    public override AsymmetricSignatureDeformatter CreateDeformatter(AsymmetricAlgorithm key)
    {
        if (key == null) {
            throw new ArgumentNullException("key");
        }

        var deformatter = new RSAPKCS1SignatureDeformatter(key);
        // SetHashAlgorithm picks the digest identifier checked inside the PKCS#1 padding, and it
        // has to match DigestAlgorithm above so a SHA-256 hash is verified as SHA-256.
        deformatter.SetHashAlgorithm("SHA256");
        return deformatter;
    }

    public override AsymmetricSignatureFormatter CreateFormatter(AsymmetricAlgorithm key)
    {
        if (key == null) {
            throw new ArgumentNullException("key");
        }

        var formatter = new RSAPKCS1SignatureFormatter(key);
        formatter.SetHashAlgorithm("SHA256");
        return formatter;
    }
}
