/*
 * Abstract equipment group that launches without a target, is not hostile, and rejects every
 * target except its own ship.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    abstract public class LBEquipGroupStartAllWeaponEquipGroupCDBase : LBEquipGroupBase
    {
        public LBEquipGroupStartAllWeaponEquipGroupCDBase(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup)
            :
            base(ownerShip, staticSlotGroup)
        {
        }
        override public bool IsNeedTargetOnLaunch()
	    {
            return false;
	    }
        override public bool IsHostile()
        {
            return false;
        }
        override public bool IsTargetValid(ILBSpaceTarget target, out int errCode)
        {
            errCode = 0;

            // The target check compares object ids; any object other than the owner ship gives
            // -609.
            if (m_ownerShip.GetObjectId() != target.GetObjectId())
            {
                // 必须是自己
                errCode = -609;
                return false;
            }

            return true;
        }
    }
}
