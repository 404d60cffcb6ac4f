using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Hangar
{
    /// <summary>
    /// README's current ship run (job 2): UnityHost with --input UnityHost/hangar-current.input, frame
    /// by frame: a second ship unpacked in the hangar takes cargo, strikes out from the strike
    /// screen's list and docks again; the station's prepare unloads its cargo and reloads it.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class HangarCurrentShipInputTests
    {
        [Fact]
        public void TheSecondShipStrikesOutFromTheStrikeListAndIsReloadedAsTheCurrentShipAfterTheDock()
        {
            using (var run = new StationInputRun("hangar-current.input"))
            {
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                // The input has no job marks: the whole of it (about 110 s here).
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                lock (run.ServerLog)
                {
                    // The starter ship was reloaded at the login; the unpacked one (hangar 1, the instance
                    // of its unpacked store item, as the client numbers it) left and came back as the
                    // current ship, with its cargo and a railgun.
                    Assert.Contains(run.ServerLog, line => line.Contains("AutoReloadAmmoReq hangar 0 -> 0"));
                    Assert.Contains(run.ServerLog, line => line.Contains("SpaceStationLeaveForCelestialReq ship 4 from station 1 -> 0"));
                    Assert.Contains(run.ServerLog, line => line.Contains("ship 4 docked at station 1"));
                    Assert.Contains(run.ServerLog, line => line.Contains("HangarShipTransformItemToForStationEnterReq hangar 1 -> 0, 1 cargo items to the store"));
                    // Its railgun held 4 of 10 rounds and the item store 20: the dock's reload loads
                    // the 6 on the server too, as the client's ack does.
                    Assert.Contains(run.ServerLog, line => line.Contains("AutoReloadAmmoReq hangar 1 -> 0, ammo added [6,0,0]"));
                }
                Assert.Contains("卸载成功", tips);
            }
        }
    }
}
