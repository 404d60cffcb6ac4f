/*
 * Shows the details of one delegate mission fleet and lets the player recall it, rescue it or
 * settle it. One of two static entry points packs the mission info and a quest instance id into a
 * returnable intent. UpdateDataCache reads them back, CollectAllDynamicResForLoad gathers the icon
 * paths to preload, and UpdateView hands the data and the loaded sprites to the controller. The
 * cancel and balance requests turn UI input off until their net task stops, and the rescue strike
 * turns it off until OnStrikeEnd. Controller and mission-state listeners are attached in
 * InitAllUIControllers and detached in OnStop.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.Scene;
using UnityEngine;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Runtime.UI
{
  /// <summary>
  /// Implements CommonStrikeUtil.IStrikeSrcUITask, so the strike flow started by the rescue button
  /// calls back into BeforeChooseShipForStrike and OnStrikeEnd.
  /// </summary>
  public class DelegateMissionFleetDetailUITask
      : UITaskBase, CommonStrikeUtil.IStrikeSrcUITask
  {
    /// <summary>
    /// True shows the captain list and false shows the ship list. It starts true and only
    /// OnChangeButtonClick flips it, so the choice survives pipeline refreshes of the same task
    /// instance.
    /// </summary>
    private bool m_isShowCaptainOrShip = true;

    /// <summary>
    /// Intent parameter key for the DelegateMissionInfo object. Both static starters write it and
    /// GetParamsFromUIIntent reads it.
    /// </summary>
    public const string CustomParamKey_DelegateMission = "DelegateMission";

    /// <summary>
    /// Intent parameter key for the quest instance id, stored as a ulong. A value of 0 selects
    /// history mode in GetParamsFromUIIntent.
    /// </summary>
    public const string CustomParamKey_DelMissionQuestInsId = "DelMissionQuestInsId";

    /// <summary>
    /// Item popup that is currently open, or null. Keeping it lets a second click on the same item
    /// close the popup instead of reopening it.
    /// </summary>
    private ItemSimpleInfoUITask m_itemSimpleInfoUITask = null;

    /// <summary>
    /// Mission shown by the view. It is set from the intent and set to null in OnStop, and
    /// OnDelegateMissionStateUpdate uses that null to ignore late events.
    /// </summary>
    private DelegateMissionInfo m_delegateMission;
    /// <summary>
    /// Id sent with the cancel, balance and rescue requests, and compared against the ids of
    /// mission state updates.
    /// </summary>
    private ulong m_delegateMissionQuestInsId;
    /// <summary>
    /// m_delegateMissionQuestInsId==0的情况表示从DelegateMissionHistoryInfoWindow弹出
    /// 然后显示的详细信息
    /// 一般情况下m_delegateMissionQuestInsId != 0
    /// </summary>
    private bool m_isHistoryInfo;

    /// <summary>
    /// Taken from the first created controller with an as-cast. It stays null if that controller is
    /// not a DelegateMissionFleetDetailUIController.
    /// </summary>
    private DelegateMissionFleetDetailUIController m_mainCtrl;

    private LayerDesc[] m_layerDescArray;

    private UIControllerDesc[] m_uiCtrlDescArray;

    public DelegateMissionFleetDetailUITask(string name)
        : base(name)
    {
      #region layerDescArray

      // A single UI layer loaded from the prefab. Its name must match m_attachLayerName in the
      // controller descriptor so the controller can find its layer.
      m_layerDescArray = new LayerDesc[] {
        new LayerDesc() {
            m_layerName = "DelegateMissionFleetDetailUILayer",
            m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/DelegateMissionFleetDetailUIPrefab.prefab",
            m_isUILayer = true
        },
      };

      #endregion

      #region uiCtrlDescArray

      // The controller type is resolved from the "assembly@full type name" string and attached at
      // the layer root ("./").
      m_uiCtrlDescArray = new UIControllerDesc[] {
        new UIControllerDesc() {
            m_attachLayerName = "DelegateMissionFleetDetailUILayer",
            m_attachPath = "./",
            m_ctrlTypeDNName = new TypeDNName(
                "Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DelegateMissionFleetDetailUIController"),
            m_ctrlName = "DelegateMissionFleetDetailUIController"
        },
      };

      #endregion
    }

    public const string TaskName = "DelegateMissionFleetDetailUITask";

    /// <summary>
    /// Live-mission entry point. It finds the mission in the player's delegate mission list by
    /// instance id and passes the object from GetReadOnlyDelegateMissionInfo together with that
    /// non-zero id. A start failure is only logged.
    /// </summary>
    public static void StartDelegateMissionFleetDetailUITask(ulong delMissionInstanceId, UIIntent preIntent = null)
    {
      var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
      var lbDelMission = playerCtx.GetLBDelegateMission();
      var delMission = lbDelMission.GetMissionByInstanceId(delMissionInstanceId);
      UIIntentReturnable intent = new UIIntentReturnable(preIntent, TaskName);
      intent.SetParam(CustomParamKey_DelegateMission, delMission.GetReadOnlyDelegateMissionInfo());
      intent.SetParam(CustomParamKey_DelMissionQuestInsId, delMissionInstanceId);
      UITaskBase uiTask = UIManager.Instance.StartUITask(intent);
      if (uiTask == null)
      {
        Debug.LogError("Start DelegateMissionFleetDetailUITask failed!");
      }
    }

    /// <summary>
    /// History entry point. It takes mission info directly and stores id 0, which makes
    /// GetParamsFromUIIntent set m_isHistoryInfo to true.
    /// </summary>
    public static void StartDelegateMissionFleetDetailUITask(DelegateMissionInfo baseInfo, UIIntent preIntent = null)
    {
      UIIntentReturnable intent = new UIIntentReturnable(preIntent, TaskName);
      intent.SetParam(CustomParamKey_DelegateMission, baseInfo);
      intent.SetParam(CustomParamKey_DelMissionQuestInsId, (ulong)0);
      UITaskBase uiTask = UIManager.Instance.StartUITask(intent);
      if (uiTask == null)
      {
        Debug.LogError("Start DelegateMissionFleetDetailUITask failed!");
      }
    }

    /// <summary>
    /// Reads the instance id of the mission's source signal, so m_delegateMission must be set. It
    /// is null after OnStop.
    /// </summary>
    public ulong GetMissionSignalID()
    {
      return m_delegateMission.m_sourceSignal.m_instanceId;
    }

    #region override

    protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
    {
      // Blurs the 3D scene behind the window. OnPause and OnStop turn the blur off and OnResume
      // turns it on again.
      SceneManager.Instance.Enable3DLayerBlur(true);
      return base.OnStart(intent, onPipelineEnd);
    }

    protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
    {
      // The main layer may have left the stack while paused, so it is pushed back before the base
      // resume pipeline updates the view.
      InitLayerStateOnResume();
      SceneManager.Instance.Enable3DLayerBlur(true);
      return base.OnResume(intent, onPipelineEnd);
    }

    private void InitLayerStateOnResume()
    {
      if (MainLayer.State != SceneLayerBase.LayerState.InStack)
      {
        SceneManager.Instance.PushLayer(MainLayer);
      }
    }

    protected override void OnStop()
    {
      // m_mainCtrl is null if the controllers were never initialized, so the listener removal is
      // guarded.
      if (m_mainCtrl != null)
      {
        m_mainCtrl.SetButtonClickListener("CloseButton", null);
        m_mainCtrl.SetButtonClickListener("RecallButton", null);
        m_mainCtrl.SetButtonClickListener("RescueButton", null);
        m_mainCtrl.SetButtonClickListener("CallForRescueButton", null);
        m_mainCtrl.SetButtonClickListener("ConfirmButton", null);
        m_mainCtrl.SetButtonClickListener("RecallCancelButton", null);
        m_mainCtrl.SetButtonClickListener("RecallConfirmButton", null);
        m_mainCtrl.EventOnMissionRewardItemClick -= OnMissionAwardItemClick;
        m_mainCtrl.EventOnInvadeInfoPlayerNameClick -= OnInvadeInfoPlayerNameClick;
      }

      // The item popup is closed before the mission is cleared. With m_delegateMission null, a
      // state event that arrives after stop is dropped.
      CloseItemSimpleInfoPanel();
      m_delegateMission = null;

      var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
      if (playerContext != null)
      {
        playerContext.EventOnDelegateMissionStateUpdate -= OnDelegateMissionStateUpdate;
      }
      SceneManager.Instance.Enable3DLayerBlur(false);
      base.OnStop();
    }

    protected override void OnPause()
    {
      CloseItemSimpleInfoPanel();
      SceneManager.Instance.Enable3DLayerBlur(false);
      base.OnPause();
    }

    protected override bool IsNeedUpdateDataCache()
    {
      // Returning true makes the base pipeline call UpdateDataCache, so each pipeline run reads
      // the intent parameters again.
      return true;
    }

    protected override void UpdateDataCache()
    {
      GetParamsFromUIIntent();
    }

    protected override bool IsNeedLoadDynamicRes()
    {
      return true;
    }

    /// <summary>
    /// Builds a list of icon paths with no duplicates. Two captains sharing a portrait add one
    /// entry, because every Add is guarded by a Contains check, and empty paths are skipped.
    /// </summary>
    protected override List<string> CollectAllDynamicResForLoad()
    {
      List<string> resPathList = new List<string>();

      for (int i = 0; i < m_delegateMission.m_captainList.Count; i++)
      {
        NpcCaptainInfo captain = m_delegateMission.m_captainList[i];

        // The captain's static resId selects an NPC talker config, and its ResPath becomes a
        // square portrait under the Character icon folder.
        int npcTalkerResId = captain.m_staticInfo.m_resId;
        ConfigDataNpcTalkerResInfo npcTalkerResInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(npcTalkerResId);
        string npcResPath = CommonLogicUtil.GetSquareIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", npcTalkerResInfo.ResPath);
        if(!string.IsNullOrEmpty(npcResPath) && !resPathList.Contains(npcResPath))
        {
          resPathList.Add(npcResPath);
        }
        
        // The ship icon comes from the config of the captain's current ship. Captains whose ship
        // config lookup returns null add no ship icon.
        ConfigDataSpaceShipInfo configDataSpaceShipInfo = LBStaticHiredCaptain.GetConfigDataSpaceShipInfoByNpcCaptainShipId(captain.m_dynamicInfo.m_currShipId);
        if (configDataSpaceShipInfo != null)
        {
          string shipResPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", configDataSpaceShipInfo.IconResPath);
          if (!string.IsNullOrEmpty(shipResPath) && !resPathList.Contains(shipResPath))
          {
            resPathList.Add(shipResPath);
          }
        }
      }

      //历史信息
      if (m_delegateMission.m_state == DelegateMissionState.Complete
          || m_delegateMission.m_state == DelegateMissionState.CancelByPlayer
          || m_delegateMission.m_state == DelegateMissionState.Cancel)
      {
        // Reward icons are gathered only for Complete, CancelByPlayer and Cancel missions.
        // Complete rewards are copied first, then each process reward is added through
        // CommonLogicUtil.AddItemInfo2ItemList.
        List<ItemInfo> allItem = new List<ItemInfo>();
        allItem.AddRange(m_delegateMission.m_completeRewardList);
        for (int i = 0; i < m_delegateMission.m_processRewardList.Count; i++)
        {
          ItemInfo processInfo = m_delegateMission.m_processRewardList[i];
          CommonLogicUtil.AddItemInfo2ItemList(allItem, processInfo);
        }

        for (int i = 0; i < allItem.Count; i++)
        {
          ItemInfo itemInfo = allItem[i];
          string iconResPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(itemInfo.m_type, itemInfo.m_configId);
          if(!string.IsNullOrEmpty(iconResPath) && !resPathList.Contains(iconResPath))
          {
            resPathList.Add(iconResPath);
          }
        }
      }

      // The shared item-frame and profession-type icons are collected only on the initial
      // pipeline, not on later refreshes.
      if (m_currPipeLineCtx.m_isInitPipeLine)
      {
        StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);
        NpcUIHelper.CollectProfessionTypeIconResPath(resPathList);
      }

      return resPathList;
    }


    protected override void InitAllUIControllers()
    {
      base.InitAllUIControllers();

      // Index 0 corresponds to the only entry in m_uiCtrlDescArray.
      if (m_uiCtrlArray.Length >= 1)
      {
        m_mainCtrl = m_uiCtrlArray[0] as DelegateMissionFleetDetailUIController;
      }

      if (m_mainCtrl != null)
      {
        m_mainCtrl.SetButtonClickListener("CloseButton", OnCloseButtonClick);
        m_mainCtrl.SetButtonClickListener("SubCloseButton", OnCloseButtonClick);
        m_mainCtrl.SetButtonClickListener("BackGroundButton", OnBackGroundButtonClick);
        m_mainCtrl.SetButtonClickListener("RecallButton", OnFleetRecallButtonClick);
        m_mainCtrl.SetButtonClickListener("RescueButton", OnFleetRescueButtonClick);
        m_mainCtrl.SetButtonClickListener("CallForRescueButton", OnCallForRescueButtonClick);
        m_mainCtrl.SetButtonClickListener("ConfirmButton", OnConfirmButtonClick);
        m_mainCtrl.SetButtonClickListener("RecallCancelButton", OnCancelRecallButtonClick);
        m_mainCtrl.SetButtonClickListener("RecallConfirmButton", OnConfirmRecallButtonClick);
        m_mainCtrl.EventOnChangeButtonClick += OnChangeButtonClick;
        m_mainCtrl.EventOnWatchJornalButtonClick += OnWatchJornalButtonClick;
        m_mainCtrl.EventOnWatchRewardButtonClick += OnWatchRewardButtonClick;
        m_mainCtrl.EventOnMissionRewardItemClick += OnMissionAwardItemClick;
        m_mainCtrl.EventOnInvadeInfoPlayerNameClick += OnInvadeInfoPlayerNameClick;
      }

      // This subscription pairs with the unsubscribe in OnStop. The cast result is used without a
      // null check here.
      ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
      playerContext.EventOnDelegateMissionStateUpdate += OnDelegateMissionStateUpdate;
    }

    protected override void UpdateView()
    {
      // The history flag and the cache of loaded dynamic resources go to the controller. Then the
      // opening window process plays; passing false, as OnCloseButtonClick does, plays the closing
      // one.
      m_mainCtrl.SetDelegateMissionInfo(m_delegateMission, m_isHistoryInfo, m_dynamicResCacheDict);
      PlayUIProcess(m_mainCtrl.CreatMainWindowUIProcess(true));
    }

    protected override void PostUpdateView()
    {
      // The layer is raised after the view update so the window is drawn above other UI layers.
      SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
      base.PostUpdateView();
    }
    #endregion override

    private void GetParamsFromUIIntent()
    {
      // An intent that is not a UIIntentCustom leaves the cached id, flag and mission unchanged.
      UIIntentCustom intent = m_currIntent as UIIntentCustom;
      if (intent == null)
      {
        return;
      }

      object param;
      if(intent.TryGetParam(CustomParamKey_DelMissionQuestInsId,out param))
      {
        m_delegateMissionQuestInsId = (ulong)param;
        // Id 0 means history mode. The history starter always passes 0, and the live starter
        // passes the real instance id.
        m_isHistoryInfo = m_delegateMissionQuestInsId == 0;
      }
      else
      {
        // With no id parameter the window falls back to live mode with id 0.
        m_delegateMissionQuestInsId = 0;
        m_isHistoryInfo = false;
      }
      if (intent.TryGetParam(CustomParamKey_DelegateMission, out param))
      {
        // The as-cast leaves m_delegateMission null if the parameter holds another type.
        m_delegateMission = param as DelegateMissionInfo;
      }
    }

    private void CloseItemSimpleInfoPanel()
    {
      if (m_itemSimpleInfoUITask != null)
      {
        m_itemSimpleInfoUITask.Pause();
        m_itemSimpleInfoUITask = null;
      }
    }

    /// <summary>
    /// process is a 0..1 fraction of the item's place in its list, which the controller turns into
    /// the popup position. The buttons are "OnlyDetail" when the item has detail info and
    /// "NoButton" otherwise.
    /// </summary>
    private void ShowItemSimpleInfoPanel(ItemInfo itemInfo, float process)
    {
      if (itemInfo == null)
      {
        return;
      }
      //如果info已经打开且是同一物品，关闭
      if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(itemInfo.m_type, itemInfo.m_configId))
      {
        CloseItemSimpleInfoPanel();
        return;
      }

      FakeLBStoreItem lbItem = new FakeLBStoreItem(itemInfo);
      string buttonType = ClientStoreItemBaseHelper.IsItemHasDetailInfo(lbItem) ? "OnlyDetail" : "NoButton";

      Vector3 worldPos = m_mainCtrl.GetItemSimpleInfoPanelPos(process);
      m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(
          lbItem,
          m_currIntent,
          true,
          worldPos,
          buttonType,
          ItemSimpleInfoUITask.PositionType.UseInput,
          false, null, null, true, true, true);
      if (m_itemSimpleInfoUITask != null)
      {
        // Events registered by earlier owners of the popup are cleared first. Then entering
        // another task from the popup pauses this window too.
        m_itemSimpleInfoUITask.UnregisterAllEvent();
        m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
      }
    }

    /// <summary>
    /// Sends the recall (cancel) request with input disabled. Input comes back on every outcome. A
    /// network error stops there, OK shows a success tip and reruns the update pipeline, and any
    /// other result shows its error-code tip.
    /// </summary>
    private void SendCancelReq()
    {
      EnableUIInput(false);
      DelegateMissionFleetCancelReqNetTask task = new DelegateMissionFleetCancelReqNetTask(m_delegateMissionQuestInsId);
      task.EventOnStop += (
          (Task returnTask) =>
          {
            EnableUIInput(true);
            var netTask = returnTask as DelegateMissionFleetCancelReqNetTask;
            if (netTask.IsNetworkError)
            {
              return;
            }
            if (netTask.ReqResult == (int)ErrorCodes.OK)
            {
              var deleteStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DelegateMissionCancelByPlayerSuceess);
              TipWindowUITask.ShowTipWindow(deleteStr);
              StartUpdatePipeLine(null, false, false, true); ;
            }
            else
            {
              TipWindowUITask.ShowTipWindowWithErrorCode(netTask.ReqResult);
            }
          });
      task.Start();
    }

    /// <summary>
    /// Clears callbacks bound by other UIs before binding detail, mail and team-invite clicks to
    /// this window's handlers.
    /// </summary>
    private void RegisterCharacterSimpleInfoEvent(CharacterSimpleInfoUITask task)
    {
      if (task != null)
      {
        //反注册之前UI所的回调
        task.UnRegisterOutSideBindUIEvent();
        task.EventOnCharacterDetailButtonClick += CharSimpleTask_CharacterDetailButtonClick;
        task.EventOnSendMailButtonClick += CharSimpleTask_SendMailButtonClick;
        task.EventOnTeamInviteButtonClick += CharSimpleTask_TeamInviteButtonClick;
      }
    }

    /// <summary>
    /// Clicking one's own name opens CharacterInfoUITask in self mode with no request. For other
    /// players an observe request runs first, and only an OK reply pauses this window and opens
    /// their info. Failures show a tip and log an error.
    /// </summary>
    private void CharSimpleTask_CharacterDetailButtonClick(ProPlayerSimplestInfo playerInfo)
    {
      if(!IsUIInputEnable)
      {
        return;
      }
      if (this.PlayerCtx.m_playerName == playerInfo.Name)
      {
        Pause();
        UIIntentReturnable intent = new UIIntentReturnable(
            m_currIntent,
            "CharacterInfoUITask",
            "CharacterUITaskMode_Self"
            );
        UIManager.Instance.StartUITask(intent);
        return;
      }
      CharactorObserveReqNetTas task = new CharactorObserveReqNetTas(playerInfo.PlayerGameUserId);
      task.EventOnStop += (Task returnTask) =>
      {
        var netTask = returnTask as CharactorObserveReqNetTas;
        if (netTask.IsNetworkError)
        {
          return;
        }
        int httpResult = netTask.m_ackResult;
        if (httpResult == (int)ErrorCodes.OK)
        {
          Pause();
          var stationOtherPlayerInfo = netTask.m_charactorObserverAckInfo;
          UIIntentReturnable intent = new UIIntentReturnable(
              m_currIntent,
              "CharacterInfoUITask",
              "CharacterUITaskMode_AnotherPlayer"
              );
          intent.SetParam(CharacterInfoUITask.AnotherPlayerInfoParamName, stationOtherPlayerInfo);
          UIManager.Instance.StartUITask(intent);
        }
        else
        {
          TipWindowUITask.ShowTipWindowWithErrorCode(httpResult);
          Debug.LogError("SpaceStation::CharSimpleTask_CharacterDetailButtonClick CharactorObserveReqNetTas Fail: result " + httpResult);
        }
      };
      task.Start();
    }

    private void CharSimpleTask_SendMailButtonClick(ProPlayerSimplestInfo playerInfo)
    {
      if (!IsUIInputEnable)
      {
        return;
      }
      this.Pause();
      MailUITask.StartTask(this.m_currIntent, MailUITask.Mode.SendPrivate, playerInfo, null);
    }

    /// <summary>
    /// Opens the team invite window with false as the second argument, so this task is not paused
    /// as it is for mail.
    /// </summary>
    private void CharSimpleTask_TeamInviteButtonClick(ProPlayerSimplestInfo playerInfo)
    {
      if (!IsUIInputEnable)
      {
        return;
      }
      UIIntentCustom intent = new UIIntentCustom("TeamInviteWindowUITask", "TeamInviteWindowUITaskMode_Normal");
      intent.SetParam("PlayerName", playerInfo.Name);
      intent.SetParam("PlayerGameUserId", playerInfo.PlayerGameUserId);
      UIManager.Instance.StartUITask(intent, false);
    }

    /// <summary>
    /// Refreshes only while the layer is in the stack, the mission is still set, and the update is
    /// for this mission. For example, an update for id 42 while id 17 is shown is ignored.
    /// </summary>
    private void OnDelegateMissionStateUpdate(ulong missionInstanceId)
    {
      //只有当UI Layer在栈中的时候才允许进行刷新
      if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
      {
        return;
      }
      if (m_delegateMission == null || missionInstanceId != m_delegateMissionQuestInsId)
      {
        return;
      }
      StartUpdatePipeLine();
    }

    /// <summary>
    /// Only the input check runs. A background click does nothing else.
    /// </summary>
    public void OnBackGroundButtonClick(UIControllerBase ctrl)
    {
      if (!IsUIInputEnable)
      {
        return;
      }
    }

    public void OnCloseButtonClick(UIControllerBase ctrl)
    {
      if (!IsUIInputEnable)
      {
        return;
      }
      //窗口消失
      PlayUIProcess(m_mainCtrl.CreatMainWindowUIProcess(false), true, (p, r) =>
      {
        Pause();
        UIIntentReturnable intent = m_currIntent as UIIntentReturnable;
        if (intent != null && intent.PrevTaskIntent != null)
        {
          UIManager.Instance.ReturnUITask(intent.PrevTaskIntent);
        }
      });
    }

    public void OnInvadeInfoPlayerNameClick(PlayerSimpleInfo playerInfo)
    {
      if (playerInfo == null)
      {
        return;
      }
      // The character popup is placed at the dummy's x and y with z set to 0.
      var proInfo = CommonLogicUtil.Convert2ProPlayerSimplestInfo(playerInfo);
      Vector3 targetPos = m_mainCtrl.PlayerSimpleInfoPanelDummy.transform.position;
      Vector3 worldPos = new Vector3(targetPos.x, targetPos.y, 0);
      var task = CharacterSimpleInfoUITask.ShowCharacterSimpleInfoPanel("StartByChatPanel", proInfo,
              worldPos, Vector2.zero, 5, CharacterSimpleInfoUITask.PostionType.UseInput);
      if (task != null)
      {
        RegisterCharacterSimpleInfoEvent(task);
      }
    }

    /// <summary>
    /// Opens the recall confirmation panel only. The request is sent from
    /// OnConfirmRecallButtonClick.
    /// </summary>
    public void OnFleetRecallButtonClick(UIControllerBase ctrl)
    {
      Debug.Log("OnFleetRecallButtonClick");

      if (!IsUIInputEnable)
      {
        return;
      }
      
      m_mainCtrl.ShowRecallFleetPanel(true);
    }

    public void OnFleetRescueButtonClick(UIControllerBase ctrl)
    {
      Debug.Log("OnFleetRecallButtonClick");

      if (!IsUIInputEnable)
      {
        return;
      }

      // Input stays disabled until the strike flow calls OnStrikeEnd.
      EnableUIInput(false);
      CommonStrikeUtil.StrikeForResuce(this, m_delegateMissionQuestInsId, 0);
    }

    /// <summary>
    /// Shows a tip from the string table. No request is sent.
    /// </summary>
    public void OnCallForRescueButtonClick(UIControllerBase ctrl)
    {
      Debug.Log("OnCallForRescueButtonClick");

      if (!IsUIInputEnable)
      {
        return;
      }
      ClientConfigDataLoader clientConfigDataLoader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
      string iStr = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(clientConfigDataLoader.GetConfigDataStringTable(190).ValueStrKey);
      TipWindowUITask.ShowTipWindow(iStr);
    }

    /// <summary>
    /// Settles the mission through a balance request. On OK each reward is shown as a tip and
    /// posted to the system chat channel. Unless there is a network error the window always pauses
    /// and returns to the previous task; on a network error it stays open with input enabled.
    /// </summary>
    public void OnConfirmButtonClick(UIControllerBase ctrl)
    {
      Debug.Log("OnConfirmButtonClick");

      if (!IsUIInputEnable)
      {
        return;
      }
      EnableUIInput(false);

      //完成任务

      DelegateMissionBalanceReqNetTask task = new DelegateMissionBalanceReqNetTask(m_delegateMissionQuestInsId);
      task.EventOnStop += (Task task1) =>
      {
        var netTask = task1 as DelegateMissionBalanceReqNetTask;
        EnableUIInput(true);
        if (netTask.IsNetworkError)
        {
          return;
        }
        if (netTask.ReqResult == (int)ErrorCodes.OK)
        {
          var bePickUpStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_PickDropBoxItemSuccess);
          foreach (var rewardItem in netTask.RewardList)
          {
            string pickUpMsg = string.Format(bePickUpStr, SolarSystemUIHelper.GetDropBoxItemDescStr(rewardItem.m_type, rewardItem.m_configId, rewardItem.m_count));
            TipWindowUITask.ShowTipWindow(pickUpMsg);
            ChatUIHelper.AddMsgToChat(pickUpMsg, EllaLio.ProjectX.Common.ChatChannel.Sys);
          }
        }
        else
        {
          TipWindowUITask.ShowTipWindowWithErrorCode(netTask.ReqResult);
        }
        Pause();
        UIIntentReturnable intent = m_currIntent as UIIntentReturnable;
        if (intent != null && intent.PrevTaskIntent != null)
        {
          UIManager.Instance.ReturnUITask(intent.PrevTaskIntent);
        }
      };
      task.Start();
    }

    protected void OnChangeButtonClick()
    {
      if (!IsUIInputEnable)
      {
        return;
      }
      // Flips between the captain and ship lists on each click.
      m_isShowCaptainOrShip = !m_isShowCaptainOrShip;
      m_mainCtrl.ShowCaptainOrShipList(m_isShowCaptainOrShip);
    }

    protected void OnWatchJornalButtonClick()
    {
      if (!IsUIInputEnable)
      {
        return;
      }
      // false shows the journal and true, in OnWatchRewardButtonClick, shows the rewards.
      m_mainCtrl.ShowRewardOrJournal(false);
    }

    protected void OnWatchRewardButtonClick()
    {
      if (!IsUIInputEnable)
      {
        return;
      }
      m_mainCtrl.ShowRewardOrJournal(true);
    }

    public void OnCancelRecallButtonClick(UIControllerBase ctrl)
    {
      Debug.Log("OnCancelRecallButtonClick");

      if (!IsUIInputEnable)
      {
        return;
      }

      m_mainCtrl.ShowRecallFleetPanel(false);
    }

    public void OnConfirmRecallButtonClick(UIControllerBase ctrl)
    {
      Debug.Log("OnConfirmRecallButtonClick");

      if (!IsUIInputEnable)
      {
        return;
      }

      SendCancelReq();
    }

    /// <summary>
    /// Uses the process reward list. process is idx / Count, so idx 2 of 4 gives 0.5. Indexes at or
    /// past Count return.
    /// </summary>
    public void OnFleetAwardItemClick(int idx)
    {
      Debug.Log("OnFleetAwardItemClick");

      if (!IsUIInputEnable)
      {
        return;
      }
      var array = m_delegateMission.m_processRewardList;
      if (idx >= array.Count)
      {
        return;
      }
      float process = idx / (float)array.Count;
      ShowItemSimpleInfoPanel(array[idx], process);
    }

    public void OnMissionAwardItemClick(CommonItemIconUIController itemCtrl)
    {
      Debug.Log("OnMissionAwardItemClick");

      if (!IsUIInputEnable)
      {
        return;
      }

      // The fraction is the reward index over the controller's reward count. For example, index 1
      // of 4 gives 0.25.
      int index = itemCtrl.GetItemIndex();
      ItemInfo itemInfo = itemCtrl.ItemData as ItemInfo;
      if (itemInfo != null)
      {
        ShowItemSimpleInfoPanel(itemInfo, index / (float)m_mainCtrl.GetRewardItemCount());
      }
    }

    protected void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
    {
      // Pauses this task when the item popup opens another UI task.
      this.Pause();
    }

    private ProjectXPlayerContext PlayerCtx
    {
      get
      {
        return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
      }
    }

    protected override LayerDesc[] LayerDescArray
    {
      get
      {
        return m_layerDescArray;
      }
    }

    protected override UIControllerDesc[] UICtrlDescArray
    {
      get
      {
        return m_uiCtrlDescArray;
      }
    }

    /// <summary>
    /// Strike callback. It always turns input back on. On success it pauses this task if it is not
    /// already paused, and if the character is in space it returns to the solar system UI.
    /// </summary>
    public void OnStrikeEnd(bool success)
    {
      var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
      EnableUIInput(true);
      if (success)
      {
        if (State != Task.TaskState.Paused)
        {
          Pause();
        }
        if (playerContext.GetLBCharacter().IsInSpace())
        {
          CommonStrikeUtil.ReturnToSolarSystemUITask();
        }
      }
    }

    /// <summary>
    /// Pauses this window before ship selection and passes back the current intent with true.
    /// </summary>
    public void BeforeChooseShipForStrike(Action<UIIntent, bool> onEnd)
    {
      Pause();
      onEnd(CurrentIntent, true);
    }

    public void BeforeEnterSpaceStationUITask(Action onEnd)
    {

    }
  }
}
