/*
 * Base for hostile buff groups that launch without a target and accept surrounding targets that
 * pass the inherited checks and are not friends.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public abstract class LBEquipGroupAttachBuf2EnemyListAroundBase : LBEquipGroupAttachBufBase
    {
        public LBEquipGroupAttachBuf2EnemyListAroundBase(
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
            return true;
        }

        /// <summary>
        /// After the base checks, the IFF state Friend gives -606 and a not-attackable flag gives
        /// -618. Neutral targets without the flag pass, and a failing base check keeps the base's
        /// own code.
        /// </summary>
        public override bool IsTargetValid(ILBSpaceTarget target, out int errCode)
        {
            errCode = 0;
            if (!base.IsTargetValid(target, out errCode))
            {
                return false;
            }
            var iff = m_ownerShip.GetLBIFF().GetIFFStateForTarget(target);
            if (iff == IFFState.Friend)
            {
                errCode = -606;
                return false;
            }
            if (target.IsWithNotAttackableFlag())
            {
                errCode = -618;
                return false;
            }

            return true;
        }
    }
}
