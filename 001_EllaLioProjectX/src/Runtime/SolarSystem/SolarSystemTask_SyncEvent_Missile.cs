using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Runtime.SolarSystem;
using UnityEngine.SceneManagement;
using EllaLio.ProjectX.Runtime;
using UnityEngine.AddressableAssets;
using UnityEngine.Playables;
using System.Linq.Expressions;
using UnityEngine;
using EllaLio.ConfigData;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Quaternion = UnityEngine.Quaternion;
using Random = UnityEngine.Random;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public partial class SolarSystemTask : MapSceneTaskBase, IClientSpaceShipEventListener,
        IClientSpaceObjectEventListener
    {
        public void OnSuperMissileWeaponGroupUnitCharge(ClientSpaceShip ship, LBSuperWeaponGroupMissileClient weaponGroup,
            LBSpaceProcessSuperMissileLaunch process, ushort unitIndex)
        {
            
        }

        /// <summary>
        /// Super missile fire. Unlike railgun and plasma, the target comes from the bullet fly
        /// process, not the launch process.
        /// </summary>
        public void OnSuperMissileWeaponGroupUnitFire(ClientSpaceShip ship, LBSuperWeaponGroupMissileClient weaponGroup,
            LBSpaceProcessSuperMissileLaunch process, LBSpaceProcessBulletFly bulletFlyProcess,
            ushort unitIndex)
        {
            SpaceShipController srcShipCtrl;
            SpaceShipController targetShipCtrl;

            if (!IsProcessCanLaunch(ship, bulletFlyProcess.GetDestTarget(), out srcShipCtrl, out targetShipCtrl))
                return;
            
            IShipSuperWeaponController superWeaponCtrl = srcShipCtrl.GetShipSuperWeaponController();
            SetTraceTargetToSuperWeaponCtrl(superWeaponCtrl, targetShipCtrl);
            BulletLaunchInfo bulletLaunchInfo = superWeaponCtrl.GetBulletLaunchInfo(unitIndex, true);
            BulletTargetProviderWarpper targetInfo = SpaceEffectManager.Instance.AllocBulletTarget(targetShipCtrl);
            targetInfo.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, bulletFlyProcess.GetHit());
            if (srcShipCtrl.DisplayActive)
            {
                superWeaponCtrl.StartFire(unitIndex, targetInfo, -1);
            }

            // Falls back to a default speed in metres when the missile config for the ammo ID is
            // missing.
            float bulletFlySpeed = 500;
            
            ConfigDataMissileInfo missileInfo = ConfigDataLoader.GetConfigDataMissileInfo(weaponGroup.GetAmmoConfId());
            if (missileInfo != null)
            {
                bulletFlySpeed = missileInfo.Speed;
            }

            //讲以米为单位的飞行速度转成以unity unit为单位
            float flySpeed = bulletFlySpeed/MeterPerUnityUnitInShipLayer;

            // Distance is measured from the ship origin, not the muzzle, to the allocated hit
            // point. The result is scaled by 1000 into milliseconds; for example, 0.8 s becomes
            // 800.
            float flyTime = BulletSuperMissileController.CalcBulletFlyTime(srcShipCtrl.transform.position,
                targetInfo.GetWorldTargetLocation(), flySpeed) * 1000;
            

            // The last argument asks CreateBullet for a missile controller; if the cast fails,
            // nothing flies.
            BulletSuperMissileController ctrl =
                CreateBullet(bulletLaunchInfo, weaponGroup.GetWeaponCategory(), targetInfo,flyTime, bulletFlyProcess.GetHit(),
                    true) as BulletSuperMissileController;
            if (ctrl != null)
            {
                // The missile gets its source and speed (in Unity units per second) so it can
                // steer itself. Process ID and unit index let later events find this exact
                // missile.
                ctrl.SetSrcTarget(SpaceEffectManager.Instance.AllocBulletTarget(srcShipCtrl));

                ctrl.MissileFlySpeed = flySpeed;
                ctrl.BulletProcessID = process.GetInstanceId();
                ctrl.BulletIndex = unitIndex;
                
                ctrl.StartBulletFly();
            }
        }

        public void OnSuperMissileWeaponGroupLaunchProcessCancel(ClientSpaceShip ship,
            LBSuperWeaponGroupMissileClient weaponGroup, LBSpaceProcessSuperMissileLaunch process)
        {
        }

        public void OnHitBySuperMissileBullet(ClientSpaceShip ship, LBSpaceProcessBulletFly bulletFlyProcess)
        {
        }
    }
}
