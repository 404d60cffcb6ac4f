/*
 * Checks the guild action screen's cost and placement rules on a GuildWorld whose guild holds
 * GuildWorld.HeldSolarSystemId. World adds a config row for a test action id and sets the maximum
 * jump distance constant to 5. Each check that fails reports its reason through the ref error
 * code, which the tests assert after every false result.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using Xunit;

namespace ProjectX.Tests.Guild
{
    // The checks the guild action screen runs, in its order, on the player's own guild.
    [Collection("GameManager")]
    public class GuildActionTests
    {
        private const int ActionId = 990101;

        // An action of 100 information points, a quarter more per jump, up to 5 jumps away.
        private static GuildWorld World()
        {
            var world = new GuildWorld(GuildJobType.GuildJobType_Leader);
            // The row is stored straight into the loader's dictionary, so
            // GetConfigDataGuildActionInfo returns this object, and later edits to it change what
            // the checks read.
            world.ConfigDataLoader.GetAllConfigDataGuildActionInfo()[ActionId] = new ConfigDataGuildActionInfo
            {
                ID = ActionId,
                InformationPointCost = 100,
                InformationPointJumpMulti = 0.25f,
                NeedSolarSystemSovereignLevel = 1
            };
            int maxJumpId = (int)ConfigableConstId.ConfigableConstId_MaxGuildActionJumpDistance;
            world.ConfigDataLoader.GetAllConfigDataConfigableConst()[maxJumpId] = new ConfigDataConfigableConst { ID = maxJumpId, Value = 5 };
            return world;
        }

        [Fact]
        public void InformationPointsPayTheActionCostRaisedPerJumpWithinTheRange()
        {
            var world = World();
            var guild = world.Guild;
            var conf = world.ConfigDataLoader.GetConfigDataGuildActionInfo(ActionId);
            Assert.Equal(100UL, guild.CalcGuildActionInfomationPointCost(conf, 0, 0));
            // 100 * (1 + 0.25 * 3) = 175; 1 jump: 125.
            Assert.Equal(175UL, guild.CalcGuildActionInfomationPointCost(conf, 0, 3));
            Assert.Equal(125UL, guild.CalcGuildActionInfomationPointCost(conf, 0, 1));

            // err is shared across calls and is asserted only after a false result.
            int err = 0;
            world.SetCurrency(0, 174);
            // 174 is one point short of the 3-jump cost of 175, while 175 is enough, so a balance
            // equal to the cost passes.
            Assert.False(guild.IsEnoughInfoPoint(ActionId, GuildWorld.HeldSolarSystemId, 3, ref err));
            Assert.Equal(ErrorCode.ErrCodeGuildInformationPointNotEnoughError, err);
            world.SetCurrency(0, 175);
            Assert.True(guild.IsEnoughInfoPoint(ActionId, GuildWorld.HeldSolarSystemId, 3, ref err));

            // Farther than the configured range, or not reached at all (-1).
            world.SetCurrency(0, 100000);
            // Six jumps is one past the configured 5; even with 100000 points the range check
            // fails with its own code rather than the points code.
            Assert.False(guild.IsEnoughInfoPoint(ActionId, GuildWorld.HeldSolarSystemId, 6, ref err));
            Assert.Equal(ErrorCode.ErrCodeGuildActionJumpDistanceOutOfRange, err);
            Assert.False(guild.IsEnoughInfoPoint(ActionId, GuildWorld.HeldSolarSystemId, -1, ref err));
            Assert.Equal(ErrorCode.ErrCodeGuildActionJumpDistanceOutOfRange, err);
        }

        [Fact]
        public void AnActionStartsOnlyInAHeldSolarSystemOfItsSovereignLevel()
        {
            var world = World();
            var guild = world.Guild;
            int err = 0;
            // Both checks pass for the held system against the row's level of 1.
            Assert.True(guild.IsSovereignFit(ActionId, GuildWorld.HeldSolarSystemId, ref err));
            Assert.True(guild.IsSolarSystemSovereignLevelFit(ActionId, GuildWorld.HeldSolarSystemId, ref err));

            // The next system's id is not held, so the sovereignty check fails.
            Assert.False(guild.IsSovereignFit(ActionId, GuildWorld.HeldSolarSystemId + 1, ref err));
            Assert.Equal(ErrorCode.ErrCodeGuildActionNeedSolarSystemSovereign, err);
            // An unknown action id is reported as a missing config row, even for the held system.
            Assert.False(guild.IsSovereignFit(ActionId + 1, GuildWorld.HeldSolarSystemId, ref err));
            Assert.Equal(ErrorCode.ErrCodeGuildActionConfigIdNotFound, err);

            // A held system without flourish is at level 1.
            world.ConfigDataLoader.GetConfigDataGuildActionInfo(ActionId).NeedSolarSystemSovereignLevel = 2;
            // Raising the row's requirement to 2 fails the level check with the flourish code.
            Assert.False(guild.IsSolarSystemSovereignLevelFit(ActionId, GuildWorld.HeldSolarSystemId, ref err));
            Assert.Equal(ErrorCode.ErrCodeGuildActionSolarSystemFlourisValueNotEnoughError, err);
        }
    }
}
