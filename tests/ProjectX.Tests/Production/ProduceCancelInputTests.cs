using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Production
{
    /// <summary>
    /// README's production cancel run: UnityHost with --input
    /// UnityHost/production-cancel.input: the railgun blueprint started with its ore and money,
    /// then the producing line's Stop and ProduceCancelUITask's Confirm.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class ProduceCancelInputTests
    {
        [Fact]
        public void TheCancelledLineIsIdleAndItsBlueprintOreAndMoneyAreBackInTheStore()
        {
            using (var run = new StationInputRun("production-cancel.input"))
            {
                string pending;
                // The out string is the assertion's message, so a run that does not get through
                // reports what it was still waiting for.
                Assert.True(run.RunThroughJob(99, out pending), pending);
                lock (run.ServerLog)
                {
                    Assert.Contains(run.ServerLog, line => line.Contains("ProductionLineStartReq blueprint 30001 x1 line 0 -> 0"));
                    Assert.Contains(run.ServerLog, line => line.Contains("ProductionLineCancelReq line 0 -> 0"));
                }
                // These values come from the client's player context, not from the server log, so
                // they show what the client holds once the cancel is done.
                var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                var store = playerCtx.GetLBItemStore();
                Assert.True(playerCtx.GetLBProduce().GetProductionLineByIndex(0).IsIdle());
                Assert.Equal(1, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_ProduceBlueprint, 30001));
                Assert.Equal(2, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 31011));
                Assert.Equal(100UL, playerCtx.GetLBCharacter().GetBindMoney());
            }
        }
    }
}
