/*
 * Extends the laser single-fire process with a list of extra targets hit by the same shot and a
 * matching list of damage records. The process type is fixed to SuperLaserSingleFire in both
 * constructors and in Initilize.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBSpaceProcessSuperLaserSingleFire : LBSpaceProcessLaserSingleFire
    {
        /// <summary>
        /// Neither constructor creates these lists. Both getters return null until
        /// SetExtraBulletHitTarget runs, and again after ClearProcess.
        /// </summary>
        protected List<ILBSpaceTarget> m_extraHitTargetList;
        protected List<LBBulletDamageInfo> m_damageInfoForExtraTargets;

        public LBSpaceProcessSuperLaserSingleFire(
            UInt16 bulletIndex,
            uint startTime,
            uint instanceId,
            ILBSpaceTarget srcTarget,
            ILBSpaceTarget destTarget,
            ILBSpaceProcessLaserLaunchSource processSource
            )
            : base(bulletIndex, startTime, instanceId, LBSpaceProcessType.SuperLaserSingleFire, srcTarget, destTarget, processSource)
        {

        }

        public LBSpaceProcessSuperLaserSingleFire()
            : base(0, 0, 0, LBSpaceProcessType.SuperLaserSingleFire, null, null, null)
        {

        }

        public void Initilize(
            UInt16 bulletIndex,
            uint startTime,
            uint instanceId,
            ILBSpaceTarget srcTarget,
            ILBSpaceTarget destTarget,
            ILBSpaceProcessLaserLaunchSource processSource
        )
        {
            // Forwards to the inherited overload that takes a process type, so callers need not
            // supply it.
            this.Initilize(
                bulletIndex,
                startTime,
                instanceId,
                LBSpaceProcessType.SuperLaserSingleFire,
                srcTarget,
                destTarget,
                processSource);
        }

        public override void ClearProcess()
        {
            base.ClearProcess();
            // Setting the fields to null, rather than clearing the lists, leaves the caller's
            // lists untouched.
            m_extraHitTargetList = null;
            m_damageInfoForExtraTargets = null;
            return;
        }

        public void SetExtraBulletHitTarget(List<ILBSpaceTarget> targetList, List<LBBulletDamageInfo> damageInfoForExtraTargets)
        {
            // The lists are kept by reference, and entry i of the damage list is meant for target
            // i.
            m_extraHitTargetList = targetList;
            m_damageInfoForExtraTargets = damageInfoForExtraTargets;
            return;
        }

        public List<ILBSpaceTarget> GetExtraBulletHitTarget()
        {
            return m_extraHitTargetList;
        }

        public List<LBBulletDamageInfo> GetDamageInfoForExtraTargets()
        {
            return m_damageInfoForExtraTargets;
        }
    }
}
