using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public static partial class CommonLogicUtil
    {
        /// <summary>
        /// The damage multiplier of one laser fire over its whole beam: the area under the three
        /// steps of the multiplier (step 1 held, step 2 a ramp from the step-1 to the step-3
        /// multiplier, step 3 held) counted in 500 ms units, as ShipViewPropertiesHelper sums it.
        /// No laser damage config counts as 1.
        /// </summary>
        public static float CalcLaserDamageMultiForWaveGroupDamage(ConfigDataLaserDamageInfo laserDamageInfo)
        {
            if (laserDamageInfo == null)
            {
                return 1.0f;
            }
            return (laserDamageInfo.LaserStep1DamageMulti * laserDamageInfo.LaserStep1Time * 1.0f) / 500 +
                ((laserDamageInfo.LaserStep1DamageMulti + laserDamageInfo.LaserStep3DamageMulti) * laserDamageInfo.LaserStep2Time * 1.0f) * 0.5f / 500 +
                (laserDamageInfo.LaserStep3DamageMulti * laserDamageInfo.LaserStep3Time * 1.0f) / 500;
        }
    }
}
