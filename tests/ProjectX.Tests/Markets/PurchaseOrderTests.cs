using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Markets
{
    /// <summary>
    /// Job 4, purchase orders: UnityHost/markets-purchase.input founds a guild, fits a railgun and
    /// opens the order form (PurchaseOrderUITask) from the ship template screen's Purchase button;
    /// two sets order two railguns, a second order of them is refused, and the guild's purchase
    /// screen lists the order.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class PurchaseOrderTests
    {
        [Fact]
        public void TheTemplatesItemsAreOrderedOnceAndListed()
        {
            using (var run = new StationInputRun("markets-purchase.input"))
            {
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                string pending;
                Assert.True(run.RunThroughJob(4, out pending), pending);
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildPurchaseOrderCreateReq 31003 x2 -> 0, order 1"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildPurchaseOrderCreateReq 31003 x1 -> -1861"));
                Assert.Contains("采购订单已发布", tips);
                Assert.Contains("该物品已有采购订单", tips);
                var guild = (LogicBlockGuildClient)((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBGuild();
                var order = Assert.Single(guild.GetGuildPurchaseOrderListInfo());
                Assert.Equal(31003, order.m_auctionItemId);
                Assert.Equal(2, order.m_restItemCount);
            }
        }
    }
}
