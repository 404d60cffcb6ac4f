/*
 * Handles session-level server messages for the player context: disconnect and heartbeat notices,
 * config checksum checks, the player-info init handshake, and replies to character creation,
 * rename and reset. It also covers world entry, gift-key exchange and solar-system transfer
 * notices. Most handlers log the message, update a few fields and raise a matching event, so other
 * code reacts through subscriptions. The handshake runs in order: BuildPlayerInfoInitReq reports
 * local data-section versions, OnPlayerInfoInitAck drops local lists the server holds fewer
 * entries of, and OnPlayerInfoInitEndNtf sets up every logic block once. Tick then drives data
 * sections, logic blocks and the solar system, with logic blocks ticking only after init. Every
 * member first checks a static DelegateBridge field and, if one is set, hands the whole call to it
 * instead of running its own body.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.Utils;
using IL;
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
	public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
	{
		/// <summary>
		/// Each static field pairs with one method or event accessor below. When the field is
		/// non-null, that member passes its arguments to the bridge, skips its own body and returns
		/// the bridge's result where it has one. Static reference fields start as null, so the
		/// plain code runs until a bridge is assigned.
		/// </summary>
		private static DelegateBridge __Hotfix_BuildPlayerInfoInitReq;
		private static DelegateBridge __Hotfix_CalcNextDailyRefreshTime;
		private static DelegateBridge __Hotfix_CalcNextWeeklyRefreshTime;
		private static DelegateBridge __Hotfix_GetServerAreaId;
		private static DelegateBridge __Hotfix_IsPlayerInfoInitAck4CheckOnly;
		private static DelegateBridge __Hotfix_OnApplicationPause;
		private static DelegateBridge __Hotfix_OnChangePlayerNameAck;
		private static DelegateBridge __Hotfix_OnConfigDataMD5Ntf;
		private static DelegateBridge __Hotfix_OnCreateCharactorAck;
		private static DelegateBridge __Hotfix_OnExchangeGiftCDKeyAck;
		private static DelegateBridge __Hotfix_OnPlayerDailyRereshNtf;
		private static DelegateBridge __Hotfix_OnPlayerExpAddNtf;
		private static DelegateBridge __Hotfix_OnPlayerInfoInitAck;
		private static DelegateBridge __Hotfix_OnPlayerInfoInitEndNtf;
		private static DelegateBridge __Hotfix_OnPlayerShipBasicInfoSyncNtf;
		private static DelegateBridge __Hotfix_OnResetCharactorInfoAck;
		private static DelegateBridge __Hotfix_OnServerDisconnectNtf;
		private static DelegateBridge __Hotfix_OnServerHeartBeatNtf;
		private static DelegateBridge __Hotfix_OnSolarSystemTransferPrepareStartNtf;
		private static DelegateBridge __Hotfix_OnSolarSystemTransferStartNtf;
		private static DelegateBridge __Hotfix_OnWorldEnterAck;
		private static DelegateBridge __Hotfix_Tick;
		private static DelegateBridge __Hotfix_TickLogicBlock;
		private static DelegateBridge __Hotfix_add_EventOnApplicationPause;
		private static DelegateBridge __Hotfix_add_EventOnChangePlayerNameAck;
		private static DelegateBridge __Hotfix_add_EventOnCreateCharactorAck;
		private static DelegateBridge __Hotfix_add_EventOnPlayerInfoInitAck;
		private static DelegateBridge __Hotfix_add_EventOnPlayerInfoInitEnd;
		private static DelegateBridge __Hotfix_add_EventOnResetCharacterInfoAck;
		private static DelegateBridge __Hotfix_add_EventServerHeartBeatNtf;
		private static DelegateBridge __Hotfix_remove_EventOnApplicationPause;
		private static DelegateBridge __Hotfix_remove_EventOnChangePlayerNameAck;
		private static DelegateBridge __Hotfix_remove_EventOnCreateCharactorAck;
		private static DelegateBridge __Hotfix_remove_EventOnPlayerInfoInitAck;
		private static DelegateBridge __Hotfix_remove_EventOnPlayerInfoInitEnd;
		private static DelegateBridge __Hotfix_remove_EventOnResetCharacterInfoAck;
		private static DelegateBridge __Hotfix_remove_EventServerHeartBeatNtf;
		/// <summary>
		/// Logs the disconnect as an error and passes only the server's error code on to
		/// m_eventOnServerDisconnectSolo. This handler does not touch the network client itself.
		/// </summary>
		private void OnServerDisconnectNtf(ServerDisconnectNtf ntf)
		{
			DelegateBridge _Hotfix_OnServerDisconnectNtf = __Hotfix_OnServerDisconnectNtf;
			if (_Hotfix_OnServerDisconnectNtf != null)
			{
				_Hotfix_OnServerDisconnectNtf.__Gen_Delegate_Imp5(this, ntf);
			}
			else
			{
				Debug.LogError($"OnServerDisconnectNtf!! ErrCode = {ntf.ErrorCode}");
				this.m_eventOnServerDisconnectSolo?.Invoke(ntf.ErrorCode);
			}
		}

		private void OnServerHeartBeatNtf(ServerHeartBeatNtf ntf)
		{
			DelegateBridge _Hotfix_OnServerHeartBeatNtf = __Hotfix_OnServerHeartBeatNtf;
			if (_Hotfix_OnServerHeartBeatNtf != null)
			{
				_Hotfix_OnServerHeartBeatNtf.__Gen_Delegate_Imp5(this, ntf);
			}
			else
			{
				Debug.Log("OnServerHeartBeatNtf");
				// A ClientHeartBeatNtf reply is sent only while m_clientSolarSystem is null; once
				// a solar system client exists, no reply goes out from here. The send result is
				// only logged, so a failed send raises nothing and is not retried.
				if (this.m_clientSolarSystem == null)
				{
					ClientHeartBeatNtf heartBeatNtf = new ClientHeartBeatNtf();
					bool sendResult = this.m_networkClient.SendMessage(heartBeatNtf);
					Debug.Log("OnServerHeartBeatNtf send ClientHeartBeat ret:" + sendResult);
				}
				// Subscribers are told of every heartbeat, whether or not a reply was sent above.
				this.m_eventServerHeartBeatNtf?.Invoke();
			}
		}

		/// <summary>
		/// Receives the application pause state, logs it and forwards the flag unchanged to
		/// EventOnApplicationPause subscribers. True means paused and false means resumed.
		/// </summary>
		public void OnApplicationPause(bool isPause)
		{
			DelegateBridge _Hotfix_OnApplicationPause = __Hotfix_OnApplicationPause;
			if (_Hotfix_OnApplicationPause != null)
			{
				_Hotfix_OnApplicationPause.__Gen_Delegate_Imp18(this, isPause);
			}
			else
			{
				Debug.Log("ProjectPlayerContext::OnApplicationPause isPause: " + isPause);
				this.m_eventOnApplicationPause?.Invoke(isPause);
			}
		}

		/// <summary>
		/// Compares the server's config file checksums with ConfigDataLoader.ConfigDataMD5Dict. It
		/// raises m_eventOnConfigMD5Inconsistency once per mismatching file, passing the file name,
		/// the local checksum and the server checksum.
		/// </summary>
		protected void OnConfigDataMD5Ntf(ConfigDataMD5Ntf ntf)
		{
			DelegateBridge _Hotfix_OnConfigDataMD5Ntf = __Hotfix_OnConfigDataMD5Ntf;
			if (_Hotfix_OnConfigDataMD5Ntf != null)
			{
				_Hotfix_OnConfigDataMD5Ntf.__Gen_Delegate_Imp5(this, ntf);
			}
			else
			{
				// An empty list is only logged as an error; the loop below then runs zero times,
				// so no inconsistency event is raised for it.
				bool isMD5ListEmpty = ntf.ConfigFileMD5InfoList.Count == 0;
				if (isMD5ListEmpty)
				{
					Debug.LogError("Receive MD5 List Failed.FileList Count == 0");
				}

				foreach (ProConfigFileMD5Info configFileMD5Info in ntf.ConfigFileMD5InfoList)
				{
					// The name is lowercased and the checksum uppercased before lookup, so
					// dictionary keys must be lowercase and values uppercase to match. For
					// example, server entry "Ship.bin" with "ab12" is looked up as "ship.bin" and
					// compared as "AB12".
					string fileName = configFileMD5Info.FileName.ToLower();
					string serverMD5 = configFileMD5Info.MD5.ToUpper();
					// A file with no local entry is skipped rather than reported; only a known
					// file whose checksum differs counts as a mismatch.
					bool isMD5Mismatch = ConfigDataLoader.ConfigDataMD5Dict.ContainsKey(fileName) && serverMD5 != ConfigDataLoader.ConfigDataMD5Dict[fileName];
					if (isMD5Mismatch)
					{
						this.m_eventOnConfigMD5Inconsistency?.Invoke(fileName, ConfigDataLoader.ConfigDataMD5Dict[fileName], serverMD5);
					}
				}
			}
		}

		/// <summary>
		/// Handles the first reply of the init handshake. It syncs server time, stores the realm
		/// and site ids and raises the ack event. When a character already exists, it also trims
		/// local data lists and loads the static basic info.
		/// </summary>
		protected void OnPlayerInfoInitAck(PlayerInfoInitAck msg)
		{
			DelegateBridge _Hotfix_OnPlayerInfoInitAck = __Hotfix_OnPlayerInfoInitAck;
			if (_Hotfix_OnPlayerInfoInitAck != null)
			{
				_Hotfix_OnPlayerInfoInitAck.__Gen_Delegate_Imp5(this, msg);
			}
			else
			{
				Debug.Log($"OnPlayerInfoInitAck ret {msg.Result} DSVersion{msg.DSVersion}");
				// ServerCurrTime is passed to the DateTime constructor, so it is read as a tick
				// count.
				this.SyncServerTime(new DateTime(msg.ServerCurrTime));
				// These two ids feed GetServerAreaId; until this ack arrives they keep their
				// earlier values.
				this.m_serverRealmId = msg.ServerRealmId;
				this.m_serverSiteId = msg.ServerSiteId;
				// Subscribers run before the lists below are trimmed and before
				// InitPlayerBasicStaticInfo, so at that point they still see the previous local
				// data.
				this.m_eventOnPlayerInfoInitAck?.Invoke(msg);
				// When the server asks for character creation, none of the steps below run: local
				// lists are kept as they are and no basic static info is loaded.
				bool hasCharactor = !msg.NeedCreateCharactor;
				if (hasCharactor)
				{
					// A list is cleared only when the server reports fewer entries than the client
					// holds. For example, 5 local hangars with ShipHangarsDSCount 3 clears all 5,
					// while a count of 5 or more keeps them. The same rule is applied to each of
					// the five lists below.
					bool isShipHangarListStale = msg.ShipHangarsDSCount < this.m_dsShipHangarInfoList.Count;
					if (isShipHangarListStale)
					{
						Debug.Log("OnPlayerInfoInitAck Clear m_dsShipHangarInfoList");
						this.m_dsShipHangarInfoList.Clear();
					}

					bool isItemStoreListStale = msg.ItemStoreDSCount < this.m_dsItemStoreInfoList.Count;
					if (isItemStoreListStale)
					{
						Debug.Log("OnPlayerInfoInitAck Clear m_dsItemStoreInfoList");
						this.m_dsItemStoreInfoList.Clear();
					}

					bool isHiredCaptainListStale = msg.HiredCaptainDSCount < this.m_dsHiredCaptainInfoList.Count;
					if (isHiredCaptainListStale)
					{
						Debug.Log("OnPlayerInfoInitAck Clear m_dsHiredCaptainInfoList");
						this.m_dsHiredCaptainInfoList.Clear();
					}

					bool isMailListStale = msg.MailDSCount < this.m_dsMailInfoList.Count;
					if (isMailListStale)
					{
						Debug.Log("OnPlayerInfoInitAck Clear m_dsMailInfoList");
					    this.m_dsMailInfoList.Clear();
					}
					
					bool isKillRecordListStale = msg.KillRecordDSCount < this.m_dsKillRecordInfoList.Count;
					if (isKillRecordListStale)
					{
						Debug.Log("OnPlayerInfoInitAck Clear m_dsKillRecordInfoList");
						this.m_dsKillRecordInfoList.Clear();
					}

					// Runs last, after every stale list has been cleared.
					this.InitPlayerBasicStaticInfo(msg.PlayerBasicStaticInfo);
				}
			}
		}

		/// <summary>
		/// Logs the result and passes only the result code to EventOnCreateCharactorAck. No local
		/// character fields are set here.
		/// </summary>
		protected void OnCreateCharactorAck(CreateCharactorAck msg)
		{
			DelegateBridge _Hotfix_OnCreateCharactorAck = __Hotfix_OnCreateCharactorAck;
			if (_Hotfix_OnCreateCharactorAck != null)
			{
				_Hotfix_OnCreateCharactorAck.__Gen_Delegate_Imp5(this, msg);
			}
			else
			{
				Debug.Log($"OnCreateCharactorAck ret {msg.Result}");
				this.m_eventOnCreateCharactorAck?.Invoke(msg.Result);
			}
		}

		protected void OnChangePlayerNameAck(ChangePlayerNameAck msg)
		{
			DelegateBridge _Hotfix_OnChangePlayerNameAck = __Hotfix_OnChangePlayerNameAck;
			if (_Hotfix_OnChangePlayerNameAck != null)
			{
				_Hotfix_OnChangePlayerNameAck.__Gen_Delegate_Imp5(this, msg);
			}
			else
			{
				Debug.Log($"OnChangePlayerNameAck ret {msg.Result} newName:{msg.NewCharactorPlayerName}");
				// Result 0 means success, and only then is the cached player name replaced.
				bool isSuccess = msg.Result == 0;
				if (isSuccess)
				{
					this.m_playerName = msg.NewCharactorPlayerName;
				}

				// The event fires for every result and carries the requested name even when the
				// change failed, so subscribers must check the code before trusting the name.
				this.m_eventOnChangePlayerNameAck?.Invoke(msg.Result, msg.NewCharactorPlayerName);
			}
		}

		protected void OnResetCharactorInfoAck(ResetCharactorInfoAck msg)
		{
			DelegateBridge _Hotfix_OnResetCharactorInfoAck = __Hotfix_OnResetCharactorInfoAck;
			if (_Hotfix_OnResetCharactorInfoAck != null)
			{
				_Hotfix_OnResetCharactorInfoAck.__Gen_Delegate_Imp5(this, msg);
			}
			else
			{
				Debug.Log($"OnResetCharactorInfoAck ret {msg.Result}");
				// On result 0, the name, gender, home faction, profession and avatar are taken
				// from the message, with the raw numbers cast to their enum types.
				bool isSuccess = msg.Result == 0;
				if (isSuccess)
				{
					this.m_playerName = msg.PlayerName;
					this.m_gender = (GenderType)msg.Gender;
				    this.m_motherLand = (GrandFaction)msg.GrandFaction;
				    this.m_profession = (ProfessionType)msg.Profession;
					this.m_avatarId = msg.AvatarId;
					// Basic properties are rebuilt from the new profession, so m_profession must
					// already be assigned when this call is made.
					this.m_lbBasicProperties.InitBasicPropertiesByResetProfession(this.m_profession);
				}

				// Raised for every result, with or without the local update above.
				this.m_eventOnResetCharacterInfoAck?.Invoke(msg.Result);
			}
		}

		/// <summary>
		/// Finishes the init handshake. The first time it runs, it initializes and then
		/// post-initializes the logic blocks; every time, it raises the init-end event.
		/// </summary>
		protected void OnPlayerInfoInitEndNtf(PlayerInfoInitEndNtf msg)
		{
			DelegateBridge _Hotfix_OnPlayerInfoInitEndNtf = __Hotfix_OnPlayerInfoInitEndNtf;
			if (_Hotfix_OnPlayerInfoInitEndNtf != null)
			{
				_Hotfix_OnPlayerInfoInitEndNtf.__Gen_Delegate_Imp5(this, msg);
			}
			else
			{
				Debug.Log("OnPlayerInfoInitEndNtf");
				// The init state is captured before the parameterless overload runs, so the check
				// below reflects the state from before this notice.
				bool wasInited = this.IsInited();
				this.OnPlayerInfoInitEndNtf();

                // Setup runs only when the context was not yet initialized. A later init-end
                // notice skips it but still raises the end event below.
                if(!wasInited)
				{
                    // init LogicBlock	
                    {
						// First pass: every logic block gets Initialize with this context. Each
						// m_dc data container is set up from its DS data just before the m_lb
						// block of the same area. For example, m_dcItemStore is initialized from
						// m_dsItemStoreInfoList and m_dsItemFreezingTime ahead of m_lbItemStore.
						this.m_dcCharacter.Initialize(this, this.m_dsPlayerLevelMisc, this.m_dsPlayerSpaceBasic);
                        this.m_lbCharacter.Initialize(this);
                        this.m_lbCustomizedParameter.Initialize(this);
                        this.m_lbBasicProperties.Initialize(this);
                        this.m_lbSkill.Initialize(this);
                        this.m_lbChip.Initialize(this);
                        this.m_lbFaction.Initialize(this);
                        this.m_lbPVP.Initialize(this);
                        this.m_lbDrivingLicense.Initialize(this);
                        this.m_lbTeam.Initialize(this);
                        this.m_lbStationContext.Initialize(this);
                        this.m_lbMotherShip.Initialize(this);
                        // These are the same lists OnPlayerInfoInitAck may have cleared, so a
                        // cleared list reaches its container empty.
                        this.m_dcItemStore.Initialize(this.m_dsItemStoreInfoList, this.m_dsItemFreezingTime);
                        this.m_lbItemStore.Initialize(this);
			            this.m_dcShipHanars.Initialize(this.m_dsShipHangarInfoList, this);
                        this.m_lbShipHanars.Initialize(this);
                        this.m_lbShipSalavge.Initialize(this);
						this.m_lbShipCustomTemplate.Initialize(this);
 						this.m_dcHiredCaptainManagement.Initialize(this.m_dsHiredCaptainInfoList);
                        this.m_lbHiredCaptainManagement.Initialize(this);
                        // The signal, quest and space signal blocks take a second argument, which
                        // is passed as null here.
                        this.m_lbSignal.Initialize(this, null);
                        this.m_lbDelegateMission.Initialize(this);
                        this.m_lbQuest.Initialize(this, null);
                        this.m_lbFactionCreditQuest.Initialize(this);
                        this.m_lbSpaceScene.Initialize(this);
                        this.m_lbUserGuide.Initialize(this);
                        this.m_dcMail.Initialize(this.m_dsMailInfoList);
                        this.m_lbMail.Initialize(this);
                        this.m_lbNpcShop.Initialize(this);
                        this.m_lbBlackMarket.Initialize(this);
                        this.m_lbChatClient.Initialize(this);
                        this.m_lbRankingListClient.Initialize(this);
                        this.m_lbTech.Initialize(this);
                        this.m_lbProduce.Initialize(this);
                        this.m_lbCrack.Initialize(this);
                        this.m_lbActivity.Initialize(this);
                        this.m_dcKillRecord.Initialize(this.m_dsKillRecordInfoList);
                        this.m_lbKillRecord.Initialize(this);
                        this.m_lbSolarSystemInfoClient.Initialize(this);
                        this.m_lbFunctionOpenState.Initialize(this);
						this.m_lbDevelopment.Initialize(this);
                        this.m_lbAuction.Initialize(this);
						this.m_lbTrade.Initialize(this);
						this.m_lbWormhole.Initialize(this);
						this.m_lbInfect.Initialize(this);
						this.m_lbPoolInfo.Initialize(this);
						this.m_dcStarMapGuildOccupy.Initialize(this.m_dsStarMapGuildOccupy);
						this.m_lbStarMapInfo.Initialize(this);
						this.m_lbStarMapGuildOccupy.Initialize(this);
						this.m_lbNavigation.Initialize(this);
						this.m_lbPVPInvadeRescue.Initialize(this);
						this.m_lbGuild.Initialize(this);
						this.m_lbDiplomacy.Initialize(this);
						this.m_lbSailReport.Initialize(this);
                        // The user setting block receives Unity's per-application persistent data
                        // folder.
                        this.m_lbUserSetting.Initialize(this, Application.persistentDataPath);
                        this.m_lbCelestialScan.Initialize(this);
                        this.m_lbPlayersInfoCache.Initilize(this);
						this.m_lbBranchStory.Initialize(this);
						this.m_lbBattlePass.Initialize(this);
						this.m_lbCustomData.Initialize(this);
                        this.m_lbRedPoint.Initialize(this);
                        this.m_lbSdkInterface.Initialize(this);
						this.m_lbSpaceSignal.Initialize(this, null);
						this.m_lbRechargeOrder.Initialize(this);
						// The gift package and monthly card blocks each receive a filter bound to
						// their own RechargeGoodsType. When a block asks about a package config
						// id, FilterForRechargeGoodsInfo is called with that type and id.
						this.m_lbRechargeGiftPackage.Initialize(this, (int packageConfigId) =>  {
							return this.FilterForRechargeGoodsInfo(RechargeGoodsType.GiftPackage, packageConfigId);
						} );
						this.m_lbRechargeMonthlyCard.Initialize(this, (int packageConfigId) =>  {
							return this.FilterForRechargeGoodsInfo(RechargeGoodsType.MonthlyCard, packageConfigId);
						} );
						this.m_lbRechargeItem.Initialize(this);
                    }
                    // post init 
                    {
                        // The second pass starts only after every Initialize call above has
                        // returned, so each PostInitialize runs with all blocks already
                        // initialized. Not every block gets a PostInitialize call, and the order
                        // differs from the first pass.
                        this.m_lbBasicProperties.PostInitialize();
                        this.m_lbSkill.PostInitialize();
                        this.m_lbCharacter.PostInitialize();
                        this.m_lbCustomizedParameter.PostInitialize();
                        this.m_lbItemStore.PostInitialize();
                        this.m_lbShipHanars.PostInitialize();
						this.m_lbShipCustomTemplate.PostInitialize();
						this.m_lbRedPoint.PostInitialize();
						this.m_lbSignal.PostInitialize();
						this.m_lbHiredCaptainManagement.PostInitialize();
                        this.m_lbDelegateMission.PostInitialize();
						this.m_lbStationContext.PostInitialize();
						this.m_lbDrivingLicense.PostInitialize();
						this.m_lbPVP.PostInitialize();
						this.m_lbCrack.PostInitialize();
						this.m_lbActivity.PostInitialize();
						this.m_lbTech.PostInitialize();
						this.m_lbProduce.PostInitialize();
						this.m_lbMail.PostInitialize();
						this.m_lbSolarSystemInfoClient.PostInitialize();
						this.m_lbFunctionOpenState.PostInitialize();
                        this.m_lbNavigation.PostInitialize();
						this.m_lbPVPInvadeRescue.PostInitialize();
                        this.m_lbAuction.PostInitialize();
						this.m_lbDiplomacy.PostInitialize();
						this.m_lbGuild.PostInitialize();
                        this.m_lbCelestialScan.PostInitialize();
                        this.m_lbPlayersInfoCache.PostInitialize();
                        this.m_lbBranchStory.PostInitialize();
                        this.m_lbFactionCreditQuest.PostInitialize();
						this.m_lbBattlePass.PostInitialize();
						this.m_lbRechargeOrder.PostInitialize();
						this.m_lbRechargeGiftPackage.PostInitialize();
						this.m_lbRechargeMonthlyCard.PostInitialize();
						this.m_lbRechargeItem.PostInitialize();
	                    // Event registration and the character evaluation score come last, after
	                    // all post-initialization.
	                    this.RegisterLogicBlockFactionEvent();
						this.RegisterLogicBlockItemStoreEvent();
						this.m_lbCharacter.InitCharacterEvaluateScore();
                    }
                }

				// Raised on every init-end notice, including those that skipped setup above.
				this.m_eventOnPlayerInfoInitEnd?.Invoke();
			}
		}

		private void OnWorldEnterAck(WorldEnterAck msg)
		{
			DelegateBridge _Hotfix_OnWorldEnterAck = __Hotfix_OnWorldEnterAck;
			if (_Hotfix_OnWorldEnterAck != null)
			{
				_Hotfix_OnWorldEnterAck.__Gen_Delegate_Imp5(this, msg);
			}
			else
			{
				// The resuming flag is stored before the result is checked, so it is updated even
				// when entry fails.
				this.m_isResumeEnterWorld = msg.IsResuming;
				Debug.Log("OnWorldEnterAck ret " + msg.Result);
				// Only -1 and -2 get their own error lines. Any other code, including success,
				// goes straight to the event without a log beyond the one above.
				bool isNoMapServer = msg.Result == -1;
				if (isNoMapServer)
				{
					Debug.LogError("WorldEnterAck error: can't assign a map server");
				}
				else
				{
					bool isServerInternalError = msg.Result == -2;
					if (isServerInternalError)
					{
						Debug.LogError("WorldEnterAck error: server internal error");
					}
				}

				// Raised for every result code.
				this.m_eventOnWorldEnterAck?.Invoke(msg.Result);
			}
		}

		/// <summary>
		/// Logs the exchange result and forwards the code to m_eventOnExchangeGiftCDKeyAck. No
		/// other state changes here.
		/// </summary>
		private void OnExchangeGiftCDKeyAck(ExchangeGiftCDKeyAck msg)
		{
			DelegateBridge _Hotfix_OnExchangeGiftCDKeyAck = __Hotfix_OnExchangeGiftCDKeyAck;
			if (_Hotfix_OnExchangeGiftCDKeyAck != null)
			{
				_Hotfix_OnExchangeGiftCDKeyAck.__Gen_Delegate_Imp5(this, msg);
			}
			else
			{
				Debug.Log("OnExchangeGiftCDKeyAck ret " + msg.Result);
				this.m_eventOnExchangeGiftCDKeyAck?.Invoke(msg.Result);
			}
		}

		/// <summary>
		/// Raised with no arguments; no data from the notice is read here.
		/// </summary>
		private void OnSolarSystemTransferPrepareStartNtf(SolarSystemTransferPrepareStartNtf ntf)
		{
			DelegateBridge _Hotfix_OnSolarSystemTransferPrepareStartNtf = __Hotfix_OnSolarSystemTransferPrepareStartNtf;
			if (_Hotfix_OnSolarSystemTransferPrepareStartNtf != null)
			{
				_Hotfix_OnSolarSystemTransferPrepareStartNtf.__Gen_Delegate_Imp5(this, ntf);
			}
			else
			{
				Debug.Log("OnSolarSystemTransferPrepareStartNtf");
				this.m_eventOnSolarSystemTransferPrepareStartNtf?.Invoke();
			}
		}

		/// <summary>
		/// Like the prepare notice above, this only logs and raises a parameterless event.
		/// </summary>
		private void OnSolarSystemTransferStartNtf(SolarSystemTransferStartNtf ntf)
		{
			DelegateBridge _Hotfix_OnSolarSystemTransferStartNtf = __Hotfix_OnSolarSystemTransferStartNtf;
			if (_Hotfix_OnSolarSystemTransferStartNtf != null)
			{
				_Hotfix_OnSolarSystemTransferStartNtf.__Gen_Delegate_Imp5(this, ntf);
			}
			else
			{
				Debug.Log("OnSolarSystemTransferStartNtf");
				this.m_eventOnSolarSystemTransferStartNtf?.Invoke();
			}
		}

		private void OnPlayerExpAddNtf(PlayerExpAddNtf ntf)
		{
			DelegateBridge _Hotfix_OnPlayerExpAddNtf = __Hotfix_OnPlayerExpAddNtf;
			if (_Hotfix_OnPlayerExpAddNtf != null)
			{
				_Hotfix_OnPlayerExpAddNtf.__Gen_Delegate_Imp5(this, ntf);
			}
			else
			{
				Debug.Log("PlayerExpAddNtf");
				// Every gain from this notice is credited with the Quest source type. The
				// message's IgnoreDailyExpLimit flag is passed through unchanged.
				this.m_lbCharacter.OnAddExp(ntf.ExpAdd, PlayerExpAddSrcType.Quest, ntf.IgnoreDailyExpLimit);
			}
		}

		private void OnPlayerDailyRereshNtf(PlayerDailyRereshNtf ntf)
		{
			DelegateBridge _Hotfix_OnPlayerDailyRereshNtf = __Hotfix_OnPlayerDailyRereshNtf;
			if (_Hotfix_OnPlayerDailyRereshNtf != null)
			{
				_Hotfix_OnPlayerDailyRereshNtf.__Gen_Delegate_Imp5(this, ntf);
			}
			else
			{
				Debug.Log("PlayerDailyRereshNtf");
				// The character block gets the AFK exp amount from the message first, and then the
				// quest block refreshes.
				this.m_lbCharacter.OnDailyRefresh(ntf.CharacterAFKExp);
				this.m_lbQuest.OnDailyRefresh();
			}
		}

		private void OnPlayerShipBasicInfoSyncNtf(PlayerShipBasicInfoSyncNtf ntf)
		{
			DelegateBridge _Hotfix_OnPlayerShipBasicInfoSyncNtf = __Hotfix_OnPlayerShipBasicInfoSyncNtf;
			if (_Hotfix_OnPlayerShipBasicInfoSyncNtf != null)
			{
				_Hotfix_OnPlayerShipBasicInfoSyncNtf.__Gen_Delegate_Imp5(this, ntf);
			}
		}

		/// <summary>
		/// Builds the init request that reports the version of each locally held data section. With
		/// isOnlyCheck true, the request is marked as a version check.
		/// </summary>
		protected PlayerInfoInitReq BuildPlayerInfoInitReq(bool isOnlyCheck = false)
		{
			DelegateBridge _Hotfix_BuildPlayerInfoInitReq = __Hotfix_BuildPlayerInfoInitReq;
			if (_Hotfix_BuildPlayerInfoInitReq != null)
			{
				return _Hotfix_BuildPlayerInfoInitReq.__Gen_Delegate_Imp3307(this, isOnlyCheck);
			}

			PlayerInfoInitReq playerInfoInitReq = new PlayerInfoInitReq();
			playerInfoInitReq.DSLevelMiscVersion = this.m_dsPlayerLevelMisc.Version;
			playerInfoInitReq.DSSpaceBasicVersion = this.m_dsPlayerSpaceBasic.Version;
			playerInfoInitReq.DSPropertiesBasicVersion = this.m_dsPlayerPropertiesBasic.Version;
			playerInfoInitReq.DSSkillVersion = this.m_dsPlayerSkill.Version;
			playerInfoInitReq.DSChipSlotVersion = this.m_dsPlayerChip.Version;
			playerInfoInitReq.DSMotherShipBasicVersion = this.m_dsMotherShipBasic.Version;
			// List-shaped sections contribute one version per entry, in list order. An empty list
			// sends an empty version list.
			foreach (var info in this.m_dsShipHangarInfoList)
			{
				playerInfoInitReq.DSMotherShipHangarVersionList.Add(info.Version);
			}

			foreach (var info2 in this.m_dsItemStoreInfoList)
			{
				playerInfoInitReq.DSItemStoreVersionList.Add(info2.Version);
			}

			playerInfoInitReq.DSActivityVersion = this.m_dsActivity.Version;
			playerInfoInitReq.DSCrackVersion = this.m_dsCrack.Version;
			playerInfoInitReq.DSDelegateMissionVersion = this.m_dsDelegateMission.Version;
			playerInfoInitReq.DSDrivingLicenseVersion = this.m_dsDrivingLicense.Version;
			playerInfoInitReq.DSFactionVersion = this.m_dsFaction.Version;
			playerInfoInitReq.DSFleetVersion = this.m_dsFleetList.Version;
			playerInfoInitReq.DSFunctionOpenStateVersion = this.m_dsFunctionOpenState.Version;
			foreach (var info3 in this.m_dsHiredCaptainInfoList)
			{
				playerInfoInitReq.DSHiredCaptainVersionList.Add(info3.Version);
			}

			foreach (var info4 in this.m_dsKillRecordInfoList)
			{
				playerInfoInitReq.DSKillRecordVersionList.Add(info4.Version);
			}

			foreach (var info5 in this.m_dsMailInfoList)
			{
				playerInfoInitReq.DSMailVersionList.Add(info5.Version);
			}

			playerInfoInitReq.DSNpcShopVersion = this.m_dsNpcShop.Version;
			playerInfoInitReq.DSProduceVersion = this.m_dsProduce.Version;
			playerInfoInitReq.DSPropertiesBasicVersion = this.m_dsPlayerPropertiesBasic.Version;
			playerInfoInitReq.DSPVPVersion = this.m_dsPVP.Version;
			playerInfoInitReq.DSQuestVersion = this.m_dsQuest.Version;
			playerInfoInitReq.DSShipCustomTemplateVersion = this.m_dsShipCustomTemplate.Version;
			playerInfoInitReq.DSSignalVersion = this.m_dsSignal.Version;
			playerInfoInitReq.DSTechVersion = this.m_dsTech.Version;
			playerInfoInitReq.DSUserGuideVersion = this.m_dsUserGuideStepInfo.Version;
            // The flag is copied into the request; IsPlayerInfoInitAck4CheckOnly later reads the
            // same-named flag back from the ack.
            playerInfoInitReq.OnlyCheckDSVerion = isOnlyCheck;
			playerInfoInitReq.DSDiplomacyVersion = this.m_dsDiplomacy.Version;
            playerInfoInitReq.DSChatVersion = this.m_dsChat.Version;
			playerInfoInitReq.DSPVPInvadeRescueVersion = this.m_dsInvadeRescue.Version;
			playerInfoInitReq.DSBattlePassVersion = this.m_dsBattlePass.Version;
			playerInfoInitReq.DSRechargeOrderVersion = this.m_dsRechargeOrder.Version;
			playerInfoInitReq.DSRechargeGiftPackageVersion = this.m_dsRechargeGiftPackage.Version;
			playerInfoInitReq.DSRechargeMonthlyCardVersion = this.m_dsRechargeMonthlyCard.Version;
			playerInfoInitReq.DSRechargeItemVersion = this.m_dsRechargeItem.Version;
			playerInfoInitReq.DSShipSalvageVersion = this.m_dsShipSalvage.Version;
			return playerInfoInitReq;
		}

		public override void Tick()
		{
			DelegateBridge _Hotfix_Tick = __Hotfix_Tick;
			if (_Hotfix_Tick != null)
			{
				_Hotfix_Tick.__Gen_Delegate_Imp1(this);
			}
			else
			{
				// Order per tick: base context, then data sections, then logic blocks, then the
				// solar system.
				base.Tick();
				this.TickDataSection();
				this.TickLogicBlock();
				this.TickSolarSystem();
			}
		}

		protected void TickLogicBlock()
		{
			DelegateBridge _Hotfix_TickLogicBlock = __Hotfix_TickLogicBlock;
			if (_Hotfix_TickLogicBlock != null)
			{
				_Hotfix_TickLogicBlock.__Gen_Delegate_Imp1(this);
			}
			else
			{
				// The server time is read once and shared by every block ticked in this call.
				DateTime currServerTime = this.GetCurrServerTime();
				// Nothing is ticked before init, because the logic blocks are only initialized by
				// OnPlayerInfoInitEndNtf.
				bool isNotInited = !this.IsInited();
				if (!isNotInited)
				{
					this.m_lbSignal.Tick(currServerTime);
					this.m_lbItemStore.TickForFreezingItem(currServerTime);
					// When server time reaches the stored daily mark, only the next mark is
					// recomputed here. The weekly check below works the same way.
					bool isDailyRefreshDue = currServerTime.CompareTo(this.m_nextDailyRefreshTime) >= 0;
					if (isDailyRefreshDue)
					{
						this.m_nextDailyRefreshTime = this.CalcNextDailyRefreshTime();
					}

					bool isWeeklyRefreshDue = currServerTime.CompareTo(this.m_nextWeeklyRefreshTime) >= 0;
					if (isWeeklyRefreshDue)
					{
						this.m_nextWeeklyRefreshTime = this.CalcNextWeeklyRefreshTime();
					}

					// Produce and guild are ticked after the refresh marks are updated.
					this.m_lbProduce.Tick(currServerTime);
					this.m_lbGuild.Tick(currServerTime);
				}
			}
		}

		/// <summary>
		/// Returns 04:00 local time on the day after the device clock's current date. For example,
		/// any call on day D at 10:00 gives D+1 at 04:00.
		/// </summary>
		protected DateTime CalcNextDailyRefreshTime()
		{
			DelegateBridge _Hotfix_CalcNextDailyRefreshTime = __Hotfix_CalcNextDailyRefreshTime;
			if (_Hotfix_CalcNextDailyRefreshTime != null)
			{
				return _Hotfix_CalcNextDailyRefreshTime.__Gen_Delegate_Imp95(this);
			}
			DateTime now = DateTime.Now;
			DateTime today = now.Date;
			double dayCount = 1.0;
			DateTime nextDay = today.AddDays(dayCount);
			return nextDay.AddHours(4.0);
		}

		protected DateTime CalcNextWeeklyRefreshTime()
		{
			DelegateBridge _Hotfix_CalcNextWeeklyRefreshTime = __Hotfix_CalcNextWeeklyRefreshTime;
			if (_Hotfix_CalcNextWeeklyRefreshTime != null)
			{
				return _Hotfix_CalcNextWeeklyRefreshTime.__Gen_Delegate_Imp95(this);
			}
			DateTime dateTime = DateTime.Now;
			DateTime date = dateTime.Date;
			double daysInWeek = 7.0;
			DateTime now = DateTime.Now;
			// DayOfWeek counts Sunday as 0, so adding 8 - DayOfWeek days always lands on a Monday.
			// For example, Wednesday (3) adds 5 days; the result is 02:00 on that Monday. The date
			// and the weekday come from two separate DateTime.Now reads.
			DateTime nextMonday = date.AddDays(daysInWeek - (double)now.DayOfWeek + 1.0);
			return nextMonday.AddHours(2.0);
		}

		public override bool IsPlayerInfoInitAck4CheckOnly(object msg)
		{
			DelegateBridge _Hotfix_IsPlayerInfoInitAck4CheckOnly = __Hotfix_IsPlayerInfoInitAck4CheckOnly;
			if (_Hotfix_IsPlayerInfoInitAck4CheckOnly != null)
			{
				return _Hotfix_IsPlayerInfoInitAck4CheckOnly.__Gen_Delegate_Imp16(this, msg);
			}
            // The message is expected to be a PlayerInfoInitAck. The flag it returns tells whether
            // the ack answers a request built with isOnlyCheck true.
            PlayerInfoInitAck playerInfoInitAck = msg as PlayerInfoInitAck;
            return playerInfoInitAck.OnlyCheckDSVerion;		
		}

		public string GetServerAreaId()
		{
			DelegateBridge _Hotfix_GetServerAreaId = __Hotfix_GetServerAreaId;
			if (_Hotfix_GetServerAreaId != null)
			{
				return _Hotfix_GetServerAreaId.__Gen_Delegate_Imp33(this);
			}

			// Formats "site.realm"; for example, site 3 and realm 12 give "3.12". Both values are
			// set in OnPlayerInfoInitAck.
			return string.Format("{0}.{1}", m_serverSiteId, m_serverRealmId);
		}

		/// <summary>
		/// Add and remove use a compare-and-swap loop. The accessor reads the current delegate,
		/// builds the combined or reduced one, and stores it only if the field still holds what was
		/// read; otherwise it retries. This way concurrent subscribers do not overwrite each other,
		/// and no lock is needed. Every event below follows the same pattern.
		/// </summary>
		public event Action<bool> EventOnApplicationPause
		{
			add
			{
				Action<bool> action;
				DelegateBridge _Hotfix_add_EventOnApplicationPause = __Hotfix_add_EventOnApplicationPause;
				if (_Hotfix_add_EventOnApplicationPause != null)
				{
					_Hotfix_add_EventOnApplicationPause.__Gen_Delegate_Imp5(this, value);
				}
				else
				{
					Action<bool> EventOnApplicationPause;
					do
					{
						action = (EventOnApplicationPause = this.m_eventOnApplicationPause);
						Action<bool> updated = (Action<bool>)Delegate.Combine(action, value);
						EventOnApplicationPause = Interlocked.CompareExchange<Action<bool>>(ref this.m_eventOnApplicationPause, updated, action);
					}
					while (EventOnApplicationPause != action);
				}
			}
			remove
			{
				Action<bool> action;
				DelegateBridge _Hotfix_remove_EventOnApplicationPause = __Hotfix_remove_EventOnApplicationPause;
				if (_Hotfix_remove_EventOnApplicationPause != null)
				{
					_Hotfix_remove_EventOnApplicationPause.__Gen_Delegate_Imp5(this, value);
				}
				else
				{
					Action<bool> EventOnApplicationPause;
					do
					{
						action = (EventOnApplicationPause = this.m_eventOnApplicationPause);
						// Removing a handler that was never added leaves the delegate unchanged,
						// so the swap succeeds and the loop ends after one pass.
						Action<bool> updated = (Action<bool>)Delegate.Remove(action, value);
						EventOnApplicationPause = Interlocked.CompareExchange<Action<bool>>(ref this.m_eventOnApplicationPause, updated, action);
					}
					while (EventOnApplicationPause != action);
				}
			}
		}

		/// <summary>
		/// Raised by OnServerHeartBeatNtf for every heartbeat notice.
		/// </summary>
		public event Action EventServerHeartBeatNtf
		{
			add
			{
				Action action;
				DelegateBridge _Hotfix_add_EventServerHeartBeatNtf = __Hotfix_add_EventServerHeartBeatNtf;
				if (_Hotfix_add_EventServerHeartBeatNtf != null)
				{
					_Hotfix_add_EventServerHeartBeatNtf.__Gen_Delegate_Imp5(this, value);
				}
				else
				{
					Action EventServerHeartBeatNtf;
					do
					{
						action = (EventServerHeartBeatNtf = this.m_eventServerHeartBeatNtf);
						Action updated = (Action)Delegate.Combine(action, value);
						EventServerHeartBeatNtf = Interlocked.CompareExchange<Action>(ref this.m_eventServerHeartBeatNtf, updated, action);
					}
					while (EventServerHeartBeatNtf != action);
				}
			}
			remove
			{
				Action action;
				DelegateBridge _Hotfix_remove_EventServerHeartBeatNtf = __Hotfix_remove_EventServerHeartBeatNtf;
				if (_Hotfix_remove_EventServerHeartBeatNtf != null)
				{
					_Hotfix_remove_EventServerHeartBeatNtf.__Gen_Delegate_Imp5(this, value);
				}
				else
				{
					Action EventServerHeartBeatNtf;
					do
					{
						action = (EventServerHeartBeatNtf = this.m_eventServerHeartBeatNtf);
						Action updated = (Action)Delegate.Remove(action, value);
						EventServerHeartBeatNtf = Interlocked.CompareExchange<Action>(ref this.m_eventServerHeartBeatNtf, updated, action);
					}
					while (EventServerHeartBeatNtf != action);
				}
			}
		}

		/// <summary>
		/// Carries the create-character result code, unchanged from the server.
		/// </summary>
		public event Action<int> EventOnCreateCharactorAck
		{
			add
			{
				Action<int> action;
				DelegateBridge _Hotfix_add_EventOnCreateCharactorAck = __Hotfix_add_EventOnCreateCharactorAck;
				if (_Hotfix_add_EventOnCreateCharactorAck != null)
				{
					_Hotfix_add_EventOnCreateCharactorAck.__Gen_Delegate_Imp5(this, value);
				}
				else
				{
					Action<int> EventOnCreateCharactorAck;
					do
					{
						action = (EventOnCreateCharactorAck = this.m_eventOnCreateCharactorAck);
						Action<int> updated = (Action<int>)Delegate.Combine(action, value);
						EventOnCreateCharactorAck = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnCreateCharactorAck, updated, action);
					}
					while (EventOnCreateCharactorAck != action);
				}
			}
			remove
			{
				Action<int> action;
				DelegateBridge _Hotfix_remove_EventOnCreateCharactorAck = __Hotfix_remove_EventOnCreateCharactorAck;
				if (_Hotfix_remove_EventOnCreateCharactorAck != null)
				{
					_Hotfix_remove_EventOnCreateCharactorAck.__Gen_Delegate_Imp5(this, value);
				}
				else
				{
					Action<int> EventOnCreateCharactorAck;
					do
					{
						action = (EventOnCreateCharactorAck = this.m_eventOnCreateCharactorAck);
						Action<int> updated = (Action<int>)Delegate.Remove(action, value);
						EventOnCreateCharactorAck = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnCreateCharactorAck, updated, action);
					}
					while (EventOnCreateCharactorAck != action);
				}
			}
		}

		/// <summary>
		/// Carries the result code and the requested name; the name is present even when the rename
		/// failed.
		/// </summary>
		public event Action<int, string> EventOnChangePlayerNameAck
		{
			add
			{
				Action<int, string> action;
				DelegateBridge _Hotfix_add_EventOnChangePlayerNameAck = __Hotfix_add_EventOnChangePlayerNameAck;
				if (_Hotfix_add_EventOnChangePlayerNameAck != null)
				{
					_Hotfix_add_EventOnChangePlayerNameAck.__Gen_Delegate_Imp5(this, value);
				}
				else
				{
					Action<int, string> EventOnChangePlayerNameAck;
					do
					{
						action = (EventOnChangePlayerNameAck = this.m_eventOnChangePlayerNameAck);
						Action<int, string> updated = (Action<int, string>)Delegate.Combine(action, value);
						EventOnChangePlayerNameAck = Interlocked.CompareExchange<Action<int, string>>(ref this.m_eventOnChangePlayerNameAck, updated, action);
					}
					while (EventOnChangePlayerNameAck != action);
				}
			}
			remove
			{
				Action<int, string> action;
				DelegateBridge _Hotfix_remove_EventOnChangePlayerNameAck = __Hotfix_remove_EventOnChangePlayerNameAck;
				if (_Hotfix_remove_EventOnChangePlayerNameAck != null)
				{
					_Hotfix_remove_EventOnChangePlayerNameAck.__Gen_Delegate_Imp5(this, value);
				}
				else
				{
					Action<int, string> EventOnChangePlayerNameAck;
					do
					{
						action = (EventOnChangePlayerNameAck = this.m_eventOnChangePlayerNameAck);
						Action<int, string> updated = (Action<int, string>)Delegate.Remove(action, value);
						EventOnChangePlayerNameAck = Interlocked.CompareExchange<Action<int, string>>(ref this.m_eventOnChangePlayerNameAck, updated, action);
					}
					while (EventOnChangePlayerNameAck != action);
				}
			}
		}

		/// <summary>
		/// Carries the reset result code. Local character fields are already updated when the code
		/// is 0.
		/// </summary>
		public event Action<int> EventOnResetCharacterInfoAck
		{
			add
			{
				Action<int> action;
				DelegateBridge _Hotfix_add_EventOnResetCharacterInfoAck = __Hotfix_add_EventOnResetCharacterInfoAck;
				if (_Hotfix_add_EventOnResetCharacterInfoAck != null)
				{
					_Hotfix_add_EventOnResetCharacterInfoAck.__Gen_Delegate_Imp5(this, value);
				}
				else
				{
					Action<int> EventOnResetCharacterInfoAck;
					do
					{
						action = (EventOnResetCharacterInfoAck = this.m_eventOnResetCharacterInfoAck);
						Action<int> updated = (Action<int>)Delegate.Combine(action, value);
						EventOnResetCharacterInfoAck = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnResetCharacterInfoAck, updated, action);
					}
					while (EventOnResetCharacterInfoAck != action);
				}
			}
			remove
			{
				Action<int> action;
				DelegateBridge _Hotfix_remove_EventOnResetCharacterInfoAck = __Hotfix_remove_EventOnResetCharacterInfoAck;
				if (_Hotfix_remove_EventOnResetCharacterInfoAck != null)
				{
					_Hotfix_remove_EventOnResetCharacterInfoAck.__Gen_Delegate_Imp5(this, value);
				}
				else
				{
					Action<int> EventOnResetCharacterInfoAck;
					do
					{
						action = (EventOnResetCharacterInfoAck = this.m_eventOnResetCharacterInfoAck);
						Action<int> updated = (Action<int>)Delegate.Remove(action, value);
						EventOnResetCharacterInfoAck = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnResetCharacterInfoAck, updated, action);
					}
					while (EventOnResetCharacterInfoAck != action);
				}
			}
		}

		/// <summary>
		/// Overrides the base event. Subscribers receive the ack typed as object and must cast it
		/// to PlayerInfoInitAck.
		/// </summary>
		public override event Action<object> EventOnPlayerInfoInitAck
		{
			add
			{
				Action<object> action;
				DelegateBridge _Hotfix_add_EventOnPlayerInfoInitAck = __Hotfix_add_EventOnPlayerInfoInitAck;
				if (_Hotfix_add_EventOnPlayerInfoInitAck != null)
				{
					_Hotfix_add_EventOnPlayerInfoInitAck.__Gen_Delegate_Imp5(this, value);
				}
				else
				{
					Action<object> EventOnPlayerInfoInitAck;
					do
					{
						action = (EventOnPlayerInfoInitAck = this.m_eventOnPlayerInfoInitAck);
						Action<object> updated = (Action<object>)Delegate.Combine(action, value);
						EventOnPlayerInfoInitAck = Interlocked.CompareExchange<Action<object>>(ref this.m_eventOnPlayerInfoInitAck, updated, action);
					}
					while (EventOnPlayerInfoInitAck != action);
				}
			}
			remove
			{
				Action<object> action;
				DelegateBridge _Hotfix_remove_EventOnPlayerInfoInitAck = __Hotfix_remove_EventOnPlayerInfoInitAck;
				if (_Hotfix_remove_EventOnPlayerInfoInitAck != null)
				{
					_Hotfix_remove_EventOnPlayerInfoInitAck.__Gen_Delegate_Imp5(this, value);
				}
				else
				{
					Action<object> EventOnPlayerInfoInitAck;
					do
					{
						action = (EventOnPlayerInfoInitAck = this.m_eventOnPlayerInfoInitAck);
						Action<object> updated = (Action<object>)Delegate.Remove(action, value);
						EventOnPlayerInfoInitAck = Interlocked.CompareExchange<Action<object>>(ref this.m_eventOnPlayerInfoInitAck, updated, action);
					}
					while (EventOnPlayerInfoInitAck != action);
				}
			}
		}

		/// <summary>
		/// Raised at the end of OnPlayerInfoInitEndNtf, whether or not logic block setup ran.
		/// </summary>
		public override event Action EventOnPlayerInfoInitEnd
		{
			add
			{
				Action action;
				DelegateBridge _Hotfix_add_EventOnPlayerInfoInitEnd = __Hotfix_add_EventOnPlayerInfoInitEnd;
				if (_Hotfix_add_EventOnPlayerInfoInitEnd != null)
				{
					_Hotfix_add_EventOnPlayerInfoInitEnd.__Gen_Delegate_Imp5(this, value);
				}
				else
				{
					Action EventOnPlayerInfoInitEnd;
					do
					{
						action = (EventOnPlayerInfoInitEnd = this.m_eventOnPlayerInfoInitEnd);
						Action updated = (Action)Delegate.Combine(action, value);
						EventOnPlayerInfoInitEnd = Interlocked.CompareExchange<Action>(ref this.m_eventOnPlayerInfoInitEnd, updated, action);
					}
					while (EventOnPlayerInfoInitEnd != action);
				}
			}
			remove
			{
				Action action;
				DelegateBridge _Hotfix_remove_EventOnPlayerInfoInitEnd = __Hotfix_remove_EventOnPlayerInfoInitEnd;
				if (_Hotfix_remove_EventOnPlayerInfoInitEnd != null)
				{
					_Hotfix_remove_EventOnPlayerInfoInitEnd.__Gen_Delegate_Imp5(this, value);
				}
				else
				{
					Action EventOnPlayerInfoInitEnd;
					do
					{
						action = (EventOnPlayerInfoInitEnd = this.m_eventOnPlayerInfoInitEnd);
						Action updated = (Action)Delegate.Remove(action, value);
						EventOnPlayerInfoInitEnd = Interlocked.CompareExchange<Action>(ref this.m_eventOnPlayerInfoInitEnd, updated, action);
					}
					while (EventOnPlayerInfoInitEnd != action);
				}
			}
		}
	}
}
