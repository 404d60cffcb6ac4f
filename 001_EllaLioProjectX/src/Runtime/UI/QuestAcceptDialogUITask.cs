/*
 * Runs an NPC dialog that leads the player through a quest's chain of accept-dialog rows and ends
 * with accept and refuse options, either for a random quest held as an LBSignalManualQuest or for
 * a normal or faction quest held as an UnAcceptedQuestUIInfo. The static Show helpers pack the
 * quest, the fade flag, the greeting flag and an optional return intent into a UIIntentCustom,
 * start the task, and hook its accept and refuse events to the matching network request or refusal
 * handler. On each pipeline pass UpdateDataCache reads those params (except on a next-dialog pass)
 * and resolves the speaking NPC. The resource methods then gather icons, and UpdateView fills the
 * talker and detail controllers and plays one parallel show/hide process. Clicking option 0 either
 * moves to the next dialog row and reruns the pipeline, or on the last row raises the accept or
 * fade event; any other option raises the refuse event.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.TaskNs;
using UnityEngine;
using EllaLio.ProjectX.Runtime.SolarSystem;
using EllaLio.ZendaNex.Runtime.Scene;
using System.Threading;
using EllaLio.ZendaNex.Runtime.Resource;
using System.Reflection;
using EllaLio.Utils;
using EllaLio.ZendaNex.Runtime.ConfigData;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Two-layer UI task, with the NPC talker panel at index 0 and the quest detail panel at index
    /// 1, and two registered modes; the intent's TargetMode picks which quest field and which
    /// config fields every mode switch below reads.
    /// </summary>
    public class QuestAcceptDialogUITask : UITaskBase
    {
        #region Variables

        /// <summary>
        /// Taken from m_uiCtrlArray[0] in InitAllUIControllers; it raises option clicks into
        /// OnDialogOptionButtonClick, and its hide process is what ReturnToMainUI waits on.
        /// </summary>
        private NpcTalkerDialogUIController m_npcTalkerUICtrl;
        /// <summary>
        /// Taken from m_uiCtrlArray[1]; it shows the quest details and rewards and gives the anchor
        /// position for the item tip popup.
        /// </summary>
        private QuestDetailUIController m_questDetailUICtrl;

        /// <summary>
        /// Set only when the intent carries the QuestInfo key, which
        /// ShowRandomQuestAcceptDialogImpl always sets; it is read only in
        /// UIMode_RandomQuestAccept.
        /// </summary>
        private LBSignalManualQuest m_unAccpetRandomQuestInfo;
        /// <summary>
        /// Set only when the intent carries the "QuestId" key; the normal and faction helpers store
        /// the whole UnAcceptedQuestUIInfo under that key, and it is read only in
        /// UIMode_NormalQuestAccept.
        /// </summary>
        private UnAcceptedQuestUIInfo m_unAcceptNormalQuestInfo;

        /// <summary>
        /// Recomputed by GetRealAcceptDialogNpcDNId on every data-cache pass, because each dialog
        /// row can name a replacement NPC; null when the mode matches neither case, which makes
        /// GetCurrentNpcTalkerInfo return null.
        /// </summary>
        private NpcDNId m_currDialogNpcDNId;
        /// <summary>
        /// Holds the item tip task opened from a reward icon, so a second tap on the same item can
        /// be recognised; CloseItemSimpleInfoPanel only clears this reference.
        /// </summary>
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask;

        /// <summary>
        /// Dialog config id of the row on screen. It starts at the quest's AcceptNpcDialogStart and
        /// grows by one per Next click until it equals AcceptNpcDialogEnd; for example, start 100
        /// and end 102 show rows 100, 101 and 102, and only row 102 offers accept and refuse.
        /// </summary>
        private int m_currDialogContextId;

        /// <summary>
        /// Intent handed back to UIManager.ReturnUITask once ReturnToMainUI finishes; OnPause and
        /// OnStop null it, so it has to be read before Stop is called.
        /// </summary>
        private UIIntent m_mainUIIntent;
        /// <summary>
        /// When true, accepting on the last row raises EventOnNeedFadeInOutForDialogClose instead
        /// of EventOnRequestToQuestAccept, the greeting audio waits 1.6 seconds, and OnQuestRefused
        /// delays ending the fullscreen action; OnPause and OnStop reset it to false.
        /// </summary>
        private bool m_needFadeInOut;
        /// <summary>
        /// Starts true, and the Show helpers write the intent param only when it is false;
        /// PlayNpcGreetingAudio sets it back to true after each use, so a suppression covers just
        /// one opening's greeting.
        /// </summary>
        private bool m_isNeedGreetingAudio = true;

        // For TaskIntent param
        public const string QuestDialogCustomParamKey_QuestInfo = "QuestInfo";
        /// <summary>
        /// The key text says QuestId, but the value stored under it is a whole
        /// UnAcceptedQuestUIInfo, which InitParamsFromIntent casts back directly.
        /// </summary>
        public const string QuestDialogCustomParamKey_UnAccpetQuestUIInfo = "QuestId";
        /// <summary>
        /// Value must be a bool; InitParamsFromIntent unboxes it with a direct cast.
        /// </summary>
        public const string QuestDialogCustomParamKey_NeedFadeInOut = "NeedFadeInOut";
        /// <summary>
        /// Optional; when absent, ReturnToMainUI stops the task without returning to any other
        /// task.
        /// </summary>
        public const string QuestDialogCustomParamKey_MainUIIntent = "MainUIIntent";
        /// <summary>
        /// Optional bool; the helpers write it only to turn the greeting off.
        /// </summary>
        public const string QuestDialogCustomParamKey_NeedGreetingAudio = "GreetingAudio";

        /// <summary>
        /// The values are bit indices passed as ints to the pipeline context's AddUpdateMask and
        /// IsNeedUpdate, which are reached through EnablePipelineStateMask and
        /// IsPipelineStateMaskNeedUpdate.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            /// <summary>
            /// Set by OnDialogOptionButtonClick before it reruns the pipeline for the next row; it
            /// tells UpdateDataCache not to reread the intent.
            /// </summary>
            IsShowNextDialog = 0,
            /// <summary>
            /// Set by the dialog info methods during UpdateView when the end row is shown, and
            /// checked in PostUpdateViewBeforeClearContext to fire the last-dialog user guide
            /// trigger.
            /// </summary>
            IsTheLastDialog = 1,
        }

        /// <summary>
        /// Raised by option 0 on the last row when no fade is wanted; the Show helpers attach the
        /// network accept request here.
        /// </summary>
        public event Action EventOnRequestToQuestAccept;
        public event Action EventOnRequestToQuestRefuse;
        /// <summary>
        /// Raised instead of the accept event when m_needFadeInOut is true; none of the helpers
        /// here subscribe to it, so whoever opens the dialog with fading handles it.
        /// </summary>
        public event Action EventOnNeedFadeInOutForDialogClose;

        /// <summary>
        /// Casts the game manager's shared player context on each read; used for quest data in the
        /// bonus-button and detail-panel paths.
        /// </summary>
        public ProjectXPlayerContext PlayerCtx
        {
            get 
            {
                return (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            }
        }
        #endregion

        #region LifeCycle

        public QuestAcceptDialogUITask(string name)
            : base(name)
        {
        }

        public const string UIMode_RandomQuestAccept = "UIModeRandomQuestAccept";
        public const string UIMode_NormalQuestAccept = "UIModeNormalQuestAccept";
        /// <summary>
        /// Both mode names must be registered before the manager starts the task, because the
        /// intents built below set TargetMode to one of them.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();

            RegisterModesDefine(UIMode_RandomQuestAccept, UIMode_NormalQuestAccept);

            return;
        }

        /// <summary>
        /// Blurs the 3D scene behind the dialog for the whole time the task runs; OnPause and
        /// OnStop turn the blur off.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// A resume after a pause may find its layers out of the scene stack, so both are pushed
        /// again (only where missing) before the base resume runs the pipeline, and the blur is
        /// switched back on.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitLayerState();

            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Clears every external subscriber and the return intent, so a task resumed later has no
        /// accept or refuse handlers unless they are attached again; it also drops the tip
        /// reference, removes the blur and empties the dynamic resource cache.
        /// </summary>
        protected override void OnPause()
        {
            EventOnRequestToQuestAccept = null; 
            EventOnRequestToQuestRefuse = null; 
            EventOnNeedFadeInOutForDialogClose = null; 
            m_mainUIIntent = null;
            
            CloseItemSimpleInfoPanel();
            SceneManager.Instance.Enable3DLayerBlur(false);
            m_needFadeInOut = false;

            m_dynamicResCacheDict.Clear();

            base.OnPause();
            return;
        }

        /// <summary>
        /// Reads all optional params from the current intent, which must be a UIIntentCustom. Each
        /// key overwrites its field only when present, so a missing flag keeps its current value.
        /// </summary>
        void InitParamsFromIntent()
        {
            var intentWithParam = m_currIntent as UIIntentCustom;
            object objQuestInfo = null;
            // The random-quest branch sets both the quest and the starting dialog row from the
            // quest's AcceptNpcDialogStart.
            if (intentWithParam.TryGetParam(QuestDialogCustomParamKey_QuestInfo, out objQuestInfo))
            {
                var lbMQuestInfo = objQuestInfo as LBSignalManualQuest;
                m_unAccpetRandomQuestInfo = lbMQuestInfo;
                m_currDialogContextId = lbMQuestInfo.GetQuestInfo().AcceptNpcDialogStart;
            }
            object objUnAcceptQuestUIInfo = null;
            // Read after the random-quest key, so if an intent carried both keys the normal
            // quest's start row would win in m_currDialogContextId.
            if (intentWithParam.TryGetParam(QuestDialogCustomParamKey_UnAccpetQuestUIInfo, out objUnAcceptQuestUIInfo))
            {
                m_unAcceptNormalQuestInfo = (UnAcceptedQuestUIInfo)objUnAcceptQuestUIInfo;
                m_currDialogContextId = m_unAcceptNormalQuestInfo.ConfigInfo.AcceptNpcDialogStart;
            }
            object objMainIntent = null;
            if (intentWithParam.TryGetParam(QuestDialogCustomParamKey_MainUIIntent, out objMainIntent))
            {
                m_mainUIIntent = objMainIntent as UIIntent;
            }
            object objNeedFadeInOut = null;
            // The value is unboxed with a direct cast, so any value other than a bool under this
            // key throws here.
            if (intentWithParam.TryGetParam(QuestDialogCustomParamKey_NeedFadeInOut, out objNeedFadeInOut))
            {
                m_needFadeInOut = (bool)objNeedFadeInOut;
            }

            object objIsNeedGreetingAudio = null;
            // Only present when a helper turned the greeting off; otherwise the field keeps its
            // value, which PlayNpcGreetingAudio always leaves at true.
            if (intentWithParam.TryGetParam(QuestDialogCustomParamKey_NeedGreetingAudio, out objIsNeedGreetingAudio))
            {
                m_isNeedGreetingAudio = (bool)objIsNeedGreetingAudio;
            }

            return;
        }

        /// <summary>
        /// Undoes what InitAllUIControllers and the Show helpers attached: the option-click handler
        /// comes off the talker controller, and all three external events are cleared before the
        /// base stop runs.
        /// </summary>
        protected override void OnStop()
        {
            if (m_npcTalkerUICtrl != null)
            {
                // The null check covers a stop that comes before the controllers were created.
                m_npcTalkerUICtrl.EventOnNpcDialogOptionClick -= OnDialogOptionButtonClick;
            }
            EventOnRequestToQuestAccept = null;
            EventOnRequestToQuestRefuse = null; 
            EventOnNeedFadeInOutForDialogClose = null; 
            m_mainUIIntent = null;

            CloseItemSimpleInfoPanel();

            SceneManager.Instance.Enable3DLayerBlur(false);
            m_needFadeInOut = false;

            m_dynamicResCacheDict.Clear();

            base.OnStop();

            return;
        }

        #endregion
        #region Override Methods

        /// <summary>
        /// Always true, so each pipeline pass, including a next-dialog pass, runs UpdateDataCache.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// A next-dialog pass must not reread the intent, since InitParamsFromIntent would put
        /// m_currDialogContextId back to AcceptNpcDialogStart and undo the increment from the
        /// option click.
        /// </summary>
        protected override void UpdateDataCache()
        {
            if (!IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShowNextDialog))
            {
                InitParamsFromIntent();
            }

            // Runs on every pass because the NPC depends on the current dialog row, which can name
            // a replacement speaker; the resource collection and view update both read the result.
            m_currDialogNpcDNId = GetRealAcceptDialogNpcDNId();

            return;
        }

        /// <summary>
        /// Always true, so CollectAllDynamicResForLoad and StartLoadDynamicRes run on every pass,
        /// including next-dialog passes, where the speaker may have changed.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        protected override void OnLoadDynamicResCompleted()
        {
            base.OnLoadDynamicResCompleted();

            return;
        }

        /// <summary>
        /// Builds the icon list from the mode's quest config, reward list and level: a random quest
        /// supplies its own rewards and level, while a normal quest uses its config RewardList and
        /// UI info Level.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            switch (m_currMode)
            {
                case UIMode_RandomQuestAccept:
                    return CollectAllDynamicResForQuest(m_unAccpetRandomQuestInfo.GetQuestInfo(),
                        m_unAccpetRandomQuestInfo.GetReward(), m_unAccpetRandomQuestInfo.GetQuestLevel());
                case UIMode_NormalQuestAccept:
                    ConfigDataQuestInfo confQuestInfo = m_unAcceptNormalQuestInfo.ConfigInfo;
                    return CollectAllDynamicResForQuest(confQuestInfo, confQuestInfo.RewardList, m_unAcceptNormalQuestInfo.Level);
            }

            // Reached only when the mode matches neither constant.
            return null;
        }

        /// <summary>
        /// Adds one extra pending load for the NPC body icon alongside the base loader. Each path
        /// here that finishes lowers the counter once and then calls OnLoadDynamicResCompleted.
        /// </summary>
        protected override void StartLoadDynamicRes()
        {
            ProjectXPlayerContext playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;

            // Raised before base.StartLoadDynamicRes, so the NPC icon load is already counted
            // while the base load is running.
            m_loadingDynamicResCorutineCount++;

            base.StartLoadDynamicRes();

            // With a positive solar system id the icon is collected only after the asynchronous
            // solar system lookup calls back; the callback never reads ssInfo and uses the lookup
            // only to set when the load starts.
            if (m_currDialogNpcDNId.SolarSystemId > 0)
            {
                playerCtx.GDBDataLoader.GetGDBSolarSystemInfoAsync(m_currDialogNpcDNId.SolarSystemId,
                    delegate (GDBSolarSystemInfo ssInfo)
                    {
                        // 加载NPC图标动态资源
                        List<string> resPathList = new List<string>();
                        // The flag is overwritten by the out parameter; only the talker info is
                        // used to find the icon path.
                        bool isGlobalNpc = true;
                        var npcTalkerInfo = GetCurrentNpcTalkerInfo(out isGlobalNpc);
                        string npcIconResFullPath = NPCChatHelper.GetNpcBodyIconPathByTalkerInfo(npcTalkerInfo);
                        if (!string.IsNullOrEmpty(npcIconResFullPath))
                        {
                            resPathList.Add(npcIconResFullPath);
                        }
                        // Filters the list down to paths still to be loaded, so an icon that
                        // CollectAllDynamicResForQuest already fetched leaves an empty set and
                        // completes at once.
                        HashSet<string> dynamicResToLoad = CalculateDynamicResReallyNeedLoad(resPathList);
                        if (dynamicResToLoad.Count == 0)
                        {
                            m_loadingDynamicResCorutineCount--;
                            OnLoadDynamicResCompleted();
                            return;
                        }

                        // Loaded assets go into m_dynamicResCacheDict, the same cache that
                        // GetSpriteFromCache reads in the dialog update methods.
                        ResourceManager.Instance.StartLoadAssetsCorutine(dynamicResToLoad, m_dynamicResCacheDict,
                            delegate ()
                            {
                                m_loadingDynamicResCorutineCount--;
                                OnLoadDynamicResCompleted();
                            },
                            false
                        );
                    }
                );
            }
            else
            {
                // With no positive solar system id there is nothing extra to load, so the pending
                // count is returned straight away.
                m_loadingDynamicResCorutineCount--;
                OnLoadDynamicResCompleted();
            }

            return;
        }

        /// <summary>
        /// Returns a list without duplicates, except for the unknown-character icon, in this order:
        /// NPC body icon, unknown-character fallback, fixed reward icons, random-drop item icons,
        /// quest icon, dialog option type icons, then common item icon resources.
        /// </summary>
        List<string> CollectAllDynamicResForQuest(ConfigDataQuestInfo confQuestInfo, List<QuestRewardInfo> rewardList, int level)
        {
            List<string> resPathList = new List<string>();

            // With a positive solar system id the NPC icon is added only if the solar system
            // config is found synchronously; otherwise the icon is left to StartLoadDynamicRes.
            if (m_currDialogNpcDNId.SolarSystemId > 0)
            {
                var ssInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemInfo(m_currDialogNpcDNId.SolarSystemId);
                if (ssInfo != null)
                {
                    // 加载NPC图标动态资源
                    bool isGlobalNpc = false;
                    var npcTalkerInfo = GetCurrentNpcTalkerInfo(out isGlobalNpc);
                    string npcIconResFullPath = NPCChatHelper.GetNpcBodyIconPathByTalkerInfo(npcTalkerInfo);
                    if (!string.IsNullOrEmpty(npcIconResFullPath) && !resPathList.Contains(npcIconResFullPath))
                    {
                        resPathList.Add(npcIconResFullPath);
                    }
                }
            }
            else
            {
                // 加载NPC图标动态资源
                bool isGlobalNpc = false;
                var npcTalkerInfo = GetCurrentNpcTalkerInfo(out isGlobalNpc);
                string npcIconResFullPath = NPCChatHelper.GetNpcBodyIconPathByTalkerInfo(npcTalkerInfo);
                if (!string.IsNullOrEmpty(npcIconResFullPath) && !resPathList.Contains(npcIconResFullPath))
                {
                    resPathList.Add(npcIconResFullPath);
                }
            }

            // Always collected, because both dialog update methods fall back to this sprite
            // whenever the NPC's own body sprite is missing from the cache.
            string unknowNpcResFullPath = CommonLogicUtil.GetNpcBodySpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", "Group01_ABS/Icon_UnknownCharacter");
            if (!string.IsNullOrEmpty(unknowNpcResFullPath))
            {
                resPathList.Add(unknowNpcResFullPath);
            }

            //加载奖励资源
            foreach (var reward in rewardList)
            {
                // Rewards with no icon path return an empty string and are skipped, as are paths
                // already in the list.
                var rewardIconResPath = QuestUIHelper.GetQuestRewardIconResPathWithInfo(reward);
                if (!string.IsNullOrEmpty(rewardIconResPath) && !resPathList.Contains(rewardIconResPath))
                {
                    resPathList.Add(rewardIconResPath);
                }
            }

            //加载随机奖励物品资源
            var itemDropId = QuestUIHelper.GetQuestRandomRewardItemDropInfoId(confQuestInfo, level);
            // The drop id comes from the quest config and level; when no drop config exists for
            // that id, no random reward icons are added.
            var itemDropInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataItemDropInfo(itemDropId);
            if (itemDropInfo != null)
            {
                // Only UIShowItemList entries are covered, so those are the only drop items whose
                // icons are preloaded.
                for (int i = 0; i < itemDropInfo.UIShowItemList.Count; i++)
                {
                    var resPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(itemDropInfo.UIShowItemList[i].type,
                        itemDropInfo.UIShowItemList[i].configId);
                    if (!string.IsNullOrEmpty(resPath) && !resPathList.Contains(resPath))
                    {
                        resPathList.Add(resPath);
                    }
                }
            }

            //加载任务图标资源
            var questIconResPath =
                CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/", confQuestInfo.IconResPath);
            // The quest icon path is built from the config's IconResPath under the FunUIImages
            // root; an empty result is skipped.
            if (!string.IsNullOrEmpty(questIconResPath) && !resPathList.Contains(questIconResPath))
            {
                resPathList.Add(questIconResPath);
            }

            //加载对话选项显示资源
            NpcUIHelper.CollectNpcDialogOptTypeIconResPath(resPathList);

            // This helper appends into the same list rather than returning a new one, so its paths
            // are not checked against duplicates here.
            StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);

            return resPathList;
        }

        /// <summary>
        /// Pushes both layers once every resource has loaded, so the first pass shows the panels
        /// only when their images exist.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();

            InitLayerState();

            return;
        }

        /// <summary>
        /// Needs two loaded layers, talker first and detail second. Only layers not already InStack
        /// are pushed, so calling this from both resume and load completion never pushes a layer
        /// twice.
        /// </summary>
        void InitLayerState()
        {
            // Fewer than two layers means the layer descriptors did not all load; the method logs
            // the error and pushes nothing.
            if (m_layerArray.Length < 2)
            {
                Debug.LogError("Not enough layer loaded!");
                return;
            }
            // Index 0 is the talker layer and index 1 the detail layer, in the order of
            // m_layerDescArray.
            if(m_layerArray[0].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[0]);
            }
            if(m_layerArray[1].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[1]);
            }
        }

        /// <summary>
        /// Controller indices follow m_uiCtrlDescArray: talker at 0, quest detail at 1. Both are
        /// cast with as, so a type mismatch would give null and fail at the first member access.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray.Length > 0)
            {
                // The option click subscription is removed again in OnStop.
                m_npcTalkerUICtrl = m_uiCtrlArray[0] as NpcTalkerDialogUIController;
                m_npcTalkerUICtrl.EventOnNpcDialogOptionClick += OnDialogOptionButtonClick;
                // The background button handlers do nothing, so a tap on the background does not
                // close either panel.
                m_npcTalkerUICtrl.SetButtonClickListener("BackGroundButton", OnNPCTalkerBackGroundButtonClick);

                // The detail controller is wired only when a second controller exists; several
                // later paths use m_questDetailUICtrl without a null check.
                if (m_uiCtrlArray.Length > 1)
                {
                    m_questDetailUICtrl = m_uiCtrlArray[1] as QuestDetailUIController;
                    m_questDetailUICtrl.SetButtonClickListener("BackGroundButton", OnQuestDetailBackGroundButtonClick);
                    m_questDetailUICtrl.SetButtonClickListener("RewardBonusButton", OnQuestRewardBonusButtonClick);

                    // A tap opens or toggles the small tip, and a 3D touch hides the panels and
                    // opens the full item detail task.
                    m_questDetailUICtrl.EventOnQuestRewardItemClick += OnQuestRewardItemClick;
                    m_questDetailUICtrl.EventOnQuestRewardItem3DTouch += OnQuestRewardItem3DTouch;
                }
            }
            return;
        }

        /// <summary>
        /// Fills the panels for the mode's current row, then, only on the first pass or a resume,
        /// starts the fullscreen action, plays the open sound and the NPC greeting; next-dialog
        /// passes skip all three.
        /// </summary>
        protected override void UpdateView()
        {
            switch (m_currMode)
            {
                case UIMode_RandomQuestAccept:
                    UpdateRandomQuestDialogInfo();
                    break;
                case UIMode_NormalQuestAccept:
                    UpdateNormalQuestDialogInfo();
                    break;
            }

            // Next-dialog passes come from StartUpdatePipeLine(null) and match neither flag, so
            // the sounds and fullscreen setup run once per opening or resume.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                StartFullscreenAction();

                // The open sound plays at once even when fading; only the greeting waits.
                PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_NPCTalkerOpenAudioResFullPath);

                //播放NPC打招呼的音效
                if (m_needFadeInOut)
                {
                    // The greeting waits 1.6 seconds when a fade is in use; the same delay appears
                    // in OnQuestRefused.
                    PostDelayTimeExecuteAction(() =>
                    {
                        PlayNpcGreetingAudio();
                    }, 1.6f);
                }
                else
                {
                    PlayNpcGreetingAudio();
                }
            }

            return;
        }

        /// <summary>
        /// Runs the user guide triggers after the view is built, while the pipeline context still
        /// holds the IsTheLastDialog mask set during UpdateView.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {     
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this,
                        UserGuideTriggerPoint.UserGuideTriggerPoint_OpenQuestAcceptDialog);
            }

            // The mask is set only by the dialog info methods when the end row is shown, so this
            // trigger fires on the pass that shows the accept and refuse options.
            if (m_currPipeLineCtx.IsNeedUpdate((int)PipeLineStateMaskType.IsTheLastDialog))
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this,
                        UserGuideTriggerPoint.UserGuideTriggerPoint_QuestAcceptDialogLastDialog);
            }

            return;
        }

        /// <summary>
        /// Shows one dialog row of a random quest. On the end row it offers accept and refuse and
        /// opens the detail panel; on earlier rows it offers one Next option and hides the detail
        /// panel. Both panel changes run together in one parallel process.
        /// </summary>
        void UpdateRandomQuestDialogInfo()
        {
            bool isGlobalNpc = true;
            var npcTalkerInfo = GetCurrentNpcTalkerInfo(out isGlobalNpc);
            string npcIconResFullPath = NPCChatHelper.GetNpcBodyIconPathByTalkerInfo(npcTalkerInfo);
            // When the NPC sprite is not in the cache, the preloaded unknown-character sprite is
            // used instead, and the controller is told the NPC is unknown.
            Sprite npcBodySprite = CommonUIUtil.GetSpriteFromCache(m_dynamicResCacheDict, npcIconResFullPath);
            bool isUnknowNpc = false;
            if (npcBodySprite == null)
            {
                string unknowNpcResFullPath = CommonLogicUtil.GetNpcBodySpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", "Group01_ABS/Icon_UnknownCharacter");
                npcBodySprite = CommonUIUtil.GetSpriteFromCache(m_dynamicResCacheDict, unknowNpcResFullPath);
                isUnknowNpc = true;
            }
            string npcName = NPCChatHelper.GetNpcNameByTalkerInfo(npcTalkerInfo, isGlobalNpc);

            // The dialog text is built from the row id, the speaker and the quest id, so the
            // content can refer to the quest.
            string dialogContent = NPCChatHelper.GetDialogContent(m_currDialogContextId, npcTalkerInfo, m_unAccpetRandomQuestInfo.GetQuestId());

            ConfigDataDialogInfo dialogInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDialogInfo(m_currDialogContextId);
            // The row config is read without a null check; a row id missing from the config would
            // throw here.
            bool isRemoteNpc = dialogInfo.IsRemoteNpc;

            CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel);

            // The end row is detected only by equality with AcceptNpcDialogEnd, the same test
            // OnDialogOptionButtonClick uses to choose between accepting and advancing.
            if (m_currDialogContextId == m_unAccpetRandomQuestInfo.GetQuestInfo().AcceptNpcDialogEnd)
            {
                // Marks this pass as the last dialog for PostUpdateViewBeforeClearContext.
                m_currPipeLineCtx.AddUpdateMask((int)PipeLineStateMaskType.IsTheLastDialog);

                var stringTableMgr = GameManager.Instance.StringTableManager;
                var configDataLoader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
                string strAccept = stringTableMgr.GetStringInDefaultStringTable(
                    configDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_NpcDialogOptionQuestAccept).ValueStrKey);
                string strRefuse = stringTableMgr.GetStringInDefaultStringTable(
                    configDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_NpcDialogOptionQuestRefuse).ValueStrKey);
                // Order matters: accept must be index 0 and refuse index 1, because
                // OnDialogOptionButtonClick treats index 0 as accept and any other index as
                // refuse.
                List<KeyValuePair<string, NpcDialogOptType>> optionTextAndTypeList =
                    new List<KeyValuePair<string, NpcDialogOptType>>()
                    {
                        new KeyValuePair<string, NpcDialogOptType>(strAccept, NpcDialogOptType.Quest2Accept),
                        new KeyValuePair<string, NpcDialogOptType>(strRefuse, NpcDialogOptType.Close)
                    };

                m_npcTalkerUICtrl.UpdateNpcDialogContent(npcBodySprite, npcName, dialogContent,
                    optionTextAndTypeList, isRemoteNpc, isUnknowNpc, m_dynamicResCacheDict);

                process.AddChild(m_npcTalkerUICtrl.GetPanelShorOrHideUIProcess(true));
                // Opening the detail panel may wait on a network request when the quest completes
                // in a solar system; see GetQuestDetailPanelOpenProcess.
                process.AddChild(GetQuestDetailPanelOpenProcess(m_unAccpetRandomQuestInfo.GetQuestInfo(), m_unAccpetRandomQuestInfo.GetQuestLevel()));
            }
            else
            {
                // The Next button's label comes from the following row's NextButtonStrKey; for
                // example, while row 100 is shown the label is read from row 101.
                ConfigDataDialogInfo nextDialog = ConfigDataHelper.ConfigDataLoader.GetConfigDataDialogInfo(m_currDialogContextId + 1);
                List<KeyValuePair<string, NpcDialogOptType>> optionTextAndTypeList =
                    new List<KeyValuePair<string, NpcDialogOptType>>()
                    {
                        new KeyValuePair<string, NpcDialogOptType>(ConfigDataHelper.StringTableProvider.GetStringInStoryStringTable(nextDialog.NextButtonStrKey), NpcDialogOptType.NextDialog)
                    };

                m_npcTalkerUICtrl.UpdateNpcDialogContent(npcBodySprite, npcName, dialogContent,
                    optionTextAndTypeList, isRemoteNpc, isUnknowNpc, m_dynamicResCacheDict);

                process.AddChild(m_npcTalkerUICtrl.GetPanelShorOrHideUIProcess(true));
                // Hides the detail panel on every row before the last, so it appears only
                // alongside the accept and refuse options.
                process.AddChild(m_questDetailUICtrl.GetPanelShorOrHideUIProcess(false, true));
            }

            // The process children run in parallel, so the talker panel and the detail panel
            // change state together.
            PlayUIProcess(process, needClearWaitingResultStateCtx: true);
        }

        /// <summary>
        /// Same flow as the random-quest version, plus the AcceptDialogDelay and SkipAcceptPanel
        /// quest flags, and the NPC lookup passes the quest's EnvTypeId through
        /// GetCurrentNpcTalkerInfo.
        /// </summary>
        void UpdateNormalQuestDialogInfo()
        {
            bool isGlobalNpc = true;
            // Holds the quest's ConfigId, which is passed to GetDialogContent in the place where
            // the random path passes its quest id.
            int dialogId = m_unAcceptNormalQuestInfo.ConfigId;
            var npcTalkerInfo = GetCurrentNpcTalkerInfo(out isGlobalNpc);
            string npcIconResFullPath = NPCChatHelper.GetNpcBodyIconPathByTalkerInfo(npcTalkerInfo);
            Sprite npcBodySprite = CommonUIUtil.GetSpriteFromCache(m_dynamicResCacheDict, npcIconResFullPath);
            bool isUnknowNpc = false;
            if (npcBodySprite == null)
            {
                string unknowNpcResFullPath = CommonLogicUtil.GetNpcBodySpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", "Group01_ABS/Icon_UnknownCharacter");
                npcBodySprite = CommonUIUtil.GetSpriteFromCache(m_dynamicResCacheDict, unknowNpcResFullPath);
                isUnknowNpc = true;
            }
            string npcName = NPCChatHelper.GetNpcNameByTalkerInfo(npcTalkerInfo, isGlobalNpc);

            string dialogContent = NPCChatHelper.GetDialogContent(m_currDialogContextId, npcTalkerInfo, dialogId);

            ConfigDataDialogInfo dialogInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDialogInfo(m_currDialogContextId);
            bool isRemoteNpc = dialogInfo.IsRemoteNpc;

            CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel);

            if (m_currDialogContextId == m_unAcceptNormalQuestInfo.ConfigInfo.AcceptNpcDialogEnd)
            {
                m_currPipeLineCtx.AddUpdateMask((int)PipeLineStateMaskType.IsTheLastDialog);

                // With AcceptDialogDelay the last row offers only one Confirm2Server option; it
                // sits at index 0, so the click raises the accept event, and
                // SendNormalQuestAcceptReq then returns to the main UI reporting (0, 0) without
                // any network request.
                if (LBProcessingQuestBase.CheckQuestFlag(m_unAcceptNormalQuestInfo.ConfigInfo, QuestFlag.QuestFlag_AcceptDialogDelay))
                {
                    string strConfirm = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Quest_AcceptDialogDelayFinish);
                    List<KeyValuePair<string, NpcDialogOptType>> optionTextAndTypeList =
                    new List<KeyValuePair<string, NpcDialogOptType>>()
                    {
                        new KeyValuePair<string, NpcDialogOptType>(strConfirm, NpcDialogOptType.Confirm2Server)
                    };
                    m_npcTalkerUICtrl.UpdateNpcDialogContent(npcBodySprite, npcName, dialogContent,
                        optionTextAndTypeList, isRemoteNpc, isUnknowNpc, m_dynamicResCacheDict);
                }
                else
                {
                    string strAccept = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NpcDialogOptionQuestAccept);
                    string strRefuse = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NpcDialogOptionQuestRefuse);
                    List<KeyValuePair<string, NpcDialogOptType>> optionTextAndTypeList =
                        new List<KeyValuePair<string, NpcDialogOptType>>()
                        {
                        new KeyValuePair<string, NpcDialogOptType>(strAccept, NpcDialogOptType.Quest2Accept),
                        new KeyValuePair<string, NpcDialogOptType>(strRefuse, NpcDialogOptType.Close)
                        };
                    m_npcTalkerUICtrl.UpdateNpcDialogContent(npcBodySprite, npcName, dialogContent,
                        optionTextAndTypeList, isRemoteNpc, isUnknowNpc, m_dynamicResCacheDict);
                }
                process.AddChild(m_npcTalkerUICtrl.GetPanelShorOrHideUIProcess(true));
                // SkipAcceptPanel keeps the detail panel hidden even on the last row, so the
                // player accepts from the talker panel alone.
                if (!LBProcessingQuestBase.CheckQuestFlag(m_unAcceptNormalQuestInfo.ConfigInfo, QuestFlag.QuestFlag_SkipAcceptPanel))
                {
                    process.AddChild(GetQuestDetailPanelOpenProcess(m_unAcceptNormalQuestInfo.ConfigInfo, m_unAcceptNormalQuestInfo.Level));
                }
                else
                {
                    process.AddChild(m_questDetailUICtrl.GetPanelShorOrHideUIProcess(false, true));
                }
            }
            else
            {
                ConfigDataDialogInfo nextDialog = ConfigDataHelper.ConfigDataLoader.GetConfigDataDialogInfo(m_currDialogContextId + 1);
                List<KeyValuePair<string, NpcDialogOptType>> optionTextAndTypeList =
                    new List<KeyValuePair<string, NpcDialogOptType>>()
                    {
                        new KeyValuePair<string, NpcDialogOptType>(ConfigDataHelper.StringTableProvider.GetStringInStoryStringTable(nextDialog.NextButtonStrKey), NpcDialogOptType.NextDialog)
                    };

                m_npcTalkerUICtrl.UpdateNpcDialogContent(npcBodySprite, npcName, dialogContent,
                    optionTextAndTypeList, isRemoteNpc, isUnknowNpc, m_dynamicResCacheDict);

                process.AddChild(m_npcTalkerUICtrl.GetPanelShorOrHideUIProcess(true));
                process.AddChild(m_questDetailUICtrl.GetPanelShorOrHideUIProcess(false, true));
            }

            PlayUIProcess(process, needClearWaitingResultStateCtx: true);
        }

        /// <summary>
        /// Index 0 is accept on the end row and Next on earlier rows; any other index raises the
        /// refuse event. Clicks are ignored while UI input is off, which SendRandomQuestAcceptReq
        /// turns off before its request.
        /// </summary>
        void OnDialogOptionButtonClick(int optionIdx)
        {
            Debug.Log("OnNextButtonClick");

            if (!IsUIInputEnable) return;
            UserGuideUITask.UserGuideDebug("-选项点击，tick: " + EllaLio.ZendaNex.Runtime.Timer.m_currTick);

            // Only index 0 goes through the mode switch; every other index refuses the quest
            // directly.
            if (optionIdx == 0)
            {
                switch (m_currMode)
                {
                    case UIMode_RandomQuestAccept:
                        if (m_currDialogContextId == m_unAccpetRandomQuestInfo.GetQuestInfo().AcceptNpcDialogEnd)
                        {
                            // Without fading, the accept event starts the network request wired up
                            // by the Show helper; with fading, the opener gets the fade event
                            // instead and is left to carry out the accept.
                            if (!m_needFadeInOut)
                            {
                                if (EventOnRequestToQuestAccept != null)
                                {
                                    EventOnRequestToQuestAccept();
                                }
                            }
                            else
                            {
                                if (EventOnNeedFadeInOutForDialogClose != null)
                                {
                                    EventOnNeedFadeInOutForDialogClose();
                                }
                            }
                        }
                        else
                        {
                            // Advances one row. The mask set next tells UpdateDataCache to keep
                            // this value instead of resetting it from the intent.
                            m_currDialogContextId++;

                            // Must be set before StartUpdatePipeLine, because UpdateDataCache
                            // checks it on the new pass.
                            EnablePipelineStateMask(PipeLineStateMaskType.IsShowNextDialog);
                            StartUpdatePipeLine(null);
                        }
                        break;
                    case UIMode_NormalQuestAccept:
                        if (m_currDialogContextId == m_unAcceptNormalQuestInfo.ConfigInfo.AcceptNpcDialogEnd)
                        {
                            if (!m_needFadeInOut)
                            {
                                if (EventOnRequestToQuestAccept != null)
                                {
                                    EventOnRequestToQuestAccept();
                                }
                            }
                            else
                            {
                                if (EventOnNeedFadeInOutForDialogClose != null)
                                {
                                    EventOnNeedFadeInOutForDialogClose();
                                }
                            }
                        }
                        else
                        {
                            m_currDialogContextId++;

                            EnablePipelineStateMask(PipeLineStateMaskType.IsShowNextDialog);
                            StartUpdatePipeLine(null);
                        }
                        break;
                }
            }
            else
            {
                // With the Show helpers this calls OnQuestRefused, which stops the task.
                if (EventOnRequestToQuestRefuse != null)
                {
                    EventOnRequestToQuestRefuse();
                }
            }

            return;
        }

        /// <summary>
        /// Closes the dialog by the same path used after an accept: hide the talker panel, then
        /// stop and return.
        /// </summary>
        void OnCloseButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnCloseButtonClick");

            ReturnToMainUI();

            return;
        }

        /// <summary>
        /// Plays the talker panel's hide process, then in its callback plays the leave audio, ends
        /// the fullscreen action, stops the task, fires the dialog-end guide trigger, returns to
        /// the main intent if one was given, and last runs onReturnFinished.
        /// </summary>
        void ReturnToMainUI(Action onReturnFinished = null)
        {
            PlayUIProcess(m_npcTalkerUICtrl.GetPanelShorOrHideUIProcess(false), true,
                    (UIProcess process, bool result) =>
                    {
                        // Copied before Stop, because OnStop sets m_mainUIIntent to null and the
                        // return below would then be skipped.
                        var mainIntent = m_mainUIIntent;
                        PlayNpcLeaveTalkAudio();
                        StopFullscreenAction();

                        Stop();

                        UserGuideUITask.ExecuteUserGuideTriggerPoint(this,
                            UserGuideTriggerPoint.UserGuideTriggerPoint_OnNpcDialogEnd);

                        // With no main intent the dialog just stops, and the callback still runs.
                        if (mainIntent != null)
                        {
                            UIManager.Instance.ReturnUITask(mainIntent);
                        }

                        if (onReturnFinished != null)
                        {
                            onReturnFinished();
                        }

                        return;
                    }
                );

            return;
        }

        void OnNPCTalkerBackGroundButtonClick(UIControllerBase ctrl)
        {
            return;
        }

        void OnQuestDetailBackGroundButtonClick(UIControllerBase ctrl)
        {
            return;
        }

        /// <summary>
        /// A tap on a reward icon opens the small tip, or closes it when the same item's tip is
        /// already open; icons without ItemInfo data are ignored.
        /// </summary>
        void OnQuestRewardItemClick(UIControllerBase ctr)
        {
            var itemController = ctr as CommonItemIconUIController;
            var itemInfo = itemController.ItemData as ItemInfo;
            if (itemInfo != null)
            {
                ShowItemSimpleInfoPanel(itemInfo);
            }
        }

        /// <summary>
        /// A long or 3D touch hides both panels, drops the small tip and opens the full item detail
        /// task; the panels come back when that task pauses.
        /// </summary>
        void OnQuestRewardItem3DTouch(UIControllerBase ctr)
        {
            var itemController = ctr as CommonItemIconUIController;
            var itemInfo = itemController.ItemData as ItemInfo;
            if (itemInfo == null)
            {
                return;
            }

            // Hides the controller objects rather than popping layers, so the layer stack stays
            // unchanged while the detail task is on top.
            ShowAllUILayer(false);
            CloseItemSimpleInfoPanel();
            var commonItem = new FakeLBStoreItem(itemInfo);
            // The item is wrapped in a FakeLBStoreItem, the same wrapping used for the tip,
            // because the detail task takes a store item.
            var task = ItemDetailInfoUITask.ShowItemDetailUIUseRetuenableIntent(commonItem);
            // ReturnFromItemDetailTask removes this subscription itself, so each opened detail
            // task restores the panels at most once.
            task.EventOnPause += ReturnFromItemDetailTask;
        }

        /// <summary>
        /// Shared by the detail path and the tip's enter-another-task path; it unsubscribes itself
        /// before making both panels visible again.
        /// </summary>
        void ReturnFromItemDetailTask(Task retTask)
        {
            retTask.EventOnPause -= ReturnFromItemDetailTask;
            ShowAllUILayer(true);
        }

        /// <summary>
        /// Hooked to the tip task in ShowItemSimpleInfoPanel; when the tip opens another task by
        /// name, the panels hide and the tip reference is dropped.
        /// </summary>
        void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            ShowAllUILayer(false);
            CloseItemSimpleInfoPanel();
            // The layers show again when the task entered closes, as they do after the item detail.
            var task = UIManager.Instance.FindUITaskWithName(taskName);
            if (task != null)
            {
                task.EventOnPause += ReturnFromItemDetailTask;
            }
        }

        /// <summary>
        /// Makes the panels visible again.
        /// </summary>
        void OnItemSimpleInfoUITaskRetrunFromAnotherUITask()
        {
            ShowAllUILayer(true);
        }

        /// <summary>
        /// Shows the virtual buffs that affect the unaccepted quest. With a solar system id of 0
        /// the buff detail opens at once; otherwise buff data is requested first, then the buff
        /// detail opens and the reward view is refreshed with the returned buff list.
        /// </summary>
        void OnQuestRewardBonusButtonClick(UIControllerBase ctrl)
        {
            ConfigDataQuestInfo configData = null;
            int level = 0;
            switch (m_currMode)
            {
                case UIMode_NormalQuestAccept:
                    configData = m_unAcceptNormalQuestInfo.ConfigInfo;
                    level = m_unAcceptNormalQuestInfo.Level;
                    break;
                case UIMode_RandomQuestAccept:
                    configData = m_unAccpetRandomQuestInfo.GetQuestInfo();
                    level = m_unAccpetRandomQuestInfo.GetQuestLevel();
                    break;
            }
            if (configData == null)
            {
                return;
            }

            // A non-zero id means the quest completes in that solar system, whose buff data must
            // be fetched before the buffs can be listed.
            int solarSystemId = PlayerCtx.GetLBQuest().GetQuestCompleteSolarSystemId(configData);
            if (solarSystemId == 0)
            {
                // Opens the buff detail without refreshing the reward panel.
                StartVirtualBuffDetailUITask(configData);
            }
            else
            {
                // On a network error the handler returns and neither the buff detail nor the
                // reward refresh happens.
                GetDataForVirtuelBuffReqNetTask task = new GetDataForVirtuelBuffReqNetTask(solarSystemId);
                task.EventOnStop += delegate (Task task1)
                {
                    if (((GetDataForVirtuelBuffReqNetTask)task1).IsNetworkError)
                    {
                        return;
                    }

                    // ctrl is the detail controller, since this handler is registered only on its
                    // RewardBonusButton, which is why the cast on the next line holds.
                    List<VirtualBuffDesc> virtualBuffList = StartVirtualBuffDetailUITask(configData);
                    ((QuestDetailUIController)ctrl).SetQuestReward(configData, m_dynamicResCacheDict, virtualBuffList, level);
                };
                task.Start();
            }
        }

        /// <summary>
        /// Lets other code, such as a user guide step, press option 0 as if tapped; it goes through
        /// the same input check and end-row logic.
        /// </summary>
        public void ClickFirstDialogOptionButton()
        {
            OnDialogOptionButtonClick(0);
            return;
        }

        /// <summary>
        /// Registers this dialog as a fullscreen action at QuestAcceptDialog priority. When
        /// started, the darkening mask leaves out the listed layers; when interrupted, the action
        /// is stopped before the caller's completion callback runs.
        /// </summary>
        void StartFullscreenAction()
        {
            Debug.LogWarning("[任务接受对话]-隐藏界面");

            UIManager.Instance.StartFullScreenAction(
                () => 
                {
                    // The list holds this task's own two layer names from m_layerDescArray, plus
                    // the fade, tip and prompt layers, so those stay visible above the mask.
                    List<string> bypassDarkMaskList = new List<string>
                    {
                        "ScreenFadeInOutUILayer",
                        "QuestAcceptNpcTalkerDialogUILayer",
                        "QuestDetailUILayer",
                        "TipWindowUILayer",
                        "CommonPromptUILayer"
                    };
                    SceneManager.Instance.SetLayerTransparentMask(bypassDarkMaskList);
                },
                (Action onInterruptFinished) =>
                {
                    // Interruption goes through the same cleanup as a normal close, so the mask is
                    // cleared and the manager is told the action ended before onInterruptFinished
                    // runs.
                    StopFullscreenAction();

                    if (onInterruptFinished != null)
                    {
                        onInterruptFinished();
                    }
                },
                UIManager.FullScreenActionPriority.QuestAcceptDialog
            );

            return;
        }

        /// <summary>
        /// Ends the fullscreen action by clearing the transparent mask and telling the UI manager
        /// the action ended; it is called on return, on accept completion, on refusal and on
        /// interruption.
        /// </summary>
        void StopFullscreenAction()
        {
            Debug.LogWarning("[任务接受对话]-显示界面");

            // Clears the mask that StartFullscreenAction set.
            SceneManager.Instance.ClearLayerTransparentMask();

            UIManager.Instance.OnFullScreenActionEnd();

            return;
        }

        /// <summary>
        /// Picks the NPC who speaks the current row. A row's replace fields can swap in another
        /// NPC, and the quest's own accept NPC is the fallback. The row config is read without a
        /// null check.
        /// </summary>
        NpcDNId GetRealAcceptDialogNpcDNId()
        {
            var dialogINfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDialogInfo(m_currDialogContextId);
            ConfigDataQuestInfo confQuestInfo = null;

            switch (m_currMode)
            {
                case UIMode_RandomQuestAccept:
                    // For random quests a non-zero replacement solar system id is treated as a
                    // config error: it is logged, and the quest's accept NPC is used.
                    if (dialogINfo.ReplaceNpcNDIdSolarSystemId != 0)
                    {
                        Debug.LogError("ConfigDataDialogInfo Error for Random Quest");
                    }
                    else
                    {
                        // Example: a row with solar system 0 and replacement NPC 5 yields
                        // NpcDNId(0, 0, 5); a replacement NPC of 0 keeps the quest's own accept
                        // NPC.
                        if (dialogINfo.ReplaceNpcNDIdNpcId != 0)
                        {
                            return new NpcDNId(
                               0,
                               0,
                               dialogINfo.ReplaceNpcNDIdNpcId);
                        }
                    }

                    confQuestInfo = m_unAccpetRandomQuestInfo.GetQuestInfo();
                    
                    return new NpcDNId(
                        0,
                        0,
                        confQuestInfo.AcceptNpcNDIdNpcId);
                case UIMode_NormalQuestAccept:
                    confQuestInfo = m_unAcceptNormalQuestInfo.ConfigInfo;

                    // A solar system value of -1 asks the quest logic to resolve the NPC from the
                    // environment, using the quest's EnvTypeId.
                    if (dialogINfo.ReplaceNpcNDIdSolarSystemId == -1)
                    {
                        var playerCtx = (GameManager.Instance.PlayerContext as ProjectXPlayerContext);
                        return playerCtx.GetLBQuest().GetRealNpcDNIdWithEnv(
                            dialogINfo.ReplaceNpcNDIdSolarSystemId,
                            0,
                            dialogINfo.ReplaceNpcNDIdNpcId,
                            confQuestInfo.EnvTypeId);
                    }
                    else if (dialogINfo.ReplaceNpcNDIdSolarSystemId == 0 && dialogINfo.ReplaceNpcNDIdNpcId != 0)
                    {
                        // Solar system 0 with a non-zero NPC id gives a fixed NPC, as in the
                        // random-quest case.
                        return new NpcDNId(
                                0,
                                0,
                                dialogINfo.ReplaceNpcNDIdNpcId);
                    }
                    // Every other combination, including a positive replacement solar system id,
                    // uses the quest's default accept NPC.
                    return QuestUIHelper.GetQuestAcceptNpcDNId(confQuestInfo);
            }

            // Reached only for an unknown mode; callers then get a null talker info.
            return null;
        }

        /// <summary>
        /// Looks up the talker config for m_currDialogNpcDNId; normal quests also pass their
        /// EnvTypeId. isGlobalNpc comes back true whenever the lookup is skipped.
        /// </summary>
        ConfigDataNpcTalkerInfo GetCurrentNpcTalkerInfo(out bool isGlobalNpc)
        {
            // Assigned before the early return, because an out parameter must be set on every
            // path.
            isGlobalNpc = true;

            // A null NPC id gives a null talker info, which the callers pass on to the icon, name
            // and audio helpers.
            if (m_currDialogNpcDNId == null)
            {
                return null;
            }

            if (m_currMode == UIMode_NormalQuestAccept)
            {
                return NPCChatHelper.GetNpcTalkerInfoByNpcDNId(m_currDialogNpcDNId, 
                    out isGlobalNpc, m_unAcceptNormalQuestInfo.ConfigInfo.EnvTypeId);
            }

            return NPCChatHelper.GetNpcTalkerInfoByNpcDNId(m_currDialogNpcDNId, out isGlobalNpc);
        }

        /// <summary>
        /// Only drops the stored reference, so the next reward tap starts a new tip instead of
        /// being seen as a second tap on the same item.
        /// </summary>
        void CloseItemSimpleInfoPanel()
        {
            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask = null;
            }
        }

        /// <summary>
        /// Toggles the reward tip. A second tap on the same item clears the reference; any other
        /// item starts a new tip task anchored at the detail panel's dummy position.
        /// </summary>
        void ShowItemSimpleInfoPanel(ItemInfo itemInfo)
        {
            if (itemInfo == null)
            {
                return;
            }

            // Items are compared by type and config id, so two reward icons for the same item
            // count as the same tip.
            if (m_itemSimpleInfoUITask != null
                && m_itemSimpleInfoUITask.IsTheSameItem(itemInfo.m_type, itemInfo.m_configId))
            {
                // 如果是同样的信息，就相当于点按钮关闭界面
                CloseItemSimpleInfoPanel();
            }
            else
            {
                var commonItem =new FakeLBStoreItem(itemInfo);
                // These strings choose the tip's button set, and items without detail info get no
                // button.
                string preButton = "OnlyDetail";
                if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(commonItem))
                {
                    preButton = "NoButton";
                }
                // The tip is placed at a position given by the detail controller, so the detail
                // controller must exist here.
                Vector3 itemSimpleInfoTipCenterPos = m_questDetailUICtrl.GetItemSimpleInfoPanelDummyPos();

                // The tip is started with this task's current intent and told to use the given
                // position.
                m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(commonItem, m_currIntent, false,
                                                itemSimpleInfoTipCenterPos, preButton,
                                                ItemSimpleInfoUITask.PositionType.UseInput, false);
                if (m_itemSimpleInfoUITask!=null)
                {
                    // All existing event handlers on the tip are removed first, so only this
                    // task's enter-another-task handler stays attached.
                    m_itemSimpleInfoUITask.UnregisterAllEvent();
                    m_itemSimpleInfoUITask.EventOnEnterAnotherTask +=
                        OnItemSimpleInfoUITaskEnterAnotherUITask;
                }
            }
        }

        /// <summary>
        /// Shows or hides both controllers' game objects; it needs both controllers to exist.
        /// </summary>
        protected void ShowAllUILayer(bool isShow)
        {
            m_npcTalkerUICtrl.gameObject.SetActive(isShow);
            m_questDetailUICtrl.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// Turns UI input off so no more option clicks are handled, sends the random-quest accept
        /// request for the quest instance, and reports the result code and new processing quest
        /// instance id through onQuestAccepted.
        /// </summary>
        public void SendRandomQuestAcceptReq(Action<int, int> onQuestAccepted)
        {
            // Input is not turned back on in this method.
            EnableUIInput(false);

            var task = new RandomQuestAcceptReqNetTask(m_unAccpetRandomQuestInfo.GetInstanceId());
            task.EventOnStop += (Task task1) =>
                {
                    PlayNpcLeaveTalkAudio();
                    StopFullscreenAction();

                    var netTask = task1 as RandomQuestAcceptReqNetTask;

                    // On a network error only the audio and the fullscreen end have run; the task
                    // is not stopped and onQuestAccepted is not called.
                    if (netTask.IsNetworkError)
                    {
                        return;
                    }

                    // A result of 0 counts as success and shows the accepted-quest tip; any other
                    // result still stops the task and is passed on to the callback.
                    if (netTask.AcceptQuestResult == 0)
                    {
                        TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(
                            StringTableId.StringTableId_AcceptQuestTip));
                    }

                    // Stop runs before the callback, so by the time onQuestAccepted runs the
                    // task's events and return intent are already cleared.
                    Stop();

                    UserGuideUITask.ExecuteUserGuideTriggerPoint(this,
                            UserGuideTriggerPoint.UserGuideTriggerPoint_OnNpcDialogEnd);

                    if (onQuestAccepted != null)
                    {
                        onQuestAccepted(netTask.AcceptQuestResult, netTask.ProcessingQuestInstanceId);
                    }
                };
            task.Start();
        }

        /// <summary>
        /// With AcceptDialogDelay no request is sent: the dialog closes and reports (0, 0).
        /// Otherwise the normal accept request is sent, a tip is shown on result 0, and the result
        /// and quest instance id are reported after the dialog has returned to the main UI.
        /// </summary>
        public void SendNormalQuestAcceptReq(Action<int, int> onQuestAccepted)
        {
            // Matches the single Confirm2Server option that UpdateNormalQuestAcceptDialogInfo
            // shows on the last row for this flag.
            if (LBProcessingQuestBase.CheckQuestFlag(m_unAcceptNormalQuestInfo.ConfigInfo, QuestFlag.QuestFlag_AcceptDialogDelay))
            {
                ReturnToMainUI(() =>
                {
                    if (onQuestAccepted != null)
                    {
                        onQuestAccepted(0, 0);
                    }
                }
                );
            }
            else
            {
                // The callback is given the request's result and quest instance id, which are
                // passed unchanged to onQuestAccepted once ReturnToMainUI finishes.
                QuestUtilHelper.SendQuestAcceptNetReq(m_unAcceptNormalQuestInfo, (int result, int questInsId) =>
                {
                    if (result == 0)
                    {
                        TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(
                            StringTableId.StringTableId_AcceptQuestTip));
                    }

                    // The dialog closes whatever the result, and onQuestAccepted runs only after
                    // the hide process and Stop.
                    ReturnToMainUI(() =>
                    {
                        if (onQuestAccepted != null)
                        {
                            onQuestAccepted(result, questInsId);
                        }
                    }
                    );
                });
            }
        }

        /// <summary>
        /// Same as SendNormalQuestAcceptReq, except that a faction credit quest accept request is
        /// sent.
        /// </summary>
        public void SendFactionQuestAcceptReq(Action<int, int> onQuestAccepted)
        {
            if (LBProcessingQuestBase.CheckQuestFlag(m_unAcceptNormalQuestInfo.ConfigInfo, QuestFlag.QuestFlag_AcceptDialogDelay))
            {
                ReturnToMainUI(() =>
                {
                    if (onQuestAccepted != null)
                    {
                        onQuestAccepted(0, 0);
                    }
                }
                );
            }
            else
            {
                // Result 0 again shows the accepted-quest tip before the dialog closes and the
                // result is reported.
                QuestUtilHelper.SendFactionCreditQuestAcceptReq(
                    m_unAcceptNormalQuestInfo,
                    (int result, int questInsId) =>
                    {
                        if (result == 0)
                        {
                            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(
                                StringTableId.StringTableId_AcceptQuestTip));
                        }

                        ReturnToMainUI(() =>
                            {
                                if (onQuestAccepted != null)
                                {
                                    onQuestAccepted(result, questInsId);
                                }
                            }
                        );
                    }
                );
            }
        }

        /// <summary>
        /// Plays the NPC's leave audio, ends the fullscreen action (delayed by 1.6 seconds when
        /// fading), stops the task, fires the dialog-end guide trigger, then runs
        /// questRefuseAction.
        /// </summary>
        public void OnQuestRefused(Action questRefuseAction)
        {
            PlayNpcLeaveTalkAudio();

            // With fading, the delayed call is scheduled on BGWatchingUITask rather than on this
            // task, which is stopped a few lines later; without that task the action ends at once.
            if (m_needFadeInOut)
            {
                var backGroundTask =
                   UIManager.Instance.FindUITaskWithName("BGWatchingUITask", true);

                if (backGroundTask != null)
                {
                    backGroundTask.PostDelayTimeExecuteAction(() =>
                        {
                            StopFullscreenAction();
                        }, 1.6f);
                }
                else
                {
                    StopFullscreenAction();
                }
            }
            else
            {
                StopFullscreenAction();
            }

            // Stop runs before questRefuseAction, so the callback sees the task already stopped.
            Stop();

            UserGuideUITask.ExecuteUserGuideTriggerPoint(this,
                        UserGuideTriggerPoint.UserGuideTriggerPoint_OnNpcDialogEnd);

            if (questRefuseAction != null)
            {
                questRefuseAction();
            }

            return;
        }

        /// <summary>
        /// Gets the virtual buffs that affect the quest and opens the buff detail task only when
        /// the list is non-null; the list is returned either way for the reward refresh.
        /// </summary>
        List<VirtualBuffDesc> StartVirtualBuffDetailUITask(ConfigDataQuestInfo questConfigInfo)
        {
            List<VirtualBuffDesc> virtualBuffList = PlayerCtx.GetLBQuest()
                .GetVirtualBuffsInfluenceToUnacceptedQuest(questConfigInfo);

            // The buff detail opens at the default position under the "UnAccpetQuest" tag.
            if(virtualBuffList != null) VirtualBuffDetailUITask.StartSolarSystemBuffDetailUITask(virtualBuffList,
                "UnAccpetQuest", VirtualBuffDetailUITask.m_defultPos);
            return virtualBuffList;
        }

        /// <summary>
        /// Builds the process that fills and shows the detail panel. With no completion solar
        /// system it fills the panel and returns the controller's plain show process. Otherwise it
        /// returns an executor process that fetches buff data first.
        /// </summary>
        UIProcess GetQuestDetailPanelOpenProcess(ConfigDataQuestInfo questConfig, int level)
        {

            // A value of 0 means there is no completion solar system whose buff data must be
            // fetched first.
            int solarSyatemId = PlayerCtx.GetLBQuest().GetQuestCompleteSolarSystemId(questConfig);
            if (solarSyatemId == 0)
            {
                m_questDetailUICtrl.UpdateQuestDetail(questConfig, m_dynamicResCacheDict, level);
                return m_questDetailUICtrl.GetPanelShorOrHideUIProcess(true);
            }
            else
            {
                // The executor does its work only when the parallel parent process runs it, so the
                // request starts when the panel is due to open.
                return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, 
                    new UIProcessExecutor((Action<bool> end) =>
                {
                    // A new request is made each time the process runs.
                    GetDataForVirtuelBuffReqNetTask task = new GetDataForVirtuelBuffReqNetTask(solarSyatemId);
                    task.EventOnStop += delegate (Task task1)
                    {
                        if (((GetDataForVirtuelBuffReqNetTask)task1).IsNetworkError)
                        {
                            return;
                        }
                        m_questDetailUICtrl.UpdateQuestDetail(questConfig, m_dynamicResCacheDict, level);
                        // end is handed to SetPanelShow, so the executor finishes when the panel
                        // show completes; on a network error the handler returns before this.
                        m_questDetailUICtrl.SetPanelShow(true, false, end);
                    };
                    task.Start();
                }));
            }
        }

        /// <summary>
        /// Wraps the pipeline context's int-based mask test for PipeLineStateMaskType.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        /// <summary>
        /// Sets the bit on the current pipeline context, which only the next StartUpdatePipeLine
        /// pass reads.
        /// </summary>
        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        /// <summary>
        /// Plays the current NPC's greeting in either mode when the flag allows it, then sets the
        /// flag back to true so a suppressed greeting affects just this one opening.
        /// </summary>
        protected void PlayNpcGreetingAudio()
        {
            switch(m_currMode)
            {
                case UIMode_RandomQuestAccept:
                    if (m_isNeedGreetingAudio)
                    {
                        bool isGlobalNpc = true;
                        var npcTalkerInfo = GetCurrentNpcTalkerInfo(out isGlobalNpc);

                        NPCChatHelper.PlayNpcGreetingAudio(npcTalkerInfo);
                    }
                    break;
                case UIMode_NormalQuestAccept:
                    if (m_isNeedGreetingAudio)
                    {
                        bool isGlobalNpc = true;
                        var npcTalkerInfo = GetCurrentNpcTalkerInfo(out isGlobalNpc);
                        NPCChatHelper.PlayNpcGreetingAudio(npcTalkerInfo);
                    }
                    break;
            }

            // Resets the flag here, after use, rather than when reading the intent, so a later
            // pass that does not carry the key greets normally.
            if (!m_isNeedGreetingAudio)
            {
                m_isNeedGreetingAudio = true;
            }
        }

        /// <summary>
        /// Plays the current NPC's leave line; it is called before Stop on the accept, return and
        /// refuse paths, while the NPC id is still set.
        /// </summary>
        protected void PlayNpcLeaveTalkAudio()
        {
            switch (m_currMode)
            {
                case UIMode_RandomQuestAccept:
                    bool isGlobalNpc = true;
                    var npcTalkerInfo = GetCurrentNpcTalkerInfo(out isGlobalNpc);
                    NPCChatHelper.PlayNpcLeaveTalkAudio(npcTalkerInfo);
                    break;
                case UIMode_NormalQuestAccept:
                    bool isGlobalNpc1 = true;
                    var npcTalkerInfo1 = GetCurrentNpcTalkerInfo(out isGlobalNpc1);
                    NPCChatHelper.PlayNpcLeaveTalkAudio(npcTalkerInfo1);
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Name of the intent and task that UIManager starts; the Show helpers pass it to every
        /// UIIntentCustom they build.
        /// </summary>
        public const string TaskName = "QuestAcceptDialogUITask";

        protected override LayerDesc[] LayerDescArray { get { return m_layerDescArray; } }
        protected override UIControllerDesc[] UICtrlDescArray { get { return m_uiCtrlDescArray; } }

        /// <summary>
        /// Order sets the indices: the talker layer is 0 and the detail layer is 1, as
        /// InitLayerState expects; both names are also in the darkening mask bypass list.
        /// </summary>
        private readonly UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]
        {
                new UITaskBase.LayerDesc()
                {
                    m_layerName = "QuestAcceptNpcTalkerDialogUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/Npc/NPCTalkerDialogUIPrefabNEW.prefab",
                    m_isUILayer = true
                },
                new UITaskBase.LayerDesc()
                {
                    m_layerName = "QuestDetailUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/Quest/QuestDetailUIPrefabNEW.prefab",
                    m_isUILayer = true
                }
        };

        /// <summary>
        /// Order sets m_uiCtrlArray indices: the talker controller at 0 and the detail controller
        /// at 1, as InitAllUIControllers casts them; each attaches at the root of its named layer.
        /// </summary>
        private readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
                new UITaskBase.UIControllerDesc()
                {
                    m_attachLayerName = "QuestAcceptNpcTalkerDialogUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName =
                        new TypeDNName(
                            "Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.NpcTalkerDialogUIController"),
                    m_ctrlName = "NpcTalkerDialogUIController"
                },
                new UITaskBase.UIControllerDesc()
                {
                    m_attachLayerName = "QuestDetailUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName =
                        new TypeDNName(
                            "Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.QuestDetailUIController"),
                    m_ctrlName = "QuestDetailUIController"
                }
        };


        #region ShowQuestDialogUITask Ex Methods

        /// <summary>
        /// Entry point for random quests. In space with no StarMapManagerUITask found, the request
        /// goes to SolarSystemTask, without the greeting flag, and nothing opens if that task is
        /// missing. Otherwise the dialog opens directly without fading.
        /// </summary>
        public static void ShowRandomQuestAcceptDialog(UIIntent mainIntent, LBSignalManualQuest questInfo, 
            Action<int, int> onAcceptedAction = null, Action onRefuseAction = null, bool isNeedGreetingAudio = true)
        {
            // The space check decides whether the solar system task may take over showing the
            // dialog.
            if (((ProjectXPlayerContext)(GameManager.Instance.PlayerContext))
                .GetLBCharacter().IsInSpace())
            {
                // Here only the presence of the star map task is checked; the normal and faction
                // variants also require it to be Running or Starting.
                if (UIManager.Instance.FindUITaskWithName("StarMapManagerUITask", true) == null)
                {
                    var SolarSystemTaskInstance =TaskManager.Instance.FindTaskByName<SolarSystemTask>("SolarSystemTask");
                    if (SolarSystemTaskInstance!=null)
                    {
                        SolarSystemTaskInstance.ShowRandomQuestAcceptDialog(mainIntent, questInfo, onAcceptedAction, onRefuseAction);
                    }
                }
                else
                {
                    ShowRandomQuestAcceptDialogImpl(mainIntent, questInfo, onAcceptedAction, onRefuseAction,false, isNeedGreetingAudio);
                }
            }
            else
            {
                ShowRandomQuestAcceptDialogImpl(mainIntent, questInfo, onAcceptedAction, onRefuseAction,false, isNeedGreetingAudio);
            }
        }

        /// <summary>
        /// Builds the intent with the quest and flags, starts the task in UIMode_RandomQuestAccept,
        /// attaches the accept and refuse handlers, and plays the quest pop sound. It returns the
        /// task, or null when the UI manager does not start a task of this type.
        /// </summary>
        public static QuestAcceptDialogUITask ShowRandomQuestAcceptDialogImpl(
            UIIntent mainIntent,LBSignalManualQuest questInfo, 
            Action<int, int> onAcceptedAction = null, Action onRefuseAction = null, bool needFadeInOut = false, bool isNeedGreetingAudio = true)
        {
            Debug.LogWarning("ShowRandomQuestAcceptDialogImpl [罕见异常调试日志]  step1");

            var intent = new UIIntentCustom(TaskName);
            intent.SetParam(QuestDialogCustomParamKey_QuestInfo, questInfo);
            intent.SetParam(QuestDialogCustomParamKey_NeedFadeInOut, needFadeInOut);
            // Written only when false; the task's default is true, and PlayNpcGreetingAudio puts
            // it back to true after each greeting.
            if (!isNeedGreetingAudio)
            {
                intent.SetParam(QuestDialogCustomParamKey_NeedGreetingAudio, isNeedGreetingAudio);
            }
            if (mainIntent != null)
            {
                intent.SetParam(QuestDialogCustomParamKey_MainUIIntent, mainIntent);
            }
            // Selects which quest field UpdateView and the resource collection read, and must
            // match the QuestInfo param set above.
            intent.TargetMode = UIMode_RandomQuestAccept;

            Debug.LogWarning("ShowRandomQuestAcceptDialogImpl [罕见异常调试日志]  step2");

            // The handlers are attached after the start returns, so they are in place before any
            // option click can raise the events.
            QuestAcceptDialogUITask questDialogUITask = UIManager.Instance.StartUITask(intent) as QuestAcceptDialogUITask;
            if (questDialogUITask == null)
            {
                Debug.LogError("Start QuestDialogUITask failed!");
                return null;
            }

            Debug.LogWarning("ShowRandomQuestAcceptDialogImpl [罕见异常调试日志]  step3");

            // Both handlers capture the task instance and the caller's callbacks; OnPause and
            // OnStop clear them.
            questDialogUITask.EventOnRequestToQuestAccept +=
                    delegate()
                    {
                        questDialogUITask.SendRandomQuestAcceptReq(onAcceptedAction);
                    };
            questDialogUITask.EventOnRequestToQuestRefuse +=
                    delegate()
                    {
                        questDialogUITask.OnQuestRefused(onRefuseAction);
                    };

            Debug.LogWarning("ShowRandomQuestAcceptDialogImpl [罕见异常调试日志]  step4");

            PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_QuestPopAudioResFullPath);

            Debug.LogWarning("ShowRandomQuestAcceptDialogImpl [罕见异常调试日志]  step5");

            return questDialogUITask;
        }

        /// <summary>
        /// Entry point for normal quests; the solar system task takes over only when the player is
        /// in space and the star map task is missing or neither Running nor Starting.
        /// </summary>
        public static void ShowNormalQuestAcceptDialog(UIIntent mainIntent, UnAcceptedQuestUIInfo questUIInfo, 
            Action<int, int> onAcceptedAction = null, Action onRefuseAction = null, bool isNeedGreetingAudio = true)
        {
            if (((ProjectXPlayerContext)(GameManager.Instance.PlayerContext))
                .GetLBCharacter().IsInSpace())
            {
                // Found even if not the current task, because the state test below decides whether
                // it counts as active.
                var starMapManagerTask = UIManager.Instance.FindUITaskWithName("StarMapManagerUITask", true);
                // Example: a star map task in any state other than Running or Starting counts as
                // absent, and the request goes to SolarSystemTask.
                if ((starMapManagerTask == null) || 
                    (((starMapManagerTask.State != Task.TaskState.Running)) &&
                      (starMapManagerTask.State != Task.TaskState.Starting)))
                {
                    var SolarSystemTaskInstance = TaskManager.Instance.FindTaskByName<SolarSystemTask>("SolarSystemTask");
                    if (SolarSystemTaskInstance != null)
                    {
                        SolarSystemTaskInstance.ShowNormalQuestAcceptDialog(mainIntent, questUIInfo, onAcceptedAction, onRefuseAction);
                    }
                }
                else
                {
                    ShowNormalQuestAcceptDialogImpl(mainIntent,questUIInfo, onAcceptedAction, onRefuseAction, false, isNeedGreetingAudio);
                }
            }
            else
            {
                ShowNormalQuestAcceptDialogImpl(mainIntent,questUIInfo, onAcceptedAction, onRefuseAction,false, isNeedGreetingAudio);
            }
        }

        /// <summary>
        /// Same as the random-quest builder, except the UnAcceptedQuestUIInfo goes under the
        /// "QuestId" key and accept sends the normal quest request.
        /// </summary>
        public static QuestAcceptDialogUITask ShowNormalQuestAcceptDialogImpl(
            UIIntent mainIntent, UnAcceptedQuestUIInfo unAcceptedQuestUIInfo, 
            Action<int, int> onAcceptedAction = null, Action onRefuseAction = null, bool needFadeInOut = false, bool isNeedGreetingAudio = true)
        {
            var intent = new UIIntentCustom(TaskName);
            intent.SetParam(QuestDialogCustomParamKey_UnAccpetQuestUIInfo, unAcceptedQuestUIInfo);
            intent.SetParam(QuestDialogCustomParamKey_NeedFadeInOut, needFadeInOut);
            if (!isNeedGreetingAudio)
            {
                intent.SetParam(QuestDialogCustomParamKey_NeedGreetingAudio, isNeedGreetingAudio);
            }
            if (mainIntent != null)
            {
                intent.SetParam(QuestDialogCustomParamKey_MainUIIntent, mainIntent);
            }
            intent.TargetMode = UIMode_NormalQuestAccept;

            QuestAcceptDialogUITask questDialogUITask = UIManager.Instance.StartUITask(intent) as QuestAcceptDialogUITask;
            if (questDialogUITask == null)
            {
                Debug.LogError("Start QuestDialogUITask failed!");
                return null;
            }

            questDialogUITask.EventOnRequestToQuestAccept +=
                    delegate ()
                    {
                        questDialogUITask.SendNormalQuestAcceptReq(onAcceptedAction);
                    };
            questDialogUITask.EventOnRequestToQuestRefuse +=
                    delegate ()
                    {
                        questDialogUITask.OnQuestRefused(onRefuseAction);
                    };

            PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_QuestPopAudioResFullPath);

            return questDialogUITask;
        }

        /// <summary>
        /// Entry point for faction quests, with the same in-space and star map state test as the
        /// normal entry point; otherwise the faction dialog opens directly without fading.
        /// </summary>
        public static void ShowFactionQuestAcceptDialog(UIIntent mainIntent, UnAcceptedQuestUIInfo questUIInfo,
            Action<int, int> onAcceptedAction = null, Action onRefuseAction = null, bool isNeedGreetingAudio = true)
        {
            if (((ProjectXPlayerContext)(GameManager.Instance.PlayerContext))
                   .GetLBCharacter().IsInSpace())
            {
                var starMapManagerTask = UIManager.Instance.FindUITaskWithName("StarMapManagerUITask", true);
                if ((starMapManagerTask == null) ||
                    (((starMapManagerTask.State != Task.TaskState.Running)) &&
                      (starMapManagerTask.State != Task.TaskState.Starting)))
                {
                    var SolarSystemTaskInstance = TaskManager.Instance.FindTaskByName<SolarSystemTask>("SolarSystemTask");
                    if (SolarSystemTaskInstance != null)
                    {
                        SolarSystemTaskInstance.ShowNormalQuestAcceptDialog(mainIntent, questUIInfo, onAcceptedAction, onRefuseAction);
                    }
                }
                else
                {
                    ShowFactionQuestAcceptDialogImpl(mainIntent, questUIInfo, onAcceptedAction, onRefuseAction, false, isNeedGreetingAudio);
                }
            }
            else
            {
                ShowFactionQuestAcceptDialogImpl(mainIntent, questUIInfo, onAcceptedAction, onRefuseAction, false, isNeedGreetingAudio);
            }
        }

        /// <summary>
        /// Uses the same intent keys and UIMode_NormalQuestAccept as the normal builder, so dialog
        /// flow, flags and resources are identical; only the accept handler differs.
        /// </summary>
        public static QuestAcceptDialogUITask ShowFactionQuestAcceptDialogImpl(
           UIIntent mainIntent, UnAcceptedQuestUIInfo unAcceptedQuestUIInfo,
           Action<int, int> onAcceptedAction = null, Action onRefuseAction = null, bool needFadeInOut = false, bool isNeedGreetingAudio = true)
        {
            var intent = new UIIntentCustom(TaskName);
            intent.SetParam(QuestDialogCustomParamKey_UnAccpetQuestUIInfo, unAcceptedQuestUIInfo);
            intent.SetParam(QuestDialogCustomParamKey_NeedFadeInOut, needFadeInOut);
            if (!isNeedGreetingAudio)
            {
                intent.SetParam(QuestDialogCustomParamKey_NeedGreetingAudio, isNeedGreetingAudio);
            }
            if (mainIntent != null)
            {
                intent.SetParam(QuestDialogCustomParamKey_MainUIIntent, mainIntent);
            }
            intent.TargetMode = UIMode_NormalQuestAccept;

            QuestAcceptDialogUITask questDialogUITask = UIManager.Instance.StartUITask(intent) as QuestAcceptDialogUITask;
            if (questDialogUITask == null)
            {
                Debug.LogError("Start QuestDialogUITask failed!");
                return null;
            }

            // Accepting here sends the faction credit accept request instead of the normal quest
            // accept.
            questDialogUITask.EventOnRequestToQuestAccept +=
                    delegate ()
                    {
                        questDialogUITask.SendFactionQuestAcceptReq(onAcceptedAction);
                    };
            questDialogUITask.EventOnRequestToQuestRefuse +=
                    delegate ()
                    {
                        questDialogUITask.OnQuestRefused(onRefuseAction);
                    };

            PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_QuestPopAudioResFullPath);

            return questDialogUITask;
        }
        #endregion
    }
}
