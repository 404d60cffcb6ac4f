/*
 * Runs the guild member list screen as a UI task. Starting it through the prepare path first calls
 * RequestMemberListInfo, which fetches the list from the server. The update pipeline then runs
 * UpdateDataCache, which sorts the guild client's list, copies it and picks the top three
 * contributors. Dynamic icons load next, and UpdateView hands the result to the list controller.
 * The sort column, arrow direction and scroll position live on the player context's guild logic
 * block, not on the task. Sort clicks, expulsions and job notifications set a pipeline mask and
 * restart the pipeline so the cache is rebuilt.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Hotfix;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Runtime.UI
{
    [Hotfix]
    public class GuildMemberListUITask : GuildUITaskBase
    {
        /// <summary>
        /// Each value is cast to int and passed to AddUpdateMask or IsNeedUpdate to tell
        /// UpdateDataCache why the pipeline was restarted.
        /// </summary>
        public enum PipeLineMaskType
        {
            ChangeToggleType = 0,
            MemberRemove = 1,
            Sort = 2,
            ComeFromJob = 3,
            JobChange = 4,
        }

        /// <summary>
        /// Groups a sort column, arrow direction, first visible item index and a self-first flag;
        /// the defaults are the leader job and the Down arrow.
        /// </summary>
        [Hotfix]
        public class OutData
        {
            public GuildJobType mainSortJob;
            public LogicBlockGuildClient.MemberTitleArrowState mainSortJobState;
            public int firstItemIndex;
            public bool selfAtStart;
            public OutData()
            {
                mainSortJob = GuildJobType.GuildJobType_Leader;
                mainSortJobState = LogicBlockGuildClient.MemberTitleArrowState.Down;
            }
        }

        public enum MemberTitleState
        {
            Empty = 0,
            Up = 1,
            Down = 2,
        }

        public const string TaskName = "GuildMemberListUITask";

        private GuildMemberListUIController m_memberListCtrl;
        private List<GuildMemberInfo> m_members = new List<GuildMemberInfo>();
        /// <summary>
        /// Starts at uint.MaxValue, so the first UpdateDataCache treats any server version other
        /// than uint.MaxValue as changed.
        /// </summary>
        private uint m_memberInfoVersion = uint.MaxValue;
        /// <summary>
        /// Read by IsNeedLoadDynamicRes to decide whether CollectAllDynamicResForLoad runs.
        /// </summary>
        private bool m_isMemberVersionChanged = true;
        /// <summary>
        /// Set by UpdateView and read by PostUpdateView. When true, the task pauses right after its
        /// first pipeline instead of finishing the view update.
        /// </summary>
        private bool m_pauseTaskOnPostUpdateView;
        /// <summary>
        /// Holds up to three members ordered by contribution. Slots stay null when the guild has
        /// fewer members.
        /// </summary>
        private GuildMemberInfo[] m_mostContributeThree = new GuildMemberInfo[3];

        private LayerDesc[] layer = new LayerDesc[]
        {
            new LayerDesc
            {
                m_layerName = "GuildMemberListUILayer",
                m_isUILayer = true,
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/Member/GuildMemberListUIPrefab.prefab",
            }
        };

        /// <summary>
        /// The single controller here becomes m_uiCtrlArray[0], which InitAllUIControllers casts to
        /// GuildMemberListUIController.
        /// </summary>
        private UIControllerDesc[] ctrl = new UIControllerDesc[]
        {
            new UIControllerDesc
            {
                m_attachLayerName = "GuildMemberListUILayer",
                m_attachPath = "./",
                m_ctrlName = "GuildMemberListUIController",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildMemberListUIController"),
            }
        };

        public event Action EventUpdateMemberCount;
        public event Action<UIControllerBase, GuildMemberInfo> EventOnMemberClick;

        public GuildMemberListUITask(string name) : base(name)
        {
        }

        /// <summary>
        /// The value is stored on the guild logic block rather than on this task, so the chosen
        /// direction is shared with the guild client's sorting.
        /// </summary>
        [Hotfix]
        LogicBlockGuildClient.MemberTitleArrowState MainArrowState
        {
            get
            {
                ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                LogicBlockGuildClient guildClient = ctx.GetLBGuild();
                return guildClient.MemberListMainArrowState;
            }
            set
            {
                ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                LogicBlockGuildClient guildClient = ctx.GetLBGuild();
                guildClient.MemberListMainArrowState = value;
            }
        }

        [Hotfix]
        LogicBlockGuildClient.MemberTitleType MainTitleType
        {
            get
            {
                ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                LogicBlockGuildClient guildClient = ctx.GetLBGuild();
                return guildClient.MemberListMainTitleType;
            }
            set
            {
               ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                LogicBlockGuildClient guildClient = ctx.GetLBGuild();
                guildClient.MemberListMainTitleType = value;
            }
        }

        /// <summary>
        /// OnPause saves the controller's first visible item index here, and UpdateView passes it
        /// back so the list reopens at the same scroll position.
        /// </summary>
        [Hotfix]
        int GuildMemberFirstActiveIndex
        {
            get
            {
                ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                LogicBlockGuildClient guildClient = ctx.GetLBGuild();
                return guildClient.GuildMemberFirstActiveIndex;
            }
            set
            {
                ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                LogicBlockGuildClient guildClient = ctx.GetLBGuild();
                guildClient.GuildMemberFirstActiveIndex = value;
            }
        }

        /// <summary>
        /// Write-only. OnResume clears it to an empty string each time the task comes back.
        /// </summary>
        [Hotfix]
        string EditPlayerUserId
        {
            set
            {
                ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                LogicBlockGuildClient guildClient = ctx.GetLBGuild();
                guildClient.GuildJobCtrlEditUseId = value;
            }
        }

        [Hotfix]
        protected override LayerDesc[] LayerDescArray
        {
            get { return layer; }
        }

        [Hotfix]
        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return ctrl; }
        }

        /// <summary>
        /// Goes through StartUITaskWithPrepare, so PrepareForStartOrResume fetches the member list
        /// before the pipeline runs. onPipelineEnd receives the pipeline result.
        /// </summary>
        [Hotfix]
        public static void StartTask(Action<bool> onPipelineEnd = null)
        {
            UIIntent intent = new UIIntent(TaskName);
            UIManager.Instance.StartUITaskWithPrepare(intent, null, true, onPipelineEnd);
        }

        /// <summary>
        /// Starts the task without the prepare step and returns it cast to this type. The result is
        /// null if the started task is of another type.
        /// </summary>
        [Hotfix]
        public static GuildMemberListUITask StartTask(Action loadResCompeted)
        {
            UIIntent intent = new UIIntent(TaskName);
            return UIManager.Instance.StartUITask(intent, false, false, loadResCompeted) as GuildMemberListUITask;
        }

        /// <summary>
        /// Takes the show or hide process from the list controller and plays it, forwarding only
        /// the success flag to onEnd.
        /// </summary>
        [Hotfix]
        public void PlayShowProcess(bool show, Action<bool> onEnd = null)
        {
            UIProcess pro = m_memberListCtrl.GetProcess(show, false);
            PlayUIProcess(
                pro,
                true,
                (UIProcess process, bool success) =>
                {
                    if (onEnd != null)
                    {
                        onEnd(success);
                    }
                },
                false);
        }

        /// <summary>
        /// Adds the MemberRemove mask and restarts the pipeline, so UpdateDataCache re-reads the
        /// member list and checks its version.
        /// </summary>
        [Hotfix]
        public void ExpelGuildSucess()
        {
            m_currPipeLineCtx = GetPipeLineCtx();
            m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.MemberRemove);
            StartUpdatePipeLine(m_currIntent);
        }

        /// <summary>
        /// Player events are registered in OnStart and OnResume and removed in OnPause and OnStop,
        /// so the job notification handler is attached only while the task runs.
        /// </summary>
        [Hotfix]
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            RegisterPlayerEvent();
            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// Pushes the main layer back only when it is not already in the scene stack, which avoids
        /// pushing it twice.
        /// </summary>
        [Hotfix]
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            EditPlayerUserId = string.Empty;
            RegisterPlayerEvent();
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Saves the scroll position before pausing so UpdateView can restore it on resume.
        /// </summary>
        [Hotfix]
        protected override void OnPause()
        {
            GuildMemberFirstActiveIndex = m_memberListCtrl.GetFirstItemIndex();
            UnregisterPlayerEvent();
            base.OnPause();
        }

        [Hotfix]
        protected override void OnStop()
        {
            UnregisterPlayerEvent();
            UnregisterCtrlEvent();
            base.OnStop();
        }

        /// <summary>
        /// UpdateDataCache always ends by setting the flag true, so each pipeline run after a cache
        /// update reloads dynamic resources.
        /// </summary>
        [Hotfix]
        protected override bool IsNeedLoadDynamicRes()
        {
            return m_isMemberVersionChanged;
        }

        /// <summary>
        /// Adds one square avatar icon path per cached member. The helpers then append guild job,
        /// NPC profession and contribution rank icon paths to the same list.
        /// </summary>
        [Hotfix]
        protected override List<string> CollectAllDynamicResForLoad()
        {
            base.CollectAllDynamicResForLoad();
            List<string> allResPathList = new List<string>();
            foreach (GuildMemberInfo info in m_members)
            {
                string path = CharacterUIHelper.GetSquareIconFromAvatarId(info.m_runtimeInfo.m_avatarId);
                allResPathList.Add(path);
            }
            GuildUIHelper.GetGuildJobResPath(allResPathList);
            NpcUIHelper.GetAllNpcProfessionIconResPath(allResPathList);
            GuildUIHelper.GetAllGuildContributeRanResPath(allResPathList);
            return allResPathList;
        }

        [Hotfix]
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            m_memberListCtrl = m_uiCtrlArray[0] as GuildMemberListUIController;
            RegisterCtrlEvent();
        }

        /// <summary>
        /// Binds the five sort header buttons and the item click event. UnregisterCtrlEvent undoes
        /// each binding by setting the listener to null and removing the handler.
        /// </summary>
        [Hotfix]
        private void RegisterCtrlEvent()
        {
            m_memberListCtrl.SetButtonClickListener("m_buttonExGalaxy", OnGalaxySortButtonClick);
            m_memberListCtrl.SetButtonClickListener("m_buttonExContribution", OnContributionSortButtonClick);
            m_memberListCtrl.SetButtonClickListener("m_buttonExOnLine", OnLastOnlineSortButtonClick);
            m_memberListCtrl.SetButtonClickListener("m_buttonExJob", OnJobSortButtonClick);
            m_memberListCtrl.SetButtonClickListener("m_buttonExGrade", OnGradeSortButtonClick);
            m_memberListCtrl.EventOnMemberItemClick += OnMemberListItemClick;
        }

        [Hotfix]
        private void UnregisterCtrlEvent()
        {
            m_memberListCtrl.SetButtonClickListener("m_buttonExGalaxy", null);
            m_memberListCtrl.SetButtonClickListener("m_buttonExContribution", null);
            m_memberListCtrl.SetButtonClickListener("m_buttonExOnLine", null);
            m_memberListCtrl.SetButtonClickListener("m_buttonExJob", null);
            m_memberListCtrl.SetButtonClickListener("m_buttonExGrade", null);
            m_memberListCtrl.EventOnMemberItemClick -= OnMemberListItemClick;
        }

        [Hotfix]
        private void RegisterPlayerEvent()
        {
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ctx.EventOnGuildJobUpdateNtf += OnGuildMemberJobUpdateNtf;
        }

        [Hotfix]
        private void UnregisterPlayerEvent()
        {
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ctx.EventOnGuildJobUpdateNtf -= OnGuildMemberJobUpdateNtf;
        }

        /// <summary>
        /// Always true, so every pipeline run rebuilds the member cache and the top three.
        /// </summary>
        [Hotfix]
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// Re-checks the version only on the first pipeline, on resume, or for the MemberRemove,
        /// JobChange and ComeFromJob masks. A plain Sort run skips the check. On a new version,
        /// each member's job list is sorted ascending by job ID.
        /// </summary>
        [Hotfix]
        protected override void UpdateDataCache()
        {
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient guildClient = ctx.GetLBGuild();
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.MemberRemove)
                || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.JobChange) || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.ComeFromJob))
            {
                GuildMemberListInfo info = GetGuildLBClient().GetMemberListInfo();
                if (info.m_basicVersion != m_memberInfoVersion)
                {
                    m_memberInfoVersion = info.m_basicVersion;
                    m_isMemberVersionChanged = true;
                    GuildMemberListInfo realInfo = guildClient.GetMemberListInfo();
                    foreach (GuildMemberInfo gInfo in realInfo.m_members)
                    {
                        gInfo.m_basicInfo.m_jobs.Sort(GuildJobSortByID);
                    }
                }
                else
                {
                    m_isMemberVersionChanged = false;
                }
            }
            // The first pipeline sorts with the player's own entry placed first. A Sort-mask run
            // clears that flag, so the list follows the chosen column only.
            if(m_currPipeLineCtx.m_isInitPipeLine)
            {
                guildClient.SortByMemberList = true;
                guildClient.SelfAtMemberListFirst = true;
            }
            if (m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Sort))
            {
                guildClient.SortByMemberList = true;
                guildClient.SelfAtMemberListFirst = false;
            }
            // Sorts the guild client's list in place, then copies it into m_members. Item indices
            // from the controller are later used to index this copy.
            guildClient.SortMemberList();
            m_members.Clear();
            m_members.AddRange(guildClient.GetMemberListInfo().m_members);
            // Uses a separate copy so that ordering by contribution for the top three does not
            // disturb the displayed order.
            List<GuildMemberInfo> temp = new List<GuildMemberInfo>();
            temp.AddRange(guildClient.GetMemberListInfo().m_members);
            temp.Sort((lhs, rhs)=>
            {
                return guildClient.CompareMember(lhs, rhs, LogicBlockGuildClient.MemberTitleType.Contribution, LogicBlockGuildClient.MemberTitleArrowState.Down);
            });
            // Example: with two members sorted by contribution as A then B, the array becomes A,
            // B, null.
            for (int i = 0; i < m_mostContributeThree.Length; i++)
            {
                m_mostContributeThree[i] = temp.Count > i ? temp[i] : null;
            }
            // Set true regardless of the version check above, so the following dynamic resource
            // step runs.
            m_isMemberVersionChanged = true;
        }

        /// <summary>
        /// On the first pipeline nothing is drawn: the flag is set and PostUpdateView pauses the
        /// task. A later resume draws the list and plays the show process.
        /// </summary>
        [Hotfix]
        protected override void UpdateView()
        {
            m_pauseTaskOnPostUpdateView = m_currPipeLineCtx.m_isInitPipeLine;
            if(m_pauseTaskOnPostUpdateView)
            {
                return;
            }
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient guildClient = ctx.GetLBGuild();
            int firstItemIndex = guildClient.GuildMemberFirstActiveIndex;
            // Passes the cached members, the top three, the loaded icon cache and the saved scroll
            // index to the controller in one call.
            m_memberListCtrl.UpdateView(m_members, m_mostContributeThree, m_dynamicResCacheDict, firstItemIndex);
            m_memberListCtrl.UpdateSortButtonState(MainTitleType, MainArrowState);
            if (EventUpdateMemberCount != null)
            {
                EventUpdateMemberCount();
            }
            if (m_currPipeLineCtx.m_isTaskResume || m_currPipeLineCtx.m_isInitPipeLine)
            {
                PlayShowProcess(true);
            }
        }

        /// <summary>
        /// Pausing here leaves the task loaded but hidden after its first pipeline, so a later
        /// resume can show it without reloading.
        /// </summary>
        [Hotfix]
        protected override void PostUpdateView()
        {
            if (m_pauseTaskOnPostUpdateView)
            {
                this.Pause();
            }
            else
            {
                base.PostUpdateView();
            }
        }

        /// <summary>
        /// Replaces the default preparation with a server request. onPrepareEnd fires only when the
        /// request finishes without a network error.
        /// </summary>
        [Hotfix]
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            RequestMemberListInfo(onPrepareEnd);
        }

        /// <summary>
        /// On a nonzero result code, shows an error tip window and reports false. On a zero result
        /// code, reports true. On a network error it returns without calling onPrepareEnd.
        /// </summary>
        [Hotfix]
        public static void RequestMemberListInfo(Action<bool> onPrepareEnd)
        {
            GuildMemberListInfoReqNetTask task = new GuildMemberListInfoReqNetTask();

            task.EventOnStop += (Task task1) =>
            {
                GuildMemberListInfoReqNetTask reqTask = task1 as GuildMemberListInfoReqNetTask;
                if (reqTask.IsNetworkError)
                {
                    return;
                }
                if (reqTask == null)
                {
                    return;
                }
                if (reqTask.Result != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(reqTask.Result, true);
                    if (onPrepareEnd != null)
                    {
                        onPrepareEnd(false);
                    }
                }
                else
                {
                    if (onPrepareEnd != null)
                    {
                        onPrepareEnd(true);
                    }
                }
            };
            task.Start();
        }

        /// <summary>
        /// Any job update notification refetches the list, then restarts the pipeline with the
        /// JobChange mask. The callback ignores the request result.
        /// </summary>
        [Hotfix]
        private void OnGuildMemberJobUpdateNtf(GuildMemberJobUpdateNtf msg)
        {
            RequestMemberListInfo((ret) =>
            {
                UITaskPipeLineCtx ctx = GetPipeLineCtx();
                ctx.AddUpdateMask((int)PipeLineMaskType.JobChange);
                StartUpdatePipeLine(m_currIntent);
            });
        }

        [Hotfix]
        private void OnJobSortButtonClick(UIControllerBase ctrl)
        {
            OnSortButtonClick(LogicBlockGuildClient.MemberTitleType.Job);
        }

        [Hotfix]
        private void OnGradeSortButtonClick(UIControllerBase ctrl)
        {
            OnSortButtonClick(LogicBlockGuildClient.MemberTitleType.Grade);
        }

        [Hotfix]
        private void OnGalaxySortButtonClick(UIControllerBase ctrl)
        {
            OnSortButtonClick(LogicBlockGuildClient.MemberTitleType.StationGalaxy);
        }

        [Hotfix]
        private void OnContributionSortButtonClick(UIControllerBase ctrl)
        {
            OnSortButtonClick(LogicBlockGuildClient.MemberTitleType.Contribution);
        }

        [Hotfix]
        private void OnLastOnlineSortButtonClick(UIControllerBase ctrl)
        {
            OnSortButtonClick(LogicBlockGuildClient.MemberTitleType.LastOnLine);
        }

        /// <summary>
        /// Clears the self-first flag and stores the new sort state before the pipeline restarts,
        /// so the guild client's sort runs with the updated column and arrow.
        /// </summary>
        [Hotfix]
        private void OnSortButtonClick(LogicBlockGuildClient.MemberTitleType type)
        {
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient guildClient = ctx.GetLBGuild();
            guildClient.SelfAtMemberListFirst = false;
            ChangeSortState(type);
            m_currPipeLineCtx = GetPipeLineCtx();
            m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.Sort);
            StartUpdatePipeLine(m_currIntent);
        }

        /// <summary>
        /// Uses the item controller's index directly into m_members, which relies on the controller
        /// showing the list in the same order as the cache.
        /// </summary>
        [Hotfix]
        private void OnMemberListItemClick(UIControllerBase ctrl)
        {
            GuildMemberItemUIController uIController = ctrl as GuildMemberItemUIController;
            int itemIndex = uIController.GetItemIndex();
            if(EventOnMemberClick != null)
            {
                EventOnMemberClick(ctrl, m_members[itemIndex]);
            }
        }

        /// <summary>
        /// Clicking the current column flips the arrow between Down and Up. Clicking another column
        /// selects it and starts at Up. For example, Contribution with Down clicked again becomes
        /// Up, while clicking Grade switches to Grade with Up.
        /// </summary>
        [Hotfix]
        private void ChangeSortState(LogicBlockGuildClient.MemberTitleType type)
        {
            if(type == MainTitleType)
            {
                if(MainArrowState == LogicBlockGuildClient.MemberTitleArrowState.Down)
                {
                    MainArrowState = LogicBlockGuildClient.MemberTitleArrowState.Up;
                }
                else
                {
                    MainArrowState = LogicBlockGuildClient.MemberTitleArrowState.Down;
                }
            }
            else
            {
                MainTitleType = type;
                MainArrowState = LogicBlockGuildClient.MemberTitleArrowState.Up;
            }
        }

        /// <summary>
        /// Returns false for null. Otherwise it compares the member's game user ID with the local
        /// player's.
        /// </summary>
        [Hotfix]
        public static bool IsPlayerSelf(GuildMemberInfo member)
        {
            if(member == null)
            {
                return false;
            }
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.m_gameUserId == member.m_basicInfo.m_gameUserId;
        }

        /// <summary>
        /// Orders job types ascending by their enum values, returning 0 for equal types, -1 when
        /// lhs is lower and 1 otherwise.
        /// </summary>
        [Hotfix]
        private int GuildJobSortByID(GuildJobType lhs, GuildJobType rhs)
        {
            if(lhs == rhs)
            {
                return 0;
            }
            if(lhs < rhs)
            {
                return -1;
            }
            return 1;
        }

        [Hotfix]
        LogicBlockGuildClient GetGuildLBClient()
        {
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient guildClient = ctx.GetLBGuild();
            return guildClient;
        }
    }
}
