/*
 * Checks two common-logic helpers: the damage multiplier a three-step laser gives a wave group's
 * damage, and whether a ship type passes a ship-type limit list for player, wingman and
 * hired-captain ships.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using Xunit;

namespace ProjectX.Tests.Common
{
    public class CommonLogicUtilTests
    {
        [Fact]
        public void LaserWaveMultiplierIsTheAreaUnderTheThreeSteps()
        {
            // Multipliers 1 and 2, each step 500 ms: 1 + (1 + 2) / 2 + 2.
            var info = new ConfigDataLaserDamageInfo
            {
                LaserStep1DamageMulti = 1f,
                LaserStep1Time = 500,
                LaserStep2Time = 500,
                LaserStep3DamageMulti = 2f,
                LaserStep3Time = 500
            };
            // The third argument is the precision, so the result is compared to 4.5 rounded to
            // three decimal places.
            Assert.Equal(4.5f, CommonLogicUtil.CalcLaserDamageMultiForWaveGroupDamage(info), 3);
            // A weapon without laser damage config keeps its damage.
            Assert.Equal(1f, CommonLogicUtil.CalcLaserDamageMultiForWaveGroupDamage(null));
        }

        [Fact]
        public void AnEmptyShipTypeLimitLetsEveryShipIn()
        {
            // Both null and an empty list mean there is no limit, so even a cruiser passes.
            Assert.True(CommonLogicUtil.IsMatchShipTypeLimitForPlayerShip(null, ShipType.ShipType_Cruiser));
            Assert.True(CommonLogicUtil.IsMatchShipTypeLimitForPlayerShip(new List<ShipType>(), ShipType.ShipType_Cruiser));

            // A non-empty list admits only the types it names, as the frigate and battleship
            // checks below show.
            var frigatesOnly = new List<ShipType> { ShipType.ShipType_Frigate };
            Assert.True(CommonLogicUtil.IsMatchShipTypeLimitForWingManShip(frigatesOnly, ShipType.ShipType_Frigate));
            Assert.False(CommonLogicUtil.IsMatchShipTypeLimitForHiredCaptainShip(frigatesOnly, ShipType.ShipType_BattleShip));
        }
    }
}
