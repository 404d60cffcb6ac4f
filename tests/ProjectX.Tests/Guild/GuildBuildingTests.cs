/*
 * Tests the guild block's own checks for deploying, upgrading and recycling a mining station in
 * the held solar system, and the property provider a standing building feeds. Each test starts
 * from a fresh World(), which puts a two-level building config into the loader. Building() then
 * hands the guild block a deploy or upgrade reply, so it holds one building of a chosen level and
 * status. Each check reads whatever building the last reply left, so the order of the replies and
 * checks inside a test matters.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using Xunit;

namespace ProjectX.Tests.Guild
{
    // The guild's side of a building's deploy, upgrade and recycle in a solar system it holds.
    [Collection("GameManager")]
    public class GuildBuildingTests
    {
        /// <summary>
        /// Every test works on this one building type; the config rows World() adds are keyed by
        /// its int value.
        /// </summary>
        private const GuildBuildingType Station = GuildBuildingType.GuildBuildingType_GuildMiningStation;
        /// <summary>
        /// Level 1's detail row asks for this config id, so the store item the first test adds must
        /// carry the same id for the item check to pass.
        /// </summary>
        private const int DeployItemId = 400101;

        // Level 1 is deployed with one item 400101 at flourish level 1; level 2 asks for flourish level 2.
        private static GuildWorld World()
        {
            var world = new GuildWorld(GuildJobType.GuildJobType_Leader);
            var loader = world.ConfigDataLoader;
            // The level list has two entries, so a building at level 2 has no next level and the
            // first test gets ErrCodeGuildBuildingUpgradeLevelMax there.
            loader.GetAllConfigDataGuildBuildingInfo()[(int)Station] = new ConfigDataGuildBuildingInfo { ID = (int)Station, LevelDetailInfoList = new List<int> { 990401, 990402 } };
            loader.GetAllConfigDataGuildBuildingLevelDetailInfo()[990401] = new ConfigDataGuildBuildingLevelDetailInfo { ID = 990401, SolarSystemFlourishLevel = 1, DeployItemId = DeployItemId };
            // Level 2's row sets no deploy item, so the upgrade from level 1 is refused on
            // flourish and not on its item.
            loader.GetAllConfigDataGuildBuildingLevelDetailInfo()[990402] = new ConfigDataGuildBuildingLevelDetailInfo { ID = 990402, SolarSystemFlourishLevel = 2 };
            return world;
        }

        // The server's reply to a deploy or upgrade, as the guild block takes it.
        private static void Building(GuildWorld world, int level, GuildBuildingStatus status)
        {
            // Every call sends the same InstanceId 77 in the held system, so the replies describe
            // one building whose level and status the next check reads.
            world.LB.OnGuildBuildingDeployUpgradeAck(new GuildBuildingDeployUpgradeAck
            {
                Building = new ProGuildBuildingInfo { Type = (int)Station, SolarSystemId = GuildWorld.HeldSolarSystemId, InstanceId = 77, Level = level, Status = (int)status }
            });
        }

        [Fact]
        public void ABuildingIsDeployedWithItsItemAndUpgradedWhileTheSystemFlourishesEnough()
        {
            var world = World();
            var req = new GuildBuildingDeployUpgradeReq { BuildingType = (int)Station, SolarSystemId = GuildWorld.HeldSolarSystemId };
            int err;
            GuildBuildingInfo standing;
            // No building stands yet and the store is empty, so the deploy to level 1 is refused
            // for its missing item.
            Assert.False(world.Guild.CheckGuildBuildingDeployUpgradeWithoutPermission(req, out err, out standing));
            Assert.Equal(ErrorCode.ErrCodeGuildBuildingUpgradeDeployItemRequiredError, err);
            world.SetStore(new ItemInfo { m_type = StoreItemType.StoreItemType_Normal, m_configId = DeployItemId, m_count = 1 });
            Assert.True(world.Guild.CheckGuildBuildingDeployUpgradeWithoutPermission(req, out err, out standing));
            // With nothing deployed, the check reports no standing building.
            Assert.Null(standing);

            // At level 1 the next level needs flourish level 2; a system without flourish is at 1.
            Building(world, 1, GuildBuildingStatus.Normal);
            // The store item is still there, so the refusal comes from the flourish rule; standing
            // returns the level 1 building the reply set.
            Assert.False(world.Guild.CheckGuildBuildingDeployUpgradeWithoutPermission(req, out err, out standing));
            Assert.Equal(ErrorCode.ErrCodeGuildBuildingUpgradeFlourishValueError, err);
            Assert.Equal(1, standing.m_level);
            Building(world, 1, GuildBuildingStatus.Deploying);
            // At level 1 flourish would also fail, yet the error is the status one: a building
            // that is not Normal is refused for its status first.
            Assert.False(world.Guild.CheckGuildBuildingDeployUpgradeWithoutPermission(req, out err, out standing));
            Assert.Equal(ErrorCode.ErrCodeGuildBuildingUpgradeNotInNormalStatus, err);
            Building(world, 2, GuildBuildingStatus.Normal);
            // Level 2 in Normal status has no next level, and LevelMax is reported.
            Assert.False(world.Guild.CheckGuildBuildingDeployUpgradeWithoutPermission(req, out err, out standing));
            Assert.Equal(ErrorCode.ErrCodeGuildBuildingUpgradeLevelMax, err);

            // The request is reused with the next system id, which the guild does not hold, so the
            // system lookup refuses it.
            req.SolarSystemId = GuildWorld.HeldSolarSystemId + 1;
            Assert.False(world.Guild.CheckGuildBuildingDeployUpgradeWithoutPermission(req, out err, out standing));
            Assert.Equal(ErrorCode.ErrCodeGuildBuildingOperationSolarSystemNotFindError, err);
        }

        [Fact]
        public void OnlyAStandingIdleBuildingIsRecycled()
        {
            var world = World();
            var req = new GuildBuildingRecycleReq { BuildingType = (int)Station, SolarSystemId = GuildWorld.HeldSolarSystemId };
            int err;
            GuildBuildingInfo standing;
            // With no building in the system, the recycle check fails with its status error.
            Assert.False(world.Guild.CheckGuildBuildingRecycleWithoutPermission(req, out err, out standing));
            Assert.Equal(ErrorCode.ErrCodeGuildBuildingRecycleStatusError, err);
            // A producing building is refused with its own error, not the general status one.
            Building(world, 1, GuildBuildingStatus.Producing);
            Assert.False(world.Guild.CheckGuildBuildingRecycleWithoutPermission(req, out err, out standing));
            Assert.Equal(ErrorCode.ErrCodeGuildBuildingRecycleBuildingInProducingError, err);
            Building(world, 1, GuildBuildingStatus.Normal);
            Assert.True(world.Guild.CheckGuildBuildingRecycleWithoutPermission(req, out err, out standing));
        }

        [Fact]
        public void AStandingBuildingsGuildPropertyMultipliesByOnePlusOrOneMinusItsEffect()
        {
            var world = World();
            // Level 1 raises guild property 990411 by a quarter.
            world.ConfigDataLoader.GetAllConfigDataGuildBuildingLevelDetailInfo()[990401].GuildLogicEffectList.Add(
                new GuildBuildingLevelDetailInfoGuildLogicEffectList { type = GuildLogicEffectType.GuildLogicEffectType_GuildProperties, P1 = 990411, P2 = 0.25f });
            // The provider reads level 1's detail row through this record alone, without the guild
            // block; its effect P2 is 0.25.
            var provider = new LBBuildingConfigPropertiesProvider(new GuildBuildingInfo { m_buildingType = Station, m_level = 1, m_status = GuildBuildingStatus.Normal });
            float result;
            // OneAddMulti gives 1 + 0.25 = 1.25 and OneSubMulti gives 1 - 0.25 = 0.75 for the same
            // property.
            Assert.True(provider.GetPropertiesByIdOneAddMulti(990411, out result, null));
            Assert.Equal(1.25f, result);
            Assert.True(provider.GetPropertiesByIdOneSubMulti(990411, out result, null));
            Assert.Equal(0.75f, result);
        }
    }
}
