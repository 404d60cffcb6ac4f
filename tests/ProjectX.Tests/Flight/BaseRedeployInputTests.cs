using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Flight
{
    /// <summary>
    /// README's base redeploy run: UnityHost with --input UnityHost/flight-redeploy.input: Beta's
    /// station row in the star map opens BaseRedeployUITask's start dialog, whose Cancel returns to
    /// the map (its row opens the dialog again), its Confirm starts the move, Finish Now without
    /// real money is refused by the client, the first speed-up slot's item (21003, the one it shows)
    /// charges the move after its box, and Complete moves the base and the character to Beta's
    /// station. Then the starfield map's Alpha pop-up moves it back: Alpha's security is
    /// 0, and the character's level passes its check (ConfigableConst 102); Finish Now with real
    /// money charges that move and tips that it is complete (ErrorCodeTip 96). At Alpha's
    /// station the menu's star map opens the starfield map again and its close button returns.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class BaseRedeployInputTests
    {
        [Fact]
        public void BetasStationRowMovesTheBaseThereAfterACancelAndTheFirstSlotsSpeedUpAndFinishNowWithoutMoneyIsRefusedAndAlphasMovesItBack()
        {
            using (var run = new StationInputRun("flight-redeploy.input"))
            {
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                // The whole input (about 90 s here): its last lines close the starfield map the
                // station's star map opened after the move from that map.
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                lock (run.ServerLog)
                {
                    // One jump from Alpha at ConfigableConst 60's 20 s; the refused Finish Now sent
                    // nothing, the one with real money (the move back) one unit.
                    Assert.Contains(run.ServerLog, line => line.EndsWith("RedployStartReq station 21001 of solar system 1002 -> 0, 1 jumps, charged in 20 s"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("RedeployConfirmReq -> 0, base at station 21001 of solar system 1002"));
                    Assert.Single(run.ServerLog, line => line.Contains("RedeploySpeedUpByRealMoneyReq"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("RedeploySpeedUpByRealMoneyReq -> 0, real money 1"));
                    // The start dialog's Cancel sent nothing (one start each way); the slot's tap
                    // used the item it shows.
                    Assert.Equal(2, run.ServerLog.Count(line => line.Contains("RedployStartReq")));
                    Assert.Single(run.ServerLog, line => line.Contains("RedeploySpeedUpReq"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("RedeploySpeedUpReq item 21003 x1 -> 0"));
                    // Back to Alpha, security 0: the level check passed on both sides, one jump.
                    Assert.Contains(run.ServerLog, line => line.Contains("RedployStartReq station ") && line.EndsWith(" of solar system 1001 -> 0, 1 jumps, charged in 20 s"));
                    Assert.Contains(run.ServerLog, line => line.Contains("RedeployConfirmReq -> 0, base at station ") && line.EndsWith(" of solar system 1001"));
                }
                // The map answered the tap after the Cancel: its row's button opened the dialog again.
                lock (run.Logs)
                {
                    Assert.Contains(run.Logs, line => line.StartsWith("UITask OnResume BaseRedeployUITask"));
                }
                Assert.Contains("现金不足，无法立即完成跃迁。", tips);
                Assert.Contains("基地迁移已完成", tips);
                var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                Assert.Equal(0, playerCtx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 21003));
                Assert.Equal(1, playerCtx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 21001));
                Assert.Null(playerCtx.GetLBMotherShipBasic().GetRedeployInfo());
                Assert.Equal(1001, playerCtx.GetLBMotherShipBasic().GetSolarSystemId());
                Assert.Equal(playerCtx.GetLBMotherShipBasic().GetSpaceStationId(), playerCtx.CurrClentSpaceStationContext.SpaceStationID);
                Assert.NotEqual(21001, playerCtx.GetLBMotherShipBasic().GetSpaceStationId());
            }
        }
    }
}
