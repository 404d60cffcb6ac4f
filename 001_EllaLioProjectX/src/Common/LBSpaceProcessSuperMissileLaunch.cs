/*
 * Represents a super-missile salvo, created with no main destination target. Instead,
 * AllocTargetForEvergyUnitLaunch gives each missile unit in the inherited unit list its own
 * target.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBSpaceProcessSuperMissileLaunch : LBSpaceProcessSuperWeaponLaunchBase
    {

        public LBSpaceProcessSuperMissileLaunch(
        UInt32 startTime, UInt32 instanceId,
        ILBSpaceTarget srcTarget,
        ILBSpaceProcessWeaponLaunchSource processSource)
       : base(startTime, instanceId, LBSpaceProcessType.SuperMissileLaunch, srcTarget, null, processSource)
        {

        }

        public LBSpaceProcessSuperMissileLaunch()
            : base(0, 0, LBSpaceProcessType.SuperMissileLaunch, null, null, null)
        {

        }

        public void Initilize(
            UInt32 startTime, UInt32 instanceId,
            ILBSpaceTarget srcTarget,
            ILBSpaceProcessWeaponLaunchSource processSource)
        {
            this.Initilize(
                startTime, instanceId,
                LBSpaceProcessType.SuperMissileLaunch,
                srcTarget,
                null,
                processSource);
        }

        public void AllocTargetForEvergyUnitLaunch(List<ILBSpaceTarget> targetList)
        {
            // Targets are dealt round-robin by index: with 5 units and 2 targets, the units get
            // targets 0, 1, 0, 1, 0. targetList must hold at least one entry, since its Count is
            // the divisor. Every unit entry must be an LBProcessSingleMissileUnitLaunchInfo for
            // the cast to give a non-null value.
            for (int i = 0; i < m_unitLaunchList.Count; ++i)
            {
                var unitLanch = m_unitLaunchList[i] as LBProcessSingleMissileUnitLaunchInfo;
                unitLanch.SetDestTarget(targetList[i % targetList.Count]);
            }
        }
    }
}
