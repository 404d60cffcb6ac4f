/*
 * Drives the guild screen where members' jobs are viewed and changed, over a single UI controller
 * on a single layer. A data-cache step reads the member list from the player's guild logic block,
 * sorts it, and counts members per job. A view step then hands that data to the controller. Clicks
 * on titles, tabs and job cells, the change-job confirmation, and server notices all restart the
 * update pipeline, most with a PipeLineMaskType bit that decides which cache steps run. The
 * selected job, arrow state, edited member and first visible row live on the logic block, so they
 * survive when this task is paused or stopped. Each job change is sent through one of two nested
 * network tasks whose stop handlers read the ack.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// UI task for the guild job screen. On its first pipeline run it stops short of drawing and
    /// pauses itself; a later resume pushes the layer and plays the show process.
    /// </summary>
    public class GuildMemberJobCtrlUITask : UITaskBase
    {
        /// <summary>
        /// Pairs a job's config row with the number of members who hold that job. Instances are
        /// built once per init pipeline and their counts are rewritten on every data-cache run.
        /// </summary>
        public class JobInfo
        {
            /// <summary>
            /// 工会职位配置表数据
            /// </summary>
            public ConfigDataGuildJobInfo cfgInfo;
            /// <summary>
            /// 拥有该职位的工会成员数量
            /// </summary>
            public int count; 
        }

        /// <summary>
        /// 标签类型
        /// </summary>
        public enum TabType
        {
            /// <summary>
            /// The job-cell click handler ignores the tab, and changing tabs only redraws the
            /// controller without running the pipeline.
            /// </summary>
            Member,
            Jurisdiction
        }
        /// <summary>
        /// The three values are -1, 0 and 1, so negating an up or down value gives the other one.
        /// </summary>
        public enum JobArrowState
        {
            Down = -1,
            Hide,
            Up
        }

        /// <summary>
        /// These values are passed to AddUpdateMask and IsNeedUpdate on the pipeline context.
        /// RemoveMember, Sort and JobChange are raised in this class.
        /// </summary>
        public enum PipeLineMaskType
        {
            RemoveMember = 0,
            Sort = 1,
            ComeFromList = 2,
            JobChange = 3,
        }

        /// <summary>
        /// Raised with the clicked name item and the member at that item's index in m_members.
        /// </summary>
        public event Action<UIControllerBase, GuildMemberInfo> EventOnMemberClick;

        public GuildMemberJobCtrlUITask(string name)
            : base(name)
        {
            m_members = new List<GuildMemberInfo>();
            m_jobInfos = new List<JobInfo>();
            m_resetHorizontalScroll = true;
            m_isMemberVersionChanged = true;
            // Starting from UInt32.MaxValue makes the first data-cache run see a version different
            // from any lower server version, so the member icons are loaded on that run.
            m_memberInfoVersion = UInt32.MaxValue;
        }

        /// <summary>
        /// Forwards a pipeline-end callback; the as-cast returns null if the started task is not of
        /// this type.
        /// </summary>
        public static GuildMemberJobCtrlUITask StartTask(Action<bool> onPipelineEnd = null)
        {
            UIIntent intent = new UIIntent(TaskName);
            return UIManager.Instance.StartUITask(intent, true, false, null, onPipelineEnd) as GuildMemberJobCtrlUITask;
        }

        /// <summary>
        /// Forwards a resource-load callback instead of a pipeline-end callback; the as-cast gives
        /// null the same way.
        /// </summary>
        public static GuildMemberJobCtrlUITask StartTask(Action onLoadResComplete)
        {
            UIIntent intent = new UIIntent(TaskName);
            return
                UIManager.Instance.StartUITask(intent, false, false, onLoadResComplete) as
                    GuildMemberJobCtrlUITask;
        }

        /// <summary>
        /// Plays the controller's show or hide process and passes that process's result to onEnd,
        /// if a callback was given.
        /// </summary>
        public void PlayShowProcess(bool show, Action<bool> onEnd = null)
        {
            UIProcess process = m_jobCtrl.GetProcess(show, false);
            PlayUIProcess(process, true, (UIProcess p, bool ret) =>
            {
                if (onEnd != null)
                {
                    onEnd(ret);
                }
            });
        }

        public void ExpelGuildSucess()
        {
            // Keeps the fetched context as the current one before adding the RemoveMember bit,
            // then reruns the pipeline so the list is rebuilt without the expelled member.
            m_currPipeLineCtx = GetPipeLineCtx();
            m_currPipeLineCtx.AddUpdateMask((uint)PipeLineMaskType.RemoveMember);
            StartUpdatePipeLine(m_currIntent, false, false, true);
        }

        /// <summary>
        /// Saves the first visible row on the logic block and redraws with the cached data, without
        /// running the pipeline and without resetting the horizontal scroll.
        /// </summary>
        public void EditJob()
        {
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient logicGuild = pc.GetLBGuild();
            logicGuild.GuildMemberFirstActiveIndex = GetFirstItemIndex();
            m_jobCtrl.UpdateView(m_members, m_jobInfos, m_curTab, EditPlayerUserId, MainJobType, MainArrowState, m_dynamicResCacheDict, false);
        }

        public int GetFirstItemIndex()
        {
            return m_jobCtrl.GetFirstItemIndex();
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Subscribes to job-update notices before the base start runs the first pipeline.
            RegisterPlayerEvent();
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            RegisterPlayerEvent();
            // A resumed task whose layer was taken off the stack pushes the layer back before the
            // base resume updates the view.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Takes the first built controller as the job controller, matching the single
            // UIControllerDesc in ctrl.
            m_jobCtrl = m_uiCtrlArray[0] as GuildMemberJobCtrlUIController;
            m_jobCtrl.EventOnMemberNameItemClick += OnMemberListItemClick;
            m_jobCtrl.EventOnTitleItemClick += OnTitleItemClick;
            m_jobCtrl.EventOnTabBtnClick += OnTabModeChange;
            m_jobCtrl.EventOnEditJobUnitClick += OnMemberJobEdit;
            // The confirm handler on the change-job hint is added here, but OnStop removes only
            // the four handlers above.
            m_jobCtrl.m_changeJobHintCtrl.EventOnConfirmClick += OnConfirmChangeJob;
        }

        protected override void OnPause()
        {
            // Stores the first visible row so the list can reopen at the same place, and clears
            // the edited member so no row stays in edit mode.
            GuildMemberFirstActiveIndex = m_jobCtrl.GetFirstItemIndex();
            EditPlayerUserId = string.Empty;
            // Unsubscribing while paused means job-update notices no longer restart this task's
            // pipeline until OnResume subscribes again.
            UnregisterPlayerEvent();
            base.OnPause();
        }

        protected override void OnStop()
        {
            EditPlayerUserId = string.Empty;
            m_jobCtrl.EventOnMemberNameItemClick -= OnMemberListItemClick;
            m_jobCtrl.EventOnTitleItemClick -= OnTitleItemClick;
            m_jobCtrl.EventOnTabBtnClick -= OnTabModeChange;
            m_jobCtrl.EventOnEditJobUnitClick -= OnMemberJobEdit;
            UnregisterPlayerEvent();
            base.OnStop();
        }

        protected override void UpdateView()
        {
            // On the init pipeline nothing is drawn; the flag makes PostUpdateView pause the task,
            // and drawing happens on the later resume run.
            m_pauseTaskOnPostUpdateView = m_currPipeLineCtx.m_isInitPipeLine;
            if (m_pauseTaskOnPostUpdateView)
            {
                return;
            }
            var pipeLineCtx = GetPipeLineCtx();
            m_jobCtrl.UpdateView(m_members, m_jobInfos, m_curTab, EditPlayerUserId, MainJobType, MainArrowState, m_dynamicResCacheDict, m_resetHorizontalScroll);
            // The scroll reset is used once; UpdateDataCache sets it again only on an init or
            // resume run.
            m_resetHorizontalScroll = false;

            // The show process plays on init and resume runs, not on reruns caused by clicks or
            // acks.
            if (pipeLineCtx.m_isInitPipeLine || pipeLineCtx.m_isTaskResume)
            {
                PlayShowProcess(true);
            }
        }

        protected override void PostUpdateView()
        {
            // Pauses instead of finishing through the base post-update whenever UpdateView skipped
            // drawing on the init run.
            if (m_pauseTaskOnPostUpdateView)
            {
                Pause();
            }
            else
            {
                base.PostUpdateView();
            }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // Dynamic resources are loaded when the member-list version read in UpdateDataCache
            // has changed, and on the first run.
            return m_isMemberVersionChanged;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            // The list from the base call is discarded; a new list is built from the current
            // members' square avatar icons plus the NPC profession and guild job icon paths.
            base.CollectAllDynamicResForLoad();
            var result = new List<string>();
            foreach (GuildMemberInfo memberInfo in m_members)
            {
                // Members without runtime info get no icon entry.
                if (memberInfo.m_runtimeInfo != null)
                {
                    string icon = CharacterUIHelper.GetSquareIconFromAvatarId(memberInfo.m_runtimeInfo.m_avatarId);
                    result.Add(icon);
                }
            }
            NpcUIHelper.GetAllNpcProfessionIconResPath(result);
            GuildUIHelper.GetGuildJobResPath(result);
            return result;
        }

        protected override bool IsNeedUpdateDataCache()
        {
            var pipeLineCtx = GetPipeLineCtx();
            // A job change also runs UpdateDataCache, so the member list and the counts per job
            // are recomputed.
            if (pipeLineCtx.IsNeedUpdate((uint)PipeLineMaskType.JobChange))
            {
                return true;
            }
            // Every other case also returns true, so UpdateDataCache runs on each pipeline run
            // whatever the mask.
            return true;
        }

        protected override void UpdateDataCache()
        {
            base.UpdateDataCache();
            var pipeLineCtx = GetPipeLineCtx();
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient logicGuild = pc.GetLBGuild();

            // Both init and resume runs reset the horizontal scroll for the next draw.
            if (pipeLineCtx.m_isInitPipeLine || pipeLineCtx.m_isTaskResume)
            {
                m_resetHorizontalScroll = true;
            }

            if (pipeLineCtx.m_isInitPipeLine)
            {
                // The job list is rebuilt from the config table only on init, with one JobInfo per
                // config row; later runs keep these objects and refresh only their counts.
                m_jobInfos.Clear();
                Dictionary<int, ConfigDataGuildJobInfo> configData = ConfigDataLoader.GetAllConfigDataGuildJobInfo();
                foreach (var data in configData)
                {
                    var job = new JobInfo();
                    job.cfgInfo = data.Value;
                    m_jobInfos.Add(job);
                }
            }

            if (pipeLineCtx.m_isInitPipeLine)
            {
                // Init always selects the leader column with the arrow pointing down, replacing
                // whatever the logic block held.
                MainArrowState = LogicBlockGuildClient.MemberTitleArrowState.Down;
                MainJobType = GuildJobType.GuildJobType_Leader;
            }

            // A title click (Sort bit) clears these two logic-block flags before SortMemberList
            // runs; other runs leave them as they were before sorting.
            if (pipeLineCtx.IsNeedUpdate((uint)PipeLineMaskType.Sort))
            {
                logicGuild.SortByMemberList = false;
                logicGuild.SelfAtMemberListFirst = false;
            }

            //排序
            logicGuild.SortMemberList();

            // The member list is copied into m_members after sorting, so indexes reported by the
            // controller's items match this sorted order.
            GuildMemberListInfo memberListInfo = logicGuild.GetMemberListInfo();
            m_members.Clear();
            m_members.AddRange(memberListInfo.m_members);

            // The job ID from config is cast to GuildJobType; a member with several jobs is
            // counted under each of them.
            foreach (var job in m_jobInfos)
            {
                job.count = FindMemberCountForJob((GuildJobType)job.cfgInfo.ID);
            }

            //检查成员信息版本号
            if (memberListInfo.m_basicVersion != m_memberInfoVersion)
            {
                // A changed basic version marks the member data as changed so IsNeedLoadDynamicRes
                // loads icons for new avatars.
                m_memberInfoVersion = memberListInfo.m_basicVersion;
                m_isMemberVersionChanged = true;
            }
        }

        private void RegisterPlayerEvent()
        {
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Registered on start and on resume, and removed on pause and on stop, so the handler
            // is added once while the task is active.
            pc.EventOnGuildJobUpdateNtf += OnGuildMemberJobUpdateNtf;
        }

        private void UnregisterPlayerEvent()
        {
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            pc.EventOnGuildJobUpdateNtf -= OnGuildMemberJobUpdateNtf;
        }

        private void OnTitleItemClick(UIControllerBase ctrl)
        {
            var titleCtrl = ctrl as GuildJobCtrlTitleItemController;
            GuildJobType jobType = titleCtrl.GetJobType();
            //重复点击已经选择的标题
            if (MainJobType == jobType)
            {
                // Clicking the selected title again negates the arrow's integer value, for example
                // -1 becomes 1 and 1 becomes -1.
                MainArrowState = (LogicBlockGuildClient.MemberTitleArrowState)((int)MainArrowState * (-1));
            }
            else
            {
                // A different title becomes selected and always starts with the arrow up.
                MainJobType = jobType;
                MainArrowState = LogicBlockGuildClient.MemberTitleArrowState.Up;
            }

            var pipeLineCtx = GetPipeLineCtx();
            // The Sort bit makes UpdateDataCache clear the logic-block sort flags before resorting
            // with the new job and arrow.
            pipeLineCtx.AddUpdateMask((uint)PipeLineMaskType.Sort);
            StartUpdatePipeLine(m_currIntent, false, false, true);
        }

        private int FindMemberCountForJob(GuildJobType job)
        {
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient logicGuild = pc.GetLBGuild();
            // Reads the logic block's member list directly, not m_members; each call walks every
            // member, so one data-cache run checks members times jobs entries.
            GuildMemberListInfo memberListInfo = logicGuild.GetMemberListInfo();
            int count = 0;
            foreach (GuildMemberInfo memberInfo in memberListInfo.m_members)
            {
                if (memberInfo.m_basicInfo.m_jobs.Contains(job))
                {
                    count++;
                }
            }
            return count;
        }
        private void OnTabModeChange(TabType tab)
        {
            // Only a real tab change redraws, with the scroll kept and without touching the cache.
            if (m_curTab != tab)
            {
                m_curTab = tab;
                m_jobCtrl.UpdateView(m_members, m_jobInfos, m_curTab, EditPlayerUserId, MainJobType, MainArrowState, m_dynamicResCacheDict, false);
            }
        }

        private void OnMemberJobEdit(int index, GuildJobType job)
        {
            // The index comes from the controller and points into the sorted m_members list.
            GuildMemberInfo member = m_members[index];
            GuildMemberFirstActiveIndex = m_jobCtrl.GetFirstItemIndex();
            if (job == GuildJobType.GuildJobType_Leader)
            {
                ProjectXPlayerContext playCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                var  logicGuild = playCtx.GetLBGuild();
                var leaderTransferTargetUserId = logicGuild.GetGuildBaseInfo().m_leaderTransferTargetUserId;
                // The leader column has three cases: no handover running (a DateTime.MinValue end
                // time) asks to start one for this member; clicking the handover target aborts it;
                // any other member shows who the target is.
                if (logicGuild.GetGuildBaseInfo().m_leaderTransferEndTime == DateTime.MinValue)
                {
                    string msg = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_TransferLeaderMsgBoxTip);
                    int changeLeaderSeconds = ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_GuildLeaderTransferWaitingTime).Value;
                    // The wait time is config seconds turned into milliseconds, for example 3600
                    // seconds gives 3,600,000 ms for the time string.
                    string timeStr = StringFormatUtil.GetTimeStringFromTimeMs((uint)(changeLeaderSeconds * 1000));
                    msg = string.Format(msg, member.m_runtimeInfo.m_name, timeStr);
                    // Only the OK callback sends the request; there is no cancel handler, so
                    // cancelling does nothing.
                    MsgBoxUITask.ShowMsgBox(msg, () =>
                    {
                        //OK
                        GuildMemberJobUpdateNetTask task = new GuildMemberJobUpdateNetTask(member.m_basicInfo.m_gameUserId, job, true);
                        task.EventOnStop += (Task task1) =>
                        {
                            var leaderTask = task1 as GuildMemberJobUpdateNetTask;
                            // A task that stops with no ack, or a stop from another task type,
                            // ends here without a tip or refresh.
                            if (leaderTask == null || leaderTask.UpdateAck == null)
                            {
                                return;
                            }
                            if (leaderTask.UpdateAck.Result != 0)
                            {
                                TipWindowUITask.ShowTipWindowWithErrorCode(leaderTask.UpdateAck.Result);
                                return;
                            }
                            var logicBlockGuild = playCtx.GetLBGuild();
                            if (logicBlockGuild != null)
                            {
                                // The tip names the member from the ack's user id and shows the
                                // wait as its largest time unit.
                                GuildMemberInfo memberInfo1 = logicBlockGuild.GetMemberInfo(leaderTask.UpdateAck.PlayerGameUserId);
                                TimeSpan timeSpan = TimeSpan.FromSeconds(changeLeaderSeconds);
                                string timeStr1 = StringFormatUtil.GetTimeSpanMaxUnitString(timeSpan);
                                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_StartTransferLeader, memberInfo1.m_runtimeInfo.m_name, timeStr1);
                            }
                            // After a successful handover request the pipeline reruns with the
                            // JobChange bit.
                            OnGuildMemberJobUpdateAck(leaderTask.UpdateAck);
                        };
                        task.Start();
                    }, null);
                }
                else if (leaderTransferTargetUserId == member.m_basicInfo.m_gameUserId)
                {
                    //取消点击的任职成员为正触发转让的目标成员
                    GuildLeaderTransferAbortNetTask task = new GuildLeaderTransferAbortNetTask();
                    // The abort request carries no member id; the server is sent only the abort
                    // request itself.
                    task.EventOnStop += (Task task1) =>
                    {
                        var leaderTask = task1 as GuildLeaderTransferAbortNetTask;
                        if (leaderTask == null)
                        {
                            return;
                        }
                        // A non-zero result shows its error tip; only a zero result reaches
                        // OnGuildLeaderTransferAbortAck.
                        if (leaderTask.Result != 0)
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(leaderTask.Result);
                            return;
                        }
                        OnGuildLeaderTransferAbortAck(leaderTask.Result);
                    };
                    task.Start();
                }
                else
                {
                    //当前会长有转让正在进行
                    foreach (GuildMemberInfo leader in m_members)
                    {
                        // Searches the current list for the handover target and shows the
                        // in-progress tip with that member's name; with no match, no tip is shown.
                        if (leader.m_basicInfo.m_gameUserId == leaderTransferTargetUserId)
                        {
                            string msg = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_TransferLeaderingTip);
                            TipWindowUITask.ShowTipWindow(string.Format(msg, leader.m_runtimeInfo.m_name));
                            break;
                        }
                    }
                }
            }
            else
            {
                // The action is an appointment when the member does not yet hold this job, and a
                // removal when they do.
                bool isAppointJob = !member.m_basicInfo.m_jobs.Contains(job);
                // The default job is not counted, for example jobs {Default, A, B, C} count as 3,
                // so appointing a fourth job is refused while removing one is allowed.
                int jobCount = member.m_basicInfo.m_jobs.Contains(GuildJobType.GuildJobType_Default) ? (member.m_basicInfo.m_jobs.Count - 1) : member.m_basicInfo.m_jobs.Count;
                //玩家已经有3个任职以上
                if (jobCount >= 3 && isAppointJob)
                {
                    //飘红提示：当前会员已有3个任职，不能再增加任职
                    string msg = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_AtMostGuildJobTip);
                    TipWindowUITask.ShowTipWindow(msg);
                    return;
                }
                // Other jobs are not sent at once; the hint panel is filled and shown, and its
                // confirm button calls OnConfirmChangeJob.
                m_jobCtrl.m_changeJobHintCtrl.UpdateView(isAppointJob, job, member, m_dynamicResCacheDict);
                m_jobCtrl.m_changeJobHintCtrl.Show(true);
            }
        }

        private void OnConfirmChangeJob(GuildMemberInfo memberInfo, GuildJobType job, bool isAppoint)
        {
            // Sends the appoint or remove request chosen by the hint panel for that member and
            // job.
            GuildMemberJobUpdateNetTask task = new GuildMemberJobUpdateNetTask(memberInfo.m_basicInfo.m_gameUserId, job, isAppoint);
            task.EventOnStop += (Task task1) =>
            {
                var jobTask = task1 as GuildMemberJobUpdateNetTask;
                if (jobTask == null || jobTask.UpdateAck == null)
                {
                    return;
                }
                if (jobTask.UpdateAck.Result != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(jobTask.UpdateAck.Result);
                    return;
                }
                // The hint panel closes only on success; on an error tip it stays open.
                m_jobCtrl.m_changeJobHintCtrl.Show(false);
                OnGuildMemberJobUpdateAck(jobTask.UpdateAck);
            };
            task.Start();
        }

        private void OnGuildMemberJobUpdateAck(GuildMemberJobUpdateAck ack)
        {
            Debug.Log("OnGuildMemberJobUpdateAck:" + ack.Result);
            var pipeLineCtx = GetPipeLineCtx();
            // The JobChange bit reruns the data cache so the sorted list and the per-job counts
            // reflect the new jobs.
            pipeLineCtx.AddUpdateMask((uint)PipeLineMaskType.JobChange);
            StartUpdatePipeLine(m_currIntent, false, false, true);
        }

        private void OnGuildLeaderTransferAbortAck(int result)
        {
            if (result == 0)
            {
                // Shows the success tip before the pipeline rerun.
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_CancelTransferLeaderSucess);
                // A cancelled handover restarts the pipeline with no mask, so the data cache is
                // rebuilt in full, as after a job change.
                StartUpdatePipeLine(m_currIntent, false, false, true);
            }
        }

        private void OnGuildMemberJobUpdateNtf(GuildMemberJobUpdateNtf msg)
        {
            // The member list is requested again first, and the pipeline reruns with the JobChange
            // bit only in its callback, so the cache reads the fresh list; the callback's result
            // is not checked.
            GuildMemberListUITask.RequestMemberListInfo(ret =>
            {
                var pipeLineCtx = GetPipeLineCtx();
                pipeLineCtx.AddUpdateMask((uint)PipeLineMaskType.JobChange);
                StartUpdatePipeLine(m_currIntent, false, false, true);
            });
        }

        private void OnMemberListItemClick(GuildJobCtrlMemberNameItemController ctrl)
        {
            int index = ctrl.GetItemIndex();
            // With no subscribers the click is ignored.
            if (EventOnMemberClick != null)
            {
                EventOnMemberClick(ctrl, m_members[index]);
            }
        }

        /// <summary>
        /// Stored on the guild logic block, so the selected column survives pausing and restarting
        /// this task; the setter is used by title clicks and by init.
        /// </summary>
        public GuildJobType MainJobType
        {
            get
            {
                ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                LogicBlockGuildClient logicGuild = pc.GetLBGuild();
                return logicGuild.JobCtrlMainJobType;
            }
            set
            {
                ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                LogicBlockGuildClient logicGuild = pc.GetLBGuild();
                logicGuild.JobCtrlMainJobType = value;
            }
        }

        /// <summary>
        /// Also kept on the logic block next to MainJobType; both are passed to the controller on
        /// every redraw.
        /// </summary>
        public LogicBlockGuildClient.MemberTitleArrowState MainArrowState
        {
            get
            {
                ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                LogicBlockGuildClient logicGuild = pc.GetLBGuild();
                return logicGuild.JobCtrlMainArrowState;
            }
            set
            {
                ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                LogicBlockGuildClient logicGuild = pc.GetLBGuild();
                logicGuild.JobCtrlMainArrowState = value;
            }
        }

        /// <summary>
        /// The member currently in edit mode, kept on the logic block; pause and stop reset it to
        /// an empty string.
        /// </summary>
        private string EditPlayerUserId
        {
            get
            {
                ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                LogicBlockGuildClient logicGuild = pc.GetLBGuild();
                return logicGuild.GuildJobCtrlEditUseId;
            }
            set
            {
                ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                LogicBlockGuildClient logicGuild = pc.GetLBGuild();
                logicGuild.GuildJobCtrlEditUseId = value;
            }
        }

        /// <summary>
        /// The first visible row of the member list, kept on the logic block; it is written before
        /// job edits and on pause.
        /// </summary>
        private int GuildMemberFirstActiveIndex
        {
            get
            {
                ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                LogicBlockGuildClient logicGuild = pc.GetLBGuild();
                return logicGuild.GuildMemberFirstActiveIndex;
            }
            set
            {
                ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                LogicBlockGuildClient logicGuild = pc.GetLBGuild();
                logicGuild.GuildMemberFirstActiveIndex = value;
            }
        }

        /// <summary>
        /// The single layer described in layer, which loads the job screen prefab.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return layer;
            }
        }

        /// <summary>
        /// The single controller described in ctrl, attached to the layer's root.
        /// </summary>
        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return ctrl;
            }
        }

        /// <summary>
        /// Network transaction that asks the server to abort a running leader handover and waits
        /// for the matching ack.
        /// </summary>
        public class GuildLeaderTransferAbortNetTask : NetWorkTransactionTask
        {
            public GuildLeaderTransferAbortNetTask() :
                    base(10f, true)
            {
            }

            /// <summary>
            /// The ack handler is hooked only when a player context exists; UnregisterNetworkEvent
            /// removes it the same way.
            /// </summary>
            protected override void RegisterNetworkEvent()
            {
                base.RegisterNetworkEvent();
                ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (pc != null)
                {
                    pc.EventOnGuildLeaderTransferAbortAck += OnGuildLeaderTransferAbortAck;
                }
            }

            protected override void UnregisterNetworkEvent()
            {
                base.UnregisterNetworkEvent();
                ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (pc != null)
                {
                    pc.EventOnGuildLeaderTransferAbortAck -= OnGuildLeaderTransferAbortAck;
                }
            }

            /// <summary>
            /// Returns false when there is no player context or the send call reports failure.
            /// </summary>
            protected override bool StartNetWorking()
            {
                base.StartNetWorking();
                ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                return pc != null && pc.SendGuildLeaderTransferAbortReq();
            }

            /// <summary>
            /// Stores the server's result and stops the task, which runs the EventOnStop handler in
            /// OnMemberJobEdit.
            /// </summary>
            protected void OnGuildLeaderTransferAbortAck(int result)
            {
                Result = result;
                Stop();
            }
            /// <summary>
            /// A zero value means success to the handler in OnMemberJobEdit.
            /// </summary>
            public int Result { get; set; }
        }

        /// <summary>
        /// Network transaction that sends one appoint or remove request for a member and job and
        /// waits for its ack.
        /// </summary>
        public class GuildMemberJobUpdateNetTask : NetWorkTransactionTask
        {


            /// <summary>
            /// The three arguments are stored as given and sent unchanged by StartNetWorking.
            /// </summary>
            public GuildMemberJobUpdateNetTask(string userId, GuildJobType job, bool isAppoint) :
                    base(10f, true)
            {
                m_userId = userId;
                m_job = job;
                m_isAppoint = isAppoint;
            }

            /// <summary>
            /// Listens for job-update acks only while the transaction runs; the base class calls
            /// the register and unregister pair.
            /// </summary>
            protected override void RegisterNetworkEvent()
            {
                base.RegisterNetworkEvent();
                ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (pc != null)
                {
                    pc.EventOnGuildMemberJobUpdateAck += OnGuildMemberJobUpdateAck;
                }
            }

            protected override void UnregisterNetworkEvent()
            {
                base.UnregisterNetworkEvent();
                ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (pc != null)
                {
                    pc.EventOnGuildMemberJobUpdateAck -= OnGuildMemberJobUpdateAck;
                }
            }

            /// <summary>
            /// Sends the stored user id, job and appoint flag; returns false with no player context
            /// or when the send fails.
            /// </summary>
            protected override bool StartNetWorking()
            {
                base.StartNetWorking();
                ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                return pc != null && pc.SendGuildMemberJobUpdateReq(m_userId, m_job, m_isAppoint);
            }

            protected void OnGuildMemberJobUpdateAck(GuildMemberJobUpdateAck ack)
            {
                // UpdateAck stays null if the task stops without an ack, for example on timeout;
                // the handlers check it for null before reading its Result.
                UpdateAck = ack;
                // Stopping here runs the EventOnStop handlers in OnMemberJobEdit and
                // OnConfirmChangeJob with the ack already set.
                Stop();
            }

            /// <summary>
            /// Written only by OnGuildMemberJobUpdateAck.
            /// </summary>
            public GuildMemberJobUpdateAck UpdateAck;
            string m_userId;
            GuildJobType m_job;
            bool m_isAppoint;
        }
        /// <summary>
        /// Used both as the intent name in StartTask and as the task's registered name.
        /// </summary>
        public const string TaskName = "GuildMemberJobCtrlUITask";
        private TabType m_curTab;
        private GuildMemberJobCtrlUIController m_jobCtrl;
        private GuildMemberUITask m_parentTask;
        private List<GuildMemberInfo> m_members;
        private List<JobInfo> m_jobInfos;
        /// <summary>
        /// Set true on init and resume runs and cleared after the next full UpdateView draw.
        /// </summary>
        private bool m_resetHorizontalScroll;
        /// <summary>
        /// Starts true so the first pipeline loads icons; set true again in UpdateDataCache when
        /// the member version changes.
        /// </summary>
        private bool m_isMemberVersionChanged;
        private UInt32 m_memberInfoVersion;
        /// <summary>
        /// Carries the decision made in UpdateView over to PostUpdateView within the same pipeline
        /// run.
        /// </summary>
        private bool m_pauseTaskOnPostUpdateView;

        private LayerDesc[] layer = new LayerDesc[]
        {
            new LayerDesc()
            {
                // The controller desc below attaches to this layer by this same name.
                m_layerName = "GuildMemberJobCtrlLayer",
                m_isUILayer = true,
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/Member/GuildJobCtrlUIPrefab.prefab"
            }
        };
        UIControllerDesc[] ctrl = new UIControllerDesc[]
		{	
			new UIControllerDesc()
			{
				// Must match m_layerName above for the controller to attach to this layer.
				m_attachLayerName = "GuildMemberJobCtrlLayer",
				m_attachPath = "./",
				m_ctrlName = "GuildMemberJobCtrlUIController",
				m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildMemberJobCtrlUIController"),
			}	
		};
    }
}
