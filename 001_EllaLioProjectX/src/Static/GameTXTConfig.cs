/*
 * Keeps client settings as case-insensitive key/value strings in one static dictionary and exposes
 * them through static properties. LoadGameConfig first stores built-in defaults through the
 * setters. It then reads Config/GameConfig.txt from StreamingAssets, falls back to
 * Config/GameConfig2.txt when the first read fails or is empty, and lets each key=value line
 * replace the matching entry. Getters log an error and return an empty string, or a sentinel port,
 * when a key is missing, so a read made before the coroutine runs sees only what setters have
 * stored. ServerInfoTxtConfig can later overwrite some entries through these setters.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Static
{
    /// <summary>
    /// 游戏客户端本地设定txt读取类（以键值对的存储方式保存数据）
    /// </summary>

    public class GameTXTConfig
    {
        protected const string ServerInfoTxtURL_Key = "ServerStatusInfoURL";
        /// <summary>
        /// Keys compare without regard to case, so "gameserverport" in the file replaces the
        /// GameServerPort default.
        /// </summary>
        private static Dictionary<string, string> dic = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);


        public static IEnumerator LoadGameConfig()
        {
            // Defaults are stored before loading so that they remain when neither file can be
            // read; any file line with the same key replaces them.
            GameServerAddress = "203.0.113.10";
            GameServerPort = 7003;
            AssetBundleDownloadUrlRoot = "http://203.0.113.10:8081/0718/UpdateClientServerURL.txt";
            LoginAnnouncementURL = "http://203.0.113.10:8081/0718/Announcements.txt";
            ServerInfoTxtURL = " http://203.0.113.10:8081/0718/serverInfo.txt";
            TranslateServerUrl = "http://203.0.113.10:7026/Translate";


            try
            {
                Debug.Log("LoadGameConfig()");
                string content = string.Empty;
                

                //第一步：从配置文件里读配置
                WWW www = new WWW(Util.GetFileStreamingAssetsPath4WWW("Config/GameConfig.txt"));
                // Spins on the calling thread until the request completes, so the whole load
                // finishes in one coroutine step instead of being spread across frames.
                while (www.isDone == false)
                {
                    // 免费版SDK，会阻塞异步加载，所以暂时不能yield，只能immediate了
                }

                // A failed read is only logged; content stays empty, which sends control on to the
                // second file.
                if (!string.IsNullOrEmpty(www.error))
                {
                    // 不报错
                    Debug.Log(string.Format("LoadGameConfig() failed = {0}", www.error));
                }
                else
                {
                    content = www.text;
                }
                www.Dispose();

                //第二步：如果读不到，从StreamingAssets的文件读
                if (string.IsNullOrEmpty(content))
                {
                    WWW www2 = new WWW(Util.GetFileStreamingAssetsPath4WWW("Config/GameConfig2.txt"));
                    while (www2.isDone == false)
                    {
                        // 免费版SDK，会阻塞异步加载，所以暂时不能yield，只能immediate了
                    }

                    if (!string.IsNullOrEmpty(www2.error))
                    {
                        // 不报错
                        Debug.Log(string.Format("LoadGameConfig2() failed = {0}", www2.error));
                        // If the fallback also fails, the coroutine ends here with only the
                        // defaults in place.
                        www2.Dispose();
                        // 没有就不读了
                        yield break;
                    }
                    else
                    {
                        content = www2.text;
                        www2.Dispose();
                    }
                }
                // Splits on both Unix and Windows line endings and drops blank lines; if the
                // fallback returned empty text, no lines remain and nothing changes.
                List<string> lines = new List<string>(content.Split(new string[] { "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries));

                for (int i = 0; i < lines.Count;)
                {
                    // Only lines whose very first characters are "//" are removed; an indented
                    // comment is not trimmed first, so it goes on to key parsing.
                    if (lines[i].StartsWith("//"))
                    {
                        // 当前行是注释行
                        lines.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }

                foreach (var item in lines)
                {
                    // A line with no "=", or with an empty key or value, is skipped. A value that
                    // itself contains "=" is kept whole, since only the first "=" splits the line.
                    string[] keyPair = item.Split(new string[] { "=" }, 2, StringSplitOptions.None);
                    if (keyPair.Length < 2)
                    {
                        continue;
                    }
                    string key = keyPair[0].Trim();
                    string value = keyPair[1].Trim();
                    if (key.Length == 0 || value.Length == 0)
                    {
                        continue;
                    }
                    // Later lines win, so a key repeated in the file keeps its last value.
                    dic[key] = value;

                    Debug.Log(string.Format("GameTxtConfig: key:{0}, value:{1}", key, dic[key]));
                }
            }
            catch (Exception e)
            {
                // Any exception during reading or parsing is logged and swallowed, and entries
                // stored before it stay in place.
                Debug.LogError(string.Format("LoadGameConfig() ERROR = {0}", e));
            }

            // The single yield comes after all the work, so a caller waiting on the coroutine
            // resumes once loading is done.
            yield return null;
        }

        /// <summary>
        /// Backed by the "LoginAgent_Android" key, which ServerInfoTxtConfig.InitServerInfoConfig
        /// writes when the server info supplies one.
        /// </summary>
        public static string LoginAgent
        {
            get
            {
                string value = string.Empty;

                if (dic.TryGetValue("LoginAgent_Android", out value))
                {
                    return value;
                }

                Debug.LogError("GameTXTConfig.LoginAgent_Android==null");
                return string.Empty;
            }
            set
            {
                dic["LoginAgent_Android"] = value;
            }
        }

        /// <summary>
        /// Read-only and given no default here, so it stays empty unless a config file supplies it;
        /// a missing key logs only a warning.
        /// </summary>
        public static string GameServerDomain
        {
            get
            {
                string value = string.Empty;

                if (dic.TryGetValue("GameServerDomain", out value))
                {
                    return value;
                }

                Debug.LogWarning("GameTXTConfig.GameServerDomain==null");
                return string.Empty;
            }
        }


        public static string GameServerAddress
        {
            get
            {
                string value = string.Empty;

                if (dic.TryGetValue("GameServerAddress", out value))
                {
                    return value;
                }

                Debug.LogError("GameTXTConfig.GameServerAddress==null");
                return string.Empty;
            }
            set
            {
                dic["GameServerAddress"] = value;
            }
        }

        public static int GameServerPort
        {
            get
            {
                string strValue = string.Empty;
                int value = -1;
                // Returns -1 when the key is missing, but 0 when the key exists and fails to
                // parse, because int.TryParse resets value on failure.
                if (dic.TryGetValue("GameServerPort", out strValue) && int.TryParse(strValue, out value))
                {
                    return value;
                }

                Debug.LogError("GameTXTConfig.GameServerPort==null or int.TryParse ERROR");
                return value;
            }
            set
            {
                // The port is stored as text, so the getter parses it back on every read.
                dic["GameServerPort"] = value.ToString();
            }
        }

        public static string AssetBundleDownloadUrlRoot
        {
            get
            {
                string value = string.Empty;

                if (dic.TryGetValue("AssetBundleDownloadUrlRoot", out value))
                {
                    return value;
                }

                Debug.LogError("GameTXTConfig.AssetBundleDownloadUrlRoot==null");
                return string.Empty;
            }
            set
            {
                dic["AssetBundleDownloadUrlRoot"] = value;
            }
        }

        public static string LoginAnnouncementURL
        {
            get
            {
                string value = string.Empty;

                if (dic.TryGetValue("LoginAnnouncementURL", out value))
                {
                    return value;
                }

                Debug.LogError("GameTXTConfig.LoginAnnouncementURL==null");
                return string.Empty;
            }
            set
            {
                dic["LoginAnnouncementURL"] = value;
            }
        }

        public static string ServerInfoTxtURL
        {
            get
            {
                string value = string.Empty;
                // Uses the ServerInfoTxtURL_Key constant, so a file line keyed
                // "ServerStatusInfoURL" overrides this setting.
                if (dic.TryGetValue(ServerInfoTxtURL_Key, out value))
                {
                    return value;
                }

                Debug.LogError("GameTXTConfig.ServerInfoTxtURL == null");
                return string.Empty;
            }
            set
            {
                dic[ServerInfoTxtURL_Key] = value;
            }
        }

        public static string TranslateServerUrl 
        {
            get 
            {
                string value = string.Empty;
                if (dic.TryGetValue("TranslateServerUrl", out value))
                {
                    return value;
                }

                Debug.LogError("GameTXTConfig.TranslateServerUrl == null");
                return string.Empty;
            }
            set
            {
                dic["TranslateServerUrl"] = value;
            }
        }
    } 
}
