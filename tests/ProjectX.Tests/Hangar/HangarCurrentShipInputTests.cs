using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Static;
using GameServer;
using ProjectX.Tests.Start;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace ProjectX.Tests.Hangar
{
    /// <summary>
    /// README's current ship run (job 2): UnityHost with --input UnityHost/hangar-current.input, frame
    /// by frame: a second ship unpacked in the hangar takes cargo, strikes out from the strike
    /// screen's list and docks again; the station's prepare unloads its cargo and reloads it.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class HangarCurrentShipInputTests : IDisposable
    {
        private readonly GameServerHost m_server;
        private readonly List<string> m_serverLog = new List<string>();

        public HangarCurrentShipInputTests()
        {
            EllaLio.ZendaNex.Runtime.GameManager.Instance?.OnApplicationQuit();
            m_server = new GameServerHost(new ServerSettings(), line => { lock (m_serverLog) { m_serverLog.Add(line); } });
            m_server.Start();
        }

        public void Dispose()
        {
            EllaLio.ZendaNex.Runtime.TaskNs.TaskManager.Instance.StopAllTasks();
            EngineLoop.Broadcast("OnApplicationQuit");
            m_server.Stop();
        }

        private bool ServerLogHas(string text)
        {
            lock (m_serverLog)
            {
                return m_serverLog.Exists(line => line.Contains(text));
            }
        }

        [Fact]
        public void TheSecondShipStrikesOutFromTheStrikeListAndIsReloadedAsTheCurrentShipAfterTheDock()
        {
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "hangar-current.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "hangar-current.input"));
            var launcher = new GameObject("ProjectXGameLauncher");
            launcher.AddComponent(typeof(ProjectXGameLauncher));

            var tips = new HashSet<string>();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            // The input takes about 100 s here (2.5 times that on a slower machine).
            while (clock.Elapsed.TotalSeconds < 250 && !input.Done)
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
            lock (m_serverLog)
            {
                // The starter ship was reloaded at the login; the unpacked one (hangar 1, the instance
                // of its unpacked store item, as the client numbers it) left and came back as the
                // current ship, with its cargo.
                Assert.Contains(m_serverLog, line => line.Contains("AutoReloadAmmoReq hangar 0 -> 0"));
                Assert.Contains(m_serverLog, line => line.Contains("SpaceStationLeaveForCelestialReq ship 4 from station 1 -> 0"));
                Assert.Contains(m_serverLog, line => line.Contains("ship 4 docked at station 1"));
                Assert.Contains(m_serverLog, line => line.Contains("HangarShipTransformItemToForStationEnterReq hangar 1 -> 0, 1 cargo items to the store"));
                Assert.Contains(m_serverLog, line => line.Contains("AutoReloadAmmoReq hangar 1 -> 0"));
            }
            Assert.Contains("卸载成功", tips);
        }
    }
}
