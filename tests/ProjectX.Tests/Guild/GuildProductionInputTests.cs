using System.Collections.Generic;
using EllaLio.ProjectX.Runtime.UI;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// README's guild production runs: guild-production.input starts the
    /// headquarters module on the factory's first line and the mother ship's guild panels list it by
    /// its template's name, and again once sped up to its end (its row Complete, 1/2) before its Get;
    /// on the same server guild-production2.input starts the building module on the second line,
    /// which a new login (guild-assets.input's first lines) lists again, producing. The
    /// guild panels (store, armament, war damage, galaxy, produce, strategy, flag ship) log no
    /// missing PanelOnLine or PanelOffLine state.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class GuildProductionInputTests
    {
        [Fact]
        public void TheMotherShipsGuildPanelsListAProducingOrFinishedLineByItsTemplatesNameAfterEachLogin()
        {
            using var run = new StationInputRun("guild-production.input");
            var rows = run.CollectTexts("ProductionList");
            var completeRows = new HashSet<string>();
            run.OnFrame += () =>
            {
                foreach (var row in UnityEngine.Object.FindObjectsOfType<MotherShipProduceLineItemUIController>())
                {
                    if (row.ItemStateCtrl.CheckCurrentState("Complete"))
                    {
                        completeRows.Add(row.NameText.text);
                    }
                }
            };
            // Whether the wallet's donate panel was open once the donation was taken.
            bool donatePanelOpenAfterDonate = false;
            run.OnFrame += () =>
            {
                lock (run.ServerLog)
                {
                    donatePanelOpenAfterDonate |= UnityEngine.Object.FindObjectOfType<DonateTradeMoneyPanelUIController>() != null
                        && run.ServerLog.Exists(line => line.Contains("GuildDonateTradeMoneyReq 500 -> 0"));
                }
            };
            Assert.True(run.RunThroughJob(99, out var pending), pending);
            Assert.False(donatePanelOpenAfterDonate);
            Assert.Contains("总部部署模块生产LV.1", rows);
            Assert.Contains("总部部署模块生产LV.1", completeRows);
            lock (run.Logs)
            {
                Assert.Equal("<color=red>更新军团生产1/2</color>", run.Logs.FindLast(line => line.Contains("更新军团生产")));
            }
            lock (run.ServerLog)
            {
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildProductionLineStartReq line 1 templete 34401 x1 -> 0"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildProductionLineCompleteConfirmReq line 1 -> 0"));
            }

            rows.Clear();
            Assert.True(run.RunThroughJob(99, out pending, "guild-production2.input"), pending);
            Assert.Contains("建筑部署模块生产LV.1", rows);
            Assert.DoesNotContain("总部部署模块生产LV.1", rows);
            Assert.DoesNotContain("建筑部署模块生产LV.1", completeRows);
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
                // Each guild panel holds the states UpdateGuildModePanels and the
                // flag ship panel's info set.
                Assert.DoesNotContain(run.Logs, line => line.Contains("has no state PanelOnLine") || line.Contains("has no state PanelOffLine"));
            }
        }
    }
}
