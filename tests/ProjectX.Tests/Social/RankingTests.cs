using ProjectX.Tests.Start;
using Xunit;

namespace ProjectX.Tests.Social
{
    /// <summary>
    /// The ranking screen as social.input opens it from the station's ranking building: the four
    /// personal lists' first places, then the evaluate score list with the server's two
    /// characters; the other player's row opens that player's info.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class RankingTests
    {
        private readonly SocialInputRun m_run = SocialInputRun.Run;

        [Fact]
        public void TheRankingBuildingShowsTheEvaluateScoreListAndAnotherPlayersRowOpensTheirInfo()
        {
            Assert.True(m_run.InputDone, m_run.Pending);
            // No kill records here, so the kill lists score 0; the evaluate score is the level row's CharacterScore.
            Assert.Equal(3, m_run.ServerLog.FindAll(line => line.Contains("RankingListInfoQueryReq") && line.Contains(" top 1 -> 0, [Kai Morrow 0], own rank 2")).Count);
            Assert.Contains(m_run.ServerLog, line => line.EndsWith("RankingListInfoQueryReq CharacterEvaluateScore top 1 -> 0, [Kai Morrow 100], own rank 2"));
            Assert.Contains(m_run.ServerLog, line => line.EndsWith("RankingListInfoQueryReq CharacterEvaluateScore top 100 -> 0, [Kai Morrow 100, Nova Reyes 100], own rank 2"));
            Assert.Equal(new[] { "Kai Morrow", "Nova Reyes" }, m_run.RankedNames);
            Assert.Contains(m_run.ServerLog, line => line.EndsWith("CharactorObserveReq Kai Morrow -> 0, level 1, attack 5"));
            Assert.Contains("OnCharactorObserverAck Result:0", m_run.ClientLog);
            Assert.Contains("OnLoadAllResCompleted task=CharacterInfoUITask(CharacterInfoUITask)", m_run.ClientLog);
            // Another player's page shows the buttons for that player, not the viewer's own nor its free points.
            Assert.Equal("Other: ChatButton MailButton TeamButton DiplomacyButton", m_run.OverviewPage);
            // Its locked fifth chip slot tips that player's level to reach.
            Assert.Contains("该玩家角色等级达到10级后解锁", m_run.Tips);
        }
    }
}
