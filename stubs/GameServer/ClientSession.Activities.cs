// Stand-in for the game server: activities, vitality rewards, gift packages, month card and recharge (issue 36).
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   PlayerInfoInitReq: DSPlayerActivityNtf (sent by ClientSession.Signals.cs) carries the
    ///       character's vitality, the activities played and the vitality rewards taken.
    ///   A played activity (a personal trade sold to a trader: ActivityType_PlayerTrade) adds its
    ///       ConfigDataActivityInfo.Vitality and is pushed as PlayerActivityInfoNtf.
    ///   ActivityVitalityGetRewardReq -> ActivityVitalityGetRewardAck: the reward at that place of
    ///       ConfigDataVitalityRewardInfo (-1550 for no such place) not taken yet and reached by
    ///       the vitality (-1551 otherwise); its item enters the item store, or its currency
    ///       (ConfigId as CurrencyType) is added.
    ///   RechargeGiftPackageListReq -> RechargeGiftPackageListAck: the gift packages of
    ///       ConfigDataGiftPackageInfo with what the character bought of each in the current cycle
    ///       (one each per day, week or for good, as the row's BuyCountLimitType says).
    ///   RechargeItemListReq -> RechargeItemListAck: the recharge goods of ConfigDataRechargeItemInfo
    ///       (none bought yet: this stand-in delivers no recharge item).
    ///   RechargeGiftPackageBuyReq -> RechargeGiftPackageBuyAck: a new order, to be paid on the
    ///       platform (-3050 no such package, -3055 its limit is used up); Cancel removes an order
    ///       not paid (-3056).
    ///   A paid order (AccountStore.OnRechargeOrderPaid, the billing platform's notice) is
    ///       delivered on the next tick: RechargeGiftPackageDeliverNtf with the package's currency
    ///       and items; RechargeOrderAcknowledgeReq then closes the delivered order (-3056).
    /// </summary>
    public partial class ClientSession
    {
        private bool HandleActivities(object msg)
        {
            var character = m_store.GetCharacter(m_account);
            if (character == null)
            {
                return false;
            }
            switch (msg)
            {
                case ActivityVitalityGetRewardReq vitalityReward:
                    OnActivityVitalityGetRewardReq(character, vitalityReward);
                    return true;
                case RechargeGiftPackageListReq _:
                    Send(BuildGiftPackageList(character, DateTime.Now));
                    return true;
                case RechargeItemListReq _:
                    var items = new RechargeItemListAck { Version = 1 };
                    items.RechargeItemList.AddRange(SignalsRows<ConfigDataRechargeItemInfo>("ConfigDataRechargeItemInfo.asset").Select(r => new ProRechargeItem { Id = r.ID }));
                    m_log(string.Format("{0}: RechargeItemListReq -> 0, {1}", m_name, string.Join(", ", items.RechargeItemList.Select(i => i.Id + " for " + SignalsRows<ConfigDataRechargeItemInfo>("ConfigDataRechargeItemInfo.asset").Find(r => r.ID == i.Id).CurrencyCount + " IR"))));
                    Send(items);
                    return true;
                case RechargeGiftPackageBuyReq buy:
                    OnRechargeGiftPackageBuyReq(character, buy, DateTime.Now);
                    return true;
                case RechargeGiftPackageBuyCancelReq cancel:
                    var cancelled = character.RechargeOrders.RemoveAll(o => o.OrderInstanceId == cancel.OrderInstanceId && o.OrderStatus == (int)RechargeOrderInfoStatus.Ongoing) > 0;
                    m_log(string.Format("{0}: RechargeGiftPackageBuyCancelReq order {1} -> {2}", m_name, cancel.OrderInstanceId, cancelled ? 0 : ErrorCode.ErrCodeRechargeOrderNotExist));
                    Send(new RechargeGiftPackageBuyCancelAck { OrderInstanceId = cancel.OrderInstanceId, Result = cancelled ? 0 : ErrorCode.ErrCodeRechargeOrderNotExist });
                    return true;
                case RechargeOrderAcknowledgeReq acknowledge:
                    var closed = character.RechargeOrders.RemoveAll(o => o.OrderInstanceId == acknowledge.OrderInstanceId && o.OrderStatus == (int)RechargeOrderInfoStatus.Unacknowledged) > 0;
                    m_log(string.Format("{0}: RechargeOrderAcknowledgeReq order {1} -> {2}", m_name, acknowledge.OrderInstanceId, closed ? 0 : ErrorCode.ErrCodeRechargeOrderNotExist));
                    Send(new RechargeOrderAcknowledgeAck { OrderInstanceId = acknowledge.OrderInstanceId, Result = closed ? 0 : ErrorCode.ErrCodeRechargeOrderNotExist });
                    return true;
            }
            return false;
        }

        /// <summary>What the character bought of a package in the cycle now in (a new cycle starts at 0).</summary>
        private int GiftPackageBoughtNow(PlayerCharacter character, ConfigDataGiftPackageInfo row, DateTime now)
        {
            DateTime end;
            if (!character.GiftPackageCycleEnds.TryGetValue(row.ID, out end) || now >= end)
            {
                character.GiftPackageCycleEnds[row.ID] = row.BuyCountLimitType == GiftPackageBuyCountLimitType.GiftPackageBuyCountLimitType_Daily ? PlayerCharacter.NextDailyRefreshTime(now)
                    : row.BuyCountLimitType == GiftPackageBuyCountLimitType.GiftPackageBuyCountLimitType_Weekly ? PlayerCharacter.NextWeeklyRefreshTime(now) : DateTime.MaxValue;
                character.GiftPackageBuyCounts[row.ID] = 0;
            }
            return character.GiftPackageBuyCounts[row.ID];
        }

        private RechargeGiftPackageListAck BuildGiftPackageList(PlayerCharacter character, DateTime now)
        {
            var ack = new RechargeGiftPackageListAck { Version = character.GiftPackageVersion };
            foreach (var row in SignalsRows<ConfigDataGiftPackageInfo>("ConfigDataGiftPackageInfo.asset"))
            {
                var bought = GiftPackageBoughtNow(character, row, now);
                var cycleEnd = character.GiftPackageCycleEnds[row.ID];
                ack.GiftPackageList.Add(new ProRechargeGiftPackage { Id = row.ID, Category = (int)row.Category, BuyCountLimitType = (int)row.BuyCountLimitType,
                    CurrCycleBuyCount = bought, CurrCycleBuyCountLimit = 1, IsTriggered = true, NextRefreshTime = cycleEnd == DateTime.MaxValue ? 0 : cycleEnd.Ticks });
            }
            m_log(string.Format("{0}: RechargeGiftPackageListReq -> 0, version {1}, {2}", m_name, ack.Version,
                string.Join(", ", ack.GiftPackageList.Select(p => p.Id + " bought " + p.CurrCycleBuyCount + "/" + p.CurrCycleBuyCountLimit))));
            return ack;
        }

        private void OnRechargeGiftPackageBuyReq(PlayerCharacter character, RechargeGiftPackageBuyReq req, DateTime now)
        {
            var ack = new RechargeGiftPackageBuyAck();
            var row = SignalsRows<ConfigDataGiftPackageInfo>("ConfigDataGiftPackageInfo.asset").Find(r => r.ID == req.GiftPackageId);
            if (row == null)
            {
                ack.Result = ErrorCode.ErrCodeRechargeNotExist;
            }
            else if (GiftPackageBoughtNow(character, row, now) >= 1)
            {
                ack.Result = ErrorCode.ErrCodeRechargeBuyLimitReached;
            }
            else
            {
                ack.Order = new ProRechargeOrder { OrderInstanceId = m_store.NewRechargeOrderId(), GoodsType = (int)RechargeGoodsType.GiftPackage, GoodsId = row.ID,
                    OrderCreateTime = now.Ticks, OrderStatus = (int)RechargeOrderInfoStatus.Ongoing };
                character.RechargeOrders.Add(ack.Order);
            }
            m_log(string.Format("{0}: RechargeGiftPackageBuyReq {1} -> {2}{3}", m_name, req.GiftPackageId, ack.Result, ack.Order != null ? ", order " + ack.Order.OrderInstanceId + " waits for its payment" : ""));
            Send(ack);
        }

        /// <summary>Delivers the character's orders that the billing platform reported paid.</summary>
        private void TickRechargeOrders(DateTime now)
        {
            var character = m_account != null ? m_store.GetCharacter(m_account) : null;
            if (character == null)
            {
                return;
            }
            foreach (var order in character.RechargeOrders)
            {
                if (order.OrderStatus == (int)RechargeOrderInfoStatus.Ongoing && m_store.TakeRechargePayment(order.OrderInstanceId))
                {
                    DeliverGiftPackage(character, order, now);
                }
            }
        }

        private void DeliverGiftPackage(PlayerCharacter character, ProRechargeOrder order, DateTime now)
        {
            var row = SignalsRows<ConfigDataGiftPackageInfo>("ConfigDataGiftPackageInfo.asset").Find(r => r.ID == order.GoodsId);
            var ntf = new RechargeGiftPackageDeliverNtf { GiftPackageId = order.GoodsId, Order = order };
            character.GiftPackageBuyCounts[row.ID] = GiftPackageBoughtNow(character, row, now) + 1;
            character.GiftPackageVersion++;
            foreach (var reward in row.GiftPackageContent)
            {
                if (reward.RewardType == QuestRewardType.QuestRewardType_Currency)
                {
                    ntf.CurrencyUpdateList.Add(new ProCurrencyUpdateInfo { CurrencyType = reward.P1, ChangeValue = reward.P2,
                        CurrencyNum = character.ChangeCurrency((CurrencyType)reward.P1, reward.P2) });
                }
                else if (reward.RewardType == QuestRewardType.QuestRewardType_Item || reward.RewardType == QuestRewardType.QuestRewardType_BindItem)
                {
                    ntf.ItemUpdateList.AddRange(character.ChangeItemCount((StoreItemType)reward.P1, reward.P2, reward.P3));
                }
            }
            order.OrderPaymentTime = order.OrderDeliverTime = now.Ticks;
            order.OrderStatus = (int)RechargeOrderInfoStatus.Unacknowledged;
            m_log(string.Format("{0}: order {1} paid, gift package {2} delivered ({3})", m_name, order.OrderInstanceId, row.ID,
                string.Join(", ", row.GiftPackageContent.Select(r => r.RewardType == QuestRewardType.QuestRewardType_Currency ? "currency " + r.P1 + " x" + r.P2 : r.P2 + " x" + r.P3))));
            Send(ntf);
        }

        private void FillPlayerActivityInfo(PlayerCharacter character, DSPlayerActivityNtf ntf)
        {
            ntf.Vitality = character.Vitality;
            ntf.PlayerVitalityRewardList.AddRange(character.VitalityRewardsGot);
            ntf.PlayerActivityList.AddRange(PlayedActivities(character));
        }

        private List<ProPlayerActivityInfo> PlayedActivities(PlayerCharacter character)
        {
            return character.ActivityPlayedCounts.Select(pair => new ProPlayerActivityInfo { Type = pair.Key, PlayedCount = pair.Value }).ToList();
        }

        private void OnActivityPlayed(PlayerCharacter character, ActivityType type)
        {
            var row = SignalsRows<ConfigDataActivityInfo>("ConfigDataActivityInfo.asset").Find(r => r.ActivityType == type && r.IsValid);
            if (row == null)
            {
                return;
            }
            int count;
            character.ActivityPlayedCounts.TryGetValue((int)type, out count);
            character.ActivityPlayedCounts[(int)type] = count + 1;
            character.Vitality += row.Vitality;
            character.ActivityVersion++;
            var ntf = new PlayerActivityInfoNtf { Vitality = character.Vitality, PlayerActivityList = PlayedActivities(character) };
            Send(ntf);
            m_log(string.Format("{0}: PlayerActivityInfoNtf {1} played {2}x, vitality {3}", m_name, type, count + 1, character.Vitality));
        }

        private void OnActivityVitalityGetRewardReq(PlayerCharacter character, ActivityVitalityGetRewardReq req)
        {
            var ack = new ActivityVitalityGetRewardAck { Index = req.Index };
            var rows = SignalsRows<ConfigDataVitalityRewardInfo>("ConfigDataVitalityRewardInfo.asset");
            var row = req.Index >= 0 && req.Index < rows.Count ? rows[req.Index] : null;
            if (row == null)
            {
                ack.Result = ErrorCode.ErrCodeVitalityGetRewardIndexError;
            }
            else if (character.VitalityRewardsGot.Contains(req.Index) || character.Vitality < row.NeedVitality)
            {
                ack.Result = ErrorCode.ErrCodeVitalityGetRewardIsEmpty;
            }
            else if (row.ItemType == StoreItemType.StoreItemType_Currency)
            {
                ack.UpdateCurrency = new ProCurrencyUpdateInfo { CurrencyType = row.ConfigId, ChangeValue = row.Count,
                    CurrencyNum = character.ChangeCurrency((CurrencyType)row.ConfigId, row.Count) };
            }
            else
            {
                ack.UpdateItem = character.ChangeItemCount(row.ItemType, row.ConfigId, row.Count).FirstOrDefault();
            }
            if (ack.Result == 0)
            {
                character.VitalityRewardsGot.Add(req.Index);
                character.ActivityVersion++;
            }
            m_log(string.Format("{0}: ActivityVitalityGetRewardReq reward {1} ({2} x{3} at vitality {4}) -> {5}, vitality {6}", m_name, req.Index,
                row != null ? row.ConfigId : 0, row != null ? row.Count : 0, row != null ? row.NeedVitality : 0, ack.Result, character.Vitality));
            Send(ack);
        }
    }
}
