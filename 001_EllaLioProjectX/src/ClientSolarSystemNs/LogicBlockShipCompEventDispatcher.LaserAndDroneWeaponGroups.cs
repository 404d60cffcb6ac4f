/*
 * Relays weapon-group events from a ship's in-space weapon equipment to the listeners registered
 * on the owning ship. Dispatch methods subscribe this object's callbacks to the C# events of one
 * laser, drone or super-weapon group. RegEventsForSuperWeaponGroup chooses the super-weapon wiring
 * from the group's weapon category. Each callback walks m_ownerShip.EventListenerList and calls
 * the matching IClientSpaceShipEventListener method, in most cases putting the owner ship in front
 * of the arguments the group raised. Wiring has to happen before a group raises events, because an
 * event raised before subscription never reaches these callbacks.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Security.Cryptography;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime.Scene;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public partial class LogicBlockShipCompEventDispatcher
    {
        /// <summary>
        /// Takes a cancelled launch from a bullet-gun-style event and narrows both arguments to
        /// their missile types before forwarding them. With as, a group or process of another type
        /// becomes null instead of throwing, so in that case listeners receive null for that
        /// argument.
        /// </summary>
        protected void CallbackForMissileEventOnLaunchCancel(
          LBWeaponGroupBase weaponGroup,
          LBSpaceProcessBulletGunLaunch launchProcess)
        {
            LBWeaponGroupMissileClient missileWeaponGroup = weaponGroup as LBWeaponGroupMissileClient;
            LBSpaceProcessMissileLaunch missileLaunchProcess = launchProcess as LBSpaceProcessMissileLaunch;
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                // The result of as is used without a check. Every entry in the owner's listener
                // list must therefore implement the ship listener interface for these calls to
                // succeed. The same holds in every callback below.
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnMissileWeaponGroupLaunchProcessCancel(this.m_ownerShip, missileWeaponGroup, missileLaunchProcess);
            }
        }

        /// <summary>
        /// Narrows the group and process the same way as the cancel callback. The bullet-fly
        /// process is passed on with its base type, and unitIndex is forwarded exactly as the event
        /// supplied it.
        /// </summary>
        protected void CallbackForMissileEventOnUnitFire(
          LBWeaponGroupBase weaponGroup,
          LBSpaceProcessBulletGunLaunch launchProcess,
          LBSpaceProcessBulletFly bulletFlyProcess,
          ushort unitIndex)
        {
            LBWeaponGroupMissileClient missileWeaponGroup = weaponGroup as LBWeaponGroupMissileClient;
            LBSpaceProcessMissileLaunch missileLaunchProcess = launchProcess as LBSpaceProcessMissileLaunch;
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnMissileWeaponGroupUnitFire(this.m_ownerShip, missileWeaponGroup, missileLaunchProcess, bulletFlyProcess, unitIndex);
            }
        }

        /// <summary>
        /// Narrows the group and process to missile types as above. Only the launch process and the
        /// unit index go to listeners, with no fly process.
        /// </summary>
        protected void CallbackForMissileEventOnUnitStartCharge(
          LBWeaponGroupBase weaponGroup,
          LBSpaceProcessBulletGunLaunch launchProcess,
          ushort unitIndex)
        {
            LBWeaponGroupMissileClient missileWeaponGroup = weaponGroup as LBWeaponGroupMissileClient;
            LBSpaceProcessMissileLaunch missileLaunchProcess = launchProcess as LBSpaceProcessMissileLaunch;
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnMissileWeaponGroupUnitCharge(this.m_ownerShip, missileWeaponGroup, missileLaunchProcess, unitIndex);
            }
        }

        /// <summary>
        /// No missile cast is applied here, so listeners get the group with its base type. The
        /// laser reload-start callback further down ends in the same OnReloadAmmoStart call.
        /// </summary>
        protected void CallbackForMissileReloadAmmoStart(LBWeaponGroupBase weaponGroup)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnReloadAmmoStart(this.m_ownerShip, weaponGroup);
            }
        }

        /// <summary>
        /// reloadAmmoInfo is forwarded as received. The end of a reload for both missile and laser
        /// groups reaches listeners through the same OnReloadAmmoFinished call, so the group
        /// argument is the only thing that tells them apart.
        /// </summary>
        protected void CallbackForMissileReloadAmmoEnd(
          LBWeaponGroupBase weaponGroup,
          ItemInfo reloadAmmoInfo)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnReloadAmmoFinished(this.m_ownerShip, weaponGroup, reloadAmmoInfo);
            }
        }

        /// <summary>
        /// Subscribes eight callbacks to the events of one laser group. Each += adds another
        /// delegate, so calling this twice for the same group makes every listener hear each laser
        /// event twice; call it once per group. The laser events already carry laser-typed
        /// arguments, so unlike the missile callbacks these need no downcasts.
        /// </summary>
        protected void DispatchEventsForLaserWeaponGroup(LBWeaponGroupLaserClient weaponGroup)
        {
            weaponGroup.EventOnLaunchCancel += new Action<LBWeaponGroupLaserClient, LBSpaceProcessLaserLaunch>(this.CallbackForLaserEventOnLaunchCancel);
            weaponGroup.EventOnSingleFireCancel += new Action<LBWeaponGroupLaserClient, LBSpaceProcessLaserSingleFire>(this.CallbackForLaserEventOnSingleFireCancel);
            weaponGroup.EventOnUnitStartCharge += new Action<LBWeaponGroupLaserClient, LBSpaceProcessLaserLaunch, ushort>(this.CallbackForLaserEventOnUnitStartCharge);
            weaponGroup.EventOnUnitFire += new Action<LBWeaponGroupLaserClient, LBSpaceProcessLaserLaunch, LBSpaceProcessLaserSingleFire, ushort>(this.CallbackForLaserEventOnUnitFire);
            // The reload start and end delegates are base-typed, which matches the signatures the
            // missile reload callbacks use.
            weaponGroup.EventOnReloadAmmoStart += new Action<LBWeaponGroupBase>(this.CallbackForLaserEventOnReloadAmmoStart);
            weaponGroup.EventOnReloadAmmoEnd += new Action<LBWeaponGroupBase, ItemInfo>(this.CallbackForLaserEventOnReloadAmmoEnd);
            // These last two subscriptions go to handlers shared with other group kinds. Weapon
            // launch is also wired for the super railgun, and launch-cycle start is also wired for
            // drone groups.
            weaponGroup.EventOnWeaponLaunch += new Action<LBInSpaceWeaponEquipGroupBase, LBSpaceProcessWeaponLaunchBase>(this.CallbackForWeaponLaunch);
            weaponGroup.EventOnLaunchCycleStart += new Action<LBInSpaceWeaponEquipGroupBase>(this.CallBackForHighSlotWeaponLaunchCycleStart);
        }

        /// <summary>
        /// Forwards cancellation of the whole laser launch process. Cancellation of a single shot
        /// arrives separately through the next callback.
        /// </summary>
        protected void CallbackForLaserEventOnLaunchCancel(
          LBWeaponGroupLaserClient weaponGroup,
          LBSpaceProcessLaserLaunch launchProcess)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnLaserWeaponGroupLaunchProcessCancel(this.m_ownerShip, weaponGroup, launchProcess);
            }
        }

        /// <summary>
        /// Forwards cancellation of one single-fire process. Unlike the unit fire callback, this
        /// carries no unit index and no launch process.
        /// </summary>
        protected void CallbackForLaserEventOnSingleFireCancel(
          LBWeaponGroupLaserClient weaponGroup,
          LBSpaceProcessLaserSingleFire singleFireProcess)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnLaserWeaponGroupSingleFireProcessCancel(this.m_ownerShip, weaponGroup, singleFireProcess);
            }
        }

        /// <summary>
        /// unitIndex is passed through unchanged as the ushort that the group event declares.
        /// </summary>
        protected void CallbackForLaserEventOnUnitStartCharge(
          LBWeaponGroupLaserClient weaponGroup,
          LBSpaceProcessLaserLaunch launchProcess,
          ushort unitIndex)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnLaserWeaponGroupUnitCharge(this.m_ownerShip, weaponGroup, launchProcess, unitIndex);
            }
        }

        /// <summary>
        /// Listeners receive the launch process, the single-fire process and the unit index, in the
        /// same order the group event supplied them.
        /// </summary>
        protected void CallbackForLaserEventOnUnitFire(
          LBWeaponGroupLaserClient weaponGroup,
          LBSpaceProcessLaserLaunch launchProcess,
          LBSpaceProcessLaserSingleFire singleFireProcess,
          ushort unitIndex)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnLaserWeaponGroupUnitFire(this.m_ownerShip, weaponGroup, launchProcess, singleFireProcess, unitIndex);
            }
        }

        /// <summary>
        /// Has the same body as the missile reload-start callback. Both end in OnReloadAmmoStart
        /// with the owner ship and the base-typed group.
        /// </summary>
        protected void CallbackForLaserEventOnReloadAmmoStart(LBWeaponGroupBase weaponGroup)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnReloadAmmoStart(this.m_ownerShip, weaponGroup);
            }
        }

        /// <summary>
        /// Has the same body as the missile reload-end callback, so listeners cannot tell from the
        /// call alone which weapon kind finished reloading.
        /// </summary>
        protected void CallbackForLaserEventOnReloadAmmoEnd(
          LBWeaponGroupBase weaponGroup,
          ItemInfo reloadAmmoInfo)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnReloadAmmoFinished(this.m_ownerShip, weaponGroup, reloadAmmoInfo);
            }
        }

        /// <summary>
        /// Subscribes twelve callbacks to the events of one drone group, again additively, so
        /// wiring the same group twice doubles every notification. The drone events differ in
        /// shape: some carry the group, some carry only a launch process, and fighter fire carries
        /// an int drone index instead of a ushort unit index. For drones this method adds no
        /// weapon-launch subscription, only the shared launch-cycle start.
        /// </summary>
        protected void DispatchEventsForDroneWeaponGroup(LBWeaponGroupDroneClient weaponGroup)
        {
            weaponGroup.EventOnDroneFighterFire += new Action<LBSpaceProcessDroneLaunchBase, int>(this.CallbackForDroneEventOnFighterFire);
            weaponGroup.EventOnDroneDefenderLaunch += new Action<LBWeaponGroupDroneClient, LBSpaceProcessDroneDefenderLaunch>(this.CallbackForDroneDefenderLaunch);
            weaponGroup.EventOnDroneDestoryedByDefender += new Action<LBSpaceProcessDroneFighterLaunch>(this.CallbackForDroneDestoryedByDefender);
            weaponGroup.EventOnDroneFighterLaunch += new Action<LBWeaponGroupDroneClient, LBSpaceProcessDroneFighterLaunch>(this.CallbackForDroneFighterLaunch);
            weaponGroup.EventOnDroneFlyReturnFinished += new Action<LBSpaceProcessDroneLaunchBase>(this.CallbackForDroneReturnFinished);
            // The hit event carries the defender's launch process and the AttackChance value
            // nested in LBSpaceProcessDroneDefenderLaunch. All three arguments go on to
            // OnDroneHitByDefender.
            weaponGroup.EventOnDroneHitByDefender += new Action<LBSpaceProcessDroneFighterLaunch, LBSpaceProcessDroneDefenderLaunch, LBSpaceProcessDroneDefenderLaunch.AttackChance>(this.CallbackForDroneHitByDefender);
            weaponGroup.EventOnDroneSelfExplode += new Action<LBSpaceProcessDroneLaunchBase>(this.CallbackForDroneSelfExplode);
            weaponGroup.EventOnDroneSniperLaunch += new Action<LBWeaponGroupDroneClient, LBSpaceProcessDroneSniperLaunch>(this.CallbackForDroneSniperLaunch);
            weaponGroup.EventOnDroneStateChange += new Action<LBSpaceProcessDroneLaunchBase>(this.CallbackForDroneStateChange);
            weaponGroup.EventOnUnitFire += new Action<LBWeaponGroupDroneClient, LBSpaceProcessDroneLaunchBase, ushort>(this.CallbackForDroneUnitFire);
            weaponGroup.EventOnUnitStartCharge += new Action<LBWeaponGroupDroneClient, LBSpaceProcessDroneLaunchBase, ushort>(this.CallbackForDroneStartCharge);
            weaponGroup.EventOnLaunchCycleStart += new Action<LBInSpaceWeaponEquipGroupBase>(this.CallBackForHighSlotWeaponLaunchCycleStart);
        }

        /// <summary>
        /// No weapon group comes with fighter fire. Listeners identify the drone only by its launch
        /// process and droneIndex.
        /// </summary>
        protected void CallbackForDroneEventOnFighterFire(
          LBSpaceProcessDroneLaunchBase launchProcess,
          int droneIndex)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnDroneFighterFire(this.m_ownerShip, launchProcess, droneIndex);
            }
        }

        /// <summary>
        /// Defender, fighter and sniper launches each have their own callback and listener method.
        /// Each one forwards the group together with the typed launch process.
        /// </summary>
        protected void CallbackForDroneDefenderLaunch(
          LBWeaponGroupDroneClient weaponGroup,
          LBSpaceProcessDroneDefenderLaunch launchProcess)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnDroneDefenderLaunch(this.m_ownerShip, weaponGroup, launchProcess);
            }
        }

        /// <summary>
        /// Only the destroyed fighter's process is forwarded. The defender involved is not part of
        /// this event, unlike the hit-by-defender callback below.
        /// </summary>
        protected void CallbackForDroneDestoryedByDefender(
          LBSpaceProcessDroneFighterLaunch launchProcess)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnDroneDestroyByDefender(this.m_ownerShip, launchProcess);
            }
        }

        protected void CallbackForDroneFighterLaunch(
          LBWeaponGroupDroneClient weaponGroup,
          LBSpaceProcessDroneFighterLaunch launchProcess)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnDroneFighterLaunch(this.m_ownerShip, weaponGroup, launchProcess);
            }
        }

        /// <summary>
        /// Forwards the end of a drone's return flight using the base launch process type, so any
        /// drone kind can arrive here.
        /// </summary>
        protected void CallbackForDroneReturnFinished(LBSpaceProcessDroneLaunchBase launchProcess)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnDroneFlyReturnFinished(this.m_ownerShip, launchProcess);
            }
        }

        /// <summary>
        /// attackChange holds the AttackChance value and is forwarded unchanged along with both
        /// processes.
        /// </summary>
        protected void CallbackForDroneHitByDefender(
          LBSpaceProcessDroneFighterLaunch fighterProcess,
          LBSpaceProcessDroneDefenderLaunch defenderProcess,
          LBSpaceProcessDroneDefenderLaunch.AttackChance attackChange)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnDroneHitByDefender(this.m_ownerShip, fighterProcess, defenderProcess, attackChange);
            }
        }

        /// <summary>
        /// A self-explosion is reported by launch process alone, with no group and no index.
        /// </summary>
        protected void CallbackForDroneSelfExplode(LBSpaceProcessDroneLaunchBase launchProcess)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnDroneSelfExplode(this.m_ownerShip, launchProcess);
            }
        }

        protected void CallbackForDroneSniperLaunch(
          LBWeaponGroupDroneClient weaponGroup,
          LBSpaceProcessDroneSniperLaunch launchProcess)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnDroneSniperLaunch(this.m_ownerShip, weaponGroup, launchProcess);
            }
        }

        /// <summary>
        /// Listeners receive only the process. No separate state value is passed, so the new state
        /// has to be read from the process.
        /// </summary>
        protected void CallbackForDroneStateChange(LBSpaceProcessDroneLaunchBase launchProcess)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnDroneStateChange(this.m_ownerShip, launchProcess);
            }
        }

        /// <summary>
        /// Unit fire and the charge callback below have the same signature and differ only in the
        /// listener method they call.
        /// </summary>
        protected void CallbackForDroneUnitFire(
          LBWeaponGroupDroneClient weaponGroup,
          LBSpaceProcessDroneLaunchBase launchProcess,
          ushort unitIndex)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnDroneUnitFire(this.m_ownerShip, weaponGroup, launchProcess, unitIndex);
            }
        }

        /// <summary>
        /// Forwards a drone unit starting its charge, with the argument order ship, group, process,
        /// unit index.
        /// </summary>
        protected void CallbackForDroneStartCharge(
          LBWeaponGroupDroneClient weaponGroup,
          LBSpaceProcessDroneLaunchBase launchProcess,
          ushort unitIndex)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnDroneUnitCharge(this.m_ownerShip, weaponGroup, launchProcess, unitIndex);
            }
        }

        /// <summary>
        /// Unlike most callbacks, this one does not pass the owner ship, so listeners get only the
        /// weapon group. The group is typed as LBInSpaceWeaponEquipGroupBase so that laser and
        /// drone groups can share this handler.
        /// </summary>
        protected void CallBackForHighSlotWeaponLaunchCycleStart(LBInSpaceWeaponEquipGroupBase weapon)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnHighSlotWeaponLaunchCycleStart(weapon);
            }
        }

        /// <summary>
        /// This callback also leaves out the owner ship. Weapon and process come straight from the
        /// event, so laser groups and the super railgun reach listeners through one OnWeaponLaunch
        /// call.
        /// </summary>
        protected void CallbackForWeaponLaunch(
          LBInSpaceWeaponEquipGroupBase weapon,
          LBSpaceProcessWeaponLaunchBase process)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnWeaponLaunch(weapon, process);
            }
        }

        /// <summary>
        /// Wires the super-weapon group of m_lbInSpaceWeaponEquip, if there is one. It returns true
        /// on every path, including when there is no super weapon, so the bool says nothing about
        /// what was wired.
        /// </summary>
        protected bool RegEventsForSuperWeaponGroup()
        {
            LBSuperWeaponGroupBase superWeaponGroup = this.m_lbInSpaceWeaponEquip.GetSuperWeaponGroup();
            // Without a super weapon there is nothing to subscribe, and the launchable event below
            // is left unwired as well.
            if (superWeaponGroup == null)
            {
                return true;
            }
            // The launchable subscription is made before the switch, so it applies to every
            // category, including any category without a case below.
            superWeaponGroup.EventOnSuperWeaponEquipLaunchable += new Action<bool>(this.CallbackForSuperWeaponEquipLaunchable);
            // The category decides which concrete client type each cast targets. Each cast relies
            // on the group really being that type for its category, because otherwise as yields
            // null and the dispatch method receives null. A category with no case leaves the
            // switch with only the launchable event wired.
            switch (superWeaponGroup.GetWeaponCategory())
            {
                case WeaponCategory.WeaponCategory_Railgun:
                    this.DispatchEventsForRailgunSuperWeaponGroup(superWeaponGroup as LBSuperWeaponGroupRailgunClient);
                    break;
                case WeaponCategory.WeaponCategory_Plasma:
                    this.DispatchEventsForPlasmaSuperWeaponGroup(superWeaponGroup as LBSuperWeaponGroupPlasmaClient);
                    break;
                case WeaponCategory.WeaponCategory_Missile:
                    this.DispatchEventsForMissileSuperWeaponGroup(superWeaponGroup as LBSuperWeaponGroupMissileClient);
                    break;
                case WeaponCategory.WeaponCategory_Laser:
                    this.DispatchEventsForLaserSuperWeaponGroup(superWeaponGroup as LBSuperWeaponGroupLaserClient);
                    break;
                case WeaponCategory.WeaponCategory_Drone:
                    this.DispatchEventsForDroneSuperWeaponGroup(superWeaponGroup as LBSuperWeaponGroupDroneClient);
                    break;
            }
            return true;
        }

        /// <summary>
        /// hasTarget is forwarded as is, and no owner ship is passed to OnSuperWeaponAttackable.
        /// </summary>
        protected void CallbackForSuperWeaponEquipLaunchable(bool hasTarget)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnSuperWeaponAttackable(hasTarget);
            }
        }

        /// <summary>
        /// Subscribes four callbacks to the super railgun group. As with the other dispatch
        /// methods, a second call on the same group doubles every notification. Weapon launch
        /// reuses CallbackForWeaponLaunch, which it shares with laser groups.
        /// </summary>
        protected void DispatchEventsForRailgunSuperWeaponGroup(
          LBSuperWeaponGroupRailgunClient weaponGroup)
        {
            weaponGroup.EventOnLaunchCancel += new Action<LBSuperWeaponGroupRailgunClient, LBSpaceProcessSuperRailgunLaunch>(this.CallbackForSuperRailgunEventOnLaunchCancel);
            weaponGroup.EventOnUnitFire += new Action<LBSuperWeaponGroupRailgunClient, LBSpaceProcessSuperRailgunLaunch, LBSpaceProcessSuperRailgunBulletFly, ushort>(this.CallbackForSuperRailgunEventOnUnitFire);
            weaponGroup.EventOnUnitStartCharge += new Action<LBSuperWeaponGroupRailgunClient, LBSpaceProcessSuperRailgunLaunch, ushort>(this.CallbackForSuperRailgunEventOnUnitStartCharge);
            weaponGroup.EventOnWeaponLaunch += new Action<LBInSpaceWeaponEquipGroupBase, LBSpaceProcessWeaponLaunchBase>(this.CallbackForWeaponLaunch);
        }

        /// <summary>
        /// Forwards cancellation of the super railgun launch. The group and process already arrive
        /// with their typed forms, so no downcast is needed.
        /// </summary>
        protected void CallbackForSuperRailgunEventOnLaunchCancel(
          LBSuperWeaponGroupRailgunClient weaponGroup,
          LBSpaceProcessSuperRailgunLaunch launchProcess)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnSuperRailgunWeaponGroupLaunchProcessCancel(this.m_ownerShip, weaponGroup, launchProcess);
            }
        }

        /// <summary>
        /// Forwards the typed bullet-fly process of the super railgun shot together with the unit
        /// index. The missile equivalent receives its bullet-fly process with the base type
        /// instead.
        /// </summary>
        protected void CallbackForSuperRailgunEventOnUnitFire(
          LBSuperWeaponGroupRailgunClient weaponGroup,
          LBSpaceProcessSuperRailgunLaunch launchProcess,
          LBSpaceProcessSuperRailgunBulletFly bulletFlyProcess,
          ushort unitIndex)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnSuperRailgunWeaponGroupUnitFire(this.m_ownerShip, weaponGroup, launchProcess, bulletFlyProcess, unitIndex);
            }
        }

        /// <summary>
        /// Reports a super railgun unit starting its charge. The argument order matches the laser
        /// and missile charge callbacks: ship, group, launch process, unit index.
        /// </summary>
        protected void CallbackForSuperRailgunEventOnUnitStartCharge(
          LBSuperWeaponGroupRailgunClient weaponGroup,
          LBSpaceProcessSuperRailgunLaunch launchProcess,
          ushort unitIndex)
        {
            foreach (IClientSpaceObjectEventListener eventListener in this.m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnSuperRailgunWeaponGroupUnitCharge(this.m_ownerShip, weaponGroup, launchProcess, unitIndex);
            }
        }
    }
}
