// Stand-in for the game server: faction credit, delegate missions and space signals (issue 29).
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
            var ntf = new DSFactionInfoNtf { Version = character.FactionVersion };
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
    }
}
