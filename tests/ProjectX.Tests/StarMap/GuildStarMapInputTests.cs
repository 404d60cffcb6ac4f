using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using GameServer;
using ProjectX.Tests.Start;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

namespace ProjectX.Tests.StarMap
{
    /// <summary>
    /// README's guild star map run: UnityHost with --input UnityHost/starmap-guild.input, frame by
    /// frame, from the login screen through a guild's founding to the mother ship's guild galaxy
    /// panel and the guild star map.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class GuildStarMapInputTests : IDisposable
    {
        private readonly GameServerHost m_server;
        private readonly List<string> m_serverLog = new List<string>();

        public GuildStarMapInputTests()
        {
            EllaLio.ZendaNex.Runtime.GameManager.Instance?.OnApplicationQuit();
            m_server = new GameServerHost(new ServerSettings(), line => { lock (m_serverLog) { m_serverLog.Add(line); } });
            m_server.Start();
        }

        public void Dispose()
        {
            TaskManager.Instance.StopAllTasks();
            EngineLoop.Broadcast("OnApplicationQuit");
            m_server.Stop();
        }

        [Fact]
        public void TheGuildStarMapShowsTheOccupancyTheServerSendsAndRefusesASwitchWithNoSolarSystemHeld()
        {
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "starmap-guild.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "starmap-guild.input"));
            var launcher = new GameObject("ProjectXGameLauncher");
            launcher.AddComponent(typeof(ProjectXGameLauncher));

            var tips = new HashSet<string>();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < 230 && !input.Done)
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
                foreach (var text in Object.FindObjectsOfType<Text>())
                {
                    if (text.transform.parent != null && text.transform.parent.name == "TipWindowTextItem(Clone)")
                    {
                        tips.Add(text.text);
                    }
                }
            }

            Assert.True(input.Done, input.Pending);
            // The guild map runs on the guild's solar system (its office, Alpha), held by no guild,
            // and counts no solar system of the guild's.
            var map = UIManager.Instance.FindUITaskWithName(StarMapForGuildUITask.TaskName) as StarMapForGuildUITask;
            Assert.NotNull(map);
            Assert.Equal(Task.TaskState.Running, map.State);
            Assert.Equal(1001, map.SolarSystemID);
            var shown = Array.ConvertAll(GameObject.Find("SceneRoot").GetComponentsInChildren<Text>(true), text => text.transform.parent.name + "/" + text.name + ": " + text.text);
            Assert.Contains("SolarSystemInfoPanel/SolarSystemNameText: 阿尔法", shown);
            Assert.Contains("SolarSystemInfoPanel/OccupyGuildNameText: ", shown);
            Assert.Contains("SwitchSolarSystemButton/CountText: 0", shown);
            // The mistakes: the switch with no solar system held, and the guild building tab of a
            // solar system without guild buildings, each refused with its tip.
            Assert.Contains("军团没有占领星系", tips);
            Assert.Contains("该星系没有军团建筑", tips);
            lock (m_serverLog)
            {
                Assert.Contains(m_serverLog, line => line.Contains("GuildCreateReq \"Star Wardens\" [STAR]") && line.Contains("-> 0, guild"));
                Assert.Contains(m_serverLog, line => line.EndsWith("GuildOccupiedSolarSystemInfoReq -> 0, 0 occupied solar systems"));
                Assert.Contains(m_serverLog, line => line.EndsWith("SolarSystemLostReportListGetReq -> 0, 0 reports"));
                Assert.Contains(m_serverLog, line => line.EndsWith("GuildSolarSystemBuildingInfoReq solar system 1001 -> 0, 0 buildings"));
                // The map asked once for Alpha's occupier; the refused taps sent nothing.
                Assert.Single(m_serverLog, line => line.EndsWith("GuildSolarSystemBasicInfoReq solar system 1001 -> 0, occupied by guild 0"));
            }
        }
    }
}
