/*
 * Maps plasma super weapon events to client visuals. Charging goes through the shared
 * StartSuperWeaponCharge helper. Firing follows the railgun path: it resolves both ship
 * controllers, aims the super weapon controller and plays the muzzle fire for a displayed ship. It
 * then launches a bullet whose fly time comes from the group's configured BulletFlySpeed. Cancel
 * and hit events produce no visuals here.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Runtime.SolarSystem;
using UnityEngine.SceneManagement;
using EllaLio.ProjectX.Runtime;
using UnityEngine.Playables;
using System.Linq.Expressions;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using UnityEngine;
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
        public void OnSuperPlasmaWeaponGroupUnitCharge(ClientSpaceShip ship, LBSuperWeaponGroupPlasmaClient weaponGroup,
            LBSpaceProcessSuperWeaponLaunchBase process, ushort unitIndex)
        {
            Debug.Log("OnSuperRailgunWeaponGroupUnitCharge");
            StartSuperWeaponCharge(ship, weaponGroup, process, unitIndex);
        }

        public void OnSuperPlasmaWeaponGroupUnitFire(ClientSpaceShip ship, LBSuperWeaponGroupPlasmaClient weaponGroup,
            LBSpaceProcessSuperWeaponLaunchBase process, LBSpaceProcessBulletFly bulletFlyProcess,
            ushort unitIndex)
        {

            SpaceShipController srcShipCtrl;
            SpaceShipController targetShipCtrl;

            // The destination is read from the launch process, not from the bullet flight process
            // passed alongside it.
            if (!IsProcessCanLaunch(ship, process.GetDestTarget(), out srcShipCtrl, out targetShipCtrl))
                return;
            IShipSuperWeaponController superWeaponCtrl = srcShipCtrl.GetShipSuperWeaponController();
            SetTraceTargetToSuperWeaponCtrl(superWeaponCtrl, targetShipCtrl);
            //第一种炮口发射，子弹一对一，直接走
            
            BulletLaunchInfo bulletLaunchInfo = superWeaponCtrl.GetBulletLaunchInfo(unitIndex, true);
            BulletTargetProviderWarpper targetInfo = SpaceEffectManager.Instance.AllocBulletTarget(targetShipCtrl);
            // Here the flight process's GetHit() result decides both the on-hit position and the
            // hit flag given to CreateBullet. The railgun handler always passes true for both.
            targetInfo.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, bulletFlyProcess.GetHit());
            // Only the muzzle fire is skipped for an undisplayed ship; the bullet is still
            // created.
            if (srcShipCtrl.DisplayActive)
            {
                superWeaponCtrl.StartFire(unitIndex, targetInfo,-1);
            }
            
            float flyTime = CalcBulletFlyTime(srcShipCtrl, targetShipCtrl, weaponGroup.GetConfInfo().BulletFlySpeed);
            
            //直接子弹
            BulletObjectController bulletCtrl = CreateBullet(bulletLaunchInfo, weaponGroup.GetWeaponCategory(), targetInfo,
                flyTime, bulletFlyProcess.GetHit(), false);
            // A null controller from CreateBullet means no flight is started.
            if (bulletCtrl != null)
            {
                bulletCtrl.StartBulletFly();
            }
            
            
        }

        public void OnSuperPlasmaWeaponGroupLaunchProcessCancel(ClientSpaceShip ship, LBSuperWeaponGroupPlasmaClient weaponGroup, LBSpaceProcessSuperWeaponLaunchBase process)
        {
        }

        public void OnHitBySuperPlasmaBullet(ClientSpaceShip ship, LBSpaceProcessBulletFly bulletFlyProcess)
        {
        }
    }
}
