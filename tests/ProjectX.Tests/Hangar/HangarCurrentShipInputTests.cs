using System;
using System.Linq;
using EllaLio.ProjectX.Runtime.UI;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Hangar
{
    /// <summary>
    /// README's current ship run: UnityHost with --input UnityHost/hangar-current.input, frame
    /// by frame: a second ship unpacked in the hangar takes cargo, strikes out from the strike
    /// screen's list and docks again; the station's prepare unloads its cargo and reloads it.
    /// A round discarded from its cargo in space leaves the client's hold as the
    /// server's, so the dock's reload shows the server's clip (8/10); a new login
    /// (hangar-relogin.input) shows the clip the server holds and loads a round onto it.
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
                var clips = run.CollectTexts("ProgressBar");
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
                    Assert.Contains(run.ServerLog, line => line.Contains("HangarShipTransformItemToForStationEnterReq hangar 1 -> 0, 2 cargo items to the store"));
                    // Its railgun held 4 of 10 rounds, its cargo 3 (one discarded in space) and the
                    // item store 2: the dock's reload loads the 4 held on both sides.
                    Assert.Contains(run.ServerLog, line => line.Contains("InSpaceShipSingleItemRemoveReq item 3/300101 x1 -> 0, 2 left in the cargo"));
                    Assert.Contains(run.ServerLog, line => line.Contains("AutoReloadAmmoReq hangar 1 -> 0, ammo added [4,0,0]"));
                }
                Assert.Contains("卸载成功", tips);
                Assert.Contains("8/10", clips);
                Assert.DoesNotContain("9/10", clips);
                // A new login: the hangar notice carries the clip, and the reload button loads the
                // round the GM panel gave onto it.
                var relogin = run.CollectTexts("ProgressBar");
                // The screen's rows, one a high slot (the spare third one hidden).
                var rows = 0;
                run.OnFrame += () => rows = Math.Max(rows, UnityEngine.Object.FindObjectsOfType<HangarShipAmmoReloadItemUIController>().Count(row => row.gameObject.activeInHierarchy));
                Assert.True(run.RunThroughJob(99, out pending, "hangar-relogin.input"), pending);
                Assert.Contains("8/10", relogin);
                Assert.Equal(2, rows);
                lock (run.ServerLog)
                {
                    Assert.Contains(run.ServerLog, line => line.Contains("HangarShipSetAmmoReq hangar 1 [slot 0 to 9] -> 0"));
                    // The refill of all slots' buy panel sends its buy (2 rounds at 10 bind money),
                    // refused for want of bind money; the strike screen's reload (function 29)
                    // buys the missing round with the GM panel's 100.
                    Assert.Contains(run.ServerLog, line => line.Contains("HangarShipBindMoneyBuyAmmoAndRoloadReq hangar 1 high slot 0 -> -1290"));
                    Assert.Contains(run.ServerLog, line => line.Contains("HangarShipBindMoneyBuyAmmoAndRoloadReq hangar 1 high slot 0 -> 0, 1 rounds for 10 bind money, 90 left"));
                }
                Assert.Contains("绑定货币不足", tips);
            }
        }
    }
}
