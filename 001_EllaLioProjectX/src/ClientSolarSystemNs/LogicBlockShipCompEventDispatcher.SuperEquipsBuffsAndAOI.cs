/*
 * Connects events from a ship's super-equipment groups, its buff container, its drop-box pickup
 * logic and its view-area tracker to handlers. Each handler relays the event to every entry in
 * m_ownerShip.EventListenerList, in list order, after casting the entry to
 * IClientSpaceShipEventListener. The Dispatch methods subscribe one equipment group each, and the
 * Reg methods subscribe m_lbBuffContainer, m_lbPickDropBox and m_lbAOI. Those fields and
 * m_ownerShip must be set before the subscribing methods run. Each subscription uses +=, so
 * calling a subscribing method twice on the same source attaches its handlers twice, and listeners
 * then get every event twice.
 */
using System;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public partial class LogicBlockShipCompEventDispatcher
    {
        #region EquipEventDispatchers

        /// <summary>
        /// Subscribes the six lifecycle events (launch, charge, fire, effect, launch end, cancel)
        /// to the shared generic handlers. Most group kinds below follow this pattern with fewer or
        /// extra events.
        /// </summary>
        protected void DispatchEventsForSuperEquiChannelMakeDamageAndAttachBuf(LBSuperEquipGroupChannelClient equipGroup)
        {
            equipGroup.EventOnEquipLaunch += CallbackForSuperEquipLaunch;
            equipGroup.EventOnStartCharge += CallbackForSuperEquipCharge;
            equipGroup.EventOnProcessFire += CallbackForSuperEquipFire;
            equipGroup.EventOnProcessEffect += CallbackForSuperEquipEffect;
            equipGroup.EventOnLaunchEnd += CallbackForSuperEquipLaunchEnd;
            equipGroup.EventOnLaunchCancel += CallbackForSuperEquipLaunchCancel;
        }

        protected void DispatchEventsForSuperEquipTranslateEnergyFromDamageOfTarget(LBSuperEquipGroupTranslateEnergyFromDamageOfTargetClient equipGroup)
        {
            equipGroup.EventOnEquipLaunch += CallbackForSuperEquipLaunch;
            equipGroup.EventOnStartCharge += CallbackForSuperEquipCharge;
            equipGroup.EventOnProcessFire += CallbackForSuperEquipFire;
            equipGroup.EventOnProcessEffect += CallbackForSuperEquipEffect;
            equipGroup.EventOnLaunchEnd += CallbackForSuperEquipLaunchEnd;
            equipGroup.EventOnLaunchCancel += CallbackForSuperEquipLaunchCancel;
        }

        /// <summary>
        /// Uses the same six lifecycle subscriptions as the channel group and adds the
        /// energy-recovery event. Its handler passes the launch process on to listeners as the
        /// periodic-damage process type.
        /// </summary>
        protected void DispatchEventsForSuperEquipPeriodicDamageAndRecoveryEnergy(LBSuperEquipGroupPeriodicMakeDamageAndAddEnergyClient equipGroup)
        {
            equipGroup.EventOnEquipLaunch += CallbackForSuperEquipLaunch;
            equipGroup.EventOnStartCharge += CallbackForSuperEquipCharge;
            equipGroup.EventOnProcessFire += CallbackForSuperEquipFire;
            equipGroup.EventOnProcessEffect += CallbackForSuperEquipEffect;
            equipGroup.EventOnLaunchEnd += CallbackForSuperEquipLaunchEnd;
            equipGroup.EventOnLaunchCancel += CallbackForSuperEquipLaunchCancel;
            equipGroup.EventOnRecovergyEnergy += CalbackForSuperEquipRecoverEnergy;
        }

        /// <summary>
        /// Subscribes only launch, charge, fire and cancel. Listeners therefore never get
        /// OnSuperEquipEffect or OnSuperEquipLaunchEnd from this group kind.
        /// </summary>
        protected void DispatchEventsForSuperEquipAddEnergyAndAttachBuf(LBSuperEquipGroupAddEnergyAndAttachBufClient equipGroup)
        {
            equipGroup.EventOnEquipLaunch += CallbackForSuperEquipLaunch;
            equipGroup.EventOnStartCharge += CallbackForSuperEquipCharge;
            equipGroup.EventOnProcessFire += CallbackForSuperEquipFire;
            equipGroup.EventOnLaunchCancel += CallbackForSuperEquipLaunchCancel;
        }

        /// <summary>
        /// Uses the same four subscriptions as the add-energy group: no effect or launch-end events
        /// reach listeners.
        /// </summary>
        protected void DispatchEventForSuperEquipShipShield2ShieldExAndAttachBuff2Self(LBSuperEquipGroupShipShield2ExtraShieldAndAttachBuff2SelfClient equipGroup)
        {
            equipGroup.EventOnEquipLaunch += CallbackForSuperEquipLaunch;
            equipGroup.EventOnStartCharge += CallbackForSuperEquipCharge;
            equipGroup.EventOnProcessFire += CallbackForSuperEquipFire;
            equipGroup.EventOnLaunchCancel += CallbackForSuperEquipLaunchCancel;
        }

        /// <summary>
        /// This group exposes differently named events. Fire goes to the AOE handler, which passes
        /// a StructProcessSuperEquipAoeLaunch instead of a launch process. Charge goes to the
        /// shared charge handler.
        /// </summary>
        protected void DispatchEventsForSuperEquipAoeAndAttachBuf(LBSuperEquipGroupAoeAndAttachBufClient equipGroup)
        {
            equipGroup.EventOnSuperEquipFire += CallbackForSuperEquipAoeAndAttachBuf_ProcessFire;
            equipGroup.EventOnSuperEquipStartCharge += CallbackForSuperEquipCharge;
        }

        /// <summary>
        /// Only the fire event is subscribed, so listeners see no launch, charge, end or cancel
        /// notifications for this group kind.
        /// </summary>
        protected void DispatchEventsForSuperEquipClearCDAndAttachBuff2Self(LBSuperEquipGroupClearCDAndAttachBuffClient equipGroup)
        {
            equipGroup.EventOnProcessFire += CallbackForSuperEquipFire;
        }

        /// <summary>
        /// Only the AOE fire event is forwarded, and it arrives at listeners as
        /// OnAoeSuperEquipProcessFire.
        /// </summary>
        protected void DispatchEventsForSuperEquipDamageRebound(LBSuperEquipGroupDamageReboundClient equipGroup)
        {
            equipGroup.EventOnProcessFireForAoe += CallbackForSuperEquipDamageRebound_ProcessFireForAoe;
        }

        /// <summary>
        /// The blink-phase events map one-to-one onto the generic lifecycle handlers, and the AOE
        /// fire goes to a separate handler. One launch of this group can therefore produce both
        /// OnSuperEquipFire and OnAoeSuperEquipProcessFire on every listener.
        /// </summary>
        protected void DispatchEventsForSuperEquipBlinkAndAoeAttacBuf2Self(LBSuperEquipGroupBlinkAndAoeAttachBuf2TargetClient equipGroup)
        {
            equipGroup.EventOnEquipLaunchForBlink += CallbackForSuperEquipLaunch;
            equipGroup.EventOnStartChargeForBlink += CallbackForSuperEquipCharge;
            equipGroup.EventOnProcessFireForBlink += CallbackForSuperEquipFire;
            equipGroup.EventOnProcessEffectForBlink += CallbackForSuperEquipEffect;
            equipGroup.EventOnLaunchEndForBlink += CallbackForSuperEquipLaunchEnd;
            equipGroup.EventOnLaunchCancelForBlink += CallbackForSuperEquipLaunchCancel;
            equipGroup.EventOnProcessFireForAoe += CallbackForSuperEquipBlinkAndAoeAttachBuf_ProcessFire;
        }

        /// <summary>
        /// Subscribes launch, charge, fire and launch end. Cancel and effect events from this group
        /// are not forwarded.
        /// </summary>
        protected void DispatchEventsForSuperEquipAntiJumpingForceShield(LBSuperEquipGroupAntiJumpingForceShieldAndAttachBufClient equipGroup)
        {
            equipGroup.EventOnEquipLaunch += CallbackForSuperEquipLaunch;
            equipGroup.EventOnStartCharge += CallbackForSuperEquipCharge;
            equipGroup.EventOnProcessFire += CallbackForSuperEquipFire;
            equipGroup.EventOnLaunchEnd += CallbackForSuperEquipLaunchEnd;
        }

        /// <summary>
        /// Uses the same four subscriptions as the anti-jumping shield group: launch, charge, fire
        /// and launch end.
        /// </summary>
        protected void DispatchEventsForSuperEquipTransformToTeleportTunnel(LBSuperEquipGroupFlagShipTeleportTunnelClient equipGroup)
        {
            equipGroup.EventOnEquipLaunch += CallbackForSuperEquipLaunch;
            equipGroup.EventOnStartCharge += CallbackForSuperEquipCharge;
            equipGroup.EventOnProcessFire += CallbackForSuperEquipFire;
            equipGroup.EventOnLaunchEnd += CallbackForSuperEquipLaunchEnd;
        }

        #endregion EquipEventDispatchers

        #region EquipCallbacks

        /// <summary>
        /// Forwards the AOE launch data unchanged. The AOE-and-buff and damage-rebound handlers
        /// below make the identical call, so listeners can tell the group kinds apart only through
        /// the equipGroup argument.
        /// </summary>
        protected void CallbackForSuperEquipBlinkAndAoeAttachBuf_ProcessFire(
            LBSuperEquipGroupBase equipGroup,
            StructProcessSuperEquipAoeLaunch launchProcess)
        {
            // 触发事件
            foreach (IClientSpaceObjectEventListener lsn in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = lsn as IClientSpaceShipEventListener;

                shipListener.OnAoeSuperEquipProcessFire(m_ownerShip, equipGroup, launchProcess);
            }
        }

        /// <summary>
        /// The 'as' cast yields null when the process is not an
        /// LBSpaceProcessEquipPeriodicDamageLaunch. In that case listeners receive null as the
        /// process argument.
        /// </summary>
        protected void CalbackForSuperEquipRecoverEnergy(LBSuperEquipGroupBase equipGroup, LBSpaceProcessEquipLaunchBase process)
        {
            // 触发事件
            foreach (IClientSpaceObjectEventListener lsn in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = lsn as IClientSpaceShipEventListener;
                // Both the owner ship and the group are passed along, so one listener can serve
                // several ships.
                shipListener.OnSuperEquipRecoveryEnergy(m_ownerShip,  equipGroup, process as LBSpaceProcessEquipPeriodicDamageLaunch);
            }
        }

        /// <summary>
        /// Subscribed only by the AOE-and-buff group. Its fire event is relayed the same way as the
        /// blink AOE fire.
        /// </summary>
        protected void CallbackForSuperEquipAoeAndAttachBuf_ProcessFire(
            LBSuperEquipGroupBase equipGroup,
            StructProcessSuperEquipAoeLaunch launchProcess)
        {
            // 触发事件
            foreach (IClientSpaceObjectEventListener lsn in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = lsn as IClientSpaceShipEventListener;

                shipListener.OnAoeSuperEquipProcessFire(m_ownerShip, equipGroup, launchProcess);
            }
        }

        /// <summary>
        /// Subscribed only by the damage-rebound group's AOE fire event.
        /// </summary>
        protected void CallbackForSuperEquipDamageRebound_ProcessFireForAoe(
            LBSuperEquipGroupBase equipGroup, 
            StructProcessSuperEquipAoeLaunch launchProcess)

        {
            // 触发事件
            foreach (IClientSpaceObjectEventListener lsn in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = lsn as IClientSpaceShipEventListener;
                
                shipListener.OnAoeSuperEquipProcessFire(m_ownerShip, equipGroup, launchProcess);
            }
        }

        /// <summary>
        /// This handler and the next five are shared by every group kind subscribed above. Each
        /// forwards the sender group and its launch process to the matching listener method, with
        /// m_ownerShip as the first argument.
        /// </summary>
        protected void CallbackForSuperEquipLaunch(LBSuperEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
            // 触发事件
            foreach (IClientSpaceObjectEventListener lsn in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = lsn as IClientSpaceShipEventListener;
                shipListener.OnSuperEquipLaunch(m_ownerShip, equip, process);
            }
        }

        /// <summary>
        /// Also receives the AOE-and-buff group's differently named start-charge event.
        /// </summary>
        protected void CallbackForSuperEquipCharge(LBSuperEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
            // 触发事件
            foreach (IClientSpaceObjectEventListener lsn in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = lsn as IClientSpaceShipEventListener;
                shipListener.OnSuperEquipCharge(m_ownerShip, equip, process);
            }
        }

        /// <summary>
        /// The only handler subscribed by the clear-CD group.
        /// </summary>
        protected void CallbackForSuperEquipFire(LBSuperEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
            // 触发事件
            foreach (IClientSpaceObjectEventListener lsn in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = lsn as IClientSpaceShipEventListener;
                shipListener.OnSuperEquipFire(m_ownerShip, equip, process);
            }
        }

        /// <summary>
        /// Not reached by the anti-jumping shield, teleport tunnel, AOE, clear-CD or damage-rebound
        /// groups, which do not subscribe a cancel event here.
        /// </summary>
        protected void CallbackForSuperEquipLaunchCancel(LBSuperEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
            // 触发事件
            foreach (IClientSpaceObjectEventListener lsn in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = lsn as IClientSpaceShipEventListener;
                shipListener.OnSuperEquipCancel(m_ownerShip, equip, process);
            }
        }

        /// <summary>
        /// Reached only from the groups that subscribe a launch-end event: the channel,
        /// translate-energy, periodic-damage, blink, anti-jumping shield and teleport tunnel
        /// groups.
        /// </summary>
        protected void CallbackForSuperEquipLaunchEnd(LBSuperEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
            foreach (IClientSpaceObjectEventListener lsn in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = lsn as IClientSpaceShipEventListener;
                shipListener.OnSuperEquipLaunchEnd(m_ownerShip, equip, process);
            }
        }

        /// <summary>
        /// effectName is passed through as received. This handler adds no checks or mapping of its
        /// own.
        /// </summary>
        protected void CallbackForSuperEquipEffect(
            LBSuperEquipGroupBase equip,
            LBSpaceProcessEquipLaunchBase process,
            string effectName)
        {
            // 触发事件
            foreach (IClientSpaceObjectEventListener lsn in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = lsn as IClientSpaceShipEventListener;
                shipListener.OnSuperEquipEffect(m_ownerShip, equip, process, effectName);
            }
        }

        #endregion EquipCallbacks

        #region data-buf-event-dispatch

        /// <summary>
        /// Attaches three buff events without checking m_lbBuffContainer for null, and returns true
        /// in every case.
        /// </summary>
        protected bool RegEventsForBuffContainer()
        {
            m_lbBuffContainer.EventOnAttachBuf += CallbackForAttachBuf;
            m_lbBuffContainer.EventOnDetachBuf += CallbackFroDetachBuf;
            m_lbBuffContainer.EventOnAttachBufFromWormhole += CallbackForAttachBufFromWormhole;
            return true;
        }

        /// <summary>
        /// bufSource is forwarded as received, so listeners see whatever the buff container
        /// reported as the source.
        /// </summary>
        protected void CallbackForAttachBuf(LBBufBase buf, ILBBufSource bufSource)
        {
            // 触发事件
            foreach (IClientSpaceObjectEventListener lsn in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = lsn as IClientSpaceShipEventListener;
                shipListener.OnShipBuffAttached(m_ownerShip, buf, bufSource);
            }
        }

        /// <summary>
        /// Detach carries no source, so listeners get only the ship and the buff.
        /// </summary>
        protected void CallbackFroDetachBuf(LBBufBase buf)
        {
            foreach (IClientSpaceObjectEventListener lsn in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = lsn as IClientSpaceShipEventListener;
                shipListener.OnShipBuffDetached(m_ownerShip, buf);
            }
        }

        /// <summary>
        /// isContinueBuf is passed through unchanged to OnShipBuffAttachedFromWormhole.
        /// </summary>
        protected void CallbackForAttachBufFromWormhole(LBBufBase buf, bool isContinueBuf)
        {
            foreach (IClientSpaceObjectEventListener lsn in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = lsn as IClientSpaceShipEventListener;
                shipListener.OnShipBuffAttachedFromWormhole(m_ownerShip, buf, isContinueBuf);
            }
        }

        #endregion data-buf-event-dispatch

        #region dropbox and item

        /// <summary>
        /// Subscribes only when m_lbPickDropBox exists, yet returns true either way. A caller
        /// cannot tell from the result whether the pickup events were attached.
        /// </summary>
        protected bool RegEventsForPickDropBox()
        {
            if (m_lbPickDropBox != null)
            {
                m_lbPickDropBox.EventOnPickDropBoxStart += CallbackForPickDropBoxStart;
                m_lbPickDropBox.EventOnPickDropBoxEnd += CallbackForPickDropBoxEnd;
            }
            return true;
        }

        /// <summary>
        /// The time value from the pickup start event reaches listeners unchanged.
        /// </summary>
        protected void CallbackForPickDropBoxStart(ILBSpaceDropBox dropBox, float time)
        {
            // 触发事件
            foreach (IClientSpaceObjectEventListener lsn in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = lsn as IClientSpaceShipEventListener;
                shipListener.OnPickDropBoxStart(m_ownerShip, dropBox, time);
            }
        }

        /// <summary>
        /// The same List instance goes to every listener, so a change one listener makes to
        /// itemList is visible to the listeners after it.
        /// </summary>
        protected void CallbackForPickDropBoxEnd(ILBSpaceDropBox dropBox, System.Collections.Generic.List<ShipStoreItemInfo> itemList)
        {
            // 触发事件
            foreach (IClientSpaceObjectEventListener lsn in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = lsn as IClientSpaceShipEventListener;
                shipListener.OnPickDropBoxEnd(m_ownerShip, dropBox, itemList);
            }
        }

        #endregion dropbox and item

        #region AOI-EventDispatch

        /// <summary>
        /// Attaches the four view-area events to m_lbAOI and returns true in every case.
        /// </summary>
        protected bool RegEventsForAOI()
        {
            m_lbAOI.EventOnTargetEnterView += CallbackForTargetEnterView;
            m_lbAOI.EventOnTargetLeaveView += CallbackForTargetLeaveView;
            m_lbAOI.EventOnDropBoxEnterView += CallbackForDropBoxEnterView;
            m_lbAOI.EventOnDropBoxLeaveView += CallbackForDropBoxLeaveView;
            return true;
        }

        /// <summary>
        /// Unlike most relays here, OnEnterView and OnLeaveView take only the target and not the
        /// owner ship.
        /// </summary>
        protected void CallbackForTargetEnterView(ILBSpaceTarget target)
        {
            foreach (IClientSpaceObjectEventListener lsn in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = lsn as IClientSpaceShipEventListener;
                shipListener.OnEnterView(target);
            }
        }

        protected void CallbackForTargetLeaveView(ILBSpaceTarget target)
        {
            foreach (IClientSpaceObjectEventListener lsn in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = lsn as IClientSpaceShipEventListener;
                shipListener.OnLeaveView(target);
            }
        }

        /// <summary>
        /// Passes the owner ship along with the drop box entering view.
        /// </summary>
        protected void CallbackForDropBoxEnterView(ILBSpaceDropBox dropBox)
        {
            foreach (IClientSpaceObjectEventListener lsn in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener shipListener = lsn as IClientSpaceShipEventListener;
                shipListener.OnDropBoxEnterView(m_ownerShip, dropBox);
            }
        }


        #endregion AOI-EventDispatch
    }
}
