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
    /// then the jump to the star gate chosen in the target list, through the gate into Beta and
    /// the dock at Beta's station, whose station screen comes back; there the hangar's return box
    /// (MsgBoxForEnterStationUITask) takes the ship back to the base, Alpha's station.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class FlightInputTests : IDisposable
    {
        private readonly GameServerHost m_server;
        private readonly List<string> m_serverLog = new List<string>();
        private readonly List<string> m_logs = new List<string>();

        public FlightInputTests()
        {
            EllaLio.ZendaNex.Runtime.GameManager.Instance?.OnApplicationQuit();
            m_server = new GameServerHost(new ServerSettings(), line => { lock (m_serverLog) { m_serverLog.Add(line); } });
            m_server.Start();
            Debug.LogWritten += OnLogWritten;
        }

        private void OnLogWritten(LogType type, string text)
        {
            lock (m_logs)
            {
                m_logs.Add(text);
            }
        }

        public void Dispose()
        {
            Debug.LogWritten -= OnLogWritten;
            TaskManager.Instance.StopAllTasks();
            EngineLoop.Broadcast("OnApplicationQuit");
            m_server.Stop();
        }

        [Fact]
        public void TheFlightInputUndocksJumpsThroughTheStarGateAndDocksInBeta()
        {
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "flight.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "flight.input"));
            UnityHost.Program.OpenGameScene();

            // The undock is checked where the solar system screen first stands; the run goes on to the dock.
            bool undocked = false, preparedOnClient = false, jumpedOnClient = false, docked = false, returnBox = false;
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < FullStartCaps.Flight && !(input.Done && docked))
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
                var screen = UIManager.Instance?.FindUITaskWithName("SolarSystemUITask");
                if (!undocked && screen != null && screen.State == Task.TaskState.Running && Object.FindObjectOfType<SolarSystemHUDLayerController>() != null)
                {
                    undocked = true;
                    // The solar system's scene layers were loaded and pushed: celestial, ship and HUD.
                    Assert.NotNull(Object.FindObjectOfType<SolarSystemCelestialLayerController>());
                    Assert.NotNull(Object.FindObjectOfType<SolarSystemShipLayerController>());
                    // The own ship carries the warp tunnel and space dust its move state updates drive.
                    var selfShip = Object.FindObjectOfType<SelfSpaceShipController>();
                    Assert.NotNull(selfShip);
                    Assert.NotNull(selfShip.transform.Find("JumpingTunnelObj").GetComponent<JumpingTunnelController>());
                    Assert.NotNull(selfShip.transform.Find("SpaceDustObj").GetComponent<SpaceDustController>());
                }
                var ctx = EllaLio.ZendaNex.Runtime.GameManager.Instance?.PlayerContext as EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext;
                var box = UIManager.Instance?.FindUITaskWithName(MsgBoxForEnterStationUITask.TaskName);
                returnBox |= box != null && box.State == Task.TaskState.Running;
                // The server's move state reached the client's own ship, which prepares the jump too.
                preparedOnClient |= ctx != null && ctx.SelfShip != null && ctx.SelfShip.GetLBSpaceObject().IsInJumpPrepare();
                // The server's jump start (the StartJumping sync event) took it on into the jump.
                jumpedOnClient |= ctx != null && ctx.SelfShip != null && ctx.SelfShip.IsInJumping();
                lock (m_serverLog)
                {
                    docked = m_serverLog.Exists(line => line.Contains("docked at station 1 in solar system 1001")) && !ctx.GetLBCharacter().IsInSpace();
                }
            }

            // The strike screen opened without the trade loading panel (the input's gone line).
            Assert.True(input.Done, input.Pending);
            Assert.True(undocked);
            Assert.True(preparedOnClient);
            Assert.True(jumpedOnClient);
            lock (m_serverLog)
            {
                Assert.Contains(m_serverLog, line => line.Contains("SpaceStationLeaveForCelestialReq"));
                // Move: the Jump button's order, taken by the server's simulation, ends at the gate.
                Assert.Contains(m_serverLog, line => line.Contains("ShipMoveCmdReq JumpToLocation") && line.Contains("taken"));
                Assert.Contains(m_serverLog, line => line.Contains("move JumpToLocation complete"));
                // Mistakes: the second Jump while the jump was prepared and the Teleport while the
                // ship jumped were refused by the client: one jump order, and the next request is
                // the gate's.
                var requests = m_serverLog.FindAll(line => line.Contains("ShipMoveCmdReq") || line.Contains("ShipNavigationCmdReq"));
                Assert.Equal(3, requests.Count);
                // Star gate: the ship went into the gate (flown in from within 10 km, else the route
                // into Beta: a jump, then in) and came out in Beta.
                Assert.True(requests[1].Contains("ShipMoveCmdReq MoveToUseStarGate target 10015 -> taken") || requests[1].Contains("ShipNavigationCmdReq SolarSystem solar system 1002 id 0 -> 0"), requests[1]);
                Assert.Contains(m_serverLog, line => line.Contains("through the star gate from solar system 1001 to 1002"));
                // Dock: navigated to Beta's station and docked there.
                Assert.Contains("ShipNavigationCmdReq EnterSpaceStation solar system 1002 id 21001 -> 0", requests[2]);
                Assert.Contains(m_serverLog, line => line.Contains("docked at station 21001 in solar system 1002"));
                // Back to the base: away from it the hangar's template button opened the return
                // box, whose Confirm left Beta's station for Alpha's, over the star gate, and
                // docked there.
                Assert.Contains(m_serverLog, line => line.Contains("SpaceStationLeaveForCelestialReq ship 1 from station 21001 -> 0"));
                Assert.Contains(m_serverLog, line => line.Contains("route 1002 -> 1001"));
                Assert.Contains(m_serverLog, line => line.Contains("route: to station 1 of solar system 1001 -> taken"));
                // At the base the ship's cargo went into the mother ship's store.
                Assert.Contains(m_serverLog, line => line.Contains("HangarShipTransformItemToForStationEnterReq hangar 0 -> 0"));
            }
            Assert.True(returnBox);
            // The space HUD (target list, tags, selected target panel, buttons) has the states its
            // controllers set.
            lock (m_logs)
            {
                Assert.DoesNotContain(m_logs, line => line.Contains("has no state"));
            }
            // The client has left space for the base's station, and the station screen stands
            // again (the input's last line showed its arrival info).
            var playerCtx = (EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext)EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext;
            Assert.Equal(1, playerCtx.GetLBCharacter().GetSpaceStationId());
            Assert.True(playerCtx.GetLBCharacter().IsStayWithMotherShip());
            Assert.Equal(Task.TaskState.Running, UIManager.Instance.FindUITaskWithName("SpaceStationUITask").State);
        }
    }
}
