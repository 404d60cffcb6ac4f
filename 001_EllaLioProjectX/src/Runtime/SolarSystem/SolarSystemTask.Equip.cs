/*
 * Turns logic-layer events for super weapons and tactical equipment into visual effects in the
 * client solar system scene. Super-laser and drone handlers resolve the source and target ship
 * controllers through IsProcessCanLaunch, then build bullet launch info and bullet target wrappers
 * from SpaceEffectManager. Drone controllers are registered under their launch process instance id
 * in LaunchSuperDrone, and later drone events look them up by that same id to fire, self-destruct
 * or fly back. Tactical-equipment handlers collect the dynamic resource paths an effect needs, put
 * them in a pipeline context together with a playback lambda, and hand that context to
 * StartUpdatePipeLine.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public partial class SolarSystemTask
    {
        /// <summary>
        /// Plays one super-laser shot for one weapon unit. It points the weapon's trace target at
        /// the target and picks a launch point: the stored charge point if one exists, otherwise
        /// the weapon's default launch info. It then starts the unit's fire animation and creates a
        /// laser effect that hits the main target plus any extra targets.
        /// </summary>
        public void OnSuperLaserWeaponGroupUnitFire(ClientSpaceShip ship, LBSuperWeaponGroupLaserClient weaponGroup,
            LBSpaceProcessSuperLaserLaunch process, LBSpaceProcessSuperLaserSingleFire laserSingleFireProcess,
            ushort unitIndex)
        {
            SpaceShipController srcShipCtrl;
            SpaceShipController targetShipCtrl;
            // IsProcessCanLaunch fills both ship controllers through out parameters. When it
            // returns false, no part of the shot is shown.
            if (!IsProcessCanLaunch(ship, process.GetDestTarget(), out srcShipCtrl, out targetShipCtrl,
                EffectImportantLevel.Normal))
            {
                return;
            }

            IShipSuperWeaponController weaponCtrl = srcShipCtrl.GetShipSuperWeaponController();
            uint warnTime;
            uint chargeTime;
            uint fireTime;
            // The attack times come in milliseconds. Only fireTime is used below, turned into
            // seconds; for example, 2500 becomes 2.5f.
            laserSingleFireProcess.GetAttackTime(out warnTime, out chargeTime, out fireTime);

            // The trace target is set before firing so the weapon controller aims at this shot's
            // target.
            SetTraceTargetToSuperWeaponCtrl(weaponCtrl, targetShipCtrl);
            // The charge point is looked up by process instance id and unit index. A null result
            // sends the shot down the default launch path below.
            Transform chargePoint = weaponCtrl.GetAndRemoveChargePoint(process.GetInstanceId(), unitIndex);
            BulletTargetProviderWarpper bulletTarget =
                SpaceEffectManager.Instance.AllocBulletTarget(targetShipCtrl);
            BulletLaunchInfo bulletLaunchInfo;
            // The two branches differ in three ways: the second argument to GetBulletLaunchInfo,
            // whether the launch location is replaced by the charge point, and whether the charge
            // point is passed to StartFire.
            if (chargePoint != null)
            {
                // 有蓄能效果
                bulletLaunchInfo = weaponCtrl.GetBulletLaunchInfo(unitIndex, false);
                bulletLaunchInfo.m_launchLocation = chargePoint;
                // The hit position is allocated from where the beam starts, so the target wrapper
                // knows the shot's origin.
                bulletTarget.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, true);
                // DisplayActive gates only the weapon unit's own fire animation. The laser effect
                // created further down is built either way.
                if (srcShipCtrl.DisplayActive)
                {
                    weaponCtrl.StartFire(unitIndex, bulletTarget, fireTime / 1000f, chargePoint);
                }
            }
            else
            {
                bulletLaunchInfo = weaponCtrl.GetBulletLaunchInfo(unitIndex, true);
                // In this path the launch location is whatever GetBulletLaunchInfo returned with
                // its second argument set to true.
                bulletTarget.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, true);
                if (srcShipCtrl.DisplayActive)
                {
                    weaponCtrl.StartFire(unitIndex, bulletTarget, fireTime / 1000f, null);
                }
            }

            // CreateBullet is passed as the factory the laser effect uses to spawn its bullets.
            ShipSuperLaserEffectController superlaserEffectCtrl = srcShipCtrl.GetShipSuperLaserEffectCtrl();
            ShipSuperLaserEffect superLaserEffect =
                superlaserEffectCtrl.CreateShipSuperLaserEffect(CreateBullet);
            superLaserEffect.SetSuperLaserBulletLaunchInfo(bulletLaunchInfo);
            // The main target goes first in the list, and extra targets are appended after it.
            List<BulletTargetProviderWarpper> targetProviders = new List<BulletTargetProviderWarpper>
            {
                bulletTarget,
            };
            List<ILBSpaceTarget> extraBulletHitTarget = laserSingleFireProcess.GetExtraBulletHitTarget();
            // Extra targets that are null, or whose object id does not resolve to a
            // SpaceShipController, are skipped without a log. For example, three extras with one
            // null and one non-ship object give a list of two entries.
            foreach (ILBSpaceTarget trg in extraBulletHitTarget)
            {
                if (trg == null)
                {
                    continue;
                }

                SpaceShipController trgShipCtrl =
                    m_shipLayerCtrl.GetSpaceObjectById(trg.GetObjectId()) as SpaceShipController;
                if (trgShipCtrl == null)
                {
                    continue;
                }

                targetProviders.Add(SpaceEffectManager.Instance.AllocBulletTarget(trgShipCtrl));
            }

            superLaserEffect.SetSuperLaserTargetList(targetProviders);
            // The laser's duration is the same fireTime in seconds that was given to StartFire.
            superLaserEffect.StarSuperLaserFire(fireTime / 1000f);
        }

        public void OnSuperLaserWeaponGroupLaunchProcessCancel(ClientSpaceShip ship,
            LBSuperWeaponGroupLaserClient weaponGroup, LBSpaceProcessSuperLaserLaunch process)
        {
        }

        public void OnSuperLaserWeaponGroupSingleFireProcessCancel(ClientSpaceShip ship,
            LBSuperWeaponGroupLaserClient weaponGroup, LBSpaceProcessSuperLaserSingleFire process)
        {
        }

        public void OnHitBySuperLaserBullet(ClientSpaceShip ship,
            LBSpaceProcessSuperLaserSingleFire laserSingleFireProcess)
        {
        }

        /// <summary>
        /// Each process in the list launches its own drone group as an attacker, using that
        /// process's fly time.
        /// </summary>
        public void OnSuperDroneFighterLaunch(ClientSpaceShip ship,
            List<LBSpaceProcessDroneFighterLaunch> processList)
        {
            foreach (LBSpaceProcessDroneFighterLaunch launch in processList)
            {
                LaunchSuperDrone(ship, launch, DroneType.DroneType_Attacker, launch.GetFlyTime());
            }
        }

        public void OnSuperDroneUnitFire(ClientSpaceShip ship, LBSuperWeaponGroupDroneClient weaponGroup,
            LBSpaceProcessDroneFighterLaunch process, ushort unitIndex)
        {
            // The drone controller is found under the process instance id that LaunchSuperDrone
            // registers it with. If it is missing, a warning is logged and the unit launch is
            // dropped.
            BulletDroneController droneCtrl = GetBulletDroneCtrlByProcessId(process.GetInstanceId());
            if (droneCtrl == null)
            {
                Debug.LogWarning(string.Format("OnDroneUnitFire error: can't find processId:{0} 's droneCtrl",
                    process.GetInstanceId()));
                return;
            }

            droneCtrl.LaunchDroneByIndex(unitIndex);
        }

        /// <summary>
        /// Fires one bullet from one drone of a launched group. The bullet starts at that drone's
        /// launch info and flies toward the process's destination target.
        /// </summary>
        public void OnSuperDroneFighterFire(ClientSpaceShip ship, LBSpaceProcessDroneFighterLaunch process,
            int droneIndex)
        {
            BulletDroneController droneCtrl = GetBulletDroneCtrlByProcessId(process.GetInstanceId());
            if (droneCtrl == null)
            {
                Debug.LogWarning(string.Format("OnDroneFighterFire error: can't find processId:{0} 's droneCtrl",
                    process.GetInstanceId()));
                return;
            }

            ILBSpaceTarget destTarget = process.GetDestTarget();
            // A target that is null or already dead gets no bullet.
            if (destTarget == null || destTarget.IsDead())
            {
                return;
            }

            SpaceShipController targetShipCtrl =
                m_shipLayerCtrl.GetSpaceObjectById(destTarget.GetObjectId()) as SpaceShipController;
            if (targetShipCtrl == null)
            {
                Debug.LogWarning("OnRailgunWeaponGroupUnitFire error : objId = {0} objectCtrl is not exist");
                return;
            }

            BulletLaunchInfo bulletLaunchInfo = droneCtrl.GetDroneBulletLaunchInfoByIndex(droneIndex);
            // A drone with no bullet effect asset produces no bullet.
            if (bulletLaunchInfo.m_bulletEffectAsset == null)
            {
                return;
            }

            BulletTargetProviderWarpper bulletTarget =
                SpaceEffectManager.Instance.AllocBulletTarget(targetShipCtrl);
            // The hit position is allocated from the drone's launch location, the same way as for
            // the laser shot.
            bulletTarget.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, true);

            // The railgun category is used for drone shots, with a fixed fly time of 300, hit set
            // to true and no rebound.
            var bullet = CreateBullet(bulletLaunchInfo, WeaponCategory.WeaponCategory_Railgun, bulletTarget,
                300f, true, false);
            if (bullet != null)
            {
                bullet.StartBulletFly();
            }
        }

        public void OnSuperDroneStartCharge(ClientSpaceShip ship, LBSuperWeaponGroupDroneClient weaponGroup,
            LBSpaceProcessDroneFighterLaunch process, ushort unitIndex)
        {
        }

        public void OnSuperDroneSelfExplode(ClientSpaceShip ship, LBSpaceProcessDroneFighterLaunch process)
        {
            // Removes every drone in the group when the process reports self-destruction. If no
            // controller was registered for the process, nothing happens.
            BulletDroneController droneCtrl = GetBulletDroneCtrlByProcessId(process.GetInstanceId());
            if (droneCtrl == null)
            {
                return;
            }

            droneCtrl.DestroyAllDrone();
        }

        public void OnSuperDroneFlyReturnFinished(ClientSpaceShip ship, LBSpaceProcessDroneFighterLaunch process)
        {
        }

        public void OnSuperDroneStateChange(ClientSpaceShip ship, LBSpaceProcessDroneFighterLaunch process)
        {
            // Only the FlyReturn state is acted on. The registered drone controller is switched
            // into its fly-back state, and other states are ignored.
            if (process.GetState() == DroneFighterState.FlyReturn)
            {
                BulletDroneController droneCtrl = GetBulletDroneCtrlByProcessId(process.GetInstanceId());
                if (droneCtrl != null)
                {
                    droneCtrl.SetDroneEnterFlyBackState();
                }
            }
        }

        public void OnSuperDroneReturn(ClientSpaceShip ship, LBSpaceProcessDroneFighterLaunch process)
        {
        }

        public void OnHitBySuperDrone(ClientSpaceShip ship, LBSpaceProcessDroneFighterLaunch process, int droneIndex)
        {
        }

        /// <summary>
        /// Starts the charge animation of one super weapon unit toward the process target. The
        /// trace target is updated even when the ship's display is inactive, but StartCharge runs
        /// only when DisplayActive is true.
        /// </summary>
        protected void StartSuperWeaponCharge(ClientSpaceShip ship,
            LBSuperWeaponGroupBase weaponGroup, LBSpaceProcessSuperWeaponLaunchBase process, ushort unitIndex)
        {
            SpaceShipController srcShipCtrl;
            SpaceShipController targetShipCtrl;
            if (!IsProcessCanLaunch(ship, process.GetDestTarget(), out srcShipCtrl, out targetShipCtrl,
                EffectImportantLevel.Normal))
            {
                return;
            }

            IShipSuperWeaponController weaponCtrl = srcShipCtrl.GetShipSuperWeaponController();
            SetTraceTargetToSuperWeaponCtrl(weaponCtrl, targetShipCtrl);

            // ChargeTime from config is in milliseconds and is passed in seconds; for example,
            // 1500 becomes 1.5f.
            float chargeTime = weaponGroup.GetConfInfo().ChargeTime;

            if (srcShipCtrl.DisplayActive)
            {
                weaponCtrl.StartCharge(unitIndex,
                    SpaceEffectManager.Instance.AllocBulletTarget(targetShipCtrl), chargeTime / 1000f);
            }
        }

        /// <summary>
        /// Creates one drone bullet group for a launch process. The launch info is taken from unit
        /// 0 with true as the second argument, and the group is registered on the ship and in the
        /// solar system under the process instance id.
        /// </summary>
        protected void LaunchSuperDrone(ClientSpaceShip ship, LBSpaceProcessDroneLaunchBase process,
            DroneType droneType, float flyTime)
        {
            SpaceShipController srcShipCtrl;
            SpaceShipController targetShipCtrl;
            if (!IsProcessCanLaunch(ship, process.GetDestTarget(), out srcShipCtrl, out targetShipCtrl,
                EffectImportantLevel.Normal))
            {
                return;
            }

            IShipSuperWeaponController weaponCtrl = srcShipCtrl.GetShipSuperWeaponController();
            BulletLaunchInfo bulletLaunchInfo =
                weaponCtrl.GetBulletLaunchInfo(0, true);

            BulletTargetProviderWarpper bulletTarget =
                SpaceEffectManager.Instance.AllocBulletTarget(targetShipCtrl);
            bulletTarget.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, true);

            // If CreateBullet returns null or something other than a BulletDroneController,
            // nothing is registered. Later drone events for this process then fail their lookup
            // and log warnings.
            BulletDroneController bullet = CreateBullet(bulletLaunchInfo,
                WeaponCategory.WeaponCategory_Drone, bulletTarget, flyTime, true, false) as BulletDroneController;

            if (bullet != null)
            {
                // Type, count, source, side and process id are all set before StartBulletFly, so
                // the flight begins with the full configuration.
                bullet.DroneType = droneType;
                bullet.SetDroneCount(process.GetLaunchCount());
                bullet.SetSrcTarget(srcShipCtrl);
                bullet.SetDroneLaunchSide(DroneLaunchSide.FromRight);
                bullet.BulletProcessID = process.GetInstanceId();
                bullet.StartBulletFly();
                srcShipCtrl.AddDroneCtrlToShip(bullet);
                // This registration key is the one that OnSuperDroneUnitFire,
                // OnSuperDroneFighterFire, OnSuperDroneSelfExplode and OnSuperDroneStateChange use
                // for their lookups.
                AddBulletDroneToSolarSystem(process.GetInstanceId(), bullet);
            }
        }

        /// <summary>
        /// Gets a railgun bullet controller, either the one returned by AllocBullet or, if that
        /// result is not a BulletRailgunController, a new GameObject with the type loaded by name
        /// through ClassLoader. Both paths then get the same per-shot setup, Init, and registration
        /// with AddBullet. It returns null when the launch info has no bullet asset or the
        /// component cannot be added.
        /// </summary>
        protected BulletRailgunController CreateSuperRailgunBullet(BulletLaunchInfo bulletLaunchInfo,
            WeaponCategory weaponCategory, BulletTargetProviderWarpper bulletTarget, float bulletFlyTime, bool isHit,
            bool isBulletRebound = false)
        {
            if (bulletLaunchInfo.m_bulletEffectAsset == null)
            {
                return null;
            }

            BulletRailgunController bulletCtrl =
                SpaceEffectManager.Instance.AllocBullet(bulletLaunchInfo.m_bulletEffectAsset,
                    bulletLaunchInfo.m_onHitEffectAsset) as BulletRailgunController;
            if (bulletCtrl == null)
            {
                // The fallback object is placed on the ShipLayer layer, so it is drawn with the
                // ship objects.
                GameObject gameObject = new GameObject
                {
                    name = "BulletObject_" + weaponCategory,
                    layer = LayerMask.NameToLayer("ShipLayer")
                };
                Type type =
                    ClassLoader.Instance.LoadType(
                        new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.BulletRailgunController"));
                bulletCtrl = gameObject.AddComponent(type) as BulletRailgunController;
                if (bulletCtrl == null)
                {
                    // The empty GameObject is destroyed so a failed AddComponent leaves nothing
                    // behind in the scene.
                    UnityEngine.Object.Destroy(gameObject);
                    Debug.LogWarning("CreateSuperRailgunBullet error: bulletCtrl == null");
                    return null;
                }

                // Only a newly created controller gets its bullet, hit and after-penetration
                // assets bound to the ship camera here. A controller from AllocBullet is used as
                // it was returned.
                bulletCtrl.SetBulletAsset(bulletLaunchInfo.m_bulletEffectAsset,
                    m_shipLayerCtrl.m_shipCameraTransformCtrl.GetCamera());
                bulletCtrl.SetOnHitAsset(bulletLaunchInfo.m_onHitEffectAsset,
                    m_shipLayerCtrl.m_shipCameraTransformCtrl.GetCamera());
                bulletCtrl.SetOnHitAssetAfterPenetration(bulletLaunchInfo.m_onHitEffectAssetAfterPenetration,
                    m_shipLayerCtrl.m_shipCameraTransformCtrl.GetCamera());
            }

            bulletCtrl.SetIsHit(isHit);
            // The bullet is parented under the bullet list with worldPositionStays set to false,
            // so it keeps its local transform values.
            bulletCtrl.transform.SetParent(m_shipLayerCtrl.m_bulletObjectList.transform, false);
            bulletCtrl.gameObject.SetActive(true);
            // The fly time comes in milliseconds and is stored in seconds; for example, 300
            // becomes 0.3f.
            bulletCtrl.BulletFlyTime = bulletFlyTime / 1000f;
            bulletCtrl.BulletScale = bulletLaunchInfo.m_bulletScale;
            bulletCtrl.IsBulletRebound = isBulletRebound;
            bulletCtrl.SetBulletLaunchTransform(bulletLaunchInfo.m_launchLocation);
            bulletCtrl.SetBulletTarget(bulletTarget, true);
            // Init runs after every setter above, so it sees the final launch transform, target,
            // scale and flags.
            bulletCtrl.Init();

            SpaceEffectManager.Instance.AddBullet(bulletCtrl);

            return bulletCtrl;
        }

        protected void SetTraceTargetToSuperWeaponCtrl(IShipSuperWeaponController weaponCtrl,
            IBulletTargetProvider target)
        {
            if (target == null)
            {
                weaponCtrl.SetWeaponTraceTarget(null);
            }

            // If the current trace wrapper already wraps the same source target, it is kept. This
            // avoids allocating a new wrapper on every shot at an unchanged target.
            BulletTargetProviderWarpper targetProviderWrapper = weaponCtrl.GetWeaponTraceTarget();
            if (targetProviderWrapper != null && targetProviderWrapper.IsTheSameWithSrcTarget(target))
            {
                return;
            }

            BulletTargetProviderWarpper newTarget =
                SpaceEffectManager.Instance.AllocBulletTarget(target);
            weaponCtrl.SetWeaponTraceTarget(newTarget);
        }

        /// <summary>
        /// Plays the tactical equipment fire effect from this ship toward the target ship. The
        /// effect only plays when IsCreateSpaceEffect allows it at Normal importance and both the
        /// equipment controller and the equipment group exist.
        /// </summary>
        public void OnTacticalEquipIncByNearByDead_TargetDead(ClientSpaceShip ship, ILBSpaceTarget target)
        {
            SpaceShipController srcShipCtrl = m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId) as SpaceShipController;
            if (srcShipCtrl == null)
            {
                return;
            }
            
            SpaceShipController targetShipCtrl = m_shipLayerCtrl.GetSpaceObjectById(target.GetObjectId()) as SpaceShipController;
            if (!IsCreateSpaceEffect(srcShipCtrl, targetShipCtrl, EffectImportantLevel.Normal))
            {
                return;
            }

            ShipTacticalEquipController tacticalEquipCtrl = srcShipCtrl.GetShipTacticalEquipCtrl();
            LBTacticalEquipGroupBase tacticalEquip = ship.GetLBInSpaceWeaponEquip().GetTacticalEquipGroup();
            if (tacticalEquipCtrl == null || tacticalEquip == null)
            {
                return;
            }
            
            // The equipment's dynamic resource paths are collected first, so the pipeline context
            // knows which resources the effect needs.
            List<string> dynamicResPath = new List<string>();
            tacticalEquipCtrl.CollectAllTacticalEquipDynamicResPath(tacticalEquip, dynamicResPath);

            // The playback lambda is assigned before StartUpdatePipeLine receives the context. It
            // captures the controller, the equipment group and the target, and uses them when the
            // pipeline invokes it.
            var ctx = CreateCustomPipeCtx(dynamicResPath);
            ctx.m_updateViewAction = () =>
            {
                tacticalEquipCtrl.PlayTacticalEquipFireEffect(tacticalEquip, targetShipCtrl);
            };
            StartUpdatePipeLine(ctx);
        }

        public void OnTrcticalEquipIncByNearByDead_AttachBuff(int plies, int maxPlies, bool isFull, uint bufEndTime)
        {
        }

        public void OnTacticalEquipIncByNearByDead_IncDetachBuff()
        {
        }

        public void OnTacticalEquipAttachBufBySupperEnergyFullEffectStart()
        {
        }

        public void OnTacticalEquipAttachBufBySupperEnergyFullEffectEnd()
        {
        }

        /// <summary>
        /// Plays the tactical equipment's extra effect with no target when super energy changes.
        /// Unlike the nearby-dead handler, it does not check IsCreateSpaceEffect first.
        /// </summary>
        public void OnSuperEnergyModify(ClientSpaceShip ship)
        {
            SpaceShipController srcShipCtrl = m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId) as SpaceShipController;
            if (srcShipCtrl == null)
            {
                return;
            }

            ShipTacticalEquipController tacticalEquipCtrl = srcShipCtrl.GetShipTacticalEquipCtrl();
            LBTacticalEquipGroupBase tacticalEquip = ship.GetLBInSpaceWeaponEquip().GetTacticalEquipGroup();
            if (tacticalEquipCtrl == null || tacticalEquip == null)
            {
                return;
            }
            
            List<string> dynamicResPath = new List<string>();
            tacticalEquipCtrl.CollectAllTacticalEquipDynamicResPath(tacticalEquip, dynamicResPath);
            
            var ctx = CreateCustomPipeCtx(dynamicResPath);
            ctx.m_updateViewAction = () =>
            {
                tacticalEquipCtrl.PlayTacticalEquipExtraEffect(tacticalEquip, null);
            };
            StartUpdatePipeLine(ctx);
        }

        public void OnTacticalEquipAttachBuff2SelfByCriticalEffectStart(float durEndTime,
            LBTacticalEquipGroupBase equipGroup)
        {
        }

        /// <summary>
        /// Plays the equipment's ExtraEffect once on the ship. If the config name is null or empty,
        /// nothing is loaded or played.
        /// </summary>
        public void OnTacticalEquipIncBufRecoveryShieldOnDetach_RecoveryShield(ClientSpaceShip ship,
            LBTacticalEquipGroupBase equip)
        {
            string effectConfName = equip.GetConfInfo().ExtraEffect;
            if (string.IsNullOrEmpty(effectConfName))
            {
                return;
            }

            SpaceShipController shipCtrl = m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId) as SpaceShipController;
            if (shipCtrl == null)
            {
                return;
            }

            ShipEffectController shipEffectCtrl = shipCtrl.GetShipEffectCtrl();
            List<string> dynamicResPathList = new List<string>();
            shipEffectCtrl.CollectAllDynamicResPathByEffectName(effectConfName, dynamicResPathList);

            var ctx = CreateCustomPipeCtx(dynamicResPathList);
            ctx.m_updateViewAction = () =>
            {
                // The resources are collected for every equipment type, but only the two
                // shield-recovery function types listed here play the effect. Any other type
                // reaches default and plays nothing.
                switch (equip.GetEquipFunctionType())
                {
                    case TacticalEquipFunctionType.TacticalEquipFunctionType_IncBufRecovryShieldOnDetachByShieldRepairEquipLaunch:
                    case TacticalEquipFunctionType.TacticalEquipFunctionType_IncBufRecovryShieldOnDetachByWeaponEquipLaunch:
                        shipEffectCtrl.PlayCommonOnceEffect(effectConfName, null);
                        break;
                    default:
                        break;
                }
            };
            StartUpdatePipeLine(ctx);
        }

        public void OnTacticalEquipGroupAttachBufByDodge_AttachBuf(uint endTime, ClientSpaceShip ship,
            LBTacticalEquipGroupBase equip)
        {

        }

        /// <summary>
        /// Plays the equipment's LaunchEffect once on the ship. This happens only when the
        /// equipment's function type is ReduceCDByWeaponEquipLaunch, which is checked inside the
        /// playback lambda.
        /// </summary>
        public void OnTacticalEquipGroupReduceCDByWeaponEquipLaunch_ReduceCD(ClientSpaceShip ship,
            LBTacticalEquipGroupBase equip)
        {
            string effectConfName = equip.GetConfInfo().LaunchEffect;
            if (string.IsNullOrEmpty(effectConfName))
            {
                return;
            }

            SpaceShipController shipCtrl = m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId) as SpaceShipController;
            if (shipCtrl == null)
            {
                return;
            }

            ShipEffectController shipEffectCtrl = shipCtrl.GetShipEffectCtrl();
            List<string> dynamicResPathList = new List<string>();
            shipEffectCtrl.CollectAllDynamicResPathByEffectName(effectConfName, dynamicResPathList);

            var ctx = CreateCustomPipeCtx(dynamicResPathList);
            ctx.m_updateViewAction = () =>
            {
                if (equip.GetEquipFunctionType() ==
                    TacticalEquipFunctionType.TacticalEquipFunctionType_ReduceCDByWeaponEquipLaunch)
                {
                    shipEffectCtrl.PlayCommonOnceEffect(effectConfName, null);
                }
            };
            StartUpdatePipeLine(ctx);
        }

        public void OnTacticalEquipLaunch(ClientSpaceShip ship, LBTacticalEquipGroupBase equip,
            LBSpaceProcessEquipLaunchBase process)
        {
        }

        /// <summary>
        /// Plays the equipment's ChargeEffect, aimed at the process's destination target if there
        /// is one. A destination id of 0 leaves targetShipCtrl null, and that null is what
        /// IsCreateSpaceEffect and the effect calls receive.
        /// </summary>
        public void OnTacticalEquipCharge(ClientSpaceShip ship, LBTacticalEquipGroupBase equip,
            StructProcessEquipLaunchBase process)
        {            
            string effectConfName = equip.GetConfInfo().ChargeEffect;
            if (string.IsNullOrEmpty(effectConfName))
            {
                return;
            }

            SpaceShipController srcShipCtrl = m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId) as SpaceShipController;
            if (srcShipCtrl == null)
            {
                return;
            }

            SpaceShipController targetShipCtrl = null;
            if (process.GetDestTarget() != 0u)
            {
                targetShipCtrl = m_shipLayerCtrl.GetSpaceObjectById(process.GetDestTarget()) as SpaceShipController;
            }
            if (!IsCreateSpaceEffect(srcShipCtrl, targetShipCtrl, EffectImportantLevel.Normal))
            {
                return;
            }

            ShipEffectController shipEffectCtrl = srcShipCtrl.GetShipEffectCtrl();
            List<string> dynamicResPathList = new List<string>();
            shipEffectCtrl.CollectAllDynamicResPathByEffectName(effectConfName, dynamicResPathList);

            var ctx = CreateCustomPipeCtx(dynamicResPathList);
            ctx.m_updateViewAction = () =>
            {
                // UnlockDynamicResList is called on this context before the effect plays.
                UnlockDynamicResList(ctx);
                ShipNamedEffectType namedEffectType;
                // If the effect config name maps to a named ship effect, that named effect plays.
                // Otherwise a common loop effect is used, lasting the process charge time in
                // seconds; for example, 2000 ms becomes 2.0f.
                if (shipEffectCtrl.TryGetShipNameEffectType(effectConfName, out namedEffectType))
                {
                    shipEffectCtrl.PlayNamedEffect(namedEffectType, targetShipCtrl);
                }
                else
                {
                    shipEffectCtrl.PlayCommonLoopEffect(effectConfName, targetShipCtrl, process.GetChargeTime()/1000f);
                }
                
            };

            StartUpdatePipeLine(ctx);
        }
    }
}
