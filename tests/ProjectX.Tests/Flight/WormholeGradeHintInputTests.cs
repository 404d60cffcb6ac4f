using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using GameServer;
using ProjectX.Tests.Start;
using UnityEngine;
using Xunit;

namespace ProjectX.Tests.Flight
{
    /// <summary>
    /// README's wormhole grade hint run: UnityHost with --input UnityHost/flight-wormhole-grade.input,
    /// frame by frame, from the login screen through the star map's wormhole brush to Alpha's and
    /// Beta's wormhole rows, named by their star groups' entry scene; Beta's row's Jump
    /// asks the level-1 character first (WormholeGradeHintBoxUITask, Beta's star group recommends
    /// level 2) and, continued, opens the strike screen; the box closes at its Return and at its
    /// Continue (the input's gone lines waited).
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class WormholeGradeHintInputTests : IDisposable
    {
        private readonly GameServerHost m_server;
        private readonly List<string> m_serverLog = new List<string>();

        public WormholeGradeHintInputTests()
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
        public void TheWormholeRowsJumpBelowTheRecommendedLevelAsksFirstAndContinuedOpensTheStrikeScreen()
        {
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "flight-wormhole-grade.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "flight-wormhole-grade.input"));
            UnityHost.Program.OpenGameScene();

            var hintTexts = new HashSet<string>();
            var wormholeRowNames = new Dictionary<int, string>();
            bool strikeScreen = false;
            // 60 frames a second, as UnityHost paces them: a frame sleeps only what is left of its
            // sixtieth of a second.
            var frameTime = TimeSpan.FromSeconds(1.0 / 60);
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < FullStartCaps.WormholeGradeHint && !(input.Done && strikeScreen))
            {
                var start = clock.Elapsed;
                input.Step();
                EngineLoop.RunFrame();
                var left = frameTime - (clock.Elapsed - start);
                if (left > TimeSpan.Zero)
                {
                    System.Threading.Thread.Sleep(left);
                }
                var hint = UIManager.Instance?.FindUITaskWithName(WormholeGradeHintBoxUITask.TaskName);
                if (hint != null && hint.State == Task.TaskState.Running)
                {
                    var text = GameObject.Find("SceneRoot/UIRoot/WormholeGradeHintBoxUILayer/WormholeGradeHintBoxUIPrefab/TextGroup/Text2");
                    hintTexts.Add(text != null ? text.GetComponent<UnityEngine.UI.Text>().text : null);
                }
                var map = UIManager.Instance?.FindUITaskWithName(StarMapForSolarSystemUITask.TaskName);
                if (map != null && map.State == Task.TaskState.Running && map.CurrentIntent is UIIntentCustom intent)
                {
                    foreach (var row in UnityEngine.Object.FindObjectsOfType<WormholeMenuItemUIController>())
                    {
                        wormholeRowNames[intent.GetStructParam<int>("SolarSystemId")] = row.m_wormholeNameText.text;
                    }
                }
                var strike = UIManager.Instance?.FindUITaskWithName("ShipStrikeUITask");
                strikeScreen = strike != null && strike.State == Task.TaskState.Running;
            }

            string log;
            lock (m_serverLog)
            {
                log = string.Join("\n", m_serverLog.FindAll(line => line.Contains("Req")));
            }
            Assert.True(input.Done, input.Pending + "\n" + log);
            // The brush's request gave Alpha's and Beta's gates their star groups; the hint names
            // Beta's recommended level; neither the hint's Return nor its Continue sent a leave.
            Assert.Contains("StarFieldInfectInfoReq starfield 1 -> 0 infected solar systems", log);
            Assert.Contains("StarFieldWormholeGateInfoReq starfield 1: 2 wormhole gates", log);
            Assert.Equal(new[] { "推荐等级：2" }, hintTexts);
            // Alpha's and Beta's wormhole rows: each star group's entry system (Gamma, Delta) is at
            // difficulty 0, whose wormhole star gate scene is the wormhole gate's (虫洞之门).
            Assert.Equal("虫洞之门", wormholeRowNames[1001]);
            Assert.Equal("虫洞之门", wormholeRowNames[1002]);
            Assert.True(strikeScreen);
            Assert.DoesNotContain("SpaceStationLeaveForCelestialReq", log);
        }
    }
}
