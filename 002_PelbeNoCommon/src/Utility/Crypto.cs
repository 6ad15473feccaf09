/*
 * Encrypts and decrypts strings with AES (RijndaelManaged defaults) under a key derived from a
 * shared secret and a fixed salt by Rfc2898DeriveBytes (PBKDF2). Encryption produces Base64 of a
 * 4-byte IV length, the IV, and the ciphertext. Decryption parses that same layout back, using
 * ReadByteArray to recover the IV before decrypting the rest.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PelbeNo.Common.Utility
{
    public class Crypto
    {
        /// <summary>
        /// Shared by both methods, so the same secret derives the same key on both sides.
        /// </summary>
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("<SALT_PLACEHOLDER>");

        public static string EncryptStringAES(string plainText, string sharedSecret)
        {
            // Empty strings are rejected with ArgumentNullException, not only null.
            if (string.IsNullOrEmpty(plainText))
            {
                throw new ArgumentNullException(nameof(plainText));
            }

            if (string.IsNullOrEmpty(sharedSecret))
            {
                throw new ArgumentNullException(nameof(sharedSecret));
            }

            string outStr;

            RijndaelManaged aesAlg = null;

            try
            {
                // generate the key from the shared secret and the salt
                Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(sharedSecret, Salt);

                // Create a RijndaelManaged object
                aesAlg = new RijndaelManaged();
                // With the default 256-bit key size, this takes 32 derived bytes.
                aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);

                // The IV is generated randomly on first access, so encrypting the same text twice
                // gives different output.
                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    // The length is written with BitConverter in the machine's byte order. A
                    // 16-byte IV adds a 20-byte header in front of the ciphertext.
                    msEncrypt.Write(BitConverter.GetBytes(aesAlg.IV.Length), 0, 4);
                    msEncrypt.Write(aesAlg.IV, 0, aesAlg.IV.Length);

                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        // StreamWriter encodes the text as UTF-8. DecryptStringAES reads it back
                        // through a StreamReader.
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(plainText);
                        }
                    }

                    // Runs only after the writer and CryptoStream are disposed, because disposing
                    // them writes the final padded block. Reading earlier would cut off the
                    // ciphertext.
                    outStr = Convert.ToBase64String(msEncrypt.ToArray());
                }
            }
            finally
            {
                // Clear the RijndaelManaged object.
                aesAlg?.Clear();
            }

            // Return the encrypted bytes from the memory stream.
            return outStr;
        }

        /// <summary>
        /// Expects exactly the output of EncryptStringAES. Invalid Base64 throws a FormatException.
        /// A wrong secret or altered data usually fails during unpadding with a
        /// CryptographicException.
        /// </summary>
        public static string DecryptStringAES(string cipherText, string sharedSecret)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                throw new ArgumentNullException(nameof(cipherText));
            }

            if (string.IsNullOrEmpty(sharedSecret))
            {
                throw new ArgumentNullException(nameof(sharedSecret));
            }

            RijndaelManaged aesAlg = null;
            string plaintext;

            try
            {
                // generate the key from the shared secret and the salt
                Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(sharedSecret, Salt);

                // Create the streams used for decryption.
                using (MemoryStream msDecrypt = new MemoryStream(Convert.FromBase64String(cipherText)))
                {
                    // Create a RijndaelManaged object
                    // with the specified key and IV.
                    aesAlg = new RijndaelManaged();
                    // Derives the key the same way as encryption, so the same secret and salt
                    // yield the same key.
                    aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
                    // Reading the IV first also advances the stream past the header, so the
                    // CryptoStream sees only ciphertext.
                    aesAlg.IV = ReadByteArray(msDecrypt);

                    // Create a decrytor to perform the stream transform.
                    ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                    // Create the streams used for decryption.
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        // ReadToEnd decrypts all remaining bytes, and the final block is checked
                        // for padding at the end.
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {
                            // Read the decrypted bytes from the decrypting stream
                            // and place them in a string.
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }
            finally
            {
                // Clear the RijndaelManaged object.
                aesAlg?.Clear();
            }

            return plaintext;
        }

        /// <summary>
        /// Reads a 4-byte length in machine byte order, then exactly that many bytes. A short read
        /// at either step throws SystemException.
        /// </summary>
        private static byte[] ReadByteArray(Stream s)
        {
            byte[] rawLength = new byte[sizeof(int)];
            if (s.Read(rawLength, 0, rawLength.Length) != rawLength.Length)
            {
                throw new SystemException("Stream did not contain properly formatted byte array");
            }

            byte[] buffer = new byte[BitConverter.ToInt32(rawLength, 0)];
            if (s.Read(buffer, 0, buffer.Length) != buffer.Length)
            {
                throw new SystemException("Did not read byte array properly");
            }

            return buffer;
        }
    }

}
