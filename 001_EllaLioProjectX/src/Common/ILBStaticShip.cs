/*
 * Sets the base of the static ship contracts: basic context, captain, weapon equip and properties
 * calculation. GetLBCaptain returns the static captain type here, while ILBInSpaceShip returns an
 * in-space captain.
 */
using Dest.Math;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface ILBStaticShip : ILBSpaceShipBasic, ILBShipItemStoreContainer
    {
        #region LogicBlock
        LogicBlockShipCompStaticBasicCtx GetLBStaticBasicCtx();

        LogicBlockShipCompStaticCaptain GetLBCaptain();

        LogicBlockShipCompStaticWeaponEquipBase GetLBWeaponEquip();

        LogicBlockCompPropertiesCalc GetLBPropertiesCalc();

        #endregion
    }
}
