/*
 * Applies the results of a saved user-guide group to the item store and the character, and defines
 * the client-side data sections for activities, vitality, guild anti-teleport effects, auctions
 * and the battle pass. Most sections are filled in whole by an Init method from a server
 * notification, which sets the section version and replaces its contents. After that, getters and
 * setters change the data in place. Only the battle pass setters shown here call SetDirty. A
 * generic container lets several sections report and clear their flush state as one.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.ToolUtil;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient,
        IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider,
        ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        /// <summary>
        /// Item store logic block that receives each item change carried by the user-guide group
        /// ack.
        /// </summary>
        private readonly LogicBlockItemStoreClient m_lbItemStore;
        /// <summary>
        /// Character logic block that receives each currency change carried by the same ack.
        /// </summary>
        private readonly LogicBlockCharacterClient m_lbCharacter;

        /// <summary>
        /// Applies every item update (with reason GetNewItem) and every currency update before
        /// raising the event. Subscribers therefore see the store and currencies already updated
        /// when they get the group id.
        /// </summary>
        public void OnUserGuideSaveGroup4CompletedAck(UserGuideSaveGroup4CompletedAck msg)
        {
            Debug.Log(string.Format("OnUserGuideSaveGroup4CompletedAck Result:{0} StepId:{1} GroupId:{2}",
                msg.Result, msg.StepId, msg.GroupId));

                
            msg.ItemUpdateList.ForEach(a =>
            {
                m_lbItemStore.UpdateItemByStoreItemInfo(CommonLogicUtil.Convert2StoreItemUpdateInfo(a),
                    LogicBlockItemStoreClient.ItemUpdateReason.GetNewItem);
            });
            msg.CurrencyUpdateList.ForEach(a => { m_lbCharacter.OnUpdateCurrencyInfo(CommonLogicUtil.Convert2CurrencyUpdateInfo(a)); });

            // Checked because an event with no subscribers is null, and invoking it would throw.
            if (EventOnUserGuideSaveGroup4CompletedAck != null)
            {
                EventOnUserGuideSaveGroup4CompletedAck(msg.GroupId);
            }
        }
        
        
        /// <summary>
        /// Only logs the step id, at error level; no state is changed and no event is raised here.
        /// </summary>
        public void OnUserGuideStartNtf(UserGuideStartNtf msg)
        {
            Debug.LogError(string.Format("OnUserGuideStartNtf start step {0}",msg.StepId));
        }
        
        /// <summary>
        /// Raised with the GroupId of the acknowledged message after its item and currency updates
        /// have been applied.
        /// </summary>
        public event Action<int> EventOnUserGuideSaveGroup4CompletedAck;
        public event Action<int> EvenetOnStartUserGuide;

        /// <summary>
        /// Treats a list of child sections as one section: it needs a flush if any child does, and
        /// finishing a flush is passed down to every child.
        /// </summary>
        [Serializable]
        private class DataSectionContainer<T> : DataSection where T : DataSection
        {
            private List<T> m_dataSessionList = new List<T>();

            public List<T> DataSessionList
            {
                get { return m_dataSessionList; }
                private set { m_dataSessionList = value; }
            }

            /// <summary>
            /// Stops at the first child that needs flushing. For children [false, true, false] it
            /// returns true on the second. An empty list returns false.
            /// </summary>
            public override bool NeedFlushPersistent()
            {
                foreach (var tag in m_dataSessionList)
                {
                    // The constraint T : DataSection means this cast cannot fail.
                    var t = (DataSection) tag;
                    if (t.NeedFlushPersistent())
                    {
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// Notifies every child, including children that reported no pending flush.
            /// </summary>
            public override void OnFlushed()
            {
                foreach (var tag in m_dataSessionList)
                {
                    var t = (DataSection) tag;
                    t.OnFlushed();
                }
            }

            /// <summary>
            /// Drops the children without calling OnFlushed on them.
            /// </summary>
            public void Clear()
            {
                m_dataSessionList.Clear();
            }
        }

        /// <summary>
        /// Stores activity play counts, activity points, vitality and the indices of claimed
        /// vitality rewards. None of its setters call SetDirty.
        /// </summary>
        [Serializable]
        public class DataSectionActivityInfo : DataSection, IActivityDataContainer
        {
            public List<PlayerActivityInfo> m_playerActivityList;
            public List<int> m_vitalityRewardList;

            public int m_activityPoint;
            public int m_vitality;

            public DataSectionActivityInfo()
            {
                m_playerActivityList = new List<PlayerActivityInfo>();
                m_vitalityRewardList = new List<int>();
            }

            /// <summary>
            /// The version is set first. Both lists are cleared before they are refilled, so
            /// calling this again replaces the data instead of appending duplicates.
            /// </summary>
            public void InitActivityInfo(DSPlayerActivityNtf msg)
            {
                SetVersion((UInt16) msg.Version);

                m_playerActivityList.Clear();
                foreach (var info in msg.PlayerActivityList)
                {
                    m_playerActivityList.Add(CommonLogicUtil.Convert2PlayerActivityInfo(info));
                }

                m_vitalityRewardList.Clear();
                m_vitalityRewardList.AddRange(msg.PlayerVitalityRewardList);

                m_activityPoint = msg.ActivityPoint;
                m_vitality = msg.Vitality;
            }

            public int GetVitality()
            {
                return m_vitality;
            }

            public void SetVitality(int vitality)
            {
                m_vitality = vitality;
            }

            /// <summary>
            /// Scans the claimed list in order and returns true as soon as the given reward index
            /// is found. An empty list returns false.
            /// </summary>
            public bool CheckVitalityRewardGet(int index)
            {
                foreach (var idx in m_vitalityRewardList)
                {
                    if (idx == index)
                    {
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// Appends without a duplicate check. Claiming index 3 twice leaves [3, 3], and
            /// CheckVitalityRewardGet(3) still returns true.
            /// </summary>
            public void VitalityGetReward(int index)
            {
                m_vitalityRewardList.Add(index);
            }

            public void ClearVitalityRewardList()
            {
                m_vitalityRewardList.Clear();
            }

            /// <summary>
            /// Returns the stored list itself, so a caller that changes it changes this section.
            /// </summary>
            public List<int> GetVitalityRewardList()
            {
                return m_vitalityRewardList;
            }

            public int GetActivityPoint()
            {
                return m_activityPoint;
            }

            public void SetActivityPoint(int point)
            {
                m_activityPoint = point;
            }
            
            public List<PlayerActivityInfo> GetPlayerActivityList()
            {
                return m_playerActivityList;
            }
            
            /// <summary>
            /// Returns the count of the first entry with the given type, or 0 when no entry for
            /// that type exists.
            /// </summary>
            public int GetPlayerActivityPlayedCount(ActivityType type)
            {
                foreach (var info in m_playerActivityList)
                {
                    if (info.m_type == type)
                    {
                        return info.m_playedCount;
                    }
                }
                
                return 0;
            }

            /// <summary>
            /// Works as an upsert keyed by m_type, and only m_playedCount is copied into an
            /// existing entry. Writing the element back at its index keeps the change whether
            /// PlayerActivityInfo is a value type or a reference type.
            /// </summary>
            public void UpdatePlayerActivityInfo(PlayerActivityInfo info)
            {
                bool exist = false;
                
                for (int i = 0; i< m_playerActivityList.Count; i++)
                {
                    var activity = m_playerActivityList[i];
                    if (activity.m_type == info.m_type)
                    {
                        exist = true;
                        activity.m_playedCount = info.m_playedCount;
                        m_playerActivityList[i] = activity;
                        break;
                    }
                }
                
                // A missing type gets a new entry built from the type and count only, not the
                // passed object.
                if (!exist)
                {
                    m_playerActivityList.Add(new PlayerActivityInfo()
                    {
                        m_type = info.m_type,
                        m_playedCount = info.m_playedCount
                    });
                }
            }
            
            /// <summary>
            /// Removes only the first entry with that type. The break is required because
            /// continuing a foreach after Remove would throw when the list is enumerated again.
            /// </summary>
            public void RemovePlayerActivityInfo(ActivityType type)
            {
                foreach (var info in m_playerActivityList)
                {
                    if (info.m_type == type)
                    {
                        m_playerActivityList.Remove(info);
                        break;
                    }
                }
            }
            
            public void ClearPlayerActivityInfo()
            {
                m_playerActivityList.Clear();
            }
        }

        /// <summary>
        /// Holds guild anti-teleport effects with a data version. It is not a DataSection, so it
        /// has no flush or dirty handling.
        /// </summary>
        [Serializable]
        public class DateSectionGuildAntiTeleportInfo : IGuildAntiTeleportInfoDataContainerClient, IGuildAntiTeleportInfoDataContainer
        {
            private List<GuildAntiTeleportEffectInfo> m_effectInfoList;
            private int m_dataVersion;

            public DateSectionGuildAntiTeleportInfo()
            {
                m_effectInfoList = new List<GuildAntiTeleportEffectInfo>();
            }

            public void AddGuildAntiTeleportEffect(GuildAntiTeleportEffectInfo info)
            {
                m_effectInfoList.Add(info);
            }

            /// <summary>
            /// List.Find returns null here when no effect matches the solar system id.
            /// </summary>
            public GuildAntiTeleportEffectInfo GetGuildAntiTeleportEffectBySolarSystemId(Int32 destSolarSystemId)
            {
                return m_effectInfoList.Find(elem => elem.m_solarSystemId == destSolarSystemId);
            }

            public List<GuildAntiTeleportEffectInfo> GetAllGuildAntiTeleportEffectList()
            {
                return m_effectInfoList;
            }

            public GuildAntiTeleportEffectInfo GetGuildAntiTeleportEffectById(UInt64 instanceId)
            {
                return m_effectInfoList.Find(elem => elem.m_instanceId == instanceId);
            }

            /// <summary>
            /// An unknown instance id leaves the list unchanged.
            /// </summary>
            public void RemoveGuildAntiTeleportEffect(UInt64 instanceId)
            {
                var findIndex = m_effectInfoList.FindIndex(elem => elem.m_instanceId == instanceId);
                if (findIndex == -1)
                {
                    return;
                }

                m_effectInfoList.RemoveAt(findIndex);
            }

            /// <summary>
            /// Returns false for an unknown id. Otherwise it overwrites the three times on the
            /// stored object, and anyone holding that object sees them.
            /// </summary>
            public bool UpdateGuildAntiTeleportTimeInfo(UInt64 instanceId, DateTime effectStartTime,
                DateTime effectEndTime, DateTime effectCDEndTime)
            {
                var info = m_effectInfoList.Find(elem => elem.m_instanceId == instanceId);
                if (info == null)
                {
                    return false;
                }

                info.m_antiTeleportEffectStartTime = effectStartTime;
                info.m_antiTeleportEffectEndTime = effectEndTime;
                info.m_antiTeleportEffectCDEndTime = effectCDEndTime;
                return true;
            }
            
            public int GetAntiTeleportEffectInfoVersion()
            {
                return m_dataVersion;
            }

            /// <summary>
            /// Keeps the caller's list object as its own storage, so later Add and Remove calls
            /// change that same list.
            /// </summary>
            public void UpdateGuildAntiTeleportInfoList(List<GuildAntiTeleportEffectInfo> list, int dataVersion)
            {
                m_effectInfoList = list;
                m_dataVersion = dataVersion;
            } 
        }

        /// <summary>
        /// Holds the player's auction items, looked up by m_auctionItemInsId.
        /// </summary>
        public class DataSectionAuction : DataSection, IAuctionDataContainer
        {
            public List<AuctionItemDetailInfo> m_auctionList;

            public DataSectionAuction()
            {
                m_auctionList = new List<AuctionItemDetailInfo>();
            }

            public List<AuctionItemDetailInfo> GetPlayerAuctionItemList()
            {
                return m_auctionList;
            }

            /// <summary>
            /// Returns the first item with the instance id, or null.
            /// </summary>
            public AuctionItemDetailInfo GetPlayerAuctionItemByInsId(ulong insId)
            {
                foreach (var auctionInfo in m_auctionList)
                {
                    if (auctionInfo.m_auctionItemInsId == insId)
                    {
                        return auctionInfo;
                    }
                }

                return null;
            }

            public void AddPlayerAuctionItem(AuctionItemDetailInfo info)
            {
                m_auctionList.Add(info);
            }

            /// <summary>
            /// Does nothing when the instance id is not found. Otherwise it changes the state and
            /// current count on the stored object in place.
            /// </summary>
            public void UpdatePlayerAuctionItem(ulong insId, AuctionItemState state, Int32 currCount)
            {
                var auctionItemInfo = GetPlayerAuctionItemByInsId(insId);
                if (auctionItemInfo != null)
                {
                    auctionItemInfo.m_auctionItemState = state;
                    auctionItemInfo.m_auctionItemCurrCount = currCount;
                }
            }

            /// <summary>
            /// The break avoids enumerating the list after Remove, which would throw.
            /// </summary>
            public void RemovePlayerAuctionItem(ulong insId)
            {
                foreach (var auctionInfo in m_auctionList)
                {
                    if (auctionInfo.m_auctionItemInsId == insId)
                    {
                        m_auctionList.Remove(auctionInfo);
                        break;
                    }
                }
            }

            public void ClearPlayerAuctionItem()
            {
                m_auctionList.Clear();
            }
        }

        [Serializable]
        public partial class DataSectionBattlePass : DataSection, IBattlePassDataContainer
        {
            /// <summary>
            /// Current battle pass period. SetPeriod resets all progress when this value changes.
            /// </summary>
            public int m_peroidId;
            public bool m_upgraded;
            public int m_exp;

            public int m_challangeQuestGroupIndex;

            /// <summary>
            /// Bit flags for rewards and challenge quests. The constructor gives them 500, 500 and
            /// 100 bits, and InitBattlePass replaces any of them that the message carries.
            /// </summary>
            public BitArrayEx m_rewardBalanced;
            public BitArrayEx m_upgradedRewardBalanced;
            public BitArrayEx m_challangeQuestCompleted;
            public int m_challangeQuestCompleteCount;
            public int m_challangeQuestAccRewardBalanced;

            /// <summary>
            /// Allocating the bit arrays here lets SetPeriod clear them even if InitBattlePass
            /// never ran or skipped them.
            /// </summary>
            public DataSectionBattlePass()
            {
                m_rewardBalanced = new BitArrayEx(500);
                m_upgradedRewardBalanced = new BitArrayEx(500);
                m_challangeQuestCompleted = new BitArrayEx(100);
            }

            /// <summary>
            /// Copies the server state and sets the version, but does not call SetDirty.
            /// </summary>
            public void InitBattlePass(DSBattlePassNtf ntf)
            {
                SetVersion((UInt16) ntf.Version);

                m_peroidId = ntf.PeriodId;
                m_challangeQuestGroupIndex = ntf.ChallangeQuestGroupIndex;
                // Turns any value other than true into false.
                m_upgraded = ntf.Upgraded == true ? true : false;
                m_exp = ntf.Exp;
                // When a bit field is absent from the message, the previous bits stay as they
                // were; they are not cleared.
                if (ntf.RewardBalanced != null)
                {
                    m_rewardBalanced = CommonLogicUtil.Convert2BitArrayEx(ntf.RewardBalanced);
                }
                if (ntf.UpgradeRewardBalanced != null)
                {
                    m_upgradedRewardBalanced = CommonLogicUtil.Convert2BitArrayEx(ntf.UpgradeRewardBalanced);
                }
                if(ntf.CompleteQuest != null)
                {
                    m_challangeQuestCompleted = CommonLogicUtil.Convert2BitArrayEx(ntf.CompleteQuest);
                }
                m_challangeQuestAccRewardBalanced = ntf.ChallangeQuestAccRewardBalanced;
                m_challangeQuestCompleteCount = ntf.ChallangeQuestCompletedCount;
            }
            
            public int GetPeriodId()
            {
                return m_peroidId;
            }

            /// <summary>
            /// Does nothing for the current period. A different id resets upgrade state,
            /// experience, every bit array and the quest counters, then marks the section dirty.
            /// For example, going from period 5 to 6 zeroes m_exp; a second SetPeriod(6) leaves it
            /// alone.
            /// </summary>
            public void SetPeriod(int id)
            {
                if (m_peroidId != id)
                {
                    m_peroidId = id;
                    m_upgraded = false;
                    m_exp = 0;
                    m_rewardBalanced.Clear();
                    m_upgradedRewardBalanced.Clear();
                    m_challangeQuestCompleted.Clear();
                    m_challangeQuestAccRewardBalanced = 0;
                    m_challangeQuestGroupIndex = 0;
                    m_challangeQuestCompleteCount = 0;
        
                    SetDirty();
                }
            }

            public bool IsUpgraded()
            {
                return m_upgraded;
            }

            /// <summary>
            /// Marks the section dirty even when it was already upgraded.
            /// </summary>
            public void SetUpgraded()
            {
                m_upgraded = true;
                SetDirty();
            }

            public int GetExp()
            {
                return m_exp;
            }

            /// <summary>
            /// Replaces the experience value rather than adding to it, then marks the section
            /// dirty.
            /// </summary>
            public void SetExp(int exp)
            {
                m_exp = exp;
                SetDirty();
            }

            public int GetChallangeQuestGroupIndex()
            {
                return m_challangeQuestGroupIndex;
            }
        }
    }
}
