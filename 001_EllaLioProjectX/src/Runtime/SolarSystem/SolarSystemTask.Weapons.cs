/*
 * Turns ship weapon and drone events into bullet visuals for the solar system scene, and converts
 * positions between double-precision solar system coordinates and float scene-layer coordinates.
 * CreateBullet is the single place bullets are made: it reuses a pooled controller from
 * SpaceEffectManager or builds a new GameObject whose controller type depends on the weapon
 * category, then registers the bullet with the manager. LaunchDrone and StartWeaponCharge first
 * pass IsProcessCanLaunch, then point the weapon's trace target at the enemy before launching or
 * charging. The drone event handlers find the drone controller again by the process instance id it
 * was registered under, and fire or destroy drones through it. All of this relies on
 * m_shipLayerCtrl for looking up controllers by object id and for the bullet parent transform, and
 * on m_currCenterGridLocation as the origin of both layers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using Dest.Math;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public partial class SolarSystemTask :
        MapSceneTaskBase,
        IClientSpaceShipEventListener,  //飞船自身事件
        IClientSpaceObjectEventListener //星系中空间物体相关的事件
    {
        public partial class SolarSystemTaskUpdatePipeLineCtx : MapSceneUpdatePipeLineCtxBase
        {
            /// <summary>
            /// Tells the pipeline which kind of pass this context describes; the other fields carry
            /// that pass's inputs, such as sync or camera animation messages and celestial bodies
            /// entering or leaving view.
            /// </summary>
            public SolarSystemTask.SolarSystemTaskUpdatePipeLineCtx.CtxType m_type;
            /// <summary>
            /// Set when the player's center space grid moved during this pass, so layer positions
            /// derived from m_currCenterGridLocation have to be recomputed.
            /// </summary>
            public bool m_isCenterSpaceGridChanged;
            public List<ClientSpaceObject> m_enterViewCelestialList;
            public List<ClientSpaceObject> m_leaveViewCelestialList;
            public SpaceObjectSyncNtf m_syncMsg;
            public SceneCameraAnimationInfoNtf m_sceneAnimationMsg;
            public List<string> m_customResList;
            public EnterSolarSystemType m_enterType;
            /// <summary>
            /// Set on the Init pass: the resources it loads stay locked in the dynamic cache for
            /// the task's lifetime, since no update view unlocks them.
            /// </summary>
            public bool m_lockResCache;
        }

        /// <summary>
        /// Parameter keys read from the task's start parameters; they are static and writable, so
        /// any reassignment changes the key for every task instance.
        /// </summary>
        public static string m_paramKeyShowByManual = "ShowByManual";
        public static string m_paramKeyEnterType = "EnterType";
        /// <summary>
        /// Comparison delegates built once, so repeated sorts by distance or by display priority do
        /// not allocate a new delegate from the method group on every call.
        /// </summary>
        protected static readonly Comparison<SpaceObjectControllerBase> m_comparationForSpaceObjectSortByDistance = new Comparison<SpaceObjectControllerBase>(ComparationForSpaceObjectSortByDistance);
        protected static readonly Comparison<SpaceObjectControllerBase> m_comparationForSpaceObjectSortByDisplayPriority = new Comparison<SpaceObjectControllerBase>(ComparationForSpaceObjectSortByDisplayPriority);
        /// <summary>
        /// Each table has exactly three values; the display limits grow from index 0 to index 2,
        /// while most create-rate tables below shrink from index 0 to index 2.
        /// </summary>
        protected static readonly int[] m_spaceShipDisplayLimitDefine = new int[3]
        {
      10,
      20,
      30
        };
        protected static readonly int[] m_spaceObjectDisplayLimitDefine = new int[3]
        {
      10,
      20,
      30
        };
        protected static readonly int[] m_bulletDisplayLimitDefine = new int[3]
        {
      30,
      50,
      100
        };
        protected static readonly int[] m_spaceEffectDisplayLimitDefine = new int[3]
        {
      20,
      30,
      40
        };
        protected static readonly int[] m_selfLaunchEffectCreateRate = new int[3]
        {
      4,
      1,
      1
        };
        protected static readonly int[] m_selfTargetEffectCreateRateOnBusy = new int[3]
        {
      20,
      10,
      5
        };
        protected static readonly int[] m_selfTargetEffectCreateRateOnNormal = new int[3]
        {
      6,
      3,
      1
        };
        protected static readonly int[] m_displayShipEffectCreateRate = new int[3]
        {
      8,
      1,
      1
        };
        protected static readonly int[] m_noneDisplayShipEffectCreateRate = new int[3]
        {
      24,
      16,
      10
        };
        /// <summary>
        /// Assembly-qualified controller type names that ClassLoader resolves at runtime in
        /// CreateBullet; the railgun entry also serves NormalAttack weapons.
        /// </summary>
        protected static TypeDNName m_bulletRailgunTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.BulletRailgunController");
        protected static TypeDNName m_bulletCannonTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.BulletCannonController");
        protected static TypeDNName m_bulletPlasmaTypDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.BulletPlasmaController");
        protected static TypeDNName m_bulletSuperMissileTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.BulletSuperMissileController");
        protected static TypeDNName m_bulletMissileTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.BulletMissileController");
        protected static TypeDNName m_bulletLaserTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.BulletLaserController");
        protected static TypeDNName m_bulletDroneTypeName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.BulletDroneController");

        #region BulletController

        /// <summary>
        /// Returns an initialized, registered bullet that has not started flying; callers must call
        /// StartBulletFly themselves. Returns null when the launch info has no bullet asset or the
        /// weapon category maps to no controller. bulletFlyTime is in milliseconds.
        /// </summary>
        protected BulletObjectController CreateBullet(BulletLaunchInfo bulletLaunchInfo,
            WeaponCategory weaponCategory,
            BulletTargetProviderWarpper bulletTarget,
            float bulletFlyTime, bool isHit, bool isSuper = false)
        {
            BulletObjectController bulletObjCtrl;
            // Without a bullet asset there is nothing to display and nothing to use as a pool key,
            // so no object is created at all.
            if (bulletLaunchInfo.m_bulletEffectAsset == null)
            {
                return null;
            }
            //优先从已有对象池中获取
            bulletObjCtrl = SpaceEffectManager.Instance.AllocBullet(bulletLaunchInfo.m_bulletEffectAsset,
                bulletLaunchInfo.m_onHitEffectAsset);

            // A pool miss needs a fresh GameObject on ShipLayer whose controller component is
            // picked by weaponCategory; any category that has no case here leaves bulletObjCtrl
            // null.
            if (bulletObjCtrl == null)
            {
                //从已有对象池中获取失败，需要创建新的GameObject
                GameObject bulletObj = new GameObject()
                {
                    name = "BulletObject",
                    layer = LayerMask.NameToLayer("ShipLayer"),
                };
                switch (weaponCategory)
                {
                    case WeaponCategory.WeaponCategory_Railgun:
                    case WeaponCategory.WeaponCategory_NormalAttack:
                        bulletObjCtrl =
                            bulletObj.AddComponent(ClassLoader.Instance.LoadType(m_bulletRailgunTypeDNName)) as BulletObjectController;
                        break;
                    case WeaponCategory.WeaponCategory_Cannon:
                        bulletObjCtrl =
                            bulletObj.AddComponent(ClassLoader.Instance.LoadType(m_bulletCannonTypeDNName)) as BulletObjectController;
                        break;
                    case WeaponCategory.WeaponCategory_Plasma:
                        bulletObjCtrl =
                            bulletObj.AddComponent(ClassLoader.Instance.LoadType(m_bulletPlasmaTypDNName)) as BulletObjectController;
                        break;
                    case WeaponCategory.WeaponCategory_Missile:
                    {
                        // Missiles are the only category that reads isSuper; for every other
                        // category the flag is ignored.
                        if (isSuper)
                            bulletObjCtrl =
                                bulletObj.AddComponent(ClassLoader.Instance.LoadType(m_bulletSuperMissileTypeDNName)) as
                                    BulletObjectController;
                        else
                            bulletObjCtrl =
                                bulletObj.AddComponent(ClassLoader.Instance.LoadType(m_bulletMissileTypeDNName)) as BulletObjectController;
                        break;
                    }
                    case WeaponCategory.WeaponCategory_Laser:
                        bulletObjCtrl =
                            bulletObj.AddComponent(ClassLoader.Instance.LoadType(m_bulletLaserTypeDNName)) as BulletObjectController;
                        break;
                    case WeaponCategory.WeaponCategory_Drone:
                        bulletObjCtrl =
                            bulletObj.AddComponent(ClassLoader.Instance.LoadType(m_bulletDroneTypeName)) as BulletObjectController;
                        break;
                }

                // Reached when the category was unmatched or the loaded type is not a
                // BulletObjectController; the empty GameObject is destroyed so no orphan stays in
                // the scene.
                if (bulletObjCtrl == null)
                {
                    UnityEngine.Object.Destroy(bulletObj);
                    Debug.LogWarning("CreateBullet error: bulletCtrl == null");
                    return null;
                }

                // Assets are bound only on newly built controllers, because pooled ones were
                // requested from the pool by these same bullet and on-hit assets.
                bulletObjCtrl.SetBulletAsset(bulletLaunchInfo.m_bulletEffectAsset,
                    m_shipLayerCtrl.m_shipCameraTransformCtrl.GetCamera());
                bulletObjCtrl.SetOnHitAsset(bulletLaunchInfo.m_onHitEffectAsset,
                    m_shipLayerCtrl.m_shipCameraTransformCtrl.GetCamera());
            }

            // This setup runs for pooled and new bullets alike, since a pooled bullet still
            // carries the state of its previous flight.
            bulletObjCtrl.SetIsHit(isHit);
            // worldPositionStays is false, so the bullet keeps its local transform under the
            // bullet list instead of being moved to preserve its old world position.
            bulletObjCtrl.transform.SetParent(m_shipLayerCtrl.m_bulletObjectList.transform, false);
            bulletObjCtrl.gameObject.SetActive(true);
            // Converts milliseconds to seconds, e.g. the 150 used by the drone handlers becomes
            // 0.15 s.
            bulletObjCtrl.BulletFlyTime = bulletFlyTime / 1000.0f;
            bulletObjCtrl.BulletScale = bulletLaunchInfo.m_bulletScale;

            bulletObjCtrl.SetBulletLaunchTransform(bulletLaunchInfo.m_launchLocation);

            bulletObjCtrl.SetBulletTarget(bulletTarget);
            // Init comes after the launch transform, target, scale and fly time are set, so it
            // sees the values for this shot.
            bulletObjCtrl.Init();
            SpaceEffectManager.Instance.AddBullet(bulletObjCtrl);
            return bulletObjCtrl;
        }


        /// <summary>
        /// srcShipCtrl is assigned before the first check, so it can be non-null even when this
        /// returns false, whereas targetShipCtrl stays null until the target controller is found.
        /// The checks run in a fixed order: the source controller exists and has finished creation,
        /// the target is alive, the target controller exists, and finally IsCreateBulletEffect
        /// accepts the effect at importantLevel.
        /// </summary>
        protected bool IsProcessCanLaunch(ClientSpaceShip srcShip, ILBSpaceTarget target,
            out SpaceShipController srcShipCtrl,
            out SpaceShipController targetShipCtrl,
            EffectImportantLevel importantLevel = EffectImportantLevel.Normal)
        {
            srcShipCtrl = m_shipLayerCtrl.GetSpaceObjectById(srcShip.ObjId) as SpaceShipController;
            targetShipCtrl = null;
            if (srcShipCtrl == null || !srcShipCtrl.IsCreateCompleted())
            {
                return false;
            }

            if (target == null || target.IsDead())
            {
                return false;
            }

            targetShipCtrl = m_shipLayerCtrl.GetSpaceObjectById(target.GetObjectId()) as SpaceShipController;

            if (targetShipCtrl == null)
            {
                return false;
            }

            if (!IsCreateBulletEffect(srcShipCtrl, targetShipCtrl, importantLevel))
            {
                return false;
            }

            return true;
        }

        #endregion


        #region IClientSpaceShipEventListener

        /// <summary>
        /// 战机发射
        /// </summary>
        /// <param name="ship"></param>
        /// <param name="process"></param>
        /// <param name="droneIndex"></param>
        public void OnDroneFighterFire(ClientSpaceShip ship, LBSpaceProcessDroneLaunchBase process, int droneIndex)
        {
            // Drone controllers are found by the process instance id that LaunchDrone registers
            // them under; if no controller exists, the shot has no visual.
            var droneCtrl = GetBulletDroneCtrlByProcessId(process.GetInstanceId());
            if (droneCtrl == null)
            {
                Debug.LogWarning(string.Format("OnDroneFighterFire error: can't find processId:{0} 's droneCtrl",
                    process.GetInstanceId()));
                return;
            }

            // A target that is gone or dead is skipped without a warning, unlike a missing drone
            // controller.
            ILBSpaceTarget target = process.GetDestTarget();
            if (target == null || target.IsDead())
            {
                return;
            }

            var targetShipCtrl = m_shipLayerCtrl.GetSpaceObjectById(target.GetObjectId()) as SpaceShipController;
            if (targetShipCtrl == null)
            {
                Debug.LogWarning("OnRailgunWeaponGroupUnitFire error : objId = {0} objectCtrl is not exist");
                return;
            }

            var bulletTarget = SpaceEffectManager.Instance.AllocBulletTarget(targetShipCtrl);
            var bulletLaunchInfo = droneCtrl.GetDroneBulletLaunchInfoByIndex(droneIndex);

            if (bulletLaunchInfo.m_bulletEffectAsset != null)
            {
                // The hit point is chosen relative to where this drone fires from, which means
                // each drone in the group can strike a different spot.
                bulletTarget.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, true);

                // Drone shots reuse the railgun bullet controller with a fixed 150 ms flight and
                // always hit, whatever weapon the drone carries.
                var bulletCtrl = CreateBullet(bulletLaunchInfo, WeaponCategory.WeaponCategory_Railgun,
                    bulletTarget, 150f, true);

                if (bulletCtrl != null)
                {
                    bulletCtrl.StartBulletFly();
                }
            }
        }

        /// <summary>
        /// 战机被防空系统击落
        /// </summary>
        /// <param name="ship"></param>
        /// <param name="process"></param>
        public void OnDroneDestroyByDefender(ClientSpaceShip ship, LBSpaceProcessDroneFighterLaunch process)
        {
            var droneCtrl = GetBulletDroneCtrlByProcessId(process.GetInstanceId());
            if (droneCtrl != null)
            {
                // Removes one drone from the group; OnDroneSelfExplode removes all of them
                // instead.
                droneCtrl.DestroyOneDrone();
            }
        }

        /// <summary>
        /// 无人机飞行结束返回给舰船
        /// </summary>
        /// <param name="ship"></param>
        /// <param name="process"></param>
        public void OnDroneFlyReturnFinished(ClientSpaceShip ship, LBSpaceProcessDroneLaunchBase process)
        {
        }

        /// <summary>
        /// 战机被防空系统击中
        /// </summary>
        /// <param name="ship"></param>
        /// <param name="process"></param>
        /// <param name="defenderProcess"></param>
        /// <param name="chance"></param>
        public void OnDroneHitByDefender(ClientSpaceShip ship, LBSpaceProcessDroneFighterLaunch process,
            LBSpaceProcessDroneDefenderLaunch defenderProcess,
            LBSpaceProcessDroneDefenderLaunch.AttackChance chance)
        {
            // Both drone groups must still be displayed: the defender group fires from
            // chance.SrcProcess, and the fighter group it hits is the target.
            var srcDroneCtrl = GetBulletDroneCtrlByProcessId(chance.SrcProcess.GetInstanceId());
            if (srcDroneCtrl == null)
            {
                return;
            }

            var targetDroneCtrl = GetBulletDroneCtrlByProcessId(chance.AttackedDroneFighterProcess.GetInstanceId());
            if (targetDroneCtrl == null)
            {
                return;
            }

            var bulletLaunchInfo = srcDroneCtrl.GetDroneBulletLaunchInfoByIndex(chance.DroneIndex);
            if (bulletLaunchInfo.m_bulletEffectAsset != null)
            {
                // The target here is the fighter drone controller rather than a ship controller,
                // so the defender's bullet flies toward the drones themselves.
                var bulletTarget = SpaceEffectManager.Instance.AllocBulletTarget(targetDroneCtrl);
                bulletTarget.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, true);

                var bulletCtrl = CreateBullet(bulletLaunchInfo, WeaponCategory.WeaponCategory_Railgun, bulletTarget,
                    150f, true);

                if (bulletCtrl != null)
                {
                    bulletCtrl.StartBulletFly();
                }
            }
        }

        /// <summary>
        /// 舰船战机自爆
        /// </summary>
        /// <param name="ship"></param>
        /// <param name="process"></param>
        public void OnDroneSelfExplode(ClientSpaceShip ship, LBSpaceProcessDroneLaunchBase process)
        {
            var droneCtrl = GetBulletDroneCtrlByProcessId(process.GetInstanceId());
            if (droneCtrl != null)
            {
                droneCtrl.DestroyAllDrone();
            }
        }

        /// <summary>
        /// 战机状态变化
        /// </summary>
        /// <param name="ship"></param>
        /// <param name="process"></param>
        public void OnDroneStateChange(ClientSpaceShip ship, LBSpaceProcessDroneLaunchBase process)
        {
            // Only the FlyReturn state has a visual reaction; every other state change is ignored.
            if (process.GetState() == DroneFighterState.FlyReturn)
            {
                var droneCtrl = GetBulletDroneCtrlByProcessId(process.GetInstanceId());
                if (droneCtrl != null)
                {
                    droneCtrl.SetDroneEnterFlyBackState();
                }
            }
        }

        /// <summary>
        /// 无人机命中目标
        /// </summary>
        /// <param name="ship"></param>
        /// <param name="process"></param>
        /// <param name="droneIndex"></param>
        public void OnHitByDrone(ClientSpaceShip ship, LBSpaceProcessDroneLaunchBase process, int droneIndex)
        {
        }


        /// <summary>
        /// 武器装填弹药，开始
        /// </summary>
        /// <param name="ship"></param>
        /// <param name="weaponGroup"></param>
        public void OnReloadAmmoStart(ClientSpaceShip ship, LBWeaponGroupBase weaponGroup)
        {
        }

        /// <summary>
        /// 武器装填弹药，结束
        /// </summary>
        /// <param name="ship"></param>
        /// <param name="group"></param>
        /// <param name="reloadAmmoInfo"></param>
        public void OnReloadAmmoFinished(ClientSpaceShip ship, LBWeaponGroupBase group, ItemInfo reloadAmmoInfo)
        {
        }

        /// <summary>
        /// 舰船武器弹药一键装填
        /// </summary>
        /// <param name="ship"></param>
        /// <param name="ammoReloadInfoList"></param>
        public void OnWeaponAmmoReloadByPercent(ClientSpaceShip ship, List<ItemInfo> ammoReloadInfoList)
        {
        }

        /// <summary>
        /// 高槽位武器启动新周期
        /// </summary>
        /// <param name="weapon"></param>
        public void OnHighSlotWeaponLaunchCycleStart(LBInSpaceWeaponEquipGroupBase weapon)
        {
        }

        /// <summary>
        /// 无人机发射
        /// </summary>
        /// <param name="ship">发射的舰船对象信息</param>
        /// <param name="weaponGroup">发射无人机的武器组</param>
        /// <param name="process">战机发射进程</param>
        /// <param name="droneType">无人机种类</param>
        /// <param name="flyTime">无人机发射后飞行时间</param>
        protected void LaunchDrone(ClientSpaceShip ship, LBWeaponGroupDroneClient weaponGroup,
            LBSpaceProcessDroneLaunchBase process, DroneType droneType, float flyTime)
        {
            // Defender drones fly to the process's source target instead of its destination, so
            // they stay with the ship they protect rather than going toward the enemy.
            ILBSpaceTarget target = process.GetDestTarget();
            if (droneType == DroneType.DroneType_Defender)
            {
                target = process.GetSrcTarget();
            }

            SpaceShipController srcShipCtrl;
            SpaceShipController targetShipCtrl;
            if (!IsProcessCanLaunch(ship, target, out srcShipCtrl, out targetShipCtrl))
            {
                return;
            }

            var weaponCtrl = srcShipCtrl.GetShipWeaponController();
            // Only sniper and attacker drones take their side from the weapon controller; every
            // other drone type launches from the left.
            var launchSide = DroneLaunchSide.FromLeft;
            if (droneType == DroneType.DroneType_Sniper)
            {
                launchSide = weaponCtrl.GetCurrSniperDroneLaunchSide();
            }
            else if (droneType == DroneType.DroneType_Attacker)
            {
                launchSide = weaponCtrl.GetCurrFightDroneLaunchSide();
            }

            // The weapon group's trace target is updated before launch so that the turret follows
            // the target it fires at.
            SetTraceTargetToWeaponCtrl(weaponCtrl, weaponGroup.GetGroupIndex(), targetShipCtrl);

            // Launch info is taken for unit 0 without the super flag, and its location is then
            // replaced by the fire point on the chosen side.
            var bulletLaunchInfo = weaponCtrl.GetBulletLaunchInfo(weaponGroup.GetGroupIndex(), 0, false);
            bulletLaunchInfo.m_launchLocation =
                weaponCtrl.GetFirePointFromOneSide(launchSide, weaponGroup.GetGroupIndex(), 0);
            var bulletTarget = SpaceEffectManager.Instance.AllocBulletTarget(targetShipCtrl);

            // flyTime is in milliseconds, like CreateBullet's parameter. The as-cast gives null
            // when the category does not produce a BulletDroneController, and in that case nothing
            // else is set up.
            var droneCtrl = CreateBullet(bulletLaunchInfo, weaponGroup.GetWeaponCategory(), bulletTarget, flyTime,
                true) as BulletDroneController;
            if (droneCtrl != null)
            {
                droneCtrl.DroneType = droneType;
                droneCtrl.SetDroneCount(process.GetLaunchCount());
                droneCtrl.SetDroneLaunchSide(launchSide);
                droneCtrl.SetSrcTarget(srcShipCtrl);
                droneCtrl.BulletProcessID = process.GetInstanceId();
                // The IFF state is computed from the local player's ship toward the launching
                // ship, so drones are classed relative to the viewer.
                droneCtrl.DroneOwnerIFFType = m_selfShipClientObj.GetLBIFF().GetIFFStateForTarget(process.GetSrcTarget());

                // The orbit radius and the rally settings are optional; a prefab without a drone
                // info description keeps the controller's defaults.
                var targetShipDesc = targetShipCtrl.GetPrefabShipDroneInfoDesc();
                if (targetShipDesc != null)
                {
                    droneCtrl.SetDroneAroundTargetRadius(targetShipDesc.DroneAroundRadius);
                }

                var srcShipDroneDesc = srcShipCtrl.GetPrefabShipDroneInfoDesc();
                if (srcShipDroneDesc != null)
                {
                    var nextDroneRallyPointIndex = srcShipCtrl.GetNextDroneRallyPointIndex();
                    droneCtrl.SetDroneLaunchSpeed(srcShipDroneDesc.DroneLaunchSpeed);
                    droneCtrl.SetDroneRallyPointRoot(srcShipDroneDesc.DroneRallyPointRoot, nextDroneRallyPointIndex);
                }

                droneCtrl.StartBulletFly();
                // The controller is registered with its ship and with the solar system under
                // process.GetInstanceId(), the same key the drone event handlers above use to find
                // it again.
                srcShipCtrl.AddDroneCtrlToShip(droneCtrl);
                AddBulletDroneToSolarSystem(process.GetInstanceId(), droneCtrl);
            }
        }

        /// <summary>
        /// 开启武器充能
        /// </summary>
        /// <param name="ship">开启充能的设备所属舰船</param>
        /// <param name="weaponGroup">开启充能的武器组</param>
        /// <param name="process">开启充能的进程数据</param>
        /// <param name="unitIndex">武器组内的第几组，0表示第一组</param>
        protected void StartWeaponCharge(ClientSpaceShip ship, LBWeaponGroupBase weaponGroup,
            LBSpaceProcessBulletGunLaunch process, ushort unitIndex)
        {
            SpaceShipController srcShipCtrl;
            SpaceShipController targetShipCtrl;
            if (!IsProcessCanLaunch(ship, process.GetDestTarget(), out srcShipCtrl, out targetShipCtrl))
            {
                return;
            }

            var weaponCtrl = srcShipCtrl.GetShipWeaponController();

            SetTraceTargetToWeaponCtrl(weaponCtrl, weaponGroup.GetGroupIndex(), targetShipCtrl);

            // Charge time arrives in milliseconds and is passed on in seconds, e.g. 2000 becomes 2
            // s.
            var chargeTime = (float) weaponGroup.GetChargeTime();
            var bulletTarget = SpaceEffectManager.Instance.AllocBulletTarget(targetShipCtrl);
            // The trace target is set even for ships that are not displayed, but the charge effect
            // only starts when the source ship is actively shown.
            if (srcShipCtrl.DisplayActive)
                weaponCtrl.StartCharge(weaponGroup.GetGroupIndex(), unitIndex, bulletTarget, chargeTime / 1000f);
        }

        protected void SetTraceTargetToWeaponCtrl(IShipWeaponController weaponCtrl, int groupIndex,
            IBulletTargetProvider target)
        {
            if (target == null)
            {
                weaponCtrl.SetWeaponTraceTarget(groupIndex, null);
            }

            // If the weapon already tracks this same source target, the existing wrapper is kept
            // so tracking continues without interruption; otherwise a new wrapper from
            // SpaceEffectManager replaces it.
            var weaponTraceTarget = weaponCtrl.GetWeaponTraceTarget(groupIndex);
            if (weaponTraceTarget != null)
            {
                //武器如果已经索敌的跟踪目标就是当前武器开炮的目标，则武器应该继续跟踪这个目标
                if (weaponTraceTarget.IsTheSameWithSrcTarget(target))
                {
                    return;
                }
            }

            var bts = SpaceEffectManager.Instance.AllocBulletTarget(target);
            weaponCtrl.SetWeaponTraceTarget(groupIndex, bts);
        }

        /// <summary>
        /// Returns milliseconds, calculated as 1000 × distance ÷ speed ×
        /// MeterPerUnityUnitInShipLayer. For example, a distance of 2 units at speed 4 gives 500 ×
        /// MeterPerUnityUnitInShipLayer ms.
        /// </summary>
        protected float CalcBulletFlyTime(SpaceObjectControllerBase srcTarget, SpaceObjectControllerBase destTarget,
            float bulletSpeed)
        {
            var worldDistance = Vector3.Distance(
                srcTarget.transform.position,
                destTarget.transform.position);
            float flyTime = 0f;
            if (bulletSpeed > 0f)
                flyTime = 1000.0f * worldDistance / bulletSpeed * MeterPerUnityUnitInShipLayer;
            // A speed of zero or less, or two objects at the same position, would give a flight
            // time of zero or less; MeterPerUnityUnitInShipLayer is used instead so the flight
            // time stays positive.
            if (flyTime <= 0)
                flyTime = MeterPerUnityUnitInShipLayer; //保证飞时大于零

            return (float) flyTime;
        }

        #endregion


        #region IClientScenePlayerEventListener


        /// <summary>
        /// 僚机setOwner的情况下触发
        /// </summary>
        /// <param name="wingShip"></param>
        /// <param name="ownerShip"></param>
        public void OnWingShipSet(ILBInSpaceNpcShip wingShip, ILBInSpaceShip ownerShip)
        {
        }

        /// <summary>
        /// 僚机从owner解绑时触发
        /// </summary>
        /// <param name="wingShip"></param>
        /// <param name="ownerShip"></param>
        public void OnWingShipUnSet(ILBInSpaceNpcShip wingShip, ILBInSpaceShip ownerShip)
        {
        }

        /// <summary>
        /// 突击体设定发生了变化
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="ignoreCD"></param>
        public void OnSceneWingShipSettingChanged(SceneWingShipSetting setting, bool ignoreCD,
            ILBInSpaceShip ownerShip)
        {
        }

        /// <summary>
        /// 当僚机离开跟随舰视野的时候触发
        /// </summary>
        /// <param name="wingShip"></param>
        public void OnWingShipLeaveView(ILBInSpaceNpcShip wingShip, ILBInSpaceShip ownerShip)
        {
        }

        #endregion

        /// <summary>
        /// Returns true when both lists hold the same set of items, and writes the differences into
        /// addList (items only in list2) and removeList (items only in list1). Both lists null or
        /// empty counts as equal and adds nothing. Matching uses Contains, so duplicates are
        /// ignored: [a, a] equals [a]. addList and removeList should be empty when passed in,
        /// because the last branch also returns false if they already held items.
        /// </summary>
        protected bool IsListEquals<T>(List<T> list1, List<T> list2, List<T> addList, List<T> removeList)
        {
            if (list1 == null || list1.Count == 0)
            {
                if (list2 != null && list2.Count != 0)
                {
                    // When list1 is empty, every item of list2 is added, duplicates included.
                    addList.AddRange(list2);
                    return false;
                }
            }
            else if (list2 == null || list2.Count == 0)
            {
                removeList.AddRange(list1);
                return false;
            }
            else
            {
                foreach (T item in list1)
                {
                    if (!list2.Contains(item))
                        removeList.Add(item);
                }

                foreach (T item in list2)
                {
                    if (!list1.Contains(item))
                        addList.Add(item);
                }

                if (removeList.Count != 0 || addList.Count != 0)
                {
                    return false;
                }
            }

            return true;
        }


        protected Vector3 Transform2ShipLayerLocation(Vector3D vector3D)
        {
            // The result is the offset from the current center grid divided by 100. For example,
            // an offset of (300, 0, 400) has length 500, so 500 / 100 × (0.6, 0, 0.8) gives (3, 0,
            // 4).
            Vector3D currSolarSystemCenterDisposition = vector3D - m_currCenterGridLocation;
            var v = Vector3Dex.Length(currSolarSystemCenterDisposition) / 100.0 *
                    currSolarSystemCenterDisposition.normalized;
            return new Vector3((float) v.x, (float) v.y, (float) v.z);
        }

        /// <summary>
        /// Inverse of Transform2ShipLayerLocation: the layer position is scaled up by 100 and the
        /// center grid location is added back, giving (3, 0, 4) → (300, 0, 400) + center.
        /// </summary>
        protected Vector3D TransformShipLayerLocation2SolarSystemLocation(Vector3 pos)
        {
            Vector3D tempV3 = new Vector3D(pos.x, pos.y, pos.z);
            Vector3D retV3 = new Vector3D();
            retV3 = tempV3.normalized * 100.0 * Vector3Dex.Length(tempV3);
            return retV3 + m_currCenterGridLocation;
        }

        /// <summary>
        /// Uses the same mapping as the ship layer, but divides by SpaceGideSize instead of 100, so
        /// celestial positions shrink by one grid size per unit. The cast to float can lose
        /// precision on large offsets.
        /// </summary>
        protected Vector3 Transform2CelestialLayerLocation(Vector3D vector3D)
        {
            Vector3D currSolarSystemCenterDisposition = vector3D - m_currCenterGridLocation;
            var v = Vector3Dex.Length(currSolarSystemCenterDisposition) / SpaceGideSize *
                    currSolarSystemCenterDisposition.normalized;
            return new Vector3((float) v.x, (float) v.y, (float) v.z);
        }

        /// <summary>
        /// Inverse of Transform2CelestialLayerLocation: multiplies by SpaceGideSize and adds back
        /// m_currCenterGridLocation.
        /// </summary>
        protected Vector3D TransformCelestialLayerLocation2SolarSystemLocation(Vector3 pos)
        {
            Vector3D tempV3 = new Vector3D(pos.x, pos.y, pos.z);
            Vector3D retV3 = new Vector3D();
            retV3 = tempV3.normalized * SpaceGideSize * Vector3Dex.Length(tempV3);
            return retV3 + m_currCenterGridLocation;
        }

        /// <summary>
        /// Uniform scale relative to the standard resource radius; a radius twice
        /// CelestialResStantardRadius gives (2, 2, 2).
        /// </summary>
        protected Vector3 GetCelestialScaleVecByRadiusValue(float celestialRadius)
        {
            float v = celestialRadius / CelestialResStantardRadius;
            return new Vector3(v, v, v);
        }

        /// <summary>
        /// Planet-like buildings use exactly the same scale rule as celestial bodies.
        /// </summary>
        protected Vector3 GetCelestialPlanetLikeBuildingScaleVecByRadiusValue(float celestialRadius)
        {
            return GetCelestialScaleVecByRadiusValue(celestialRadius);
        }
    }
}
