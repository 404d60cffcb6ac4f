/*
 * Unit-tests the client-side production checks on a GuildWorld's guild block, with no server
 * involved. World builds a block holding one idle line, one producing line, a test template,
 * currency and ore. Each test calls the Check methods directly and reads the error code and
 * computed costs from their out parameters. The player's job is passed to World, so the same setup
 * serves both a permitted and an unpermitted player.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using Xunit;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// Sharing the GameManager collection keeps these tests from running in parallel with the other
    /// tests in it.
    /// </summary>
    [Collection("GameManager")]
    public class GuildProductionTests
    {
        /// <summary>
        /// The id under which World writes its template into the loaded table, overwriting any
        /// entry there.
        /// </summary>
        private const int TempleteId = 990001;
        private const int OreId = 300;

        // One product costs 2 ore and 1000 trade money and takes 60 s; one held solar system unlocks it.
        private static GuildWorld World(params GuildJobType[] jobs)
        {
            // The jobs given set the player's guild permissions; Manager may start a line and
            // Default may not.
            var world = new GuildWorld(jobs);
            // Written straight into the loader's template dictionary, so the checks find it by id.
            world.ConfigDataLoader.GetAllConfigDataGuildProduceTempleteInfo()[TempleteId] = new ConfigDataGuildProduceTempleteInfo
            {
                ID = TempleteId,
                SovereignGalaxyCount = 1,
                TimeCost = 60,
                TempleteCategory = GuildProduceCategory.GuildProduceCategory_BuildingProduceTemplete,
                CostList = new List<CostInfo>
                {
                    new CostInfo { CostType = CostType.CostType_Item, P1 = (int)StoreItemType.StoreItemType_Normal, P2 = OreId, P3 = 2 },
                    new CostInfo { CostType = CostType.CostType_Currency, P1 = 1, P2 = 1000 },
                }
            };
            world.LB.RefreshProductionLineList(new List<GuildProductionLineInfo>
            {
                new GuildProductionLineInfo { m_productionLineId = 1, m_solarSystemId = GuildWorld.HeldSolarSystemId },
                new GuildProductionLineInfo { m_productionLineId = 2, m_solarSystemId = GuildWorld.HeldSolarSystemId, m_productionTempleteId = TempleteId, m_productionCount = 1, m_endTime = DateTime.Now.AddHours(1) },
            });
            // 5000 money pays for five products at 1000 each, not six.
            world.SetCurrency(5000, 0);
            // Two store slots of the same ore, 4 and 3, which the checks sum to 7.
            world.SetStore(new ItemInfo { m_type = StoreItemType.StoreItemType_Normal, m_configId = OreId, m_count = 4 },
                new ItemInfo { m_type = StoreItemType.StoreItemType_Normal, m_configId = OreId, m_count = 3 });
            return world;
        }

        [Fact]
        public void AnIdleLineStartsWhenTheGuildPaysTheRealCostOfTheCount()
        {
            var lb = World(GuildJobType.GuildJobType_Manager).LB;
            int err;
            ulong money;
            int time;
            List<CostInfo> items;

            // Three products: 3000 money, 180 s, 6 ore of the 7 held over two slots.
            Assert.True(lb.CheckProductionLineStart(1, TempleteId, 3, out err, out money, out time, out items), "err " + err);
            // Costs scale with the count: 3 × 1000 money, 3 × 60 s and 3 × 2 ore.
            Assert.Equal(3000UL, money);
            Assert.Equal(180, time);
            // The ore from both slots comes back as one cost entry.
            Assert.Equal(OreId, Assert.Single(items).P2);
            Assert.Equal(6, items[0].P3);

            // Four products need 8 ore of the 7 held and are refused for items, though 4000 money
            // would suffice.
            Assert.False(lb.CheckProductionLineStart(1, TempleteId, 4, out err, out money, out time, out items));
            Assert.Equal(ErrorCode.ErrCodeGuildProductionCostItemNotEnough, err);
            // Six products lack both money (6000 of 5000) and ore (12 of 7); the currency error is
            // the one reported.
            Assert.False(lb.CheckProductionLineStart(1, TempleteId, 6, out err, out money, out time, out items));
            Assert.Equal(ErrorCode.ErrCodeGuildProductionCostCurrencyNotEnough, err);
        }

        [Fact]
        public void ABusyLineAnUnheldTemplateOrAPlayerWithoutTheRightIsRefused()
        {
            var world = World(GuildJobType.GuildJobType_Manager);
            int err;
            ulong money;
            int time;
            List<CostInfo> items;
            Assert.False(world.LB.CheckProductionLineStart(2, TempleteId, 1, out err, out money, out time, out items));
            Assert.Equal(ErrorCode.ErrCodeGuildProductionNotIdle, err);
            Assert.False(world.LB.CheckProductionLineStart(9, TempleteId, 1, out err, out money, out time, out items));
            Assert.Equal(ErrorCode.ErrCodeGuildProductionIdNotFind, err);

            // Two held systems are now needed while the world holds one.
            world.ConfigDataLoader.GetConfigDataGuildProduceTempleteInfo(TempleteId).SovereignGalaxyCount = 2;
            Assert.False(world.LB.CheckProductionLineStart(1, TempleteId, 1, out err, out money, out time, out items));
            Assert.Equal(ErrorCode.ErrCodeGuildProductionSolarSystemCountLess, err);

            // A fresh world whose player has the default job lacks the right to start.
            Assert.False(World(GuildJobType.GuildJobType_Default).LB.CheckProductionLineStart(1, TempleteId, 1, out err, out money, out time, out items));
            Assert.Equal(ErrorCode.ErrCodeGuildProductionNotPermission, err);
        }

        [Fact]
        public void AProducingLineIsSpedUpForItsLevelsPriceAndTakenOnceItsShortenedTimeIsUp()
        {
            var world = World(GuildJobType.GuildJobType_Manager);
            int midCostId = (int)ConfigableConstId.ConfigableConstId_GuildProductionMidLevelSpeedUpCost;
            // Sets the mid level's price to 300 for this world only.
            world.ConfigDataLoader.GetAllConfigDataConfigableConst()[midCostId] = new ConfigDataConfigableConst { ID = midCostId, Value = 300 };
            var lb = world.LB;
            var now = DateTime.Now;
            int err;
            int cost;
            // 299 is one short of the price; 300 passes and costs exactly that.
            Assert.False(lb.CheckProductionLineSpeedUpByTradeMoney(2, (int)GuildProductionSpeedUpLevel.MidLevel, 299, now, out err, out cost));
            Assert.Equal(ErrorCode.ErrCodeGuildProductionSpeedUpCurrencyNotEnough, err);
            Assert.True(lb.CheckProductionLineSpeedUpByTradeMoney(2, (int)GuildProductionSpeedUpLevel.MidLevel, 300, now, out err, out cost));
            Assert.Equal(300, cost);
            Assert.False(lb.CheckProductionLineSpeedUpByTradeMoney(2, 3, 300, now, out err, out cost));
            Assert.Equal(ErrorCode.ErrCodeGuildProductionSpeedUpLevelError, err);
            Assert.False(lb.CheckProductionLineSpeedUpByTradeMoney(1, (int)GuildProductionSpeedUpLevel.MidLevel, 300, now, out err, out cost));
            Assert.Equal(ErrorCode.ErrCodeGuildProductionNotInProduce, err);

            // Line 2 ends in an hour: cancelled while it runs, taken once sped up by an hour.
            Assert.True(lb.CheckProductionLineCancel(2, now, out err));
            // At the test's now, about an hour is still left.
            Assert.False(lb.CheckProductionLineComplete(2, now, out err));
            Assert.Equal(ErrorCode.ErrCodeGuildProductionNotCompleted, err);
            // The two 1800 s speed-ups add up to 3600 s, the whole hour; if the second replaced
            // the first, half an hour would remain and the next check would fail.
            lb.UpdateProductionLineSpeedUpTime(2, 1800);
            lb.UpdateProductionLineSpeedUpTime(2, 1800);
            Assert.True(lb.CheckProductionLineComplete(2, now.AddSeconds(1), out err));
            // Once the line is complete it no longer counts as producing, so a cancel is refused.
            Assert.False(lb.CheckProductionLineCancel(2, now.AddSeconds(1), out err));
            Assert.Equal(ErrorCode.ErrCodeGuildProductionNotInProduce, err);
        }

        [Fact]
        public void AnAddedLineIsHeldAndCanStartAndItsIdIsNotAddedTwice()
        {
            var world = World(GuildJobType.GuildJobType_Manager);
            // A line added with a new id joins the block's list and can start like the others.
            Assert.True(world.LB.AddGuildProductionLine(new GuildProductionLineInfo { m_productionLineId = 3, m_solarSystemId = GuildWorld.HeldSolarSystemId }));
            Assert.NotNull(world.LB.GetGuildProductionLineById(3));
            int err;
            ulong money;
            int time;
            List<CostInfo> items;
            Assert.True(world.LB.CheckProductionLineStart(3, TempleteId, 1, out err, out money, out time, out items), "err " + err);
            // Adding id 3 a second time returns false.
            Assert.False(world.LB.AddGuildProductionLine(new GuildProductionLineInfo { m_productionLineId = 3 }));
        }
    }
}
