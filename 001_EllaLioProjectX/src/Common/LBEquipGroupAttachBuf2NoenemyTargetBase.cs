/*
 * Base for non-hostile buff groups that need a target at launch and accept any target that passes
 * the inherited checks and is not an enemy.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public abstract class LBEquipGroupAttachBuf2NoenemyTargetBase : LBEquipGroupAttachBufBase
    {
        public LBEquipGroupAttachBuf2NoenemyTargetBase(
                                ILBInSpaceShip ownerShip, 
                                LBStaticWeaponEquipSlotGroup staticSlotGroup)
                : base(ownerShip, staticSlotGroup)
        {
        }

        public override bool IsNeedTargetOnLaunch()
        {
            return true;
        }

        public override bool IsHostile()
        {
            return false;
        }

        /// <summary>
        /// Only the IFF state Enemy is rejected, with -614, so friends and every other state pass
        /// once the base checks succeed.
        /// </summary>
        public override bool IsTargetValid(ILBSpaceTarget target, out int errCode)
        {
            errCode = 0;
            if (!base.IsTargetValid(target, out errCode))
            {
                return false;
            }

            var iff = m_ownerShip.GetLBIFF().GetIFFStateForTarget(target);
            if (iff == IFFState.Enemy)
            {
                errCode = -614;
                return false;
            }
            return true;
        }
    }
}
