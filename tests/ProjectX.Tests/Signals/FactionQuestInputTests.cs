using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Signals
{
    /// <summary>
    /// README's faction quest run (issue 29, job 1): UnityHost with --input
    /// UnityHost/missions.faction.input on a new server.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class FactionQuestInputTests
    {
        [Fact]
        public void AContactsFactionQuestIsTakenTracedAndHandedInAndItsConfirmRaisesTheCredit()
        {
            // login.input's lines; the ECD detail's Leave opens the NPC list on the Trade Bureau's
            // broker, whose faction quest is taken (FactionCreditQuestAcceptReq) and traced; the
            // Home Fleet's quest is refused while one is held; the repair parts are handed in and
            // the next station entry confirms the quest.
            using (var run = new StationInputRun("missions.faction.input"))
            {
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                // The trace window's reading needs space; the second faction quest is refused by
                // the client (ErrorCodeTip -2256) and never sent.
                Assert.Contains("Fly out of the station to take a reading.", tips);
                Assert.Contains("You already hold a faction quest; finish it first.", tips);
                lock (run.ServerLog)
                {
                    // Leave opened the contact of the row picked: the broker, then the liaison.
                    Assert.Contains(run.ServerLog, line => line.Contains("NpcDialogStartReq npc 29202 -> 0"));
                    Assert.Single(run.ServerLog, line => line.Contains("FactionCreditQuestAcceptReq"));
                    Assert.Contains(run.ServerLog, line => line.Contains("FactionCreditQuestAcceptReq quest 29201 -> 0, instance 1, faction 29001, goals 0"));
                    Assert.Contains(run.ServerLog, line => line.Contains("NpcDialogQuestCommitItemReq instance 1 goal 0 -> 0"));
                    Assert.Contains(run.ServerLog, line => line.Contains("QuestCompleteConfirmReq instance 1 quest 29201 -> 0"));
                    Assert.Contains(run.ServerLog, line => line.Contains("quest 29201 faction 29001: credit 11:850, 29001:50, faction quests done 1"));
                }
                // The client added the same credit on the confirm: the Bureau's 50 and, by its
                // relative row, ECD's; the week's count is one.
                var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                Assert.Equal(850f, playerCtx.GetLBCharacterFaction().GetCreditByFactionId(11));
                Assert.Equal(50f, playerCtx.GetLBCharacterFaction().GetCreditByFactionId(29001));
                Assert.Equal(1, playerCtx.GetLBFactionCreditQuest().GetFactionCreditQuestCompleteCount());
                Assert.DoesNotContain(playerCtx.GetLBQuest().GetProcessingQuestList(), quest => quest.IsFactionQuest());
                // The quest's faction credit reward line (QuestUIHelper, StringTable 296 in the
                // drop box line 960) names the faction and the credit in its placeholders.
                var creditReward = EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(29201).RewardList[0];
                Assert.Equal("获得：ECD Trade Bureau 声望 +500", EllaLio.ProjectX.Runtime.UI.QuestUIHelper.GetRewardStringWithInfo(creditReward));
            }
        }
    }
}
