using System.Security.Cryptography;
using System.Text;

namespace VersionControl
{
    public class MD5Bulider
    {
        /// <summary>
        /// MD5 of the UTF-8 bytes of the text, as 32 lower-case hex digits.
        /// </summary>
        public static string MDString(string text)
        {
            byte[] hash;
            using (MD5 md5 = MD5.Create())
            {
                hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
            }
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
