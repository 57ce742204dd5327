/*
 * These AES helpers derive the key and IV from a key and salt with Rfc2898DeriveBytes. They
 * encrypt byte arrays or UTF-8 strings and decrypt back to bytes or to a string. Every Encrypt and
 * Decrypt derives the key first and the IV second from the same derivation, so data decrypts only
 * with the same key and salt. GenerateKey returns random non-zero bytes of random length.
 */
namespace Selvadex.Core.Cryptography
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    public static class EncryptionUtils
    {
        private static readonly int minSaltSize = 16;
        private static readonly int maxSaltSize = 128;

        public static byte[] GenerateKey()
        {
            // Random.Next has an exclusive upper bound, so the length is 16 to 127 bytes. The byte
            // values themselves come from RNGCryptoServiceProvider.
            var result = new byte[(new Random()).Next(minSaltSize, maxSaltSize)];
            var rng = new RNGCryptoServiceProvider();
            rng.GetNonZeroBytes(result);
            return result;
        }

        public static byte[] Encrypt(this byte[] bytes, byte[] key, byte[] salt)
        {
            // This uses one iteration. The Rfc2898DeriveBytes constructor throws if the salt is
            // shorter than 8 bytes. Successive GetBytes calls continue the same output, so the IV
            // is the bytes that follow the key.
            var derivedBytes = new Rfc2898DeriveBytes(key, salt, 1);
            var provider = new AesManaged();
            // KeySize and BlockSize are in bits, and shifting right by 3 divides by 8. With the
            // AesManaged defaults, this gives 256 >> 3 = 32 key bytes and 128 >> 3 = 16 IV bytes.
            var encryptKey = derivedBytes.GetBytes(provider.KeySize >> 3);
            var initVector = derivedBytes.GetBytes(provider.BlockSize >> 3);
            var encryptor = provider.CreateEncryptor(encryptKey, initVector);
            using (var memoryStream = new MemoryStream())
            {
                // The CryptoStream must be disposed before ToArray so that the final padded block
                // is flushed into memoryStream.
                using (var cryptoStream = new CryptoStream(memoryStream, encryptor, System.Security.Cryptography.CryptoStreamMode.Write))
                {
                    cryptoStream.Write(bytes, 0, bytes.Length);
                }

                return memoryStream.ToArray();
            }
        }

        public static byte[] Encrypt(this string data, byte[] key, byte[] salt)
        {
            // The string is encoded as UTF-8, which the string Decrypt overload also uses by
            // default.
            return EncryptionUtils.Encrypt(Encoding.UTF8.GetBytes(data), key, salt);
        }

        public static byte[] Decrypt(this byte[] hash, byte[] key, byte[] salt)
        {
            var derivedBytes = new Rfc2898DeriveBytes(key, salt, 1);
            var provider = new AesManaged();
            var derivedValue = derivedBytes.GetBytes(provider.KeySize >> 3);
            var initVector = derivedBytes.GetBytes(provider.BlockSize >> 3);
            var decryptor = provider.CreateDecryptor(derivedValue, initVector);
            using (var memoryStream = new MemoryStream(hash))
            {
                using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                {
                    using (var reader = new BinaryReader(cryptoStream))
                    {
                        // Decryption happens while reading. A wrong key or salt usually surfaces
                        // as a CryptographicException when the padding is checked.
                        return ReadAllBytes(reader);
                    }
                }
            }
        }

        public static string Decrypt(this byte[] hash, byte[] key, byte[] salt, Encoding encoding)
        {
            if (encoding == null)
            {
                // A null encoding falls back to UTF-8, matching the string Encrypt overload.
                encoding = Encoding.UTF8;
            }

            var derivedBytes = new Rfc2898DeriveBytes(key, salt, 1);
            var provider = new AesManaged();
            var derivedValue = derivedBytes.GetBytes(provider.KeySize >> 3);
            var initVector = derivedBytes.GetBytes(provider.BlockSize >> 3);
            var decryptor = provider.CreateDecryptor(derivedValue, initVector);
            using (var memoryStream = new MemoryStream(hash))
            {
                using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                {
                    using (var reader = new StreamReader(stream: cryptoStream, encoding: encoding))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
        }

        private static byte[] ReadAllBytes(this BinaryReader reader)
        {
            using (var memoryStream = new MemoryStream())
            {
                var buffer = new byte[4096];
                int readed;
                // Read returns 0 only at the end of the decrypted data. Each chunk of up to 4096
                // bytes is appended as it arrives.
                while ((readed = reader.Read(buffer, 0, buffer.Length)) != 0)
                {
                    memoryStream.Write(buffer, 0, readed);
                }

                return memoryStream.ToArray();
            }
        }
    }
}
