/*
 * Nested data sections of the player context, each holding one slice of player or guild state:
 * guild purchase orders, guild trade port data, hired NPC captains with their wing-man slots,
 * stored items and invade-rescue entries. Each section keeps its records in lists and finds them
 * by linear search on an instance id or a solar system id, changing the matching object in place.
 * Most getters hand back the live list or array rather than a copy, so callers see, and can alter,
 * the section's own state. Guild trade port data is replaced wholesale only when a different data
 * version arrives.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.Utils;
using UnityEngine;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime;
using System;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        public partial class GuildPurchaseInfoDataSection : DataSection
        {
            /// <summary>
            /// 修改求购订单
            /// </summary>
            public bool ModifyGuildPurchaseOrder(ulong instanceId, long itemCount, GuildPurchaseLogInfo log)
            {
                // Searches the plain order list m_listPurchaseOrderInfo, not the wrapper list used
                // by the other methods here. It overwrites the remaining count with itemCount
                // rather than subtracting from it. Returns false when no order has this instance
                // id, and then no order is touched.
                bool exist = false;
                foreach (GuildPurchaseOrderInfo info in m_listPurchaseOrderInfo)
                {
                    if (info.m_instanceId == instanceId)
                    {
                        exist = true;
                        info.m_restItemCount = itemCount;
                        // The log is capped at 100 entries by dropping the oldest first: with 100
                        // entries, 100 + 1 > 100 removes index 0, and the add brings the count
                        // back to 100.
                        if (info.m_logList.Count + 1 > 100)
                        {
                            info.m_logList.RemoveAt(0);
                        }
                        info.m_logList.Add(log);
                        // Only the first order with this instance id is updated.
                        break;
                    }
                }

                if (!exist)
                {
                    return false;
                }

                return true;
            }

            /// <summary>
            /// 完成订单
            /// </summary>
            public void AccomplishPartialGuildPurchaseOrder(ulong instanceId, long num, GuildPurchaseLogInfo log)
            {
                // Works on the data-section wrappers and shifts num from the remaining count to
                // the accumulated count. With rest 50, add-up 10 and num 20, the order ends at
                // rest 30 and add-up 30. An unknown id changes nothing and reports nothing.
                foreach (GuildPurchaseOrderInfoDataSection info in m_listPurchaseOrderInfoDataSection)
                {
                    if (info.m_guildPurchaseOrdersInfo.m_instanceId == instanceId)
                    {
                        info.m_guildPurchaseOrdersInfo.m_restItemCount -= num;
                        info.m_guildPurchaseOrdersInfo.m_addUpCount += num;
                        // Same 100-entry cap as in ModifyGuildPurchaseOrder, oldest entry dropped
                        // first.
                        if (info.m_guildPurchaseOrdersInfo.m_logList.Count + 1 > 100)
                        {
                            info.m_guildPurchaseOrdersInfo.m_logList.RemoveAt(0);
                        }
                        info.m_guildPurchaseOrdersInfo.m_logList.Add(log);
                        break;
                    }
                }
            }

            /// <summary>
            /// Returns the very object held by the wrapper, so edits through it change the data
            /// section; returns null when no wrapper matches.
            /// </summary>
            public GuildPurchaseOrderInfo GetGuildPurchaseOrderByInstanceId(ulong orderInstanceId)
            {
                foreach(var dsPurchaseOrder in m_listPurchaseOrderInfoDataSection)
                {
                    if (dsPurchaseOrder.m_guildPurchaseOrdersInfo.m_instanceId== orderInstanceId)
                    {
                        return dsPurchaseOrder.m_guildPurchaseOrdersInfo;
                    }
                }
     
                return null;
                
           }

            /// <summary>
            /// num receives the remaining item count of the matching order, and the return value
            /// tells whether one was found; on a miss num is reset to 0 rather than left as passed
            /// in.
            /// </summary>
            public bool GetSingleOrderNums(ulong instanceId,ref long num)
            {
                foreach (var datasection in m_listPurchaseOrderInfoDataSection)
                {
                    if (datasection.m_guildPurchaseOrdersInfo.m_instanceId == instanceId)
                    {
                        num = datasection.m_guildPurchaseOrdersInfo.m_restItemCount;
                        return true;
                    }
                }
                num = 0;
               return false;
            }


            /// <summary>
            /// Returns the list itself, not a copy, so a later
            /// ClearGuildPurchaseInfoRemovedInstanceList also empties what the caller is holding.
            /// </summary>
            public List<ulong> GetGuildPurchaseInfoRemoveInstanceList()
            {
                return m_removedInstanceIdList;
            }

            public void ClearGuildPurchaseInfoRemovedInstanceList()
            {
                m_removedInstanceIdList.Clear();
            }




        }

        /// <summary>
        /// 求购订单Item
        /// </summary>
        public class GuildPurchaseOrderInfoDataSection : DataSection
        {
            /// <summary>
            /// Guild the wrapped order belongs to, fixed at construction and exposed through
            /// GetGuildId.
            /// </summary>
            protected uint m_guildId;
            /// <summary>
            /// Public and set to the object passed in, so GetGuildPurchaseOrderInfo and direct
            /// field access reach the same order instance.
            /// </summary>
            public GuildPurchaseOrderInfo m_guildPurchaseOrdersInfo;

            public GuildPurchaseOrderInfoDataSection(uint guildId, GuildPurchaseOrderInfo orderInfo)
            {
                m_guildId = guildId;
                m_guildPurchaseOrdersInfo = orderInfo;
            }

            public GuildPurchaseOrderInfo GetGuildPurchaseOrderInfo()
            {
                return m_guildPurchaseOrdersInfo;
            }

            public uint GetGuildId()
            {
                return m_guildId;
            }

            public ulong GetInstanceId()
            {
                return m_guildPurchaseOrdersInfo.m_instanceId;
            }
        }

        
        /// <summary>
        /// Per-guild port data keyed by solar system id, stamped with m_dataVersion so
        /// GuildTradePortExtraInfoListUpdate can skip a list it already holds.
        /// </summary>
        [Serializable]
        public class GuildTradeDataSection : DataSection
        {
            /// <summary>
            /// 港口个性化数据列表
            /// </summary>
            public List<GuildTradePortExtraInfo> m_guildTradePortExtraInfoList;

            /// <summary>
            /// 当前数据的版本
            /// </summary>
            public ushort m_dataVersion;

            public GuildTradeDataSection()
            {
                m_guildTradePortExtraInfoList = new List<GuildTradePortExtraInfo>();
            }

            /// <summary>
            /// Records the purchase order on the port entry for this solar system, overwriting any
            /// id already there; returns false and adds no entry when the solar system is not in
            /// the list.
            /// </summary>
            public bool GuildTradePurchaseOrderAdd(int solarSystemId, ulong purchaseInstanceId)
            {
                foreach (GuildTradePortExtraInfo data in m_guildTradePortExtraInfoList)
                {
                    if (data.m_solarSystemId == solarSystemId)
                    {
                        data.m_purchaseInstanceId = purchaseInstanceId;
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// Clears the slot to 0 only when the stored id equals purchaseInstanceId. A remove
            /// carrying an older id therefore leaves a newer order in place and returns false.
            /// </summary>
            public bool GuildTradePurchaseOrderRemove(int solarSystemId, ulong purchaseInstanceId)
            {
                foreach (GuildTradePortExtraInfo data in m_guildTradePortExtraInfoList)
                {
                    if (data.m_solarSystemId == solarSystemId && data.m_purchaseInstanceId == purchaseInstanceId)
                    {
                        data.m_purchaseInstanceId = 0;
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// Same pattern as GuildTradePurchaseOrderAdd, but for the outgoing transport plan
            /// slot; an existing id is overwritten.
            /// </summary>
            public bool GuildTradeTransportPlanAdd(int solarSystemId, ulong transportInstanceId)
            {
                foreach (GuildTradePortExtraInfo data in m_guildTradePortExtraInfoList)
                {
                    if (data.m_solarSystemId == solarSystemId)
                    {
                        data.m_outGoingTransportInstanceId = transportInstanceId;
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// Writes 0 only on an exact match of both solar system and transport id, as in
            /// GuildTradePurchaseOrderRemove.
            /// </summary>
            public bool GuildTradeTransportPlanRemove(int solarSystemId, ulong transportInstanceId)
            {
                foreach (GuildTradePortExtraInfo data in m_guildTradePortExtraInfoList)
                {
                    if (data.m_solarSystemId == solarSystemId && data.m_outGoingTransportInstanceId== transportInstanceId)
                    {
                        data.m_outGoingTransportInstanceId = 0;
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Returns the stored entry object, so changes to it show in the list; null when the
            /// solar system has no entry.
            /// </summary>
            public GuildTradePortExtraInfo GetGuildTradePortExtraInfoBySolarSystemId(int solarSystemId)
            {
                foreach (GuildTradePortExtraInfo data in m_guildTradePortExtraInfoList)
                {
                    if (data.m_solarSystemId == solarSystemId)
                    {
                        return data;
                    }
                }
                return null;
            }

            /// <summary>
            /// Live list, also the one cleared and refilled by GuildTradePortExtraInfoListUpdate.
            /// </summary>
            public List<GuildTradePortExtraInfo> GetGuildTradePortExtraInfoList()
            {
                return m_guildTradePortExtraInfoList;
            }

            public ushort GetDataVersion()
            {
                return m_dataVersion;
            }


           

            /// <summary>
            /// Swaps in the new object at the position of the entry with the same solar system id.
            /// If no entry matches, the list is left as is and nothing is appended.
            /// </summary>
            public void GuildTradePortExtraInfoUpdate(GuildTradePortExtraInfo guildTradePortExtraInfo)
            {
                for (int i = 0; i < m_guildTradePortExtraInfoList.Count; i++)
                {
                    if (m_guildTradePortExtraInfoList[i].m_solarSystemId == guildTradePortExtraInfo.m_solarSystemId)
                    {
                        m_guildTradePortExtraInfoList[i] = guildTradePortExtraInfo;
                        break;
                    }
                }
            }

            public void GuildTradePortExtraInfoListUpdate(List<GuildTradePortExtraInfo> guildTradePortExtraInfoList, ushort dataVersion)
            {
                // Any difference in version triggers a replacement, including a lower one: stored
                // 5 with incoming 5 returns here, while incoming 6 or 4 replaces the list.
                if (dataVersion== m_dataVersion)
                {
                    return;
                }

                // Clear followed by AddRange keeps the same list object, so references taken
                // earlier from GetGuildTradePortExtraInfoList see the new entries.
                m_guildTradePortExtraInfoList.Clear();
                m_guildTradePortExtraInfoList.AddRange(guildTradePortExtraInfoList);
                m_dataVersion = dataVersion;
            }
        }
        #region DataSection
        #region 佣兵船
        /// <summary>
        /// 雇佣队长初始化信息
        /// </summary>
        [Serializable]
        public class DataSectionHiredCaptainInfo : DataSection
        {
            /// <summary>
            /// Can be null; GetInstanceId then reports 0.
            /// </summary>
            public NpcCaptainInfo m_captain;

            public DataSectionHiredCaptainInfo(NpcCaptainInfo info)
            {
                m_captain = info;
            }

            public ulong GetInstanceId()
            {
                // Falls back to 0 when no captain is set, so a lookup for id 0 can match such a
                // wrapper.
                if (m_captain != null)
                {
                    return m_captain.GetInstanceId();
                }

                return 0;
            }
        }
        #endregion

        #region 库存物品

        /// <summary>
        /// 物品库存信息
        /// </summary>
        [Serializable]
        public class DataSectionItemStoreInfo : DataSection
        {
            public int m_startIndex;

            public List<StoreItemInfo> m_itemList;

            /// <summary>
            /// The item list starts empty, never null, for a freshly built section.
            /// </summary>
            public DataSectionItemStoreInfo()
            {
                m_itemList = new List<StoreItemInfo>();
            }
        }

        /// <summary>
        /// 物品的冻结时间
        /// </summary>
        [Serializable]
        public partial class DataSectionItemFreezingTime : DataSection
        {
            /// <summary>
            /// Two-level map from store item type, then an int key, to a DateTime.
            /// </summary>
            private readonly Dictionary<StoreItemType, Dictionary<int, DateTime>> m_itemFreezingTimeMap;
        }
        #endregion

        /// <summary>
        /// Keeps hired captains in two lists that must stay in step: bare NpcCaptainInfo objects
        /// for lookups and updates, and DataSectionHiredCaptainInfo wrappers around the same
        /// objects. Because both lists share the captain objects, an update made through
        /// m_captainList also shows through the wrappers.
        /// </summary>
        [Serializable]
        public class HiredCaptainManagementDataContainerDefault : DataSection, IHiredCaptainManagementDataContainer
        {
            private readonly List<NpcCaptainInfo> m_captainList;
            private List<DataSectionHiredCaptainInfo> m_dsHiredCaptainStoreInfoList;
            /// <summary>
            /// Fixed set of wing-man slots holding captain instance ids.
            /// </summary>
            private readonly ulong[] m_wingManList;

            public HiredCaptainManagementDataContainerDefault()
            {
                m_captainList = new List<NpcCaptainInfo>();
                m_dsHiredCaptainStoreInfoList = new List<DataSectionHiredCaptainInfo>();
                // Three slots; UpdateWingMan ignores any index at or beyond this length.
                m_wingManList = new ulong[3];
            }

            public bool Initialize(List<DataSectionHiredCaptainInfo> dsHiredCaptainStoreInfoList)
            {
                // The captain list is rebuilt from the wrappers, so earlier captains are dropped.
                m_captainList.Clear();
                foreach (DataSectionHiredCaptainInfo info in dsHiredCaptainStoreInfoList)
                {
                    m_captainList.Add(info.m_captain);
                }

                // Adopts the caller's list itself rather than a copy, so later AddCaptain and
                // RemoveCaptain calls also change that list.
                m_dsHiredCaptainStoreInfoList = dsHiredCaptainStoreInfoList;

                return true;
            }

            public void InitWingManInfo(List<ulong> wingManList)
            {
                // Fills slots in order from 0. Slots past the end of wingManList keep their
                // earlier values; a two-entry list leaves slot 2 unchanged.
                int index = 0;
                foreach (ulong wingManId in wingManList)
                {
                    m_wingManList[index] = wingManId;
                    index++;
                }
            }

            public List<NpcCaptainInfo> GetCaptainList()
            {
                return m_captainList;
            }

            /// <summary>
            /// 雇佣队长
            /// </summary>
            public void AddCaptain(NpcCaptainInfo info)
            {
                // Adds the captain to both lists, wrapping the same object, so the two lists stay
                // paired.
                m_captainList.Add(info);
                m_dsHiredCaptainStoreInfoList.Add(new DataSectionHiredCaptainInfo(info));
            }

            /// <summary>
            /// 移除队长
            /// </summary>
            /// <param name="instanceId">队长唯一ID</param>
            public void RemoveCaptain(ulong instanceId)
            {
                // The break right after Remove is needed: changing a List during foreach makes the
                // next MoveNext throw InvalidOperationException.
                foreach (NpcCaptainInfo info in m_captainList)
                {
                    if (info.GetInstanceId() == instanceId)
                    {
                        m_captainList.Remove(info);
                        break;
                    }
                }

                // The wrapper is found and removed separately, by its own instance id. It goes
                // even if no bare captain matched.
                DataSectionHiredCaptainInfo dsHiredCaptainStore =
                    GetDataSectionHiredCaptainStoreByInstanceId(instanceId);
                if (dsHiredCaptainStore != null)
                {
                    m_dsHiredCaptainStoreInfoList.Remove(dsHiredCaptainStore);
                }
            }

            /// <summary>
            /// 更新队长经验
            /// </summary>
            /// <param name="instanceId">队长唯一ID</param>
            /// <param name="exp">队长经验</param>
            /// <param name="level">队长等级</param>
            public void UpdateCaptain(ulong instanceId, long exp, int level, NpcCaptainState state)
            {
                // Overwrites exp, level and state together on the first captain with this id; an
                // unknown id is ignored.
                foreach (NpcCaptainInfo info in m_captainList)
                {
                    if (info.GetInstanceId() == instanceId)
                    {
                        info.m_dynamicInfo.m_exp = exp;
                        info.m_dynamicInfo.m_level = level;
                        info.m_dynamicInfo.m_state = state;
                        break;
                    }
                }
            }

            /// <summary>
            /// Appends to the captain's available ships without checking whether that ship id is
            /// already present.
            /// </summary>
            public void AddCaptainShip(ulong instanceId, NpcCaptainShipInfo shipInfo)
            {
                foreach (NpcCaptainInfo info in m_captainList)
                {
                    if (info.GetInstanceId() != instanceId)
                    {
                        continue;
                    }

                    info.m_dynamicInfo.m_availableShipList.Add(shipInfo);

                    break;
                }
            }

            public void UpdateCaptainShip(ulong instanceId, NpcCaptainShipInfo shipInfo)
            {
                foreach (NpcCaptainInfo info in m_captainList)
                {
                    if (info.GetInstanceId() != instanceId)
                    {
                        continue;
                    }

                    // Ships are matched by m_npcCaptainShipId, and only the m_needRepair flag is
                    // copied from shipInfo.
                    foreach (NpcCaptainShipInfo npcInfo in info.m_dynamicInfo.m_availableShipList)
                    {
                        if (npcInfo.m_npcCaptainShipId == shipInfo.m_npcCaptainShipId)
                        {
                            npcInfo.m_needRepair = shipInfo.m_needRepair;
                            break;
                        }
                    }

                    break;
                }
            }

            public void UpdateCaptainCurrShip(ulong instanceId, int npcCaptainShipId)
            {
                foreach (NpcCaptainInfo info in m_captainList)
                {
                    if (info.GetInstanceId() != instanceId)
                    {
                        continue;
                    }

                    // Stores only the ship id as the current ship; this method does not check it
                    // against the available ship list.
                    info.m_dynamicInfo.m_currShipId = npcCaptainShipId;

                    break;
                }
            }

            public void AddCaptainFeats(ulong instanceId, int featsId, int featsLevel)
            {
                foreach (NpcCaptainInfo info in m_captainList)
                {
                    if (info.GetInstanceId() != instanceId)
                    {
                        continue;
                    }

                    // Appends a new id and level pair without checking for an existing entry with
                    // the same feat id.
                    info.m_dynamicInfo.m_additionFeats.Add(new IdLevelInfo
                    {
                        ID = featsId,
                        Level = featsLevel
                    });

                    break;
                }
            }


            public void AddCaptainInitFeats(ulong instanceId, int featsId, int featsLevel)
            {
                // Unlike the neighbouring methods, this loop has no break after a match, so every
                // captain with this instance id gets the initial feat through AddInitFeats.
                foreach (NpcCaptainInfo info in m_captainList)
                {
                    if (info.GetInstanceId() != instanceId)
                    {
                        continue;
                    }

                    info.AddInitFeats(new IdLevelInfo
                    {
                        ID = featsId,
                        Level = featsLevel
                    });
                }
            }
            
            public void RemoveCaptainFeats(ulong instanceId, int featsId)
            {
                foreach (NpcCaptainInfo info in m_captainList)
                {
                    if (info.GetInstanceId() != instanceId)
                    {
                        continue;
                    }

                    // Removes the first additional feat with this id; the inner break after Remove
                    // keeps the foreach from advancing over the changed list.
                    foreach (IdLevelInfo idLevelInfo in info.m_dynamicInfo.m_additionFeats)
                    {
                        if (idLevelInfo.ID != featsId)
                        {
                            continue;
                        }

                        info.m_dynamicInfo.m_additionFeats.Remove(idLevelInfo);

                        break;
                    }

                    break;
                }
            }

            public void RemoveCaptainInitFeats(ulong instanceId, int featsId)
            {
                foreach (NpcCaptainInfo info in m_captainList)
                {
                    if (info.GetInstanceId() != instanceId)
                    {
                        continue;
                    }

                    // Removal of an initial feat is handed to the captain's own RemoveInitFeats,
                    // and only the first captain with this id is affected.
                    info.RemoveInitFeats(featsId);

                    break;
                }
            }

            /// <summary>
            /// Returns the array itself, so writes by the caller change the stored slots.
            /// </summary>
            public ulong[] GetWingManList()
            {
                return m_wingManList;
            }

            public void UpdateWingMan(int index, ulong instanceId)
            {
                // Out-of-range indexes at or above 3 are dropped silently.
                if (index >= m_wingManList.Length)
                {
                    return;
                }

                m_wingManList[index] = instanceId;
            }

            /// <summary>
            /// Linear search over the wrappers, matching through
            /// DataSectionHiredCaptainInfo.GetInstanceId; returns null when none matches.
            /// </summary>
            private DataSectionHiredCaptainInfo GetDataSectionHiredCaptainStoreByInstanceId(ulong instanceId)
            {
                foreach (DataSectionHiredCaptainInfo dsHireCaptainInfo in m_dsHiredCaptainStoreInfoList)
                {
                    if (dsHireCaptainInfo.GetInstanceId() == instanceId)
                    {
                        return dsHireCaptainInfo;
                    }
                }

                return null;
            }
        }
        #endregion

        #region 入侵救援
        /// <summary>
        /// Holds invade-rescue entries as converted PVPInvadeRescueInfo objects, filled in bulk
        /// from a server notification and then kept up to date by single adds and removes.
        /// </summary>
        [Serializable]
        public class DataSectionInvadeRescue : DataSection, IInvadeRescueDataContainer
        {
            private readonly List<PVPInvadeRescueInfo> m_rescueInfoList;

            public DataSectionInvadeRescue()
            {
                m_rescueInfoList = new List<PVPInvadeRescueInfo>();
            }

            /// <summary>
            /// Replaces the whole list, converting each protocol entry from the notification with
            /// CommonLogicUtil.Convert2PVPInvadeRescueInfo.
            /// </summary>
            public void InitDataDataSectionInvadeRescueInfo(DSPVPInvadeRescueInfoNtf ntf)
            {
                m_rescueInfoList.Clear();
                foreach (ProPVPInvadeRescueInfo invadeRescueInfo in ntf.InfoList)
                {
                    m_rescueInfoList.Add(CommonLogicUtil.Convert2PVPInvadeRescueInfo(invadeRescueInfo));
                }
            }

            public List<PVPInvadeRescueInfo> GetPVPInvadeRescueList()
            {
                return m_rescueInfoList;
            }

            /// <summary>
            /// Appends without checking for an entry with the same signal or quest ids.
            /// </summary>
            public void AddPVPInvadeRescueInfo(PVPInvadeRescueInfo info)
            {
                m_rescueInfoList.Add(info);
            }

            /// <summary>
            /// An entry matches either by source signal id, when signalInsId is non-zero, or by
            /// manual quest scene instance id together with solar system id, when the scene id is
            /// non-zero. With signalInsId 0, scene 7 and solar system 3, the first entry having
            /// scene 7 and solar system 3 is removed. Passing 0 for both ids removes nothing.
            /// </summary>
            public void RemovePVPInvadeRescueInfo(ulong signalInsId, int manualQuestSolarsystemId = 0, uint manualQuestSceneInstanceId = 0)
            {
                foreach (PVPInvadeRescueInfo invadeRescueInfo in m_rescueInfoList)
                {
                    if (signalInsId != 0 && invadeRescueInfo.m_sourceSignal.m_instanceId == signalInsId)
                    {
                        // Each Remove is followed at once by break, so at most one entry goes and
                        // the foreach never resumes over the changed list.
                        m_rescueInfoList.Remove(invadeRescueInfo);
                        break;
                    }
                    if (manualQuestSceneInstanceId != 0 && invadeRescueInfo.m_manualQuestSceneInstanceId == manualQuestSceneInstanceId && invadeRescueInfo.m_manualQuestSolarsystemId == manualQuestSolarsystemId)
                    {
                        m_rescueInfoList.Remove(invadeRescueInfo);
                        break;
                    }
                }
            }
        }
        #endregion
    }
}
