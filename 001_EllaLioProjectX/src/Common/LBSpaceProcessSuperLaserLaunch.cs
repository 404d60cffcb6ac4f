/*
 * Describes one super-laser firing as a process. On top of the super-weapon launch base it keeps
 * three phase end times, a final critical rate, and a list of extra targets hit besides the main
 * target, paired with a parallel list of damage records. Both constructors and Initilize fix the
 * process type to SuperLaserLaunch and hand the rest to the base. ClearProcess resets every added
 * field so the object can be set up again through Initilize.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBSpaceProcessSuperLaserLaunch : LBSpaceProcessSuperWeaponLaunchBase
    {
        /// <summary>
        /// Absolute end times of three attack phases, written together by SetAttackTime and zero
        /// after ClearProcess. The code here does not check that they are in order.
        /// </summary>
        protected uint m_t1EndTime;
        protected uint m_t2EndTime;
        protected uint m_t3EndTime;
        protected float m_propertyCriticalRateFinal;
        protected List<ILBSpaceTarget> m_extraHitTargetList;
        /// <summary>
        /// Null until SetExtraHitTarget supplies it. Its entries are expected to line up by index
        /// with m_extraHitTargetList.
        /// </summary>
        protected List<LBBulletDamageInfo> m_damageInfoForExtraTargets;

        public LBSpaceProcessSuperLaserLaunch(
            uint startTime,
            uint instanceId,
            ILBSpaceTarget srcTarget,
            ILBSpaceTarget destTarget,
            ILBSpaceProcessLaserLaunchSource processSource
            )
            : base(startTime, instanceId, LBSpaceProcessType.SuperLaserLaunch, srcTarget, destTarget, processSource)
        {
            // The target list starts empty rather than null because ClearProcess calls Clear on
            // it.
            m_extraHitTargetList = new List<ILBSpaceTarget>();
        }

        public LBSpaceProcessSuperLaserLaunch()
           : base(0, 0, LBSpaceProcessType.SuperLaserLaunch, null, null, null)
        {
            m_extraHitTargetList = new List<ILBSpaceTarget>();
        }

        public void Initilize(
            uint startTime,
            uint instanceId,
            ILBSpaceTarget srcTarget,
            ILBSpaceTarget destTarget,
            ILBSpaceProcessLaserLaunchSource processSource
        )
        {
            this.Initilize(
                startTime,
                instanceId,
                LBSpaceProcessType.SuperLaserLaunch,
                srcTarget,
                destTarget,
                processSource);
        }

        public override void ClearProcess()
        {
            base.ClearProcess();
            m_t1EndTime = 0;
            m_t2EndTime = 0;
            m_t3EndTime = 0;
            m_propertyCriticalRateFinal = 0;
            // This is whatever list SetExtraHitTarget last stored, held by reference, so clearing
            // it also empties a list the caller passed in.
            m_extraHitTargetList.Clear();
            m_damageInfoForExtraTargets = null;
            return;
        }

        public void SetCriticalRate(float propertyCriticalRateFinal)
        {
            m_propertyCriticalRateFinal = propertyCriticalRateFinal;
            return;
        }

        public float GetCriticalRateFinal()
        {
            return m_propertyCriticalRateFinal;
        }

        public void SetAttackTime(uint t1EndTime, uint t2EndTime, uint t3Endtime)
        {
            m_t1EndTime = t1EndTime;
            m_t2EndTime = t2EndTime;
            m_t3EndTime = t3Endtime;
            return;
        }

        public uint GetT1EndTime()
        {
            return m_t1EndTime;
        }

        public uint GetT2EndTime()
        {
            return m_t2EndTime;
        }

        public uint GetT3EndTime()
        {
            return m_t3EndTime;
        }

        public void SetExtraHitTarget(
            List<ILBSpaceTarget> extraTargetList,
            List<LBBulletDamageInfo> damageInfoForExtraTargets)
        {
            // Both lists are stored as given, not copied.
            m_extraHitTargetList = extraTargetList;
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
