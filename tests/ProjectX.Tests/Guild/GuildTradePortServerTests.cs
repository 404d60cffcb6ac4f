/*
 * Drives a guild's trade port end to end through the client's net tasks against the in-process
 * server. A new guild holds Alpha and gets two guild store items through GM commands. Before any
 * building exists, the port list comes back empty and an order at Alpha is refused. `Deploy` then
 * raises the headquarters and the trade port in that order, after which the list holds Alpha's
 * port. A purchase order is then checked for its price range, for being the only one at the port,
 * and for version-checked edits.
 */
using System.Diagnostics;
using System.Threading;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using Xunit;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// Trade ports, through the trade screens' net tasks: the guild holds Alpha, deploys its
    /// headquarters and then its trade port, which the trade entry's list then holds; a purchase
    /// order is placed at the port, shown with it and edited. A second order at the port, a price
    /// outside the good's range and a port the guild lacks are refused.
    /// </summary>
    [Collection("GameManager")]
    public class GuildTradePortServerTests
    {
        /// <summary>
        /// Must match the SolarSystemId in the GMGUILDOCCUPY command below, since every deploy,
        /// order and query targets this system.
        /// </summary>
        private const int Alpha = 1001;
        private const int Ore = 31011;

        [Fact]
        public void AHeldSystemsTradePortListsAndEditsItsPurchaseOrder()
        {
            using (var world = new GuildServerWorld("leader", "Ada Stone"))
            {
                var chinese = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese;
                Assert.Equal(0, world.Run(new GuildCreateReqNetworkTask("Star Wardens", "STAR", chinese, (int)GuildJoinPolicy.AutoJoin, new ProGuildLogoInfo())).Result);
                Assert.True(world.Ctx.SendGMReq("GMGUILDOCCUPY SolarSystemId 1001"));
                Assert.True(world.Ctx.SendGMReq("GMGUILDADDITEM ItemType 8 ConfigId 34201 Count 1"));
                Assert.True(world.Ctx.SendGMReq("GMGUILDADDITEM ItemType 8 ConfigId 34202 Count 1"));
                var lb = world.Ctx.GetLBGuild();
                // The client passes the trade port data version it holds; an empty result here
                // means the guild has no trade port yet.
                Assert.Equal(0, world.Run(new GetGuildTradePortExtraInfoListNetTask(lb.GetGuildTradePortDataVersion())).Result);
                Assert.Empty(lb.GetGuildTradePortExtraInfoList());
                Assert.Equal(ErrorCode.ErrorCodeGuildTradePortNotFound, world.Run(new SendGuildTradePurchaseOrderCreateNetTask(Alpha, StoreItemType.StoreItemType_Normal, Ore, 10, 30)).Result);

                Deploy(world, GuildBuildingType.GuildBuildingType_GuildHQ);
                Deploy(world, GuildBuildingType.GuildBuildingType_GuildTradePort);
                Assert.Equal(0, world.Run(new GetGuildTradePortExtraInfoListNetTask(lb.GetGuildTradePortDataVersion())).Result);
                Assert.Equal(Alpha, Assert.Single(lb.GetGuildTradePortExtraInfoList()).m_solarSystemId);

                // Same ore and count as the accepted order on the next line, so only the price of
                // 61 (against 30) is out of the good's range.
                Assert.Equal(ErrorCode.ErrorCodeGuildTradePurchaseItemPriceCheckFail, world.Run(new SendGuildTradePurchaseOrderCreateNetTask(Alpha, StoreItemType.StoreItemType_Normal, Ore, 10, 61)).Result);
                Assert.Equal(0, world.Run(new SendGuildTradePurchaseOrderCreateNetTask(Alpha, StoreItemType.StoreItemType_Normal, Ore, 10, 30)).Result);
                // Refused even for a different item and price, because Alpha's port already has an
                // order.
                Assert.Equal(ErrorCode.ErrorCodeGuildTradePortAlreadyHavePurchaseOrder, world.Run(new SendGuildTradePurchaseOrderCreateNetTask(Alpha, StoreItemType.StoreItemType_Normal, 34203, 5, 50)).Result);
                // The trade info request refreshes the client's own order for Alpha, which is read
                // on the next line.
                Assert.Equal(0, world.Run(new GetGuildTradePortTradeInfoNetTask(Alpha, 0, 0)).Result);
                var order = lb.GetSelfGuildTradePurchaseInfoBySolarSystemId(Alpha);
                Assert.Equal(Ore, order.m_configId);
                Assert.Equal(10, order.m_count);

                Assert.Equal(0, world.Run(new SendGuildTradePurchaseOrderUpdateNetTask(order.m_instanceId, Alpha, 20, 40, order.m_version)).Result);
                // Still passes the version read before the previous update. That update moved the
                // order's version, so this request carries a stale one and is refused.
                Assert.Equal(ErrorCode.ErrorCodeGuildTradePurchaseOrderVersionError, world.Run(new SendGuildTradePurchaseOrderUpdateNetTask(order.m_instanceId, Alpha, 25, 40, order.m_version)).Result);
                Assert.Equal(0, world.Run(new GetGuildTradePortTradeInfoNetTask(Alpha, 0, 0)).Result);
                order = lb.GetSelfGuildTradePurchaseInfoBySolarSystemId(Alpha);
                Assert.Equal(20, order.m_count);
                Assert.Equal(40, order.m_price);
            }
        }

        // Deploys the building in Alpha and asks for Alpha's buildings until it stands (5 s).
        private static void Deploy(GuildServerWorld world, GuildBuildingType type)
        {
            // Refreshes the client's view of the guild store before each deploy request.
            Assert.Equal(0, world.Run(new GuildItemStoreInfoReqNetTask(true)).m_result);
            Assert.Equal(0, world.Run(new GuildBuildingDeployUpgradeReqNetTask(Alpha, (int)type)).m_result);
            var lb = world.Ctx.GetLBGuild();
            var clock = Stopwatch.StartNew();
            while (true)
            {
                // Each pass re-asks for Alpha's buildings so that the status read next is fresh.
                // The loop polls every 500 ms and fails after 15 s.
                Assert.Equal(0, world.Run(new GuildSolarSystemInfoReqNetTask(Alpha, 0, 0, true)).m_result);
                if (lb.GetGuildSolarSystemInfo(Alpha).GetGuildBuildingByType(type, false).m_status == GuildBuildingStatus.Normal)
                {
                    return;
                }
                Assert.True(clock.ElapsedMilliseconds < 15000, "the building kept deploying");
                Thread.Sleep(500);
            }
        }
    }
}
