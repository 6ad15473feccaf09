/*
 * Generates random codes of a fixed length from a character set, using cryptographic random bytes.
 * Each byte is mapped to a character by taking it modulo the set's size. The static overload
 * builds a helper with the default 29-character set for a single call.
 */
using System.Security.Cryptography;
using System.Text;

namespace TalroDor.Web.Data
{
    public class UniqueCodeHelper : IUniqueCodeHelper
    {
        private readonly int _length;
        private readonly char[] _characters;
        private const string DefaultSet = "ACDEFGHJKMNPQRSTUVWXYZ2345679";

        public UniqueCodeHelper(int length) : this(length, DefaultSet) { }

        /// <summary>
        /// A null set throws at ToCharArray. An empty set makes Generate throw
        /// DivideByZeroException.
        /// </summary>
        public UniqueCodeHelper(int length, string characterSet)
        {
            _length = length;
            _characters = characterSet.ToCharArray();
        }

        public string Generate()
        {
            var data = new byte[1];
            var crypto = new RNGCryptoServiceProvider();
            crypto.GetNonZeroBytes(data);
            data = new byte[_length];
            // GetNonZeroBytes yields only values from 1 to 255. A length of 0 gives an empty code.
            crypto.GetNonZeroBytes(data);
            var result = new StringBuilder();
            foreach (byte b in data)
            {
                // With the default 29-character set, byte 30 gives index 1, which is 'C', and byte
                // 29 gives index 0, which is 'A'.
                result.Append(_characters[b % _characters.Length]);
            }
            return result.ToString();
        }

        public static string Generate(int length)
        {
            return new UniqueCodeHelper(length).Generate();
        }
    }
}
