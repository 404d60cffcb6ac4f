/*
 * Connects the events of a ship's tactical-equipment groups to this dispatcher and relays each
 * fired event to every listener in m_ownerShip.EventListenerList through
 * IClientSpaceShipEventListener. Each DispatchEvent method takes one equipment group and
 * subscribes Callback methods to its events. Each Callback method then loops over the listeners
 * and calls one matching On method, adding m_ownerShip where that listener method takes it.
 * Several group types share the same callbacks, so a listener can get the same notification from
 * different kinds of group. A group's events reach the listeners only after its Dispatch method
 * has run. Every method first checks its own static bridge field and, when that field is set,
 * forwards to it instead of running its body.
 */
using System;
using UnityEngine;
using UnityEngine.Timeline;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;


namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public partial class LogicBlockShipCompEventDispatcher
    {
        /// <summary>
        /// Static bridge fields, each read by the method below whose name it carries. When a field
        /// is non-null, its method passes this and its own arguments to the bridge's
        /// __Gen_Delegate_Imp call. It returns that call's result where the method has one and
        /// skips the rest of its body. While the field is null, the default body runs.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_CallbackForAttackBuff2SelfByCriticalEffectStart;
        private static IL.DelegateBridge __Hotfix_CallbackForEquipAttachBufBySupperEnergyFullEffectEnd;
        private static IL.DelegateBridge __Hotfix_CallbackForEquipAttachBufBySupperEnergyFullEffectStart;
        private static IL.DelegateBridge __Hotfix_CallbackForRecoveryShield;
        private static IL.DelegateBridge __Hotfix_CallbackForTacticalEquipCharge;
        private static IL.DelegateBridge __Hotfix_CallbackForTacticalEquipEffect;
        private static IL.DelegateBridge __Hotfix_CallbackForTacticalEquipEffectEnd;
        private static IL.DelegateBridge __Hotfix_CallbackForTacticalEquipEffectStart;
        private static IL.DelegateBridge __Hotfix_CallbackForTacticalEquipFire;
        private static IL.DelegateBridge __Hotfix_CallbackForTacticalEquipGlobalDynamicPropertiesProviderActivate;
        private static IL.DelegateBridge __Hotfix_CallbackForTacticalEquipIncByNearByDead_BuffAttack;
        private static IL.DelegateBridge __Hotfix_CallbackForTacticalEquipIncByNearByDead_IncBuffDetach;
        private static IL.DelegateBridge __Hotfix_CallbackForTacticalEquipIncByNearByDead_TargetDead;
        private static IL.DelegateBridge __Hotfix_CallbackForTacticalEquipLaunch;
        private static IL.DelegateBridge __Hotfix_CallbackForTacticalEquipLaunchCancel;
        private static IL.DelegateBridge __Hotfix_CallbackForTacticalEquipLaunchEnd;
        private static IL.DelegateBridge __Hotfix_CallbackForTacticalEquipRecoveryEnergyByKillingHit;
        private static IL.DelegateBridge __Hotfix_CallbackForTacticalEquipRecoverySuperEnergyByKillingHit;
        private static IL.DelegateBridge __Hotfix_CallbackForTacticalEquip_AttachBuf2SelfByEnergyAndShieldPercent;
        private static IL.DelegateBridge __Hotfix_CallbackForTacticalEquip_AttachBufByEnergyPercent;
        private static IL.DelegateBridge __Hotfix_CallbackForTacticalEquip_AttachBufByShieldPercent;
        private static IL.DelegateBridge __Hotfix_CallbackForTacticalEquip_DetachBufByShieldPercent;
        private static IL.DelegateBridge __Hotfix_DispatchEventForAttackBuff2SelfByCritical;
        private static IL.DelegateBridge __Hotfix_DispatchEventForTacticalEquipIncBufRecovergyEnergyByMakeDamage;
        private static IL.DelegateBridge __Hotfix_DispatchEventForTacticalEquipIncBufRecoveryShieldByShiledRepairEquip;
        private static IL.DelegateBridge __Hotfix_DispatchEventForTacticalEquipRecoveryShield;
        private static IL.DelegateBridge __Hotfix_DispatchEventForTacticalEquip_AttachBuf2SelfByEnergyAndShieldPercent;
        private static IL.DelegateBridge __Hotfix_DispatchEventForTacticalEquip_AttachBufByEnergyPercent;
        private static IL.DelegateBridge __Hotfix_DispatchEventForTacticalEquip_AttachBufByShieldPercent;
        private static IL.DelegateBridge __Hotfix_DispatchEventForTacticalEquip_KeepingInvisibleForWeaponLaunch;
        private static IL.DelegateBridge __Hotfix_DispatchEventsForTacticalEquipAttachBufAndInvisibleByArmorPercent;
        private static IL.DelegateBridge __Hotfix_DispatchEventsForTacticalEquipAttachBufBySupperEnergyFull;
        private static IL.DelegateBridge __Hotfix_DispatchEventsForTacticalEquipGlobalDynamicPropertiesProvider;
        private static IL.DelegateBridge __Hotfix_DispatchEventsForTacticalEquipIncBuff2AttachBuffByWeaponEquipLaunch;
        private static IL.DelegateBridge __Hotfix_DispatchEventsForTacticalEquipIncByNearByDead;
        private static IL.DelegateBridge __Hotfix_DispatchEventsForTacticalEquipInvisibleAndCleanPlasmaCDAndAttachBufByArmorPercent;
        private static IL.DelegateBridge __Hotfix_DispatchEventsForTacticalEquipRecoveryEnergyByKillingHit;
        private static IL.DelegateBridge __Hotfix_DispatchEventsForTacticalEquipRecoverySuperEnergyByKillingHit;
        /// <summary>
        /// Turns the group's invisibility changes into the shield-percent notification. Entering
        /// invisibility reports true and leaving reports false, so listeners get the same
        /// OnTacticalEquip_AttachBufByShieldPercent call they would get from a shield-percent
        /// group. The default body always returns true; only a bridge result can differ.
        /// </summary>
        protected bool DispatchEventForTacticalEquip_KeepingInvisibleForWeaponLaunch(LBTacticalEquipGroupKeepingInvisibleForWeaponLaunchClient equip)
        {
            var dele = __Hotfix_DispatchEventForTacticalEquip_KeepingInvisibleForWeaponLaunch;
            if (dele != null)
            {
                return dele.__Gen_Delegate_Imp16(this, equip);
            }

            // The lambdas ignore their group argument te and pass a fixed flag, so listeners
            // cannot tell an invisibility change from a real shield-percent attach.
            equip.EventEnterInvisiable += (te) =>
            {
                this.CallbackForTacticalEquip_AttachBufByShieldPercent(true);
            };
            equip.EventExitInvisiable += (te) =>
            {
                this.CallbackForTacticalEquip_AttachBufByShieldPercent(false);
            };

            return true;
        }

        /// <summary>
        /// Attach and detach go to two separate callbacks, and each passes the group's bool
        /// unchanged to its own listener method. Returns true unless the bridge supplies another
        /// result.
        /// </summary>
        protected bool DispatchEventForTacticalEquip_AttachBufByShieldPercent(LBTacticalEquipGroupAttachBuf2SelfByShieldPercentClient equip)
        {
            var dele = __Hotfix_DispatchEventForTacticalEquip_AttachBufByShieldPercent;
            if (dele != null)
            {
                return dele.__Gen_Delegate_Imp16(this, equip);
            }

            // Each call adds the handlers again. Calling a Dispatch method twice for the same
            // group therefore makes every later event reach each listener twice; this holds for
            // every Dispatch method below.
            equip.EventAttachBuf += this.CallbackForTacticalEquip_AttachBufByShieldPercent;
            equip.EventDetachBuf += this.CallbackForTacticalEquip_DetachBufByShieldPercent;

            return true;
        }

        /// <summary>
        /// Reached both from the shield-percent group's EventAttachBuf and from the invisibility
        /// lambdas above. In the second case isTrigger is true on entering invisibility and false
        /// on leaving it.
        /// </summary>
        protected void CallbackForTacticalEquip_AttachBufByShieldPercent(bool isTrigger)
        {
            var dele = __Hotfix_CallbackForTacticalEquip_AttachBufByShieldPercent;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp18(this, isTrigger);
                return;
            }

            // The result of the as-cast is called without a null check. Every entry in
            // EventListenerList must therefore implement IClientSpaceShipEventListener, and the
            // same precondition holds in each callback below. Listeners are called in list order.
            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener ssel = listener as IClientSpaceShipEventListener;
                ssel.OnTacticalEquip_AttachBufByShieldPercent(isTrigger);
            }
        }
        /// <summary>
        /// Forwards the detach flag, named type here, unchanged to
        /// OnTacticalEquip_DetachBufByShieldPercent. Here it is subscribed from the shield-percent
        /// group's EventDetachBuf.
        /// </summary>
        protected void CallbackForTacticalEquip_DetachBufByShieldPercent(bool type)
        {
            var dele = __Hotfix_CallbackForTacticalEquip_DetachBufByShieldPercent;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp18(this, type);
                return;
            }

            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener ssel = listener as IClientSpaceShipEventListener;
                ssel.OnTacticalEquip_DetachBufByShieldPercent(type);
            }
        }


        /// <summary>
        /// Subscribes one callback that receives two flags, shield and energy, from
        /// EventOnAttachBuf. Returns true unless the bridge decides otherwise.
        /// </summary>
        protected bool DispatchEventForTacticalEquip_AttachBuf2SelfByEnergyAndShieldPercent(LBTacticalEquipGroupAttachBuf2SelfByEnergyAndShieldPercentClient equipGroup)
        {
            var dele = __Hotfix_DispatchEventForTacticalEquip_AttachBuf2SelfByEnergyAndShieldPercent;
            if (dele != null)
            {
                return dele.__Gen_Delegate_Imp16(this, equipGroup);
            }

            equipGroup.EventOnAttachBuf += CallbackForTacticalEquip_AttachBuf2SelfByEnergyAndShieldPercent;

            return true;
        }

        /// <summary>
        /// Uses the two-bool bridge signature __Gen_Delegate_Imp74. The argument order, shield then
        /// energy, is kept all the way to the listener call, so swapping the parameters here would
        /// swap what listeners see.
        /// </summary>
        protected void CallbackForTacticalEquip_AttachBuf2SelfByEnergyAndShieldPercent(bool shield, bool energy)
        {
            var dele = __Hotfix_CallbackForTacticalEquip_AttachBuf2SelfByEnergyAndShieldPercent;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp74(this, shield, energy);
                return;
            }

            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener ssel = listener as IClientSpaceShipEventListener;
                ssel.OnTacticalEquip_AttachBuf2SelfByEnergyAndShieldPercent(shield, energy);
            }
        }

        /// <summary>
        /// Although it is named for energy percent, the subscribed callback receives an isShield
        /// flag, a float value and an int pid from EventEffectChange. It hands all three to
        /// listeners unchanged.
        /// </summary>
        protected bool DispatchEventForTacticalEquip_AttachBufByEnergyPercent(LBTacticalEquipGroupAttachBuf2SelfByEnergyPercentClient equipGroup)
        {
            var dele = __Hotfix_DispatchEventForTacticalEquip_AttachBufByEnergyPercent;
            if (dele != null)
            {
                return dele.__Gen_Delegate_Imp16(this, equipGroup);
            }

            equipGroup.EventEffectChange += CallbackForTacticalEquip_AttachBufByEnergyPercent;

            return true;
        }

        /// <summary>
        /// Has its own three-argument bridge signature __Gen_Delegate_Imp1459. The default loop
        /// calls OnTacticalEquip_AttachBufByEnergyPercent with isShield, value and pid in the order
        /// received.
        /// </summary>
        protected void CallbackForTacticalEquip_AttachBufByEnergyPercent(bool isShield, float value, int pid)
        {
            var dele = __Hotfix_CallbackForTacticalEquip_AttachBufByEnergyPercent;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp1459(this, isShield, value,pid);
                return;
            }

            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener ssel = listener as IClientSpaceShipEventListener;
                ssel.OnTacticalEquip_AttachBufByEnergyPercent(isShield, value,pid);
            }
        }
        //TacticalEquipIncByNearByDeadClient
        protected bool DispatchEventsForTacticalEquipIncByNearByDead(LBTacticalEquipGroupIncBufByNeadbyDeadClient equipGroup)
        {
            // Wires four events of the nearby-dead group to three callbacks.
            // EventOnLastIncBufDetach and EventOnOtherLevelIncBufDetach both go to the same detach
            // callback. Listeners therefore get one identical call for a last-level detach and for
            // another level's detach.
            var dele = __Hotfix_DispatchEventsForTacticalEquipIncByNearByDead;
            if (dele != null)
            {
                return dele.__Gen_Delegate_Imp16(this, equipGroup);
            }

            equipGroup.EventOnIncByTargetDead += CallbackForTacticalEquipIncByNearByDead_TargetDead;
            equipGroup.EventOnIncBuffAttach += CallbackForTacticalEquipIncByNearByDead_BuffAttack;
            equipGroup.EventOnLastIncBufDetach += CallbackForTacticalEquipIncByNearByDead_IncBuffDetach;
            equipGroup.EventOnOtherLevelIncBufDetach += CallbackForTacticalEquipIncByNearByDead_IncBuffDetach;
            return true;
        }

        protected bool DispatchEventsForTacticalEquipIncBuff2AttachBuffByWeaponEquipLaunch(LBTacticalEquipGroupIncBufByWeaponEquipLaunchClient equipGroup)
        {
            // Reuses the nearby-dead attach and detach callbacks for the weapon-launch group. No
            // target-dead event is wired, so listeners get
            // OnTacticalEquipIncByNearByDead_TargetDead only from nearby-dead groups.
            var dele = __Hotfix_DispatchEventsForTacticalEquipIncBuff2AttachBuffByWeaponEquipLaunch;
            if (dele != null)
            {
                return dele.__Gen_Delegate_Imp16(this, equipGroup);
            }

            equipGroup.EventOnIncBuffAttach += CallbackForTacticalEquipIncByNearByDead_BuffAttack;
            equipGroup.EventOnOtherLevelIncBufDetach += CallbackForTacticalEquipIncByNearByDead_IncBuffDetach;
            equipGroup.EventOnLastIncBufDetach+= CallbackForTacticalEquipIncByNearByDead_IncBuffDetach;

            return true;
        }

        /// <summary>
        /// Puts m_ownerShip before target in the listener call, so listeners learn which ship's
        /// group saw the target die. The target is forwarded exactly as received.
        /// </summary>
        protected void CallbackForTacticalEquipIncByNearByDead_TargetDead(ILBSpaceTarget target)
        {
            var dele = __Hotfix_CallbackForTacticalEquipIncByNearByDead_TargetDead;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp5(this, target);
                return;
            }

            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener ssel = listener as IClientSpaceShipEventListener;
                ssel.OnTacticalEquipIncByNearByDead_TargetDead(m_ownerShip, target);
            }
        }

        /// <summary>
        /// Passes plies, maxLevel, isFullPlies and bufEndTime unchanged to
        /// OnTrcticalEquipIncByNearByDead_AttachBuff, the name as it appears on the interface. This
        /// callback is shared by five dispatchers: nearby-dead, weapon-launch, shield-repair,
        /// shield-recovery and make-damage.
        /// </summary>
        protected void CallbackForTacticalEquipIncByNearByDead_BuffAttack(int plies, int maxLevel, bool isFullPlies, uint bufEndTime)
        {
            var dele = __Hotfix_CallbackForTacticalEquipIncByNearByDead_BuffAttack;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp1460(this, plies, maxLevel, isFullPlies, bufEndTime);
                return;
            }

            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener ssel = listener as IClientSpaceShipEventListener;
                ssel.OnTrcticalEquipIncByNearByDead_AttachBuff(plies, maxLevel, isFullPlies, bufEndTime);
            }
        }

        /// <summary>
        /// The equipGroup argument is used only on the bridge path. The default loop calls
        /// OnTacticalEquipIncByNearByDead_IncDetachBuff with no arguments, so listeners learn
        /// neither the group nor which event fired. Besides the detach events, the two
        /// shield-recovery dispatchers also subscribe it to EventOnRecoveryShipShield.
        /// </summary>
        protected void CallbackForTacticalEquipIncByNearByDead_IncBuffDetach(LBTacticalEquipGroupBase equipGroup)
        {
            var dele = __Hotfix_CallbackForTacticalEquipIncByNearByDead_IncBuffDetach;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp5(this, equipGroup);
                return;
            }

            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener ssel = listener as IClientSpaceShipEventListener;
                ssel.OnTacticalEquipIncByNearByDead_IncDetachBuff();
            }
        }
        //TacticalEquipGlobalDynamicPropertiesProviderClient
        protected bool DispatchEventsForTacticalEquipGlobalDynamicPropertiesProvider(LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase equipGroup)
        {
            // Takes the base group type, so any group derived from
            // LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase can be wired here. Only its
            // activation event is subscribed.
            var dele = __Hotfix_DispatchEventsForTacticalEquipGlobalDynamicPropertiesProvider;
            if (dele != null)
            {
                return dele.__Gen_Delegate_Imp16(this, equipGroup);
            }

            equipGroup.EventOnTacticalEquipGlobalDynamicPropertiesProviderActivate += CallbackForTacticalEquipGlobalDynamicPropertiesProviderActivate;

            return true;
        }

        /// <summary>
        /// Activation reaches listeners as OnTacticalEquipGlobalDynamicPropertiesProviderInited,
        /// with the owner ship and the same group that raised the event.
        /// </summary>
        protected void CallbackForTacticalEquipGlobalDynamicPropertiesProviderActivate(LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase equipGroup)
        {
            var dele = __Hotfix_CallbackForTacticalEquipGlobalDynamicPropertiesProviderActivate;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp5(this,equipGroup);
                return;
            }

            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener ssel = listener as IClientSpaceShipEventListener;
                ssel.OnTacticalEquipGlobalDynamicPropertiesProviderInited(m_ownerShip, equipGroup);
            }
        }
        //TacticalEquipAttachBufAndInvisibleByArmorPercentClient
        protected void DispatchEventsForTacticalEquipAttachBufAndInvisibleByArmorPercent(LBTacticalEquipGroupAttachBufAndInvisibleByArmorPercentClient equipGroup)
        {
            // Returns nothing, unlike the bool dispatchers above. It wires the armor-percent
            // group's whole launch cycle, namely launch, charge, fire, cancel, end and effect,
            // plus effect start and end. All eight go to shared callbacks that the plasma-CD
            // dispatcher below uses as well.
            var dele = __Hotfix_DispatchEventsForTacticalEquipAttachBufAndInvisibleByArmorPercent;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp5(this, equipGroup);
                return;
            }

            equipGroup.EventOnEquipLaunch += CallbackForTacticalEquipLaunch;
            equipGroup.EventOnStartCharge += CallbackForTacticalEquipCharge;
            equipGroup.EventOnProcessFire += CallbackForTacticalEquipFire;
            equipGroup.EventOnLaunchCancel += CallbackForTacticalEquipLaunchCancel;
            equipGroup.EventOnLaunchEnd += CallbackForTacticalEquipLaunchEnd;
            equipGroup.EventOnProcessEffect += CallbackForTacticalEquipEffect;
            equipGroup.EventOnEquipEffectStart+= this.CallbackForTacticalEquipEffectStart;
            equipGroup.EventOnEquipEffectEnd += this.CallbackForTacticalEquipEffectEnd;
        }

        /// <summary>
        /// Passes endTime and then m_ownerShip to the listener. That order is the reverse of the
        /// launch-cycle callbacks, which put the ship first, so it must match
        /// OnTacticalEquip_OnEquipEffectStart's parameter order.
        /// </summary>
        protected void CallbackForTacticalEquipEffectStart(uint endTime)
        {
            var dele = __Hotfix_CallbackForTacticalEquipEffectStart;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp186(this, endTime);
                return;
            }

            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener ssel = listener as IClientSpaceShipEventListener;
                ssel.OnTacticalEquip_OnEquipEffectStart(endTime, m_ownerShip);
            }
        }

        /// <summary>
        /// Mirrors the start callback for the effect end, with the same uint bridge signature
        /// __Gen_Delegate_Imp186. Both dispatchers that subscribe the start callback also subscribe
        /// this one.
        /// </summary>
        protected void CallbackForTacticalEquipEffectEnd(uint endTime)
        {
            var dele = __Hotfix_CallbackForTacticalEquipEffectEnd;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp186(this, endTime);
                return;
            }

            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener ssel = listener as IClientSpaceShipEventListener;
                ssel.OnTacticalEquip_OnEquipEffectEnd(endTime, m_ownerShip);
            }
        }

        /// <summary>
        /// EventOnSuperEnergyModify carries no arguments. The callback adds the owner ship before
        /// notifying listeners. Returns true unless the bridge supplies another result.
        /// </summary>
        protected bool DispatchEventsForTacticalEquipRecoverySuperEnergyByKillingHit(LBTacticalEquipGroupRecoverySuperEnergyByKillingHitClient equipGroup)
        {
            var dele = __Hotfix_DispatchEventsForTacticalEquipRecoverySuperEnergyByKillingHit;
            if (dele != null)
            {
                return dele.__Gen_Delegate_Imp16(this, equipGroup);
            }

            equipGroup.EventOnSuperEnergyModify += this.CallbackForTacticalEquipRecoverySuperEnergyByKillingHit;

            return true;
            
        }

        /// <summary>
        /// Takes no parameters, so it uses the argument-free bridge signature __Gen_Delegate_Imp1.
        /// Listeners receive OnSuperEnergyModify with the owner ship only.
        /// </summary>
        protected void CallbackForTacticalEquipRecoverySuperEnergyByKillingHit()
        {
            var dele = __Hotfix_CallbackForTacticalEquipRecoverySuperEnergyByKillingHit;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp1(this);
                return;
            }

            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener ssel = listener as IClientSpaceShipEventListener;
                ssel.OnSuperEnergyModify(m_ownerShip);
            }
        }

        /// <summary>
        /// EventOnEnergyRecovery supplies a uint cdEndTime. The callback passes it on as
        /// OnRecoveryShipEnergy together with the owner ship.
        /// </summary>
        protected bool DispatchEventsForTacticalEquipRecoveryEnergyByKillingHit(LBTacticalEquipGroupRecoveryEnergyByKillingHitClient equipGroup)
        {
            var dele = __Hotfix_DispatchEventsForTacticalEquipRecoveryEnergyByKillingHit;
            if (dele != null)
            {
                return dele.__Gen_Delegate_Imp16(this, equipGroup);
            }

            equipGroup.EventOnEnergyRecovery += this.CallbackForTacticalEquipRecoveryEnergyByKillingHit;

            return true;
        }

        /// <summary>
        /// The listener call puts the ship first and then cdEndTime, the order OnRecoveryShipEnergy
        /// expects.
        /// </summary>
        protected void CallbackForTacticalEquipRecoveryEnergyByKillingHit(uint cdEndTime)
        {
            var dele = __Hotfix_CallbackForTacticalEquipRecoveryEnergyByKillingHit;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp186(this, cdEndTime);
                return;
            }

            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener ssel = listener as IClientSpaceShipEventListener;
                ssel.OnRecoveryShipEnergy(m_ownerShip, cdEndTime);
            }
        }


        protected void DispatchEventsForTacticalEquipInvisibleAndCleanPlasmaCDAndAttachBufByArmorPercent(LBTacticalEquipGroupInvisibleAndCleanPlasmaCDAndAttachBufByArmorPercentClient equipGroup)
        {
            // Same wiring as the armor-percent dispatcher above: the same eight events go to the
            // same eight callbacks. Listeners get identical calls from either group type and can
            // tell them apart only through the equip argument, which the effect start and end
            // calls do not carry.
            var dele = __Hotfix_DispatchEventsForTacticalEquipInvisibleAndCleanPlasmaCDAndAttachBufByArmorPercent;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp5(this, equipGroup);
                return;
            }

            equipGroup.EventOnEquipLaunch += CallbackForTacticalEquipLaunch;
            equipGroup.EventOnStartCharge += CallbackForTacticalEquipCharge;
            equipGroup.EventOnProcessFire += CallbackForTacticalEquipFire;
            equipGroup.EventOnLaunchCancel += CallbackForTacticalEquipLaunchCancel;
            equipGroup.EventOnLaunchEnd += CallbackForTacticalEquipLaunchEnd;
            equipGroup.EventOnProcessEffect += CallbackForTacticalEquipEffect;
            equipGroup.EventOnEquipEffectStart += this.CallbackForTacticalEquipEffectStart;
            equipGroup.EventOnEquipEffectEnd += this.CallbackForTacticalEquipEffectEnd;
        }

        /// <summary>
        /// The launch-cycle callbacks differ only in which listener method they call and in the
        /// process type. Launch, fire, cancel, end and effect take an
        /// LBSpaceProcessEquipLaunchBase, while charge takes a StructProcessEquipLaunchBase.
        /// </summary>
        protected void CallbackForTacticalEquipLaunch(LBTacticalEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
            var dele = __Hotfix_CallbackForTacticalEquipLaunch;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp26(this, equip, process);
                return;
            }

            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener ssel = listener as IClientSpaceShipEventListener;
                ssel.OnTacticalEquipLaunch(m_ownerShip, equip, process);
            }
        }

        protected void CallbackForTacticalEquipCharge(LBTacticalEquipGroupBase equip, StructProcessEquipLaunchBase process)
        {
            // Needs its own bridge signature, __Gen_Delegate_Imp1458, because its process
            // parameter is StructProcessEquipLaunchBase rather than the class type the other
            // launch callbacks use.
            var dele = __Hotfix_CallbackForTacticalEquipCharge;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp1458(this, equip, process);
                return;
            }

            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener ssel = listener as IClientSpaceShipEventListener;
                ssel.OnTacticalEquipCharge(m_ownerShip, equip, process);
            }
        }

        protected void CallbackForTacticalEquipFire(LBTacticalEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
            var dele = __Hotfix_CallbackForTacticalEquipFire;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp26(this, equip, process);
                return;
            }

            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener ssel = listener as IClientSpaceShipEventListener;
                ssel.OnTacticalEquipFire(m_ownerShip, equip, process);
            }
        }

        protected void CallbackForTacticalEquipLaunchCancel(LBTacticalEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
            // A cancelled launch reaches listeners as OnTacticalEquipCancel, with the same ship,
            // equip and process arguments as the other launch-cycle calls.
            var dele = __Hotfix_CallbackForTacticalEquipLaunchCancel;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp26(this, equip, process);
                return;
            }

            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener ssel = listener as IClientSpaceShipEventListener;
                ssel.OnTacticalEquipCancel(m_ownerShip, equip, process);
            }
        }

        protected void CallbackForTacticalEquipLaunchEnd(LBTacticalEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
            var dele = __Hotfix_CallbackForTacticalEquipLaunchEnd;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp26(this, equip, process);
                return;
            }

            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener ssel = listener as IClientSpaceShipEventListener;
                ssel.OnTacticalEquipLaunchEnd(m_ownerShip, equip, process);
            }
        }

        protected void CallbackForTacticalEquipEffect(LBTacticalEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process, string effectName)
        {
            // Adds effectName to the launch arguments and uses the four-argument bridge
            // __Gen_Delegate_Imp37. The string is forwarded unchanged, with no check for null or
            // empty.
            var dele = __Hotfix_CallbackForTacticalEquipEffect;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp37(this, equip, process, effectName);
                return;
            }

            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener ssel = listener as IClientSpaceShipEventListener;
                ssel.OnTacticalEquipEffect(m_ownerShip, equip, process,effectName);
            }
        }

        protected void DispatchEventsForTacticalEquipAttachBufBySupperEnergyFull(LBTacticalEquipGroupAttachBufBySupperEnergyFullClient equipGroup)
        {
            // Both effect events of the super-energy-full group carry no arguments. They go to
            // their own parameterless callbacks, not to the uint endTime callbacks used by the
            // armor-percent groups.
            var dele = __Hotfix_DispatchEventsForTacticalEquipAttachBufBySupperEnergyFull;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp5(this, equipGroup);
                return;
            }

            equipGroup.EventOnEquipEffectStart += this.CallbackForEquipAttachBufBySupperEnergyFullEffectStart;
            equipGroup.EventOnEquipEffectEnd += this.CallbackForEquipAttachBufBySupperEnergyFullEffectEnd;
        }

        /// <summary>
        /// Notifies each listener with OnTacticalEquipAttachBufBySupperEnergyFullEffectStart,
        /// passing neither the ship nor the group.
        /// </summary>
        protected void CallbackForEquipAttachBufBySupperEnergyFullEffectStart()
        {
            var dele = __Hotfix_CallbackForEquipAttachBufBySupperEnergyFullEffectStart;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp1(this);
                return;
            }
             
            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener ssel = listener as IClientSpaceShipEventListener;
                ssel.OnTacticalEquipAttachBufBySupperEnergyFullEffectStart();
            }
        }

        /// <summary>
        /// Counterpart of the start callback above, calling
        /// OnTacticalEquipAttachBufBySupperEnergyFullEffectEnd on each listener with no arguments.
        /// </summary>
        protected void CallbackForEquipAttachBufBySupperEnergyFullEffectEnd()
        {
            var dele = __Hotfix_CallbackForEquipAttachBufBySupperEnergyFullEffectEnd;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp1(this);
                return;
            }

            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener ssel = listener as IClientSpaceShipEventListener;
                ssel.OnTacticalEquipAttachBufBySupperEnergyFullEffectEnd();
            }
        }
        protected void DispatchEventForAttackBuff2SelfByCritical(LBTacticalEquipGroupAttachBufByCriticalClient equipGroup)
        {
            // Subscribes only the critical group's effect start. No end event is wired here.
            var dele = __Hotfix_DispatchEventForAttackBuff2SelfByCritical;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp5(this, equipGroup);
                return;
            }

            equipGroup.EventOnEquipEffectStart += this.CallbackForAttackBuff2SelfByCriticalEffectStart;
        }

        /// <summary>
        /// Forwards durTime and the group in the order received, using the float-and-group bridge
        /// __Gen_Delegate_Imp1461. The owner ship is not passed to listeners.
        /// </summary>
        protected void CallbackForAttackBuff2SelfByCriticalEffectStart(float durTime, LBTacticalEquipGroupBase equipGroup)
        {
            var dele = __Hotfix_CallbackForAttackBuff2SelfByCriticalEffectStart;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp1461(this, durTime, equipGroup);
                return;
            }

            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener ssel = listener as IClientSpaceShipEventListener;
                ssel.OnTacticalEquipAttachBuff2SelfByCriticalEffectStart(durTime, equipGroup);
            }
        }

        protected void DispatchEventForTacticalEquipIncBufRecoveryShieldByShiledRepairEquip(LBTacticalEquipGroupIncBufRecoveryShiledOnDetachByShiledRepairEquiplaunchClient equipGroup)
        {
            // EventOnRecoveryShipShield gets two handlers, the recovery callback and the shared
            // detach callback. Each shield recovery therefore sends every listener both
            // OnTacticalEquipIncBufRecoveryShieldOnDetach_RecoveryShield and
            // OnTacticalEquipIncByNearByDead_IncDetachBuff. Both detach events of the group also
            // go to the shared detach callback.
            var dele = __Hotfix_DispatchEventForTacticalEquipIncBufRecoveryShieldByShiledRepairEquip;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp5(this, equipGroup);
                return;
            }

            equipGroup.EventOnRecoveryShipShield += this.CallbackForRecoveryShield;

            equipGroup.EventOnIncBuffAttach += CallbackForTacticalEquipIncByNearByDead_BuffAttack;
            equipGroup.EventOnRecoveryShipShield += CallbackForTacticalEquipIncByNearByDead_IncBuffDetach;
            equipGroup.EventOnOtherLevelIncBufDetach += CallbackForTacticalEquipIncByNearByDead_IncBuffDetach;
            equipGroup.EventOnLastIncBufDetach += CallbackForTacticalEquipIncByNearByDead_IncBuffDetach;
        }

        protected void DispatchEventForTacticalEquipRecoveryShield(LBTacticalEquipGroupIncBufRecoveryShieldOnDetachByWeaponEquipLaunchClient equipGroup)
        {
            // Subscribes the recovery callback and the shared attach callback. It also subscribes
            // the shared detach callback to EventOnRecoveryShipShield and
            // EventOnOtherLevelIncBufDetach, so a shield recovery again produces two listener
            // calls.
            var dele = __Hotfix_DispatchEventForTacticalEquipRecoveryShield;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp5(this, equipGroup);
                return;
            }

            equipGroup.EventOnRecoveryShipShield += this.CallbackForRecoveryShield;

            equipGroup.EventOnIncBuffAttach += CallbackForTacticalEquipIncByNearByDead_BuffAttack;
            equipGroup.EventOnRecoveryShipShield += CallbackForTacticalEquipIncByNearByDead_IncBuffDetach;
            equipGroup.EventOnOtherLevelIncBufDetach += CallbackForTacticalEquipIncByNearByDead_IncBuffDetach;
        }


        /// <summary>
        /// Reports the group to listeners as
        /// OnTacticalEquipIncBufRecoveryShieldOnDetach_RecoveryShield, with the owner ship first.
        /// Both shield-recovery dispatchers subscribe it.
        /// </summary>
        protected void CallbackForRecoveryShield(LBTacticalEquipGroupBase equipGroup)
        {
            var dele = __Hotfix_CallbackForRecoveryShield;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp5(this, equipGroup);
                return;
            }

            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener ssel = listener as IClientSpaceShipEventListener;
                ssel.OnTacticalEquipIncBufRecoveryShieldOnDetach_RecoveryShield(m_ownerShip, equipGroup);
            }
        }

        protected void DispatchEventForTacticalEquipIncBufRecovergyEnergyByMakeDamage(LBTacticalEquipGroupIncBufRecoveryEnergyOnNextMakeDamageByWeaponEquipLaunchClient equipGroup)
        {
            // EventOnLastIncBufDetach gets two handlers:
            // CallbackForTacTicalEquipGroupIncBufRecoveryEnergyByMakeDamage and the shared detach
            // callback. A last-level detach therefore also sends
            // OnTacticalEquipIncByNearByDead_IncDetachBuff to every listener, and other-level
            // detaches send only that call.
            var dele = __Hotfix_DispatchEventForTacticalEquipIncBufRecovergyEnergyByMakeDamage;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp5(this, equipGroup);
                return;
            }

            equipGroup.EventOnLastIncBufDetach += CallbackForTacTicalEquipGroupIncBufRecoveryEnergyByMakeDamage;


            equipGroup.EventOnIncBuffAttach += CallbackForTacticalEquipIncByNearByDead_BuffAttack;
            equipGroup.EventOnLastIncBufDetach += CallbackForTacticalEquipIncByNearByDead_IncBuffDetach;
            equipGroup.EventOnOtherLevelIncBufDetach += CallbackForTacticalEquipIncByNearByDead_IncBuffDetach;
        }
    }
}
