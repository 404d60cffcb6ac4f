/*
 * Drives a guild job-management panel with two tabs: a member tab listing each member's jobs and a
 * jurisdiction tab showing which permissions each job grants. OnBindFiledsCompleted runs once at
 * setup. It builds one header item per configured job for each tab, prepares four object pools
 * whose recycled items call back into the fill handlers below, and links the header, name and
 * content scroll rects of each tab so they move together. UpdateView stores the members, job
 * infos, editor id and resources it receives, then refills only the active tab. The fill handlers
 * read those stored lists by item index, so UpdateView must run before any refill happens. Clicks
 * from header items, rows and tab buttons are raised again through the public events.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI.CrossScroll;
using MarchingBytes;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildMemberJobCtrlUIController : UIControllerBase
    {
        /// <summary>
        /// Hint controller fetched at the end of OnBindFiledsCompleted and hidden there at once. It
        /// is public, so outside code shows it when needed.
        /// </summary>
        public GuildMemberJobCtrlChangeJobHintController m_changeJobHintCtrl;
        #region AutoBind Property
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_rootState;

        [AutoBind("./Member/TitleGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CrossHorScrollRect m_memberTitleScrollRect;

        [AutoBind("./Jurisdiction/TitleGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CrossHorScrollRect m_jurTitleScrollRect;

        [AutoBind("./ItemRoot/TitleItem", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_titleItem;

        [AutoBind("./Member/TitleGroup/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_memberTitleSrContent;

        [AutoBind("./Jurisdiction/TitleGroup/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_jurTitleSrContent;

        /// <summary>
        /// The scroll rect and its object pool are bound from the same node, so every list's pool
        /// lives on the object that scrolls it.
        /// </summary>
        [AutoBind("./Jurisdiction/NameGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CrossScrollRect m_jurNameSr;

        [AutoBind("./Jurisdiction/NameGroup", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool m_jurNamePool;

        [AutoBind("./Jurisdiction/ContentGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CrossScrollRect m_jurContentSr;

        [AutoBind("./Jurisdiction/ContentGroup", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool m_jurContentPool;

        [AutoBind("./Member/NameGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CrossScrollRect m_memberNameSr;

        [AutoBind("./Member/NameGroup", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool m_memberNamePool;

        [AutoBind("./Member/ContentGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CrossScrollRect m_memberContentSr;

        [AutoBind("./Member/ContentGroup", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool m_memberContentPool;

        [AutoBind("./MemberButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_memberTabBtn;

        [AutoBind("./MemberButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_memberTabState;

        [AutoBind("./JurisdictionButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_jurTabBtn;

        [AutoBind("./JurisdictionButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_jurTabState;

        [AutoBind("./Jurisdiction", AutoBindAttribute.InitState.NotInit, false)]
        public CrossScrollController m_scrollJurCtrl;

        [AutoBind("./Member", AutoBindAttribute.InitState.NotInit, false)]
        public CrossScrollController m_scrollMemberCtrl;

        [AutoBind("./ChangeJobHint", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_changeJobHint;
        #endregion

        /// <summary>
        /// Forwarded events; a subscriber receives them through the private handlers at the bottom,
        /// which do nothing when no one is subscribed.
        /// </summary>
        public event Action<GuildJobCtrlMemberNameItemController> EventOnMemberNameItemClick;
        public event Action<UIControllerBase> EventOnTitleItemClick;
        public event Action<GuildMemberJobCtrlUITask.TabType> EventOnTabBtnClick;
        public event Action<int, ConfigData.GuildJobType> EventOnEditJobUnitClick;

        /// <summary>
        /// User id of the member being edited. Rows whose game user id equals it are flagged as
        /// local in both member fill handlers.
        /// </summary>
        private string m_curEditUserId;
        private GuildMemberJobCtrlUITask.TabType m_curTab;
        /// <summary>
        /// Order of this list decides column order: entry i of the bool array built in
        /// OnJurContentItemFill belongs to m_jobInfos[i].
        /// </summary>
        private List<GuildMemberJobCtrlUITask.JobInfo> m_jobInfos;
        /// <summary>
        /// Built lazily on the first jurisdiction refresh and then kept for later refreshes.
        /// </summary>
        private List<ConfigDataGuildPermissionInfo> m_permissionInfoList;
        private List<GuildMemberInfo> m_members;
        private Dictionary<string, UnityEngine.Object> m_resData;
        /// <summary>
        /// Permissions granted by the viewer's own jobs, rebuilt by InitSelfPermission on each
        /// member-tab refresh. A permission granted by two held jobs appears twice.
        /// </summary>
        private List<GuildPermission> m_selfPermissions = new List<GuildPermission>();
        /// <summary>
        /// Maps each job to the permission needed to assign it; filled once during setup and handed
        /// to every member job row.
        /// </summary>
        private Dictionary<GuildJobType, GuildPermission> m_perToJobDic = new Dictionary<GuildJobType, GuildPermission>();
        /// <summary>
        /// Leader-transfer target and deadline, read from the guild base info on each member-tab
        /// refresh; rows use them to mark the pending new leader.
        /// </summary>
        private string m_leaderTransferTargetUserId;
        private DateTime m_leaderTransferEndTime;
        private List<GuildJobCtrlTitleItemController> m_memberTitleItemList;
        private List<GuildJobCtrlTitleItemController> m_jurTitleItemList;

        private bool m_resetMemberHorizontalScroll = true;
        private bool m_resetJurHorizontalScroll = true;
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            m_memberTitleItemList = new List<GuildJobCtrlTitleItemController>();
            m_jurTitleItemList = new List<GuildJobCtrlTitleItemController>();
            // The template is prepared before it is cloned, because each clone below is read with
            // GetComponent for its title controller.
            PrefabControllerCreater.CreateAllControllers(m_titleItem);
            Dictionary<int, ConfigDataGuildJobInfo> jobInfoDic = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGuildJobInfo();
            // Each configured job yields two header items, one per tab, in dictionary enumeration
            // order. Only the member-tab headers get the click handler, so jurisdiction headers
            // never raise EventOnTitleItemClick.
            foreach (var jobInfo in jobInfoDic.Values)
            {
                var item = UnityEngine.Object.Instantiate(m_titleItem);
                item.transform.SetParent(m_memberTitleSrContent.transform, false);
                var memberCtrl = item.GetComponent<GuildJobCtrlTitleItemController>();
                memberCtrl.Init((ConfigData.GuildJobType)jobInfo.ID);
                memberCtrl.RegisterItemClickEvent(OnTitleItemClick);
                m_memberTitleItemList.Add(memberCtrl);
                var titleItemObj = UnityEngine.Object.Instantiate(m_titleItem);
                titleItemObj.transform.SetParent(m_jurTitleSrContent.transform, false);
                var jurCtrl = titleItemObj.GetComponent<GuildJobCtrlTitleItemController>();
                jurCtrl.Init((ConfigData.GuildJobType)jobInfo.ID);
                m_jurTitleItemList.Add(jurCtrl);
            }

            #region 初始化列表对象池与滚动联动
            // Same pattern for all four pools: prepare the pool prefab, create the pools, then
            // initialize every pooled instance once and attach its fill callback, so recycled
            // items only need refilling later.
            var jurNameInfo = m_jurNamePool.GetPoolInfoByName("JurisdictionNameItem");
            PrefabControllerCreater.CreateAllControllers(jurNameInfo.prefab);
            m_jurNamePool.CreatePools();

            var jurNameQueue = m_jurNamePool.GetObjectPoolByName("JurisdictionNameItem");
            foreach (var unit in jurNameQueue)
            {          
                var ctrl = unit.gameObject.GetComponent<GuildJobCtrlJurisdictionNameItemController>();
                ctrl.Init();
                ctrl.RegisterItemNeedFillEvent(OnJurItemFill);
            }

            var jurInfo = m_jurContentPool.GetPoolInfoByName("JurisdictionContentItem");
            PrefabControllerCreater.CreateAllControllers(jurInfo.prefab);
            m_jurContentPool.CreatePools();

            var jurContentQueue = m_jurContentPool.GetObjectPoolByName("JurisdictionContentItem");
            foreach (var unit in jurContentQueue)
            {
                var ctrl = unit.gameObject.GetComponent<GuildJobCtrlJurisdictionContentItemController>();
                ctrl.Init();
                ctrl.RegisterItemNeedFillEvent(OnJurContentItemFill);
            }

            var memberInfo = m_memberContentPool.GetPoolInfoByName("MemberJobItem");
            PrefabControllerCreater.CreateAllControllers(memberInfo.prefab);
            m_memberContentPool.CreatePools();

            var memberJobQueue = m_memberContentPool.GetObjectPoolByName("MemberJobItem");
            foreach (var unit in memberJobQueue)
            {
                var ctrl = unit.gameObject.GetComponent<GuildJobCtrlMemberJobItemController>();
                ctrl.Init();
                ctrl.RegisterItemNeedFillEvent(OnMemberContentItemFill);
                // Member job rows also forward clicks on a single job cell as a row index plus job
                // type.
                ctrl.EventOnUnitClick += OnContentUnitItemClick;
            }

            var memberNameInfo = m_memberNamePool.GetPoolInfoByName("MemberNameItem");
            PrefabControllerCreater.CreateAllControllers(memberNameInfo.prefab);
            m_memberNamePool.CreatePools();

            var memberNameQueue = m_memberNamePool.GetObjectPoolByName("MemberNameItem");
            foreach (var unit in memberNameQueue)
            {
                var ctrl = unit.gameObject.GetComponent<GuildJobCtrlMemberNameItemController>();
                ctrl.Init();
                ctrl.RegisterItemNeedFillEvent(OnMemberNameItemFill);
                ctrl.EventOnNameItemClick += OnMemberNameItemClick;
            }

            // Ties each tab's header, name column and content grid together: the header scrolls
            // with the content horizontally and the name column with it vertically.
            m_scrollJurCtrl.OnInit(m_jurTitleScrollRect, m_jurNameSr, m_jurContentSr);
            m_scrollMemberCtrl.OnInit(m_memberTitleScrollRect, m_memberNameSr, m_memberContentSr);
            #endregion

            // Default maps to GuildPermission_None. FlagShipDriver maps to the drive permission
            // rather than an appoint permission.
            m_perToJobDic.Add(GuildJobType.GuildJobType_Leader, GuildPermission.GuildPermission_TransferGuildLeader);
            m_perToJobDic.Add(GuildJobType.GuildJobType_Manager, GuildPermission.GuildPermission_AppointManager);
            m_perToJobDic.Add(GuildJobType.GuildJobType_HROfficer, GuildPermission.GuildPermission_AppointHROfficer);
            m_perToJobDic.Add(GuildJobType.GuildJobType_SupportOfficer, GuildPermission.GuildPermission_AppointSupportOfficer);
            m_perToJobDic.Add(GuildJobType.GuildJobType_DiplomatOfficer, GuildPermission.GuildPermission_AppointDiplomatOfficer);
            m_perToJobDic.Add(GuildJobType.GuildJobType_FleetOfficer, GuildPermission.GuildPermission_AppointFleetOfficer);
            m_perToJobDic.Add(GuildJobType.GuildJobType_Default, GuildPermission.GuildPermission_None);
            m_perToJobDic.Add(GuildJobType.GuildJobType_FlagShipDriver, GuildPermission.GuildPermission_FlagShipDrive);
            SetButtonClickListener("m_memberTabBtn", OnMemberTabBtnClick);
            SetButtonClickListener("m_jurTabBtn", OnJurisdictionTabBtnClick);

            PrefabControllerCreater.CreateAllControllers(m_changeJobHint);
            m_changeJobHintCtrl = m_changeJobHint.GetComponent<GuildMemberJobCtrlChangeJobHintController>();
            // The hint starts hidden; the second argument is passed as true, presumably to skip
            // any transition.
            m_changeJobHintCtrl.Show(false, true);

        }

        /// <summary>
        /// Returns the item index of the first member job row inside the view rect. It returns 0
        /// when nothing is visible or the visible object has no row controller, so an empty list
        /// also gives 0.
        /// </summary>
        public int GetFirstItemIndex()
        {
            int firstIndex = 0;
            var firstItem = m_memberContentSr.GetFirstGameObjectInViewRect();
            if (firstItem != null)
            {
                var itemCtrl = firstItem.GetComponent<GuildJobCtrlMemberJobItemController>();
                if (itemCtrl != null)
                {
                    firstIndex = itemCtrl.GetItemIndex();
                }
            }
            return firstIndex;
        }
        /// <summary>
        /// Builds a serial process that plays the root state "Show" or "Close", with immediate
        /// passed through so the caller can skip the animation.
        /// </summary>
        public UIProcess GetProcess(bool show, bool immediate)
        {
            string stateName = show ? "Show" : "Close";

            UIPlayingEffectInfo commonUIStateController = new UIPlayingEffectInfo(m_rootState, stateName, immediate, false);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial, commonUIStateController);
        }

        /// <summary>
        /// The lists and dictionary are stored as references, not copied. Changes the caller makes
        /// later are seen by later fills. Header state is refreshed before the active tab's rows
        /// are refilled, and the tab buttons are updated last.
        /// </summary>
        public void UpdateView(List<GuildMemberInfo> members, List<GuildMemberJobCtrlUITask.JobInfo> jobInfos, GuildMemberJobCtrlUITask.TabType tab
            , string curEditUseId, ConfigData.GuildJobType mainSortType, LogicBlockGuildClient.MemberTitleArrowState mainJobArrow
            , Dictionary<string, UnityEngine.Object> resData, bool resetHorizontalScroll = false)
        {
            m_curEditUserId = curEditUseId;
            m_members = members;
            m_jobInfos = jobInfos;
            m_curTab = tab;
            m_resData = resData;
            if (resetHorizontalScroll)
            {
                // Horizontal reset is applied to both tabs, not only the one being shown.
                ResetContentHorizontalPos();
            }
            UpdateTitleState(mainSortType, mainJobArrow, resData);
            switch (tab)
            {
                case GuildMemberJobCtrlUITask.TabType.Member:
                    UpdateMemberView();
                    break;
                case GuildMemberJobCtrlUITask.TabType.Jurisdiction:
                    UpdateJurView();
                    break;
                default:
                    break;
            }
            UpdateTabBtnState();
        }

        /// <summary>
        /// Does nothing when there is no ProjectX player context or guild logic block, leaving the
        /// list as it was.
        /// </summary>
        private void UpdateMemberView()
        {
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx!=null)
            {
                var guildLb = ctx.GetLBGuild();
                if (guildLb!=null)
                {
                    m_leaderTransferTargetUserId = guildLb.GetGuildBaseInfo().m_leaderTransferTargetUserId;
                    m_leaderTransferEndTime = guildLb.GetGuildBaseInfo().m_leaderTransferEndTime;
                    // Self permissions must be rebuilt before the refill below, because
                    // OnMemberContentItemFill reads them for every row.
                    InitSelfPermission();
                    var index = guildLb.GuildMemberFirstActiveIndex;
                    // Resets the saved first active index only when it exceeds the member count.
                    // For example, a saved 30 with 12 members starts at 0, while a saved 5 keeps
                    // the list at row 5.
                    if (m_members.Count < guildLb.GuildMemberFirstActiveIndex)
                    {
                        index = 0;
                    }
                    // Name and content scrolls get the same count and start index so each name
                    // stays level with its job row.
                    m_memberNameSr.totalCount = m_members.Count;
                    m_memberNameSr.RefillCells(index);
                    m_memberContentSr.totalCount = m_members.Count;
                    m_memberContentSr.RefillCells(index);
                }
            }
        }

        /// <summary>
        /// Moves the content and header of each tab back to x = 0 while keeping y and z, so the
        /// vertical position survives. Each tab's pair is skipped when any of its references is
        /// null.
        /// </summary>
        private void ResetContentHorizontalPos()
        {
            if (m_memberContentSr!= null && m_memberContentSr.content != null && m_memberTitleSrContent != null)
            {
                var contentPos = m_memberContentSr.content.localPosition;
                m_memberContentSr.content.localPosition = new Vector3(0, contentPos.y, contentPos.z);
                var titlePos = m_memberTitleSrContent.transform.localPosition;
                m_memberTitleSrContent.transform.localPosition = new Vector3(0, titlePos.y, titlePos.z);
            }
            if (m_jurContentSr != null && m_jurContentSr.content != null && m_jurTitleSrContent != null)
            {
                var contentPos = m_jurContentSr.content.localPosition;
                m_jurContentSr.content.localPosition = new Vector3(0, contentPos.y, contentPos.z);
                var titlePos = m_jurTitleSrContent.transform.localPosition;
                m_jurTitleSrContent.transform.localPosition = new Vector3(0, titlePos.y, titlePos.z);
            }
        }

        /// <summary>
        /// Permission rows follow the enumeration order of the config dictionary's values. Both
        /// columns always restart from row 0, unlike the member tab, which restores a saved index.
        /// </summary>
        private void UpdateJurView()
        {
            if (m_permissionInfoList == null)
            {
                m_permissionInfoList = new List<ConfigDataGuildPermissionInfo>();
                var allPermissioonInfo = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGuildPermissionInfo();
                var list = allPermissioonInfo.Values.ToList();
                for (int i = 0;i < list.Count; i++)
                {
                    m_permissionInfoList.Add(list[i]);
                }
            }
            m_jurNameSr.totalCount = m_permissionInfoList.Count;
            m_jurNameSr.RefillCells(0);
            m_jurContentSr.totalCount = m_permissionInfoList.Count;
            m_jurContentSr.RefillCells(0);
        }

        /// <summary>
        /// On the member tab, only the header whose job equals mainSortType shows mainJobArrow;
        /// every other header shows Down. For example, sorting by Manager with arrow Up gives
        /// Manager Up and all others Down. Jurisdiction headers always show Down.
        /// </summary>
        private void UpdateTitleState(ConfigData.GuildJobType mainSortType, LogicBlockGuildClient.MemberTitleArrowState mainJobArrow
            , Dictionary<string, UnityEngine.Object> resData)
        {
            if (m_curTab==GuildMemberJobCtrlUITask.TabType.Member)
            {
                foreach (var ctrl in m_memberTitleItemList)
                {
                    var jobInfo = GetJobInfo(ctrl);
                    var type = ctrl.GetJobType();
                    var arrowState = type == mainSortType ? mainJobArrow : LogicBlockGuildClient.MemberTitleArrowState.Down;
                    ctrl.UpdateView(jobInfo, arrowState, m_curTab, resData);
                }
            }
            else
            {
                foreach (var ctrl in m_jurTitleItemList)
                {
                    var jobInfo = GetJobInfo(ctrl);
                    ctrl.UpdateView(jobInfo, LogicBlockGuildClient.MemberTitleArrowState.Down, GuildMemberJobCtrlUITask.TabType.Jurisdiction, resData);
                }
            }
        }

        /// <summary>
        /// Linear search returning the first job info whose config ID equals the header's job type,
        /// or null when none matches.
        /// </summary>
        private GuildMemberJobCtrlUITask.JobInfo GetJobInfo(GuildJobCtrlTitleItemController ctrl)
        {
            GuildMemberJobCtrlUITask.JobInfo info = null;
            var type = ctrl.GetJobType();
            for (int i = 0;i<m_jobInfos.Count;i++)
            {
                if (m_jobInfos[i].cfgInfo.ID == (int)type)
                {
                    info = m_jobInfos[i];
                    break; 
                }
            }
            return info;
        }

        /// <summary>
        /// Only the Jurisdiction tab selects the jurisdiction button; any other tab value leaves
        /// the member button selected.
        /// </summary>
        private void UpdateTabBtnState()
        {
            var memberBtnState = "Select";
            var jurBtnState = "UnSelect";
            if (m_curTab == GuildMemberJobCtrlUITask.TabType.Jurisdiction)
            {
                memberBtnState = "UnSelect";
                jurBtnState = "Select";
            }
            m_memberTabState.SetToUIStateExtra(memberBtnState);
            m_jurTabState.SetToUIStateExtra(jurBtnState);
        }
        
        /// <summary>
        /// Cleared first so permissions from an earlier refresh do not linger. For each job the
        /// viewer holds, it appends the permission list of the matching job info. A held job
        /// missing from m_jobInfos adds nothing, and the method reads m_jobInfos, so UpdateView
        /// must have set it already.
        /// </summary>
        private void InitSelfPermission()
        {
            m_selfPermissions.Clear();
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx != null)
            {
                var guildLb = ctx.GetLBGuild();
                if (guildLb != null)
                {
                    var myGuild = guildLb.GetSelfGuild();
                    var selfInfo = myGuild.GetMember(ctx.m_gameUserId);
                    var jobList = selfInfo.GetGuildJob();
                    foreach (var job in jobList)
                    {
                        foreach (var jobInfo in m_jobInfos)
                        {
                            if (job == (ConfigData.GuildJobType)jobInfo.cfgInfo.ID)
                            {
                                m_selfPermissions.AddRange(jobInfo.cfgInfo.PermissionList);
                            }
                        }
                    }
                }
            }
        }
        #region ItemFill Event

        /// <summary>
        /// The row index from the pooled item points straight into m_permissionInfoList, which
        /// UpdateJurView sized the scroll rect to.
        /// </summary>
        private void OnJurItemFill(UIControllerBase ctrl)
        {
            var itemCtrl = ctrl as GuildJobCtrlJurisdictionNameItemController;
            if (itemCtrl != null)
            {
                int index = itemCtrl.GetItemIndex();
                ConfigDataGuildPermissionInfo cfgInfo = m_permissionInfoList[index];
                itemCtrl.UpdateView(cfgInfo);
            }
        }

        /// <summary>
        /// One bool per job, in m_jobInfos order, true when that job's permission list contains
        /// this permission; the permission config ID is cast to GuildPermission for the test. For
        /// example, with three jobs where only the first grants it, the result is {true, false,
        /// false}.
        /// </summary>
        private void OnJurContentItemFill(UIControllerBase ctrl)
        {
            var itemCtrl = ctrl as GuildJobCtrlJurisdictionContentItemController;
            if (itemCtrl != null)
            {
                int index = itemCtrl.GetItemIndex();
                ConfigDataGuildPermissionInfo cfgInfo = m_permissionInfoList[index];
                bool[] isCanUse = new bool[m_jobInfos.Count];
                int tag = 0;
                foreach (var jobInfo in m_jobInfos)
                {
                    isCanUse[tag++] = jobInfo.cfgInfo.PermissionList.Contains((GuildPermission)cfgInfo.ID);
                }
                itemCtrl.UpdateView(cfgInfo, isCanUse);
            }
        }

        /// <summary>
        /// isLoacal is true only for the row of the member whose id was passed to UpdateView as the
        /// current editor.
        /// </summary>
        private void OnMemberNameItemFill(UIControllerBase ctrl)
        {
            var itemCtrl = ctrl as GuildJobCtrlMemberNameItemController;
            if (itemCtrl != null)
            {
                int index = itemCtrl.GetItemIndex();
                var member = m_members[index];
                bool isLoacal = member.m_basicInfo.m_gameUserId == m_curEditUserId;
                itemCtrl.UpdateView(m_members[index], isLoacal, m_resData);
            }
        }
     
        private void OnMemberContentItemFill(UIControllerBase ctrl)
        {
            var itemCtrl = ctrl as GuildJobCtrlMemberJobItemController;
            if (itemCtrl != null)
            {
                var info = m_members[itemCtrl.GetItemIndex()];
                bool isLoacal = info.m_basicInfo.m_gameUserId == m_curEditUserId;
                var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                // A row counts as the transfer target only when a player context exists, the user
                // id matches the stored target and the deadline is at or after current server
                // time. For example, a deadline one minute in the past gives false even for the
                // matching user.
                bool isTargetUser = ctx != null && info.m_basicInfo.m_gameUserId == m_leaderTransferTargetUserId && m_leaderTransferEndTime >= ctx.GetCurrServerTime();
                // The row gets the viewer's permissions and the job-to-permission table together
                // with the two flags.
                itemCtrl.UpdateView(info, m_selfPermissions, m_perToJobDic, isTargetUser, isLoacal);
            }
        }
        #endregion

        #region 事件转化
        /// <summary>
        /// Each forwarder raises its public counterpart and passes the arguments through unchanged.
        /// </summary>
        private void OnTitleItemClick(UIControllerBase ctrl)
        {
            EventOnTitleItemClick?.Invoke(ctrl);
        }

        private void OnMemberNameItemClick(GuildJobCtrlMemberNameItemController ctrl)
        {
            EventOnMemberNameItemClick?.Invoke(ctrl);
        }

        /// <summary>
        /// The two tab handlers ignore the clicked controller and raise a fixed tab value.
        /// </summary>
        private void OnMemberTabBtnClick(UIControllerBase ctrl)
        {
            EventOnTabBtnClick?.Invoke(GuildMemberJobCtrlUITask.TabType.Member);
        }

        /// <summary>
        /// The row index and job type come from the member job row that was clicked and are passed
        /// on as they are.
        /// </summary>
        private void OnContentUnitItemClick(int index, GuildJobType job)
        {
            EventOnEditJobUnitClick?.Invoke(index, job);
        }

        private void OnJurisdictionTabBtnClick(UIControllerBase ctrl)
        {
            EventOnTabBtnClick?.Invoke(GuildMemberJobCtrlUITask.TabType.Jurisdiction);
        }
        #endregion
    }
}
