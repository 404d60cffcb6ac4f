using System;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Flight
{
    /// <summary>
    /// README's wormhole strike run: UnityHost with --input UnityHost/flight-wormhole-strike.input,
    /// frame by frame: Beta's wormhole row, the grade hint box (its Return sends nothing) and its
    /// Continue, and the strike screen's Strike, which takes the ship over the star gate to Beta and
    /// up to Beta's wormhole gate.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class WormholeStrikeInputTests
    {
        [Fact]
        public void TheWormholeBoxsStrikeTakesTheShipToTheWormholeGateOfBeta()
        {
            using (var run = new StationInputRun("flight-wormhole-strike.input"))
            {
                // The nearest the server's ship came to Beta's wormhole gate (its keeper's place).
                var nearest = double.MaxValue;
                var character = (GameServer.PlayerCharacter)null;
                run.OnFrame += () =>
                {
                    character = character ?? run.Server.Store.FindCharacter("player");
                    var ship = character != null && character.IsInSpace && character.SolarSystemId == 1002 ? character.SpaceShip : null;
                    if (ship != null)
                    {
                        var gate = run.Server.Store.GetFlightGalaxy(DateTime.Now, line => { }).GetSolarSystem(1002).GlobalScenes.Find(scene => scene.HasWormholeGate).Location;
                        nearest = Math.Min(nearest, (ship.Location - new Dest.Math.Vector3D(gate.X, gate.Y, gate.Z)).magnitude);
                    }
                };
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                lock (run.ServerLog)
                {
                    // One leave, after the hint's Continue; the route over Alpha's gate, then the jump.
                    Assert.Single(run.ServerLog, line => line.Contains("SpaceStationLeaveForCelestialReq"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("SpaceStationLeaveForCelestialReq ship 1 from station 1 -> 0"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("route 1001 -> 1002"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("through the star gate from solar system 1001 to 1002"));
                    Assert.Contains(run.ServerLog, line => line.Contains("route: to the wormhole gate (scene ") && line.EndsWith(" of solar system 1002 -> taken"));
                }
                // Within the keeper's interaction range, where its investigate button offers the gate.
                Assert.True(nearest <= GameServer.ClientSession.WormholeGateInteractionRange, "nearest " + nearest);
            }
        }
    }
}
