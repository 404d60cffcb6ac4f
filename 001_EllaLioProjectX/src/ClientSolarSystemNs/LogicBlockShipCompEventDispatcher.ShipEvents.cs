/*
 * Relays events raised by a ship's logic-block components to the listeners registered on the
 * owning client ship. RegEventsForShip subscribes one callback per component event (fire control,
 * drone fire control, in-space context, target, weapon equipment, space object, scene and IFF), so
 * it must run after those component fields are assigned. Each callback first checks its own static
 * hotfix bridge: when the bridge is set, the call goes to it and nothing else runs. Otherwise the
 * callback walks m_ownerShip.EventListenerList and calls the matching
 * IClientSpaceShipEventListener method, usually with m_ownerShip as the subject. The hit callbacks
 * also sort incoming space processes by process type, weapon category and super-weapon flag, so
 * each listener gets a specific hit notification.
 */
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.SimSolarSystemNs;
using UnityEngine;
using Dest.Math;
using EllaLio.ConfigData;


namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public partial class LogicBlockShipCompEventDispatcher 
    {
		/// <summary>
		/// There is one static bridge per callback below, plus one for RegEventsForShip. Each
		/// method reads its own field on entry. While the field is null, the method runs its own
		/// body. Once the field holds a delegate, the method hands its arguments to that delegate
		/// and returns without touching any listener.
		/// </summary>
		private static IL.DelegateBridge __Hotfix_CallbackForArroundTargetMovementModuleStartToArroundToTarget;
		private static IL.DelegateBridge __Hotfix_CallbackForArroundTargetMovementModuleStartToCloseToTarget;
		private static IL.DelegateBridge __Hotfix_CallbackForDefenderAttackMissile;
		private static IL.DelegateBridge __Hotfix_CallbackForEnterHighSpeedJumping;
		private static IL.DelegateBridge __Hotfix_CallbackForJumpEnd;
		private static IL.DelegateBridge __Hotfix_CallbackForJumpPrepare;
		private static IL.DelegateBridge __Hotfix_CallbackForJumpPrepareEnd;
		private static IL.DelegateBridge __Hotfix_CallbackForLeaveHighSpeedJumping;
		private static IL.DelegateBridge __Hotfix_CallbackForMovementCompleted;
		private static IL.DelegateBridge __Hotfix_CallbackForNPCShipAnimEffect;
		private static IL.DelegateBridge __Hotfix_CallbackForResetWeaponEquipGroupCD;
		private static IL.DelegateBridge __Hotfix_CallbackForShipEnterScene;
		private static IL.DelegateBridge __Hotfix_CallbackForShipEventOnBlinkInterrupted;
		private static IL.DelegateBridge __Hotfix_CallbackForShipEventOnDead;
		private static IL.DelegateBridge __Hotfix_CallbackForShipEventOnEnterFight;
		private static IL.DelegateBridge __Hotfix_CallbackForShipEventOnHitByBullet;
		private static IL.DelegateBridge __Hotfix_CallbackForShipEventOnHitByDrone;
		private static IL.DelegateBridge __Hotfix_CallbackForShipEventOnHitByLaser;
		private static IL.DelegateBridge __Hotfix_CallbackForShipEventOnInvisibleEnd;
		private static IL.DelegateBridge __Hotfix_CallbackForShipEventOnInvisibleStart;
		private static IL.DelegateBridge __Hotfix_CallbackForShipEventOnLeaveFight;
		private static IL.DelegateBridge __Hotfix_CallbackForShipEventOnLockTarget;
		private static IL.DelegateBridge __Hotfix_CallbackForShipEventOnLockedTargetLost;
		private static IL.DelegateBridge __Hotfix_CallbackForShipEventOnShieldBroken;
		private static IL.DelegateBridge __Hotfix_CallbackForShipEventOnSyncEventBufDotDamage;
		private static IL.DelegateBridge __Hotfix_CallbackForShipEventOnSyncEventHit;
		private static IL.DelegateBridge __Hotfix_CallbackForShipHideInTargetListChanged;
		private static IL.DelegateBridge __Hotfix_CallbackForShipLeaveScene;
		private static IL.DelegateBridge __Hotfix_CallbackForShipTargetNoticeChanged;
		private static IL.DelegateBridge __Hotfix_CallbackForStartJumping;
		private static IL.DelegateBridge __Hotfix_CallbackForSuperGroupEnergyChangeToEmpty;
		private static IL.DelegateBridge __Hotfix_CallbackForSuperGroupEnergyFull;
		private static IL.DelegateBridge __Hotfix_CallbackForSyncMoveState;
		private static IL.DelegateBridge __Hotfix_CallbackForTargetAdd2HateList;
		private static IL.DelegateBridge __Hotfix_CallbackForTargetEnterIFF;
		private static IL.DelegateBridge __Hotfix_CallbackForWeaponAmmoReloadByPercent;
		private static IL.DelegateBridge __Hotfix_RegEventsForShip;
		/// <summary>
		/// Connects every callback in this file to its component event and returns true. Because +=
		/// adds a subscription, calling this twice makes each callback run twice per event. Any
		/// component field that is still null at call time makes its += throw
		/// NullReferenceException. When the hotfix bridge is set, its result is returned instead
		/// and no subscriptions are made here.
		/// </summary>
		protected bool RegEventsForShip()
        {
            var __ret = __Hotfix_RegEventsForShip;
            if(__ret != null)
            {
                return __ret.__Gen_Delegate_Imp9(this);
            }
            // Fire-control events cover target lock, loss of the locked target and additions to
            // the hate list. The fire-control enter-fight and leave-fight events are subscribed a
            // few lines below.
            m_lbFireControll.EventOnLockTarget += CallbackForShipEventOnLockTarget;
            m_lbFireControll.EventOnLockedTargetLost += CallbackForShipEventOnLockedTargetLost;
            m_lbFireControll.EventOnTargetAdd2HateList += CallbackForTargetAdd2HateList;
            // In-space context events cover shield break, death, synced hits, synced
            // damage-over-time and NPC animation effects.
            m_lbInSpaceBasicCtx.EventOnShieldBroken += CallbackForShipEventOnShieldBroken;
            m_lbInSpaceBasicCtx.EventOnDead += CallbackForShipEventOnDead;
            m_lbInSpaceBasicCtx.EventOnSyncEventHit += CallbackForShipEventOnSyncEventHit;
            m_lbInSpaceBasicCtx.EventOnSyncEventOnDotDamage += CallbackForShipEventOnSyncEventBufDotDamage;
            m_lbInSpaceBasicCtx.EventOnLBSyncEventNpcShipAnimEffect += CallbackForNPCShipAnimEffect;
            m_lbFireControll.EventOnEnterFight += CallbackForShipEventOnEnterFight;
            m_lbFireControll.EventOnLeaveFight += CallbackForShipEventOnLeaveFight;
            // The drone fire-control event passes an AttackChance object straight through to
            // listeners.
            m_lbDroneFireControll.EventOnDefenderAttackMissile += CallbackForDefenderAttackMissile;
            // Target-side hit events carry the space process that struck the ship. The hit
            // callbacks decode that process separately for each listener.
            m_lbInSpaceTarget.EventOnHitByBullet += CallbackForShipEventOnHitByBullet;
            m_lbInSpaceTarget.EventOnHitByLaser += CallbackForShipEventOnHitByLaser;
            m_lbInSpaceTarget.EventOnHitByDrone += CallbackForShipEventOnHitByDrone;
            m_lbInSpaceTarget.EventOnTargetNoticeChanged += CallbackForShipTargetNoticeChanged;
            m_lbInSpaceTarget.EventOnIsHideInTargetListChanged += CallbackForShipHideInTargetListChanged;
            // Weapon-equipment events cover super group energy reaching full or empty, cooldown
            // reset and percentage-based ammo reload.
            m_lbInSpaceWeaponEquip.EventOnSuperGroupEnergyAddToFull += CallbackForSuperGroupEnergyFull;
            m_lbInSpaceWeaponEquip.EventOnSuperGroupEnergyChangeToEmpty += CallbackForSuperGroupEnergyChangeToEmpty;
            m_lbInSpaceWeaponEquip.EventOnResetWeaponEquipGroupCD += CallbackForResetWeaponEquipGroupCD;
            m_lbInSpaceWeaponEquip.EventOnWeaponAmmoReloadByPercent += CallbackForWeaponAmmoReloadByPercent;
            // Space-object events drive movement sync, each jump phase, high-speed jumping,
            // orbit-module phases, invisibility and blink interruption.
            m_lbSpaceObject.EventOnSyncMoveState += CallbackForSyncMoveState;
            m_lbSpaceObject.EventOnJumpPrepare += CallbackForJumpPrepare;
            m_lbSpaceObject.EventOnStartJumping += CallbackForStartJumping;
            m_lbSpaceObject.EventOnJumpPrepareEnd += CallbackForJumpPrepareEnd;
            m_lbSpaceObject.EventOnJumpToLocationEnd += CallbackForJumpEnd;
            m_lbSpaceObject.EventOnEnterHighSpeedJumping += CallbackForEnterHighSpeedJumping;
            m_lbSpaceObject.EventOnLeaveHighSpeedJumping += CallbackForLeaveHighSpeedJumping;
            m_lbSpaceObject.EventOnMovementCompleted += CallbackForMovementCompleted;
            m_lbSpaceObject.EventOnArroundTargetMovementModuleStartToCloseToTarget += CallbackForArroundTargetMovementModuleStartToCloseToTarget;
            m_lbSpaceObject.EventOnArroundTargetMovementModuleStartToArroundToTarget += CallbackForArroundTargetMovementModuleStartToArroundToTarget;
            m_lbSpaceObject.EventOnInvisibleStart += CallbackForShipEventOnInvisibleStart;
            m_lbSpaceObject.EventOnInvisibleEnd += CallbackForShipEventOnInvisibleEnd;
            m_lbSpaceObject.EventOnBlinkInterrupted += CallbackForShipEventOnBlinkInterrupted;
            // Scene entry, scene exit and IFF notifications are the last subscriptions made.
            m_lbShipScene.EventOnEnterScene += CallbackForShipEnterScene;
            m_lbShipScene.EventOnLeaveScene += CallbackForShipLeaveScene;
            m_lbIFF.EventOnTargetEnterIFF += CallbackForTargetEnterIFF;
            // After the hotfix check there is no failure path, so the result is true once every
            // subscription has been added.
            return true;
        }
        /// <summary>
        /// Tells each listener that the owning ship became invisible, with m_ownerShip as the
        /// subject.
        /// </summary>
        protected void CallbackForShipEventOnInvisibleStart(ILBInSpaceShip ship)
        {
            var __ret = __Hotfix_CallbackForShipEventOnInvisibleStart;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp5(this, ship);
                return;
            }
            // Each entry is cast with as, so the list must hold only IClientSpaceShipEventListener
            // instances. An entry of any other type casts to null, and the call that follows
            // throws NullReferenceException. The same pattern repeats in every callback below.
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var target = listener as IClientSpaceShipEventListener;

                target.OnInvisibleStart(m_ownerShip);
            }
        }
        /// <summary>
        /// Mirrors the invisibility-start callback for the end of invisibility, again passing
        /// m_ownerShip to every listener.
        /// </summary>
        protected void CallbackForShipEventOnInvisibleEnd(ILBInSpaceShip ship)
        {
            var __ret = __Hotfix_CallbackForShipEventOnInvisibleEnd;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp5(this, ship);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var target = listener as IClientSpaceShipEventListener;

                target.OnInvisibleEnd(m_ownerShip);
            }
        }
        /// <summary>
        /// The int reason is forwarded unchanged. Its meaning is set by the code that raises
        /// EventOnBlinkInterrupted, not here.
        /// </summary>
        protected void CallbackForShipEventOnBlinkInterrupted(int reason)
        {
            var __ret = __Hotfix_CallbackForShipEventOnBlinkInterrupted;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp31(this, reason);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var target = listener as IClientSpaceShipEventListener;

                target.OnBlinkInterrupted(m_ownerShip, reason);
            }
        }
        /// <summary>
        /// Takes no arguments and announces that m_ownerShip entered the scene to each listener.
        /// </summary>
        protected void CallbackForShipEnterScene()
        {
            var __ret = __Hotfix_CallbackForShipEnterScene;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp1(this);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var target = listener as IClientSpaceShipEventListener;

                target.OnShipEnterScene(m_ownerShip);
            }
        }
        /// <summary>
        /// Counterpart of the scene-entry callback, announcing that m_ownerShip left the scene.
        /// </summary>
        protected void CallbackForShipLeaveScene()
        {
            var __ret = __Hotfix_CallbackForShipLeaveScene;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp1(this);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var target = listener as IClientSpaceShipEventListener;

                target.OnShipLeaveScene(m_ownerShip);
            }
        }
        /// <summary>
        /// Unlike the other callbacks, this one does not pass the owning ship. Each listener gets
        /// only the target and the IFFState reported by m_lbIFF.
        /// </summary>
        private void CallbackForTargetEnterIFF(ILBSpaceTarget target, IFFState state)
        {
            var __ret = __Hotfix_CallbackForTargetEnterIFF;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp1448(this, target, state);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var spaceShipEventListener = listener as IClientSpaceShipEventListener;
                spaceShipEventListener.OnTargetEnterIFF(target, state);
            }
        }

        /// <summary>
        /// Forwards the newly locked target, preceded by m_ownerShip, to each listener.
        /// </summary>
        protected void CallbackForShipEventOnLockTarget(ILBSpaceTarget target)
        {
            var __ret = __Hotfix_CallbackForShipEventOnLockTarget;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp5(this, target);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var spaceShipEventListener = listener as IClientSpaceShipEventListener;

                spaceShipEventListener.OnLockTarget(m_ownerShip, target);
            }
        }
        /// <summary>
        /// Takes no arguments. Listeners learn only which ship lost its lock, not which target was
        /// lost.
        /// </summary>
        protected void CallbackForShipEventOnLockedTargetLost()
        {
            var __ret = __Hotfix_CallbackForShipEventOnLockedTargetLost;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp1(this);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var spaceShipEventListener = listener as IClientSpaceShipEventListener;

                spaceShipEventListener.OnLockedTargetLost(m_ownerShip);
            }
        }
        /// <summary>
        /// Listeners receive m_ownerShip first and the target second. This is the reverse of the
        /// event's own order, which lists the target first.
        /// </summary>
        protected void CallbackForTargetAdd2HateList(ILBSpaceTarget target,ILBInSpaceShip ownerShip)
        {
            var __ret = __Hotfix_CallbackForTargetAdd2HateList;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp26(this, target, ownerShip);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var spaceShipEventListener = listener as IClientSpaceShipEventListener;

                spaceShipEventListener.OnTargetAdd2HateList(m_ownerShip, target);
            }
        }
        /// <summary>
        /// Takes no arguments and announces to each listener that m_ownerShip's shield broke.
        /// </summary>
        protected void CallbackForShipEventOnShieldBroken()
        {
            var __ret = __Hotfix_CallbackForShipEventOnShieldBroken;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp1(this);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var spaceShipEventListener = listener as IClientSpaceShipEventListener;

                spaceShipEventListener.OnShipShieldBroken(m_ownerShip);
            }
        }
        /// <summary>
        /// Listeners are told that m_ownerShip died. OnDead takes only the ship, so the target
        /// value the event supplies does not reach them.
        /// </summary>
        protected void CallbackForShipEventOnDead(ILBSpaceTarget target)
        {
            var __ret = __Hotfix_CallbackForShipEventOnDead;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp5(this, target);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var spaceShipEventListener = listener as IClientSpaceShipEventListener;

                spaceShipEventListener.OnDead(m_ownerShip);
            }
        }
        /// <summary>
        /// Forwards the synced hit info object as-is, after m_ownerShip.
        /// </summary>
        protected void CallbackForShipEventOnSyncEventHit(LBSyncEventOnHitInfo onHitInfo)
        {
            var __ret = __Hotfix_CallbackForShipEventOnSyncEventHit;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp1449(this, onHitInfo);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var eventListener = listener as IClientSpaceShipEventListener;

                eventListener.OnSyncEventOnHit(m_ownerShip, onHitInfo);
            }
        }
        /// <summary>
        /// Forwards all four buff values in the order received, after m_ownerShip: source object
        /// id, buff instance id, damage value and buff type. No filtering by buff type happens
        /// here.
        /// </summary>
        protected void CallbackForShipEventOnSyncEventBufDotDamage(uint bufSrcObjectId, ulong bufInstanceId, float value, BufType bufType)
        {
            var __ret = __Hotfix_CallbackForShipEventOnSyncEventBufDotDamage;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp1450(this, bufSrcObjectId, bufInstanceId, value, bufType);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var eventListener = listener as IClientSpaceShipEventListener;

                eventListener.OnSyncEventBufDotDamage(m_ownerShip, bufSrcObjectId, bufInstanceId, value, bufType);
            }
        }
        /// <summary>
        /// Takes no arguments and announces that m_ownerShip entered a fight.
        /// </summary>
        protected void CallbackForShipEventOnEnterFight()
        {
            var __ret = __Hotfix_CallbackForShipEventOnEnterFight;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp1(this);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var eventListener = listener as IClientSpaceShipEventListener;

                eventListener.OnEnterFight(m_ownerShip);
            }
        }
        /// <summary>
        /// Counterpart of the enter-fight callback for leaving a fight.
        /// </summary>
        protected void CallbackForShipEventOnLeaveFight()
        {
            var __ret = __Hotfix_CallbackForShipEventOnLeaveFight;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp1(this);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var eventListener = listener as IClientSpaceShipEventListener;

                eventListener.OnLeaveFight(m_ownerShip);
            }
        }
        /// <summary>
        /// Hands the drone-defender attack chance to each listener alongside m_ownerShip.
        /// </summary>
        protected void CallbackForDefenderAttackMissile(LBSpaceProcessDroneDefenderLaunch.AttackChance attackChance)
        {
            var __ret = __Hotfix_CallbackForDefenderAttackMissile;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp5(this, attackChance);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var eventListener = listener as IClientSpaceShipEventListener;

                eventListener.OnDefenderAttackMissile(m_ownerShip, attackChance);
            }
        }

        /// <summary>
        /// Picks one listener method per bullet hit. Super railgun processes are matched by process
        /// type. All other processes are routed by their source weapon category, and for plasma,
        /// cannon and missile also by whether a super weapon launched them. Some combinations
        /// produce no notification at all.
        /// </summary>
        protected void CallbackForShipEventOnHitByBullet(LBSpaceProcess bulletFlyProcess)
        {
            var __ret = __Hotfix_CallbackForShipEventOnHitByBullet;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp5(this, bulletFlyProcess);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var eventListener = listener as IClientSpaceShipEventListener;
                // The process type is read inside the loop, so it is queried again for each
                // listener. The process does not change between listeners, so every listener takes
                // the same branch.
                var processType = bulletFlyProcess.GetProcessType();
                // Super railgun bullets are matched before the category switch, and continue skips
                // the switch for that listener.
                if (processType == LBSpaceProcessType.SuperRailgunBulletFly)
                {
                    eventListener.OnHitBySuperRailgunBullet(m_ownerShip, bulletFlyProcess as LBSpaceProcessSuperRailgunBulletFly);
                    continue;
                }

                // Any other process is treated as an LBSpaceProcessBulletFly, and its source
                // weapon category selects the branch.
                var lbSpaceProcessBulletFly = bulletFlyProcess as LBSpaceProcessBulletFly;
                var bulletFlyWeaponCategory = lbSpaceProcessBulletFly.GetSourceWeaponCategory();
                switch (bulletFlyWeaponCategory)
                {
                    // The railgun branch does not check the super-weapon flag, so every railgun
                    // bullet reaching this switch goes to OnHitByRailgunBullet.
                    case WeaponCategory.WeaponCategory_Railgun:
                        eventListener.OnHitByRailgunBullet(m_ownerShip, lbSpaceProcessBulletFly);
                        break;
                    // Plasma splits on the super-weapon flag. For example, a plasma bullet with
                    // IsLaunchBySuperWeapon true goes to OnHitBySuperPlasmaBullet, and one with
                    // the flag false goes to OnHitByPlasmaBullet.
                    case WeaponCategory.WeaponCategory_Plasma:
                        if (!lbSpaceProcessBulletFly.IsLaunchBySuperWeapon())
                        {
                            eventListener.OnHitByPlasmaBullet(m_ownerShip, lbSpaceProcessBulletFly);
                        }
                        else
                        {
                            eventListener.OnHitBySuperPlasmaBullet(m_ownerShip, lbSpaceProcessBulletFly);
                        }
                        break;
                    // Only non-super cannon bullets notify listeners. A cannon bullet launched by
                    // a super weapon falls through this branch with no call.
                    case WeaponCategory.WeaponCategory_Cannon:
                        if (!lbSpaceProcessBulletFly.IsLaunchBySuperWeapon())
                        {
                            eventListener.OnHitByCannonBullet(m_ownerShip, lbSpaceProcessBulletFly);
                        }
                        break;
                    // Missile splits on the super-weapon flag in the same way as plasma. For
                    // example, a missile bullet launched by a super weapon reaches
                    // OnHitBySuperMissileBullet.
                    case WeaponCategory.WeaponCategory_Missile:
                        if (!lbSpaceProcessBulletFly.IsLaunchBySuperWeapon())
                        {
                            eventListener.OnHitByMissileBullet(m_ownerShip, lbSpaceProcessBulletFly);
                        }
                        else
                        {
                            eventListener.OnHitBySuperMissileBullet(m_ownerShip, lbSpaceProcessBulletFly);
                        }
                        break;
                    // Normal-attack bullets go to OnHitByNormalAttackBullet without checking the
                    // super-weapon flag.
                    case WeaponCategory.WeaponCategory_NormalAttack:
                        eventListener.OnHitByNormalAttackBullet(m_ownerShip, lbSpaceProcessBulletFly);
                        break;
                    // Any other weapon category produces no notification for that listener.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Selects the laser hit method by process type alone. Normal and super single-fire lasers
        /// each get their own listener method, and the process is cast to the matching concrete
        /// type.
        /// </summary>
        protected void CallbackForShipEventOnHitByLaser(LBSpaceProcess laserSingleFireProcess)
        {
            var __ret = __Hotfix_CallbackForShipEventOnHitByLaser;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp5(this, laserSingleFireProcess);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var eventListener = listener as IClientSpaceShipEventListener;
                switch (laserSingleFireProcess.GetProcessType())
                {
                    case LBSpaceProcessType.LaserSingleFire:
                        eventListener.OnHitByLaserBullet(m_ownerShip, laserSingleFireProcess as LBSpaceProcessLaserSingleFire);
                        break;
                    case LBSpaceProcessType.SuperLaserSingleFire:
                        eventListener.OnHitBySuperLaserBullet(m_ownerShip, laserSingleFireProcess as LBSpaceProcessSuperLaserSingleFire);
                        break;
                    // Other process types arriving through this event are dropped without a
                    // notification.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Routes drone hits by launch process type and passes droneIndex through unchanged, so a
        /// listener can tell which drone of the launch hit the ship.
        /// </summary>
        protected void CallbackForShipEventOnHitByDrone(LBSpaceProcess launchProcess, int droneIndex)
        {
            var __ret = __Hotfix_CallbackForShipEventOnHitByDrone;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp101(this, launchProcess, droneIndex);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var eventListener = listener as IClientSpaceShipEventListener;
                switch (launchProcess.GetProcessType())
                {
                    case LBSpaceProcessType.DroneFighterLaunch:
                        var lbSpaceProcessDroneFighterLaunch = launchProcess as LBSpaceProcessDroneFighterLaunch;
                        // Fighter launches split on IsSuperWeaponLaunchProcess. A super launch
                        // goes to OnHitBySuperDrone, and any other fighter launch goes to
                        // OnHitByDrone.
                        if (lbSpaceProcessDroneFighterLaunch.IsSuperWeaponLaunchProcess())
                        {
                            eventListener.OnHitBySuperDrone(
                                m_ownerShip, 
                                lbSpaceProcessDroneFighterLaunch, 
                                droneIndex);
                        }
                        else
                        {
                            eventListener.OnHitByDrone(
                                m_ownerShip, 
                                lbSpaceProcessDroneFighterLaunch, 
                                droneIndex);
                        }
                        break;
                    // Sniper launches always use the plain OnHitByDrone, passed as the shared
                    // LBSpaceProcessDroneLaunchBase type without any super check.
                    case LBSpaceProcessType.DroneSniperLaunch:
                        eventListener.OnHitByDrone(m_ownerShip, launchProcess as LBSpaceProcessDroneLaunchBase, droneIndex);
                        break;
                    // Any other launch type produces no notification.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Forwards the new TargetNoticeType value, after m_ownerShip, to each listener.
        /// </summary>
        protected void CallbackForShipTargetNoticeChanged(TargetNoticeType targetNotice)
        {
            var __ret = __Hotfix_CallbackForShipTargetNoticeChanged;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp1451(this, targetNotice);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var spaceShipEventListener = listener as IClientSpaceShipEventListener;
                spaceShipEventListener.OnTargetNoticeChanged(m_ownerShip, targetNotice);
            }
        }
        /// <summary>
        /// Forwards the new hide-in-target-list flag. True and false both use the same listener
        /// method.
        /// </summary>
        protected void CallbackForShipHideInTargetListChanged(bool isHide)
        {
            var __ret = __Hotfix_CallbackForShipHideInTargetListChanged;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp18(this, isHide);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var spaceShipEventListener = listener as IClientSpaceShipEventListener;
                spaceShipEventListener.OnHideInTargetListChanged(m_ownerShip, isHide);
            }
        }
        /// <summary>
        /// Takes no arguments and announces that m_ownerShip's super group energy became full.
        /// </summary>
        protected void CallbackForSuperGroupEnergyFull()
        {
            var __ret = __Hotfix_CallbackForSuperGroupEnergyFull;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp1(this);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var spaceShipEventListener = listener as IClientSpaceShipEventListener;
                spaceShipEventListener.OnSuperGroupEnergyFull(m_ownerShip);
            }
        }
        /// <summary>
        /// Counterpart of the full-energy callback for energy changing to empty.
        /// </summary>
        protected void CallbackForSuperGroupEnergyChangeToEmpty()
        {
            var __ret = __Hotfix_CallbackForSuperGroupEnergyChangeToEmpty;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp1(this);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var spaceShipEventListener = listener as IClientSpaceShipEventListener;
                spaceShipEventListener.OnSuperGroupEnergyChangeToEmpty(m_ownerShip);
            }
        }
        /// <summary>
        /// Takes no arguments and tells each listener that m_ownerShip's weapon group cooldown was
        /// reset.
        /// </summary>
        protected void CallbackForResetWeaponEquipGroupCD()
        {
            var __ret = __Hotfix_CallbackForResetWeaponEquipGroupCD;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp1(this);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var spaceShipEventListener = listener as IClientSpaceShipEventListener;
                spaceShipEventListener.OnResetWeaponEquipGroupCD(m_ownerShip);
            }
        }
        /// <summary>
        /// Passes the same ammo reload list instance to every listener, after m_ownerShip. A change
        /// one listener makes to the list is visible to the listeners after it.
        /// </summary>
        protected void CallbackForWeaponAmmoReloadByPercent(List<ItemInfo> ammoReloadInfoList)
        {
            var __ret = __Hotfix_CallbackForWeaponAmmoReloadByPercent;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp5(this, ammoReloadInfoList);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var spaceShipEventListener = listener as IClientSpaceShipEventListener;
                spaceShipEventListener.OnWeaponAmmoReloadByPercent(m_ownerShip, ammoReloadInfoList);
            }
        }

        /// <summary>
        /// Forwards the move command from the simulation ship, after m_ownerShip, so listeners can
        /// mirror the synced move state.
        /// </summary>
        protected void CallbackForSyncMoveState(SimSpaceShip.MoveCmd cmd)
        {
            var __ret = __Hotfix_CallbackForSyncMoveState;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp1452(this, cmd);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var eventListener = listener as IClientSpaceShipEventListener;
                eventListener.OnSyncMoveState(m_ownerShip, cmd);
            }
        }
        /// <summary>
        /// Takes no arguments and starts the jump sequence notifications for listeners. The
        /// prepare-end, start, high-speed and end callbacks below follow.
        /// </summary>
        protected void CallbackForJumpPrepare()
        {
            var __ret = __Hotfix_CallbackForJumpPrepare;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp1(this);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var eventListener = listener as IClientSpaceShipEventListener;
                eventListener.OnJumpPrepare(m_ownerShip);
            }
        }
        /// <summary>
        /// Listeners receive only m_ownerShip. Neither the ship nor the destination vector from the
        /// event is forwarded.
        /// </summary>
        protected void CallbackForStartJumping(ILBInSpaceShip ship, Vector3D dest)
        {
            var __ret = __Hotfix_CallbackForStartJumping;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp1453(this, ship, dest);
                return;
            }
            foreach(var listener in m_ownerShip.EventListenerList)
            {
                var eventListener = listener as IClientSpaceShipEventListener;
                eventListener.OnStartJumping(m_ownerShip);
            }
        }
        /// <summary>
        /// Passes along whether jumping was enabled when preparation finished, after m_ownerShip.
        /// </summary>
        protected void CallbackForJumpPrepareEnd(bool isJumpingEnable)
        {
            var __ret = __Hotfix_CallbackForJumpPrepareEnd;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp18(this, isJumpingEnable);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var eventListener = listener as IClientSpaceShipEventListener;
                eventListener.OnJumpPrepareEnd(m_ownerShip, isJumpingEnable);
            }
        }
        /// <summary>
        /// Announces the end of a jump with m_ownerShip as the subject. OnJumpEnd takes only the
        /// ship, so the srcTarget value the event supplies does not reach listeners.
        /// </summary>
        protected void CallbackForJumpEnd(ILBInSpaceShip srcTarget)
        {
            var __ret = __Hotfix_CallbackForJumpEnd;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp5(this, srcTarget);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var eventListener = listener as IClientSpaceShipEventListener;
                eventListener.OnJumpEnd(m_ownerShip);
            }
        }
        /// <summary>
        /// Announces entry into high-speed jumping. Listeners receive m_ownerShip rather than the
        /// ship argument.
        /// </summary>
        protected void CallbackForEnterHighSpeedJumping(ILBInSpaceShip ship)
        {
            var __ret = __Hotfix_CallbackForEnterHighSpeedJumping;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp5(this, ship);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var eventListener = listener as IClientSpaceShipEventListener;
                eventListener.OnEnterHighSpeedJumping(m_ownerShip);
            }
        }
        /// <summary>
        /// Takes no arguments and announces that m_ownerShip left high-speed jumping.
        /// </summary>
        protected void CallbackForLeaveHighSpeedJumping()
        {
            var __ret = __Hotfix_CallbackForLeaveHighSpeedJumping;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp1(this);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var eventListener = listener as IClientSpaceShipEventListener;
                eventListener.OnLeaveHighSpeedJumping(m_ownerShip);
            }
        }
        /// <summary>
        /// Forwards the completed move command to OnMovementCompleteExceptJumping, after
        /// m_ownerShip.
        /// </summary>
        protected void CallbackForMovementCompleted(SimSpaceShip.MoveCmd cmd)
        {
            var __ret = __Hotfix_CallbackForMovementCompleted;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp1452(this, cmd);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var spaceShipEventListener = listener as IClientSpaceShipEventListener;

                spaceShipEventListener.OnMovementCompleteExceptJumping(m_ownerShip, cmd);
            }
        }
        /// <summary>
        /// Passes the orbit radius and the target object id through unchanged, after m_ownerShip.
        /// </summary>
        protected void CallbackForArroundTargetMovementModuleStartToCloseToTarget(double radius, uint targetObjId)
        {
            var __ret = __Hotfix_CallbackForArroundTargetMovementModuleStartToCloseToTarget;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp1454(this, radius, targetObjId);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var spaceShipEventListener = listener as IClientSpaceShipEventListener;

                spaceShipEventListener.OnArroundTargetMovementModuleStartToCloseToTarget(m_ownerShip, radius, targetObjId);
            }
        }
        /// <summary>
        /// Takes the same radius and target id as the previous callback but calls the listener
        /// method for the orbit phase, so listeners can tell the two phases apart.
        /// </summary>
        protected void CallbackForArroundTargetMovementModuleStartToArroundToTarget(double radius, uint targetObjId)
        {
            var __ret = __Hotfix_CallbackForArroundTargetMovementModuleStartToArroundToTarget;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp1454(this, radius, targetObjId);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var spaceShipEventListener = listener as IClientSpaceShipEventListener;

                spaceShipEventListener.OnArroundTargetMovementModuleStartToArroundToTarget(m_ownerShip, radius, targetObjId);
            }
        }
        /// <summary>
        /// Forwards the NPC animation effect type, its start and end times and the int open
        /// parameter unchanged, after m_ownerShip. Nothing here checks the times or interprets
        /// openParam.
        /// </summary>
        protected void CallbackForNPCShipAnimEffect(NpcShipAnimEffectType effect, uint startTime, uint endTime, int openParam)
        {
            var __ret = __Hotfix_CallbackForNPCShipAnimEffect;
            if(__ret != null)
            {
                __ret.__Gen_Delegate_Imp1455(this, effect, startTime, endTime, openParam);
                return;
            }
            foreach (var listener in m_ownerShip.EventListenerList)
            {
                var spaceShipEventListener = listener as IClientSpaceShipEventListener;

                spaceShipEventListener.OnNPCShipAnimEffect(m_ownerShip, effect, startTime, endTime, openParam);
            }
        }
    }
}
