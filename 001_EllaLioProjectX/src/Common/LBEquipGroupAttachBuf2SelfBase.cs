/*
 * Base for non-hostile buff groups that launch without a target and accept only the owner ship
 * itself as a target.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public abstract class LBEquipGroupAttachBuf2SelfBase : LBEquipGroupAttachBufBase
    {
        public LBEquipGroupAttachBuf2SelfBase(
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

        /// <summary>
        /// Validity is decided purely by whether the object id equals the owner ship's id. The
        /// inherited checks are not run, and any other object gives -609.
        /// </summary>
        public override bool IsTargetValid(ILBSpaceTarget target, out int errCode)
        {
            errCode = 0;

            if (m_ownerShip.GetObjectId() != target.GetObjectId())
            {
                errCode = -609;
                return false;
            }
            return true;
        }
    }
}
