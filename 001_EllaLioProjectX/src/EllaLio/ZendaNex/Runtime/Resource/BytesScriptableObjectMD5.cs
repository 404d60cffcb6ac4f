using System.Security.Cryptography;
using System.Text;

namespace EllaLio.ZendaNex.Runtime.Resource
{
    /// <summary>
    /// A bytes asset that also carries the MD5 of its bytes (lower-case hex), which the config
    /// data loaders report to the server to check that both sides read the same tables.
    /// </summary>
    public class BytesScriptableObjectMD5 : BytesScripableObject
    {
        public string m_MD5;

        public override void SetBytes(byte[] bytes)
        {
            base.SetBytes(bytes);
            m_MD5 = ComputeMD5(bytes);
        }

        public static string ComputeMD5(byte[] bytes)
        {
            if (bytes == null)
            {
                return string.Empty;
            }
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(bytes);
                var sb = new StringBuilder(hash.Length * 2);
                foreach (var b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
