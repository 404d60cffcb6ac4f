/*
 * Base for hostile buff groups that need a target at launch. The target must pass the inherited
 * checks, must not be friendly and must not carry the not-attackable flag.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public abstract class LBEquipGroupAttachBuf2EnemyTargetBase : LBEquipGroupAttachBufBase
    {
        protected LBEquipGroupAttachBuf2EnemyTargetBase(
            ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup)
            : base(ownerShip, staticSlotGroup)
        {
        }

        public override bool IsNeedTargetOnLaunch()
        {
            return true;
        }

        public override bool IsHostile()
        {
            return true;
        }

        /// <summary>
        /// Friendliness is tested before the flag, so a friendly target that also has the flag
        /// reports -606. A failing base check returns the base's own code.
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
