// Stand-in for the game server: the faction quests that a faction's contacts offer.
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    /// Faction quests (ConfigDataQuestInfo rows of QuestType_Faction), offered by the contacts of
    /// ConfigDataFactionCreditNpcInfo: a contact offers the faction quest whose accept NPC it is
    /// (the NPC the client checks the quest against).
    ///   NpcDialogStartReq: a contact's greeting offers its quest (FactionCreditQuestToAccept, P1
    ///       the quest) while the character does not hold it.
    ///   FactionCreditQuestAcceptReq -> QuestAcceptAck: the checks of
    ///       LogicBlockFactionCreditQuestBase.CheckFactionCreditQuestAvailable, in its order (-2256
    ///       a faction quest held, -2258 the week's quests done, -2251 no contact or level row,
    ///       -2260 the grand faction's credit below the contact's level), -2261 for a quest that no
    ///       contact offers; the quest is taken for the contact's faction at the contact's quest
    ///       level (GetNpcQuestLevel).
    ///   QuestCompleteConfirmReq of a faction quest: its faction credit reward is added as the
    ///       client adds it on the ack (LogicBlockQuestBase.BalanceQuestRewardFactionCredit), and
    ///       the week's count of faction quests rises (DSFactionInfoNtf CreditQuestCompleteTimes).
    ///   FactionCreditQuestWeeklyRewardReq -> FactionCreditQuestWeeklyRewardAck: the checks of
    ///       LogicBlockFactionCreditQuestBase.IsFactionCreditWeeklyRewardAvailable, in its order
    ///       (-2250 taken, -2251 no weekly row, -2252 fewer faction quests done than its Progress),
    ///       -2254 for no grand faction; the chosen grand faction's row of
    ///       ConfigDataFactionCreditQuestWeeklyRewardLevelInfo at its credit level gives its credit
    ///       (as the client adds it on the ack, LogicBlockFactionCreditQuestClient) and its currency;
    ///       the reward is kept taken (DSFactionInfoNtf CreditQuestWeeklyRewardGetList).
    ///   CelestialScanReq -> CelestialScanAck: a scan taken in space (the trace screen's Record) is
    ///       checked against the scan conditions of the quests held, by
    ///       LogicBlockCelestialScanBase's checks: the system scan against the current solar system,
    ///       else the body nearest to the ship (the star at the centre or a planet, as
    ///       GetNearestCelestial picks it); the conditions of a quest met in full are completed
    ///       (QuestCompleteCondParamUpdateNtf, QuestCompleteWaitNtf). The ack carries no result.
    /// </summary>
    public partial class ClientSession
    {
        private bool HandleFactionQuests(object msg, DateTime now)
        {
            var character = m_store.GetCharacter(m_account);
            if (character != null && msg is FactionCreditQuestWeeklyRewardReq weekly)
            {
                OnFactionCreditQuestWeeklyRewardReq(character, weekly);
                return true;
            }
            if (character != null && msg is CelestialScanReq scan)
            {
                OnCelestialScanReq(character, scan);
                return true;
            }
            if (character == null || !(msg is FactionCreditQuestAcceptReq req))
            {
                return false;
            }
            var ack = new QuestAcceptAck();
            ConfigDataQuestInfo conf;
            QuestConfigs.TryGetValue(req.QuestId, out conf);
            var contact = conf != null ? FactionContact(conf.AcceptNpcNDIdNpcId) : null;
            ack.Result = CheckFactionQuestAccept(character, conf, contact);
            if (ack.Result == 0)
            {
                var level = Math.Min(Math.Max(character.Level, contact.QuestMinLevel), contact.QuestMaxLevel);
                ack.QuestInfo = StartQuest(character, conf, level, contact.FactionID, req.SceneSolarSysytemId, now);
            }
            m_log(string.Format("{0}: FactionCreditQuestAcceptReq quest {1} -> {2}{3}", m_name, req.QuestId, ack.Result,
                ack.QuestInfo != null ? string.Format(", instance {0}, faction {1}, goals {2}", ack.QuestInfo.InstanceId, ack.QuestInfo.QuestFactionId, string.Join("/", ack.QuestInfo.CompleteCondParamList)) : ""));
            Send(ack);
            if (ack.QuestInfo != null && ack.QuestInfo.CompletedWaitConfirm)
            {
                Send(new QuestCompleteWaitNtf { QuestInstanceId = ack.QuestInfo.InstanceId });
            }
            return true;
        }

        private void OnFactionCreditQuestWeeklyRewardReq(PlayerCharacter character, FactionCreditQuestWeeklyRewardReq req)
        {
            var ack = new FactionCreditQuestWeeklyRewardAck { Id = req.Id, GrandFaction = req.GrandFaction };
            var factionId = new LogicBlockCharacterFactionBase().GetFactionIdByGrandFaction((GrandFaction)req.GrandFaction);
            var row = SignalsRows<ConfigDataFactionCreditQuestWeeklyRewardInfo>("ConfigDataFactionCreditQuestWeeklyRewardInfo.asset").Find(r => r.ID == req.Id);
            if (character.FactionQuestWeeklyRewardsGot.Contains(req.Id))
            {
                ack.Result = ErrorCode.ErrorCodeFactionCreditWeeklyRewardAlreadyGet;
            }
            else if (row == null)
            {
                ack.Result = ErrorCode.ErrorCodeFactionCreditConfigNotFound;
            }
            else if (character.FactionQuestCompleteCount < row.Progress)
            {
                ack.Result = ErrorCode.ErrorCodeFactionCreditWeeklyRewardProgressNotReached;
            }
            else if (factionId == 0)
            {
                ack.Result = ErrorCode.ErrorCodeFactionCreditGrandFactionInvalid;
            }
            var rewards = new List<string>();
            if (ack.Result == 0)
            {
                character.FactionQuestWeeklyRewardsGot.Add(req.Id);
                character.FactionVersion++;
                // The row of the faction's credit level before the reward, as the client reads it.
                var credit = FactionCredit(character, factionId);
                var level = SignalsRows<ConfigDataFactionCreditLevelInfo>("ConfigDataFactionCreditLevelInfo.asset").Find(r => r.MinValue <= credit && credit <= r.MaxValue);
                var levelRow = SignalsRows<ConfigDataFactionCreditQuestWeeklyRewardLevelInfo>("ConfigDataFactionCreditQuestWeeklyRewardLevelInfo.asset")
                    .Find(r => r.Level == (level != null ? level.FactionCreditLevel : FactionCreditLevel.FactionCreditLevel_Neutral));
                var creditReward = levelRow != null ? levelRow.CreditRewardList.Find(r => r.FactionId == factionId) : null;
                if (creditReward != null)
                {
                    ModifyFactionCredit(character, factionId, creditReward.CreditCount);
                    rewards.Add(string.Format("credit {0}:{1} (+{2})", factionId, FactionCredit(character, factionId), creditReward.CreditCount));
                }
                foreach (var item in levelRow != null ? levelRow.StoreItemList.Where(r => r.FactionId == factionId && r.ItemType == StoreItemType.StoreItemType_Currency) : Enumerable.Empty<CreditRewardItemInfo>())
                {
                    var amount = character.ChangeCurrency((CurrencyType)item.ConfigId, item.Count);
                    ack.UpdateCurrency.Add(new ProCurrencyUpdateInfo { CurrencyType = item.ConfigId, ChangeValue = item.Count, CurrencyNum = amount });
                    rewards.Add(string.Format("{0} +{1} = {2}", (CurrencyType)item.ConfigId, item.Count, amount));
                }
            }
            m_log(string.Format("{0}: FactionCreditQuestWeeklyRewardReq reward {1} grand faction {2}, faction quests done {3} -> {4}{5}", m_name, req.Id,
                (GrandFaction)req.GrandFaction, character.FactionQuestCompleteCount, ack.Result, rewards.Count > 0 ? " (" + string.Join(", ", rewards) + ")" : ""));
            Send(ack);
        }

        private void OnCelestialScanReq(PlayerCharacter character, CelestialScanReq req)
        {
            var system = character.IsInSpace ? Flight.GetSolarSystem(character.SolarSystemId) : null;
            var info = system != null ? system.Info : null;
            var location = req.PlayerShipLocation ?? new ProVectorDouble();
            GDBStarInfo star = null;
            GDBPlanetInfo planet = null;
            if (info != null && !req.IsSolarSystemScan)
            {
                star = info.Star;
                var nearest = star != null ? location.X * location.X + location.Y * location.Y + location.Z * location.Z : double.MaxValue;
                foreach (var body in info.Planets ?? new List<GDBPlanetInfo>())
                {
                    var distance = Math.Pow(location.X - body.LocationX, 2) + Math.Pow(location.Y - body.LocationY, 2) + Math.Pow(location.Z - body.LocationZ, 2);
                    if (distance < nearest)
                    {
                        nearest = distance;
                        planet = body;
                        star = null;
                    }
                }
            }
            // The stand-in keeps no infected solar systems (StarFieldInfectInfoAck lists none).
            Func<QuestCompleteCondInfo, bool?> isCondMet = cond => req.IsSolarSystemScan ? (info != null ? LogicBlockCelestialScanBase.IsSolarSystemScanCondMet(cond, info, false) : false)
                : planet != null ? LogicBlockCelestialScanBase.IsPlanetScanCondMet(cond, planet)
                : star != null ? LogicBlockCelestialScanBase.IsStarScanCondMet(cond, star) : false;
            var met = new List<string>();
            foreach (var quest in character.QuestProcessingList.ToList())
            {
                ConfigDataQuestInfo conf;
                int metCount;
                if (quest.CompletedWaitConfirm || !QuestConfigs.TryGetValue(quest.QuestId, out conf)
                    || !LogicBlockCelestialScanBase.CheckScanConds(conf.CompleteCondList, isCondMet, out metCount))
                {
                    continue;
                }
                for (var i = 0; i < conf.CompleteCondList.Count; i++)
                {
                    if (isCondMet(conf.CompleteCondList[i]) == true)
                    {
                        quest.CompleteCondParamList[i] = 1;
                        Send(new QuestCompleteCondParamUpdateNtf { QuestInstanceId = quest.InstanceId, CondIndex = i, Param = 1 });
                    }
                }
                character.QuestVersion++;
                met.Add(string.Format("quest {0} instance {1} goals met {2}", quest.QuestId, quest.InstanceId, metCount));
                if (AreQuestCondsMet(conf, quest))
                {
                    quest.CompletedWaitConfirm = true;
                    Send(new QuestCompleteWaitNtf { QuestInstanceId = quest.InstanceId });
                }
            }
            m_log(string.Format("{0}: CelestialScanReq solar system scan {1} at ({2:0}, {3:0}, {4:0}) in {5}: {6} -> {7}", m_name, req.IsSolarSystemScan,
                location.X, location.Y, location.Z, info != null ? info.Id.ToString() : "no solar system (not in space)",
                req.IsSolarSystemScan ? "the system" : planet != null ? "planet " + planet.Id + " type " + planet.Type : star != null ? "star " + star.Id : "no body",
                met.Count > 0 ? string.Join(", ", met) : "no quest's scan met"));
            Send(new CelestialScanAck());
        }

        private ConfigDataFactionCreditNpcInfo FactionContact(int npcId)
        {
            return SignalsRows<ConfigDataFactionCreditNpcInfo>("ConfigDataFactionCreditNpcInfo.asset").Find(row => row.NpcId == npcId);
        }

        private int CheckFactionQuestAccept(PlayerCharacter character, ConfigDataQuestInfo conf, ConfigDataFactionCreditNpcInfo contact)
        {
            if (character.QuestProcessingList.Exists(quest => QuestConfigs.TryGetValue(quest.QuestId, out var held) && held.QuestType == QuestType.QuestType_Faction))
            {
                return ErrorCode.ErrorCodeFactionCreditQuestProcessing;
            }
            var weekly = SignalsRows<ConfigDataFactionCreditQuestWeeklyRewardInfo>("ConfigDataFactionCreditQuestWeeklyRewardInfo.asset");
            if (character.FactionQuestCompleteCount >= (weekly.Count > 0 ? weekly.Max(row => row.Progress) : 0))
            {
                return ErrorCode.ErrorCodeFactionCreditQuestMaxTimes;
            }
            if (conf == null || conf.QuestType != QuestType.QuestType_Faction)
            {
                return ErrorCode.ErrorCodeFactionCreditQuestIdNotMatch;
            }
            var level = contact != null ? SignalsRows<ConfigDataFactionCreditLevelInfo>("ConfigDataFactionCreditLevelInfo.asset").Find(row => row.ID == (int)contact.Level) : null;
            if (level == null)
            {
                return ErrorCode.ErrorCodeFactionCreditConfigNotFound;
            }
            return FactionCredit(character, TopParentFaction(contact.FactionID)) < level.MinValue ? ErrorCode.ErrorCodeFactionCreditQuestNpcLevelNotMatch : 0;
        }

        /// <summary>
        /// The contact's greeting offers its faction quest, before Close, unless the character holds it.
        /// </summary>
        private void AddFactionQuestDialogOption(PlayerCharacter character, int npcId, ProNpcDialogInfo dialog)
        {
            var contact = FactionContact(npcId);
            var quest = contact != null ? QuestConfigs.Values.FirstOrDefault(conf => conf.QuestType == QuestType.QuestType_Faction && conf.AcceptNpcNDIdNpcId == npcId) : null;
            if (quest != null && !character.QuestProcessingList.Exists(q => q.QuestId == quest.ID))
            {
                dialog.OptList.Insert(Math.Max(dialog.OptList.Count - 1, 0), new ProNpcDialogOptInfo { OptType = (int)NpcDialogOptType.FactionCreditQuestToAccept, P1 = quest.ID });
            }
        }

        /// <summary>
        /// A confirmed faction quest: its credit rewards and the week's count.
        /// </summary>
        private void BalanceFactionQuest(PlayerCharacter character, ConfigDataQuestInfo conf, ProQuestProcessingInfo quest)
        {
            foreach (var reward in conf.RewardList.Where(r => r.RewardType == QuestRewardType.QuestRewardType_FactionCredit))
            {
                AddQuestFactionCredit(character, conf, quest.QuestFactionId, reward.P1 * EllaLio.ProjectX.Runtime.UI.FactionCreditUITask.QuestRewardFactionCreditFactor);
            }
            if (conf.QuestType == QuestType.QuestType_Faction)
            {
                character.FactionQuestCompleteCount++;
                character.FactionVersion++;
            }
            m_log(string.Format("{0}: quest {1} faction {2}: credit {3}, faction quests done {4}", m_name, conf.ID, quest.QuestFactionId,
                string.Join(", ", character.FactionCredits.Where(pair => pair.Key == quest.QuestFactionId || pair.Key == TopParentFaction(quest.QuestFactionId)).Select(pair => pair.Key + ":" + pair.Value)),
                character.FactionQuestCompleteCount));
        }

        // As LogicBlockQuestBase.BalanceQuestRewardFactionCredit: a faction quest's credit grows by
        // the grand faction's CreditFactor; the quest's faction takes it unless its credit is
        // static, and the factions of its relative row (ConfigDataFactionCreditModifyRelativeInfo,
        // the quest's faction id) take their share.
        private void AddQuestFactionCredit(PlayerCharacter character, ConfigDataQuestInfo conf, int factionId, float value)
        {
            var faction = SignalsRows<ConfigDataFactionInfo>("ConfigDataFactionInfo.asset").Find(row => row.ID == factionId);
            if (faction == null)
            {
                return;
            }
            if (conf.QuestType == QuestType.QuestType_Faction)
            {
                var credit = (int)FactionCredit(character, TopParentFaction(factionId));
                var factor = SignalsRows<ConfigDataFactionCreditLevelRewardInfo>("ConfigDataFactionCreditLevelRewardInfo.asset")
                    .Where(row => credit > row.CreditNeed).Select(row => row.CreditFactor).LastOrDefault();
                value = LogicBlockQuestBase.GetRealAddFactionCredit(value, factor);
            }
            if (!faction.FactionCreditStatic)
            {
                ModifyFactionCredit(character, factionId, value);
            }
            var relative = SignalsRows<ConfigDataFactionCreditModifyRelativeInfo>("ConfigDataFactionCreditModifyRelativeInfo.asset").Find(row => row.ID == factionId);
            foreach (var share in relative != null ? relative.FactionFactorList : Enumerable.Empty<FactionCreditModifyRelativeInfoFactionFactorList>())
            {
                ModifyFactionCredit(character, share.factionId, value * share.factor);
            }
        }

        // Kept within ConfigableConst 287/288, as LogicBlockCharacterFactionBase.ModifyFactionCredit keeps it.
        private void ModifyFactionCredit(PlayerCharacter character, int factionId, float value)
        {
            if (Math.Abs(value) >= 0.01)
            {
                character.FactionCredits[factionId] = Math.Min(Math.Max(FactionCredit(character, factionId) + value, SignalsConst(288, int.MinValue)), SignalsConst(287, int.MaxValue));
                character.FactionVersion++;
            }
        }

        private float FactionCredit(PlayerCharacter character, int factionId)
        {
            float credit;
            if (character.FactionCredits.TryGetValue(factionId, out credit))
            {
                return credit;
            }
            var faction = SignalsRows<ConfigDataFactionInfo>("ConfigDataFactionInfo.asset").Find(row => row.ID == factionId);
            return faction != null ? faction.FactionCredit2PlayerDefault : 0;
        }

        private int TopParentFaction(int factionId)
        {
            var factions = SignalsRows<ConfigDataFactionInfo>("ConfigDataFactionInfo.asset");
            for (var i = 0; i < factions.Count; i++)
            {
                var faction = factions.Find(row => row.ID == factionId);
                if (faction == null)
                {
                    return 0;
                }
                if (faction.ParentFaction == 0)
                {
                    return factionId;
                }
                factionId = faction.ParentFaction;
            }
            return 0;
        }
    }
}
