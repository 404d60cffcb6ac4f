/*
 * Client-side buff that forwards config and instance id to
 * LBBufWeaponEquipCDSpeedUpByKillTargetBase, adding no behaviour of its own.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    public class LBBufWeaponEquipCDSpeedUpByKillTargetClient : LBBufWeaponEquipCDSpeedUpByKillTargetBase
    {
        public LBBufWeaponEquipCDSpeedUpByKillTargetClient(ConfigDataBufInfo confInfo, uint instanceId)
            : base(confInfo, instanceId)
        {
        }
    }
}
