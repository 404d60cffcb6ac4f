/*
 * Connects the owning ship's tactical-equipment and super-equipment events to its client
 * listeners, and passes each raised event on to every entry in the ship's listener list. Each
 * DispatchEventFor... method takes one concrete tactical group type and subscribes callbacks to
 * its events. For the killing-hit CD group, it also subscribes to weapon-wide events on
 * m_lbInSpaceWeaponEquip. RegEventsForSuperEquipGroup does the same for the ship's single
 * super-equipment group, choosing which events to subscribe from its configured function type.
 * Each Callback... method loops over m_ownerShip.EventListenerList, casts every entry to
 * IClientSpaceShipEventListener and calls the matching notification, often adding m_ownerShip as
 * the source. No method in this file removes a subscription, so each dispatch or registration
 * method should run once per group; a second call would deliver every notification twice.
 */
using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public partial class LogicBlockShipCompEventDispatcher
    {
        /// <summary>
        /// Passes the group on together with m_ownerShip, so a listener can tell which ship and
        /// which tactical group recovered energy from dealing damage.
        /// </summary>
        protected void CallbackForTacTicalEquipGroupIncBufRecoveryEnergyByMakeDamage(LBTacticalEquipGroupBase equipGroup)
        {
            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                // Every listener in the list must implement IClientSpaceShipEventListener. The
                // result of the as-cast is used without a check, so any other entry type would
                // yield null and the call below would throw. The same holds for every callback
                // loop in this file.
                IClientSpaceShipEventListener shipListener = listener as IClientSpaceShipEventListener;
                shipListener.OnTacticalEquipIncBufRecoveryEnergyyByMakeDamage_RecoveryEnergy(m_ownerShip, equipGroup);
            }
        }

        /// <summary>
        /// Subscribes to three sources. The first is the group's own EventOnReduceCD. The other two
        /// are events on m_lbInSpaceWeaponEquip that concern the ship's weapon equipment as a
        /// whole, so listeners can follow both the CD cuts and the weapons' CD state.
        /// </summary>
        protected void DispatchEventForTacticalEquipGroupReduceCDByKillingHit(LBTacticalEquipGroupReduceCDByKillingHitClient equipGroup)
        {
            equipGroup.EventOnReduceCD += new Action<LBTacticalEquipGroupBase>(CallbackForTacticalEquipGroupReduceCDByKillingHit_ReduceCD);
            // These two subscriptions go on the shared weapon-equipment object, not on the group.
            // Calling this method again for another killing-hit group adds duplicate handlers
            // there too.
            m_lbInSpaceWeaponEquip.EventOnAllWeaponEquipCDComplete += new Action(CallbackForTacticalEquipGroupReduceCDByKillingHit_EquipCDComplete);
            m_lbInSpaceWeaponEquip.EventOnWeaponEquipEnterCD += new Action<LBInSpaceWeaponEquipGroupBase>(CallbackForTacticalEquipGroupReduceCDByKillingHit_EquipEnterCD);
        }

        /// <summary>
        /// Raised by EventOnAllWeaponEquipCDComplete on the weapon equipment. It sends a bare
        /// notification that carries no ship or group, so the listener must already know its own
        /// context.
        /// </summary>
        protected void CallbackForTacticalEquipGroupReduceCDByKillingHit_EquipCDComplete()
        {
            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = listener as IClientSpaceShipEventListener;
                shipListener.OnTacticalEquip_ReduceCDByKillingHit_EquipCDComplete();
            }
        }

        /// <summary>
        /// The weapon group that entered CD is received but not passed on. Listeners are told only
        /// that some weapon entered CD, with no ship or equipment attached.
        /// </summary>
        protected void CallbackForTacticalEquipGroupReduceCDByKillingHit_EquipEnterCD(LBInSpaceWeaponEquipGroupBase equip)
        {
            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = listener as IClientSpaceShipEventListener;
                shipListener.OnTacticalEquip_ReduceCDByKillingHit_EquipEnterCD();
            }
        }

        /// <summary>
        /// Runs each time the killing-hit group raises EventOnReduceCD. It passes the owner ship
        /// and the group, so listeners can refresh that group's shown cooldown.
        /// </summary>
        protected void CallbackForTacticalEquipGroupReduceCDByKillingHit_ReduceCD(LBTacticalEquipGroupBase equipGroup)
        {
            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = listener as IClientSpaceShipEventListener;
                shipListener.OnTacticalEquipGroupReduceCDByKillingHit_ReduceCD(m_ownerShip, equipGroup);
            }
        }

        /// <summary>
        /// Only the CD-reduction event is subscribed for the launch-driven variant. Unlike the
        /// killing-hit variant, it does not follow weapon CD entry or completion.
        /// </summary>
        protected void DispatchEventForTacticalEquipGroupReduceCDByWeaponEquipLaunch(LBTacticalEquipGroupReduceCDByWeaponEquipLaunchClient equipGroup)
        {
            equipGroup.EventOnReduceCD += new Action<LBTacticalEquipGroupBase>(CallbackForTacticalEquipGroupReduceCDByWeaponEquipLaunch_ReduceCD);
        }

        /// <summary>
        /// Mirrors the killing-hit ReduceCD callback but calls the launch-specific listener method,
        /// so listeners can tell the two CD-reduction sources apart.
        /// </summary>
        protected void CallbackForTacticalEquipGroupReduceCDByWeaponEquipLaunch_ReduceCD(LBTacticalEquipGroupBase equipGroup)
        {
            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = listener as IClientSpaceShipEventListener;
                shipListener.OnTacticalEquipGroupReduceCDByWeaponEquipLaunch_ReduceCD(m_ownerShip, equipGroup);
            }
        }

        protected void DispatchEventForTacticalEquipAttachBuf2SelfByDodge(LBTacticalEquipGroupAttachBuf2SelfByDodgeClient equipGroup)
        {
            // The event's first argument is a uint buff end time, and the second is the group.
            equipGroup.EventOnAttachBuf += new Action<uint, LBTacticalEquipGroupBase>(CallbackForTacticalEquipAttachBuf2SelfByDodge);
        }

        /// <summary>
        /// Keeps the event's argument order, then puts the owner ship between the end time and the
        /// group: (bufEndTime, m_ownerShip, equip).
        /// </summary>
        protected void CallbackForTacticalEquipAttachBuf2SelfByDodge(uint bufEndTime, LBTacticalEquipGroupBase equip)
        {
            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = listener as IClientSpaceShipEventListener;
                shipListener.OnTacticalEquipGroupAttachBufByDodge_AttachBuf(bufEndTime, m_ownerShip, equip);
            }
        }

        protected void DispatchEventForTacticalEquipAttachBufByKillingHit(LBTacticalEquipGroupAttachBuffByKillingHitClient equipGroup)
        {
            // Start and end are paired. Start passes a float duration plus the group, but end
            // passes nothing, so a listener has to match an end to the most recent start on its
            // own.
            equipGroup.EventOnEquipEffectStart += new Action<float, LBTacticalEquipGroupBase>(CallbackForTacticalEquipGroupAttachBufByKillingHit);
            equipGroup.EventOnEquipEffectEnd += new Action(CallbackForTacticalEquipGroupAttachBufByKillingHitEffectEnd);
        }

        /// <summary>
        /// Passes durTime first, then the owner ship and the group, in the order that
        /// OnTacticalEquipAttachBufByKillingHit expects.
        /// </summary>
        protected void CallbackForTacticalEquipGroupAttachBufByKillingHit(float durTime, LBTacticalEquipGroupBase equip)
        {
            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = listener as IClientSpaceShipEventListener;
                shipListener.OnTacticalEquipAttachBufByKillingHit(durTime, m_ownerShip, equip);
            }
        }

        /// <summary>
        /// Sends a bare notification with no arguments that the killing-hit buff effect has ended.
        /// </summary>
        protected void CallbackForTacticalEquipGroupAttachBufByKillingHitEffectEnd()
        {
            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = listener as IClientSpaceShipEventListener;
                shipListener.OnTacticalEquipAttachBufByKillingHitEffectEnd();
            }
        }

        /// <summary>
        /// Only the reset-state event is subscribed. Its two floats become the duration and end
        /// time that the callback passes on.
        /// </summary>
        protected void DispatchEventForTacticalAttachBuffByNotBeHitForAWhile(LBTacticalEquipGroupAttachBuffByNotBeHitForAWhileClient equipGroup)
        {
            equipGroup.EventOnResetEquipState += new Action<float, float>(CallbackForTacticalEquipGroupAttachBuffByNotBeHitForAWhile);
        }

        /// <summary>
        /// Both floats go through unchanged, and the ship and group are not passed, unlike most
        /// callbacks here.
        /// </summary>
        protected void CallbackForTacticalEquipGroupAttachBuffByNotBeHitForAWhile(float durTime, float endTime)
        {
            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = listener as IClientSpaceShipEventListener;
                shipListener.OnTacticalEquipAttachBuffByNotBeHitForAWhile(durTime, endTime);
            }
        }

        /// <summary>
        /// The start event carries two floats plus the group, and the end event carries nothing.
        /// </summary>
        protected void DispatchEventForTacticalAddShiledExBufByCostEnergy(LBTacticalEquipGroupAttachShieldExBufByCostEnergyClient groupEquip)
        {
            groupEquip.EventOnEquipEffectStart += new Action<float, float, LBTacticalEquipGroupBase>(CallbackForTackticalAddShiledExBufByCostEnergy);
            groupEquip.EventOnEquipEffectEnd += new Action(CallbackForTackticalAddShiledExBufByCostEnergyEffectEnd);
        }

        /// <summary>
        /// Keeps the order of the two floats (buf, then shield), then adds the owner ship and the
        /// group, so a listener receives (buf, shield, ship, equip).
        /// </summary>
        protected void CallbackForTackticalAddShiledExBufByCostEnergy(float buf, float shield, LBTacticalEquipGroupBase equip)
        {
            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = listener as IClientSpaceShipEventListener;
                shipListener.OnTacticalEquipAttachAddShiledExBufByCostEnergy(buf, shield, m_ownerShip, equip);
            }
        }

        /// <summary>
        /// Sends a bare notification with no arguments that the shield and buff effect has ended.
        /// </summary>
        protected void CallbackForTackticalAddShiledExBufByCostEnergyEffectEnd()
        {
            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = listener as IClientSpaceShipEventListener;
                shipListener.OnTacticalEquipAddShiledExBufByCostEnergyEffectEnd();
            }
        }

        protected void DispatchEventForTacticalAddShiledAndBuffByArmor(LBTacticalEquipGroupRecoveryShieldAndAttachBuffByArmorClient equip)
        {
            // Both HOT-shield buff events go to the shared CallbackForTacticalEquipEffectStart and
            // CallbackForTacticalEquipEffectEnd handlers, and each handler receives the event's
            // uint value.
            equip.EventOnHOTShieldBufAttached += new Action<uint>(CallbackForTacticalEquipEffectStart);
            equip.EventOnHOTShieldBufDetach += new Action<uint>(CallbackForTacticalEquipEffectEnd);
        }

        /// <summary>
        /// Passes the uint buff end time on, with the owner ship as source, to
        /// OnTacticalEquipAddShiledAndBuffByArmor.
        /// </summary>
        protected void CallbackForTacticalAddShiledAndBuffByArmor(uint endBuffTime)
        {
            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = listener as IClientSpaceShipEventListener;
                shipListener.OnTacticalEquipAddShiledAndBuffByArmor(m_ownerShip, endBuffTime);
            }
        }

        protected void DispatchEventForTacticalEquipGroupIncBufByWeaponLaunch(LBTacticalEquipGroupIncBufByWeaponLaunchClient equipGroup)
        {
            // The attach event carries two ints, a bool and a uint. All four are handed directly
            // to the shared handler.
            equipGroup.EventOnIncBuffAttach += new Action<int, int, bool, uint>(CallbackForTacticalEquipIncByNearByDead_BuffAttack);
            // EventOnLastIncBufDetach gets two handlers, and a multicast delegate runs them in the
            // order they were subscribed. So the shared IncBuffDetach handler runs before
            // CallbackForTacticalEquipGroupLastIncBufDetach.
            equipGroup.EventOnLastIncBufDetach += new Action<LBTacticalEquipGroupBase>(CallbackForTacticalEquipIncByNearByDead_IncBuffDetach);
            equipGroup.EventOnLastIncBufDetach += new Action<LBTacticalEquipGroupBase>(CallbackForTacticalEquipGroupLastIncBufDetach);
            // Detaching other levels reaches only the shared detach handler. This means the
            // LastIncBufDetach listener notification fires only when the last buff level goes.
            equipGroup.EventOnOtherLevelIncBufDetach += new Action<LBTacticalEquipGroupBase>(CallbackForTacticalEquipIncByNearByDead_IncBuffDetach);
        }

        /// <summary>
        /// In this file it is reached only through EventOnLastIncBufDetach, and it runs after the
        /// shared detach handler for the same event.
        /// </summary>
        protected void CallbackForTacticalEquipGroupLastIncBufDetach(LBTacticalEquipGroupBase equipGroup)
        {
            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = listener as IClientSpaceShipEventListener;
                shipListener.OnTacticalEquipIncBuf_LastIncBufDetach(m_ownerShip, equipGroup);
            }
        }

        /// <summary>
        /// Passes on the dynamic property-provider group together with the owner ship, so listeners
        /// learn which ship's provider became active.
        /// </summary>
        protected void CallbackForTacticalEquipPropertyProviderByTargetShieldPercent_Active(LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase equip)
        {
            foreach (IClientSpaceObjectEventListener listener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = listener as IClientSpaceShipEventListener;
                shipListener.OnTacticalEquipPropertyProviderByTargetShieldPercent_Active(m_ownerShip, equip);
            }
        }

        /// <summary>
        /// Returns true on both shown paths: when the ship has no super-equipment group, and after
        /// one has been wired. Callers can't use the result to detect failure.
        /// </summary>
        protected bool RegEventsForSuperEquipGroup()
        {
            LBSuperEquipGroupBase superEquipGroup = m_lbInSpaceWeaponEquip.GetSuperEquipGroup();
            // A ship without super equipment is not treated as an error. Nothing is subscribed and
            // the method returns at once.
            if (superEquipGroup == null)
            {
                return true;
            }
            // Changes to the launchable state are subscribed for every function type, including
            // any type the switch below does not handle.
            superEquipGroup.EventOnSuperWeaponEquipLaunchable += new Action<bool>(CallbackForSuperWeaponEquipLaunchable);
            // Each case casts the group to the client class for its function type. The configured
            // FunctionType must match the group's runtime class, or the explicit cast throws
            // InvalidCastException before any event of that case is subscribed.
            switch (superEquipGroup.GetConfInfo().FunctionType)
            {
                case SuperEquipFunctionType.SuperEquipFunctionType_AddShieldAndAttachBuf:
                    DispatchEventsForSuperEquipAddShieldAndAttachBuf((LBSuperEquipGroupAddShieldAndAttachBufClient)superEquipGroup);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_BlinkAndAttachBuf2Self:
                    DispatchEventsForSuperEquipBlinkAndAttachBuf((LBSuperEquipGroupBlinkAndAttachBufClient)superEquipGroup);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_AttachBuf2Enemy:
                    DispatchEventsForSuperEquipAttachBuf2Enemy((LBSuperEquipGroupAttachBuf2EnemyClient)superEquipGroup);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_AttachBuf2Self:
                    DispatchEventsForSuperEquipAttachBuf2Self((LBSuperEquipGroupAttachBuf2SelfClient)superEquipGroup);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_AddShieldWhenEnergyCosting:
                    DispatchEventsForSuperEquipAddShieldWhenEnergyCosting((LBSuperEquipGroupAddShieldWhenEnergyCostingClient)superEquipGroup);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_AddExtraShieldByCurrEnergy:
                    DispatchEventsForSuperEquipAddExtraShieldByCurrEnergy((LBSuperEquipGroupAddExtraShieldByCurrEnergyClient)superEquipGroup);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_ChannelMakeDamageAndAttachBuff:
                    DispatchEventsForSuperEquiChannelMakeDamageAndAttachBuf((LBSuperEquipGroupChannelClient)superEquipGroup);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_TranslateEnergyFromDamageOfTarget:
                    DispatchEventsForSuperEquipTranslateEnergyFromDamageOfTarget((LBSuperEquipGroupTranslateEnergyFromDamageOfTargetClient)superEquipGroup);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_PeriodicDamageAndRecovrgyEnergy:
                    DispatchEventsForSuperEquipPeriodicDamageAndRecoveryEnergy((LBSuperEquipGroupPeriodicMakeDamageAndAddEnergyClient)superEquipGroup);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_AddEnergyAndAttachBuf:
                    DispatchEventsForSuperEquipAddEnergyAndAttachBuf((LBSuperEquipGroupAddEnergyAndAttachBufClient)superEquipGroup);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_ShipShield2ShieldExAndAttachBuff2Self:
                    DispatchEventForSuperEquipShipShield2ShieldExAndAttachBuff2Self((LBSuperEquipGroupShipShield2ExtraShieldAndAttachBuff2SelfClient)superEquipGroup);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_AoeAndAttachBuf:
                    DispatchEventsForSuperEquipAoeAndAttachBuf((LBSuperEquipGroupAoeAndAttachBufClient)superEquipGroup);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_ClearCDAndAttachBuff2Self:
                    DispatchEventsForSuperEquipClearCDAndAttachBuff2Self((LBSuperEquipGroupClearCDAndAttachBuffClient)superEquipGroup);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_DamageRebound:
                    DispatchEventsForSuperEquipDamageRebound((LBSuperEquipGroupDamageReboundClient)superEquipGroup);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_BlinkAndAoeAttachBuf2Target:
                    DispatchEventsForSuperEquipBlinkAndAoeAttacBuf2Self((LBSuperEquipGroupBlinkAndAoeAttachBuf2TargetClient)superEquipGroup);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_AntiJumpingForceShield:
                    DispatchEventsForSuperEquipAntiJumpingForceShield((LBSuperEquipGroupAntiJumpingForceShieldAndAttachBufClient)superEquipGroup);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_TransformToTeleportTunnel:
                    DispatchEventsForSuperEquipTransformToTeleportTunnel((LBSuperEquipGroupFlagShipTeleportTunnelClient)superEquipGroup);
                    break;
                // Function types not listed get only the launchable subscription made above.
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// This variant subscribes only to charge start and fire. Its launch, cancel and launch-end
        /// events are not passed on to listeners here.
        /// </summary>
        protected void DispatchEventsForSuperEquipAddShieldAndAttachBuf(LBSuperEquipGroupAddShieldAndAttachBufClient equipGroup)
        {
            equipGroup.EventOnStartCharge += new Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase>(CallbackForSuperEquipCharge);
            equipGroup.EventOnProcessFire += new Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase>(CallbackForSuperEquipFire);
        }

        /// <summary>
        /// This variant has the widest set of subscriptions. Besides launch, charge, fire and
        /// cancel, it also subscribes to a per-effect event that carries a string and to the
        /// launch-end event. Each handler receives the group and its launch process.
        /// </summary>
        protected void DispatchEventsForSuperEquipBlinkAndAttachBuf(LBSuperEquipGroupBlinkAndAttachBufClient equipGroup)
        {
            equipGroup.EventOnEquipLaunch += new Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase>(CallbackForSuperEquipLaunch);
            equipGroup.EventOnStartCharge += new Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase>(CallbackForSuperEquipCharge);
            equipGroup.EventOnProcessFire += new Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase>(CallbackForSuperEquipFire);
            equipGroup.EventOnProcessEffect += new Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase, string>(CallbackForSuperEquipEffect);
            equipGroup.EventOnLaunchEnd += new Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase>(CallbackForSuperEquipLaunchEnd);
            equipGroup.EventOnLaunchCancel += new Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase>(CallbackForSuperEquipLaunchCancel);
        }

        /// <summary>
        /// Subscribes to the same four events as the energy-costing, extra-shield and enemy-buff
        /// variants: launch, charge start, fire and cancel. It reuses the shared super-equipment
        /// callbacks, so listeners see the same notifications whichever of these four variants the
        /// ship carries.
        /// </summary>
        protected void DispatchEventsForSuperEquipAttachBuf2Self(LBSuperEquipGroupAttachBuf2SelfClient equipGroup)
        {
            equipGroup.EventOnEquipLaunch += new Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase>(CallbackForSuperEquipLaunch);
            equipGroup.EventOnStartCharge += new Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase>(CallbackForSuperEquipCharge);
            equipGroup.EventOnProcessFire += new Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase>(CallbackForSuperEquipFire);
            equipGroup.EventOnLaunchCancel += new Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase>(CallbackForSuperEquipLaunchCancel);
        }

        /// <summary>
        /// Uses the same four subscriptions as AttachBuf2Self. Launch, charge, fire and cancel each
        /// go to the shared super-equipment callbacks with the group and its launch process.
        /// </summary>
        protected void DispatchEventsForSuperEquipAddShieldWhenEnergyCosting(LBSuperEquipGroupAddShieldWhenEnergyCostingClient equipGroup)
        {
            equipGroup.EventOnEquipLaunch += new Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase>(CallbackForSuperEquipLaunch);
            equipGroup.EventOnStartCharge += new Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase>(CallbackForSuperEquipCharge);
            equipGroup.EventOnProcessFire += new Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase>(CallbackForSuperEquipFire);
            equipGroup.EventOnLaunchCancel += new Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase>(CallbackForSuperEquipLaunchCancel);
        }

        /// <summary>
        /// Uses the same four subscriptions again. This variant has no effect-stage or launch-end
        /// subscription, unlike BlinkAndAttachBuf.
        /// </summary>
        protected void DispatchEventsForSuperEquipAddExtraShieldByCurrEnergy(LBSuperEquipGroupAddExtraShieldByCurrEnergyClient equipGroup)
        {
            equipGroup.EventOnEquipLaunch += new Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase>(CallbackForSuperEquipLaunch);
            equipGroup.EventOnStartCharge += new Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase>(CallbackForSuperEquipCharge);
            equipGroup.EventOnProcessFire += new Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase>(CallbackForSuperEquipFire);
            equipGroup.EventOnLaunchCancel += new Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase>(CallbackForSuperEquipLaunchCancel);
        }

        /// <summary>
        /// Uses the same four subscriptions for the enemy-buff variant. Any later change to the
        /// shared callbacks affects all four variants at once.
        /// </summary>
        protected void DispatchEventsForSuperEquipAttachBuf2Enemy(LBSuperEquipGroupAttachBuf2EnemyClient equipGroup)
        {
            equipGroup.EventOnEquipLaunch += new Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase>(CallbackForSuperEquipLaunch);
            equipGroup.EventOnStartCharge += new Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase>(CallbackForSuperEquipCharge);
            equipGroup.EventOnProcessFire += new Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase>(CallbackForSuperEquipFire);
            equipGroup.EventOnLaunchCancel += new Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase>(CallbackForSuperEquipLaunchCancel);
        }
    }
}
