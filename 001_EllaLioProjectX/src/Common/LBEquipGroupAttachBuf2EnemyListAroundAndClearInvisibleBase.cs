/*
 * Base for hostile buff groups that launch without a target and vet each surrounding target with
 * their own full list of checks instead of the inherited one.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public abstract class LBEquipGroupAttachBuf2EnemyListAroundAndClearInvisibleBase : LBEquipGroupAttachBufBase
    {
        public LBEquipGroupAttachBuf2EnemyListAroundAndClearInvisibleBase(
            ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup)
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
        /// The checks run in a fixed order and the first failure sets the code, so a target that is
        /// both dead and friendly reports -605, not -606. Only the IFF state Friend is rejected
        /// here, so neutral targets go on to the later checks.
        /// </summary>
        public override bool IsTargetValid(ILBSpaceTarget target, out int errCode)
        {
            errCode = 0;
            if (target == null)
            {
                errCode = -602;
                return false;
            }

            if (target.IsDead())
            {
                errCode = -605;
                return false;
            }

            if (target.IsStateFreeze())
            {
                errCode = -615;
                return false;
            }

            if (target.IsInJumping())
            {
                errCode = -623;
                return false;
            }

            if (!IsTargetOnFireRange(target))
            {
                errCode = -608;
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

            // The PVP check runs last and writes errCode itself; it is passed true because this
            // group is hostile.
            if (!m_ownerShip.GetLBFireControll().CheckPVPTargetValid(target, 
                    IsHostile(), out errCode))
            {
                return false;
            }

            return true;
        }
    }
}
