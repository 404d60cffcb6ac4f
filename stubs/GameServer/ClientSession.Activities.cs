// Stand-in for the game server: activities, vitality rewards, gift packages, month card and recharge, the battle pass.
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
    ///       (one each per day, week or for good, as the row's BuyCountLimitType says); one for good is
    ///       on offer until the weekly refresh after its first listing (its ExpireTime).
    ///   RechargeItemListReq -> RechargeItemListAck: the recharge goods of ConfigDataRechargeItemInfo,
    ///       each with whether the character bought it before (the version grows with each first purchase).
    ///   RechargeItemBuyReq -> RechargeItemBuyAck: a new order for a recharge good (-3050 no such
    ///       good), paid on the platform; RechargeItemBuyCancelReq removes an order not paid (-3056).
    ///   RechargeGiftPackageBuyReq -> RechargeGiftPackageBuyAck: a new order, to be paid on the
    ///       platform (-3050 no such package, -3055 its limit is used up, -3051 its offer ended); Cancel removes an order
    ///       not paid (-3056).
    ///   RechargeMonthlyCardListReq -> RechargeMonthlyCardListAck: the cards of ConfigDataMonthlyCardInfo,
    ///       each with its end (0 if never bought) and whether today's reward was taken.
    ///   RechargeMonthlyCardBuyReq -> RechargeMonthlyCardBuyAck: an order (-3050 no such card);
    ///       Cancel removes an order not paid (-3056).
    ///   RechargeMonthlyCardDailyRewardReceiveReq -> its ack: the card's DailyRewardContent once a day
    ///       while it runs (-3053 not bought or ended, -3054 taken today).
    ///   PlayerLoginActivityOpenReq, PlayerQuestionnaireOpenReq -> their acks: the web pages open.
    ///   PlayerInfoInitReq: DSBattlePassNtf with the period running now, the exp and the levels
    ///       whose rewards were taken.
    ///   BattlePassRmbUpgradeReq -> its ack: paid on the billing platform, unpaid (-3102);
    ///       BattlePassLevelPurchaseReq: the levels' price in real money (-3102 not enough) adds
    ///       their exp; BattlePassRewardBalanceReq (and AllLevel) gives a level's rewards once,
    ///       reached (-3107); all need a period of ConfigDataBattlePassPeriodInfo that runs now
    ///       (-3103).
    ///   PlayerInfoInitReq, the challenge: the week running gets its group's quests of
    ///       ConfigDataBattlePassChallangeQuestGroupInfo (their active days goals count the days
    ///       logged in that week); a quest met is a challenge quest done, and its confirm adds its
    ///       battle pass exp. BattlePassChallangeQuestAccRewardBalanceReq gives the accumulated
    ///       reward (ConfigDataBattlePassChallangeQuestAccRewardInfo, its crack box, the upgraded
    ///       one when upgraded) once its count of quests is done (-3108; -3106 no such reward,
    ///       -3112 taken).
    ///   A paid order (AccountStore.OnRechargeOrderPaid, the billing platform's notice) is
    ///       delivered on the next tick: RechargeGiftPackageDeliverNtf with the package's currency
    ///       and items, RechargeItemDeliverNtf with the good's IR and its bonus, RechargeMonthlyCardDeliverNtf
    ///       with the card 30 days longer and its OnceRewardContent; RechargeOrderAcknowledgeReq then closes the delivered order (-3056).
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
                    var items = new RechargeItemListAck { Version = 1 + character.RechargeItemsBought.Count };
                    items.RechargeItemList.AddRange(SignalsRows<ConfigDataRechargeItemInfo>("ConfigDataRechargeItemInfo.asset").Select(r => new ProRechargeItem { Id = r.ID, IsBoughtBefore = character.RechargeItemsBought.Contains(r.ID) }));
                    m_log(string.Format("{0}: RechargeItemListReq -> 0, {1}", m_name, string.Join(", ", items.RechargeItemList.Select(i => i.Id + " for " + SignalsRows<ConfigDataRechargeItemInfo>("ConfigDataRechargeItemInfo.asset").Find(r => r.ID == i.Id).CurrencyCount + " IR"))));
                    Send(items);
                    return true;
                case RechargeGiftPackageBuyReq buy:
                    OnRechargeGiftPackageBuyReq(character, buy, DateTime.Now);
                    return true;
                case RechargeItemBuyReq itemBuy:
                    OnRechargeItemBuyReq(character, itemBuy, DateTime.Now);
                    return true;
                case RechargeItemBuyCancelReq itemCancel:
                    var itemCancelled = character.RechargeOrders.RemoveAll(o => o.OrderInstanceId == itemCancel.OrderInstanceId && o.OrderStatus == (int)RechargeOrderInfoStatus.Ongoing) > 0;
                    m_log(string.Format("{0}: RechargeItemBuyCancelReq order {1} -> {2}", m_name, itemCancel.OrderInstanceId, itemCancelled ? 0 : ErrorCode.ErrCodeRechargeOrderNotExist));
                    Send(new RechargeItemBuyCancelAck { OrderInstanceId = itemCancel.OrderInstanceId, Result = itemCancelled ? 0 : ErrorCode.ErrCodeRechargeOrderNotExist });
                    return true;
                case RechargeMonthlyCardListReq _:
                    Send(BuildMonthlyCardList(character));
                    return true;
                case RechargeMonthlyCardBuyReq cardBuy:
                    OnRechargeMonthlyCardBuyReq(character, cardBuy, DateTime.Now);
                    return true;
                case RechargeMonthlyCardBuyCancelReq cardCancel:
                    var cardCancelled = character.RechargeOrders.RemoveAll(o => o.OrderInstanceId == cardCancel.OrderInstanceId && o.OrderStatus == (int)RechargeOrderInfoStatus.Ongoing) > 0;
                    m_log(string.Format("{0}: RechargeMonthlyCardBuyCancelReq order {1} -> {2}", m_name, cardCancel.OrderInstanceId, cardCancelled ? 0 : ErrorCode.ErrCodeRechargeOrderNotExist));
                    Send(new RechargeMonthlyCardBuyCancelAck { OrderInstanceId = cardCancel.OrderInstanceId, Result = cardCancelled ? 0 : ErrorCode.ErrCodeRechargeOrderNotExist });
                    return true;
                case RechargeMonthlyCardDailyRewardReceiveReq dailyReward:
                    OnRechargeMonthlyCardDailyRewardReceiveReq(character, dailyReward, DateTime.Now);
                    return true;
                case RechargeGiftPackageBuyCancelReq cancel:
                    var cancelled = character.RechargeOrders.RemoveAll(o => o.OrderInstanceId == cancel.OrderInstanceId && o.OrderStatus == (int)RechargeOrderInfoStatus.Ongoing) > 0;
                    m_log(string.Format("{0}: RechargeGiftPackageBuyCancelReq order {1} -> {2}", m_name, cancel.OrderInstanceId, cancelled ? 0 : ErrorCode.ErrCodeRechargeOrderNotExist));
                    Send(new RechargeGiftPackageBuyCancelAck { OrderInstanceId = cancel.OrderInstanceId, Result = cancelled ? 0 : ErrorCode.ErrCodeRechargeOrderNotExist });
                    return true;
                case PlayerLoginActivityOpenReq _:
                    // The station's activity button: the activity page opens for a player the server knows.
                    m_log(string.Format("{0}: PlayerLoginActivityOpenReq -> 0", m_name));
                    Send(new PlayerLoginActivityOpenAck());
                    return true;
                case PlayerQuestionnaireOpenReq _:
                    m_log(string.Format("{0}: PlayerQuestionnaireOpenReq -> 0", m_name));
                    Send(new PlayerQuestionnaireOpenAck());
                    return true;
                case BattlePassRmbUpgradeReq upgrade:
                    // Paid on the billing platform, which the stand-in never confirms: unpaid.
                    m_log(string.Format("{0}: BattlePassRmbUpgradeReq package {1} -> {2}", m_name, upgrade.IsPackage, ErrorCode.ErrCodeBattlePassRealMoneyError));
                    Send(new BattlePassRmbUpgradeAck { IsPackage = upgrade.IsPackage, Result = ErrorCode.ErrCodeBattlePassRealMoneyError });
                    return true;
                case BattlePassLevelPurchaseReq purchase:
                    OnBattlePassLevelPurchaseReq(character, purchase);
                    return true;
                case BattlePassRewardBalanceReq reward:
                    OnBattlePassRewardBalanceReq(character, reward);
                    return true;
                case BattlePassAllLevelRewardBalanceReq _:
                    OnBattlePassAllLevelRewardBalanceReq(character);
                    return true;
                case BattlePassChallangeQuestAccRewardBalanceReq accReward:
                    OnBattlePassChallangeQuestAccRewardBalanceReq(character, accReward);
                    return true;
                case RechargeOrderAcknowledgeReq acknowledge:
                    var closed = character.RechargeOrders.RemoveAll(o => o.OrderInstanceId == acknowledge.OrderInstanceId && o.OrderStatus == (int)RechargeOrderInfoStatus.Unacknowledged) > 0;
                    m_log(string.Format("{0}: RechargeOrderAcknowledgeReq order {1} -> {2}", m_name, acknowledge.OrderInstanceId, closed ? 0 : ErrorCode.ErrCodeRechargeOrderNotExist));
                    Send(new RechargeOrderAcknowledgeAck { OrderInstanceId = acknowledge.OrderInstanceId, Result = closed ? 0 : ErrorCode.ErrCodeRechargeOrderNotExist });
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The period of ConfigDataBattlePassPeriodInfo that runs now (from 04:00 of its start date
        /// for ConfigableConst 281 hours, as LogicBlockBattlePassBase.GetCurrPeriodStartTime and
        /// the client's remaining time count), or null; the character's battle pass starts again
        /// when the period changes.
        /// </summary>
        private ConfigDataBattlePassPeriodInfo BattlePassPeriod(PlayerCharacter character)
        {
            var hours = ConfigConstants.Load(m_settings.FindDataRoot(), m_log).Get(ConfigableConstId.ConfigableConstId_BattlePassPeriodDuration);
            var now = DateTime.Now;
            var period = SignalsRows<ConfigDataBattlePassPeriodInfo>("ConfigDataBattlePassPeriodInfo.asset").FirstOrDefault(row =>
            {
                var start = new DateTime(row.StartYear, Math.Max(1, row.StartMonth), Math.Max(1, row.StartDay), 4, 0, 0);
                return start <= now && now < start.AddHours(hours);
            });
            int periodId = period != null ? period.ID : 0;
            if (character.BattlePassPeriodId != periodId)
            {
                character.BattlePassPeriodId = periodId;
                character.BattlePassExp = 0;
                character.BattlePassUpgraded = false;
                character.BattlePassRewardsTaken.Clear();
                character.BattlePassUpgradedRewardsTaken.Clear();
                character.BattlePassChallengeWeek = -1;
                character.BattlePassChallengeQuestsDone.Clear();
                character.BattlePassAccRewardsTaken.Clear();
                character.BattlePassVersion++;
            }
            return period;
        }

        /// <summary>The period's challenge weeks (ConfigDataBattlePassChallangeQuestGroupInfo of its ChallangeGroupTemplateId) by index.</summary>
        private List<ConfigDataBattlePassChallangeQuestGroupInfo> BattlePassChallengeGroups(ConfigDataBattlePassPeriodInfo period)
        {
            return SignalsRows<ConfigDataBattlePassChallangeQuestGroupInfo>("ConfigDataBattlePassChallangeQuestGroupInfo.asset")
                .Where(row => row.TemplateId == period.ChallangeGroupTemplateId).OrderBy(row => row.Index).ToList();
        }

        /// <summary>
        /// At login, the challenge week running (ConfigableConst 282 hours each from the period's
        /// start, as BattlePassMainTask counts them). A new week takes the battle pass quests of
        /// the last one out of progress, but those met and not confirmed (as
        /// LogicBlockBattlePassBase.ClearProcessingChallangeQuestGroup), and starts its group's
        /// quests; the day is an active day of the week (its quests' active days goals counted
        /// again). A battle pass quest met is a challenge quest done, at its place in the weeks'
        /// quest lists (as LogicBlockBattlePassBase.CalcChallengeQuestIndexInCurrPeriod).
        /// </summary>
        private void RefreshBattlePassChallenge(PlayerCharacter character, DateTime now)
        {
            var period = BattlePassPeriod(character);
            if (period == null)
            {
                return;
            }
            var hours = Math.Max(1, ConfigConstants.Load(m_settings.FindDataRoot(), m_log).Get(ConfigableConstId.ConfigableConstId_BattlePassChallageGroupDuration));
            var week = (int)((now - new DateTime(period.StartYear, period.StartMonth, period.StartDay, 4, 0, 0)).TotalHours / hours);
            var groups = BattlePassChallengeGroups(period);
            ConfigDataQuestInfo conf;
            if (week != character.BattlePassChallengeWeek)
            {
                character.BattlePassChallengeWeek = week;
                character.BattlePassActiveDays.Clear();
                character.BattlePassActiveDays.Add(now.Date);
                character.QuestProcessingList.RemoveAll(q => !q.CompletedWaitConfirm && QuestConfigs.TryGetValue(q.QuestId, out conf) && conf.QuestType == QuestType.QuestType_BattlePass);
                var group = groups.Find(g => g.Index == week);
                foreach (var id in group != null ? group.QuestList : new List<int>())
                {
                    if (QuestConfigs.TryGetValue(id, out conf))
                    {
                        StartQuest(character, conf, conf.Level, conf.DefaultFactionId, 0, now);
                    }
                }
                character.QuestVersion++;
                character.BattlePassVersion++;
            }
            else if (character.BattlePassActiveDays.Add(now.Date))
            {
                foreach (var quest in character.QuestProcessingList)
                {
                    if (quest.CompletedWaitConfirm || !QuestConfigs.TryGetValue(quest.QuestId, out conf) || conf.QuestType != QuestType.QuestType_BattlePass)
                    {
                        continue;
                    }
                    for (var i = 0; i < conf.CompleteCondList.Count; i++)
                    {
                        quest.CompleteCondParamList[i] = character.CountQuestCond(conf.CompleteCondList[i]);
                    }
                    quest.CompletedWaitConfirm = AreQuestCondsMet(conf, quest);
                }
                character.QuestVersion++;
            }
            var places = groups.SelectMany(g => g.QuestList).ToList();
            foreach (var quest in character.QuestProcessingList)
            {
                if (quest.CompletedWaitConfirm && places.Contains(quest.QuestId) && character.BattlePassChallengeQuestsDone.Add(places.IndexOf(quest.QuestId)))
                {
                    character.BattlePassVersion++;
                }
            }
            m_log(string.Format("{0}: battle pass challenge week {1}: quests {2}, active days {3}, challenge quests done [{4}], accumulated rewards taken [{5}]", m_name, week,
                string.Join(", ", character.QuestProcessingList.Where(q => places.Contains(q.QuestId)).Select(q => q.QuestId + (q.CompletedWaitConfirm ? " met" : " " + string.Join("/", q.CompleteCondParamList)))),
                character.BattlePassActiveDays.Count, string.Join(", ", character.BattlePassChallengeQuestsDone.OrderBy(i => i)), string.Join(", ", character.BattlePassAccRewardsTaken.OrderBy(i => i))));
        }

        /// <summary>
        /// A confirmed battle pass quest's exp, with the upgraded bonus (ConfigableConst 280, in
        /// percent), up to the period's last level (as LogicBlockBattlePassBase.OnQuestCompleteAndBalanceReward).
        /// </summary>
        private void AddBattlePassQuestExp(PlayerCharacter character, int questId, int confAddExp)
        {
            var period = BattlePassPeriod(character);
            if (period == null)
            {
                return;
            }
            var consts = ConfigConstants.Load(m_settings.FindDataRoot(), m_log);
            var exp = (int)(confAddExp * (1.0f + (character.BattlePassUpgraded ? consts.Get(ConfigableConstId.ConfigableConstId_BattlePassUpgradeExpBonus) : 0) / 100.0f));
            var maxExp = consts.Get(ConfigableConstId.ConfigableConstId_BattlePassLevelExp) * (BattlePassLevels(period).Count - 1);
            character.BattlePassExp = Math.Min(character.BattlePassExp + exp, maxExp);
            character.BattlePassVersion++;
            m_log(string.Format("{0}: quest {1} gives battle pass exp {2}, exp {3}", m_name, questId, exp, character.BattlePassExp));
        }

        /// <summary>
        /// The challenge's accumulated reward at that place of the period's rows (-3106 none; in
        /// the loader's order, as the client sends it): not taken yet (-3112) and its count of
        /// challenge quests done (-3108); its crack box, the upgraded one when upgraded, enters the
        /// item store.
        /// </summary>
        private void OnBattlePassChallangeQuestAccRewardBalanceReq(PlayerCharacter character, BattlePassChallangeQuestAccRewardBalanceReq req)
        {
            var ack = new BattlePassChallangeQuestAccRewardBalanceAck { AccRewardIndex = req.AccRewardIndex };
            var period = BattlePassPeriod(character);
            var rows = period == null ? new List<ConfigDataBattlePassChallangeQuestAccRewardInfo>()
                : SignalsRows<ConfigDataBattlePassChallangeQuestAccRewardInfo>("ConfigDataBattlePassChallangeQuestAccRewardInfo.asset").Where(r => r.TemplateId == period.ChallangeAccRewardTemplateId).ToList();
            var row = req.AccRewardIndex >= 0 && req.AccRewardIndex < rows.Count ? rows[req.AccRewardIndex] : null;
            ack.Result = period == null ? ErrorCode.ErrCodeBattlePassPeriodNotAvailable
                : row == null ? ErrorCode.ErrCodeBattlePassInvalidParam
                : character.BattlePassAccRewardsTaken.Contains(req.AccRewardIndex) ? ErrorCode.ErrCodeBattlePassChallangeQuestAccRewardAlreadyBalanced
                : character.BattlePassChallengeQuestsDone.Count < row.CompleteChallangeQuestCount ? ErrorCode.ErrCodeBattlePassChallangeQuestCompleteCountError : 0;
            var itemId = row == null ? 0 : character.BattlePassUpgraded ? row.UpgradedRewardItemId : row.RewardItemId;
            if (ack.Result == 0)
            {
                ack.MStoreItemList.AddRange(character.ChangeItemCount(StoreItemType.StoreItemType_CrackBox, itemId, 1));
                character.BattlePassAccRewardsTaken.Add(req.AccRewardIndex);
                character.BattlePassVersion++;
            }
            m_log(string.Format("{0}: BattlePassChallangeQuestAccRewardBalanceReq reward {1} -> {2}, {3} challenge quests done{4}", m_name, req.AccRewardIndex, ack.Result,
                character.BattlePassChallengeQuestsDone.Count, ack.Result == 0 ? " (crack box " + itemId + " x1)" : ""));
            Send(ack);
        }

        /// <summary>The period's level rows (ConfigDataBattlePassLevelInfo of its LevelTemplateId) by level.</summary>
        private List<ConfigDataBattlePassLevelInfo> BattlePassLevels(ConfigDataBattlePassPeriodInfo period)
        {
            return SignalsRows<ConfigDataBattlePassLevelInfo>("ConfigDataBattlePassLevelInfo.asset")
                .Where(row => row.TemplateId == period.LevelTemplateId).OrderBy(row => row.Level).ToList();
        }

        /// <summary>The level reached: whole ConfigableConst 276 steps of exp, below the period's level count (as LogicBlockBattlePassBase.GetLevel).</summary>
        private int BattlePassLevel(PlayerCharacter character, int levelCount)
        {
            var levelExp = Math.Max(1, ConfigConstants.Load(m_settings.FindDataRoot(), m_log).Get(ConfigableConstId.ConfigableConstId_BattlePassLevelExp));
            return Math.Max(0, Math.Min(character.BattlePassExp / levelExp, levelCount - 1));
        }

        private void SendBattlePass(PlayerInfoInitReq req, PlayerCharacter character)
        {
            var period = BattlePassPeriod(character);
            SendIfStale(req.DSBattlePassVersion, character.BattlePassVersion, () => BuildBattlePassNtf(character));
            m_log(string.Format("{0}: DSBattlePassNtf period {1}, exp {2}, upgraded {3}, rewards taken [{4}], upgraded rewards taken [{5}]", m_name,
                period != null ? period.ID : 0, character.BattlePassExp, character.BattlePassUpgraded,
                string.Join(", ", character.BattlePassRewardsTaken.OrderBy(l => l)), string.Join(", ", character.BattlePassUpgradedRewardsTaken.OrderBy(l => l))));
        }

        private static DSBattlePassNtf BuildBattlePassNtf(PlayerCharacter character)
        {
            var ntf = new DSBattlePassNtf { Version = character.BattlePassVersion, PeriodId = character.BattlePassPeriodId,
                Exp = character.BattlePassExp, Upgraded = character.BattlePassUpgraded, ChallangeQuestGroupIndex = Math.Max(0, character.BattlePassChallengeWeek),
                ChallangeQuestCompletedCount = character.BattlePassChallengeQuestsDone.Count, ChallangeQuestAccRewardBalanced = character.BattlePassAccRewardsTaken.Sum(i => 1 << i) };
            ntf.CompleteQuest.AddRange(BattlePassBits(character.BattlePassChallengeQuestsDone));
            ntf.RewardBalanced.AddRange(BattlePassBits(character.BattlePassRewardsTaken));
            ntf.UpgradeRewardBalanced.AddRange(BattlePassBits(character.BattlePassUpgradedRewardsTaken));
            return ntf;
        }

        /// <summary>Levels as bits of 64-bit words, level n at bit n % 64 of word n / 64 (as CommonLogicUtil.Convert2BitArrayEx reads them).</summary>
        private static List<ulong> BattlePassBits(HashSet<int> levels)
        {
            var words = new List<ulong>();
            foreach (var level in levels)
            {
                while (words.Count <= level / 64)
                {
                    words.Add(0);
                }
                words[level / 64] |= 1UL << (level % 64);
            }
            return words;
        }

        /// <summary>
        /// A level's free or upgraded reward: a period running (-3103), a level of it (-3106)
        /// reached (-3107), the upgraded one only when upgraded (-3111), not taken before (-3105).
        /// </summary>
        private void OnBattlePassRewardBalanceReq(PlayerCharacter character, BattlePassRewardBalanceReq req)
        {
            var ack = new BattlePassRewardBalanceAck { Level = req.Level, IsUpgradedReward = req.IsUpgradedReward };
            var period = BattlePassPeriod(character);
            var levels = period != null ? BattlePassLevels(period) : new List<ConfigDataBattlePassLevelInfo>();
            var row = levels.FirstOrDefault(l => l.Level == req.Level);
            var taken = req.IsUpgradedReward ? character.BattlePassUpgradedRewardsTaken : character.BattlePassRewardsTaken;
            ack.Result = period == null ? ErrorCode.ErrCodeBattlePassPeriodNotAvailable
                : row == null ? ErrorCode.ErrCodeBattlePassInvalidParam
                : req.Level > BattlePassLevel(character, levels.Count) ? ErrorCode.ErrCodeBattlePassLevelError
                : req.IsUpgradedReward && !character.BattlePassUpgraded ? ErrorCode.ErrCodeBattleRewardNotUpgradeError
                : taken.Contains(req.Level) ? ErrorCode.ErrCodeBattlePassRewardAlreadyBalanced : 0;
            var rewards = row == null ? new List<QuestRewardInfo>() : req.IsUpgradedReward ? row.UpgradedRewardList : row.RewardList;
            if (ack.Result == 0)
            {
                GiveRewards(character, rewards, ack.CurrencyUpdate, ack.MStoreItemList);
                taken.Add(req.Level);
                character.BattlePassVersion++;
            }
            m_log(string.Format("{0}: BattlePassRewardBalanceReq level {1} upgraded {2} -> {3}{4}", m_name, req.Level, req.IsUpgradedReward, ack.Result,
                ack.Result == 0 ? " (" + DescribeRewards(rewards) + ")" : ""));
            Send(ack);
        }

        /// <summary>Every reward of the levels reached not taken yet (the upgraded ones when upgraded); none: -3105.</summary>
        private void OnBattlePassAllLevelRewardBalanceReq(PlayerCharacter character)
        {
            var ack = new BattlePassAllLevelRewardBalanceAck();
            var period = BattlePassPeriod(character);
            int given = 0;
            if (period != null)
            {
                var levels = BattlePassLevels(period);
                int reached = BattlePassLevel(character, levels.Count);
                foreach (var row in levels.Where(l => l.Level <= reached))
                {
                    if (character.BattlePassRewardsTaken.Add(row.Level))
                    {
                        GiveRewards(character, row.RewardList, ack.CurrencyUpdate, ack.MStoreItemList);
                        given++;
                    }
                    if (character.BattlePassUpgraded && character.BattlePassUpgradedRewardsTaken.Add(row.Level))
                    {
                        GiveRewards(character, row.UpgradedRewardList, ack.CurrencyUpdate, ack.MStoreItemList);
                        given++;
                    }
                }
            }
            ack.Result = period == null ? ErrorCode.ErrCodeBattlePassPeriodNotAvailable : given == 0 ? ErrorCode.ErrCodeBattlePassRewardAlreadyBalanced : 0;
            if (given > 0)
            {
                character.BattlePassVersion++;
            }
            m_log(string.Format("{0}: BattlePassAllLevelRewardBalanceReq -> {1}, {2} rewards", m_name, ack.Result, given));
            Send(ack);
        }

        /// <summary>
        /// Levels bought with real money (ConfigableConst 277 a level; -3102 not enough): a period
        /// running (-3103), at least one level and no more than the period's last (-3110); each
        /// adds ConfigableConst 276 exp.
        /// </summary>
        private void OnBattlePassLevelPurchaseReq(PlayerCharacter character, BattlePassLevelPurchaseReq req)
        {
            var consts = ConfigConstants.Load(m_settings.FindDataRoot(), m_log);
            var price = (ulong)Math.Max(0, req.BuyLevel) * (ulong)consts.Get(ConfigableConstId.ConfigableConstId_BattlePassLevelPurchaseConsumePrice);
            var ack = new BattlePassLevelPurchaseAck { BuyLevel = req.BuyLevel };
            var period = BattlePassPeriod(character);
            var levelCount = period != null ? BattlePassLevels(period).Count : 0;
            ack.Result = period == null ? ErrorCode.ErrCodeBattlePassPeriodNotAvailable
                : req.BuyLevel <= 0 || BattlePassLevel(character, levelCount) + req.BuyLevel > levelCount - 1 ? ErrorCode.ErrCodeBattlePassLevelPurchaseLevelError
                : character.RealMoney < price ? ErrorCode.ErrCodeBattlePassRealMoneyError : 0;
            if (ack.Result == 0)
            {
                ack.CurrencyUpdate = new ProCurrencyUpdateInfo { CurrencyType = (int)CurrencyType.CurrencyType_RealMoney, ChangeValue = -(long)price,
                    CurrencyNum = character.ChangeCurrency(CurrencyType.CurrencyType_RealMoney, -(long)price) };
                character.BattlePassExp += req.BuyLevel * consts.Get(ConfigableConstId.ConfigableConstId_BattlePassLevelExp);
                character.BattlePassVersion++;
            }
            m_log(string.Format("{0}: BattlePassLevelPurchaseReq {1} levels, price {2} -> {3}, exp {4}, level {5} of {6}", m_name, req.BuyLevel, price, ack.Result,
                character.BattlePassExp, BattlePassLevel(character, levelCount), levelCount));
            Send(ack);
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

        /// <summary>
        /// A package sold once for good (a special offer) is on offer from its first listing until
        /// the weekly refresh after it; then it stays off the shelf.
        /// </summary>
        private static DateTime GiftPackageOfferEnd(PlayerCharacter character, ConfigDataGiftPackageInfo row, DateTime now)
        {
            DateTime end;
            if (!character.GiftPackageOfferEnds.TryGetValue(row.ID, out end))
            {
                end = character.GiftPackageOfferEnds[row.ID] = PlayerCharacter.NextWeeklyRefreshTime(now);
            }
            return end;
        }

        private RechargeGiftPackageListAck BuildGiftPackageList(PlayerCharacter character, DateTime now)
        {
            var ack = new RechargeGiftPackageListAck { Version = character.GiftPackageVersion };
            foreach (var row in SignalsRows<ConfigDataGiftPackageInfo>("ConfigDataGiftPackageInfo.asset"))
            {
                var bought = GiftPackageBoughtNow(character, row, now);
                var cycleEnd = character.GiftPackageCycleEnds[row.ID];
                ack.GiftPackageList.Add(new ProRechargeGiftPackage { Id = row.ID, Category = (int)row.Category, BuyCountLimitType = (int)row.BuyCountLimitType,
                    CurrCycleBuyCount = bought, CurrCycleBuyCountLimit = 1, IsTriggered = true, NextRefreshTime = cycleEnd == DateTime.MaxValue ? 0 : cycleEnd.Ticks,
                    ExpireTime = row.BuyCountLimitType == GiftPackageBuyCountLimitType.GiftPackageBuyCountLimitType_Permanent ? GiftPackageOfferEnd(character, row, now).Ticks : 0 });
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
            else if (row.BuyCountLimitType == GiftPackageBuyCountLimitType.GiftPackageBuyCountLimitType_Permanent && GiftPackageOfferEnd(character, row, now) <= now)
            {
                ack.Result = ErrorCode.ErrCodeRechargeNotAbleToBuy;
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
                    if (order.GoodsType == (int)RechargeGoodsType.Item)
                    {
                        DeliverRechargeItem(character, order, now);
                    }
                    else if (order.GoodsType == (int)RechargeGoodsType.MonthlyCard)
                    {
                        DeliverMonthlyCard(character, order, now);
                    }
                    else
                    {
                        DeliverGiftPackage(character, order, now);
                    }
                }
            }
        }

        private void OnRechargeItemBuyReq(PlayerCharacter character, RechargeItemBuyReq req, DateTime now)
        {
            var ack = new RechargeItemBuyAck();
            var row = SignalsRows<ConfigDataRechargeItemInfo>("ConfigDataRechargeItemInfo.asset").Find(r => r.ID == req.ItemId);
            if (row == null)
            {
                ack.Result = ErrorCode.ErrCodeRechargeNotExist;
            }
            else
            {
                ack.Order = new ProRechargeOrder { OrderInstanceId = m_store.NewRechargeOrderId(), GoodsType = (int)RechargeGoodsType.Item, GoodsId = row.ID,
                    OrderCreateTime = now.Ticks, OrderStatus = (int)RechargeOrderInfoStatus.Ongoing };
                character.RechargeOrders.Add(ack.Order);
            }
            m_log(string.Format("{0}: RechargeItemBuyReq {1} -> {2}{3}", m_name, req.ItemId, ack.Result, ack.Order != null ? ", order " + ack.Order.OrderInstanceId + " waits for its payment" : ""));
            Send(ack);
        }

        /// <summary>A paid recharge good: its IR, with the first-time bonus at the first purchase and the normal bonus after.</summary>
        private void DeliverRechargeItem(PlayerCharacter character, ProRechargeOrder order, DateTime now)
        {
            var row = SignalsRows<ConfigDataRechargeItemInfo>("ConfigDataRechargeItemInfo.asset").Find(r => r.ID == order.GoodsId);
            var first = character.RechargeItemsBought.Add(row.ID);
            var count = row.CurrencyCount + (first ? row.FirstTimeBonus : row.NormalBonus);
            var ntf = new RechargeItemDeliverNtf { ItemId = row.ID, IsFirstTimeBuy = first, Order = order };
            ntf.CurrencyUpdateList.Add(new ProCurrencyUpdateInfo { CurrencyType = (int)CurrencyType.CurrencyType_RealMoney, ChangeValue = count,
                CurrencyNum = character.ChangeCurrency(CurrencyType.CurrencyType_RealMoney, count) });
            order.OrderPaymentTime = order.OrderDeliverTime = now.Ticks;
            order.OrderStatus = (int)RechargeOrderInfoStatus.Unacknowledged;
            m_log(string.Format("{0}: order {1} paid, recharge item {2} delivered ({3} IR{4})", m_name, order.OrderInstanceId, row.ID, count, first ? ", first purchase" : ""));
            Send(ntf);
        }

        private ProRechargeMonthlyCard BuildMonthlyCard(PlayerCharacter character, int id, DateTime now)
        {
            DateTime expire, rewardDay;
            character.MonthlyCardExpireTimes.TryGetValue(id, out expire);
            return new ProRechargeMonthlyCard { Id = id, ExpireTime = expire.Ticks,
                IsDailyRewardReceived = character.MonthlyCardDailyRewardDays.TryGetValue(id, out rewardDay) && PlayerCharacter.NextDailyRefreshTime(rewardDay) > now };
        }

        private RechargeMonthlyCardListAck BuildMonthlyCardList(PlayerCharacter character)
        {
            var ack = new RechargeMonthlyCardListAck { Version = character.MonthlyCardVersion };
            foreach (var row in SignalsRows<ConfigDataMonthlyCardInfo>("ConfigDataMonthlyCardInfo.asset"))
            {
                ack.RechargeMonthlyCardList.Add(BuildMonthlyCard(character, row.ID, DateTime.Now));
            }
            m_log(string.Format("{0}: RechargeMonthlyCardListReq -> 0, version {1}, {2}", m_name, ack.Version,
                string.Join(", ", ack.RechargeMonthlyCardList.Select(c => c.Id + (c.ExpireTime > DateTime.Now.Ticks ? " until " + new DateTime(c.ExpireTime).ToString("yyyy-MM-dd") : " not bought")))));
            return ack;
        }

        private void OnRechargeMonthlyCardBuyReq(PlayerCharacter character, RechargeMonthlyCardBuyReq req, DateTime now)
        {
            var ack = new RechargeMonthlyCardBuyAck();
            var row = SignalsRows<ConfigDataMonthlyCardInfo>("ConfigDataMonthlyCardInfo.asset").Find(r => r.ID == req.MonthlyCardId);
            if (row == null)
            {
                ack.Result = ErrorCode.ErrCodeRechargeNotExist;
            }
            else
            {
                ack.Order = new ProRechargeOrder { OrderInstanceId = m_store.NewRechargeOrderId(), GoodsType = (int)RechargeGoodsType.MonthlyCard, GoodsId = row.ID,
                    OrderCreateTime = now.Ticks, OrderStatus = (int)RechargeOrderInfoStatus.Ongoing };
                character.RechargeOrders.Add(ack.Order);
            }
            m_log(string.Format("{0}: RechargeMonthlyCardBuyReq {1} -> {2}{3}", m_name, req.MonthlyCardId, ack.Result, ack.Order != null ? ", order " + ack.Order.OrderInstanceId + " waits for its payment" : ""));
            Send(ack);
        }

        /// <summary>A paid month card: 30 days more (from now, or from its end while it runs) and its once reward.</summary>
        private void DeliverMonthlyCard(PlayerCharacter character, ProRechargeOrder order, DateTime now)
        {
            var row = SignalsRows<ConfigDataMonthlyCardInfo>("ConfigDataMonthlyCardInfo.asset").Find(r => r.ID == order.GoodsId);
            DateTime expire;
            character.MonthlyCardExpireTimes.TryGetValue(row.ID, out expire);
            character.MonthlyCardExpireTimes[row.ID] = (expire > now ? expire : now).AddDays(30);
            character.MonthlyCardVersion++;
            var ntf = new RechargeMonthlyCardDeliverNtf { Order = order, MonthlyCard = BuildMonthlyCard(character, row.ID, now) };
            GiveRewards(character, row.OnceRewardContent, ntf.CurrencyUpdateList, ntf.ItemUpdateList);
            order.OrderPaymentTime = order.OrderDeliverTime = now.Ticks;
            order.OrderStatus = (int)RechargeOrderInfoStatus.Unacknowledged;
            m_log(string.Format("{0}: order {1} paid, month card {2} delivered until {3:yyyy-MM-dd} ({4})", m_name, order.OrderInstanceId, row.ID,
                character.MonthlyCardExpireTimes[row.ID], DescribeRewards(row.OnceRewardContent)));
            Send(ntf);
        }

        private void OnRechargeMonthlyCardDailyRewardReceiveReq(PlayerCharacter character, RechargeMonthlyCardDailyRewardReceiveReq req, DateTime now)
        {
            var ack = new RechargeMonthlyCardDailyRewardReceiveAck { MonthlyCardId = req.MonthlyCardId };
            var row = SignalsRows<ConfigDataMonthlyCardInfo>("ConfigDataMonthlyCardInfo.asset").Find(r => r.ID == req.MonthlyCardId);
            var card = row != null ? BuildMonthlyCard(character, row.ID, now) : null;
            if (row == null)
            {
                ack.Result = ErrorCode.ErrCodeRechargeNotExist;
            }
            else if (card.ExpireTime <= now.Ticks)
            {
                ack.Result = ErrorCode.ErrCodeRechargeNotBought;
            }
            else if (card.IsDailyRewardReceived)
            {
                ack.Result = ErrorCode.ErrCodeRechargeMonthlyCardDailyRewardAlreadyReceived;
            }
            else
            {
                character.MonthlyCardDailyRewardDays[row.ID] = now;
                character.MonthlyCardVersion++;
                GiveRewards(character, row.DailyRewardContent, ack.CurrencyUpdateList, ack.ItemUpdateList);
            }
            m_log(string.Format("{0}: RechargeMonthlyCardDailyRewardReceiveReq {1} -> {2}{3}", m_name, req.MonthlyCardId, ack.Result,
                ack.Result == 0 ? " (" + DescribeRewards(row.DailyRewardContent) + ")" : ""));
            Send(ack);
        }

        private static void GiveRewards(PlayerCharacter character, List<QuestRewardInfo> rewards, List<ProCurrencyUpdateInfo> currencies, List<ProStoreItemUpdateInfo> items)
        {
            foreach (var reward in rewards)
            {
                if (reward.RewardType == QuestRewardType.QuestRewardType_Currency)
                {
                    currencies.Add(new ProCurrencyUpdateInfo { CurrencyType = reward.P1, ChangeValue = reward.P2, CurrencyNum = character.ChangeCurrency((CurrencyType)reward.P1, reward.P2) });
                }
                else if (reward.RewardType == QuestRewardType.QuestRewardType_Item || reward.RewardType == QuestRewardType.QuestRewardType_BindItem)
                {
                    items.AddRange(character.ChangeItemCount((StoreItemType)reward.P1, reward.P2, reward.P3));
                }
            }
        }

        private static string DescribeRewards(List<QuestRewardInfo> rewards)
        {
            return string.Join(", ", rewards.Select(r => r.RewardType == QuestRewardType.QuestRewardType_Currency ? "currency " + r.P1 + " x" + r.P2 : r.P2 + " x" + r.P3));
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
