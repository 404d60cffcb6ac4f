/*
 * Runs a full-screen NPC dialog panel that steps one click at a time through a run of dialog ids,
 * from a start id to an end id. The static entry points put the parameters into an intent, start
 * the task through the UI manager and attach a close handler to EventOnRequestToStopDialog. For
 * quests that handler sends a quest-completion request; in space it sends an end request once the
 * hide animation starts. On start or resume the intent parameters are copied into fields, and each
 * UpdateView uses the current id to choose the talker, sprite, text, option button and auto-close
 * countdown that OnTick counts down. Pausing or stopping clears those fields and the close
 * handlers, turns off the blur and drops the ship-enter subscription.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Keeps one dialog session's state in fields that ClearDataCache resets on pause or stop, so
    /// each new session needs an intent that carries its own parameters and callers that attach
    /// their close handlers again.
    /// </summary>
    public class SimpleNpcDialogUITask : UITaskBase
    {
        #region 传参Key

        /// <summary>
        /// 对话起始Id
        /// </summary>
        public const string ParamKey_StartDialogId = "StartDialogId";

        /// <summary>
        /// 对话结束Id
        /// </summary>
        public const string ParamKey_EndDialogId = "EndDialogId";

        /// <summary>
        /// 任务目标Npc
        /// </summary>
        public const string ParamKey_QuestNpcDNId = "QuestNpcDNId";

        /// <summary>
        /// 任务Id
        /// </summary>
        public const string ParamKey_QuestId = "QuestId";

        /// <summary>
        /// 替换Npc
        /// </summary>
        public const string ParamKey_ReplaceNpc = "ReplaceNpc";

        /// <summary>
        /// Key for a bool. When it is true, closing raises EventOnNeedFadeInOutForDialogClose
        /// instead of EventOnRequestToStopDialog, and the greeting audio is delayed by 1.6 seconds.
        /// </summary>
        public const string ParamKey_NeedFadeInOut = "NeedFadeInOut";

        /// <summary>
        /// The stored key string differs from the constant's name, so callers must always pass the
        /// constant and not a literal.
        /// </summary>
        public const string ParamKey_NeedPlayNpcAudio = "PlayNpcAudio";


        #endregion
     
        private int m_startDialogId;
        private int m_endDialogId;
        /// <summary>
        /// True when the end dialog's config has an empty ContentStrKey; the option click then
        /// treats m_endDialogId - 1 as the last line it shows.
        /// </summary>
        private bool m_isEndDialogButtonContent;  
        private NpcDNId m_questNpcDNId;
        private int m_questId;
        private NpcDNId m_replaceNpc;
        /// <summary>
        /// Bound in InitAllUIControllers, and it must be set before UpdateView or
        /// SendInSpaceSimpleNpcDialogEndReq run because both use it directly.
        /// </summary>
        private NpcTalkerDialogUIController m_npcTalkerUICtrl;


        /// <summary>
        /// Set by UpdateView from the dialog's configured duration; OnTick counts down only while
        /// this is true.
        /// </summary>
        private bool m_isAutoClose;
        /// <summary>
        /// Absolute deadline on Time.realtimeSinceStartup. float.MaxValue means no close is
        /// pending, and it is restored after an auto-close fires so that the close does not repeat
        /// on every tick.
        /// </summary>
        private float m_closeTime;
        private bool m_needFadeInOut;
        /// <summary>
        /// The dialog id on screen now; it starts at m_startDialogId and grows by one on each
        /// accepted click.
        /// </summary>
        private int m_currDialogId;
        private bool m_needPlayNpcAudio;


        #region Event

        /// <summary>
        /// Raised to close the dialog; the static entry points attach the handler that sends the
        /// closing request, and ClearDataCache removes it.
        /// </summary>
        public event Action EventOnRequestToStopDialog;
        public event Action EventOnNeedFadeInOutForDialogClose;
        /// <summary>
        /// These three are plain delegates that InitAllUIControllers overwrites with the
        /// controller's callbacks, so assigning one replaces the handler instead of adding to it.
        /// </summary>
        public Action<bool> EventSetCountdownState;
        public Action<string> EventOnCountdownInProgress;
        public Action EventOnDialogAutoClosed;
        public event Action EventOnStartFullScreen;
        public event Action EventOnStopFullScreen;

        #endregion Event

        /// <summary>
        /// One UI layer loaded from a prefab. Its name must match m_attachLayerName below and the
        /// entry added to the mask list in StartFullscreenAction.
        /// </summary>
        private LayerDesc[] m_layerDescArray = new LayerDesc[] {
            new LayerDesc()
            {
                m_layerName = "NpcSimpleDialogUILayer",
                m_layerResPath = @"Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/Npc/NPCTalkerDialogUIPrefabNEW.prefab",
                m_isUILayer = true,
            },
        };

        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[] {
            new UIControllerDesc()
            {
                m_attachLayerName = "NpcSimpleDialogUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.NpcTalkerDialogUIController"),
                m_ctrlName = "NpcTalkerDialogUIController"
            }
        };

        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        public const string TaskName = "SimpleNpcDialogUITask";

        public SimpleNpcDialogUITask(string name)
            : base(name)
        {
            // No deadline exists until UpdateView sets one from the dialog config.
            m_closeTime = float.MaxValue;
        }

        /// <summary>
        /// 任务完成的对话
        /// </summary>
        public static void ShowQuestTalkToCompleteDialog(int questInsId, int condIdx, Action<int> onEndAction = null)
        {
            // Takes the quest's completion condition at condIdx: P1 is the first dialog id and P2
            // the last. For example, P1 = 100 and P2 = 103 show ids 100 through 103.
            var intent = new UIIntentCustom(SimpleNpcDialogUITask.TaskName);
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var questInst = playerCtx.GetLBQuest().GetProcessingQuestByInstanceId(questInsId);
            var questInfo = questInst.GetConfInfo();
            var condInfo = questInfo.CompleteCondList[condIdx];
            var startDialogId = condInfo.P1;
            var endDialogId = condInfo.P2;
            var npcDNId = questInst.GetCompleteCondNpcDNId();
            // When the condition has no NPC, no dialog opens and onEndAction gets 0 at once.
            if (npcDNId == null)
            {
                if (onEndAction != null)
                {
                    onEndAction(0);
                }
                return;
            }

            intent.SetParam(SimpleNpcDialogUITask.ParamKey_StartDialogId, startDialogId);
            intent.SetParam(SimpleNpcDialogUITask.ParamKey_EndDialogId, endDialogId);
            intent.SetParam(SimpleNpcDialogUITask.ParamKey_QuestNpcDNId, npcDNId);
            intent.SetParam(SimpleNpcDialogUITask.ParamKey_QuestId, questInfo.ID);
            // Quest dialogs play greeting and leave audio; the in-space entry passes false here.
            intent.SetParam(SimpleNpcDialogUITask.ParamKey_NeedPlayNpcAudio, true);

            // When StartUITask gives null or another type, no close handler is attached and
            // onEndAction is not called.
            var simpleNpcDialogUITask = UIManager.Instance.StartUITask(intent) as SimpleNpcDialogUITask;
            if (simpleNpcDialogUITask == null)
            {
                Debug.LogError("Start NpcSimpleDialogUITask failed!");
                return;
            }

            //播放音效
            PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_NPCTalkerOpenAudioResFullPath);

            // On a close request the panel stays up while the request is sent. When the request
            // task stops, leave audio plays, full screen ends and the task pauses. onEndAction
            // gets QuestCompleteResult only when there was no network error.
            simpleNpcDialogUITask.EventOnRequestToStopDialog += () =>
            {
                var sendTask = new NpcDialogQuestCondCompleteReqNetTask(questInsId, condIdx);
                sendTask.EventOnStop += (task) =>
                {
                    //播放离开对话的音频
                    bool isGlobalNpc = true;
                    // Read before Pause, because OnPause clears the dialog id, quest id and NPC
                    // fields that GetNpcTalkerInfo depends on.
                    var npcTalkerInfo = simpleNpcDialogUITask.GetNpcTalkerInfo(out isGlobalNpc);
                    NPCChatHelper.PlayNpcLeaveTalkAudio(npcTalkerInfo);

                    // Ended here because OnPause in this class does not end the full-screen
                    // action.
                    simpleNpcDialogUITask.StopFullscreenAction();
                    simpleNpcDialogUITask.Pause();

                    var sendTaskCast = task as NpcDialogQuestCondCompleteReqNetTask;
                    if (sendTaskCast.IsNetworkError == true)
                    {
                        return;
                    }

                    if (onEndAction != null)
                    {
                        onEndAction(sendTaskCast.QuestCompleteResult);
                    }
                };

                sendTask.Start();
            };
        }

        /// <summary>
        /// 在太空中的简易对话
        /// </summary>
        public static SimpleNpcDialogUITask ShowInSpaceSimpleDialog(int startDialogId, int endDialogId,
            NpcDNId replaceNpc = null, int questId = 0, Action onEndAction = null, bool needFadeInOut = false)
        {
            UIIntentCustom intent = new UIIntentCustom(SimpleNpcDialogUITask.TaskName);
            intent.SetParam(SimpleNpcDialogUITask.ParamKey_StartDialogId, startDialogId);
            intent.SetParam(SimpleNpcDialogUITask.ParamKey_EndDialogId, endDialogId);
            intent.SetParam(SimpleNpcDialogUITask.ParamKey_QuestId, questId);
            // replaceNpc may be null; GetNpcTalkerInfo passes it on unchanged.
            intent.SetParam(SimpleNpcDialogUITask.ParamKey_ReplaceNpc, replaceNpc);
            intent.SetParam(SimpleNpcDialogUITask.ParamKey_NeedFadeInOut, needFadeInOut);
            intent.SetParam(SimpleNpcDialogUITask.ParamKey_NeedPlayNpcAudio, false);
            var simpleNpcDialogUITask = UIManager.Instance.StartUITask(intent) as SimpleNpcDialogUITask;
            if (simpleNpcDialogUITask == null)
            {
                Debug.LogError("Start SimpleNpcDialogUITask failed!");
                return null;
            }

            //播放音效
            PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_NPCTalkerOpenAudioResFullPath);

            if (simpleNpcDialogUITask != null)
            {
                // Closing goes through SendInSpaceSimpleNpcDialogEndReq, which acts only from
                // inside the hide-animation callback.
                simpleNpcDialogUITask.EventOnRequestToStopDialog += () =>
                {
                    simpleNpcDialogUITask.SendInSpaceSimpleNpcDialogEndReq(onEndAction);
                };
            }

            // Returned so callers can subscribe to the fade or full-screen events, or call
            // PauseSimpleNpcDialogUITaskInSpace later.
            return simpleNpcDialogUITask;
        }

        /// <summary>
        /// 在太空中的简易对话发送网络请求
        /// </summary>
        public void SendInSpaceSimpleNpcDialogEndReq(Action onDialogEnd)
        {
            //根据企划需求 当点击隐藏了对话框后，如果有引导 对话框之后也不应再重新打开
            //所以发包，参数的设置从显示动画结束后改为隐藏动画开始
            this.PlayUIProcess(m_npcTalkerUICtrl.GetPanelShorOrHideUIProcess(false),true, (process, result) =>
            {
                // Copied before Pause, because ClearDataCache resets m_startDialogId to 0 and the
                // request below still needs the original id.
                int startDialogId = m_startDialogId;

                //关闭对话音频
                if (m_needPlayNpcAudio)
                {
                    bool isGlobalNpc = true;
                    // Uses the talker of the dialog on screen, read while the fields are still
                    // set.
                    var npcTalkerInfo = GetNpcTalkerInfo(out isGlobalNpc);
                    NPCChatHelper.PlayNpcLeaveTalkAudio(npcTalkerInfo);
                }

                StopFullscreenAction();
                Pause();
                // The caller's callback runs after the task is paused and before the server
                // request goes out.
                if (onDialogEnd != null)
                {
                    onDialogEnd();
                }

                var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                playerCtx.SendInSpaceSimpleNpcDialogEndReq(startDialogId);
            });
        }

        /// <summary>
        /// 暂停对话栈，暂停的同时也会将当前的全屏操作暂停
        /// </summary>
        public void PauseSimpleNpcDialogUITaskInSpace()
        {            
            // Full screen is ended first, because this class's OnPause does not end it; pausing
            // alone would leave the full-screen action and layer mask active.
            StopFullscreenAction();
            Pause();
        }
        #region Pipeline        

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // With a null intent the fields keep their current values, which are the cleared
            // defaults after a pause or stop.
            if (intent != null)
            {
                InitParamsFromIntent(intent);
            }

            // Paired with the unsubscribes in OnPause and OnStop, so enemy-ship tips appear only
            // while the dialog is active.
            RegisterShipEnterEvent();
            // Blurs the 3D scene behind the panel; OnPause and OnStop turn it off.
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // 取intent中带来的值            
            if (intent != null && intent != m_currIntent)
            {
                InitParamsFromIntent(intent);               
            }

            // 根据取到的值初始化各层级UI状态 
            InitLayerState();

            RegisterShipEnterEvent();
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnPause()
        {
            // Also removes both close handlers, so whoever resumes this task must attach them
            // again.
            ClearDataCache();
            SceneManager.Instance.Enable3DLayerBlur(false);
            // Reset here because ClearDataCache leaves it alone; m_needPlayNpcAudio is reset by
            // neither, so an intent without that key keeps the previous value.
            m_needFadeInOut = false;
            UnregisterShipEnterEvent();
            base.OnPause();
        }

        #endregion Pipeline

        #region DataCache

        /// <summary>
        /// Expects a UIIntentCustom. Every key is optional, and a missing key leaves its field
        /// unchanged.
        /// </summary>
        private void InitParamsFromIntent(UIIntent intent)
        {
            object outValue = null;
            if ((intent as UIIntentCustom).TryGetParam(SimpleNpcDialogUITask.ParamKey_StartDialogId, out outValue))
            {
                m_startDialogId = (int)outValue;
                // The session always starts on the start id, even when resuming in the middle of
                // an earlier run.
                m_currDialogId = m_startDialogId;
            }

            outValue = null;
            if ((intent as UIIntentCustom).TryGetParam(SimpleNpcDialogUITask.ParamKey_EndDialogId, out outValue))
            {
                m_endDialogId = (int)outValue;

                // Looks up the end dialog's config now; an empty ContentStrKey marks the end id as
                // one that only supplies the final button label.
                var endConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDialogInfo(m_endDialogId);
                m_isEndDialogButtonContent = string.IsNullOrEmpty(endConfInfo.ContentStrKey);
            }

            outValue = null;
            if ((intent as UIIntentCustom).TryGetParam(SimpleNpcDialogUITask.ParamKey_QuestNpcDNId, out outValue))
            {
                m_questNpcDNId = outValue as NpcDNId;
            }

            outValue = null;
            if ((intent as UIIntentCustom).TryGetParam(SimpleNpcDialogUITask.ParamKey_QuestId, out outValue))
            {
                m_questId = (int)outValue;
            }

            outValue = null;
            if ((intent as UIIntentCustom).TryGetParam(SimpleNpcDialogUITask.ParamKey_ReplaceNpc, out outValue))
            {
                m_replaceNpc = outValue as NpcDNId;
            }

            if ((intent as UIIntentCustom).TryGetParam(SimpleNpcDialogUITask.ParamKey_NeedFadeInOut, out outValue))
            {
                m_needFadeInOut = (bool)outValue;
            }

            if ((intent as UIIntentCustom).TryGetParam(SimpleNpcDialogUITask.ParamKey_NeedPlayNpcAudio, out outValue))
            {
                m_needPlayNpcAudio = (bool)outValue; 
            }
        }       

        protected override void OnStop()
        {
            if (m_npcTalkerUICtrl != null)
            {
                // Removes the option-click handler added in InitAllUIControllers so the controller
                // holds no reference to this task.
                m_npcTalkerUICtrl.EventOnNpcDialogOptionClick -= OnDialogOptionButtonClick;
            }

            ClearDataCache();
            UnregisterShipEnterEvent();
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();
        }
        #endregion DataCache

        #region Load DynamicRes
        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        protected override void OnLoadDynamicResCompleted()
        {
            base.OnLoadDynamicResCompleted();
        }

        /// <summary>
        /// Only the talker for the current dialog id is collected here. UpdateSimpleNpcDialogInfo
        /// shows the placeholder whenever a talker's sprite is missing from m_dynamicResCacheDict.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> loadingList = new List<string>();

            bool isGlobalNpc = true;
            ConfigDataNpcTalkerInfo npcTalkerInfo = GetNpcTalkerInfo(out isGlobalNpc);
            if (npcTalkerInfo != null)
            {
                var configDataNpcTalkerResInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(npcTalkerInfo.ResId);
                if (configDataNpcTalkerResInfo != null)
                {
                    var npcBodyResPath = CommonLogicUtil.GetNpcBodySpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", configDataNpcTalkerResInfo.ResPath);
                    if (string.IsNullOrEmpty(npcBodyResPath) == false)
                    {
                        loadingList.Add(npcBodyResPath);
                    }
                }
            }

            // 占位符npc
            var unknownResPath = CommonLogicUtil.GetNpcBodySpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", "Group01_ABS/Icon_UnknownCharacter");
            if (string.IsNullOrEmpty(unknownResPath) == false)
            {
                loadingList.Add(unknownResPath);
            }

            // Adds the icon paths for the option types to the same list.
            NpcUIHelper.CollectNpcDialogOptTypeIconResPath(loadingList);

            return loadingList;
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();

            // The layer is pushed only after all resources are loaded, so the panel never appears
            // without its sprites.
            InitLayerState();
        }

        /// <summary>
        /// Pushes the single layer only when it is not already in the stack, which prevents a
        /// double push when a resume follows initialisation.
        /// </summary>
        private void InitLayerState()
        {
            if (m_layerArray[0].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[0]);
            }
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            // Index 0 matches the single entry in m_uiCtrlDescArray.
            if (m_uiCtrlArray.Length >= 1)
            {
                m_npcTalkerUICtrl = m_uiCtrlArray[0] as NpcTalkerDialogUIController;
                if (m_npcTalkerUICtrl != null)
                {
                    m_npcTalkerUICtrl.EventOnNpcDialogOptionClick += OnDialogOptionButtonClick;

                    // From here on the countdown delegates forward straight to the controller.
                    EventSetCountdownState = m_npcTalkerUICtrl.EventCallBackSetCountdownState;
                    EventOnCountdownInProgress = m_npcTalkerUICtrl.EventCallBackCountdownInProgress;
                    EventOnDialogAutoClosed = m_npcTalkerUICtrl.EventCallBackOnDialogAutoClosed;
                }
                else
                {
                    Debug.LogError("SimpleNpcDialogUITask m_npcTalkerUICtrl == null");
                }
            }
        }

        #endregion Load DynamicRes

        protected override void UpdateView()
        {
            // Gives the dialog's duration in seconds and sets m_isAutoClose. For example, a
            // duration of 5 at realtime 120.0 gives a deadline of 125.0.
            var dialogDuringTime = NPCChatHelper.GetDialogDuringTime(m_currDialogId, out m_isAutoClose);
            if (EventSetCountdownState != null)
            {
                EventSetCountdownState(m_isAutoClose);
            }
            // Computed even when auto-close is off; OnTick ignores it then.
            m_closeTime = Time.realtimeSinceStartup + dialogDuringTime;
            Debug.Log(string.Format("<color=red>SimpleNpcDialogUITask ID = {0}  {1}秒后关闭(0代表不自动关闭) </color>", m_currDialogId, dialogDuringTime));

            // Resume & Init时 播放问候语最开始部分的音频
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                if (m_needPlayNpcAudio)
                {
                    bool isGlobalNpc = true;
                    var npcTalkerInfo = GetNpcTalkerInfo(out isGlobalNpc);
                    // npcTalkerInfo is captured now, so the delayed call still plays the greeting
                    // of the talker for this dialog.
                    if (m_needFadeInOut)
                    {
                        //渐变之后播音频
                        PostDelayTimeExecuteAction(() =>
                        {
                            NPCChatHelper.PlayNpcGreetingAudio(npcTalkerInfo);
                        }, 1.6f);
                    }
                    else
                    {
                        NPCChatHelper.PlayNpcGreetingAudio(npcTalkerInfo);
                    }
                }

                StartFullscreenAction();
            }

            //show dialog
            UpdateSimpleNpcDialogInfo();
            // The show animation runs after the panel content is filled in.
            this.PlayUIProcess(m_npcTalkerUICtrl.GetPanelShorOrHideUIProcess(true));
        }

        protected override void OnTick()
        {
            base.OnTick();
            if (m_isAutoClose)
            {
                // Until the deadline passes, the remaining seconds are formatted and pushed to the
                // controller on every tick.
                if (Time.realtimeSinceStartup <= m_closeTime)
                {
                    if (EventOnCountdownInProgress != null)
                    {
                        EventOnCountdownInProgress(StringFormatUtil.GetNpcTalkerDialogCountdownString(m_closeTime - Time.realtimeSinceStartup));
                    }
                }
                else
                {
                    // Once the deadline passes, the controller is told, then the dialog closes
                    // through the same path as clicking the last option.
                    if (EventOnDialogAutoClosed != null)
                    {
                        EventOnDialogAutoClosed();
                    }
                    if (m_needFadeInOut != true)
                    {
                        if (EventOnRequestToStopDialog != null)
                        {
                            EventOnRequestToStopDialog();
                        }
                    }
                    else if (EventOnNeedFadeInOutForDialogClose != null)
                    {
                        EventOnNeedFadeInOutForDialogClose();
                    }

                    // The deadline is reset so this close fires only once; m_isAutoClose stays
                    // true until the next UpdateView.
                    m_closeTime = float.MaxValue;
                    
                }
            }
        }

        #region Control Event

        private void OnDialogOptionButtonClick(int optionIdx)
        {
            Debug.Log("OnNextButtonClick");
            // Clicks are ignored while UI input is disabled.
            if (!IsUIInputEnable)
                return;
            Debug.LogWarning("[新手引导]-选项点击，tick: " + Timer.m_currTick);

            // Only index 0 does anything, and the panel is always given exactly one option.
            if (optionIdx == 0)
            {
                // For example, if the end id is 105 and its ContentStrKey is empty, the real end
                // is 104. Dialog 104 then shows a button labelled from 105's NextButtonStrKey, and
                // clicking it closes the dialog without ever showing 105.
                var realEndDialogId = m_isEndDialogButtonContent ? m_endDialogId - 1 : m_endDialogId;
                if (m_currDialogId == realEndDialogId)
                {
                    if (m_needFadeInOut != true)
                    {
                        if (EventOnRequestToStopDialog != null)
                        {
                            EventOnRequestToStopDialog();
                        }
                    }
                    else if(EventOnNeedFadeInOutForDialogClose != null)
                    {
                        EventOnNeedFadeInOutForDialogClose();
                    }
                }
                else
                {
                    // Moves to the next id and starts the update pipeline, which runs UpdateView
                    // for it.
                    m_currDialogId++;
                    StartUpdatePipeLine();
                }
            }
        }

        #endregion Control Event

        #region ShipEnter

        /// <summary>
        /// Skipped when there is no own ship or it has no AOI component.
        /// </summary>
        private void RegisterShipEnterEvent()
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx.SelfShip != null)
            {
                var lbAOI = playerCtx.SelfShip.GetLBAOI();
                if (lbAOI != null)
                {
                    lbAOI.EventOnTargetEnterView += OnShipEnter;
                }
            }
        }

        private void UnregisterShipEnterEvent()
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx.SelfShip != null)
            {
                var lbAOI = playerCtx.SelfShip.GetLBAOI();
                if (lbAOI != null)
                {
                    lbAOI.EventOnTargetEnterView -= OnShipEnter;
                }
            }
        }

        private void OnShipEnter(ILBSpaceTarget targetShip)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var iffState = playerCtx.SelfShip.GetLBIFF().GetIFFStateForTarget(targetShip);

            // Shows a tip when a non-friendly player ship comes into view while the dialog is
            // active.
            if (iffState != IFFState.Friend && targetShip.IsPlayerShip() == true)
            {
                var stringInStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_EnemyEnterSceneTip);
                TipWindowUITask.ShowTipWindow(stringInStr);
            }
        }

        #endregion ShipEnter

        #region Fullscreen Action

        private void StartFullscreenAction()
        {
            Debug.LogWarning("[任务对话]-隐藏恒星系界面");
            if (EventOnStartFullScreen != null)
            {
                EventOnStartFullScreen();
            }

            // The first callback runs when the full-screen action begins and passes the dialog
            // layer and three other layers to SetLayerTransparentMask. The second callback handles
            // an interruption: it ends this task's full-screen state and then calls the completion
            // it was given.
            UIManager.Instance.StartFullScreenAction(() =>
            {
                var layerNameList = new List<string>();
                layerNameList.Add("ScreenFadeInOutUILayer");
                layerNameList.Add("NpcSimpleDialogUILayer");
                layerNameList.Add("TipWindowUILayer");
                layerNameList.Add("CommonPromptUILayer");
                SceneManager.Instance.SetLayerTransparentMask(layerNameList, true, 0f);
            }, (onInterruptFinished) =>
            {
                StopFullscreenAction();
                if (onInterruptFinished != null)
                {
                    onInterruptFinished();
                }

            }, UIManager.FullScreenActionPriority.SimpleNpcDialog);
        }

        private void StopFullscreenAction()
        {
            Debug.LogWarning("[任务对话]-显示恒星系界面");
            if (EventOnStopFullScreen != null)
            {
                EventOnStopFullScreen();
            }

            // Undoes the mask set in StartFullscreenAction and reports to UIManager that the
            // full-screen action has ended.
            SceneManager.Instance.ClearLayerTransparentMask();
            UIManager.Instance.OnFullScreenActionEnd();
        }


        #endregion Fullscreen Action

        #region Update

        private ConfigDataNpcTalkerInfo GetNpcTalkerInfo(out bool isGlobalNpc)
        {
            // The environment type comes from the quest config when m_questId is non-zero and is 0
            // otherwise. The talker is then chosen from the current dialog id, the replacement NPC
            // and the quest NPC.
            int envType = 0;
            if (m_questId != 0)
            {
                envType = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(m_questId).EnvTypeId;
            }
            return NPCChatHelper.GetNpcTalkerInfoForDialog(m_currDialogId, out isGlobalNpc, m_replaceNpc, m_questNpcDNId, envType);
        }

        private void UpdateSimpleNpcDialogInfo()
        {
            bool isGlobalNpc = true;
            var npcTalkerInfo = GetNpcTalkerInfo(out isGlobalNpc);
            string resFullPath = string.Empty;
            if (npcTalkerInfo != null)
            {                
                var configDataNpcTalkerResInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(npcTalkerInfo.ResId);
                if (configDataNpcTalkerResInfo != null)
                {
                    resFullPath = CommonLogicUtil.GetNpcBodySpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", configDataNpcTalkerResInfo.ResPath);
                }
            }

            // resFullPath stays empty when no talker or resource info was found.
            var sprite = CommonUIUtil.GetSpriteFromCache(m_dynamicResCacheDict, resFullPath);
            bool containsSprite = false;
            // Falls back to the placeholder when no sprite is cached; containsSprite is true only
            // in this fallback case.
            if (sprite == null)
            {
                var unknownResPath = CommonLogicUtil.GetNpcBodySpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", "Group01_ABS/Icon_UnknownCharacter");
                sprite = CommonUIUtil.GetSpriteFromCache(m_dynamicResCacheDict, unknownResPath);
                containsSprite = true;
            }

            var npcName = NPCChatHelper.GetNpcNameByTalkerInfo(npcTalkerInfo, isGlobalNpc);
            var dialogContent = NPCChatHelper.GetDialogContent(m_currDialogId, npcTalkerInfo, m_questId, null);
            // The remote-NPC flag comes from the current dialog's config and is passed on to the
            // controller.
            bool isRemoteNpc = ConfigDataHelper.ConfigDataLoader.GetConfigDataDialogInfo(m_currDialogId).IsRemoteNpc;
            // The end id shows a single confirm button taken from the string table.
            if (m_currDialogId  == m_endDialogId)
            {
                var buttonContent = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NpcDialogOptionConfirm);
                List<KeyValuePair<string, NpcDialogOptType>> optionList = new List<KeyValuePair<string, NpcDialogOptType>>(){

                            new KeyValuePair<string, NpcDialogOptType>(buttonContent, NpcDialogOptType.Confirm2Server)
                        };

                m_npcTalkerUICtrl.UpdateNpcDialogContent(sprite, npcName, dialogContent, optionList,isRemoteNpc,containsSprite, m_dynamicResCacheDict);
            }
            else
            {
                // Every other id takes its button label from the next id's NextButtonStrKey, so
                // the config needs consecutive ids; for example, the button on 101 is labelled
                // from 102.
                var nextDialogInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDialogInfo(m_currDialogId + 1);
                var nextButtonContent = ConfigDataHelper.StringTableProvider.GetStringInStoryStringTable(nextDialogInfo.NextButtonStrKey);

                List<KeyValuePair<string, NpcDialogOptType>> optionList = new List<KeyValuePair<string, NpcDialogOptType>>(){
                                              new KeyValuePair<string, NpcDialogOptType>(nextButtonContent, NpcDialogOptType.NextDialog)
                                          };
                m_npcTalkerUICtrl.UpdateNpcDialogContent(sprite, npcName, dialogContent, optionList, isRemoteNpc, containsSprite, m_dynamicResCacheDict);
            }
        }

        #endregion Update

        /// <summary>
        /// Resets the ids, the quest, the NPC fields, the countdown, both close handlers and the
        /// dynamic resource cache. The fade and audio flags are left as they are.
        /// </summary>
        private void ClearDataCache()
        {
            m_startDialogId = 0;
            m_endDialogId = 0;
            m_isEndDialogButtonContent = false;
            m_questNpcDNId = null;
            m_questId = 0;
            m_replaceNpc = null;
            m_currDialogId = 0;
            m_isAutoClose = false;
            m_closeTime = float.MaxValue;
            EventOnRequestToStopDialog = null;
            EventOnNeedFadeInOutForDialogClose = null;
            // Emptying the cache means sprites are collected and loaded again when the task next
            // starts.
            m_dynamicResCacheDict.Clear();
        }
    }
}
