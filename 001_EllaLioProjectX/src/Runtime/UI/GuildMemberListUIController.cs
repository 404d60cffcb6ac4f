/*
 * Shows a guild's members in a pooled, recycling vertical scroll list, with sortable column
 * headers and a show or close animation. Setup runs once the bound fields are ready: each pooled
 * row is wired back to this controller, with one callback for clicks and one for when the row
 * needs data. UpdateView stores the member list, contribution leaders and resources, then refills
 * the scroll view. Each row later asks for its data by index through the fill callback. Clicks are
 * passed on to subscribers of the public event, and GetFirstItemIndex reads back the scroll
 * position so a later UpdateView can restore it.
 */
using EllaLio.ZendaNex.Runtime.UI;
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using MarchingBytes;
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildMemberListUIController : UIControllerBase
    {
        /// <summary>
        /// Raised with the clicked row's controller; any row wired during setup forwards its clicks
        /// here.
        /// </summary>
        public event Action<UIControllerBase> EventOnMemberItemClick;

        /// <summary>
        /// Set by UpdateView and read by the fill callback, so rows can only be filled correctly
        /// after UpdateView has run.
        /// </summary>
        private List<ProjectX.Common.GuildMemberInfo> m_members;
        private Dictionary<string, UnityEngine.Object> m_resData;
        private ProjectX.Common.GuildMemberInfo[] m_mostThreeContribute;
        /// <summary>
        /// Maps each sortable column type to the state controller that shows its arrow; filled
        /// during setup.
        /// </summary>
        Dictionary<ProjectX.Common.Client.LogicBlockGuildClient.MemberTitleType, CommonUIStateController> m_sortBtnStateDic;
        CommonUIStateController[] m_sortButtonArray;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_state;
        [AutoBind("./TitleGroup/StationGalaxy", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_buttonExGalaxy;
        [AutoBind("./TitleGroup/StationGalaxy", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_ctrlGalaxy;
        [AutoBind("./TitleGroup/Grade", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_buttonExGrade;
        [AutoBind("./TitleGroup/Grade", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_ctrlGrade;
        [AutoBind("./TitleGroup/MilitaryRank", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_buttonExMilitaryRank;
        [AutoBind("./TitleGroup/MilitaryRank", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_ctrlMilitaryRank;
        [AutoBind("./TitleGroup/Contribution", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_buttonExContribution;
        [AutoBind("./TitleGroup/Contribution", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_ctrlContribution;
        [AutoBind("./TitleGroup/OnLine", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_buttonExOnLine;
        [AutoBind("./TitleGroup/OnLine", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_ctrlOnLine;
        [AutoBind("./TitleGroup/Job", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_buttonExJob;
        [AutoBind("./TitleGroup/Job", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_ctrlJob;

        [AutoBind("./PeopleGroup/ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_memberItemRoot;
        [AutoBind(
             "./PeopleGroup/ItemRoot/GuildMemberItemUIPrefab",
             AutoBindAttribute.InitState.NotInit,
             false)]
        public GameObject m_memberItemObj;
        [AutoBind("./PeopleGroup/ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect m_loopScrollView;
        [AutoBind("./PeopleGroup/ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool m_easyPool;

        /// <summary>
        /// Must match the pool name configured on m_easyPool, since setup looks up both the pool
        /// info and the pooled objects by this name.
        /// </summary>
        public const string MemberItemUIPrefab = "GuildMemberItemUIPrefab";


        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // Five column types are mapped here; UpdateSortButtonState walks exactly these
            // entries.
            m_sortBtnStateDic = new Dictionary<ProjectX.Common.Client.LogicBlockGuildClient.MemberTitleType, CommonUIStateController>();
            m_sortBtnStateDic.Add(ProjectX.Common.Client.LogicBlockGuildClient.MemberTitleType.Job,m_ctrlJob);
            m_sortBtnStateDic.Add(ProjectX.Common.Client.LogicBlockGuildClient.MemberTitleType.Grade, m_ctrlGrade);
            m_sortBtnStateDic.Add(ProjectX.Common.Client.LogicBlockGuildClient.MemberTitleType.StationGalaxy, m_ctrlGalaxy);
            m_sortBtnStateDic.Add(ProjectX.Common.Client.LogicBlockGuildClient.MemberTitleType.Contribution, m_ctrlContribution);
            m_sortBtnStateDic.Add(ProjectX.Common.Client.LogicBlockGuildClient.MemberTitleType.LastOnLine, m_ctrlOnLine);

            // The pool's prefab is pointed at the row object already under ItemRoot before
            // CreatePools runs, so the pools are built from that template.
            PrefabControllerCreater.CreateAllControllers(m_memberItemObj);
            PoolInfo poolInfo = m_easyPool.GetPoolInfoByName(MemberItemUIPrefab);
            poolInfo.prefab = m_memberItemObj;
            m_easyPool.CreatePools();

            // Every object now in the pool is initialised and registered for click and fill
            // callbacks; rows are recycled, so this wiring is done once rather than per refill.
            var objs = m_easyPool.GetObjectPoolByName(MemberItemUIPrefab);
            foreach (var poolObj in objs)
            {
                GuildMemberItemUIController memberItem = poolObj.gameObject.GetComponent<GuildMemberItemUIController>();
                memberItem.Init();
                memberItem.RegisterItemClickEvent(OnMemberItemClick);
                memberItem.RegisterItemNeedFillEvent(OnMemberItemFill);
            }
        }


        /// <summary>
        /// firstIndex is an item index, usually the value from GetFirstItemIndex, used to keep the
        /// scroll position across a refresh.
        /// </summary>
        public void UpdateView(List<ProjectX.Common.GuildMemberInfo> members, ProjectX.Common.GuildMemberInfo[] mostThreeContribute, Dictionary<string, UnityEngine.Object> resData, int firstIndex)
        {
            m_members = members;
            m_resData = resData;
            m_mostThreeContribute = mostThreeContribute;
            this.m_loopScrollView.totalCount = members.Count;
            // An index past the end falls back to the top, e.g. 30 members with firstIndex 45
            // refills from index 0.
            int index = firstIndex < members.Count ? firstIndex : 0;
            this.m_loopScrollView.RefillCells(index);
        }

        public void UpdateSortButtonState(ProjectX.Common.Client.LogicBlockGuildClient.MemberTitleType type, ProjectX.Common.Client.LogicBlockGuildClient.MemberTitleArrowState states)
        {
            // Every mapped column is reset on each call, so only the chosen column shows the given
            // arrow and the rest show "Down".
            foreach (var kv in m_sortBtnStateDic)
            {
                // Stays "Down" for other columns, and also for the chosen column if the arrow
                // state is none of the three cases below.
                string state = "Down";
                if (kv.Key == type)
                {
                    switch (states)
                    {
                        case ProjectX.Common.Client.LogicBlockGuildClient.MemberTitleArrowState.Down:
                            state = "Down";
                            break;
                        case ProjectX.Common.Client.LogicBlockGuildClient.MemberTitleArrowState.Up:
                            state = "Up";
                            break;
                        case ProjectX.Common.Client.LogicBlockGuildClient.MemberTitleArrowState.Empty:
                            state = "Empty";
                            break;
                    }
                }
                kv.Value.SetToUIStateExtra(state, false, true);
            }
        }
        private void OnMemberItemClick(UIControllerBase ctrl)
        {
            if (EventOnMemberItemClick != null)
            {
                EventOnMemberItemClick(ctrl);
            }
        }

        /// <summary>
        /// Called by a pooled row when the scroll view assigns it an index; the row reports its own
        /// index and is filled from m_members.
        /// </summary>
        private void OnMemberItemFill(UIControllerBase ctrl)
        {
            GuildMemberItemUIController item = ctrl as GuildMemberItemUIController;
            int index = item.GetItemIndex();
            // Out-of-range indices, for example after the list shrinks, are logged and leave the
            // row's old content unchanged.
            if (index >= 0 && m_members.Count > index)
            {
                ProjectX.Common.GuildMemberInfo member = m_members[index];
                item.UpdateView(member, IsPlayerSelf(member), m_mostThreeContribute, m_resData);
            }
            else
            {
                Debug.LogError("成员数据获取错误：Index=" + index);
            }
        }

        /// <summary>
        /// Builds a parallel process that moves the root state controller to "Show" or "Close"; the
        /// caller runs it.
        /// </summary>
        public UIProcess GetProcess(bool show, bool isImmediateComplete)
        {
            string state = show ? "Show" : "Close";
            UIPlayingEffectInfo effectInfo = new UIPlayingEffectInfo(
                 m_state, state, isImmediateComplete, false);

            var sequence = UIProcessFactory.CreateCommonUIStateEffectProcess(
                 UIProcess.ProcessExecMode.Parallel, effectInfo);

            return sequence;
        }

        /// <summary>
        /// Returns 0 when no row is visible or the first visible object has no row controller.
        /// </summary>
        public int GetFirstItemIndex()
        {
            int firstIndex = 0;
            GameObject firstObj = m_loopScrollView.GetFirstGameObjectInViewRect();
            if (firstObj != null)
            {
                GuildMemberItemUIController controller = firstObj.GetComponent<GuildMemberItemUIController>();
                firstIndex = controller == null ? 0 : controller.GetItemIndex();
            }

            return firstIndex;
        }

        /// <summary>
        /// A member counts as the local player when its basic info's game user id equals the one in
        /// the current player context; a null member or null basic info gives false.
        /// </summary>
        private bool IsPlayerSelf(ProjectX.Common.GuildMemberInfo member)
        {
            var playerCtx = EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext;
            if (member != null && member.m_basicInfo != null && playerCtx.m_gameUserId == member.m_basicInfo.m_gameUserId)
                return true;

            return false;
        }


    }



}
