/*
 * Drives a two-layer UI for moving the player's mothership base to a new station. It has a main
 * panel that shows redeploy progress and speed-up options, and a dialog layer with start, stop,
 * cancel, finish and speed-up dialogs. Two static starters launch the task through UIManager: one
 * for a redeploy already in progress, and one that carries a destination solar system and station
 * so a new redeploy can be started. During loading it collects three speed-up item icons, may
 * first fetch the destination solar system asynchronously, pushes both layers and wires the
 * controller events to handlers. UpdateView chooses the main panel when the mothership has
 * redeploy info and the start dialog when it does not. Most handlers check IsUIInputEnable and
 * block input while a net request runs, then either refresh the view through StartUpdatePipeLine
 * or close the UI and return to the previous task's intent.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime;
using System;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Both starters wrap the caller's intent in a UIIntentReturnable, and the close paths cast
    /// m_currIntent back to that type to reach PrevTaskIntent. That cast only succeeds if the task
    /// was started with such an intent, so keep that in mind before starting it any other way.
    /// </summary>
    public class BaseRedeployUITask : UITaskBase
    {
        /// <summary>
        /// The task name used when building intents, so UIManager can resolve this task; it equals
        /// the class name that the constructor hands to the base.
        /// </summary>
        public const string TaskName = "BaseRedeployUITask";
        /// <summary>
        /// Starts the task for a redeploy already in progress. No destination params are stored, so
        /// this entry point relies on UpdateView finding redeploy info on the mothership. It logs
        /// an error and returns null when UIManager hands back no task or a task of another type.
        /// </summary>
        public static BaseRedeployUITask StartBaseRedeployUITaskForBaseRedeployProcessing(UIIntent mainUIIntent)
        {
            UIIntentReturnable intent = new UIIntentReturnable(mainUIIntent, TaskName);
            BaseRedeployUITask task = UIManager.Instance.StartUITask(intent) as BaseRedeployUITask;
            if (task == null)
            {
                Debug.LogError("Fail to start BaseRedeployUITask!");
            }
            return task;
        }

        /// <summary>
        /// Starts the task so a new redeploy can be begun. The destination solar system and station
        /// id are stored as intent params under "DestSolarSystem" and "DestSpaceStationId";
        /// UpdateView reads them back when the mothership has no redeploy info yet. Only this
        /// starter passes an onEnd callback into StartUITask.
        /// </summary>
        public static BaseRedeployUITask StartBaseRedeployUITaskForRedeployNeedStart(UIIntent mainUIIntent,
            GDBSolarSystemInfo destSolarSystem, int destSpaceStationId,
            Action<bool> onEnd = null)
        {
            UIIntentReturnable intent = new UIIntentReturnable(mainUIIntent, TaskName);
            intent.SetParam("DestSolarSystem", destSolarSystem);
            intent.SetParam("DestSpaceStationId", destSpaceStationId);
            BaseRedeployUITask task = UIManager.Instance.StartUITask(intent, true, false, null, onEnd) as BaseRedeployUITask;
            if (task == null)
            {
                Debug.LogError("Fail to start BaseRedeployUITask!");
            }
            return task;
        }

        /// <summary>
        /// The base name comes from typeof(BaseRedeployUITask).Name, which is "BaseRedeployUITask",
        /// the same as TaskName, whatever string the caller passes in.
        /// </summary>
        public BaseRedeployUITask(string name)
            : base(typeof(BaseRedeployUITask).Name)
        { }

        /// <summary>
        /// On resume, either layer may no longer be in the scene stack. Each layer that is not
        /// InStack is pushed again before the base resume continues, the main layer first and then
        /// the dialog layer at index 1, so the dialogs are pushed after the panel they overlay.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            if (m_layerArray[1].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[1]);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// No data cache refresh is requested; UpdateView and the handlers read the redeploy state
        /// live from the player context each time.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return false;
        }

        /// <summary>
        /// Returning true makes the base pipeline load resources, which runs
        /// CollectAllDynamicResForLoad and this class's StartLoadDynamicRes.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// Builds the list of icon sprites to preload, one per configured speed-up item, in
        /// durable, production, tech order. Each configurable const gives an item id, the id gives
        /// the item info, and its IconResPath is expanded under the Item images folder. The
        /// controller later receives the loaded results through m_dynamicResCacheDict in
        /// UpdateView.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> loadedResPath = new List<string>();
            int durableItemId = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigDataConfigableConstId.ID_Base_Redeploy_Durable_Item_1).Value;
            ConfigDataNormalItemInfo durableItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(durableItemId);
            string durablePath = CommonLogicUtil.GetIconSpriteResFullPath(
                "Assets/GameProject/RuntimeAssets/UI/UIImages/Item/",
                durableItemInfo.IconResPath);
            // Empty paths and paths already in the list are skipped, so if two consts name the
            // same item its icon is requested only once.
            if (!string.IsNullOrEmpty(durablePath) && !loadedResPath.Contains(durablePath))
            {
                loadedResPath.Add(durablePath);
            }
            int productionItemId = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigDataConfigableConstId.ID_Base_Redeploy_Production_Item_2).Value;
            ConfigDataNormalItemInfo productionItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(productionItemId);
            string productionPath = CommonLogicUtil.GetIconSpriteResFullPath(
                "Assets/GameProject/RuntimeAssets/UI/UIImages/Item/",
                productionItemInfo.IconResPath);
            if (!string.IsNullOrEmpty(productionPath) && !loadedResPath.Contains(productionPath))
            {
                loadedResPath.Add(productionPath);
            }
            int techItemId = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigDataConfigableConstId.ID_Base_Redeploy_Tech_Item_3).Value;
            ConfigDataNormalItemInfo techItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(techItemId);
            string techPath = CommonLogicUtil.GetIconSpriteResFullPath(
                "Assets/GameProject/RuntimeAssets/UI/UIImages/Item/",
                techItemInfo.IconResPath);
            if (!string.IsNullOrEmpty(techPath) && !loadedResPath.Contains(techPath))
            {
                loadedResPath.Add(techPath);
            }
            // Appends the shared item-icon paths from the helper into the same list before it is
            // returned to the base loader.
            StoreItemUIHelper.CollectCommonItemIconCommonResPath(loadedResPath);
            return loadedResPath;
        }

        /// <summary>
        /// When a redeploy is in progress and its destination solar system is not yet held by the
        /// GDB loader, resource loading is deferred. The coroutine counter is raised for the async
        /// fetch, and the callback lowers it before calling the base StartLoadDynamicRes. In every
        /// other case the base load starts at once.
        /// </summary>
        protected override void StartLoadDynamicRes()
        {
            MSRedeployInfo redeployInfo = PlayerCtx.GetLBMotherShipBasic().GetRedeployInfo();
            if (redeployInfo != null)
            {
                if (PlayerCtx.GDBDataLoader.GetGDBSolarSystemInfo(redeployInfo.m_redeployDestSolarsystemId) == null)
                {
                    m_loadingDynamicResCorutineCount++;
                    // The fetched ssInfo is not read here; the callback only marks the wait as
                    // finished and resumes the normal load.
                    PlayerCtx.GDBDataLoader.GetGDBSolarSystemInfoAsync(redeployInfo.m_redeployDestSolarsystemId, (ssInfo) =>
                     {
                         m_loadingDynamicResCorutineCount--;
                         base.StartLoadDynamicRes();
                     });
                }
                else
                {
                    base.StartLoadDynamicRes();
                }
            }
            else
            {
                base.StartLoadDynamicRes();
            }
        }

        /// <summary>
        /// Once all resources are loaded, pushes the main layer and then the dialog layer, each
        /// only if it is not already InStack, in the same order OnResume uses.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            if (m_layerArray[1].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[1]);
            }
        }

        /// <summary>
        /// The base creates controllers in UICtrlDescArray order, so index 0 is the main panel
        /// controller and index 1 is the dialog controller. Index 1 is read whenever the array is
        /// non-empty, so the two descriptors must stay in that order.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as BaseRedeployUIController;
                m_dialogUICtrl = m_uiCtrlArray[1] as BaseRedeployDialogUIController;
            }
            if (m_mainCtrl != null)
            {
                // Main panel buttons mostly open a confirmation dialog; the actual server requests
                // are sent from the dialog confirm handlers below.
                m_mainCtrl.EventOnCloseButtonClick += new Action(OnBaseRedeployMainUICloseButtonClick);
                m_mainCtrl.EventOnFinishRedeployByMoneyButtonClick += new Action(OnBaseRedeployMainUISpeedUpByRealMoneyButtonClick);
                m_mainCtrl.EventOnFinishRedeployButtonClick += new Action(OnBaseRedeployMainUICompleteButtonClick);
                m_mainCtrl.EventOnStopRedeployButtonClick += new Action(OnBaseRedeployMainUIStopRedeployButtonClick);
                m_mainCtrl.EventOnCancelRedeployButtonClick += new Action(OnBaseRedeployMainUICancelRedeployButtonClick);
                m_mainCtrl.EventOnSpeedUpItemClick += new Action<int>(OnBaseRedeployMainUISpeedUpItemButtonClick);

                // Cancel on every dialog except the start dialog goes to one shared handler that
                // hides the dialog and reruns the update pipeline.
                m_dialogUICtrl.m_baseRedeployAccelerateConfirmDialog.EventOnCancelButtonClick += new Action(OnBaseRedeployAnyDialogCancelButtonClick);
                m_dialogUICtrl.m_baseRedeployAccelerateConfirmDialog.EventOnConfirmButtonClick += new Action(OnBaseRedeployAccelerateDialogConfirmButtonClick);
                m_dialogUICtrl.m_baseRedeployCancelRedeployDialog.EventOnCancelButtonClick += new Action(OnBaseRedeployAnyDialogCancelButtonClick);
                m_dialogUICtrl.m_baseRedeployCancelRedeployDialog.EventOnConfirmButtonClick += new Action(OnBaseRedeployCancelRedeployDialogConfirmButtonClick);
                m_dialogUICtrl.m_baseRedeployStopRedeployDialog.EventOnCancelButtonClick += new Action(OnBaseRedeployAnyDialogCancelButtonClick);
                m_dialogUICtrl.m_baseRedeployStopRedeployDialog.EventOnConfirmButtonClick += new Action(OnBaseRedeployStopRedeployDialogConfirmButtonClick);
                m_dialogUICtrl.m_baseRedeployFleetRecallDialog.EventOnCancelButtonClick += new Action(OnBaseRedeployAnyDialogCancelButtonClick);
                m_dialogUICtrl.m_baseRedeployFleetRecallDialog.EventOnConfirmButtonClick += new Action(OnBaseRedeployFleetRecallDialogConfirmButtonClick);
                // The start dialog has its own cancel handler, because when no redeploy exists
                // there is no main panel to fall back to, so cancelling leaves the task.
                m_dialogUICtrl.m_baseRedeployStartRedeployDialog.EventOnCancelButtonClick += new Action(OnBaseRedeployStartRedeployDialogCancelButtonClick);
                m_dialogUICtrl.m_baseRedeployStartRedeployDialog.EventOnConfirmButtonClick += new Action(OnBaseRedeployStartRedeployDialogConfirmButtonClick);
                m_dialogUICtrl.m_baseRedeploySpeedUpWithMoneyDialog.EventOnCancelButtonClick += new Action(OnBaseRedeployAnyDialogCancelButtonClick);
                m_dialogUICtrl.m_baseRedeploySpeedUpWithMoneyDialog.EventOnConfirmButtonClick += new Action(OnBaseRedeploySpeedUpWithMoneyDialogConfirmButtonClick);
                // The money dialog also reports when the redeploy time has run out, so the view
                // can be rebuilt without the player acting.
                m_dialogUICtrl.m_baseRedeploySpeedUpWithMoneyDialog.EventOnRedeployTimeOut += new Action(OnBaseRedeploySpeedUpWithMoneyDialogRedeployTimeOut);
                m_dialogUICtrl.m_baseRedeployFleetRecallFailDialog.EventOnCancelButtonClick += new Action(OnBaseRedeployAnyDialogCancelButtonClick);
                m_dialogUICtrl.m_baseRedeployFleetRecallFailDialog.EventOnConfirmButtonClick += new Action(OnBaseRedeployFleetRecallFailDialogConfirmButtonClick);
                m_dialogUICtrl.m_baseRedeployFinishRedeployDialog.EventOnCancelButtonClick += new Action(OnBaseRedeployAnyDialogCancelButtonClick);
                m_dialogUICtrl.m_baseRedeployFinishRedeployDialog.EventOnConfirmButtonClick += new Action(OnBaseRedeployFinishRedeployDialogConfirmButtonClick);
            }
        }

        /// <summary>
        /// Rebuilds the whole view from the current redeploy info. This runs on start and again
        /// after each StartUpdatePipeLine, so one successful start request switches the UI from the
        /// start dialog to the main panel.
        /// </summary>
        protected override void UpdateView()
        {
            MSRedeployInfo redeployInfo = PlayerCtx.GetLBMotherShipBasic().GetRedeployInfo();
            if (redeployInfo != null)
            {
                // Shows the main panel, hides any open dialog and fills the accelerate section, in
                // that order.
                m_mainCtrl.SetToBaseRedeployUI(redeployInfo, m_dynamicResCacheDict);
                PlayUIProcess(m_mainCtrl.GetShowWindowProcess(null), true);
                PlayUIProcess(m_dialogUICtrl.HideAllDialog(), true);
                SetAccelerateRedeployUI();
            }
            else
            {
                // When no redeploy exists, the destination params stored by
                // StartBaseRedeployUITaskForRedeployNeedStart are read back from the returnable
                // intent and handed to the start dialog; the main window is closed behind it.
                UIIntentReturnable returnableIntent = m_currIntent as UIIntentReturnable;
                GDBSolarSystemInfo destSolarSystem = returnableIntent.GetClassParam<GDBSolarSystemInfo>("DestSolarSystem");
                int destSpaceStationId = returnableIntent.GetStructParam<int>("DestSpaceStationId");
                m_dialogUICtrl.m_baseRedeployStartRedeployDialog.SetRedeployBaseInfo(destSolarSystem, destSpaceStationId);
                PlayUIProcess(m_dialogUICtrl.GetShowProcess(m_dialogUICtrl.m_baseRedeployStartRedeployDialog), true);
                PlayUIProcess(m_mainCtrl.GetCloseWindowProcess(true), true);
            }
        }

        /// <summary>
        /// Plays the main window close animation first; only in its completion callback is the task
        /// paused and control returned to the intent it was started from.
        /// </summary>
        private void OnBaseRedeployMainUICloseButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            PlayUIProcess(m_mainCtrl.GetCloseWindowProcess(true), true, (p, b) =>
             {
                 Pause();
                 UIManager.Instance.ReturnUITask((m_currIntent as UIIntentReturnable).PrevTaskIntent);
             });
        }

        /// <summary>
        /// Opens the real-money speed-up dialog, then fills it with the current redeploy info and
        /// the cost that CalcRedeploySpeedUp2EndCost computes for finishing now.
        /// </summary>
        private void OnBaseRedeployMainUISpeedUpByRealMoneyButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            PlayUIProcess(m_dialogUICtrl.GetShowProcess(m_dialogUICtrl.m_baseRedeploySpeedUpWithMoneyDialog), true);
            m_dialogUICtrl.m_baseRedeploySpeedUpWithMoneyDialog.SetRedeployBaseInfo(
                 PlayerCtx.GetLBMotherShipBasic().GetRedeployInfo(),
                 PlayerCtx.GetLBMotherShipBasic().CalcRedeploySpeedUp2EndCost());
        }

        private void OnSpeedUpWithRealMoneyCancelButtonClick(UIControllerBase ctrl)
        {
        }

        /// <summary>
        /// Decides locally whether the redeploy can be finished, before anything is sent to the
        /// server. Failure is routed by error code: an empty speed-up item opens the
        /// fleet-recall-fail dialog, a clock mismatch shows the enter-station message box, and any
        /// other code shows a tip. On success it opens the finish dialog, whose confirm sends the
        /// request.
        /// </summary>
        private void OnBaseRedeployMainUICompleteButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Both starting values are overwritten, because C# requires CheckRedeployConfirm to
            // assign both of its out arguments.
            int result = (int)ErrorCodes.NetworkError;
            bool needAskConfirm = true;
            if (!playerCtx.GetLBMotherShipBasic().CheckRedeployConfirm(out needAskConfirm, out result))
            {

                if (result == (int)ErrorCodes.EmptyRedeploySpeedUpItem)
                {
                    PlayUIProcess(m_dialogUICtrl.GetShowProcess(m_dialogUICtrl.m_baseRedeployFleetRecallFailDialog), true);
                }
                else if (result == (int)ErrorCodes.ClientTimeNotSync)
                {
                    MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation(true, true);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                }
            }
            else
            {
                PlayUIProcess(m_dialogUICtrl.GetShowProcess(m_dialogUICtrl.m_baseRedeployFinishRedeployDialog), true);

                // The dialog text is built from the string table entry, with the destination solar
                // system name as {0} and the station name as {1}.
                MSRedeployInfo redeployInfo = playerCtx.GetLBMotherShipBasic().GetRedeployInfo();
                GDBSolarSystemInfo destGDBSolarSystem = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemInfo(redeployInfo.m_redeployDestSolarsystemId);
                string systemName = StarMapUIHelper.GetSolarSystemName(destGDBSolarSystem);
                string stationName = CommonLogicUtil.GetSpaceStationName(destGDBSolarSystem, redeployInfo.m_redeployDestStationId);
                string stringCompleteRedeploy = StringFormatUtil.GetStringInStringTableWithId(
                        StringTableId.StringTableId_BaseRedeploy_CompleteRedeploy);
                m_dialogUICtrl.m_baseRedeployFinishRedeployDialog.SetRedeployConfirmInfo(string.Format(stringCompleteRedeploy, systemName, stationName)); //完成部署操作                 
            }
        }

        /// <summary>
        /// Fills the accelerate section of the main panel with the redeploy info, the finish-now
        /// cost and the preloaded icon cache; UpdateView calls it after SetToBaseRedeployUI.
        /// </summary>
        private void SetAccelerateRedeployUI()
        {
            m_mainCtrl.SetToAccelerateRedeployUI(PlayerCtx.GetLBMotherShipBasic().GetRedeployInfo(),
                PlayerCtx.GetLBMotherShipBasic().CalcRedeploySpeedUp2EndCost(), m_dynamicResCacheDict);
        }

        private bool IsItPossibleToEnableBaseRedeployAcceleration(Action<bool> callbackAction)
        {
            int itemId = GetSpeedUpItemIdWithIndex(MinSpeedUpItemIndex);
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            int result = (int)ErrorCodes.UnknownError;
            DateTime nextAvailableTime = DateTime.MinValue;

            bool speedupResult = playerCtx.GetLBMotherShipBasic().CheckRedeploySpeedUp(itemId, 1, out nextAvailableTime, out result);
            if (!speedupResult)
            {
                return false;
            }

            TimeSpan redeployRemainingTime = playerCtx.GetLBMotherShipBasic().GetRedeployInfo().m_redeployChargingEndTime.Subtract(playerCtx.GetCurrServerTime());
            ConfigDataNormalItemInfo itemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(itemId);
            if (redeployRemainingTime.TotalSeconds < itemInfo.Param)
            {
                SendSpeedUpWithItemNetworkReq(itemId, 1, callbackAction);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only opens the stop dialog; its confirm handler sends the cancel request.
        /// </summary>
        private void OnBaseRedeployMainUIStopRedeployButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            PlayUIProcess(m_dialogUICtrl.GetShowProcess(m_dialogUICtrl.m_baseRedeployStopRedeployDialog), true);
        }

        /// <summary>
        /// Only opens the cancel dialog; its confirm handler sends the cancel request.
        /// </summary>
        private void OnBaseRedeployMainUICancelRedeployButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            PlayUIProcess(m_dialogUICtrl.GetShowProcess(m_dialogUICtrl.m_baseRedeployCancelRedeployDialog), true);
        }

        /// <summary>
        /// Uses one speed-up item, mapping the clicked index to an item id as
        /// GetSpeedUpItemIdWithIndex defines, and always asks for a count of 1.
        /// </summary>
        private void OnBaseRedeployMainUISpeedUpItemButtonClick(int itemIdx)
        {
            Debug.Log("OnBaseRedeployMainUISpeedUpItemButtonClick()");
            if (!IsUIInputEnable)
            {
                return;
            }
            int itemId = GetSpeedUpItemIdWithIndex(itemIdx);
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            int result = (int)ErrorCodes.UnknownError;
            DateTime nextAvailableTime = DateTime.MinValue;

            // When the local check fails, only the item-cooldown error gets a tip; every other
            // failure returns without feedback.
            bool speedupResult = playerCtx.GetLBMotherShipBasic().CheckRedeploySpeedUp(itemId, 1, out nextAvailableTime, out result);
            if (!speedupResult)
            {
                if (result == (int)ErrorCodes.ItemCDTIme)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                }
                return;
            }

            // The remaining charging time is the redeploy end time minus the server time, compared
            // in seconds against the item's Param.
            TimeSpan redeployRemainingTime = playerCtx.GetLBMotherShipBasic().GetRedeployInfo().m_redeployChargingEndTime.Subtract(playerCtx.GetCurrServerTime());
            ConfigDataNormalItemInfo itemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(itemId);
            // Asks for confirmation when the remaining time is already shorter than the item's
            // Param, unless the item is at MinSpeedUpItemIndex. For example, with 300 s left and a
            // Param of 3600, index 0 opens the confirm dialog while index 2 is sent at once.
            if (redeployRemainingTime.TotalSeconds < itemInfo.Param && itemIdx != MinSpeedUpItemIndex)
            {
                m_dialogUICtrl.m_baseRedeployAccelerateConfirmDialog.SetAccelerateItemInfo(itemId, 1);
                PlayUIProcess(m_dialogUICtrl.GetShowProcess(m_dialogUICtrl.m_baseRedeployAccelerateConfirmDialog), true);
            }
            else
            {
                SendSpeedUpWithItemNetworkReq(itemId, 1);
            }
        }

        /// <summary>
        /// Shared cancel path: hides the top dialog, then reruns the update pipeline so the view
        /// matches the current redeploy state.
        /// </summary>
        private void OnBaseRedeployAnyDialogCancelButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            PlayUIProcess(m_dialogUICtrl.HideDialog(false), true, (p, b) =>
                {
                    StartUpdatePipeLine();
                });
        }

        /// <summary>
        /// Without a redeploy the main panel has nothing to show, so after hiding the dialog the
        /// task pauses and returns to the previous task.
        /// </summary>
        private void OnBaseRedeployStartRedeployDialogCancelButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            PlayUIProcess(m_dialogUICtrl.HideDialog(false), true, (p, b) =>
            {
                Pause();
                UIManager.Instance.ReturnUITask((m_currIntent as UIIntentReturnable).PrevTaskIntent);
            });
        }

        private void OnBaseRedeployAccelerateDialogConfirmButtonClick()
        {
            //发送加速请求
            if (!IsUIInputEnable)
            {
                return;
            }
            // Input stays blocked until the request stops, and EventOnStop re-enables it before
            // doing anything else, so a failed request never leaves the UI locked.
            EnableUIInput(false, false);
            // The item id and count come from the accelerate dialog, which the item click handler
            // set with a count of 1.
            BaseRedeploySpeedUpReqNetTask req = new BaseRedeploySpeedUpReqNetTask(
                m_dialogUICtrl.m_baseRedeployAccelerateConfirmDialog.AccelerateItemId,
                m_dialogUICtrl.m_baseRedeployAccelerateConfirmDialog.AccelerateItemCount);
            req.EventOnStop += (task) =>
            {
                EnableUIInput(true, true);
                BaseRedeploySpeedUpReqNetTask r = task as BaseRedeploySpeedUpReqNetTask;
                if (r.RedeploySpeedUpResult != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(r.RedeploySpeedUpResult, true);
                }
                // Whatever the result, the dialog is hidden and the pipeline reruns; an error tip
                // is shown first.
                PlayUIProcess(m_dialogUICtrl.HideDialog(false), true, (p, b) =>
                {
                    StartUpdatePipeLine();
                });
            };
            req.Start();
        }

        /// <summary>
        /// Sends the cancel request. On failure it shows a tip, hides the dialog and refreshes. On
        /// success the nested callbacks run in sequence: the dialog hides, the main window closes,
        /// then the task pauses and returns.
        /// </summary>
        private void OnBaseRedeployCancelRedeployDialogConfirmButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            EnableUIInput(false, false);
            BaseRedeployCancelReqNetTask req = new BaseRedeployCancelReqNetTask();
            req.EventOnStop += (task) =>
            {
                EnableUIInput(true, true);
                var r = task as BaseRedeployCancelReqNetTask;
                if (r.RedeployCancelResult != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(r.RedeployCancelResult, true);
                    PlayUIProcess(m_dialogUICtrl.HideDialog(false), true, (p, b) =>
                    {
                        StartUpdatePipeLine();
                    });
                }
                else
                {
                    PlayUIProcess(m_dialogUICtrl.HideDialog(false), true, (p, b) =>
                        {
                            PlayUIProcess(m_mainCtrl.GetCloseWindowProcess(true), true, (_p, _b) =>
                            {
                                Pause();
                                UIManager.Instance.ReturnUITask((m_currIntent as UIIntentReturnable).PrevTaskIntent);
                            });
                        });
                }
            };
            req.Start();
        }

        /// <summary>
        /// Stopping sends the same BaseRedeployCancelReqNetTask as cancelling, and the outcomes are
        /// handled identically.
        /// </summary>
        private void OnBaseRedeployStopRedeployDialogConfirmButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            EnableUIInput(false, false);
            BaseRedeployCancelReqNetTask req = new BaseRedeployCancelReqNetTask();
            req.EventOnStop += (task) =>
            {
                EnableUIInput(true, true);
                var r = task as BaseRedeployCancelReqNetTask;
                if (r.RedeployCancelResult != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(r.RedeployCancelResult, true);
                    PlayUIProcess(m_dialogUICtrl.HideDialog(false), true, (p, b) =>
                  {
                      StartUpdatePipeLine();
                  });
                }
                else
                {
                    //关闭当前界面，回退到之前的界面
                    PlayUIProcess(m_dialogUICtrl.HideDialog(false), true, (p, b) =>
                    {
                        PlayUIProcess(m_mainCtrl.GetCloseWindowProcess(true), true, (_p, _b) =>
                        {
                            Pause();
                            UIManager.Instance.ReturnUITask((m_currIntent as UIIntentReturnable).PrevTaskIntent);
                        });
                    });
                }
            };
            req.Start();
        }

        /// <summary>
        /// Completes the redeploy after a fleet recall. Whether the player already sits at the
        /// destination station is read once before the request, and that captured value decides the
        /// exit path after success.
        /// </summary>
        private void OnBaseRedeployFleetRecallDialogConfirmButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            EnableUIInput(false, false);
            bool currStationIsDestStation = CheckCurrStationIsDestStation();
            BaseRedeployConfirmReqNetTask req = new BaseRedeployConfirmReqNetTask(currStationIsDestStation);
            req.EventOnStop += (task) =>
            {
                EnableUIInput(true, true);
                var r = task as BaseRedeployConfirmReqNetTask;
                if (r.RedeployConfirmResult != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(r.RedeployConfirmResult, true);
                    PlayUIProcess(m_dialogUICtrl.HideDialog(false), true, (p, b) =>
                             {
                                 StartUpdatePipeLine();
                             });
                }
                else
                {
                    PlayUIProcess(m_dialogUICtrl.HideDialog(false), true, (p, b) =>
                    {
                        PlayUIProcess(m_mainCtrl.GetCloseWindowProcess(true), true, (_p, _b) =>
                        {
                            Pause();
                            // At the destination, control simply returns to the previous task.
                            // Otherwise the space station task is stopped and started again
                            // through StartSpaceStationUITaskWithPrepare as FromStation, and the
                            // star map manager task is paused once that start succeeds.
                            if (currStationIsDestStation)
                            {
                                UIManager.Instance.ReturnUITask((m_currIntent as UIIntentReturnable).PrevTaskIntent);
                            }
                            else
                            {
                                UIManager.Instance.StopUITask("SpaceStationUITask");
                                SpaceStationUITask.StartSpaceStationUITaskWithPrepare(
                                    (res) =>
                                    {
                                        if (res)
                                        {
                                            UIManager.Instance.PauseUITask("StarMapManagerUITask");
                                        }
                                        else
                                        {
                                            Debug.LogError("StartSpaceStationUITask error: start SpaceStationMainTask fail");
                                        }
                                    }, null, EnterSpaceStationType.FromStation,
                                    null);
                            }
                        });
                    });
                }
            };
            req.Start();
        }

        /// <summary>
        /// The destination ids are taken from the start dialog, which UpdateView filled from the
        /// intent params.
        /// </summary>
        private void OnBaseRedeployStartRedeployDialogConfirmButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            EnableUIInput(false, false);
            BaseRedeployStartReqNetTask req = new BaseRedeployStartReqNetTask(
                m_dialogUICtrl.m_baseRedeployStartRedeployDialog.DestSolarSystemId,
                m_dialogUICtrl.m_baseRedeployStartRedeployDialog.DestSpaceStationId);
            req.EventOnStop += (task) =>
            {
                EnableUIInput(true, true);
                var r = task as BaseRedeployStartReqNetTask;
                // On a network error, input is re-enabled but the dialog stays open and nothing
                // else happens.
                if (r.IsNetworkError)
                {
                    return;
                }
                // A server rejection shows a tip and leaves the task. Success hides the dialog and
                // reruns the pipeline, where UpdateView now finds redeploy info and shows the main
                // panel.
                if (r.BaseRedeployResult != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(r.BaseRedeployResult, true);
                    PlayUIProcess(m_dialogUICtrl.HideDialog(false), true, (p, b) =>
                         {
                             Pause();
                             UIManager.Instance.ReturnUITask((m_currIntent as UIIntentReturnable).PrevTaskIntent);
                         });
                }
                else
                {
                    PlayUIProcess(m_dialogUICtrl.HideDialog(false), true, (p, b) =>
                    {
                        StartUpdatePipeLine();
                    });
                }
            };
            req.Start();
        }

        /// <summary>
        /// Same request flow as the private start confirm, but it reports to onEnd: false after
        /// returning on a server error, and true after the refresh. onEnd is not called when input
        /// is disabled or on a network error.
        /// </summary>
        public void OnBaseRedeployStartRedeployDialogConfirmButtonClick(Action<bool> onEnd)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            EnableUIInput(false, false);
            BaseRedeployStartReqNetTask req = new BaseRedeployStartReqNetTask(
                m_dialogUICtrl.m_baseRedeployStartRedeployDialog.DestSolarSystemId,
                m_dialogUICtrl.m_baseRedeployStartRedeployDialog.DestSpaceStationId);
            req.EventOnStop += (task) =>
            {
                EnableUIInput(true, true);
                var r = task as BaseRedeployStartReqNetTask;
                if (r.IsNetworkError)
                {
                    return;
                }
                if (r.BaseRedeployResult != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(r.BaseRedeployResult, true);
                    PlayUIProcess(m_dialogUICtrl.HideDialog(false), true, (p, b) =>
                    {
                        Pause();
                        UIManager.Instance.ReturnUITask((m_currIntent as UIIntentReturnable).PrevTaskIntent);
                        onEnd(false);
                    });
                }
                else
                {
                    PlayUIProcess(m_dialogUICtrl.HideDialog(false), true, (p, b) =>
                    {
                        StartUpdatePipeLine();
                        onEnd(true);
                    });
                }
            };
            req.Start();
        }

        /// <summary>
        /// Runs a local check before sending the real-money request.
        /// </summary>
        private void OnBaseRedeploySpeedUpWithMoneyDialogConfirmButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            int cost;
            int result;
            if (!PlayerCtx.GetLBMotherShipBasic().CheckRedeploySpeedUp2End(out cost, out result))
            {
                // When there is not enough real money, the dialog is hidden and a message box
                // offers to add currency with CurrentIntent as the return point; the task pauses
                // only when that add-currency flow reports true.
                if (result == (int)ErrorCodes.NoRMBFreeEnough)
                {
                    PlayUIProcess(m_dialogUICtrl.HideDialog(true), true);
                        var stringContent = StringFormatUtil.GetStringInStringTableWithId(
                         StringTableId.StringTableId_GotoBlackMarket_LackOfRealMoney);
                    MsgBoxUITask.ShowMsgBox(stringContent, () =>
                    {
                        CommonUITaskHelper.ToAddCurrency(ConfigData.CurrencyType.CurrencyType_RealMoney, CurrentIntent, (ret) =>
                        {
                            if (ret)
                            {
                                Pause();
                            }
                        });
                    });
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                    PlayUIProcess(m_dialogUICtrl.HideDialog(false), true, (p, b) =>
                              {
                                  StartUpdatePipeLine();
                              });
                }
                return;
            }

            // Past the local check, the request is sent. Both outcomes hide the dialog and
            // refresh; success also shows the RedeployCompleted tip, with false as the second
            // argument where the error tips use true.
            EnableUIInput(false, false);
            BaseRedeploySpeedUpWithRealMoneyReqNetTask req = new BaseRedeploySpeedUpWithRealMoneyReqNetTask();
            req.EventOnStop += (task) =>
                {
                    EnableUIInput(true, true);
                    BaseRedeploySpeedUpWithRealMoneyReqNetTask r = task as BaseRedeploySpeedUpWithRealMoneyReqNetTask;
                    if (r.RedeploySpeedUpWithMoneyResult != (int)ErrorCodes.OK)
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(r.RedeploySpeedUpWithMoneyResult, true);
                        PlayUIProcess(m_dialogUICtrl.HideDialog(false), true, (p, b) =>
                                  {
                                      StartUpdatePipeLine();
                                  });
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.RedeployCompleted, false);
                        PlayUIProcess(m_dialogUICtrl.HideDialog(false), true, (p, b) =>
                                  {
                                      StartUpdatePipeLine();
                                  });
                    }
                };
            req.Start();
        }

        /// <summary>
        /// Called by the money dialog when the redeploy time runs out. It hides the dialog and
        /// refreshes with no input check, so it also runs while input is blocked.
        /// </summary>
        private void OnBaseRedeploySpeedUpWithMoneyDialogRedeployTimeOut()
        {
            PlayUIProcess(m_dialogUICtrl.HideDialog(false), true, (p, b) =>
                    {
                        StartUpdatePipeLine();
                    });
        }

        /// <summary>
        /// Dismisses the fleet-recall-fail dialog and refreshes the view; there is no input check
        /// and no request.
        /// </summary>
        private void OnBaseRedeployFleetRecallFailDialogConfirmButtonClick()
        {
            PlayUIProcess(m_dialogUICtrl.HideDialog(false), true, (p, b) =>
            {
                StartUpdatePipeLine();
            });
        }

        /// <summary>
        /// Same confirm request and exit paths as the fleet recall confirm, including the
        /// destination check captured before the request.
        /// </summary>
        private void OnBaseRedeployFinishRedeployDialogConfirmButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            EnableUIInput(false, false);
            bool currStationIsDestStation = CheckCurrStationIsDestStation();
            BaseRedeployConfirmReqNetTask req = new BaseRedeployConfirmReqNetTask(currStationIsDestStation);
            req.EventOnStop += (task) =>
            {
                EnableUIInput(true, true);
                var r = task as BaseRedeployConfirmReqNetTask;
                if (r.RedeployConfirmResult != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(r.RedeployConfirmResult, true);
                    PlayUIProcess(m_dialogUICtrl.HideDialog(false), true, (p, b) =>
                              {
                                  StartUpdatePipeLine();
                              });
                }
                else
                {
                    PlayUIProcess(m_dialogUICtrl.HideDialog(false), true, (p, b) =>
                    {
                        PlayUIProcess(m_mainCtrl.GetCloseWindowProcess(true), true, (_p, _b) =>
                        {
                            Pause();
                            if (currStationIsDestStation)
                            {
                                UIManager.Instance.ReturnUITask((m_currIntent as UIIntentReturnable).PrevTaskIntent);
                            }
                            else
                            {
                                UIManager.Instance.StopUITask("SpaceStationUITask");
                                SpaceStationUITask.StartSpaceStationUITaskWithPrepare((res) =>
                                    {
                                        if (res)
                                        {
                                            UIManager.Instance.PauseUITask("StarMapManagerUITask");
                                        }
                                        else
                                        {
                                            Debug.LogError("StartSpaceStationUITask error: start SpaceStationMainTask fail");
                                        }
                                    }, null, EnterSpaceStationType.FromStation,
                                    null);
                            }
                        });
                    });
                }
            };
            req.Start();
        }

        //静态索引
        private int GetSpeedUpItemIdWithIndex(int itemIdx)
        {
            switch (itemIdx)
            {
                case 0:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigDataConfigableConstId.ID_Base_Redeploy_Tech_Item_3).Value;
                case 1:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigDataConfigableConstId.ID_Base_Redeploy_Production_Item_2).Value;
                case 2:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigDataConfigableConstId.ID_Base_Redeploy_Durable_Item_1).Value;
            }
            return 0;
        }

        /// <summary>
        /// The reverse mapping: tech gives 0, production 1, durable 2, and any other id gives -1.
        /// If two consts share an id, the first match wins, in tech, production, durable order.
        /// </summary>
        private int GetSpeedUpItemIndexWithID(int itemID)
        {
            int index = -1;
            if (itemID == ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigDataConfigableConstId.ID_Base_Redeploy_Tech_Item_3).Value)
            {
                index = 0;
            }
            else if (itemID == ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigDataConfigableConstId.ID_Base_Redeploy_Production_Item_2).Value)
            {
                index = 1;
            }
            else if (itemID == ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigDataConfigableConstId.ID_Base_Redeploy_Durable_Item_1).Value)
            {
                index = 2;
            }

            return index;
        }

        /// <summary>
        /// Sends an item speed-up request and blocks input until it stops. On success it refreshes
        /// the count text for the item's slot, skipped when the id is not one of the three; on
        /// failure it shows a tip. callbackAction, if given, receives true only for an OK result.
        /// Unlike the dialog handlers, it neither hides a dialog nor reruns the pipeline.
        /// </summary>
        private void SendSpeedUpWithItemNetworkReq(int itemId, int itemCount, Action<bool> callbackAction = null)
        {
            EnableUIInput(false, false);
            BaseRedeploySpeedUpReqNetTask req = new BaseRedeploySpeedUpReqNetTask(itemId, itemCount);
            req.EventOnStop += (task) =>
            {
                EnableUIInput(true, true);
                BaseRedeploySpeedUpReqNetTask r = task as BaseRedeploySpeedUpReqNetTask;
                if (r.RedeploySpeedUpResult != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(r.RedeploySpeedUpResult, true);
                }
                else
                {
                    int itemIndex = GetSpeedUpItemIndexWithID(itemId);
                    if (itemIndex != -1)
                    {
                        m_mainCtrl.UpdateItemCountText(itemIndex, itemId);
                    }
                }
                if (callbackAction != null)
                {
                    callbackAction(r.RedeploySpeedUpResult == (int)ErrorCodes.OK);
                }
            };
            req.Start();
        }

        /// <summary>
        /// True only when a redeploy exists, the character stays with the mothership, and both the
        /// current solar system and the current client station match the destination. With no
        /// redeploy info it returns false, which sends the success paths through the space station
        /// restart.
        /// </summary>
        private bool CheckCurrStationIsDestStation()
        {
            MSRedeployInfo redeployInfo = PlayerCtx.GetLBMotherShipBasic().GetRedeployInfo();
            if (redeployInfo != null && PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                return redeployInfo.m_redeployDestSolarsystemId == PlayerCtx.CurrSolarSystemId
                    && redeployInfo.m_redeployDestStationId == PlayerCtx.CurrClentSpaceStationContext.SpaceStationID;
            }
            return false;
        }

        /// <summary>
        /// Re-reads and casts the game manager's player context on each access.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// Layer descriptors in the order the base uses to fill m_layerArray; index 1 is the dialog
        /// layer pushed in OnResume.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }
        /// <summary>
        /// Controller descriptors in the order InitAllUIControllers relies on.
        /// </summary>
        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        /// <summary>
        /// Set in InitAllUIControllers from controller slots 0 and 1.
        /// </summary>
        private BaseRedeployUIController m_mainCtrl;
        private BaseRedeployDialogUIController m_dialogUICtrl;

        /// <summary>
        /// Index 0 is the main redeploy panel prefab and index 1 the dialog prefab, both UI layers.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = {
            new LayerDesc("BaseRedeployUILayer", "Assets/GameProject/RuntimeAssets/UI/Prefabs/StarMap_ABS/BaseRedeployUIPrefab.prefab") { m_isUILayer = true },
            new LayerDesc("BaseRedeployDialogUILayer", "Assets/GameProject/RuntimeAssets/UI/Prefabs/StarMap_ABS/BaseRedeployDialogUIPrefab.prefab") { m_isUILayer = true } };
        /// <summary>
        /// Each controller is attached at the root of its layer; the layer names tie it to the
        /// matching layer descriptor above.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray = {
            new UIControllerDesc("BaseRedeployUILayer", "BaseRedeployUIController") { m_attachPath = "./" },
            new UIControllerDesc("BaseRedeployDialogUILayer", "BaseRedeployDialogUIController") { m_attachPath = "./" } };

        /// <summary>
        /// Slot index of the durable item according to GetSpeedUpItemIdWithIndex; this slot skips
        /// the confirm dialog in the item click handler.
        /// </summary>
        private const int MinSpeedUpItemIndex = 2;

        protected enum PipeLineStateMaskType : int
        {
            SpeedUpWithItem = 0,    //使用道具
        }
    }
}
