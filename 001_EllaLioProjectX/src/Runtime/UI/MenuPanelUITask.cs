/*
 * Runs the main menu panel as a UI task. It loads one prefab layer, binds one controller, and
 * turns that controller's named buttons into click events that outside code subscribes to. It
 * keeps badges, the mail count, player info and function-unlock effects in step with
 * player-context notifications. Static ShowMenuPanel and HideMenuPanel find the task by name, or
 * start it. Showing re-runs the task pipeline with an immediate flag carried in the intent; hiding
 * plays a hide process and then pauses the task. The first (init) pipeline ends paused, so a task
 * started by StartByParent stays hidden until it is shown.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// One task instance serves the whole menu panel; other code reaches it through TaskName
    /// lookups or the static show and hide helpers.
    /// </summary>
    public class MenuPanelUITask : UITaskBase
    {
        /// <summary>
        /// Used both as the layer's resource path below and by CollectResPathForReserve, so the
        /// reserved asset and the loaded asset are the same prefab.
        /// </summary>
        protected static string MenuPanelUIPrefabAssetPath =
            "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/MenuPanelUIPrefab.prefab";

        /// <summary>
        /// SetIsInStationMode writes this into the function button view's height when the player is
        /// in a station.
        /// </summary>
        private const float MenuHeightStationMode = 418f;

        /// <summary>
        /// Height used by SetIsInStationMode when the player is not in a station.
        /// </summary>
        private const float MenuHeightSpaceMode = 456f;

        /// <summary>
        /// Taken from the controller's game object in InitAllUIControllers. SetVisible hides by
        /// zero alpha and no raycast blocking, so the layer stays loaded. It stays null if the
        /// prefab root has no CanvasGroup, and SetVisible then only refreshes data.
        /// </summary>
        private CanvasGroup m_menuPanelCanvasGroup;

        /// <summary>
        /// Cached result of CharacterRedPointHelpher.ShowCharacterRedPoint. ResetCharacterRedPoint
        /// recomputes it only when it judges the value dirty, and IsMenuPanelShowRedPoint reads it
        /// without recomputing.
        /// </summary>
        private bool m_showCharacterRedPoint;

        /// <summary>
        /// Count of mail that is unread and displayable, from the last ResetMailCount. A value
        /// above zero only counts as a badge while the Mail function is open.
        /// </summary>
        private int m_mailCount;

        /// <summary>
        /// Holds showRedPoint OR showRedCount from the last action plan update, so the badge query
        /// does not have to call the quest helper again.
        /// </summary>
        private bool m_actionPlanRedPoint;

        /// <summary>
        /// Remembered so a SetPosition made before the controller exists is still applied when
        /// UpdateView runs.
        /// </summary>
        protected Vector3 m_cachedPosition;

        /// <summary>
        /// Set in OnLoadAllResCompleted after the base call; this class only ever sets it to true.
        /// </summary>
        protected bool m_isAllResLoadCompleted;

        /// <summary>
        /// The single layer; its name must match m_attachLayerName in the controller description,
        /// or the controller has no layer to attach to.
        /// </summary>
        private LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc
            {
                m_layerName = "MenuPanelUILayer",
                m_layerResPath = MenuPanelUIPrefabAssetPath,
                m_isUILayer = true,
            }
        };

        /// <summary>
        /// The controller is created from the type name string and attached at the
        /// "MenuPanelUIPrefab" path inside the layer. It is the only entry, which is why
        /// InitAllUIControllers takes index 0.
        /// </summary>
        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc
            {
                m_attachLayerName = "MenuPanelUILayer",
                m_attachPath = "MenuPanelUIPrefab",
                m_ctrlTypeDNName = new ZendaNex.Runtime.TypeDNName(
                    "Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.MenuPanelUIController"),
                m_ctrlName = "MenuPanelUIController"
            }
        };

        /// <summary>
        /// Used as the intent name when starting the task and as the key for every
        /// FindUITaskWithName lookup.
        /// </summary>
        public const string TaskName = "MenuPanelUITask";

        /// <summary>
        /// Null until InitAllUIControllers runs. UpdateTeamUI, UpdateCharacterInfo,
        /// SetIsInStationMode, UpdateView and the Enable callbacks use it directly, so they may
        /// only run after that point.
        /// </summary>
        protected MenuPanelUIController m_mainCtrl;

        /// <summary>
        /// Records whether the last UpdateView belonged to the init pipeline; PostUpdateView then
        /// pauses the task instead of finishing normally.
        /// </summary>
        private bool m_isPauseOnPostUpdateView;

        /// <summary>
        /// Registered as the default mode in InitlizeBeforeManagerStartIt. UpdateView maps this
        /// string to the WithMotherShip controller mode and every other mode to WithoutMotherShip.
        /// </summary>
        public const string Mode_WithMotherShip = "WithMotherShip";

        /// <summary>
        /// Mode used when ShowMenuPanel has to start the task itself.
        /// </summary>
        public const string Mode_WithoutMotherShip = "WithoutMotherShip";

        /// <summary>
        /// Intent parameter key. ShowMenuPanelImpl writes it, and UpdateDataCache turns it into a
        /// pipeline mask and then resets it to false.
        /// </summary>
        public const string ParamKey_IsImmediate = "ParamKey_IsImmediate";

        /// <summary>
        /// Each click event is raised with no arguments by its matching On...ButtonClick handler.
        /// All but the mail and relation handlers first drop the click when UI input is disabled.
        /// </summary>
        public event Action EventOnChatButtonClick;

        public event Action EventOnCommanderBagButtonClick;

        public event Action EventOnWareHouseButtonClick;

        public event Action EventOnStarMapButtonClick;

        public event Action EventOnCharacterButtonClick;

        public event Action EventOnMailButtonClick;

        public event Action EventOnTeamButtonClick;

        public event Action EventOnActivityButtonClick;

        public event Action EventOnGuildButtonClick;

        public event Action EventOnSettingButtonClick;

        public event Action EventOnTradeButtonClick;

        public event Action EventOnRelationButtonClick;

        /// <summary>
        /// Raised after a new mail or a team change has refreshed its badge, so listeners can
        /// re-query IsMenuPanelShowRedPoint.
        /// </summary>
        public event Action EventOnRedPointStateChange;

        /// <summary>
        /// Values are cast to int and handed to the pipeline context's update-mask methods by
        /// EnablePipelineStateMask and IsPipelineStateMaskNeedUpdate.
        /// </summary>
        public enum PipeLineStateMaskType
        {
            IsImmediate = 0
        }

        /// <summary>
        /// The list must exist here because InitlizeBeforeManagerStartIt fills it before the task
        /// first runs.
        /// </summary>
        public MenuPanelUITask(string name)
            : base(name)
        {
            m_functionOpenStateDisplayInfos = new List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo>();
        }

        /// <summary>
        /// Static, so the prefab can be reserved before any task exists. The path is appended
        /// without a duplicate check.
        /// </summary>
        public static void CollectResPathForReserve(List<string> resList)
        {
            resList.Add(MenuPanelUIPrefabAssetPath);
        }

        /// <summary>
        /// Starts the task through UIManager with a custom intent carrying the mode. A failed
        /// start, or a result of another type, gives null from the cast; that case is logged and
        /// null is returned. onPipelineEnd is passed through as the end callback of the first
        /// pipeline.
        /// </summary>
        public static MenuPanelUITask StartByParent(string mode, Action<bool> onPipelineEnd = null)
        {
            var task = UIManager.Instance.StartUITask(
                new UIIntentCustom(TaskName, mode), false, false, null, onPipelineEnd) as MenuPanelUITask;
            if (task == null)
            {
                Debug.LogError("Start MenuPanelUITask fail");
            }

            return task;
        }

        /// <summary>
        /// Routes to ShowMenuPanel or HideMenuPanel; both report the outcome through the same
        /// callback.
        /// </summary>
        public static void StartShowOrHideMenuPanel(Action<bool> onShowMenuPanelEnd, bool isShowMenuState, 
            bool isImmediately = false)
        {
            if (isShowMenuState)
            {
                ShowMenuPanel(isImmediately, onShowMenuPanelEnd);
            }
            else
            {
                HideMenuPanel(isImmediately, onShowMenuPanelEnd);
            }
        }

        /// <summary>
        /// Always caches the position; it is applied now only if the controller exists, and
        /// otherwise at the next UpdateView.
        /// </summary>
        public void SetPosition(Vector3 position)
        {
            m_cachedPosition = position;

            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetPosition(position);
            }
        }

        /// <summary>
        /// Hides without stopping or pausing the task, by alpha and raycast blocking only. When
        /// shown again it refreshes all badges. If the panel is in its open state and the task is
        /// running, it also forces a function-open state update and replays the unlock effects.
        /// </summary>
        public void SetVisible(bool isShow)
        {
            if (m_menuPanelCanvasGroup != null)
            {
                m_menuPanelCanvasGroup.alpha = isShow ? 1 : 0;
                m_menuPanelCanvasGroup.blocksRaycasts = isShow;
            }

            if (isShow)
            {
                UpdateUIDetailState();
                if (CurrMenuIsShowState && State == ZendaNex.Runtime.TaskNs.Task.TaskState.Running)
                {
                    UpdateFunctionOpenStateInview(true);
                    PlayFuctionOpenState();
                }
            }
        }

        /// <summary>
        /// Does nothing unless the main layer exists and is already in the scene stack.
        /// </summary>
        public void BringLayerToTop()
        {
            if (MainLayer != null)
            {
                if (MainLayer.State == SceneLayerBase.LayerState.InStack)
                {
                    SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
                }
            }
        }

        /// <summary>
        /// Pushes the action plan badge and count to the controller when it exists. The combined
        /// flag is cached even when the controller is missing. Example: showRedPoint false,
        /// showRedCount true gives a cached flag of true.
        /// </summary>
        public void UpdateActionPlanButtonUI(bool showRedPoint, bool showRedCount, int count)
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.UpdateActionPlanInfo(showRedPoint, showRedCount, count);
            }

            SetActionPlanRedPoint(showRedPoint || showRedCount);
        }

        /// <summary>
        /// Player info uses the icons loaded by CollectAllDynamicResForLoad from
        /// m_dynamicResCacheDict; the character badge is then rechecked.
        /// </summary>
        public void UpdateCharacterInfo()
        {
            m_mainCtrl.UpdatePlayerInfo(PlayerCtx, m_dynamicResCacheDict);

            ResetCharacterRedPoint();
        }

        /// <summary>
        /// The layer may have left the stack while paused, so it is pushed back (only if not
        /// InStack) before the base resume runs the pipeline.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitLayerStateOnLoadAllResCompleted();

            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Runs once before the manager starts the task. It registers both modes with
        /// WithMotherShip as default and builds the function-open list; a second call would append
        /// duplicate entries.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();

            RegisterModesDefine(Mode_WithMotherShip, new string[] { Mode_WithMotherShip, Mode_WithoutMotherShip });

            InitFunctionOpenStateDisplayInfos();
        }

        protected override void OnStop()
        {
            // Drops these event subscribers so the stopped task holds no references to outside
            // handlers.
            EventOnChatButtonClick = null;
            EventOnCommanderBagButtonClick = null;
            EventOnWareHouseButtonClick = null;
            EventOnStarMapButtonClick = null;
            EventOnCharacterButtonClick = null;
            EventOnRedPointStateChange = null;

            // PlayerCtx is an as-cast and can be null; unsubscribing is skipped in that case.
            if (PlayerCtx != null)
            {
                PlayerCtx.GetLBFunctionOpenState().EventOnFuctionStateOpen -= OnGameFunctionOpen;
                UnRegisterEvents();
            }

            if (m_mainCtrl != null)
            {
                // Clears these buttons' listeners so clicks after stop do not reach this task.
                m_mainCtrl.SetButtonClickListener("ChatButton", null);
                m_mainCtrl.SetButtonClickListener("CommanderBagButton", null);
                m_mainCtrl.SetButtonClickListener("WareHouseButton", null);
                m_mainCtrl.SetButtonClickListener("StarMapButton", null);
                m_mainCtrl.SetButtonClickListener("CharacterButton", null);
            }

            // Base stop runs last, after this task's own references are released.
            base.OnStop();
        }

        protected override void InitAllUIControllers()
        {
            // The base creates the controllers from UICtrlDescArray, so m_uiCtrlArray is filled
            // only after this call.
            base.InitAllUIControllers();

            if (m_uiCtrlArray.Length > 0)
            {
                // Index 0 is the MenuPanelUIController from the single controller description; the
                // as-cast leaves null on a type mismatch.
                m_mainCtrl = m_uiCtrlArray[0] as MenuPanelUIController;
            }

            if (m_mainCtrl != null)
            {
                // GetComponent returns null when the object has no CanvasGroup, which SetVisible
                // and OnGameFunctionOpen both allow for.
                m_menuPanelCanvasGroup = m_mainCtrl.transform.gameObject.GetComponent<CanvasGroup>();

                m_mainCtrl.SetButtonClickListener("ChatButton", OnChatButtonClick);
                m_mainCtrl.SetButtonClickListener("CommanderBagButton", OnCommanderBagButtonClick);
                m_mainCtrl.SetButtonClickListener("WareHouseButton", OnWareHouseButtonClick);
                m_mainCtrl.SetButtonClickListener("StarMapButton", OnStarMapButtonClick);
                m_mainCtrl.SetButtonClickListener("CharacterButton", OnCharacterButtonClick);
                m_mainCtrl.SetButtonClickListener("MailButton", OnMailButtonClick);
                m_mainCtrl.SetButtonClickListener("TeamButton", OnTeamButtonClick);
                m_mainCtrl.SetButtonClickListener("ActivityButton", OnActivityButtonClick);
                m_mainCtrl.SetButtonClickListener("GuildButton", OnGuildButtonClick);
                m_mainCtrl.SetButtonClickListener("SettingButton", OnSettingButtonClick);
                m_mainCtrl.SetButtonClickListener("TradeButton", OnTradeButtonClick);
                m_mainCtrl.SetButtonClickListener("RelationButton", OnRelationButtonClick);

            }

            // Subscribes to player-context notifications even when no controller was found;
            // UnRegisterEvents in OnStop removes them again.
            RegisterEvents();
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // Returning true makes the base call CollectAllDynamicResForLoad before the view is
            // built.
            return true;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            // Collects the circular avatar icon and the profession icon; the Contains check keeps
            // one entry if both paths are equal.
            List<string> resPath = new List<string>();

            // Explicit cast, so a player context of another type throws InvalidCastException here.
            var path = CharacterUIHelper.GetCircularIconFromAvatarId(((ProjectXPlayerContext)GameManager.Instance.PlayerContext).m_avatarId);
            if (!resPath.Contains(path))
                resPath.Add(path);

            ProfessionType profession = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).m_profession;
            var path2 = NpcUIHelper.GetNpcProfessionIconResPath(profession);
            if (!resPath.Contains(path2))
                resPath.Add(path2);

            return resPath;
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            // Logs and returns without pushing if no layer was created.
            if (m_layerArray == null || m_layerArray.Length < 1)
            {
                Debug.LogError("MenuPanelUITask error: m_layerArray == null || m_layerArray.Length < 1");
                return;
            }

            // Pushes only when the layer is not already in the stack, so repeated resumes do not
            // push it twice.
            if (m_layerArray[0].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[0]);
            }
        }

        protected override void UpdateDataCache()
        {        
                        // The intent is assumed to be a UIIntentCustom; StartByParent and
                        // ShowMenuPanelImpl both supply one.
                        var uiIntentCustom = m_currIntent as UIIntentCustom;
                        var isImmediately = uiIntentCustom.GetStructParam<bool>(ParamKey_IsImmediate);
                        // Copies the intent flag into the pipeline mask, where UpdateView reads it
                        // for this pipeline only.
                        if (isImmediately)
                        {
                            EnablePipelineStateMask(PipeLineStateMaskType.IsImmediate);
                        }
            
                        // Reset so that later pipelines animate unless ShowMenuPanelImpl sets the
                        // flag again.
                        uiIntentCustom.SetParam(ParamKey_IsImmediate, false);

        }

        protected override void OnLoadAllResCompleted()
        {
            base.OnLoadAllResCompleted();
            // Set after the base has handled the loaded resources, so IsAllResLoadCompleted
            // reports true only once loading has finished.
            m_isAllResLoadCompleted = true;
        }

        protected override void UpdateView()
        {
            // Applies the position cached by SetPosition, including one set before the controller
            // existed.
            m_mainCtrl.SetPosition(m_cachedPosition);
            if (m_currMode == Mode_WithMotherShip)
            {
                m_mainCtrl.SetUIMode(MenuPanelUIController.MenuPanelUIMode.WithMotherShip);
            }
            else
            {
                m_mainCtrl.SetUIMode(MenuPanelUIController.MenuPanelUIMode.WithoutMotherShip);
            }

            // Without forceInit this only refreshes on init or resume pipelines.
            UpdateFunctionOpenStateInview();

            m_mainCtrl.UpdatePlayerInfo(PlayerCtx, m_dynamicResCacheDict);

            UpdateUIDetailState();

            // On the init pipeline the panel gets no show process, and PostUpdateView pauses the
            // task right after.
            m_isPauseOnPostUpdateView = m_currPipeLineCtx.m_isInitPipeLine;
            if (!m_currPipeLineCtx.m_isInitPipeLine)
            {
                // A resume pipeline plays the show process. It is instant when UpdateDataCache set
                // the IsImmediate mask from the intent, and animated otherwise.
                if (m_currPipeLineCtx.m_isTaskResume)
                {
                    var isImmediate = IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsImmediate);

                    var process = m_mainCtrl.GetPanelShowOrHideProcess(true, isImmediate);
                    PlayUIProcess(process);
                }

                // Station height 418 when the station context reports the player is in a space
                // station, else 456.
                SetIsInStationMode(PlayerCtx.GetLBStationContext().IsInSpaceStation());
            }
        }

        /// <summary>
        /// Runs while m_currPipeLineCtx is still set. Unlock effects are replayed only after
        /// non-init pipelines, because the init pipeline leaves the panel paused.
        /// </summary>
        protected override  void PostUpdateViewBeforeClearContext()
        {
            base.PostUpdateViewBeforeClearContext();
            if (m_currPipeLineCtx.m_isInitPipeLine == false)
            {
                PlayFuctionOpenState();
            }
        }

        protected override void PostUpdateView()
        {
            // Skips base PostUpdateView and pauses after the init pipeline, keeping a freshly
            // started task hidden until ShowMenuPanel resumes it.
            if (m_isPauseOnPostUpdateView)
            {
                Pause();
                return;
            }

            base.PostUpdateView();
        }

        /// <summary>
        /// Both team notifications share one handler. Each += here has a matching -= in
        /// UnRegisterEvents.
        /// </summary>
        private void RegisterEvents()
        {
            PlayerCtx.EventOnTeamMemberLeaveNtf += OnTeamMemberChange;
            PlayerCtx.EventOnTeamMemberAddNtf += OnTeamMemberChange;
            PlayerCtx.EventOnMailNewArrivalNtf += OnNewMailArricedNtf;
            PlayerCtx.EventOnPlayerCurrencyInfoNtf += OnCurrencyInfoNtf;
        }

        private void UnRegisterEvents()
        {
            PlayerCtx.EventOnTeamMemberLeaveNtf -= OnTeamMemberChange;
            PlayerCtx.EventOnTeamMemberAddNtf -= OnTeamMemberChange;
            PlayerCtx.EventOnMailNewArrivalNtf -= OnNewMailArricedNtf;
            PlayerCtx.EventOnPlayerCurrencyInfoNtf -= OnCurrencyInfoNtf;
        }

        /// <summary>
        /// Recounts mail before raising the event, so listeners see the new count in
        /// IsMenuPanelShowRedPoint.
        /// </summary>
        private void OnNewMailArricedNtf(MailNewArrivalNtf ntf)
        {
            UpdateMailButtonUI();

            if (EventOnRedPointStateChange != null)
            {
                EventOnRedPointStateChange();
            }
        }

        /// <summary>
        /// Only refreshes the team badge from PlayerCtx; the user id and name are not read.
        /// </summary>
        private void OnTeamMemberChange(string gameUserId, string userNam)
        {
            UpdateTeamUI();

            if (EventOnRedPointStateChange != null)
            {
                EventOnRedPointStateChange();
            }
        }

        /// <summary>
        /// Looks the task up by name. If none exists, it starts one in WithoutMotherShip mode. When
        /// that first pipeline ends, the task is looked up again and ShowMenuPanelImpl runs a
        /// second pipeline, which plays the show process. The start result res is not checked.
        /// </summary>
        private static void ShowMenuPanel(bool isImmediate, Action<bool> onEnd)
        {
            var task =
                UIManager.Instance.FindUITaskWithName(TaskName, true) as MenuPanelUITask;
            if (task == null)
            {
                MenuPanelUITask.StartByParent(Mode_WithoutMotherShip, (bool res) =>
                {
                    var newTask = UIManager.Instance.FindUITaskWithName(TaskName, true) as MenuPanelUITask;
                    newTask.ShowMenuPanelImpl(isImmediate, onEnd);
                });
            }
            else
            {
                task.ShowMenuPanelImpl(isImmediate, onEnd);
            }
        }

        private static void HideMenuPanel(bool isImmediate, Action<bool> onEnd)
        {
            var task =
                UIManager.Instance.FindUITaskWithName(TaskName, true) as MenuPanelUITask;
            // A missing or non-running task counts as already hidden, so onEnd gets true at once.
            if (task == null || task.State != ZendaNex.Runtime.TaskNs.Task.TaskState.Running)
            {
                if (onEnd != null)
                {
                    onEnd(true);
                }
            }
            else
            {
                task.HideMenuPanelImpl(isImmediate, onEnd);
            }
        }

        /// <summary>
        /// True only when the character and the mother ship share both solar system id and space
        /// station id. Example: same solar system but stations 5 and 7 gives false.
        /// </summary>
        protected static bool IsWithMotherShipInSameStation()
        {
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var characterLb = pc.GetLBCharacter();
            var motherShipLb = pc.GetLBMotherShipBasic();
            if (characterLb.GetSolarSystemId() != motherShipLb.GetSolarSystemId())
            {
                return false;
            }

            if (characterLb.GetSpaceStationId() != motherShipLb.GetSpaceStationId())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Asks the current pipeline context whether the enum's int value was added by
        /// EnablePipelineStateMask.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            int stateVal = (int) state;

            return m_currPipeLineCtx.IsNeedUpdate(stateVal);
        }

        /// <summary>
        /// Adds the enum's int value to the current pipeline context's update mask, for
        /// IsPipelineStateMaskNeedUpdate to read later in the same pipeline.
        /// </summary>
        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            int stateVal = (int) state;
            m_currPipeLineCtx.AddUpdateMask(stateVal);
        }

        /// <summary>
        /// Counts mail that is both unread and displayable at the current server time. The casts
        /// assume the client-side mail types.
        /// </summary>
        private int GetUnReadMailCount(LogicBlockMailBase mailInfo)
        {
            List<Func<LBStoredMail, bool>> mailFilterArray = new List<Func<LBStoredMail, bool>>();
            mailFilterArray.Add(
                (LBStoredMail lbStoredMail) =>
                    !((LBStoredMailClient) lbStoredMail).IsReaded() &&
                    lbStoredMail.IsDisplay(PlayerCtx.GetCurrServerTime()));
            return ((LogicBlockMailClient) mailInfo).GetFilteredMailList(mailFilterArray).Count;
        }

        /// <summary>
        /// Mail and action plan steps refresh the cached fields that IsMenuPanelShowRedPoint reads.
        /// Team, character and guild push their state straight to the controller.
        /// </summary>
        public void UpdateUIDetailState()
        {
            UpdateMailButtonUI();
            UpdateTeamUI();
            UpdateActionPlanButtonUI();
            UpdateCharacterInfo();
            UpdateGuildRedPoint();
        }

        private void UpdateActionPlanButtonUI()
        {
            if (m_mainCtrl != null)
            {
                bool showRedPoint;
                bool showRedCount;
                // The helper returns the count and fills both flags, which the public overload
                // forwards.
                var count = QuestUIHelper.ShowStoryAndQuestConerTip(out showRedPoint, out showRedCount);
                UpdateActionPlanButtonUI(showRedPoint, showRedCount, count);
            }
        }

        private void UpdateMailButtonUI()
        {
            // Recounts mail and pushes the count to the controller.
            ResetMailCount();
        }

        private void UpdateTeamUI()
        {
            // Mirrors the team badge flag held in the player context; OnTeamButtonClick clears it.
            m_mainCtrl.SetTeamRedPoint(PlayerCtx.m_showTeamRedPoint);
        }

        /// <summary>
        /// Stores the immediate flag in the current intent, then starts the task again with that
        /// same intent. UpdateDataCache then turns the flag into a mask for UpdateView.
        /// </summary>
        protected void ShowMenuPanelImpl(bool isImmediate, Action<bool> onEnd)
        {
            var uiIntentCustom = m_currIntent as UIIntentCustom;
            uiIntentCustom.SetParam(ParamKey_IsImmediate, isImmediate);

            UIManager.Instance.StartUITask(uiIntentCustom, false, false, null, onEnd);
        }

        protected void HideMenuPanelImpl(bool isImmediate, Action<bool> onEnd)
        {
            // Gets the hide process from the controller, instant or animated.
            var process = m_mainCtrl.GetPanelShowOrHideProcess(false, isImmediate);
            PlayUIProcess(
                process,
                true,
                (UIProcess finishedProcess, bool res) =>
                {
                    // Pauses only after the hide process finishes, then reports its result to
                    // onEnd.
                    Pause();

                    if (onEnd != null)
                    {
                        onEnd(res);
                    }
                });
        }

        private void OnCurrencyInfoNtf(PlayerCurrencyInfoNtf currency)
        {
            // Refreshes currency only while the panel is in its open state; otherwise UpdateView
            // or SetVisible refresh it later.
            if (CurrMenuIsShowState)
            {
                m_mainCtrl.UpdatePlayerInfo(PlayerCtx, m_dynamicResCacheDict);
            }
        }

        /// <summary>
        /// Logs the click, ignores it while UI input is disabled, and raises the matching event;
        /// the handlers below follow the same pattern.
        /// </summary>
        private void OnChatButtonClick(UIControllerBase controllerBase)
        {
            Debug.Log("OnChatButtonClick");
            if (IsUIInputEnable == false)
            {
                return;
            }

            if (EventOnChatButtonClick != null)
            {
                EventOnChatButtonClick();
            }
        }

        private void OnCommanderBagButtonClick(UIControllerBase controllerBase)
        {
            Debug.Log("OnCommanderBagButtonClick");
            if (IsUIInputEnable == false)
            {
                return;
            }

            if (EventOnCommanderBagButtonClick != null)
            {
                EventOnCommanderBagButtonClick();
            }
        }

        private void OnWareHouseButtonClick(UIControllerBase controllerBase)
        {
            Debug.Log("OnWareHouseButtonClick");
            if (IsUIInputEnable == false)
            {
                return;
            }

            if (EventOnWareHouseButtonClick != null)
            {
                EventOnWareHouseButtonClick();
            }
        }

        private void OnStarMapButtonClick(UIControllerBase controllerBase)
        {
            Debug.Log("OnStarMapButtonClick");
            if (IsUIInputEnable == false)
            {
                return;
            }

            if (EventOnStarMapButtonClick != null)
            {
                EventOnStarMapButtonClick();
            }
        }

        private void OnTeamButtonClick(UIControllerBase controllerBase)
        {
            Debug.Log("OnTeamButtonClick");
            if (IsUIInputEnable == false)
            {
                return;
            }

            // Clears the flag in the player context as well as on the button, so the team badge
            // stops counting toward the menu red point.
            PlayerCtx.m_showTeamRedPoint = false;
            m_mainCtrl.SetTeamRedPoint(false);

            if (EventOnTeamButtonClick != null)
                EventOnTeamButtonClick();
        }

        private void OnActivityButtonClick(UIControllerBase controllerBase)
        {
            Debug.Log("OnActivityButtonClick");
            if (IsUIInputEnable == false)
            {
                return;
            }

            if (EventOnActivityButtonClick != null)
                EventOnActivityButtonClick();
        }

        private void OnGuildButtonClick(UIControllerBase controllerBase)
        {
            Debug.Log("OnGuildButtonClick");
            if (IsUIInputEnable == false)
            {
                return;
            }

            if (EventOnGuildButtonClick != null)
                EventOnGuildButtonClick();
        }

        private void OnSettingButtonClick(UIControllerBase controllerBase)
        {
            Debug.Log("OnSettingButtonClick");
            if (IsUIInputEnable == false)
            {
                return;
            }

            if (EventOnSettingButtonClick != null)
                EventOnSettingButtonClick();
        }

        private void OnTradeButtonClick(UIControllerBase controllerBase)
        {
            Debug.Log("OnTradeButtonClick");
            if (IsUIInputEnable == false)
            {
                return;
            }

            if (EventOnTradeButtonClick != null)
                EventOnTradeButtonClick();
        }

        private void OnRelationButtonClick(UIControllerBase controllerBase)
        {
            // Raises EventOnRelationButtonClick after logging; there is no input check before it.
            Debug.Log("OnRelationButtonClick");

            if (EventOnRelationButtonClick != null)
                EventOnRelationButtonClick();
        }

        private void OnCharacterButtonClick(UIControllerBase controllerBase)
        {
            if (IsUIInputEnable == false)
            {
                return;
            }

            if (EventOnCharacterButtonClick != null)
            {
                EventOnCharacterButtonClick();
            }
        }

        private void OnMailButtonClick(UIControllerBase obj)
        {
            // Raises EventOnMailButtonClick for any click, with no input check or log.
            if (EventOnMailButtonClick != null)
            {
                EventOnMailButtonClick();
            }
        }

        public void SetIsInStationMode(bool isInStation)
        {
            // Keeps the current width and changes only the height: 418 in a station, 456
            // otherwise.
            m_mainCtrl.m_functionButtonViewTransform.sizeDelta = new Vector2(
                m_mainCtrl.m_functionButtonViewTransform.sizeDelta.x,
                isInStation ? MenuHeightStationMode : MenuHeightSpaceMode);
        }

        private void OnGameFunctionOpen(SystemFuncType systemFun)
        {
            // Reacts only while the task is running and the panel is in its open state.
            if (State != ZendaNex.Runtime.TaskNs.Task.TaskState.Running || !CurrMenuIsShowState)
                return;

            // A panel hidden through SetVisible has alpha 0, so no effect plays; a missing canvas
            // group does not block it.
            if (m_menuPanelCanvasGroup != null && m_menuPanelCanvasGroup.alpha < 1.0f)
                return;

            switch (systemFun)
            {
                // Only Team, Mail, StarMap and ActionPlan replay the effects, and the replay
                // covers the whole registered list; any other type falls to default and does
                // nothing.
                case SystemFuncType.SystemFuncType_Team:
                case SystemFuncType.SystemFuncType_Mail:
                case SystemFuncType.SystemFuncType_StarMap:
                case SystemFuncType.SystemFuncType_ActionPlan:
                    PlayFuctionOpenState();
                    break;
                default:
                    break;
            }

        }

        private void ResetMailCount()
        {
            // Recounts from the player's mail block, then shows the new count on the mail button.
            m_mailCount = GetUnReadMailCount(PlayerCtx.GetLBMail());

            m_mainCtrl.UpdateMailNoticeInfo(m_mailCount);
        }

        private void SetActionPlanRedPoint(bool showRedPoint)
        {
            m_actionPlanRedPoint = showRedPoint;
        }

        /// <summary>
        /// The point is dirty with no pipeline context, on init or on resume. Otherwise it is
        /// rechecked only while not shown, and only if the panel is open or nothing else shows a
        /// badge. Example: panel closed with 3 mails and Mail open keeps the cached value.
        /// </summary>
        private void ResetCharacterRedPoint()
        {
            var showPointDirty = m_currPipeLineCtx == null ||
                                  m_currPipeLineCtx.m_isInitPipeLine ||
                                  m_currPipeLineCtx.m_isTaskResume;

            if (!showPointDirty)
            {
                if (CurrMenuIsShowState || !IsMenuPanelShowRedPointWithOutCharacterPoint())
                {
                    showPointDirty = !m_showCharacterRedPoint;
                }
            }

            if (showPointDirty)
            {
                // Recomputes the point, caches it for IsMenuPanelShowRedPoint, and shows it on the
                // controller.
                m_showCharacterRedPoint = CharacterRedPointHelpher.ShowCharacterRedPoint();
                m_mainCtrl.SetCharacterPoint(m_showCharacterRedPoint);
            }
        }

        public void UpdateGuildRedPoint()
        {
            // Reads guild visibility from the player's red point block each time; nothing is
            // cached.
            m_mainCtrl.SetGuildRedPoint(IsGuildButtonRedPointShown());
        }

        /// <summary>
        /// Any other badge or the cached character point makes the menu show a red point.
        /// </summary>
        public bool IsMenuPanelShowRedPoint()
        {
            if (IsMenuPanelShowRedPointWithOutCharacterPoint())
            {
                return true;
            }

            if (m_showCharacterRedPoint)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Team counts only with its function open, and mail only when the count is above zero and
        /// Mail is open. Guild is read live; the action plan uses its cached flag. Example: 2 mails
        /// with Mail closed do not count.
        /// </summary>
        private bool IsMenuPanelShowRedPointWithOutCharacterPoint()
        {
            if (PlayerCtx.m_showTeamRedPoint && PlayerCtx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_Team))
            {
                return true;
            }

            if (m_mailCount > 0 && PlayerCtx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_Mail))
            {
                return true;
            }

            if (IsGuildButtonRedPointShown())
                return true;

            if (m_actionPlanRedPoint)
            {
                return true;
            }

            return false;
        }

        private bool IsGuildButtonRedPointShown()
        {
            return PlayerCtx.GetLBRedPoint().IsRedPointVisibleForGuild();
        }

        private ProjectXPlayerContext PlayerCtx
        {
            // Read from the game manager on every access; the as-cast gives null if the context is
            // of another type.
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }

        public bool IsAllResLoadCompleted
        {
            get { return m_isAllResLoadCompleted; }
        }

        /// <summary>
        /// True only when the controller exists, its state controller has a current state, and that
        /// state is named "PanelOpen".
        /// </summary>
        public bool CurrMenuIsShowState
        {
            get
            {
                if (m_mainCtrl == null)
                {
                    return false;
                }

                if (m_mainCtrl.MenuStateCtrl.GetCurrentUIState() == null)
                {
                    return false;
                }

                return m_mainCtrl.MenuStateCtrl.GetCurrentUIState().StateName == "PanelOpen";
            }
        }

        /// <summary>
        /// Hands the base the layer list it loads.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        /// <summary>
        /// Hands the base the controller list it creates in InitAllUIControllers.
        /// </summary>
        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }


        private void PlayFuctionOpenState()
        {
            // Hands this task and every registered entry to FunctionOpenStateUtil to play the
            // unlock effects.
            FunctionOpenStateUtil.PlayFunctionOpenEffect(this, m_functionOpenStateDisplayInfos);
        }

        private void UpdateFunctionOpenStateInview(bool forceInit = false)
        {
            // With forceInit true the pipeline context is not read, so SetVisible can call it
            // whatever that context holds.
            if (forceInit || m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                FunctionOpenStateUtil.UpdateFunctionOpenStateInview(m_functionOpenStateDisplayInfos);
            }
        }

        /// <summary>
        /// Each entry pairs a function type with the callbacks that show its button and play its
        /// unlock.
        /// </summary>
        protected List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo> m_functionOpenStateDisplayInfos;
        /// <summary>
        /// Passed as the layer name to the lock UI task by every unlock callback.
        /// </summary>
        private const string LayerName = "MenuPanel";

        /// <summary>
        /// Registers six entries; ActionPlan is wired to the activity button callbacks. Each call
        /// appends entries without checking.
        /// </summary>
        protected void InitFunctionOpenStateDisplayInfos()
        {
            m_functionOpenStateDisplayInfos.Add(
                new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo()
                {
                    m_funcType = SystemFuncType.SystemFuncType_StarMap,
                    m_enableAction = EnableSystemFuncType_StarMap,
                    m_unLockAction = UnLockSystemFuncType_StarMap
                });
            m_functionOpenStateDisplayInfos.Add(
                new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo()
                {
                    m_funcType = SystemFuncType.SystemFuncType_ActionPlan,
                    m_enableAction = EnableSystemFuncType_Activity,
                    m_unLockAction = UnLockSystemFuncType_Activity,
                });
            m_functionOpenStateDisplayInfos.Add(
                new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo()
                {
                    m_funcType = SystemFuncType.SystemFuncType_Mail,
                    m_enableAction = EnableSystemFuncType_Mail,
                    m_unLockAction = UnLockSystemFuncType_Mail
                });
            m_functionOpenStateDisplayInfos.Add(
                new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo()
                {
                    m_funcType = SystemFuncType.SystemFuncType_Team,
                    m_enableAction = EnableSystemFuncType_Team,
                    m_unLockAction = UnLockSystemFuncType_Team,
                });
            m_functionOpenStateDisplayInfos.Add(
                new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo()
                {
                    m_funcType = SystemFuncType.SystemFuncType_Guild,
                    m_enableAction = EnableSystemFuncType_Guild,
                    m_unLockAction = UnLockSystemFuncType_Guild
                });
            m_functionOpenStateDisplayInfos.Add(
                new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo()
                {
                    m_funcType = SystemFuncType.SystemFuncType_Trade,
                    m_enableAction = EnableSystemFuncType_Trade,
                    m_unLockAction = UnLockSystemFuncType_Trade,
                });
        }

        /// <summary>
        /// Function name handed to the lock UI task for the activity button.
        /// </summary>
        private const string ActicityFunName = "Acticity";

        /// <summary>
        /// Shows or hides the activity button as its function opens or closes.
        /// </summary>
        private void EnableSystemFuncType_Activity(bool enable)
        {
            m_mainCtrl.ActivityButton.gameObject.SetActive(enable);
        }

        /// <summary>
        /// With no controller, onEnd runs at once so the caller's chain continues. Otherwise the
        /// button is activated and, after one tick, the lock task plays the activation effect on
        /// it, passing onEnd along. The lambda reads m_mainCtrl when it runs, not now.
        /// </summary>
        private void UnLockSystemFuncType_Activity(Action onEnd = null)
        {
            if (m_mainCtrl == null)
            {
                if (onEnd != null)
                    onEnd();
                return;
            }
            m_mainCtrl.ActivityButton.gameObject.SetActive(true);
            ExecAfterTicks(() => GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                GameFunctionLockEffectType.ActivateActivationChild, this,
                LayerName,
                new List<string> { ActicityFunName },
                new List<RectTransform> { m_mainCtrl.ActivityButton.transform as RectTransform },
                new List<RectTransform> { m_mainCtrl.ActivityButton.transform as RectTransform },
                false, onEnd), 1);
        }

        /// <summary>
        /// Function name handed to the lock UI task for the commander packet button.
        /// </summary>
        private const string CommaderFunName = "Commader";

        private void EnableSystemFuncType_CommanderPackage(bool enable)
        {
            m_mainCtrl.CommanderPacketButton.gameObject.SetActive(enable);
        }

        /// <summary>
        /// Same pattern as the activity unlock, for the commander packet button.
        /// </summary>
        private void UnLockSystemFuncType_CommanderPackage(Action onEnd = null)
        {
            if (m_mainCtrl == null)
            {
                if (onEnd != null)
                    onEnd();
                return;
            }
            m_mainCtrl.CommanderPacketButton.gameObject.SetActive(true);
            ExecAfterTicks(() => GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                GameFunctionLockEffectType.ActivateActivationChild, this,
                LayerName,
                new List<string> { CommaderFunName },
                new List<RectTransform> { m_mainCtrl.CommanderPacketButton.transform as RectTransform },
                new List<RectTransform> { m_mainCtrl.CommanderPacketButton.transform as RectTransform },
                false, onEnd), 1);
        }

        /// <summary>
        /// Function name handed to the lock UI task for the star map button.
        /// </summary>
        private const string StarMapFunName = "StarMap";

        private void EnableSystemFuncType_StarMap(bool enable)
        {
            m_mainCtrl.StarMapButton.gameObject.SetActive(enable);
        }

        /// <summary>
        /// Same pattern as the activity unlock, for the star map button.
        /// </summary>
        private void UnLockSystemFuncType_StarMap(Action onEnd = null)
        {
            if (m_mainCtrl == null)
            {
                if (onEnd != null)
                    onEnd();
                return;
            }
            m_mainCtrl.StarMapButton.gameObject.SetActive(true);
            ExecAfterTicks(() => GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                GameFunctionLockEffectType.ActivateActivationChild, this,
                LayerName,
                new List<string> { StarMapFunName },
                new List<RectTransform> { m_mainCtrl.StarMapButton.transform as RectTransform },
                new List<RectTransform> { m_mainCtrl.StarMapButton.transform as RectTransform },
                false, onEnd), 1);
        }

        /// <summary>
        /// Function name handed to the lock UI task for the mail button.
        /// </summary>
        private const string MailFunName = "Mail";

        private void EnableSystemFuncType_Mail(bool enable)
        {
            m_mainCtrl.MailButton.gameObject.SetActive(enable);
        }

        /// <summary>
        /// Same pattern as the activity unlock, for the mail button.
        /// </summary>
        private void UnLockSystemFuncType_Mail(Action onEnd = null)
        {
            if (m_mainCtrl == null)
            {
                if (onEnd != null)
                    onEnd();
                return;
            }
            m_mainCtrl.MailButton.gameObject.SetActive(true);
            ExecAfterTicks(() => GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                GameFunctionLockEffectType.ActivateActivationChild, this,
                LayerName,
                new List<string> { MailFunName },
                new List<RectTransform> { m_mainCtrl.MailButton.transform as RectTransform },
                new List<RectTransform> { m_mainCtrl.MailButton.transform as RectTransform },
                false, onEnd), 1);
        }

        /// <summary>
        /// Function name handed to the lock UI task for the team button.
        /// </summary>
        private const string TeamFunName = "Team";

        private void EnableSystemFuncType_Team(bool enable)
        {
            m_mainCtrl.TeamButton.gameObject.SetActive(enable);
        }

        /// <summary>
        /// Same pattern as the activity unlock, for the team button.
        /// </summary>
        private void UnLockSystemFuncType_Team(Action onEnd = null)
        {
            if (m_mainCtrl == null)
            {
                if (onEnd != null)
                    onEnd();
                return;
            }
            m_mainCtrl.TeamButton.gameObject.SetActive(true);
            ExecAfterTicks(() => GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                GameFunctionLockEffectType.ActivateActivationChild, this,
                LayerName,
                new List<string> { TeamFunName },
                new List<RectTransform> { m_mainCtrl.TeamButton.transform as RectTransform },
                new List<RectTransform> { m_mainCtrl.TeamButton.transform as RectTransform },
                false, onEnd), 1);
        }

        /// <summary>
        /// Function name handed to the lock UI task for the guild button.
        /// </summary>
        private const string GuildFunName = "Guild";

        private void EnableSystemFuncType_Guild(bool enable)
        {
            m_mainCtrl.GuildButton.gameObject.SetActive(enable);
        }

        /// <summary>
        /// Same pattern as the activity unlock, for the guild button.
        /// </summary>
        private void UnLockSystemFuncType_Guild(Action onEnd = null)
        {
            if (m_mainCtrl == null)
            {
                if (onEnd != null)
                    onEnd();
                return;
            }
            m_mainCtrl.GuildButton.gameObject.SetActive(true);
            ExecAfterTicks(() => GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                GameFunctionLockEffectType.ActivateActivationChild, this,
                LayerName,
                new List<string> { GuildFunName },
                new List<RectTransform> { m_mainCtrl.GuildButton.transform as RectTransform },
                new List<RectTransform> { m_mainCtrl.GuildButton.transform as RectTransform },
                false, onEnd), 1);
        }

        /// <summary>
        /// Function name handed to the lock UI task for the trade button.
        /// </summary>
        private const string TradeFunName = "Trade";

        private void EnableSystemFuncType_Trade(bool enable)
        {
            m_mainCtrl.TradeButton.gameObject.SetActive(enable);
        }

        /// <summary>
        /// Same pattern as the activity unlock, for the trade button; here onEnd has no default
        /// value.
        /// </summary>
        private void UnLockSystemFuncType_Trade(Action onEnd)
        {
            if (m_mainCtrl == null)
            {
                if (onEnd != null)
                    onEnd();
                return;
            }
            m_mainCtrl.TradeButton.gameObject.SetActive(true);
            ExecAfterTicks(() => GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                GameFunctionLockEffectType.ActivateActivationChild, this,
                LayerName,
                new List<string> { TradeFunName },
                new List<RectTransform> { m_mainCtrl.TradeButton.transform as RectTransform },
                new List<RectTransform> { m_mainCtrl.TradeButton.transform as RectTransform },
                false, onEnd), 1);
        }
    }
}
