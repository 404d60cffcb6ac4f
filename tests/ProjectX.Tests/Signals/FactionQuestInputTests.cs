using System.Linq;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Signals
{
    /// <summary>
    /// README's faction quest run: UnityHost with --input
    /// UnityHost/missions.faction.input on a new server; then four more of the broker's quests and
    /// the week's reward (FactionCreditQuestWeeklyRewardReq).
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class FactionQuestInputTests
    {
        [Fact]
        public void AContactsFactionQuestIsTakenTracedAndHandedInAndFiveConfirmedQuestsEarnTheWeeklyRewardOnce()
        {
            // login.input's lines; the ECD detail's Leave opens the NPC list on the Trade Bureau's
            // broker, whose faction quest is taken (FactionCreditQuestAcceptReq) and traced; the
            // Home Fleet's quest is refused while one is held; the repair parts are handed in and
            // the next station entry confirms the quest.
            using (var run = new StationInputRun("missions.faction.input"))
            {
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                // Whether the weekly reward box showed, and whether it was open once the reward was
                // taken.
                bool boxShown = false, boxOpenAfterGet = false;
                run.OnFrame += () =>
                {
                    bool open = UnityEngine.Object.FindObjectOfType<EllaLio.ProjectX.Runtime.UI.FactionCreditLevelRewardInfoUIController>() != null;
                    boxShown |= open;
                    lock (run.ServerLog)
                    {
                        boxOpenAfterGet |= open && run.ServerLog.Exists(line => line.Contains("FactionCreditQuestWeeklyRewardReq reward 1") && line.Contains(" -> 0 "));
                    }
                };
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                Assert.True(boxShown);
                Assert.False(boxOpenAfterGet);
                // The trace window's reading needs space; the second faction quest is refused by
                // the client (ErrorCodeTip -2256) and never sent.
                Assert.Contains("请驶出空间站后再进行探测。", tips);
                Assert.Contains("你已接取了一个声望任务，请先完成它。", tips);
                // The confirm's two reward tips, asked for in one frame, both showed.
                Assert.Contains("获得：ECD贸易局 声望 +500", tips);
                Assert.Contains("获得：绑定货币  300", tips);
                // The weekly reward's Get with 1/5 is refused by the client and never sent; with 5/5
                // it is taken (ECD's credit and currency of its level's row), and after a new
                // login the client refuses it as taken (ErrorCodeTip -2250).
                Assert.Contains("尚未达到领取该奖励的条件。", tips);
                Assert.Contains(tips, tip => tip.EndsWith("的每周奖励") && tip.StartsWith("已领取"));
                Assert.Contains("获得：ECD功勋  80", tips);
                Assert.Contains(tips, tip => tip.EndsWith(" 声望 +150"));
                Assert.Contains("本周的声望任务奖励已经领取。", tips);
                lock (run.ServerLog)
                {
                    // Leave opened the contact of the row picked: the broker, then the liaison.
                    Assert.Contains(run.ServerLog, line => line.Contains("NpcDialogStartReq npc 29202 -> 0"));
                    Assert.Equal(5, run.ServerLog.Count(line => line.Contains("FactionCreditQuestAcceptReq quest 29201 -> 0")));
                    Assert.Equal(5, run.ServerLog.Count(line => line.Contains("FactionCreditQuestAcceptReq")));
                    Assert.Contains(run.ServerLog, line => System.Text.RegularExpressions.Regex.IsMatch(line, @"FactionCreditQuestAcceptReq quest 29201 -> 0, instance \d+, faction 29001, goals 0"));
                    Assert.Contains(run.ServerLog, line => System.Text.RegularExpressions.Regex.IsMatch(line, @"NpcDialogQuestCommitItemReq instance \d+ goal 0 -> 0"));
                    Assert.Contains(run.ServerLog, line => System.Text.RegularExpressions.Regex.IsMatch(line, @"QuestCompleteConfirmReq instance \d+ quest 29201 -> 0"));
                    Assert.Contains(run.ServerLog, line => line.Contains("quest 29201 faction 29001: credit 11:850, 29001:50, faction quests done 1"));
                    Assert.Contains(run.ServerLog, line => line.Contains("quest 29201 faction 29001: credit 11:1000, 29001:250, faction quests done 5"));
                    Assert.Single(run.ServerLog, line => line.Contains("FactionCreditQuestWeeklyRewardReq"));
                    Assert.Contains(run.ServerLog, line => line.Contains("FactionCreditQuestWeeklyRewardReq reward 1 grand faction GrandFaction_ECD, faction quests done 5 -> 0 (credit 11:1000 (+150), CurrencyType_CreditCurrency_ECD +80 = 80)"));
                }
                // The client added the same credit on each confirm: the Bureau's 50 and, by its
                // relative row, ECD's (kept within ConfigableConst 287, 1000, also after the
                // reward's 150); the week's count is five, its reward kept taken after a new login,
                // and the reward's ECD currency held.
                var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                Assert.Equal(1000f, playerCtx.GetLBCharacterFaction().GetCreditByFactionId(11));
                Assert.Equal(250f, playerCtx.GetLBCharacterFaction().GetCreditByFactionId(29001));
                Assert.Equal(5, playerCtx.GetLBFactionCreditQuest().GetFactionCreditQuestCompleteCount());
                Assert.True(playerCtx.GetLBFactionCreditQuest().IsFactionCreditQuestWeeklyRewardGet(1));
                Assert.Equal(80UL, playerCtx.GetLBCharacter().GetCreditCurrencyByCurrencyType(EllaLio.ConfigData.CurrencyType.CurrencyType_CreditCurrency_ECD));
                Assert.DoesNotContain(playerCtx.GetLBQuest().GetProcessingQuestList(), quest => quest.IsFactionQuest());
                // Below neutral (RS at -600, FactionCreditLevel_N1) the reward's ack finds its level's
                // row too and adds its credit (the box shows such a faction at Neutral: the same 100).
                ((EllaLio.ProjectX.Common.Client.LogicBlockFactionCreditQuestClient)playerCtx.GetLBFactionCreditQuest()).OnGetFactionCreditQuestWeeklyReward(1, EllaLio.ConfigData.GrandFaction.GrandFaction_RS);
                Assert.Equal(-500f, playerCtx.GetLBCharacterFaction().GetCreditByFactionId(13));
                // The quest's faction credit reward line (QuestUIHelper, StringTable 296 in the
                // drop box line 960) names the faction and the credit in its placeholders.
                var creditReward = EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(29201).RewardList[0];
                Assert.Equal("获得：ECD贸易局 声望 +500", EllaLio.ProjectX.Runtime.UI.QuestUIHelper.GetRewardStringWithInfo(creditReward));
            }
        }

        [Fact]
        public void TheHomeFleetSurveysRecordTakenInSpaceByATerrestrialPlanetMeetsItsScanGoal()
        {
            // missions.scan.input: the liaison's scan quest is taken, its Trace is refused docked;
            // in space the function buttons' menu panel opens the menu, its action plan the quest
            // list, Trace the trace screen, whose Record sends CelestialScanReq by planet 10011;
            // the ship docks again and the quest is confirmed.
            using (var run = new StationInputRun("missions.scan.input"))
            {
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                Assert.Contains("请驶出空间站后再进行探测。", tips);
                lock (run.ServerLog)
                {
                    Assert.Contains(run.ServerLog, line => line.Contains("FactionCreditQuestAcceptReq quest 29202 -> 0"));
                    Assert.Contains(run.ServerLog, line => line.Contains("CelestialScanReq solar system scan False at (")
                        && System.Text.RegularExpressions.Regex.IsMatch(line, @" in 1001: planet 10011 type 3 -> quest 29202 instance \d+ goals met 1"));
                    // Docked again, the station's entry confirms it.
                    Assert.Contains(run.ServerLog, line => System.Text.RegularExpressions.Regex.IsMatch(line, @"QuestCompleteConfirmReq instance \d+ quest 29202 -> 0"));
                }
                var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                Assert.DoesNotContain(playerCtx.GetLBQuest().GetProcessingQuestList(), quest => quest.IsFactionQuest());
                Assert.Equal(50f, playerCtx.GetLBCharacterFaction().GetCreditByFactionId(29002));
            }
        }
    }
}
