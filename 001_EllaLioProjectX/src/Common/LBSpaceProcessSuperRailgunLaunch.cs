/*
 * Represents a super-railgun launch on the super-weapon launch base. It adds a list of extra
 * targets and a parallel list of their damage records, with the process type fixed to
 * SuperRailgunLaunch in both constructors and Initilize.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBSpaceProcessSuperRailgunLaunch : LBSpaceProcessSuperWeaponLaunchBase
    {
        /// <summary>
        /// Neither constructor creates these lists. Both are null until SetExtraHitTarget runs and
        /// are set back to null by ClearProcess, so GetExtraHitTarget and
        /// GetDamageInfoForExtraTargets can return null.
        /// </summary>
        protected List<ILBSpaceTarget> m_extraHitTargetList;
        protected List<LBBulletDamageInfo> m_damageInfoForExtraTargets;

        public LBSpaceProcessSuperRailgunLaunch(
            uint startTime,
            uint instanceId,
            ILBSpaceTarget srcTarget,
            ILBSpaceTarget destTarget,
            ILBSpaceProcessWeaponLaunchSource processSource
            )
            : base(startTime, instanceId, LBSpaceProcessType.SuperRailgunLaunch, srcTarget, destTarget, processSource)
        {
        }

        public LBSpaceProcessSuperRailgunLaunch()
           : base(0, 0, LBSpaceProcessType.SuperRailgunLaunch, null, null, null)
        {
        }

        public void Initilize(
            uint startTime,
            uint instanceId,
            ILBSpaceTarget srcTarget,
            ILBSpaceTarget destTarget,
            ILBSpaceProcessWeaponLaunchSource processSource
        )
        {
            // Passes the fixed process type to the inherited overload that takes one.
            this.Initilize(
                startTime,
                instanceId,
                LBSpaceProcessType.SuperRailgunLaunch,
                srcTarget,
                destTarget,
                processSource);
        }

        public override void ClearProcess()
        {
            base.ClearProcess();
            m_extraHitTargetList = null;
            m_damageInfoForExtraTargets = null;
            return;
        }

        public void SetExtraHitTarget(List<ILBSpaceTarget> extraTargetList, List<LBBulletDamageInfo> damageInfoForExtraTargets)
        {
            // Both lists are kept by reference as given, and entry i of the damage list is meant
            // for target i.
            m_extraHitTargetList = extraTargetList;
            m_damageInfoForExtraTargets = damageInfoForExtraTargets;
        }

        public List<ILBSpaceTarget> GetExtraHitTarget()
        {
            return m_extraHitTargetList;
        }

        public List<LBBulletDamageInfo> GetDamageInfoForExtraTargets()
        {
            return m_damageInfoForExtraTargets;
        }
    }
}
