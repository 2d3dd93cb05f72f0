/*
 * Turns a byte array into its SHA-1 digest as text, formatting each of the 20 digest bytes with
 * the caller's format string and joining them in order.
 */
using System.Text;
using System.Security.Cryptography;

namespace SCAN.lib
{
    internal class Cipher
    {
        public static string Hash(byte[] bytes, string stringFormat)
        {
            using (SHA1Managed sha1 = new SHA1Managed())
            {
                var hash = sha1.ComputeHash(bytes);
                var sb = new StringBuilder(hash.Length * 2);

                foreach (byte b in hash)
                {
                    sb.Append(b.ToString(stringFormat));
                }

                return sb.ToString();
            }
        }

    }
}
