/*
 * Handles the laser super weapon's charge event on the client. Once the source and target
 * controllers resolve, it points the super weapon controller at the target. For a displayed ship,
 * it also starts the charge effect at the given unit with an allocated bullet target.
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
        public void OnSuperLaserWeaponGroupUnitCharge(ClientSpaceShip ship, LBSuperWeaponGroupLaserClient weaponGroup, LBSpaceProcessSuperLaserLaunch process, ushort unitIndex )
        {
            SpaceShipController srcShipCtrl;
            SpaceShipController targetShipCtrl;

            if (!IsProcessCanLaunch(ship, process.GetDestTarget(), out srcShipCtrl, out targetShipCtrl))
                return;
            IShipSuperWeaponController superWeaponCtrl = srcShipCtrl.GetShipSuperWeaponController();
            SetTraceTargetToSuperWeaponCtrl(superWeaponCtrl, targetShipCtrl);
            // GetChargeTime is divided by 1000 before it reaches StartCharge, so a value of 2500
            // is passed on as 2.5.
            float chargeTime = weaponGroup.GetChargeTime();
            // A ship that isn't displayed still gets its trace target set, but it gets no charge
            // effect and no stored charge point.
            if (srcShipCtrl.DisplayActive)
            {
                Transform muzzleTransform = superWeaponCtrl.StartCharge(unitIndex, SpaceEffectManager.Instance.AllocBulletTarget(targetShipCtrl), chargeTime/1000);
                // StartCharge returns the muzzle transform; a null result leaves nothing to
                // record.
                if (muzzleTransform != null)
                {
                    //存储一下蓄力特效，用于蓄力被打断
                    superWeaponCtrl.AddChargePoint(process.GetInstanceId(), unitIndex,muzzleTransform);
                }
            }
        }
    }
}
