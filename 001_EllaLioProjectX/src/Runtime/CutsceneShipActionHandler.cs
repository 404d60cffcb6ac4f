/*
 * Plays ship actions from a cutscene timeline by driving each ship's weapon controllers and
 * spawning bullet objects that this handler owns. OnShipAction picks a path from the action type
 * string: fire or charge a high-slot weapon group, fire or charge the super weapon, or kill a
 * ship. Each fire path sets the weapon's trace target, reads launch info from the ship's weapon
 * controller, starts the fire effect and then builds a bullet through CreateBullet with a fly time
 * in milliseconds. Every bullet created here goes into one shared list that Tick advances and
 * Release destroys. SetCamera and SetBulletRoot should be called first, because CreateBullet reads
 * both.
 */
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Runtime.SolarSystem;
using EllaLio.ProjectX.Runtime.Timeline;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime
{
    /// <summary>
    /// Holds no per-ship state; the ships, weapon groups and targets all come in with each action,
    /// and only the camera, bullet root and bullet list persist between calls.
    /// </summary>
    public class CutsceneShipActionHandler
    {
        /// <summary>
        /// Entry point for one timeline action. The type string must match exactly; any other value
        /// is ignored. Attack, Charge and SuperCharge index targetShips[0], so for those the list
        /// must hold at least one ship or the indexer throws. SuperAttack gets the whole list, and
        /// Death uses only srcShip.
        /// </summary>
        public void OnShipAction(SpaceShipController srcShip,
            List<SpaceShipController> targetShips,
            TimelineShipActionInfo actionInfo)
        {
            if (actionInfo.m_actionType == "Attack")
            {
                // Only the first target is used for a normal attack, even when the action lists
                // several ships.
                OnShipAttackTarget(srcShip, targetShips[0], actionInfo);
            }
            else if (actionInfo.m_actionType == "Charge")
            {
                OnShipCharge(srcShip, targetShips[0], actionInfo);
            }
            else if (actionInfo.m_actionType == "SuperAttack")
            {
                OnShipSuperAttackTarget(srcShip, targetShips, actionInfo);
            }
            else if (actionInfo.m_actionType == "SuperCharge")
            {
                OnShipSuperCharge(srcShip, targetShips[0], actionInfo);
            }
            else if (actionInfo.m_actionType == "Death")
            {
                // Death ignores the target list and the action parameter.
                OnShipDeath(srcShip);
            }
        }

        /// <summary>
        /// Must be called once per frame by the owner; bullets advance only through this call.
        /// </summary>
        public void Tick()
        {
            TickBullet();
        }

        /// <summary>
        /// Destroys every bullet this handler created. Call it when the cutscene ends, because
        /// bullets stay in the list until then.
        /// </summary>
        public void Release()
        {
            DestroyBullet();
        }

        /// <summary>
        /// Stored and passed to each new bullet's effect assets in CreateBullet, so it must be set
        /// before the first fire action.
        /// </summary>
        public void SetCamera(Camera camera)
        {
            m_camera = camera;
        }

        /// <summary>
        /// New bullets are parented here with worldPositionStays false. If it is still null, Unity
        /// places them at the scene root.
        /// </summary>
        public void SetBulletRoot(Transform root)
        {
            m_bulletRoot = root;
        }

        protected void OnShipDeath(SpaceShipController ship)//船亡
        {
            ship.OnDead();
        }

        /// <summary>
        /// Fires one unit of a high-slot weapon group at a single target. The action parameter is
        /// "slotIndex" or "slotIndex|seconds". For example, "1|3.5" fires high slot 1, and if that
        /// slot holds a laser the beam lasts 3.5 seconds. The second field is read only for lasers.
        /// </summary>
        protected void OnShipAttackTarget(SpaceShipController srcShip, SpaceShipController targetShip, TimelineShipActionInfo actionInfo)//主武器攻击时
        {
            // A missing ship on either side makes the attack a silent no-op.
            if (srcShip == null || targetShip == null)
            {
                return;
            }

            // int.Parse and float.Parse throw on malformed parameters, so timeline data must use
            // this exact pipe-separated format.
            string[] actionParams = actionInfo.m_actionParam.Split('|');
            int highSlotIndex = int.Parse(actionParams[0]);

            ILBInSpaceWeaponEquip weaponEquip = srcShip.ClientSpaceObject.GetLBInSpaceWeaponEquip();
            LBWeaponGroupBase weaponGroup = weaponEquip.GetHighSlotWeaponGroupByIndex(highSlotIndex);

            // The slot's weapon category decides the fire path. Categories with no case here, such
            // as drones or normal attacks, fire nothing. Unit index 0 is always used.
            switch (weaponGroup.GetWeaponCategory())
            {
                case WeaponCategory.WeaponCategory_Railgun:
                    OnRailgunWeaponGroupUintFire(srcShip, targetShip, weaponGroup as LBWeaponGroupRailgunClient, 0);
                    break;
                case WeaponCategory.WeaponCategory_Plasma:
                    OnPlasmWeaponGroupUintFire(srcShip, targetShip, weaponGroup as LBWeaponGroupPlasmaClient, 0);
                    break;
                case WeaponCategory.WeaponCategory_Cannon:
                    OnCannonWeaponGroupUnitFire(srcShip, targetShip, weaponGroup as LBWeaponGroupCannonClient, 0);
                    break;
                case WeaponCategory.WeaponCategory_Missile:
                    OnMissileWeaponGroupUnitFire(srcShip, targetShip, weaponGroup as LBWeaponGroupMissileClient, 0);
                    break;
                case WeaponCategory.WeaponCategory_Laser:
                    // A missing lifetime is passed as 0, which OnLaserWeaponGroupUnitFire replaces
                    // with a 2 second default.
                    OnLaserWeaponGroupUnitFire(srcShip, targetShip, weaponGroup as LBWeaponGroupLaserClient, 0, actionParams.Length > 1 ? float.Parse(actionParams[1]) : 0.0f);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Starts the charge-up effect on a high-slot weapon group without firing. The parameter
        /// uses the same "slotIndex|seconds" format as an attack, and the seconds give the charge
        /// duration. There is no null guard here, unlike the attack path.
        /// </summary>
        protected void OnShipCharge(SpaceShipController srcShip, SpaceShipController targetShip, TimelineShipActionInfo actionInfo)
        {
            string[] actionParams = actionInfo.m_actionParam.Split('|');
            int highSlotIndex = int.Parse(actionParams[0]);

            ILBInSpaceWeaponEquip weaponEquip = srcShip.ClientSpaceObject.GetLBInSpaceWeaponEquip();
            LBWeaponGroupBase weaponGroup = weaponEquip.GetHighSlotWeaponGroupByIndex(highSlotIndex);
            StartWeaponCharge(srcShip, targetShip, weaponGroup, 0, actionParams.Length > 1 ? float.Parse(actionParams[1]) : 0.0f);
        }

        /// <summary>
        /// Railgun fire path. The steps follow a fixed order. The trace target is set first. Launch
        /// info is read before the hit position is allocated, because that position is computed
        /// from the muzzle's world position. StartFire with lifetime -1 starts the muzzle effect,
        /// and then the projectile is created and launched.
        /// </summary>
        protected void OnRailgunWeaponGroupUintFire(SpaceShipController srcShip, SpaceShipController targetShip,
            LBWeaponGroupRailgunClient weaponGroup, ushort unitIndex)
        {
            IShipWeaponController weaponCtrl = srcShip.GetShipWeaponController();
            SetTraceTargetToWeaponCtrl(weaponCtrl, weaponGroup.GetGroupIndex(), targetShip);
            BulletLaunchInfo bulletLaunchInfo = weaponCtrl.GetBulletLaunchInfo(weaponGroup.GetGroupIndex(), unitIndex, true);

            BulletTargetProviderWarpper targetWarpper = SpaceEffectManager.Instance.AllocBulletTarget(targetShip);
            targetWarpper.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, true);
            weaponCtrl.StartFire(weaponGroup.GetGroupIndex(), unitIndex, targetWarpper, -1.0f);

            // Fly time comes back in milliseconds; see CalcBulletFlyTime.
            float flyTime = CalcBulletFlyTime(srcShip, targetShip, weaponGroup.GetConfInfo().BulletFlySpeed);
            BulletObjectController bulletCtrl = CreateBullet(bulletLaunchInfo, weaponGroup.GetWeaponCategory(), targetWarpper, flyTime, true);
            BulletRailgunController railgunBulletCtrl = bulletCtrl as BulletRailgunController;
            if (railgunBulletCtrl == null)
            {
                Debug.LogError("railgunBulletCtrl == null");
                return;
            }

            // Penetration is turned off, so the round ends at its target instead of passing
            // through.
            railgunBulletCtrl.SetBulletPenetrationActive(false);

            if (bulletCtrl != null)
            {
                bulletCtrl.StartBulletFly();
            }
        }

        /// <summary>
        /// Plasma fire path; it follows the same steps as the railgun path, without the penetration
        /// setting.
        /// </summary>
        protected void OnPlasmWeaponGroupUintFire(SpaceShipController srcShip, SpaceShipController targetShip,
            LBWeaponGroupPlasmaClient weaponGroup, ushort unitIndex)
        {
            IShipWeaponController weaponCtrl = srcShip.GetShipWeaponController();
            SetTraceTargetToWeaponCtrl(weaponCtrl, weaponGroup.GetGroupIndex(), targetShip);
            BulletLaunchInfo bulletLaunchInfo = weaponCtrl.GetBulletLaunchInfo(weaponGroup.GetGroupIndex(), unitIndex, true);

            BulletTargetProviderWarpper targetWarpper = SpaceEffectManager.Instance.AllocBulletTarget(targetShip);
            targetWarpper.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, true);
            weaponCtrl.StartFire(weaponGroup.GetGroupIndex(), unitIndex, targetWarpper, -1.0f);

            float flyTime = CalcBulletFlyTime(srcShip, targetShip, weaponGroup.GetConfInfo().BulletFlySpeed);
            BulletObjectController bulletCtrl = CreateBullet(bulletLaunchInfo, weaponGroup.GetWeaponCategory(), targetWarpper, flyTime, true);

            if (bulletCtrl != null)
            {
                bulletCtrl.StartBulletFly();
            }
        }

        /// <summary>
        /// Cannon fire path. The steps match plasma: set the trace target, read launch info,
        /// allocate the hit position from the muzzle, start fire, then create and launch the
        /// bullet.
        /// </summary>
        protected void OnCannonWeaponGroupUnitFire(SpaceShipController srcShip, SpaceShipController targetShip,
            LBWeaponGroupCannonClient weaponGroup, ushort unitIndex)
        {
            IShipWeaponController weaponCtrl = srcShip.GetShipWeaponController();
            SetTraceTargetToWeaponCtrl(weaponCtrl, weaponGroup.GetGroupIndex(), targetShip);
            BulletLaunchInfo bulletLaunchInfo = weaponCtrl.GetBulletLaunchInfo(weaponGroup.GetGroupIndex(), unitIndex, true);

            BulletTargetProviderWarpper targetWarpper = SpaceEffectManager.Instance.AllocBulletTarget(targetShip);
            targetWarpper.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, true);

            weaponCtrl.StartFire(weaponGroup.GetGroupIndex(), unitIndex, targetWarpper, -1.0f);

            float flyTime = CalcBulletFlyTime(srcShip, targetShip, weaponGroup.GetConfInfo().BulletFlySpeed);
            BulletObjectController bulletCtrl = CreateBullet(bulletLaunchInfo, weaponGroup.GetWeaponCategory(), targetWarpper, flyTime, true);

            if (bulletCtrl != null)
            {
                bulletCtrl.StartBulletFly();
            }
        }

        /// <summary>
        /// Missile fire path. After the fire effect has started, it returns early without a missile
        /// if the launch info has no bullet effect asset. The muzzle effect still plays in that
        /// case.
        /// </summary>
        protected void OnMissileWeaponGroupUnitFire(SpaceShipController srcShip, SpaceShipController targetShip,
            LBWeaponGroupMissileClient weaponGroup, ushort unitIndex)
        {
            IShipWeaponController weaponCtrl = srcShip.GetShipWeaponController();
            SetTraceTargetToWeaponCtrl(weaponCtrl, weaponGroup.GetGroupIndex(), targetShip);
            BulletLaunchInfo bulletLaunchInfo = weaponCtrl.GetBulletLaunchInfo(weaponGroup.GetGroupIndex(), unitIndex, true);

            BulletTargetProviderWarpper targetWarpper = SpaceEffectManager.Instance.AllocBulletTarget(targetShip);
            targetWarpper.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, true);
            weaponCtrl.StartFire(weaponGroup.GetGroupIndex(), unitIndex, targetWarpper, -1.0f);

            if (bulletLaunchInfo.m_bulletEffectAsset == null)
            {
                Debug.LogWarning("OnMissileWeaponGroupUnitFire bulletLaunchInfo.m_bulletEffectAsset == null");
                return;
            }

            // 500 is the speed used when no missile config exists for the group's ammo id.
            float missileSpeed = 500.0f;
            var cdiMissileInfo = ConfigDataLoader.GetConfigDataMissileInfo(weaponGroup.GetAmmoConfId());
            if (cdiMissileInfo != null)
            {
                missileSpeed = cdiMissileInfo.Speed;
            }
            // Missiles take a slower, padded time to reach the target: 1.5 times the straight-line
            // time plus one second. Example: a straight-line time of 2000 ms gives 4000 ms. If the
            // controller's minimum fly time, converted to milliseconds, is 5000, the larger value
            // 5000 is passed to CreateBullet.
            float originalFlyTime = CalcBulletFlyTime(srcShip, targetShip, missileSpeed) * 1.5f + 1000;
            float minFlyTime = BulletMissileFlyController.CalcMinFlyTime() * 1000;

            BulletMissileController bulletCtrl = CreateBullet(bulletLaunchInfo, weaponGroup.GetWeaponCategory(),
                targetWarpper, (originalFlyTime > minFlyTime) ? originalFlyTime : minFlyTime, true) as BulletMissileController;
            if (bulletCtrl != null)
            {
                // The bullet takes the config speed divided by 100; CalcBulletFlyTime multiplies
                // by the same factor of 100.
                bulletCtrl.MissileFlySpeed = missileSpeed / 100.0f;
                bulletCtrl.BulletProcessID = 0;
                bulletCtrl.BulletIndex = unitIndex;
                // The missile also tracks its own ship as a source target, in addition to the
                // destination wrapper set in CreateBullet.
                bulletCtrl.SetSrcTarget(SpaceEffectManager.Instance.AllocBulletTarget(srcShip));
                
                bulletCtrl.StartBulletFly();
            }
        }

        /// <summary>
        /// Laser fire path. lifeTime is the beam duration in seconds and is used both for the
        /// weapon's fire effect and for the beam bullet.
        /// </summary>
        protected void OnLaserWeaponGroupUnitFire(SpaceShipController srcShip, SpaceShipController targetShip,
            LBWeaponGroupLaserClient weaponGroup, ushort unitIndex, float lifeTime)
        {
            IShipWeaponController weaponCtrl = srcShip.GetShipWeaponController();

            // Zero, negative or near-zero lifetimes (at most 0.001) become 2 seconds. This covers
            // actions that give no lifetime.
            if (lifeTime <= 0.001f)
            {
                lifeTime = 2.0f;
            }

            SetTraceTargetToWeaponCtrl(weaponCtrl, weaponGroup.GetGroupIndex(), targetShip);
            Transform fireTransform = null;

            BulletTargetProviderWarpper targetWarpper = SpaceEffectManager.Instance.AllocBulletTarget(targetShip);

            BulletLaunchInfo bulletLaunchInfo;
            if (fireTransform != null)
            {
                bulletLaunchInfo = weaponCtrl.GetBulletLaunchInfo(weaponGroup.GetGroupIndex(), unitIndex, true);
                bulletLaunchInfo.m_launchLocation = fireTransform;
                targetWarpper.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, true);
                weaponCtrl.StartFire(weaponGroup.GetGroupIndex(), unitIndex, targetWarpper, lifeTime, bulletLaunchInfo.m_launchLocation);
            }
            else
            {
                // Launch info comes from the weapon controller, and the hit position is taken from
                // its muzzle location before fire starts.
                bulletLaunchInfo = weaponCtrl.GetBulletLaunchInfo(weaponGroup.GetGroupIndex(), unitIndex, true);
                targetWarpper.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, true);
                weaponCtrl.StartFire(weaponGroup.GetGroupIndex(), unitIndex, targetWarpper, lifeTime);
            }

            // The lifetime is converted to milliseconds because CreateBullet divides by 1000. A 2
            // second beam gets BulletFlyTime 2.
            BulletLaserController bulletCtrl = CreateBullet(bulletLaunchInfo,
                                                            weaponGroup.GetWeaponCategory(),
                                                            targetWarpper, lifeTime * 1000, true) as BulletLaserController;
            if (bulletCtrl != null)
            {

                // LOD level 0 is fixed for the beam effect.
                bulletCtrl.SetFixedBulletEffectLODLevel(0);
                bulletCtrl.StartBulletFly();
                bulletCtrl.SetBulletSrcTarget(SpaceEffectManager.Instance.AllocBulletTarget(srcShip));
                // The beam is also registered on the ship, besides the bullet list here.
                srcShip.AddLaserCtrlToShip(bulletCtrl);
            }
        }

        /// <summary>
        /// Points a weapon group's tracking at a target. When the group already tracks a wrapper
        /// around the same target, it returns early so no new wrapper is allocated from
        /// SpaceEffectManager.
        /// </summary>
        protected void SetTraceTargetToWeaponCtrl(IShipWeaponController weaponCtrl, int groupIndex, IBulletTargetProvider target)
        {
            if (target == null)
            {
                weaponCtrl.SetWeaponTraceTarget(groupIndex, null);
            }

            BulletTargetProviderWarpper weaponTarget = weaponCtrl.GetWeaponTraceTarget(groupIndex);
            if (weaponTarget != null && weaponTarget.IsTheSameWithSrcTarget(target))
            {
                return;
            }

            BulletTargetProviderWarpper targetWarpper = SpaceEffectManager.Instance.AllocBulletTarget(target);
            weaponCtrl.SetWeaponTraceTarget(groupIndex, targetWarpper);
        }

        /// <summary>
        /// Returns a flight time in milliseconds: 1000 * distance / speed * 100. Example: ships 50
        /// apart with speed 500 give 1000 * 50 / 500 * 100 = 10000, which CreateBullet stores as 10
        /// seconds. Zero or negative speed, or ships at the same position, give the 100 ms floor
        /// instead.
        /// </summary>
        protected float CalcBulletFlyTime(SpaceObjectControllerBase srcTarget, SpaceObjectControllerBase destTarget, float bulletSpeed)
        {
            float distance = Vector3.Distance(srcTarget.transform.position, destTarget.transform.position);
            float bulletFlyTime = 0f;

            if (bulletSpeed > 0)
            {
                bulletFlyTime = 1000 * distance / bulletSpeed * 100;
            }

            // Catches both the skipped division and a zero distance, so a bullet never gets a zero
            // or negative fly time.
            if (bulletFlyTime <= 0)
            {
                bulletFlyTime = 100;
            }
            return bulletFlyTime;
        }

        /// <summary>
        /// Builds a fresh bullet GameObject for each call and registers it with this handler.
        /// bulletFlyTime is in milliseconds. isSuper only matters for missiles, where it selects
        /// the super missile controller. Returns null and destroys the object when the category has
        /// no controller type or the loaded type does not derive from BulletObjectController.
        /// </summary>
        protected BulletObjectController CreateBullet(BulletLaunchInfo bulletLaunchInfo, WeaponCategory weaponCategory, BulletTargetProviderWarpper bulletTarget, float bulletFlyTime, bool isHit, bool isSuper = false)
        {
            BulletObjectController bulletCtrl = null;

            if (bulletCtrl == null)
            {
                GameObject bullet = new GameObject();
                bullet.name = "BulletObject";
                // Bullets go on the same layer as ships.
                bullet.layer = LayerMask.NameToLayer("ShipLayer");

                switch (weaponCategory)
                {
                    case WeaponCategory.WeaponCategory_Railgun:
                    case WeaponCategory.WeaponCategory_NormalAttack:
                        // The controller type is resolved at runtime from an "assembly@full type
                        // name" string through ClassLoader, then added as a component. Normal
                        // attacks reuse the railgun controller.
                        var bulletRailgunType = ClassLoader.Instance.LoadType(m_bulletRailgunTypeDNName);
                        bulletCtrl = bullet.AddComponent(bulletRailgunType) as BulletObjectController;
                        break;
                    case WeaponCategory.WeaponCategory_Cannon:
                        var bulletCannonType = ClassLoader.Instance.LoadType(m_bulletCannonTypeDNName);
                        bulletCtrl = bullet.AddComponent(bulletCannonType) as BulletObjectController;
                        break;
                    case WeaponCategory.WeaponCategory_Plasma:
                        var bulletPlasmaType = ClassLoader.Instance.LoadType(m_bulletPlasmaTypDNName);
                        bulletCtrl = bullet.AddComponent(bulletPlasmaType) as BulletObjectController;
                        break;
                    case WeaponCategory.WeaponCategory_Missile:
                        if(isSuper)
                        {
                            // 超级武器
                            var bulletSuperMissileType = ClassLoader.Instance.LoadType(m_bulletSuperMissileTypeDNName);
                            bulletCtrl = bullet.AddComponent(bulletSuperMissileType) as BulletObjectController;
                        }
                        else
                        {
                            var bulletMissileType = ClassLoader.Instance.LoadType(m_bulletMissileTypeDNName);
                            bulletCtrl = bullet.AddComponent(bulletMissileType) as BulletObjectController;
                        }
                        break;
                    case WeaponCategory.WeaponCategory_Laser:
                        var bulletLaserType = ClassLoader.Instance.LoadType(m_bulletLaserTypeDNName);
                        bulletCtrl = bullet.AddComponent(bulletLaserType) as BulletObjectController;
                        break;
                    case WeaponCategory.WeaponCategory_Drone:
                        var bulletDroneType = ClassLoader.Instance.LoadType(m_bulletDroneTypeName);
                        bulletCtrl = bullet.AddComponent(bulletDroneType) as BulletObjectController;
                        break;
                    default:
                        break;
                }

                if (bulletCtrl == null)
                {
                    GameObject.Destroy(bullet);
                    Debug.LogWarning("CreateBullet error: bulletCtrl == null");
                    return null;
                }

                // Both effect assets are bound to the handler's camera, so SetCamera must come
                // before any fire action.
                bulletCtrl.SetBulletAsset(bulletLaunchInfo.m_bulletEffectAsset, m_camera);
                bulletCtrl.SetOnHitAsset(bulletLaunchInfo.m_onHitEffectAsset, m_camera);
            }

            // Every setting below is applied before Init. Init is the last step, so it sees the
            // target, launch transform and fly time already in place.
            bulletCtrl.SetIsHit(isHit);
            // false: the object is destroyed rather than cached when the bullet ends.
            bulletCtrl.CachedWhenDestroy = false;
            bulletCtrl.transform.SetParent(m_bulletRoot, false);
            bulletCtrl.gameObject.SetActive(true);
            // Milliseconds become seconds here. All callers pass milliseconds.
            bulletCtrl.BulletFlyTime = bulletFlyTime / 1000.0f;
            bulletCtrl.BulletScale = bulletLaunchInfo.m_bulletScale;

            bulletCtrl.SetBulletLaunchTransform(bulletLaunchInfo.m_launchLocation);
            bulletCtrl.SetBulletTarget(bulletTarget);
            bulletCtrl.Init();

            // From here the bullet is ticked by TickBullet and destroyed by DestroyBullet.
            AddBullet(bulletCtrl);

            return bulletCtrl;
        }

        /// <summary>
        /// Starts a weapon group's charge effect. chargeTime is in seconds. A value of 0.001 or
        /// less falls back to the group's configured charge time divided by 1000. For example, a
        /// configured 1500 gives 1.5 seconds.
        /// </summary>
        protected void StartWeaponCharge(SpaceShipController srcShip, SpaceShipController targetShip,
            LBWeaponGroupBase weaponGroup, ushort unitIndex, float chargeTime)
        {
            IShipWeaponController weaponCtrl = srcShip.GetShipWeaponController();
            SetTraceTargetToWeaponCtrl(weaponCtrl, weaponGroup.GetGroupIndex(), targetShip);

            if(chargeTime <= 0.001f)
            {
                chargeTime = weaponGroup.GetChargeTime() / 1000.0f;
            }

            BulletTargetProviderWarpper targetWarpper = SpaceEffectManager.Instance.AllocBulletTarget(targetShip);
            weaponCtrl.StartCharge(weaponGroup.GetGroupIndex(), unitIndex, targetWarpper, chargeTime);
        }


        /// <summary>
        /// Adds without checking for duplicates; a bullet added twice is ticked twice per frame.
        /// </summary>
        public void AddBullet(BulletObjectController bulletCtrl)
        {
            m_bulletCtrlList.Add(bulletCtrl);
        }

        /// <summary>
        /// Ticks every bullet in the list, including bullets whose flight has ended, until
        /// DestroyBullet clears the list.
        /// </summary>
        public void TickBullet()
        {
            foreach (var bulletCtrl in m_bulletCtrlList)
            {
                bulletCtrl.Tick();
            }
        }

        /// <summary>
        /// Destroys each bullet's GameObject, then empties the list so later ticks touch nothing.
        /// </summary>
        public void DestroyBullet()
        {
            foreach (var bulletCtrl in m_bulletCtrlList)
            {
                GameObject.Destroy(bulletCtrl.gameObject);
            }

            m_bulletCtrlList.Clear();
        }


        /// <summary>
        /// Fires the ship's single super weapon group. Railgun, plasma and missile hit only
        /// targetShips[0]. The laser receives every target. Other categories do nothing.
        /// </summary>
        protected void OnShipSuperAttackTarget(SpaceShipController srcShip, List<SpaceShipController> targetShips, TimelineShipActionInfo actionInfo)//超武
        {
            // Unlike the normal attack, a null or empty target list is rejected here before any
            // indexing.
            if (srcShip == null || targetShips == null || targetShips.Count == 0)
            {
                return;
            }

            ILBInSpaceWeaponEquip weaponEquip = srcShip.ClientSpaceObject.GetLBInSpaceWeaponEquip();
            LBSuperWeaponGroupBase weaponGroup = weaponEquip.GetSuperWeaponGroup();

            switch (weaponGroup.GetWeaponCategory())
            {
                case WeaponCategory.WeaponCategory_Railgun:
                    OnSuperRailgunWeaponGroupUnitFire(srcShip, targetShips[0], weaponGroup as LBSuperWeaponGroupRailgunClient, 0);
                    break;
                case WeaponCategory.WeaponCategory_Plasma:
                    OnSuperPlasmaWeaponGroupUnitFire(srcShip, targetShips[0], weaponGroup as LBSuperWeaponGroupPlasmaClient, 0);
                    break;
                case WeaponCategory.WeaponCategory_Missile:
                    OnSuperMissileWeaponGroupUnitFire(srcShip, targetShips[0], weaponGroup as LBSuperWeaponGroupMissileClient, 0);
                    break;
                case WeaponCategory.WeaponCategory_Laser:
                    // The whole parameter string is read as the beam lifetime, with no pipe split.
                    // An empty string gives 0, which becomes the 2 second default.
                    OnSuperLaserWeaponGroupUnitFire(srcShip, targetShips, weaponGroup as LBSuperWeaponGroupLaserClient, 0,
                        string.IsNullOrEmpty(actionInfo.m_actionParam) ? 0 : float.Parse(actionInfo.m_actionParam));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Starts the super weapon charge. The whole action parameter is the charge time in
        /// seconds, and empty means use the configured value.
        /// </summary>
        protected void OnShipSuperCharge(SpaceShipController srcShip, SpaceShipController targetShip, TimelineShipActionInfo actionInfo)
        {
            ILBInSpaceWeaponEquip weaponEquip = srcShip.ClientSpaceObject.GetLBInSpaceWeaponEquip();
            LBSuperWeaponGroupBase weaponGroup = weaponEquip.GetSuperWeaponGroup();
            StartSuperWeaponCharge(srcShip, targetShip, weaponGroup, 0, string.IsNullOrEmpty(actionInfo.m_actionParam) ? 0 : float.Parse(actionInfo.m_actionParam));
        }

        /// <summary>
        /// Super railgun path. It uses the ship's super weapon controller, which has no group
        /// index, and otherwise follows the normal fire order: set the trace target, read launch
        /// info, allocate the hit position from the muzzle, start fire, create the bullet.
        /// </summary>
        protected void OnSuperRailgunWeaponGroupUnitFire(SpaceShipController srcShip, SpaceShipController targetShip,
            LBSuperWeaponGroupRailgunClient weaponGroup, ushort unitIndex)
        {
            Debug.Log("OnSuperCannonWeaponGroupUnitFire");
            IShipSuperWeaponController weaponCtrl = srcShip.GetShipSuperWeaponController();
            SetTraceTargetToSuperWeaponCtrl(weaponCtrl, targetShip);
            BulletLaunchInfo bulletLaunchInfo = weaponCtrl.GetBulletLaunchInfo(unitIndex, true);

            BulletTargetProviderWarpper targetWarpper = SpaceEffectManager.Instance.AllocBulletTarget(targetShip);
            targetWarpper.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, true);
            weaponCtrl.StartFire(unitIndex, targetWarpper, -1.0f);

            float flyTime = CalcBulletFlyTime(srcShip, targetShip, weaponGroup.GetConfInfo().BulletFlySpeed);
            BulletObjectController bulletCtrl = CreateBullet(bulletLaunchInfo, weaponGroup.GetWeaponCategory(), targetWarpper, flyTime, true);

            bulletCtrl.StartBulletFly();
        }

        /// <summary>
        /// Super plasma path; it follows the same steps as the super railgun path.
        /// </summary>
        protected void OnSuperPlasmaWeaponGroupUnitFire(SpaceShipController srcShip, SpaceShipController targetShip,
            LBSuperWeaponGroupPlasmaClient weaponGroup, ushort unitIndex)
        {
            IShipSuperWeaponController weaponCtrl = srcShip.GetShipSuperWeaponController();
            SetTraceTargetToSuperWeaponCtrl(weaponCtrl, targetShip);
            BulletLaunchInfo bulletLaunchInfo = weaponCtrl.GetBulletLaunchInfo(unitIndex, true);

            BulletTargetProviderWarpper targetWarpper = SpaceEffectManager.Instance.AllocBulletTarget(targetShip);
            targetWarpper.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, true);
            weaponCtrl.StartFire(unitIndex, targetWarpper, -1.0f);

            float flyTime = CalcBulletFlyTime(srcShip, targetShip, weaponGroup.GetConfInfo().BulletFlySpeed);
            BulletObjectController bulletCtrl = CreateBullet(bulletLaunchInfo, weaponGroup.GetWeaponCategory(), targetWarpper, flyTime, true);

            bulletCtrl.StartBulletFly();
        }

        /// <summary>
        /// Super missile path. Flight time comes from the super missile controller's own
        /// calculation, not from CalcBulletFlyTime.
        /// </summary>
        protected void OnSuperMissileWeaponGroupUnitFire(SpaceShipController srcShip, SpaceShipController targetShip,
            LBSuperWeaponGroupMissileClient weaponGroup, ushort unitIndex)
        {
            IShipSuperWeaponController weaponCtrl = srcShip.GetShipSuperWeaponController();
            SetTraceTargetToSuperWeaponCtrl(weaponCtrl, targetShip);
            BulletLaunchInfo bulletLaunchInfo = weaponCtrl.GetBulletLaunchInfo(unitIndex, true);

            BulletTargetProviderWarpper targetWarpper = SpaceEffectManager.Instance.AllocBulletTarget(targetShip);
            targetWarpper.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, true);
            weaponCtrl.StartFire(unitIndex, targetWarpper, -1.0f);

            float missileSpeed = 500.0f;
            var cdiMissileInfo = ConfigDataLoader.GetConfigDataMissileInfo(weaponGroup.GetAmmoConfId());
            if (cdiMissileInfo != null)
            {
                missileSpeed = cdiMissileInfo.Speed;
            }

            // Config speed is divided by 100 to get the speed the missile controller uses.
            float missileFlySpeed = missileSpeed / 100.0f;
            // Measured from the ship's position to the target wrapper's world target location. The
            // result is multiplied by 1000, because CreateBullet expects milliseconds.
            float bulletFlyTime = BulletSuperMissileController.CalcBulletFlyTime(srcShip.transform.position,
                                                                        targetWarpper.GetWorldTargetLocation(),
                                                                        missileFlySpeed) * 1000.0f;


            BulletSuperMissileController bulletCtrl = CreateBullet(bulletLaunchInfo,
                                                                    weaponGroup.GetWeaponCategory(),
                                                                    targetWarpper, bulletFlyTime, true, true) as BulletSuperMissileController;
            if (bulletCtrl != null)
            {
                bulletCtrl.SetSrcTarget(SpaceEffectManager.Instance.AllocBulletTarget(srcShip));
                bulletCtrl.MissileFlySpeed = missileFlySpeed;
                bulletCtrl.BulletIndex = unitIndex;
                bulletCtrl.StartBulletFly();
            }
        }
      
        /// <summary>
        /// Super laser path. It sweeps one beam effect across several ships for lifeTime seconds,
        /// and a value under 0.01 becomes 2 seconds.
        /// </summary>
        public void OnSuperLaserWeaponGroupUnitFire(SpaceShipController srcShip, List<SpaceShipController> targetShips,
            LBSuperWeaponGroupLaserClient weaponGroup, ushort unitIndex, float lifeTime)
        {
            IShipSuperWeaponController weaponCtrl = srcShip.GetShipSuperWeaponController();

            if (lifeTime < 0.01f)
            {
                lifeTime = 2.0f;
            }

            // Tracking and the weapon's fire effect follow only the first target.
            SetTraceTargetToSuperWeaponCtrl(weaponCtrl, targetShips[0]);
            Transform fireTransform = null;

            BulletTargetProviderWarpper targetWarpper = SpaceEffectManager.Instance.AllocBulletTarget(targetShips[0]);

            BulletLaunchInfo bulletLaunchInfo;
            if (fireTransform != null)
            {
                bulletLaunchInfo = weaponCtrl.GetBulletLaunchInfo(unitIndex, false);
                bulletLaunchInfo.m_launchLocation = fireTransform;
                targetWarpper.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, true);
                weaponCtrl.StartFire(unitIndex, targetWarpper, lifeTime, fireTransform);
            }
            else
            {
                bulletLaunchInfo = weaponCtrl.GetBulletLaunchInfo(unitIndex, true);
                targetWarpper.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, true);
                weaponCtrl.StartFire(unitIndex, targetWarpper, lifeTime);
            }


            // CreateBullet is handed over as a factory, so beams made by the ship's effect
            // controller are also registered in this handler's bullet list.
            var superLaserCtrl = srcShip.GetShipSuperLaserEffectCtrl().CreateShipSuperLaserEffect(CreateBullet);
            superLaserCtrl.SetSuperLaserBulletLaunchInfo(bulletLaunchInfo);

            // Index 0 reuses the primary target's wrapper, the one passed to StartFire, and one
            // new wrapper follows per extra ship. Three targets give a list of three.
            List<BulletTargetProviderWarpper> targetWarpperList = new List<BulletTargetProviderWarpper>();
            targetWarpperList.Add(targetWarpper);
            for (int i = 1; i < targetShips.Count; i++)
            {
                targetWarpperList.Add(SpaceEffectManager.Instance.AllocBulletTarget(targetShips[i]));
            }

            superLaserCtrl.SetSuperLaserTargetList(targetWarpperList);
            superLaserCtrl.StarSuperLaserFire(lifeTime);
        }

        /// <summary>
        /// Builds a railgun bullet that may rebound and that carries a separate on-hit effect for
        /// after penetration. Returns null before creating any object if the launch info has no
        /// bullet effect asset. Like CreateBullet, it takes the fly time in milliseconds and adds
        /// the bullet to this handler's list.
        /// </summary>
        protected BulletRailgunController CreateSuperRailgunBullet(BulletLaunchInfo bulletLaunchInfo, WeaponCategory weaponCategory, BulletTargetProviderWarpper bulletTarget,
            float bulletFlyTime, bool isHit, bool isBulletRebound = false)
        {
            if (bulletLaunchInfo.m_bulletEffectAsset == null)
            {
                return null;
            }

            BulletRailgunController bulletCtrl = null;
            if (bulletCtrl == null)
            {
                GameObject bullet = new GameObject();
                // The weapon category is appended to the object name.
                bullet.name = "BulletObject_" + weaponCategory.ToString();
                bullet.layer = LayerMask.NameToLayer("ShipLayer");

                var bulletType = ClassLoader.Instance.LoadType(new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.BulletRailgunController"));
                bulletCtrl = bullet.AddComponent(bulletType) as BulletRailgunController;

                if (bulletCtrl == null)
                {
                    GameObject.Destroy(bullet);
                    Debug.LogWarning("CreateSuperRailgunBullet error: bulletCtrl == null");
                    return null;
                }

                bulletCtrl.SetBulletAsset(bulletLaunchInfo.m_bulletEffectAsset, m_camera);
                bulletCtrl.SetOnHitAsset(bulletLaunchInfo.m_onHitEffectAsset, m_camera);
                // The extra effect plays on hits after the round has penetrated.
                bulletCtrl.SetOnHitAssetAfterPenetration(bulletLaunchInfo.m_onHitEffectAssetAfterPenetration, m_camera);
            }

            bulletCtrl.SetIsHit(isHit);
            bulletCtrl.CachedWhenDestroy = false;
            bulletCtrl.transform.SetParent(m_bulletRoot, false);
            bulletCtrl.gameObject.SetActive(true);
            bulletCtrl.BulletFlyTime = bulletFlyTime / 1000.0f;
            bulletCtrl.BulletScale = bulletLaunchInfo.m_bulletScale;
            // Set before Init together with the other settings, so the controller starts with its
            // rebound mode already known.
            bulletCtrl.IsBulletRebound = isBulletRebound;

            bulletCtrl.SetBulletLaunchTransform(bulletLaunchInfo.m_launchLocation);
            // The second argument is passed as true here; CreateBullet calls the single-argument
            // form.
            bulletCtrl.SetBulletTarget(bulletTarget, true);
            bulletCtrl.Init();

            AddBullet(bulletCtrl);

            return bulletCtrl;
        }

        /// <summary>
        /// Super weapon charge. A chargeTime under 0.01 falls back to the configured ChargeTime,
        /// which is used as is with no division by 1000, unlike StartWeaponCharge.
        /// </summary>
        protected void StartSuperWeaponCharge(SpaceShipController srcShip, SpaceShipController targetShip,
            LBSuperWeaponGroupBase weaponGroup, ushort unitIndex, float chargeTime)
        {
            IShipSuperWeaponController weaponCtrl = srcShip.GetShipSuperWeaponController();
            SetTraceTargetToSuperWeaponCtrl(weaponCtrl, targetShip);

            if (chargeTime < 0.01f)
            {
                chargeTime = weaponGroup.GetConfInfo().ChargeTime;
            }

            BulletTargetProviderWarpper targetWarpper = SpaceEffectManager.Instance.AllocBulletTarget(targetShip);
            weaponCtrl.StartCharge(unitIndex, targetWarpper, chargeTime);
        }

        /// <summary>
        /// Same check as SetTraceTargetToWeaponCtrl, for the super weapon's single trace target. A
        /// new wrapper is built directly with new here and not allocated from SpaceEffectManager.
        /// </summary>
        protected void SetTraceTargetToSuperWeaponCtrl(IShipSuperWeaponController weaponCtrl, IBulletTargetProvider target)
        {
            if (target == null)
            {
                weaponCtrl.SetWeaponTraceTarget(null);
            }

            BulletTargetProviderWarpper weaponTarget = weaponCtrl.GetWeaponTraceTarget();
            if (weaponTarget != null && weaponTarget.IsTheSameWithSrcTarget(target))
            {
                return;
            }

            BulletTargetProviderWarpper targetWarpper = new BulletTargetProviderWarpper(target);
            weaponCtrl.SetWeaponTraceTarget(targetWarpper);
        }

        /// <summary>
        /// Runtime type names resolved by CreateBullet, one per bullet controller type.
        /// </summary>
        protected static TypeDNName m_bulletRailgunTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.BulletRailgunController");
        protected static TypeDNName m_bulletCannonTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.BulletCannonController");
        protected static TypeDNName m_bulletPlasmaTypDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.BulletPlasmaController");
        protected static TypeDNName m_bulletSuperMissileTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.BulletSuperMissileController");
        protected static TypeDNName m_bulletMissileTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.BulletMissileController");
        protected static TypeDNName m_bulletLaserTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.BulletLaserController");
        protected static TypeDNName m_bulletDroneTypeName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.BulletDroneController");

        /// <summary>
        /// Shared by every bullet created after SetCamera.
        /// </summary>
        protected Camera m_camera = null;
        protected Transform m_bulletRoot = null;
        /// <summary>
        /// Owns every bullet created by this handler, including super laser beams. Bullets stay in
        /// it until DestroyBullet.
        /// </summary>
        protected List<BulletObjectController> m_bulletCtrlList = new List<BulletObjectController>();
    }
}
