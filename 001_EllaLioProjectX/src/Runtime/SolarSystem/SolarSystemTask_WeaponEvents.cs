/*
 * Turns weapon-group events from the logic layer into client visuals: bullets, charge effects,
 * missiles, lasers and drones. Each fire handler follows the same sequence. It resolves the
 * launcher and target controllers through IsProcessCanLaunch, aims the weapon controller at the
 * target, and reads launch info. It then allocates a bullet target with an on-hit position, plays
 * the muzzle effect only for displayed launchers, computes a flight time, and creates and starts
 * the bullet. Missiles are registered under their process id and unit index so that
 * OnDefenderAttackMissile can find them later, and laser charge points are stored under the same
 * kind of key until the matching fire handler takes them. Every cancel and hit handler here has an
 * empty body, so these paths render nothing.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.ClientSolarSystemNs;
using UnityEngine;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public partial class SolarSystemTask
    {
        #region NormalAttackWeaponGroup

        /// <summary>
        /// Normal attacks use the weapon controller's dedicated normal-group calls, which take only
        /// the unit index and no group index.
        /// </summary>
        public void OnNormalAttackWeaponGroupUnitFire(ClientSpaceShip ship, LBWeaponGroupNormalAttackClient weaponGroup, LBSpaceProcessBulletGunLaunch process, LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex)
        {
            SpaceShipController launchShipCtrl;
            SpaceShipController targetShipCtrl;

            // When IsProcessCanLaunch returns false, this shot renders nothing at all, not even
            // the launcher's muzzle effect.
            if (!IsProcessCanLaunch(ship, process.GetDestTarget(), out launchShipCtrl, out targetShipCtrl))
            {
                return;
            }

            var weaponController = launchShipCtrl.GetShipWeaponController();

            // Passes -1 where the other weapon groups pass weaponGroup.GetGroupIndex().
            SetTraceTargetToWeaponCtrl(weaponController, -1, targetShipCtrl);

            var bulletLaunchInfo = weaponController.GetBulletLaunchInfoForNormalWeaponGroup(unitIndex, true);

            // The bullet target wraps the target ship controller, allocated through the
            // SpaceEffectManager singleton.
            var bulletTarget = SpaceEffectManager.Instance.AllocBulletTarget(targetShipCtrl);

            // The on-hit position is derived from the muzzle position and the fly process's hit
            // flag, so the visual impact matches the logic-side hit or miss.
            bulletTarget.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, bulletFlyProcess.GetHit());

            // DisplayActive gates only the firing effect on the launcher. The bullet below is
            // still created, so a hidden launcher can still send a visible bullet.
            if (launchShipCtrl.DisplayActive)
            {
                weaponController.StartNormalWeaponFire(unitIndex, bulletTarget);
            }

            // Flight time comes from the two ship controllers and the configured BulletFlySpeed.
            // It is passed unchanged as the bullet's duration.
            var bulletFlyTime = CalcBulletFlyTime(launchShipCtrl, targetShipCtrl, weaponGroup.GetConfInfo().BulletFlySpeed);

            var bullet = CreateBullet(bulletLaunchInfo, weaponGroup.GetWeaponCategory(), bulletTarget, bulletFlyTime, bulletFlyProcess.GetHit());

            // CreateBullet can return null, and in that case no flight is started.
            if (bullet != null)
            {
                bullet.StartBulletFly();
            }
        }

        /// <summary>
        /// Cancelling a normal attack launch has no visual to undo.
        /// </summary>
        public void OnNormalAttackWeaponGroupLaunchProcessCancel(ClientSpaceShip ship, LBWeaponGroupNormalAttackClient weaponGroup, LBSpaceProcessBulletGunLaunch process)
        {
            // NOTE: 没有对应效果的卸载
        }


        public void OnHitByNormalAttackBullet(ClientSpaceShip ship, LBSpaceProcessBulletFly bulletFlyProcess)
        {
        }

        #endregion

        #region RailgunWeaponGroup

        /// <summary>
        /// The railgun charge visual goes through the shared StartWeaponCharge helper, the same as
        /// the plasma, cannon and missile groups.
        /// </summary>
        public void OnRailgunWeaponGroupUnitCharge(ClientSpaceShip ship, LBWeaponGroupRailgunClient weaponGroup, LBSpaceProcessBulletGunLaunch process, ushort unitIndex)
        {
            StartWeaponCharge(ship, weaponGroup, process, unitIndex);
        }

        public void OnRailgunWeaponGroupUnitFire(ClientSpaceShip ship, LBWeaponGroupRailgunClient weaponGroup, LBSpaceProcessBulletGunLaunch process, LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex)
        {
            SpaceShipController launchShipCtrl;
            SpaceShipController targetShipCtrl;

            if (!IsProcessCanLaunch(ship, process.GetDestTarget(), out launchShipCtrl, out targetShipCtrl))
            {
                return;
            }

            var weaponController = launchShipCtrl.GetShipWeaponController();

            // From here on, the railgun addresses its effects by its own group index, unlike the
            // normal attack path.
            SetTraceTargetToWeaponCtrl(weaponController, weaponGroup.GetGroupIndex(), targetShipCtrl);

            var bulletLaunchInfo = weaponController.GetBulletLaunchInfo(weaponGroup.GetGroupIndex(), unitIndex, true);

            var bulletTarget = SpaceEffectManager.Instance.AllocBulletTarget(targetShipCtrl);

            bulletTarget.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, bulletFlyProcess.GetHit());

            if (launchShipCtrl.DisplayActive)
            {
                weaponController.StartFire(weaponGroup.GetGroupIndex(), unitIndex, bulletTarget);
            }

            var bulletFlyTime = CalcBulletFlyTime(launchShipCtrl, targetShipCtrl, weaponGroup.GetConfInfo().BulletFlySpeed);

            var bullet = CreateBullet(bulletLaunchInfo, weaponGroup.GetWeaponCategory(), bulletTarget, bulletFlyTime, bulletFlyProcess.GetHit());

            // Unlike the other bullet groups, flight starts only if the created bullet is a
            // BulletRailgunController. Any other bullet type, or null, is left unstarted.
            var railgunBulletCtrl = bullet as BulletRailgunController;

            if (railgunBulletCtrl != null)
            {
                // 磁轨炮启动时关闭穿透效果
                railgunBulletCtrl.SetBulletPenetrationActive(false);

                railgunBulletCtrl.StartBulletFly();
            }
        }

        public void OnRailgunWeaponGroupLaunchProcessCancel(ClientSpaceShip ship, LBWeaponGroupRailgunClient weaponGroup, LBSpaceProcessBulletGunLaunch process)
        {
            // NOTE: 没有对应效果的卸载
        }


        public void OnHitByRailgunBullet(ClientSpaceShip ship, LBSpaceProcessBulletFly bulletFlyProcess)
        {
        }
        #endregion

        #region PlasmaWeaponGroup

        /// <summary>
        /// Plasma charge uses the shared StartWeaponCharge helper.
        /// </summary>
        public void OnPlasmaWeaponGroupUnitCharge(ClientSpaceShip ship, LBWeaponGroupPlasmaClient weaponGroup, LBSpaceProcessBulletGunLaunch process, ushort unitIndex)
        {
            StartWeaponCharge(ship, weaponGroup, process, unitIndex);
        }

        /// <summary>
        /// Plasma fire follows the same sequence as the cannon: resolve the controllers, aim,
        /// allocate the target, play the optional muzzle effect, then create and start the bullet.
        /// </summary>
        public void OnPlasmaWeaponGroupUnitFire(ClientSpaceShip ship, LBWeaponGroupPlasmaClient weaponGroup, LBSpaceProcessBulletGunLaunch process, LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex)
        {
            SpaceShipController launchShipCtrl;
            SpaceShipController targetShipCtrl;

            if (!IsProcessCanLaunch(ship, process.GetDestTarget(), out launchShipCtrl, out targetShipCtrl))
            {
                return;
            }

            var weaponController = launchShipCtrl.GetShipWeaponController();

            SetTraceTargetToWeaponCtrl(weaponController, weaponGroup.GetGroupIndex(), targetShipCtrl);

            var bulletLaunchInfo = weaponController.GetBulletLaunchInfo(weaponGroup.GetGroupIndex(), unitIndex, true);

            var bulletTarget = SpaceEffectManager.Instance.AllocBulletTarget(targetShipCtrl);

            bulletTarget.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, bulletFlyProcess.GetHit());

            if (launchShipCtrl.DisplayActive)
            {
                weaponController.StartFire(weaponGroup.GetGroupIndex(), unitIndex, bulletTarget);
            }

            var bulletFlyTime = CalcBulletFlyTime(launchShipCtrl, targetShipCtrl, weaponGroup.GetConfInfo().BulletFlySpeed);

            var bullet = CreateBullet(bulletLaunchInfo, weaponGroup.GetWeaponCategory(), bulletTarget, bulletFlyTime, bulletFlyProcess.GetHit());

            if (bullet != null)
            {
                bullet.StartBulletFly();
            }
        }

        public void OnPlasmaWeaponGroupLaunchProcessCancel(ClientSpaceShip ship, LBWeaponGroupPlasmaClient weaponGroup, LBSpaceProcessBulletGunLaunch process)
        {
            // NOTE: 没有对应效果的卸载
        }

        public void OnHitByPlasmaBullet(ClientSpaceShip ship, LBSpaceProcessBulletFly bulletFlyProcess)
        {
        }
        #endregion

        #region CannonWeaponGroup

        /// <summary>
        /// Cannon charge uses the shared StartWeaponCharge helper.
        /// </summary>
        public void OnCannonWeaponGroupUnitCharge(ClientSpaceShip ship, LBWeaponGroupCannonClient weaponGroup, LBSpaceProcessBulletGunLaunch process, ushort unitIndex)
        {
            StartWeaponCharge(ship, weaponGroup, process, unitIndex);
        }

        /// <summary>
        /// Cannon fire starts any non-null bullet that CreateBullet returns, without a type check.
        /// </summary>
        public void OnCannonWeaponGroupUnitFire(ClientSpaceShip ship, LBWeaponGroupCannonClient weaponGroup, LBSpaceProcessBulletGunLaunch process, LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex)
        {
            SpaceShipController launchShipCtrl;
            SpaceShipController targetShipCtrl;

            if (!IsProcessCanLaunch(ship, process.GetDestTarget(), out launchShipCtrl, out targetShipCtrl))
            {
                return;
            }

            var weaponController = launchShipCtrl.GetShipWeaponController();

            SetTraceTargetToWeaponCtrl(weaponController, weaponGroup.GetGroupIndex(), targetShipCtrl);

            var bulletLaunchInfo = weaponController.GetBulletLaunchInfo(weaponGroup.GetGroupIndex(), unitIndex, true);

            var bulletTarget = SpaceEffectManager.Instance.AllocBulletTarget(targetShipCtrl);

            bulletTarget.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, bulletFlyProcess.GetHit());

            if (launchShipCtrl.DisplayActive)
            {
                weaponController.StartFire(weaponGroup.GetGroupIndex(), unitIndex, bulletTarget);
            }

            var bulletFlyTime = CalcBulletFlyTime(launchShipCtrl, targetShipCtrl, weaponGroup.GetConfInfo().BulletFlySpeed);

            var bullet = CreateBullet(bulletLaunchInfo, weaponGroup.GetWeaponCategory(), bulletTarget, bulletFlyTime, bulletFlyProcess.GetHit());

            if (bullet != null)
            {
                bullet.StartBulletFly();
            }
        }

        public void OnCannonWeaponGroupLaunchProcessCancel(ClientSpaceShip ship, LBWeaponGroupCannonClient weaponGroup, LBSpaceProcessBulletGunLaunch process)
        {
            // NOTE: 没有对应效果的卸载
        }

        public void OnHitByCannonBullet(ClientSpaceShip ship, LBSpaceProcessBulletFly bulletFlyProcess)
        {
        }
        #endregion

        #region MissileWeaponGroup


        /// <summary>
        /// Missile charge takes a LBSpaceProcessMissileLaunch process but still uses the shared
        /// StartWeaponCharge helper.
        /// </summary>
        public void OnMissileWeaponGroupUnitCharge(ClientSpaceShip ship, LBWeaponGroupMissileClient weaponGroup, LBSpaceProcessMissileLaunch process, ushort unitIndex)
        {
            StartWeaponCharge(ship, weaponGroup, process, unitIndex);
        }

        public void OnMissileWeaponGroupUnitFire(ClientSpaceShip ship, LBWeaponGroupMissileClient weaponGroup, LBSpaceProcessMissileLaunch process, LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex)
        {
            SpaceShipController launchShipCtrl;
            SpaceShipController targetShipCtrl;

            if (!IsProcessCanLaunch(ship, process.GetDestTarget(), out launchShipCtrl, out targetShipCtrl))
            {
                return;
            }

            var weaponController = launchShipCtrl.GetShipWeaponController();

            SetTraceTargetToWeaponCtrl(weaponController, weaponGroup.GetGroupIndex(), targetShipCtrl);

            var bulletLaunchInfo = weaponController.GetBulletLaunchInfo(weaponGroup.GetGroupIndex(), unitIndex, true);

            var bulletTarget = SpaceEffectManager.Instance.AllocBulletTarget(targetShipCtrl);

            bulletTarget.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, bulletFlyProcess.GetHit());

            if (launchShipCtrl.DisplayActive)
            {
                weaponController.StartFire(weaponGroup.GetGroupIndex(), unitIndex, bulletTarget);
            }

            // The effect asset is checked only after StartFire, so the launcher's fire effect can
            // play even when no missile is created.
            if (bulletLaunchInfo.m_bulletEffectAsset == null)
            {
                Debug.LogWarning("OnMissileWeaponGroupUnitFire bulletLaunchInfo.m_bulletEffectAsset == null");
                return;
            }

            // Falls back to a speed of 500 when no missile config exists for the group's ammo
            // config id.
            float missileSpeed = 500;

            var missileInfo = ConfigDataLoader.GetConfigDataMissileInfo(weaponGroup.GetAmmoConfId());

            if (missileInfo != null)
            {
                missileSpeed = missileInfo.Speed;
            }

            // The flight time is padded by a factor of 1.5 plus 1000. For example, a raw result of
            // 2000 becomes 2000 * 1.5 + 1000 = 4000.
            var bulletFlyTime = CalcBulletFlyTime(launchShipCtrl, targetShipCtrl, missileSpeed) * 1.5f + 1000;

            // CalcMinFlyTime() is scaled by 1000 so it can be compared with bulletFlyTime on the
            // same scale.
            var missileFlyMinTime = BulletMissileFlyController.CalcMinFlyTime() * 1000;

            // The larger of the padded time and the minimum becomes the duration. The cast makes
            // any non-missile bullet null, which skips all of the missile setup.
            var bullet = CreateBullet(bulletLaunchInfo, weaponGroup.GetWeaponCategory(), bulletTarget, bulletFlyTime > missileFlyMinTime ? bulletFlyTime : missileFlyMinTime, bulletFlyProcess.GetHit()) as BulletMissileController;

            if (bullet != null)
            {
                // Converts the configured speed through MeterPerUnityUnitInShipLayer. For example,
                // 500 with a factor of 10 gives 50.
                bullet.MissileFlySpeed = missileSpeed / MeterPerUnityUnitInShipLayer;
                // The process id and unit index stored here match the key used to register the
                // missile below.
                bullet.BulletProcessID = process.GetInstanceId();
                bullet.BulletIndex = unitIndex;
                // The source target is the launcher, and it is set before StartBulletFly.
                bullet.SetSrcTarget(SpaceEffectManager.Instance.AllocBulletTarget(launchShipCtrl));
                bullet.StartBulletFly();

                // Registration happens only for a started missile. OnDefenderAttackMissile finds
                // it through GetBulletMissileCtrlByProcessIdAndIndex, using ProcessMissileLaunchId
                // and TargetIndex.
                AddBulletMissileToSolarSystem(process.GetInstanceId(), process.GetLaunchCount(), unitIndex, bullet);
            }
        }

        /// <summary>
        /// Renders a defender drone shooting at a missile. It returns silently, with no warning, if
        /// the drone controller, the missile controller or the effect asset is missing.
        /// </summary>
        public void OnDefenderAttackMissile(ClientSpaceShip ship, LBSpaceProcessDroneDefenderLaunch.AttackChance chance)
        {
            // The drone controller is found by the instance id of the defender launch process that
            // the chance came from.
            var bulletDroneCtrl = GetBulletDroneCtrlByProcessId(chance.SrcProcess.GetInstanceId());

            if (bulletDroneCtrl == null)
            {
                return;
            }

            var bulletMissileCtrl = GetBulletMissileCtrlByProcessIdAndIndex(chance.ProcessMissileLaunchId, chance.TargetIndex);

            if (bulletMissileCtrl == null)
            {
                return;
            }

            // DroneIndex chooses the drone, so the shot starts from that drone rather than from
            // the ship.
            var bulletLaunchInfo = bulletDroneCtrl.GetDroneBulletLaunchInfoByIndex(chance.DroneIndex);

            if (bulletLaunchInfo.m_bulletEffectAsset == null)
            {
                return;
            }

            // The bullet target wraps the missile controller instead of a ship controller.
            var bulletTarget = SpaceEffectManager.Instance.AllocBulletTarget(bulletMissileCtrl);

            // The hit flag is always true, so the interceptor shot is always drawn as landing on
            // the missile.
            bulletTarget.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, true);

            // Always uses the railgun category and a fixed duration of 150, whatever the distance
            // to the missile.
            var bulletDroneDefenderCtrl  = CreateBullet(bulletLaunchInfo, WeaponCategory.WeaponCategory_Railgun, bulletTarget, 150, true);

            if (bulletDroneDefenderCtrl != null)
            {
                bulletDroneDefenderCtrl.StartBulletFly();
            }
        }

        public void OnMissileWeaponGroupLaunchProcessCancel(ClientSpaceShip ship, LBWeaponGroupMissileClient weaponGroup, LBSpaceProcessMissileLaunch process)
        {
            // NOTE: 没有对应效果的卸载
        }

        public void OnHitByMissileBullet(ClientSpaceShip ship, LBSpaceProcessBulletFly bulletFlyProcess)
        {
        }
        #endregion

        #region LaserWeaponGroup

        /// <summary>
        /// Laser charge does not use StartWeaponCharge. It starts the charge on the weapon
        /// controller itself and keeps the resulting charge point.
        /// </summary>
        public void OnLaserWeaponGroupUnitCharge(ClientSpaceShip ship, LBWeaponGroupLaserClient weaponGroup, LBSpaceProcessLaserLaunch process, ushort unitIndex)
        {
            SpaceShipController launchShipCtrl;
            SpaceShipController targetShipCtrl;

            if (!IsProcessCanLaunch(ship, process.GetDestTarget(), out launchShipCtrl, out targetShipCtrl))
            {
                return;
            }

            var weaponController = launchShipCtrl.GetShipWeaponController();

            SetTraceTargetToWeaponCtrl(weaponController, weaponGroup.GetGroupIndex(), targetShipCtrl);

            // The charge time is divided by 1000 when passed to StartCharge. For example, 1500
            // becomes 1.5.
            var chargeTime = (float)weaponGroup.GetChargeTime();

            var bulletTarget = SpaceEffectManager.Instance.AllocBulletTarget(targetShipCtrl);

            // StartCharge can return null, and then nothing is stored, so the fire handler falls
            // back to the default launch location.
            var chargePoint = weaponController.StartCharge(weaponGroup.GetGroupIndex(), unitIndex, bulletTarget, chargeTime / 1000.0f);

            if (chargePoint != null)
            {
                // The charge point is keyed by process instance id plus unit index.
                // OnLaserWeaponGroupUnitFire takes it back with GetAndRemoveChargePoint.
                weaponController.AddChargePoint(process.GetInstanceId(), unitIndex, chargePoint);
            }
        }

        public void OnLaserWeaponGroupUnitFire(ClientSpaceShip ship, LBWeaponGroupLaserClient weaponGroup, LBSpaceProcessLaserLaunch process, LBSpaceProcessLaserSingleFire laserSingleFireProcess, ushort unitIndex)
        {
            SpaceShipController launchShipCtrl;
            SpaceShipController targetShipCtrl;

            if (!IsProcessCanLaunch(ship, process.GetDestTarget(), out launchShipCtrl, out targetShipCtrl))
            {
                return;
            }

            var weaponController = launchShipCtrl.GetShipWeaponController();

            SetTraceTargetToWeaponCtrl(weaponController, weaponGroup.GetGroupIndex(), targetShipCtrl);

            uint startTime;
            uint endTime;
            uint fireTime;

            // Of the three out values, only fireTime is used below.
            laserSingleFireProcess.GetAttackTime(out startTime, out endTime, out fireTime);

            // The charge point is removed here even when the launcher is not displayed, so it does
            // not outlive this fire.
            var chargePoint = weaponController.GetAndRemoveChargePoint(process.GetInstanceId(), unitIndex);

            var bulletTarget = SpaceEffectManager.Instance.AllocBulletTarget(targetShipCtrl);

            BulletLaunchInfo bulletLaunchInfo;

            // With a charge point, the launch location is replaced by that point, so the beam and
            // the fire effect start where the charge effect sits.
            if (chargePoint != null)
            {
                bulletLaunchInfo = weaponController.GetBulletLaunchInfo(weaponGroup.GetGroupIndex(),unitIndex,true);

                bulletLaunchInfo.m_launchLocation = chargePoint;

                bulletTarget.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, true);

                if (launchShipCtrl.DisplayActive)
                {
                    weaponController.StartFire(weaponGroup.GetGroupIndex(), unitIndex, bulletTarget, fireTime / 1000.0f, bulletLaunchInfo.m_launchLocation);
                }
            }
            else
            {
                // Without a charge point, the default launch location from GetBulletLaunchInfo is
                // used as it is.
                bulletLaunchInfo = weaponController.GetBulletLaunchInfo(weaponGroup.GetGroupIndex(), unitIndex, true);

                bulletTarget.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, true);

                if (launchShipCtrl.DisplayActive)
                {
                    weaponController.StartFire(weaponGroup.GetGroupIndex(), unitIndex, bulletTarget, fireTime / 1000.0f);
                }
            }

            // The duration is fireTime with no scaling, while StartFire above received fireTime /
            // 1000 for the same beam.
            var bulletLaser = CreateBullet(
                                        bulletLaunchInfo
                                        , weaponGroup.GetWeaponCategory()
                                        , bulletTarget
                                        , fireTime
                                        , true) as BulletLaserController;

            // The cast leaves bulletLaser null for any bullet that is not a laser, and then no LOD
            // fix, start or ship attachment happens.
            if (bulletLaser != null)
            {
                // The effect LOD level is pinned to 0 whenever either end of the beam is the
                // controller held in m_selfShipCtrl.
                if (targetShipCtrl == m_selfShipCtrl || launchShipCtrl == m_selfShipCtrl)
                {
                    bulletLaser.SetFixedBulletEffectLODLevel(0);
                }

                bulletLaser.StartBulletFly();

                // Unlike the missile path, the source target is set after StartBulletFly.
                bulletLaser.SetBulletSrcTarget(SpaceEffectManager.Instance.AllocBulletTarget(launchShipCtrl));

                // Attaches the running laser to the launching ship's controller.
                launchShipCtrl.AddLaserCtrlToShip(bulletLaser);
            }
        }
        /// <summary>
        /// Laser launch cancel has an empty body, as do the single-fire cancel and hit handlers
        /// below.
        /// </summary>
        public void OnLaserWeaponGroupLaunchProcessCancel(ClientSpaceShip ship, LBWeaponGroupLaserClient weaponGroup, LBSpaceProcessLaserLaunch process)
        {
        }

        public void OnLaserWeaponGroupSingleFireProcessCancel(ClientSpaceShip ship, LBWeaponGroupLaserClient weaponGroup, LBSpaceProcessLaserSingleFire process)
        {
        }

        public void OnHitByLaserBullet(ClientSpaceShip ship, LBSpaceProcessLaserSingleFire laserSingleFireProcess)
        {
        }


        #endregion

        #region DroneWeaponGroup

        /// <summary>
        /// Only fighter drones take their flight time from the process. Defender and sniper drones
        /// pass 0.
        /// </summary>
        public void OnDroneFighterLaunch(ClientSpaceShip ship, LBWeaponGroupDroneClient weaponGroup, LBSpaceProcessDroneFighterLaunch process)
        {
            LaunchDrone(ship, weaponGroup, process, DroneType.DroneType_Attacker, process.GetFlyTime());
        }

        public void OnDroneDefenderLaunch(ClientSpaceShip ship, LBWeaponGroupDroneClient weaponGroup, LBSpaceProcessDroneDefenderLaunch process)
        {
            LaunchDrone(ship, weaponGroup, process, DroneType.DroneType_Defender, 0);
        }

        public void OnDroneSniperLaunch(ClientSpaceShip ship, LBWeaponGroupDroneClient weaponGroup, LBSpaceProcessDroneSniperLaunch process)
        {
            LaunchDrone(ship, weaponGroup, process, DroneType.DroneType_Sniper, 0);
        }

        public void OnDroneUnitCharge(ClientSpaceShip ship, LBWeaponGroupDroneClient weaponGroup, LBSpaceProcessDroneLaunchBase launchProcess, ushort unitIndex)
        {
            // 飞机类型波次武器组无需充能表现，跳过执行
        }

        /// <summary>
        /// Cancelling a drone launch has no visual to undo.
        /// </summary>
        public void OnDroneWeaponGroupLaunchProcessCancel(ClientSpaceShip ship, LBWeaponGroupDroneClient weaponGroup, LBSpaceProcessDroneLaunchBase process)
        {
            // NOTE: 没有对应效果的卸载
        }

        /// <summary>
        /// 发射无人机
        /// </summary>
        public void OnDroneUnitFire(ClientSpaceShip ship, LBWeaponGroupDroneClient weaponGroup, LBSpaceProcessWeaponLaunchBase process, ushort unitIndex)
        {
            // Firing requires a drone controller that already exists for this process id. If none
            // is found, a warning is logged and nothing is launched.
            var bulletDroneCtrl = GetBulletDroneCtrlByProcessId(process.GetInstanceId());

            if (bulletDroneCtrl == null)
            {
                Debug.LogWarning(string.Format("OnDroneUnitFire error: can't find processId:{0} 's droneCtrl", process.GetInstanceId()));

                return;
            }

            // unitIndex chooses which drone of that controller is launched.
            bulletDroneCtrl.LaunchDroneByIndex(unitIndex);
        }

        #endregion
    }
}
