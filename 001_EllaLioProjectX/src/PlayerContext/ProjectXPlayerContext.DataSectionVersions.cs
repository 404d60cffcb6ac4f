/*
 * Receives the server's data section notifications and version lists, decides at login whether the
 * client's cached sections still match the server, and loads those caches from disk. Each section
 * handler logs the message version and passes the message to the matching section's init method.
 * OnDBVersionNtf copies every version field into the client's sections.
 * IsDataCacheDirtyByPlayerInfoInitAck compares a summed version total from each side and
 * separately checks selected sections one by one. Cache files sit under Unity's persistentDataPath
 * in a folder per login user id; they are read with BinaryFormatter, and a file that fails to
 * deserialize is deleted.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    // 玩家运行时上下文
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        protected void OnDSPlayerCrackInfoNtf(DSPlayerCrackInfoNtf msg)
        {
            Debug.Log(string.Format("DSPlayerCrackInfoNtf: " + msg.Version));
            m_dsCrack.InitPlayerCrackInfo(msg);
        }

        protected void OnDSCustomizedParameterNtf(DSCustomizedParameterNtf msg)
        {
            Debug.Log(string.Format("OnDSCustomizedParameterNtf: " + msg.Version));
            m_dsCustomizedParameter.InitPlayerCustomizedParameterInfo(msg);
        }

        protected void OnDSPVPInvadeRescueInfoNtf(DSPVPInvadeRescueInfoNtf msg)
        {
            Debug.Log(string.Format("DSPVPInvadeRescueInfoNtf: " + msg.Version));
            m_dsInvadeRescue.InitDataDataSectionInvadeRescueInfo(msg);
        }

        protected void OnDSPlayerChatInfoNtf(DSChatNtf msg)
        {
            Debug.Log(string.Format("OnDSPlayerChatInfoNtf: " + msg.Version));
            m_dsChat.InitPlayerChatInfo(msg);
        }

        protected void OnDSPlayerActivityNtf(DSPlayerActivityNtf msg)
        {
            Debug.Log(string.Format("DSPlayerActivityNtf: " + msg.Version));
            m_dsActivity.InitActivityInfo(msg);
            // Besides the section, m_activityList is rebuilt from the message; clearing first
            // makes a repeated notification replace the list rather than append to it.
            m_activityList.Clear();
            foreach (var info in msg.ActivityList)
            {
                m_activityList.Add(CommonLogicUtil.Convert2ActivityInfo(info));
            }
        }

        protected void OnDSPlayerDiplomacyInfoNtf(DSPlayerDiplomacyInfoNtf msg)
        {
            Debug.Log(string.Format("DSPlayerDiplomacyInfoNtf: " + msg.Version));
            m_dsDiplomacy.InitDiplomacyInfo(msg);
        }

        /// <summary>
        /// Only logs the version; no section is updated.
        /// </summary>
        protected void OnDSPlayerDevelopmentInfoNtf(DSPlayerDevelopmentInfoNtf msg)
        {
            Debug.Log(string.Format("DSPlayerDevelopmentInfoNtf: " + msg.Version));
        }

        protected void OnDSPlayerRechargeOrderNtf(DSPlayerRechargeOrderNtf msg)
        {
            Debug.Log(string.Format("OnDSPlayerRechargeOrderNtf: " + msg.Version));
            m_dsRechargeOrder.InitDataDataSection(msg);
        }
        protected void OnDSPlayerRechargeGiftPackageNtf(DSPlayerRechargeGiftPackageNtf msg)
        {
            Debug.Log(string.Format("OnDSPlayerRechargeGiftPackageNtf: " + msg.Version));
            m_dsRechargeGiftPackage.InitDataDataSection(msg);
        }

        protected void OnDSPlayerRechargeMonthlyCardNtf(DSPlayerRechargeMonthlyCardNtf msg)
        {
            Debug.Log(string.Format("OnDSPlayerRechargeMonthlyCardNtf: " + msg.Version));
            m_dsRechargeMonthlyCard.InitDataDataSection(msg);
        }

        protected void OnDSPlayerRechargeItemNtf(DSPlayerRechargeItemNtf msg)
        {
            Debug.Log(string.Format("OnDSPlayerRechargeItemNtf: " + msg.Version));
            m_dsRechargeItem.InitDataDataSection(msg);
        }

        protected void OnDSShipSalvageNtf(DSShipSalvageNtf msg)
        {
            Debug.Log(string.Format("OnDSShipSalvageNtf: " + msg.Version));
            m_dsShipSalvage.InitDataDataSection(msg);
        }

        /// <summary>
        /// Every version is cast to ushort. Each list loop walks the client's own list and reads
        /// the same index from the message list. The message list must therefore have at least as
        /// many entries as the client's list, or reading past its end throws. Any extra message
        /// entries are ignored.
        /// </summary>
        protected void OnDBVersionNtf(DSVersionNtf msg)
        {
            Debug.Log(string.Format("OnDBVersionNtf BasicVersion: " + msg.DSLevelMiscVersion));
            m_dsPlayerLevelMisc.SetVersion((ushort)msg.DSLevelMiscVersion);
            m_dsPlayerSpaceBasic.SetVersion((ushort)msg.DSSpaceBasicVersion);
            m_dsPlayerPropertiesBasic.SetVersion((ushort)msg.DSPropertiesBasicVersion);
            m_dsPlayerSkill.SetVersion((ushort)msg.DSSkillVersion);
            m_dsPlayerChip.SetVersion((ushort)msg.DSChipSlotVersion);
            m_dsFleetList.SetVersion((ushort)msg.DSFleetVersion);
            for (int i = 0; i < m_dsItemStoreInfoList.Count; ++i)
            {
                m_dsItemStoreInfoList[i].SetVersion((ushort)msg.DSItemStoreVersionList[i]);
            }
            m_dsMotherShipBasic.SetVersion((ushort)msg.DSMotherShipBasicVersion);
            m_dsQuest.SetVersion((ushort)msg.DSQuestVersion);
            for (int i = 0; i < m_dsShipHangarInfoList.Count; ++i)
            {
                m_dsShipHangarInfoList[i].SetVersion((ushort)msg.DSMotherShipHangarVersionList[i]);
            }
            m_dsSignal.SetVersion((ushort)msg.DSSignalVersion);
            m_dsUserGuideStepInfo.SetVersion((ushort)msg.DSUserGuideVersion);

            for (int i = 0; i < m_dsKillRecordInfoList.Count; ++i)
            {
                m_dsKillRecordInfoList[i].SetVersion((ushort)msg.DSKillRecordVersionList[i]);
            }
            m_dsActivity.SetVersion((ushort)msg.DSActivityVersion);
            m_dsCrack.SetVersion((ushort)msg.DSCrackVersion);
            m_dsDelegateMission.SetVersion((ushort)msg.DSDelegateMissionVersion);
            m_dsDrivingLicense.SetVersion((ushort)msg.DSDrivingLicenseVersion);
            m_dsFaction.SetVersion((ushort)msg.DSFactionVersion);
            m_dsFunctionOpenState.SetVersion((ushort)msg.DSFunctionOpenStateVersion);
            for (int i = 0; i < m_dsHiredCaptainInfoList.Count; ++i)
            {
                m_dsHiredCaptainInfoList[i].SetVersion((ushort)msg.DSHiredCaptainVersionList[i]);
            }
            for (int i = 0; i < m_dsMailInfoList.Count; ++i)
            {
                m_dsMailInfoList[i].SetVersion((ushort)msg.DSMailVersionList[i]);
            }
            m_dsNpcShop.SetVersion((ushort)msg.DSNpcShopVersion);
            m_dsProduce.SetVersion((ushort)msg.DSProduceVersion);
            m_dsPVP.SetVersion((ushort)msg.DSPVPVersion);
            m_dsShipCustomTemplate.SetVersion((ushort)msg.DSShipCustomTemplateVersion);
            m_dsTech.SetVersion((ushort)msg.DSTechVersion);
            m_dsItemFreezingTime.SetVersion((ushort)msg.DSItemFreezingTimeVersion);
            m_dsDiplomacy.SetVersion((ushort)msg.DSDiplomacyVersion);
            m_dsChat.SetVersion((ushort)msg.DSDiplomacyVersion);
            m_dsInvadeRescue.SetVersion((ushort)msg.DSPVPInvadeRescueVersion);
            m_dsBattlePass.SetVersion((ushort)msg.DSBattlePassVersion);
        }

        protected void OnServerDataSectionUnsyncNtf(ServerDataSectionUnsyncNtf msg)
        {
            Debug.Log("OnServerDataSectionUnsyncNtf");
            // Runs when the server reports its data sections are out of sync with the client; no
            // versions are compared here.
            ClearDataSectionsCache();
        }

        // 计算Total DS Version//
        protected void CalcTotalDSVersion(ref int version, ref int persistentVersion)
        {
            version = 0;
            persistentVersion = 0;
            version += m_dsPlayerLevelMisc.Version;
            persistentVersion += m_dsPlayerLevelMisc.PersistentVersion;

            version += m_dsPlayerSpaceBasic.Version;
            persistentVersion += m_dsPlayerSpaceBasic.PersistentVersion;

            version += m_dsMotherShipBasic.Version;
            persistentVersion += m_dsMotherShipBasic.PersistentVersion;

            foreach (var dataSectionShipHangarInfo in m_dsShipHangarInfoList)
            {
                version += dataSectionShipHangarInfo.Version;
                persistentVersion += dataSectionShipHangarInfo.PersistentVersion;
            }

            foreach (var dataSectionItemStoreInfo in m_dsItemStoreInfoList)
            {
                version += dataSectionItemStoreInfo.Version;
                persistentVersion += dataSectionItemStoreInfo.PersistentVersion;
            }

            version += m_dsFleetList.Version;
            persistentVersion += m_dsFleetList.PersistentVersion;
            version += m_dsSignal.Version;
            persistentVersion += m_dsSignal.PersistentVersion;
            version += m_dsDelegateMission.Version;

            version += m_dsQuest.Version;
            persistentVersion += m_dsQuest.PersistentVersion;

            version += m_dsUserGuideStepInfo.Version;
            persistentVersion += m_dsUserGuideStepInfo.PersistentVersion;

            foreach (var dataSectionKillRecordInfo in m_dsKillRecordInfoList)
            {
                version += dataSectionKillRecordInfo.Version;
                persistentVersion += dataSectionKillRecordInfo.PersistentVersion;
            }
        }

        /// <summary>
        /// Searches by m_index. If no section matches, a new one is created, initialised with
        /// InitializeDC(this) and appended. This method therefore returns null only when the list
        /// itself is null.
        /// </summary>
        private DataSectionShipHangarInfo GetDataSectionShipHangarInfoByIndex(int index)
        {
            if (m_dsShipHangarInfoList == null)
            {
                return null;
            }
            foreach (var dataSectionShipHangarInfo in m_dsShipHangarInfoList)
            {
                if (dataSectionShipHangarInfo.m_index == index)
                {
                    return dataSectionShipHangarInfo;
                }
            }
            var ret = new DataSectionShipHangarInfo();
            ret.InitializeDC(this);
            m_dsShipHangarInfoList.Add(ret);
            return ret;
        }

        /// <summary>
        /// Returns the mail section whose m_startIndex equals startIndex, or null if none matches;
        /// unlike the hangar lookup, nothing is created.
        /// </summary>
        private DataSectionMailInfo GetDataSectionMailInfoByStarIndex(int startIndex)
        {
            if (m_dsMailInfoList == null)
            {
                return null;
            }
            foreach (var dataSectionItemStoreInfo in m_dsMailInfoList)
            {
                if (dataSectionItemStoreInfo.m_startIndex == startIndex)
                {
                    return dataSectionItemStoreInfo;
                }
            }
            return null;
        }

        private DataSectionItemStoreInfo GetDataSectionItemStoreInfoByStartIndex(int startIndex)
        {
            if (m_dsItemStoreInfoList == null)
            {
                return null;
            }
            foreach (var dataSectionItemStoreInfo in m_dsItemStoreInfoList)
            {
                if (dataSectionItemStoreInfo.m_startIndex == startIndex)
                {
                    return dataSectionItemStoreInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches sections by their captain's instance id; sections whose m_captain is null are
        /// skipped. Returns null when nothing matches.
        /// </summary>
        private DataSectionHiredCaptainInfo GetDataSectionShipHangarInfoByInstanceId(ulong captainInstanceId)
        {
            if (m_dsHiredCaptainInfoList == null)
            {
                return null;
            }
            foreach (var dataSection in m_dsHiredCaptainInfoList)
            {
                if (dataSection.m_captain != null && dataSection.m_captain.GetInstanceId() == captainInstanceId)
                {
                    return dataSection;
                }
            }
            return null;
        }

        private DataSectionKillRecordInfo GetDataSectionKillRecordInfoByItemIndex(int index)
        {
            if (m_dsKillRecordInfoList == null)
            {
                return null;
            }
            foreach (var dataSection in m_dsKillRecordInfoList)
            {
                if (dataSection.m_startIndex == index)
                {
                    return dataSection;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches the guild item store list by m_startIndex and returns null when nothing
        /// matches.
        /// </summary>
        private GuildStoreItemListInfo GetDataSectionGuildItemStoreInfoByStartIndex(int startIndex)
        {
            if (m_dsGuildItemStoreInfoList == null)
            {
                return null;
            }

            foreach (var dataSectionItemStoreInfo in m_dsGuildItemStoreInfoList)
            {
                if (dataSectionItemStoreInfo.m_startIndex == startIndex)
                {
                    return dataSectionItemStoreInfo;
                }
            }

            return null;
        }

        /// <summary>
        /// msg must be a PlayerInfoInitAck, because the result of the "as" cast is used without a
        /// null check. The critical flag and the return value are worked out independently. The
        /// method returns true when the client's summed Version differs from the sum taken from the
        /// ack. Example: client sections totalling 40 against an ack totalling 41 return true.
        /// </summary>
        public override bool IsDataCacheDirtyByPlayerInfoInitAck(object msg, out bool raiseCriticalDataCacheDirty)
        {
            var ack = msg as PlayerInfoInitAck;
            raiseCriticalDataCacheDirty = IsCriticalDataCacheDirty(ack.DSVersion);

            int totalCurVer = 0;
            int totalPerVer = 0;
            CalcTotalDSVersion(ref totalCurVer, ref totalPerVer);
            int calcedDSVersion = CalcDSVersionFromDSVersionNtf(ack.DSVersion);
            if (totalCurVer != calcedDSVersion)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks run in a fixed order: signal, quest and delegate mission versions, then the mail,
        /// hired captain, hangar and item store lists. The first mismatch logs a warning and
        /// returns true. For each list the counts are compared before the entries, so the index
        /// loop never reads past the end of the message list.
        /// </summary>
        private bool IsCriticalDataCacheDirty(DSVersionNtf ntf)
        {
            if (m_dsSignal.Version != ntf.DSSignalVersion)
            {
                Debug.LogWarning(string.Format("m_dsSignal Dirty! cur:{0}, ntf:{1}", m_dsSignal.Version, ntf.DSSignalVersion));
                return true;
            }
            if (m_dsQuest.Version != ntf.DSQuestVersion)
            {
                Debug.LogWarning(string.Format("m_dsQuest Dirty! cur:{0}, ntf:{1}", m_dsQuest.Version, ntf.DSQuestVersion));
                return true;
            }
            if (m_dsDelegateMission.Version != ntf.DSDelegateMissionVersion)
            {
                Debug.LogWarning(string.Format("m_dsDelegateMission Dirty! cur:{0}, ntf:{1}", m_dsDelegateMission.Version, ntf.DSDelegateMissionVersion));
                return true;
            }
            if (m_dsMailInfoList.Count != ntf.DSMailVersionList.Count)
            {
                Debug.LogWarning(string.Format("m_dsMailInfoList Dirty! count cur:{0}, ntf:{1}", m_dsMailInfoList.Count, ntf.DSMailVersionList.Count));
                return true;
            }
            for (int i = 0; i < m_dsMailInfoList.Count; ++i)
            {
                if (m_dsMailInfoList[i].Version != ntf.DSMailVersionList[i])
                {
                    Debug.LogWarning(string.Format("m_dsMailInfoList Dirty index:{0} curr:{1} ntf:{2}", i, m_dsMailInfoList[i].Version, ntf.DSMailVersionList[i]));
                    return true;
                }
            }
            if (m_dsHiredCaptainInfoList.Count != ntf.DSHiredCaptainVersionList.Count)
            {
                Debug.LogWarning(string.Format("m_dsHiredCaptainInfoList count Dirty cur:{0}, ntf:{1}", m_dsHiredCaptainInfoList.Count, ntf.DSHiredCaptainVersionList.Count));
                return true;
            }
            for (int i = 0; i < m_dsHiredCaptainInfoList.Count; ++i)
            {
                if (m_dsHiredCaptainInfoList[i].Version != ntf.DSHiredCaptainVersionList[i])
                {
                    Debug.LogWarning(string.Format("m_dsHiredCaptainInfoList Dirty index:{0} cur:{1} ntf:{2}", i, m_dsHiredCaptainInfoList[i].Version, ntf.DSHiredCaptainVersionList[i]));
                    return true;
                }
            }

            if (m_dsShipHangarInfoList.Count != ntf.DSMotherShipHangarVersionList.Count)
            {
                Debug.LogWarning(string.Format("m_dsShipHangarInfoList count Dirty! cur:{0} ntf:{1}", m_dsShipHangarInfoList.Count, ntf.DSMotherShipHangarVersionList.Count));
                return true;
            }
            for (int i = 0; i < m_dsShipHangarInfoList.Count; ++i)
            {
                if (m_dsShipHangarInfoList[i].Version != ntf.DSMotherShipHangarVersionList[i])
                {
                    Debug.LogWarning(string.Format("ShipHangarInfo Dirty! index:{0}, cur:{1}, ntf:{2}", i, m_dsShipHangarInfoList[i].Version, ntf.DSMotherShipHangarVersionList[i]));
                    return true;
                }
            }
            if (m_dsItemStoreInfoList.Count != ntf.DSItemStoreVersionList.Count)
            {
                Debug.LogWarning(string.Format("m_dsItemStoreInfoList count Dirty! cur:{0}, ntf:{1}", m_dsItemStoreInfoList.Count, ntf.DSItemStoreVersionList.Count));
                return true;
            }
            for (int i = 0; i < m_dsItemStoreInfoList.Count; ++i)
            {
                if (m_dsItemStoreInfoList[i].Version != ntf.DSItemStoreVersionList[i])
                {
                    Debug.LogWarning(string.Format("ItemStoreInfo Dirty! index:{0} cur:{1} ntf:{2}", i, m_dsItemStoreInfoList[i].Version, ntf.DSItemStoreVersionList[i]));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds up the same fields that CalcTotalDSVersion reads from the client sections. Kill
        /// record versions are cast to int before they are added.
        /// </summary>
        private int CalcDSVersionFromDSVersionNtf(DSVersionNtf ntf)
        {
            int totalVer = 0;
            totalVer += ntf.DSLevelMiscVersion;
            totalVer += ntf.DSSpaceBasicVersion;
            totalVer += ntf.DSMotherShipBasicVersion;
            foreach (var ver in ntf.DSMotherShipHangarVersionList)
            {
                totalVer += ver;
            }
            foreach (var ver in ntf.DSItemStoreVersionList)
            {
                totalVer += ver;
            }
            totalVer += ntf.DSFleetVersion;
            totalVer += ntf.DSSignalVersion;
            totalVer += ntf.DSDelegateMissionVersion;
            totalVer += ntf.DSQuestVersion;
            totalVer += ntf.DSUserGuideVersion;
            foreach (var ver in ntf.DSKillRecordVersionList)
            {
                totalVer += (int)ver;
            }
            return totalVer;
        }

        // DataSection缓存
        private static string GetDataSectionCacheFileName(string typeName, int index = -1)
        {
            if (index == -1)
            {
                return string.Format("{0}/{1}.dat", GetServerSyncDataSectionCacheFilePathName(), typeName);
            }
            if (index == -2)
            {
                return string.Format("{0}/{1}.dat", GetClienCustomCacheFilePathName(), typeName);
            }
            return string.Format("{0}/{1}_{2:D3}.dat", GetServerSyncDataSectionCacheFilePathName(), typeName, index);
        }

        private static string GetServerSyncDataSectionCacheFilePathName()
        {
            // The login user id is part of the path, so each user has a separate cache.
            return string.Format("{0}/{1}/{2}", UnityEngine.Application.persistentDataPath, GameManager.Instance.LoginUserId, ServerDataSectionPathName);
        }

        private static string GetClienCustomCacheFilePathName()
        {
            return string.Format("{0}/{1}/{2}", UnityEngine.Application.persistentDataPath, GameManager.Instance.LoginUserId, ClientDataSectionPathName);
        }

        /// <summary>
        /// Always returns a section: the cached one, or a new T when the file is missing,
        /// unreadable, or holds another type (the "as" cast then gives null). errorCode stays 0
        /// unless deserialization throws, in which case it becomes -1.
        /// </summary>
        private T InitDataSection<T>(string typeName, int index, out int errorCode) where T : DataSection, new()
        {
            errorCode = 0;
            var fileName = GetDataSectionCacheFileName(typeName, index);
            T ret = null;
            if (File.Exists(fileName))
            {
                using (FileStream stream = File.OpenRead(fileName))
                {
                    try
                    {
                        var binaryFormator = new BinaryFormatter();
                        ret = binaryFormator.Deserialize(stream) as T;
                        stream.Close();
                        return ret;
                    }
                    catch (Exception ex)
                    {
                        Debug.Log(string.Format("InitDataSection error: type {0} exception:{1}", typeName, ex.Message));
                        stream.Close();
                        // The unreadable file is deleted, so a later load does not fail on it
                        // again and a new T is built instead.
                        File.Delete(fileName);
                        errorCode = -1;
                    }
                }
            }
            if (ret == null)
            {
                ret = new T();
            }
            return ret;
        }

        /// <summary>
        /// A failed load is logged as an error, but the caller still receives a new empty section
        /// rather than null.
        /// </summary>
        private T InitSingleDataSection<T>(string typeName, int index = -1) where T : DataSection, new()
        {
            int errorCode;
            var dataSection = InitDataSection<T>(typeName, index, out errorCode);
            if (errorCode != 0)
            {
                Debug.LogError(string.Format("InitSingleDataSection error: typeName {0}", typeName));
            }
            return dataSection;
        }

        /// <summary>
        /// Collects the server sync cache files named TypeName_NNN.dat, loads each one as a
        /// DataSectionContainer&lt;T&gt; in index order, and concatenates their DataSessionList
        /// contents. If any file fails, or an exception is thrown, the result is emptied and every
        /// matched file is deleted. A missing folder returns an empty list and deletes nothing.
        /// </summary>
        private List<T> InitDataSectionList<T>() where T : DataSection
        {
            var ret = new List<T>();
            var cacheFileList = new List<string>();
            try
            {
                var pathName = GetServerSyncDataSectionCacheFilePathName();
                if (!Directory.Exists(pathName))
                {
                    return ret;
                }
                var dirInfo = new DirectoryInfo(pathName);
                var files = dirInfo.GetFiles();
                var indexList = new List<int>();
                // Exactly three digits are captured, which matches the D3 padding used by
                // GetDataSectionCacheFileName; the index is read from the first group.
                var pattern = typeof(T).Name + "_(\\d{3}).dat$";
                foreach (var file in files)
                {
                    var match = Regex.Match(file.Name, pattern);
                    if (match.Success)
                    {
                        indexList.Add(int.Parse(match.Groups[1].Value));
                        cacheFileList.Add(file.FullName);
                    }
                }
                // Sorts indexes ascending, so files found in the order 002, 000, 001 are loaded as
                // 0, 1, 2 and their sections are appended in that order.
                indexList.Sort((left, right) => left - right);
                bool allLoaded = true;
                foreach (var index in indexList)
                {
                    int errorCode;
                    var container = InitDataSection<DataSectionContainer<T>>(typeof(T).Name, index, out errorCode);
                    if (errorCode == 0)
                    {
                        ret.AddRange(container.DataSessionList);
                    }
                    else
                    {
                        // The partial result is discarded, so callers never receive only some of
                        // the sections.
                        ret.Clear();
                        allLoaded = false;
                        break;
                    }
                }
                if (allLoaded)
                {
                    return ret;
                }
            }
            catch (Exception ex)
            {
                Debug.Log(string.Format("InitDataSectionList<T> error: type {0} exception des:{1}", typeof(T), ex.Message));
            }
            try
            {
                Debug.Log("InitDataSectionList<T> error DeleteAllFile");
                foreach (var cacheFile in cacheFileList)
                {
                    if (File.Exists(cacheFile))
                    {
                        File.Delete(cacheFile);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Log("InitDataSectionList<T> error DeleteFile Failed: " + ex.Message);
            }
            return ret;
        }
    }
}
