/*
 * Drives the game frame by frame from an input script against a game server started for the test,
 * then checks the server's log and what the client showed. The constructor ends any running game
 * manager and starts the server with a sink that stores each log line; Dispose stops the client's
 * tasks, broadcasts the quit and stops the server. Each frame the loop steps the script, runs one
 * engine frame, then samples the UI tasks, the player context and the tip texts. The confirm box
 * and jump flags latch once set, while arrival is recomputed every frame and, with the script's
 * end, stops the loop.
 */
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
    /// README's wormhole run: UnityHost with --input UnityHost/flight-wormhole.input, frame by
    /// frame, from the login screen through the undock to Alpha's wormhole gate keeper (the normal
    /// attack on it, a friend, heads for it with its tip, StringTable 587; then a jump), its
    /// investigate button, the teleport confirm box and the ship's arrival in Gamma, where the ship
    /// the screen shows is the one that came out there and a star gate's Jump moves it.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class WormholeInputTests : IDisposable
    {
        /// <summary>
        /// Its log lines land in m_serverLog under a lock, which every read below also takes.
        /// </summary>
        private readonly GameServerHost m_server;
        private readonly List<string> m_serverLog = new List<string>();

        public WormholeInputTests()
        {
            // Ends a game left over by an earlier test before this test's server starts; with no
            // instance it does nothing.
            EllaLio.ZendaNex.Runtime.GameManager.Instance?.OnApplicationQuit();
            m_server = new GameServerHost(new ServerSettings(), line => { lock (m_serverLog) { m_serverLog.Add(line); } });
            m_server.Start();
        }

        public void Dispose()
        {
            // The client side is stopped and quit before the server it talks to goes down.
            TaskManager.Instance.StopAllTasks();
            EngineLoop.Broadcast("OnApplicationQuit");
            m_server.Stop();
        }

        [Fact]
        public void TheWormholeGateKeepersTeleportTakesTheShipIntoTheGatesDestination()
        {
            // Walks up from the test binary's folder until one holds
            // UnityHost/flight-wormhole.input.
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "flight-wormhole.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "flight-wormhole.input"));
            UnityHost.Program.OpenGameScene();

            // confirmBoxShown and shownShipJumps only ever turn on; arrived can turn off again.
            bool confirmBoxShown = false, arrived = false, shownShipJumps = false;
            var tips = new HashSet<string>();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            // Runs until the FullStartCaps.Wormhole cap in seconds, or until the script is done
            // and the ship has arrived.
            while (clock.Elapsed.TotalSeconds < FullStartCaps.Wormhole && !(input.Done && arrived))
            {
                input.Step();
                EngineLoop.RunFrame();
                // A fixed 16 ms after each frame gives roughly 60 frames a second plus the frame's
                // own cost.
                System.Threading.Thread.Sleep(16);
                var box = UIManager.Instance?.FindUITaskWithName(WormholeTeleportConfirmInfoUITask.TaskName);
                // The OR keeps the flag set after the box has closed.
                confirmBoxShown |= box != null && box.State == Task.TaskState.Running;
                var ctx = EllaLio.ZendaNex.Runtime.GameManager.Instance?.PlayerContext as EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext;
                var screen = UIManager.Instance?.FindUITaskWithName("SolarSystemUITask");
                // Arrival needs the solar system screen running, an own ship, and system 25001,
                // the gate's destination named in the log line checked below.
                arrived = screen != null && screen.State == Task.TaskState.Running && ctx != null && ctx.SelfShip != null && ctx.CurrSolarSystemId == 25001;
                if (arrived)
                {
                    foreach (var shown in UnityEngine.Object.FindObjectsOfType<EllaLio.ProjectX.Runtime.SolarSystem.SelfSpaceShipController>())
                    {
                        // Counts only when the controller on screen wraps the context's own ship
                        // object and that ship is preparing or in a jump.
                        shownShipJumps |= shown.ClientSpaceObject == ctx.SelfShip && (ctx.SelfShip.IsInJumpPrepare() || ctx.SelfShip.IsInJumping());
                    }
                }
                foreach (var text in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>())
                {
                    // Only texts whose parent is a cloned tip window item are tips.
                    if (text.transform.parent != null && text.transform.parent.name == "TipWindowTextItem(Clone)")
                    {
                        tips.Add(text.text);
                    }
                }
            }

            string flightLog;
            lock (m_serverLog)
            {
                // Only request and completion lines are kept, as the failure message when the
                // script did not finish.
                flightLog = string.Join("\n", m_serverLog.FindAll(line => line.Contains("Req") || line.Contains("complete")));
            }
            Assert.True(input.Done, input.Pending + "\n" + flightLog);
            Assert.True(confirmBoxShown);
            Assert.True(arrived);
            Assert.True(shownShipJumps);
            Assert.Contains("该目标不可攻击", tips);
            lock (m_serverLog)
            {
                // The approach to target 8 was accepted by the server.
                Assert.Contains(m_serverLog, line => line.Contains("ShipMoveCmdReq MoveCloseToTarget target 8 -> taken"));
                // The keeper's teleport was offered within its range, and confirmed.
                Assert.EndsWith("-> NoError", Assert.Single(m_serverLog.FindAll(line => line.Contains("NpcShipInteractionReq"))));
                // The jump must come after the teleport, so the search below starts at this index.
                var through = m_serverLog.FindIndex(line => line.Contains("through the wormhole gate from solar system 1001 to 25001"));
                Assert.True(through >= 0);
                // In Gamma the gate's Jump is taken.
                Assert.Contains(m_serverLog.GetRange(through, m_serverLog.Count - through), line => line.Contains("ShipMoveCmdReq JumpToLocation") && line.Contains("-> taken"));
            }
        }
    }
}
