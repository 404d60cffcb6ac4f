/*
 * Extends the static ship contract for a flag ship. It adds a ulong instance id and hangar index,
 * flag ship basic info, weapon equip setup with a flag-ship environment, and a guild item store.
 */
using Dest.Math;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface ILBStaticFlagShip : ILBStaticShip, ILBSpaceShipBasic, ILBShipItemStoreContainer
    {
        #region LogicBlock
        ulong GetInstanceId();
        LogicBlockFlagShipCompStaticBasicInfo GetLBFlagShipBasicInfo();
        LogicBlockShipCompWeaponEquipSetupBase GetLBWeaponEquipSetup();
        LogicBlockShipCompWeaponEquipSetupEnv4FlagShip GetLBWeaponEquipSetupEnv();
        IGuildItemStoreItemOperationBase GetGuildItemStore();
        int GetHangarIndex();
        #endregion
    }
}
