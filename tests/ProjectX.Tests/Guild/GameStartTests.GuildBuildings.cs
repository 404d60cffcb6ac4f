using System;
using EllaLio.ProjectX.Static;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ProjectX.Tests.Start
{
    public partial class GameStartTests
    {
        [Fact]
        public void TheGuildBuildingsInputDeploysAndUpgradesTheHeadquartersOfAHeldSystem()
        {
            // README's run: UnityHost with --input UnityHost/guild-buildings.input (a guild founded,
            // Alpha and two deploy modules from the GM panel, the guild star map's headquarters
            // deployed and upgraded, the factory without its module refused by the client).
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "guild-buildings.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "guild-buildings.input"));
            var launcher = new GameObject("ProjectXGameLauncher");
            launcher.AddComponent(typeof(ProjectXGameLauncher));

            var tips = new System.Collections.Generic.HashSet<string>();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < 480 && !input.Done)
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
                foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
                {
                    if (text.transform.parent != null && text.transform.parent.name == "TipWindowTextItem(Clone)")
                    {
                        tips.Add(text.text);
                    }
                }
            }

            Assert.True(input.Done, input.Pending);
            lock (m_serverLog)
            {
                Assert.Contains(m_serverLog, line => line.EndsWith("GMClientProtocolReq \"GMGUILDOCCUPY SolarSystemId 1001\" -> 0"));
                Assert.Contains(m_serverLog, line => line.EndsWith("GuildSolarSystemBasicInfoReq solar system 1001 -> 0, occupied by guild 1"));
                Assert.Contains(m_serverLog, line => line.Contains("GuildBuildingDeployUpgradeReq solar system 1001 building 1 -> 0, deploying to level 1 "));
                Assert.Contains(m_serverLog, line => line.Contains("GuildBuildingDeployUpgradeReq solar system 1001 building 1 -> 0, deploying to level 2 "));
                Assert.DoesNotContain(m_serverLog, line => line.Contains("GuildBuildingDeployUpgradeReq solar system 1001 building 3"));
            }
            Assert.Contains("军团仓库中没有部署所需的物品", tips);
            var shown = Array.ConvertAll(GameObject.Find("SceneRoot").GetComponentsInChildren<Text>(), text => text.transform.parent.name + "/" + text.name + ": " + text.text);
            Assert.Contains("BuildingInfoGroup/BuildingLevelText: 等级2", shown);
        }
    }
}
