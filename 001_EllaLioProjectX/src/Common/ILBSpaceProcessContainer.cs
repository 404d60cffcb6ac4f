/*
 * Space processes are LBSpaceProcess instances such as weapon, equip, laser, drone and
 * periodic-damage launches. They are registered with a container that is ticked with the current
 * time and can cancel them singly or by destination target. ILBSpaceContext extends this
 * container. Source objects receive callbacks through a family of interfaces:
 * ILBSpaceProcessSource declares end and cancel, and each derived interface adds callbacks for one
 * launch kind.
 */
using Dest.Math;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface ILBSpaceProcessContainer
    {
        LBSpaceProcess GetProcessByInstanceId(uint instanceId);
        /// <summary>
        /// Tick takes the current time as a uint, the same type ILBSpaceContext.GetCurrTime
        /// returns.
        /// </summary>
        void Tick(uint currTime);
        void RegistProcess(LBSpaceProcess process);
        void CancelProcess(LBSpaceProcess process);
        void CancelAllProcessByDestTarget(ILBSpaceTarget destTarget);
    }

    public interface ILBSpaceProcessSource
    {
        void OnProcessEnd(LBSpaceProcess process);

        void OnProcessCancel(LBSpaceProcess process);
    }

    /// <summary>
    /// Weapon launch callbacks are per unit and identify the unit by a ushort index within the
    /// process.
    /// </summary>
    public interface ILBSpaceProcessWeaponLaunchSource : ILBSpaceProcessSource
    {
        void OnProcessUnitStartCharge(LBSpaceProcessWeaponLaunchBase process, ushort unitIndex);

        void OnProcessUnitFire(LBSpaceProcessWeaponLaunchBase process, ushort unitIndex);
    }

    /// <summary>
    /// Equip launch callbacks are per process, without a unit index. OnProcessEffect also passes an
    /// effect string.
    /// </summary>
    public interface ILBSpaceProcessEquipLaunchSource : ILBSpaceProcessSource
    {
        void OnProcessStartCharge(LBSpaceProcessEquipLaunchBase process);

        void OnProcessFire(LBSpaceProcessEquipLaunchBase process);

        void OnProcessEffect(LBSpaceProcessEquipLaunchBase process, string effect);
    }

    /// <summary>
    /// A laser source receives the weapon unit callbacks plus a hit callback that carries the
    /// process time.
    /// </summary>
    public interface ILBSpaceProcessLaserLaunchSource : ILBSpaceProcessWeaponLaunchSource
    {
        void OnProcessUnitFireOnHit(LBSpaceProcessLaserSingleFire process, uint processTime);
    }

    /// <summary>
    /// OnBulletHitTarget carries no process or target. Any context about the hit must come from the
    /// implementer's own state.
    /// </summary>
    public interface ILBSpaceProcessCustomBulletWeaponLaunchSource : ILBSpaceProcessEquipLaunchSource
    {
        void OnBulletHitTarget();
    }

    public interface ILBSpaceProcessDroneLaunchSource : ILBSpaceProcessWeaponLaunchSource
    {
        void OnProcessDroneSelfExplode(LBSpaceProcessDroneLaunchBase process);

        void OnProcessDroneStateChange(LBSpaceProcessDroneLaunchBase process);

        void OnProcessDroneReturn(LBSpaceProcessDroneLaunchBase process);

        void OnProcessDroneFighterFire(LBSpaceProcessDroneLaunchBase process, int droneIndex);

        /// <summary>
        /// This is the only drone callback that returns a value: a bool answer to being hit by a
        /// defender process, given its AttackChance.
        /// </summary>
        bool OnProcessDroneHitByDefender(LBSpaceProcessDroneLaunchBase process, LBSpaceProcessDroneDefenderLaunch defenderProcess, LBSpaceProcessDroneDefenderLaunch.AttackChance chance);
    }

    public interface ILBSpaceProcessEquipPeriodicDamageSource : ILBSpaceProcessEquipLaunchSource
    {
        void OnProcessPeriodicTrigger(LBSpaceProcessEquipPeriodicDamageLaunch process);
    }

    /// <summary>
    /// Invisible and channel sources both declare OnProcessLoop with different process parameter
    /// types. One class can therefore implement both as overloads.
    /// </summary>
    public interface ILBSpaceProcessEquipInvisibleLaunchSource : ILBSpaceProcessEquipLaunchSource
    {
        void OnProcessLoop(LBSpaceProcessEquipInvisibleLaunch process);
    }

    public interface ILBSpaceProcessEquipChannelLaunchSource : ILBSpaceProcessEquipLaunchSource
    {
        void OnProcessLoop(LBSpaceProcessEquipChannelLaunch process);
    }
}
