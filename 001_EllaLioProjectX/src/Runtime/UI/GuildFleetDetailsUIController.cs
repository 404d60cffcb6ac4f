/*
 * Drives the fleet details window for the task that owns it and holds no fleet data of its own.
 * The task pushes values in through the Update methods: the name and counts, the filled positions
 * and personal settings, the sort arrows and the member count of the list. The member list is a
 * LoopVerticalScrollRect backed by an EasyObjectPool of rows; each row that needs data raises
 * EventOnMemberItemFilled, and the task fills it by its index. A sort header click only reports
 * the next sort type through EventOnSortTypeChanged; the arrows and m_currSortType change when the
 * task calls UpdateSortState.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using MarchingBytes;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The fleet details window: the fleet's name, counts and formation, which positions are
    /// filled, the player's own refuse-jump and refuse-formation settings, the sortable member
    /// list (pooled rows filled on demand by the task) and the formation description prompt.
    /// </summary>
    public class GuildFleetDetailsUIController : UIControllerBase
    {
        /// <summary>
        /// The member list's order: a column, ascending (Up) or descending (Down).
        /// </summary>
        public enum GuildFleetDetailSortType
        {
            /// <summary>
            /// Each column has an Up and a Down entry, and OnSortButtonClick and SetSortButtonState
            /// take them in pairs.
            /// </summary>
            NameUp,
            NameDown,
            ShipNameUp,
            ShipNameDown,
            LocationUp,
            LocationDown,
            FleetPositionUp,
            FleetPositionDown,
        }

        private const string StateShow = "Show";
        private const string StateClose = "Close";
        /// <summary>
        /// Normal serves both a filled position and a column that is not sorted; Empty marks an
        /// unfilled position.
        /// </summary>
        private const string StateNormal = "Normal";
        private const string StateEmpty = "Empty";
        /// <summary>
        /// On and Off show the personal refuse settings; Up and Down show the sorted column's
        /// arrow.
        /// </summary>
        private const string StateOn = "On";
        private const string StateOff = "Off";
        private const string StateUp = "Up";
        private const string StateDown = "Down";
        /// <summary>
        /// The name of the pool inside MemberItemPool whose prefab becomes MemberItemTemplate.
        /// </summary>
        private const string MemberItemPoolName = "GuildFleetMemberInfoUIPrefab";

        /// <summary>
        /// Changed only by UpdateSortState, and OnSortButtonClick reads it to pick the next order;
        /// before the first update, a click on the position header asks for FleetPositionDown.
        /// </summary>
        private GuildFleetDetailSortType m_currSortType = GuildFleetDetailSortType.FleetPositionUp;
        /// <summary>
        /// Keeps CreateMemberItemPool from setting up the pool a second time.
        /// </summary>
        private bool m_isPoolCreated;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainStateCtrl;
        /// <summary>
        /// ReturnButton, CloseButton, the manual-join toggle, the formation dropdown and its three
        /// buttons, the two settings buttons and the prompt background get no listener in this
        /// class; they are public for the owner to wire.
        /// </summary>
        [AutoBind("./BGImages/ReturnButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button ReturnButton;
        [AutoBind("./BGImages/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button CloseButton;
        [AutoBind("./FleetInfoGroup/FleetNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text FleetNameText;
        [AutoBind("./FleetInfoGroup/MemberCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MemberCountText;
        [AutoBind("./FleetInfoGroup/OnLineCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text OnLineCountText;
        [AutoBind("./FleetInfoGroup/NearByCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NearByCountText;
        [AutoBind("./FleetInfoGroup/AllowToJoinFleetManualToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle AllowToJoinFleetManualToggle;
        [AutoBind("./FleetInfoGroup/FormationGroup/Dropdown", AutoBindAttribute.InitState.NotInit, false)]
        public Dropdown FormationGroupDropdown;
        [AutoBind("./FleetInfoGroup/FormationGroup/FormationDescButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button FormationDescButton;
        [AutoBind("./FleetInfoGroup/FormationGroup/StartUsingButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button StartUsingButton;
        [AutoBind("./FleetInfoGroup/FormationGroup/DissolveUsingButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button DissolveUsingButton;

        /// <summary>
        /// Each position's state shows Normal when filled and Empty when not; UpdateFleetState sets
        /// them.
        /// </summary>
        [AutoBind("./PositionGroup/Commander", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CommanderStateCtrl;
        [AutoBind("./PositionGroup/Navigator", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController NavigatorStateCtrl;
        [AutoBind("./PositionGroup/FireController", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController FireControllerStateCtrl;

        /// <summary>
        /// Shown only while the player is in this fleet; SetGuildFleetPersonalSetting switches it.
        /// </summary>
        [AutoBind("./PersonalSettingGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject PersonalSettingGroup;
        /// <summary>
        /// Each setting binds a Button and a state controller on the same object, and the state
        /// shows On or Off.
        /// </summary>
        [AutoBind("./PersonalSettingGroup/RejectJumpButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button RejectJumpButton;
        [AutoBind("./PersonalSettingGroup/RejectJumpButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController RejectJumpStateCtrl;
        [AutoBind("./PersonalSettingGroup/RejectFormationButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button RejectFormationButton;
        [AutoBind("./PersonalSettingGroup/RejectFormationButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController RejectFormationStateCtrl;

        /// <summary>
        /// Each sort header binds a Button, whose click goes to OnSortButtonClick with the column's
        /// Up and Down pair, and a state controller that shows the arrow.
        /// </summary>
        [AutoBind("./MemberGroup/TitleGroup/NameButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button NameSortButton;
        [AutoBind("./MemberGroup/TitleGroup/NameButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController NameSortStateCtrl;
        [AutoBind("./MemberGroup/TitleGroup/ShipNameButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button ShipNameSortButton;
        [AutoBind("./MemberGroup/TitleGroup/ShipNameButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ShipNameSortStateCtrl;
        [AutoBind("./MemberGroup/TitleGroup/LocationButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button LocationSortButton;
        [AutoBind("./MemberGroup/TitleGroup/LocationButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController LocationSortStateCtrl;
        [AutoBind("./MemberGroup/TitleGroup/PositionButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button FleetPositionSortButton;
        [AutoBind("./MemberGroup/TitleGroup/PositionButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController FleetPositionSortStateCtrl;
        /// <summary>
        /// The scroll rect and the pool sit on the same ScrollView object: the scroll rect places
        /// the rows and the pool supplies them.
        /// </summary>
        [AutoBind("./MemberGroup/ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect MemberLoopScrollRect;
        [AutoBind("./MemberGroup/ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool MemberItemPool;
        /// <summary>
        /// The template row; its controllers are created before it is handed to the pool as the
        /// prefab.
        /// </summary>
        [AutoBind("./MemberGroup/ItemRoot/GuildFleetMemberInfoUIPrefab", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject MemberItemTemplate;

        /// <summary>
        /// The formation description prompt, shown and closed through CreatePromptWindowProcess.
        /// </summary>
        [AutoBind("./PromptPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PromptPanelStateCtrl;
        [AutoBind("./PromptPanel/BackGroundButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button PromptPanelBackGroundButton;

        /// <summary>
        /// Carries the clicked row, or null when the clicked controller is not a
        /// GuildFleetMemberInfoUIController.
        /// </summary>
        public event Action<GuildFleetMemberInfoUIController> EventOnMemberItemClick;
        /// <summary>
        /// Raised when a row needs data; the subscriber reads the row's item index and fills it.
        /// </summary>
        public event Action<GuildFleetMemberInfoUIController> EventOnMemberItemFilled;
        /// <summary>
        /// Carries only the requested order; the window's own sort state waits for UpdateSortState.
        /// </summary>
        public event Action<GuildFleetDetailSortType> EventOnSortTypeChanged;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // Each lambda passes its own column's pair, so one handler serves all four headers.
            NameSortButton.onClick.AddListener(() => OnSortButtonClick(GuildFleetDetailSortType.NameUp, GuildFleetDetailSortType.NameDown));
            ShipNameSortButton.onClick.AddListener(() => OnSortButtonClick(GuildFleetDetailSortType.ShipNameUp, GuildFleetDetailSortType.ShipNameDown));
            LocationSortButton.onClick.AddListener(() => OnSortButtonClick(GuildFleetDetailSortType.LocationUp, GuildFleetDetailSortType.LocationDown));
            FleetPositionSortButton.onClick.AddListener(() => OnSortButtonClick(GuildFleetDetailSortType.FleetPositionUp, GuildFleetDetailSortType.FleetPositionDown));
            // The pool is set up only here, after the bindings exist, because it needs
            // MemberItemTemplate and MemberItemPool.
            CreateMemberItemPool();
        }

        /// <summary>
        /// The rows' controllers are created on the template before it becomes the pool's
        /// prefab, so every pooled row is wired once, when the pool makes it.
        /// </summary>
        private void CreateMemberItemPool()
        {
            if (m_isPoolCreated)
            {
                return;
            }
            // The flag is set first, so any later call returns at once.
            m_isPoolCreated = true;
            PrefabControllerCreater.CreateAllControllers(MemberItemTemplate);
            PoolInfo poolInfo = MemberItemPool.GetPoolInfoByName(MemberItemPoolName);
            poolInfo.prefab = MemberItemTemplate;
            // Subscribed before CreatePools, so the rows that call makes reach
            // OnPoolObjectCreated.
            MemberItemPool.EventOnPoolObjectCreated += OnPoolObjectCreated;
            MemberItemPool.CreatePools();
        }

        private void OnPoolObjectCreated(string poolName, GameObject go)
        {
            var item = go.GetComponent<GuildFleetMemberInfoUIController>();
            // A row without the controller is logged and left unwired, so it raises no clicks or
            // fill requests.
            if (item == null)
            {
                Debug.LogError("GuildFleetDetailsUIController: pooled member row has no GuildFleetMemberInfoUIController");
                return;
            }
            // Each row is initialised once here; its clicks and fill requests then come back to
            // this window.
            item.Init(true);
            item.RegisterItemClickEvent(OnMemberItemClick);
            item.RegisterItemNeedFillEvent(OnMemberItemFill);
        }

        public UIProcess CreateMainWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState)
        {
            // The caller starts the returned process; both flags go straight into the effect info.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_mainStateCtrl, isShow ? StateShow : StateClose, immediateComplete, allowToRefreshSameState));
        }

        /// <summary>
        /// The formation description prompt, opened by FormationDescButton and closed by its
        /// background button.
        /// </summary>
        public UIProcess CreatePromptWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(PromptPanelStateCtrl, isShow ? StateShow : StateClose, immediateComplete, allowToRefreshSameState));
        }

        public void UpdateFleetName(string fleetName)
        {
            FleetNameText.text = fleetName;
        }

        /// <summary>
        /// The counts, and the manual-join toggle and formation dropdown set without firing their
        /// listeners' work twice: each is written only when it differs.
        /// </summary>
        public void UpdateFleetBasic(int memberCount, int onLineCount, int nearByCount, bool allowToJoinFleetManual, int formationType)
        {
            MemberCountText.text = memberCount.ToString();
            OnLineCountText.text = onLineCount.ToString();
            NearByCountText.text = nearByCount.ToString();
            if (AllowToJoinFleetManualToggle.isOn != allowToJoinFleetManual)
            {
                AllowToJoinFleetManualToggle.isOn = allowToJoinFleetManual;
            }
            // formationType is used directly as the dropdown's option index; for example, 2
            // selects the third option.
            if (FormationGroupDropdown.value != formationType)
            {
                FormationGroupDropdown.value = formationType;
            }
        }

        /// <summary>
        /// Which of the three positions are filled, and the player's own settings (shown only
        /// while the player is in this fleet).
        /// </summary>
        public void UpdateFleetState(bool hasNavigator, bool hasCommander, bool hasFireController, bool isSelfInFleet, GuildFleetPersonalSetting setting)
        {
            // Example: hasNavigator false sets Navigator to Empty, and hasCommander true sets
            // Commander to Normal.
            NavigatorStateCtrl.SetToUIStateExtra(hasNavigator ? StateNormal : StateEmpty, false, true);
            CommanderStateCtrl.SetToUIStateExtra(hasCommander ? StateNormal : StateEmpty, false, true);
            FireControllerStateCtrl.SetToUIStateExtra(hasFireController ? StateNormal : StateEmpty, false, true);
            // The personal settings part can also be called alone through
            // SetGuildFleetPersonalSetting.
            SetGuildFleetPersonalSetting(isSelfInFleet, setting);
        }

        /// <summary>
        /// Refuse-jump is on while either jump flag is set (its button sets and clears both);
        /// refuse-formation while its flag is set.
        /// </summary>
        public void SetGuildFleetPersonalSetting(bool isSelfInFleet, GuildFleetPersonalSetting setting)
        {
            // The group is shown or hidden first; while it is hidden, its two state controllers
            // keep what they showed before.
            PersonalSettingGroup.SetActive(isSelfInFleet);
            if (!isSelfInFleet)
            {
                return;
            }
            // Example: a setting holding only RefuseUseStargate still shows refuse-jump On, and a
            // setting of 0 shows both Off.
            const GuildFleetPersonalSetting jumpFlags = GuildFleetPersonalSetting.RefuseJumping | GuildFleetPersonalSetting.RefuseUseStargate;
            RejectJumpStateCtrl.SetToUIStateExtra((setting & jumpFlags) != 0 ? StateOn : StateOff, false, true);
            // RefuseFormation is tested on its own, apart from the jump flags.
            RejectFormationStateCtrl.SetToUIStateExtra((setting & GuildFleetPersonalSetting.RefuseFormation) != 0 ? StateOn : StateOff, false, true);
        }

        /// <summary>
        /// The sorted column shows its arrow, the others none.
        /// </summary>
        public void UpdateSortState(GuildFleetDetailSortType sortType)
        {
            // Stored so the next header click knows which order to turn round.
            m_currSortType = sortType;
            // Example: NameDown sets the Name header to Down and the other three to Normal.
            SetSortButtonState(NameSortStateCtrl, sortType, GuildFleetDetailSortType.NameUp, GuildFleetDetailSortType.NameDown);
            SetSortButtonState(ShipNameSortStateCtrl, sortType, GuildFleetDetailSortType.ShipNameUp, GuildFleetDetailSortType.ShipNameDown);
            SetSortButtonState(LocationSortStateCtrl, sortType, GuildFleetDetailSortType.LocationUp, GuildFleetDetailSortType.LocationDown);
            SetSortButtonState(FleetPositionSortStateCtrl, sortType, GuildFleetDetailSortType.FleetPositionUp, GuildFleetDetailSortType.FleetPositionDown);
        }

        private static void SetSortButtonState(CommonUIStateController stateCtrl, GuildFleetDetailSortType sortType,
            GuildFleetDetailSortType up, GuildFleetDetailSortType down)
        {
            // A sort type that is neither this column's Up nor its Down gives Normal.
            string state = sortType == up ? StateUp : (sortType == down ? StateDown : StateNormal);
            stateCtrl.SetToUIStateExtra(state, false, true);
        }

        /// <summary>
        /// The rows read their member by item index through EventOnMemberItemFilled; an index
        /// past the new end refills from the top.
        /// </summary>
        public void UpdateFleetMemberList(int memberCount, int startIndex)
        {
            // totalCount is set before the refill, so the scroll rect knows how many rows exist.
            MemberLoopScrollRect.totalCount = memberCount;
            // Example: startIndex 12 with 10 members refills from row 0, while startIndex 3
            // refills from row 3.
            MemberLoopScrollRect.RefillCells(startIndex < memberCount ? startIndex : 0);
        }

        /// <summary>
        /// A click on the sorted column turns its order round; a click on another column sorts
        /// by it ascending.
        /// </summary>
        private void OnSortButtonClick(GuildFleetDetailSortType up, GuildFleetDetailSortType down)
        {
            // Example: from NameUp, a Name click asks for NameDown; from NameDown it asks for
            // NameUp; from LocationUp, a Name click asks for NameUp.
            var sortType = m_currSortType == up ? down : up;
            if (EventOnSortTypeChanged != null)
            {
                // m_currSortType is not changed here, so a second click before UpdateSortState
                // asks for the same order again.
                EventOnSortTypeChanged(sortType);
            }
        }

        private void OnMemberItemClick(UIControllerBase ctrl)
        {
            if (EventOnMemberItemClick != null)
            {
                // The cast yields null for any other controller type, and listeners receive that
                // null.
                EventOnMemberItemClick(ctrl as GuildFleetMemberInfoUIController);
            }
        }

        private void OnMemberItemFill(UIControllerBase ctrl)
        {
            // A row of another type, or a fill with no listener, leaves the row unfilled.
            var item = ctrl as GuildFleetMemberInfoUIController;
            if (item != null && EventOnMemberItemFilled != null)
            {
                EventOnMemberItemFilled(item);
            }
        }
    }
}
