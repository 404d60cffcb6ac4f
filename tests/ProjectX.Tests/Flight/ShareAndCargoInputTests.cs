using System;
using System.IO;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Flight
{
    /// <summary>
    /// README's flight-share-cargo.input (with activities-sdk.setting.json)
    /// loads two crates into the ship and undocks; in space the screenshot button's share reaches
    /// the platform SDK and its answer shows, and the ship item store button opens the ship's cargo,
    /// whose crates are discarded one at a time; then the loot of an NPC ship it destroys, one row
    /// of it discarded, is unloaded into the item store when it docks at the base, and the station
    /// shop's automatic sale box sells it.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class ShareAndCargoInputTests
    {
        [Fact]
        public void InSpaceTheScreenshotIsSharedAndTheCargoScreenDiscardsTheShipsCrates()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "UnityHost", "activities-sdk.setting.json")))
            {
                dir = dir.Parent;
            }
            var setting = File.ReadAllText(Path.Combine(dir.FullName, "UnityHost", "activities-sdk.setting.json"));
            int shares = PDSDK.Instance.Shares.Count;
            try
            {
                using (var run = new StationInputRun("flight-share-cargo.input"))
                {
                    bool applied = false;
                    run.OnFrame = () =>
                    {
                        if (!applied)
                        {
                            applied = true;
                            Newtonsoft.Json.JsonConvert.PopulateObject(setting, GameManager.Instance.GameClientSetting);
                        }
                    };
                    var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                    string pending;
                    Assert.True(run.RunThroughJob(99, out pending), pending);
                    Assert.Equal(shares + 1, PDSDK.Instance.Shares.Count);
                    Assert.Contains(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DoShareSucceed), tips);
                    lock (run.ServerLog)
                    {
                        Assert.Contains(run.ServerLog, line => line.EndsWith("InSpaceShipSingleItemRemoveReq item 8/22001 x1 -> 0, 1 left in the cargo"));
                        Assert.Contains(run.ServerLog, line => line.EndsWith("InSpaceShipSingleItemRemoveReq item 8/22001 x1 -> 0, 0 left in the cargo"));
                        Assert.Contains(run.ServerLog, line => line.EndsWith("InSpaceShipSingleItemRemoveReq item 8/400101 x1 -> 0, 0 left in the cargo"));
                        Assert.Contains(run.ServerLog, line => line.EndsWith("HangarShipTransformItemToForStationEnterReq hangar 0 -> 0, 1 cargo items to the store"));
                        // The shop's automatic sale box sells the kept Refined Ore.
                        Assert.Contains(run.ServerLog, line => line.EndsWith("StoreItemBatchSaleReq slot 3 x1 -> 0, bind money 45"));
                    }
                    // The NPC ship's loot, docked at the base, was unloaded into the item store;
                    // its discarded row did not lend its name to the kept item's slot.
                    Assert.Contains(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_UnLoadSucceed), tips);
                    var store = ((EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBItemStore();
                    Assert.Equal(0, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 31011));
                    Assert.Equal(0, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 400101));
                    Assert.NotNull(run.FindTask<SpaceStationUITask>("SpaceStationUITask"));
                }
            }
            finally
            {
                PDSDK.Instance.Logout(string.Empty);
            }
        }
    }
}
