/*
 * Runs the guild manager screen as a UI task that owns five sub-tasks: guild info, benefits,
 * actions, fleet management and war. It shows one of them at a time as a tab. A caller starts it
 * through StartGuildManagerUITaskWithPrepare, which packs the guild id and display flags into an
 * intent. PrepareForStartOrResume then sends the server requests the chosen mode needs and reports
 * back once each of them has returned. OnStart launches the sub-tasks, and whichever finishes
 * loading last completes the load so InitAllUIControllers can wire their events. UpdateView hides
 * every panel at once, then shows the current tab.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Parent task for the guild tabs. It keeps references to the five sub-tasks it starts, tracks
    /// their load and data-preparation state in paired flags, and forwards pause, switch and
    /// background requests from them back to itself.
    /// </summary>
    public class GuildManagerUITask : GuildUITaskBase
    {
        /// <summary>
        /// Builds one layer description and one controller description attached at that layer's
        /// root ("./"). InitAllUIControllers relies on this single controller landing at index 0 of
        /// m_uiCtrlArray.
        /// </summary>
        public GuildManagerUITask(string name) : base(typeof(GuildManagerUITask).Name)
        {
            // The layer is flagged as a UI layer and is loaded from the prefab path given here.
            m_layerDescArray = new LayerDesc[] { new LayerDesc("GuildManagerUILayer", "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/GuildManagerUIPrefab.prefab") { m_isUILayer = true } };
            m_uiCtrlDescArray = new UIControllerDesc[] { new UIControllerDesc("GuildManagerUILayer", "GuildManagerUIController") { m_attachPath = "./" } };
        }
        /// <summary>
        /// Uses an "as" cast, so it yields null when the current player context is of another type.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }
        
        /// <summary>
        /// Fetched anew on every read rather than cached, so each use sees whatever guild block the
        /// player context holds at that moment.
        /// </summary>
        private LogicBlockGuildClient LBGuild
        {
            get
            {
                return (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBGuild();
            }
        }
        /// <summary>
        /// Hides the base class constant of the same name with "new", so code reading TaskName
        /// through the base type gets the base value instead.
        /// </summary>
        public new const string TaskName = "GuildManagerUITask";
        /// <summary>
        /// These mode strings are registered in InitlizeBeforeManagerStartIt and compared with
        /// intent.TargetMode. Most of the code repeats them as literals, so a renamed value must be
        /// changed at every literal too.
        /// </summary>
        public const string ModeInfo = "ModeInfo";
        public const string ModeBenefits = "ModeBenefits";
        public const string ModeAction = "ModeAction";
        public const string ModeWar = "ModeWar";
        public const string ModeFleet = "ModeFleet";
        /// <summary>
        /// These parameter keys are likewise repeated as string literals in
        /// StartGuildManagerUITaskWithPrepare and InitDataFromUIIntent, and must stay in step with
        /// them.
        /// </summary>
        public const string ParamKeyGuildId = "GuildId";
        public const string ParamKeyShowGuildInfoToOtherState = "ShowGuildInfoToOtherState";
        public const string ParamKeyResumeStationBgWhenResume = "ResumeStationBgWhenResume";
        public const string ParamKeyBackgroundManager = "BackgroundManager";
        
        /// <summary>
        /// Set from the intent both in PrepareForStartOrResume and in InitDataFromUIIntent. Every
        /// guild request and ownership check reads it.
        /// </summary>
        private uint m_guildId;
        
        /// <summary>
        /// When true, tab switching stops before any data request is made, and the benefits red
        /// point is forced hidden.
        /// </summary>
        private bool m_showGuildInfoToOtherState;
        
        /// <summary>
        /// The main controller and the five sub-tasks. The sub-tasks are created in OnStart and
        /// released by stopping them in OnStop.
        /// </summary>
        private GuildManagerUIController m_mainCtrl;
        private GuildInfoUITask m_guildInfoUITask;
        private GuildActionUITask m_actionUITask;
        private GuildFleetManagementUITask m_fleetManagementUITask;
        private GuildWarUITask m_guildWarUITask;
        private GuildBenefitsUITask m_guildBenefitsUITask;
        
        /// <summary>
        /// One load flag per sub-task. Each is set by its own load callback and all are cleared in
        /// PostOnLoadAllResCompleted, so every load cycle waits for all five again.
        /// </summary>
        private bool m_isGuildInfoUITaskResLoadComplete;
        private bool m_isGuildBenefitsUITaskResLoadComplete;
        private bool m_isGuildFleetManagementUITaskResLoadComplete;
        private bool m_isGuildWarUITaskResLoadComplete;
        private bool m_isGuildActionUITaskResLoadComplete;
        
        /// <summary>
        /// Despite the name, these flags mean that the matching prepare callback has returned, not
        /// that it succeeded. The outcome is kept separately in the m_prepareResultFor fields
        /// below.
        /// </summary>
        private bool m_prepareDataForGuildActionSucess;
        private bool m_prepareDataForGuildWarSucess;
        private bool m_prepareDataForGuildInfoSucess;
        private bool m_prepareDataForFleetSucess;
        
        /// <summary>
        /// Outcomes of the prepare callbacks. Only GetPrepareDataResult reads them, and it reads
        /// just the one that belongs to the current mode.
        /// </summary>
        private bool m_prepareResultForGuildAction;
        private bool m_prepareResultForGuildWar;
        private bool m_prepareResultForGuildInfo;
        private bool m_prepareResultForFleet;
        
        /// <summary>
        /// Values are cast to int and handed to the pipeline context as update-mask bits by
        /// EnablePipelineStateMask and IsPipelineStateMaskNeedUpdate.
        /// </summary>
        protected enum PipeLineStateMaskType
        {

            
            TabTypeChanged = 0x0,
            
            UpdateGuildBenefitsRedPoint = 0x1

        }

        /// <summary>
        /// Chosen from the intent's mode in PrepareForStartOrResume and replaced by
        /// OnGuildManagerTabChangedImp. UpdateView, the hide process and the description button all
        /// switch on it.
        /// </summary>
        protected GuildManagerTabType m_currTabType;
        /// <summary>
        /// Read from the intent. It is passed to the guild info panel when that panel is shown, and
        /// handed to the benefits task through RequestBackgroundManager. It may be null when the
        /// caller gave none.
        /// </summary>
        private IUIBackgroundManager m_backgroundManager;
        
        /// <summary>
        /// Entry point for opening the screen. When returnToIntent is non-null the intent is
        /// returnable, which lets ReturnToPreTask go back to that screen later. Without it, closing
        /// falls back to the basic UI task.
        /// </summary>
        public static void StartGuildManagerUITaskWithPrepare(uint guildId, UIIntent returnToIntent, string mode, Action<bool> onPrepareEnd = null, Action<bool> onPipelineEnd = null, bool showGuildInfoToOtherState = true, IUIBackgroundManager backgroundManager = null)
        {
            UIIntentCustom uIIntentCustom = ((returnToIntent == null) ? new UIIntentCustom("GuildManagerUITask", mode) : new UIIntentReturnable(returnToIntent, "GuildManagerUITask", mode));
            uIIntentCustom.SetParam("GuildId", guildId);
            uIIntentCustom.SetParam("ShowGuildInfoToOtherState", showGuildInfoToOtherState);
            // This start path always sends false, so OnResume restores the station background only
            // for intents built elsewhere that set the key to true.
            uIIntentCustom.SetParam("ResumeStationBgWhenResume", false);
            uIIntentCustom.SetParam("BackgroundManager", backgroundManager);
            // Hands both callbacks to the UI manager's prepare-then-start flow, which drives
            // PrepareForStartOrResume on this task.
            UIManager.Instance.StartUITaskWithPrepare(uIIntentCustom, onPrepareEnd, true, onPipelineEnd, null);
        }

        /// <summary>
        /// Requests the guild's main panel info only when the guild block reports that an update is
        /// needed. Otherwise onEnd gets true at once, without a network call.
        /// </summary>
        public static void SendGuildBaseInfoReq(uint guildId, Action<bool> onEnd)
        {
            LogicBlockGuildClient lBGuild = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBGuild();
            if (!lBGuild.NeedUpdateGuildInfo(guildId))
            {
                onEnd?.Invoke(true);
            }
            else
            {
                // These stay 0 for any guild other than the player's own, because cached versions
                // are read only when guildId matches the block's guild id.
                ushort mainPanelVersion = 0;
                ushort customizationPanelVersion = 0;
                uint momentSeqId = 0;
                if (guildId == lBGuild.GetGuildId())
                {
                    // Reads the cached basic info, runtime info and moments list for the player's
                    // own guild. The third out value is discarded.
                    lBGuild.GetGuildGeneralInfoByGuildId(guildId, out var guildBasicInfo, out var simpleRuntimeInfo, out var _, out List<GuildMomentsInfo> momentsInfoList);
                    // A missing cache entry gives version 0, as in the other-guild case.
                    mainPanelVersion = guildBasicInfo?.m_version ?? 0;
                    customizationPanelVersion = simpleRuntimeInfo?.m_version ?? 0;
                    // Takes the sequence id of the first moment in the list, and 0 when the list
                    // is null or empty. For a list whose entries carry seq ids 57 and 42, 57 is
                    // sent.
                    momentSeqId = (momentsInfoList?.Count > 0) ? momentsInfoList[0].m_seqId : 0;
                }
                GuildMainPanelInfoReqNetTask guildMainPanelInfoReqNetTask = new GuildMainPanelInfoReqNetTask(guildId, mainPanelVersion, customizationPanelVersion, momentSeqId);
                // Maps the stopped request onto onEnd. A null task or a network error gives false
                // with no tip. A non-zero result shows that error code in a tip and gives false. A
                // zero result gives true.
                guildMainPanelInfoReqNetTask.EventOnStop += delegate (Task task)
                {
                    GuildMainPanelInfoReqNetTask stoppedReqTask = task as GuildMainPanelInfoReqNetTask;
                    if (stoppedReqTask == null || stoppedReqTask.IsNetworkError)
                    {
                        onEnd?.Invoke(false);
                    }
                    else if (stoppedReqTask.Result != 0)
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(stoppedReqTask.Result);
                        onEnd?.Invoke(false);
                    }
                    else
                    {
                        onEnd?.Invoke(true);
                    }
                };
                // The stop handler is attached before Start, so a request that stops quickly still
                // reaches it.
                guildMainPanelInfoReqNetTask.Start();
            }
        }
        
        /// <summary>
        /// Calls the base setup first, then registers ModeInfo together with an array of the other
        /// four mode strings.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            RegisterModesDefine("ModeInfo", new string[]
            {
                "ModeBenefits",
                "ModeAction",
                "ModeWar",
                "ModeFleet"
            });
        }
        
        /// <summary>
        /// Two paths. For the player's own guild, when not viewed as an outsider, the war and
        /// action data are always requested, plus info or fleet data for those modes. In every
        /// other case the mode is forced to ModeInfo and only guild info is requested, with its
        /// result passed straight to onPrepareEnd.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            // m_guildId must be set here before the call below, because IsOpenedSelfGuildManager
            // compares against it.
            m_guildId = ((UIIntentCustom)intent).GetStructParam<uint>("GuildId");
            
            if (!((UIIntentCustom)intent).GetStructParam<bool>("ShowGuildInfoToOtherState") && IsOpenedSelfGuildManager())
            {
                // The war and action requests start for every mode on this path. Each callback,
                // including the mode-specific one added below, calls OnPrepareDataEnd. That call
                // fires onPrepareEnd only once every request the mode needs has returned.
                PrepareDataForGuildWar(delegate(GuildManagerTabType prepareTabType, bool ret)
                {
                    m_prepareDataForGuildWarSucess = true;
                    m_prepareResultForGuildWar = ret;
                    OnPrepareDataEnd(intent.TargetMode, onPrepareEnd);
                });
                PrepareDataForGuildAction(delegate(GuildManagerTabType prepareTabType, bool ret)
                {
                    m_prepareDataForGuildActionSucess = true;
                    m_prepareResultForGuildAction = ret;
                    OnPrepareDataEnd(intent.TargetMode, onPrepareEnd);
                });
                // Action and war modes need no third request, because the two requests already
                // started cover them.
                if (intent.TargetMode == "ModeAction")
                {
                    m_currTabType = GuildManagerTabType.GuildAction;
                    return;
                }
                if (intent.TargetMode == "ModeWar")
                {
                    m_currTabType = GuildManagerTabType.GuildWar;
                    return;
                }
                if (intent.TargetMode == "ModeInfo")
                {
                    // ModeInfo adds a third request, so onPrepareEnd waits for info, war and
                    // action to return. The result passed on is the info outcome alone.
                    PrepareDataForGuildInfo(delegate(GuildManagerTabType prepareTabType, bool ret)
                    {
                        m_prepareDataForGuildInfoSucess = true;
                        m_prepareResultForGuildInfo = ret;
                        OnPrepareDataEnd(intent.TargetMode, onPrepareEnd);
                    });
                    m_currTabType = GuildManagerTabType.GuildInfo;
                    return;
                }
                if (intent.TargetMode == "ModeFleet")
                {
                    // For ModeFleet, war returns first, then action: IsPrepareDataSucess stays
                    // false until the fleet callback returns. Only then does onPrepareEnd fire,
                    // with the fleet result.
                    PrepareDataForGuildFleetManagement(delegate(GuildManagerTabType prepareTabType, bool ret)
                    {
                        m_prepareDataForFleetSucess = true;
                        m_prepareResultForFleet = ret;
                        OnPrepareDataEnd(intent.TargetMode, onPrepareEnd);
                    });
                    m_currTabType = GuildManagerTabType.GuildFleetManagement;
                    return;
                }
                // Benefits needs no request of its own. It completes once war and action have both
                // returned, and GetPrepareDataResult reports true for it whatever they returned.
                if (ModeBenefits == intent.TargetMode)
                {
                    m_currTabType = GuildManagerTabType.GuildBenefits;
                }
                // An unrecognised mode leaves the tab unchanged. IsPrepareDataSucess returns true
                // for it, so the first of the two callbacks fires onPrepareEnd with true.
                return;
            }
            // The requested mode is overwritten here, so another guild, or the outsider view,
            // always opens on the info tab.
            intent.TargetMode = "ModeInfo";
            PrepareDataForGuildInfo(delegate(GuildManagerTabType prepareType, bool ret)
            {
                onPrepareEnd?.Invoke(ret);
            });
            m_currTabType = GuildManagerTabType.GuildInfo;
        }
        
        /// <summary>
        /// Called from every prepare callback. It forwards the result only when the mode's full set
        /// of requests has returned. The "returned" flags are cleared only by OnStop and OnPause,
        /// so within one prepare it fires once.
        /// </summary>
        private void OnPrepareDataEnd(string mode, Action<bool> onPrepareEnd)
        {
            if (IsPrepareDataSucess(mode) && onPrepareEnd != null)
            {
                bool prepareDataResult = GetPrepareDataResult(mode);
                // Logs the mode and its prepare result at warning level.
                UnityEngine.Debug.LogWarning(mode + ":" + prepareDataResult);
                onPrepareEnd(prepareDataResult);
            }
        }
        
        /// <summary>
        /// Returns false when the player has no guild. Otherwise it is true only when the player's
        /// own guild id equals m_guildId.
        /// </summary>
        private bool IsOpenedSelfGuildManager()
        {
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient lBGuild = projectXPlayerContext.GetLBGuild();
            GuildClient selfGuild = lBGuild.GetSelfGuild();
            if (selfGuild == null)
            {
                return false;
            }
            return selfGuild.GuildId == m_guildId;
        }
        
        /// <summary>
        /// Reports whether every callback the mode depends on has come back; it says nothing about
        /// success. Action and war are required for every listed mode. Info and fleet add their own
        /// flag, and any other mode counts as complete.
        /// </summary>
        private bool IsPrepareDataSucess(string mode)
        {
            switch (mode)
            {
                case "ModeAction":
                case "ModeWar":
                case "ModeBenefits":
                    return m_prepareDataForGuildActionSucess && m_prepareDataForGuildWarSucess;
                case "ModeInfo":
                    return m_prepareDataForGuildActionSucess && m_prepareDataForGuildWarSucess && m_prepareDataForGuildInfoSucess;
                case "ModeFleet":
                    return m_prepareDataForGuildActionSucess && m_prepareDataForGuildWarSucess && m_prepareDataForFleetSucess;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Returns only the mode's own outcome. The war and action outcomes are ignored for
        /// ModeInfo and ModeFleet. Example: ModeInfo with war failing and info succeeding gives
        /// true.
        /// </summary>
        private bool GetPrepareDataResult(string mode)
        {
            switch (mode)
            {
                case "ModeAction":
                    return m_prepareResultForGuildAction;
                case "ModeInfo":
                    return m_prepareResultForGuildInfo;
                case "ModeBenefits":
                    return true;
                case "ModeWar":
                    return m_prepareResultForGuildWar;
                case "ModeFleet":
                    return m_prepareResultForFleet;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Reads the intent, then starts all five sub-tasks, each with a load callback that feeds
        /// IsLoadAllResCompleted. The pipeline context is recreated before the tab-changed mask is
        /// set, because EnablePipelineStateMask writes into m_currPipeLineCtx.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitDataFromUIIntent(intent);
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            m_guildInfoUITask = GuildInfoUITask.StartGuideInfoUITask(OnGuildInfoUITaskResLoadComplete);
            // The action task is started in its guild-manager mode, using the player's current
            // solar system and this task's intent.
            m_actionUITask = GuildActionUITask.StartTask("ModeInGuildManager", CurrentIntent, projectXPlayerContext.CurrSolarSystemId, OnGuildActionUITaskResLoadComplete);
            m_fleetManagementUITask = GuildFleetManagementUITask.StartGuildFleetManagementUITask(OnGuildFleetManagementUITaskResLoadComplete);
            // Lets the fleet task close the whole guild manager through CloseGuildManagerUIPanel.
            m_fleetManagementUITask.EventCloseParentUITask = new Action(CloseGuildManagerUIPanel);
            m_guildWarUITask = GuildWarUITask.StartGuildWarUITask(OnGuildWarUITaskResLoadComplete);
            // The benefits task is started through the generic UI manager call and cast with "as",
            // so a task of another type would leave the field null.
            m_guildBenefitsUITask = UIManager.Instance.StartUITask(new UIIntentCustom("GuildBenefitsUITask"), false, false, OnGuildBenefitsUITaskResLoadComplete) as GuildBenefitsUITask;
            // The 3D layer blur is used only when the character is not in space. OnStop and
            // OnPause turn it off under the same condition.
            if (!projectXPlayerContext.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
            }
            m_currPipeLineCtx = CreatePipeLineCtx();
            EnablePipelineStateMask(PipeLineStateMaskType.TabTypeChanged);
            return base.OnStart(intent, onPipelineEnd);
        }
        
        /// <summary>
        /// Unsubscribes from each sub-task before stopping it, so late events do not reach a
        /// stopped manager. The benefits task is unsubscribed and stopped here too.
        /// </summary>
        protected override void OnStop()
        {
            if (m_guildInfoUITask != null)
            {
                m_guildInfoUITask.EventOnRequestGuideInfoUIPause -= OnPauseGuildManagerUITask;
                m_guildInfoUITask.EventOnCloseGuideUI -= CloseGuildManagerUIPanel;
                m_guildInfoUITask.EventOnRequestSwitchTask -= RequestSwitchTask;
                m_guildInfoUITask.Stop();
            }
            if (m_actionUITask != null)
            {
                m_actionUITask.Stop();
            }
            if (m_fleetManagementUITask != null)
            {
                m_fleetManagementUITask.EventOnRequestGuideInfoUIPause -= OnPauseGuildManagerUITask;
                m_fleetManagementUITask.EventOnRequestSwitchTask -= RequestSwitchTask;
                m_fleetManagementUITask.EventOnGuildFleetDetailButtonClick -= OnGuildFleetDetailButtonClick;
                m_fleetManagementUITask.Stop();
            }
            if (m_guildWarUITask != null)
            {
                m_guildWarUITask.EventOnRequestGuideInfoUIPause -= OnPauseGuildManagerUITask;
                m_guildWarUITask.EventOnRequestSwitchTask -= RequestSwitchTask;
                m_guildWarUITask.EventOnGuildReportItemClick -= OnGuildReportItemClick;
                m_guildWarUITask.Stop();
            }
            if (m_guildBenefitsUITask != null)
            {
                m_guildBenefitsUITask.EventOnRequestGuildManagerUIPause -= OnPauseGuildManagerUITask;
                m_guildBenefitsUITask.EventOnRequestSwitchTask -= RequestSwitchTask;
                m_guildBenefitsUITask.EventOnRequestBackgroundManager -= RequestBackgroundManager;
                m_guildBenefitsUITask.EventHandlerOnBenefitsChange -= OnBenefitsChange;
                m_guildBenefitsUITask.Stop();
            }
            // Clearing the prepare flags and results means the next prepare waits for fresh
            // callbacks, instead of firing on state left over from this run.
            m_prepareDataForGuildActionSucess = false;
            m_prepareDataForGuildWarSucess = false;
            m_prepareDataForGuildInfoSucess = false;
            m_prepareDataForFleetSucess = false;
            m_prepareResultForGuildAction = false;
            m_prepareResultForGuildWar = false;
            m_prepareResultForGuildInfo = false;
            m_prepareResultForFleet = false;
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Checks the player context for null before reading the character, unlike OnPause and
            // OnResume, which use it directly.
            if (projectXPlayerContext != null && !projectXPlayerContext.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(false);
            }
            base.OnStop();
        }
        
        /// <summary>
        /// Pauses the info, action, fleet and war sub-tasks, removes the blur outside space and
        /// clears the prepare flags, so a later PrepareForStartOrResume starts from a clean slate.
        /// </summary>
        protected override void OnPause()
        {
            if (m_guildInfoUITask != null)
            {
                m_guildInfoUITask.Pause();
            }
            if (m_actionUITask != null)
            {
                m_actionUITask.Pause();
            }
            if (m_fleetManagementUITask != null)
            {
                m_fleetManagementUITask.Pause();
            }
            if (m_guildWarUITask != null)
            {
                m_guildWarUITask.Pause();
            }
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (!projectXPlayerContext.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(false);
            }
            m_prepareDataForGuildActionSucess = false;
            m_prepareDataForGuildWarSucess = false;
            m_prepareDataForGuildInfoSucess = false;
            m_prepareDataForFleetSucess = false;
            m_prepareResultForGuildAction = false;
            m_prepareResultForGuildWar = false;
            m_prepareResultForGuildInfo = false;
            m_prepareResultForFleet = false;
            base.OnPause();
        }
        
        /// <summary>
        /// Re-reads the intent, which may carry different parameters on resume. It restores the
        /// station background only when the intent asked for it and the player is not in space.
        /// Setting the tab-changed mask makes UpdateView re-show the current tab.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitDataFromUIIntent(intent);
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (!projectXPlayerContext.GetLBCharacter().IsInSpace())
            {
                if (m_resumeStationBgWhenResume)
                {
                    SpaceStationBGTask.ResumeStationBgTask();
                }
                SceneManager.Instance.Enable3DLayerBlur(true);
            }
            // The main layer is pushed back only when it has left the layer stack, so it is not
            // pushed twice.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            EnablePipelineStateMask(PipeLineStateMaskType.TabTypeChanged);
            return base.OnResume(intent, onPipelineEnd);
        }
        
        /// <summary>
        /// Loading counts as complete only when the base resources and all five sub-tasks have
        /// reported.
        /// </summary>
        protected override bool IsLoadAllResCompleted()
        {
            bool isAllResLoaded = base.IsLoadAllResCompleted() && m_isGuildInfoUITaskResLoadComplete && m_isGuildBenefitsUITaskResLoadComplete && m_isGuildFleetManagementUITaskResLoadComplete && m_isGuildActionUITaskResLoadComplete && m_isGuildWarUITaskResLoadComplete;
            return isAllResLoaded;
        }
        
        /// <summary>
        /// Each load callback sets its own flag and then checks the whole set. Whichever sub-task
        /// reports last triggers OnLoadAllResCompleted: if war loads after the other four, its
        /// callback is the one that fires it.
        /// </summary>
        protected void OnGuildInfoUITaskResLoadComplete()
        {
            m_isGuildInfoUITaskResLoadComplete = true;
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }
        
        protected void OnGuildBenefitsUITaskResLoadComplete()
        {
            m_isGuildBenefitsUITaskResLoadComplete = true;
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }
        
        protected void OnGuildFleetManagementUITaskResLoadComplete()
        {
            m_isGuildFleetManagementUITaskResLoadComplete = true;
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }
        
        protected void OnGuildWarUITaskResLoadComplete()
        {
            m_isGuildWarUITaskResLoadComplete = true;
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }
        
        protected void OnGuildActionUITaskResLoadComplete()
        {
            m_isGuildActionUITaskResLoadComplete = true;
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }
        
        /// <summary>
        /// Resets the five flags once loading completes, so a later load cycle waits for all
        /// sub-tasks again.
        /// </summary>
        protected override void PostOnLoadAllResCompleted()
        {
            m_isGuildInfoUITaskResLoadComplete = false;
            m_isGuildActionUITaskResLoadComplete = false;
            m_isGuildBenefitsUITaskResLoadComplete = false;
            m_isGuildWarUITaskResLoadComplete = false;
            m_isGuildFleetManagementUITaskResLoadComplete = false;
            base.PostOnLoadAllResCompleted();
        }
        
        /// <summary>
        /// Assumes all five sub-tasks exist, which OnStart guarantees by creating them before
        /// loading can complete.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
            m_guildInfoUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
            m_actionUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
            m_fleetManagementUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
            m_guildWarUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
            m_guildBenefitsUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
        }
        
        /// <summary>
        /// Takes the single controller at index 0 and hooks the tab-change and close-button
        /// handlers. It then subscribes to the sub-tasks' events; OnStop removes the event
        /// subscriptions. The action task instead takes its pause handler through a registration
        /// method.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = (m_uiCtrlArray[0] as GuildManagerUIController);
            }
            if (m_mainCtrl != null)
            {
                m_mainCtrl.EventOnGuideManagerTabChanged += OnGuildManagerTabChanged;
                m_mainCtrl.SetButtonClickListener("m_closeButton", OnCloseButtonClick);
            }
            m_guildInfoUITask.EventOnRequestGuideInfoUIPause += OnPauseGuildManagerUITask;
            m_guildInfoUITask.EventOnCloseGuideUI += CloseGuildManagerUIPanel;
            m_guildInfoUITask.EventOnRequestSwitchTask += RequestSwitchTask;
            m_actionUITask.RegiserPauseGuildManagerUITask(OnPauseGuildManagerUITask);
            m_fleetManagementUITask.EventOnRequestGuideInfoUIPause += OnPauseGuildManagerUITask;
            m_fleetManagementUITask.EventOnRequestSwitchTask += RequestSwitchTask;
            m_fleetManagementUITask.EventOnGuildFleetDetailButtonClick += OnGuildFleetDetailButtonClick;
            m_guildWarUITask.EventOnRequestGuideInfoUIPause += OnPauseGuildManagerUITask;
            m_guildWarUITask.EventOnRequestSwitchTask += RequestSwitchTask;
            m_guildWarUITask.EventOnGuildReportItemClick += OnGuildReportItemClick;
            m_guildBenefitsUITask.EventOnRequestGuildManagerUIPause += OnPauseGuildManagerUITask;
            m_guildBenefitsUITask.EventOnRequestSwitchTask += RequestSwitchTask;
            m_guildBenefitsUITask.EventOnRequestBackgroundManager += RequestBackgroundManager;
            m_guildBenefitsUITask.EventHandlerOnBenefitsChange += OnBenefitsChange;
        }
        
        /// <summary>
        /// Refreshes the description button, the tab toggles, the action count and the war and
        /// benefits markers first. Viewing the war tab clears the war unread state. It then builds
        /// the display process: hide every panel at once, then show the current tab.
        /// </summary>
        protected override void UpdateView()
        {
            SetSystemDescriptionButtonState();
            m_mainCtrl.SetToggleGroupVisible(m_currTabType);
            if (m_currTabType == GuildManagerTabType.GuildWar)
            {
                CharacterRedPointHelpher.SetGuildWarUnReadState(false);
            }
            m_mainCtrl.UpdateGuildActionCount(m_guildId, m_showGuildInfoToOtherState);
            m_mainCtrl.UpdateGuildWarButtonPointGroup(m_guildId, m_showGuildInfoToOtherState);
            // The red point is hidden in the outsider view regardless of the red-point block.
            // OnBenefitsChange uses the same formula.
            bool isBenefitsRedPointVisible = !m_showGuildInfoToOtherState && PlayerCtx.GetLBRedPoint().IsRedPointVisibleForGuildBenefits();
            m_mainCtrl.UpdateGuildBenefitsRedPoint(isBenefitsRedPointVisible);
            // The outer process runs its children in order, so the immediate hide of all panels
            // finishes before the parallel show begins.
            CommonUIStateEffectProcess commonUIStateEffectProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial);
            CommonUIStateEffectProcess parallelProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
            // Panels are swapped only when the tab-changed mask is set. Otherwise the serial
            // process holds just the parallel group.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.TabTypeChanged))
            {
                commonUIStateEffectProcess.AddChild(GetHideAllSubTaskImmediateUIProcess());
                switch (m_currTabType)
                {
                    case GuildManagerTabType.GuildInfo:
                        parallelProcess.AddChild(GetGuildInfoPanelShowOrHideProcess(true, false, m_showGuildInfoToOtherState));
                        break;
                    case GuildManagerTabType.GuildBenefits:
                        parallelProcess.AddChild(GetGuildBenefitsPanelShowOrHideProcess(true, false));
                        break;
                    case GuildManagerTabType.GuildAction:
                        parallelProcess.AddChild(GetGuildActionPanelProcess(true, false));
                        break;
                    case GuildManagerTabType.GuildFleetManagement:
                        parallelProcess.AddChild(GetGuildFleetManagementPanelShowOrHideProcess(true, false));
                        break;
                    case GuildManagerTabType.GuildWar:
                        parallelProcess.AddChild(GetGuildWarPanelShowOrHideProcess(true, false));
                        break;
                    default:
                        break;
                }
            }
            // The main controller's show animation plays only on the first pipeline or on resume,
            // not on a plain tab switch.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                parallelProcess.AddChild(m_mainCtrl.GetShowOrHideUIProcess(true));
            }
            commonUIStateEffectProcess.AddChild(parallelProcess);
            PlayUIProcess(commonUIStateEffectProcess);
        }
        
        /// <summary>
        /// Always reports the player's guild as valid for this task.
        /// </summary>
        protected override bool IsSelfGuildInvalid()
        {
            return false;
        }
        
        protected void OnCloseButtonClick(UIControllerBase ctrl)
        {
            CloseGuildManagerUIPanel();
        }
        
        /// <summary>
        /// Ignores clicks while a pipeline runs or when the tab is already current. Every tab
        /// except info requires the viewed guild to be the player's own; otherwise a tip is shown.
        /// The tab changes only after its data request reports success.
        /// </summary>
        protected void OnGuildManagerTabChanged(GuildManagerTabType tabType)
        {
            if (m_currPipeLineCtx.m_isRuning)
            {
                return;
            }
            if (m_currTabType == tabType)
            {
                return;
            }
            bool canSwitchTab = true;
            
            switch (tabType)
            {
                case GuildManagerTabType.GuildInfo:
                    break;
                case GuildManagerTabType.GuildAction:
                case GuildManagerTabType.GuildBenefits:
                case GuildManagerTabType.GuildFleetManagement:
                case GuildManagerTabType.GuildWar:
                    canSwitchTab = IsMyGuild();
                    break;
            }
            if (!canSwitchTab)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_YouAreNotInCurrGuild);
                return;
            }
            // In the outsider view nothing more happens for any tab, even one that passed the
            // ownership check above.
            if (m_showGuildInfoToOtherState)
            {
                return;
            }
            Action<Action<GuildManagerTabType, bool>> action = null;
            
            switch (tabType)
            {
                case GuildManagerTabType.GuildInfo:
                    action = PrepareDataForGuildInfo;
                    break;
                case GuildManagerTabType.GuildBenefits:
                    action = PrepareDataForGuildBenefits;
                    break;
                case GuildManagerTabType.GuildAction:
                    action = PrepareDataForGuildAction;
                    break;
                case GuildManagerTabType.GuildFleetManagement:
                    action = PrepareDataForGuildFleetManagement;
                    break;
                case GuildManagerTabType.GuildWar:
                    action = PrepareDataForGuildWar;
                    break;
                default:
                    break;
            }
            if (action != null)
            {
                // On failure the current tab is kept and no pipeline starts. Any error tip comes
                // from the prepare method itself.
                action(delegate(GuildManagerTabType prepareTabType, bool ret)
                {
                    if (ret)
                    {
                        OnGuildManagerTabChangedImp(prepareTabType);
                    }
                });
            }
        }

        /// <summary>
        /// Stores the new tab, marks the tab-changed mask and starts an update pipeline, so
        /// UpdateView's panel swap runs for the new tab.
        /// </summary>
        protected void OnGuildManagerTabChangedImp(GuildManagerTabType tabType)
        {
            m_currTabType = tabType;
            EnablePipelineStateMask(PipeLineStateMaskType.TabTypeChanged);
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Given to the sub-tasks so they can pause the whole manager. With ignoreCloseAnimation it
        /// pauses at once; otherwise it waits for the hide process to finish. In both cases
        /// onPauseEnd runs after Pause.
        /// </summary>
        protected void OnPauseGuildManagerUITask(System.Action onPauseEnd, bool ignoreCloseAnimation = false)
        {
            if (ignoreCloseAnimation)
            {
                Pause();
                if (onPauseEnd != null)
                {
                    onPauseEnd();
                }
            }
            else
            {
                PlayUIProcess(GetHideAllUIProcess(), true, delegate (UIProcess process, bool b)
                {
                    Pause();
                    if (onPauseEnd != null)
                    {
                        onPauseEnd();
                    }
                });
            }
        }
        
        /// <summary>
        /// Hands this task's current intent to the sub-task's callback. A null callback is ignored.
        /// </summary>
        protected void RequestSwitchTask(Action<UIIntent> onRequstEndAction)
        {
            if (onRequstEndAction != null)
            {
                onRequstEndAction(m_currIntent);
            }
        }
        
        /// <summary>
        /// Passes the stored background manager, possibly null, to the benefits task's callback.
        /// </summary>
        private void RequestBackgroundManager(Action<IUIBackgroundManager> onRequestEndAction)
        {
            if (onRequestEndAction != null)
            {
                onRequestEndAction(m_backgroundManager);
            }
        }
        
        /// <summary>
        /// Refreshes only the benefits red point, using the same visibility rule as UpdateView.
        /// </summary>
        private void OnBenefitsChange()
        {
            bool isBenefitsRedPointVisible = !m_showGuildInfoToOtherState && PlayerCtx.GetLBRedPoint().IsRedPointVisibleForGuildBenefits();
            m_mainCtrl.UpdateGuildBenefitsRedPoint(isBenefitsRedPointVisible);
        }
        
        /// <summary>
        /// Opens the war report screen with this task's intent. This task is paused only when that
        /// start succeeds.
        /// </summary>
        protected void OnGuildReportItemClick(GuildBattleSimpleReportInfo reportInfo)
        {
            UnityEngine.Debug.Log("GuildWarUITask::OnGuildReportItemClick");
            WarReportManagerUITask.StartWarReportManagerUITaskWithPrepare(reportInfo.m_guildBattleInstanceId, m_currIntent, delegate (bool result)
            {
                if (result)
                {
                    Pause();
                    // The blur is turned back on here after Pause, without checking whether the
                    // player is in space.
                    SceneManager.Instance.Enable3DLayerBlur(true);
                }
            });
        }
        
        /// <summary>
        /// Opens the fleet detail screen with this task's intent, and pauses only when it starts
        /// successfully.
        /// </summary>
        protected void OnGuildFleetDetailButtonClick(GuildFleetSimpleInfo guildSimpleInfo)
        {
            UnityEngine.Debug.Log("GuildFleetManagementUITask::OnGuildFleetDetailButtonClick");
            GuildFleetDetailsUITask.StartFleetDetailUITask(CurrentIntent, guildSimpleInfo.m_fleetInstanceId, delegate (bool res)
            {
                if (res)
                {
                    Pause();
                }
            });
        }
        
        /// <summary>
        /// Without a guild block it reports failure at once and sends nothing. That path calls
        /// onEnd directly, so callers must pass a non-null callback.
        /// </summary>
        protected void PrepareDataForGuildInfo(Action<GuildManagerTabType, bool> onEnd)
        {
            if (LBGuild == null)
            {
                onEnd(GuildManagerTabType.GuildInfo, false);
                return;
            }
            SendGuildBaseInfoReq(m_guildId, delegate (bool ret)
            {
                onEnd?.Invoke(GuildManagerTabType.GuildInfo, ret);
            });
        }
        
        /// <summary>
        /// Delegates the request to the action task's static helper and tags the result with the
        /// action tab type.
        /// </summary>
        protected void PrepareDataForGuildAction(Action<GuildManagerTabType, bool> onEnd)
        {
            GuildActionUITask.RequestGuildActionInfo(delegate (bool ret)
            {
                onEnd?.Invoke(GuildManagerTabType.GuildAction, ret);
            });
        }
        
        /// <summary>
        /// Benefits needs no request, so it reports success synchronously.
        /// </summary>
        private void PrepareDataForGuildBenefits(Action<GuildManagerTabType, bool> onEnd)
        {
            onEnd?.Invoke(GuildManagerTabType.GuildBenefits, true);
        }

        /// <summary>
        /// Fails at once without a guild block. Otherwise the fleet list is requested only after
        /// the member list request succeeds; a failed member list gives false without a fleet
        /// request.
        /// </summary>
        protected void PrepareDataForGuildFleetManagement(Action<GuildManagerTabType, bool> onEnd)
        {
            if (LBGuild == null)
            {
                onEnd?.Invoke(GuildManagerTabType.GuildFleetManagement, false);
                return;
            }
            // The fleet checks read the player in the guild's member list, which the tab asks for
            // first, as the fleet details ask for it with theirs.
            GuildMemberListUITask.RequestMemberListInfo(delegate (bool memberListRet)
            {
                if (memberListRet)
                    SendGuildFleetListSimpleInfoReq(onEnd);
                else
                    onEnd?.Invoke(GuildManagerTabType.GuildFleetManagement, false);
            });
        }

        /// <summary>
        /// Runs the guild block's local check first; a failing check shows its error code and
        /// reports false without any request. A null task or a network error gives false with no
        /// tip.
        /// </summary>
        private void SendGuildFleetListSimpleInfoReq(Action<GuildManagerTabType, bool> onEnd)
        {
            if (LBGuild.CheckForFleetListReq(out var errCode))
            {
                GuildFleetListSimpleInfoReqNetTask guildFleetListSimpleInfoReqNetTask = new GuildFleetListSimpleInfoReqNetTask();
                guildFleetListSimpleInfoReqNetTask.EventOnStop += delegate (Task task)
                {
                    GuildFleetListSimpleInfoReqNetTask stoppedReqTask = task as GuildFleetListSimpleInfoReqNetTask;
                    if (stoppedReqTask == null || stoppedReqTask.IsNetworkError)
                    {
                        onEnd?.Invoke(GuildManagerTabType.GuildFleetManagement, false);
                    }
                    else if (stoppedReqTask.Result != 0)
                    {
                        // A result of -1800 closes the manager before the error tip is shown.
                        // Other non-zero results show only the tip.
                        if (stoppedReqTask.Result == -1800)
                        {
                            CloseGuildManagerUIPanel();
                        }
                        TipWindowUITask.ShowTipWindowWithErrorCode(stoppedReqTask.Result);
                        onEnd?.Invoke(GuildManagerTabType.GuildFleetManagement, false);
                    }
                    else
                    {
                        onEnd?.Invoke(GuildManagerTabType.GuildFleetManagement, true);
                    }
                };
                guildFleetListSimpleInfoReqNetTask.Start();
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errCode);
                onEnd?.Invoke(GuildManagerTabType.GuildFleetManagement, false);
            }
        }
        
        /// <summary>
        /// Requests war reports only for the player's own guild. Another guild id, or no guild
        /// block, reports false with no tip.
        /// </summary>
        protected void PrepareDataForGuildWar(Action<GuildManagerTabType, bool> onEnd)
        {
            if (LBGuild == null || LBGuild.GetGuildId() != m_guildId)
            {
                onEnd?.Invoke(GuildManagerTabType.GuildWar, false);
                return;
            }
            // A failing local check shows its error code and reports false without sending a
            // request.
            if (LBGuild.CheckForGuildBattleSimpleReportReq(out var errCode))
            {
                GuildBattleSimpleReportInfoReqNetTask guildBattleSimpleReportInfoReqNetTask = new GuildBattleSimpleReportInfoReqNetTask();
                guildBattleSimpleReportInfoReqNetTask.EventOnStop += delegate (Task task)
                {
                    GuildBattleSimpleReportInfoReqNetTask stoppedReqTask = task as GuildBattleSimpleReportInfoReqNetTask;
                    if (stoppedReqTask == null)
                    {
                        onEnd?.Invoke(GuildManagerTabType.GuildWar, false);
                    }
                    else if (stoppedReqTask.IsNetworkError)
                    {
                        onEnd?.Invoke(GuildManagerTabType.GuildWar, false);
                    }
                    else
                    {
                        // Logs the server result before it is interpreted.
                        UnityEngine.Debug.Log($"<color=red>为军团战争准备数据 返回值 = {stoppedReqTask.Result}</color>");
                        if (stoppedReqTask.Result != 0)
                        {
                            // As in the fleet request, -1800 closes the manager before the tip.
                            if (stoppedReqTask.Result == -1800)
                            {
                                CloseGuildManagerUIPanel();
                            }
                            TipWindowUITask.ShowTipWindowWithErrorCode(stoppedReqTask.Result);
                            onEnd?.Invoke(GuildManagerTabType.GuildWar, false);
                        }
                        else
                        {
                            onEnd?.Invoke(GuildManagerTabType.GuildWar, true);
                        }
                    }
                };
                guildBattleSimpleReportInfoReqNetTask.Start();
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errCode);
                onEnd?.Invoke(GuildManagerTabType.GuildWar, false);
            }
        }
        
        /// <summary>
        /// Compares against the guild block's id rather than GetSelfGuild, and does not check the
        /// block for null.
        /// </summary>
        protected bool IsMyGuild()
        {
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient lBGuild = projectXPlayerContext.GetLBGuild();
            return m_guildId == lBGuild.GetGuildId();
        }
        
        /// <summary>
        /// Casts with "as" and reads all four keys. OnStart and OnResume call it first, because
        /// everything after depends on these fields.
        /// </summary>
        protected void InitDataFromUIIntent(UIIntent intent)
        {
            UIIntentCustom uIIntentCustom = intent as UIIntentCustom;
            m_guildId = uIIntentCustom.GetStructParam<uint>("GuildId");
            m_showGuildInfoToOtherState = uIIntentCustom.GetStructParam<bool>("ShowGuildInfoToOtherState");
            m_resumeStationBgWhenResume = uIIntentCustom.GetStructParam<bool>("ResumeStationBgWhenResume");
            m_backgroundManager = uIIntentCustom.GetClassParam<IUIBackgroundManager>("BackgroundManager");
        }
        
        /// <summary>
        /// Converts the enum to the int bit the pipeline context stores.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }
        
        /// <summary>
        /// Marks the given state in the current pipeline context, so UpdateView acts on it in the
        /// next pipeline.
        /// </summary>
        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        /// <summary>
        /// Animated, not immediate, hide of the main controller and only the current tab's panel,
        /// run in parallel. The pause and close paths play it before pausing.
        /// </summary>
        protected UIProcess GetHideAllUIProcess()
        {
            CustomUIProcess customUIProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel);
            customUIProcess.AddChild(m_mainCtrl.GetShowOrHideUIProcess(false));
            switch (m_currTabType)
            {
                case GuildManagerTabType.GuildInfo:
                    customUIProcess.AddChild(GetGuildInfoPanelShowOrHideProcess(false, false));
                    break;
                case GuildManagerTabType.GuildBenefits:
                    customUIProcess.AddChild(GetGuildBenefitsPanelShowOrHideProcess(false, false));
                    break;
                case GuildManagerTabType.GuildAction:
                    customUIProcess.AddChild(GetGuildActionPanelProcess(false, false));
                    break;
                case GuildManagerTabType.GuildFleetManagement:
                    customUIProcess.AddChild(GetGuildFleetManagementPanelShowOrHideProcess(false, false));
                    break;
                case GuildManagerTabType.GuildWar:
                    customUIProcess.AddChild(GetGuildWarPanelShowOrHideProcess(false, false));
                    break;
                default:
                    break;
            }
            return customUIProcess;
        }
        
        /// <summary>
        /// Hides all five panels immediately and in parallel, so whichever tab was showing is
        /// cleared before the new one appears.
        /// </summary>
        protected UIProcess GetHideAllSubTaskImmediateUIProcess()
        {
            CustomUIProcess customUIProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel);
            customUIProcess.AddChild(GetGuildInfoPanelShowOrHideProcess(false, true));
            customUIProcess.AddChild(GetGuildBenefitsPanelShowOrHideProcess(false, true));
            customUIProcess.AddChild(GetGuildActionPanelProcess(false, true));
            customUIProcess.AddChild(GetGuildFleetManagementPanelShowOrHideProcess(false, true));
            customUIProcess.AddChild(GetGuildWarPanelShowOrHideProcess(false, true));
            return customUIProcess;
        }

        /// <summary>
        /// Wraps a show or hide call in a process executor. The call runs only when the process is
        /// played, using the captured flags. UpdateView passes the outsider flag; the hide paths
        /// leave it false.
        /// </summary>
        protected UIProcess GetGuildInfoPanelShowOrHideProcess(bool isShow, bool isImmediate, bool showGuildInfoToOtherState = false)
        {
            CustomUIProcess.UIProcessExecutor processExecutor;
            if (isShow)
            {
                processExecutor = delegate (Action<bool> onEnd)
                {
                    m_guildInfoUITask.ShowGuildInfoPanel(m_guildId, isImmediate, showGuildInfoToOtherState, onEnd, m_backgroundManager);
                };
            }
            else
            {
                processExecutor = delegate (Action<bool> onEnd)
                {
                    m_guildInfoUITask.HideGuildInfoPanel(isImmediate, onEnd);
                };
            }
            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, processExecutor);
        }

        /// <summary>
        /// On show, the first callback stops the whole manager and reports false when the benefits
        /// panel fails. The same onEnd is also passed as a separate callback.
        /// </summary>
        protected UIProcess GetGuildBenefitsPanelShowOrHideProcess(bool isShown, bool isImmediate)
        {
            CustomUIProcess.UIProcessExecutor processExecutor;
            if (isShown)
            {
                processExecutor = delegate (System.Action<bool> onEnd)
                {
                    m_guildBenefitsUITask.ShowGuildBenefitsPanel(isImmediate, delegate (bool res)
                    {
                        if (!res)
                        {
                            Stop();
                            onEnd?.Invoke(false);
                        }
                    }, onEnd);
                };
            }
            else
            {
                processExecutor = delegate (Action<bool> onEnd)
                {
                    m_guildBenefitsUITask.HideGuildBenefitsPanel(isImmediate, onEnd);
                };
            }
            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, processExecutor);
        }
        
        /// <summary>
        /// Showing restarts the action task in its guild-manager mode with the current solar
        /// system. Hiding does nothing when the task is null.
        /// </summary>
        protected UIProcess GetGuildActionPanelProcess(bool isShow, bool isImmediate)
        {
            CustomUIProcess.UIProcessExecutor processExecutor;
            if (isShow)
            {
                processExecutor = delegate (Action<bool> onEnd)
                {
                    ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                    m_actionUITask.StartGuidActionUITask("ModeInGuildManager", projectXPlayerContext.CurrSolarSystemId, CurrentIntent, onEnd);
                };
            }
            else
            {
                processExecutor = delegate (Action<bool> onEnd)
                {
                    if (m_actionUITask != null)
                    {
                        m_actionUITask.CloseActionPanel(isImmediate, onEnd);
                    }
                };
            }
            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, processExecutor);
        }
        
        /// <summary>
        /// Showing always passes true to the fleet task, so isImmediate affects only the hide path.
        /// </summary>
        protected UIProcess GetGuildFleetManagementPanelShowOrHideProcess(bool isShow, bool isImmediate)
        {
            CustomUIProcess.UIProcessExecutor processExecutor;
            if (isShow)
            {
                processExecutor = delegate (Action<bool> onEnd)
                {
                    m_fleetManagementUITask.StartGuildFleetManagementUITask(true, onEnd);
                };
            }
            else
            {
                processExecutor = delegate (Action<bool> onEnd)
                {
                    m_fleetManagementUITask.HideGuildFleetManagementUITask(isImmediate, onEnd);
                };
            }
            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, processExecutor);
        }
        
        /// <summary>
        /// As with the fleet panel, isImmediate is used only when hiding.
        /// </summary>
        protected UIProcess GetGuildWarPanelShowOrHideProcess(bool isShow, bool isImmediate)
        {
            CustomUIProcess.UIProcessExecutor processExecutor;
            if (isShow)
            {
                processExecutor = delegate (Action<bool> onEnd)
                {
                    m_guildWarUITask.StartGuideWarUITask(true, onEnd);
                };
            }
            else
            {
                processExecutor = delegate (Action<bool> onEnd)
                {
                    m_guildWarUITask.HideGuildWarPanel(isImmediate, onEnd);
                };
            }
            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, processExecutor);
        }
        
        /// <summary>
        /// When already paused it returns to the previous screen at once. Otherwise it plays the
        /// animated hide, then pauses and returns.
        /// </summary>
        private void CloseGuildManagerUIPanel()
        {
            if (State == Task.TaskState.Paused)
            {
                ReturnToPreTask();
            }
            else
            {
                PlayUIProcess(GetHideAllUIProcess(), true, delegate (UIProcess process, bool b)
                {
                    Pause();
                    ReturnToPreTask();
                });
            }
        }
        
        /// <summary>
        /// A returnable intent goes back to the screen stored in it. Any other intent falls back to
        /// the basic UI task.
        /// </summary>
        private void ReturnToPreTask()
        {
            UIIntentReturnable uIIntentReturnable = m_currIntent as UIIntentReturnable;
            if (uIIntentReturnable != null)
            {
                UIManager.Instance.ReturnUITask(uIIntentReturnable.PrevTaskIntent);
            }
            else
            {
                CommonUITaskHelper.ReturnToBasicUITask(null);
            }
        }
        
        /// <summary>
        /// The system description button is shown only for the info, benefits and fleet tabs. The
        /// action and war tabs hide it and set the invalid description type.
        /// </summary>
        private void SetSystemDescriptionButtonState()
        {
            switch (m_currTabType)
            {
                case GuildManagerTabType.GuildInfo:
                    m_mainCtrl.m_systemDescriptionCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_GuildInfo);
                    m_mainCtrl.m_systemDescriptionCtrl.ShowOrHideButton(true);
                    break;
                case GuildManagerTabType.GuildBenefits:
                    m_mainCtrl.m_systemDescriptionCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_GuildBenefits);
                    m_mainCtrl.m_systemDescriptionCtrl.ShowOrHideButton(true);
                    break;
                case GuildManagerTabType.GuildFleetManagement:
                    m_mainCtrl.m_systemDescriptionCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_GuildFleetManagement);
                    m_mainCtrl.m_systemDescriptionCtrl.ShowOrHideButton(true);
                    break;
                default:
                    m_mainCtrl.m_systemDescriptionCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_Invalid);
                    m_mainCtrl.m_systemDescriptionCtrl.ShowOrHideButton(false);
                    break;
            }
        }
        
        /// <summary>
        /// Filled by the constructor and exposed to the base class through the two overrides below.
        /// </summary>
        private LayerDesc[] m_layerDescArray;
        
        private UIControllerDesc[] m_uiCtrlDescArray;
        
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
        /// Set by InitDataFromUIIntent. OnResume restores the station background only when it is
        /// true.
        /// </summary>
        protected bool m_resumeStationBgWhenResume;
    }
}
