/*
 * Encrypts and decrypts strings for the encrypted XML data source by handing them to the Crypto
 * AES helpers with one fixed key constant; Reveal undoes Disguise only because both use that same
 * key.
 */
using System.Security.Cryptography;
using PelbeNo.Common.Utility;

namespace TalroDor.Common.Services
{
    public class AdvancedEncryptionStandardCipher : ICipher
    {
        private const string SharedSecret = "<shared-secret>";

        public string Disguise(string plainText)
        {
            var encrypted = Crypto.EncryptStringAES(plainText, SharedSecret);
            return encrypted;
        }

        public string Reveal(string plainText)
        {
            var decrypted = Crypto.DecryptStringAES(plainText, SharedSecret);
            return decrypted;
        }
    }
}
