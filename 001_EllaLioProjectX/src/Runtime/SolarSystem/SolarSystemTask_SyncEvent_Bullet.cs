using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Runtime.SolarSystem;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using UnityEngine.SceneManagement;
using EllaLio.ProjectX.Runtime;
using UnityEngine.AddressableAssets;
using UnityEngine.Playables;
using System.Linq.Expressions;
using EllaLio.ConfigData;
using DG.Tweening;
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
        /// <summary>
        /// Railgun charge: shares the generic super-weapon charge path with plasma.
        /// </summary>
        public void OnSuperRailgunWeaponGroupUnitCharge(ClientSpaceShip ship, LBSuperWeaponGroupRailgunClient weaponGroup, LBSpaceProcessSuperRailgunLaunch process, ushort unitIndex)
        {
            Debug.Log("OnSuperCannonWeaponGroupUnitCharge");
            StartSuperWeaponCharge(ship, weaponGroup, process, unitIndex);
        }

        /// <summary>
        /// Railgun fire: one bullet per muzzle, aimed at a hit position that is always treated as a
        /// hit (true).
        /// </summary>
        public void OnSuperRailgunWeaponGroupUnitFire(ClientSpaceShip ship, LBSuperWeaponGroupRailgunClient weaponGroup,
            LBSpaceProcessSuperRailgunLaunch process, LBSpaceProcessSuperRailgunBulletFly bulletFlyProcess,
            ushort unitIndex)
        {
            Debug.Log("OnSuperCannonWeaponGroupUnitFire");

            SpaceShipController srcShipCtrl;
            SpaceShipController targetShipCtrl;

            // Returns early unless both source and target controllers resolve; after this point
            // both are non-null.
            if (!IsProcessCanLaunch(ship, process.GetDestTarget(), out srcShipCtrl, out targetShipCtrl))
                return;

            IShipSuperWeaponController superWeaponCtrl = srcShipCtrl.GetShipSuperWeaponController();
            SetTraceTargetToSuperWeaponCtrl(superWeaponCtrl, targetShipCtrl);
            //第一种炮口发射，子弹一对一，直接走
            
            BulletLaunchInfo bulletLaunchInfo = superWeaponCtrl.GetBulletLaunchInfo(unitIndex, true);                    
            BulletTargetProviderWarpper targetInfo = SpaceEffectManager.Instance.AllocBulletTarget(targetShipCtrl);
            targetInfo.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, true);
            
            // The muzzle effect plays only while the source is displayed. The bullet is still
            // created, so the hit timing stays the same off screen.
            if (srcShipCtrl.DisplayActive)
            {
                superWeaponCtrl.StartFire(unitIndex, targetInfo,-1f);
            }
            
            // Flight time comes from the configured bullet speed and the distance between the two
            // ships.
            float flyTime = CalcBulletFlyTime(srcShipCtrl, targetShipCtrl, weaponGroup.GetConfInfo().BulletFlySpeed);
            
            //直接子弹
            BulletObjectController bulletCtrl = CreateBullet(bulletLaunchInfo, weaponGroup.GetWeaponCategory(), targetInfo,flyTime, true, false);
            if (bulletCtrl != null)
            {
                bulletCtrl.StartBulletFly();
            }
            
        }

        public void OnSuperRailgunWeaponGroupLaunchProcessCancel(ClientSpaceShip ship, LBSuperWeaponGroupRailgunClient weaponGroup, LBSpaceProcessSuperRailgunLaunch process)
        {
        }
        public void OnHitBySuperRailgunBullet(ClientSpaceShip ship, LBSpaceProcessSuperRailgunBulletFly bulletFlyProcess)
        {
        }
    }
}
