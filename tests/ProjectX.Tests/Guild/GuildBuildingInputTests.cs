using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ProjectX.Runtime.UI;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// README's guild building runs: guild-buildings.input (a guild founded, Alpha and two deploy modules
    /// from the GM panel, the guild star map's headquarters deployed and upgraded, the factory
    /// without its module refused by the client), then on the same server guild-recycle.input,
    /// whose star map recycles the headquarters from its row's Recycle button. The
    /// inputs' gone lines wait for the deploy, upgrade and recycle screens' tips windows to be
    /// hidden before they open and after their close. The guild's own headquarters'
    /// row offers Recycle and Upgrade, no Attack.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class GuildBuildingInputTests
    {
        [Fact]
        public void TheGuildStarMapDeploysUpgradesAndRecyclesTheHeadquartersOfAHeldSystem()
        {
            using var run = new StationInputRun("guild-buildings.input");
            var tips = run.CollectTexts("TipWindowTextItem(Clone)");
            var rows = RowButtons(run);
            // The deploy and upgrade screens show the level's deploy time (5 s) as it is.
            var deployTimes = run.CollectTexts("DeployTimeTitleText");
            var upgradeTimes = run.CollectTexts("UpgradeTimeTitleText");
            Assert.True(run.RunThroughJob(99, out var pending), pending);
            Assert.Contains("5秒", deployTimes);
            Assert.Contains("5秒", upgradeTimes);
            lock (run.ServerLog)
            {
                Assert.Contains(run.ServerLog, line => line.EndsWith("GMClientProtocolReq \"GMGUILDOCCUPY SolarSystemId 1001\" -> 0"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildSolarSystemBasicInfoReq solar system 1001 -> 0, occupied by guild 1"));
                Assert.Contains(run.ServerLog, line => line.Contains("GuildBuildingDeployUpgradeReq solar system 1001 building 1 -> 0, deploying to level 1 "));
                Assert.Contains(run.ServerLog, line => line.Contains("GuildBuildingDeployUpgradeReq solar system 1001 building 1 -> 0, deploying to level 2 "));
                Assert.DoesNotContain(run.ServerLog, line => line.Contains("GuildBuildingDeployUpgradeReq solar system 1001 building 3"));
            }
            Assert.Contains("军团仓库中没有部署所需的物品", tips);
            Assert.Contains("BuildingInfoGroup/BuildingLevelText: 等级2", Shown());

            // The recycle screen opens from the row's buttons; its Confirm recycles the headquarters,
            // which the row shows until the recycle ends.
            var recycleTexts = run.CollectTexts("DetailContent");
            var rowTexts = run.CollectTexts("BuildingInfoGroup");
            Assert.True(run.RunThroughJob(99, out pending, "guild-recycle.input"), pending);
            Assert.Contains("军团总部  等级2", recycleTexts);
            Assert.Contains("回收中", rowTexts);
            lock (run.ServerLog)
            {
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildBuildingRecycleReq solar system 1001 building 1 -> 0"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildSolarSystemBuildingInfoReq solar system 1001 -> 0, 0 buildings"));
            }
            Assert.DoesNotContain("BuildingInfoGroup/BuildingLevelText: 等级2", Shown());
            Assert.Equal(new[] { "GuildBuildingForMember: RecycleButton UpgradeButton JumpToButton DetailInfoButton" }, rows);
        }

        /// <summary>
        /// The building rows' button states and the buttons each showed ("GuildBuildingForMember:
        /// RecycleButton ..."), as the run goes.
        /// </summary>
        internal static HashSet<string> RowButtons(StationInputRun run)
        {
            var rows = new HashSet<string>();
            run.OnFrame += () =>
            {
                foreach (var row in UnityEngine.Object.FindObjectsOfType<GuildBuildingItemButtonGroupUIController>())
                {
                    var state = row.GuildBuildingItemButtonGroupStateCtrl.GetCurrentUIState();
                    if (state != null)
                    {
                        rows.Add(state.StateName + ": " + string.Join(" ", row.transform.Cast<Transform>().Where(b => b.gameObject.activeSelf).Select(b => b.name)));
                    }
                }
            };
            return rows;
        }

        private static string[] Shown()
        {
            return Array.ConvertAll(GameObject.Find("SceneRoot").GetComponentsInChildren<Text>(), text => text.transform.parent.name + "/" + text.name + ": " + text.text);
        }
    }
}
