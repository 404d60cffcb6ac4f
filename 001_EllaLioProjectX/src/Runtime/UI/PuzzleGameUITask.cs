/*
 * Runs a quest's star-map puzzle screen: a foreground controller sits over a separately started
 * background task that does the matching and raises events for matching-rate changes and
 * completion. Rate changes update the on-screen rate. Completion, or a paid assist, sends a quest
 * request through QuestPuzzleGameReqNetTask, which waits for the player context to report a result
 * code. On success the target solar system's name panel is shown. Closing returns to the previous
 * task's intent, swapping in the follow-up quest's instance id once the puzzle is complete. Scene
 * lighting is disabled while the screen is active or resumed, and restored on pause or stop.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.SolarSystem;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI {
    public class PuzzleGameUITask : UITaskBase {
        /// <summary>
        /// Read from the quest in InitDataFromIntent; selects which background scene is started and
        /// whose name is shown.
        /// </summary>
        int m_solaySystemId;
        int m_questInstanceId;
        /// <summary>
        /// Config id and level of the follow-up quest. Both stay 0 unless the quest's first post
        /// event pushes a quest with a level.
        /// </summary>
        int m_nextConfigId;
        int m_nextQuestLevel;

        /// <summary>
        /// Set only when the background task reports its resources loaded. Nothing here clears it,
        /// so later loads rely on the first report.
        /// </summary>
        bool m_isPuzzleBGUITaskResourceLoadComplete;

        bool m_isLockAnxi = false;
        /// <summary>
        /// Becomes true once the server accepts a puzzle request. It prevents a second request on
        /// completion and enables the next-quest lookup on close.
        /// </summary>
        bool m_isComplete = false;
        int m_assistButtonClickCount = 0;
        /// <summary>
        /// Amount read from the controller at assist time; sent as the second entry of the
        /// request's currency list.
        /// </summary>
        int m_cost = 0;

        PuzzleGameBGUITask m_bgTask;

        PuzzleGameUIController m_mainCtrl;

        private LayerDesc[] m_layerDescArray = new LayerDesc[] {
            new LayerDesc() {
                // Must match m_attachLayerName below so the controller is attached to this layer.
                m_layerName = "PuzzleGameUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/Quest/StarMapRecoveryUIPrefab.prefab",
                m_isUILayer = true
            }
        };

        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[] {
            new UIControllerDesc() {
                m_attachLayerName = "PuzzleGameUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.PuzzleGameUIController"),
                m_ctrlName = "PuzzleGameUIController"
            }
        };

        /// <summary>
        /// Shared key: this task reads it on start, and the return intent gets it overwritten with
        /// the follow-up quest id on close.
        /// </summary>
        public const string ParamsKeyQuestInstanceId = "QuestInstanceId";
        public const string TaskName = "PuzzleGameUITask";

        public PuzzleGameUITask(string name)
            : base(name) {

        }

        /// <summary>
        /// Wraps the intent as returnable so the close handlers can cast m_currIntent and reach the
        /// previous task's intent. Returns true only when the manager hands back a task.
        /// </summary>
        public static bool StartPuzzleGameUITask(UIIntent returnToIntent, int questInstanceId, Action<bool> onEnd = null) {
            var uiIntent = new UIIntentReturnable(returnToIntent, TaskName, null);
            uiIntent.SetParam(ParamsKeyQuestInstanceId, questInstanceId);
            return UIManager.Instance.StartUITask(uiIntent, true, false, null, onEnd) != null;
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd) {
            // Fields must be filled before the base pipeline runs, since the background task needs
            // m_solaySystemId.
            InitDataFromIntent(intent as UIIntentCustom);
            var ret = base.OnStart(intent, onPipelineEnd);

            // The background task must exist before subscribing. The subscriptions made here last
            // until OnStop, so OnResume does not add them again.
            StartBGTask();
            m_bgTask.EventOnMatcingChange += OnMatchingRateChange;
            m_bgTask.EventOnMatcingComplete += OnMatchingComplete;

            DiableSolarSystemLight(true);
            return ret;
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd) {
            InitDataFromIntent(intent as UIIntentCustom);
            StartBGTask();

            // A paused task's layer may have been removed from the stack; it is pushed back before
            // resuming.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack) {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            DiableSolarSystemLight(true);
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnPause() {
            m_bgTask.Pause();
            DiableSolarSystemLight(false);

            base.OnPause();
        }

        protected override void OnStop() {
            // Unsubscribe before stopping the background task so no late matching event reaches
            // this stopped task.
            m_bgTask.EventOnMatcingChange -= OnMatchingRateChange;
            m_bgTask.EventOnMatcingComplete -= OnMatchingComplete;

            m_bgTask.Stop();
            DiableSolarSystemLight(false);

            base.OnStop();
        }

        protected override bool IsNeedLoadDynamicRes() {
            return true;
        }

        protected override List<string> CollectAllDynamicResForLoad() {
            var pathList = new List<string>();
            // Currency icons are collected only on the initial pipeline; later pipelines reuse
            // them.
            if (m_currPipeLineCtx.m_isInitPipeLine) {
                StoreItemUIHelper.CollectCurrecyIconResPath(pathList);
            }
            return pathList;
        }

        protected override void UpdateView() {
            PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_StarDataRecover_Open, null, 1f);
            // Every view refresh resets lock, completion, assist count and cost. A reopened screen
            // therefore starts unlocked and unreported, with assist count 0 passed to the hint and
            // price.
            m_isLockAnxi = false;
            m_isComplete = false;
            m_assistButtonClickCount = 0;
            m_cost = 0;

            m_mainCtrl.SetLockButtonState(m_isLockAnxi);
            m_bgTask.LockAxi(m_isLockAnxi);

            m_mainCtrl.SetCompelteState(false);
            m_mainCtrl.SetMatchingRate(m_bgTask.GetMatchingRate());
            m_mainCtrl.SetHintState(m_assistButtonClickCount);
            m_mainCtrl.SetAssistMoney(m_assistButtonClickCount);

            // Runs in parallel: the main panel shows while the solar-system name panel is hidden.
            var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
            process.AddChild(m_mainCtrl.GetMainUIProcess(true, false, true));
            process.AddChild(m_mainCtrl.GetSolarsystemNamePanelUIProcess(false, false, true));

            PlayUIProcess(process, true, null, false);
        }

        protected override void InitAllUIControllers() {
            base.InitAllUIControllers();

            // Only the first controller is used. Both the close button and the background button
            // close the screen.
            if (m_uiCtrlArray.Length > 0) {
                m_mainCtrl = m_uiCtrlArray[0] as PuzzleGameUIController;
                if (m_mainCtrl != null) {
                    m_mainCtrl.SetButtonClickListener("m_closeButton", OnCloseButtonClick);
                    m_mainCtrl.SetButtonClickListener("m_backGroundButton", OnCloseButtonClick);
                    m_mainCtrl.SetButtonClickListener("m_lockButton", OnLockButtonClick);
                    m_mainCtrl.SetButtonClickListener("m_assistButton", OnAssistButtonClick);
                }
            }
        }

        PlayerContext.ProjectXPlayerContext PlayerCtx {
            get {
                return GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            }
        }

        protected override LayerDesc[] LayerDescArray {
            get {
                return m_layerDescArray;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray {
            get {
                return m_uiCtrlDescArray;
            }
        }

        protected override bool IsLoadAllResCompleted() {
            // Loading counts as finished only when this task's own resources and the background
            // task's resources are both loaded.
            return base.IsLoadAllResCompleted() && m_isPuzzleBGUITaskResourceLoadComplete;
        }

        protected void OnPuzzleGameBGUITaskAllResourceLoadComplete() {
            m_isPuzzleBGUITaskResourceLoadComplete = true;
            // Whichever of the two loads finishes last triggers OnLoadAllResCompleted; if base
            // loading is still pending, nothing happens here.
            if (IsLoadAllResCompleted()) {
                OnLoadAllResCompleted();
            }
        }

        protected override void PostOnLoadAllResCompleted() {
            // On the initial pipeline, the background task is told that loading is complete.
            if (m_currPipeLineCtx.m_isInitPipeLine) {
                m_bgTask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
            }

            // Keeps this UI layer above the background task's layer.
            if (MainLayer.State == SceneLayerBase.LayerState.InStack) {
                SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
            }

            base.PostOnLoadAllResCompleted();
        }

        private void StartBGTask() {
            // The first call keeps the returned task and registers the load callback. Later calls
            // restart the background task by name without a callback, because the load flag is
            // already set.
            if (m_bgTask == null) {
                m_bgTask = PuzzleGameBGUITask.StartPuzzleGameBGUITask(m_solaySystemId, OnPuzzleGameBGUITaskAllResourceLoadComplete) as PuzzleGameBGUITask;
            } else {
                PuzzleGameBGUITask.StartPuzzleGameBGUITask(m_solaySystemId, null);
            }
        }

        private void InitDataFromIntent(UIIntentCustom uiIntent) {
            // A non-custom or null intent leaves all previously read quest fields unchanged.
            if (uiIntent == null) {
                return;
            }
            m_questInstanceId = uiIntent.GetStructParam<int>(ParamsKeyQuestInstanceId);
            LBProcessingQuestBase quest = PlayerCtx.GetLBQuest().GetProcessingQuestByInstanceId(m_questInstanceId);
            m_nextConfigId = 0;
            m_nextQuestLevel = 0;
            var eventList = quest.GetConfInfo().PostEventList;
            // Only the first post event is checked. Its P1 becomes the follow-up config id, and
            // the current quest level is carried over as the follow-up level.
            if (eventList.Count > 0 && eventList[0].PostEventType == QuestPostEventType.QuestPostEventType_PushQuestWithLevel) {
                m_nextConfigId = eventList[0].P1;
                m_nextQuestLevel = quest.GetLevel();
            }
            m_solaySystemId = quest.GetSceneSolarSystemId();
        }

        private void SendQuestPuzzleGameReq(Action<bool> onEnd) {
            // The currency list is the fixed value 1 followed by m_cost, which stays 0 when the
            // request comes from plain matching completion.
            var netTask = new QuestPuzzleGameReqNetTask(m_questInstanceId, new List<int>() { 1, m_cost });
            netTask.EventOnStop += (Task task) => {
                // On network error onEnd is never called. Result would still be 0 and cannot be
                // trusted, so it is not read.
                if (((QuestPuzzleGameReqNetTask)task).IsNetworkError) {
                    return;
                }
                int result = ((QuestPuzzleGameReqNetTask)task).Result;
                if (result != 0) {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                    if (onEnd != null) {
                        onEnd(false);
                    }
                } else {
                    if (onEnd != null) {
                        onEnd(true);
                    }
                    m_isComplete = true;
                }
            };
            netTask.Start(null, null);
        }

        private void ShowTargetSolarSystem() {
            Vector2 position;
            // Both background screen points are converted into local points of the controller's
            // rect, using the UI layer camera, so the panel can be placed between them.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(m_mainCtrl.transform as RectTransform,
                m_bgTask.GetTargetSolarSystemScreenPos(), MainLayer.LayerCamera, out position);
            Vector2 centerScreenPos = new Vector2();
            RectTransformUtility.ScreenPointToLocalPointInRectangle(m_mainCtrl.transform as RectTransform,
                m_bgTask.GetCenterPos(), MainLayer.LayerCamera, out centerScreenPos);
            m_mainCtrl.SetTargetSolarSystemPanel(position, centerScreenPos,
                 StarMapUIHelper.GetSolarSystemName(ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(m_solaySystemId)));
            PlayUIProcess(m_mainCtrl.GetSolarsystemNamePanelUIProcess(true, false, true), true, null, false);
            PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_StarDataRecover_Done, null, 1f);
        }

        /// <summary>
        ///  破解界面播放时  场景内光照停止
        /// </summary>
        /// <param name="disable"></param>
        private void DiableSolarSystemLight(bool disable) {
            // Lighting is only touched in space, and only if a task named SolarSystemTask is
            // running.
            if (PlayerCtx.GetLBCharacter().IsInSpace()) {
                var solarSystemTask = TaskManager.Instance.FindTaskByName<SolarSystemTask>("SolarSystemTask");
                if (solarSystemTask != null) {
                    solarSystemTask.DisableSceneLight(disable);
                }
            }
        }

        /// <summary>
        /// Callable entry for the assist flow; onEnd receives whether the request succeeded.
        /// </summary>
        public void ClickAssistButton(Action<bool> onEnd) {
            OnAssistButtonClickImp(onEnd);
        }

        /// <summary>
        /// Same flow as the button handler below, but passes onEnd to ReturnUITask so the caller
        /// learns when the return finishes.
        /// </summary>
        public void OnCloseButtonClick(Action<bool> onEnd) {
            PlayUIProcess(m_mainCtrl.GetMainUIProcess(false, false, true), true, (p, r) => {
                Pause();
                // The cast requires the intent built by StartPuzzleGameUITask; the return intent
                // is the previous task's own intent.
                var returnIntent = (UIIntentCustom)((UIIntentReturnable)m_currIntent).PrevTaskIntent;
                if (m_isComplete) {
                    int questInstanceId = PlayerCtx.GetLBQuest()
                        .GetQuestInstanceIdWithParam(m_nextConfigId, m_solaySystemId, m_nextQuestLevel);
                    // A lookup result of 0 or less leaves the previous task's quest id unchanged.
                    if (questInstanceId > 0) {
                        returnIntent.SetParam(PuzzleGameUITask.ParamsKeyQuestInstanceId, questInstanceId);
                    }
                }
                UIManager.Instance.ReturnUITask(returnIntent, onEnd);
            }, false);
        }

        protected void OnCloseButtonClick(UIControllerBase ctrl) {
            PlayUIProcess(m_mainCtrl.GetMainUIProcess(false, false, true), true, (p, r) => {
                Pause();
                var returnIntent = (UIIntentCustom)((UIIntentReturnable)m_currIntent).PrevTaskIntent;
                if (m_isComplete) {
                    int questInstanceId = PlayerCtx.GetLBQuest()
                        .GetQuestInstanceIdWithParam(m_nextConfigId, m_solaySystemId, m_nextQuestLevel);
                    if (questInstanceId > 0) {
                        returnIntent.SetParam(PuzzleGameUITask.ParamsKeyQuestInstanceId, questInstanceId);
                    }
                }
                UIManager.Instance.ReturnUITask(returnIntent, null);
            }, false);
        }

        protected void OnLockButtonClick(UIControllerBase ctrl) {
            // Each click flips the lock, and the button visual and background task are kept in the
            // same state.
            m_isLockAnxi = !m_isLockAnxi;

            m_mainCtrl.SetLockButtonState(m_isLockAnxi);
            m_bgTask.LockAxi(m_isLockAnxi);
        }

        protected void OnAssistButtonClick(UIControllerBase ctrl) {
            OnAssistButtonClickImp();
        }

        private void OnAssistButtonClickImp(Action<bool> onEnd = null) {
            // The int price is widened to ulong before comparing with bound money. A negative
            // price such as -1 becomes 18446744073709551615, which fails the check and shows the
            // tip.
            if ((ulong)(long)m_mainCtrl.GetAssistMoney() > PlayerCtx.GetLBCharacter().GetBindMoney()) {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1141, true);
                if (onEnd != null) {
                    onEnd(false);
                }
            } else {
                // Cost is stored before sending because SendQuestPuzzleGameReq reads m_cost when
                // building the request.
                m_cost = m_mainCtrl.GetAssistMoney();
                SendQuestPuzzleGameReq((bool res) => {
                    if (res) {
                        // After server acceptance the background task is told to finish the
                        // puzzle. If that raises matching completion, m_isComplete is already
                        // true, so no second request is sent.
                        m_bgTask.CompletePuzzleGame();
                    }
                    if (onEnd != null) {
                        onEnd(res);
                    }
                });
            }
        }

        protected void OnMatchingRateChange(float rate) {
            m_mainCtrl.SetMatchingRate(rate);
        }

        protected void OnMatchingComplete() {
            // The guide trigger and completed visual run on every completion event, whether or not
            // the result was already reported.
            UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_OnPuzzleMatchComplete);
            m_mainCtrl.SetCompelteState(true);
            if (!m_isComplete) {
                // The target system is shown only if the server accepts the request; a rejected
                // result code leaves the panel hidden.
                SendQuestPuzzleGameReq((bool res) => {
                    if (res) {
                        ShowTargetSolarSystem();
                    }
                });
            } else {
                ShowTargetSolarSystem();
            }
        }
    }

    /// <summary>
    /// Sends one puzzle request for a quest and stays running until the player context reports a
    /// result code, then stops. The result is read from the caller's stop handler.
    /// </summary>
    public class QuestPuzzleGameReqNetTask : NetWorkTransactionTask {
        protected int m_questInstanceId;
        protected List<int> m_currencyList;
        int m_result;

        public QuestPuzzleGameReqNetTask(int questInstanceId, List<int> currencyList)
            : base(10f, true, false, false) {
            // The list is copied, so later changes to the caller's list do not change what is
            // sent.
            m_currencyList = new List<int>();
            m_questInstanceId = questInstanceId;
            m_currencyList.AddRange(currencyList);
        }

        protected override void RegisterNetworkEvent() {
            base.RegisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (playerCtx != null) {
                // The result event is subscribed only while the task listens for network events,
                // and is paired with the removal in UnregisterNetworkEvent.
                playerCtx.EventOnQuestPuzzleGameComplete += OnQuestPuzzleGameComplete;
            }
        }

        protected override void UnregisterNetworkEvent() {
            base.UnregisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (playerCtx != null) {
                playerCtx.EventOnQuestPuzzleGameComplete -= OnQuestPuzzleGameComplete;
            }
        }

        protected override bool StartNetWorking() {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            // Returns false if the player context is not the expected type or the send call fails.
            return playerCtx != null && playerCtx.SendQuestPuzzleGameReq(m_questInstanceId, m_currencyList);
        }

        protected void OnQuestPuzzleGameComplete(int result) {
            m_result = result;
            // Stopping here ends the wait. Result is meaningful only after this point; a result of
            // 0 is what the UI task treats as success.
            Stop();
        }

        public int Result {
            get {
                return m_result;
            }
        }
    }
}
