/*
 * Runs a tabbed action-plan screen that owns five child UI tasks (quest list, activity, story,
 * branch story and faction credit) and shows one of them at a time over a shared background layer.
 * Static starters put the chosen tab, any quest selection and a background manager into a
 * returnable intent. InitDataFromIntent reads those values and clears the one-shot ones, and it
 * saves the chosen tab in client custom data so a later open can fall back to it. OnStart starts
 * all five children, and the screen counts as loaded only after every child has reported its load
 * end. A tab change sets a pipeline mask and reruns the update pipeline, where UpdateView builds
 * UI processes that hide the other panels and show the current one. Child-task events come back
 * here to pause the screen, switch tabs or tasks, accept quests and launch strikes, and
 * OnStrikeEnd then returns to the solar-system UI or resumes the screen.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Implements the strike-source interface, so strike helpers can pause this screen before
    /// entering a station or choosing a ship and can report back through OnStrikeEnd.
    /// </summary>
    public class ActionPlanManagerUITask : UITaskBase, CommonStrikeUtil.IStrikeSrcUITask
    {
        /// <summary>
        /// Intent parameter keys. SelectType is also the key under which the last chosen tab is
        /// stored in client custom data.
        /// </summary>
        public const string ParamsKeySelectType = "SelectType";
        public const string ParamsKeyQuestInstanceId = "QuestInstanceId";
        public const string ParamsKeyUnaccptQuest = "UnaccptQuest";
        /// <summary>
        /// Read in InitDataFromIntent and written back as false there, so the repeatable-guide
        /// request reaches the quest panel for one show only.
        /// </summary>
        public const string ParamKeyReapeatbleUserGuideForScienceExplore = "ScienceExploreReapeatbleUserGuide";
        public const string ParamsKeyBranchStoryId = "BranchStoryId";
        public const int m_isToggleClickMask = 0;
        
        /// <summary>
        /// Values of this enum are cast to int and passed to the pipeline context as update masks.
        /// TabChanged marks a pipeline run that was started by a tab switch.
        /// </summary>
        public enum PipeLineMaskType
        {
            TabChanged
        }

        /// <summary>
        /// Looked up through the player context on every access instead of being cached, so it
        /// always follows the context GameManager currently holds.
        /// </summary>
        private LogicBlockQuestClient m_lbQuest
        {
            get { return PlayerCtx.GetLBQuest(); }
        }

        /// <summary>
        /// An as-cast, so it yields null when the current player context is not of this type.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// The tab currently shown. It starts as Story, and InitDataFromIntent can replace it with
        /// the intent value or the saved value before the first UpdateView.
        /// </summary>
        public ActionPlanTabType m_currTabType = ActionPlanTabType.Story;

        /// <summary>
        /// Child tasks created in OnStart. This task pauses, stops, positions and layers them, and
        /// subscribes to their events.
        /// </summary>
        public QuestListUITask m_questListUITask;
        public ActivityInfoUITask m_exploreUITask;
        public StoryUITask m_storyUITask;
        public BranchStoryUITask m_branchStoryUITask;
        public FactionCreditUITask m_factionCreditUITask;
        /// <summary>
        /// Taken from m_uiCtrlArray in InitAllUIControllers and null until then. UpdateView and the
        /// corner-tip handlers dereference it.
        /// </summary>
        public ActionPlanManagerUIController m_mainCtrl;

        /// <summary>
        /// Set just before a strike that follows accepting a quest. OnStrikeEnd resumes this task
        /// after a failed strike only when this is true, and OnPause clears it.
        /// </summary>
        private bool m_neeRresumeWhenStrikeFailed = false;

        /// <summary>
        /// One-shot selection handed to the quest panel on the next UpdateView, where 0 means no
        /// selection. ClearContextOnUpdateViewEnd resets it together with the next two fields.
        /// </summary>
        private int m_selectAcceptQuestInstanceId = 0;

        private object m_selectUnAcceptQuest;
        private int m_selectBranchStoryId=0;
        /// <summary>
        /// Passed to the quest panel when it is shown, and reset to false by the show executor
        /// straight after.
        /// </summary>
        private bool m_isRepeatbleUserGuide = false;
        /// <summary>
        /// Load-end flags, one per child task. Each is set by its own callback and never cleared by
        /// this class, so once the first load finishes they all stay true.
        /// </summary>
        private bool m_isQuestPanelResLoadEnd = false;
        private bool m_isActivityResLoadEnd = false;
        private bool m_isStoryResLoadEnd = false;
        private bool m_isFactionCreditResLoadEnd = false;
        private bool m_isBranchStoryResLoadEnd=false;
        

        /// <summary>
        /// The single background layer. The controller below attaches to it by the same layer name.
        /// </summary>
        private LayerDesc[] m_layerDescArray = new LayerDesc[1]
        {
            new LayerDesc()
            {
                m_layerName = "ActionPlanBgUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Activity/QuestListAndActivityBgUIPrefab.prefab",
                m_isUILayer = true,
            }
        };

        /// <summary>
        /// The controller attaches at the layer root and is created from its type name string.
        /// InitAllUIControllers takes it as element 0.
        /// </summary>
        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[1]
        {
            new UIControllerDesc()
            {
                m_attachLayerName = "ActionPlanBgUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ActionPlanManagerUIController"),
                m_ctrlName = "AllowInShipGroupUIController",
            }
        };

        /// <summary>
        /// Optional and supplied through the intent. It is forwarded to the child tasks and the
        /// strike helpers, and it is told when this task is re-entered.
        /// </summary>
        private IUIBackgroundManager m_backgroundManager;
        public const string ParamKey_BackgroundManager = "BackgroundManager";

        public ActionPlanManagerUITask(string name) : base(name)
        {
        }

        /// <summary>
        /// Target name for every intent built here, and the key passed to the background manager on
        /// resume.
        /// </summary>
        public const string TaskName = "ActionPlanManagerUITask";
        /// <summary>
        /// Layer and feature names given to the function unlock effects on the tab buttons.
        /// </summary>
        private const string LockLayerName = "ActionPlan";
        private const string ExploreName = "Explore";
        private const string FactionCreditName = "FactionCredit";
        private const string BranchStoryName = "BranchStory";
        /// <summary>
        /// Lists which system functions get an unlock effect on this screen. It is filled in
        /// InitlizeBeforeManagerStartIt and read by FunctionOpenStateUtil in UpdateView and
        /// PostUpdateViewBeforeClearContext.
        /// </summary>
        protected List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo> m_functionOpenStateDisplayInfos =
            new List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo>();

        /// <summary>
        /// Opens the screen on a tab that CheckCanOpen accepts. If the requested tab cannot open,
        /// the order is: the saved last tab if it can open, else Story, else Explore, else Quest,
        /// which CheckCanOpen always accepts. Example: called with the default Invalid while the
        /// saved value is FactionCredit and that function is open, the screen opens on
        /// FactionCredit. With no saved value, no current chapter goal quest and the activity
        /// function open, it opens on Explore.
        /// </summary>
        public static ActionPlanManagerUITask StartActionPlanUITask(
            UIIntent returnToIntent,
            ActionPlanTabType tabType = ActionPlanTabType.Invalid,
            Action<bool> onEnd = null, IUIBackgroundManager backgroundManager = null)
        {
            UIIntentReturnable uiIntent = new UIIntentReturnable(returnToIntent, TaskName);
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (!CheckCanOpen(tabType))
            {
                long lastTabTypeL;
                // The saved value is stored as a long and is cast to the enum before it is
                // checked.
                if (ctx.GetLBClientCustomData().TryGetActionPlanData(ParamsKeySelectType, out lastTabTypeL)
                    && CheckCanOpen((ActionPlanTabType) lastTabTypeL))
                {
                    tabType = (ActionPlanTabType) lastTabTypeL;
                }
                else if (tabType != ActionPlanTabType.Story && CheckCanOpen(ActionPlanTabType.Story))
                {
                    tabType = ActionPlanTabType.Story;
                }
                else if (tabType != ActionPlanTabType.Explore && CheckCanOpen(ActionPlanTabType.Explore))
                {
                    tabType = ActionPlanTabType.Explore;
                }
                else
                {
                    tabType = ActionPlanTabType.Quest;
                }
            }
                       
            // The tab goes into the intent as a boxed enum. InitDataFromIntent unboxes it with an
            // enum cast, so it must stay that type.
            uiIntent.SetParam(ParamsKeySelectType, tabType);
            uiIntent.SetParam(ParamKey_BackgroundManager, backgroundManager);
            // Starts the task through the UI manager and casts the result. The as-cast gives null
            // if the manager returns nothing or another task type.
            return UIManager.Instance.StartUITask(uiIntent, true, false, null, onEnd) as ActionPlanManagerUITask;
        }

        /// <summary>
        /// Invalid never opens. Story needs a current chapter goal quest, and Explore,
        /// FactionCredit and BranchStory need their system function open. Every other value, Quest
        /// included, returns true.
        /// </summary>
        private static bool CheckCanOpen(ActionPlanTabType tabType)
        {
            var ctx = (ProjectXPlayerContext) GameManager.Instance.PlayerContext;

            switch (tabType)
            {
                case ActionPlanTabType.Invalid:
                    return false;
                case ActionPlanTabType.Story:
                    return ctx.GetLBQuest().GetCurrChapterGoalQuest() != null;
                case ActionPlanTabType.Explore:
                    return ctx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_Activity);
                case ActionPlanTabType.FactionCredit:
                    return ctx.GetLBFunctionOpenState()
                        .IsFunctionOpen(SystemFuncType.SystemFuncType_FactionCredit);
                case ActionPlanTabType.BranchStory:
                    return ctx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_BranchStory);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Opens on the Quest tab with an accepted quest preselected by instance id. The id is
        /// boxed as int, so InitDataFromIntent unboxes it with an int cast.
        /// </summary>
        public static ActionPlanManagerUITask StartActionPlanUITaskWithQuestInstanceId(UIIntent returnToIntent,
            int questInstanceId, Action<bool> onEnd, bool repeatableUserGuide = false, IUIBackgroundManager backgroundManager = null)
        {
            UIIntentReturnable uiIntent = new UIIntentReturnable(returnToIntent, TaskName);
            uiIntent.SetParam(ParamsKeyQuestInstanceId, questInstanceId);
            uiIntent.SetParam(ParamsKeySelectType, ActionPlanTabType.Quest);
            uiIntent.SetParam(ParamKeyReapeatbleUserGuideForScienceExplore, repeatableUserGuide);
            uiIntent.SetParam(ParamKey_BackgroundManager, backgroundManager);
            return UIManager.Instance.StartUITask(uiIntent, true, false, null, onEnd) as ActionPlanManagerUITask;
        }
        
        /// <summary>
        /// Works like the previous starter, but preselects a quest that is not yet accepted. The
        /// quest is passed to the quest panel as an opaque object.
        /// </summary>
        public static ActionPlanManagerUITask StartActionPlanUITaskWithUnaccptQuest(UIIntent returnToIntent,
            object quest, Action<bool> onEnd, bool repeatableUserGuide = false, IUIBackgroundManager backgroundManager = null)
        {
            UIIntentReturnable uiIntent = new UIIntentReturnable(returnToIntent, TaskName);
            uiIntent.SetParam(ParamsKeyUnaccptQuest, quest);
            uiIntent.SetParam(ParamsKeySelectType, ActionPlanTabType.Quest);
            uiIntent.SetParam(ParamKeyReapeatbleUserGuideForScienceExplore, repeatableUserGuide);
            uiIntent.SetParam(ParamKey_BackgroundManager, backgroundManager);
            return UIManager.Instance.StartUITask(uiIntent, true, false, null, onEnd) as ActionPlanManagerUITask;
        }

        #region Callback

        /// <summary>
        /// Intent data is read before base.OnStart, so the tab and selections are already set when
        /// the pipeline runs. Each child task is started with false and a load-end callback, and
        /// IsLoadAllResCompleted waits for all five callbacks.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitDataFromIntent(intent as UIIntentCustom);
            bool ret = base.OnStart(intent, onPipelineEnd);
            m_questListUITask= QuestListUITask.StartQuestListUITask("AcceptedQuest",false, OnQuestPanelResLoadEnd);
            m_exploreUITask = ActivityInfoUITask.StartActivityUITask(false, OnExploreResLoadEnd);
            m_storyUITask = StoryUITask.StartStoryUITask(false, OnStoryResLoadEnd);
            m_branchStoryUITask = BranchStoryUITask.StartBranchQuestUITask(false, OnBranchStoryResLoadEnd);
            m_factionCreditUITask = FactionCreditUITask.StartFactionCreditUITask(false, OnFactionCreditResLoadEnd);
            // The 3D layer blur stays on while the screen is active. OnPause and OnStop turn it
            // off.
            SceneManager.Instance.Enable3DLayerBlur(true);
            return ret;
        }

        /// <summary>
        /// Reads the intent again. Its one-shot parameters were cleared on the first read, so an
        /// intent with no new tab falls back to the saved tab. Network handlers are registered
        /// again here because OnPause removed them.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitDataFromIntent(intent as UIIntentCustom);
            
            if (m_backgroundManager != null)
            {
                m_backgroundManager.OnReEnterBackground(TaskName);
            }
            // The main layer can leave the layer stack while the task is paused, so it is pushed
            // back to make the screen visible again.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            RegisterNetworkEvent();
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Child tasks are paused along with this one. UI event handlers stay attached, so child
        /// events still reach this task while it is paused. Only the network handlers are removed.
        /// </summary>
        protected override void OnPause()
        {
            m_questListUITask.Pause();
            m_exploreUITask.Pause();
            m_storyUITask.Pause();
            m_branchStoryUITask.Pause();
            m_factionCreditUITask.Pause();
            m_neeRresumeWhenStrikeFailed = false;
            UnRegisterNetworkEvent();
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnPause();
        }

        /// <summary>
        /// Removes both the UI and the network handlers before stopping the child tasks.
        /// UnRegisterUIEvent null-checks the controller and each child, so it also runs if one of
        /// them was never created.
        /// </summary>
        protected override void OnStop()
        {
            UnRegisterUIEvent();
            UnRegisterNetworkEvent();
            m_questListUITask.Stop();
            m_exploreUITask.Stop();
            m_storyUITask.Stop();
            m_branchStoryUITask.Stop();
            m_factionCreditUITask.Stop();
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();
        }

        /// <summary>
        /// Fills the function-open display list when the manager is about to start the task.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            InitFunctionOpenStateDisplayInfos();
        }
        
        #endregion
        
        

        /// <summary>
        /// Handlers are attached only when the controller array has an element. RegisterUIEvent
        /// dereferences all five child-task fields, so those fields must be assigned by then.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as ActionPlanManagerUIController;
                RegisterUIEvent();
                RegisterNetworkEvent();
            }
        }

        /// <summary>
        /// Returns true while UpdateDataCache is empty, because UpdateView reads quest and activity
        /// data directly from the helpers.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        protected override void UpdateDataCache()
        {
        }

        /// <summary>
        /// True only when the base resources and all five child tasks have loaded. Example: if the
        /// children report quest, story, explore, branch story and then faction credit, only the
        /// faction credit callback finds every flag set and calls OnLoadAllResCompleted.
        /// </summary>
        protected override bool IsLoadAllResCompleted()
        {
            return base.IsLoadAllResCompleted() && m_isActivityResLoadEnd && m_isQuestPanelResLoadEnd
                   && m_isStoryResLoadEnd && m_isBranchStoryResLoadEnd && m_isFactionCreditResLoadEnd;
        }

        /// <summary>
        /// On the first pipeline run, each child is told that its redirected pipeline may finish.
        /// When this run loaded layers, this task's layer is raised first and then each child's
        /// layer, in the order listed.
        /// </summary>
        protected override void PostOnLoadAllResCompleted()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                m_questListUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();  
                m_exploreUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
                m_storyUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
                m_branchStoryUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
                m_factionCreditUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
            }
            if (m_currPipeLineCtx.m_layerLoadedInPipe)
            {
                BringLayerToTop();  
                m_questListUITask.BringLayerToTop();
                m_exploreUITask.BringLayerToTop();
                m_storyUITask.BringLayerToTop();
                m_branchStoryUITask.BringLayerToTop();
                m_factionCreditUITask.BringLayerToTop();
            }
            base.PostOnLoadAllResCompleted();
        }

        /// <summary>
        /// Builds one serial root process. If the current tab's child task is not already running,
        /// the first step hides every panel at once. The second step shows the current panel, with
        /// animation unless this is a same-panel refresh. Example: clicking Story while on Quest
        /// finds the story task not running, so all panels hide at once and Story appears animated.
        /// Rerunning the pipeline while Story runs skips the hide step and shows Story immediately.
        /// </summary>
        protected override void UpdateView()
        {
            // The description button and every corner tip are refreshed on each update, whatever
            // tab is chosen.
            SetSystemDescriptionButtonState();
            m_mainCtrl.SetSelectedTab(m_currTabType);
            m_mainCtrl.UpdateExploreCornerTip(QuestUIHelper.IsExistUnreceivedRewardInActivity());
            var subStoryQuestInfo = QuestUIHelper.GetSubStoryQuestCount();
            m_mainCtrl.UpdateStoryCornerTip(subStoryQuestInfo.Key,subStoryQuestInfo.Value);
            var questQuestInfo = QuestUIHelper.GetAcceptAndUnAccpetQuestCount();
            m_mainCtrl.UpdateQuestCornerTip(questQuestInfo.Key, questQuestInfo.Value);
            if (m_branchStoryUITask!=null)
            {
                m_mainCtrl.UpdateBranchStoryCornerTip(m_branchStoryUITask.GetNeedTipBranchStoryCount());
            }
            // This is the root process for the whole view update. It runs its children in serial,
            // so the hide step ends before the show step starts.
            var factionCreditUIProcess  = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial);
            if (!IsSameSubPanelStateSwtich())
            {
                factionCreditUIProcess.AddChild(GetHideAllSubUIImmediateUIProcess());
            }
            var unAcceptdQuestCount = QuestUIHelper.GetFactionAcceptAndUnAccpetQuestCount();
            var lbFactionCreditQuest = PlayerCtx.GetLBFactionCreditQuest() as LogicBlockFactionCreditQuestClient;
            // rewardCount from this check feeds the faction credit tip, whose second argument is
            // true when the count is 0.
            lbFactionCreditQuest.IsFactionCreditWeeklyRewardAvailable(FactionCreditUITask.MAX_WEEKLY_COUNT_TABLE_ID, out var rewardCount, out var outConfigData);
            m_mainCtrl.UpdateFactionCreditCornerTip(unAcceptdQuestCount, rewardCount == 0 );
            // Gives the same result as the call above, because it depends only on the pipeline
            // context and the child task states.
            bool isOpSameSubPanelStateSwtich = IsSameSubPanelStateSwtich();
            var panelShowOrHideUIPro = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
            switch (m_currTabType)
            {
                case ActionPlanTabType.Story:
                    panelShowOrHideUIPro.AddChild(GetStoryPanelShowOrHideProcess(true, isOpSameSubPanelStateSwtich));
                    break;
                case ActionPlanTabType.Explore:
                    panelShowOrHideUIPro.AddChild(GetExplorePanelShowOrHideProcess(true, isOpSameSubPanelStateSwtich));
                    break;
                case ActionPlanTabType.Quest:
                    panelShowOrHideUIPro.AddChild(GetQuestPanelShowOrHideProcess(true, isOpSameSubPanelStateSwtich,
                        m_selectAcceptQuestInstanceId, m_selectUnAcceptQuest));
                    break;
                case ActionPlanTabType.BranchStory:
                    panelShowOrHideUIPro.AddChild(
                        GetBranchStoryPanelShowOrHideProcess(true, isOpSameSubPanelStateSwtich, m_selectBranchStoryId));
                    break;
                case ActionPlanTabType.FactionCredit:
                    panelShowOrHideUIPro.AddChild(
                        GetFactionCreditPanelShowOrHideProcess(true, isOpSameSubPanelStateSwtich));
                    break;
                default:
                    // Any tab value outside these five cases throws here.
                    throw new ArgumentOutOfRangeException();

            }
            // Only on first start or resume are the child panels placed at the controller's dummy
            // points and given the background manager. The background show step is also added, and
            // the function-open states are refreshed.
            if (m_currPipeLineCtx.m_isInitPipeLine ||m_currPipeLineCtx.m_isTaskResume)
            {
                m_exploreUITask.SetPanelPostion(m_mainCtrl.m_activityUIDummyPoint.transform.position);
                m_questListUITask.SetPanelPostion(m_mainCtrl.m_questListUIDummyPoint.transform.position);
                m_branchStoryUITask.SetPanelPostion(m_mainCtrl.m_branchUIDummyPoint.transform.position);
                m_storyUITask.SetBackGroundManager(m_backgroundManager);
                m_factionCreditUITask.SetBackGroundManager(m_backgroundManager);
                m_exploreUITask.SetBackGroundManager(m_backgroundManager);
                m_questListUITask.SetBackGroundManager(m_backgroundManager);
                m_branchStoryUITask.SetBackGroundManager(m_backgroundManager);
                panelShowOrHideUIPro.AddChild(m_mainCtrl.GetBgUIProcess(true, false));
                FunctionOpenStateUtil.UpdateFunctionOpenStateInview(m_functionOpenStateDisplayInfos);
            }
            
            // The show step is added last, so the optional hide-all step runs before it.
            factionCreditUIProcess.AddChild(panelShowOrHideUIPro);
            PlayUIProcess(factionCreditUIProcess, true, null, false);
            
        }

        /// <summary>
        /// Function-open effects are attempted after every view update. The enter-screen user guide
        /// trigger fires only on first start or resume.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
            FunctionOpenStateUtil.PlayFunctionOpenEffect(this, m_functionOpenStateDisplayInfos);
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterActivityInfoUI);
            }
        }

        /// <summary>
        /// One-shot selections are cleared after each view update, so a later tab switch does not
        /// select the same quest or branch story again. The current tab is kept.
        /// </summary>
        protected override void ClearContextOnUpdateViewEnd()
        {
            m_selectAcceptQuestInstanceId = 0;
            m_selectUnAcceptQuest = null;
            m_selectBranchStoryId = 0;
            base.ClearContextOnUpdateViewEnd();
        }

        /// <summary>
        /// Hides all five panels in parallel without animation. UpdateView uses it when the target
        /// panel is not already running.
        /// </summary>
        private CustomUIProcess GetHideAllSubUIImmediateUIProcess()
        {
            var ret = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel); 
            ret.AddChild(GetQuestPanelShowOrHideProcess(false, true));
            ret.AddChild(GetExplorePanelShowOrHideProcess(false, true));
            ret.AddChild(GetStoryPanelShowOrHideProcess(false, true));
            ret.AddChild(GetBranchStoryPanelShowOrHideProcess(false, true));
            ret.AddChild(GetFactionCreditPanelShowOrHideProcess(false,true));
            return ret;
        }

        /// <summary>
        /// Returns a process whose executor runs only when the process plays. questInsId and
        /// questInfo are captured when the process is built, but m_isRepeatbleUserGuide is read at
        /// play time.
        /// </summary>
        private CustomUIProcess GetQuestPanelShowOrHideProcess(bool isShow, bool immediate, int questInsId = 0,
            object questInfo = null)
        {
            CustomUIProcess.UIProcessExecutor questPanelExecutor;
            if (isShow)
            {
                questPanelExecutor = (onEnd =>
                {
                    // The flag is cleared right after it is passed, so only this show of the panel
                    // sees it.
                    m_questListUITask.ShowQuestPanel(immediate, questInsId, questInfo, onEnd, m_isRepeatbleUserGuide);
                    //userGuide
                    m_isRepeatbleUserGuide = false;
                });
            }
            else
            {
                questPanelExecutor = (onEnd =>
                {
                    m_questListUITask.HideQuestPanel(immediate, onEnd);
                });
            }

            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, questPanelExecutor);
        }

        private CustomUIProcess GetExplorePanelShowOrHideProcess(bool isShow, bool immediate)
        {
            CustomUIProcess.UIProcessExecutor explorePanelExecutor;
            if (isShow)
            {
                explorePanelExecutor = (onEnd =>
                {
                    m_exploreUITask.ShowAcvityPanel(immediate, onEnd);
                });
            }
            else
            {
                explorePanelExecutor = (onEnd =>
                {
                    m_exploreUITask.HideActivityPanel(immediate, onEnd);
                });
            }

            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, explorePanelExecutor);
        }
        
        private CustomUIProcess GetStoryPanelShowOrHideProcess(bool isShow, bool immediate)
        {
            CustomUIProcess.UIProcessExecutor storyPanelExecutor;
            if (isShow)
            {
                storyPanelExecutor = (onEnd =>
                {
                    m_storyUITask.ShowStoryPanel(immediate, onEnd);
                });
            }
            else
            {
                storyPanelExecutor = (onEnd =>
                {
                    m_storyUITask.HideStoryPanel(immediate, onEnd);
                });
            }

            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, storyPanelExecutor);
        }

        /// <summary>
        /// branchStoryConfId defaults to 0, the same value ClearContextOnUpdateViewEnd uses to mean
        /// no selection.
        /// </summary>
        private CustomUIProcess GetBranchStoryPanelShowOrHideProcess(bool isShow, bool immediate,
            int branchStoryConfId = 0)
        {
            CustomUIProcess.UIProcessExecutor branchStoryPanelExecutor;
            if (isShow)
            {
                branchStoryPanelExecutor = (onEnd =>
                {
                    m_branchStoryUITask.ShowBranchStoryPanel(immediate,branchStoryConfId, onEnd);
                    
                });
            }
            else
            {
                branchStoryPanelExecutor = (onEnd =>
                {
                    m_branchStoryUITask.HideBranchStoryPanel(immediate, onEnd);
                });
            }

            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel,branchStoryPanelExecutor);
        }

        private CustomUIProcess GetFactionCreditPanelShowOrHideProcess(bool isShow, bool immediate)
        {
            CustomUIProcess.UIProcessExecutor factionCreditPanelExecutor;
            if (isShow)
            {
                factionCreditPanelExecutor = (onEnd =>
                {
                    m_factionCreditUITask.ShowFactionCreditPanel(immediate, onEnd);
                });
            }
            else
            {
                factionCreditPanelExecutor = (onEnd =>
                {
                    m_factionCreditUITask.HideFactionCreditPanel(immediate, onEnd);
                });
            }

            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel,
                factionCreditPanelExecutor);
        }

        /// <summary>
        /// Copies intent parameters into fields and clears the one-shot ones by setting them to
        /// null in the intent. A null intent, or one that is not a UIIntentCustom, changes nothing.
        /// </summary>
        protected void InitDataFromIntent(UIIntentCustom intent)
        {
            if (intent != null)
            {
                object selectTypeParamAsObj;
                long lastTabTypeL;
                // A tab in the intent wins and is saved to client custom data. Otherwise a saved
                // value from 1 to 5 inclusive is used, and anything else keeps the current tab.
                // The intent entry is set to null, so a later resume falls back to the saved
                // value.
                if (intent.TryGetParam(ParamsKeySelectType, out selectTypeParamAsObj) && selectTypeParamAsObj != null)
                {
                    m_currTabType = (ActionPlanTabType) selectTypeParamAsObj;
                    PlayerCtx.GetLBClientCustomData().SetActionPlanData(ParamsKeySelectType, (int) m_currTabType);
                    intent.SetParam(ParamsKeySelectType, null);
                }
                else if (PlayerCtx.GetLBClientCustomData().TryGetActionPlanData(ParamsKeySelectType, out lastTabTypeL)
                         && lastTabTypeL >= 1L
                         && lastTabTypeL <= 5L)
                {
                    m_currTabType = (ActionPlanTabType) lastTabTypeL;
                }   
                
                // Selections overwrite their fields only when present. A missing key leaves any
                // earlier selection in place until ClearContextOnUpdateViewEnd runs.
                object questInstanceIdAsObj;
                if (intent.TryGetParam(ParamsKeyQuestInstanceId, out questInstanceIdAsObj) && questInstanceIdAsObj != null)
                {
                    m_selectAcceptQuestInstanceId = (int)questInstanceIdAsObj;
                    intent.SetParam(ParamsKeyQuestInstanceId, null);
                }
                
                object unAcceptQuestAsObj;
                if (intent.TryGetParam(ParamsKeyUnaccptQuest, out unAcceptQuestAsObj) && unAcceptQuestAsObj != null)
                {
                    m_selectUnAcceptQuest = unAcceptQuestAsObj;
                    intent.SetParam(ParamsKeyUnaccptQuest, null);
                }
                object branchStoryIdAsObj;
                if (intent.TryGetParam(ParamsKeyBranchStoryId, out branchStoryIdAsObj) && branchStoryIdAsObj != null)
                {
                    m_selectBranchStoryId = (int) branchStoryIdAsObj;
                    intent.SetParam(ParamsKeyBranchStoryId, null);
                }
                // The background manager is read on every call and is never cleared, so it carries
                // across resumes. The guide flag is reset in the intent, so it applies once.
                m_backgroundManager = intent.GetClassParam<IUIBackgroundManager>(ParamKey_BackgroundManager);
                m_isRepeatbleUserGuide = intent.GetStructParam<bool>(ParamKeyReapeatbleUserGuideForScienceExplore);
                intent.SetParam(ParamKeyReapeatbleUserGuideForScienceExplore, false);     
            }
        }

        /// <summary>
        /// Pauses the screen, either at once or after the hide animation for the current tab and
        /// the background has finished. In both cases eventAfterPause runs after Pause. Child tasks
        /// bind this method to their close requests.
        /// </summary>
        protected void PauseActionPlanUITask(Action eventAfterPause = null, bool isIgnoreHideAnimation = false,
            bool isReapeatableUserGuide = false)
        {
            m_isRepeatbleUserGuide = isReapeatableUserGuide;
            if (isIgnoreHideAnimation)
            {
                // The no-animation path logs a warning every time it is used.
                Debug.LogWarning("ActionPlanUITask WithOut Animation");
                Pause();
                if (eventAfterPause != null)
                {
                    eventAfterPause();
                }
                return;
            }
            
            // Pause runs inside the completion callback, so the task keeps running until the
            // animation ends.
            PlayUIProcess(GetHideActionPlanUIProcess(), true, (process, result) =>
            {
                Pause();
                if (eventAfterPause != null)
                {
                    eventAfterPause();
                }
            }, false);
        }

        /// <summary>
        /// Hands the current intent to the requesting child, so the child can start another task
        /// that can return here.
        /// </summary>
        protected void RequestSwitchTask(Action<UIIntent> onRequstEndAction)
        {
            if (onRequstEndAction != null)
            {
                onRequstEndAction(m_currIntent);
            }
        }

        /// <summary>
        /// Tab switch requested by a child panel. Asking for the current tab does nothing. For
        /// Quest, param is the accepted quest instance id and param2 is the unaccepted quest. For
        /// BranchStory, param is the branch story id. Other tabs ignore both. Unlike a tab click,
        /// this switch is not saved to client custom data and Story is not checked for a chapter
        /// goal quest. Tab values not listed are ignored.
        /// </summary>
        protected void RequestSwitchTab(ActionPlanTabType tabType, bool isReapeatableUserGuide, int param, object param2)
        {
            if (tabType == m_currTabType)
            {
                return;
            }

            switch (tabType)
            {
                case ActionPlanTabType.Quest:
                    m_currTabType = tabType;
                    m_selectAcceptQuestInstanceId = param;
                    m_selectUnAcceptQuest = param2;
                    m_isRepeatbleUserGuide = isReapeatableUserGuide;
                    SetPipeLineMask(PipeLineMaskType.TabChanged);
                    // Marks the pipeline as tab-changed and reruns it, which ends in UpdateView.
                    StartUpdatePipeLine(null, false, false, true);
                    break;
                case ActionPlanTabType.Explore:
                    // A locked function stops the switch before any field changes.
                    if (!FunctionOpenStateUtil.CheckFunctionOpenNotIncludeAnim(SystemFuncType.SystemFuncType_Activity, true))
                    {
                        return;
                    }
                    m_currTabType = tabType;
                    m_isRepeatbleUserGuide = isReapeatableUserGuide;
                    SetPipeLineMask(PipeLineMaskType.TabChanged);
                    StartUpdatePipeLine(null, false, false, true);
                    break;
                case ActionPlanTabType.Story:
                    m_currTabType = tabType;
                    m_isRepeatbleUserGuide = isReapeatableUserGuide;
                    SetPipeLineMask(PipeLineMaskType.TabChanged);
                    StartUpdatePipeLine(null, false, false, true);
                    break;
                case ActionPlanTabType.BranchStory:
                    if (!FunctionOpenStateUtil.CheckFunctionOpenNotIncludeAnim(SystemFuncType.SystemFuncType_BranchStory, true))
                    {
                        return;
                    }
                    m_currTabType = tabType;
                    m_selectBranchStoryId = param;
                    m_isRepeatbleUserGuide = isReapeatableUserGuide;
                    SetPipeLineMask(PipeLineMaskType.TabChanged);
                    StartUpdatePipeLine(null, false, false, true);
                    break;
                case ActionPlanTabType.FactionCredit:
                    if (!FunctionOpenStateUtil.CheckFunctionOpenNotIncludeAnim(SystemFuncType.SystemFuncType_FactionCredit, true))
                    {
                        return;
                    }
                    m_currTabType = tabType;
                    m_isRepeatbleUserGuide = isReapeatableUserGuide;
                    SetPipeLineMask(PipeLineMaskType.TabChanged);
                    StartUpdatePipeLine(null, false, false, true);
                    break;
            }
        }

        /// <summary>
        /// Raises the main layer only while it is in the scene layer stack.
        /// </summary>
        protected void BringLayerToTop()
        {
            if (MainLayer != null && MainLayer.State == SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
            }
        }

        /// <summary>
        /// Each load-end callback sets its flag. If it was the last one outstanding, it completes
        /// the load; otherwise it does nothing more.
        /// </summary>
        private void OnQuestPanelResLoadEnd()
        {
            m_isQuestPanelResLoadEnd = true;
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }
        
        private void OnExploreResLoadEnd()
        {
            m_isActivityResLoadEnd = true;
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        private void OnStoryResLoadEnd()
        {
            m_isStoryResLoadEnd = true;
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        private void OnBranchStoryResLoadEnd()
        {
            m_isBranchStoryResLoadEnd = true;
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }
        
        private void OnFactionCreditResLoadEnd()
        {
            m_isFactionCreditResLoadEnd = true;
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        /// <summary>
        /// Routes controller and child events to this task. Close requests from children pause this
        /// screen, and switch requests go to RequestSwitchTask or RequestSwitchTab. Go-now buttons
        /// accept or strike for quests. The explore panel's leave-station event uses the story tab
        /// handler as well.
        /// </summary>
        private void RegisterUIEvent()
        {
            m_mainCtrl.EventOnCloseButtonClick += OnCloseButtonClick;
            m_mainCtrl.EventOnActionPlanTabClick += OnActionPlanTabButtonClick;
            m_questListUITask.EventOnUnAcceptQuestImmediateCommunicationButtonClick +=
                OnUnacceptQuestTab_ImmediateCommunicationButtonClick;
            m_questListUITask.EventOnRequestQuestUIClose += PauseActionPlanUITask;
            m_questListUITask.EventOnRequestSwitchTask += RequestSwitchTask;
            m_exploreUITask.EventOnRequestExploreUIClose += PauseActionPlanUITask;
            m_exploreUITask.EventOnRequestSwitchTask += RequestSwitchTask;
            m_exploreUITask.EventOnRequestSwitchTab += RequestSwitchTab;
            m_exploreUITask.EventOnLeaveStationWithFixedShip += OnStoryTab_LeaveStation;
            m_storyUITask.EventOnStoryGoImmediateButtonClick += OnStoryTab_GoImmediateButtonClick;
            m_storyUITask.EventOnRequestSwitchTask += RequestSwitchTask;
            m_storyUITask.EventOnRequestStoryUIClose += PauseActionPlanUITask;
            m_storyUITask.EventOnRequestSwitchTab += RequestSwitchTab;
            m_storyUITask.EventOnLeaveStationWithFixedShip += OnStoryTab_LeaveStation;
            m_branchStoryUITask.EventOnGoImmediateButtonClick += OnGoImmediateButtonClick_BranchStory;            
            m_branchStoryUITask.EventOnOpenButtonClick+= OnOpenButtonClick_BranchStory;
            m_branchStoryUITask.EventOnRequestBranchStoryUIClose += PauseActionPlanUITask;
            m_branchStoryUITask.EventOnRequestSwitchTask += RequestSwitchTask;
            m_factionCreditUITask.EventOnFactionCreditUIClose += PauseActionPlanUITask;
            m_factionCreditUITask.EventOnFactionItemSwitchTask += RequestSwitchTask;

        }

        /// <summary>
        /// Every field is null-checked, so this can run after initialisation was only partly done.
        /// </summary>
        private void UnRegisterUIEvent()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.EventOnCloseButtonClick -= OnCloseButtonClick;
                m_mainCtrl.EventOnActionPlanTabClick -= OnActionPlanTabButtonClick;
            }
            if (m_questListUITask != null)
            {
                m_questListUITask.EventOnUnAcceptQuestImmediateCommunicationButtonClick -=
                    OnUnacceptQuestTab_ImmediateCommunicationButtonClick;  
                m_questListUITask.EventOnRequestQuestUIClose -= PauseActionPlanUITask;
                m_questListUITask.EventOnRequestSwitchTask -= RequestSwitchTask;
            }
            if (m_exploreUITask != null)
            {
                m_exploreUITask.EventOnRequestExploreUIClose -= PauseActionPlanUITask;
                m_exploreUITask.EventOnRequestSwitchTask -= RequestSwitchTask;
                m_exploreUITask.EventOnRequestSwitchTab -= RequestSwitchTab;
                m_exploreUITask.EventOnLeaveStationWithFixedShip -= OnStoryTab_LeaveStation;
            }
            if (m_storyUITask != null)
            {
                m_storyUITask.EventOnStoryGoImmediateButtonClick -= OnStoryTab_GoImmediateButtonClick;
                m_storyUITask.EventOnRequestSwitchTask -= RequestSwitchTask;
                m_storyUITask.EventOnRequestStoryUIClose -= PauseActionPlanUITask;
                m_storyUITask.EventOnRequestSwitchTab -= RequestSwitchTab;
                m_storyUITask.EventOnLeaveStationWithFixedShip -= OnStoryTab_LeaveStation;
            }

            if (m_branchStoryUITask != null)
            {
                m_branchStoryUITask.EventOnGoImmediateButtonClick -= OnGoImmediateButtonClick_BranchStory;
                m_branchStoryUITask.EventOnOpenButtonClick -= OnOpenButtonClick_BranchStory;
                m_branchStoryUITask.EventOnRequestBranchStoryUIClose -= PauseActionPlanUITask;
                m_branchStoryUITask.EventOnRequestSwitchTask -= RequestSwitchTask;
            }
            if (m_factionCreditUITask != null)
            {
                m_factionCreditUITask.EventOnFactionCreditUIClose -= PauseActionPlanUITask;
                m_factionCreditUITask.EventOnFactionItemSwitchTask -= RequestSwitchTask;
            }
        }

        /// <summary>
        /// Creates the pipeline context on demand, so a mask can be set before StartUpdatePipeLine
        /// runs even when no pipeline is active.
        /// </summary>
        private void SetPipeLineMask(PipeLineMaskType maskType)
        {
            if (m_currPipeLineCtx == null)
            {
                m_currPipeLineCtx = GetPipeLineCtx();
            }

            m_currPipeLineCtx.AddUpdateMask((int) maskType);
        }
        
        /// <summary>
        /// With no pipeline context nothing is pending, so it reports false.
        /// </summary>
        private bool CheckPipeLineMask(PipeLineMaskType maskType)
        {
            if (m_currPipeLineCtx == null)
            {
                return false;
            }

            return m_currPipeLineCtx.IsNeedUpdate((int) maskType);
        }

        /// <summary>
        /// Quests of the four free-signal types count as random. A quest id with no config returns
        /// false.
        /// </summary>
        private bool IsRandomQuest(int questId)
        {
            var configInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(questId);
            if (configInfo != null)
            {
                return configInfo.QuestType == QuestType.QuestType_FreeSignal_Engineer
                       || configInfo.QuestType == QuestType.QuestType_FreeSignal_Explorer
                       || configInfo.QuestType == QuestType.QuestType_FreeSignal_Scientist
                       || configInfo.QuestType == QuestType.QuestType_FreeSignal_Soldier;
            }

            return false;
        }

        /// <summary>
        /// ret tells whether an auto-complete dialog started in the station. If none did, the
        /// screen resumes on the Quest tab with the new instance selected. The accept-quest guide
        /// trigger fires in both cases.
        /// </summary>
        private void OnQuestAcceptEnd(bool ret, int questInstanceId)
        {
            if (!ret)
            {
                m_selectAcceptQuestInstanceId = questInstanceId;
                m_selectUnAcceptQuest = null;
                m_currTabType = ActionPlanTabType.Quest;
                Resume(null);
            }
            
            UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_AcceptQuest
            );
        }

        /// <summary>
        /// Hides the background and the current tab's panel only, with animation and in parallel.
        /// Tab values outside the five cases throw.
        /// </summary>
        private CommonUIStateEffectProcess GetHideActionPlanUIProcess()
        {
            var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel
            );
            var bgProcess = m_mainCtrl.GetBgUIProcess(false, false);
            process.AddChild(bgProcess);
            switch (m_currTabType)
            {
                case ActionPlanTabType.Story:
                    process.AddChild(GetStoryPanelShowOrHideProcess(false, false));
                    break;
                case ActionPlanTabType.Explore:
                    process.AddChild(GetExplorePanelShowOrHideProcess(false, false));
                    break;
                case ActionPlanTabType.Quest:
                    process.AddChild(GetQuestPanelShowOrHideProcess(false, false));
                    break;
                case ActionPlanTabType.BranchStory:
                    process.AddChild(GetBranchStoryPanelShowOrHideProcess(false,false));
                    break;
                case ActionPlanTabType.FactionCredit:
                    process.AddChild(GetFactionCreditPanelShowOrHideProcess(false, false));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return process;
        }

        /// <summary>
        /// Must be balanced by UnRegisterNetworkEvent. It is called from InitAllUIControllers, and
        /// again from OnResume after OnPause has removed the handlers.
        /// </summary>
        private void RegisterNetworkEvent()
        {
            PlayerCtx.EventOnQuestCompleteConfirmAck += OnQuestCompleteAck;
            PlayerCtx.EventOnQuestCancelAck += OnQuestCancelAck;
            PlayerCtx.EventOnQuestCompleteWaitNtf += OnQuestWaitForCompleteNtf;
            PlayerCtx.EventOnPlayerActivityInfoNtf += OnPlayerActivityInfoNtf;
            PlayerCtx.EventOnActivityVitalityGetRewardAck += OnActivityVitalityGetRewardAck;
            m_lbQuest.EventOnQuestWaitForAcceptListAdd += OnQuestWaitForAcceptListAdd;
        }

        /// <summary>
        /// Called from OnPause and OnStop.
        /// </summary>
        protected void UnRegisterNetworkEvent()
        {
            if (PlayerCtx != null)
            {
                PlayerCtx.EventOnQuestCompleteConfirmAck -= OnQuestCompleteAck;
                PlayerCtx.EventOnQuestCancelAck -= OnQuestCancelAck;
                PlayerCtx.EventOnQuestCompleteWaitNtf -= OnQuestWaitForCompleteNtf;
                PlayerCtx.EventOnPlayerActivityInfoNtf -= OnPlayerActivityInfoNtf;
                PlayerCtx.EventOnActivityVitalityGetRewardAck -= OnActivityVitalityGetRewardAck;
            }

            m_lbQuest.EventOnQuestWaitForAcceptListAdd -= OnQuestWaitForAcceptListAdd;
        }

        /// <summary>
        /// Returns false on first start or resume, so UpdateView then hides every panel and
        /// animates the show. Otherwise it returns true when the current tab's child task is
        /// already Running, which means only that panel is refreshed.
        /// </summary>
        protected bool IsSameSubPanelStateSwtich()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                return false;
            }

            switch (m_currTabType)
            {
                case ActionPlanTabType.Story:
                    return m_storyUITask!=null &&m_storyUITask.State==Task.TaskState.Running;
                case ActionPlanTabType.Explore:
                    return m_exploreUITask!=null && m_exploreUITask.State==Task.TaskState.Running;
                case ActionPlanTabType.Quest:
                    return m_questListUITask!=null&& m_questListUITask.State==Task.TaskState.Running;
                case ActionPlanTabType.BranchStory:
                    return m_branchStoryUITask!=null && m_branchStoryUITask.State==Task.TaskState.Running;
                
                case ActionPlanTabType.FactionCredit:
                    return m_factionCreditUITask!=null && m_factionCreditUITask.State == Task.TaskState.Running;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Only Explore and FactionCredit show the system description button, each with its own
        /// description type. Every other tab hides the button and sets Invalid.
        /// </summary>
        private void SetSystemDescriptionButtonState()
        {
            switch (m_currTabType)
            {
                case ActionPlanTabType.Story:
                    //hide story button
                    m_mainCtrl.m_systemDescriptionCtrl.ShowOrHideButton(false);
                    m_mainCtrl.m_systemDescriptionCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_Invalid);
                    break;
                case ActionPlanTabType.Explore:
                    m_mainCtrl.m_systemDescriptionCtrl.ShowOrHideButton(true);
                    m_mainCtrl.m_systemDescriptionCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_ActivityInfo);
                    break;
                case ActionPlanTabType.Quest:
                    m_mainCtrl.m_systemDescriptionCtrl.ShowOrHideButton(false);
                    m_mainCtrl.m_systemDescriptionCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_Invalid);
                    break;
                case ActionPlanTabType.BranchStory:
                    m_mainCtrl.m_systemDescriptionCtrl.ShowOrHideButton(false);
                    m_mainCtrl.m_systemDescriptionCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_Invalid);
                    break;
                case ActionPlanTabType.FactionCredit:
                    m_mainCtrl.m_systemDescriptionCtrl.ShowOrHideButton(true);
                    m_mainCtrl.m_systemDescriptionCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_FactionCredit);
                    break;
                default:
                    m_mainCtrl.m_systemDescriptionCtrl.ShowOrHideButton(false);
                    m_mainCtrl.m_systemDescriptionCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_Invalid);
                    break;
            }
        }
        
        
        #region UIEvent

        /// <summary>
        /// Plays the hide animation, pauses, then returns to the task stored as the previous
        /// intent. If the current intent is not returnable, the screen is only paused. A failed
        /// return is logged as an error.
        /// </summary>
        private void OnCloseButtonClick()
        {
            Debug.Log("ActionPlanManagerUITask::OnCloseButtonClick");
            PlayUIProcess(GetHideActionPlanUIProcess(), true,
                (process, result) =>
                {
                    Pause();
                    UIIntentReturnable currIntentAsReturnable = m_currIntent as UIIntentReturnable;
                    if (currIntentAsReturnable != null)
                    {
                        var retTask = UIManager.Instance.ReturnUITask(currIntentAsReturnable.PrevTaskIntent);
                        if (retTask == null)
                        {
                            Debug.LogError("ActionPlanManagerUITask::OnCloseButtonClick::Return To " +
                                           currIntentAsReturnable.PrevTaskIntent.TargetTaskName +
                                           " Fail !");
                        }
                    }
                }, false);
        }

        /// <summary>
        /// Clicks on Explore, FactionCredit or BranchStory are dropped while that function is
        /// locked. A Story click with no current chapter goal quest shows a tip instead. A new tab
        /// is saved to client custom data before the pipeline reruns, and clicking the current tab
        /// does nothing.
        /// </summary>
        private void OnActionPlanTabButtonClick(ActionPlanTabType tabType)
        {
            if (tabType == ActionPlanTabType.Explore && !FunctionOpenStateUtil.CheckFunctionOpenNotIncludeAnim(SystemFuncType.SystemFuncType_Activity, true)
                || (tabType == ActionPlanTabType.FactionCredit && !FunctionOpenStateUtil.CheckFunctionOpenNotIncludeAnim(SystemFuncType.SystemFuncType_FactionCredit, true))
                || (tabType ==  ActionPlanTabType.BranchStory && !FunctionOpenStateUtil.CheckFunctionOpenNotIncludeAnim(SystemFuncType.SystemFuncType_BranchStory, true)))
            {
                return;
            }
            Debug.Log("ActionPlanManagerUITask::OnActionPlanTabButtonClick");
            if (tabType == ActionPlanTabType.Story && PlayerCtx.GetLBQuest().GetCurrChapterGoalQuest() == null)
            {
                TipWindowUITask.ShowTipWindow(
                    StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FinishAllChapterGoalQuest));
                return;
            }

            if (tabType != m_currTabType)
            {
                m_currTabType = tabType;
                PlayerCtx.GetLBClientCustomData().SetActionPlanData(ParamsKeySelectType, (int) m_currTabType);
                SetPipeLineMask(PipeLineMaskType.TabChanged);
                StartUpdatePipeLine(null, false, false, true);
            }
        }

        /// <summary>
        /// Accepts a quest from the unaccepted quest list. This is blocked while the ship is in
        /// space and jumping or preparing to jump. Random quests go through the random accept
        /// dialog and other quests through AcceptQuest. An unacceptable quest shows its error code.
        /// </summary>
        private void OnUnacceptQuestTab_ImmediateCommunicationButtonClick(
            UnAcceptedQuestUIInfo unAcceptedQuestUIInfo)
        {
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx.GetLBCharacter().IsInSpace())
            {
                if (ctx.SelfShip.IsInJumping()
                    || ctx.SelfShip.GetLBSpaceObject().IsInJumpPrepare())
                {
                    var s = StringFormatUtil.GetStringInStringTableWithId(
                        StringTableId.StringTableId_JumpingCantDoThis);
                    TipWindowUITask.ShowTipWindow(s);
                    return;
                }
            }
            int questResult = 0;
            var questConfigId = unAcceptedQuestUIInfo.ConfigId;
            // The third argument is false for random quests and true otherwise. questResult holds
            // the error code shown when the check fails.
            var isQuestAcceptable = m_lbQuest.IsQuestAcceptable(questConfigId, out questResult,
                !IsRandomQuest(questConfigId), true, true);
            if (isQuestAcceptable)
            {
                if (IsRandomQuest(questConfigId))
                {
                    // Pause is handed to the dialog, so the screen pauses while the dialog shows.
                    // On success an in-station auto-complete dialog is tried, with Resume when it
                    // ends. On failure the screen resumes directly.
                    QuestUtilHelper.StartRandomQuestAcceptDialog(questConfigId, Pause,
                        (result, questInstanceId) =>
                        {
                            if (result)
                            {
                                var isDialogStartInStation = QuestUtilHelper.TryStartAutoCompleteQuestDialogInStation(
                                    questInstanceId,
                                    (isStartSuccess =>
                                    {
                                        Resume(null);
                                    }));
                                OnQuestAcceptEnd(isDialogStartInStation, questInstanceId);
                            }
                            else
                            {
                                Resume(null);
                            }
                        });
                }
                else
                {
                    // Non-random quests take the same accept path as story and branch story
                    // quests, and report through OnQuestAcceptEnd.
                    AcceptQuest(unAcceptedQuestUIInfo, OnQuestAcceptEnd);
                }
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(questResult);
            }
        }

        /// <summary>
        /// Activity notifications and reward acks refresh only the explore corner tip.
        /// </summary>
        protected void OnPlayerActivityInfoNtf()
        {
            m_mainCtrl.UpdateExploreCornerTip(QuestUIHelper.IsExistUnreceivedRewardInActivity());
        }
        
        protected void OnActivityVitalityGetRewardAck(int result)
        {
            m_mainCtrl.UpdateExploreCornerTip(QuestUIHelper.IsExistUnreceivedRewardInActivity());
        }

        /// <summary>
        /// Changes to the quest list refresh only the quest tip. Completion also refreshes the
        /// story and branch story tips.
        /// </summary>
        protected void OnQuestCancelAck(int result, int questConfigId)
        {
            var questQuestInfo = QuestUIHelper.GetAcceptAndUnAccpetQuestCount();
            m_mainCtrl.UpdateQuestCornerTip(questQuestInfo.Key, questQuestInfo.Value);
        }

        protected void OnQuestWaitForAcceptListAdd(int questId, int questFactionId,
                    int questLevel, int questSolarSystemId, bool fromQuestCancel, LBQuestEnv questEnv)
        {
            var questQuestInfo = QuestUIHelper.GetAcceptAndUnAccpetQuestCount();
            m_mainCtrl.UpdateQuestCornerTip(questQuestInfo.Key,questQuestInfo.Value);
        }

        protected void OnQuestCompleteAck(int result, int questId, List<QuestRewardInfo> rewardList,
            bool diableReturnStationNotice)
        {
            var questQuestInfo = QuestUIHelper.GetAcceptAndUnAccpetQuestCount();
            m_mainCtrl.UpdateQuestCornerTip(questQuestInfo.Key, questQuestInfo.Value);
            var subStoryQuestInfo = QuestUIHelper.GetSubStoryQuestCount();
            m_mainCtrl.UpdateStoryCornerTip(subStoryQuestInfo.Key, subStoryQuestInfo.Value);
            if (m_branchStoryUITask!=null)
            {
                m_mainCtrl.UpdateBranchStoryCornerTip(m_branchStoryUITask.GetNeedTipBranchStoryCount());
            }
        }

        protected void OnQuestWaitForCompleteNtf(int questInsId)
        {
            var subStoryQuestInfo = QuestUIHelper.GetSubStoryQuestCount();
            m_mainCtrl.UpdateStoryCornerTip(subStoryQuestInfo.Key,subStoryQuestInfo.Value);
        }

        #endregion

        /// <summary>
        /// Supply the layer and controller descriptors to the base task.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }
        
        #region BranchStory
        /// <summary>
        /// Go-now for a branch story sub-quest. It is blocked while jumping. If no processing quest
        /// has this config id, the quest is accepted; otherwise the screen strikes for the existing
        /// one.
        /// </summary>
        private void OnGoImmediateButtonClick_BranchStory(BranchStoryUITask.BranchStorySubQuestInfo questInfo)
        {
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx.GetLBCharacter().IsInSpace())
            {
                if (ctx.SelfShip.IsInJumping()
                    || ctx.SelfShip.GetLBSpaceObject().IsInJumpPrepare())
                {
                    var s = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_JumpingCantDoThis);
                    TipWindowUITask.ShowTipWindow(s);
                    return;
                }
            }

            var lbProcQuest =  m_lbQuest.GetFirstProcessingQuestByConfigId(questInfo.m_confId);
            if (lbProcQuest==null)
            {
                AcceptQuest(new UnAcceptedQuestUIInfo(questInfo.m_confId, null, 0),
                    OnBranchStorySubQuestAcceptEnd);
            }
            else
            {
                StrikeForAcceptedQuest(lbProcQuest);
            }
        }

        /// <summary>
        /// Starts a branch story quest list. A failed start check shows its error code, and a
        /// config with no quests sends nothing. The start request shows a tip only for a non-OK
        /// result, and a network error returns without one.
        /// </summary>
        private void OnOpenButtonClick_BranchStory(BranchStoryUITask.BranchStoryItemInfo itemInfo)
        {
            ConfigDataBranchStoryQuestListInfo outCfg;
            int outResult;
            if (!PlayerCtx.GetLBBranchStory()
                .CheckBranchStoryQuestListStartable(itemInfo.m_branchStoryConfId, out outCfg, out outResult))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(outResult);
            }
            else
            {
                var configF = ConfigDataHelper.ConfigDataLoader.GetConfigDataBranchStoryQuestListInfo(itemInfo.m_branchStoryConfId);
                if (configF!=null && configF.QuestList.Count!=0)
                {
                    BranchStoryStartReqNetTask reqNetTask=new BranchStoryStartReqNetTask(itemInfo.m_branchStoryConfId);
                    reqNetTask.EventOnStop += task =>
                    {
                        var reqTask=task as BranchStoryStartReqNetTask;
                        if (reqTask.IsNetworkError)
                        {
                            return;
                        }
                        if (reqTask.Result!=(int)ErrorCodes.OK)
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(reqTask.Result);
                        }
                    };
                    reqNetTask.Start();
                }
            }
        }

        /// <summary>
        /// When no in-station dialog started, the flag asks OnStrikeEnd to resume on failure, and
        /// the screen then strikes for the newly accepted quest.
        /// </summary>
        private void OnBranchStorySubQuestAcceptEnd(bool ret, int questInstanceId)
        {
            if (!ret)
            {
                m_neeRresumeWhenStrikeFailed = true;
                StrikeForAcceptedQuest(PlayerCtx.GetLBQuest().GetProcessingQuestByInstanceId(questInstanceId));
            }
        }

        #endregion
        /// <summary>
        /// Registers three functions with unlock animations on their tab buttons. None of them sets
        /// an enable action.
        /// </summary>
        protected void InitFunctionOpenStateDisplayInfos()
        {
            m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo
            {
                m_funcType = SystemFuncType.SystemFuncType_Activity,
                m_enableAction = null,
                m_unLockAction = UnLockExploreUI
            });
            m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo
            {
                m_funcType = SystemFuncType.SystemFuncType_FactionCredit,
                m_enableAction = null,
                m_unLockAction = UnLockFactionCreditUI
            });
            m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo
            {
                m_funcType = SystemFuncType.SystemFuncType_BranchStory,
                m_enableAction = null,
                m_unLockAction = UnLockBranchStoryUI
            });
        }

        /// <summary>
        /// With no controller the effect is skipped, but onEndAction is still called so that
        /// whatever waits on it can continue. Otherwise the scan unlock effect plays on the explore
        /// tab button, which is passed in both rectangle lists.
        /// </summary>
        protected void UnLockExploreUI(Action onEndAction)
        {
            if (m_mainCtrl==null)
            {
                if (onEndAction!=null)
                {
                    onEndAction();
                }
                return;
            }
            GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(GameFunctionLockEffectType.Scan,
                this, LockLayerName, new List<string>(){ExploreName},
                new List<RectTransform>()
                {
                    m_mainCtrl.m_exploreTabButton.transform as RectTransform
                },
                new List<RectTransform>()
                {
                    m_mainCtrl.m_exploreTabButton.transform as RectTransform
                }, false, onEndAction);
        }
        
        /// <summary>
        /// Same pattern as UnLockExploreUI, applied to the faction credit tab button.
        /// </summary>
        protected void UnLockFactionCreditUI(Action onEndAction)
        {
            if (m_mainCtrl==null)
            {
                if (onEndAction!=null)
                {
                    onEndAction();
                }
                return;
            }
            GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(GameFunctionLockEffectType.Scan,
                this, LockLayerName, new List<string>(){FactionCreditName},
                new List<RectTransform>()
                {
                    m_mainCtrl.FactionCreditToggleTabButton.transform as RectTransform
                },
                new List<RectTransform>()
                {
                    m_mainCtrl.FactionCreditToggleTabButton.transform as RectTransform
                }, false, onEndAction);
        }

        /// <summary>
        /// Same pattern as UnLockExploreUI, applied to the branch tab button.
        /// </summary>
        protected void UnLockBranchStoryUI(Action onEndAction)
        {
            if (m_mainCtrl==null)
            {
                if (onEndAction!=null)
                {
                    onEndAction();
                }
                return;
            }
            GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(GameFunctionLockEffectType.Scan,
                this, LockLayerName, new List<string>(){BranchStoryName},
                new List<RectTransform>()
                {
                    m_mainCtrl.m_branchTabButton.transform as RectTransform
                },
                new List<RectTransform>()
                {
                    m_mainCtrl.m_branchTabButton.transform as RectTransform
                }, false, onEndAction);
        }

        #region StoryTab

        /// <summary>
        /// Go-now for a story quest. It is blocked while jumping. The quest is accepted if no
        /// processing instance exists; otherwise the screen strikes for the first one found. The
        /// log shows -1 when no instance exists.
        /// </summary>
        private void OnStoryTab_GoImmediateButtonClick(int questId)
        {
            Debug.Log("OnStoryTab_GoImmediateButtonClick");
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx.GetLBCharacter().IsInSpace())
            {
                if (ctx.SelfShip.IsInJumping()
                    || ctx.SelfShip.GetLBSpaceObject().IsInJumpPrepare())
                {
                    var s = StringFormatUtil.GetStringInStringTableWithId(
                        StringTableId.StringTableId_JumpingCantDoThis);
                    TipWindowUITask.ShowTipWindow(s);
                    return;
                }
            }

            var lbProcQuest = m_lbQuest.GetFirstProcessingQuestByConfigId(questId);
            Debug.Log(string.Format("OnStoryTab_GoImmediateButtonClick QuestId:{0} QuestInstanceId:{1}", questId,
                lbProcQuest == null ? -1 : lbProcQuest.GetInstanceId()));
            if (lbProcQuest == null)
            {
                AcceptQuest(new UnAcceptedQuestUIInfo(questId, null, 0),
                    OnStoryQuestAcceptEnd);
            }
            else
            {
                StrikeForAcceptedQuest(lbProcQuest);
            }
        }

        /// <summary>
        /// Forwards leave-station requests from the story and explore panels to the common strike
        /// helper, with this task as the strike source.
        /// </summary>
        private void OnStoryTab_LeaveStation(int hangarIndex)
        {
            CommonStrikeUtil.StrikeForLeaveStation(this, hangarIndex, m_backgroundManager);
        }

        /// <summary>
        /// If the quest's NPC cannot be reached from here, shows the return-to-mothership prompt
        /// for the NPC's solar system and station. The prompt's first callback re-enables input,
        /// and the second strikes to enter that station. Otherwise the quest is checked for
        /// acceptability, with the last argument true unless the quest allows multiple accepts, and
        /// the accept dialog opens.
        /// </summary>
        private void AcceptQuest(UnAcceptedQuestUIInfo unAcceptQuestInfo, Action<bool, int> QuestAcceptEnd)
        {
            NpcDNId npcDNId = new NpcDNId();
            if (!QuestUtilHelper.IsCanAcceptQuestByNpc(unAcceptQuestInfo.ConfigId, out npcDNId))
            {
                //if quest not acceptable at cur station, can go to other stationto accept quest
                ReturnToMotherShipUITask.ShowReturnToMSUIAsync(npcDNId.SolarSystemId,
                    npcDNId.SpaceStationId,
                    () => { EnableUIInput(true); },
                    () =>
                    {
                        CommonStrikeUtil.StrikeForCelestial(this, NavigationNodeType.EnterSpaceStation,
                            npcDNId.SpaceStationId, npcDNId.SolarSystemId, 0, m_backgroundManager);
                    });
                return;
            }
            int outResult = 0;
            int questId = unAcceptQuestInfo.ConfigId;
            var isQuestAcceptable = m_lbQuest.IsQuestAcceptable(questId, out outResult, true, true,
                !unAcceptQuestInfo.ConfigInfo.MultiAccept);
            
            if (isQuestAcceptable)            
            {
                // The dialog result is an error code. OK tries the in-station auto-complete dialog
                // and then calls QuestAcceptEnd with whether it started. Any other code, or the
                // cancel callback, resumes the screen.
                QuestUtilHelper.StartQuestAccpetDilaog(null, unAcceptQuestInfo, Pause,
                    (result, questInsId) =>
                    {
                        if (result == (int) ErrorCodes.OK)
                        {
                            var isDialogStartInStation = QuestUtilHelper.TryStartAutoCompleteQuestDialogInStation(
                                questInsId,
                                (isDialogShow =>
                                {
                                    Resume(null);
                                }));
                            QuestAcceptEnd(isDialogStartInStation, questInsId);
                        }
                        else
                        {
                            Resume(null);
                        }
                    }
                    , () =>
                    {
                        Resume(null);
                    }
                    , null);
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(outResult);
            }
            
        }


        /// <summary>
        /// Works like the branch story version: when no in-station dialog started, it marks the
        /// task for resume on strike failure and strikes for the accepted instance.
        /// </summary>
        private void OnStoryQuestAcceptEnd(bool ret, int questInstanceId)
        {
            if (!ret)
            {
                m_neeRresumeWhenStrikeFailed = true;
                StrikeForAcceptedQuest(PlayerCtx.GetLBQuest().GetProcessingQuestByInstanceId(questInstanceId));
            }
        }

        /// <summary>
        /// A null quest is logged and ignored. Otherwise it strikes by instance id with this task
        /// as the source, and the result comes back through OnStrikeEnd.
        /// </summary>
        private void StrikeForAcceptedQuest(LBProcessingQuestBase storyQuest)
        {
            if (storyQuest == null)
            {
                Debug.LogError("Quest you want to do is Not in AccepetQuestList");
                return;
            }

            var questInstanceId = storyQuest.GetInstanceId();
            CommonStrikeUtil.StrikeForQuest(this, questInstanceId, false, null, null, m_backgroundManager);
        }

        /// <summary>
        /// On success, a paused task returns to the solar-system UI if the character is in space. A
        /// task still running is first paused with animation and then does the same. On failure,
        /// the task resumes only when m_neeRresumeWhenStrikeFailed is set and the task is paused.
        /// </summary>
        public void OnStrikeEnd(bool success)
        {
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (success)
            {
                if (State == Task.TaskState.Paused)
                {
                    if (ctx.GetLBCharacter().IsInSpace())
                    {
                        CommonStrikeUtil.ReturnToSolarSystemUITask();
                    }
                }
                else
                {
                    PauseActionPlanUITask(() =>
                    {
                        if (ctx.GetLBCharacter().IsInSpace())
                        {
                            CommonStrikeUtil.ReturnToSolarSystemUITask();
                        }
                    }, false, false);
                }
            }
            else
            {
                if (m_neeRresumeWhenStrikeFailed)
                {
                    if (State == Task.TaskState.Paused)
                    {
                        Resume(null);
                    }
                }
            }
        }

        #endregion

        #region CommonStrikeUtil.IStrikeSrcUITask

        /// <summary>
        /// Pauses without animation, and onEnd runs right after Pause.
        /// </summary>
        public void BeforeEnterSpaceStationUITask(Action onEnd)
        {
            PauseActionPlanUITask(onEnd, true);
        }

        /// <summary>
        /// The no-animation pause path runs synchronously, so the task is already paused when onEnd
        /// receives the current intent.
        /// </summary>
        public void BeforeChooseShipForStrike(Action<UIIntent, bool> onEnd)
        {
            PauseActionPlanUITask(() => { }, true);
            if (onEnd != null)
            {
                onEnd(CurrentIntent, true);
            }
        }

        #endregion

        /// <summary>
        /// Public tab selection with no function lock check and no save to client custom data. For
        /// a new tab, onEnd goes to the update pipeline. For the current tab, onEnd is called at
        /// once with true.
        /// </summary>
        public void SelectActionPlanTab(ActionPlanTabType tabType, Action<bool> onEnd = null)
        {
            if (tabType != m_currTabType)
            {
                m_currTabType = tabType;
                SetPipeLineMask(PipeLineMaskType.TabChanged);
                StartUpdatePipeLine(null, false, false, true, onEnd);
            }
            else
            {
                if (onEnd != null)
                {
                    onEnd(true);
                }
            }
        }
    }
}
