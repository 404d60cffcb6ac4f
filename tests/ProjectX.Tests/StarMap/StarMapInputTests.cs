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

namespace ProjectX.Tests.StarMap
{
    /// <summary>
    /// README's star map run: UnityHost with --input UnityHost/starmap.input, frame by frame, from
    /// the login screen through the menu's star map button into the maps.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class StarMapInputTests : IDisposable
    {
        private readonly GameServerHost m_server;
        private readonly List<string> m_serverLog = new List<string>();

        public StarMapInputTests()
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

        private static int MapSolarSystemId(UITaskBase task)
        {
            var intent = task == null ? null : task.CurrentIntent as UIIntentCustom;
            return intent == null ? 0 : intent.GetStructParam<int>("SolarSystemId");
        }

        [Fact]
        public void TheStarMapInputOpensTheSolarSystemAndStarfieldMapsInTurn()
        {
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "starmap.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "starmap.input"));
            var launcher = new GameObject("ProjectXGameLauncher");
            launcher.AddComponent(typeof(ProjectXGameLauncher));

            UITaskBase solarSystemMap = null;
            UITaskBase starfieldMap = null;
            int firstSolarSystemId = 0;
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < 180 && !(input.Done && MapSolarSystemId(solarSystemMap) == 25002 && solarSystemMap.State == Task.TaskState.Running))
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
                solarSystemMap = UIManager.Instance?.FindUITaskWithName(StarMapForSolarSystemUITask.TaskName);
                starfieldMap = UIManager.Instance?.FindUITaskWithName(StarMapForStarfieldUITask.TaskName) ?? starfieldMap;
                if (firstSolarSystemId == 0)
                {
                    firstSolarSystemId = MapSolarSystemId(solarSystemMap);
                }
            }

            Assert.True(input.Done, input.Pending);
            // The menu's star map opened on the current solar system (Alpha, station 1's) ...
            Assert.Equal(1001, firstSolarSystemId);
            // ... its back button went up to the starfield map, whose point for Delta (another
            // starfield) opened Delta's solar system map.
            Assert.IsType<StarMapForStarfieldUITask>(starfieldMap);
            Assert.Equal(Task.TaskState.Paused, starfieldMap.State);
            Assert.Equal(25002, MapSolarSystemId(solarSystemMap));
            Assert.Equal(Task.TaskState.Running, solarSystemMap.State);
            Assert.Equal(Task.TaskState.Running, UIManager.Instance.FindUITaskWithName(StarMapManagerUITask.TaskName).State);
            lock (m_serverLog)
            {
                Assert.Contains(m_serverLog, line => line.Contains("StarMapGuildOccupyInfoReq starfield 25001 -> 0"));
            }
        }
    }
}
