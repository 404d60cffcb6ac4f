/*
 * Base for non-hostile buff groups that launch without a target and require each target to pass
 * the inherited checks and to be a friend of the owner ship.
 */
using System;


namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public abstract class LBEquipGroupAttachBuf2AroundFriendBase : LBEquipGroupAttachBufBase
    {
        public LBEquipGroupAttachBuf2AroundFriendBase(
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
        /// A failing base check returns at once with the base's error code. Otherwise any IFF state
        /// other than Friend, such as neutral or enemy, is rejected with -617.
        /// </summary>
        public override bool IsTargetValid(ILBSpaceTarget target, out int errCode)
        {
            errCode = 0;
            if (!base.IsTargetValid(target, out errCode))
            {
                return false;
            }

            var iff = m_ownerShip.GetLBIFF().GetIFFStateForTarget(target);
            if (iff != IFFState.Friend)
            {
                errCode = -617;
                return false;
            }
            return true;
        }
    }
}
