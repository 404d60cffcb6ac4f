/*
 * Drives the space station screen's panels and the actions they trigger. Opening or closing a
 * panel builds a tree of UI processes: a serial root that first hides other panels at once, when
 * update mask 5 is set, and then runs the show or hide steps in parallel. The tree is played, and
 * the controller buttons and the introduce panel are switched to match. m_currPanelState is the
 * shared record of which panel is open: it decides resume masks, input blocking and whether some
 * requests take effect. Incoming chat text is queued and counted, and the update pipeline runs
 * only while the task is running.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI {
  public partial class SpaceStationUITask : UITaskBase, CommonStrikeUtil.IStrikeSrcUITask {
    /// <summary>
    /// Raised by one for each message passed to AddMsgToChat, together with m_currNewMsgCount, so
    /// three calls add three to each.
    /// </summary>
    private int m_unReadChatMsgCountToShow;
    /// <summary>
    /// Holds chat entries in arrival order; AddMsgToChat enqueues them even while the task is not
    /// running, so messages received then are kept.
    /// </summary>
    private readonly Queue<ChatUIInfo> m_chatListCache = new Queue<ChatUIInfo>();
    private int m_currNewMsgCount;

    /// <summary>
    /// Any value other than Normal counts as a panel being open for IsAnyUIPanelShow, which in turn
    /// blocks station input.
    /// </summary>
    protected PanelState m_currPanelState = PanelState.Normal;

    private SpaceStationUIController m_spaceStationUICtrl;
    private SpaceStationIntroduceUIController m_spaceStationIntroduceUICtrl;
    private SpaceStationBGTask m_spaceStationBGTask;
    private MotherShipUITask m_motherShipUITask;
    /// <summary>
    /// Read inside the mother ship show executor when that executor runs, not when the process is
    /// built, so a change made in between still applies.
    /// </summary>
    private bool m_isGuildMode;
    /// <summary>
    /// Reordered by ReSortPlayerList before the player list opens, then handed to the list
    /// controller once the open process completes.
    /// </summary>
    private readonly List<ProPlayerSimplestInfo> m_playerInfoList = new List<ProPlayerSimplestInfo>();

    /// <summary>
    /// Raises the main layer first and then the second layer, so the second ends up above the main
    /// one; a second layer not yet in the stack must be pushed, because it cannot be raised. Needs
    /// m_layerArray to have at least two entries.
    /// </summary>
    public void BringLayerToTop() {
      SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
      if (m_layerArray[1].State != SceneLayerBase.LayerState.InStack) {
        SceneManager.Instance.PushLayer(m_layerArray[1]);
      } else {
        SceneManager.Instance.BringLayerToTop(m_layerArray[1] as UISceneLayer);
      }
    }

    public void UpdateBuildingTagInfo(SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType buildingType, Vector3 goViewportPos) {
      // A call made before the controller is assigned is dropped, not stored for later.
      if (m_spaceStationUICtrl != null) {
        m_spaceStationUICtrl.UpdateBuildingTagInfo(buildingType, goViewportPos);
      }
    }

    /// <summary>
    /// Wraps the text as plain-text chat content with an empty sender name.
    /// </summary>
    public void AddMsgToChat(string msg, ChatChannel channel) {
      ChatContentText chatContentText = new ChatContentText() {
        m_playerInfo = { m_name = (string.Empty) },
        m_text = msg,
        m_contentType = ChatContentType.Text,
      };
      ChatUIInfo chat = new ChatUIInfo(channel, chatContentText);

      this.m_unReadChatMsgCountToShow += 1;
      this.m_chatListCache.Enqueue(chat);
      this.m_currNewMsgCount++;

      // When the task is not running, the message stays in the cache and the counters, and no
      // pipeline update is started.
      if (State == Task.TaskState.Running) {
        StartUpdatePipeLine(null, true, false, true, null);
      }
    }

    /// <summary>
    /// Returns to the Normal state and adds update mask 1, the same mask SetMaskStateForResume adds
    /// for MenuPanelAndMotherShipPanelOpen, then reruns the pipeline with the current intent.
    /// </summary>
    public void HideMenuPanel() {
      m_currPanelState = PanelState.Normal;
      m_currPipeLineCtx.AddUpdateMask(1);
      StartUpdatePipeLine(m_currIntent, false, false, true, null);
    }

    /// <summary>
    /// Follows the chain quest instance, completion NPC, NPC talker and room type; if any link is
    /// missing, onEnd gets false and the method returns. For example, an unknown questInstanceId
    /// reports false without reading any NPC data.
    /// </summary>
    public void OpenRoomAndTalkToQuestNpc(int questInstanceId, Action<bool> onEnd) {
      ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
      LBProcessingQuestBase prcessingQuest = playerContext.GetLBQuest().GetProcessingQuestByInstanceId(questInstanceId);
      if (prcessingQuest == null) {
        if (onEnd != null) {
          onEnd.Invoke(false);
        }
        return;
      }

      NpcDNId npcDNId = prcessingQuest.GetCompleteCondNpcDNId();
      if (npcDNId == null) {
        if (onEnd != null) {
          onEnd.Invoke(false);
        }
        return;
      }
      LBNpcTalkerBase npcTalker = playerContext.GetLBStationContext().GetNpcTalker(npcDNId.NpcId);
      if (npcTalker == null) {
        if (onEnd != null) {
          onEnd.Invoke(false);
        }
        return;
      }

      SpaceStationRoomType roomType = npcTalker.GetConfInfo().RoomType;
      // Only the headquarters room opens a UI; there EnterHeadQuarteUI receives onEnd and reports
      // the result. Every other room type reports true at once and opens nothing.
      switch (roomType) {
        case SpaceStationRoomType.SpaceStationRoomType_HeadQuarter:
          EnterHeadQuarteUI(onEnd, npcTalker.GetNpcTalkerId());
          break;
        default:
          if (onEnd != null) {
            onEnd.Invoke(true);
          }
          break;
      }
    }

    public void OpenChatUITask(ChatChannel channel, CharactorObserverAck gameUserInfo) {
      OnChatMsgClickImp(channel, gameUserInfo);
    }

    /// <summary>
    /// Takes effect only in the Normal state; a request made while a panel is open is ignored, not
    /// remembered.
    /// </summary>
    public void EnableBattlePassEffect(bool active) {
      if (m_currPanelState == PanelState.Normal) {
        m_spaceStationIntroduceUICtrl.EnableBattlePassEffect(active);
      }
    }

    /// <summary>
    /// Chooses the first-entry cutscene prefab by the character's homeland faction, from the _002
    /// set; any faction not listed falls back to the GrandFaction_NEF path.
    /// </summary>
    protected static string GetEnterFirstSpaceStationCutSceneAssetPath() {
      ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
      switch (playerContext.GetLBCharacter().GetMotherLand()) {
        case GrandFaction.GrandFaction_NEF:
          return "Assets/GameProject/RuntimeAssets/CutScenes_ABS/Other/Cutscene_N_Spacestation_002.prefab";
        case GrandFaction.GrandFaction_RS:
          return "Assets/GameProject/RuntimeAssets/CutScenes_ABS/Other/Cutscene_R_Spacestation_002.prefab";
        case GrandFaction.GrandFaction_OE:
          return "Assets/GameProject/RuntimeAssets/CutScenes_ABS/Other/Cutscene_O_Spacestation_002.prefab";
        case GrandFaction.GrandFaction_ECD:
          return "Assets/GameProject/RuntimeAssets/CutScenes_ABS/Other/Cutscene_U_Spacestation_002.prefab";
        default:
          return "Assets/GameProject/RuntimeAssets/CutScenes_ABS/Other/Cutscene_N_Spacestation_002.prefab";
      }
    }

    /// <summary>
    /// The same faction-to-prefab mapping as the first-entry method, but using the _001 prefabs,
    /// with the same fallback.
    /// </summary>
    protected static string GetEnterSecondSpaceStationCutSceneAssetPath() {
      ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
      switch (playerContext.GetLBCharacter().GetMotherLand()) {
        case GrandFaction.GrandFaction_NEF:
          return "Assets/GameProject/RuntimeAssets/CutScenes_ABS/Other/Cutscene_N_Spacestation_001.prefab";
        case GrandFaction.GrandFaction_RS:
          return "Assets/GameProject/RuntimeAssets/CutScenes_ABS/Other/Cutscene_R_Spacestation_001.prefab";
        case GrandFaction.GrandFaction_OE:
          return "Assets/GameProject/RuntimeAssets/CutScenes_ABS/Other/Cutscene_O_Spacestation_001.prefab";
        case GrandFaction.GrandFaction_ECD:
          return "Assets/GameProject/RuntimeAssets/CutScenes_ABS/Other/Cutscene_U_Spacestation_001.prefab";
        default:
          return "Assets/GameProject/RuntimeAssets/CutScenes_ABS/Other/Cutscene_N_Spacestation_001.prefab";
      }
    }

    /// <summary>
    /// Adds at most one mask for the open panel and then always mask 7; for example, PlayerListOpen
    /// yields masks 3 and 7, while Normal yields only 7.
    /// </summary>
    private void SetMaskStateForResume() {
      switch (m_currPanelState) {
        case PanelState.MenuPanelGuildMode: {
            m_currPipeLineCtx.AddUpdateMask(2);
            break;
          }
        case PanelState.MenuPanelAndMotherShipPanelOpen: {
            m_currPipeLineCtx.AddUpdateMask(1);
            break;
          }
        case PanelState.PlayerListOpen: {
            m_currPipeLineCtx.AddUpdateMask(3);
            break;
          }
      }
      m_currPipeLineCtx.AddUpdateMask(7);
    }

    /// <summary>
    /// Starts the screen fade-in and reports success one second later through the delayed action,
    /// whatever the fade's own timing; the null check guards a missing completion callback.
    /// </summary>
    private CustomUIProcess GetFadeInOutUIProcess() {
      return new CustomUIProcess(
          (Action<bool> processEnd) => {
            ScreenFadeInOutUITask.StartFadeIn(false, null, true, false);
            PostDelayTimeExecuteAction(() => {
              if (processEnd != null) {
                processEnd(true);
              }
            }, 1f);
          }, UIProcess.ProcessExecMode.Parallel);
    }

    /// <summary>
    /// The completion callback only starts or stops the announcement text. The button and
    /// introduce-panel updates after PlayUIProcess run as soon as playback starts, not when it
    /// finishes.
    /// </summary>
    private void ChangeMenuFunctionPanelShowState(bool show, bool isImmediately) {
      Debug.Log("ChangeMenuFunctionPanelShowState");

      CustomUIProcess root = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial);

      // 隐藏其他panel
      CustomUIProcess allHidePanelProcess = GetAllUIPanelHideProcessImmediate(!show);
      // If mask 5 is not set, a null child is added in place of the hide step. When showing, the
      // hide step leaves the menu panel out, so only the mother ship and player list are hidden
      // before the menu opens.
      root.AddChild(m_currPipeLineCtx.IsNeedUpdate(5) ? allHidePanelProcess : null);

      // 显示或隐藏 menuUI
      CustomUIProcess menuPanelShowOrHideProcess = GetMenuPanelOpenOrHideUIProcess(show, isImmediately);
      // 显示或隐藏 motherShipUI
      CustomUIProcess motherShipPanelShowOrHideProcess = GetMotherShipPanelOpenOrHideUIProcess(show, isImmediately);
      CustomUIProcess excutorP = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel);
      // Menu and mother ship panels animate together once the hide step has finished, because the
      // root is serial.
      excutorP.AddChild(menuPanelShowOrHideProcess, motherShipPanelShowOrHideProcess);
      root.AddChild(excutorP);

      PlayUIProcess(root, true,
          (currProcess, isCompleted) => {
            if (show) {
              m_motherShipUITask.SetAnnouncementTextInfo();
            } else {
              m_motherShipUITask.StopAnnouncementTextInfo();
            }
          }, false);
      m_spaceStationUICtrl.UpdateMenuFunctionButtonState(show);
      // The guild button is always turned off here, since this path is the non-guild menu.
      m_spaceStationUICtrl.UpdateGuildButtonState(false);
      m_spaceStationUICtrl.UpdateCommonButtonsState(!show);
      m_spaceStationIntroduceUICtrl.ShowOrHideIntroducePanel(!show);
    }

    /// <summary>
    /// Hides every panel including the menu, when mask 5 is set, and restores the Normal button
    /// layout right away; only the announcement stop waits for the process to complete.
    /// </summary>
    private void ClosePanelStart() {
      Debug.Log("ClosePanelStart");

      CustomUIProcess root = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial);

      // 隐藏其他panel
      CustomUIProcess allHidePanelProcess = GetAllUIPanelHideProcessImmediate(true);
      root.AddChild(m_currPipeLineCtx.IsNeedUpdate(5) ? allHidePanelProcess : null);
      PlayUIProcess(root, true, (currProcess, isCompleted) => {
        m_motherShipUITask.StopAnnouncementTextInfo();
      }, false);
      m_spaceStationUICtrl.UpdateMenuFunctionButtonState(false);
      m_spaceStationUICtrl.UpdateGuildButtonState(false);
      m_spaceStationUICtrl.UpdateCommonButtonsState(true);
      m_spaceStationIntroduceUICtrl.ShowOrHideIntroducePanel(true);
    }

    /// <summary>
    /// Builds the same process shape as ChangeMenuFunctionPanelShowState, but toggles the guild
    /// button and leaves the menu function button as it is.
    /// </summary>
    private void ChangeMenuGuildModeShowState(bool show, bool isImmediately) {
      Debug.Log("ChangeMenuGuildModeShowState");

      CustomUIProcess root = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial);

      // 隐藏其他panel
      CustomUIProcess allHidePanelProcess = GetAllUIPanelHideProcessImmediate(!show);
      root.AddChild(m_currPipeLineCtx.IsNeedUpdate(5) ? allHidePanelProcess : null);

      // 显示或隐藏 menuUI
      CustomUIProcess menuPanelShowOrHideProcess = GetMenuPanelOpenOrHideUIProcess(show, isImmediately);
      // 显示或隐藏 motherShipUI
      CustomUIProcess motherShipPanelShowOrHideProcess = GetMotherShipPanelOpenOrHideUIProcess(show, isImmediately);
      CustomUIProcess excutorP = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel);
      excutorP.AddChild(menuPanelShowOrHideProcess, motherShipPanelShowOrHideProcess);
      root.AddChild(excutorP);

      PlayUIProcess(root, true,
          (currProcess, isCompleted) => {
            if (show) {
              m_motherShipUITask.SetAnnouncementTextInfo();
            } else {
              m_motherShipUITask.StopAnnouncementTextInfo();
            }
          }, false);

      m_spaceStationUICtrl.UpdateGuildButtonState(show);
      m_spaceStationUICtrl.UpdateCommonButtonsState(!show);
      m_spaceStationIntroduceUICtrl.ShowOrHideIntroducePanel(!show);
    }

    private void ChangePlayerListFunctionPanelShowState(bool show, bool isImmediately) {
      Debug.Log("ChangePlayerListFunctionPanelShowState");

      // Sorting happens before the process is built, so the list is already ordered when the
      // completion callback passes it to the controller.
      if (show) {
        ReSortPlayerList();
      }

      CustomUIProcess root = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial);

      // 隐藏其他panel
      CustomUIProcess allHidePanelProcess = GetAllUIPanelHideProcessImmediate(true);
      root.AddChild(m_currPipeLineCtx.IsNeedUpdate(5) ? allHidePanelProcess : null);

      CommonUIStateEffectProcess palyerListOpenOrHideProcess = m_spaceStationUICtrl.GetPlayerListOpenOrHideProcess(show, isImmediately);
      root.AddChild(palyerListOpenOrHideProcess);

      PlayUIProcess(root, true,
          (currProcess, isCompleted) => {
            if (show) {
              m_spaceStationUICtrl.m_playerListUICtrl.UpdatePlayerInfo(m_playerInfoList, m_dynamicResCacheDict);
            }
            // The button states come from m_currPanelState, not from show, so the caller must set
            // the state before this runs for the buttons to match.
            bool isShow = m_currPanelState == PanelState.PlayerListOpen;

            m_spaceStationUICtrl.UpdatePlayerListFunctionButtonState(isShow);
            m_spaceStationUICtrl.UpdateCommonButtonsState(!isShow);
            m_spaceStationIntroduceUICtrl.ShowOrHideIntroducePanel(!isShow);
          }, false);
    }

    /// <summary>
    /// Every child hides at once and in parallel; when isIncludMenuPanel is false, a null menu
    /// child is passed to AddChild alongside the others.
    /// </summary>
    private CustomUIProcess GetAllUIPanelHideProcessImmediate(bool isIncludMenuPanel = true) {
      CustomUIProcess menuPanelShowOrHideProcess = isIncludMenuPanel ? GetMenuPanelOpenOrHideUIProcess(false, true) : null;
      // 显示或隐藏 motherShipUI
      CustomUIProcess motherShipPanelShowOrHideProcess = GetMotherShipPanelOpenOrHideUIProcess(false, true);

      CommonUIStateEffectProcess palyerListOpenOrHideProcess = m_spaceStationUICtrl.GetPlayerListOpenOrHideProcess(false, true);

      CustomUIProcess excutorP = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel);
      excutorP.AddChild(menuPanelShowOrHideProcess, motherShipPanelShowOrHideProcess, palyerListOpenOrHideProcess);

      return excutorP;
    }

    /// <summary>
    /// Wraps the menu panel's static show or hide call in an executor; the captured isShow and
    /// isImmediately flags are used when it runs, and onEnd signals completion to the process.
    /// </summary>
    public CustomUIProcess GetMenuPanelOpenOrHideUIProcess(bool isShow, bool isImmediately) {
      CustomUIProcess.UIProcessExecutor menuPanelShowOrHideProcess =
        new CustomUIProcess.UIProcessExecutor(
          (Action<bool> onEnd) => {
            MenuPanelInSpaceStationUITask.StartShowOrHideMenuPanel(onEnd, isShow, isImmediately);
          });
      return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, menuPanelShowOrHideProcess);
    }

    public CustomUIProcess GetMotherShipPanelOpenOrHideUIProcess(bool isShow, bool isImmediately) {
      // Both branches return a serial process with one executor; only the show branch depends on
      // guild mode.
      if (isShow) {
        CustomUIProcess.UIProcessExecutor openMotherShipUITaskProcess = new CustomUIProcess.UIProcessExecutor(
            (Action<bool> onEnd) => {
              MotherShipUITask.ShowMotherShipPanel(m_isGuildMode, isImmediately, onEnd);
            });
        return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial, openMotherShipUITaskProcess);
      }
      CustomUIProcess.UIProcessExecutor closeMotherShipUITaskProcess = new CustomUIProcess.UIProcessExecutor(
          (Action<bool> onEnd) => {
            MotherShipUITask.HideMotherShipPanel(isImmediately, onEnd);
          });
      return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial, closeMotherShipUITaskProcess);
    }

    private bool IsAnyUIPanelShow() {
      return m_currPanelState != PanelState.Normal;
    }

    /// <summary>
    /// Station input stays disabled while any panel state other than Normal is current.
    /// </summary>
    private void SetSpaceStationBGUIBlockState() {
      if (IsAnyUIPanelShow()) {
        m_spaceStationBGTask.SetStationInputEnable(false);
      } else {
        m_spaceStationBGTask.SetStationInputEnable(true);
      }
    }

    /// <summary>
    /// Buttons are looked up by name strings that must match the controllers' own names. The event
    /// hookups use +=, so calling this twice subscribes each handler twice and fires it twice per
    /// event. Both controllers must be assigned first, since they are used without null checks.
    /// </summary>
    private void RegisterUIControllerEvent() {
      m_spaceStationUICtrl.SetButtonClickListener("MenuFunctionButton", OnMenuFunctionButtonClick);
      m_spaceStationUICtrl.SetButtonClickListener("PlayerListFunctionButton", OnPlayerListFunctionButtonClick);
      m_spaceStationUICtrl.SetButtonClickListener("StrikeButton", OnStrikeButtonClick);
      m_spaceStationUICtrl.SetButtonClickListener("m_guildButton", OnGuildButtonClick);
      m_spaceStationUICtrl.SetButtonClickListener("SpaceStaionBGButton", OnSpaceStationBackgroundButtonClick);
      m_spaceStationUICtrl.SetButtonClickListener("ActionButton", OnSpaceStationActionButtonClick);
      m_spaceStationIntroduceUICtrl.SetButtonClickListener("BackGroundButton", OnBackGroudClick);
      m_spaceStationIntroduceUICtrl.SetButtonClickListener("DescriptionButton", OnIntrodeceDetailPanelChange);
      m_spaceStationIntroduceUICtrl.SetButtonClickListener("BattlePassButton", OnBattlePassButtonClick);
      m_spaceStationIntroduceUICtrl.SetButtonClickListener("MonthCardButton", OnMonthCardButtonClick);
      m_spaceStationIntroduceUICtrl.SetButtonClickListener("GiftPackageButton", OnGiftPackageButtonClick);
      m_spaceStationIntroduceUICtrl.SetButtonClickListener("OperatingActivityButton", OnOperatingActivityButtonClick);
      m_spaceStationIntroduceUICtrl.SetButtonClickListener("InvestigateButton", OpenWebInvestigation);
      m_spaceStationIntroduceUICtrl.SetButtonClickListener("m_reportButton", OnOpenReport);
      m_spaceStationUICtrl.SetButtonClickListener("m_chatMsgBtn", OnChatMsgClick);
      m_spaceStationUICtrl.SetButtonClickListener("UserInfoButton", OnUserInfoButtonClick);
      m_spaceStationUICtrl.m_rescueSignalButtonCtrl.EventOnRescueButtonClick += OnSpaceStationRescueButtonClick;
      m_spaceStationUICtrl.EventOnApplicationPause += OnApplicationPause;
      m_spaceStationUICtrl.m_playerListUICtrl.EventOnPlayerListItemClick += OnPlayerListItemClick;
      m_spaceStationUICtrl.m_playerListUICtrl.EventOnPlayerListRefreshButtonClick += OnPlayerListRefreshButtonClick;
      m_spaceStationUICtrl.m_playerListUICtrl.EventOnPlayerListSortTypeChange += OnPlayerListSortTypeChange;
    }
  }
}
