/*
 * Drives the chapter story panel. It loads one prefab layer with two controllers and sorts the
 * current chapter goal quest's completion conditions into story, sub-item and branch lists, which
 * it hands to the chapter controller for display. Clicks on the panel either send a completion
 * confirm through QuestCompleteComfirmReqTask or send the player to another screen. Every
 * navigation goes through the close, switch-task and switch-tab events, so a host that subscribes
 * to them controls when the panel closes and the next UI task starts. Quest network handlers,
 * registered while running and removed on pause and stop, rerun the update pipeline or patch
 * single entries.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.TaskNs;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// A UITaskBase subclass that supplies its own layer and controller descriptors and overrides
    /// the pipeline hooks. Within this class, UpdateView relies on m_mainCtrl having been set by
    /// InitAllUIControllers and on m_isPlayPanelOpenAnim having been set by UpdateDataCache.
    /// </summary>
    public class StoryUITask: UITaskBase
    {
        /// <summary>
        /// Raised with m_currStoryQuest from the story button. It is also raised with the clicked
        /// quest id when a branch sub item that is neither missing nor waiting for confirm is
        /// clicked. Nothing happens when there is no subscriber.
        /// </summary>
        public event Action<int> EventOnStoryGoImmediateButtonClick;

        /// <summary>
        /// Arguments are the callback to run after the panel pauses, an ignore-animation flag and a
        /// repeatable-guide flag. Every navigation path here starts inside that callback, so
        /// without a subscriber that invokes it, no navigation happens.
        /// </summary>
        public event Action<Action, bool, bool> EventOnRequestStoryUIClose;

        /// <summary>
        /// The subscriber passes an intent into the callback. Most handlers cast it to
        /// UIIntentReturnable and hand its PrevTaskIntent to the next task, so that task can return
        /// to wherever the story panel came from.
        /// </summary>
        public event Action<Action<UIIntent>> EventOnRequestSwitchTask;

        /// <summary>
        /// Argument order is tab type, repeatable-guide flag, int parameter, extra object. This
        /// differs from the parameter order of RequestSwitchTab, which reorders them before
        /// raising.
        /// </summary>
        public event Action<ActionPlanTabType, bool, int, System.Object> EventOnRequestSwitchTab;

        /// <summary>
        /// Raised by GotoSpaceSignal with the hangar index of a ship that has a scan equip, when
        /// the player is not in space.
        /// </summary>
        public event Action<int> EventOnLeaveStationWithFixedShip;

        /// <summary>
        /// Set by UpdateView during the init pipeline and consumed by PostUpdateView, which then
        /// pauses the task instead of running the normal post-update.
        /// </summary>
        private bool m_isTaskInit;
        /// <summary>
        /// Snapshot of the chapter goal quest, taken in UpdateViewStory. It stays null until the
        /// first story update, and the network handlers return early while it is null.
        /// </summary>
        private LBProcessingQuestBase m_currChapterGoalQuest;
        /// <summary>
        /// True while a claim-all chain is confirming waiting sub quests one after another before
        /// the goal quest. It is cleared when the goal quest confirm is sent or when any confirm
        /// fails.
        /// </summary>
        private bool m_finishAllQuest;
        /// <summary>
        /// Sub-item quest ids that are neither completed nor waiting for confirm. When this list is
        /// empty, OnChapterGoalQuestButtonClick runs its diagnostic checks.
        /// </summary>
        private List<int> m_inProcessSubQuestList;
        /// <summary>
        /// Display order handed to the controller: waiting, then in process, then branch, then
        /// completed sub items. OnQuestCompCondParamUpdate uses it to locate a single entry.
        /// </summary>
        private List<int> m_subQuestList;
        /// <summary>
        /// Sub items waiting for confirm. FinishChapterGoalQuest always confirms entry 0, and
        /// OnQuestCompleteAck removes each confirmed id during a claim-all chain.
        /// </summary>
        private List<int> m_waitForCompleteSubQuestList;
        /// <summary>
        /// Ids of processing quests whose branch config points at the current chapter goal quest.
        /// </summary>
        private List<int> m_branchQuestList;
        /// <summary>
        /// Story-type condition quest ids, in the order of the goal quest's condition list.
        /// </summary>
        public List<int> m_mainStoryList;
        /// <summary>
        /// Number of conditions treated as done: sub items that are completed or waiting, plus
        /// story quests that are completed or lack the record-complete flag. It is compared with
        /// the condition count to decide whether the reward can be claimed.
        /// </summary>
        public int m_waitOrAlreadyCompelteCount;
        /// <summary>
        /// Id of the story quest the go button targets. It is 0 only briefly inside
        /// UpdateViewStory, before the fallback to the last story entry.
        /// </summary>
        private int m_currStoryQuest;
        /// <summary>
        /// Quest logic block, fetched once in the constructor. Some methods fetch it again through
        /// PlayerCtx.GetLBQuest() instead.
        /// </summary>
        private LogicBlockQuestClient m_lbStory;
        /// <summary>
        /// Set from outside through SetBackGroundManager and may be null. It is forwarded to the
        /// tasks this panel opens and told when the panel leaves the background.
        /// </summary>
        private IUIBackgroundManager m_backgroundManager;
        /// <summary>
        /// Whether the next UpdateView animates the panel opening. It is read from the intent
        /// parameter in UpdateDataCache.
        /// </summary>
        private bool m_isPlayPanelOpenAnim;
        /// <summary>
        /// Controller at index 0 of the controller array. It also holds the chapter controller used
        /// for almost all panel updates.
        /// </summary>
        private StoryUIController m_mainCtrl;
        /// <summary>
        /// The item info task opened last, kept so that a second click on the same reward item
        /// toggles it off.
        /// </summary>
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask;
        private UITaskBase.LayerDesc[] m_layerDescArray;
        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray;

        /// <summary>
        /// Intent parameter key, used exactly as spelled by every setter and reader in this class.
        /// </summary>
        public const string IsPlayPanelOpenAaim_ParamKey = "IsPlayPanelOpenAaim";
        public const string TaskName = "StoryUITask";

        /// <summary>
        /// Allocates the lists once; UpdateViewStory only clears and refills them. Because
        /// m_lbStory is read here, the player context must already exist when the task is
        /// constructed.
        /// </summary>
        public StoryUITask(string name)
            : base(name)
        {
            m_inProcessSubQuestList = new List<int>();
            m_subQuestList = new List<int>();
            m_waitForCompleteSubQuestList = new List<int>();
            m_branchQuestList = new List<int>();
            m_mainStoryList = new List<int>();
            m_lbStory = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBQuest();

            // A single UI layer named "StoryUILayer", backed by the story prefab. Both controller
            // descriptors attach to it by that name.
            m_layerDescArray = new UITaskBase.LayerDesc[]
            {
                new UITaskBase.LayerDesc()
                {
                    m_layerName = "StoryUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Activity/StoryUIPrefab.prefab",
                    m_isUILayer = true,
                },
            };

            // Order matters: InitAllUIControllers reads index 0 as the StoryUIController at the
            // prefab root and index 1 as the ChapterStoryUIController under "StoryUIPrefab/Story".
            m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
            {
                new UITaskBase.UIControllerDesc()
                {
                    m_attachLayerName = "StoryUILayer",
                    m_attachPath = "StoryUIPrefab",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.StoryUIController"),
                    m_ctrlName = nameof(StoryUIController),
                },

                new UITaskBase.UIControllerDesc()
                {
                    m_attachLayerName = "StoryUILayer",
                    m_attachPath = "StoryUIPrefab/Story",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ChapterStoryUIController"),
                    m_ctrlName = nameof(ChapterStoryUIController),
                },
            };
        }
        /// <summary>
        /// Builds a custom intent carrying the open-animation flag and starts the task. A failed
        /// start is logged, and the result is the started task cast to StoryUITask, which is null
        /// when the start failed.
        /// </summary>
        public static StoryUITask StartStoryUITask(bool isPlayOpenAnim = true, Action onResLoadEnd = null)
        {
            var intent = new UIIntentCustom(StoryUITask.TaskName, null);
            intent.SetParam(IsPlayPanelOpenAaim_ParamKey, isPlayOpenAnim);

            UITaskBase uiTask = UIManager.Instance.StartUITask(intent, false, false, onResLoadEnd, null);
            if (uiTask == null)
            {
                Debug.LogError("StartStoryUITask Fail !");
            }
            return uiTask as StoryUITask;
        }

        /// <summary>
        /// Restarts the task with its current intent, which must be the UIIntentCustom built by
        /// StartStoryUITask. isImmediate true stores false for the animation flag, which
        /// UpdateDataCache then reads and resets.
        /// </summary>
        public void ShowStoryPanel(bool isImmediate = false, Action<bool> onEnd = null)
        {
            var intent = CurrentIntent as UIIntentCustom;
            intent.SetParam(IsPlayPanelOpenAaim_ParamKey, !isImmediate);
            UIManager.Instance.StartUITask(intent, false, false, null, onEnd);
        }

        /// <summary>
        /// When the task is not running, the callback runs at once with true and nothing is played.
        /// Otherwise the hide process plays, and the task pauses before the callback receives the
        /// process result.
        /// </summary>
        public void HideStoryPanel(bool isImmediate, Action<bool> onEnd = null)
        {
            // Covers a paused or stopped task, so callers can hide unconditionally and still get
            // their callback.
            if (State != Task.TaskState.Running)
            {
                onEnd?.Invoke(true);
                return;
            }

            var showOrHidProcess = m_mainCtrl.GetPanelShowOrHideProcess(false, isImmediate);
            this.PlayUIProcess(showOrHidProcess, true, (process, result) =>
            {
                // The pause comes after the hide animation, so OnPause removes the network
                // handlers only once the panel is already out of view.
                this.Pause();
                onEnd?.Invoke(result);
            });
        }
        /// <summary>
        /// Does nothing until InitAllUIControllers has created the main controller.
        /// </summary>
        public void SetPanelPostion(Vector3 position)
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetPanelPosition(position);
            }
        }

        /// <summary>
        /// Only reorders a layer that is already in the stack; a layer that is not pushed is left
        /// alone.
        /// </summary>
        public void BringLayerToTop()
        {
            if (MainLayer != null && this.MainLayer.State == SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.BringLayerToTop(this.MainLayer as UISceneLayer);
            }

        }

        /// <summary>
        /// Pushes the main layer back if it left the stack. It also re-adds the network handlers,
        /// which OnPause removed, before the base resume pipeline runs.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            this.RegisterNetWorkEvent();
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Removes the network handlers while paused and writes the current mode into the intent,
        /// so a later resume with that intent restores the same mode.
        /// </summary>
        protected override void OnPause()
        {
            this.UnRegisterNetWorkEvent();
            m_currIntent.TargetMode = m_currMode;
            base.OnPause();
        }

        /// <summary>
        /// UI handlers are removed only when controllers were created, because UnRegisterUIEvent
        /// dereferences m_mainCtrl. Network handlers are removed only when a player context is
        /// available.
        /// </summary>
        protected override void OnStop()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.Clear();
                this.UnRegisterUIEvent();
            }
            
            if (this.PlayerCtx != null)
            {
                this.UnRegisterNetWorkEvent();
            }

            base.OnStop();
        }

        public void SetBackGroundManager(IUIBackgroundManager backgroundManager)
        {
            m_backgroundManager = backgroundManager;
        }

        /// <summary>
        /// Returning true opts this task into loading the paths from CollectAllDynamicResForLoad.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// Returning true opts this task into UpdateDataCache.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// Reads the open-animation flag from the intent and immediately resets it to false. An
        /// update started later without a new ShowStoryPanel, such as one from a network handler,
        /// therefore skips the open animation. A missing key also yields false.
        /// </summary>
        protected override void UpdateDataCache()
        {
            var uiIntent = this.m_currIntent as UIIntentCustom;
            if (uiIntent != null)
            {
                object param_panelShowAnim = null;
                if (uiIntent.TryGetParam(IsPlayPanelOpenAaim_ParamKey, out param_panelShowAnim))
                {
                    this.m_isPlayPanelOpenAnim = (bool)param_panelShowAnim;
                    uiIntent.SetParam(IsPlayPanelOpenAaim_ParamKey, false);
                }
                else
                {
                    this.m_isPlayPanelOpenAnim = false;
                }

            }
        }

        /// <summary>
        /// Always collects five currency and experience icons plus the common item icon set. When
        /// there is a chapter goal quest, it also adds each of its reward icons and the quest's own
        /// icon. With no goal quest only the common entries are returned.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var resPathList = new List<string>();
            ///通用资源加载///
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/BindMoney.png@BindMoney");
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/RealMoney.png@RealMoney");
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/TradeMoney.png@TradeMoney");
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/honor01.png@honor01");
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/ExpIconImage.png@ExpIconImage");
            StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);

            // The goal quest is resolved here as well so that its icons are already in
            // m_dynamicResCacheDict when UpdateViewStory passes that cache to the controller.
            LBProcessingQuestBase chapterGoalQuest = m_lbStory.GetCurrChapterGoalQuest();
            if (chapterGoalQuest != null)
            {
                foreach (var reward in chapterGoalQuest.GetReward())
                {
                    resPathList.Add(QuestUIHelper.GetQuestRewardIconResPathWithInfo(reward));
                }
                resPathList.Add(CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/",chapterGoalQuest.GetConfInfo().IconResPath));
            }
            return resPathList;
        }

        /// <summary>
        /// Wires the controllers created by the base class to this task's handlers.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // With no controllers there is nothing to wire, and m_mainCtrl stays null.
            if (m_uiCtrlArray.Length <= 0)
            {
                return;
            }
            // The indices follow the order of m_uiCtrlDescArray built in the constructor.
            m_mainCtrl = m_uiCtrlArray[0] as StoryUIController;
            m_mainCtrl.ChapterStoryCtrl = m_uiCtrlArray[1] as ChapterStoryUIController;
            this.RegisterUIEvent();
            this.RegisterNetWorkEvent();
        }

        /// <summary>
        /// Builds one parallel animation process. The story-panel child is added only when a
        /// chapter goal quest exists. On the init pipeline nothing is played and PostUpdateView
        /// pauses the task. On resume the whole-panel process is added and the guide step runs when
        /// playback ends. Any other update plays only the story-panel part. For example, a resume
        /// with a goal quest and the flag true plays both opening animations; a resume without a
        /// goal quest hides the panel immediately.
        /// </summary>
        protected override void UpdateView()
        {
            CommonUIStateEffectProcess aniProcess = UIProcessFactory.CreateCommonUIStateEffectProcess
                (UIProcess.ProcessExecMode.Parallel);

            // Chapter progress is shown only while the quest logic reports a current chapter goal
            // quest.
            bool isInStory = m_lbStory.GetCurrChapterGoalQuest() != null;
            if (isInStory)
            {
                this.UpdateViewStory();
                // The second argument is passed the same way HideStoryPanel passes isImmediate, so
                // a false animation flag shows the panel at once.
                var showOrHidProcess = m_mainCtrl.GetStoryPanelShowOrHideProcess(isInStory, !this.m_isPlayPanelOpenAnim);
                aniProcess.AddChild(showOrHidProcess);
            }
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                //InitView流程还没UI资源，无法播放动画，所以直接前台调用Pause，等待操作后刷新UpdateView
                this.m_isTaskInit = true;
            }
            else if (m_currPipeLineCtx.m_isTaskResume)
            {
                // Without a goal quest this asks for the panel to hide with no animation, whatever
                // the animation flag holds.
                var showOrHidProcess = m_mainCtrl.GetPanelShowOrHideProcess(isInStory, isInStory ? !m_isPlayPanelOpenAnim : true);
                aniProcess.AddChild(showOrHidProcess);
                this.PlayUIProcess(aniProcess,true,(parentProcess, result)=> 
                { 
                    // Runs after the resume animation so the repeatable guide points at the reward
                    // button in its final position.
                    this.RepeatGuideStep();
                });
            }
            else
            {
                this.PlayUIProcess(aniProcess, true, null, false);
            }

        }

        /// <summary>
        /// Clears every list and counter and rebuilds them from the goal quest's conditions. The
        /// goal quest must be non-null, which UpdateView checks first. Example: the conditions are
        /// sub item A completed, B waiting, C in process, and story quests S1 completed, S2 without
        /// the record flag, and S3 in progress with the flag. The count becomes 4 (A, B, S1, S2),
        /// and the main story list becomes [S1, S2, S3].
        /// </summary>
        private void UpdateViewStory()
        {
            LBProcessingQuestBase chapterGoalQuest = m_lbStory.GetCurrChapterGoalQuest();
            m_currChapterGoalQuest = chapterGoalQuest;
            m_inProcessSubQuestList.Clear();
            m_waitForCompleteSubQuestList.Clear();
            m_subQuestList.Clear();
            m_branchQuestList.Clear();
            m_mainStoryList.Clear();
            m_waitOrAlreadyCompelteCount = 0;
            m_currStoryQuest = 0;

            // Completed sub items are collected locally because they are only needed at the end of
            // the display order.
            List<int> completeSubItemList = new List<int>();
            foreach (var completeCond in chapterGoalQuest.GetCompleteCondList())
            {
                // Each condition's P1 is read as a quest id and looked up in quest config.
                // Conditions whose quest type is neither chapter sub item nor story are skipped
                // and never counted.
                int storyQuestId = completeCond.P1;
                ConfigDataQuestInfo questConfigData = m_lbStory
                    .GetQuestConfigData(storyQuestId);
                if (questConfigData.QuestType == QuestType.QuestType_ChapterSubItem)
                {
                    // Completed and waiting sub items both count toward the claimable total, but
                    // they go to different lists because only waiting ones still need a confirm.
                    if (m_lbStory.IsQuestCompleted(storyQuestId))
                    {
                        m_waitOrAlreadyCompelteCount++;
                        completeSubItemList.Add(storyQuestId);
                    }
                    else if (m_lbStory.IsQuestWaitForComplete(storyQuestId))
                    {
                        m_waitOrAlreadyCompelteCount++;
                        m_waitForCompleteSubQuestList.Add(storyQuestId);
                    }
                    else
                    {
                        m_inProcessSubQuestList.Add(storyQuestId);
                    }
                }
                else
                if (questConfigData.QuestType == QuestType.QuestType_Story)
                {
                    // A story quest counts as done when it is completed, or when its config lacks
                    // QuestFlag_RecordComplete, whatever its progress. Every story condition is
                    // listed, counted or not.
                    if (m_lbStory.IsQuestCompleted(storyQuestId) || !LBProcessingQuestBase.CheckQuestFlag(questConfigData, QuestFlag.QuestFlag_RecordComplete))
                    {
                        m_waitOrAlreadyCompelteCount++;
                    }
                    m_mainStoryList.Add(storyQuestId);
                }
            }

            //计算当前的mainStoryList
            m_currStoryQuest = 0;
            // The first story id, in condition order, that has a processing instance or sits in
            // the wait-for-accept list becomes the go button's target.
            foreach (var id in m_mainStoryList)
            {
                var quest = m_lbStory.GetFirstProcessingQuestByConfigId(id);
                if (quest != null || m_lbStory.IsQuestInWaitForAcceptList(id))
                {
                    m_currStoryQuest = id;
                    break;
                }

            }
            // When no story quest is active, the last story entry is shown. This needs at least
            // one story-type condition in the list.
            if (m_currStoryQuest == 0)
            {
                //如果剧情任务已刷完，则显示最后一个剧情任务
                m_currStoryQuest = this.m_mainStoryList[this.m_mainStoryList.Count - 1];
            }

            // Branch quests are not conditions of the goal quest. They are found by scanning all
            // processing quests for a branch config whose relative chapter goal id matches.
            foreach (var quest in m_lbStory.GetProcessingQuestList())
            {
                ConfigDataChapterBranchQuestInfo branchInfo =
                    ConfigDataHelper.ConfigDataLoader.GetConfigDataChapterBranchQuestInfo(quest.GetQuestId());
                if (branchInfo != null && branchInfo.RelativeChapterGoalQuestId == m_currChapterGoalQuest.GetQuestId())
                {
                    m_branchQuestList.Add(quest.GetQuestId());
                }
            }

            // Continuing the example with one branch quest X, the display order is [B, C, X, A].
            m_subQuestList.AddRange(m_waitForCompleteSubQuestList);
            m_subQuestList.AddRange(m_inProcessSubQuestList);
            m_subQuestList.AddRange(m_branchQuestList);
            m_subQuestList.AddRange(completeSubItemList);
            // The controller receives the cache so it can set the icons gathered by
            // CollectAllDynamicResForLoad.
            m_mainCtrl.ChapterStoryCtrl.UpdataChapterStoryInfo(m_lbStory, m_waitOrAlreadyCompelteCount, m_currChapterGoalQuest,
                m_currStoryQuest, m_subQuestList, this.m_dynamicResCacheDict);
        }

        /// <summary>
        /// Consumes m_isTaskInit: the first init update pauses the task instead of finishing
        /// normally, and every later update goes to the base.
        /// </summary>
        protected override void PostUpdateView()
        {
            if (m_isTaskInit)
            {
                Pause();
                this.m_isTaskInit = false;
            }
            else
            {
                base.PostUpdateView();
            }

        }

        /// <summary>
        /// Has no IsUIInputEnable check. It is also called directly from
        /// OnChapterSubItemButtonClick with a null controller.
        /// </summary>
        private void OnStoryQuestButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnQuestStrikeButtonClick");
            if(EventOnStoryGoImmediateButtonClick != null)
            {
                EventOnStoryGoImmediateButtonClick(m_currStoryQuest);
            }
            
        }

        /// <summary>
        /// Runs diagnostic logging, then decides whether the reward can be claimed. If so, it
        /// either asks the player to return to the mother ship or starts the claim-all confirm
        /// chain.
        /// </summary>
        private void OnChapterGoalQuestButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("ActivityInfoUITask  OnChapterGoalGetRewardClick");
            if (!IsUIInputEnable)
            {
                return;
            }
            // Diagnostics run only when no sub item is still in progress and the goal is not yet
            // waiting for confirm. They log an error for each unfinished QuestComplete condition
            // whose quest is missing or is not a processing sub item, and for a mismatch between
            // runtime parameter count and config condition count. They never stop the flow.
            if (m_inProcessSubQuestList.Count == 0 && !m_currChapterGoalQuest.IsCompleteWaitConfirm())
            {
                var currChapterGoalQuestConfData = m_currChapterGoalQuest.GetConfInfo();
                foreach (var cond in currChapterGoalQuestConfData.CompleteCondList)
                {
                    if(cond.CondType == QuestCompleteCondType.QuestCompleteCondType_QuestComplete)
                    {
                        if (!m_lbStory.IsQuestCompleted(cond.P1))
                        {
                            LBProcessingQuestBase quest = m_lbStory.GetFirstProcessingQuestByConfigId(cond.P1);
                            if (quest != null)
                            {
                                if (!quest.IsChapterSubItemQuest())
                                {
                                    Debug.LogError($"任务{cond.P1}已接但未完成，请先完成该任务");
                                }
                            }
                            else
                            {
                                Debug.LogError($"任务{cond.P1}未完成。如果确认完成过，请检查任务存储下标是否已填写，并且是唯一的数值。如果检查正确可能是存储下标有过修改");
                            }
                        }
                    }
                }
                if(m_currChapterGoalQuest.GetCompleteCondParamList().Count != currChapterGoalQuestConfData.CompleteCondList.Count)
                {
                    Debug.LogError($"章节任务{m_currChapterGoalQuest.GetQuestId()} 数据错误，CompleteCondParamList与CompleteCondList不匹配");
                }
            }

            // Example: with 5 conditions and a counted total of 4, the not-complete tip is shown
            // unless the goal quest is already waiting for confirm, in which case claiming
            // proceeds anyway.
            if (m_waitOrAlreadyCompelteCount < m_currChapterGoalQuest.GetCompleteCondList().Count
                && !m_currChapterGoalQuest.IsCompleteWaitConfirm())
            {
                TipWindowUITask.ShowTipWindow(
                    StringFormatUtil.GetStringInStringTableWithId(
                        StringTableId.StringTableId_QuestRewardCannotGet_QuestNotComplete));
            }
            else
            {
                // Claiming needs the character to be staying with the mother ship; otherwise the
                // enter-station box is shown with enterBase true.
                if (!this.PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
                {
                    this.ShowMsgBoxForEnterStation(true);
                }
                else
                {
                    // The flag is set before the first confirm so that OnQuestCompleteAck keeps
                    // the chain going after each acknowledgement.
                    this.m_finishAllQuest = true;
                    this.FinishChapterGoalQuest();
                }

            }
        }

        /// <summary>
        /// A quest with no processing instance is treated as already rewarded, which is what
        /// completed sub items hit. A quest waiting for confirm sends a confirm, and a branch quest
        /// raises the go event with its own id. Any other quest is routed by its completion
        /// condition types.
        /// </summary>
        private void OnChapterSubItemButtonClick(int questId,bool isBranchQuest)
        {
            Debug.Log($"ActivityInfoUITask  OnChapterSubItemButtonClick questId:{questId}");
            if (!IsUIInputEnable)
            {
                return;
            }
            var questInfo = m_lbStory.GetFirstProcessingQuestByConfigId(questId);
            if (questInfo == null)
            {
                TipWindowUITask.ShowTipWindow(
                    StringFormatUtil.GetStringInStringTableWithId(
                        StringTableId.StringTableId_QuestRewardAlreadyGet));
            }
            else if (questInfo.IsCompleteWaitConfirm())
            {
                var questConfirmTask = new QuestCompleteComfirmReqTask(questInfo.GetInstanceId());
                questConfirmTask.Start();
            }
            else
            {
                if (isBranchQuest)
                {
                    if (EventOnStoryGoImmediateButtonClick != null)
                    {
                        EventOnStoryGoImmediateButtonClick(questId);
                    }
                    return;
                }

                // QuestComplete returns at once to the story go button. Every other case breaks
                // and the loop continues, so a quest with several conditions can start several
                // navigations. Unknown types are only logged.
                foreach (var cond in questInfo.GetCompleteCondList())
                {
                    Debug.Log($"ActivityInfoUITask OnChapterSubItemButtonClick CondType:{cond.CondType}");
                    switch (cond.CondType)
                    {
                        case QuestCompleteCondType.QuestCompleteCondType_QuestComplete:
                            OnStoryQuestButtonClick(null);
                            return;
                        case QuestCompleteCondType.QuestCompleteCondType_ProduceItem:
                            GotoProduce_ProduceItem(cond);
                            break;
                        case QuestCompleteCondType.QuestCompleteCondType_ProduceComplete:
                            GoToProduce_ProduceComplete();
                            break;
                        case QuestCompleteCondType.QuestCompleteCondType_CrackComplete:
                            GotoCrack_CrackComplete();
                            break;
                        case QuestCompleteCondType.QuestCompleteCondType_TechUpgrade:
                            GotoTech_TechUpgrade();
                            break;
                        case QuestCompleteCondType.QuestCompleteCondType_CaptainShipUnlockShip:
                            GotoCaptain_CaptainShipUnlockShip();
                            break;
                        case QuestCompleteCondType.QuestCompleteCondType_CaptainLevelup:
                        case QuestCompleteCondType.QuestCompleteCondType_PossessOfCaptain:
                            GotoCaptain_Training();
                            break;
                        case QuestCompleteCondType.QuestCompleteCondType_CaptainFeatsLearn:
                            GotoCaptain_Learning();
                            break;
                        case QuestCompleteCondType.QuestCompleteCondType_ShipWeaponEquipSlotSet:
                            GotoShipHangar_ShipWeaponEquipSlotSet(cond);
                            break;
                        case QuestCompleteCondType.QuestCompleteCondType_ShipAmmoSet:
                            this.GotoShipHangar_ShipAmmoSet(cond);
                            break;
                        case QuestCompleteCondType.QuestCompleteCondType_UnpackShipInHangar:
                            this.GotoShipHangar_UnpackShip(cond);
                            break;
                        case QuestCompleteCondType.QuestCompleteCondType_SkillLearn:
                            GotoCharacter_Skill(questInfo);
                            break;
                        case QuestCompleteCondType.QuestCompleteCondType_DrivingLicenseUpgrade:
                            GotoCharacter_Driving(questInfo);
                            break;
                        case QuestCompleteCondType.QuestCompleteCondType_PropertiesPointAdd:
                        case QuestCompleteCondType.QuestCompleteCondType_PropertiesPointAddCount:
                            GotoCharacter_PropertiesPointAdd(questInfo);
                            break;
                        case QuestCompleteCondType.QuestCompleteCondType_ChipSet:
                            GotoCharacter_ChipSet(questInfo);
                            break;
                        case QuestCompleteCondType.QuestCompleteCondType_Level:
                            GotoCharacter_Level();
                            break;
                        case QuestCompleteCondType.QuestCompleteCondType_NpcShopPurchase:
                            GotoNpcShop_Purchase(questInfo);
                            break;
                        case QuestCompleteCondType.QuestCompleteCondType_InfectQuestComplete:
                            GotoStarMap_Infect();
                            break;
                        case QuestCompleteCondType.QuestCompleteCondType_WormholeComplete:
                            GotoStarMap_Wormhole();
                            break;
                        case QuestCompleteCondType.QuestCompleteCondType_FreeSignalQuestComplete:
                            // For this condition type P1 holds the quest type passed to the star
                            // map guide.
                            GotoStarMap_FreeQuest((QuestType)cond.P1);
                            break;
                        case QuestCompleteCondType.QuestCompleteCondType_DelegateSignalWithCaptain:
                            GotoStarMap_DelegateSignal(cond);
                            break;
                        case QuestCompleteCondType.QuestCompleteCondType_InvadeComplete:
                            GotoStarMap_Invade();
                            break;
                        case QuestCompleteCondType.QuestCompleteCondType_ScienceExploreQuestComplete:
                            GotoScienceExplore();
                            break;
                        case QuestCompleteCondType.QuestCompleteCondType_TradeNpcSalePrice:
                        case QuestCompleteCondType.QuestCompleteCondType_TradeNpcSale:
                            GoToPersonalTrade();
                            break;
                        case QuestCompleteCondType.QuestCompleteCondType_SceneTypeEvent:
                            // P1 is cast to a scene type; GotoSpaceSignal ignores every type
                            // except SceneType_SpaceSignal.
                            GotoSpaceSignal((SceneType)cond.P1);
                            break;
                        default:
                            Debug.LogError($"{cond} 还未处理,请告知程序添加");
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Clicking the item whose info task is already open only clears the stored reference, so
        /// the next click on it opens a new one. Any other item opens info at the chapter
        /// controller's dummy position.
        /// </summary>
        private void OnRewardItemClick(CommonItemIconUIController commonItemIconCtrl, int itemIndex)
        {
            Debug.Log("ActivityInfoUITask::OnChapterStoryRewardItemClick");
            if (!IsUIInputEnable)
            {
                return;
            }
            var rewardData = commonItemIconCtrl.ItemData as ItemInfo;

            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(rewardData.m_type, rewardData.m_configId))
            {
                this.CloseItemSimpleInfoPanel();
            }
            else
            {
                this.ShowItemSimpleInfoPanel(rewardData, m_mainCtrl.ChapterStoryCtrl.ItemSimpleInfoDummy.position,
                    ItemSimpleInfoUITask.PositionType.UseInput);
            }
        }

        /// <summary>
        /// Opens the loss warning window at the chapter controller's dummy position, with a zero
        /// offset and 0 as the fourth argument.
        /// </summary>
        protected void OnLossWarningButtonClick(bool isDanger)
        {
            LossWarningWindowUITask.ShowLossWarningWindowUITask(
              isDanger,
              m_mainCtrl.ChapterStoryCtrl.GetLossWarningWindowDummyPos(),
              Vector2.zero,
              0,
              LossWarningWindowUITask.LossWarningWindowPos.UseInput
              );
        }

        /// <summary>
        /// A successful accept, shown by result 0, rebuilds the view only while a chapter goal
        /// quest exists; failures are ignored.
        /// </summary>
        protected void OnQuestAcceptAck(int result, int questInstanceID)
        {
            if (result == 0 && m_lbStory.GetCurrChapterGoalQuest() != null)
            {
                this.StartUpdatePipeLine(null, true, false, true, null);
            }
        }

        /// <summary>
        /// When the goal quest starts waiting for confirm, only its info is patched. A sub item
        /// that starts waiting triggers a full rebuild so it moves into the waiting group. Other
        /// quest types are ignored. The instance id must resolve to a processing quest.
        /// </summary>
        protected void OnQuestWaitForCompleteNtf(int questInstanceID)
        {
            if (m_currChapterGoalQuest == null)
            {
                return;
            }
            var quset = m_lbStory.GetProcessingQuestByInstanceId(questInstanceID);
            if (quset.IsChapterGoalQuest())
            {
                m_mainCtrl.ChapterStoryCtrl.UpdataChapterGoalQuestInfo(m_lbStory, 0, quset,m_dynamicResCacheDict);
            }
            else
            if (quset.IsChapterSubItemQuest())
            {
                this.StartUpdatePipeLine(null, true, false, true, null);
            }
        }

        /// <summary>
        /// Checks run in order: failure, then current story quest, then goal quest, then waiting
        /// sub item; ids matching none of these are ignored. Claim-all example with waiting list
        /// [B, D]: ack B removes B and confirms D, ack D empties the list and confirms the goal,
        /// and ack goal closes the panel and returns to the previous task.
        /// </summary>
        protected void OnQuestCompleteAck(int result, int questId,List<QuestRewardInfo> rewardList, bool diableReturnStationNotice)
        {
            if (m_currChapterGoalQuest == null)
            {
                return;
            }
            // Any failed confirm rebuilds the view from logic state and ends the claim-all chain.
            if (result != 0)
            {
                this.m_finishAllQuest = false;
                this.StartUpdatePipeLine(null, true, false, true, null);
            }
            else
            if (questId == m_currStoryQuest)
            {
                this.StartUpdatePipeLine(null, true, false, true, null);
            }
            else
            if (questId == m_currChapterGoalQuest.GetQuestId())
            {
                // The panel closes without animation, and the switch-task callback then returns to
                // the intent the story panel was opened from, when that intent is returnable.
                CloseStoryPanel(() =>
                {
                    RequestSwitchTask((intent) =>
                    {
                        var intentEx = intent as UIIntentReturnable;
                        if (intentEx != null)
                        {
                            UIManager.Instance.ReturnUITask(intentEx.PrevTaskIntent, null);
                        }
                    });
                },true);
            }
            else
            if (m_waitForCompleteSubQuestList.Contains(questId))
            {
                if (this.m_finishAllQuest)
                {
                    // The removal must come first because FinishChapterGoalQuest confirms entry 0
                    // of the remaining list.
                    m_waitForCompleteSubQuestList.Remove(questId);
                    FinishChapterGoalQuest();
                }
                else
                {
                    this.StartUpdatePipeLine(null, true, false, true, null);
                }
            }
        }

        /// <summary>
        /// Only sub-item quests are re-rendered, as a single entry found through m_subQuestList;
        /// other quests and null are ignored.
        /// </summary>
        protected void OnQuestCompCondParamUpdate(LBProcessingQuestBase quest, int condIndex, int param)
        {
            if (m_currChapterGoalQuest == null)
            {
                return;
            }
            if (quest != null)
            {
                if (quest.IsChapterSubItemQuest())
                {
                    m_mainCtrl.ChapterStoryCtrl.UpdateSigleSubQuest(PlayerCtx.GetLBQuest(), m_subQuestList, quest.GetQuestId(),m_dynamicResCacheDict);
                }
            }
        }

        /// <summary>
        /// Sends one confirm per call and relies on OnQuestCompleteAck to call it again. Once no
        /// waiting sub items remain, it clears the chain flag and confirms the goal quest itself.
        /// </summary>
        private void FinishChapterGoalQuest()
        {
            if (this.m_waitForCompleteSubQuestList.Count > 0)
            {
                // The id at index 0 must still have a processing instance, since GetInstanceId is
                // called on the lookup result directly.
                var questInstId = this.PlayerCtx.GetLBQuest().GetFirstProcessingQuestByConfigId(m_waitForCompleteSubQuestList[0]).GetInstanceId();
                var questConfirmTask = new QuestCompleteComfirmReqTask(questInstId);
                questConfirmTask.Start();
            }
            else
            {
                this.m_finishAllQuest = false;
                var questInstId = this.m_currChapterGoalQuest.GetInstanceId();
                var questConfirmTask = new QuestCompleteComfirmReqTask(questInstId);
                questConfirmTask.Start();
            }
        }

        /// <summary>
        /// Generic navigation: close the panel, request a switch, then start a returnable intent
        /// whose task name is the type's Name, with an optional mode. Optionally it leaves the
        /// background and forwards the background manager under the given parameter key. The intent
        /// handed in must be a UIIntentReturnable, since it is cast directly.
        /// </summary>
        private void EnterUITaskDefult(System.Type T,string mode = null,bool leaveCurrBackGround = false, 
            string backgroundManagerParamKey = null)
        {
            this.CloseStoryPanel(() =>
            {
                this.RequestSwitchTask((returnIntent) =>
                {
                    var toUITaskIntent = new UIIntentReturnable(((UIIntentReturnable)returnIntent).PrevTaskIntent, T.Name, mode);
                    if (leaveCurrBackGround)
                    {
                        this.LeaveCurrBackground();
                    }
                    if(!string.IsNullOrEmpty(backgroundManagerParamKey))
                    {
                        toUITaskIntent.SetParam(backgroundManagerParamKey, this.m_backgroundManager);
                    }
                    UITaskBase uiTask = UIManager.Instance.StartUITask(toUITaskIntent);
                    if (uiTask == null)
                    {
                        Debug.Log($"{T.Name} start fail");
                    }
                });
            });
        }

        /// <summary>
        /// enterBase is true for features that need the mother ship and false for those that only
        /// need the character out of space.
        /// </summary>
        private void ShowMsgBoxForEnterStation(bool enterBase)
        {
            MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation(enterBase);
        }

        /// <summary>
        /// Shared shape of the star map and station paths: a closed feature shows the not-open tip
        /// and returns, a wrong location shows the enter-station box, and otherwise the panel
        /// closes and the target guide starts inside the switch callback after leaving the
        /// background.
        /// </summary>
        private void GotoStarMap_DelegateMineral()
        {
            if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_DelegateMineral))
            {
                return;
            }
            if (this.PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                this.CloseStoryPanel(() =>
                {
                    this.RequestSwitchTask((returnIntent) =>
                    {
                        LeaveCurrBackground();
                        StarMapManagerUITask.StartDelegateMineralGuide((returnIntent as UIIntentReturnable).PrevTaskIntent);
                    });
                });
            }
            else
            {
                this.ShowMsgBoxForEnterStation(true);
            }
        }

        private void GotoStarMap_DelegateFight()
        {
            if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_DelegateFight))
            {
                return;
            }
            if (this.PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                this.CloseStoryPanel(() =>
                {
                    this.RequestSwitchTask((returnIntent) =>
                    {
                        LeaveCurrBackground();
                        StarMapManagerUITask.StartStarMapUITaskWithDelegateFightGuide((returnIntent as UIIntentReturnable).PrevTaskIntent);
                    });
                });
            }
            else
            {
                this.ShowMsgBoxForEnterStation(true);
            }
        }

        /// <summary>
        /// Only the not-open tip for SystemFuncType_PVESignal can result from this call; when that
        /// function is open, nothing else happens.
        /// </summary>
        private void GotoStarMap_DelegateTransport()
        {
            if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_PVESignal))
            {
                return;
            }
        }

        /// <summary>
        /// Unlike the delegate paths, this does not check where the character is before navigating.
        /// </summary>
        private void GotoStarMap_FreeQuest(QuestType questType = QuestType.QuestType_None)
        {
            if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_StarMapQuestProbe))
            {
                return;
            }
            this.CloseStoryPanel(() =>
            {
                this.RequestSwitchTask((returnIntent) =>
                {
                    LeaveCurrBackground();
                    StarMapManagerUITask.StartFreeSingnalQuestGuide((returnIntent as UIIntentReturnable).PrevTaskIntent, questType);
                });
            });
        }

        private void GotoStarMap_Wormhole()
        {
            if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_WormHole))
            {
                return;
            }
            this.CloseStoryPanel(() =>
            {
                this.RequestSwitchTask((returnIntent) =>
                {
                    LeaveCurrBackground();
                    StarMapManagerUITask.StartWormHoleRepeatableGuide((returnIntent as UIIntentReturnable).PrevTaskIntent, true);
                });
            });
        }

        private void GotoStarMap_Infect()
        {
            if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_StarMap))
            {
                return;
            }
            this.CloseStoryPanel(() =>
            {
                this.RequestSwitchTask((returnIntent) =>
                {
                    LeaveCurrBackground();
                    StarMapManagerUITask.StartInfectMissonRepeatableGuide((returnIntent as UIIntentReturnable).PrevTaskIntent);
                });
            });
        }

        private void GotoStarMap_Invade()
        {
            if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_PVPSignal))
            {
                return;
            }
            this.CloseStoryPanel(() =>
            {
                this.RequestSwitchTask((returnIntent) =>
                {
                    LeaveCurrBackground();
                    StarMapManagerUITask.StartInvadeSingnalGuide((returnIntent as UIIntentReturnable).PrevTaskIntent);
                });
            });
        }

        /// <summary>
        /// P1 of the condition picks the signal type; signal types other than the three listed do
        /// nothing.
        /// </summary>
        private void GotoStarMap_DelegateSignal(QuestCompleteCondInfo cond)
        {
            switch ((SignalType)cond.P1)
            {
                case SignalType.SignalType_DelegateFight:
                    GotoStarMap_DelegateFight();
                    break;
                case SignalType.SignalType_DelegateMineral:
                    GotoStarMap_DelegateMineral();
                    break;
                case SignalType.SignalType_DelegateTransport:
                    GotoStarMap_DelegateTransport();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// In space, the enter-station box is shown with false. Otherwise the panel closes and
        /// SpaceStationUITask starts directly, with no switch request, quick-jumping to the item
        /// type taken from P1 of the quest config's first condition.
        /// </summary>
        private void GotoNpcShop_Purchase(LBProcessingQuestBase questInfo)
        {
            if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_NpcShop))
            {
                return;
            }
            if (this.PlayerCtx.GetLBCharacter().IsInSpace())
            {
                this.ShowMsgBoxForEnterStation(false);
            }
            else
            {
                this.CloseStoryPanel(() =>
                {
                    var itemType = questInfo.GetConfInfo().CompleteCondList[0].P1;
                    var toTask = new UIIntentCustom(SpaceStationUITask.TaskName, null);
                    toTask.SetParam("QuickJump", 1);
                    toTask.SetParam("ItemType", itemType);
                    SpaceStationUITask uiTask = UIManager.Instance.StartUITask(toTask, true, true, null, null) as SpaceStationUITask;
                    (uiTask)?.HideMenuPanel();
                });
            }
        }

        /// <summary>
        /// When the activity function is open, switches to the Explore tab with parameter 0 and the
        /// guide flag off; otherwise shows the experience tip.
        /// </summary>
        private void GotoCharacter_Level()
        {
            if (FunctionOpenStateUtil.CheckFunctionOpenNotIncludeAnim(SystemFuncType.SystemFuncType_Activity))
            {
                RequestSwitchTab(ActionPlanTabType.Explore, 0, false);
            }
            else
            {
                TipWindowUITask.ShowTipWindow(
                   StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GetCharacterExpTip));
            }
        }

        /// <summary>
        /// Chip setup passes showEnterBase true, so it alone among the character paths requires
        /// staying with the mother ship.
        /// </summary>
        private void GotoCharacter_ChipSet(LBProcessingQuestBase questInfo)
        {
            if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_Chip))
            {
                return;
            }
            this.GotoCharacter(questInfo, true);
        }

        private void GotoCharacter_PropertiesPointAdd(LBProcessingQuestBase questInfo)
        {
            if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_CharacterAddProperty))
            {
                return;
            }
            this.GotoCharacter(questInfo);
        }

        private void GotoCharacter_Driving(LBProcessingQuestBase questInfo)
        {
            if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_DriveLicense))
            {
                return;
            }
            this.GotoCharacter(questInfo);
        }

        private void GotoCharacter_Skill(LBProcessingQuestBase questInfo)
        {
            if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_CharacterSkill))
            {
                return;
            }
            this.GotoCharacter(questInfo);
        }

        /// <summary>
        /// Navigates whenever showEnterBase is false; when it is true, the character must be
        /// staying with the mother ship. The quest is passed to the character task so it can pick
        /// the relevant view.
        /// </summary>
        private void GotoCharacter(LBProcessingQuestBase questInfo,bool showEnterBase = false)
        {
            if (!showEnterBase || this.PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                this.CloseStoryPanel(() =>
                {
                    this.RequestSwitchTask((returnIntent) =>
                    {
                        CharacterInfoUITask.StartSelfCharInfoUITaskForNotForceGuide((returnIntent as UIIntentReturnable).PrevTaskIntent, questInfo);
                    });
                });
            }
            else
            {
                this.ShowMsgBoxForEnterStation(true); 
            }
        }

        /// <summary>
        /// Each hangar wrapper checks its own function, and GotoShipHangar then checks
        /// SystemFuncType_ShipHangar again.
        /// </summary>
        private void GotoShipHangar_UnpackShip(QuestCompleteCondInfo cond)
        {
            if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_ShipHangar))
            {
                return;
            }
            this.GotoShipHangar(ShipHangarRepeatableUserGuideType.AddShip, cond);
        }

        private void GotoShipHangar_ShipAmmoSet(QuestCompleteCondInfo cond)
        {
            if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_ShipHangarAmmoReload))
            {
                return;
            }
            this.GotoShipHangar(ShipHangarRepeatableUserGuideType.AmmoSet, cond);
        }

        private void GotoShipHangar_ShipWeaponEquipSlotSet(QuestCompleteCondInfo cond)
        {
            if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_ShipHangarEquipSlot))
            {
                return;
            }
            // P1 3 selects the low slot guide and P1 2 the middle slot guide; any other value
            // passes Invalid on.
            ShipHangarRepeatableUserGuideType guideType = ShipHangarRepeatableUserGuideType.Invalid;
            if (cond.P1 == 3)
            {
                guideType = ShipHangarRepeatableUserGuideType.LowSlotSet;
            }
            else if (cond.P1 == 2)
            {
                guideType = ShipHangarRepeatableUserGuideType.MiddleSlotSet;
            }
            this.GotoShipHangar(guideType, cond);
        }

        /// <summary>
        /// cond may be null, as GotoSpaceSignal passes, and is read only for the AddShip guide,
        /// where P1 becomes the wanted ship type. The hangar opens in list overview mode with every
        /// list refreshed, the repeatable guide flag set and selection index -1.
        /// </summary>
        private void GotoShipHangar(ShipHangarRepeatableUserGuideType guideType, QuestCompleteCondInfo cond)
        {
            if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_ShipHangar))
            {
                return;
            }
            if (this.PlayerCtx.GetLBCharacter().IsInSpace())
            {
                this.ShowMsgBoxForEnterStation(false);
            }
            else
            {
                this.CloseStoryPanel(() =>
                {
                    this.RequestSwitchTask((returnIntent) =>
                    {
                        LeaveCurrBackground();
                        var toTask = new UIIntentReturnable((returnIntent as UIIntentReturnable).PrevTaskIntent, Runtime.UI.ShipHangarUITask.TaskName, ShipHangarUITask.ShipListOverviewMode);
                        toTask.SetParam(ShipHangarUITask.ParamKey_ShipListRefreshMode, ShipHangarUITask.ShipListRefreshMode_RefreshAll);
                        toTask.SetParam(ShipHangarUITask.ParameKey_IsInRepeatUserGuide, true);
                        toTask.SetParam(ShipHangarUITask.ParamKey_RepeatUserGuideType, guideType);
                        if (guideType == ShipHangarRepeatableUserGuideType.AddShip)
                        {
                            toTask.SetParam(ShipHangarUITask.ParamKey_WantedShipType, (ShipType)cond.P1);
                        }
                        toTask.SetParam(ShipHangarUITask.ParamKey_SelectHangarShipIndex, -1);
                        UITaskBase uiTask = UIManager.Instance.StartUITask(toTask);
                        if (uiTask == null)
                        {
                            Debug.LogError("ShipHangarUITask start fail");
                        }
                    });
                });
            }
        }

        /// <summary>
        /// Same shape as the other captain paths: the character must stay with the mother ship and
        /// at least one captain must be hired. An empty captain list shows the no-captain tip, and
        /// otherwise the captain manager opens with IsCaptainLevelUp set.
        /// </summary>
        private void GotoCaptain_Training()
        {
            if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_CaptainTrain))
            {
                return;
            }
            if (this.PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                if (this.PlayerCtx.GetLBHiredCaptainManagement().GetCaptainList().Count == 0)
                {
                    var configDataLoader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
                    // The tip text is looked up in the default string table through the entry's
                    // ValueStrKey, which needs the config loader to be a ClientConfigDataLoader.
                    var strValue = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_NoCaptainTip).ValueStrKey);
                    TipWindowUITask.ShowTipWindow(strValue);
                }
                else
                {
                    this.CloseStoryPanel(() =>
                    {
                        this.RequestSwitchTask((returnIntent) =>
                        {
                            LeaveCurrBackground();
                            var toTask = new UIIntentReturnable(((UIIntentReturnable)returnIntent).PrevTaskIntent, CaptainManagerUITask.TaskName, null);
                            toTask.SetParam("IsCaptainLevelUp", true);
                            UITaskBase uiTask = UIManager.Instance.StartUITask(toTask);
                            if (uiTask == null)
                            {
                                Debug.LogError("CaptainManagerUITask start fail");
                            }
                        });
                    });
                }
            }
            else
            {
                this.ShowMsgBoxForEnterStation(true);
            }
        }

        /// <summary>
        /// Opens the captain manager without any extra parameter after the same mother ship and
        /// captain checks.
        /// </summary>
        private void GotoCaptain_Learning()
        {
            if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_CaptainFeatsLearn))
            {
                return;
            }

            if (this.PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                if (this.PlayerCtx.GetLBHiredCaptainManagement().GetCaptainList().Count == 0)
                {
                    var configDataLoader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
                    var strValue = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_NoCaptainTip).ValueStrKey);
                    TipWindowUITask.ShowTipWindow(strValue);
                }
                else
                {

                    this.CloseStoryPanel(() =>
                    {
                        this.RequestSwitchTask((returnIntent) =>
                        {
                            LeaveCurrBackground();
                            var toTask = new UIIntentReturnable(((UIIntentReturnable)returnIntent).PrevTaskIntent, CaptainManagerUITask.TaskName, null);
                            UITaskBase uiTask = UIManager.Instance.StartUITask(toTask);
                        });
                    });
                }
            }
            else
            {
                this.ShowMsgBoxForEnterStation(true);
            }
        }
        /// <summary>
        /// Gated by the crew manager function and opens the captain manager with
        /// IsCaptainUnlockShip set.
        /// </summary>
        private void GotoCaptain_CaptainShipUnlockShip()
        {
            if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_CrewManager))
            {
                return;
            }
            if (this.PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                if (this.PlayerCtx.GetLBHiredCaptainManagement().GetCaptainList().Count == 0)
                {
                    var configDataLoader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
                    var strValue = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_NoCaptainTip).ValueStrKey);
                    TipWindowUITask.ShowTipWindow(strValue);
                }
                else
                {
                    this.CloseStoryPanel(() =>
                    {
                        this.RequestSwitchTask((returnIntent) =>
                        {
                            LeaveCurrBackground();
                            var toTask = new UIIntentReturnable((returnIntent as UIIntentReturnable).PrevTaskIntent, CaptainManagerUITask.TaskName, null);
                            toTask.SetParam("IsCaptainUnlockShip", true);
                            UITaskBase uiTask = UIManager.Instance.StartUITask(toTask);
                        });
                    });
                }
            }
            else
            {
                this.ShowMsgBoxForEnterStation(true);
            }
        }

        /// <summary>
        /// Passes the raw switch intent and the background manager to the tech task and does not
        /// call LeaveCurrBackground.
        /// </summary>
        private void GotoTech_TechUpgrade()
        {
            if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_Tech))
            {
                return;
            }
            if (this.PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                this.CloseStoryPanel(() =>
                {
                    this.RequestSwitchTask((returnIntent) =>
                    {
                        TechUpgradeManageUITask.StartTechUpgradeManageUITask(returnIntent, 0, null,m_backgroundManager);
                    });
                });
            }
            else
            {
                this.ShowMsgBoxForEnterStation(true);
            }
        }

        /// <summary>
        /// Starts the crack task's repeatable guide, returning to the previous intent, without
        /// leaving the background.
        /// </summary>
        private void GotoCrack_CrackComplete()
        {
            if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_Crack))
            {
                return;
            }
            if (this.PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                this.CloseStoryPanel(() =>
                {
                    this.RequestSwitchTask((returnIntent) =>
                    {
                        CrackManagerUITask.StartCrackUITaskWithRepteableGuide((returnIntent as UIIntentReturnable).PrevTaskIntent);
                    });
                });
            }
            else
            {
                this.ShowMsgBoxForEnterStation(true);
            }
        }

        /// <summary>
        /// Goes through EnterUITaskDefult with leaveCurrBackground true and no mode.
        /// </summary>
        private void GoToProduce_ProduceComplete()
        {
            if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_Produce))
            {
                return;
            }
            if (this.PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                this.EnterUITaskDefult(typeof(ProduceUITask), null, true);
            }
            else
            {
                this.ShowMsgBoxForEnterStation(true);
            }
        }

        /// <summary>
        /// P1 is the store item type and P2 is passed along with it to the produce guide.
        /// </summary>
        private void GotoProduce_ProduceItem(QuestCompleteCondInfo cond)
        {
            if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_Produce))
            {
                return;
            }
            if (this.PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                this.CloseStoryPanel(() =>
                {
                    this.RequestSwitchTask((returnIntent) =>
                    {
                        LeaveCurrBackground();
                        ProduceUITask.StartProduceUITaskForNotForceGuide((returnIntent as UIIntentReturnable).PrevTaskIntent, (StoreItemType)cond.P1, cond.P2);
                    });
                });
            }
            else
            {
                this.ShowMsgBoxForEnterStation(true);
            }
        }

        /// <summary>
        /// Tries targets in a fixed order: an accepted science explore or puzzle quest opens the
        /// Quest tab; at the mother ship, the item store opens on the first explore ticket. Next an
        /// accepted explorer free signal quest, then any explorer signal opens the Quest tab.
        /// Failing all of these, a tip explains how to get a ticket.
        /// </summary>
        private void GotoScienceExplore()
        {
            var logicQuest = this.PlayerCtx.GetLBQuest();
            int questInstanceID = logicQuest.GetFristAcceptScienceExploreQuestInstanceId();
            // 0 means no accepted science explore quest, in which case the first accepted puzzle
            // game quest is tried instead.
            questInstanceID = questInstanceID == 0 ? logicQuest.GetFristAcceptPuzzleGameQuestInstanceId() : questInstanceID;
            if (questInstanceID > 0)
            {
                RequestSwitchTab(ActionPlanTabType.Quest, questInstanceID);
                return;
            }
            if (this.PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                // The ticket is fetched before the panel closes and captured by the callback.
                var exploreStoreItem = ((LogicBlockItemStoreClient)this.PlayerCtx.GetLBItemStore()).GetFristExploreTicket();
                this.CloseStoryPanel(() =>
                {
                    this.RequestSwitchTask((returnIntent) =>
                    {
                        ItemStoreUITask.StartItemStoreUITaskWithItem(returnIntent, exploreStoreItem);
                    });
                });
                return;
            }
            var questInstanceId2 = logicQuest.GetFristAcceptFreeQuestInstanceIdWithType(QuestType.QuestType_FreeSignal_Explorer);
            if (questInstanceId2 > 0)
            {
                RequestSwitchTab(ActionPlanTabType.Quest, questInstanceId2);
                return;
            }
            var signal = QuestUIHelper.GetFristSignalWithType(QuestType.QuestType_FreeSignal_Explorer);
            if (signal != null)
            {
                // With no quest instance the int parameter is 0, and the signal travels as the
                // extra object with the guide flag on.
                RequestSwitchTab(ActionPlanTabType.Quest, default(int), true, signal);
                return;
            }
            TipWindowUITask.ShowTipWindow(
                StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DoExplorerFreeQuestToGetExploreTicket));

            return;
        }

        /// <summary>
        /// Detaches itself from the item-use task's pause event so it runs once per subscription.
        /// Only explore tickets then switch to the Quest tab for the last puzzle game quest.
        /// </summary>
        protected void OnUseItemTaskClose(Task task)
        {
            CommonItemUseUITask commonItemUseUITask = task as CommonItemUseUITask;
            if (commonItemUseUITask == null)
            {
                return;
            }
            commonItemUseUITask.EventOnPause -= this.OnUseItemTaskClose;
            if (commonItemUseUITask.CurrNormalItemType == NormalItemType.NormalItemType_ExploreTicket)
            {
                RequestSwitchTab(ActionPlanTabType.Quest, this.PlayerCtx.GetLBQuest().GetlastPuzzleGameQuestInstanceId(),
                    commonItemUseUITask.IsRepeatableUserGuide);
            }
        }

        /// <summary>
        /// Closes without animation and opens the trade entry panel. If that start reports false,
        /// the switch intent is returned to.
        /// </summary>
        protected void GoToPersonalTrade()
        {
            if (ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_Trade))
            {
                return;
            }
            this.CloseStoryPanel(() =>
            {
                this.RequestSwitchTask((returnIntent) =>
                {
                    TradeEntryPanelUITask.StartTradeEntryPanelUITask(returnIntent, (bool res) =>
                    {
                        if (!res)
                            UIManager.Instance.ReturnUITask(returnIntent);
                    }, null, true, m_backgroundManager);
                });
            }, true);
        }

        /// <summary>
        /// A ship with a scan equip leads to the solar system scan guide when in space; when
        /// docked, it raises the leave-station event with the ship's index. Without such a ship,
        /// the hangar scan guide opens at the mother ship, and elsewhere a tip explains a scanner
        /// is needed.
        /// </summary>
        protected void GotoSpaceSignal(SceneType sceneType)
        {
            if (sceneType != SceneType.SceneType_SpaceSignal)
            {
                return;
            }
            var index = ShipUIHelper.GetShipWithScanEquipHangarIndex();
            if (index >= 0)
            {
                if (PlayerCtx.GetLBCharacter().IsInSpace())
                {
                    // The scan guide starts only if a SolarSystemUITask is found by name;
                    // otherwise nothing happens.
                    var solarSystemUITask = UIManager.Instance.FindUITaskWithName(Runtime.UI.SolarSystemUITask.TaskName, false) as SolarSystemUITask;
                    if (solarSystemUITask != null)
                    {
                        solarSystemUITask.StartSpaceScanRepeatableUserGuide();
                    }
                }
                else
                {
                    if (this.EventOnLeaveStationWithFixedShip != null)
                    {
                        this.EventOnLeaveStationWithFixedShip(index);
                    }
                }

            }
            else
            {
                if (this.PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
                {
                    GotoShipHangar(ShipHangarRepeatableUserGuideType.SpaceSignalScanSet, null);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_ScenSpaceSignalNeedSpaceSignalScanner);
                }
            }
        }

        /// <summary>
        /// Null item info is ignored. The item is wrapped in a FakeLBStoreItem so the store helpers
        /// can check for detail info, which picks the "OnlyDetail" or "NoButton" mode. The info
        /// task starts inside the switch callback.
        /// </summary>
        protected void ShowItemSimpleInfoPanel(ItemInfo itemInfo, Vector3 pos, ItemSimpleInfoUITask.PositionType type)
        {
            if (itemInfo == null)
            {
                return;
            }
            var item = new FakeLBStoreItem(itemInfo);
            var mode = "OnlyDetail";
            if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(item))
            {
                mode = "NoButton";
            }
            this.RequestSwitchTask((returnIntent) =>
            {
                m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(
                         item,
                         returnIntent,
                         true,
                         pos,
                         mode,
                         type,
                         false,
                         null,
                         m_backgroundManager,
                         true,
                         true,
                         true
                         );
                if (this.m_itemSimpleInfoUITask != null)
                {
                    // All existing listeners on the info task are dropped before this task
                    // subscribes, so only this task hears its enter-another-task event.
                    this.m_itemSimpleInfoUITask.UnregisterAllEvent();
                    this.m_itemSimpleInfoUITask.EventOnEnterAnotherTask += this.OnItemSimpleInfoUITaskEnterAnotherUITask;
                }
            }
             );
        }

        /// <summary>
        /// Only forgets the reference; no call is made to the info task itself.
        /// </summary>
        protected void CloseItemSimpleInfoPanel()
        {
            m_itemSimpleInfoUITask = null;
        }

        /// <summary>
        /// Requires m_mainCtrl and its chapter controller, so it is called from
        /// InitAllUIControllers after both are assigned. The button names must match objects under
        /// the chapter controller.
        /// </summary>
        protected void RegisterUIEvent()
        {
            m_mainCtrl.ChapterStoryCtrl.EventOnChapterSubItemButtonClick += this.OnChapterSubItemButtonClick;
            m_mainCtrl.ChapterStoryCtrl.EventOnRewardItemClick += this.OnRewardItemClick;
            m_mainCtrl.ChapterStoryCtrl.EventOnLossWarningButtonClick += this.OnLossWarningButtonClick;
            m_mainCtrl.ChapterStoryCtrl.SetButtonClickListener("StoryQuestButton", this.OnStoryQuestButtonClick);
            m_mainCtrl.ChapterStoryCtrl.SetButtonClickListener("RewardButton", this.OnChapterGoalQuestButtonClick);
        }

        /// <summary>
        /// Removes the UI event handlers added in RegisterUIEvent.
        /// </summary>
        protected void UnRegisterUIEvent()
        {
            // Button listeners are cleared by setting null rather than by removing a delegate.
            m_mainCtrl.ChapterStoryCtrl.EventOnChapterSubItemButtonClick -= this.OnChapterSubItemButtonClick;
            m_mainCtrl.ChapterStoryCtrl.EventOnRewardItemClick -= this.OnRewardItemClick;
            m_mainCtrl.ChapterStoryCtrl.EventOnLossWarningButtonClick -= this.OnLossWarningButtonClick;
            m_mainCtrl.ChapterStoryCtrl.SetButtonClickListener("StoryQuestButton", null);
            m_mainCtrl.ChapterStoryCtrl.SetButtonClickListener("RewardButton", null);
        }

        /// <summary>
        /// Adding the same handler twice makes it fire twice. Each registration is therefore paired
        /// with UnRegisterNetWorkEvent in OnPause and OnStop.
        /// </summary>
        protected void RegisterNetWorkEvent()
        {
            PlayerCtx.EventOnQuestCompleteWaitNtf += this.OnQuestWaitForCompleteNtf;
            PlayerCtx.EventOnQuestCompleteConfirmAck += this.OnQuestCompleteAck;
            PlayerCtx.EventOnQuestAcceptAck += this.OnQuestAcceptAck;
            // The parameter-update event lives on the quest logic block rather than on the player
            // context.
            PlayerCtx.GetLBQuest().EventOnQuestCompleteCondParamUpdate += this.OnQuestCompCondParamUpdate;
        }

        protected void UnRegisterNetWorkEvent()
        {
            PlayerCtx.EventOnQuestCompleteWaitNtf -= this.OnQuestWaitForCompleteNtf;
            PlayerCtx.EventOnQuestCompleteConfirmAck -= this.OnQuestCompleteAck;
            PlayerCtx.EventOnQuestAcceptAck -= this.OnQuestAcceptAck;
            PlayerCtx.GetLBQuest().EventOnQuestCompleteCondParamUpdate -= this.OnQuestCompCondParamUpdate;
        }

        /// <summary>
        /// When the item info task moves on to another task, the story panel closes without
        /// animation and the stored info task is forgotten.
        /// </summary>
        protected void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            this.CloseStoryPanel(null, true);
            m_itemSimpleInfoUITask = null;
        }

        /// <summary>
        /// Returns true, after showing the not-open tip, when the function is closed. Every caller
        /// returns early on true.
        /// </summary>
        protected bool ShowSystemFunctionNotOpenTipWindow(SystemFuncType funcType)
        {
            if (!this.PlayerCtx.GetLBFunctionOpenState().IsFunctionOpen(funcType))
            {
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(funcType);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only forwards to the close event; with no subscriber the callback never runs.
        /// </summary>
        protected void CloseStoryPanel(Action evntAfterPause,bool isIgnoreAnim = false,bool isReapeatableUserGuide = false)
        {
            if(EventOnRequestStoryUIClose != null)
            {
                EventOnRequestStoryUIClose(evntAfterPause, isIgnoreAnim, isReapeatableUserGuide);
            }
        }

        /// <summary>
        /// Only forwards to the switch-task event; with no subscriber the callback never runs.
        /// </summary>
        protected void RequestSwitchTask(Action<UIIntent> onRequestEndAction)
        {
            if (EventOnRequestSwitchTask != null)
            {
                EventOnRequestSwitchTask(onRequestEndAction);
            }
        }

        /// <summary>
        /// Reorders its arguments to match the event, putting the guide flag before the int
        /// parameter.
        /// </summary>
        protected void RequestSwitchTab(ActionPlanTabType type,int param,bool reapetableUserGuide = true, object parm2 = null)
        {
            if(EventOnRequestSwitchTab != null)
            {
                EventOnRequestSwitchTab(type, reapetableUserGuide, param, parm2);
            }
        }

        /// <summary>
        /// Tells the background manager, when one is set, that this task's TaskName leaves the
        /// background.
        /// </summary>
        private void LeaveCurrBackground()
        {
            if (this.m_backgroundManager != null)
            {
                this.m_backgroundManager.OnLeaveBackground(TaskName);
            }
        }

        /// <summary>
        /// Valid only once the main layer exists.
        /// </summary>
        public Camera GetLayerCamera()
        {
            return MainLayer.LayerCamera;
        }

        /// <summary>
        /// Uses activeInHierarchy, so the result is false while any parent of the go button is
        /// inactive.
        /// </summary>
        public bool IsGoButtonShow()
        {
            return m_mainCtrl.ChapterStoryCtrl.StoryQuestButton.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Skipped while a user guide runs, and only acts during init or resume pipelines. When all
        /// conditions count as done, or the goal is waiting for confirm, and the player is below
        /// level 10, the repeatable guide points at the reward button. Example: 3 conditions, count
        /// 3 and level 7 start the guide; level 10 starts nothing.
        /// </summary>
        public void RepeatGuideStep()
        {
            if (UserGuideUITask.IsInUserGuide())
            {
                return;
            }
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                if (m_currChapterGoalQuest == null)
                {
                    return;
                }
                var subQuestCount = m_currChapterGoalQuest.GetCompleteCondList().Count;
                if (subQuestCount == m_waitOrAlreadyCompelteCount || m_currChapterGoalQuest.IsCompleteWaitConfirm())
                {
                    var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                    if (playerCtx.GetLBCharacter().GetLevel() < 10)
                    {
                        var rectTransform = m_mainCtrl.ChapterStoryCtrl.RewardButton.transform as RectTransform;
                        RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(
                        this.MainLayer.LayerCamera, rectTransform, null, true);
                    }
                }
            }
        }

        public LBProcessingQuestBase CurrChapterGoalQuest
        {
            get { return m_currChapterGoalQuest; }
        }

        /// <summary>
        /// Returns the live list that FinishChapterGoalQuest and OnQuestCompleteAck change, not a
        /// copy.
        /// </summary>
        public List<int> WaitForCompleteSubQuestList
        {
            get { return m_waitForCompleteSubQuestList; }
        }

        public int CurrStoryQuest
        {
            get { return m_currStoryQuest; }
        }

        /// <summary>
        /// Reads the context again on every access. The result is null when the context is not a
        /// ProjectXPlayerContext.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }

        /// <summary>
        /// Returns the descriptors built in the constructor.
        /// </summary>
        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }
    }
}
