/*
 * Client-side periodic buff built from buff config and an instance id; its per-period hook is
 * overridden and does nothing on this side.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    public class LBBufDOTSuperWeaponEnergyClient : LBBufDotBase
    {
        public LBBufDOTSuperWeaponEnergyClient(ConfigDataBufInfo confInfo, uint instanceId)
            : base(confInfo, instanceId)
        {
        }

        protected override void OnPeriod(uint tickTime)
        {
        }
    }
}
