/*
 * Connects the space station UI task to its child UI tasks (background scene, menu panel, mother
 * ship panel, item obtain effect), to its own UI controllers and to player-context logic blocks
 * (invade rescue, signals, crack, delegate missions, production). Most Register methods have an
 * UnRegister twin that removes the same handlers. Callers must call them in pairs, or a handler
 * runs twice or stays attached to an object after this task is done with it. Child tasks are
 * started with load-complete callbacks and stored in fields that the child-task Register methods
 * null-check. Three network steps (player list, ammo reload, guild compensation) report completion
 * through a callback and a completion flag.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using UnityEngine;
using UnityEngine.Timeline;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class SpaceStationUITask : UITaskBase, CommonStrikeUtil.IStrikeSrcUITask
    {
        /// <summary>
        /// Detaches everything the station and introduce controllers expose. Passing null to
        /// SetButtonClickListener clears each named button's handler, and the -= lines drop the
        /// rescue-button, application-pause and player-list delegates. Each controller is
        /// null-checked on its own, so teardown still works when only one of them was created.
        /// </summary>
        void UnRegisterUIControllerEvent()
        {
            if (m_spaceStationUICtrl != null)
            {
                m_spaceStationUICtrl.SetButtonClickListener("MenuFunctionButton", null);
                m_spaceStationUICtrl.SetButtonClickListener("PlayerListFunctionButton", null);
                m_spaceStationUICtrl.SetButtonClickListener("StrikeButton", null);
                m_spaceStationUICtrl.SetButtonClickListener("m_guildButton", null);
                m_spaceStationUICtrl.SetButtonClickListener("SpaceStaionBGButton", null);
                m_spaceStationUICtrl.SetButtonClickListener("ActionButton", null);
                m_spaceStationUICtrl.SetButtonClickListener("m_chatMsgBtn", null);
                m_spaceStationUICtrl.SetButtonClickListener("UserInfoButton", null);
                m_spaceStationUICtrl.m_rescueSignalButtonCtrl.EventOnRescueButtonClick -= OnSpaceStationRescueButtonClick;
                m_spaceStationUICtrl.EventOnApplicationPause -= OnApplicationPause;
                // The player list controller has its own null check, because the station
                // controller can exist while this sub-controller does not.
                if (m_spaceStationUICtrl.m_playerListUICtrl != null)
                {
                    m_spaceStationUICtrl.m_playerListUICtrl.EventOnPlayerListItemClick -= OnPlayerListItemClick;
                    m_spaceStationUICtrl.m_playerListUICtrl.EventOnPlayerListRefreshButtonClick -= OnPlayerListRefreshButtonClick;
                    m_spaceStationUICtrl.m_playerListUICtrl.EventOnPlayerListSortTypeChange -= OnPlayerListSortTypeChange;
                }
            }

            // Only button listeners are cleared for the introduce controller; no delegate events
            // are removed here.
            if (m_spaceStationIntroduceUICtrl != null)
            {
                m_spaceStationIntroduceUICtrl.SetButtonClickListener("BackGroundButton", null);
                m_spaceStationIntroduceUICtrl.SetButtonClickListener("DescriptionButton", null);
                m_spaceStationIntroduceUICtrl.SetButtonClickListener("BattlePassButton", null);
                m_spaceStationIntroduceUICtrl.SetButtonClickListener("MonthCardButton", null);
                m_spaceStationIntroduceUICtrl.SetButtonClickListener("GiftPackageButton", null);
                m_spaceStationIntroduceUICtrl.SetButtonClickListener("OperatingActivityButton", null);
                m_spaceStationIntroduceUICtrl.SetButtonClickListener("InvestigateButton", null);
                m_spaceStationIntroduceUICtrl.SetButtonClickListener("m_reportButton", null);
            }
        }

        /// <summary>
        /// Opens the sail report only when the sail report logic block says at least one
        /// solar-system report event exists. Otherwise it shows a normal-style tip with the "no
        /// report recently" string-table text.
        /// </summary>
        void OnOpenReport(UIControllerBase ctrl)
        {
            if (PlayerCtx.GetLBSailReport().IsAnySolarSystemSailReportEventExist())
            {
                // This task is paused before the report task starts, so the report runs while this
                // task is paused; the report task receives this task's current intent.
                Pause();
                SailReportUITask.StartSailReportTask(CurrentIntent);
            }
            else
            {
                TipWindowExUITask.ShowTipWindowEx(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NoReportRecently), TipWindowExUITask.PromptType.Normal);
            }
        }

        /// <summary>
        /// Hooks building clicks from the background scene. The null check covers the case where
        /// StartSpaceStaionBGTask's `as` cast produced null or the task was not started yet.
        /// </summary>
        void RegisterSpaceStationBGTaskEvent()
        {
            if (m_spaceStationBGTask != null)
            {
                m_spaceStationBGTask.EventOnStationBuildingClicked += OnStationBuildingClicked;
            }
        }

        /// <summary>
        /// Mirror of RegisterSpaceStationBGTaskEvent; removes the same handler under the same null
        /// guard.
        /// </summary>
        void UnRegisterSpaceStationBGTaskEvent()
        {
            if (m_spaceStationBGTask != null)
            {
                m_spaceStationBGTask.EventOnStationBuildingClicked -= OnStationBuildingClicked;
            }
        }

        /// <summary>
        /// Subscribes twelve menu panel events: eleven button clicks routed to this task's
        /// handlers, plus red point state changes that refresh the menu function button's red
        /// point.
        /// </summary>
        void RegisterMenuPanelEvent()
        {
            if (m_menuPanelUITask != null)
            {
                m_menuPanelUITask.EventOnCommanderBagButtonClick += OnBagButtonClick;
                m_menuPanelUITask.EventOnWareHouseButtonClick += OnWareHouseButtonClick;
                m_menuPanelUITask.EventOnStarMapButtonClick += OnStarMapButtonClick;
                m_menuPanelUITask.EventOnCharacterButtonClick += OnCharacterButtonClick;
                m_menuPanelUITask.EventOnTeamButtonClick += OnTeamButtonClick;
                m_menuPanelUITask.EventOnMailButtonClick += OnMailButtonClick;
                m_menuPanelUITask.EventOnActivityButtonClick += OnActivityButtonClick;
                m_menuPanelUITask.EventOnGuildButtonClick += OnGuildButtonClick;
                m_menuPanelUITask.EventOnSettingButtonClick += OnSettingButtonClick;
                m_menuPanelUITask.EventOnTradeButtonClick += OnTradeButtonClick;
                m_menuPanelUITask.EventOnRelationButtonClick += OnRelationButtonClick;
                m_menuPanelUITask.EventOnRedPointStateChange += UpdateMenuFunctionButtonRedPoint;
            }
        }

        /// <summary>
        /// Removes the same twelve handlers that RegisterMenuPanelEvent adds, guarded by the same
        /// null check on m_menuPanelUITask.
        /// </summary>
        void UnRegisterMenuPanelEvent()
        {
            if (m_menuPanelUITask != null)
            {
                m_menuPanelUITask.EventOnCommanderBagButtonClick -= OnBagButtonClick;
                m_menuPanelUITask.EventOnWareHouseButtonClick -= OnWareHouseButtonClick;
                m_menuPanelUITask.EventOnStarMapButtonClick -= OnStarMapButtonClick;
                m_menuPanelUITask.EventOnCharacterButtonClick -= OnCharacterButtonClick;
                m_menuPanelUITask.EventOnTeamButtonClick -= OnTeamButtonClick;
                m_menuPanelUITask.EventOnMailButtonClick -= OnMailButtonClick;
                m_menuPanelUITask.EventOnActivityButtonClick -= OnActivityButtonClick;
                m_menuPanelUITask.EventOnGuildButtonClick -= OnGuildButtonClick;
                m_menuPanelUITask.EventOnSettingButtonClick -= OnSettingButtonClick;
                m_menuPanelUITask.EventOnTradeButtonClick -= OnTradeButtonClick;
                m_menuPanelUITask.EventOnRelationButtonClick -= OnRelationButtonClick;
                m_menuPanelUITask.EventOnRedPointStateChange -= UpdateMenuFunctionButtonRedPoint;
            }
        }

        /// <summary>
        /// Subscribes to start and end notifications for invade missions, both the player's own and
        /// guild members'. There is no null guard, so PlayerCtx and its rescue logic block must be
        /// available when this runs.
        /// </summary>
        void RegisterRescueEvent()
        {
            PlayerCtx.GetLBPVPInvadeRescue().EventOnSelfMissionInvadeStart += OnSelfMissionInvateStart;
            PlayerCtx.GetLBPVPInvadeRescue().EventOnSelfMissionInvadeEnd += OnSelfMissionInvateEnd;
            PlayerCtx.GetLBPVPInvadeRescue().EventOnGuildMemberMissionInvadeStart += OnGuildMemberMissionInvateStart;
            PlayerCtx.GetLBPVPInvadeRescue().EventOnGuildMemberMissionInvadeEnd += OnGuildMemberMissionInvateEnd;
        }

        /// <summary>
        /// Removes the four rescue handlers. Each line fetches the logic block again, so it must
        /// return the same instance the handlers were added to.
        /// </summary>
        void UnRegisterRescueEvent()
        {
            PlayerCtx.GetLBPVPInvadeRescue().EventOnSelfMissionInvadeStart -= OnSelfMissionInvateStart;
            PlayerCtx.GetLBPVPInvadeRescue().EventOnSelfMissionInvadeEnd -= OnSelfMissionInvateEnd;
            PlayerCtx.GetLBPVPInvadeRescue().EventOnGuildMemberMissionInvadeStart -= OnGuildMemberMissionInvateStart;
            PlayerCtx.GetLBPVPInvadeRescue().EventOnGuildMemberMissionInvadeEnd -= OnGuildMemberMissionInvateEnd;
        }

        /// <summary>
        /// Tracks emergency signals being added and removed through the signal logic block.
        /// </summary>
        void RegisterSignalEvent()
        {
            PlayerCtx.GetLBSignal().EventOnAddEmergencySignal += OnAddEmergencySignal;
            PlayerCtx.GetLBSignal().EventOnRemoveEmergencySignal += OnRemoveEmergencySignal;
        }

        void UnRegisterSignalEvent()
        {
            PlayerCtx.GetLBSignal().EventOnAddEmergencySignal -= OnAddEmergencySignal;
            PlayerCtx.GetLBSignal().EventOnRemoveEmergencySignal -= OnRemoveEmergencySignal;
        }

        /// <summary>
        /// Listens for the crack-complete notification raised directly on the player context.
        /// </summary>
        void RegisterCrackEvent()
        {
            PlayerCtx.EventOnCrackCompleteNtf += OnCrackCompleteNtf;
        }

        void UnRegisterCrackEvent()
        {
            PlayerCtx.EventOnCrackCompleteNtf -= OnCrackCompleteNtf;
        }

        /// <summary>
        /// Listens for delegate mission state updates raised on the player context.
        /// </summary>
        void RegisterDelegateMissionStateUpdateEvent()
        {
            PlayerCtx.EventOnDelegateMissionStateUpdate += OnDelegateMissionStateUpdateNtf;
        }

        void UnRegisterDelegateMissionStateUpdateEvent()
        {
            PlayerCtx.EventOnDelegateMissionStateUpdate -= OnDelegateMissionStateUpdateNtf;
        }

        /// <summary>
        /// Listens for production line completion from the produce logic block.
        /// </summary>
        void RegisterProduceCompleteEvent()
        {
            PlayerCtx.GetLBProduce().EventOnProductionLineComplete += OnProductionLineComplete;
        }

        void UnRegisterProduceCompleteEvent()
        {
            PlayerCtx.GetLBProduce().EventOnProductionLineComplete -= OnProductionLineComplete;
        }

        /// <summary>
        /// Starts the background scene task. When CRI audio is disabled in client settings, the
        /// default Unity audio listener is enabled first so that sound still has a listener.
        /// </summary>
        void StartSpaceStaionBGTask()
        {
            if (!GameManager.Instance.GameClientSetting.AudioSetting.EnableCRI)
            {
                AudioManager4Unity.Instance.EnableDefaultAudioListener(true);
            }
            // The `as` cast leaves m_spaceStationBGTask null if the started task is not a
            // SpaceStationBGTask; the BG Register methods guard against that.
            m_spaceStationBGTask = UIManager.Instance.StartUITask(new UIIntent("SpaceStationBGTask"), false, false, OnLoadAllResCompletedInSpaceStationBgTask) as SpaceStationBGTask;
        }

        /// <summary>
        /// Picks the menu panel mode from ship location: "WithMotherShip" when the mother ship sits
        /// in the same station as the character, otherwise "WithoutMotherShip". Both paths use the
        /// same load-complete callback.
        /// </summary>
        void StartMenuPanelUITask()
        {
            var isWithMotherShip = IsWithMotherShipInSameStation();
            if (isWithMotherShip)
            {
                m_menuPanelUITask = MenuPanelInSpaceStationUITask.StartByParent("WithMotherShip", OnLoadAllResCompletedInMenuPanelUITask);
            }
            else
            {
                m_menuPanelUITask = MenuPanelInSpaceStationUITask.StartByParent("WithoutMotherShip", OnLoadAllResCompletedInMenuPanelUITask);
            }
        }

        /// <summary>
        /// Starts the item obtain effect panel with a custom intent; as with the background task, a
        /// failed cast leaves the field null.
        /// </summary>
        void StartItemObtainEffectUITask()
        {
            m_itemObtainEffectUITask = UIManager.Instance.StartUITask(new UIIntentCustom("ItemObtainEffectUITask"), false, false, OnLoadAllResCompletedForItemObtainEffectPanel) as ItemObtainEffectUITask;
        }

        /// <summary>
        /// The mother ship panel is started in guild mode or personal mode according to
        /// m_isGuildMode.
        /// </summary>
        void StartMotherShipUITask()
        {
            m_motherShipUITask = MotherShipUITask.StartMotherShipUITask(m_isGuildMode, OnLoadAllResCompletedInMotherShipUITask);
        }

        /// <summary>
        /// Returns true only when both the solar system id and the space station id of the
        /// character match the mother ship's. For example, solar system 10 for both but station 3
        /// against 5 returns false at the second check.
        /// </summary>
        bool IsWithMotherShipInSameStation()
        {
            // Reads the context from GameManager rather than PlayerCtx; the cast result is used
            // without a null check.
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var selfChar = playerCtx.GetLBCharacter();
            var motherShip = playerCtx.GetLBMotherShipBasic();
            if (selfChar.GetSolarSystemId() != motherShip.GetSolarSystemId())
            {
                return false;
            }

            if (selfChar.GetSpaceStationId() != motherShip.GetSpaceStationId())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Subscribes nineteen mother ship panel events, covering personal facilities (tech,
        /// dormitory, store, hangar, crack, building, delegate missions) and guild functions
        /// (store, star map, produce, war damage, purchase, flagship management and logs).
        /// </summary>
        void RegisterMotherShipUIEvent()
        {
            if (m_motherShipUITask != null)
            {
                m_motherShipUITask.EventOnTechButtonClick += OnTechButtonClick;
                m_motherShipUITask.EventOnCrewDormitoryButtonClick += OnCrewDormitoryButtonClick;
                m_motherShipUITask.EventOnItemStoreButtonClick += OnItemStoreButtonClick;
                m_motherShipUITask.EventOnHangarButtonClick += OnHangarButtonClick;
                m_motherShipUITask.EventOnCrackButtonClick += OnCrackButtonClick;
                m_motherShipUITask.EventOnCloseButtonClick += OnMotherShipPanelCloseButtonClick;
                m_motherShipUITask.EventOnBuildingButtonClick += OnMotherShipPanelBuildingButtonClick;
                m_motherShipUITask.EventOnDelegateMissionPanelClick += OnMotherShipPanelDelegateSubPanelClick;
                m_motherShipUITask.EventOnDelegateMissonRecordButtonClick += OnMotherShipPanelDelegateSubPanelRecordButtonClick;
                m_motherShipUITask.EventOnDelegateMissionFleetItemClick += OnMotherShipPanelDelegateFleetItemClick;
                m_motherShipUITask.EventOnAnnouncementButtonClick += OnAnnouncementUIButtonClick;
                m_motherShipUITask.EventOnDevelopmentButtonClick += OnDevelopmentButtonClick;
                m_motherShipUITask.EventOnGuildStoreButtonClick += OnGuildStoreButtonClick;
                m_motherShipUITask.EventOnStarMapForGuildButtonClick += OnStarMapForGuildButtonClick;
                m_motherShipUITask.EventOnProduceForGuildButtonClick += OnProduceForGuildButtonClick;
                m_motherShipUITask.EventOnGuildWarDamageButotnClick += OnGuildWarDamageButtonClick;
                m_motherShipUITask.EventOnGuildPurchaseButtonClick += OnGuildPurchaseButtonClick;
                m_motherShipUITask.EventOnGuildFlagShipManagementButtonClick += OnGuildFlagShipManagementButtonClick;
                m_motherShipUITask.EventOnGuildFlagShipOptLogButtonClick += OnGuildFlagShipOptLogButtonClick;
            }
        }

        /// <summary>
        /// Removes the same nineteen handlers. The order differs from registration, which does not
        /// matter for delegate removal.
        /// </summary>
        void UnRegisterMotherShipUIEvent()
        {
            if (m_motherShipUITask != null)
            {
                m_motherShipUITask.EventOnTechButtonClick -= OnTechButtonClick;
                m_motherShipUITask.EventOnCrewDormitoryButtonClick -= OnCrewDormitoryButtonClick;
                m_motherShipUITask.EventOnItemStoreButtonClick -= OnItemStoreButtonClick;
                m_motherShipUITask.EventOnHangarButtonClick -= OnHangarButtonClick;
                m_motherShipUITask.EventOnCrackButtonClick -= OnCrackButtonClick;
                m_motherShipUITask.EventOnCloseButtonClick -= OnMotherShipPanelCloseButtonClick;
                m_motherShipUITask.EventOnDelegateMissionPanelClick -= OnMotherShipPanelDelegateSubPanelClick;
                m_motherShipUITask.EventOnDelegateMissonRecordButtonClick -= OnMotherShipPanelDelegateSubPanelRecordButtonClick;
                m_motherShipUITask.EventOnBuildingButtonClick -= OnMotherShipPanelBuildingButtonClick;
                m_motherShipUITask.EventOnDelegateMissionFleetItemClick -= OnMotherShipPanelDelegateFleetItemClick;
                m_motherShipUITask.EventOnAnnouncementButtonClick -= OnAnnouncementUIButtonClick;
                m_motherShipUITask.EventOnDevelopmentButtonClick -= OnDevelopmentButtonClick;
                m_motherShipUITask.EventOnGuildStoreButtonClick -= OnGuildStoreButtonClick;
                m_motherShipUITask.EventOnStarMapForGuildButtonClick -= OnStarMapForGuildButtonClick;
                m_motherShipUITask.EventOnProduceForGuildButtonClick -= OnProduceForGuildButtonClick;
                m_motherShipUITask.EventOnGuildWarDamageButotnClick -= OnGuildWarDamageButtonClick;
                m_motherShipUITask.EventOnGuildPurchaseButtonClick -= OnGuildPurchaseButtonClick;
                m_motherShipUITask.EventOnGuildFlagShipManagementButtonClick -= OnGuildFlagShipManagementButtonClick;
                m_motherShipUITask.EventOnGuildFlagShipOptLogButtonClick -= OnGuildFlagShipOptLogButtonClick;
            }
        }

        /// <summary>
        /// Requests the current solar system's player list starting at
        /// m_currentPlayerListStarIndex. The result is handled in the stop callback.
        /// </summary>
        void GetSolarSystemPlayerListInfo(Action succeedAction)
        {
            GetSolarSystemPlayerListReqNetTask getSolarSystemPlayerListReqNetTask = new GetSolarSystemPlayerListReqNetTask(m_currentPlayerListStarIndex);
            getSolarSystemPlayerListReqNetTask.EventOnStop += delegate (Task task)
            {
                GetSolarSystemPlayerListReqNetTask netTask = task as GetSolarSystemPlayerListReqNetTask;
                // On a network error the callback returns early. In that case m_isPlayerListReqEnd
                // stays unset and succeedAction is never invoked.
                if (netTask.IsNetworkError)
                {
                    return;
                }

                int result = netTask.m_ackResult;

                if (result == (int)ProErrorCode.Success)
                {
                    // GetPipeLineCtx runs first because the next line uses m_currPipeLineCtx. Mask
                    // bit 4 marks the player list part for refresh.
                    GetPipeLineCtx();
                    m_currPipeLineCtx.AddUpdateMask(4);

                    m_currentPlayerListStarIndex = netTask.m_playerListAckInfo.StartIndex;
                    // The server count gets one added for the local player, who is always put
                    // first in the list. If the server also returns the local player, that entry
                    // is skipped and the count decremented, so the player is not counted twice.
                    // For example, server count 5 including self gives 6, then 5, and the list
                    // holds self plus 4 others.
                    m_playerListTotalCount = netTask.m_playerListAckInfo.SolarSystemPlayerCount + 1;
                    m_playerInfoList.Clear();
                    m_playerInfoList.Add(CommonLogicUtil.Convert2ProPlayerSimplestInfo(PlayerCtx.GetPlayerSimplestInfo()));
                    foreach (var player in netTask.m_playerListAckInfo.PlayerSimpleInfo)
                    {
                        if (player.PlayerGameUserId != PlayerCtx.m_gameUserId)
                        {
                            m_playerInfoList.Add(player);
                        }
                        else
                        {
                            m_playerListTotalCount--;
                        }
                    }
                }
                else
                {
                    // On a failed result the list and counters keep their old values; an error tip
                    // is shown and logged.
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                    Debug.LogError($"SpaceStationUiTask::GetSolarSystemPlayerListInfo GetSolarSystemPlayerListReqNetTask Fail: result {result}");
                }

                // Reached for both success and error results, so despite its name succeedAction
                // also runs after a server-side failure.
                m_isPlayerListReqEnd = true;
                succeedAction();
            };
            getSolarSystemPlayerListReqNetTask.Start();
        }

        /// <summary>
        /// Asks the server to auto-reload ammo for the current ship once per task lifetime.
        /// m_isAutoReloadComplete makes repeated calls invoke onEnd at once.
        /// </summary>
        void AutoReLoadAmmo(Action onEnd)
        {
            if (m_isAutoReloadComplete)
            {
                onEnd();
                return;
            }

            // The current ship instance is looked up in the hangars. If there is no such client
            // ship, the step is marked complete without sending anything.
            var lbShip = PlayerCtx.GetLBShipHangars().GetILBStaticPlayerShipByInstanceId(PlayerCtx.GetLBCharacter().GetCurrShipInstanceId(), false) as LBStaticPlayerShipClient;
            if (lbShip == null)
            {
                m_isAutoReloadComplete = true;
                onEnd();
                return;
            }

            AutoReloadAmmoReqNetTask autoReloadAmmoReqNetTask = new AutoReloadAmmoReqNetTask(lbShip.GetHangarIndex(), false);
            autoReloadAmmoReqNetTask.EventOnStop += delegate (Task task)
            {
                AutoReloadAmmoReqNetTask returnTask = task as AutoReloadAmmoReqNetTask;
                // On a network error onEnd is not called and the flag stays false, so a later call
                // will send the request again.
                if (returnTask.IsNetworkError)
                {
                    return;
                }

                // A non-success result shows an error tip but still falls through. The reload is
                // marked complete and onEnd is called, so it is not retried.
                if (returnTask.AckResult != (int)ProErrorCode.Success)
                {
                    Debug.LogError(string.Format("AutoReloadAmmoReqNetTask error:  returnTask.m_ackResult != 0 errorCode = {0}", returnTask.AckResult));
                    TipWindowUITask.ShowTipWindowWithErrorCode(returnTask.AckResult, true);
                }
                m_isAutoReloadComplete = true;
                onEnd();
            };
            autoReloadAmmoReqNetTask.Start();
        }

        /// <summary>
        /// Fetches the guild compensation list only when the player belongs to a guild. Without a
        /// guild, the completion flag is set and onEnd is called immediately.
        /// </summary>
        void RequestGuildCompensationList(Action onEnd)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var lbGuild = playerCtx.GetLBGuild();
            var selfGuild = lbGuild.GetSelfGuild();
            if (selfGuild != null)
            {
                // The callback ignores the request result (ret). The flag is set and onEnd is
                // called whatever the outcome, and onEnd may be null.
                GuildCompensationUITask.RequestCompensationList((ret) => {
                    m_isGuildCompensationListComplete = true;
                    if (onEnd != null)
                    {
                        onEnd();
                    }
                });
            }
            else
            {
                m_isGuildCompensationListComplete = true;
                if (onEnd != null)
                {
                    onEnd();
                }
            }
        }
    }
}
