using System;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime.UI;
using Xunit;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// Purchase orders: the purchase screen's net tasks ask for the prices of the
    /// rows the guild may buy and place an order, which the guild's list then holds; a count of 0,
    /// a row the guild may not buy and a second order of the same row are refused; the order's
    /// count is changed and the order cancelled.
    /// </summary>
    [Collection("GameManager")]
    public class GuildPurchaseTests
    {
        private const int Ammo = 34002;

        [Fact]
        public void AnOrderIsPlacedAndListedAndWrongOrdersAreRefused()
        {
            using (var world = new GuildServerWorld("leader", "Ada Stone"))
            {
                var chinese = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese;
                Assert.Equal(0, world.Run(new GuildCreateReqNetworkTask("Star Wardens", "STAR", chinese, (int)GuildJoinPolicy.AutoJoin, new ProGuildLogoInfo())).Result);
                var guild = world.Ctx.GetLBGuild();
                Assert.True(world.Ctx.SendGMReq("GMADDCURRENCY CurrencyType 2 Count 1000"));
                world.Tick(() => world.Ctx.GetLBCharacter().GetTradeMoney() == 1000);
                Assert.Equal(0, world.Run(new GuildDonateTradeMoneyReqNetTask(650)).m_result);

                // The screen's prepare asks for the orders and the guild's wallet, whose money its
                // money line shows.
                bool? prepared = null;
                new GuildPurchaseUITask(GuildPurchaseUITask.TaskName).PrepareForStartOrResume(new UIIntent(GuildPurchaseUITask.TaskName), ok => prepared = ok);
                world.Tick(() => prepared.HasValue);
                Assert.Equal(650UL, guild.GetGuildCurrency().m_tradeMoney);

                // No sale on the auction: the guild buys at the row's market price.
                Assert.True(Start(world, GuildPurchaseAuctionIdAndPriceListReqNetTask.StartTask));
                Assert.Equal(10, guild.GetGuildPrice(Ammo));

                Assert.Equal(ErrorCode.ErrCodeGuildPurchaseNumLessZero, Create(world, Ammo, 0));
                Assert.Equal(ErrorCode.ErrCodeGuildPurchaseAuctionItemCannotAsPurchase, Create(world, 31001, 5));
                Assert.Empty(guild.GetGuildPurchaseOrderListInfo());

                Assert.Equal(0, Create(world, Ammo, 20));
                var order = Assert.Single(guild.GetGuildPurchaseOrderListInfo());
                Assert.Equal(20, order.m_restItemCount);
                var log = Assert.Single(order.m_logList);
                Assert.Equal(GuildPurchaseLogType.Create, log.m_type);
                Assert.Equal("Ada Stone", log.m_operatorName);
                Assert.Equal(ErrorCode.ErrCodeGuildDuplicateGuildPurchaseOrder, Create(world, Ammo, 5));

                // The list names the order the client holds at its version; it stays listed.
                Assert.True(Start(world, GuildPurchaseOrderListReqNetTask.StartTask));
                Assert.Equal(new[] { Ammo }, guild.GetGuildPurchaseOrderListInfo().Select(o => o.m_auctionItemId));

                // A second purchase of the row changes its order (the ack brings it); 0 cancels it.
                Assert.True(Start(world, done => GuildPurchaseOrderModifyReqNetTask.StartTask(order.m_instanceId, 30, done)));
                order = Assert.Single(guild.GetGuildPurchaseOrderListInfo());
                Assert.Equal(30, order.m_restItemCount);
                Assert.Equal(GuildPurchaseLogType.Modify, order.m_logList.Last().m_type);
                Assert.True(Start(world, done => GuildPurchaseOrderModifyReqNetTask.StartTask(order.m_instanceId, 0, done)));
                Assert.Empty(guild.GetGuildPurchaseOrderListInfo());
            }
        }

        private static int Create(GuildServerWorld world, int auctionItemId, int count)
        {
            int? result = null;
            Action<int> onAck = r => result = r;
            world.Ctx.EventGuildPurchaseOrderCreateAck += onAck;
            GuildPurchaseOrderCreateReqNetTask.StartTask(auctionItemId, count, ok => { });
            world.Tick(() => result.HasValue);
            world.Ctx.EventGuildPurchaseOrderCreateAck -= onAck;
            return result.Value;
        }

        private static bool Start(GuildServerWorld world, Action<Action<bool>> startTask)
        {
            bool? ok = null;
            startTask(res => ok = res);
            world.Tick(() => ok.HasValue);
            return ok.Value;
        }
    }
}
