/*
 * Base for buff equipment groups that launch without choosing a target and count as non-hostile;
 * target validation stays with the inherited checks.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public abstract class LBEquipGroupAttachBuf2AroundBase : LBEquipGroupAttachBufBase
    {
        public LBEquipGroupAttachBuf2AroundBase(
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
