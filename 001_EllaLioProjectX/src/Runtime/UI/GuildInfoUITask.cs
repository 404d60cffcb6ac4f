/*
 * Shows one guild's information panel, either the player's own guild or any other guild, as a UI
 * task driven by the base class's update pipeline. On its first start the pipeline only loads and
 * then pauses. ShowGuildInfoPanel writes the guild id and display options into the current intent.
 * OnResume reads them, refreshes the cached guild data and may fetch alliance invites before
 * letting the base resume run UpdateView, which redraws the sections whose pipeline mask bits are
 * set. Buttons that leave the panel do not switch tasks themselves: they raise pause, switch or
 * close events for an owning task to handle. Guild notifications are subscribed on init and resume
 * and dropped on pause and stop.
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
using EllaLio.ProjectX.Runtime;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildInfoUITask : GuildUITaskBase
    {
        /// <summary>
        /// When true, even the player's own guild is drawn as an outsider sees it: CheckIsSelfGuild
        /// returns false and every red point is hidden.
        /// </summary>
        private bool m_showGuildInfoToOtherState;
        /// <summary>
        /// Recomputed in UpdateDataCacheImp by comparing m_guildId with the player's guild id;
        /// EventOnGuildLeave clears it early.
        /// </summary>
        private bool m_isSelfGuild;
        /// <summary>
        /// Set after the player leaves the shown guild and its basic info is fetched again. The
        /// next CheckIsSelfGuild(true) consumes it to force a GuildChange redraw, and
        /// ClearContextOnPause resets it.
        /// </summary>
        private bool m_guildChangedInRunning;
        private uint m_guildId;
        /// <summary>
        /// True only for the player's own guild, when the player holds the leader job and the guild
        /// has no alliance. It selects the "EstablishAlliance" state and lets OnAllianceClick open
        /// alliance creation.
        /// </summary>
        private bool m_hasAlliancePermission;
        /// <summary>
        /// Read from the "PlayPanelOpenAnim" intent param, which ShowGuildInfoPanel sets to the
        /// inverse of isImmediate.
        /// </summary>
        private bool m_needPlayOpenAnim;
        private IUIBackgroundManager m_backgroundManager;

        /// <summary>
        /// ShowGuildInfoPanel and InitDataFromIntent spell out the same key strings as these
        /// constants, so a key must change in both places.
        /// </summary>
        public const string ParamKeyBackgroundManager = "BackgroundManager";
        public const string ParamKeyGuildId = "GuildId";
        public const string ParamKeyPlayPanelOpenAnim = "PlayPanelOpenAnim";
        public const string ParamKeyShowGuildInfoToOtherState = "ShowGuildInfoToOtherState";
        private const string HasAlliance = "Alliance";
        private const string HasNotAlliance = "NoAlliance";
        private const string EstablishAlliance = "EstablishAlliance";

        /// <summary>
        /// These four are filled together by GetGuildGeneralInfoByGuildId. A null m_guildBasicInfo
        /// makes UpdateView show an error tip and ask the owner to close the panel.
        /// </summary>
        private GuildBasicInfo m_guildBasicInfo;
        private GuildSimpleRuntimeInfo m_simpleRuntimeInfo;
        private GuildDynamicInfo m_dynamicInfo;
        private List<GuildMomentsInfo> m_momentBriefInfoList;
        private GuildInfoUIController m_mainCtrl;
        private GuildLogoController m_iconCtrl;

        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc
            {
                m_layerName = "GuildInfoUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/GuildInfoUIPrefab.prefab",
                m_isUILayer = true
            }
        };

        /// <summary>
        /// Order matters: InitAllUIControllers takes entry 0 as m_mainCtrl and entry 1 as
        /// m_iconCtrl.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc
            {
                m_attachLayerName = "GuildInfoUILayer",
                m_attachPath = "GuildInfoUIPrefab",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildInfoUIController"),
                m_ctrlName = "GuildInfoUIController"
            },
            new UIControllerDesc
            {
                m_attachLayerName = "GuildInfoUILayer",
                m_attachPath = "GuildInfoUIPrefab/LeftPanel/Details/SignGroup",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildLogoController"),
                m_ctrlName = "GuildLogoController"
            },
            new UIControllerDesc
            {
                m_attachLayerName = "GuildInfoUILayer",
                m_attachPath = "GuildInfoUIPrefab/RightPanel/Alliance/Alliance/Logo",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildLogoController"),
                m_ctrlName = "GuildLogoController"
            }
        };

        public const string TaskName = "GuildInfoUITask";

        public GuildInfoUITask(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Raised by PauseGuildInfoPanel. The handler receives the continuation to run once pausing
        /// has finished, plus whether to skip the animation.
        /// </summary>
        public event Action<Action, bool> EventOnRequestGuideInfoUIPause;
        public event Action EventOnCloseGuideUI;
        /// <summary>
        /// Raised by RequestSwitchTask. The handler must call the given action with the intent that
        /// the next task should return to.
        /// </summary>
        public event Action<Action<UIIntent>> EventOnRequestSwitchTask;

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
        /// Based on the player's own alliance, not the shown guild. It is false when the player has
        /// no alliance info.
        /// </summary>
        private bool CanInvite
        {
            get
            {
                var allianceInfo = PlayerCtx.GetLBGuild().GetAllianceInfo();
                return allianceInfo != null && AllianceHelper.CanOperateMemberInvite(allianceInfo);
            }
        }

        /// <summary>
        /// Scans the player's alliance invite list for an entry whose invitee is the shown guild,
        /// so a guild is not invited twice.
        /// </summary>
        private bool HasInvited
        {
            get
            {
                var allianceInfo = PlayerCtx.GetLBGuild().GetAllianceInfo();
                if (allianceInfo != null)
                {
                    foreach (AllianceInviteInfo item in allianceInfo.m_inviteList)
                    {
                        if (item.m_inviteeGuildId == m_guildId)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Starts the task under its registered name with a fresh custom intent. It returns null
        /// when UIManager gives back no task or a task of another type.
        /// </summary>
        public static GuildInfoUITask StartGuideInfoUITask(Action onResLoadEnd = null)
        {
            UITaskBase uITaskBase = UIManager.Instance.StartUITask(new UIIntentCustom("GuildInfoUITask"), false, false, onResLoadEnd, null);
            if (uITaskBase == null)
            {
                Debug.LogError("SpaceStationUITask::OnActivityButtonClick Start ActivityInfoUITask Fail !");
            }

            return uITaskBase as GuildInfoUITask;
        }

        /// <summary>
        /// Reuses the task's current intent and only overwrites its params, then hands it back to
        /// UIManager. If the current intent is not a UIIntentCustom, nothing happens and
        /// onPipelineEnd is never called.
        /// </summary>
        public void ShowGuildInfoPanel(uint guildId, bool isImmediate = false, bool showGuildInfoToOtherState = true, Action<bool> onPipelineEnd = null,
            IUIBackgroundManager backgroundManager = null)
        {
            UIIntentCustom intentCustom = CurrentIntent as UIIntentCustom;
            if (intentCustom != null)
            {
                intentCustom.SetParam("GuildId", guildId);
                intentCustom.SetParam("PlayPanelOpenAnim", !isImmediate);
                intentCustom.SetParam("ShowGuildInfoToOtherState", showGuildInfoToOtherState);
                intentCustom.SetParam(ParamKeyBackgroundManager, backgroundManager);
                UIManager.Instance.StartUITask(intentCustom, false, false, null, onPipelineEnd);
            }
        }

        /// <summary>
        /// When the task is not running, it reports success at once. Otherwise it plays the panel's
        /// close process and pauses only after that process ends, passing the process result on to
        /// onEnd.
        /// </summary>
        public void HideGuildInfoPanel(bool isImmediate, Action<bool> onEnd = null)
        {
            if (State != Task.TaskState.Running)
            {
                if (onEnd != null)
                {
                    onEnd(true);
                }

                return;
            }

            UIProcess guildInfoPanelUIProcess = m_mainCtrl.GetGuildInfoPanelUIProcess(false, isImmediate);
            PlayUIProcess(guildInfoPanelUIProcess, true, delegate (UIProcess process, bool result)
            {
                Pause();
                if (onEnd != null)
                {
                    onEnd(result);
                }
            });
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // This alliance notification is added here and in OnResume, and removed in both
            // OnPause and OnStop.
            PlayerCtx.EventOnGuildAllianceInfoChangeNtf += UpdateAllianceInfo;
            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// Stop is the only place where button listeners are removed; a pause keeps them because
        /// the controllers stay alive.
        /// </summary>
        protected override void OnStop()
        {
            PlayerCtx.EventOnGuildAllianceInfoChangeNtf -= UpdateAllianceInfo;
            UnRegistNetEvent();
            UnRegistUIEvent();
            ClearCache();
            base.OnStop();
        }

        /// <summary>
        /// Guild notifications are dropped while paused, so changes made meanwhile appear only
        /// through the data reload that OnResume forces.
        /// </summary>
        protected override void OnPause()
        {
            PlayerCtx.EventOnGuildAllianceInfoChangeNtf -= UpdateAllianceInfo;
            UnRegistNetEvent();
            ClearCache();
            base.OnPause();
        }

        /// <summary>
        /// The order matters. The intent must be read before UpdateDataCacheImp because that method
        /// looks up m_guildId, and the cache must be filled before GetAllianceInvtation checks
        /// m_guildBasicInfo.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Puts the panel's layer back on the scene stack if a previous pause removed it.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            PlayerCtx.EventOnGuildAllianceInfoChangeNtf += UpdateAllianceInfo;
            // Forces a full redraw of the guild sections on every resume, even when the same guild
            // is shown again.
            EnablePipelineStateMask(PipeLineStateMaskType.GuildChange);
            InitDataFromIntent(intent as UIIntentCustom);
            RegistNetEvent();
            UpdateDataCacheImp();
            return GetAllianceInvtation(base.OnResume, intent, onPipelineEnd);
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // The cache is reloaded when either mask bit is set for the current pipeline pass.
            return IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.GuildBasicInfoChange) || IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.GuildChange);
        }

        protected override void UpdateDataCache()
        {
            UpdateDataCacheImp();
        }

        private void UpdateDataCacheImp()
        {
            // Recomputed on every reload, so a guild change by the player flips the panel between
            // own-guild and other-guild mode.
            m_isSelfGuild = m_guildId == PlayerCtx.GetLBGuild().GetGuildId();
            LogicBlockGuildClient logicBlockGuildClient = PlayerCtx.GetLBGuild();
            if (logicBlockGuildClient != null)
            {
                logicBlockGuildClient.GetGuildGeneralInfoByGuildId(m_guildId, out m_guildBasicInfo,out m_simpleRuntimeInfo,out m_dynamicInfo, out m_momentBriefInfoList);
            }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // Logo resources are loaded on each resume and on each guild or basic info change,
            // matching the passes that redraw logos.
            return m_currPipeLineCtx.m_isTaskResume || IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.GuildBasicInfoChange) || IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.GuildChange);
        }

        /// <summary>
        /// The guild logo is always collected. The alliance logo is collected only when the guild
        /// has a nonzero alliance id, the same test UpdateView uses before drawing it.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();
            if (m_guildBasicInfo != null)
            {
                GuildUIHelper.GetLogoResByLogoInfo(m_guildBasicInfo.m_logoInfo, resPathList);
                if (m_guildBasicInfo.m_allianceId != 0)
                {
                    GuildUIHelper.GetLogoResByLogoInfo(m_guildBasicInfo.m_allianceLogo, resPathList);
                }
            }

            return resPathList;
        }

        /// <summary>
        /// Button and notification handlers can be attached only after the base class has built the
        /// controller array.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            
            if (m_uiCtrlArray.Length != 0)
            {
                m_mainCtrl = (m_uiCtrlArray[0] as GuildInfoUIController);
            }

            if (m_uiCtrlArray.Length >= 2)
            {
                m_iconCtrl = (m_uiCtrlArray[1] as GuildLogoController);
            }
            else
            {
                Debug.LogError("GuildInfoUITask m_iconCtrl == null");
            }

            RegistUIEvent();
            RegistNetEvent();
        }

        /// <summary>
        /// Each pass is decided by the pipeline context flags: init, resume, and the GuildChange
        /// and GuildBasicInfoChange mask bits.
        /// </summary>
        protected override void UpdateView()
        {
            // The first pipeline after start only loads the panel. It snaps it to the Close state
            // and pauses, so the panel stays hidden until ShowGuildInfoPanel resumes it.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                m_mainCtrl.m_stateCtrl.SetToUIStateExtra("Close", true, false);
                Pause();
                return;
            }

            // The guild could not be resolved. The task shows an error tip and asks its owner,
            // through EventOnCloseGuideUI, to close the panel.
            if (m_guildBasicInfo == null)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1800, true);
                CloseGuildInfoPanel();
                return;
            }

            // The open animation plays only on a resume pass, and immediately when
            // m_needPlayOpenAnim is false.
            if (m_currPipeLineCtx.m_isTaskResume)
            {
                UIProcess guildInfoPanelUIProcess = m_mainCtrl.GetGuildInfoPanelUIProcess(true, !m_needPlayOpenAnim);
                PlayUIProcess(guildInfoPanelUIProcess);
            }

            UpdateViewForAllRedPoints();
            // Full redraw of logo, basic info, runtime info and recent moments. OnResume always
            // sets this bit, and CheckIsSelfGuild sets it after a guild leave.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.GuildChange))
            {
                if (m_guildBasicInfo.m_logoInfo != null)
                {
                    m_iconCtrl.SetLogo(m_guildBasicInfo.m_logoInfo, m_dynamicResCacheDict);
                }
                else
                {
                    Debug.LogError("设置军团图标 m_guildBasicInfo.m_logoInfo == null");
                }

                m_mainCtrl.UpdateGuideBasicInfo(m_guildBasicInfo, CheckIsSelfGuild(), m_dynamicResCacheDict);
                m_mainCtrl.UpdateGuideRuntimeInfo(m_simpleRuntimeInfo,m_dynamicInfo.m_guildEvaluateScore);
                m_mainCtrl.UpdateRecentMessageGuildMomentsBriefInfos(m_momentBriefInfoList);
                // Only for guilds not shown as own. The value passed is m_isSelfGuild, which can
                // still be true when m_showGuildInfoToOtherState is set.
                if (!CheckIsSelfGuild())
                {
                    m_mainCtrl.SetRelationshipButtonState(m_isSelfGuild);
                }
            }

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.GuildBasicInfoChange))
            {
                // The second argument is true only when this is the player's guild and it is shown
                // in own-guild mode.
                m_mainCtrl.ChangeGuideBasicInfo(m_guildBasicInfo, m_isSelfGuild && !m_showGuildInfoToOtherState, m_dynamicResCacheDict);
            }

            // The alliance section is redrawn on every pass, whatever the mask bits are.
            if (m_guildBasicInfo.m_allianceId != 0)
            {
                m_mainCtrl.m_allianceCtrl.SetToUIStateExtra("Alliance", false, true);
                if (m_guildBasicInfo.m_allianceLogo != null)
                {
                    m_mainCtrl.m_allianceLogo.SetLogo(m_guildBasicInfo.m_allianceLogo, m_dynamicResCacheDict);
                }
                else
                {
                    Debug.LogError("联盟数据已黑，要正常显示请删了重建");
                }

                m_mainCtrl.m_allianceName.text = m_guildBasicInfo.m_allianceName;
            }
            else
            {
                m_mainCtrl.m_allianceCtrl.SetToUIStateExtra("NoAlliance", false, true);
                // The join or create entry is chosen by the player's job.
                DisplayAllianceJoinCreateEntrance();
            }
        }

        /// <summary>
        /// For the player's own guild without an alliance, the invite list is requested first and
        /// base resume runs only inside the response callback. In that case it returns true before
        /// the pipeline has actually run. In every other case onFinished (base OnResume) is called
        /// directly and its result is returned.
        /// </summary>
        private bool GetAllianceInvtation(Func<UIIntent, Action<bool>, bool> onFinished, UIIntent intent, Action<bool> onPiplineEnd)
        {
            if (m_guildBasicInfo != null && m_guildBasicInfo.m_allianceId == 0 && m_isSelfGuild)
            {
                GuildAllianceInviteListReqNetworkTask.StartTask(delegate
                {
                    if (onFinished != null)
                    {
                        onFinished(intent, onPiplineEnd);
                    }
                });
                return true;
            }

            return onFinished(intent, onPiplineEnd);
        }

        /// <summary>
        /// Only a leader of the shown own guild gets the establish entry, together with a badge
        /// counting the player's pending alliance invites. Everyone else sees the "no alliance"
        /// text and a count of 0.
        /// </summary>
        private void DisplayAllianceJoinCreateEntrance()
        {
            LogicBlockGuildBase lBGuild = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBGuild();
            m_hasAlliancePermission = m_isSelfGuild && lBGuild.GetGuildJob().Contains(GuildJobType.GuildJobType_Leader);
            if (m_hasAlliancePermission)
            {
                m_mainCtrl.m_allianceCtrl.SetToUIStateExtra("EstablishAlliance", false, true);
            }
            else
            {
                m_mainCtrl.m_allianceCtrl.SetToUIStateExtra("NoAlliance", false, true);
                m_mainCtrl.m_noAllianceTxt.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NoAlliance);
            }

            if (m_hasAlliancePermission)
            {
                m_mainCtrl.SetInvitationCountNotice(((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBGuild().GetGuildAllianceInviteList().Count);
            }
            else
            {
                m_mainCtrl.SetInvitationCountNotice(0);
            }
        }

        /// <summary>
        /// The user guide trigger fires only once per resume, after the view has been drawn.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
            base.PostUpdateViewBeforeClearContext();
            if (m_currPipeLineCtx.m_isTaskResume)
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterGuildInfoUI);
            }
        }

        protected override void ClearContextOnPause()
        {
            base.ClearContextOnPause();
            m_guildChangedInRunning = false;
        }

        /// <summary>
        /// Always returns false, so this task never reports the player's guild state as invalid.
        /// </summary>
        protected override bool IsSelfGuildInvalid()
        {
            return false;
        }

        /// <summary>
        /// Name and code changes are applied only when the panel shows the player's guild in
        /// own-guild mode.
        /// </summary>
        private void OnGuildChangeNameAndCodeNtf(string guildCode, string guildName)
        {
            if (!CheckIsSelfGuild() || m_guildBasicInfo == null)
            {
                return;
            }

            m_mainCtrl.SetName(guildCode, guildName);
        }

        /// <summary>
        /// The cached basic info is patched in place. A language change needs the full basic info
        /// redraw through the pipeline; otherwise only the announcement text is replaced directly.
        /// </summary>
        private void OnGuildChangeBasicInfoNtf(GuildAllianceLanguageType languageType, string manifesto, string announcement)
        {
            if (!CheckIsSelfGuild() || m_guildBasicInfo == null)
            {
                return;
            }

            m_guildBasicInfo.m_announcement = announcement;
            m_guildBasicInfo.m_manifesto = manifesto;
            if (languageType != m_guildBasicInfo.m_languageType)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.GuildBasicInfoChange);
                StartUpdatePipeLine();
            }
            else
            {
                m_mainCtrl.SetManifestoOrAnnouncementDesc(m_guildBasicInfo.m_announcement);
            }
        }

        /// <summary>
        /// After leaving, the panel stops acting as the player's guild and fetches that guild's
        /// basic info again. On failure the UI returns to the basic task. On success it waits for
        /// the next CheckIsSelfGuild(true) to redraw.
        /// </summary>
        private void EventOnGuildLeave()
        {
            if (m_isSelfGuild)
            {
                m_isSelfGuild = false;
                GuildManagerUITask.SendGuildBaseInfoReq(m_guildId, delegate (bool res)
                {
                    if (!res)
                    {
                        CommonUITaskHelper.ReturnToBasicUITask();
                    }
                    else
                    {
                        m_guildChangedInRunning = true;
                    }
                });
            }
        }

        /// <summary>
        /// Runs only while the task is running and controllers exist. It applies when the shown
        /// guild is the player's guild or has the same alliance id as the player's guild.
        /// </summary>
        protected void UpdateAllianceInfo(uint allianceId, string allianceName)
        {
            if (State == EllaLio.ZendaNex.Runtime.TaskNs.Task.TaskState.Running && m_mainCtrl != null)
            {
                LogicBlockGuildBase lBGuild = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBGuild();
                if (m_guildBasicInfo != null && lBGuild.GetGuildId() != 0)
                {
                    if (m_guildBasicInfo.m_guildId == lBGuild.GetGuildId() || m_guildBasicInfo.m_allianceId == lBGuild.GetAllianceId())
                    {
                        // The player's guild now has no alliance: the entry state is recomputed
                        // and the cached alliance id cleared without a pipeline pass. Otherwise
                        // the player's alliance id, name and logo are copied into the cache and a
                        // GuildBasicInfoChange pass is started.
                        if (lBGuild.GetAllianceId() == 0)
                        {
                            m_hasAlliancePermission = lBGuild.GetGuildId() != 0 && m_guildBasicInfo.m_guildId == lBGuild.GetGuildId() && lBGuild.GetGuildJob().Contains(GuildJobType.GuildJobType_Leader);
                            if (m_hasAlliancePermission)
                            {
                                m_mainCtrl.m_allianceCtrl.SetToUIStateExtra("EstablishAlliance", false, true);
                            }
                            else
                            {
                                m_mainCtrl.m_allianceCtrl.SetToUIStateExtra("NoAlliance", false, true);
                                m_mainCtrl.m_noAllianceTxt.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NoAlliance);
                            }

                            m_guildBasicInfo.m_allianceId = 0u;
                        }
                        else
                        {
                            AllianceInfo allianceInfo = ((LogicBlockGuildClient)lBGuild).GetAllianceInfo();
                            m_guildBasicInfo.m_allianceId = allianceInfo.m_allianceId;
                            m_guildBasicInfo.m_allianceName = allianceInfo.m_basicInfo.m_name;
                            m_guildBasicInfo.m_allianceLogo = allianceInfo.m_basicInfo.m_logoInfo;
                            EnablePipelineStateMask(PipeLineStateMaskType.GuildBasicInfoChange);
                            StartUpdatePipeLine();
                        }
                    }
                }
            }
        }

        private void OnShareButtonClick(UIControllerBase ctrl)
        {
            ChatLinkSendUITask.SendChatContentGuildChatLink(m_guildBasicInfo);
        }

        /// <summary>
        /// Both office explain handlers differ only in the first flag, which opens or closes the
        /// panel.
        /// </summary>
        private void OnOfficeExplainButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("GuildInfoTask OnOfficeExplainButtonClick");
            UIProcess officeeExplainPanelUIProcess = m_mainCtrl.GetOfficeeExplainPanelUIProcess(true, false, true);
            PlayUIProcess(officeeExplainPanelUIProcess);
        }

        private void OnOfficeExplainPanelBGButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("GuildInfoTask OnOfficeExplainPanelBGButtonClick");
            UIProcess officeeExplainPanelUIProcess = m_mainCtrl.GetOfficeeExplainPanelUIProcess(false, false, true);
            PlayUIProcess(officeeExplainPanelUIProcess);
        }

        /// <summary>
        /// Pauses this panel first, then the owner supplies the return intent. The station
        /// background is paused and the intent records whether to resume it. The star map opens at
        /// the guild's base solar system; the last argument tells whether the guild star map task
        /// is already running.
        /// </summary>
        private void OnOfficeLocationButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("GuildInfoTask OnOfficeLocationButtonClick");
            PauseGuildInfoPanel(delegate
            {
                RequestSwitchTask(delegate (UIIntent intent)
                {
                    bool resumeStationBgWhenResume = SpaceStationBGTask.PauseStationBgTask();
                    ((UIIntentCustom)intent).SetParam("ResumeStationBgWhenResume", resumeStationBgWhenResume);
                    UITaskBase uITaskBase = UIManager.Instance.FindUITaskWithName("StarMapForGuildUITask");
                    StarMapManagerUITask.StartStarMapForStarfieldUITask(intent, m_guildBasicInfo.m_baseSolarSystem,
                        0, 0, GEBrushType.GEBrushType_SecurityLevel, null, 0, false, null, uITaskBase != null && uITaskBase.State == Task.TaskState.Running);
                });
            });
        }

        /// <summary>
        /// Setting a relationship applies only to other guilds; an alliance id of 0 is passed when
        /// no basic info is cached.
        /// </summary>
        private void OnRelationshipButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("GuildInfoTask OnRelationshipButtonClick");
            if (!m_isSelfGuild)
            {
                CommonDiplomacySetWndUITask.StartCommonDiplomacySetWndUITask(null, m_guildId, m_guildBasicInfo != null ? m_guildBasicInfo.m_allianceId : 0u, m_mainCtrl.GetSetRelationShipPanelPos());
            }
        }

        /// <summary>
        /// CheckIsSelfGuild(true) both blocks the click for non-own guilds and, after a leave,
        /// starts the pending redraw. The member task is started with a returnable intent; if it
        /// fails to start, the panel is closed.
        /// </summary>
        private void OnMemberButtonClick(UIControllerBase ctrl)
        {
            if (!CheckIsSelfGuild(true))
            {
                return;
            }

            PauseGuildInfoPanel(delegate
            {
                RequestSwitchTask(delegate (UIIntent intent)
                {
                    UIIntentReturnable intent2 = new UIIntentReturnable(intent, "GuildMemberUITask", "MemberDetail");
                    intent2.SetParam("ReturnPreTaskWithPrepare", true);
                    intent2.SetParam(ParamKeyBackgroundManager, m_backgroundManager);
                    UIManager.Instance.StartUITaskWithPrepare(intent2, null, true, delegate (bool res)
                    {
                        if (!res)
                        {
                            CloseGuildInfoPanel();
                        }
                    });
                });
            });
        }

        /// <summary>
        /// Open to any shown guild, unlike the member, diplomacy and management buttons.
        /// </summary>
        private void OnMessageButtonClick(UIControllerBase ctrl)
        {
            PauseGuildInfoPanel(delegate
            {
                RequestSwitchTask(delegate (UIIntent intent)
                {
                    GuildMessageBoardUITask.StartGuildMessageUITaskWithPrepare(m_guildId, intent, delegate (bool res)
                    {
                        if (!res)
                        {
                            CloseGuildInfoPanel();
                        }
                    });
                });
            });
        }

        private void OnDiplomacyButtonClick(UIControllerBase ctrl)
        {
            if (!CheckIsSelfGuild(true))
            {
                return;
            }

            Debug.Log("GuildInfoTask OnDiplomacyButtonClick");
            PauseGuildInfoPanel(delegate
            {
                RequestSwitchTask(delegate (UIIntent intent)
                {
                    DiplomacyManagementUITask.StartGuildDiplomacyUITaskWithPrepare(intent, "Friend", delegate (bool res)
                    {
                        if (!res)
                        {
                            CloseGuildInfoPanel();
                        }
                    });
                });
            });
        }

        private void OnManagementButtonClick(UIControllerBase ctrl)
        {
            if (!CheckIsSelfGuild(true))
            {
                return;
            }

            PauseGuildInfoPanel(delegate
            {
                RequestSwitchTask(delegate (UIIntent intent)
                {
                    UIIntentReturnable intent2 = new UIIntentReturnable(intent, "GuildInfoEditorTask");
                    UIManager.Instance.StartUITask(intent2, true, false, null, null);
                });
            });
        }

        /// <summary>
        /// Three branches. A guild already in an alliance opens that alliance's info. An own-guild
        /// leader without an alliance may create one, but only inside a space station; otherwise a
        /// tip and an enter-station box are shown. In all other cases the shown guild is invited,
        /// if the player can invite and has not invited it yet.
        /// </summary>
        private void OnAllianceClick(UIControllerBase ctrl)
        {
            if (m_guildBasicInfo.m_allianceId != 0)
            {
                PauseGuildInfoPanel(delegate
                {
                    RequestSwitchTask(delegate (UIIntent intent)
                    {
                        AllianceInfoUITask.StartTask(m_guildBasicInfo.m_allianceId, intent);
                    });
                });
            }
            else if (m_hasAlliancePermission)
            {
                if (((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBStationContext().IsInSpaceStation())
                {
                    PauseGuildInfoPanel(delegate
                    {
                        RequestSwitchTask(delegate (UIIntent intent)
                        {
                            AllianceCreateUITask.StartTask(intent, null, AllianceCreateUIController.Mode.Join);
                        });
                    });
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_OnlyInStationCanCreateAlliance);
                    MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation(false, true, null);
                }
            }
            else if (!HasInvited && CanInvite)
            {
                AllianceInviteReqNetworkTask.StartTask(m_guildId, delegate (bool res)
                {
                    // On success the player's alliance data is pushed into the shared alliance
                    // cache before the panel redraws.
                    if (res)
                    {
                        AllianceInfo allianceInfo = PlayerCtx.GetLBGuild().GetAllianceInfo();
                        if (allianceInfo != null)
                        {
                            AllianceInfoDataDict.UpdateAllianceInfo(allianceInfo);
                        }

                        StartUpdatePipeLine();
                    }
                });
            }
        }

        /// <summary>
        /// Non-members get a tip instead of the moments list.
        /// </summary>
        private void OnGuildMomentsDetailButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (!CheckIsSelfGuild(true))
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildInfoRecentMessageTip_NoneGuildMember);
                return;
            }

            Debug.Log("GuildInfoTask.OnGuildMomentsDetailButtonClick");
            PauseGuildInfoPanel(delegate
            {
                RequestSwitchTask(delegate (UIIntent intent)
                {
                    UIIntentReturnable intent2 = new UIIntentReturnable(intent, "GuildMomentsUITask");
                    intent2.SetParam("ParamKeyRefreshList", true);
                    intent2.SetParam("ParamKeyResumeStationBgWhenResume", false);
                    UIManager.Instance.StartUITaskWithPrepare(intent2);
                });
            });
        }

        /// <summary>
        /// Opens the evaluate score tip panel; OnEvaluateScoreTipPanelCloseClick closes it with the
        /// same process getter.
        /// </summary>
        private void OnEvaluateScroeTipButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            Debug.Log("GuildInfoTask.OnEvaluateScroeTipButtonClick");
            PlayUIProcess(m_mainCtrl.GetEvaluateScoreTipPanelUIProcess(true));
        }

        private void OnEvaluateScoreTipPanelCloseClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            Debug.Log("GuildInfoTask.OnEvaluateScoreTipPanelCloseClick");
            PlayUIProcess(m_mainCtrl.GetEvaluateScoreTipPanelUIProcess(false));
        }

        /// <summary>
        /// A null intent keeps the values from the previous show.
        /// </summary>
        private void InitDataFromIntent(UIIntentCustom intent)
        {
            if (intent == null)
            {
                return;
            }

            m_guildId = intent.GetStructParam<uint>("GuildId");
            m_needPlayOpenAnim = intent.GetStructParam<bool>("PlayPanelOpenAnim");
            m_showGuildInfoToOtherState = intent.GetStructParam<bool>("ShowGuildInfoToOtherState");
        }

        /// <summary>
        /// Without a subscriber nothing happens, and evntAfterPause never runs. The same holds for
        /// CloseGuildInfoPanel and RequestSwitchTask.
        /// </summary>
        protected void PauseGuildInfoPanel(Action evntAfterPause, bool isIgnoreAnim = false)
        {
            if (this.EventOnRequestGuideInfoUIPause != null)
            {
                this.EventOnRequestGuideInfoUIPause(evntAfterPause, isIgnoreAnim);
            }
        }

        protected void CloseGuildInfoPanel()
        {
            if (this.EventOnCloseGuideUI != null)
            {
                this.EventOnCloseGuideUI();
            }
        }

        protected void RequestSwitchTask(Action<UIIntent> onRequestEndAction)
        {
            if (this.EventOnRequestSwitchTask != null)
            {
                this.EventOnRequestSwitchTask(onRequestEndAction);
            }
        }

        /// <summary>
        /// Listeners are keyed by the controller's button field names; UnRegistUIEvent clears the
        /// same 13 names.
        /// </summary>
        protected void RegistUIEvent()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("m_relationshipButton", OnRelationshipButtonClick);
                m_mainCtrl.SetButtonClickListener("m_memberButton", OnMemberButtonClick);
                m_mainCtrl.SetButtonClickListener("m_messageButton", OnMessageButtonClick);
                m_mainCtrl.SetButtonClickListener("m_diplomacyButton", OnDiplomacyButtonClick);
                m_mainCtrl.SetButtonClickListener("m_managementButton", OnManagementButtonClick);
                m_mainCtrl.SetButtonClickListener("m_officeLocationButton", OnOfficeLocationButtonClick);
                m_mainCtrl.SetButtonClickListener("m_officeExplainButton", OnOfficeExplainButtonClick);
                m_mainCtrl.SetButtonClickListener("m_officeExplainPanelBGButton", OnOfficeExplainPanelBGButtonClick);
                m_mainCtrl.SetButtonClickListener("m_shareButton", OnShareButtonClick);
                m_mainCtrl.SetButtonClickListener("m_recentMessageButton", OnGuildMomentsDetailButtonClick);
                m_mainCtrl.SetButtonClickListener("m_allianceBtn", OnAllianceClick);
                m_mainCtrl.SetButtonClickListener("m_evaluateScoreTipButton", OnEvaluateScroeTipButtonClick);
                m_mainCtrl.SetButtonClickListener("m_evaluateScoreTipPanelBackButton", OnEvaluateScoreTipPanelCloseClick);
            }
        }

        protected void UnRegistUIEvent()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("m_relationshipButton", null);
                m_mainCtrl.SetButtonClickListener("m_memberButton", null);
                m_mainCtrl.SetButtonClickListener("m_messageButton", null);
                m_mainCtrl.SetButtonClickListener("m_diplomacyButton", null);
                m_mainCtrl.SetButtonClickListener("m_managementButton", null);
                m_mainCtrl.SetButtonClickListener("m_officeLocationButton", null);
                m_mainCtrl.SetButtonClickListener("m_officeExplainButton", null);
                m_mainCtrl.SetButtonClickListener("m_officeExplainPanelBGButton", null);
                m_mainCtrl.SetButtonClickListener("m_shareButton", null);
                m_mainCtrl.SetButtonClickListener("m_recentMessageButton", null);
                m_mainCtrl.SetButtonClickListener("m_allianceBtn", null);
                m_mainCtrl.SetButtonClickListener("m_evaluateScoreTipButton", null);
                m_mainCtrl.SetButtonClickListener("m_evaluateScoreTipPanelBackButton", null);
            }
        }

        /// <summary>
        /// Cleared on pause and stop; DisplayAllianceJoinCreateEntrance or UpdateAllianceInfo sets
        /// it again.
        /// </summary>
        private void ClearCache()
        {
            m_hasAlliancePermission = false;
        }

        /// <summary>
        /// Subscribed both in InitAllUIControllers and in OnResume, and removed in OnPause and
        /// OnStop.
        /// </summary>
        protected void RegistNetEvent()
        {
            if (PlayerCtx != null)
            {
                PlayerCtx.EventOnGuildChangeBasicInfoNtf += OnGuildChangeBasicInfoNtf;
                PlayerCtx.EventOnGuildChangeNameAndCodeNtf += OnGuildChangeNameAndCodeNtf;
                PlayerCtx.EventGuildLeaveNtf += EventOnGuildLeave;
            }
        }

        protected void UnRegistNetEvent()
        {
            if (PlayerCtx != null)
            {
                PlayerCtx.EventOnGuildChangeBasicInfoNtf -= OnGuildChangeBasicInfoNtf;
                PlayerCtx.EventOnGuildChangeNameAndCodeNtf -= OnGuildChangeNameAndCodeNtf;
                PlayerCtx.EventGuildLeaveNtf -= EventOnGuildLeave;
            }
        }

        /// <summary>
        /// The enum value is passed as the mask id to the current pipeline context.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        /// <summary>
        /// True only when the shown guild is the player's guild and own-guild mode is on. Example:
        /// after a leave, m_isSelfGuild is false, so clicking the member button returns false. If
        /// the re-fetch succeeded, the click also consumes m_guildChangedInRunning and starts a
        /// GuildChange redraw in other-guild mode.
        /// </summary>
        private bool CheckIsSelfGuild(bool needRefreshUI = false)
        {
            if (!m_isSelfGuild || m_showGuildInfoToOtherState)
            {
                if (needRefreshUI && m_guildChangedInRunning)
                {
                    m_guildChangedInRunning = false;
                    EnablePipelineStateMask(PipeLineStateMaskType.GuildChange);
                    StartUpdatePipeLine();
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Every red point requires own-guild mode and then its own check from the player's red
        /// point block.
        /// </summary>
        private void UpdateViewForAllRedPoints()
        {
            bool visible = m_isSelfGuild && !m_showGuildInfoToOtherState && PlayerCtx.GetLBRedPoint().IsRedPointVisibleForGuildApplication();
            m_mainCtrl.SetApplyRedPoint(visible);
            bool visible2 = m_isSelfGuild && !m_showGuildInfoToOtherState && PlayerCtx.GetLBRedPoint().IsRedPointVisibleForGuildMessage();
            m_mainCtrl.SetMessageRedPoint(visible2);
            bool visible3 = m_isSelfGuild && !m_showGuildInfoToOtherState && PlayerCtx.GetLBRedPoint().IsRedPointVisibleForGuildShowDownTime();
            m_mainCtrl.SetManagementRedPoint(visible3);
        }

        /// <summary>
        /// Values are mask ids for the pipeline context: GuildBasicInfoChange redraws basic info,
        /// and GuildChange redraws the whole guild.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            GuildBasicInfoChange = 0,
            GuildChange = 1
        }
    }
}
