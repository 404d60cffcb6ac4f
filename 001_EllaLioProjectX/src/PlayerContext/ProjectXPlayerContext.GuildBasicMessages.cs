/*
 * Applies server replies (acks) and server pushes (ntfs) about guilds, alliances and player search
 * to the client's player context. Each handler writes the outcome into m_lbGuild, and where needed
 * into the own ship's guild tag, character money, custom data or invade-rescue logic, then raises
 * a matching event so listeners can react. Every handler first checks its own static
 * DelegateBridge; when that is set, the whole call goes to it and the body below is skipped.
 * Several acks reuse the helper of the matching ntf, so a confirmed own change and a pushed change
 * update state the same way. OnGuildSelfInfoNtf sends a follow-up init request for players who are
 * in a guild.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using IL;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.PlayerContext
{
	public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
	{
		/// <summary>
		/// One static DelegateBridge per handler in this file. A non-null value replaces that
		/// handler's body: the handler calls it with this and its arguments and returns at once.
		/// </summary>
		private static DelegateBridge __Hotfix_OnAllianceSearchAck;
		private static DelegateBridge __Hotfix_OnGuildBaseSolarSystemSetAck;
		private static DelegateBridge __Hotfix_OnGuildChangeBasicInfo;
		private static DelegateBridge __Hotfix_OnGuildChangeBasicInfoAck;
		private static DelegateBridge __Hotfix_OnGuildChangeBasicInfoNtf;
		private static DelegateBridge __Hotfix_OnGuildChangeNameAndCode;
		private static DelegateBridge __Hotfix_OnGuildChangeNameAndCodeAck;
		private static DelegateBridge __Hotfix_OnGuildChangeNameAndCodeNtf;
		private static DelegateBridge __Hotfix_OnGuildCreateAck;
		private static DelegateBridge __Hotfix_OnGuildCurrencyInfoAck;
		private static DelegateBridge __Hotfix_OnGuildDiplomacyDetailInfoAck;
		private static DelegateBridge __Hotfix_OnGuildDiplomacyUpdateAck;
		private static DelegateBridge __Hotfix_OnGuildDiplomacyUpdateNtf;
		private static DelegateBridge __Hotfix_OnGuildDismissAck;
		private static DelegateBridge __Hotfix_OnGuildDonateTradeMoneyAck;
		private static DelegateBridge __Hotfix_OnGuildItemStoreInfoAck;
		private static DelegateBridge __Hotfix_OnGuildJoinAck;
		private static DelegateBridge __Hotfix_OnGuildJoinApplyConfirmAck;
		private static DelegateBridge __Hotfix_OnGuildJoinApplyListAck;
		private static DelegateBridge __Hotfix_OnGuildJoinNtf;
		private static DelegateBridge __Hotfix_OnGuildLeaderTransferAbortAck;
		private static DelegateBridge __Hotfix_OnGuildLeaveAck;
		private static DelegateBridge __Hotfix_OnGuildLeaveNtf;
		private static DelegateBridge __Hotfix_OnGuildLogoInfoNtf;
		private static DelegateBridge __Hotfix_OnGuildLogoSetAck;
		private static DelegateBridge __Hotfix_OnGuildMainPanelInfoAck;
		private static DelegateBridge __Hotfix_OnGuildMemberInvadedEndNtf;
		private static DelegateBridge __Hotfix_OnGuildMemberInvadedStartNtf;
		private static DelegateBridge __Hotfix_OnGuildMemberJobUpdateAck;
		private static DelegateBridge __Hotfix_OnGuildMemberJobUpdateNtf;
		private static DelegateBridge __Hotfix_OnGuildMemberListInfoAck;
		private static DelegateBridge __Hotfix_OnGuildMemberRemoveAck;
		private static DelegateBridge __Hotfix_OnGuildMessageDeleteAck;
		private static DelegateBridge __Hotfix_OnGuildMessageGetAck;
		private static DelegateBridge __Hotfix_OnGuildMessageWriteAck;
		private static DelegateBridge __Hotfix_OnGuildSearch4JoinAck;
		private static DelegateBridge __Hotfix_OnGuildSearchAck;
		private static DelegateBridge __Hotfix_OnGuildSelfInfoNtf;
		private static DelegateBridge __Hotfix_OnGuildStaffingLogListAck;
		private static DelegateBridge __Hotfix_OnGuildUndismissAck;
		private static DelegateBridge __Hotfix_OnPlayerGuildInfoInitAck;
		private static DelegateBridge __Hotfix_OnPlayerSearchAck;
		/// <summary>
		/// Entry point for the push describing the player's own guild: stores it, retags the ship,
		/// then requests the remaining guild data.
		/// </summary>
		public void OnGuildSelfInfoNtf(GuildSelfInfoNtf ntf)
		{
			// Same guard in every handler: if a bridge is installed, forward the message and skip
			// all local handling, events included.
			if (__Hotfix_OnGuildSelfInfoNtf != null)
			{
				__Hotfix_OnGuildSelfInfoNtf.__Gen_Delegate_Imp5(this, ntf);
				return;
			}


			// Must run before the GetGuildId check below, so that check sees the guild id from
			// this push and not a stale one.
			m_lbGuild.OnGuildSelfInfoNtf(ntf);
			// The ship tag is only refreshed when the player has a ship and the push carries basic
			// info; m_lbGuild is updated either way.
			if (this.SelfShip != null && ntf.BasicInfo != null)
			{
				this.SelfShip.GetLBGuildInfo().UpdateShipGuildInfo(ntf.BasicInfo.GuildId, ntf.BasicInfo.CodeName, ntf.BasicInfo.AllianceId, ntf.BasicInfo.AllianceName);
			}
			// A guild id of 0 or less means no guild, so no init request is sent in that case.
			if (m_lbGuild.GetGuildId() > 0)
			{
				uint applyForListVersion = m_lbGuild.GetApplyListInfo().version;
				uint messageVersion = m_lbGuild.GetGuildMessageVersion();
				int finalBenefitsVersion = m_lbGuild.GetFinalBenefitsListVersion(m_gameUserId);
				// Passes the versions currently held by m_lbGuild for the apply list, message
				// board and final benefits list; the ack type of this request is handled by
				// OnPlayerGuildInfoInitAck.
				SendPlayerGuildInfoInitReq(applyForListVersion, messageVersion, finalBenefitsVersion);
			}
		}

		public void OnPlayerGuildInfoInitAck(PlayerGuildInfoInitAck ack)
		{
			if (__Hotfix_OnPlayerGuildInfoInitAck != null)
			{
				__Hotfix_OnPlayerGuildInfoInitAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			// Stores the data unchanged, without checking its result; no event is raised for this
			// ack.
			m_lbGuild.OnPlayerGuildInfoInitAck(ack);
		}

		public void OnGuildSearch4JoinAck(GuildSearch4JoinAck ack)
		{
			if (__Hotfix_OnGuildSearch4JoinAck != null)
			{
				__Hotfix_OnGuildSearch4JoinAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			Debug.Log($"OnGuildSearch4JoinAck msg.Result = {ack.Result}, msg.GuildList = {ack.GuildList} msg.SelfApplyList = {ack.SelfApplyList}");
			// On a nonzero result the search result is not stored, but the event below still fires
			// with the code so listeners can handle the failure.
			if (ack.Result != 0)
			{
				Debug.LogError($"OnGuildSearch4JoinAck error : msg.Result == {ack.Result}");
			}
			else
			{
				m_lbGuild.OnGuildSearch4JoinAck(ack);
			}
			if (GuildSearch4JoinAckEvent != null)
			{
				GuildSearch4JoinAckEvent(ack.Result);
			}
		}

		public void OnGuildChangeNameAndCodeAck(GuildChangeNameAndCodeAck ack)
		{
			if (__Hotfix_OnGuildChangeNameAndCodeAck != null)
			{
				__Hotfix_OnGuildChangeNameAndCodeAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			// Result 0 means success. The local rename runs through the same helper as the push,
			// so both paths update m_lbGuild and raise GuildChangeNameAndCodeNtfEvent.
			if (ack.Result == 0)
			{
				OnGuildChangeNameAndCode(ack.NewGuildName, ack.NewGuildCode);
				// The cost comes from a configurable constant and is subtracted locally. For
				// example, a constant of 300 leads to ModifyRealMoney(-300,
				// GuildChangeNameAndCode).
				long realMoney = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_ChangeGuildNameAndCodeRealMoneyCost).Value;
				m_lbCharacter.ModifyRealMoney(-realMoney, OperatieLogMoneyChangeType.GuildChangeNameAndCode);
			}
			// Raised on success and failure alike, always after any state change, so listeners
			// read the updated guild data.
			if (GuildChangeNameAndCodeAckEvent != null)
			{
				GuildChangeNameAndCodeAckEvent(ack.Result);
			}
		}

		public void OnGuildChangeBasicInfoAck(GuildChangeBasicInfoAck ack)
		{
			if (__Hotfix_OnGuildChangeBasicInfoAck != null)
			{
				__Hotfix_OnGuildChangeBasicInfoAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			if (ack.Result == 0)
			{
				// The raw integer fields are cast straight to the enums; no range check is done
				// here.
				OnGuildChangeBasicInfo((GuildAllianceLanguageType)ack.LanguageType, (GuildJoinPolicy)ack.JoinPllicy, ack.Manifesto, ack.Announcement);
			}
			if (GuildChangeBasicInfoAckEvent != null)
			{
				GuildChangeBasicInfoAckEvent(ack.Result);
			}
		}

		public void OnGuildLeaveAck(GuildLeaveAck ack)
		{
			if (__Hotfix_OnGuildLeaveAck != null)
			{
				__Hotfix_OnGuildLeaveAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			// On success this reuses the leave-push handler with a null argument. That skips its
			// log line but runs the same cleanup of guild data, read reports and the ship tag.
			if (ack.Result == 0)
			{
				OnGuildLeaveNtf();
			}
			if (GuildLeavelAckEvent != null)
			{
				GuildLeavelAckEvent(ack.Result);
			}
		}

		/// <summary>
		/// Only logs and forwards the whole ack to listeners. Joined-guild state is applied in
		/// OnGuildJoinNtf, not here.
		/// </summary>
		public void OnGuildJoinAck(GuildJoinAck ack)
		{
			if (__Hotfix_OnGuildJoinAck != null)
			{
				__Hotfix_OnGuildJoinAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			Debug.Log($"OnGuildJoinAck msg.Result = {ack.Result}, msg.GuildId = {ack.GuildId}");
			if (ack.Result != 0)
			{
				Debug.Log($"OnGuildJoinAck error : msg.Result == {ack.Result}");
			}
			if (GuildJoinAckEvent != null)
			{
				GuildJoinAckEvent(ack);
			}
		}

		public void OnGuildJoinNtf(GuildJoinNtf ntf)
		{
			if (__Hotfix_OnGuildJoinNtf != null)
			{
				__Hotfix_OnGuildJoinNtf.__Gen_Delegate_Imp5(this, ntf);
				return;
			}


			// Stores the joined guild before retagging the ship and raising the event, so
			// listeners see the new membership.
			m_lbGuild.OnGuildJoinNtf(ntf);
			if (this.SelfShip != null && ntf.BasicInfo != null)
			{
				this.SelfShip.GetLBGuildInfo().UpdateShipGuildInfo(ntf.BasicInfo.GuildId, ntf.BasicInfo.CodeName, ntf.BasicInfo.AllianceId, ntf.BasicInfo.AllianceName);
			}
			if (GuildJoinNtfEvent != null)
			{
				GuildJoinNtfEvent(ntf);
			}
		}

		public void OnGuildCreateAck(GuildCreateAck ack)
		{
			if (__Hotfix_OnGuildCreateAck != null)
			{
				__Hotfix_OnGuildCreateAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			Debug.Log($"OnGuildCreateAck msg.Result = {ack.Result}, msg.GuildInfo = {ack.GuildInfo}");
			if (ack.Result != 0)
			{
				Debug.LogError($"OnGuildCreateAck error : msg.Result == {ack.Result}");
			}
			// Only a successful create stores the guild, retags the ship and charges the creation
			// cost.
			if (ack.Result == 0)
			{
				m_lbGuild.OnGuildCreateAck(ack);
				// All three of SelfShip, GuildInfo and its BasicInfo must be non-null for the ship
				// tag to be updated.
				if (this.SelfShip != null && ack.GuildInfo != null && ack.GuildInfo.BasicInfo != null)
				{
					this.SelfShip.GetLBGuildInfo().UpdateShipGuildInfo(ack.GuildInfo.BasicInfo.GuildId, ack.GuildInfo.BasicInfo.CodeName, ack.GuildInfo.BasicInfo.AllianceId, ack.GuildInfo.BasicInfo.AllianceName);
				}
				// Trade money is deducted locally by the configured creation cost, e.g. a constant
				// of 5000 becomes ModifyTradeMoney(-5000, GuildCreate).
				long tradeMoney = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_CreateGuildTradeMoneyCost).Value;
				m_lbCharacter.ModifyTradeMoney(-tradeMoney, OperatieLogMoneyChangeType.GuildCreate);
			}
			if (GuildCreateAckEvent != null)
			{
				GuildCreateAckEvent(ack.Result);
			}
		}

		public void OnGuildMemberListInfoAck(GuildMemberListInfoAck ack)
		{
			if (__Hotfix_OnGuildMemberListInfoAck != null)
			{
				__Hotfix_OnGuildMemberListInfoAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			Debug.Log($"OnGuildCreateAck msg.Result = {ack.Result}");
			if (ack.Result != 0)
			{
				Debug.LogError($"OnGuildCreateAck error : msg.Result == {ack.Result}");
			}
			// Unlike most acks here, the member list is passed to m_lbGuild even when Result is
			// nonzero.
			m_lbGuild.OnGuildMemberListInfoAck(ack);
			if (GuildMemberListInfoAckEvent != null)
			{
				GuildMemberListInfoAckEvent(ack.Result);
			}
		}

		public void OnGuildMemberRemoveAck(GuildMemberRemoveAck ack)
		{
			if (__Hotfix_OnGuildMemberRemoveAck != null)
			{
				__Hotfix_OnGuildMemberRemoveAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			Debug.Log($"OnGuildCreateAck msg.Result = {ack.Result}");
			if (ack.Result != 0)
			{
				Debug.LogError($"OnGuildCreateAck error : msg.Result == {ack.Result}");
			}
			if (ack.Result == 0)
			{
				// On success the member is removed locally by the user id carried in the ack.
				m_lbGuild.RemoveGuildMember(ack.PlayerGameUserId);
			}
			if (GuildMemberRemoveAckEvent != null)
			{
				GuildMemberRemoveAckEvent(ack.Result);
			}
		}

		/// <summary>
		/// Handles the main panel data for the own guild or for another guild, choosing the target
		/// by comparing guild ids.
		/// </summary>
		public void OnGuildMainPanelInfoAck(GuildMainPanelInfoAck ack)
		{
			GuildBasicInfo basicInfo = null;
			GuildSimpleRuntimeInfo simpleRuntimeInfo = null;
			GuildDynamicInfo dynamicInfo = null;
			List<GuildMomentsInfo> momentsBriefList = new List<GuildMomentsInfo>();
			if (__Hotfix_OnGuildMainPanelInfoAck != null)
			{
				__Hotfix_OnGuildMainPanelInfoAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			// On failure nothing is converted or stored; only the event fires.
			if (ack.Result != 0)
			{
				Debug.Log($"GuildMainPanelInfoAck error : msg.Result == {ack.Result}");
			}
			else
			{
				// Defaults to own guild, so a reply without BasicInfo is stored as own-guild data.
				// With BasicInfo, guild id 42 against an own id of 42 goes to the own-guild path;
				// guild id 17 goes to the target path.
				bool isSelf = true;
				if (ack.BasicInfo != null)
				{
					basicInfo = CommonLogicUtil.Convert2GuildBasicInfo(ack.BasicInfo);
					isSelf = (basicInfo.m_guildId == m_lbGuild.GetGuildId());
				}
				// Each optional part is converted only if present; a missing part is passed on as
				// null.
				if (ack.SimpleRuntimeInfo != null)
				{
					simpleRuntimeInfo = CommonLogicUtil.Convert2GuildSimpleRuntimeInfo(ack.SimpleRuntimeInfo);
				}
				if (ack.DynamicInfo != null)
				{
					dynamicInfo = CommonLogicUtil.Convert2GuildDynamicInfo(ack.DynamicInfo);
				}
				// A missing moments list yields an empty list, never null.
				if (ack.GuildMomentsBriefInfoList != null)
				{
					foreach (ProGuildMomentsInfo proInfo in ack.GuildMomentsBriefInfoList)
					{
						momentsBriefList.Add(CommonLogicUtil.Convert2GuildMomentsInfo(proInfo));
					}
				}
				if (isSelf)
				{
					// Only the own-guild path passes the message board and moments versions; the
					// target path drops them.
					m_lbGuild.OnGuildMainPanelInfoAck(basicInfo, simpleRuntimeInfo, dynamicInfo, ack.GuildMessageBoardInfoVersion, momentsBriefList, ack.MomentsBriefInfoVersion);
				}
				else
				{
					m_lbGuild.OnTargetGuildMainPanelInfoAck(basicInfo, simpleRuntimeInfo, dynamicInfo, momentsBriefList);
				}
			}
			if (GuildMainPanelInfoAckEvent != null)
			{
				GuildMainPanelInfoAckEvent(ack.Result);
			}
		}

		public void OnGuildChangeNameAndCodeNtf(GuildChangeNameAndCodeNtf ntf)
		{
			if (__Hotfix_OnGuildChangeNameAndCodeNtf != null)
			{
				__Hotfix_OnGuildChangeNameAndCodeNtf.__Gen_Delegate_Imp5(this, ntf);
				return;
			}


			// Shared with the ack path through OnGuildChangeNameAndCode; the push carries no cost,
			// so no money changes here.
			OnGuildChangeNameAndCode(ntf.NewGuildName, ntf.NewGuildCode);
		}

		/// <summary>
		/// Common step for a rename from ack or push: updates m_lbGuild, then notifies listeners
		/// with the new name and code.
		/// </summary>
		public void OnGuildChangeNameAndCode(string name, string code)
		{
			if (__Hotfix_OnGuildChangeNameAndCode != null)
			{
				__Hotfix_OnGuildChangeNameAndCode.__Gen_Delegate_Imp26(this, name, code);
				return;
			}


			m_lbGuild.OnGuildChangeNameAndCodeNtf(name, code);
			if (GuildChangeNameAndCodeNtfEvent != null)
			{
				GuildChangeNameAndCodeNtfEvent(name, code);
			}
		}

		public void OnGuildLogoInfoNtf(GuildLogoInfoNtf ntf)
		{
			if (__Hotfix_OnGuildLogoInfoNtf != null)
			{
				__Hotfix_OnGuildLogoInfoNtf.__Gen_Delegate_Imp5(this, ntf);
				return;
			}


			// The proto logo is converted before storing; no event is raised for this push.
			m_lbGuild.OnGuildLogoInfoNtf(CommonLogicUtil.Convert2GuildLogoInfo(ntf.Logo));
		}

		public void OnGuildLogoSetAck(GuildLogoSetAck ack)
		{
			if (__Hotfix_OnGuildLogoSetAck != null)
			{
				__Hotfix_OnGuildLogoSetAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			// On success the logo is stored with the same call as the push, and the configured
			// real-money cost is subtracted locally.
			if (ack.Result == 0)
			{
				m_lbGuild.OnGuildLogoInfoNtf(CommonLogicUtil.Convert2GuildLogoInfo(ack.Logo));
				long realMoney = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_ChangeGuildLogoRealMoneyCost).Value;
				m_lbCharacter.ModifyRealMoney(-realMoney, OperatieLogMoneyChangeType.GuildLogoSet);
			}
			if (GuildLogoSetAckEvent != null)
			{
				GuildLogoSetAckEvent(ack.Result);
			}
		}

		public void OnGuildChangeBasicInfoNtf(GuildChangeBasicInfoNtf ntf)
		{
			if (__Hotfix_OnGuildChangeBasicInfoNtf != null)
			{
				__Hotfix_OnGuildChangeBasicInfoNtf.__Gen_Delegate_Imp5(this, ntf);
				return;
			}


			// Casts the raw fields to enums and routes through the helper shared with the ack
			// path.
			OnGuildChangeBasicInfo((GuildAllianceLanguageType)ntf.LanguageType, (GuildJoinPolicy)ntf.JoinPllicy, ntf.Manifesto, ntf.Announcement);
		}

		/// <summary>
		/// Common step for basic-info changes from ack or push.
		/// </summary>
		public void OnGuildChangeBasicInfo(GuildAllianceLanguageType languageType, GuildJoinPolicy joinPolicy, string manifesto, string announcement)
		{
			if (__Hotfix_OnGuildChangeBasicInfo != null)
			{
				__Hotfix_OnGuildChangeBasicInfo.__Gen_Delegate_Imp3349(this, languageType, joinPolicy, manifesto, announcement);
				return;
			}


			// m_lbGuild takes the arguments in a different order (manifesto and announcement
			// before the join policy), and the event omits the join policy.
			m_lbGuild.OnGuildChangeBasicInfoNtf(languageType, manifesto, announcement, joinPolicy);
			if (GuildChangeBasicInfoNtfEvent != null)
			{
				GuildChangeBasicInfoNtfEvent(languageType, manifesto, announcement);
			}
		}

		/// <summary>
		/// The argument is optional: OnGuildLeaveAck calls this with null, and only a real push is
		/// logged.
		/// </summary>
		public void OnGuildLeaveNtf(GuildLeaveNtf ntf = null)
		{
			if (__Hotfix_OnGuildLeaveNtf != null)
			{
				__Hotfix_OnGuildLeaveNtf.__Gen_Delegate_Imp5(this, ntf);
				return;
			}


			if (ntf != null)
			{
				Debug.Log("OnGuildLeaveNtf");
			}
			// Clears local guild membership for this user and the stored read state of lost
			// reports.
			m_lbGuild.OnSelfLeaveGuild(m_gameUserId);
			m_lbCustomData.ClearHaveReadLostReport();
			if (this.SelfShip != null)
			{
				// Resets the ship tag to no guild: ids 0, a null code name and an empty alliance
				// name.
				this.SelfShip.GetLBGuildInfo().UpdateShipGuildInfo(0, null, 0, string.Empty);
			}
			if (GuildLeaveNtfEvent != null)
			{
				GuildLeaveNtfEvent();
			}
		}

		public void OnPlayerSearchAck(PlayerSearchAck ack)
		{
			if (__Hotfix_OnPlayerSearchAck != null)
			{
				__Hotfix_OnPlayerSearchAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			Debug.Log("OnPlayerSearchAck");
			if (PlayerSearchAckEvent != null)
			{
				// A reply without Info gives listeners null instead of a converted player.
				PlayerSearchAckEvent((ack.Info != null) ? CommonLogicUtil.Convert2PlayerSimplestInfo(ack.Info) : null);
			}
		}

		public void OnGuildSearchAck(GuildSearchAck ack)
		{
			if (__Hotfix_OnGuildSearchAck != null)
			{
				__Hotfix_OnGuildSearchAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			Debug.Log("OnGuildSearchAck");
			// The guild list is converted only when someone listens; with no subscribers the ack
			// is just logged.
			if (GuildSearchAckEvent != null)
			{
				List<GuildSimplestInfo> guildList = new List<GuildSimplestInfo>();
				foreach (ProGuildSimplestInfo proInfo in ack.GuildList)
				{
					guildList.Add(CommonLogicUtil.Convert2GuildSimplestInfo(proInfo));
				}
				GuildSearchAckEvent(guildList);
			}
		}

		public void OnAllianceSearchAck(AllianceSearchAck ack)
		{
			if (__Hotfix_OnAllianceSearchAck != null)
			{
				__Hotfix_OnAllianceSearchAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			Debug.Log("OnAllianceSearchAck");
			if (AllianceSearchAckEvent != null)
			{
				List<AllianceBasicInfo> allianceList = new List<AllianceBasicInfo>();
				// Same pattern as the guild search: convert each proto entry and hand the list to
				// listeners, nothing stored.
				foreach (ProAllianceBasicInfo proInfo in ack.AllianceList)
				{
					allianceList.Add(CommonLogicUtil.Convert2AllianceBasicInfo(proInfo));
				}
				AllianceSearchAckEvent(allianceList);
			}
		}

		public void OnGuildDiplomacyUpdateAck(GuildDiplomacyUpdateAck ack)
		{
			if (__Hotfix_OnGuildDiplomacyUpdateAck != null)
			{
				__Hotfix_OnGuildDiplomacyUpdateAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			// This ack changes no local state; diplomacy changes are applied by
			// OnGuildDiplomacyUpdateNtf.
			if (ack.Result != 0)
			{
				Debug.LogError($"GuildDiplomacyUpdateAck error : msg.Result == {ack.Result}");
			}
			if (GuildDiplomacyUpdateAckEvent != null)
			{
				GuildDiplomacyUpdateAckEvent(ack.Result);
			}
		}

		public void OnGuildDiplomacyUpdateNtf(GuildDiplomacyUpdateNtf ntf)
		{
			if (__Hotfix_OnGuildDiplomacyUpdateNtf != null)
			{
				__Hotfix_OnGuildDiplomacyUpdateNtf.__Gen_Delegate_Imp5(this, ntf);
				return;
			}


			// The push updates m_lbGuild before listeners get the raw message.
			m_lbGuild.OnGuildDiplomacyUpdateNtf(ntf);
			if (GuildDiplomacyUpdateNtfEvent != null)
			{
				GuildDiplomacyUpdateNtfEvent(ntf);
			}
		}

		public void OnGuildDismissAck(GuildDismissStartAck ack)
		{
			if (__Hotfix_OnGuildDismissAck != null)
			{
				__Hotfix_OnGuildDismissAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			if (ack.Result == 0)
			{
				// Starting dismissal stores the end time from the server as ticks.
				m_lbGuild.OnSetDismissEndTime(ack.GuildDismissEndTime);
			}
			if (GuildDismissAckEvent != null)
			{
				GuildDismissAckEvent(ack.Result);
			}
		}

		public void OnGuildUndismissAck(GuildDismissAbortAck ack)
		{
			if (__Hotfix_OnGuildUndismissAck != null)
			{
				__Hotfix_OnGuildUndismissAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			if (ack.Result == 0)
			{
				// Aborting dismissal resets the stored end time to DateTime.MinValue.Ticks, which
				// is 0.
				m_lbGuild.OnSetDismissEndTime(DateTime.MinValue.Ticks);
			}
			if (GuildUndismissAckEvent != null)
			{
				GuildUndismissAckEvent(ack.Result);
			}
		}

		public void OnGuildDiplomacyDetailInfoAck(GuildDiplomacyDetailInfoAck ack)
		{
			if (__Hotfix_OnGuildDiplomacyDetailInfoAck != null)
			{
				__Hotfix_OnGuildDiplomacyDetailInfoAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			if (ack.Result != 0)
			{
				Debug.LogError($"OnGuildDiplomacyDetailInfoAck error : msg.Result == {ack.Result}");
			}
			else
			{
				// Detailed diplomacy data is stored only on success; the event fires in both
				// cases.
				m_lbGuild.OnGuildDiplomacyDetailInfoAck(ack);
			}
			if (GuildDiplomacyDetailInfoAckEvent != null)
			{
				GuildDiplomacyDetailInfoAckEvent(ack.Result);
			}
		}

		public void OnGuildBaseSolarSystemSetAck(GuildBaseSolarSystemSetAck ack)
		{
			if (__Hotfix_OnGuildBaseSolarSystemSetAck != null)
			{
				__Hotfix_OnGuildBaseSolarSystemSetAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			if (ack.Result != 0)
			{
				Debug.LogError($"GuildBaseSolarSystemSetAck error : msg.Result == {ack.Result}");
			}
			else
			{
				// The ack carries only the result, so m_lbGuild is called with no arguments on
				// success.
				m_lbGuild.OnGuildBaseSolarSystemSetAck();
			}
			if (GuildBaseSolarSystemSetAckEvent != null)
			{
				GuildBaseSolarSystemSetAckEvent(ack.Result);
			}
		}

		public void OnGuildMemberInvadedStartNtf(GuildMemberInvadedStartNtf ntf)
		{
			if (__Hotfix_OnGuildMemberInvadedStartNtf != null)
			{
				__Hotfix_OnGuildMemberInvadedStartNtf.__Gen_Delegate_Imp5(this, ntf);
				return;
			}


			// Reads RescueInfo.SourceSignalInfo directly for the log, then passes the converted
			// rescue info to the invade-rescue logic.
			Debug.Log($"OnGuildMemberInvadedStartNtf :InstanceId == {ntf.RescueInfo.SourceSignalInfo.InstanceId}");
			m_lbPVPInvadeRescue.OnGuildMemberInvadeStart(CommonLogicUtil.Convert2PVPInvadeRescueInfo(ntf.RescueInfo));
		}

		public void OnGuildMemberInvadedEndNtf(GuildMemberInvadedEndNtf ntf)
		{
			if (__Hotfix_OnGuildMemberInvadedEndNtf != null)
			{
				__Hotfix_OnGuildMemberInvadedEndNtf.__Gen_Delegate_Imp5(this, ntf);
				return;
			}


			Debug.Log($"GuildMemberInvadedEndNtf :InstanceId == {ntf.SignalInstanceId}");
			// The end push passes the signal instance id and the manual quest's solar system and
			// scene instance ids straight through.
			m_lbPVPInvadeRescue.OnGuildMemberInvadeEnd(ntf.SignalInstanceId, ntf.ManualQuestSolarSystemId, ntf.ManualQuestSceneInstanceId);
		}

		public void OnGuildStaffingLogListAck(GuildStaffingLogListAck ack)
		{
			if (__Hotfix_OnGuildStaffingLogListAck != null)
			{
				__Hotfix_OnGuildStaffingLogListAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			// Unlike the other acks, this event fires only on success; a failed reply is logged
			// and nothing else happens.
			if (ack.Result != 0)
			{
				Debug.LogError($"GuildBaseSolarSystemSetAck error : msg.Result == {ack.Result}");
			}
			else
			{
				m_lbGuild.OnStaffingLogListAck(ack);
				if (GuildStaffingLogListAckEvent != null)
				{
					GuildStaffingLogListAckEvent(ack.Result);
				}
			}
		}

		private void OnGuildMemberJobUpdateNtf(GuildMemberJobUpdateNtf msg)
		{
			if (__Hotfix_OnGuildMemberJobUpdateNtf != null)
			{
				__Hotfix_OnGuildMemberJobUpdateNtf.__Gen_Delegate_Imp5(this, msg);
				return;
			}


			// Logs the number of job changes, stores them, then forwards the raw push to
			// listeners.
			Debug.Log($"GuildMemberJobUpdateNtf :jobs.count == {msg.Jobs.Count}");
			m_lbGuild.OnGuildMemberJobUpdateNtf(msg);
			if (OnGuildMemberJobUpdateNtfEvent != null)
			{
				OnGuildMemberJobUpdateNtfEvent(msg);
			}
		}

		private void OnGuildMemberJobUpdateAck(GuildMemberJobUpdateAck msg)
		{
			if (__Hotfix_OnGuildMemberJobUpdateAck != null)
			{
				__Hotfix_OnGuildMemberJobUpdateAck.__Gen_Delegate_Imp5(this, msg);
				return;
			}


			if (msg.Result != 0)
			{
				Debug.LogError($"GuildMemberJobUpdateAck error : msg.Result == {msg.Result}");
			}
			// Only a successful job update is stored; listeners get the whole ack either way.
			if (msg.Result == 0)
			{
				m_lbGuild.OnGuildMemberJobUpdateAck(msg);
			}
			if (GuildMemberJobUpdateAckEvent != null)
			{
				GuildMemberJobUpdateAckEvent(msg);
			}
		}

		private void OnGuildJoinApplyConfirmAck(GuildJoinApplyConfirmAck ack)
		{
			if (__Hotfix_OnGuildJoinApplyConfirmAck != null)
			{
				__Hotfix_OnGuildJoinApplyConfirmAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			// Only logs the result and notifies listeners; no local apply-list state changes here.
			Debug.Log($"GuildJoinApplyConfirmAck : msg.Result == {ack.Result}");
			if (GuildJoinApplyConfirmAckEvent != null)
			{
				GuildJoinApplyConfirmAckEvent(ack.Result);
			}
		}

		private void OnGuildJoinApplyListAck(GuildJoinApplyListAck ack)
		{
			if (__Hotfix_OnGuildJoinApplyListAck != null)
			{
				__Hotfix_OnGuildJoinApplyListAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			Debug.Log($"GuildJoinApplyListAck : msg.Result == {ack.Result}");
			// The apply list is stored only on success; listeners get the full ack regardless.
			if (ack.Result == 0)
			{
				m_lbGuild.OnGuildApplyForListAck(ack);
			}
			if (GuildJoinApplyListAckEvent != null)
			{
				GuildJoinApplyListAckEvent(ack);
			}
		}

		private void OnGuildMessageGetAck(GuildMessageGetAck ack)
		{
			if (__Hotfix_OnGuildMessageGetAck != null)
			{
				__Hotfix_OnGuildMessageGetAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			// The three message-board acks share one shape: log a failure or store on success,
			// then raise the event with the result.
			if (ack.Result != 0)
			{
				Debug.LogError($"GuildMessageGetAck error : msg.Result == {ack.Result}");
			}
			else
			{
				Debug.Log("OnGuildMessageGetAck");
				m_lbGuild.OnGuildMessageGetAck(ack);
			}
			if (GuildMessageGetAckEvent != null)
			{
				GuildMessageGetAckEvent(ack.Result);
			}
		}

		private void OnGuildMessageWriteAck(GuildMessageWriteAck ack)
		{
			if (__Hotfix_OnGuildMessageWriteAck != null)
			{
				__Hotfix_OnGuildMessageWriteAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			if (ack.Result != 0)
			{
				Debug.LogError($"GuildMessageWriteAck error : msg.Result == {ack.Result}");
			}
			else
			{
				Debug.Log("OnGuildMessageWriteAck");
				m_lbGuild.OnGuildMessageWriteAck(ack);
			}
			if (GuildMessageWriteAckEvent != null)
			{
				GuildMessageWriteAckEvent(ack.Result);
			}
		}

		private void OnGuildMessageDeleteAck(GuildMessageDeleteAck ack)
		{
			if (__Hotfix_OnGuildMessageDeleteAck != null)
			{
				__Hotfix_OnGuildMessageDeleteAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			if (ack.Result != 0)
			{
				Debug.LogError($"GuildMessageDeleteAck error : msg.Result == {ack.Result}");
			}
			else
			{
				Debug.Log("OnGuildMessageDeleteAck");
				m_lbGuild.OnGuildMessageDeleteAck(ack);
			}
			if (GuildMessageDeleteAckEvent != null)
			{
				GuildMessageDeleteAckEvent(ack.Result);
			}
		}

		private void OnGuildLeaderTransferAbortAck(GuildLeaderTransferAbortAck ack)
		{
			if (__Hotfix_OnGuildLeaderTransferAbortAck != null)
			{
				__Hotfix_OnGuildLeaderTransferAbortAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			Debug.Log($"GuildMemberJobUpdateAck :Result == {ack.Result}");
			if (ack.Result == 0)
			{
				// A successful abort of the leader transfer is applied from the ack itself.
				m_lbGuild.OnGuildLeaderTransferAbortAck(ack);
			}
			if (GuildLeaderTransferAbortAckEvent != null)
			{
				GuildLeaderTransferAbortAckEvent(ack.Result);
			}
		}

		private void OnGuildItemStoreInfoAck(GuildItemStoreInfoAck ack)
		{
			if (__Hotfix_OnGuildItemStoreInfoAck != null)
			{
				__Hotfix_OnGuildItemStoreInfoAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			Debug.Log($"GuildItemStoreInfoAck :Result == {ack.Result}");
			if (ack.Result == 0)
			{
				// The item data comes from the m_dsGuildItemStoreInfoList field, not from the ack,
				// which only holds the result. The list is cleared after handing it to m_lbGuild,
				// so the next reply starts empty.
				m_lbGuild.UpdateGuildItemStoreInfo(m_dsGuildItemStoreInfoList);
				m_dsGuildItemStoreInfoList.Clear();
			}
			else
			{
				Debug.LogError($"GuildItemStoreInfoAck :Result == {ack.Result}");
			}
			if (GuildItemStoreInfoAckEvent != null)
			{
				GuildItemStoreInfoAckEvent(ack.Result);
			}
		}

		private void OnGuildCurrencyInfoAck(GuildCurrencyInfoAck ack)
		{
			if (__Hotfix_OnGuildCurrencyInfoAck != null)
			{
				__Hotfix_OnGuildCurrencyInfoAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			Debug.Log($"OnGuildCurrencyInfoAck :Result == {ack.Result}");
			if (ack.Result == 0)
			{
				// The currency info is converted from the proto form and stored only on success.
				m_lbGuild.UpdateGuildCurrency(CommonLogicUtil.Convert2GuildCurrencyInfo(ack.CurrencyInfo));
			}
			else
			{
				Debug.LogError($"GuildCurrencyInfoAck :Result == {ack.Result}");
			}
			if (OnGuildCurrencyInfoAckEvent != null)
			{
				OnGuildCurrencyInfoAckEvent(ack.Result);
			}
		}

		private void OnGuildDonateTradeMoneyAck(GuildDonateTradeMoneyAck ack)
		{
			if (__Hotfix_OnGuildDonateTradeMoneyAck != null)
			{
				__Hotfix_OnGuildDonateTradeMoneyAck.__Gen_Delegate_Imp5(this, ack);
				return;
			}


			Debug.Log($"GuildDonateAck :Result == {ack.Result}");
			if (ack.Result == 0)
			{
				// The donated amount is subtracted from the character's trade money, e.g. a
				// donation of 1000 becomes ModifyTradeMoney(-1000, None). The guild then records
				// the same amount.
				m_lbCharacter.ModifyTradeMoney(-1 * ack.DonateTradeMoney, OperatieLogMoneyChangeType.None);
				m_lbGuild.OnGuildGameGuildDonateAck(ack.DonateTradeMoney);
			}
			else
			{
				Debug.LogError($"GuildDonateAck :Result == {ack.Result}");
			}
			if (GuildDonateTradeMoneyAckEvent != null)
			{
				GuildDonateTradeMoneyAckEvent(ack.Result);
			}
		}
	}
}
