// Stand-in for the game server: faction credit, delegate missions and space signals.
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   PlayerInfoInitReq: DSFactionInfoNtf with the character's credit with each faction
    ///       (ConfigDataFactionInfo: a faction's FactionCredit2PlayerDefault until it changes)
    ///       when the client's DSFactionVersion is old, and the level rewards signed.
    ///   PlayerInfoInitReq: DSPlayerActivityNtf with the action plan's activities (the valid rows
    ///       of ConfigDataActivityInfo, by their ActivityType; available when the function it
    ///       belongs to, RelatedSystemFuncType, is open for the character) at each full init.
    ///   FactionCreditLevelRewardReq -> FactionCreditLevelRewardAck: a contract of the faction
    ///       detail (ConfigDataFactionCreditLevelRewardInfo) is signed with a grand faction
    ///       (-2254 for another), a known row (-2251), not signed before (-2253) and with the
    ///       credit the row needs (-2255); its Credit is added to the faction's credit (up to
    ///       ConfigableConst 287), as the
    ///       client adds it on the ack (LogicBlockFactionCreditQuestClient.OnGetFactionCreditLevelReward).
    ///   PlayerInfoInitReq: DSSignalInfoNtf with the character's delegate signals, found once a
    ///       day in its solar system: a fight signal for each row of ConfigDataSignalInfo that
    ///       names what its monsters drop (MonsterDropInfo), its params the row's Exp and no
    ///       monster or team (LBSignalDelegateFight reads them so); with the delegate mining
    ///       function open, a mining signal for each row that names none (its mineral and amount).
    ///   DelegateMissionStartReq -> DelegateMissionStartAck: the client's codes of
    ///       LogicBlockSignalBase.CheckDelegateMissionStart and LogicBlockDelegateMissionBase's
    ///       count; the mission ends after LBDelegateMission's time for a fight signal with no
    ///       monster, the least (ConfigableConst 84); the signal leaves the list (SignalRemoveNtf).
    ///   At its end, DelegateMissionStateNtf Complete with the signal's MonsterDropInfo as the fleet's
    ///       process rewards.
    ///   DelegateMissionCancelByPlayerReq -> DelegateMissionCancelByPlayerAck: a working mission is
    ///       recalled (LogicBlockDelegateMissionBase.CheckDelegateMissionCancelByPlayer: -901 no such
    ///       mission, -803 away from the mother ship's station, -907 not working), CancelByPlayer
    ///       with the rewards taken so far (none before its end).
    ///   DelegateMissionBalanceReq -> DelegateMissionBalanceAck: a finished mission (-901, -909)
    ///       pays its currencies (PlayerCurrencyInfoNtf), frees its captains and joins the record.
    ///   PlayerInfoInitReq and SignalDelegateScanReq: the section and the ack carry the delegate
    ///       scan probes left (ConfigableConst 78 at most; one comes back each ConfigableConst 81
    ///       seconds, as LBScanProbe recharges them). A scan uses one (ScanProbeUpdateNtf) and finds
    ///       the signals again as the login does; with none left it is refused (-802), and away from
    ///       the mother ship's station (-803), LogicBlockSignalBase.CheckScanDelegateSignal's codes.
    ///   SignalManualScanReq -> SignalManualScanAck: a manual scan probe is used and the quest
    ///       signals of the free signal quests are found (-804 with no probe left).
    ///   QuestPuzzleGameCompelteReq -> QuestPuzzleGameCompelteAck: the star chart of a puzzle
    ///       quest in progress is recovered, its PuzzleGameComplete goal met (QuestCompleteWaitNtf);
    ///       an assist pays the bind money of one of the assist costs (ConfigableConst 158-160).
    ///   PlayerInfoInitReq: DSDelegateMissionInfoNtf with the missions and the record when the
    ///       client's DSDelegateMissionVersion is old.
    /// </summary>
    public partial class ClientSession
    {
        private readonly Dictionary<string, object> m_signalsRows = new Dictionary<string, object>();

        private List<T> SignalsRows<T>(string fileName)
        {
            object rows;
            if (!m_signalsRows.TryGetValue(fileName, out rows))
            {
                rows = ConfigDataFiles.ReadRows<T>(m_settings.FindDataRoot(), fileName, m_log);
                m_signalsRows[fileName] = rows;
            }
            return (List<T>)rows;
        }

        private bool HandleSignals(object msg)
        {
            var character = m_store.GetCharacter(m_account);
            if (character == null)
            {
                return false;
            }
            if (msg is FactionCreditLevelRewardReq levelReward)
            {
                OnFactionCreditLevelRewardReq(character, levelReward);
                return true;
            }
            if (msg is DelegateMissionStartReq start)
            {
                OnDelegateMissionStartReq(character, start);
                return true;
            }
            if (msg is SignalDelegateScanReq)
            {
                OnSignalDelegateScanReq(character);
                return true;
            }
            if (msg is SignalManualScanReq)
            {
                OnSignalManualScanReq(character);
                return true;
            }
            if (msg is QuestPuzzleGameCompelteReq puzzle)
            {
                OnQuestPuzzleGameCompelteReq(character, puzzle);
                return true;
            }
            if (msg is DelegateMissionBalanceReq balance)
            {
                OnDelegateMissionBalanceReq(character, balance);
                return true;
            }
            if (msg is DelegateMissionCancelByPlayerReq cancel)
            {
                OnDelegateMissionCancelByPlayerReq(character, cancel);
                return true;
            }
            return false;
        }

        private void OnFactionCreditLevelRewardReq(PlayerCharacter character, FactionCreditLevelRewardReq req)
        {
            var ack = new FactionCreditLevelRewardAck { Id = req.Id, GrandFaction = req.GrandFaction };
            int factionId = new LogicBlockCharacterFactionBase().GetFactionIdByGrandFaction((GrandFaction)req.GrandFaction);
            var row = SignalsRows<ConfigDataFactionCreditLevelRewardInfo>("ConfigDataFactionCreditLevelRewardInfo.asset").Find(r => r.ID == req.Id);
            HashSet<int> got;
            if (!character.FactionLevelRewardsGot.TryGetValue(factionId, out got))
            {
                got = new HashSet<int>();
            }
            float credit;
            character.FactionCredits.TryGetValue(factionId, out credit);
            if (factionId == 0)
            {
                ack.Result = ErrorCode.ErrorCodeFactionCreditGrandFactionInvalid;
            }
            else if (row == null)
            {
                ack.Result = ErrorCode.ErrorCodeFactionCreditConfigNotFound;
            }
            else if (got.Contains(row.ID))
            {
                ack.Result = ErrorCode.ErrorCodeFactionCreditLevelRewardAlreadyGet;
            }
            else if (credit < row.CreditNeed)
            {
                ack.Result = ErrorCode.ErrorCodeFactionCreditLevelGetRewardCreditNotEnough;
            }
            else
            {
                got.Add(row.ID);
                character.FactionLevelRewardsGot[factionId] = got;
                // Kept within ConfigableConst 287/288, as LogicBlockCharacterFactionBase.ModifyFactionCredit keeps it.
                var consts = SignalsRows<ConfigDataConfigableConst>("ConfigDataConfigableConst.asset");
                var max = consts.Find(c => c.ID == 287);
                character.FactionCredits[factionId] = max != null ? Math.Min(credit + row.Credit, max.Value) : credit + row.Credit;
                character.FactionVersion++;
            }
            m_log(string.Format("{0}: FactionCreditLevelRewardReq reward {1} faction {2} -> {3}, credit {4}", m_name, req.Id, factionId, ack.Result,
                character.FactionCredits.TryGetValue(factionId, out credit) ? credit : 0));
            Send(ack);
        }

        private void SendActivityInfo(PlayerCharacter character)
        {
            // Sent at every full init: the client keeps the activity list only in memory
            // (ProjectXPlayerContext.m_activityList, filled by this section alone), not in the
            // section it caches.
            var ntf = new DSPlayerActivityNtf { Version = character.ActivityVersion };
            var open = FunctionUnlocks.BuildOpenState(character.QuestCompletionSet);
            foreach (var row in SignalsRows<ConfigDataActivityInfo>("ConfigDataActivityInfo.asset"))
            {
                int func = (int)row.RelatedSystemFuncType;
                bool funcOpen = func == 0 || (func / 64 < open.Count && (open[func / 64] & (1UL << (func % 64))) != 0);
                ntf.ActivityList.Add(new ProActivityInfo { Type = (int)row.ActivityType, Available = row.IsValid && funcOpen });
            }
            FillPlayerActivityInfo(character, ntf);
            Send(ntf);
            m_log(string.Format("{0}: DSPlayerActivityNtf activities {1}", m_name,
                string.Join(", ", ntf.ActivityList.Select(a => (ActivityType)a.Type + (a.Available ? "" : " (not open)")))));
        }

        private void SendFactionInfo(PlayerInfoInitReq req, PlayerCharacter character)
        {
            foreach (var faction in SignalsRows<ConfigDataFactionInfo>("ConfigDataFactionInfo.asset"))
            {
                if (!character.FactionCredits.ContainsKey(faction.ID))
                {
                    character.FactionCredits[faction.ID] = faction.FactionCredit2PlayerDefault;
                }
            }
            if (req.DSFactionVersion == character.FactionVersion)
            {
                return;
            }
            var ntf = new DSFactionInfoNtf { Version = character.FactionVersion, CreditQuestCompleteTimes = character.FactionQuestCompleteCount, NextCancelableTime = character.FactionQuestNextCancelableTime.Ticks };
            ntf.CreditQuestWeeklyRewardGetList.AddRange(character.FactionQuestWeeklyRewardsGot);
            ntf.FactionCreditList.AddRange(character.FactionCredits.Select(pair => new ProIdFloatValueInfo { Id = pair.Key, Value = (long)pair.Value }));
            ntf.FactionCreditLevelRewardInfoList.AddRange(character.FactionLevelRewardsGot.Select(pair => new ProFactionCreditLevelRewardInfo
            {
                FactionId = pair.Key,
                RewardInfoList = pair.Value.Select(id => new ProFactionCreditLevelRewardInfoSub { Id = id, RewardGet = true }).ToList(),
            }));
            Send(ntf);
            m_log(string.Format("{0}: DSFactionInfoNtf credit {1}", m_name,
                string.Join(", ", character.FactionCredits.Select(pair => pair.Key + ":" + pair.Value))));
        }

        private int SignalsConst(int id, int otherwise)
        {
            var row = SignalsRows<ConfigDataConfigableConst>("ConfigDataConfigableConst.asset").Find(c => c.ID == id);
            return row != null ? row.Value : otherwise;
        }

        private void SendSignalInfo(PlayerInfoInitReq req, PlayerCharacter character, DateTime now)
        {
            if (character.DelegateSignals.Count == 0 && now.Date > character.DelegateSignalsFoundTime.Date)
            {
                FindDelegateSignals(character, now);
            }
            if (req.DSSignalVersion == character.SignalVersion)
            {
                return;
            }
            var ntf = new DSSignalInfoNtf { Version = character.SignalVersion };
            ntf.DelegateSignalList.AddRange(character.DelegateSignals);
            ntf.ManualSignalList.AddRange(character.ManualSignals);
            RechargeDelegateScanProbe(character, now);
            ntf.ScanProbeList.Add(new ProScanProbeInfo
            {
                ScanProbeType = (int)ScanProbeType.DelegateScanProbe,
                CurrCount = character.DelegateScanProbeCount,
                CDStartTime = character.DelegateScanProbeCDStartTime.Ticks,
            });
            RechargeScanProbe(ref character.ManualScanProbeCount, ref character.ManualScanProbeCDStartTime, 79, 82, now);
            ntf.ScanProbeList.Add(new ProScanProbeInfo
            {
                ScanProbeType = (int)ScanProbeType.ManualScanProbe,
                CurrCount = character.ManualScanProbeCount,
                CDStartTime = character.ManualScanProbeCDStartTime.Ticks,
            });
            Send(ntf);
            m_log(string.Format("{0}: DSSignalInfoNtf delegate signals {1}", m_name,
                string.Join(", ", character.DelegateSignals.Select(signal => signal.InstanceId + ":" + signal.ConfId))));
        }

        /// <summary>
        /// The character's delegate signals, found again in its solar system: a fight signal for
        /// each row of ConfigDataSignalInfo that names what its monsters drop, and, once the
        /// character's delegate mining function is open, a mining signal for each row that names
        /// none, of the mineral types (ConfigDataMineralTypeInfo) in turn.
        /// </summary>
        private void FindDelegateSignals(PlayerCharacter character, DateTime now)
        {
            character.DelegateSignalsFoundTime = now;
            var open = FunctionUnlocks.BuildOpenState(character.QuestCompletionSet);
            int mining = (int)SystemFuncType.SystemFuncType_DelegateMineral;
            var minerals = mining / 64 < open.Count && (open[mining / 64] & (1UL << (mining % 64))) != 0
                ? SignalsRows<ConfigDataMineralTypeInfo>("ConfigDataMineralTypeInfo.asset") : new List<ConfigDataMineralTypeInfo>();
            int mined = 0;
            // A mining signal's mineral and amount (LBSignalDelegateMineral): the shipped
            // difficulty rows carry no amount, so the stand-in asks for this one.
            const int miningSignalAmount = 100;
            foreach (var row in SignalsRows<ConfigDataSignalInfo>("ConfigDataSignalInfo.asset"))
            {
                bool fight = row.MonsterDropInfo != null && row.MonsterDropInfo.Count > 0;
                if (!fight && minerals.Count == 0)
                {
                    continue;
                }
                character.DelegateSignals.Add(new ProSignalInfo
                {
                    ConfId = row.ID,
                    Type = (int)(fight ? SignalType.SignalType_DelegateFight : SignalType.SignalType_DelegateMineral),
                    InstanceId = ++character.LastSignalInstanceId,
                    SolarSystemId = character.SolarSystemId,
                    ExpiryTime = (row.ExpiryTime != 0 ? now.AddSeconds(row.ExpiryTime) : now.Date.AddDays(1)).Ticks,
                    Location = new ProVectorDouble(),
                    ParamList = fight ? new List<int> { row.Exp, 0, 0 }
                        : new List<int> { row.Exp, minerals[mined++ % minerals.Count].ID, miningSignalAmount },
                });
            }
            character.SignalVersion++;
        }

        private void RechargeDelegateScanProbe(PlayerCharacter character, DateTime now)
        {
            RechargeScanProbe(ref character.DelegateScanProbeCount, ref character.DelegateScanProbeCDStartTime, 78, 81, now);
        }

        /// <summary>
        /// The probes of a kind that came back since its recharge began, one each ConfigableConst
        /// cdConst seconds up to ConfigableConst maxConst (a new character starts full), as the
        /// client's LBScanProbe recharges them.
        /// </summary>
        private void RechargeScanProbe(ref int count, ref DateTime cdStartTime, int maxConst, int cdConst, DateTime now)
        {
            int max = SignalsConst(maxConst, 0);
            int seconds = Math.Max(SignalsConst(cdConst, 0), 1);
            if (count < 0)
            {
                count = max;
            }
            while (count < max && cdStartTime.AddSeconds(seconds) < now)
            {
                count++;
                cdStartTime = count >= max ? DateTime.MinValue : cdStartTime.AddSeconds(seconds);
            }
        }

        /// <summary>
        /// The manual scan: one manual scan probe is used (-804 with none left,
        /// LogicBlockSignalBase.CheckScanManualSignal's code) and the quest signals of the
        /// character's solar system are found: a manual quest signal for each free signal quest
        /// (ConfigDataQuestInfo of a QuestType_FreeSignal_* type) the character does not hold.
        /// </summary>
        private void OnSignalManualScanReq(PlayerCharacter character)
        {
            var now = DateTime.Now;
            var ack = new SignalManualScanAck();
            RechargeScanProbe(ref character.ManualScanProbeCount, ref character.ManualScanProbeCDStartTime, 79, 82, now);
            if (character.ManualScanProbeCount <= 0)
            {
                ack.Result = -804;
            }
            else
            {
                if (character.ManualScanProbeCount >= SignalsConst(79, 0))
                {
                    character.ManualScanProbeCDStartTime = now;
                }
                character.ManualScanProbeCount--;
                character.ManualSignals.Clear();
                foreach (var quest in SignalsRows<ConfigDataQuestInfo>("ConfigDataQuestInfo.asset"))
                {
                    if (!quest.QuestType.ToString().StartsWith("QuestType_FreeSignal_")
                        || character.QuestProcessingList.Exists(processing => processing.QuestId == quest.ID))
                    {
                        continue;
                    }
                    character.ManualSignals.Add(new ProSignalInfo
                    {
                        ConfId = quest.ID,
                        Type = (int)SignalType.SignalType_ManualQuest,
                        InstanceId = ++character.LastSignalInstanceId,
                        SolarSystemId = character.SolarSystemId,
                        ExpiryTime = now.Date.AddDays(1).Ticks,
                        Location = new ProVectorDouble(),
                        ParamList = new List<int> { 0 },
                    });
                }
                character.SignalVersion++;
                ack.SignalList.AddRange(character.ManualSignals);
            }
            m_log(string.Format("{0}: SignalManualScanReq -> {1}, quest signals {2}, probes left {3}", m_name, ack.Result,
                string.Join(", ", ack.SignalList.Select(signal => signal.InstanceId + ":" + signal.ConfId)), character.ManualScanProbeCount));
            if (ack.Result == 0)
            {
                Send(new ScanProbeUpdateNtf { ProbeType = (int)ScanProbeType.ManualScanProbe, UseTime = now.Ticks });
            }
            Send(ack);
        }

        private void OnSignalDelegateScanReq(PlayerCharacter character)
        {
            var now = DateTime.Now;
            var ack = new SignalDelegateScanAck();
            RechargeDelegateScanProbe(character, now);
            if (character.IsInSpace || character.SpaceStationId != character.BaseStationId)
            {
                ack.Result = -803;
            }
            else if (character.DelegateScanProbeCount <= 0)
            {
                ack.Result = -802;
            }
            else
            {
                if (character.DelegateScanProbeCount >= SignalsConst(78, 0))
                {
                    character.DelegateScanProbeCDStartTime = now;
                }
                character.DelegateScanProbeCount--;
                character.DelegateSignals.Clear();
                FindDelegateSignals(character, now);
                ack.SignalList.AddRange(character.DelegateSignals);
            }
            m_log(string.Format("{0}: SignalDelegateScanReq -> {1}, signals {2}, probes left {3}", m_name, ack.Result,
                string.Join(", ", ack.SignalList.Select(signal => signal.InstanceId + ":" + signal.ConfId)), character.DelegateScanProbeCount));
            if (ack.Result == 0)
            {
                Send(new ScanProbeUpdateNtf { ProbeType = (int)ScanProbeType.DelegateScanProbe, UseTime = now.Ticks });
            }
            Send(ack);
        }

        /// <summary>
        /// The puzzle's result: the quest in progress of the instance (-1101) is a puzzle quest
        /// whose goal is the puzzle (-1103); the currency list is (currency type, amount), an
        /// assist's price, which must be one of the assist costs (-1103) and held (-1141,
        /// ErrCodeQuestPuzzleCurrencyNotEnough), and 0 when the board was solved by hand. The goal
        /// is met; the rewards come with the quest's confirm, as its rows say.
        /// </summary>
        private void OnQuestPuzzleGameCompelteReq(PlayerCharacter character, QuestPuzzleGameCompelteReq req)
        {
            var ack = new QuestPuzzleGameCompelteAck { QuestInstanceId = req.QuestInstanceId };
            var quest = character.FindProcessingQuest(req.QuestInstanceId);
            ConfigDataQuestInfo conf = quest == null ? null : SignalsRows<ConfigDataQuestInfo>("ConfigDataQuestInfo.asset").Find(row => row.ID == quest.QuestId);
            int goal = conf == null ? -1 : conf.CompleteCondList.FindIndex(cond => cond.CondType == QuestCompleteCondType.QuestCompleteCondType_PuzzleGameComplete);
            var currency = req.CurrencyList.Count >= 2 ? (CurrencyType)req.CurrencyList[0] : CurrencyType.CurrencyType_BindMoney;
            int price = req.CurrencyList.Count >= 2 ? req.CurrencyList[1] : 0;
            if (conf == null || quest.CompletedWaitConfirm)
            {
                ack.Result = ErrorCode.ErrCodeQuestProcessingCheckError;
            }
            else if (conf.QuestType != QuestType.QuestType_ScienceExplore_PuzzleGame || goal < 0
                || (price != 0 && (currency != CurrencyType.CurrencyType_BindMoney || !new[] { 158, 159, 160 }.Any(id => SignalsConst(id, -1) == price))))
            {
                ack.Result = ErrorCode.ErrCodeQuestCompleteCondTypeCheckError;
            }
            else if (character.GetCurrency(currency) < (ulong)Math.Max(price, 0))
            {
                ack.Result = ErrorCode.ErrCodeQuestPuzzleCurrencyNotEnough;
            }
            m_log(string.Format("{0}: QuestPuzzleGameCompelteReq instance {1} paid {2} -> {3}", m_name, req.QuestInstanceId, price, ack.Result));
            if (ack.Result == 0)
            {
                if (price != 0)
                {
                    SendCurrencyUpdate(character, currency, -price);
                }
                quest.CompleteCondParamList[goal] = 1;
                quest.CompletedWaitConfirm = true;
                character.QuestVersion++;
                Send(new QuestCompleteCondParamUpdateNtf { QuestInstanceId = quest.InstanceId, CondIndex = goal, Param = 1 });
                Send(new QuestCompleteWaitNtf { QuestInstanceId = quest.InstanceId });
            }
            Send(ack);
        }

        private void SendDelegateMissionInfo(PlayerInfoInitReq req, PlayerCharacter character)
        {
            if (req.DSDelegateMissionVersion == character.DelegateMissionVersion)
            {
                return;
            }
            var ntf = new DSDelegateMissionInfoNtf { Version = character.DelegateMissionVersion };
            ntf.MissionList.AddRange(character.DelegateMissions);
            ntf.HistoryMissionList.AddRange(character.DelegateMissionHistory);
            Send(ntf);
            m_log(string.Format("{0}: DSDelegateMissionInfoNtf missions {1}, record {2}", m_name, ntf.MissionList.Count, ntf.HistoryMissionList.Count));
        }

        private void OnDelegateMissionStartReq(PlayerCharacter character, DelegateMissionStartReq req)
        {
            var ack = new DelegateMissionStartAck();
            var captains = new List<PlayerCharacter.HiredCaptain>();
            foreach (var id in req.CaptainInstanceIdList.Where(id => id != 0))
            {
                var captain = character.HiredCaptains.Find(c => c.Info.GetInstanceId() == id);
                if (captain == null)
                {
                    ack.Result = -901;
                    break;
                }
                captains.Add(captain);
            }
            var signal = character.DelegateSignals.Find(s => s.InstanceId == req.SignalInstanceId);
            var row = signal == null ? null : SignalsRows<ConfigDataSignalInfo>("ConfigDataSignalInfo.asset").Find(r => r.ID == signal.ConfId);
            var now = DateTime.Now;
            if (ack.Result != 0 || captains.Count == 0 || signal == null || row == null)
            {
                ack.Result = -901;
            }
            else if (now.Ticks >= signal.ExpiryTime)
            {
                ack.Result = -911;
            }
            else if (captains.Any(c => c.Info.IsInDelegateMission()))
            {
                ack.Result = -905;
            }
            else if (captains.Count > Math.Min(SignalsConst(125, 0), 5) || (row.ShipCountLimit != 0 && captains.Count > row.ShipCountLimit))
            {
                ack.Result = -902;
            }
            else if (character.DelegateMissions.Count >= Math.Min(SignalsConst(87, 0), SignalsConst(88, 0)))
            {
                ack.Result = -900;
            }
            else
            {
                // LBDelegateMission.CalcCompleteTime for a fight signal: each monster's fight time
                // and each team's repair time, none here, and never less than ConfigableConst 84.
                int seconds = SignalsConst(84, 0);
                var mission = new ProDelegateMissionInfo
                {
                    SouceSignal = signal,
                    StartTime = now.Ticks,
                    CompleteTime = now.AddSeconds(seconds).Ticks,
                    State = (int)DelegateMissionState.Working,
                };
                foreach (var captain in captains)
                {
                    captain.Info.m_dynamicInfo.m_state |= NpcCaptainState.InDelegateMission;
                    mission.HiredCaptainList.Add(CommonLogicUtil.Convert2ProHiredCaptainInfo(captain.Info));
                }
                character.DelegateMissions.Add(mission);
                character.DelegateSignals.Remove(signal);
                character.SignalVersion++;
                character.DelegateMissionVersion++;
                ack.MissionInfo = mission;
            }
            m_log(string.Format("{0}: DelegateMissionStartReq signal {1} captains {2} -> {3}{4}", m_name, req.SignalInstanceId,
                string.Join(",", req.CaptainInstanceIdList), ack.Result, ack.MissionInfo != null ? ", ends in " + SignalsConst(84, 0) + " s" : ""));
            Send(ack);
            if (ack.MissionInfo != null)
            {
                Send(new SignalRemoveNtf { SignalInstanceId = req.SignalInstanceId });
            }
        }

        private void TickDelegateMissions(DateTime now)
        {
            var character = m_account == null || !m_playerInfoInited ? null : m_store.GetCharacter(m_account);
            if (character == null)
            {
                return;
            }
            foreach (var mission in character.DelegateMissions)
            {
                if (mission.State != (int)DelegateMissionState.Working || now.Ticks < mission.CompleteTime)
                {
                    continue;
                }
                mission.State = (int)DelegateMissionState.Complete;
                character.DelegateMissionVersion++;
                var row = SignalsRows<ConfigDataSignalInfo>("ConfigDataSignalInfo.asset").Find(r => r.ID == mission.SouceSignal.ConfId);
                // What the fleet takes from the signal's monsters is the mission's process reward
                // (the fleet detail's fleet rewards; the record counts these).
                if (row != null && row.MonsterDropInfo != null)
                {
                    mission.ProcessRewardList.AddRange(row.MonsterDropInfo.Select(drop => new ProItemInfo
                    {
                        ItemType = (int)drop.Type, ConfigId = drop.Id, Count = drop.Count, IsBind = drop.IsBind,
                    }));
                }
                var ntf = new DelegateMissionStateNtf { SignalInstanceId = mission.SouceSignal.InstanceId, State = mission.State };
                ntf.CompleteRewardList.AddRange(mission.CompleteRewardList);
                ntf.ProcessRewardList.AddRange(mission.ProcessRewardList);
                Send(ntf);
                m_log(string.Format("{0}: DelegateMissionStateNtf signal {1} -> Complete, rewards {2}", m_name, ntf.SignalInstanceId,
                    string.Join(", ", ntf.ProcessRewardList.Select(item => (StoreItemType)item.ItemType + " " + item.ConfigId + " x" + item.Count))));
            }
        }

        private void OnDelegateMissionCancelByPlayerReq(PlayerCharacter character, DelegateMissionCancelByPlayerReq req)
        {
            var ack = new DelegateMissionCancelByPlayerAck { SignalInstanceId = req.MissionInstanceId };
            var mission = character.DelegateMissions.Find(m => m.SouceSignal.InstanceId == req.MissionInstanceId);
            if (mission == null)
            {
                ack.Result = -901;
            }
            else if (character.IsInSpace || character.SpaceStationId != character.BaseStationId)
            {
                ack.Result = -803;
            }
            else if (mission.State != (int)DelegateMissionState.Working)
            {
                ack.Result = -907;
            }
            else
            {
                mission.State = (int)DelegateMissionState.CancelByPlayer;
                mission.CompleteTime = DateTime.Now.Ticks;
                character.DelegateMissionVersion++;
                ack.CompleteRewardList.AddRange(mission.CompleteRewardList);
                ack.ProcessRewardList.AddRange(mission.ProcessRewardList);
            }
            m_log(string.Format("{0}: DelegateMissionCancelByPlayerReq signal {1} -> {2}", m_name, req.MissionInstanceId, ack.Result));
            Send(ack);
        }

        private void OnDelegateMissionBalanceReq(PlayerCharacter character, DelegateMissionBalanceReq req)
        {
            var ack = new DelegateMissionBalanceAck { SignalInstanceId = req.MissionInstanceId };
            var mission = character.DelegateMissions.Find(m => m.SouceSignal.InstanceId == req.MissionInstanceId);
            if (mission == null)
            {
                ack.Result = -901;
            }
            else if (mission.State != (int)DelegateMissionState.Complete && mission.State != (int)DelegateMissionState.Cancel
                && mission.State != (int)DelegateMissionState.CancelByPlayer)
            {
                ack.Result = -909;
            }
            m_log(string.Format("{0}: DelegateMissionBalanceReq signal {1} -> {2}", m_name, req.MissionInstanceId, ack.Result));
            if (ack.Result != 0)
            {
                Send(ack);
                return;
            }
            foreach (var item in mission.CompleteRewardList.Concat(mission.ProcessRewardList))
            {
                if (item.ItemType == (int)StoreItemType.StoreItemType_Currency)
                {
                    SendCurrencyUpdate(character, (CurrencyType)item.ConfigId, item.Count);
                }
                else
                {
                    character.ChangeStoreItem(item.ItemType, item.ConfigId, item.IsBind, item.Count);
                }
            }
            foreach (var captain in character.HiredCaptains.Where(c => mission.HiredCaptainList.Any(h => h.StaticInfo.InstanceId == c.Info.GetInstanceId())))
            {
                captain.Info.m_dynamicInfo.m_state &= ~NpcCaptainState.InDelegateMission;
            }
            character.DelegateMissions.Remove(mission);
            character.DelegateMissionHistory.Add(mission);
            character.DelegateMissionVersion++;
            Send(ack);
        }
    }
}
