using System.Linq;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Production
{
    /// <summary>
    /// README's captain run of production's job 2: UnityHost with --input
    /// UnityHost/production-captain.input: two captains hired with the GM panel's permits, then
    /// Hull Plating's upgrade screen, its captain chosen in TechUpgradeChooseCaptainUITask.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class TechCaptainInputTests
    {
        [Fact]
        public void TheChosenCaptainWorksOnTheTechUpgradeItStarts()
        {
            using (var run = new StationInputRun("production-captain.input"))
            {
                // The input has no job marks: the whole of it (about 50 s here).
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                var captains = playerCtx.GetLBHiredCaptainManagement().GetCaptainList();
                Assert.Equal(2, captains.Count);
                // The captain of the list's second row is the one the upgrade took: the server
                // saw it in the start, and the client marks it working on the tech.
                var upgrade = playerCtx.GetLBTech().GetUpgradeInfo(30001);
                Assert.NotNull(upgrade);
                Assert.NotEqual(0UL, upgrade.m_workingCaptain);
                var working = captains.Single(c => c.IsInStationWorkingOnTech());
                Assert.Equal(upgrade.m_workingCaptain, working.GetInstanceId());
                lock (run.ServerLog)
                {
                    Assert.Contains(run.ServerLog, line => line.Contains("TechUpgradeStartReq tech 30001 level 1 captain " + working.GetInstanceId() + " -> 0"));
                }
            }
        }
    }
}
