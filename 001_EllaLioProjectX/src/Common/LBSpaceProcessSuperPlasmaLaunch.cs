/*
 * Represents a super plasma launch. It adds no state to the super-weapon launch base and only
 * fixes the process type to SuperPlasmaLaunch.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBSpaceProcessSuperPlasmaLaunch : LBSpaceProcessSuperWeaponLaunchBase
    {

        public LBSpaceProcessSuperPlasmaLaunch(
            uint startTime,
            uint instanceId,
            ILBSpaceTarget srcTarget,
            ILBSpaceTarget destTarget,
            ILBSpaceProcessWeaponLaunchSource processSource
            )
            : base(startTime, instanceId, LBSpaceProcessType.SuperPlasmaLaunch, srcTarget, destTarget, processSource)
        {

        }

        /// <summary>
        /// Builds an empty process with zero times and null targets, to be filled in later through
        /// Initilize.
        /// </summary>
        public LBSpaceProcessSuperPlasmaLaunch()
           : base(0, 0, LBSpaceProcessType.SuperPlasmaLaunch, null, null, null)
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
            // Supplies the fixed process type to the inherited overload.
            this.Initilize(
                startTime,
                instanceId,
                LBSpaceProcessType.SuperPlasmaLaunch,
                srcTarget,
                destTarget,
                processSource);
        }
    }
}
