/*
 * Enumerates the kinds of space process: launches of guns, missiles, lasers, drones, super weapons
 * and equipment, plus bullet-flight and single-fire stages. Values are implicit and start at
 * BulletGunLaunch = 1.
 */
namespace EllaLio.ProjectX.Common
{
    public enum LBSpaceProcessType
    {
		BulletGunLaunch = 1,

		MissileLaunch,

		LaserLaunch,

		DroneFighterLaunch,
		
		DroneDefenderLaunch,
		
		DroneSniperLaunch,

		SuperRailgunLaunch,

		SuperPlasmaLaunch,

		SuperMissileLaunch,

		SuperLaserLaunch,

		BulletFly,

		SuperRailgunBulletFly,

		LaserSingleFire,

		SuperLaserSingleFire,

		EquipAttachBufLaunch,

		EquipInvisibleLaunch,

		EquipBlinkLaunch,

		EquipChannelLaunch,

		EquipPeriodicDamage,

		SuperEquipAoeLaunch,

        AntiJumpingForceShieldAndAttachBufLaunch,

        TransformToTeleportTunnel,

        CarrierWeaponLaunch,

        /// <summary>
        /// Evaluates to 24, one more than CarrierWeaponLaunch at 23, because every member counts up
        /// from BulletGunLaunch at 1.
        /// </summary>
        LBSpaceProcessType_Max,
    }
}
