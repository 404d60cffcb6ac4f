// Stand-in for the Unity engine: WWW, a download. It finishes in its constructor (the game's code
// busy-waits on isDone): file:// URLs read the file, http(s) URLs go through HttpClient (a GET, or a
// POST when there are post data). LoadFromCacheOrDownload of a file:// URL opens the bundle folder.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        byte[] m_bytes = new byte[0];
        AssetBundle m_bundle;
        bool m_wantBundle;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            Fetch(postData);
        }

        WWW(string url, bool bundle)
        {
            this.url = url;
            m_wantBundle = bundle;
            Fetch(null);
        }

        /// <summary>
        /// The version is ignored and nothing is cached, unlike Unity, which caches downloaded
        /// bundles by version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, true); }

        public string url { get; private set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public float progress { get { return isDone ? 1f : 0f; } }
        public override bool keepWaiting { get { return !isDone; } }

        public byte[] bytes { get { return m_bytes; } }

        public string text
        {
            get
            {
                int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
            }
        }

        public AssetBundle assetBundle { get { return m_bundle; } }

        static string LocalPath(string url)
        {
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                var path = Uri.UnescapeDataString(url.Substring("file://".Length));
                return path;
            }
            if (url.Contains("://")) return null;
            return url;
        }

        void Fetch(byte[] postData)
        {
            try
            {
                var local = LocalPath(url ?? "");
                if (local != null)
                {
                    if (m_wantBundle && Directory.Exists(local)) m_bundle = AssetBundle.LoadFromFile(local);
                    else if (File.Exists(local)) m_bytes = File.ReadAllBytes(local);
                    else error = "Couldn't open file " + local;
                }
                else
                {
                    using (var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url))
                    {
                        if (postData != null) request.Content = new ByteArrayContent(postData);
                        using (var response = s_client.SendAsync(request).GetAwaiter().GetResult())
                        {
                            m_bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                            if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                    if (m_wantBundle && error == null) error = "The downloaded data is not an asset bundle folder";
                }
            }
            catch (Exception e)
            {
                error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            isDone = true;
        }

        /// <summary>
        /// Spaces become %20 and hex digits are upper case here, unlike Unity's EscapeURL, which
        /// writes + for a space and lower-case hex.
        /// </summary>
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }

        public void Dispose() { m_bytes = new byte[0]; }
    }
}
