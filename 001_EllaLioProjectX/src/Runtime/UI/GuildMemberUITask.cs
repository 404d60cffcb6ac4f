/*
 * Runs a guild member screen as a UI task that hosts four child tasks: member list, job control,
 * staffing log and join applications. Before start or resume it chains server requests for the
 * member list, the staffing log and the application list. OnStart then launches all four children,
 * and each child reports its resource load through a callback that sets a flag; the screen
 * finishes loading only when the base resources and all four flags are ready. m_curSubSysType
 * records the active tab and is shared by pausing, tab switching, back and close, popup placement
 * and the follow-up after expel or job edits. Clicking a member opens a character info popup whose
 * buttons depend on the viewer's guild permissions.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Owns one controller on one layer and coordinates the child tasks, the popup handlers and the
    /// navigation to other tasks.
    /// </summary>
    public class GuildMemberUITask : GuildUITaskBase
    {
        /// <summary>
        /// The only controller of this task, taken from index 0 in InitAllUIControllers.
        /// UpdateMemberCount checks it for null because child task events are hooked in OnStart and
        /// can call it.
        /// </summary>
        private GuildMemberUIController m_memberUICtrl;
        /// <summary>
        /// Active tab. Its default is MemberList, the first enum value, and UpdateDataCache sets it
        /// back to MemberList on init and resume pipelines.
        /// </summary>
        private SubSysType m_curSubSysType;

        /// <summary>
        /// Child tasks returned by StartTask in OnStart. This task pauses, stops and routes events
        /// to them.
        /// </summary>
        private GuildMemberListUITask m_memberListTask;
        private GuildMemberStaffingLogUITask m_staffingLogTask;
        private GuildMemberApplyForListUITask m_applyForTask;
        private GuildMemberJobCtrlUITask m_jobCtrlTask;
        /// <summary>
        /// Load flags, one per child task. Each is set by its own callback and read together in
        /// IsLoadAllResCompleted.
        /// </summary>
        private bool m_isMemberListResLoadComplete;
        private bool m_isStaffingLogResLoadComplete;
        private bool m_isApplyForListLoadComplete;
        private bool m_isJobCtrlLoadComplete;
        /// <summary>
        /// Read from the intent. OnBackPreTask uses it to choose ReturnUITaskWithPrepare over
        /// ReturnUITask.
        /// </summary>
        private bool m_isReturnPretaskWithPrepare;
        /// <summary>
        /// Read from the intent and handed on when the self character info task is opened.
        /// </summary>
        private IUIBackgroundManager m_backgroundManager;

        /// <summary>
        /// Single layer loaded from the prefab path. Its layer name must equal m_attachLayerName in
        /// the controller descriptor so the controller can attach.
        /// </summary>
        private UITaskBase.LayerDesc[] layerDescArray = new UITaskBase.LayerDesc[1]
        {
            new UITaskBase.LayerDesc{
                m_layerName = "GuildMemberUILayer",
                m_isUILayer = true,
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/Member/GuildMemberUIPrefab.prefab"
            }
        };

        /// <summary>
        /// Attaches the controller at the layer root ("./"). It is the only entry, which is why
        /// InitAllUIControllers reads index 0.
        /// </summary>
        private UITaskBase.UIControllerDesc[] uiCtrlDescArray = new UITaskBase.UIControllerDesc[1]
        {
            new UITaskBase.UIControllerDesc {
                m_attachLayerName = "GuildMemberUILayer",
                m_attachPath = "./",
                m_ctrlName = "GuildMemberUIController",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildMemberUIController")
            }
        };
        /// <summary>
        /// Mode names passed to RegisterModesDefine. ModeMemberList holds the string value
        /// "MemberDetail".
        /// </summary>
        public const string ModeMemberList = "MemberDetail";
        public const string ModeJobCtrl = "JobCtrl";
        public const string ModeApplyList = "ApplyList";
        public const string ModeStaffingLog = "StaffingLog";
        public const string TaskName = "GuildMemberUITask";
        /// <summary>
        /// Intent parameter keys read in InitDataFromIntent. The background manager key is also
        /// reused as a parameter name on the intent for the character info task.
        /// </summary>
        public const string ParamKeyReturnPreTaskWithPrepare = "ReturnPreTaskWithPrepare";
        public const string ParamKeyBackgroundManager = "BackgroundManager";

        public enum PipeLineMaskType
        {
            ChangeToggleType
        }

        /// <summary>
        /// One value per child task. MemberList is the default value and the tab selected on init
        /// and resume.
        /// </summary>
        public enum SubSysType
        {
            MemberList,
            JobCtrl,
            StaffingLog,
            ApplyFor
        }

        public GuildMemberUITask(string name) : base(name)
        {
        }

        /// <summary>
        /// Resets the guild sort settings and reads the intent before the children start. Each
        /// child is started with its own load callback. Both the member list and the application
        /// list report member count changes here, and both the member list and job control send
        /// member clicks to the popup handler. Blur on the 3D layer is turned on only when the
        /// character is not in space; OnPause and OnStop turn it off under the same condition.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ResetMembersSort();
            InitDataFromIntent(intent as UIIntentCustom);
            m_memberListTask = GuildMemberListUITask.StartTask(OnMemberListResLoadComplete);
            m_memberListTask.EventUpdateMemberCount += UpdateMemberCount;
            m_memberListTask.EventOnMemberClick += OnMemberListItemClick;
            m_jobCtrlTask = GuildMemberJobCtrlUITask.StartTask(OnJobCtrlResLoadComplete);
            m_jobCtrlTask.EventOnMemberClick += OnMemberListItemClick;
            m_staffingLogTask = GuildMemberStaffingLogUITask.StartTask(OnStaffingLogesLoadComplete);
            m_applyForTask = GuildMemberApplyForListUITask.StartTask(OnApplyForResLoadComplete);
            m_applyForTask.EventUpdateMemberCount += UpdateMemberCount;
            if (!playerCtx.GetLBCharacter().IsInSpace())
                SceneManager.Instance.Enable3DLayerBlur(true);

            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// Runs the base layer setup and then lets each child task complete its own post-load step,
        /// so all four children continue in the same pass.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
            m_memberListTask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
            m_jobCtrlTask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
            m_applyForTask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
            m_staffingLogTask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
        }

        /// <summary>
        /// ResetMembersSort runs before UpdateDataCache can reset the tab, so it uses the tab that
        /// was active when the task paused. For example, a task paused on JobCtrl resumes with
        /// job-ordered sort settings.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            ResetMembersSort();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            InitDataFromIntent(intent as UIIntentCustom);
            // Pushes the main layer only when it is not already in the stack, which avoids pushing
            // it twice.
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
                SceneManager.Instance.PushLayer(this.MainLayer);
            // Refreshes the pipeline context whose m_isTaskResume and m_isInitPipeLine flags
            // UpdateView and UpdateDataCache check.
            m_currPipeLineCtx = GetPipeLineCtx();
            if (!playerCtx.GetLBCharacter().IsInSpace())
                SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Stops all four children, not just the active one. The null check on the player context
        /// protects only the blur step; UnregisterEvent runs before the base stop and uses
        /// m_memberUICtrl.
        /// </summary>
        protected override void OnStop()
        {
            m_memberListTask.Stop();
            m_jobCtrlTask.Stop();
            m_staffingLogTask.Stop();
            m_applyForTask.Stop();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
                if (!playerCtx.GetLBCharacter().IsInSpace())
                    SceneManager.Instance.Enable3DLayerBlur(false);
            UnregisterEvent();
            base.OnStop();
        }

        /// <summary>
        /// Pauses only the child task of the active tab, then turns off the blur under the same
        /// in-space condition used when it was turned on.
        /// </summary>
        protected override void OnPause()
        {
            switch (m_curSubSysType)
            {
                case SubSysType.MemberList:
                    m_memberListTask.Pause();
                    break;
                case SubSysType.JobCtrl:
                    m_jobCtrlTask.Pause();
                    break;
                case SubSysType.StaffingLog:
                    m_staffingLogTask.Pause();
                    break;
                case SubSysType.ApplyFor:
                    m_applyForTask.Pause();
                    break;
            }
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (!playerCtx.GetLBCharacter().IsInSpace())
                SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnPause();
        }

        /// <summary>
        /// Registers the modes with the base before the manager starts the task, listing the other
        /// three mode names under ModeMemberList.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            this.RegisterModesDefine(ModeMemberList, new string[] { ModeApplyList, ModeStaffingLog, ModeJobCtrl });
        }

        /// <summary>
        /// On init and resume, plays the controller's process and then, in its completion callback,
        /// re-enters the current tab. UpdateDataCache sets that tab to MemberList on the same
        /// pipelines. Red points and member counts refresh on every view update.
        /// </summary>
        protected override void UpdateView()
        {
            if (m_currPipeLineCtx.m_isTaskResume || m_currPipeLineCtx.m_isInitPipeLine)
            {
                // Parallel-mode process for the whole controller. ChangeTab waits for it to
                // finish.
                UIProcess process = m_memberUICtrl.GetUIProcess(string.Empty, UIProcess.ProcessExecMode.Parallel, true, false, true);
                this.PlayUIProcess(process, true, delegate (UIProcess p, bool ret)
                {
                    // When the type equals the current tab, ChangeTab pauses that child and starts
                    // it again, then syncs the toggles.
                    this.ChangeTab(m_curSubSysType);
                }, false);
            }
            this.UpdateViewForAllRedPoints();
            this.UpdateMemberCount();
        }

        /// <summary>
        /// RegisterEvent must run after m_memberUICtrl is assigned because it binds buttons through
        /// that controller.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            m_memberUICtrl = m_uiCtrlArray[0] as GuildMemberUIController;
            RegisterEvent();
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// On pipelines other than init or resume the active tab is kept, so refreshes inside the
        /// screen do not jump back to the member list.
        /// </summary>
        protected override void UpdateDataCache()
        {
            base.UpdateDataCache();
            if ((m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume))
                m_curSubSysType = SubSysType.MemberList;
        }

        /// <summary>
        /// The requests run one after another: member list, then staffing log, then applications. A
        /// failed member list request reports false and skips the other two. The results of the
        /// later two are ignored, so the callback receives true even if both fail. onPrepareEnd is
        /// also passed to the base call.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            base.PrepareForStartOrResume(intent, onPrepareEnd);
            GuildMemberListUITask.RequestMemberListInfo(delegate (bool memberListRet)
            {
                if (memberListRet)
                    GuildMemberStaffingLogUITask.RequstLogInfo(delegate (bool staffingLogRet)
                    {
                        GuildMemberApplyForListUITask.RequestApplyForList(false, delegate (bool applyForRet)
                        {
                            if (onPrepareEnd != null)
                                onPrepareEnd(true);
                        });
                    });
                else if (onPrepareEnd != null)
                    onPrepareEnd(false);
            });
        }

        /// <summary>
        /// Each load callback calls this, so the callback that completes the set triggers
        /// OnLoadAllResCompleted. If the base part is not yet complete, no callback triggers it.
        /// </summary>
        protected override bool IsLoadAllResCompleted()
        {
            bool isAllLoadComplete = base.IsLoadAllResCompleted() && m_isMemberListResLoadComplete
                && m_isStaffingLogResLoadComplete && m_isApplyForListLoadComplete && m_isJobCtrlLoadComplete;
            return isAllLoadComplete;
        }

        /// <summary>
        /// Public entry for switching tabs. It does nothing if the requested tab is already active.
        /// </summary>
        public void OnMemberToggleChange(SubSysType type)
        {
            if (m_curSubSysType != type)
                ChangeTab(type);
        }

        /// <summary>
        /// A null intent, which includes any intent that is not a UIIntentCustom, leaves both
        /// fields at their previous values.
        /// </summary>
        private void InitDataFromIntent(UIIntentCustom intent)
        {
            if (intent != null)
            {
                m_isReturnPretaskWithPrepare = intent.GetStructParam<bool>(ParamKeyReturnPreTaskWithPrepare);
                m_backgroundManager = intent.GetClassParam<IUIBackgroundManager>(ParamKeyBackgroundManager);
            }
        }

        /// <summary>
        /// Counts from the guild logic block's cached member list, not from a child task. For
        /// example, 5 members with 2 online gives UpdateMemberCount(5, 2).
        /// </summary>
        public void UpdateMemberCount()
        {
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient guildClient = playerCtx.GetLBGuild();
            GuildMemberListInfo memberListInfo = guildClient.GetMemberListInfo();
            List<GuildMemberInfo> memberList = memberListInfo.m_members;
            int onlineMemberCount = memberList.FindAll(p => p.m_runtimeInfo.m_isOnline).Count;
            if (m_memberUICtrl != null)
                m_memberUICtrl.UpdateMemberCount(memberList.Count, onlineMemberCount);
        }

        /// <summary>
        /// All four load callbacks follow the same pattern: set the callback's own flag, then test
        /// the combined condition.
        /// </summary>
        protected void OnMemberListResLoadComplete()
        {
            m_isMemberListResLoadComplete = true;
            if (IsLoadAllResCompleted())
                OnLoadAllResCompleted();
        }

        protected void OnStaffingLogesLoadComplete()
        {
            m_isStaffingLogResLoadComplete = true;
            if (IsLoadAllResCompleted())
                OnLoadAllResCompleted();
        }

        protected void OnApplyForResLoadComplete()
        {
            m_isApplyForListLoadComplete = true;
            if (IsLoadAllResCompleted())
                OnLoadAllResCompleted();
        }

        protected void OnJobCtrlResLoadComplete()
        {
            m_isJobCtrlLoadComplete = true;
            if (IsLoadAllResCompleted())
                OnLoadAllResCompleted();
        }

        /// <summary>
        /// True if the player holds any of six appointment or leader-transfer permissions. The
        /// result sets the EditJob button state and guards the EditJob click.
        /// </summary>
        public static bool HasAppointPermission()
        {
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient guildClient = playerCtx.GetLBGuild();
            return guildClient.CheckGuildPermission(ConfigData.GuildPermission.GuildPermission_AppointDiplomatOfficer)
                   || guildClient.CheckGuildPermission(ConfigData.GuildPermission.GuildPermission_AppointFleetOfficer)
                   || guildClient.CheckGuildPermission(ConfigData.GuildPermission.GuildPermission_AppointHROfficer)
                   || guildClient.CheckGuildPermission(ConfigData.GuildPermission.GuildPermission_AppointManager)
                   || guildClient.CheckGuildPermission(ConfigData.GuildPermission.GuildPermission_AppointSupportOfficer)
                   || guildClient.CheckGuildPermission(ConfigData.GuildPermission.GuildPermission_TransferGuildLeader);
        }

        /// <summary>
        /// Applies m_curSubSysType to the toggle visuals. It is also called when a toggle click is
        /// refused, so the toggles show the tab that is still active.
        /// </summary>
        private void UpdateMemberFuncToogleState()
        {
            m_memberUICtrl.UpdateToggeState(m_curSubSysType);
        }

        /// <summary>
        /// The old child must be paused before m_curSubSysType is overwritten, because the first
        /// switch reads the old value. For example, going from MemberList to JobCtrl pauses
        /// m_memberListTask and then starts the job control task again through its static
        /// StartTask. No load callback is passed here, unlike in OnStart.
        /// </summary>
        private void ChangeTab(SubSysType type)
        {
            switch (m_curSubSysType)
            {
                case SubSysType.MemberList:
                    m_memberListTask.Pause();
                    break;
                case SubSysType.JobCtrl:
                    m_jobCtrlTask.Pause();
                    break;
                case SubSysType.StaffingLog:
                    m_staffingLogTask.Pause();
                    break;
                case SubSysType.ApplyFor:
                    m_applyForTask.Pause();
                    break;
            }

            m_curSubSysType = type;
            switch (m_curSubSysType)
            {
                case SubSysType.MemberList:
                    // The cast selects the StartTask overload that takes an Action<bool> and
                    // passes no completion callback.
                    GuildMemberListUITask.StartTask((Action<bool>)null);
                    break;
                case SubSysType.JobCtrl:
                    GuildMemberJobCtrlUITask.StartTask((Action<bool>)null);
                    break;
                case SubSysType.StaffingLog:
                    GuildMemberStaffingLogUITask.StartTask((Action<bool>)null);
                    break;
                case SubSysType.ApplyFor:
                    GuildMemberApplyForListUITask.StartTask((Action<bool>)null);
                    break;
            }
            UpdateMemberFuncToogleState();
        }

        /// <summary>
        /// Pauses each child task that exists and skips any field that is still null.
        /// </summary>
        private void PauseAllSubPanel()
        {
            if (m_memberListTask != null)
                m_memberListTask.Pause();
            if (m_jobCtrlTask != null)
                m_jobCtrlTask.Pause();
            if (m_staffingLogTask != null)
                m_staffingLogTask.Pause();
            if (m_applyForTask != null)
                m_applyForTask.Pause();
        }

        /// <summary>
        /// Sets the guild logic block's shared sort state, which the child lists read. The first
        /// active index goes back to 0 and the player's own entry is placed first. JobCtrl uses job
        /// ordering with Leader as the main job and a Down arrow; every other tab sorts the member
        /// list by last-online time with a Down arrow.
        /// </summary>
        private void ResetMembersSort()
        {
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient logicGuild = playerCtx.GetLBGuild();
            logicGuild.GuildMemberFirstActiveIndex = 0;
            if (m_curSubSysType == SubSysType.JobCtrl)
            {
                logicGuild.SortByMemberList = false;
                logicGuild.SelfAtMemberListFirst = true;
                logicGuild.JobCtrlMainJobType = ConfigData.GuildJobType.GuildJobType_Leader;
                logicGuild.JobCtrlMainArrowState = LogicBlockGuildClient.MemberTitleArrowState.Down;
            }
            else
            {
                logicGuild.SortByMemberList = true;
                logicGuild.SelfAtMemberListFirst = true;
                logicGuild.MemberListMainArrowState = LogicBlockGuildClient.MemberTitleArrowState.Down;
                logicGuild.MemberListMainTitleType = LogicBlockGuildClient.MemberTitleType.LastOnLine;
            }
        }

        /// <summary>
        /// The red point on the application toggle comes from the red-point logic block, not from
        /// the application list task.
        /// </summary>
        private void UpdateViewForAllRedPoints()
        {
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockRedPointClient redPointlogic = playerCtx.GetLBRedPoint();
            bool hasApplicationRedPoint = redPointlogic.IsRedPointVisibleForGuildApplication();
            m_memberUICtrl.SetApplyRedPoint(hasApplicationRedPoint);
        }

        /// <summary>
        /// Copies the clicked member into a minimal player record, builds the button states and
        /// places the popup beside the item. The diplomacy side mirrors the panel side: Left maps
        /// to Left and anything else maps to Right.
        /// </summary>
        private void OnMemberListItemClick(UIControllerBase ctrl, GuildMemberInfo memberInfo)
        {
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient guildClient = playerCtx.GetLBGuild();
            GuildMemberInfo selfInfo = guildClient.GetSelfGuild().GetMemberInfo(playerCtx.m_gameUserId);
            ProPlayerSimplestInfo playerInfo = new ProPlayerSimplestInfo();
            playerInfo.PlayerGameUserId = memberInfo.m_basicInfo.m_gameUserId;
            playerInfo.Name = memberInfo.m_runtimeInfo.m_name;
            playerInfo.AvatarId = memberInfo.m_runtimeInfo.m_avatarId;
            playerInfo.Level = memberInfo.m_runtimeInfo.m_level;
            playerInfo.Profession = (int)memberInfo.m_runtimeInfo.m_profession;
            var buttonDic = GetSimpleInfoButtonDic(selfInfo, memberInfo);
            var itemPos = ctrl.transform.position;
            // The item's world z is used so the touch position is computed at the item's depth
            // relative to the main layer.
            var touchPos = CommonUIUtil.CalculateTouchPos(itemPos.z, this.MainLayer);
            var postionType = CalSimpleInfoPanelOrientation(ctrl.transform, touchPos);
            var diplomancyPostion = postionType == CharacterSimpleInfoUITask.PostionType.Left ? CharacterSimpleInfoUITask.DiplomacyPostionType.Left : CharacterSimpleInfoUITask.DiplomacyPostionType.Right;
            var task = CharacterSimpleInfoUITask.ShowCharacterSimpleInfoPanel(
                "StartByChatPanel",
                playerInfo,
                touchPos,
                Vector2.zero,
                0f,
                postionType,
                diplomancyPostion,
                this.CurrentIntent,
                buttonDic,
                false
            );
            // Removing the handlers before adding them means that if the same popup task instance
            // is returned again, each handler stays subscribed only once.
            UnregisterCharacterSimpleInfoEvent(task);
            RegisterCharacterSimpleInfoEvent(task);
        }

        /// <summary>
        /// For another member, expel is Normal only with the RemoveMember permission and Forbid
        /// otherwise, relation is hidden, and friend, detail, mail, message and team are Normal.
        /// For the player's own entry only detail is Normal, relation is hidden and the rest are
        /// Forbid. EditJob depends on HasAppointPermission in both cases.
        /// </summary>
        private Dictionary<CharacterSimpleInfoUITask.ButtonType, CharacterSimpleInfoUITask.ButtonState> GetSimpleInfoButtonDic(GuildMemberInfo selfInfo, GuildMemberInfo memberInfo)
        {
            // Keys are compared with ButtonTypeTypeComparer.
            var buttonDic = new Dictionary<CharacterSimpleInfoUITask.ButtonType, CharacterSimpleInfoUITask.ButtonState>(new CharacterSimpleInfoUITask.ButtonTypeTypeComparer());
            if (selfInfo.m_basicInfo.m_gameUserId != memberInfo.m_basicInfo.m_gameUserId)
            {
                var state = CharacterSimpleInfoUITask.ButtonState.Forbid;
                if (GuildMemberBase.HasPermission(selfInfo.m_basicInfo.m_jobs, ConfigData.GuildPermission.GuildPermission_RemoveMember))
                {
                    state = CharacterSimpleInfoUITask.ButtonState.Normal;
                }
                // Add cannot hit an existing key here because the dictionary is new and these are
                // the first two keys written.
                buttonDic.Add(CharacterSimpleInfoUITask.ButtonType.ExperlGuild, state);
                buttonDic.Add(CharacterSimpleInfoUITask.ButtonType.Relation, CharacterSimpleInfoUITask.ButtonState.Hide);
                buttonDic[CharacterSimpleInfoUITask.ButtonType.AddFriend] = CharacterSimpleInfoUITask.ButtonState.Normal;
                buttonDic[CharacterSimpleInfoUITask.ButtonType.WatchDetail] = CharacterSimpleInfoUITask.ButtonState.Normal;
                buttonDic[CharacterSimpleInfoUITask.ButtonType.SendMail] = CharacterSimpleInfoUITask.ButtonState.Normal;
                buttonDic[CharacterSimpleInfoUITask.ButtonType.SendMsg] = CharacterSimpleInfoUITask.ButtonState.Normal;
                buttonDic[CharacterSimpleInfoUITask.ButtonType.FormTeam] = CharacterSimpleInfoUITask.ButtonState.Normal;
            }
            else
            {
                buttonDic[CharacterSimpleInfoUITask.ButtonType.AddFriend] = CharacterSimpleInfoUITask.ButtonState.Forbid;
                buttonDic[CharacterSimpleInfoUITask.ButtonType.WatchDetail] = CharacterSimpleInfoUITask.ButtonState.Normal;
                buttonDic[CharacterSimpleInfoUITask.ButtonType.SendMail] = CharacterSimpleInfoUITask.ButtonState.Forbid;
                buttonDic[CharacterSimpleInfoUITask.ButtonType.SendMsg] = CharacterSimpleInfoUITask.ButtonState.Forbid;
                buttonDic[CharacterSimpleInfoUITask.ButtonType.ExperlGuild] = CharacterSimpleInfoUITask.ButtonState.Forbid;
                buttonDic[CharacterSimpleInfoUITask.ButtonType.Relation] = CharacterSimpleInfoUITask.ButtonState.Hide;
                buttonDic[CharacterSimpleInfoUITask.ButtonType.FormTeam] = CharacterSimpleInfoUITask.ButtonState.Forbid;
            }
            var isAppoint = HasAppointPermission();
            var state1 = isAppoint ? CharacterSimpleInfoUITask.ButtonState.Normal : CharacterSimpleInfoUITask.ButtonState.Forbid;
            buttonDic[CharacterSimpleInfoUITask.ButtonType.EditJob] = state1;

            return buttonDic;
        }

        /// <summary>
        /// Job control always opens the panel on the right. Otherwise the panel goes Left when the
        /// touch x plus half the item width passes the item's right edge. For example, with an item
        /// spanning x 0 to 10: a touch at 6 gives 11, so Left; a touch at 4 gives 9, so Right.
        /// </summary>
        private CharacterSimpleInfoUITask.PostionType CalSimpleInfoPanelOrientation(Transform memberItemTrs, Vector3 touchPos)
        {
            if (m_curSubSysType == SubSysType.JobCtrl)
                return CharacterSimpleInfoUITask.PostionType.Right;
            Vector3[] corners = new Vector3[4];
            RectTransform rectTrs = memberItemTrs as RectTransform;
            // GetWorldCorners fills bottom-left, top-left, top-right and bottom-right, so
            // corners[0] and corners[2] are opposite corners.
            rectTrs.GetWorldCorners(corners);
            Vector2 size = new Vector2(Mathf.Abs(corners[2].x - corners[0].x), Mathf.Abs(corners[2].y - corners[0].y));
            float panelPosX = touchPos.x + size.x / 2;
            if (panelPosX > corners[2].x && panelPosX > corners[0].x)
                return CharacterSimpleInfoUITask.PostionType.Left;
            else
                return CharacterSimpleInfoUITask.PostionType.Right;
        }

        /// <summary>
        /// Both methods skip a null task. They add or remove the same five handlers, so the two
        /// must stay in step.
        /// </summary>
        private void RegisterCharacterSimpleInfoEvent(CharacterSimpleInfoUITask task)
        {
            if (task != null)
            {
                task.EventOnCharacterDetailButtonClick += CharSimpleTask_CharacterDetailButtonClick;
                task.EventOnSendMailButtonClick += CharSimpleTask_SendMailButtonClick;
                task.EventOnTeamInviteButtonClick += CharSimpleTask_TeamInviteButtonClick;
                task.EventOnExpelGuildButtonClick += CharSimpleTask_ExpelGuildButtonClick;
                task.EventOnEidtJobButtonClick += CharSimpleTask_EditJobButtonClick;
            }
        }

        private void UnregisterCharacterSimpleInfoEvent(CharacterSimpleInfoUITask task)
        {
            if (task != null)
            {
                task.EventOnCharacterDetailButtonClick -= CharSimpleTask_CharacterDetailButtonClick;
                task.EventOnSendMailButtonClick -= CharSimpleTask_SendMailButtonClick;
                task.EventOnTeamInviteButtonClick -= CharSimpleTask_TeamInviteButtonClick;
                task.EventOnExpelGuildButtonClick -= CharSimpleTask_ExpelGuildButtonClick;
                task.EventOnEidtJobButtonClick -= CharSimpleTask_EditJobButtonClick;
            }
        }

        /// <summary>
        /// Ignored while UI input is disabled. Viewing yourself opens character info in self mode
        /// right away. Viewing another player first sends an observe request, and this task pauses
        /// only when the answer arrives with result 0.
        /// </summary>
        private void CharSimpleTask_CharacterDetailButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            if (!IsUIInputEnable)
                return;
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx.m_gameUserId == playerInfo.PlayerGameUserId)
            {
                this.Pause();
                var intent0 = new UIIntentReturnable(this.CurrentIntent, "CharacterInfoUITask", "CharacterUITaskMode_Self");
                intent0.SetParam(ParamKeyBackgroundManager, (object)this.m_backgroundManager);
                UIManager.Instance.StartUITask(intent0, true);
            }
            else
            {
                var task = new CharactorObserveReqNetTas(playerInfo.PlayerGameUserId);
                task.EventOnStop += (Task returnTask) =>
                {
                    var task1 = returnTask as CharactorObserveReqNetTas;
                    if (task1 == null)
                        return;
                    // Network errors end silently. Non-zero result codes are shown as an error
                    // tip.
                    if (task1.IsNetworkError)
                        return;
                    int result = task1.m_ackResult;
                    if (result == 0)
                    {
                        this.Pause();
                        var charInfo = task1.m_charactorObserverAckInfo;
                        var intent = new UIIntentReturnable(this.CurrentIntent, "CharacterInfoUITask", "CharacterUITaskMode_AnotherPlayer");
                        intent.SetParam(CharacterInfoUITask.AnotherPlayerInfoParamName, (object)charInfo);
                        UIManager.Instance.StartUITask(intent, true);
                    }
                    else
                        TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                };
                task.Start();
            }
        }

        /// <summary>
        /// The player's own entry is detected by comparing names. Otherwise this task pauses and
        /// mail opens in private-send mode with the current intent as its return point.
        /// </summary>
        private void CharSimpleTask_SendMailButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            if (!this.IsUIInputEnable)
                return;
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (!(playerCtx.m_playerName == playerInfo.Name))
            {
                this.Pause();
                MailUITask.StartTask(this.m_currIntent, MailUITask.Mode.SendPrivate, playerInfo, null);
            }
        }

        /// <summary>
        /// Same name check as mail. The invite window receives both the name and the game user id
        /// as intent parameters.
        /// </summary>
        private void CharSimpleTask_TeamInviteButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            if (!this.IsUIInputEnable)
                return;
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx.m_playerName == playerInfo.Name)
                return;
            this.Pause();
            var startIntent = new UIIntentReturnable(this.CurrentIntent, "TeamInviteWindowUITask", "TeamInviteWindowUITaskMode_Normal");
            startIntent.SetParam("PlayerName", (object)playerInfo.Name);
            startIntent.SetParam("PlayerGameUserId", (object)playerInfo.PlayerGameUserId);
            UIManager.Instance.StartUITask(startIntent, false);
        }

        /// <summary>
        /// Returns early for the player's own entry or when the player's member info is missing.
        /// With the RemoveMember permission a confirmation box appears and the removal request is
        /// sent only after the player confirms. Without it, error code -1807 is shown as a tip.
        /// </summary>
        private void CharSimpleTask_ExpelGuildButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx.m_playerName == playerInfo.Name)
                return;
            var playerCtx1 = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var guildClient = playerCtx1.GetLBGuild();
            var selfInfo = guildClient.GetSelfGuild().GetMemberInfo(playerCtx1.m_gameUserId);
            if (selfInfo == null)
                return;
            if (GuildMemberBase.HasPermission(selfInfo.m_basicInfo.m_jobs, ConfigData.GuildPermission.GuildPermission_RemoveMember))
            {
                // The string table template is filled by string.Format with the target's name as
                // {0}.
                string strKey = CommonLogicUtil.GetStringKeyInStringTableWithId(ConfigData.StringTableId.StringTableId_ExpelGuild);
                string msg = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(strKey);
                msg = string.Format(msg, playerInfo.Name);
                MsgBoxUITask.ShowMsgBox(msg, true, () =>
                {
                    var task = new GuildMemberRemoveReqNetTask(playerInfo.PlayerGameUserId);
                    task.EventOnStop += (Task task0) =>
                    {
                        var task2 = task0 as GuildMemberRemoveReqNetTask;
                        if (task2 == null)
                            return;
                        if (task2.IsNetworkError)
                            return;
                        if (task2.Result != 0)
                            TipWindowUITask.ShowTipWindowWithErrorCode(task2.Result, true);
                        else
                            switch (m_curSubSysType)
                            {
                                case SubSysType.JobCtrl:
                                    m_jobCtrlTask.ExpelGuildSucess();
                                    break;
                                case SubSysType.MemberList:
                                    m_memberListTask.ExpelGuildSucess();
                                    break;
                            }
                    };
                    task.Start();
                });
            }
            else
                TipWindowUITask.ShowTipWindowWithErrorCode(-1807, true);
        }

        /// <summary>
        /// With appointment permission the target id is stored on the guild logic block before any
        /// tab action. On JobCtrl the child starts editing, on MemberList the screen switches to
        /// JobCtrl, and on the other tabs only the stored id changes. Without permission a
        /// no-permission text tip is shown.
        /// </summary>
        private void CharSimpleTask_EditJobButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            if (HasAppointPermission())
            {
                var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                var guildClient = playerCtx.GetLBGuild();
                guildClient.GuildJobCtrlEditUseId = playerInfo.PlayerGameUserId;
                switch (m_curSubSysType)
                {
                    case SubSysType.JobCtrl:
                        if (HasAppointPermission())
                            m_jobCtrlTask.EditJob();
                        break;
                    case SubSysType.MemberList:
                        ChangeTab(SubSysType.JobCtrl);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                string msg = StringFormatUtil.GetStringInStringTableWithId(ConfigData.StringTableId.StringTableId_NoPermission, new object[0]);
                TipWindowUITask.ShowTipWindow(msg);
            }
        }

        /// <summary>
        /// Handler for the join-application confirm ack. Only result 0 with the audit permission
        /// re-fetches the application list, and the red point refreshes only when that fetch
        /// succeeds.
        /// </summary>
        private void ReRequestApplyList(int res)
        {
            if (res == 0)
            {
                var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                var guildClient = playerCtx.GetLBGuild();
                if (guildClient != null)
                {
                    if (guildClient.CheckGuildPermission(ConfigData.GuildPermission.GuildPermission_JoinApplyAudit))
                    {
                        GuildMemberApplyForListUITask.RequestApplyForList(false, (applyForRet) =>
                        {
                            if (applyForRet)
                            {
                                this.UpdateViewForAllRedPoints();
                            }
                        });
                    }
                }
            }
        }

        /// <summary>
        /// The button names must match the controller's member names. UnregisterEvent clears the
        /// same six names with null and removes the ack handler, so both lists must change
        /// together.
        /// </summary>
        private void RegisterEvent()
        {
            m_memberUICtrl.SetButtonClickListener("m_closeButton", OnCloseButtonClick);
            m_memberUICtrl.SetButtonClickListener("m_backButton", OnBackButtonClick);
            m_memberUICtrl.SetButtonClickListener("m_memberBtn", OnMemberToggleClick);
            m_memberUICtrl.SetButtonClickListener("m_jobBtn", OnJobCtrlToggleClick);
            m_memberUICtrl.SetButtonClickListener("m_applyFoBtn", OnApplyListToggleClick);
            m_memberUICtrl.SetButtonClickListener("m_staffingLogBtn", OnStaffingLogToggleClick);
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildJoinApplyConfirmAck += ReRequestApplyList;
            }
        }

        private void UnregisterEvent()
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildJoinApplyConfirmAck -= ReRequestApplyList;
            }
            m_memberUICtrl.SetButtonClickListener("m_closeButton", null);
            m_memberUICtrl.SetButtonClickListener("m_backButton", null);
            m_memberUICtrl.SetButtonClickListener("m_memberBtn", null);
            m_memberUICtrl.SetButtonClickListener("m_jobBtn", null);
            m_memberUICtrl.SetButtonClickListener("m_applyFoBtn", null);
            m_memberUICtrl.SetButtonClickListener("m_staffingLogBtn", null);
        }

        /// <summary>
        /// Back and close share a two-step exit: the active child runs PlayShowProcess(false, ...)
        /// first, then this task runs its own serial process. Back finishes in OnBackPreTask.
        /// </summary>
        private void OnBackButtonClick(UIControllerBase ctrl)
        {
            switch (m_curSubSysType)
            {
                case SubSysType.MemberList:
                    m_memberListTask.PlayShowProcess(false, OnBackPreTask);
                    break;
                case SubSysType.JobCtrl:
                    m_jobCtrlTask.PlayShowProcess(false, OnBackPreTask);
                    break;
                case SubSysType.StaffingLog:
                    m_staffingLogTask.PlayShowProcess(false, OnBackPreTask);
                    break;
                case SubSysType.ApplyFor:
                    m_applyForTask.PlayShowProcess(false, OnBackPreTask);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The ret value is not checked here, unlike close. The current intent is expected to be a
        /// UIIntentReturnable, whose previous intent becomes the return target. This task pauses
        /// before it returns.
        /// </summary>
        private void OnBackPreTask(bool ret)
        {
            UIProcess process = m_memberUICtrl.GetUIProcess(string.Empty, UIProcess.ProcessExecMode.Serial, false, false, true);
            this.PlayUIProcess(process, true, (p, r) =>
            {
                Pause();
                if (m_isReturnPretaskWithPrepare)
                    UIManager.Instance.ReturnUITaskWithPrepare((m_currIntent as UIIntentReturnable).PrevTaskIntent, (res) => { });
                else
                    UIManager.Instance.ReturnUITask((m_currIntent as UIIntentReturnable).PrevTaskIntent);

            }, false);
        }

        /// <summary>
        /// Same flow as back, but it ends in OnBackToBasicTask and leaves for the basic UI task.
        /// </summary>
        protected void OnCloseButtonClick(UIControllerBase ctrl)
        {
            switch (m_curSubSysType)
            {
                case SubSysType.MemberList:
                    m_memberListTask.PlayShowProcess(false, OnBackToBasicTask);
                    break;
                case SubSysType.JobCtrl:
                    m_jobCtrlTask.PlayShowProcess(false, OnBackToBasicTask);
                    break;
                case SubSysType.StaffingLog:
                    m_staffingLogTask.PlayShowProcess(false, OnBackToBasicTask);
                    break;
                case SubSysType.ApplyFor:
                    m_applyForTask.PlayShowProcess(false, OnBackToBasicTask);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// When the child reports false nothing happens and the screen stays open.
        /// </summary>
        private void OnBackToBasicTask(bool ret)
        {
            if (ret)
            {
                UIProcess process = m_memberUICtrl.GetUIProcess(string.Empty, UIProcess.ProcessExecMode.Serial, false, false, true);
                PlayUIProcess(process, true, (p, r) =>
                {
                    Pause();
                    CommonUITaskHelper.ReturnToBasicUITask(null);
                }, false);
            }
        }

        private void OnMemberToggleClick(UIControllerBase ctrl)
        {
            if (m_curSubSysType != SubSysType.MemberList)
                ChangeTab(SubSysType.MemberList);
        }

        private void OnJobCtrlToggleClick(UIControllerBase ctrl)
        {
            if (m_curSubSysType != SubSysType.JobCtrl)
                ChangeTab(SubSysType.JobCtrl);
        }

        /// <summary>
        /// Entering the application tab requires the audit permission. A refused click re-applies
        /// the current tab to the toggles and shows error code -1807.
        /// </summary>
        private void OnApplyListToggleClick(UIControllerBase ctrl)
        {
            if (m_curSubSysType != SubSysType.ApplyFor)
            {
                ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                LogicBlockGuildClient guildClient = playerCtx.GetLBGuild();
                if (!guildClient.CheckGuildPermission(ConfigData.GuildPermission.GuildPermission_JoinApplyAudit))
                {
                    UpdateMemberFuncToogleState();
                    TipWindowUITask.ShowTipWindowWithErrorCode(-1807, true);
                    return;
                }
                this.ChangeTab(SubSysType.ApplyFor);
            }
        }

        private void OnStaffingLogToggleClick(UIControllerBase ctrl)
        {
            if (m_curSubSysType != SubSysType.StaffingLog)
                ChangeTab(SubSysType.StaffingLog);
        }

        /// <summary>
        /// The base reads these descriptors to load the layer and attach the controller.
        /// </summary>
        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get { return layerDescArray; }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get { return uiCtrlDescArray; }
        }
    }
}
