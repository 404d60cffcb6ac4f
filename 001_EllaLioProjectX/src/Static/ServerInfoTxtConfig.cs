/*
 * Parses server information text into a case-insensitive key/value dictionary, held in one lazily
 * created instance, and answers login checks from it. InitServerInfoConfig must run first. It
 * clears the dictionary, parses key=value lines, and then copies LoginAgent_Android and
 * TranslateServerUrl into GameTXTConfig when they are present. Server state, the GM user set and
 * the internal user id list are derived from the dictionary on first read and cached. Init resets
 * the cached state and the id list, but not the GM set or its all-users flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Static
{
    public class ServerInfoTxtConfig
    {
        public enum ServerState
        {
            None,
            Normal,
            UnderMaintenance,
        }

        #region data
        #region GameServerSerInfoTxt

        /// <summary>
        /// None means the state has not been derived yet; ServersState fills it from the dictionary
        /// on first read.
        /// </summary>
        private ServerState m_serverState = ServerState.None;

        #endregion

        #region data GM-User
         
        private HashSet<string> m_GMUserHashSet = null;
        /// <summary>
        /// Set when the GM list contains "*"; IsItGMUser then accepts every name.
        /// </summary>
        private bool m_isAllUserAllowedUseGM = false;
        #endregion

        #region InternalUser
        /// <summary>
        /// Null means there is no usable data; an empty list means every user id is allowed.
        /// </summary>
        List<string> m_internalUserIdList = null;
        #endregion
        private static ServerInfoTxtConfig m_instance = null;

        private Dictionary<string, string> m_serverInfoDataDict = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        #endregion

        #region key
        private const string GMUserList = "GMUserList";
        private const string ServerState_Key = "serverStatus";
        private const string InternalUserIdList_Key = "userIdList";
        #endregion
        #region  Setting
        private ServerInfoTxtConfig() { }
        
        public void InitServerInfoConfig(string txt)
        {
            try
            {
                //初始化
                m_serverState = ServerState.None;
                m_internalUserIdList = null;
                m_serverInfoDataDict.Clear();

                Debug.Log("InitServerInfoConfig::LoadServerInfoConfig txt:" + txt);
                var lines = new List<string>(txt.Split(new string[] { "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries));

                for (int i = 0; i < lines.Count;)
                {
                    //去处以"//"开头的行和空行
                    if (lines[i].StartsWith("//") || string.IsNullOrEmpty(lines[i]))
                    {
                        // 当前行是注释行
                        lines.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }

                //加载文件中的各个字段
                foreach (var item in lines)
                {
                    // Only the first "=" splits the line, so a value may itself contain "="; a
                    // line that yields fewer than two parts, such as one with no "=", is skipped.
                    string[] keyPair = item.Split(new string[] { "=" }, 2, StringSplitOptions.RemoveEmptyEntries);
                    if(keyPair == null || keyPair.Length < 2)
                    {
                        continue;
                    } 
                    // A repeated key keeps the value from its last line.
                    m_serverInfoDataDict[keyPair[0].Trim()] = keyPair[1].Trim();

                    Debug.Log(string.Format("key:{0}, value:{1}", keyPair[0].Trim(), keyPair[1].Trim()));
                }

                //赋值
                if(!string.IsNullOrEmpty(LoginAgent))
                {
                    // Server-supplied values override what GameTXTConfig loaded from its local
                    // files; reading LoginAgent above logs an error when the key is absent.
                    GameTXTConfig.LoginAgent = LoginAgent;
                    Debug.Log("GameTXTConfig.LoginAgent:" + GameTXTConfig.LoginAgent);
                }

                if(!string.IsNullOrEmpty(TranslateServerUrl))
                {
                    GameTXTConfig.TranslateServerUrl = TranslateServerUrl;
                }
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed: a null txt ends here with an empty dictionary,
                // and lines stored before an exception are kept.
                Debug.LogError(string.Format("InitServerInfoConfig ERROR = {0}", e));
            }
        } 
        #endregion

        #region function
        public bool IsItGMUser(string name)
        {
            // Reading GMUserHashSet first is what sets the all-users flag; name matching is
            // case-sensitive because the set uses the default string comparer.
            return this.GMUserHashSet.Contains(name) || m_isAllUserAllowedUseGM;
        }

        //判断登陆用户是否允许在维护期间进入游戏
        public bool IsUserIdValidUnderMaintenance(string userId)
        {
            // A missing or blank userIdList gives null and therefore false; a "*" entry gives an
            // empty list and therefore true for everyone.
            if(this.InternalUserIdList != null)
            {
                if(this.InternalUserIdList.Count == 0)
                {
                    return true;
                }
                else
                {
                    return this.InternalUserIdList.Contains(userId);
                }
            }
            else
            {
                //没有合理的数据
                return false;
            }
        }

        public bool IsServerNormal()
        {
            // Any state other than Normal counts as not normal, including the state that results
            // from a missing status key.
            return ServersState == ServerState.Normal;
        }
        #endregion

        #region get/set
        public ServerState ServersState
        {
            get
            {
                if(m_serverState == ServerState.None)
                {
                    string value = string.Empty;
                    if(m_serverInfoDataDict.TryGetValue(ServerState_Key,out value))
                    {
                        // Exactly 1 means Normal; any other integer, including 0, means
                        // UnderMaintenance, so "2" maps to maintenance. A non-numeric value makes
                        // int.Parse throw out of this getter.
                        m_serverState = int.Parse(value) == 1 ? ServerState.Normal : ServerState.UnderMaintenance;
                    }
                    else
                    {
                        Debug.LogError("ServerInfoTxtConfig.ServersState == null");
                        //维护定义为0，出现数据异常则默认置为维护中
                        m_serverState = ServerState.UnderMaintenance;
                    }
                }

                return m_serverState;
            }
        }

        private HashSet<string> GMUserHashSet
        {
            get
            {
                if(m_GMUserHashSet == null)
                {
                    m_GMUserHashSet = new HashSet<string>();
                    string value = string.Empty;
                    if (m_serverInfoDataDict.TryGetValue(GMUserList, out value) && !string.IsNullOrEmpty(value))
                    {
                        // Names are split on ASCII or full-width commas and trimmed, so "alice,
                        // bob" gives {alice, bob}.
                        var names = value.Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var item in names)
                        {
                            // A "*" anywhere stops parsing, empties the set and grants GM rights
                            // to all users; names listed before it are discarded.
                            if (item.Trim() == "*")
                            {
                                m_isAllUserAllowedUseGM = true;
                                m_GMUserHashSet.Clear();
                                break;
                            }
                            m_GMUserHashSet.Add(item.Trim());
                        }
                    }
                }
                return m_GMUserHashSet;
            }
        }

        public List<string> InternalUserIdList
        {
            get
            {
                // While no list exists, the value is recomputed on each read, so a missing key is
                // looked up again every time.
                if(m_internalUserIdList == null)
                {
                    string value = string.Empty;
                    if (m_serverInfoDataDict.TryGetValue(InternalUserIdList_Key, out value) && !string.IsNullOrEmpty(value))
                    {
                        m_internalUserIdList = new List<string>();
                        // A value made only of separators, such as ",", also ends as an empty
                        // list.
                        var names = value.Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var item in names)
                        {
                            if (item.Trim() == "*")
                            { 
                                // An empty list here is the "allow all" marker that
                                // IsUserIdValidUnderMaintenance reads.
                                m_internalUserIdList.Clear();
                                break;
                            }
                            m_internalUserIdList.Add(item.Trim());
                        }
                    }
                }

                return m_internalUserIdList;
            }
        }

        /// <summary>
        /// 服务器下发LoginAgent
        /// </summary>
        public string LoginAgent
        {
            get
            {
                string value = string.Empty;

                // Shares the "LoginAgent_Android" key name with GameTXTConfig, into which
                // InitServerInfoConfig copies this value.
                if (m_serverInfoDataDict.TryGetValue("LoginAgent_Android", out value))
                {
                    return value;
                }

                Debug.LogError("ServerInfoTxtConfig.LoginAgent==null");
                return string.Empty;
            }
            set
            {
                m_serverInfoDataDict["LoginAgent_Android"] = value;
            }
        }

        public string TranslateServerUrl
        {
            get
            {
                string value = string.Empty;
                if (m_serverInfoDataDict.TryGetValue("TranslateServerUrl", out value))
                {
                    return value;
                }

                Debug.LogError("ServerInfoTxtConfig.TranslateServerUrl == null");
                return string.Empty;
            }
            set
            {
                m_serverInfoDataDict["TranslateServerUrl"] = value;
            }
        }
        public string ClientUpLoadLogUrl
        {
            get
            {
                string value = string.Empty;
                if (m_serverInfoDataDict.TryGetValue("ClientUploadLogURL", out value))
                {
                    return value;
                }

                Debug.LogError("ServerInfoTxtConfig.ClientUploadLogURL == null");
                return string.Empty;
            }
            set
            {
                m_serverInfoDataDict["ClientUploadLogURL"] = value;
            }
        }

        #endregion

        #region static


        public static ServerInfoTxtConfig Instance
        {
            get
            {
                // Created on first access and reused afterwards; the private constructor leaves
                // this as the only way to get an instance.
                if (m_instance == null)
                {
                    m_instance = new ServerInfoTxtConfig();
                }
                return m_instance;
            }
        }
        #endregion
    }
}
