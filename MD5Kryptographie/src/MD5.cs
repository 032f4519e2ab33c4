/*
 * Hashes a string with MD5 and returns the digest as hex text, or null if any step throws.
 */
using System.Security.Cryptography;

namespace MD5Kryptographie {
    public static class MD5 {
        public static string HashErzeugen(string in_str_Passwort)
        {
            string str_MD5 = null;
            try
            {
                byte[] byt_MD5;
                // Fully qualified because this static class is itself named MD5.
                System.Security.Cryptography.MD5 MD5Passwort = new MD5CryptoServiceProvider();
                byt_MD5 = System.Text.Encoding.Default.GetBytes(in_str_Passwort);
                byte[] byt_VerschluesseltePW = MD5Passwort.ComputeHash(byt_MD5);

                // Renders the 16 digest bytes as uppercase hex pairs joined by hyphens, like
                // "0A-1B-…".
                str_MD5 = System.BitConverter.ToString(byt_VerschluesseltePW);
            }
            catch
            {
            }
            // Still null if a step above threw, for example when the input is null.
            return str_MD5;
        }
    }
}
