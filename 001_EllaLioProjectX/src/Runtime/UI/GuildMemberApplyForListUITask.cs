/*
 * Shows the guild's pending join applications, lets the user sort them by application time or
 * evaluation score, and lets the user approve or reject each one. Before start or resume,
 * PrepareForStartOrResume fetches the list through GuildApplyForListReqNetTask. It compares the
 * guild logic block's list version with the last one seen to decide whether dynamic resources must
 * reload. UpdateDataCache then takes the logic block's list and re-sorts it,
 * CollectAllDynamicResForLoad gathers avatar and profession icons, and UpdateView hands the list
 * to the single controller. A confirm reply triggers a member-list refresh,
 * EventUpdateMemberCount, a fresh apply-list request and a new update pipeline.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildMemberApplyForListUITask : UITaskBase
    {
        public const string TaskName = "GuildMemberApplyForListUITask";
        private GuildApplyForListUIController m_applyForCtrl;
        private uint m_curApplyVersion;
        private List<EllaLio.ProjectX.Common.GuildJoinApplyViewInfo> m_applyList;
        private bool m_scoreSortUpMode;
        private bool m_timeSortUpMode;
        private bool m_mainSortModeIsTime;
        private bool m_isNeedReloadRes;

        public static GuildMemberApplyForListUITask StartTask(Action onResLoadComplete)
        {
            // Starts without the prepare step; the result is null if the started task is not of
            // this type.
            return UIManager.Instance.StartUITask(new UIIntent(TaskName, null), false, false, onResLoadComplete, null) as GuildMemberApplyForListUITask;
        }

        public static void StartTask(Action<bool> onPipelineEnd = null)
        {
            // Starts through the prepare step, so PrepareForStartOrResume fetches the list before
            // the pipeline runs.
            UIManager.Instance.StartUITaskWithPrepare(new UIIntentCustom(TaskName, null), null, false, onPipelineEnd, null);
        }

        public static void RequestApplyForList(bool showErrCode, Action<bool> onEnd)
        {
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient lbGuild = playerContext.GetLBGuild();
            // The request carries the list version the guild logic block currently holds.
            uint curApplyVersion = lbGuild.GetApplyListInfo().version;
            GuildApplyForListReqNetTask reqTask = new GuildApplyForListReqNetTask(curApplyVersion);
            reqTask.EventOnStop += (Task task) =>
            {
                GuildApplyForListReqNetTask applyListTask = task as GuildApplyForListReqNetTask;
                if (applyListTask == null)
                {
                    return;
                }
                if (applyListTask.IsNetworkError)
                {
                    return;
                }
                // A nonzero Result counts as failure: the error tip shows only when showErrCode is
                // set, and onEnd gets false.
                if (applyListTask.ApplyListAck.Result != 0)
                {
                    if (showErrCode)
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(applyListTask.ApplyListAck.Result, true);
                    }
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                    return;
                }
                if (onEnd != null)
                {
                    onEnd(true);
                }
                return;
            };
            reqTask.Start(null, null);
        }

        /// <summary>
        /// Raised after an approve or reject reply, once the guild member list has been re-fetched
        /// successfully.
        /// </summary>
        public event Action EventUpdateMemberCount;

        /// <summary>
        /// Ignores show and reports completion at once.
        /// </summary>
        public void PlayShowProcess(bool show, Action<bool> onEnd = null)
        {
            if (onEnd != null)
            {
                onEnd(true);
            }
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Pushes the layer only when it is not already in the stack, so a resume does not push
            // it twice.
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Reports true unconditionally; UpdateDataCache below re-reads and re-sorts the list.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        protected override void UpdateDataCache()
        {
            base.UpdateDataCache();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient lbGuild = playerContext.GetLBGuild();
            // The list is re-read on each cache update, so the current sort choice has to be
            // applied again here.
            this.m_applyList = lbGuild.GetApplyListInfo().applyList;
            OnSortList();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Index 0 is the one controller described in ctrl below.
            this.m_applyForCtrl = this.m_uiCtrlArray[0] as GuildApplyForListUIController;
            this.m_applyForCtrl.EventOnRatifyBtnClick += new Action<int>(this.OnRatifyBtnClick);
            this.m_applyForCtrl.EventOnCancelBtnClick += new Action<int>(this.OnCancelBtnClick);
            this.m_applyForCtrl.EventOnTimeSortClick += new Action(this.OnSortByRegTime);
            this.m_applyForCtrl.EventOnScoreSortClick += new Action(this.OnSortByScore);
        }

        private bool m_pauseTaskOnPostUpdateView;

        protected override void UpdateView()
        {
            // On the initial pipeline the controller is not filled and PostUpdateView pauses the
            // task. On any other pipeline the list and both sort directions go to the controller.
            this.m_pauseTaskOnPostUpdateView = m_currPipeLineCtx.m_isInitPipeLine;
            if (!this.m_pauseTaskOnPostUpdateView)
            {
                this.m_applyForCtrl.UpdateView(this.m_applyList, this.m_timeSortUpMode, this.m_scoreSortUpMode, m_dynamicResCacheDict);
            }
        }

        protected override void PostUpdateView()
        {
            if (this.m_pauseTaskOnPostUpdateView)
            {
                this.Pause();
            }
            else
            {
                base.PostUpdateView();
            }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // Icons load on the initial pipeline and again whenever ApplyForListReq saw a changed
            // list version.
            return (this.m_isNeedReloadRes || m_currPipeLineCtx.m_isInitPipeLine);
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            base.CollectAllDynamicResForLoad();
            List<string> resPathList = new List<string>();
            using (List<EllaLio.ProjectX.Common.GuildJoinApplyViewInfo>.Enumerator enumerator = this.m_applyList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    EllaLio.ProjectX.Common.GuildJoinApplyViewInfo info = enumerator.Current;
                    // Entries without player info add no avatar icon.
                    if (info.m_playerSimplestInfo != null)
                    {
                        string squareIconFromAvatarId = CharacterUIHelper.GetSquareIconFromAvatarId(info.m_playerSimplestInfo.m_avatarId);
                        resPathList.Add(squareIconFromAvatarId);
                    }
                }
            }
            // Profession icons are appended to the same list as the avatar icons.
            NpcUIHelper.GetAllNpcProfessionIconResPath(resPathList);
            return resPathList;
        }

        /// <summary>
        /// When a prepare callback is supplied, the list is requested and the task continues once
        /// the reply arrives. When none is given, it requests the list without waiting for the reply.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            if (onPrepareEnd != null)
            {
                this.ApplyForListReq(onPrepareEnd);
            }
            else
            {
                this.ApplyForListReq(null);
            }
        }

        /// <summary>
        /// Passes showErrCode as true, so a failed reply shows its error tip before onEnd gets
        /// false.
        /// </summary>
        private void ApplyForListReq(Action<bool> onEnd = null)
        {
            RequestApplyForList(true, delegate (bool ret)
            {
                if (ret)
                {
                    ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                    LogicBlockGuildClient lbGuild = playerContext.GetLBGuild();
                    LogicBlockGuildClient.GuildApplyListInfo applyListInfo = lbGuild.GetApplyListInfo();
                    // m_curApplyVersion starts at 0 and m_isNeedReloadRes at true. If the logic
                    // block reports version 4 while 3 was last seen, the reload flag is set and 4
                    // is stored. A later reply still at 4 clears the flag, so icons are skipped
                    // unless the pipeline is the initial one.
                    if (applyListInfo.version != this.m_curApplyVersion)
                    {
                        this.m_isNeedReloadRes = true;
                        this.m_curApplyVersion = applyListInfo.version;
                    }
                    else
                    {
                        this.m_isNeedReloadRes = false;
                    }
                    if (onEnd != null)
                    {
                        onEnd(true);
                    }
                }
                else if (onEnd != null)
                {
                    // On failure the reload flag and the stored version are left as they were.
                    onEnd(false);
                }
            });
        }

        private void OnRatifyBtnClick(int index)
        {
            this.SendApplyComfirm(index, true);
        }

        private void OnCancelBtnClick(int index)
        {
            this.SendApplyComfirm(index, false);
        }

        private void SendApplyComfirm(int index, bool agree)
        {
            // index is a position in m_applyList as last sorted and shown, so the controller's row
            // order must match it; an out-of-range index does nothing.
            if ((this.m_applyList.Count > index) && (index >= 0))
            {
                EllaLio.ProjectX.Common.GuildJoinApplyViewInfo info = this.m_applyList[index];
                // The request names the applicant by game user id and carries agree, which is true
                // from the approve button and false from the cancel button.
                GuildJoinApplyConfirmtReqNetTask confirmTask = new GuildJoinApplyConfirmtReqNetTask(info.m_basicInfo.m_playerGameUserId, agree);
                confirmTask.EventOnStop += (Task task) =>
                {
                    GuildJoinApplyConfirmtReqNetTask joinApplyTask = task as GuildJoinApplyConfirmtReqNetTask;
                    if (joinApplyTask != null)
                    {
                        // A failed reply still shows its error and continues into the refresh
                        // below.
                        if (joinApplyTask.Result != 0)
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(joinApplyTask.Result, true);
                        }
                        // The refresh runs as a chain: member list, then EventUpdateMemberCount,
                        // then the apply list, then a new update pipeline. A failed step ends the
                        // chain without further callbacks.
                        GuildMemberListUITask.RequestMemberListInfo(delegate (bool reqMemberListSuccess) {
                            if (reqMemberListSuccess)
                            {
                                if (this.EventUpdateMemberCount != null)
                                {
                                    this.EventUpdateMemberCount();
                                }
                                this.ApplyForListReq(delegate (bool ret) {
                                    if (ret)
                                    {
                                        base.StartUpdatePipeLine(m_currIntent, false, false, true, null);
                                    }
                                });
                            }
                        });
                    }
                };
                confirmTask.Start(null, null);
            }
        }

        private void OnSortByRegTime()
        {
            // Each click flips the time direction and resets score to descending. From the
            // defaults, the first click gives ascending time and the second gives descending.
            this.m_timeSortUpMode = !this.m_timeSortUpMode;
            this.m_scoreSortUpMode = false;
            this.m_mainSortModeIsTime = true;
            this.OnSortList();
            // 0 equals the value of PipeLineMaskType.Sort.
            base.GetPipeLineCtx().AddUpdateMask(0);
            base.StartUpdatePipeLine(m_currIntent, false, false, true, null);
        }

        private void OnSortByScore()
        {
            // Mirror of OnSortByRegTime with the roles of score and time swapped.
            this.m_scoreSortUpMode = !this.m_scoreSortUpMode;
            this.m_timeSortUpMode = false;
            this.m_mainSortModeIsTime = false;
            this.OnSortList();
            base.GetPipeLineCtx().AddUpdateMask(0);
            base.StartUpdatePipeLine(m_currIntent, false, false, true, null);
        }

        /// <summary>
        /// Sorts m_applyList in place by the main key that m_mainSortModeIsTime picks, using the
        /// other key with its own direction only to break ties. List.Sort is unstable, so entries
        /// equal on both keys may swap order between sorts.
        /// </summary>
        private void OnSortList()
        {
            Func<EllaLio.ProjectX.Common.GuildJoinApplyViewInfo, EllaLio.ProjectX.Common.GuildJoinApplyViewInfo, bool, int> fisrtCompore;
            bool firstSortMode;
            Func<EllaLio.ProjectX.Common.GuildJoinApplyViewInfo, EllaLio.ProjectX.Common.GuildJoinApplyViewInfo, bool, int> secondCompore;
            bool secondSortMode;
            if (this.m_mainSortModeIsTime)
            {
                fisrtCompore = new Func<EllaLio.ProjectX.Common.GuildJoinApplyViewInfo, EllaLio.ProjectX.Common.GuildJoinApplyViewInfo, bool, int>(this.ComporeByRegTime);
                secondCompore = new Func<EllaLio.ProjectX.Common.GuildJoinApplyViewInfo, EllaLio.ProjectX.Common.GuildJoinApplyViewInfo, bool, int>(this.ComporeByScore);
                firstSortMode = this.m_timeSortUpMode;
                secondSortMode = this.m_scoreSortUpMode;
            }
            else
            {
                fisrtCompore = new Func<EllaLio.ProjectX.Common.GuildJoinApplyViewInfo, EllaLio.ProjectX.Common.GuildJoinApplyViewInfo, bool, int>(this.ComporeByScore);
                secondCompore = new Func<EllaLio.ProjectX.Common.GuildJoinApplyViewInfo, EllaLio.ProjectX.Common.GuildJoinApplyViewInfo, bool, int>(this.ComporeByRegTime);
                firstSortMode = this.m_scoreSortUpMode;
                secondSortMode = this.m_timeSortUpMode;
            }
            this.m_applyList.Sort(delegate (EllaLio.ProjectX.Common.GuildJoinApplyViewInfo lhs, EllaLio.ProjectX.Common.GuildJoinApplyViewInfo rhs) {
                int result = fisrtCompore(lhs, rhs, firstSortMode);
                if (result == 0)
                {
                    result = secondCompore(lhs, rhs, secondSortMode);
                }
                return result;
            });
        }

        /// <summary>
        /// Returns the sign of lhs minus rhs by m_time, flipped when up is false. With times 100
        /// and 200, up gives -1, so the earlier entry comes first, and down gives 1. A null lhs
        /// yields direction and a null rhs its negation, so a null entry goes last when ascending
        /// and first when descending.
        /// </summary>
        private int ComporeByRegTime(EllaLio.ProjectX.Common.GuildJoinApplyViewInfo lhs, EllaLio.ProjectX.Common.GuildJoinApplyViewInfo rhs, bool up)
        {
            int direction = up ? 1 : -1;
            if (lhs == null)
            {
                return direction;
            }
            if (rhs == null)
            {
                return -1 * direction;
            }
            if (lhs.m_basicInfo.m_time == rhs.m_basicInfo.m_time)
            {
                return 0;
            }
            return ((lhs.m_basicInfo.m_time > rhs.m_basicInfo.m_time) ? 1 : -1) * direction;
        }

        /// <summary>
        /// Same rule as ComporeByRegTime applied to m_evaluateScore, so with up set, lower scores
        /// come first.
        /// </summary>
        private int ComporeByScore(EllaLio.ProjectX.Common.GuildJoinApplyViewInfo lhs, EllaLio.ProjectX.Common.GuildJoinApplyViewInfo rhs, bool up)
        {
            int direction = up ? 1 : -1;
            if (lhs == null)
            {
                return direction;
            }
            if (rhs == null)
            {
                return -1 * direction;
            }
            if (lhs.m_playerSimplestInfo.m_evaluateScore == rhs.m_playerSimplestInfo.m_evaluateScore)
            {
                return 0;
            }
            return ((lhs.m_playerSimplestInfo.m_evaluateScore > rhs.m_playerSimplestInfo.m_evaluateScore) ? 1 : -1) * direction;
        }

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return this.layer;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return this.ctrl;
            }
        }

        /// <summary>
        /// One UI layer, loaded from this prefab path; the controller below attaches to its root by
        /// the layer name.
        /// </summary>
        private LayerDesc[] layer = new LayerDesc[] { 
            new LayerDesc
            { 
                m_layerName = "GuildApplyForListLayer",
                m_isUILayer = true,
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/Member/GuildApplyForListUIPrefab.prefab"
            }
        };
        private UITaskBase.UIControllerDesc[] ctrl = new UITaskBase.UIControllerDesc[] { 
            new UITaskBase.UIControllerDesc { m_attachLayerName = "GuildApplyForListLayer", m_attachPath = "./", m_ctrlName = "GuildApplyForListUIController", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildApplyForListUIController") }
        };

        /// <summary>
        /// Defaults: time is the main key, and both directions are descending since the flags start
        /// false. Resources reload on the first pass.
        /// </summary>
        public GuildMemberApplyForListUITask(string name) : base(name)
        {
            this.m_applyList = new List<EllaLio.ProjectX.Common.GuildJoinApplyViewInfo>();
            this.m_mainSortModeIsTime = true;
            this.m_isNeedReloadRes = true;
        }

        public enum PipeLineMaskType
        {
            Sort
        }
    }
}
