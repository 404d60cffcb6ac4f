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
    /// Buildings, through the star map's and the building screens' net tasks: the guild
    /// holds Alpha (the GM panel's sovereignty), its headquarters is deployed with its deploy item
    /// from the guild store, ends its deploy at its time, is upgraded and recycled (its item back
    /// in the store); a building without its item, a system the guild does not hold and an
    /// upgrade while deploying are refused.
    /// </summary>
    [Collection("GameManager")]
    public class GuildBuildingServerTests
    {
        private const int Alpha = 1001;
        private const int HQ = (int)GuildBuildingType.GuildBuildingType_GuildHQ;

        [Fact]
        public void AHeldSystemsHeadquartersIsDeployedUpgradedAndRecycled()
        {
            using (var world = new GuildServerWorld("leader", "Ada Stone"))
            {
                var chinese = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese;
                Assert.Equal(0, world.Run(new GuildCreateReqNetworkTask("Star Wardens", "STAR", chinese, (int)GuildJoinPolicy.AutoJoin, new ProGuildLogoInfo())).Result);
                Assert.Equal(ErrorCode.ErrCodeGuildBuildingOperationSolarSystemNotFindError, world.Run(new GuildBuildingDeployUpgradeReqNetTask(Alpha, HQ)).m_result);

                Assert.True(world.Ctx.SendGMReq("GMGUILDOCCUPY SolarSystemId 1001"));
                Assert.True(world.Ctx.SendGMReq("GMGUILDADDITEM ItemType 8 ConfigId 34201 Count 2"));
                Assert.Equal(0, world.Run(new GuildOccupiedSolarSystemInfoReqNetTask()).m_result);
                Assert.Equal(0, world.Run(new GuildItemStoreInfoReqNetTask(true)).m_result);
                var lb = world.Ctx.GetLBGuild();
                var guild = lb.GetSelfGuild();
                Assert.True(guild.IsSolarSystemOccupied(Alpha));

                // The factory's deploy item is not in the store: the client's check refuses it.
                int err;
                GuildBuildingInfo standing;
                var factory = new GuildBuildingDeployUpgradeReq { SolarSystemId = Alpha, BuildingType = (int)GuildBuildingType.GuildBuildingType_GuildFactroy };
                Assert.False(guild.CheckGuildBuildingDeployUpgradeWithoutPermission(factory, out err, out standing));
                Assert.Equal(ErrorCode.ErrCodeGuildBuildingUpgradeDeployItemRequiredError, err);

                guild.CheckGuildBuildingDeployUpgradeWithoutPermission(new GuildBuildingDeployUpgradeReq { SolarSystemId = Alpha, BuildingType = HQ }, out err, out standing);
                Assert.Equal(0, err);
                Assert.Equal(0, world.Run(new GuildBuildingDeployUpgradeReqNetTask(Alpha, HQ)).m_result);
                Assert.Equal(ErrorCode.ErrCodeGuildBuildingUpgradeNotInNormalStatus, world.Run(new GuildBuildingDeployUpgradeReqNetTask(Alpha, HQ)).m_result);
                Assert.Equal(0, world.Run(new GuildSolarSystemInfoReqNetTask(Alpha, 0, 0, true)).m_result);
                var hq = lb.GetGuildSolarSystemInfo(Alpha).GetGuildBuildingByType(GuildBuildingType.GuildBuildingType_GuildHQ, false);
                Assert.Equal(GuildBuildingStatus.Deploying, hq.m_status);
                Assert.Equal(0, hq.m_level);

                // The deploy ends at its time (5 s): the headquarters is normal and upgraded.
                WaitFor(world, GuildBuildingStatus.Normal);
                Assert.Equal(1, lb.GetGuildSolarSystemInfo(Alpha).GetGuildBuildingByType(GuildBuildingType.GuildBuildingType_GuildHQ, false).m_level);
                Assert.Equal(0, world.Run(new GuildBuildingDeployUpgradeReqNetTask(Alpha, HQ)).m_result);
                WaitFor(world, GuildBuildingStatus.Normal);
                Assert.Equal(2, lb.GetGuildSolarSystemInfo(Alpha).GetGuildBuildingByType(GuildBuildingType.GuildBuildingType_GuildHQ, false).m_level);
                Assert.Equal(0, world.Run(new GuildItemStoreInfoReqNetTask(true)).m_result);
                Assert.Null(guild.GetItemInfoByItemId(StoreItemType.StoreItemType_Normal, 34201));

                Assert.Equal(0, world.Run(new GuildBuildingRecycleReqNetTask(Alpha, HQ)).m_result);
                Assert.Equal(0, world.Run(new GuildItemStoreInfoReqNetTask(true)).m_result);
                Assert.Equal(1, guild.GetItemInfoByItemId(StoreItemType.StoreItemType_Normal, 34201).GetItemCount());
            }
        }

        // Asks for Alpha's buildings until the headquarters has the status (a deploy takes 5 s).
        private static void WaitFor(GuildServerWorld world, GuildBuildingStatus status)
        {
            var lb = world.Ctx.GetLBGuild();
            var clock = Stopwatch.StartNew();
            while (true)
            {
                Assert.Equal(0, world.Run(new GuildSolarSystemInfoReqNetTask(Alpha, 0, 0, true)).m_result);
                if (lb.GetGuildSolarSystemInfo(Alpha).GetGuildBuildingByType(GuildBuildingType.GuildBuildingType_GuildHQ, false).m_status == status)
                {
                    return;
                }
                Assert.True(clock.ElapsedMilliseconds < 15000, "the building kept its status");
                Thread.Sleep(500);
            }
        }
    }
}
