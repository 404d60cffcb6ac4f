/*
 * Connects the ship's equip groups to its listeners. Each launchable weapon equip group, and the
 * tactical equip group taken from m_lbInSpaceWeaponEquip, gets the dispatcher's handlers attached
 * according to the function type it reports. When a weapon group later raises one of those events,
 * the matching CallbackForEquip method walks m_ownerShip.EventListenerList and passes the ship,
 * the group and the launch process to each listener. The tactical group is handed to a per-type
 * Dispatch method instead of being subscribed inline. Both registration methods attach with +=, so
 * each run adds one more subscription per event, and both return true whatever they find.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using System.Collections.Generic;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public partial class LogicBlockShipCompEventDispatcher
    {
        #region Methods

        /// <summary>
        /// Walks the weapon equip groups and subscribes the dispatcher's callbacks to each group's
        /// events, choosing the events by its EquipFunctionType. The result is true even when the
        /// list is empty or no group matches a case.
        /// </summary>
        protected bool RegEventsForEquipGroups()
        {
            // The list is read once here, so groups created after this call get no handlers unless
            // registration runs again.
            List<LBEquipGroupBase> equips = m_lbInSpaceWeaponEquip.GetLaunchableEquipGroupList();
            foreach (var equip in equips)
            {
                // The reported function type decides which concrete client class the 'as' cast
                // targets, so a group's type and its class must agree for the handlers to reach
                // its events. Buff, clear-CD and start-all-CD groups get launch, charge and fire
                // handlers. Only Blink and Invisibility also get cancel, end and effect handlers.
                switch(equip.GetEquipFunctionType())
                {
                    // Example: a self-buff group raises EventOnEquipLaunch, CallbackForEquipLaunch
                    // runs, and each listener's OnEquipLaunch receives this ship, that group and
                    // the launch process. Charge and fire follow the same path through their own
                    // callbacks.
                    case EquipFunctionType.EquipFunctionType_AttachBuf2Self:
                        {
                            (equip as LBEquipGroupAttachBuf2SelfClient).EventOnEquipLaunch += CallbackForEquipLaunch;
                            (equip as LBEquipGroupAttachBuf2SelfClient).EventOnStartCharge+=CallbackForEquipCharge;
                            (equip as LBEquipGroupAttachBuf2SelfClient).EventOnProcessFire += CallbackForEquipFire;
                        }
                        break;
                    // Enemy-target, non-enemy-target and team-member groups are wired the same way
                    // as self-buff groups; only the cast class changes.
                    case EquipFunctionType.EquipFunctionType_AttachBuf2EnemyTarget:
                        {
                            (equip as LBEquipGroupAttachBuf2EnemyTargetClient).EventOnEquipLaunch += CallbackForEquipLaunch;
                            (equip as LBEquipGroupAttachBuf2EnemyTargetClient).EventOnStartCharge += CallbackForEquipCharge;
                            (equip as LBEquipGroupAttachBuf2EnemyTargetClient).EventOnProcessFire += CallbackForEquipFire;
                        }
                        break;
                    case EquipFunctionType.EquipFunctionType_AttachBuf2NoenemyTarget:
                        {
                            (equip as LBEquipGroupAttachBuf2NoenemyTargetClient).EventOnEquipLaunch += CallbackForEquipLaunch;
                            (equip as LBEquipGroupAttachBuf2NoenemyTargetClient).EventOnStartCharge += CallbackForEquipCharge;
                            (equip as LBEquipGroupAttachBuf2NoenemyTargetClient).EventOnProcessFire += CallbackForEquipFire;
                        }
                        break;
                    case EquipFunctionType.EquipFunctionType_AttachBuf2TeamMamber:
                        {
                            (equip as LBEquipGroupAttachBuf2TeamMamberClient).EventOnEquipLaunch += CallbackForEquipLaunch;
                            (equip as LBEquipGroupAttachBuf2TeamMamberClient).EventOnStartCharge += CallbackForEquipCharge;
                            (equip as LBEquipGroupAttachBuf2TeamMamberClient).EventOnProcessFire += CallbackForEquipFire;
                        }
                        break;
                    case EquipFunctionType.EquipFunctionType_AttachBuf2EnemyListAround:
                        {
                            (equip as LBEquipGroupAttachBuf2EnemyListAroundClient).EventOnEquipLaunch += CallbackForEquipLaunch;
                            (equip as LBEquipGroupAttachBuf2EnemyListAroundClient).EventOnStartCharge += CallbackForEquipCharge;
                            (equip as LBEquipGroupAttachBuf2EnemyListAroundClient).EventOnProcessFire += CallbackForEquipFire;
                        }
                        break;
				// Uses the same three handlers as the plain enemy-around case just above; only the
				// concrete class differs.
				case EquipFunctionType.EquipFunctionType_AttachBuf2EnemyListAroundAndClearInvisible: {
						(equip as LBEquipGroupAttachBuf2EnemyListAroundAndClearInvisibleClient).EventOnEquipLaunch += CallbackForEquipLaunch;
						(equip as LBEquipGroupAttachBuf2EnemyListAroundAndClearInvisibleClient).EventOnStartCharge += CallbackForEquipCharge;
						(equip as LBEquipGroupAttachBuf2EnemyListAroundAndClearInvisibleClient).EventOnProcessFire += CallbackForEquipFire;
					}
					break;
                    // Blink exposes three more events than the buff groups: launch cancel, launch
                    // end and process effect. All six are subscribed, so listeners can follow the
                    // whole launch.
                    case EquipFunctionType.EquipFunctionType_Blink:
                        {
                            (equip as LBEquipGroupBlinkClient).EventOnEquipLaunch += CallbackForEquipLaunch;
                            (equip as LBEquipGroupBlinkClient).EventOnStartCharge += CallbackForEquipCharge;
                            (equip as LBEquipGroupBlinkClient).EventOnProcessFire += CallbackForEquipFire;
                            (equip as LBEquipGroupBlinkClient).EventOnLaunchCancel += CallbackForEquipLaunchCancel;
                            (equip as LBEquipGroupBlinkClient).EventOnLaunchEnd += CallbackForEquipLaunchEnd;
                            (equip as LBEquipGroupBlinkClient).EventOnProcessEffect += CallbackForEquipEffect;
                        }
                        break;
                    // Invisibility gets the same six subscriptions as Blink, so these two are the
                    // only weapon types whose cancel, end and effect events reach listeners from
                    // this method.
                    case EquipFunctionType.EquipFunctionType_Invisibility:
                        {
                            (equip as LBEquipGroupInvisibleClient).EventOnEquipLaunch += CallbackForEquipLaunch;
                            (equip as LBEquipGroupInvisibleClient).EventOnStartCharge += CallbackForEquipCharge;
                            (equip as LBEquipGroupInvisibleClient).EventOnProcessFire += CallbackForEquipFire;
                            (equip as LBEquipGroupInvisibleClient).EventOnLaunchCancel += CallbackForEquipLaunchCancel;
                            (equip as LBEquipGroupInvisibleClient).EventOnLaunchEnd += CallbackForEquipLaunchEnd;
                            (equip as LBEquipGroupInvisibleClient).EventOnProcessEffect += CallbackForEquipEffect;
                        }
                        break;
                    // Around-friend and around groups are handled identically, with launch, charge
                    // and fire only.
                    case EquipFunctionType.EquipFunctionType_AttachBuf2AroundFriend:
                        {
                            (equip as LBEquipGroupAttachBuf2AroundFriendClient).EventOnEquipLaunch += CallbackForEquipLaunch;
                            (equip as LBEquipGroupAttachBuf2AroundFriendClient).EventOnStartCharge +=CallbackForEquipCharge;
                            (equip as LBEquipGroupAttachBuf2AroundFriendClient).EventOnProcessFire += CallbackForEquipFire;
                        }
                        break;
                    case EquipFunctionType.EquipFunctionType_AttachBuf2Around:
                        {
                            (equip as LBEquipGroupAttachBuf2AroundClient).EventOnEquipLaunch += CallbackForEquipLaunch;
                            (equip as LBEquipGroupAttachBuf2AroundClient).EventOnStartCharge += CallbackForEquipCharge;
                            (equip as LBEquipGroupAttachBuf2AroundClient).EventOnProcessFire += CallbackForEquipFire;
                        }
                        break;
                    // Clear-CD and start-all-CD groups follow the same three-event pattern as the
                    // buff groups.
                    case  EquipFunctionType.EquipFunctionType_ClearCD4HightSlot:
                        {
                            (equip as LBEquipGroupClearCD4HightSlotClient).EventOnEquipLaunch += CallbackForEquipLaunch;
                            (equip as LBEquipGroupClearCD4HightSlotClient).EventOnStartCharge += CallbackForEquipCharge;
                            (equip as LBEquipGroupClearCD4HightSlotClient).EventOnProcessFire += CallbackForEquipFire;
                        }
                        break;
			case  EquipFunctionType.EquipFunctionType_StartAllWeaponEquipGroupCD:
				{
					(equip as LBEquipGroupStartAllWeaponEquipGroupCDClient).EventOnEquipLaunch += CallbackForEquipLaunch;
					(equip as LBEquipGroupStartAllWeaponEquipGroupCDClient).EventOnStartCharge += CallbackForEquipCharge;
					(equip as LBEquipGroupStartAllWeaponEquipGroupCDClient).EventOnProcessFire += CallbackForEquipFire;
				}
				break;
		// Any function type not listed here is skipped without an error, and that group gets no
		// handlers at all.
		default:break;
                }
            }

            // Always true, so the caller cannot tell from the result whether anything was
            // subscribed.
            return true;
        }

        /// <summary>
        /// Receives a weapon group's EventOnEquipLaunch. Every entry in
        /// m_ownerShip.EventListenerList is treated as an IClientSpaceShipEventListener and told,
        /// in list order, that this ship launched the given group.
        /// </summary>
        protected void CallbackForEquipLaunch(LBEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
            // The listener list is read when the event fires, not at registration, so a listener
            // added after RegEventsForEquipGroups still receives later launches.
            foreach (var commonListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener listener = commonListener as IClientSpaceShipEventListener;
                listener.OnEquipLaunch(m_ownerShip, equip, process);
            }
        }

        /// <summary>
        /// Charge differs from the other callbacks because it takes a StructProcessEquipLaunchBase
        /// instead of an LBSpaceProcessEquipLaunchBase. It passes that value on unchanged to
        /// OnEquipCharge.
        /// </summary>
        protected void CallbackForEquipCharge(LBEquipGroupBase equip, StructProcessEquipLaunchBase process)
        {
            foreach (var commonListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener listener = commonListener as IClientSpaceShipEventListener;
                listener.OnEquipCharge(m_ownerShip, equip, process);
            }
        }

        /// <summary>
        /// Relays EventOnProcessFire to each listener's OnEquipFire with the same ship, group and
        /// process it received.
        /// </summary>
        protected void CallbackForEquipFire(LBEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
            foreach (var commonListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener listener = commonListener as IClientSpaceShipEventListener;
                listener.OnEquipFire(m_ownerShip, equip, process);
            }
        }

        /// <summary>
        /// In the weapon-group registration above, only Blink and Invisibility groups subscribe
        /// this, so from that path it runs for those two types alone.
        /// </summary>
        protected void CallbackForEquipLaunchCancel(LBEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
            foreach (var commonListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener listener = commonListener as IClientSpaceShipEventListener;
                listener.OnEquipLaunchCancel(m_ownerShip, equip, process);
            }
        }

        /// <summary>
        /// Like launch cancel, this is subscribed above only for Blink and Invisibility. It
        /// forwards the end of their launch to every listener.
        /// </summary>
        protected void CallbackForEquipLaunchEnd(LBEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
            foreach (var commonListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener listener = commonListener as IClientSpaceShipEventListener;
                listener.OnEquipLaunchEnd(m_ownerShip, equip, process);
            }
        }

        /// <summary>
        /// The effect name comes from the group's EventOnProcessEffect and is passed through
        /// untouched; nothing here inspects or checks it.
        /// </summary>
        protected void CallbackForEquipEffect(LBEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process, string effectName)
        {
            foreach (var commonListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener listener = commonListener as IClientSpaceShipEventListener;
                // Every listener gets the same name string for one effect event.
                listener.OnEquipEffect(m_ownerShip, equip, process, effectName);
            }
        }

        /// <summary>
        /// Fetches the ship's single tactical equip group and calls the Dispatch method for its
        /// TacticalEquipFunctionType, which attaches that group's own handlers.
        /// </summary>
        protected bool RegEventsForTacticalEquipGroup()
        {
            LBTacticalEquipGroupBase tacticalEquipGroup = m_lbInSpaceWeaponEquip.GetTacticalEquipGroup();
            // A ship with no tactical group is not an error: nothing is subscribed and true is
            // returned.
            if(tacticalEquipGroup == null)
            {
                return true;
            }

            // Each case casts to the client class matching the reported type, so the type and the
            // concrete class must agree for the Dispatch method to receive a usable group.
            switch(tacticalEquipGroup.GetEquipFunctionType())
            {
                // Nearby-death, weapon-equip-launch and weapon-launch buff types each have their
                // own Dispatch method, because each casts to a different client class.
                case TacticalEquipFunctionType.TacticalEquipFunctionType_IncByNeadbyDeadThenAttachBuf:
                    {
                        DispatchEventsForTacticalEquipIncByNearByDead(tacticalEquipGroup as LBTacticalEquipGroupIncBufByNeadbyDeadClient);
                    }
                    break;
                case TacticalEquipFunctionType.TacticalEquipFunctionType_IncBuff2AttachBuffByWeaponEquipLaunch:
                    {
                        DispatchEventsForTacticalEquipIncBuff2AttachBuffByWeaponEquipLaunch(tacticalEquipGroup as LBTacticalEquipGroupIncBufByWeaponEquipLaunchClient);
                    }
                    break;
                case TacticalEquipFunctionType.TacticalEquipFunctionType_IncBuff2AttachBuffByWeaponLaunch:
                    {
                        DispatchEventForTacticalEquipGroupIncBufByWeaponLaunch(tacticalEquipGroup as LBTacticalEquipGroupIncBufByWeaponLaunchClient);
                    }
                    break;
                case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBufAndInvisibleByArmorPercent:
                    {
                        DispatchEventsForTacticalEquipAttachBufAndInvisibleByArmorPercent(tacticalEquipGroup as LBTacticalEquipGroupAttachBufAndInvisibleByArmorPercentClient);
                    }
                    break;
                case TacticalEquipFunctionType.TacticalEquipFunctionType_InvisibleAndCleanPlasmaCDAndAttachBufByArmorPercent:
                    {
                        DispatchEventsForTacticalEquipInvisibleAndCleanPlasmaCDAndAttachBufByArmorPercent(tacticalEquipGroup as LBTacticalEquipGroupInvisibleAndCleanPlasmaCDAndAttachBufByArmorPercentClient);
                    }
                    break;
                case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBuff2SelfByAttackCritical:
                    {
                        DispatchEventForAttackBuff2SelfByCritical(tacticalEquipGroup as LBTacticalEquipGroupAttachBufByCriticalClient);
                    }
                    break;
                case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBuffByNotBeHitForAWhile:
                    {
                        DispatchEventForTacticalAttachBuffByNotBeHitForAWhile(tacticalEquipGroup as LBTacticalEquipGroupAttachBuffByNotBeHitForAWhileClient);
                    }
                    break;
                case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBufByKillingHit:
                    {
                        DispatchEventForTacticalEquipAttachBufByKillingHit(tacticalEquipGroup as LBTacticalEquipGroupAttachBuffByKillingHitClient);
                    }
                    break;
                case TacticalEquipFunctionType.TacticalEquipFunctionType_AddShiledExBufByCostEnergy:
                    {
                        DispatchEventForTacticalAddShiledExBufByCostEnergy(tacticalEquipGroup as LBTacticalEquipGroupAttachShieldExBufByCostEnergyClient);
                    }
                    break;
                // These eight provider types share one dispatch because it takes their common base
                // class LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase. Example: a group
                // reporting ProvideFinalexBySelfSpeed falls through these labels to the call
                // below, and so does one reporting ProvideFinalexByTargetSpeed.
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexByTargetDitance:
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexBySelfEnergy:
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalExBySelfSpeed:
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexBySelfShield:
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexBySpeedOverload:
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexBySpeedOverPercent:
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexByLocalTargetCount:
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexByTargetSpeed:
                    {
                        // The cast here targets the shared base, so any of the eight concrete
                        // provider classes is accepted.
                        DispatchEventsForTacticalEquipGlobalDynamicPropertiesProvider(tacticalEquipGroup as LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase);
                    }
                    break;
                case TacticalEquipFunctionType.TacticalEquipFunctionType_RecoverySuperEnergyByKillingHit:
                    {
                        DispatchEventsForTacticalEquipRecoverySuperEnergyByKillingHit(tacticalEquipGroup as LBTacticalEquipGroupRecoverySuperEnergyByKillingHitClient);
                    }
                    break;
                case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBufBySupperEnergyFull:
                    {
                        DispatchEventsForTacticalEquipAttachBufBySupperEnergyFull(tacticalEquipGroup as LBTacticalEquipGroupAttachBufBySupperEnergyFullClient);
                    }
                    break;
                case TacticalEquipFunctionType.TacticalEquipFunctionType_IncBufRecovryShieldOnDetachByWeaponEquipLaunch:
                    {
                        DispatchEventForTacticalEquipRecoveryShield(tacticalEquipGroup as LBTacticalEquipGroupIncBufRecoveryShieldOnDetachByWeaponEquipLaunchClient);
                    }
                    break;
                case TacticalEquipFunctionType.TacticalEquipFunctionType_IncBufRecoveryEnergyOnNextMakeDamageByWeaponEquipLaunch:
                    {
                        DispatchEventForTacticalEquipIncBufRecovergyEnergyByMakeDamage(tacticalEquipGroup as LBTacticalEquipGroupIncBufRecoveryEnergyOnNextMakeDamageByWeaponEquipLaunchClient);
                    }
                    break;
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ReduceCDByKillingHit:
                    {
                        DispatchEventForTacticalEquipGroupReduceCDByKillingHit(tacticalEquipGroup as LBTacticalEquipGroupReduceCDByKillingHitClient);
                    }
                    break;
                case TacticalEquipFunctionType.TacticalEquipFunctionType_AddShiledAndBuffByArmor:
                    {
                        DispatchEventForTacticalAddShiledAndBuffByArmor(tacticalEquipGroup as LBTacticalEquipGroupRecoveryShieldAndAttachBuffByArmorClient);
                    }
                    break;
                case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBufByEnergyPercent:
                    {
                        DispatchEventForTacticalEquip_AttachBufByEnergyPercent(tacticalEquipGroup as LBTacticalEquipGroupAttachBuf2SelfByEnergyPercentClient);
                    }
                    break;
                case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBuf2SelfByEnergyAndShieldPercent:
                    {
                        DispatchEventForTacticalEquip_AttachBuf2SelfByEnergyAndShieldPercent(tacticalEquipGroup as LBTacticalEquipGroupAttachBuf2SelfByEnergyAndShieldPercentClient);
                    }
                    break;
                case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBufByShieldPercent:
                    {
                        DispatchEventForTacticalEquip_AttachBufByShieldPercent(tacticalEquipGroup as LBTacticalEquipGroupAttachBuf2SelfByShieldPercentClient);
                    }
                    break;
                case TacticalEquipFunctionType.TacticalEquipFunctionType_KeepingInvisibleForWeaponLaunch:
                    {
                        DispatchEventForTacticalEquip_KeepingInvisibleForWeaponLaunch(tacticalEquipGroup as LBTacticalEquipGroupKeepingInvisibleForWeaponLaunchClient);
                    }
                    break;
                // Target shield percent gets its own case instead of joining the provider group
                // above. Its dispatch is the one at the end of this file.
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexByTargetShieldPercent:
                    {
                        DispatchEventForTacticalEquip_PropertiesProviderByTargetShieldPercent(tacticalEquipGroup as LBTacticalEquipGroupPropertiesProviderByTargetShieldPercent);
                    }
                    break;
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ReduceCDByWeaponEquipLaunch:
                    {
                        DispatchEventForTacticalEquipGroupReduceCDByWeaponEquipLaunch(tacticalEquipGroup as LBTacticalEquipGroupReduceCDByWeaponEquipLaunchClient);
                    }
                    break;
                case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBuf2SelfByDodge:
                    {
                        DispatchEventForTacticalEquipAttachBuf2SelfByDodge(tacticalEquipGroup as LBTacticalEquipGroupAttachBuf2SelfByDodgeClient);
                    }
                    break;
                case TacticalEquipFunctionType.TacticalEquipFunctionType_IncBufRecovryShieldOnDetachByShieldRepairEquipLaunch:
                    {
                        DispatchEventForTacticalEquipIncBufRecoveryShieldByShiledRepairEquip(tacticalEquipGroup as LBTacticalEquipGroupIncBufRecoveryShiledOnDetachByShiledRepairEquiplaunchClient);
                    }
                    break;
                case TacticalEquipFunctionType.TacticalEquipFunctionType_RecoveryShipEnergyByKillingHit:
                    {
                        DispatchEventsForTacticalEquipRecoveryEnergyByKillingHit(tacticalEquipGroup as LBTacticalEquipGroupRecoveryEnergyByKillingHitClient);
                    }
                    break;
            }
            // With no default case, a tactical type not listed gets no handlers, and the result is
            // still true.
            return true;
        }

        /// <summary>
        /// Attaches one handler to a target-shield-percent provider's activation event and returns
        /// true unconditionally.
        /// </summary>
        protected bool DispatchEventForTacticalEquip_PropertiesProviderByTargetShieldPercent(LBTacticalEquipGroupPropertiesProviderByTargetShieldPercent equip)
        {
            // Each call adds the handler again, so a second call would run the activation callback
            // twice per activation.
            equip.EventOnTacticalEquipGlobalDynamicPropertiesProviderActivate += CallbackForTacticalEquipPropertyProviderByTargetShieldPercent_Active;
            return true;
        }

        #endregion
    }
}
