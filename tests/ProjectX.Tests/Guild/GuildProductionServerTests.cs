/*
 * Drives guild production against a GuildServerWorld. GM requests give the guild a solar system
 * and store items and give the leader currency, and the client's net tasks then deploy buildings
 * and start, speed up and confirm a line. Client state is read from the leader's guild block (lb),
 * while trade money and benefits are read straight from the server's guild record. The steps
 * depend on their order: the factory must stand before lines are listed, a line must run before it
 * can be sped up, and it must end before it is confirmed.
 */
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
    /// Production, through the production screens' net tasks: a factory deployed
    /// in Alpha brings two lines; a template whose alloys the store lacks is refused, one it holds
    /// starts (alloys and trade money taken), is sped up by an hour and ends; its module enters the
    /// guild store and the production earns the guild its benefits.
    /// </summary>
    [Collection("GameManager")]
    public class GuildProductionServerTests
    {
        /// <summary>
        /// The solar system id that the GM occupy command gives the guild; both deployments target
        /// it.
        /// </summary>
        private const int Alpha = 1001;

        [Fact]
        public void AFactorysLineProducesIsSpedUpAndEndsWithItsModuleAndBenefits()
        {
            using (var world = new GuildServerWorld("leader", "Ada Stone"))
            {
                var chinese = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese;
                Assert.Equal(0, world.Run(new GuildCreateReqNetworkTask("Star Wardens", "STAR", chinese, (int)GuildJoinPolicy.AutoJoin, new ProGuildLogoInfo())).Result);
                // Each GM request must report true; the donation of 500 below puts trade money
                // into the guild for the start and the speed-up to draw on.
                Assert.True(world.Ctx.SendGMReq("GMGUILDOCCUPY SolarSystemId 1001"));
                Assert.True(world.Ctx.SendGMReq("GMGUILDADDITEM ItemType 8 ConfigId 34201 Count 1"));
                Assert.True(world.Ctx.SendGMReq("GMGUILDADDITEM ItemType 8 ConfigId 34202 Count 1"));
                Assert.True(world.Ctx.SendGMReq("GMGUILDADDITEM ItemType 8 ConfigId 34203 Count 2"));
                Assert.True(world.Ctx.SendGMReq("GMADDCURRENCY CurrencyType 2 Count 1000"));
                Assert.Equal(0, world.Run(new GuildDonateTradeMoneyReqNetTask(500)).m_result);

                // No factory yet: no line.
                Assert.Equal(0, world.Run(new GetGuildProductionInfoReqNetTask(0)).Result);
                // The leader's client-side guild block; the answers to the net tasks refresh its
                // line list.
                var lb = world.Ctx.GetLBGuild();
                Assert.Empty(lb.GetGuildProductionLineList());
                // The HQ is deployed first, then the factory, both on the Alpha system.
                Assert.Equal(0, world.Run(new GuildBuildingDeployUpgradeReqNetTask(Alpha, (int)GuildBuildingType.GuildBuildingType_GuildHQ)).m_result);
                // A real 5.5 s pause after each deployment; the request that follows relies on
                // that time having passed.
                Thread.Sleep(5500);
                Assert.Equal(0, world.Run(new GuildBuildingDeployUpgradeReqNetTask(Alpha, (int)GuildBuildingType.GuildBuildingType_GuildFactroy)).m_result);
                Thread.Sleep(5500);
                // Passes the data version held since the version-0 ask and gets back the two lines
                // the factory brought.
                Assert.Equal(0, world.Run(new GetGuildProductionInfoReqNetTask(lb.GetGuildProductionDataVersion())).Result);
                var lines = lb.GetGuildProductionLineList();
                Assert.Equal(2, lines.Count);
                // The first line's id drives every later request; that line starts idle.
                var line = lines[0].m_productionLineId;
                Assert.True(lines[0].IsIdle());

                // The building module needs three alloys: the server refuses it as the client does.
                Assert.Equal(ErrorCode.ErrCodeGuildProductionCostItemNotEnough, world.Run(new GuildProductionLineStartReqNetTask(line, 34402)).Result);
                // A speed-up on a line that has not started is refused.
                Assert.Equal(ErrorCode.ErrCodeGuildProductionNotInProduce, world.Run(new GuildProductionLineSpeedUpByGuildTradeMoneyReqNetTask(line, 0)).Result);
                Assert.Equal(0, world.Run(new GuildProductionLineStartReqNetTask(line, 34401)).Result);
                // This object is read again after the speed-up, so the block updates it in place.
                var started = lb.GetGuildProductionLineById(line);
                Assert.Equal(34401, started.m_productionTempleteId);
                // Once the line is running, a second start is refused, and a confirm is refused
                // until the end time passes.
                Assert.Equal(ErrorCode.ErrCodeGuildProductionNotIdle, world.Run(new GuildProductionLineStartReqNetTask(line, 34401)).Result);
                Assert.Equal(ErrorCode.ErrCodeGuildProductionNotCompleted, world.Run(new GuildProductionLineCompleteComfirmReqNetTask(line)).Result);
                // Reads the server store directly: the leader's character gives the guild id, and
                // the guild record gives its trade money.
                var guild = world.Server.Store.FindGuild(world.Server.Store.FindCharacter(world.Ctx.m_gameUserId).GuildId);
                Assert.Equal(400UL, guild.TradeMoney);

                // The low speed-up takes an hour off the 3610 s for 100 trade money.
                Assert.Equal(0, world.Run(new GuildProductionLineSpeedUpByGuildTradeMoneyReqNetTask(line, 0)).Result);
                Assert.Equal(3600, started.m_speedUpReduceTime);
                // The speed-up lowered the guild's trade money from 400 to 300.
                Assert.Equal(300UL, guild.TradeMoney);
                // Waits until the line is done within 5 s, then until it has been done for a
                // second, so the confirm cannot meet the not-completed refusal seen earlier.
                world.Tick(() => started.IsProduceCompleted(System.DateTime.Now.AddSeconds(5)));
                world.Tick(() => started.IsProduceCompleted(System.DateTime.Now.AddSeconds(-1)));
                Assert.Equal(0, world.Run(new GuildProductionLineCompleteComfirmReqNetTask(line)).Result);
                Assert.True(lb.GetGuildProductionLineById(line).IsIdle());
                Assert.Equal(0, world.Run(new GuildItemStoreInfoReqNetTask(true)).m_result);
                // After the store refresh, one 34201 is held and none of the two 34203 given
                // remain.
                Assert.Equal(1, lb.GetSelfGuild().GetItemInfoByItemId(StoreItemType.StoreItemType_Normal, 34201).GetItemCount());
                Assert.Null(lb.GetSelfGuild().GetItemInfoByItemId(StoreItemType.StoreItemType_Normal, 34203));
                Assert.Equal(0, world.Run(new GuildBenefitsUITask.SendGuildBenefitsListReqNetWorkTask()).Result);
                // The benefit list request leaves two building-produce benefits on the server's
                // guild.
                Assert.Equal(2, guild.Benefits.FindAll(b => b.SubType == (int)GuildBenefitsSubType.GuildBenefitsSubType_BuildingProduce).Count);
            }
        }
    }
}
