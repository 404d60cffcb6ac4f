using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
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
    /// Job 3, trade: UnityHost/markets.input opens the trade screen from the menu, buys 2 Refined
    /// Ore at this station's trader (30 each) and sells them to its commodity buyer at the price
    /// the server keeps (45); a third ore is more than is held and is not offered for sale.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class TradeTests
    {
        [Fact]
        public void OreBoughtFromTheTraderIsSoldToTheBuyerWhosePriceFallsWithWhatItBought()
        {
            using (var run = new StationInputRun("markets.input"))
            {
                string pending;
                Assert.True(run.RunThroughJob(3, out pending), pending);
                var ctx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                Assert.Contains(run.ServerLog, line => line.EndsWith("NpcShopBuyItemReq 31011 x2 -> 0, bind money 4000"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("TradeListInfoReq item 31011 legal True -> 0, npc 31012 at station 1 pays 45"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("TradeNpcShopSaleItemsReq npc 31012 31011 x2 -> 0, paid 90, trade money 2900"));
                Assert.Equal(2900UL, ctx.GetLBCharacter().GetTradeMoney());
                Assert.Equal(0, ctx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 31011));

                var list = new GetTradeListInfoReq(true, 31011);
                list.Start();
                Assert.True(run.RunFramesUntil(() => list.State == Task.TaskState.Stopped));
                Assert.Equal(0, list.Result);
                var buyers = ((LogicBlockTradeClient)ctx.GetLBTrade()).GetTradeLegalListItemInfosByItemId(31011);
                Assert.Equal(43, Assert.Single(buyers).m_currPrice);
            }
        }
    }
}
