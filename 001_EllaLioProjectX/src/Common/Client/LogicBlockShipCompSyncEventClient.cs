/*
 * Applies server-sent state changes to one ship on the client, routing each piece to the client
 * logic block that owns that concern. PostInitialize looks up the owner ship's client components
 * once and keeps them in fields, so it has to run before any sync batch arrives. OnServerSyncEvent
 * handles one batch in a fixed order: the hit list first, then the flag bits, then each typed
 * event in list order, sending each to fire control, weapon equip, drone fire control, the buf
 * container, the basic context or a player, NPC or flag-ship component. After a batch,
 * PostServerSyncEvent notifies any subscribers.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
	/// <summary>
	/// Adds no state of its own beyond the cached component references and one notification event;
	/// everything else comes from the base class, including m_ownerShip.
	/// </summary>
	public class LogicBlockShipCompSyncEventClient : LogicBlockShipCompSyncEventBase
	{
		/// <summary>
		/// Receives hits, shield-broken, death, DoT/HoT and NPC animation updates. It is null if
		/// the owner's basic context is not the client type, because PostInitialize uses an "as"
		/// cast.
		/// </summary>
		protected LogicBlockShipCompInSpaceBasicCtxClient m_lbInSpaceBasicCtx;

		/// <summary>
		/// Receives equip end events, reload, cooldown reset, energy and ammo-percent updates. It
		/// is null when the owner's component is not the client type.
		/// </summary>
		protected LogicBlockShipCompInSpaceWeaponEquipClient m_lbWeaponEquip;

		/// <summary>
		/// Receives fight enter/leave, target lock, kill notices and all weapon and equip launch
		/// events. It is null when the owner's component is not the client type.
		/// </summary>
		protected LogicBlockShipCompFireControllClient m_lbFireControll;

		/// <summary>
		/// Used by only one case, the drone defender missile pre-calculation event.
		/// </summary>
		protected LogicBlockShipCompDroneFireControllClient m_lbDroneFireControll;

		/// <summary>
		/// Receives buf attach and detach events. It is resolved the same way as the other cached
		/// fields.
		/// </summary>
		private LogicBlockShipCompBufContainerClient m_lbBufContainer;

		/// <summary>
		/// Raised only by PostServerSyncEvent, never from inside OnServerSyncEvent, so subscribers
		/// see a batch only after all of it has been applied.
		/// </summary>
		public event Action EventOnPostServerSyncEvent;

		public LogicBlockShipCompSyncEventClient()
		{
		}

		/// <summary>
		/// Caches the client-side components from the owner ship. It always returns true, even when
		/// a cast fails and leaves a field null; a null field is only noticed later, when an event
		/// for that component arrives.
		/// </summary>
		public override bool PostInitialize()
		{
			this.m_lbInSpaceBasicCtx = (this.m_ownerShip.GetLBBasicCtx() as LogicBlockShipCompInSpaceBasicCtxClient);
			this.m_lbWeaponEquip = (this.m_ownerShip.GetLBInSpaceWeaponEquip() as LogicBlockShipCompInSpaceWeaponEquipClient);
			this.m_lbFireControll = (this.m_ownerShip.GetLBFireControll() as LogicBlockShipCompFireControllClient);
			this.m_lbDroneFireControll = (this.m_ownerShip.GetLBDroneFireControll() as LogicBlockShipCompDroneFireControllClient);
			this.m_lbBufContainer = (this.m_ownerShip.GetLBBufContainer() as LogicBlockShipCompBufContainerClient);
			return true;
		}

		/// <summary>
		/// Handles one server batch stamped with eventTime. The stamp is used only to turn absolute
		/// end times into durations, as in the drop box case. Events are applied strictly in list
		/// order, so a batch holding AttachBuf then DetachBuf for the same instance ends with the
		/// buf removed. Types that no case matches fall through the switch and are ignored.
		/// </summary>
		public void OnServerSyncEvent(uint eventTime, SyncEventFlag eventFlag, List<LBSyncEventOnHitInfo> onHitList, List<LBSyncEvent> eventList)
		{
			// Skips the call when the list is null or empty, so the basic context only ever gets a
			// list with at least one hit. Hits are applied before the flags, so the damage lands
			// before a ShieldBroken or Dead flag in the same batch.
			if (onHitList != null && onHitList.Count != 0)
			{
				this.m_lbInSpaceBasicCtx.OnSyncEventOnHitList(onHitList);
			}
			// The flags are independent bits and each is tested on its own, so one batch can carry
			// several. For example, ShieldBroken together with Dead fires both handlers, shield
			// first.
			if ((eventFlag & SyncEventFlag.ShieldBroken) != 0)
			{
				this.m_lbInSpaceBasicCtx.OnSyncEventSheldBroken();
			}
			if ((eventFlag & SyncEventFlag.Dead) != 0)
			{
				this.m_lbInSpaceBasicCtx.OnSyncEventDead();
			}
			// If both EnterFight and LeaveFight are set, enter runs before leave, so fire control
			// ends up out of fight.
			if ((eventFlag & SyncEventFlag.EnterFight) != 0)
			{
				this.m_lbFireControll.OnSyncEventEnterFight();
			}
			if ((eventFlag & SyncEventFlag.LeaveFight) != 0)
			{
				this.m_lbFireControll.OnSyncEventLeaveFight();
			}
			// eventList is read with no null check, unlike onHitList. An empty list still applies
			// the hits and flags above.
			foreach (LBSyncEvent syncEvent in eventList)
			{
				switch (syncEvent.m_type)
				{
				case LBSyncEventType.LockTarget:
				{
					LBSyncEventLockTarget lBSyncEventLockTarget = syncEvent as LBSyncEventLockTarget;
					// Looks up the locked object in the local space context. The server may name
					// an object this client has not loaded or has already removed.
					ILBSpaceTarget destTarget = this.m_ownerShip.GetSpaceCtx().GetSpaceTargetById(lBSyncEventLockTarget.m_destObjectId);
					// A target the client knows is passed on as a lock. An unknown one clears the
					// current lock, so the client never keeps a stale lock pointing at a missing
					// object.
					if (destTarget != null)
					{
						this.m_lbFireControll.OnSyncEventLockTarget(lBSyncEventLockTarget);
					}
					else
					{
						this.m_lbFireControll.ClearLockTarget();
					}
					break;
				}
				// Every weapon and drone launch type shares one fire-control entry point and
				// passes the base event, so fire control must tell the subtypes apart by itself.
				case LBSyncEventType.NormalAttackLaunch:
				case LBSyncEventType.RailgunLaunch:
				case LBSyncEventType.PlasmaLaunch:
				case LBSyncEventType.SuperPlasmaLaunch:
				case LBSyncEventType.CannonLaunch:
				case LBSyncEventType.SuperRailgunLaunch:
				case LBSyncEventType.MissileLaunch:
				case LBSyncEventType.SuperMissileLaunch:
				case LBSyncEventType.LaserLaunch:
				case LBSyncEventType.SuperLaserLaunch:
				case LBSyncEventType.DroneFighterLaunch:
				case LBSyncEventType.SuperDroneFighterLaunch:
				case LBSyncEventType.DroneDefenderLaunch:
				case LBSyncEventType.DroneSniperLaunch:
					this.m_lbFireControll.OnSyncEventWeaponLaunch(syncEvent);
					break;
				// Equip launch types, including SuperEquipDurationEnd, go through the same
				// fire-control entry point as launches. The end events for channel, periodic
				// damage, blink and invisible go to weapon equip instead.
				case LBSyncEventType.EquipAttachBufLaunch:
				case LBSyncEventType.EquipBlinkLaunch:
				case LBSyncEventType.EquipInvisibleLaunch:
				case LBSyncEventType.SuperEquipAttachBufLaunch:
				case LBSyncEventType.SuperEquipAntiJumpingForceShieldLaunch:
				case LBSyncEventType.SuperEquipTransformToTeleportTunnelLaunch:
				case LBSyncEventType.SuperEquipShield2ExtraShieldAndAttachBufLaunch:
				case LBSyncEventType.SuperEquipDurationEnd:
				case LBSyncEventType.SuperEquipAoeLaunch:
				case LBSyncEventType.SuperEquipChannelLaunch:
				case LBSyncEventType.SuperEquipPeriodicDamageLaunch:
					this.m_lbFireControll.OnSyncEventEquipLaunch(syncEvent);
					break;
				// Cases from here on cast the event to its concrete class with "as". A mismatch
				// between m_type and the actual class would pass null to the handler.
				case LBSyncEventType.SuperEquipChannelEnd:
				{
					LBSynEventEquipChannelEnd evt = syncEvent as LBSynEventEquipChannelEnd;
					this.m_lbWeaponEquip.OnSyncEventSuperEquipChannelEnd(evt);
					break;
				}
				case LBSyncEventType.SuperEquipPeriodicDamageEnd:
				{
					LBSyncEventEquipPeriodicDamageEnd evt = syncEvent as LBSyncEventEquipPeriodicDamageEnd;
					this.m_lbWeaponEquip.OnSyncEventSuperEquipPeriodicDamageEnd(evt);
					break;
				}
				case LBSyncEventType.EquipBlinkEnd:
				{
					LBSynEventEquipBlinkEnd evt = syncEvent as LBSynEventEquipBlinkEnd;
					this.m_lbWeaponEquip.OnSynEventEquipBlinkEnd(evt);
					break;
				}
				case LBSyncEventType.EquipInvisibleEnd:
				{
					LBSynEventEquipInvisibleEnd evt = syncEvent as LBSynEventEquipInvisibleEnd;
					this.m_lbWeaponEquip.OnSynEventEquipInvisibleEnd(evt);
					break;
				}
				case LBSyncEventType.TacticalEquipEffectTime:
				{
					LBSyncEventTacticalEquipEffectTime evt = syncEvent as LBSyncEventTacticalEquipEffectTime;
					this.m_lbWeaponEquip.OnSyncEventTacticalEquipTimeInfo(evt);
					break;
				}
				case LBSyncEventType.DroneDestoryedByDefender:
				{
					LBSyncEventDroneDestoryedByDefender evt = syncEvent as LBSyncEventDroneDestoryedByDefender;
					this.m_lbWeaponEquip.OnSyncEventDroneDestoryedByDefender(evt);
					break;
				}
				case LBSyncEventType.DroneDefenderPreCalcAttackMissile:
				{
					LBSyncEventDroneDefenderPreCalcAttackMissile evt = syncEvent as LBSyncEventDroneDefenderPreCalcAttackMissile;
					this.m_lbDroneFireControll.OnSyncEventDroneDefenderPreCalcAttackMissile(evt);
					break;
				}
				// Reload start and end are separate events, and the weapon equip block pairs them.
				case LBSyncEventType.ReloadAmmoStart:
				{
					LBSyncEventReloadAmmoStart evt = syncEvent as LBSyncEventReloadAmmoStart;
					this.m_lbWeaponEquip.OnSyncEventReloadAmmoStart(evt);
					break;
				}
				case LBSyncEventType.ReloadAmmoEnd:
				{
					LBSyncEventReloadAmmoEnd evt = syncEvent as LBSyncEventReloadAmmoEnd;
					this.m_lbWeaponEquip.OnSyncEventReloadAmmoEnd(evt);
					break;
				}
				case LBSyncEventType.SuperGroupEnergyAddToFull:
				{
					LBSynEventSuperGroupEnergyFull evt = syncEvent as LBSynEventSuperGroupEnergyFull;
					this.m_lbWeaponEquip.OnSyncEventSuperGroupEnergyAddToFull(evt);
					break;
				}
				// NPC interaction setup is read from the owner ship's interaction component on
				// every event rather than from a cached field. All the event's settings are passed
				// through unchanged.
				case LBSyncEventType.SetNpcInteraction:
				{
					LBSynEventSetNpcInteraction lBSynEventSetNpcInteraction = syncEvent as LBSynEventSetNpcInteraction;
					LogicBlockShipCompInteractionBase lBInteraction = this.m_ownerShip.GetLBInteraction();
					// Debug log with the ship's object id and interaction type, useful when
					// tracing which NPC received an interaction.
					CommonLogHelper.LogImp.DebugLog(true, $"SetNpcInteraction id:{this.m_ownerShip.GetObjectId()},interactionType:{lBSynEventSetNpcInteraction.m_interactionType}");
					lBInteraction.SetInteraction(lBSynEventSetNpcInteraction.m_interactionType, lBSynEventSetNpcInteraction.m_optTime, lBSynEventSetNpcInteraction.m_range, lBSynEventSetNpcInteraction.m_interactionMessage, lBSynEventSetNpcInteraction.m_falg, lBSynEventSetNpcInteraction.m_interactionTemplateId, lBSynEventSetNpcInteraction.m_singlePlayerInteractionCountMax);
					break;
				}
				case LBSyncEventType.ClearNpcInteraction:
				{
					LogicBlockShipCompInteractionBase interaction = this.m_ownerShip.GetLBInteraction();
					interaction.ClearInteraction();
					break;
				}
				// Start is applied only if the interacted object exists locally. The direct "as
				// ILBInSpacePlayerShip" followed by a member call assumes the owner is a player
				// ship.
				case LBSyncEventType.StartNpcInteraction:
				{
					LBSynEventStartNpcInteraction lBSynEventStartNpcInteraction = syncEvent as LBSynEventStartNpcInteraction;
					// The lookup only guards existence. The interaction maker gets the object id
					// and the end time, not the resolved target.
					ILBSpaceTarget destTarget = this.m_ownerShip.GetSpaceCtx().GetSpaceTargetById(lBSynEventStartNpcInteraction.m_objectId);
					if (destTarget != null)
					{
						LogicBlockShipCompInteractionMakerClient interactionMaker = (this.m_ownerShip as ILBInSpacePlayerShip).GetLBInteractionMaker() as LogicBlockShipCompInteractionMakerClient;
						interactionMaker.InteractionStart(lBSynEventStartNpcInteraction.m_objectId, lBSynEventStartNpcInteraction.m_endSolarSystemTime);
					}
					break;
				}
				// Unlike start, stop runs without a target lookup. It hands over the reason
				// together with the shield, armor and energy values the server reports at the end.
				case LBSyncEventType.StopNpcInteraction:
				{
					LBSynEventStopNpcInteraction lBSynEventStopNpcInteraction = syncEvent as LBSynEventStopNpcInteraction;
					LogicBlockShipCompInteractionMakerClient interactionMaker = (this.m_ownerShip as ILBInSpacePlayerShip).GetLBInteractionMaker() as LogicBlockShipCompInteractionMakerClient;
					interactionMaker.InteractionEnd(lBSynEventStopNpcInteraction.m_reason, lBSynEventStopNpcInteraction.m_shipShield.Value, lBSynEventStopNpcInteraction.m_shipArmor.Value, lBSynEventStopNpcInteraction.m_shipEnergy.Value);
					break;
				}
				// The notice is written to the target ship's space target component, not to this
				// ship. The lookup result is cast to ILBInSpaceShip, so the target must be a ship.
				case LBSyncEventType.SetTargetNotice:
				{
					LBSynEventSetTargetNotice evt = syncEvent as LBSynEventSetTargetNotice;
					ILBSpaceTarget destTarget = this.m_ownerShip.GetSpaceCtx().GetSpaceTargetById(evt.m_objectId);
					if (destTarget != null)
					{
						LogicBlockShipCompSpaceTargetBase lBSpaceTarget = (destTarget as ILBInSpaceShip).GetLBSpaceTarget();
						lBSpaceTarget.TargetNoticeFlag = evt.m_noticeType;
					}
					else
					{
						// A missing target is logged as an error here. The clear case below skips
						// a missing target silently.
						CommonLogHelper.LogImp.ErrorLog(true, "LBSyncEventType.SetTargetNotice error: targetObjId = " + evt.m_objectId.ToString() + " targetShip == null");
					}
					break;
				}
				// Clearing resets the flag to TargetNoticeType.None on the target ship, if it is
				// present locally.
				case LBSyncEventType.ClearTargetNotice:
				{
					LBSynEventClearTargetNotice evt = syncEvent as LBSynEventClearTargetNotice;
					ILBSpaceTarget destTarget = this.m_ownerShip.GetSpaceCtx().GetSpaceTargetById(evt.m_objectId);
					if (destTarget != null)
					{
						(destTarget as ILBInSpaceShip).GetLBSpaceTarget().TargetNoticeFlag = TargetNoticeType.None;
					}
					break;
				}
				// Builds the buf on the client from its config id and the server's instance id, so
				// a later DetachBuf can find it by that same id.
				case LBSyncEventType.AttachBuf:
				{
					LBSynEventAttachBuf lBSynEventAttachBuf = syncEvent as LBSynEventAttachBuf;
					LBBufBase lBBufBase = this.m_ownerShip.GetBufFactory().CreateBuf(lBSynEventAttachBuf.m_configId, lBSynEventAttachBuf.m_instanceId);
					// The source may be null when the caster is not loaded locally. It is passed
					// through as is, and the buf is still attached.
					ILBSpaceTarget srcSpaceTarget = this.m_ownerShip.GetSpaceCtx().GetSpaceTargetById(lBSynEventAttachBuf.m_srcTargetId);
					this.m_lbBufContainer.OnSyncEventAttachBufInSpace(lBBufBase, srcSpaceTarget, lBSynEventAttachBuf.m_lifeEndTime, lBSynEventAttachBuf.m_instanceParam);
					break;
				}
				case LBSyncEventType.DetachBuf:
				{
					LBSynEventDetachBuf lBSynEventDetachBuf = syncEvent as LBSynEventDetachBuf;
					this.m_lbBufContainer.OnSyncEventDetachBuf(lBSynEventDetachBuf.m_instanceId);
					break;
				}
				case LBSyncEventType.OnDotDamage:
				{
					LBSynEventOnDotDamage lBSynEventOnDotDamage = syncEvent as LBSynEventOnDotDamage;
					this.m_lbInSpaceBasicCtx.OnSyncEventOnDotDamage(lBSynEventOnDotDamage.m_bufInstanceId, lBSynEventOnDotDamage.m_damage, lBSynEventOnDotDamage.m_bufType);
					break;
				}
				case LBSyncEventType.OnHotHeal:
				{
					LBSynEventOnHotHeal lBSynEventOnHotHeal = syncEvent as LBSynEventOnHotHeal;
					this.m_lbInSpaceBasicCtx.OnSyncEventOnHotHeal(lBSynEventOnHotHeal.m_bufInstanceId, lBSynEventOnHotHeal.m_healValue, lBSynEventOnHotHeal.m_bufType);
					break;
				}
				// Converts the server's absolute pick end time into a remaining duration. For
				// example, m_pickEndTime 5000 with eventTime 3000 gives num 2000. This uses
				// unsigned arithmetic.
				case LBSyncEventType.DropBoxPickStart:
				{
					LBSynEventDropBoxPickStart lBSynEventDropBoxPickStart = syncEvent as LBSynEventDropBoxPickStart;
					uint num = lBSynEventDropBoxPickStart.m_pickEndTime - eventTime;
					ILBInSpacePlayerShip playerShip = this.m_ownerShip as ILBInSpacePlayerShip;
					ILBSpaceDropBox spaceDropBoxById = this.m_ownerShip.GetSpaceCtx().GetSpaceDropBoxById(lBSynEventDropBoxPickStart.m_destBoxObjectId);
					// Only a player ship can pick boxes, and only a box the client knows about.
					// Otherwise the start event is dropped.
					if (playerShip != null && spaceDropBoxById != null)
					{
						(playerShip.GetLBPickDropBox() as LogicBlockShipCompPickDropBoxClient).OnSyncEventPickDropBoxStart(spaceDropBoxById, num);
					}
					break;
				}
				case LBSyncEventType.DropBoxPickEnd:
				{
					LBSynEventDropBoxPickEnd lBSynEventDropBoxPickEnd = syncEvent as LBSynEventDropBoxPickEnd;
					ILBInSpacePlayerShip playerShip = this.m_ownerShip as ILBInSpacePlayerShip;
					if (playerShip != null)
					{
						(playerShip.GetLBPickDropBox() as LogicBlockShipCompPickDropBoxClient).OnSyncEventPickDropBoxEnd(lBSynEventDropBoxPickEnd.m_itemList);
					}
					break;
				}
				// Applies only when the owner is an NPC ship. It goes through the NPC's own basic
				// context, cast to the client type, rather than the cached field.
				case LBSyncEventType.NpcShipAnimEffect:
				{
					LBSyncEventNpcShipAnimEffect lBSyncEventNpcShipAnimEffect = syncEvent as LBSyncEventNpcShipAnimEffect;
					ILBInSpaceNpcShip iLBInSpaceNpcShip = this.m_ownerShip as ILBInSpaceNpcShip;
					if (iLBInSpaceNpcShip != null)
					{
						(iLBInSpaceNpcShip.GetLBBasicCtx() as LogicBlockShipCompInSpaceBasicCtxClient).OnLBSyncEventNpcShipAnimEffect(lBSyncEventNpcShipAnimEffect.m_effect, lBSyncEventNpcShipAnimEffect.m_startTime, lBSyncEventNpcShipAnimEffect.m_endTime, lBSyncEventNpcShipAnimEffect.m_openParam);
					}
					break;
				}
				// Wing ship setting, set and unset events apply only to player ships. For other
				// owners they are ignored.
				case LBSyncEventType.SceneWingShipSettingChanged:
				{
					LBSyncEventSceneWingShipSettingChanged lBSyncEventSceneWingShipSettingChanged = syncEvent as LBSyncEventSceneWingShipSettingChanged;
					ILBInSpacePlayerShip playerShip = this.m_ownerShip as ILBInSpacePlayerShip;
					if (playerShip != null)
					{
						(playerShip.GetLBWingShipCtrl() as LogicBlockShipCompWingShipCtrlClient).SyncSceneWingShipSettingChanged(lBSyncEventSceneWingShipSettingChanged.m_setting);
					}
					break;
				}
				case LBSyncEventType.WingShipSet:
				{
					LBSyncEventWingShipSet lBSyncEventWingShipSet = syncEvent as LBSyncEventWingShipSet;
					ILBInSpacePlayerShip playerShip = this.m_ownerShip as ILBInSpacePlayerShip;
					if (playerShip != null)
					{
						(playerShip.GetLBWingShipCtrl() as LogicBlockShipCompWingShipCtrlClient).SyncWingShipSet(lBSyncEventWingShipSet.m_objId);
					}
					break;
				}
				case LBSyncEventType.WingShipUnSet:
				{
					ILBInSpacePlayerShip playerShip = this.m_ownerShip as ILBInSpacePlayerShip;
					if (playerShip != null)
					{
						(playerShip.GetLBWingShipCtrl() as LogicBlockShipCompWingShipCtrlClient).SyncWingShipUnset();
					}
					break;
				}
				// The PVP crime and hunter events (reset with end time, timeout, level increase)
				// all require a player-ship owner. Otherwise they do nothing.
				case LBSyncEventType.ResetJustCrime:
				{
					LBSyncEventResetJustCrime lBSyncEventResetJustCrime = syncEvent as LBSyncEventResetJustCrime;
					ILBInSpacePlayerShip playerShip = this.m_ownerShip as ILBInSpacePlayerShip;
					if (playerShip != null)
					{
						(playerShip.GetLBPVP() as LogicBlockShipCompPVPClient).SyncResetJustCrime(lBSyncEventResetJustCrime.EndTime);
					}
					break;
				}
				case LBSyncEventType.ResetCriminalHunter:
				{
					LBSyncEventResetCriminalHunter lBSyncEventResetCriminalHunter = syncEvent as LBSyncEventResetCriminalHunter;
					ILBInSpacePlayerShip playerShip = this.m_ownerShip as ILBInSpacePlayerShip;
					if (playerShip != null)
					{
						(playerShip.GetLBPVP() as LogicBlockShipCompPVPClient).SyncResetCriminalHunter(lBSyncEventResetCriminalHunter.EndTime);
					}
					break;
				}
				case LBSyncEventType.JustCrimeTimeOut:
				{
					ILBInSpacePlayerShip playerShip = this.m_ownerShip as ILBInSpacePlayerShip;
					if (playerShip != null)
					{
						(playerShip.GetLBPVP() as LogicBlockShipCompPVPClient).SyncJustCrimeTimeOut();
					}
					break;
				}
				case LBSyncEventType.CriminalHunterTimeOut:
				{
					ILBInSpacePlayerShip playerShip = this.m_ownerShip as ILBInSpacePlayerShip;
					if (playerShip != null)
					{
						(playerShip.GetLBPVP() as LogicBlockShipCompPVPClient).SyncCriminalHunterTimeOut();
					}
					break;
				}
				case LBSyncEventType.IncCriminalLevel:
				{
					LBSyncEventIncCriminalLevel lBSyncEventIncCriminalLevel = syncEvent as LBSyncEventIncCriminalLevel;
					ILBInSpacePlayerShip playerShip = this.m_ownerShip as ILBInSpacePlayerShip;
					if (playerShip != null)
					{
						(playerShip.GetLBPVP() as LogicBlockShipCompPVPClient).SyncIncCriminalLevel(lBSyncEventIncCriminalLevel.IncValue);
					}
					break;
				}
				// The owner is type-checked as an NPC ship, but the IFF component is read through
				// m_ownerShip and cast to the NPC IFF class before the faction id is replaced.
				case LBSyncEventType.NpcFactionInfoChanged:
				{
					LBSyncEventNpcFactionInfoChanged lBSyncEventNpcFactionInfoChanged = syncEvent as LBSyncEventNpcFactionInfoChanged;
					ILBInSpaceNpcShip npcShip = this.m_ownerShip as ILBInSpaceNpcShip;
					if (npcShip != null)
					{
						(this.m_ownerShip.GetLBIFF() as LogicBlockShipCompIFF4Npc).ResetFactionId(lBSyncEventNpcFactionInfoChanged.FactionId);
					}
					break;
				}
				// Ignored for non-player ships. For player ships, the cached weapon equip block
				// reloads everything with the argument 0.
				case LBSyncEventType.ReloadAllWeaponAmmo:
				{
					ILBInSpacePlayerShip playerShip = this.m_ownerShip as ILBInSpacePlayerShip;
					if (playerShip != null)
					{
						this.m_lbWeaponEquip.OnReloadAllWeaponAmmo(0);
					}
					break;
				}
				case LBSyncEventType.ShipItemStoreAddItem:
				{
					LBSyncEventShipItemStoreAddItem lBSyncEventShipItemStoreAddItem = syncEvent as LBSyncEventShipItemStoreAddItem;
					ILBInSpacePlayerShip playerShip = this.m_ownerShip as ILBInSpacePlayerShip;
					if (playerShip != null)
					{
						(playerShip.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient).OnSyncEventShipItemStoreAddItem(lBSyncEventShipItemStoreAddItem.m_itemList);
					}
					break;
				}
				case LBSyncEventType.ShipItemStoreRemoveItem:
				{
					LBSyncEventShipItemStoreRemoveItem lBSyncEventShipItemStoreRemoveItem = syncEvent as LBSyncEventShipItemStoreRemoveItem;
					ILBInSpacePlayerShip playerShip = this.m_ownerShip as ILBInSpacePlayerShip;
					if (playerShip != null)
					{
						(playerShip.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient).OnSyncEventShipItemStoreRemoveItem(lBSyncEventShipItemStoreRemoveItem.m_itemList);
					}
					break;
				}
				// Empties the player ship's item store through the client item store component,
				// passing 0.
				case LBSyncEventType.EmptyShipItemStore:
				{
					ILBInSpacePlayerShip playerShip = this.m_ownerShip as ILBInSpacePlayerShip;
					if (playerShip != null)
					{
						(playerShip.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient).OnEmptyShipItemStore(0);
					}
					break;
				}
				// The whole event object is handed to weapon equip, which reads the percent
				// itself. Non-player owners are skipped.
				case LBSyncEventType.WeaponAmmoReloadByPercent:
				{
					LBSyncEventWeaponAmmoReloadByPercent lBSyncEventWeaponAmmoReloadByPercent = syncEvent as LBSyncEventWeaponAmmoReloadByPercent;
					ILBInSpacePlayerShip playerShip = this.m_ownerShip as ILBInSpacePlayerShip;
					if (playerShip != null)
					{
						this.m_lbWeaponEquip.OnSyncEventAmmoReloadByPercent(lBSyncEventWeaponAmmoReloadByPercent);
					}
					break;
				}
				// Sets the hide flag only when the target ship is present. The log line below is
				// written either way and records whether the lookup failed.
				case LBSyncEventType.SetTargetHideInTargetList:
				{
					LBSynEventSetTargetHideInTargetList lBSynEventSetTargetHideInTargetList = syncEvent as LBSynEventSetTargetHideInTargetList;
					ILBSpaceTarget destTarget = this.m_ownerShip.GetSpaceCtx().GetSpaceTargetById(lBSynEventSetTargetHideInTargetList.m_objectId);
					if (destTarget != null)
					{
						LogicBlockShipCompSpaceTargetBase spaceTarget = (destTarget as ILBInSpaceShip).GetLBSpaceTarget();
						spaceTarget.IsHideInTargetList = lBSynEventSetTargetHideInTargetList.m_isHide;
					}
					// The isTargetShipNull argument distinguishes an applied change from one
					// skipped because the object was not loaded.
					CommonLogHelper.LogImp.DebugLog(true, "LBSyncEventType.SetTargetHideInTargetList: objId={0}, isHide={1}，isTargetShipNull={2}", lBSynEventSetTargetHideInTargetList.m_objectId, lBSynEventSetTargetHideInTargetList.m_isHide, destTarget == null);
					break;
				}
				// Unlike SetTargetNotice, a missing target here is skipped with no log.
				case LBSyncEventType.SetTargetNotAttackable:
				{
					LBSynEventSetTargetNotAttackable lBSynEventSetTargetNotAttackable = syncEvent as LBSynEventSetTargetNotAttackable;
					ILBSpaceTarget spaceTargetById = this.m_ownerShip.GetSpaceCtx().GetSpaceTargetById(lBSynEventSetTargetNotAttackable.m_objectId);
					if (spaceTargetById != null)
					{
						LogicBlockShipCompSpaceTargetBase spaceTarget = (spaceTargetById as ILBInSpaceShip).GetLBSpaceTarget();
						spaceTarget.IsNpcNotAttackable = lBSynEventSetTargetNotAttackable.m_isNotAttackable;
					}
					break;
				}
				// Cooldown resets carry absolute end times, the high and middle slot groups for
				// weapons and a single group for tactical equip. They are passed through without
				// conversion.
				case LBSyncEventType.ResetWeaponEquipGroupCD:
				{
					LBSynEventResetWeaponEquipGroupCD evt = syncEvent as LBSynEventResetWeaponEquipGroupCD;
					this.m_lbWeaponEquip.OnSynEventResetWeaponEquipGroupCD(evt.m_highSlotGroupCDEndTime, evt.m_middleSlotGroupCDEndTime);
					break;
				}
				case LBSyncEventType.ResetTacticalEquipGroupCD:
				{
					LBSynEventResetTacticalEquipGroupCD evt = syncEvent as LBSynEventResetTacticalEquipGroupCD;
					this.m_lbWeaponEquip.OnSynEventResetTacticalEquipGroupCD(evt.m_tacticalEquipGroupCDEndTime);
					break;
				}
				// These three cases fetch the component from m_ownerShip again instead of using
				// the cached fields. The getters match those used in PostInitialize.
				case LBSyncEventType.SuperEnergyModify:
				{
					(m_ownerShip.GetLBInSpaceWeaponEquip() as LogicBlockShipCompInSpaceWeaponEquipClient).OnSyncEventSuperEnergyModify(syncEvent as LBSynEventSuperEnergyModify);
					break;
				}
				case LBSyncEventType.SetEnergy:
				{
					LBSyncEventSetEnergy lBSyncEventSetEnergy = syncEvent as LBSyncEventSetEnergy;
					(m_ownerShip.GetLBBasicCtx() as LogicBlockShipCompInSpaceBasicCtxClient).OnSyncEventSetEnergy(lBSyncEventSetEnergy.m_energyValue);
					break;
				}
				case LBSyncEventType.SetShipShield:
				{
					LBSyncEventSetShipShield lBSyncEventSetShipShield = syncEvent as LBSyncEventSetShipShield;
					(m_ownerShip.GetLBBasicCtx() as LogicBlockShipCompInSpaceBasicCtxClient).OnSyncEventSetShipShield(lBSyncEventSetShipShield.m_shipShield);
					break;
				}
				// The killed target is looked up locally and may be null if it is not loaded. Fire
				// control receives it either way.
				case LBSyncEventType.KillOtherTarget:
				{
					LBSyncEventKillOtherTarget lBSyncEventKillOtherTarget = syncEvent as LBSyncEventKillOtherTarget;
					ILBSpaceTarget spaceTargetById = m_ownerShip.GetSpaceCtx().GetSpaceTargetById(lBSyncEventKillOtherTarget.m_killTargetObjId);
					m_lbFireControll.OnSyncEventKillOtherTarget(spaceTargetById);
					break;
				}
				// These three super equip launch types reach the same handler as the grouped equip
				// launches above. Each is simply written as its own case.
				case LBSyncEventType.SuperEquipAddEnergyAndAttachBufLaunch:
					m_lbFireControll.OnSyncEventEquipLaunch(syncEvent);
					break;
				case LBSyncEventType.SuperEquipClearCDAndAttachBuffLaunch:
					m_lbFireControll.OnSyncEventEquipLaunch(syncEvent);
					break;
				case LBSyncEventType.SuperEquipAddShieldAndAttachBufLaunch:
					m_lbFireControll.OnSyncEventEquipLaunch(syncEvent);
					break;
				// Jump start and blink interruption go to the space object component through its
				// client interface, carrying the disturbed flag or the interrupt reason.
				case LBSyncEventType.StartJumping:
				{
					LBSyncEventStartJumping lBSyncEventStartJumping = syncEvent as LBSyncEventStartJumping;
					(m_ownerShip.GetLBSpaceObject() as ILogicBlockShipCompSpaceObjectClient).OnSyncEventStartJumping(lBSyncEventStartJumping.m_isJumpingDisturbed);
					break;
				}
				case LBSyncEventType.BlinkInterrputed:
				{
					LBSyncEventBlinkInterrupted lBSyncEventBlinkInterrupted = syncEvent as LBSyncEventBlinkInterrupted;
					(m_ownerShip.GetLBSpaceObject() as ILogicBlockShipCompSpaceObjectClient).OnSyncEventBlinkInterrupted(lBSyncEventBlinkInterrupted.m_interruptReason);
					break;
				}
				// The flag-ship teleport cases use a direct cast, so the owner must be a flag
				// ship. Any other owner throws InvalidCastException instead of being skipped.
				case LBSyncEventType.FlagShipTeleportStartCharging:
				{
					ILBInSpaceFlagShip flagShip = (ILBInSpaceFlagShip)m_ownerShip;
					(flagShip.GetLBFlagShipTeleport() as LogicBlockFlagShipCompTeleportClient).OnSyncEventFlagShipTeleportStartCharging();
					break;
				}
				case LBSyncEventType.FlagShipTeleportChargingFinish:
				{
					ILBInSpaceFlagShip flagShip = (ILBInSpaceFlagShip)m_ownerShip;
					(flagShip.GetLBFlagShipTeleport() as LogicBlockFlagShipCompTeleportClient).OnSyncEventFlagShipTeleportChargingFinish();
					break;
				}
				case LBSyncEventType.FlagShipTeleportChargingFail:
				{
					ILBInSpaceFlagShip flagShip = (ILBInSpaceFlagShip)m_ownerShip;
					(flagShip.GetLBFlagShipTeleport() as LogicBlockFlagShipCompTeleportClient).OnSyncEventFlagShipTeleportChargingFail();
					break;
				}
				case LBSyncEventType.FlagShipTeleportProcessingFail:
				{
					ILBInSpaceFlagShip flagShip = (ILBInSpaceFlagShip)m_ownerShip;
					(flagShip.GetLBFlagShipTeleport() as LogicBlockFlagShipCompTeleportClient).OnSyncEventFlagShipTeleportProcessingFail();
					break;
				}
				}
			}
		}

		/// <summary>
		/// Called separately after a batch has been applied. It does nothing when no handler is
		/// subscribed.
		/// </summary>
		public void PostServerSyncEvent()
		{
			// The null-conditional invoke avoids a NullReferenceException when the event has no
			// subscribers.
			this.EventOnPostServerSyncEvent?.Invoke();
		}
	}
}
