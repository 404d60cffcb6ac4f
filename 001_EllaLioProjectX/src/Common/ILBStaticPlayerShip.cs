/*
 * Extends the static ship contract for a player ship. It adds an instance id, hangar index and
 * weapon equip setup, with a player-ship environment, an ammo setup block and the player context.
 */
using Dest.Math;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface ILBStaticPlayerShip : ILBStaticShip, ILBSpaceShipBasic, ILBShipItemStoreContainer
    {
        #region LogicBlock
        ulong GetInstanceId();
        LogicBlockShipCompWeaponEquipSetupBase GetLBWeaponEquipSetup();
        LogicBlockShipCompWeaponEquipSetupEnv4PlayerShip GetLBWeaponEquipSetupEnv();
        LogicBlockShipCompWeaponAmmoSetup4PlayerShip GetLBWeaponAmmoSetup();

        ILBPlayerContext GetLBPlayerContext();
        int GetHangarIndex();
        #endregion
    }
}
