/*
 * Saves player data sections to local cache files and sends player, character, world-entry and
 * app-lifecycle messages to the server. FlushDataSection serializes one section with
 * BinaryFormatter into the file named by GetDataSectionCacheFileName. FlushDataSectionList groups
 * a list of sections into DataSectionContainer chunks and flushes each chunk under a numeric
 * index. Each Send method builds one protocol message and returns whatever
 * m_networkClient.SendMessage reports. The battle pass, ship salvage and system push sections are
 * held in fields and handed out through typed getters.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        /// <summary>
        /// Returned as-is by GetBattlePassDC, GetShipSalvageDC and GetSystemPushDC, with no null
        /// check, so callers see null until these fields are assigned.
        /// </summary>
        private DataSectionBattlePass m_dsBattlePass;
        private DataSectionShipSalvage m_dsShipSalvage;
        private DataSectionSystemPush m_dsSystemPush;

        /// <summary>
        /// Writes nothing when data is null or NeedFlushPersistent returns false. No exception
        /// leaves this method, because failures are caught and logged.
        /// </summary>
        void FlushDataSection<T>(string typeName, T data, int index = -1) where T : DataSection
        {
            if (data == null)
            {
                return;
            }
            if (!data.NeedFlushPersistent())
            {
                return;
            }
            try
            {
                var fileName = GetDataSectionCacheFileName(typeName, index);
                var fileInfo = new FileInfo(fileName);
                // Creates the cache directory first so that WriteAllBytes does not fail on a fresh
                // install.
                if (fileInfo.Directory.Exists == false)
                {
                    fileInfo.Directory.Create();
                }
                using (var ms = new MemoryStream())
                {
                    // Called before serialization, so any state OnFlushed changes is included in
                    // the bytes written to disk.
                    data.OnFlushed();

                    var formatter = new BinaryFormatter();
                    formatter.Serialize(ms, data);
                    // The whole file is replaced with the serialized bytes.
                    System.IO.File.WriteAllBytes(fileName, ms.ToArray());
                    ms.Close();
                    
                    Debug.Log(string.Format("FlushDataSection: {0}", fileName));
                }
            }
            catch (Exception ex)
            {
                // On any failure (directory creation, serialization or write), the persistent
                // version is cleared and the error is logged instead of thrown.
                data.ClearPersistentVersion();
                Debug.Log(string.Format("!!!!FlushDataSection type:{0} exception: {1}",typeName,ex.Message));
            }
        }

        /// <summary>
        /// Worked example: 5 items with splitCount 2 write chunk files 0 (items 0–1), 1 (items 2–3)
        /// and 2 (item 4). When splitCount is 0 or less, no split happens and all items go to one
        /// file with index 0.
        /// </summary>
        void FlushDataSectionList<T>(List<T> dataList, int splitCount) where T : DataSection
        {
            try
            {
                // An empty or null list writes no file at all.
                if (dataList == null || dataList.Count == 0)
                {
                    return;
                }
                var typeName = typeof(T).Name;
                int currentSplitCount = 0;
                int splitIndex = 0;
                // One container is reused for every chunk and is cleared after each flush.
                var container = new DataSectionContainer<T>();
                for (int i = 0; i < dataList.Count; i++)
                {
                    container.DataSessionList.Add(dataList[i]);

                    currentSplitCount++;
                    if (splitCount > 0 && currentSplitCount >= splitCount)
                    {
                        FlushDataSection<DataSectionContainer<T>>(typeName, container, splitIndex);
                        container.Clear();
                        splitIndex++;
                        currentSplitCount = 0;
                    }
                    else if (i >= dataList.Count - 1)
                    {
                        FlushDataSection<DataSectionContainer<T>>(typeName, container, splitIndex);
                    }
                }
                // splitIndex here is one past the last written index when the list divides evenly;
                // for example, 4 items with splitCount 2 log 2 although only files 0 and 1 exist.
                Debug.Log(string.Format("FlushDataSectionList total count:{0}, splitCount:{1}, splitIndex:{2}",dataList.Count,splitCount,splitIndex));
            }
            catch (Exception ex)
            {
                Debug.Log(string.Format("FlushDataSectionList error: exception.msg: {0}",ex.Message));
            }
        }
        public ISystemPushDataContainer GetSystemPushDC()
        {
            return m_dsSystemPush;
        }

        ///
        /// 获取通行证数据
        ///
        public IBattlePassDataContainer GetBattlePassDC()
        {
            return m_dsBattlePass;
        }
        ///
        /// 获取残骸数据
        ///
        public IShipSalvageDataContainer GetShipSalvageDC()
        {
            return m_dsShipSalvage;
        }
        #region Send Request
        
        /// <summary>
        /// Sends the initial player info request with isOnlyCheck set to false. The return value is
        /// the send result, not a server reply.
        /// </summary>
        public override bool SendPlayerInfoInitReq()
        {
            var req = BuildPlayerInfoInitReq(false);
            var ret = m_networkClient.SendMessage(req);
            return ret;
        }
        public bool SendClientSystemPushInfoSyncNtf(ClientOSType osType, string pushToken, int languageType)
        {
            Debug.Log(string.Format("SendClientSystemPushInfoSyncNtf osType: {0}", osType));
            ClientSystemPushInfoSyncNtf clientSystemPushInfoSyncNtf = new ClientSystemPushInfoSyncNtf();
            // The enum is sent as its integer value.
            clientSystemPushInfoSyncNtf.ClientOSType = (int)osType;
            clientSystemPushInfoSyncNtf.ClientLanguageType = languageType;
            clientSystemPushInfoSyncNtf.ClientPushToken = pushToken;
            return m_networkClient.SendMessage(clientSystemPushInfoSyncNtf);
        }
        /// <summary>
        /// 用于session登录失败后重新加载玩家数据
        /// </summary>
        /// <param name="isOnlyCheck"></param>
        /// <returns></returns>
        public override bool SendPlayerInfoReqOnReloginBySession(bool isOnlyCheck)
        {
            // Same request as SendPlayerInfoInitReq, except that the caller's isOnlyCheck flag is
            // passed through.
            var req = BuildPlayerInfoInitReq(isOnlyCheck);
            var ret = m_networkClient.SendMessage(req);
            return ret;
        }


        /// <summary>
        /// Copies the character choices into the request without validation; the server's response
        /// arrives separately.
        /// </summary>
        public bool SendCreateCharactorReq(string playerName, int faction, int proferssion, int gender, int avatarId)
        {
            CreateCharactorReq req = new CreateCharactorReq();
            req.CharactorPlayerName = playerName;
            req.GrandFaction = faction;
            req.Profession = proferssion;
            req.Gender = gender;
            req.AvatarId = avatarId;
            var ret = m_networkClient.SendMessage(req);
            return ret;
        }
        public bool SendChangePlayerNameReq(string playerName)
        {
            ChangePlayerNameReq req = new ChangePlayerNameReq();
            req.NewCharactorPlayerName = playerName;
            var ret = m_networkClient.SendMessage(req);
            return ret;
        }
        /// <summary>
        /// Carries the same fields as SendCreateCharactorReq, but the name goes into PlayerName
        /// instead of CharactorPlayerName.
        /// </summary>
        public bool SendResetCharactorInfoReq(string playerName, int faction, int proferssion, int gender, int avatarId)
        {
            ResetCharactorInfoReq req = new ResetCharactorInfoReq();
            req.PlayerName = playerName;
            req.GrandFaction = faction;
            req.Profession = proferssion;
            req.Gender = gender;
            req.AvatarId = avatarId;
            var ret = m_networkClient.SendMessage(req);
            return ret;
        }
        /// <summary>
        /// WorldEnterReq carries no fields.
        /// </summary>
        public bool SendWorldEnterReq()
        {
            WorldEnterReq req = new WorldEnterReq();
            Debug.Log("SendMessage Send SendWorldEnterReq ");
            var ret = m_networkClient.SendMessage(req);
            return ret;
        }

        /// <summary>
        /// Paired with SendClientAppResumeNtf; neither message carries data.
        /// </summary>
        public bool SendClientAppPauseNtf()
        {
            ClientAppPauseNtf ntf = new ClientAppPauseNtf();
            Debug.Log("SendMessage Send SendClientAppPauseNtf ");
            var ret = m_networkClient.SendMessage(ntf);
            return ret;
        }
        public bool SendExchangeGiftCDKeyReq(string cdKey)
        {
            Debug.Log("SendExchangeGiftCDKeyReq");
            ExchangeGiftCDKeyReq req = new ExchangeGiftCDKeyReq();
            req.GiftCDkey = cdKey;
            var ret = m_networkClient.SendMessage(req);
            return ret;
        }

        public bool SendClientAppResumeNtf()
        {
            ClientAppResumeNtf ntf = new ClientAppResumeNtf();
            Debug.Log("SendMessage Send ClientAppResumeNtf ");
            var ret = m_networkClient.SendMessage(ntf);
            return ret;
        }

        protected override string GetDeviceId()
        {
            // When the login setting disables the SDK, every client reports the same fixed device
            // id.
            if(GameManager.Instance.GameClientSetting.LoginSetting.LoginUseSDK)
                return PDSDK.Instance.GetDeviceID();
            else
                return "longininwithoutsdk";
        }

        protected override string GetClientVersion()
        {
            // Uses Unity's Application.version, which is the version string set in the player
            // settings.
            return Application.version;
        }
        #endregion
    }
}
