/*
 * Client-side periodic buff built from buff config and an instance id; it takes no percentage
 * flag, and its per-period hook is empty.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    public class LBBufHOTSuperWeaponEnergyClient : LBBufHotBase
    {
        public LBBufHOTSuperWeaponEnergyClient(ConfigDataBufInfo confInfo, uint instanceId) : base(confInfo, instanceId)
        {
        }

        protected override void OnPeriod(uint tickTime)
        {
        }
    }
}
