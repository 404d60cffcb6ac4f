/*
 * Base contract for an equipment function's owner: ship, properties calculator, slot type and
 * group, equip type, configured and self buf ids, launch costs, charge time, and attaching a buf
 * to a target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.PropertiesCalculater;

namespace EllaLio.ProjectX.Common
{
    public interface IEquipFunctionCompOwner
    {
        ILBInSpaceShip GetOwnerShip();
        PropertiesCalculaterBase GetPropertiesCalc();
        ShipEquipSlotType GetSlotType();
        int GetSlotGroupIndex();
        EquipType GetEquipType();
        List<int> GetConfBufIdList();
        System.Collections.Generic.IEnumerable<int> GetSelfBufIdList();
        ushort CalcLaunchEnergyCost();
        ushort CalcLaunchFuelCost();
        ushort CalcChargeTime();
        UInt64 AttachBufByEquip2Target(LBSpaceProcessEquipLaunchBase processEquipLaunch, ILBSpaceTarget target, int bufId);
    }
}
