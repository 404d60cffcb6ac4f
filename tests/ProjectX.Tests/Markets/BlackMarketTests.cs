using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Markets
{
    /// <summary>
    /// The black market: UnityHost/markets.input opens it from the auction's trade money
    /// and buys two goods of the resource shop (its category buttons Personal and Guild) with trade
    /// money (2 repair parts, 1000 bind money);
    /// the IR shop's good (its category buttons Catalysts, Speed-ups, Captain items, Other) is paid
    /// in IR, which the character does not hold.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class BlackMarketTests
    {
        [Fact]
        public void TwoGoodsArePaidInTradeMoneyAndAGoodPricedInIrIsRefusedWithoutIr()
        {
            using (var run = new StationInputRun("markets.input"))
            {
                var labels = run.CollectTexts("ResourceShopCategroryButtonUIPrefab(Clone)");
                string pending;
                Assert.True(run.RunThroughJob(2, out pending), pending);
                // The resource shop's category buttons read their ConfigDataResourceShopItemCategoryInfo rows.
                Assert.Contains("个人", labels);
                Assert.Contains("军团", labels);
                // The IR shop tab's category buttons read theirs (categories 3-6).
                Assert.Contains("催化剂", labels);
                Assert.Contains("加速道具", labels);
                Assert.Contains("舰长道具", labels);
                Assert.Contains("其他", labels);
                // Its open ran without a tick exception (the resource shop's load reported before the
                // black market's own pipeline had begun).
                Assert.DoesNotContain(run.Logs, line => line.Contains("GameManager tick exception"));
                var ctx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                Assert.Contains(run.ServerLog, line => line.EndsWith("BlackMarketBuyItemReq 31002 x2 -> 0, bind money 3000, trade money 2970"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("BlackMarketBuyItemReq 31001 x1 -> 0, bind money 4000, trade money 2870"));
                Assert.Equal(2870UL, ctx.GetLBCharacter().GetTradeMoney());
                Assert.Equal(4000UL, ctx.GetLBCharacter().GetBindMoney());
                Assert.Equal(4, ctx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 400101));

                var task = new BlackMarketBuyItemReqNetTask(31003, 1);
                task.Start();
                Assert.True(run.RunFramesUntil(() => task.State == Task.TaskState.Stopped));
                Assert.Equal((int)EllaLio.ProjectX.Common.ErrorCodes.Money_NotEnough, task.Result);
                Assert.Equal(0, ctx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 22001));
            }
        }
    }
}
