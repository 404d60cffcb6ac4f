using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// README's job 1 runs (issue 34, issue 67 point 5): guild-production.input starts the
    /// headquarters module on the factory's first line and the mother ship's guild panels list it by
    /// its template's name; on the same server guild-production2.input starts the building module on
    /// the second line, which a new login (guild-assets.input's first lines) lists again.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class GuildProductionInputTests
    {
        [Fact]
        public void TheMotherShipsGuildPanelsListAProducingLineByItsTemplatesNameAfterEachLogin()
        {
            using var run = new StationInputRun("guild-production.input");
            var rows = run.CollectTexts("ProductionList");
            Assert.True(run.RunThroughJob(99, out var pending), pending);
            Assert.Contains("总部部署模块生产LV.1", rows);
            lock (run.ServerLog)
            {
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildProductionLineStartReq line 1 templete 34401 x1 -> 0"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildProductionLineCompleteConfirmReq line 1 -> 0"));
            }

            rows.Clear();
            Assert.True(run.RunThroughJob(99, out pending, "guild-production2.input"), pending);
            Assert.Contains("建筑部署模块生产LV.1", rows);
            Assert.DoesNotContain("总部部署模块生产LV.1", rows);
            lock (run.ServerLog)
            {
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildProductionLineStartReq line 2 templete 34402 x1 -> 0"));
            }

            rows.Clear();
            Assert.True(run.RunThroughJob(1, out pending, "guild-assets.input"), pending);
            Assert.Contains("建筑部署模块生产LV.1", rows);
            lock (run.Logs)
            {
                Assert.DoesNotContain(run.Logs, line => line.Contains("tick exception") || line.Contains("Tick exception"));
                Assert.DoesNotContain(run.Logs, line => line.Contains("ProductionList has no state"));
            }
        }
    }
}
