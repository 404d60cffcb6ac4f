/*
 * Base for non-hostile buff groups that launch without choosing a target; it fixes only those two
 * answers and keeps the inherited target validation unchanged.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public abstract class LBEquipGroupAttachBuf2TeamMamberBase : LBEquipGroupAttachBufBase
    {
        public LBEquipGroupAttachBuf2TeamMamberBase(
                                ILBInSpaceShip ownerShip, 
                                LBStaticWeaponEquipSlotGroup staticSlotGroup)
                : base(ownerShip, staticSlotGroup)
        {
        }

        public override bool IsNeedTargetOnLaunch()
        {
            return false;
        }

        public override bool IsHostile()
        {
            return false;
        }
    }
}
