/*
 * Static helpers for the recharge shop UI. They start list and acknowledge network tasks and turn
 * each outcome into a callback, map between gift package indices and ids, convert quest rewards
 * into display items, and check whether a gift package may be bought. Each Send method creates a
 * task, hooks EventOnStop, then starts it, so the hook exists before any result can arrive. A
 * network error ends with no tip, while a nonzero server code shows an error tip first. In the
 * bool callbacks, only code 0 reports true.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.Common.Client;
    using EllaLio.ProjectX.PlayerContext;
    using System;
    using System.Collections.Generic;

    public static class BlackMarkUIHelper
    {
        /// <summary>
        /// onEnd receives true only when the task finished without a network error and the server
        /// returned 0.
        /// </summary>
        public static void SendRechargeGiftPackageListReq(Action<bool> onEnd)
        {
            RechargeGiftPackageListReqNetTask task = new RechargeGiftPackageListReqNetTask();
            // The handler is attached before Start; casting back to the concrete type gives access
            // to Result.
            task.EventOnStop += delegate (Task stoppedTask) {
                RechargeGiftPackageListReqNetTask task2 = stoppedTask as RechargeGiftPackageListReqNetTask;
                if (task2.IsNetworkError)
                {
                    // No tip is shown for network errors here; the caller decides how to react to
                    // false.
                    onEnd(false);
                }
                else if (task2.Result == 0)
                {
                    onEnd(true);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(task2.Result, true);
                    onEnd(false);
                }
            };
            task.Start(null, null);
        }

        public static void SendMonthCardListReq(Action<bool> onEnd)
        {
            RechargeMonthlyCardListReqNetTask task = new RechargeMonthlyCardListReqNetTask();
            task.EventOnStop += delegate (Task stoppedTask) {
                RechargeMonthlyCardListReqNetTask task2 = stoppedTask as RechargeMonthlyCardListReqNetTask;
                if (task2.IsNetworkError)
                {
                    onEnd(false);
                }
                else if (task2.Result == 0)
                {
                    onEnd(true);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(task2.Result, true);
                    onEnd(false);
                }
            };
            task.Start(null, null);
        }

        /// <summary>
        /// Uses the same three-way outcome handling as the list requests above, for the recharge
        /// item list task.
        /// </summary>
        public static void SendRechargeItemListReq(Action<bool> onEnd)
        {
            RechargeItemListReqNetTask task = new RechargeItemListReqNetTask();
            task.EventOnStop += delegate (Task stoppedTask) {
                RechargeItemListReqNetTask task2 = stoppedTask as RechargeItemListReqNetTask;
                if (task2.IsNetworkError)
                {
                    onEnd(false);
                }
                else if (task2.Result == 0)
                {
                    onEnd(true);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(task2.Result, true);
                    onEnd(false);
                }
            };
            task.Start(null, null);
        }

        /// <summary>
        /// Unlike the list requests, onEnd is called in every branch with no success flag, so the
        /// caller continues the same way whatever happens. Only a nonzero server code adds an error
        /// tip.
        /// </summary>
        public static void SendRechargeOrderAcknowledgeReq(ulong orderInstanceId, Action onEnd)
        {
            RechargeOrderAcknowledgeReqNetTask task = new RechargeOrderAcknowledgeReqNetTask(orderInstanceId);
            task.EventOnStop += delegate (Task stoppedTask) {
                RechargeOrderAcknowledgeReqNetTask task2 = stoppedTask as RechargeOrderAcknowledgeReqNetTask;
                if (task2.IsNetworkError)
                {
                    onEnd();
                }
                else if (task2.Result != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(task2.Result, true);
                    onEnd();
                }
                else
                {
                    onEnd();
                }
            };
            task.Start(null, null);
        }

        /// <summary>
        /// Clamps the index into range before reading. For example, with three packages, index -1
        /// reads slot 0 and index 5 reads slot 2. The list must hold at least one package, because
        /// an empty list clamps the index to -1.
        /// </summary>
        public static int GetPackageIdByIndex(List<LBRechargeGiftPackage> packageList, int index)
        {
            index = (index >= 0) ? index : 0;
            index = (index < packageList.Count) ? index : (packageList.Count - 1);
            return packageList[index].m_readonlyInfo.m_id;
        }

        /// <summary>
        /// Linear scan that returns the first position whose id matches, or -1 when none does.
        /// </summary>
        public static int GetPackageIndexById(List<LBRechargeGiftPackage> packageList, int id)
        {
            for (int i = 0; i < packageList.Count; i++)
            {
                if (packageList[i].m_readonlyInfo.m_id == id)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns null for reward types not handled below and for currency rewards whose P3 is 0,
        /// so callers must check for null.
        /// </summary>
        public static FakeLBStoreItem ConvertQuestRewardInfo2FakeLBStoreItem(QuestRewardInfo rewardInfo)
        {
            FakeLBStoreItem item = null;
            switch (rewardInfo.RewardType)
            {
                // For currency, the item type is fixed to normal. P3 goes into the slot that item
                // rewards fill from P2, and P2 goes into the slot they fill from P3.
                case QuestRewardType.QuestRewardType_Currency:
                    if (rewardInfo.P3 != 0)
                    {
                        item = new FakeLBStoreItem(StoreItemType.StoreItemType_Normal, rewardInfo.P3, false, false, rewardInfo.P2);
                    }
                    break;

                // Bind and plain items differ only in the third argument, and both cast P1
                // directly to the store item type.
                case QuestRewardType.QuestRewardType_BindItem:
                    item = new FakeLBStoreItem((StoreItemType) rewardInfo.P1, rewardInfo.P2, true, false, rewardInfo.P3);
                    break;

                case QuestRewardType.QuestRewardType_Item:
                    item = new FakeLBStoreItem((StoreItemType) rewardInfo.P1, rewardInfo.P2, false, false, rewardInfo.P3);
                    break;

                // Guild trade money uses the currency layout but takes its last argument from P1
                // instead of P2, with no zero check.
                case QuestRewardType.QuestRewardType_GuildTradeMoney:
                    item = new FakeLBStoreItem(StoreItemType.StoreItemType_Normal, rewardInfo.P3, false, false, rewardInfo.P1);
                    break;

                default:
                    break;
            }
            return item;
        }

        public static void ShowRechargeOrderInfoPanel(ulong orderInstanceId, Action onEnd)
        {
            // Opens the order reward view, passing false as the second argument and forwarding
            // onEnd unchanged.
            RechargeOrderRewardViewUITask.StartRechargeOrderRewardViewTask(orderInstanceId, false, onEnd);
        }

        /// <summary>
        /// Only guild-themed packages are restricted: the player must be in a guild with a nonzero
        /// id, or an error tip is shown and false is returned. Every other theme returns true with
        /// no checks.
        /// </summary>
        public static bool IsGiftPackageCanPurchase(LBRechargeGiftPackage giftPackage)
        {
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient lBGuild = playerContext.GetLBGuild();
            // A guild id of 0 is handled the same as having no guild at all.
            bool flag = (lBGuild.GetSelfGuild() != null) && (lBGuild.GetSelfGuild().GuildId != 0);
            if ((giftPackage.m_confInfo.Theme == GiftPackageTheme.GiftPackageTheme_Guild) && !flag)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-3066, true);
                return false;
            }
            return true;
        }
    }
}
