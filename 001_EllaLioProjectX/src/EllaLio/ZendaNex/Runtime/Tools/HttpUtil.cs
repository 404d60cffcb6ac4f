using System;
using System.Collections;
using System.Net.Http;
using UnityEngine;

namespace EllaLio.ZendaNex.Runtime.Tools
{
    /// <summary>
    /// Small HTTP helpers for coroutines: fetch a file, send a file.
    /// </summary>
    public static class HttpUtil
    {
        /// <summary>
        /// Fetches url (a POST of postData when given) and waits at most timeOutSeconds;
        /// onEnd gets true with the finished request, or false when it failed or timed out.
        /// </summary>
        public static IEnumerator DownloadFileFromHttp(string url, Action<bool, WWW> onEnd, byte[] postData = null, int timeOutSeconds = 10)
        {
            if (string.IsNullOrEmpty(url))
            {
                Debug.LogError("HttpUtil.DownloadFileFromHttp fail: empty url");
                onEnd(false, null);
                yield break;
            }
            var www = postData == null ? new WWW(url) : new WWW(url, postData);
            var deadline = Time.realtimeSinceStartup + timeOutSeconds;
            while (!www.isDone)
            {
                if (Time.realtimeSinceStartup > deadline)
                {
                    Debug.LogError(string.Format("HttpUtil.DownloadFileFromHttp time out url={0}", url));
                    onEnd(false, www);
                    yield break;
                }
                yield return null;
            }
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogError(string.Format("HttpUtil.DownloadFileFromHttp fail url={0} error={1}", url, www.error));
                onEnd(false, www);
                yield break;
            }
            onEnd(true, www);
        }

        /// <summary>
        /// The name a log file is saved under on the upload server: the fields joined by '_'
        /// ("#" stands for what is not known), then the source file name.
        /// </summary>
        public static string GetUploadFileServerSaveName(RuntimePlatform platform, string version, string basicResourceVersion,
            string resourceVersion, string deviceId, string playerName, string srcFileName)
        {
            return string.Format("{0}_{1}_{2}_{3}_{4}_{5}_{6}_{7}",
                platform, version, basicResourceVersion, resourceVersion, deviceId, playerName,
                DateTime.Now.ToString("yyyyMMddHHmmss"), srcFileName);
        }

        /// <summary>
        /// Posts a file to url as multipart form data (fields "file" and "desc"); the returned
        /// task ends true when the server answered with success.
        /// </summary>
        public static System.Threading.Tasks.Task<bool> UploadFile(string url, string saveName, byte[] content, string desc)
        {
            return System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {
                    using (var client = new HttpClient())
                    using (var form = new MultipartFormDataContent())
                    {
                        client.Timeout = TimeSpan.FromSeconds(60);
                        form.Add(new ByteArrayContent(content), "file", saveName);
                        form.Add(new StringContent(desc ?? string.Empty), "desc");
                        var response = await client.PostAsync(url, form);
                        return response.IsSuccessStatusCode;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(string.Format("HttpUtil.UploadFile fail url={0}: {1}", url, e.Message));
                    return false;
                }
            });
        }
    }
}
