/*
 * Applies chat-send checks for the selected channel, and subscribes or unsubscribes this UI task's
 * handlers on events raised by the player context, the own ship's virtual buff container, signals,
 * quests and PVP invade rescue. Each Register method has an Unregister partner that removes
 * exactly the same handlers, so the two must be called in matching pairs to avoid duplicate
 * callbacks. The rescue button handlers pause the task and open the star map at a target chosen
 * from signal or rescue data. InitTacticalEquipUIView rebuilds the tactical equipment display by
 * finding the buff that the equipped tactical group has already applied to the own ship.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Runtime;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class SolarSystemUITask : UITaskBase, IClientSpaceShipEventListener, IClientSpaceObjectEventListener
    {
		/// <summary>
		/// Returns whether a message may be sent on m_sendMsgChannel, and sets errCode on every
		/// path. Most channels defer to the matching LbChat check.
		/// </summary>
		private bool SendChatMsgCheck(out int errCode)
		{
			switch (this.m_sendMsgChannel)
			{
			// The team channel first needs the player to be in a team. Without one it fails with
			// -1402 before LbChat is asked.
			case ChatChannel.Team:
				if (!base.PlayerCtx.GetLBTeamClient().HasTeam())
				{
					errCode = -1402;
					return false;
				}
				return LbChat.CheckChatInTeamChannel(out errCode);
			case ChatChannel.SolarSystem:
				return LbChat.CheckChatInSolarSystemChannel(out errCode);
			case ChatChannel.StarField:
				return LbChat.CheckChatInStarFieldChannel(out errCode);
			case ChatChannel.Guild:
				return LbChat.CheckChatInGuildChannel(out errCode);
			}
			// Any channel outside the four cases, for example an unset value, falls through and
			// fails with int.MinValue as the code.
			errCode = int.MinValue;
			return false;
		}

		/// <summary>
		/// Subscribes to attach and detach notices on the own ship's virtual buff container. If
		/// there is no own ship yet, nothing is subscribed.
		/// </summary>
		private void RegisterEquipVirtualBufEvent()
		{
			ClientSpaceShip selfShip = PlayerCtx.SelfShip;
			if (selfShip != null)
			{
				selfShip.GetLBEquipVirtualBufContainer().EventOnFakeBufAttach += this.OnEquipEffectVirtualBufAttach;
				selfShip.GetLBEquipVirtualBufContainer().EventOnFakeBufDetach += this.OnEquipEffectVirtualBufDetach;
			}
		}

		/// <summary>
		/// Detaches the handlers from whatever ship PlayerCtx.SelfShip holds at call time. For
		/// handlers to be removed, this must run while the same ship as at registration is still
		/// current.
		/// </summary>
		private void UnRegisterEquipVirtualBufEvent()
		{
			ClientSpaceShip selfShip = PlayerCtx.SelfShip;
			if (selfShip != null)
			{
				selfShip.GetLBEquipVirtualBufContainer().EventOnFakeBufAttach -= this.OnEquipEffectVirtualBufAttach;
				selfShip.GetLBEquipVirtualBufContainer().EventOnFakeBufDetach -= this.OnEquipEffectVirtualBufDetach;
			}
		}

		/// <summary>
		/// Forwards each newly attached virtual buff's info to the notice UI task for display.
		/// </summary>
		private void OnEquipEffectVirtualBufAttach(EquipEffectVirtualBufInfo info)
		{
			m_noticeUITask.ShowEquipEffectVirtualBufInfo(info);
		}

		private void OnEquipEffectVirtualBufDetach(EquipEffectVirtualBufInfo info)
		{
		}

		/// <summary>
		/// Hooks one handler per chat channel notification on the player context. Calling this
		/// twice without unregistering would deliver each message twice, since C# events keep
		/// duplicate subscriptions.
		/// </summary>
		private void RegisterChatNetWorkEvent()
		{
			PlayerCtx.EventOnStarFieldChatNtf += OnStarFieldChatNtf;
			PlayerCtx.EventOnSolarSystemChatNtf += OnSolarSystemChatNtf;
			PlayerCtx.EventOnWisperChatNtf += OnWisperChatNtf;
			PlayerCtx.EventOnLocalChatNtf += OnLocalChatNtf;
			PlayerCtx.EventOnTeamChatNtf += OnTeamChatNtf;
			PlayerCtx.EventOnGuildChatNtf += OnGuildChatNtf;
			PlayerCtx.EventOnAllianceChatNtf += OnAllianceChatNtf;
		}

		private void UnRegisterChatNetWorkEvent()
		{
			PlayerCtx.EventOnStarFieldChatNtf -= OnStarFieldChatNtf;
			PlayerCtx.EventOnSolarSystemChatNtf -= OnSolarSystemChatNtf;
			PlayerCtx.EventOnWisperChatNtf -= OnWisperChatNtf;
			PlayerCtx.EventOnLocalChatNtf -= OnLocalChatNtf;
			PlayerCtx.EventOnTeamChatNtf -= OnTeamChatNtf;
			PlayerCtx.EventOnGuildChatNtf -= OnGuildChatNtf;
			PlayerCtx.EventOnAllianceChatNtf -= OnAllianceChatNtf;
		}

		/// <summary>
		/// Polled to cap voice recording length. Once the helper reports a length above 20 it ends
		/// the recording through the same path as releasing the sound button, then marks the
		/// overrun. For example, 21 stops the recording, while 20 keeps it going.
		/// </summary>
		private void UpdateRecordState()
		{
			if (VoiceRecordHelper.Instance.IsRecording())
			{
				int recordLength = VoiceRecordHelper.Instance.GetRecordLength();
				if (recordLength > 20)
				{
					OnSoundButtonUp();
					m_isOverTime = true;
				}
			}
		}

		/// <summary>
		/// Only the flagship teleport failure notice is handled here.
		/// </summary>
		private void RegisterFlagShipNetWorkEvent()
		{
			PlayerCtx.EventOnFlagShipTeleportFailNtf += OnFlagShipTeleportFailNtf;
		}

		private void UnRegisterFlagShipNetWorkEvent()
		{
			PlayerCtx.EventOnFlagShipTeleportFailNtf -= OnFlagShipTeleportFailNtf;
		}

		/// <summary>
		/// Emergency signal add and remove events come from the signal logic block, while scan
		/// results come from the player context itself.
		/// </summary>
		private void RegisterSignalEvent()
		{
			PlayerCtx.GetLBSignal().EventOnAddEmergencySignal += OnAddEmergencySignal;
			PlayerCtx.GetLBSignal().EventOnRemoveEmergencySignal += OnRemoveEmergencySignal;
			PlayerCtx.EventOnSpaceSignalScanNtf += OnSpaceSignalScanNtf;
		}

		private void UnRegisterSignalEvent()
		{
			PlayerCtx.GetLBSignal().EventOnAddEmergencySignal -= OnAddEmergencySignal;
			PlayerCtx.GetLBSignal().EventOnRemoveEmergencySignal -= OnRemoveEmergencySignal;
			PlayerCtx.EventOnSpaceSignalScanNtf -= OnSpaceSignalScanNtf;
		}

		/// <summary>
		/// Quest events cover additions to and removals from the wait-for-accept list, plus accept
		/// and cancel.
		/// </summary>
		private void RegisterQuestEvent()
		{
			PlayerCtx.GetLBQuest().EventOnQuestWaitForAcceptListRemove += OnQuestWaitForAcceptListRemove;
			PlayerCtx.GetLBQuest().EventOnQuestWaitForAcceptListAdd += OnQuestWaitForAcceptListAdd;
			PlayerCtx.GetLBQuest().EventOnQuestAccept += OnQuestAccept;
			PlayerCtx.GetLBQuest().EventOnQuestCancel += OnQuestCancel;
		}

		private void UnRegisterQuestEvent()
		{
			PlayerCtx.GetLBQuest().EventOnQuestWaitForAcceptListRemove -= OnQuestWaitForAcceptListRemove;
			PlayerCtx.GetLBQuest().EventOnQuestWaitForAcceptListAdd -= OnQuestWaitForAcceptListAdd;
			PlayerCtx.GetLBQuest().EventOnQuestAccept -= OnQuestAccept;
			PlayerCtx.GetLBQuest().EventOnQuestCancel -= OnQuestCancel;
		}

		/// <summary>
		/// Start and end of invade missions are tracked both for the player's own missions and for
		/// guild members' missions.
		/// </summary>
		private void RegisterRescueEvent()
		{
			PlayerCtx.GetLBPVPInvadeRescue().EventOnSelfMissionInvadeStart += OnSelfMissionInvateStart;
			PlayerCtx.GetLBPVPInvadeRescue().EventOnSelfMissionInvadeEnd += OnSelfMissionInvateEnd;
			PlayerCtx.GetLBPVPInvadeRescue().EventOnGuildMemberMissionInvadeStart += OnGuildMemberMissionInvateStart;
			PlayerCtx.GetLBPVPInvadeRescue().EventOnGuildMemberMissionInvadeEnd += OnGuildMemberMissionInvateEnd;
		}

		private void UnRegisterRescueEvent()
		{
			PlayerCtx.GetLBPVPInvadeRescue().EventOnSelfMissionInvadeStart -= OnSelfMissionInvateStart;
			PlayerCtx.GetLBPVPInvadeRescue().EventOnSelfMissionInvadeEnd -= OnSelfMissionInvateEnd;
			PlayerCtx.GetLBPVPInvadeRescue().EventOnGuildMemberMissionInvadeStart -= OnGuildMemberMissionInvateStart;
			PlayerCtx.GetLBPVPInvadeRescue().EventOnGuildMemberMissionInvadeEnd -= OnGuildMemberMissionInvateEnd;
		}

		/// <summary>
		/// Ignored while UI input is disabled. The current rescue signal type decides the route:
		/// emergency signals go one way, while self and guild rescues share the alliance route.
		/// Other types do nothing.
		/// </summary>
		private void OnRescueButtonClick()
		{
			if (IsUIInputEnable)
			{
				switch (m_mainCtrl.CurrentRescueSignalButtonUICtrl.CurRescueSignalType)
				{
				case RescueSignalType.Emergency:
					this.OnRescueButtonClick_Emergency();
					break;
				case RescueSignalType.SelfRescue:
				case RescueSignalType.GuildRescue:
					this.OnRescueButtonClick_Alliance();
					break;
				}
			}
		}

		/// <summary>
		/// Opens the starfield star map centred on the solar system of the last entry in the
		/// emergency signal list. With an empty list it neither pauses nor opens anything.
		/// </summary>
		private void OnRescueButtonClick_Emergency()
		{
			List<SignalInfo> emergencySignalInfoList = base.PlayerCtx.GetSignalDC().GetEmergencySignalInfoList();
			if (emergencySignalInfoList.Count != 0)
			{
				this.FakePause();
				SignalInfo signalInfo = emergencySignalInfoList[emergencySignalInfoList.Count - 1];
				// Only the solar system id is taken from the signal. The remaining numeric
				// arguments stay 0, with the security level brush.
				StarMapManagerUITask.StartStarMapForStarfieldUITask(m_currIntent, signalInfo.m_solarSystemId, 0, 0, GEBrushType.GEBrushType_SecurityLevel, null, 0);
				// myx is invoked after the map starts, and only when it is set.
				if (this.myx != null)
				{
					this.myx();
				}
			}
		}

		/// <summary>
		/// Chooses a single destination only when every rescue agrees on it. A value of 0 means
		/// there is no single target.
		/// </summary>
		private void OnRescueButtonClick_Alliance()
		{
			List<LBPVPInvadeRescue> invadeRescueList = base.PlayerCtx.GetLBPVPInvadeRescue().GetInvadeRescueList();
			int destSolarSystemId = 0;
			// Example traces: destinations [5, 5] give 5, [5, 7] reset to 0 and stop, and an empty
			// list stays 0. Because 0 means not chosen yet, [0, 5] yields 5.
			foreach (LBPVPInvadeRescue invadeRescue in invadeRescueList)
			{
				if (destSolarSystemId == 0)
				{
					destSolarSystemId = invadeRescue.GetDestSolarSystemId();
				}
				else if (destSolarSystemId != invadeRescue.GetDestSolarSystemId())
				{
					destSolarSystemId = 0;
					break;
				}
			}
			// Unlike the emergency route, this pauses and opens a map even when the rescue list is
			// empty.
			this.FakePause();
			// Without a shared destination, the whole starfield map opens. Otherwise the solar
			// system map opens on that system with the PvpSignalTab tab.
			if (destSolarSystemId == 0)
			{
				StarMapManagerUITask.StartStarMapForStarfieldUITask(m_currIntent, 0, 0, 0, GEBrushType.GEBrushType_SecurityLevel, null, 0);
			}
			else
			{
				StarMapManagerUITask.StartStarMapForSolarSystemUITask("StarMapForSolarSystemMode_NormalMode", destSolarSystemId, m_currIntent, "PvpSignalTab", null, null, null);
			}
			if (this.myx != null)
			{
				this.myx();
			}
		}

		/// <summary>
		/// First runs the base view setup, then restores effect state from buffs already on the own
		/// ship, for example after the UI is re-entered. SelfShip is dereferenced directly here, so
		/// the own ship must exist before this call.
		/// </summary>
		private void InitTacticalEquipUIView()
		{
			InitTacticalEquipView();
			LogicBlockShipCompBufContainerBase bufContainerBase = PlayerCtx.SelfShip.GetLBBufContainer();
			LBTacticalEquipGroupBase tacticalEquipGroup = PlayerCtx.SelfShip.GetLBInSpaceWeaponEquip().GetTacticalEquipGroup();
			// With no tactical group equipped, only the base view setup from InitTacticalEquipView
			// remains.
			if (tacticalEquipGroup == null)
			{
				return;
			}
			// Each handled case follows the same pattern: cast to the client group type, return if
			// the cast fails, scan the fight buffs for the one this group attaches, and refresh
			// the UI only when it is found.
			switch (tacticalEquipGroup.GetEquipFunctionType())
			{
			case TacticalEquipFunctionType.TacticalEquipFunctionType_IncByNeadbyDeadThenAttachBuf:
			case TacticalEquipFunctionType.TacticalEquipFunctionType_IncBuff2AttachBuffByWeaponEquipLaunch:
			case TacticalEquipFunctionType.TacticalEquipFunctionType_IncBufRecovryShieldOnDetachByWeaponEquipLaunch:
			case TacticalEquipFunctionType.TacticalEquipFunctionType_IncBufRecoveryEnergyOnNextMakeDamageByWeaponEquipLaunch:
			case TacticalEquipFunctionType.TacticalEquipFunctionType_IncBuff2AttachBuffByWeaponLaunch:
			case TacticalEquipFunctionType.TacticalEquipFunctionType_IncBufRecovryShieldOnDetachByShieldRepairEquipLaunch:
				{
					// These stacking types match by buff group id rather than config id, because
					// the level of the matching group carries the stack count.
					LBTacticalEquipGroupIncBuffClientBase incBuffGroup = tacticalEquipGroup as LBTacticalEquipGroupIncBuffClientBase;
					if (incBuffGroup == null)
					{
						return;
					}
					IEnumerable<LBShipFightBuf> fightBufList = bufContainerBase.GetAllFightBufList();
					bool found = false;
					LBBufBase matchedBuf = null;
					foreach (LBShipFightBuf fightBuf in fightBufList)
					{
						if (fightBuf.GroupID == incBuffGroup.GroupId)
						{
							found = true;
							matchedBuf = fightBuf;
							break;
						}
					}
					if (found && matchedBuf != null)
					{
						// The number display is set to invariable before the view is updated. The
						// state is grow below the maximum level and full at it. For example, level
						// 2 of 3 shows the grow state with 2/3, and level 3 of 3 shows the full
						// state.
						int maxBufLevel = incBuffGroup.GetMaxBufLevel();
						m_numberChangeType = SolarSystemUITask.TacticalNumberChangeType.Invariable;
						byte[] effectState = (matchedBuf.GroupLevel < maxBufLevel) ? m_tacticalEquipData.growState : m_tacticalEquipData.fullState;
						m_mainCtrl.CurrentSolarSystemSelfShipUICtrl.UpdateTacticalEffectState(effectState, true);
						m_mainCtrl.CurrentSolarSystemSelfShipUICtrl.UpdateTacticalEffectNumber(matchedBuf.GroupLevel, maxBufLevel);
					}
					return;
				}
			case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBufBySupperEnergyFull:
				{
					LBTacticalEquipGroupAttachBufBySupperEnergyFullClient energyFullGroup = tacticalEquipGroup as LBTacticalEquipGroupAttachBufBySupperEnergyFullClient;
					if (energyFullGroup == null)
					{
						return;
					}
					IEnumerable<LBShipFightBuf> fightBufList = bufContainerBase.GetAllFightBufList();
					bool found = false;
					LBBufBase matchedBuf = null;
					foreach (LBShipFightBuf fightBuf in fightBufList)
					{
						// The buff attached on full super energy is matched by config id. A match
						// shows the full state with the number cleared to 0 of 0.
						if (fightBuf.ConfId == energyFullGroup.GetBufId4Attach())
						{
							found = true;
							matchedBuf = fightBuf;
							break;
						}
					}
					if (found && matchedBuf != null)
					{
						m_mainCtrl.CurrentSolarSystemSelfShipUICtrl.UpdateTacticalEffectState(m_tacticalEquipData.fullState, true);
						m_mainCtrl.CurrentSolarSystemSelfShipUICtrl.UpdateTacticalEffectNumber(0f, 0f);
					}
					return;
				}
			case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBuff2SelfByAttackCritical:
				{
					LBTacticalEquipGroupAttachBufByCriticalClient criticalGroup = tacticalEquipGroup as LBTacticalEquipGroupAttachBufByCriticalClient;
					if (criticalGroup == null)
					{
						return;
					}
					IEnumerable<LBShipFightBuf> fightBufList = bufContainerBase.GetAllFightBufList();
					bool found = false;
					LBBufBase matchedBuf = null;
					foreach (LBShipFightBuf fightBuf in fightBufList)
					{
						if (fightBuf.ConfId == criticalGroup.GetAttachBuffId())
						{
							found = true;
							matchedBuf = fightBuf;
							break;
						}
					}
					if (found && matchedBuf != null)
					{
						// The buff's absolute life end time is passed so the effect can resume
						// with its remaining duration.
						OnTacticalEquipAttachBuff2SelfByCriticalEffectStart(matchedBuf.GetLifeEndTimeAbs(), criticalGroup);
					}
					return;
				}
			case TacticalEquipFunctionType.TacticalEquipFunctionType_AddShiledAndBuffByArmor:
				{
					LBTacticalEquipGroupRecoveryShieldAndAttachBuffByArmorClient armorGroup = tacticalEquipGroup as LBTacticalEquipGroupRecoveryShieldAndAttachBuffByArmorClient;
					if (armorGroup == null)
					{
						return;
					}
					IEnumerable<LBShipFightBuf> fightBufList = bufContainerBase.GetAllFightBufList();
					bool found = false;
					LBBufBase matchedBuf = null;
					// Only the first configured buff id is checked, and it must also be of the HOT
					// shield percent type. A null or empty id list leaves found false, so nothing
					// is shown.
					if (armorGroup.GetBufIdList4Attach() != null && armorGroup.GetBufIdList4Attach().Count != 0)
					{
						foreach (LBShipFightBuf fightBuf in fightBufList)
						{
							if (fightBuf.ConfId == armorGroup.GetBufIdList4Attach()[0] && fightBuf.GetBufType() == BufType.BufType_HOTShieldPercent)
							{
								found = true;
								matchedBuf = fightBuf;
								break;
							}
						}
					}
					if (found && matchedBuf != null)
					{
						OnTacticalEquipAddShiledAndBuffByArmor(PlayerCtx.SelfShip, matchedBuf.GetLifeEndTimeAbs());
					}
					return;
				}
			case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBufByKillingHit:
				{
					LBTacticalEquipGroupAttachBuffByKillingHitClient killingHitGroup = tacticalEquipGroup as LBTacticalEquipGroupAttachBuffByKillingHitClient;
					if (killingHitGroup == null)
					{
						return;
					}
					IEnumerable<LBShipFightBuf> fightBufList = bufContainerBase.GetAllFightBufList();
					bool found = false;
					LBBufBase matchedBuf = null;
					foreach (LBShipFightBuf fightBuf in fightBufList)
					{
						if (fightBuf.ConfId == killingHitGroup.GetAttachBuffId())
						{
							found = true;
							matchedBuf = fightBuf;
							break;
						}
					}
					if (found && matchedBuf != null)
					{
						OnTacticalEquipAttachBufByKillingHit(matchedBuf.GetLifeEndTimeAbs(), PlayerCtx.SelfShip, killingHitGroup);
					}
					return;
				}
			case TacticalEquipFunctionType.TacticalEquipFunctionType_AddShiledExBufByCostEnergy:
				{
					LBTacticalEquipGroupAttachShieldExBufByCostEnergyClient costEnergyGroup = tacticalEquipGroup as LBTacticalEquipGroupAttachShieldExBufByCostEnergyClient;
					if (costEnergyGroup == null)
					{
						return;
					}
					IEnumerable<LBShipFightBuf> fightBufList = bufContainerBase.GetAllFightBufList();
					bool found = false;
					LBBufBase matchedBuf = null;
					foreach (LBShipFightBuf fightBuf in fightBufList)
					{
						if (fightBuf.ConfId == costEnergyGroup.GetShieldExBufId())
						{
							found = true;
							matchedBuf = fightBuf;
							break;
						}
					}
					if (found && matchedBuf != null)
					{
						// The second argument is the ship's total extra shield value divided by
						// its maximum shield.
						OnTacticalEquipAttachAddShiledExBufByCostEnergy(matchedBuf.GetLifeEndTimeAbs(), bufContainerBase.GetAllShieldExValue() / PlayerCtx.SelfShip.GetLBBasicCtx().GetShieldMax(), PlayerCtx.SelfShip, costEnergyGroup);
					}
					return;
				}
			case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBufByEnergyPercent:
				{
					LBTacticalEquipGroupAttachBuf2SelfByEnergyPercentClient energyPercentGroup = tacticalEquipGroup as LBTacticalEquipGroupAttachBuf2SelfByEnergyPercentClient;
					if (energyPercentGroup == null)
					{
						return;
					}
					IEnumerable<LBShipFightBuf> fightBufList = bufContainerBase.GetAllFightBufList();
					bool found = false;
					LBBufBase matchedBuf = null;
					// The buff for either threshold side counts, whichever appears first in the
					// list.
					foreach (LBShipFightBuf fightBuf in fightBufList)
					{
						if (fightBuf.ConfId == energyPercentGroup.LessThanCheckAttachBufId)
						{
							found = true;
							matchedBuf = fightBuf;
							break;
						}
						if (fightBuf.ConfId == energyPercentGroup.MoreThanCheckAttachBufId)
						{
							found = true;
							matchedBuf = fightBuf;
							break;
						}
					}
					if (found && matchedBuf != null)
					{
						int propertyId = 0;
						// Reads the first property the matched buff modifies. The id comes back
						// through the out parameter and the value as the result, and both go to
						// the handler with the active flag set to true.
						int propertyValue = energyPercentGroup.GetBufFirstModifyPropertyValue(matchedBuf.ConfId, out propertyId);
						OnTacticalEquip_AttachBufByEnergyPercent(true, propertyValue, propertyId);
					}
					return;
				}
			case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBuf2SelfByEnergyAndShieldPercent:
				{
					LBTacticalEquipGroupAttachBuf2SelfByEnergyAndShieldPercentClient energyAndShieldGroup = tacticalEquipGroup as LBTacticalEquipGroupAttachBuf2SelfByEnergyAndShieldPercentClient;
					if (energyAndShieldGroup == null)
					{
						return;
					}
					IEnumerable<LBShipFightBuf> fightBufList = bufContainerBase.GetAllFightBufList();
					bool found = false;
					LBBufBase matchedBuf = null;
					bool isShieldLessLearly = false;
					bool isEnergyLessLearly = false;
					// No early exit on a single match, so both trigger buffs can be detected. The
					// loop breaks only once both flags are set. If both are present, matchedBuf
					// ends on the later one, but only the two flags reach the handler.
					foreach (LBShipFightBuf fightBuf in fightBufList)
					{
						if (fightBuf.ConfId == energyAndShieldGroup.EnergyTriggerAttachBufId)
						{
							found = true;
							matchedBuf = fightBuf;
							isEnergyLessLearly = true;
						}
						else if (fightBuf.ConfId == energyAndShieldGroup.ShieldTriggerAttachBufId)
						{
							found = true;
							matchedBuf = fightBuf;
							isShieldLessLearly = true;
						}
						if (isShieldLessLearly && isEnergyLessLearly)
						{
							break;
						}
					}
					if (found && matchedBuf != null)
					{
						OnTacticalEquip_AttachBuf2SelfByEnergyAndShieldPercent(isShieldLessLearly, isEnergyLessLearly);
					}
					return;
				}
			case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBufByShieldPercent:
				{
					LBTacticalEquipGroupAttachBuf2SelfByShieldPercentClient shieldPercentGroup = tacticalEquipGroup as LBTacticalEquipGroupAttachBuf2SelfByShieldPercentClient;
					if (shieldPercentGroup == null)
					{
						return;
					}
					IEnumerable<LBShipFightBuf> fightBufList = bufContainerBase.GetAllFightBufList();
					bool found = false;
					LBBufBase matchedBuf = null;
					bool isLessCheck = false;
					foreach (LBShipFightBuf fightBuf in fightBufList)
					{
						// isLessCheck records which side matched: true for the less-than buff,
						// false for the more-than buff. The first match ends the scan.
						if (fightBuf.ConfId == shieldPercentGroup.LessThanCheckAttachBufId)
						{
							found = true;
							matchedBuf = fightBuf;
							isLessCheck = true;
							break;
						}
						if (fightBuf.ConfId == shieldPercentGroup.MoreThanCheckAttachBufId)
						{
							found = true;
							matchedBuf = fightBuf;
							isLessCheck = false;
							break;
						}
					}
					if (found && matchedBuf != null)
					{
						OnTacticalEquip_AttachBufByShieldPercent(isLessCheck);
					}
					return;
				}
			// For these types and the ones below, no buff state is restored beyond what
			// InitTacticalEquipView already set up.
			case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBufAndInvisibleByArmorPercent:
			case TacticalEquipFunctionType.TacticalEquipFunctionType_InvisibleAndCleanPlasmaCDAndAttachBufByArmorPercent:
			case TacticalEquipFunctionType.TacticalEquipFunctionType_KeepingInvisibleForWeaponLaunch:
				return;
			case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexByTargetDitance:
			case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexBySelfEnergy:
			case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalExBySelfSpeed:
			case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexBySelfShield:
			case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexBySpeedOverload:
			case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexBySpeedOverPercent:
			case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexByTargetShieldPercent:
			case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexByLocalTargetCount:
				return;
			case TacticalEquipFunctionType.TacticalEquipFunctionType_ReduceCDByKillingHit:
				return;
			case TacticalEquipFunctionType.TacticalEquipFunctionType_RecoverySuperEnergyByKillingHit:
				return;
			case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBuffByNotBeHitForAWhile:
				return;
			case TacticalEquipFunctionType.TacticalEquipFunctionType_RecoveryShipEnergyByKillingHit:
				return;
			}
		}
	}
}
