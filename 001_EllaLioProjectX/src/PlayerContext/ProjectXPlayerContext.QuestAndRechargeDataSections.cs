/*
 * Keeps the client's copy of a player's quest and recharge state as nested data sections of the
 * player context. Each section is first filled in full from a server notification message, which
 * converts protocol entries into local info objects and stores the message version through
 * SetVersion. After that, single add, remove and set calls change the lists in place. The recharge
 * sections send their notification through RefreshAllData, so a first load and a later full
 * refresh both set the version, clear the list and refill it. Getters return the live lists and
 * not copies, so a caller that edits a returned list changes section state directly.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ToolUtil;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// 玩家的任务数据
        /// </summary>
        [System.Serializable]
        public class DataSectionQuestInfo : DataSection, IQuestDataContainer
        {
            /// <summary>
            /// Completion flags are indexed by each quest's configured StorageIndex, not by quest
            /// id. The constructor does not create this set; InitQuest assigns it, so the
            /// completion methods need InitQuest to have run first.
            /// </summary>
            public BitArrayEx m_questCompletionSet;

            /// <summary>
            /// Entries are matched by m_envTypeId when removed.
            /// </summary>
            public List<QuestEnvirmentInfo> m_questEnvList;

            /// <summary>
            /// Every per-quest update below finds its entry by m_instanceId and changes only the
            /// first match.
            /// </summary>
            public List<QuestProcessingInfo> m_questProcessingList;

            /// <summary>
            /// Entries are matched by m_questId when removed.
            /// </summary>
            public List<QuestWaitForAcceptInfo> m_questWaitForAcceptList;

            /// <summary>
            /// Taken from the server and replaced whole by UpdateDailyFreeQuestCompleteCount;
            /// nothing here counts up locally.
            /// </summary>
            public int m_dailyFreeQuestCompleteCount;

            /// <summary>
            /// The lists are created here so getters and adds work before InitQuest arrives.
            /// </summary>
            public DataSectionQuestInfo()
            {
                m_questEnvList = new List<QuestEnvirmentInfo>();
                m_questProcessingList = new List<QuestProcessingInfo>();
                m_questWaitForAcceptList = new List<QuestWaitForAcceptInfo>();
            }

            /// <summary>
            /// Replaces all quest state with the message contents. The version is cast to ushort,
            /// so a value above 65535 wraps, for example 65536 becomes 0.
            /// </summary>
            public void InitQuest(DSQuestInfoNtf msg)
            {
                SetVersion((ushort)msg.Version);
                m_dailyFreeQuestCompleteCount = msg.DailyFreeQuestCompleteCount;
                // Clearing before the refill makes a repeated notification replace the entries
                // instead of adding to them.
                m_questEnvList.Clear();
                foreach (ProQuestEnvirmentInfo proEnv in msg.EnvList)
                {
                    m_questEnvList.Add(new QuestEnvirmentInfo() { m_envTypeId = proEnv.EnvTypeId, m_envInstanceId = proEnv.EnvInstanceId });
                }

                m_questProcessingList.Clear();
                foreach (ProQuestProcessingInfo proQuest in msg.ProcessingList)
                {
                    var questProcessingInfo = CommonLogicUtil.Convert2QuestProcessingInfo(proQuest);
                    m_questProcessingList.Add(questProcessingInfo);
                }

                m_questWaitForAcceptList.Clear();
                foreach (ProQuestWaitForAcceptInfo proQuest in msg.WaitForAcceptList)
                {
                    m_questWaitForAcceptList.Add(CommonLogicUtil.Convert2QuestWaitForAcceptInfo(proQuest));
                }
                // A new set object replaces the old one, so any reference to the previous set no
                // longer reflects section state.
                m_questCompletionSet = CommonLogicUtil.Convert2BitArrayEx(msg.QuestCompletionSet);
            }

            public List<QuestWaitForAcceptInfo> GetQuestWaitForAcceptList()
            {
                return m_questWaitForAcceptList;
            }

            /// <summary>
            /// There is no duplicate check. Adding the same questId twice gives two entries, and
            /// one remove call takes out only the first of them.
            /// </summary>
            public void QuestWaitForAcceptListAdd(int questId, int questFactionId, bool fromQuestCancel, int questLevel, int questSolarSystemId)
            {
                m_questWaitForAcceptList.Add(new QuestWaitForAcceptInfo
                {
                    m_questId = questId,
                    m_factionId = questFactionId,
                    m_fromCancelQuest = fromQuestCancel,
                    m_level = questLevel,
                    m_sceneSolarSystemId = questSolarSystemId
                });
            }

            public void QuestWaitForAcceptListRemove(int questId)
            {
                // Removing inside foreach works only because the loop breaks at once; going on
                // with the enumeration after Remove would throw InvalidOperationException.
                foreach (var questWaitFor in m_questWaitForAcceptList)
                {
                    if (questWaitFor.m_questId == questId)
                    {
                        m_questWaitForAcceptList.Remove(questWaitFor);
                        break;
                    }
                }
            }

            public IEnumerable<QuestEnvirmentInfo> GetQuestEnvList()
            {
                return m_questEnvList;
            }

            /// <summary>
            /// Adds without checking for an existing entry of the same m_envTypeId.
            /// </summary>
            public void QuestEnvAdd(QuestEnvirmentInfo env)
            {
                m_questEnvList.Add(env);
            }

            /// <summary>
            /// Removes only the first environment with this type id; the break right after Remove
            /// is what keeps the foreach valid.
            /// </summary>
            public void QuestEnvRemove(int envTypeId)
            {
                foreach (var env in m_questEnvList)
                {
                    if (env.m_envTypeId == envTypeId)
                    {
                        m_questEnvList.Remove(env);
                        break;
                    }
                }
            }

            public List<QuestProcessingInfo> GetProcessingQuestList()
            {
                return m_questProcessingList;
            }

            public void ProcessingQuestAdd(QuestProcessingInfo questProcessingInfo)
            {
                m_questProcessingList.Add(questProcessingInfo);
            }

            /// <summary>
            /// Removes only the first entry with this instance id; the break right after Remove
            /// keeps the enumeration valid.
            /// </summary>
            public void ProcessingQuestRemove(int questInstanceId)
            {
                foreach (var quest in m_questProcessingList)
                {
                    if (quest.m_instanceId == questInstanceId)
                    {
                        m_questProcessingList.Remove(quest);
                        break;
                    }
                }
            }

            /// <summary>
            /// Only the upper bound of condIndex is checked, so callers must pass a non-negative
            /// index. With three parameters, condIndex 3 fails the check and nothing is written.
            /// </summary>
            public void ProcessingQuestCompleteCondParamSet(int questInstanceId, int condIndex, int value)
            {
                foreach (var quest in m_questProcessingList)
                {
                    // If the instance id matches but the index is out of range, the loop goes on
                    // scanning the rest of the list instead of stopping.
                    if (quest.m_instanceId == questInstanceId && quest.m_completeCondParamList.Count > condIndex)
                    {
                        quest.m_completeCondParamList[condIndex] = value;
                        break;
                    }
                }
            }

            /// <summary>
            /// Stores the scene instance on the first matching quest; an unknown instance id
            /// changes nothing.
            /// </summary>
            public void ProcessingQuestBindScene(int questInstanceId, uint sceneInstanceId)
            {
                foreach (var quest in m_questProcessingList)
                {
                    if (quest.m_instanceId == questInstanceId)
                    {
                        quest.m_sceneInstanceId = sceneInstanceId;
                        break;
                    }
                }
            }

            /// <summary>
            /// Only sets the flag to true; nothing in this section clears it.
            /// </summary>
            public void ProcessingQuestSetCompleteWait(int questInstanceId)
            {
                foreach (var quest in m_questProcessingList)
                {
                    if (quest.m_instanceId == questInstanceId)
                    {
                        quest.m_completedWaitConfirm = true;
                        break;
                    }
                }
            }
            
            /// <summary>
            /// Only storage indices from 1 to 9999 are looked up. A quest with no config, or with
            /// index 0, reports false; index 10000 also reports false; index 42 returns bit 42 of
            /// the set.
            /// </summary>
            public bool IsQuestCompleted(int questId)
            {
                var data = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(questId);
                if (data == null || data.StorageIndex <= 0)
                {
                    return false;
                }

                if (data.StorageIndex >= 10000)
                {
                    return false;
                }
                return m_questCompletionSet.GetValue(data.StorageIndex);
            }

            /// <summary>
            /// An unknown quest or a non-positive index is silently ignored. Bits are only ever set
            /// to true here; nothing in this section clears one.
            /// </summary>
            public void SetQuestCompleted(int questId)
            {
                var data = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(questId);
                if (data == null || data.StorageIndex <= 0)
                {
                    return;
                }

                m_questCompletionSet.SetValue(data.StorageIndex, true);
            }

            /// <summary>
            /// Sets or clears the fail flag on the first processing entry with this instance id.
            /// </summary>
            public void SetQuestFail(int questInstanceId, bool isFail)
            {
                foreach (var quest in m_questProcessingList)
                {
                    if (quest.m_instanceId == questInstanceId)
                    {
                        quest.m_isFail = isFail;
                        break;
                    }
                }
            }

            public int GetDailyFreeQuestCompleteCount()
            {
                return m_dailyFreeQuestCompleteCount;
            }

            /// <summary>
            /// Overwrites the count with the given value; it is not added to.
            /// </summary>
            public void UpdateDailyFreeQuestCompleteCount(int count)
            {
                m_dailyFreeQuestCompleteCount = count;
            }
        }

        /// <summary>
        /// Holds ongoing recharge orders keyed by the ulong m_orderInstanceId.
        /// </summary>
        private class DataSectionRechargeOrder : DataSection, IRechargeOrderDataContainerClient, IRechargeOrderDataContainer
        {
            /// <summary>
            /// Readonly, so the list object stays the same across refreshes and a reference from
            /// GetRechargeOrderList keeps showing current contents.
            /// </summary>
            internal readonly List<RechargeOrderInfo> m_ongoingRechargeOrderList;

            public DataSectionRechargeOrder()
            {
                m_ongoingRechargeOrderList = new List<RechargeOrderInfo>();
            }

            /// <summary>
            /// Converts every protocol order into a fresh list, then hands it to RefreshAllData,
            /// which sets the version and replaces the contents.
            /// </summary>
            public void InitDataDataSection(DSPlayerRechargeOrderNtf ntf)
            {
                var orderList = new List<RechargeOrderInfo>();
                foreach (var order in ntf.RechargeOrderList)
                {
                    orderList.Add(CommonLogicUtil.Convert2RechargeOrder(order));
                }
                RefreshAllData(orderList, (int)ntf.Version);
            }

            /// <summary>
            /// Linear search; returns null when no order has this id.
            /// </summary>
            public RechargeOrderInfo GetRechargeOrder(ulong orderInstanceId)
            {
                foreach (var order in m_ongoingRechargeOrderList)
                {
                    if (order.m_orderInstanceId == orderInstanceId)
                    {
                        return order;
                    }
                }
                return null;
            }

            /// <summary>
            /// The duplicate guard keeps the order already stored and drops the new one; the two
            /// are not merged.
            /// </summary>
            public void AddRechargeOrder(RechargeOrderInfo order)
            {
                if (GetRechargeOrder(order.m_orderInstanceId) != null)
                {
                    return;
                }

                m_ongoingRechargeOrderList.Add(order);
            }

            /// <summary>
            /// Removes only the first order with this id and stops.
            /// </summary>
            public void RemoveRechargeOrder(ulong orderInstanceId)
            {
                for (int i = 0; i < m_ongoingRechargeOrderList.Count; i++)
                {
                    if (m_ongoingRechargeOrderList[i].m_orderInstanceId == orderInstanceId)
                    {
                        m_ongoingRechargeOrderList.Remove(m_ongoingRechargeOrderList[i]);
                        break;
                    }
                }
            }

            public List<RechargeOrderInfo> GetRechargeOrderList()
            {
                return m_ongoingRechargeOrderList;
            }

            /// <summary>
            /// Returns the value last stored through SetVersion by RefreshAllData.
            /// </summary>
            public int GetRechargeOrderListVersion()
            {
                return Version;
            }

            /// <summary>
            /// The entries are copied into the existing list. Passing the list returned by
            /// GetRechargeOrderList would empty it at Clear before AddRange runs, leaving the
            /// section empty.
            /// </summary>
            public void RefreshAllData(List<RechargeOrderInfo> orderList, int version)
            {
                SetVersion((ushort)version);
                m_ongoingRechargeOrderList.Clear();
                m_ongoingRechargeOrderList.AddRange(orderList);
            }
        }

        /// <summary>
        /// Holds recharge gift packages keyed by the int m_id.
        /// </summary>
        private class DataSectionRechargeGiftPackage : DataSection, IRechargeGiftPackageDataContainerClient, IRechargeGiftPackageDataContainer
        {
            internal readonly List<RechargeGiftPackageInfo> m_giftPackageList;

            public DataSectionRechargeGiftPackage()
            {
                m_giftPackageList = new List<RechargeGiftPackageInfo>();
            }

            /// <summary>
            /// Same load path as the order section: convert every entry, then replace the contents
            /// and version through RefreshAllData.
            /// </summary>
            public void InitDataDataSection(DSPlayerRechargeGiftPackageNtf ntf)
            {
                var giftPackageList = new List<RechargeGiftPackageInfo>();
                foreach (var giftPackage in ntf.RechargeGiftPackageList)
                {
                    giftPackageList.Add(CommonLogicUtil.Convert2RechargeGiftPackage(giftPackage));
                }

                RefreshAllData(giftPackageList, (int)ntf.Version);
            }

            /// <summary>
            /// Linear search; returns null when no package has this id.
            /// </summary>
            public RechargeGiftPackageInfo GetRechargeGiftPackage(int giftPackageId)
            {
                foreach (var giftPackage in m_giftPackageList)
                {
                    if (giftPackage.m_id == giftPackageId)
                    {
                        return giftPackage;
                    }
                }
                return null;
            }

            public List<RechargeGiftPackageInfo> GetRechargeGiftPackageList()
            {
                return m_giftPackageList;
            }

            /// <summary>
            /// A package whose id is already present is ignored, not replaced.
            /// </summary>
            public void RechargeGiftPackageAdd(RechargeGiftPackageInfo giftPackage)
            {
                if (GetRechargeGiftPackage(giftPackage.m_id) != null)
                {
                    return;
                }
                m_giftPackageList.Add(giftPackage);
            }

            /// <summary>
            /// Walking from the end removes every match while keeping the indices still to be
            /// visited valid. For ids [5,7,5], removing 5 takes out index 2 and then index 0,
            /// leaving [7].
            /// </summary>
            public void RechargeGiftPackageRemove(int giftPackageId)
            {
                for (int i = m_giftPackageList.Count - 1; i >= 0; i--)
                {
                    if (m_giftPackageList[i].m_id == giftPackageId)
                    {
                        m_giftPackageList.RemoveAt(i);
                    }
                }
            }

            /// <summary>
            /// buyCount defaults to 0, so a call with only the id resets the count. An unknown id
            /// is ignored.
            /// </summary>
            public void SetGiftPackageCurrCycleBuyCount(int giftPackageId, int buyCount = 0)
            {
                var giftPackage = GetRechargeGiftPackage(giftPackageId);
                if (giftPackage == null)
                    return;

                giftPackage.m_currCycleBuyCount = buyCount;
            }

            public int GetRechargeGiftPackageListVersion()
            {
                return Version;
            }

            /// <summary>
            /// Copies entries one by one into the existing list, so the section keeps its own list
            /// object.
            /// </summary>
            public void RefreshAllData(List<RechargeGiftPackageInfo> giftPackageList, int version)
            {
                SetVersion((ushort)version);
                m_giftPackageList.Clear();
                foreach (var giftPackage in giftPackageList)
                {
                    m_giftPackageList.Add(giftPackage);
                }
            }
        }

        /// <summary>
        /// Holds monthly cards keyed by the int m_id.
        /// </summary>
        private class DataSectionRechargeMonthlyCard : DataSection, IRechargeMonthlyCardDataContainerClient, IRechargeMonthlyCardDataContainer
        {
            internal readonly List<RechargeMonthlyCardInfo> m_monthlyCardList;

            public DataSectionRechargeMonthlyCard()
            {
                m_monthlyCardList = new List<RechargeMonthlyCardInfo>();
            }

            /// <summary>
            /// Converts every protocol card, then replaces the contents and version through
            /// RefreshAllData.
            /// </summary>
            public void InitDataDataSection(DSPlayerRechargeMonthlyCardNtf ntf)
            {
                var monthlyCardList = new List<RechargeMonthlyCardInfo>();
                foreach (var monthlyCard in ntf.RechargeMonthlyCardList)
                {
                    monthlyCardList.Add(CommonLogicUtil.Convert2RechargeMonthlyCard(monthlyCard));
                }

                RefreshAllData(monthlyCardList, (int)ntf.Version);
            }

            public List<RechargeMonthlyCardInfo> GetRechargeMonthlyCardList()
            {
                return m_monthlyCardList;
            }

            /// <summary>
            /// Linear search; returns null when no card has this id.
            /// </summary>
            public RechargeMonthlyCardInfo GetRechargeMonthlyCard(int cardId)
            {
                foreach (var card in m_monthlyCardList)
                {
                    if (card.m_id == cardId)
                    {
                        return card;
                    }
                }
                return null;
            }

            /// <summary>
            /// An existing card is left as it is. Changes to a stored card go through
            /// UpdateMonthlyCard or the setters instead.
            /// </summary>
            public void AddRechargeMonthlyCard(RechargeMonthlyCardInfo monthlyCard)
            {
                // 如果卡已经存在
                if (GetRechargeMonthlyCard(monthlyCard.m_id) != null)
                {
                    return;
                }

                m_monthlyCardList.Add(monthlyCard);
            }
            
            public int GetRechargeMonthlyCardListVersion()
            {
                return Version;
            }

            /// <summary>
            /// Changes only the expiry of a stored card; an unknown id is ignored.
            /// </summary>
            public void SetMonthlyCardExpireTime(int cardId, DateTime expireTime)
            {
                var card = GetRechargeMonthlyCard(cardId);
                if (card == null)
                    return;

                card.m_expireTime = expireTime;
            }
            
            /// <summary>
            /// isReceived defaults to true, so a call with only the id marks the day's reward as
            /// received.
            /// </summary>
            public void SetMonthlyCardLastDailyRewardReceived(int cardId, bool isReceived = true)
            {
                var card = GetRechargeMonthlyCard(cardId);
                if (card == null)
                    return;

                card.m_isDailyRewardReceived = isReceived;
            }

            /// <summary>
            /// Copies entries one by one into the existing list, so the section keeps its own list
            /// object.
            /// </summary>
            public void RefreshAllData(List<RechargeMonthlyCardInfo> montlyCardList, int version)
            {
                SetVersion((ushort)version);
                m_monthlyCardList.Clear();
                foreach (var card in montlyCardList)
                {
                    m_monthlyCardList.Add(card);
                }
            }

            /// <summary>
            /// Copies four fields onto the stored instance instead of swapping it, so references
            /// already held see the change. An unknown card is ignored, not added.
            /// </summary>
            public void UpdateMonthlyCard(RechargeMonthlyCardInfo monthlyCard)
            {
                var card = GetRechargeMonthlyCard(monthlyCard.m_id);
                if (card == null)
                    return;

                card.m_expireTime = monthlyCard.m_expireTime;
                card.m_isDailyRewardReceived = monthlyCard.m_isDailyRewardReceived;
                card.m_isExpireEventFired = monthlyCard.m_isExpireEventFired;
                card.m_isNearExpireEventFired = monthlyCard.m_isNearExpireEventFired;
            }
        }

        private partial class DataSectionRechargeItem : DataSection, IRechargeItemDataContainerClient, IRechargeItemDataContainer
        {
            internal readonly List<RechargeItemInfo> m_rechargeItemList;

            /// <summary>
            /// The list is created here so it is never null. The field is readonly, so only its
            /// contents change.
            /// </summary>
            public DataSectionRechargeItem()
            {
                m_rechargeItemList = new List<RechargeItemInfo>();
            }
        }
    }
}
