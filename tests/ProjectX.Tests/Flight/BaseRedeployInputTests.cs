using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Flight
{
    /// <summary>
    /// README's base redeploy run: UnityHost with --input UnityHost/flight-redeploy.input: Beta's
    /// station row in the star map opens BaseRedeployUITask's start dialog, its Confirm starts the
    /// move, Finish Now without real money is refused by the client and, once charged, Complete
    /// moves the base and the character to Beta's station.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class BaseRedeployInputTests
    {
        [Fact]
        public void BetasStationRowMovesTheBaseThereOnceTheMoveHasChargedAndFinishNowWithoutMoneyIsRefused()
        {
            using (var run = new StationInputRun("flight-redeploy.input"))
            {
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                // The whole input (about 90 s here).
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                lock (run.ServerLog)
                {
                    // One jump from Alpha at ConfigableConst 60's 20 s; the refused Finish Now sent
                    // nothing.
                    Assert.Contains(run.ServerLog, line => line.EndsWith("RedployStartReq station 21001 of solar system 1002 -> 0, 1 jumps, charged in 20 s"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("RedeployConfirmReq -> 0, base at station 21001 of solar system 1002"));
                    Assert.DoesNotContain(run.ServerLog, line => line.Contains("RedeploySpeedUpByRealMoneyReq"));
                }
                Assert.Contains("现金不足，无法立即完成跃迁。", tips);
                var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                Assert.Null(playerCtx.GetLBMotherShipBasic().GetRedeployInfo());
                Assert.Equal(1002, playerCtx.GetLBMotherShipBasic().GetSolarSystemId());
                Assert.Equal(21001, playerCtx.GetLBMotherShipBasic().GetSpaceStationId());
                Assert.Equal(21001, playerCtx.CurrClentSpaceStationContext.SpaceStationID);
            }
        }
    }
}
