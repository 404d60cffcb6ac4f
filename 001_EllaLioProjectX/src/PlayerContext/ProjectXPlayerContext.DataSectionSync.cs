/*
 * Keeps the client's copies of server data sections in step with the server. Notification handlers
 * copy each incoming protocol message into its matching section object. Single sections get the
 * whole message through their own Init method. Chunked sections (item store, mail, kill records,
 * hired captains) are found by start index or instance id and created when missing.
 * TickDataSection calls FlushDataSections at most once per 30 seconds of Timer.m_currTime, and
 * only after m_isDataSectionInited is set. FlushDataSections hands every section to
 * FlushDataSection or FlushDataSectionList. The static ClearDataSectionsCache deletes the cache
 * directory and resets the "DataSectionDirty" PlayerPrefs flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        /// <summary>
        /// 冲刷DataSection
        /// </summary>
        public void FlushDataSections()
        {
            // Each section is passed under the simple name of the type written in typeof(...), so
            // renaming one of these classes changes the key it is flushed under.
            FlushDataSection(typeof(DataSectionPlayerLevelMisc).Name, m_dsPlayerLevelMisc);
            FlushDataSection(typeof(DataSectionPlayerSpaceBasic).Name, m_dsPlayerSpaceBasic);
            FlushDataSection(typeof(DataSectionMotherShipBasic).Name, m_dsMotherShipBasic);
            FlushDataSection(typeof(DataSectionQuestInfo).Name, m_dsQuest);
            FlushDataSection(typeof(DataSectionSignalListInfo).Name, m_dsSignal);
            FlushDataSection(typeof(DataSectionPlayerPropertiesBasic).Name, m_dsPlayerPropertiesBasic);
            FlushDataSection(typeof(DataSectionPlayerSkill).Name, m_dsPlayerSkill);
            FlushDataSection(typeof(DataSectionPlayerChip).Name, m_dsPlayerChip);
            FlushDataSection(typeof(DataSectionUserGuideStepInfo).Name, m_dsUserGuideStepInfo);
            FlushDataSection(typeof(DataSectionActivityInfo).Name, m_dsActivity);
            FlushDataSection(typeof(DataSectionCrackInfo).Name, m_dsCrack);
            FlushDataSection(typeof(DataSectionDelegateMissionInfo).Name, m_dsDelegateMission);
            FlushDataSection(typeof(DataSectionDrivingLicense).Name, m_dsDrivingLicense);
            FlushDataSection(typeof(DataSectionFactionInfo).Name, m_dsFaction);
            FlushDataSection(typeof(DataSectionFunctionOpenState).Name, m_dsFunctionOpenState);
            FlushDataSection(typeof(DataSectionNpcShopInfo).Name, m_dsNpcShop);
            FlushDataSection(typeof(DataSectionProduceInfo).Name, m_dsProduce);
            FlushDataSection(typeof(DataSectionShipCustomTemplateInfo).Name, m_dsShipCustomTemplate);
            FlushDataSection(typeof(DataSectionTechInfo).Name, m_dsTech);
            // Guild sub-sections are reached through m_dsGuild, so m_dsGuild and each of these
            // members must be non-null whenever a flush runs. Each key is the name of the type
            // given in typeof, not of the member flushed.
            FlushDataSection(typeof(GuildBasicInfoDataSection).Name, m_dsGuild.DSBasicInfo);
            FlushDataSection(typeof(GuildMemberListInfoDataSection).Name, m_dsGuild.DSMemberListInfo);
            FlushDataSection(typeof(GuildDiplomacyInfoDataSection).Name, m_dsGuild.DSDiplomacyInfo);
            FlushDataSection(typeof(GuildCurrencyInfoDataSection).Name, m_dsGuild.DSGuildCurrencyInfo);
            FlushDataSection(typeof(GuildSolarSystemInfoListDataContainer).Name, m_dsGuild.DSGuildSolarSystemInfo);
            FlushDataSection(typeof(GuildPurchaseInfoDataSection).Name, m_dsGuild.DSGuildPurchaseInfo);
            FlushDataSection(typeof(GuildMiningDataSection).Name, m_dsGuild.DSGuildMiningDataSection);
            FlushDataSection(typeof(GuildMomentsDataSection).Name, m_dsGuild.DSGuildMomentsDataSecrion);
            FlushDataSection(typeof(GuildFlagShipOptLogDataSection).Name, m_dsGuild.DSGuildFlagShipOptLogDataSection);
            FlushDataSection(typeof(PlayerGuildDataSection).Name, m_dsPlayerGuildDS);
            FlushDataSection(typeof(StarMapGuildOccupyDataSection).Name, m_dsStarMapGuildOccupy);
            FlushDataSection(typeof(DataSectionFleetListInfo).Name, m_dsFleetList);
            FlushDataSection(typeof(DataSectionPVPInfo).Name, m_dsPVP);
            FlushDataSection(typeof(DataSectionDiplomacyInfo).Name, m_dsDiplomacy);
            FlushDataSection(typeof(DataSectionChatInfo).Name, m_dsChat);
            FlushDataSection(typeof(DataSectionInvadeRescue).Name, m_dsInvadeRescue);
            FlushDataSection(typeof(DataSectionItemStoreRecommendMarkInfo).Name, m_dsItemStoreRecommendMarkInfo);
            FlushDataSection(typeof(DataSectionBattlePass).Name, m_dsBattlePass);
            // Chunked sections go through FlushDataSectionList with a second integer that differs
            // per list (10, 5, 20, 10, 40, 10, 20). Its meaning is set inside
            // FlushDataSectionList.
            FlushDataSectionList(m_dsItemStoreInfoList, 10);
            FlushDataSectionList(m_dsShipHangarInfoList, 5);
            FlushDataSectionList(m_dsKillRecordInfoList, 20);
            FlushDataSectionList(m_dsHiredCaptainInfoList, 10);
            FlushDataSectionList(m_dsMailInfoList, 40);
            // The guild store and compensation lists are nested two levels down, so DSStore and
            // DSGuildCompensationListInfo must also be non-null here.
            FlushDataSectionList(m_dsGuild.DSStore.m_dsItemStoreInfoList, 10);
            FlushDataSectionList(m_dsGuild.DSGuildCompensationListInfo.m_compensationDataSecionList, 20);
        }

        /// <summary>
        /// 清理DataSection缓存
        /// </summary>
        public static void ClearDataSectionsCache()
        {
            // The method is static, so it can run without any player context instance.
            Debug.Log("ClearDataSectionsCache");
            try
            {
                // The returned path is treated as a directory. DirectoryInfo.Exists checks it, and
                // Directory.Delete with recursive true removes it together with all its contents.
                var strPathFileName = GetServerSyncDataSectionCacheFilePathName();
                var direcInfo = new DirectoryInfo(strPathFileName);
                if (direcInfo.Exists)
                {
                    Directory.Delete(strPathFileName, true);
                }
            }
            catch (Exception e)
            {
                // Any exception from the lookup or the delete is logged and swallowed. Because of
                // this, the dirty flag below is still reset even when deletion failed.
                Debug.LogError("ClearDataSectionsCache error: exception msg :" + e.Message);
            }

            // PlayerPrefs.Save writes the reset flag to disk at once, instead of leaving it to
            // Unity's save on application quit.
            PlayerPrefs.SetInt("DataSectionDirty", 0);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// 存储ClientCustomDataSection
        /// </summary>
        public void SaveClientCustomDataSection()
        {
            // The custom data section is not in FlushDataSections, so it is flushed only when this
            // is called. It passes -2 as the extra third argument, which FlushDataSection
            // interprets.
            FlushDataSection(typeof(DataSectionClientCustomData).Name, m_dsClientCustomData, -2);
        }

        /// <summary>
        /// 定时DataSection处理
        /// </summary>
        protected void TickDataSection()
        {
            // m_dataSectionTickFlushOutTime holds the next deadline. Example: if a tick at
            // 12:00:00 finds the deadline passed, it sets 12:00:30, and ticks before then do
            // nothing. The deadline advances even while sections are not inited, so the first
            // flush after init can wait up to 30 seconds.
            if (m_dataSectionTickFlushOutTime < Timer.m_currTime)
            {
                m_dataSectionTickFlushOutTime = Timer.m_currTime.AddSeconds(30.0);
                if (m_isDataSectionInited)
                {
                    FlushDataSections();
                }
            }
        }

        /// <summary>
        /// This handler and the single-section handlers below share one pattern: log the message
        /// version, then give the whole message to the matching section's Init method.
        /// </summary>
        protected void OnDSPlayerLevelMiscNtf(DSPlayerLevelMiscNtf msg)
        {
            Debug.Log(string.Format("OnDSPlayerBasicNtf: " + msg.Version));
            m_dsPlayerLevelMisc.InitDataSectionPlayerLevelMisc(msg);
        }

        protected void OnDSPlayerSpaceBasicNtf(DSPlayerSpaceBasicNtf msg)
        {
            Debug.Log(string.Format("OnDSPlayerSpaceBasicNtf: " + msg.Version));
            // Only this handler also passes IsInited(), so the section receives whether the player
            // context has already finished initialising.
            m_dsPlayerSpaceBasic.InitDataSectionPlayerSpaceBasic(msg, IsInited());
        }

        protected void OnDSPlayerPropertiesNtf(DSPlayerPropertiesNtf msg)
        {
            Debug.Log(string.Format("DSPlayerPropertiesNtf: " + msg.Version));
            m_dsPlayerPropertiesBasic.InitDataSectionPlayerPropertiesBasic(msg);
        }

        protected void OnDSPlayerSkillNtf(DSPlayerSkillNtf msg)
        {
            Debug.Log(string.Format("DSPlayerSkillNtf: " + msg.Version));
            m_dsPlayerSkill.InitDataSectionPlayerSkill(msg);
        }

        protected void OnDSFactionInfoNtf(DSFactionInfoNtf msg)
        {
            Debug.Log(string.Format("DSFactionInfoNtf: " + msg.Version));
            m_dsFaction.InitDataSectionFactionInfo(msg);
        }

        protected void OnDSPlayerChipNtf(DSPlayerChipNtf msg)
        {
            Debug.Log(string.Format("DSPlayerChipNtf: " + msg.Version));
            m_dsPlayerChip.InitDataSectionPlayerChip(msg);
        }

        protected void OnDSMotherShipBasicNtf(DSMotherShipBasicNtf msg)
        {
            Debug.Log(string.Format("OnDSMotherShipBasicNtf: " + msg.Version));
            m_dsMotherShipBasic.InitDataSectionMotherShipBasic(msg);
        }

        /// <summary>
        /// 舰船仓库数据同步
        /// </summary>
        /// <param name="msg"></param>
        protected void OnDSMotherShipHangarNtf(DSMotherShipHangarNtf msg)
        {
            Debug.Log(string.Format("OnDSMotherShipHangarNtf: " + msg.HangarInfo.Version));
            // The entry found by index is passed straight to UpdateDataSectionShipHangarInfo,
            // which dereferences it without a check. So GetDataSectionShipHangarInfoByIndex must
            // return an existing entry here; unlike the item store handler, nothing is created
            // when the entry is missing.
            var shipHangarInfo = GetDataSectionShipHangarInfoByIndex(msg.HangarInfo.Index);
            UpdateDataSectionShipHangarInfo(shipHangarInfo, msg.HangarInfo);
        }

        /// <summary>
        /// Copies a protocol hangar record into an existing client entry in place. The version is
        /// cast to UInt16, so in the default unchecked context only its low 16 bits are kept.
        /// </summary>
        private static void UpdateDataSectionShipHangarInfo(DataSectionShipHangarInfo shipHangarInfo, ProDSShipHangarInfo hangarUpdateInfo)
        {
            Debug.Log(string.Format("UpdateShipHangarDetailInfo: " + hangarUpdateInfo.Version));
            shipHangarInfo.SetVersion((UInt16)hangarUpdateInfo.Version);
            shipHangarInfo.m_index = hangarUpdateInfo.Index;
            shipHangarInfo.m_deleted = hangarUpdateInfo.Deleted;
            shipHangarInfo.m_shipInfo.m_instanceId = hangarUpdateInfo.ShipInfo.InstanceId;
            shipHangarInfo.m_shipInfo.m_shipConfId = hangarUpdateInfo.ShipInfo.ShipConfigId;
            shipHangarInfo.m_shipInfo.m_shipName = hangarUpdateInfo.ShipInfo.ShipName;
            shipHangarInfo.m_storeItemIndex = hangarUpdateInfo.StoreIndex;
            shipHangarInfo.m_shipInfo.m_state = (ShipState)hangarUpdateInfo.ShipInfo.State;
            shipHangarInfo.m_shipInfo.m_destroyState = (ShipDestroyState)hangarUpdateInfo.ShipInfo.DestroyState;
            // UnpackTime is read as DateTime ticks, that is 100-nanosecond units counted from
            // 0001-01-01, as the DateTime(long) constructor defines.
            shipHangarInfo.m_unpackTime = new DateTime(hangarUpdateInfo.UnpackTime);

            // High slots are overwritten by position, not cleared and refilled. So m_highSlotList
            // must already hold at least as many elements as the message's list, and positions
            // past the message's count keep their old values.
            for (int i = 0; i < hangarUpdateInfo.ShipInfo.HighSlotList.Count; i++)
            {
                shipHangarInfo.m_shipInfo.m_highSlotList[i] = hangarUpdateInfo.ShipInfo.HighSlotList[i];
            }

            // An ammo entry that is null or has ConfigId 0 empties the slot to null; any other
            // entry builds a fresh AmmoInfo. Example: an incoming list [{ConfigId 5, Count 100},
            // {ConfigId 0}] yields slot 0 = AmmoInfo(5, 100) and slot 1 = null. The same
            // positional precondition applies to m_highSlotAmmoList.
            for (int i = 0; i < hangarUpdateInfo.ShipInfo.HighSlotAmmoList.Count; i++)
            {
                if (hangarUpdateInfo.ShipInfo.HighSlotAmmoList[i] != null && hangarUpdateInfo.ShipInfo.HighSlotAmmoList[i].ConfigId != 0)
                {
                    shipHangarInfo.m_shipInfo.m_highSlotAmmoList[i] = new AmmoInfo();
                    shipHangarInfo.m_shipInfo.m_highSlotAmmoList[i].m_ammoConfigId =
                        hangarUpdateInfo.ShipInfo.HighSlotAmmoList[i].ConfigId;
                    shipHangarInfo.m_shipInfo.m_highSlotAmmoList[i].m_ammoCount =
                        hangarUpdateInfo.ShipInfo.HighSlotAmmoList[i].Count;
                    shipHangarInfo.m_shipInfo.m_highSlotAmmoList[i].m_ammoType =
                        (StoreItemType)hangarUpdateInfo.ShipInfo.HighSlotAmmoList[i].ItemType;
                }
                else
                {
                    shipHangarInfo.m_shipInfo.m_highSlotAmmoList[i] = null;
                }
            }

            // Middle slots, low slots and store items are cleared and refilled, so their lengths
            // always follow the message, unlike the high-slot lists above.
            shipHangarInfo.m_shipInfo.m_middleSlotList.Clear();
            shipHangarInfo.m_shipInfo.m_middleSlotList.AddRange(hangarUpdateInfo.ShipInfo.MiddleSlotList);
            shipHangarInfo.m_shipInfo.m_lowSlotList.Clear();
            shipHangarInfo.m_shipInfo.m_lowSlotList.AddRange(hangarUpdateInfo.ShipInfo.LowSlotList);
            shipHangarInfo.m_shipInfo.m_storeItemList.Clear();
            foreach (var index in hangarUpdateInfo.ShipInfo.StoreItemList)
            {
                shipHangarInfo.m_shipInfo.m_storeItemList.Add(index);
            }
        }

        /// <summary>
        /// 道具仓库数据同步
        /// </summary>
        /// <param name="msg"></param>
        protected void OnDSItemStoreNtf(DSItemStoreNtf msg)
        {
            Debug.Log(string.Format("OnDSItemStoreNtf: " + msg.DSItemStoreInfo.Version));
            // Item store data arrives in chunks keyed by StartIndex. An unknown start index
            // appends a new chunk to m_dsItemStoreInfoList, so the list order follows arrival
            // order. A known start index overwrites the existing chunk.
            var index = msg.DSItemStoreInfo.StartIndex;
            var itemStoreInfo = GetDataSectionItemStoreInfoByStartIndex(index);
            if (itemStoreInfo == null)
            {
                itemStoreInfo = new DataSectionItemStoreInfo();
                m_dsItemStoreInfoList.Add(itemStoreInfo);
            }

            itemStoreInfo.SetVersion((UInt16)msg.DSItemStoreInfo.Version);
            itemStoreInfo.m_startIndex = msg.DSItemStoreInfo.StartIndex;
            // Clearing first makes the chunk's item list match the message exactly. An empty
            // incoming list leaves the chunk empty but still present.
            itemStoreInfo.m_itemList.Clear();
            foreach (var proItem in msg.DSItemStoreInfo.ItemList)
            {
                var itemInfo = CommonLogicUtil.Convert2StoreItemInfo(proItem);
                itemStoreInfo.m_itemList.Add(itemInfo);
            }
        }

        /// <summary>
        /// 仓库数据同步
        /// </summary>
        /// <param name="msg"></param>
        protected void OnGuildItemStoreInfoNtf(GuildItemStoreInfoNtf msg)
        {
            // One message can carry several guild store chunks. Each is handled like the personal
            // item store, but it targets m_dsGuildItemStoreInfoList and writes m_version directly
            // instead of calling SetVersion.
            Debug.Log(string.Format("GuildItemStoreInfoNtf: " + msg.ItemList.Count));
            foreach (var item in msg.ItemList)
            {
                var index = item.StartIndex;
                var guildItemStoreInfo = GetDataSectionGuildItemStoreInfoByStartIndex(index);
                if (guildItemStoreInfo == null)
                {
                    guildItemStoreInfo = new GuildStoreItemListInfo();
                    m_dsGuildItemStoreInfoList.Add(guildItemStoreInfo);
                }

                guildItemStoreInfo.m_version = (UInt16)item.Version;
                guildItemStoreInfo.m_startIndex = item.StartIndex;
                guildItemStoreInfo.m_itemList.Clear();
                foreach (var proItem in item.ItemList)
                {
                    var itemInfo = CommonLogicUtil.Convert2GuildStoreItemInfo(proItem);
                    guildItemStoreInfo.m_itemList.Add(itemInfo);
                }
            }
        }

        /// <summary>
        /// 收到邮件
        /// </summary>
        /// <param name="msg"></param>
        public void OnMailNtf(DSMailNtf msg)
        {
            Debug.Log(string.Format("OnMailNtf: " + msg.DSMailInfo.Version));
            // Mail chunks are keyed by StartIndex and created when missing. The whole message then
            // goes to InitDataSectionMail, whether the entry is new or existing.
            var mailInfo = GetDataSectionMailInfoByStarIndex(msg.DSMailInfo.StartIndex);
            if (mailInfo == null)
            {
                mailInfo = new DataSectionMailInfo();
                m_dsMailInfoList.Add(mailInfo);
            }

            mailInfo.InitDataSectionMail(msg);
        }

        /// <summary>
        /// 雇佣舰长数据同步
        /// </summary>
        /// <param name="msg"></param>
        protected void OnDSHiredCaptainManagmentNtf(DSHiredCaptainManagmentNtf msg)
        {
            Debug.Log(string.Format("OnDSHiredCaptainManagmentNtf: "));
            foreach (var item in msg.CaptainList)
            {
                // Each captain is matched by its static InstanceId. A match gets its m_captain
                // replaced; otherwise a new entry built from the converted captain is appended.
                // The version is set in both cases.
                var captainInfo = GetDataSectionShipHangarInfoByInstanceId(item.CaptainInfo.StaticInfo.InstanceId);
                var captain = CommonLogicUtil.Convert2NpcCaptainInfo(item.CaptainInfo);
                if (captainInfo == null)
                {
                    captainInfo = new DataSectionHiredCaptainInfo(captain);
                    m_dsHiredCaptainInfoList.Add(captainInfo);
                }
                else
                {
                    captainInfo.m_captain = captain;
                }

                captainInfo.SetVersion((UInt16)item.Version);
            }

            // The wingman list goes to m_dcHiredCaptainManagement rather than to a data section,
            // and that component is not part of FlushDataSections.
            m_dcHiredCaptainManagement.InitWingManInfo(msg.WingManList);
        }

        /// <summary>
        /// 操作Signal信息
        /// </summary>
        /// <param name="msg"></param>
        protected void OnDSSignalInfoNtf(DSSignalInfoNtf msg)
        {
            Debug.Log(string.Format("OnDSSignalInfoNtf: " + msg.Version));
            m_dsSignal.InitSignal(msg);
        }

        /// <summary>
        /// 操作Signal信息
        /// </summary>
        /// <param name="msg"></param>
        protected void OnDSSpaceSignalInfoNtf(DSSpaceSignalInfoNtf msg)
        {
            Debug.Log(string.Format("OnDSSpaceSignalInfoNtf") + msg.Version);
            // The space signal section also receives the current server time from
            // GetCurrServerTime. m_dsSpaceSignal is not among the sections that FlushDataSections
            // flushes.
            m_dsSpaceSignal.InitSpaceSignal(msg, GetCurrServerTime());
        }

        /// <summary>
        /// 操作Quest信息
        /// </summary>
        /// <param name="msg"></param>
        protected void OnDSQuestInfoNtf(DSQuestInfoNtf msg)
        {
            Debug.Log(string.Format("OnDSQuestInfoNtf: " + msg.Version));
            m_dsQuest.InitQuest(msg);
        }

        /// <summary>
        /// 同步委托任务列表
        /// </summary>
        /// <param name="msg"></param>
        protected void OnDSDelegateMissionInfoNtf(DSDelegateMissionInfoNtf msg)
        {
            Debug.Log(string.Format("OnDSDelegateMissionInfoNtf: " + msg.Version));
            m_dsDelegateMission.InitDelegateMission(msg);
        }

        /// <summary>
        /// 副本商店通知
        /// </summary>
        /// <param name="msg"></param>
        protected void OnDSNpcShopInfoNtf(DSNpcShopInfoNtf msg)
        {
            Debug.Log(string.Format("OnDSNpcShopInfoNtf: " + msg.Version));
            m_dsNpcShop.InitDataSectionNpcShopInfo(msg);
        }

        /// <summary>
        /// 科技通知
        /// </summary>
        /// <param name="msg"></param>
        protected void OnDSPlayerTechNtf(DSPlayerTechNtf msg)
        {
            Debug.Log(string.Format("DSPlayerTechNtf: " + msg.Version));
            m_dsTech.InitTechInfo(msg);
        }

        /// <summary>
        /// 操作生产信息
        /// </summary>
        /// <param name="msg"></param>
        protected void OnDSPlayerProduceNtf(DSPlayerProduceNtf msg)
        {
            Debug.Log(string.Format("DSPlayerProduceNtf: " + msg.Version));
            m_dsProduce.InitProduceInfo(msg);
        }

        /// <summary>
        /// 船模版自名称同步
        /// </summary>
        /// <param name="msg"></param>
        protected void OnDSShipCustomTemplateNtf(DSShipCustomTemplateNtf msg)
        {
            Debug.Log(string.Format("DSShipCustomTemplateNtf: " + msg.Version));
            this.m_dsShipCustomTemplate.InitShipCustomTemplateInfo(msg);
        }

        protected void OnDSKillRecordNtf(DSKillRecordInfoNtf msg)
        {
            Debug.Log(string.Format("OnDSKillRecordNtf: " + msg.DSKillRecordInfo.Version));
            var index = msg.DSKillRecordInfo.StartIndex;
            // Kill record chunks work like item store chunks: they are keyed by StartIndex,
            // appended when unknown, and then filled from the whole message by
            // InitDataSectionKillRecord.
            var itemStoreInfo = GetDataSectionKillRecordInfoByItemIndex(index);
            if (itemStoreInfo == null)
            {
                itemStoreInfo = new DataSectionKillRecordInfo();
                m_dsKillRecordInfoList.Add(itemStoreInfo);
            }

            itemStoreInfo.InitDataSectionKillRecord(msg);
        }

        /// <summary>
        /// PVP详细信息同步
        /// </summary>
        /// <param name="msg"></param>
        protected void OnDSPlayerPVPInfoNtf(DSPlayerPVPInfoNtf msg)
        {
            Debug.Log(string.Format("OnDSPlayerPVPInfoNtf: " + msg.Version));
            // m_dsPVP is among the sections flushed by FlushDataSections, so an update applied
            // here is included in the next timed flush.
            m_dsPVP.InitPlayerPVPInfo(msg);
        }

        /// <summary>
        /// 同步驾照信息
        /// </summary>
        /// <param name="msg"></param>
        protected void OnDSPlayerDrivingLicenseInfoNtf(DSPlayerDrivingLicenseInfoNtf msg)
        {
            Debug.Log(string.Format("DSPlayerDrivingLicenseInfoNtf: " + msg.Version));
            // Like PVP, the driving licence section is part of FlushDataSections and goes out with
            // the next timed flush after this update.
            m_dsDrivingLicense.InitPlayerDrivingLicenseInfo(msg);
        }
    }
}
