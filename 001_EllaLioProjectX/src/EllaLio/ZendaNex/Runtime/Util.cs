using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace EllaLio.ZendaNex.Runtime
{
    public static class Util
    {
        /// <summary>
        /// A URL (file://) for WWW to read a file of StreamingAssets, by its path under it.
        /// </summary>
        public static string GetFileStreamingAssetsPath4WWW(string fileName)
        {
            var path = Path.Combine(Application.streamingAssetsPath, fileName).Replace('\\', '/');
            return path.StartsWith("/") ? "file://" + path : "file:///" + path;
        }

        /// <summary>
        /// '/' separators, no doubled or trailing ones.
        /// </summary>
        public static string ReformPathString(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }
            path = path.Replace('\\', '/');
            while (path.Contains("//"))
            {
                path = path.Replace("//", "/");
            }
            return path.TrimEnd('/');
        }

        /// <summary>
        /// The platform folder name under which an update server keeps the resources of this
        /// client.
        /// </summary>
        public static string GetCurrentTargetPlatform()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return "Android";
                case RuntimePlatform.IPhonePlayer:
                    return "iOS";
                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.OSXEditor:
                    return "StandaloneOSX";
                case RuntimePlatform.LinuxPlayer:
                case RuntimePlatform.LinuxEditor:
                    return "StandaloneLinux64";
                default:
                    return "StandaloneWindows64";
            }
        }

        /// <summary>
        /// MD5 of the bytes as lower-case hex.
        /// </summary>
        public static string CreateMd5FromBytes(byte[] bytes)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(bytes ?? new byte[0]);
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
