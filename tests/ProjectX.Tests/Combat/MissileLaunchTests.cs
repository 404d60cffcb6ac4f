using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using Xunit;

namespace ProjectX.Tests.Combat
{
    /// <summary>
    /// A missile launch's pre-calculation for the defender drones that shoot its missiles down
    /// (LBSpaceProcessMissileLaunch).
    /// </summary>
    public class MissileLaunchTests
    {
        [Fact]
        public void DefendersPreCalcAMissileLaunchOnlyWhileOneOfItsMissilesIsLeft()
        {
            var launch = new LBSpaceProcessMissileLaunch(0, 1, null, null, 0, new ConfigDataMissileInfo { ArmorBasic = 10 }, null);
            launch.AddUnitLaunchInfo(new LBProcessSingleUnitLaunchInfo());
            launch.AddUnitLaunchInfo(new LBProcessSingleUnitLaunchInfo());
            launch.InitForPreCalc();
            Assert.True(launch.IsNeedPreCalc4Defender());
            // One missile shot down: the other is still there to shoot at.
            Assert.True(launch.OnPreCalcHit(0, 10));
            Assert.True(launch.IsNeedPreCalc4Defender());
            // Both shot down: nothing is left.
            Assert.True(launch.OnPreCalcHit(1, 10));
            Assert.False(launch.IsNeedPreCalc4Defender());
        }
    }
}
