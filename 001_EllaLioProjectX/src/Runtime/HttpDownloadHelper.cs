/*
 * Coroutine that finds a reachable asset bundle update server. It downloads a text file from the
 * configured root URL and splits it into comma-separated server base URLs. It then probes each in
 * list order by downloading that server's bundle version file for the current platform. The first
 * server that answers is reported through onEnd(true, entry); if the list cannot be fetched or no
 * server answers, onEnd(false, empty string) is called.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Tools;
using EllaLio.ProjectX.Static;

namespace EllaLio.ProjectX.Runtime
{
    public class HttpDownloadHelper
    {
        public static IEnumerator DownloadAssetBundleUpdateServerUrl(System.Action<bool, string> onEnd = null)
        {
            Debug.Log(
                string.Format("HttpDownloadHelper:DownloadResouceUpdateServerUrl  url = {0}",
                    GameTXTConfig.AssetBundleDownloadUrlRoot));
            string[] updateServerUrls = null;
            yield return HttpUtil.DownloadFileFromHttp(GameTXTConfig.AssetBundleDownloadUrlRoot,
                (ret, www) =>
                {
                    if (!ret)
                    {
                        Debug.LogError(
                            string.Format(
                                "HttpDownloadHelper:DownloadResouceUpdateServerUrl Failed to download txt file from {0}",
                                GameTXTConfig.AssetBundleDownloadUrlRoot));
                        return;
                    }

                    // A failed download returns before this point, leaving updateServerUrls null
                    // so the probe loop is skipped and the failure path below runs.
                    updateServerUrls = www.text.Trim().Split(',');
                    if (updateServerUrls != null)
                    {
                        Debug.Log(string.Format("HttpDownloadHelper:DownloadResouceUpdateServerUrl downLoad url sucess, url.Length = {0}",
                            updateServerUrls.Length));
                    };
                });

            if (updateServerUrls != null && updateServerUrls.Length > 0)
            {
                for (int i = 0; i < updateServerUrls.Length; i++)
                {
                    var url = string.Format("{0}/{1}/{2}", updateServerUrls[i].Trim('/'),
                        Util.GetCurrentTargetPlatform(), PathHelper.BundleDataVersionFileName);
                    bool isSuccess = false;
                    yield return HttpUtil.DownloadFileFromHttp(url,
                        (ret, www) =>
                        {
                            isSuccess = ret;
                            Debug.Log(string.Format("HttpDownloadHelper:DownloadResouceUpdateServerUrl download from {0} {1}",
                                url, isSuccess));
                        });

                    // isSuccess is set only inside the callback, so it stays false unless success
                    // is reported; yield break stops further probing after the first success.
                    if (isSuccess)
                    {
                        if (onEnd != null)
                        {
                            onEnd(true, updateServerUrls[i]);
                        }

                        yield break;
                    }
                }
            }

            Debug.LogError(
                string.Format(
                    "HttpDownloadHelper:DownloadResouceUpdateServerUrl Failed to get update client server url from {0}",
                    GameTXTConfig.AssetBundleDownloadUrlRoot));
            if (onEnd != null)
            {
                onEnd(false, string.Empty);
            }
        }
    }
}
