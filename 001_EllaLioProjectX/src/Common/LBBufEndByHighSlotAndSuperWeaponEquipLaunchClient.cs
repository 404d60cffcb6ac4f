/*
 * Ship fight buff that passes config and instance id to LBShipFightBuf; LBBuffFactoryClient builds
 * it for BufType_EndByHighSlotAndSuperWeaponEquipLaunch.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public class LBBufEndByHighSlotAndSuperWeaponEquipLaunchClient : LBShipFightBuf
    {
        public LBBufEndByHighSlotAndSuperWeaponEquipLaunchClient(ConfigDataBufInfo confInfo, uint instanceId)
            : base(confInfo, instanceId)
        {
        }
    }
}
