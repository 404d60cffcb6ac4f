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
        public void TheGuildFleetInputCreatesAFleetFromTheFleetTabAndListsIt()
        {
            // README's run: UnityHost with --input UnityHost/guild-fleet.input (guild.input's
            // founding, the member list, then the fleet tab's create row names and creates a fleet,
            // and the tab opened again lists it).
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "guild-fleet.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "guild-fleet.input"));
            var launcher = new GameObject("ProjectXGameLauncher");
            launcher.AddComponent(typeof(ProjectXGameLauncher));

            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < 150 && !input.Done)
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
            }

            Assert.True(input.Done, input.Pending);
            lock (m_serverLog)
            {
                Assert.Contains(m_serverLog, line => line.EndsWith("GuildFleetListSimpleInfoReq -> 0, 0 fleets"));
                Assert.Contains(m_serverLog, line => line.EndsWith("GuildFleetCreateReq \"Vanguard\" -> 0, fleet 1"));
                Assert.Contains(m_serverLog, line => line.EndsWith("GuildFleetListSimpleInfoReq -> 0, 1 fleets"));
            }
            var shown = Array.ConvertAll(GameObject.Find("SceneRoot").GetComponentsInChildren<Text>(true), text => text.transform.parent.name + "/" + text.name + ": " + text.text);
            Assert.Contains("ShipTroopsItemUIPrefab(Clone)/FleetNameText: Vanguard", shown);
        }
    }
}
