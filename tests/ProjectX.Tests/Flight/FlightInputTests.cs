using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Runtime.SolarSystem;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using GameServer;
using ProjectX.Tests.Start;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

namespace ProjectX.Tests.Flight
{
    /// <summary>
    /// README's flight run: UnityHost with --input UnityHost/flight.input, frame by frame, from the
    /// login screen through the station's exit and the strike screen into the solar system screen,
    /// then the jump to the star gate chosen in the target list.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class FlightInputTests : IDisposable
    {
        private readonly GameServerHost m_server;
        private readonly List<string> m_serverLog = new List<string>();

        public FlightInputTests()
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
        public void TheFlightInputUndocksIntoTheSolarSystemScreen()
        {
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "flight.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "flight.input"));
            var launcher = new GameObject("ProjectXGameLauncher");
            launcher.AddComponent(typeof(ProjectXGameLauncher));

            UITaskBase screen = null;
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < 240 && !(input.Done && screen != null && Object.FindObjectOfType<SolarSystemHUDLayerController>() != null))
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
                screen = UIManager.Instance?.FindUITaskWithName("SolarSystemUITask");
            }

            Assert.True(input.Done, input.Pending);
            Assert.IsType<SolarSystemUITask>(screen);
            Assert.Equal(Task.TaskState.Running, screen.State);
            // The solar system's scene layers were loaded and pushed: celestial, ship and HUD.
            Assert.NotNull(Object.FindObjectOfType<SolarSystemCelestialLayerController>());
            Assert.NotNull(Object.FindObjectOfType<SolarSystemShipLayerController>());
            Assert.NotNull(Object.FindObjectOfType<SolarSystemHUDLayerController>());
            // The own ship carries the warp tunnel and space dust its move state updates drive.
            var selfShip = Object.FindObjectOfType<SelfSpaceShipController>();
            Assert.NotNull(selfShip);
            Assert.NotNull(selfShip.transform.Find("JumpingTunnelObj").GetComponent<JumpingTunnelController>());
            Assert.NotNull(selfShip.transform.Find("SpaceDustObj").GetComponent<SpaceDustController>());
            lock (m_serverLog)
            {
                Assert.Contains(m_serverLog, line => line.Contains("SpaceStationLeaveForCelestialReq"));
                // The Jump button's order, taken by the server's simulation of the ship.
                Assert.Contains(m_serverLog, line => line.Contains("ShipMoveCmdReq JumpToLocation") && line.Contains("taken"));
            }
            // The server's move state reached the client's own ship, which prepares its jump too;
            // the second Jump was refused there and sent nothing more.
            var selfShip2 = ((EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext)EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext).SelfShip;
            Assert.True(selfShip2.GetLBSpaceObject().IsInJumpPrepare() || selfShip2.GetLBSpaceObject().IsInJumping());
            lock (m_serverLog)
            {
                Assert.Single(m_serverLog.FindAll(line => line.Contains("ShipMoveCmdReq")));
            }
        }
    }
}
