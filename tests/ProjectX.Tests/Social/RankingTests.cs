using ProjectX.Tests.Start;
using Xunit;

namespace ProjectX.Tests.Social
{
    /// <summary>
    /// The ranking screen as social.input opens it from the station's ranking building: the four
    /// personal lists' first places, then the evaluate score list with the server's character.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class RankingTests
    {
        private readonly SocialInputRun m_run = SocialInputRun.Run;

        [Fact]
        public void TheRankingBuildingShowsTheFirstPlacesAndTheEvaluateScoreList()
        {
            Assert.True(m_run.InputDone, m_run.Pending);
            Assert.Equal(4, m_run.ServerLog.FindAll(line => line.Contains("RankingListInfoQueryReq") && line.Contains(" top 1 -> 0")).Count);
            Assert.Contains(m_run.ServerLog, line => line.EndsWith("RankingListInfoQueryReq CharacterEvaluateScore top 100 -> 0, [Nova Reyes 0], own rank 1"));
            Assert.Equal(new[] { "Nova Reyes" }, m_run.RankedNames);
        }
    }
}
