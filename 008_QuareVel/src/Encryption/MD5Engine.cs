using System;
using System.Diagnostics.Contracts;
using System.Security.Cryptography;
using System.Text;

namespace QuareVel.Encryption
{
    /// <summary>
    /// MD5 hashes of texts (UTF-8), e.g. checksums and identifiers derived from a text.
    /// </summary>
    public static class MD5Engine
    {
        /// <summary>
        /// Gets the 16 bytes of the MD5 hash of <paramref name="text"/>.
        /// </summary>
        public static byte[] GetMd5HashBinary(string text)
        {
            Contract.Requires<ArgumentNullException>(text != null);

            using (var md5 = MD5.Create())
            {
                return md5.ComputeHash(Encoding.UTF8.GetBytes(text));
            }
        }

        /// <summary>
        /// Gets the MD5 hash of <paramref name="text"/> as 32 hexadecimal digits.
        /// </summary>
        public static string GetMD5Hash(string text)
        {
            return BitConverter.ToString(GetMd5HashBinary(text)).Replace("-", string.Empty).ToLowerInvariant();
        }
    }
}
