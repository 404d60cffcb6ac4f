/*
 * Drives the right-side popup menu of the solar-system star map, which has a row of tab buttons
 * and a scroll view whose rows are menu item controllers taken from a provider prefab. Each
 * RefreshScrollViewListBy... method first empties the list, returning rows to the provider's pool,
 * and then fills it with one kind of row. The Add... methods append without clearing, so they
 * stack onto whatever list a Refresh left behind. Every row's buttons and events are wired to
 * private handlers that re-raise this class's public events, so outside code subscribes here
 * rather than to individual rows. m_scrollViewItemList is the shared state that the lookups, the
 * show-state checks and the signal updates all scan in display order.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using MarchingBytes;
using UnityEngine;
using UnityEngine.UI;
using GuildSentry = EllaLio.ProjectX.Common.GuildSentryInterestScene;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Owns the rows it shows through m_scrollViewItemList. It needs OnBindFiledsCompleted to have
    /// run before any method that touches the provider, the pool or the scroll view controller.
    /// </summary>
    public class StarMapForSolarSystemRightPopupMenuUIController : UIControllerBase
    {
        /// <summary>
        /// Bound to this object's own node through the empty path. SetPopupMenuViewMode and
        /// SwitchPopupMenuViewMode put it into "Show" or "Hide" to show or hide the whole menu.
        /// </summary>
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_viewModeCtrl;
        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_closeButton;
        /// <summary>
        /// Shares the "./ScrollView" node with m_scrollViewTrans. This component only supplies the
        /// click event that is forwarded as EventOnMenuScrollViewClick.
        /// </summary>
        [AutoBind("./ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollViewEventHandler m_menuScrollViewEventHandler;
        [AutoBind("./Tab/CelestialTab", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_celestialTab;
        /// <summary>
        /// The text sits under the tab's PointImage. SetScrollViewItemCountByTabMode hides that
        /// parent badge when the count is zero and writes the number into this text otherwise.
        /// </summary>
        [AutoBind("./Tab/CelestialTab/PointImage/MissionCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_spaceSignalCountText;
        [AutoBind("./Tab/QuestTab", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_questTab;
        [AutoBind("./Tab/QuestTab/PointImage/MissionCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_questCountText;
        [AutoBind("./Tab/QuestSignalTab", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_questSignalTab;
        [AutoBind("./Tab/QuestSignalTab/Image", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_questSignalTabClickImage;
        [AutoBind("./Tab/QuestSignalTab/PointImage/MissionCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_questSignalCountText;
        [AutoBind("./Tab/DelegateSignalTab", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_delegateSignalTab;
        [AutoBind("./Tab/DelegateSignalTab/Image", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_delegateSignalTabClickImage;
        [AutoBind("./Tab/DelegateSignalTab/PointImage/MissionCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_delegateSignalCountText;
        [AutoBind("./Tab/PvpSignalTab", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_pvpSignalTab;
        [AutoBind("./Tab/PvpSignalTab/Image", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_pvpSignalTabClickImage;
        [AutoBind("./Tab/PvpSignalTab/PointImage/MissionCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_pvpSignalCountText;
        /// <summary>
        /// The same node as m_menuScrollViewEventHandler. Its anchored position is compared by
        /// CheckScrollViewShowStateFinished, and it carries the StarMapRightPopupWndUIController
        /// fetched into m_scrollViewUICtrl.
        /// </summary>
        [AutoBind("./ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_scrollViewTrans;
        /// <summary>
        /// Content root of the scroll view. AddMenuItemToScrollView reparents every row here, so
        /// the layout components on this node arrange them.
        /// </summary>
        [AutoBind("./ScrollView/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_viewItemListRootTrans;
        [AutoBind("./NoSignalStateRoot/NoSignalStateText", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_noSignalStateObj;
        /// <summary>
        /// Only its world position is read, by GetItemSimpleInfoPanelDummyPos, as an anchor for an
        /// item info panel.
        /// </summary>
        [AutoBind("./ItemSimpleInfoPanelLeftDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_itemSimpleInfoPanelLeftDummy;
        /// <summary>
        /// CreatePools is called on this pool once in OnBindFiledsCompleted. The pool is then
        /// handed to quest, delegate, PVP, guild sentry and infect rows through SetEasyPool.
        /// </summary>
        [AutoBind("./PoolParent", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool m_easyPool;
        /// <summary>
        /// Rows in display order. Rows are added only by AddMenuItemToScrollView. The list is
        /// emptied by ClearScrollViewItems and pruned in place by UpdateMenuItemBySignals, so the
        /// indexes returned by the lookup methods stay valid only until the next such call.
        /// </summary>
        private readonly List<MenuItemUIControllerBase> m_scrollViewItemList = new List<MenuItemUIControllerBase>();

        /// <summary>
        /// Set in OnBindFiledsCompleted from a copy of the "MenuItemProvider" asset. It hands out
        /// every row type and takes rows back through ReturnObjectToPool.
        /// </summary>
        public RightPopupMenuItemProviderController m_menuItemProviderCtrl;
        /// <summary>
        /// Read from m_scrollViewTrans in OnBindFiledsCompleted. Every scroll, visibility and
        /// validity call is delegated to it.
        /// </summary>
        public StarMapRightPopupWndUIController m_scrollViewUICtrl;
        /// <summary>
        /// Cache filled lazily by the MenuTabButtonList property.
        /// </summary>
        private ButtonEx[] m_menuTabButtonList;

        /// <summary>
        /// Seconds between staggered row reveals. PlayAllScrollViewItemShowingEffect gives the row
        /// at index k a delay of k × 0.2, so the fifth row (index 4) starts after 0.8 s.
        /// </summary>
        private const float PlayItemTweensInterval = 0.2f;
        /// <summary>
        /// Finished means the scroll view has arrived at the position the scroll view controller
        /// reports for its shown state. Unity's Vector3 equality treats nearly equal vectors as
        /// equal, so tiny float drift still counts as arrived.
        /// </summary>
        public bool CheckScrollViewShowStateFinished()
        {
            return m_scrollViewTrans.anchoredPosition3D == m_scrollViewUICtrl.GetScrollViewPosOnValid();
        }

        /// <summary>
        /// A row counts as fully shown when two conditions hold: its background scale tween has
        /// reached its end value, and its height has settled to the target info height plus the
        /// layout's bottom padding. An index outside the list returns false instead of throwing.
        /// </summary>
        public bool CheckScrollViewItemShowStateFinished(int index = 0)
        {
            if (index < 0 || index >= m_scrollViewItemList.Count)
            {
                return false;
            }
            var itemCtrl = m_scrollViewItemList[index];
            // Expects a TweenScale on the row's background image object. The tween's target value
            // is what the current scale is checked against.
            var tween = itemCtrl.m_bgImageObj.GetComponent<TweenScale>();
            var itemTrans = itemCtrl.transform as RectTransform;
            if (itemCtrl.m_bgImageObj.transform.localScale != tween.to)
            {
                return false;
            }
            var verticalLayout = itemCtrl.transform.GetComponent<VerticalLayoutGroup>();
            // Allows a tolerance of one unit. With a target info height of 120 and a bottom
            // padding of 10, any row height from 129 to 131 passes, while 128 still counts as
            // animating.
            if (Mathf.Abs(itemTrans.rect.height - (itemCtrl.m_targetInfoTrans.rect.height + verticalLayout.padding.bottom)) > 1f)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Only an index at or past the end is turned into false. Otherwise the result is the row's
        /// own report of whether its detail section is open.
        /// </summary>
        public bool CheckScrollViewItemDetailInfoShowStateFinished(int index = 0)
        {
            if (index >= m_scrollViewItemList.Count)
            {
                return false;
            }
            var itemCtrl = m_scrollViewItemList[index];
            return itemCtrl.IsDetailInfoVisible();
        }

        /// <summary>
        /// Returns the earliest quest row whose quest is a free signal quest, and writes its list
        /// position to index, or -1 with a null result. A questType of 0 matches any quest type;
        /// any other value must equal the quest config's type.
        /// </summary>
        public QuestMenuItemUIController GetFirstFreeQuestMenuItem(QuestType questType, out int index)
        {
            index = -1;
            for (var i = 0; i < m_scrollViewItemList.Count; ++i)
            {
                var itemCtrl = m_scrollViewItemList[i] as QuestMenuItemUIController;
                if (itemCtrl != null)
                {
                    if (itemCtrl.GetLBQuest().IsFreeSignalQuest())
                    {
                        if (questType == 0 || itemCtrl.GetLBQuest().GetConfInfo().QuestType == questType)
                        {
                            index = i;
                            return itemCtrl;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the earliest quest signal row, optionally filtered by config quest type, with 0
        /// meaning any type. index is -1 when nothing matches.
        /// </summary>
        public QuestSignalMenuItemUIController GetFirstQuestSignalMenuItem(QuestType questType, out int index)
        {
            index = -1;
            for (var i = 0; i < m_scrollViewItemList.Count; ++i)
            {
                var itemCtrl = m_scrollViewItemList[i] as QuestSignalMenuItemUIController;
                if (itemCtrl != null && (questType == 0 || itemCtrl.GetQuestConfInfo().QuestType == questType))
                {
                    index = i;
                    return itemCtrl;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the earliest delegate signal row whose signal type equals signalType exactly.
        /// There is no wildcard here, unlike the quest lookups.
        /// </summary>
        public DelegateSignalMenuItemUIController GetDelegateSignalMenuItem(SignalType signalType, out int index)
        {
            index = -1;
            for (var i = 0; i < m_scrollViewItemList.Count; ++i)
            {
                var itemCtrl = m_scrollViewItemList[i] as DelegateSignalMenuItemUIController;
                if (itemCtrl != null)
                {
                    if (itemCtrl.GetLBSignal().GetSignalType() == signalType)
                    {
                        index = i;
                        return itemCtrl;
                    }
                }
            }
            return null;   
        }

        /// <summary>
        /// Returns the earliest PVP row whose signal has one of the four PVP2 types tested below.
        /// PVP rows of any other type are skipped, and root header rows are not
        /// PvpSignalMenuItemUIController instances in the shown code's usage, so they never match.
        /// </summary>
        public PvpSignalMenuItemUIController GetPVPSignalMenuItem(out int index)
        {
            index = -1;
            for (var i = 0; i < m_scrollViewItemList.Count; ++i)
            {
                var itemCtrl = m_scrollViewItemList[i] as PvpSignalMenuItemUIController;
                if (itemCtrl != null)
                {
                    var signalType = itemCtrl.GetLBSignal().GetSignalType();
                    if (signalType == SignalType.SignalType_PVP2DelegateFight
                        || signalType == SignalType.SignalType_PVP2DelegateMineral
                        || signalType == SignalType.SignalType_PVP2DelegateTransport
                        || signalType == SignalType.SignalType_PVP2ManualScene)
                    {
                        index = i;
                        return itemCtrl;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the guild sentry row whose interest scene has the given instanceId. index receives
        /// its position, or -1 when there is none.
        /// </summary>
        public GuildSentrySignalMenuItemUIController GetGuildSentryItemCtrlByInstanceId(ulong instanceId, out int index)
        {
            index = -1;
            for (var i = 0; i < m_scrollViewItemList.Count; ++i)
            {
                var itemCtrl = m_scrollViewItemList[i] as GuildSentrySignalMenuItemUIController;
                if (itemCtrl != null && itemCtrl.GetGuildSentryInterestScene().instanceId == instanceId)
                {
                    index = i;
                    return itemCtrl;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the earliest quest signal row flagged as emergency. Such rows are the ones
        /// RefreshScrollViewListByQuestSignals builds from the emergency list.
        /// </summary>
        public QuestSignalMenuItemUIController GetFirstEmergencySignalMenuItem(out int index)
        {
            index = -1;
            for (var i = 0; i < m_scrollViewItemList.Count; ++i)
            {
                var itemCtrl = m_scrollViewItemList[i] as QuestSignalMenuItemUIController;
                if (itemCtrl != null && itemCtrl.IsEmergencyQuestSignal())
                {
                    index = i;
                    return itemCtrl;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first space signal row regardless of its data. These rows are added first by
        /// RefreshScrollViewListByCelestials, so on that tab the result is index 0 whenever any
        /// space signal exists.
        /// </summary>
        public SpaceSignalMenuItemUIController GetFirstSpaceSignalMenuItem(out int index)
        {
            index = -1;
            for (var i = 0; i < m_scrollViewItemList.Count; ++i)
            {
                var itemCtrl = m_scrollViewItemList[i] as SpaceSignalMenuItemUIController;
                if (itemCtrl != null)
                {
                    index = i;
                    return itemCtrl;
                }
            }
            return null;
        }

        /// <summary>
        /// Gives the RectTransform of the assign button on the row at index. Returns null when
        /// index is past the end or the row is not a quest row.
        /// </summary>
        public RectTransform GetQuestMenuItemStrikeButtonTrans(int index = 0)
        {
            if (index >= m_scrollViewItemList.Count)
            {
                return null;
            }
            var ctrl = m_scrollViewItemList[index] as QuestMenuItemUIController;
            if (ctrl != null)
            {
                return ctrl.m_assignButton.transform as RectTransform;
            }
            return null;
        }

        /// <summary>
        /// Builds the row provider once the bound fields are ready. The asset copy is instantiated,
        /// its controllers are created, it is deactivated and parented under this object. After
        /// that the pools are created and the scroll view controller is looked up, and nothing that
        /// pulls rows works before this runs.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            var go = GetAssetInContainer<GameObject>("MenuItemProvider");
            var origin = UnityEngine.Object.Instantiate(go);
            var prefabAssetCtrlCreater = origin.GetComponent<PrefabControllerCreater>();
            // Controllers are created on the copy before RightPopupMenuItemProviderController is
            // read from it below.
            prefabAssetCtrlCreater.CreateAllControllers(true);
            // The provider copy stays inactive because it serves only as a source of rows, not as
            // something displayed.
            origin.SetActive(false);
            // Passing false keeps the local transform values rather than preserving the world
            // position under the new parent.
            origin.transform.SetParent(gameObject.transform, false);
            m_menuItemProviderCtrl =
                origin.GetComponent<RightPopupMenuItemProviderController>();

            m_easyPool.CreatePools();
            m_scrollViewUICtrl = m_scrollViewTrans.GetComponent<StarMapRightPopupWndUIController>();
            // Scroll view clicks are re-raised as EventOnMenuScrollViewClick.
            m_menuScrollViewEventHandler.EventOnScrollViewClick += OnMenuScrollViewClick;
        }

        /// <summary>
        /// Maps true to "Show" and false to "Hide". SwitchPopupMenuViewMode below gives the same
        /// mapping.
        /// </summary>
        public void SetPopupMenuViewMode(bool isVisible)
        {
            m_viewModeCtrl.SetToUIStateExtra(isVisible ? "Show" : "Hide");
        }

        public void SwitchPopupMenuViewMode(bool isShow)
        {
            m_viewModeCtrl.SetToUIStateExtra(!isShow ? "Hide" : "Show");
        }

        public void SetViewScrollToBottom()
        {
            m_scrollViewUICtrl.ScrollToBottom();
        }

        public void SetViewScrollToMakeItemOnBottom(MenuItemUIControllerBase ctrl)
        {
            m_scrollViewUICtrl.SetMenuItemScrollToViewBottom(ctrl);
        }

        /// <summary>
        /// Forwards to the scroll view controller and returns its UIProcess. isImmediateHideOrShow
        /// is passed through unchanged.
        /// </summary>
        public UIProcess SetScrollViewVisible(bool isVisible, bool isImmediateHideOrShow = false)
        {
            return m_scrollViewUICtrl.SetScrollViewVisible(isVisible, isImmediateHideOrShow);
        }

        /// <summary>
        /// Maps a TABMODE_* string to its tab button. An available tab goes to "Gray" and becomes
        /// interactable, while an unavailable one goes to "Dark" and stops taking clicks. An
        /// unknown mode changes nothing. The "Dark" state is what the selection methods below treat
        /// as locked.
        /// </summary>
        public void SetMenuTabAvailable(string mode, bool isAvailable)
        {
            ButtonEx uiController = null;
            switch (mode)
            {
                case TABMODE_CELESTIAL:
                    uiController = m_celestialTab;
                    break;
                case TABMODE_QUEST:
                    uiController = m_questTab;
                    break;
                case TABMODE_QUESTSIGNAL:
                    uiController = m_questSignalTab;
                    break;
                case TABMODE_DELEGATESIGNAL:
                    uiController = m_delegateSignalTab;
                    break;
                case TABMODE_PVPSIGNAL:
                    uiController = m_pvpSignalTab;
                    break;
                default:
                    break;
            }
            if (uiController != null)
            {
                var stateCtrl = uiController.GetComponent<CommonUIStateController>();
                stateCtrl.SetToUIStateExtra(isAvailable ? "Gray" : "Dark");
                uiController.interactable = isAvailable;
            }
        }

        /// <summary>
        /// Keys for the tab switches in this class. Each value matches the tab's node name under
        /// "./Tab" in the bind paths above.
        /// </summary>
        public const string TABMODE_QUESTSIGNAL = "QuestSignalTab";
        public const string TABMODE_DELEGATESIGNAL = "DelegateSignalTab";
        public const string TABMODE_PVPSIGNAL = "PvpSignalTab";
        public const string TABMODE_QUEST = "QuestTab";
        public const string TABMODE_CELESTIAL = "CelestialTab";


        /// <summary>
        /// Highlights one tab. Each tab not in "Dark" becomes "Click" if it is the chosen button
        /// and "Gray" otherwise, while "Dark" tabs stay dark, so a disabled tab can never look
        /// selected. An unknown mode leaves button null and turns every enabled tab "Gray".
        /// </summary>
        public void SetMenuTabSelected(string mode)
        {
            ButtonEx button = null;
            switch (mode)
            {
                case TABMODE_CELESTIAL:
                    button = m_celestialTab;
                    break;
                case TABMODE_QUEST:
                    button = m_questTab;
                    break;
                case TABMODE_QUESTSIGNAL:
                    button = m_questSignalTab;
                    break;
                case TABMODE_DELEGATESIGNAL:
                    button = m_delegateSignalTab;
                    break;
                case TABMODE_PVPSIGNAL:
                    button = m_pvpSignalTab;
                    break;
                default:
                    break;
            }
            foreach (var btn in MenuTabButtonList)
            {
                var stateCtrl = btn.GetComponent<CommonUIStateController>();
                if (!stateCtrl.CheckCurrentState("Dark"))
                {
                    stateCtrl.SetToUIStateExtra(btn == button ? "Click" : "Gray");
                }
                else
                {
                    // Re-applying "Dark" keeps the locked look even though the state is unchanged.
                    stateCtrl.SetToUIStateExtra("Dark");
                }
            }
        }

        /// <summary>
        /// Walks all five tabs. Enabled ones return to "Gray" and locked ones stay "Dark".
        /// </summary>
        public void SetMenuTabUnselected(string mode)
        {
            foreach (var btn in MenuTabButtonList)
            {
                var stateCtrl = btn.GetComponent<CommonUIStateController>();
                stateCtrl.SetToUIStateExtra(!stateCtrl.CheckCurrentState("Dark") ? "Gray" : "Dark");
            }
        }

        /// <summary>
        /// Each of these calls walks all five tabs through MenuTabButtonList.
        /// </summary>
        public void SetAllMenuTabUnselected()
        {
            SetMenuTabUnselected(TABMODE_CELESTIAL);
            SetMenuTabUnselected(TABMODE_DELEGATESIGNAL);
            SetMenuTabUnselected(TABMODE_PVPSIGNAL);
            SetMenuTabUnselected(TABMODE_QUEST);
            SetMenuTabUnselected(TABMODE_QUESTSIGNAL);
        }

        /// <summary>
        /// Closes the earliest row whose detail section is open by toggling it, then toggles ctrl.
        /// Opening one row this way collapses the row that was open before.
        /// </summary>
        public void SwitchDetailInfoVisibleState(MenuItemUIControllerBase ctrl)
        {
            var firstVisibleCtrl = GetFirstMenuItem(elem => elem.IsDetailInfoVisible());
            if (firstVisibleCtrl != null)
            {
                firstVisibleCtrl.SwitchDetailInfoVisibleState();
            }
            ctrl.SwitchDetailInfoVisibleState();
        }

        /// <summary>
        /// Returns null when index is at or past the end of the list.
        /// </summary>
        public MenuItemUIControllerBase GetScrollViewItemCtrlByIndex(int index)
        {
            if (m_scrollViewItemList.Count <= index)
            {
                return null;
            }
            return m_scrollViewItemList[index];
        }

        /// <summary>
        /// Linear scan in display order; returns null when no row has the requested type.
        /// </summary>
        public MenuItemUIControllerBase GetFirstScrollViewItemByType(MenuItemType menuItemType)
        {
            foreach (var ctrl in m_scrollViewItemList)
            {
                if (ctrl.GetMenuItemType() == menuItemType)
                {
                    return ctrl;
                }
            }
            return null;
        }
        /// <summary>
        /// Matches rows by the instance id each row reports. Rows that share an id resolve to the
        /// earliest one.
        /// </summary>
        public MenuItemUIControllerBase GetMenuItemCtrlByInstanceId(ulong insId)
        {
            return GetFirstMenuItem(elem => elem.GetInstanceId() == insId);
        }

        /// <summary>
        /// Brings delegate and quest signal rows in line with the latest data. A row whose instance
        /// id is no longer present is removed and destroyed, a surviving row is reactivated, and
        /// rows of every other type are left alone. The index advances only when a row is kept,
        /// because RemoveAt shifts the later rows down one place.
        /// </summary>
        public void UpdateMenuItemBySignals(DateTime currTime, Dictionary<ulong, LBSignalBase> signalDict, List<LBSignalManualBase> questList, List<LBSignalManualBase> emergencySignalList)
        {
            var i = 0;
            while (i < m_scrollViewItemList.Count)
            {
                var ctrl = m_scrollViewItemList[i];
                if (ctrl.GetMenuItemType() == MenuItemType.DelegateSignal)
                {
                    LBSignalBase signal = null;
                    // Delegate rows are looked up by their instance id in signalDict.
                    if (!signalDict.TryGetValue(ctrl.GetInstanceId(), out signal))
                    {
                        m_scrollViewItemList.RemoveAt(i);
                        // A removed row is destroyed, not returned to the provider pool as
                        // ClearScrollViewItems does.
                        UnityEngine.Object.Destroy(ctrl.gameObject);
                        continue;
                    }
                    else
                    {
                        m_scrollViewItemList[i].gameObject.SetActive(true);
                        // DateTime.MaxValue marks a signal that never expires, so its countdown is
                        // turned off rather than computed.
                        if (signal.GetExpiryTime() == DateTime.MaxValue)
                        {
                            (ctrl as DelegateSignalMenuItemUIController).DisableRemainingTimeInfo();
                        }
                        else
                        {
                            // For example, an expiry 1 day, 2 hours, 3 minutes and 4 seconds ahead
                            // of currTime passes 1, 2, 3, 4. When the difference is zero or
                            // negative, no call is made and the row keeps its last shown time.
                            var time = signal.GetExpiryTime() - currTime;
                            if (time.TotalMilliseconds > 0)
                            {
                                ctrl.SetRemainingTimeInfo(time.Days, time.Hours, time.Minutes, time.Seconds);
                            }
                        }
                        ++i;
                        continue;
                    }
                }
                else if (ctrl.GetMenuItemType() == MenuItemType.QuestSignal)
                {
                    bool isSignalExist = false;
                    // The quest row survives if its id appears in questList. The emergency list is
                    // searched only when the first list has no match.
                    foreach (var item in questList)
                    {
                        if (item.GetInstanceId() == ctrl.GetInstanceId())
                        {
                            isSignalExist = true;
                        }
                    }
                    if (!isSignalExist)
                    {
                        foreach (var item in emergencySignalList)
                        {
                            if (item.GetInstanceId() == ctrl.GetInstanceId())
                            {
                                isSignalExist = true;
                            }
                        }
                    }
                    if (!isSignalExist)
                    {
                        m_scrollViewItemList.RemoveAt(i);
                        UnityEngine.Object.Destroy(ctrl.gameObject);
                        continue;
                    }
                    else
                    {
                        m_scrollViewItemList[i].gameObject.SetActive(true);
                        ++i;
                        continue;
                    }
                }
                else
                {
                    ++i;
                }
            }
        }

        /// <summary>
        /// Rebuilds the celestial tab from scratch. The order is space signals, space stations,
        /// wormhole rows, stargates, the single star and then the planets, and everything is shown
        /// at once without the staggered tween.
        /// </summary>
        public void RefreshScrollViewListByCelestials(
            GDBSolarSystemInfo solarSystemInfo, 
            List<SignalInfo> spaceSignalInfoList, 
            LinkedList<GlobalSceneInfo> globalSceneList,
            ConfigDataWormholeStarGroupInfo extraWormhole,
            Dictionary<string, UnityEngine.Object> resDict)
        {
            ClearScrollViewItems();
            // Can be null, in which case no station is treated as the player's current one.
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            foreach (var item in spaceSignalInfoList)
            {
                var ctrl = m_menuItemProviderCtrl.GetSpaceSignalItem();
                ctrl.SetSpaceSignalItem(item, resDict);
                ctrl.EventOnLossWarningButtonClick += OnLossWarningButtonClick;
                ctrl.EventOnRewardItemClick += OnMenuItemRewardItemClick;
                ctrl.EventOnRewardItem3DTouch += OnMenuItemRewardItem3DTouch;
                ctrl.SetButtonClickListener("m_jumpButton", OnJumpToSpaceSignalButtonClick);
                ctrl.SetButtonClickListener("m_precisenessButton", OnSpaceSignalPrecisenessDetailButtonClick);
                ctrl.SetButtonClickListener("m_menuItemIconButton", OnMenuItemIconButtonClick);
                AddMenuItemToScrollView(ctrl);
            }

            foreach (var spaceStationInfo in solarSystemInfo.SpaceStations)
            {
                var ctrl = m_menuItemProviderCtrl.GetSpaceStationItem();
                // A station is current when both the solar system id and the station id match
                // those of the player's mothership.
                var isCurrentSpsaceStation = (playerContext != null
                    && solarSystemInfo.Id == playerContext.GetLBMotherShipBasic().GetSolarSystemId()
                    && spaceStationInfo.Id == playerContext.GetLBMotherShipBasic().GetSpaceStationId());
                // The redeploy option on a station row is enabled only when the BaseRedeploy
                // function is open and the station is not the current one.
                var isFucOpen = FunctionOpenStateUtil.IsFunctionOpen(SystemFuncType.SystemFuncType_BaseRedeploy);
                ctrl.SetSpaceStationInfoByGDBData(spaceStationInfo, solarSystemInfo, isFucOpen && !isCurrentSpsaceStation);
                ctrl.SetButtonClickListener("m_jumpButton", OnJumpToSpaceStationButtonClick);
                ctrl.SetButtonClickListener("m_baseDeployButton", OnBaseDeployButtonClick);
                ctrl.SetButtonClickListener("m_menuItemIconButton", OnMenuItemIconButtonClick);
                AddMenuItemToScrollView(ctrl);
            }

            // Add tmp wormhole
            if (extraWormhole != null)
            {
                // When extraWormhole is given, it is the only wormhole row and globalSceneList is
                // ignored.
                var wormholeCtrl = m_menuItemProviderCtrl.GetWormholeItem();
                wormholeCtrl.SetWormholeMenuItemByConfInfo(extraWormhole);
                wormholeCtrl.SetButtonClickListener("m_jumpButton", OnJumpToWormholeStargateButtonClick);
                wormholeCtrl.SetButtonClickListener("m_menuItemIconButton", OnMenuItemIconButtonClick);
                wormholeCtrl.SetButtonClickListener("m_allowInShipTypeButton", OnAllowInShipTypeButtonClick);
                wormholeCtrl.EventOnLossWarningButtonClick += OnLossWarningButtonClick;
                AddMenuItemToScrollView(wormholeCtrl);
            }
            else if (globalSceneList != null)
            {
                foreach (var x in globalSceneList)
                {
                    // Only global scenes whose configured scene type is a wormhole gate become
                    // rows. Other scenes in the list are skipped.
                    var sceneConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneInfo(x.m_sceneId);
                    if (sceneConfInfo.SceneType == SceneType.SceneType_WormholeGate)
                    {
                        var wormholeCtrl = m_menuItemProviderCtrl.GetWormholeItem();
                        wormholeCtrl.SetWormholeMenuItemByGlobalSceneInfo(x);
                        wormholeCtrl.SetButtonClickListener("m_jumpButton", OnJumpToWormholeStargateButtonClick);
                        wormholeCtrl.SetButtonClickListener("m_menuItemIconButton", OnMenuItemIconButtonClick);
                        wormholeCtrl.SetButtonClickListener("m_allowInShipTypeButton", OnAllowInShipTypeButtonClick);
                        wormholeCtrl.EventOnLossWarningButtonClick += OnLossWarningButtonClick;
                        AddMenuItemToScrollView(wormholeCtrl);
                    }
                }
            }

            foreach (var starGateInfo in solarSystemInfo.StarGates)
            {
                var ctrl = m_menuItemProviderCtrl.GetStargateItem();
                ctrl.SetStargateInfoByGDBData(starGateInfo);
                ctrl.SetButtonClickListener("m_jumpButton", OnJumptoStargateButtonClick);
                ctrl.SetButtonClickListener("m_menuItemIconButton", OnMenuItemIconButtonClick);
                AddMenuItemToScrollView(ctrl);
            }

            // Exactly one star row is added per solar system, placed before its planets.
            var starCtrl = m_menuItemProviderCtrl.GetCelestialStarItem();
            starCtrl.SetStarInfoByGDBData(solarSystemInfo, solarSystemInfo.Star);
            starCtrl.SetButtonClickListener("m_jumpButton", OnJumpToStarButtonClick);
            starCtrl.SetButtonClickListener("m_menuItemIconButton", OnMenuItemIconButtonClick);
            AddMenuItemToScrollView(starCtrl);
            foreach (var planetInfo in solarSystemInfo.Planets)
            {
                var ctrl = m_menuItemProviderCtrl.GetCelestialPlanetItem();                
                ctrl.SetPlanetInfoByGDBData(solarSystemInfo, planetInfo);
                ctrl.SetButtonClickListener("m_jumpButton", OnJumpToPlanetButtonClick);
                ctrl.SetButtonClickListener("m_menuItemIconButton", OnMenuItemIconButtonClick);
                AddMenuItemToScrollView(ctrl);
            }
            ShowAllScrollViewItemImmediately();
        }

        /// <summary>
        /// Clears the list and adds one quest row per entry in questInfoList. Each row has its
        /// icon, assign, ship-type, reward-bonus and loss-warning actions forwarded, and receives
        /// the shared pool.
        /// </summary>
        public void RefreshScrollViewListByQuests(
            List<LBProcessingQuestBase> questInfoList, 
            Dictionary<string, UnityEngine.Object> resDict,
            bool needPlayTweens = false)
        {
            ClearScrollViewItems();      
            foreach (var quest in questInfoList)
            {
                var ctrl = m_menuItemProviderCtrl.GetQuestItem();
                ctrl.SetQuestInfo(quest, resDict);
                ctrl.SetButtonClickListener("m_menuItemIconButton", OnMenuItemIconButtonClick);
                ctrl.SetButtonClickListener("m_assignButton", OnQuestAssignButtonClick);
                ctrl.SetButtonClickListener("m_allowInShipTypeButton", OnAllowInShipTypeButtonClick);
                ctrl.SetButtonClickListener("m_rewardBonusButton", OnRewardBonusButtonClick);
                ctrl.EventOnQuestRewardItemClick += OnMenuItemRewardItemClick;
                ctrl.EventOnQuestRewardItem3DTouch += OnMenuItemRewardItem3DTouch;
                ctrl.EventOnLossWarningButtonClick += OnLossWarningButtonClick;
                ctrl.SetEasyPool(m_easyPool);
                AddMenuItemToScrollView(ctrl);
            }
            // Staggered reveal when requested; otherwise every row appears at once.
            if (needPlayTweens)
            {
                PlayAllScrollViewItemShowingEffect();
            }
            else
            {
                ShowAllScrollViewItemImmediately();
            }
        }

        /// <summary>
        /// Clears the list and adds the normal quest signals, then the emergency ones. Only the
        /// emergency rows get true as the third argument to SetManualSignalnfo. emergencySignalList
        /// may be null, but signalList is iterated directly.
        /// </summary>
        public void RefreshScrollViewListByQuestSignals(
            int ssId, 
            List<LBSignalManualBase> signalList,
            List<LBSignalManualBase> emergencySignalList,
            Dictionary<string, UnityEngine.Object> resDict,
            bool needPlayTweens = false)
        {
            ClearScrollViewItems();
            foreach (var signal in signalList)
            {
                var ctrl = m_menuItemProviderCtrl.GetQuestSignalItem();
                // The as-cast yields null for any entry that is not an LBSignalManualQuest. The
                // row then receives that null.
                ctrl.SetManualSignalnfo(signal as LBSignalManualQuest, resDict);
                ctrl.SetButtonClickListener("m_menuItemIconButton", OnMenuItemIconButtonClick);
                AddMenuItemToScrollView(ctrl);
            }
            if (emergencySignalList != null)
            {
                foreach (var signal in emergencySignalList)
                {
                    var ctrl = m_menuItemProviderCtrl.GetQuestSignalItem();
                    ctrl.SetManualSignalnfo(signal as LBSignalManualQuest, resDict, true);
                    ctrl.SetButtonClickListener("m_menuItemIconButton", OnMenuItemIconButtonClick);
                    AddMenuItemToScrollView(ctrl);
                }
            }
            if (needPlayTweens)
            {
                PlayAllScrollViewItemShowingEffect();
            }
            else
            {
                ShowAllScrollViewItemImmediately();
            }
        }

        /// <summary>
        /// Clears the list and adds one delegate row per signal, passing ssId to each row. Assign,
        /// ship-type, reward-bonus and reward item actions are forwarded through this class's
        /// events.
        /// </summary>
        public void RefreshScrollViewListByDelegateSignals(
            int ssId,
            List<LBSignalDelegateBase> signalList, 
            Dictionary<string, UnityEngine.Object> resDict,
            bool needPlayTweens = false)
        {
            ClearScrollViewItems();
            foreach (var signal in signalList)
            {
                var ctrl = m_menuItemProviderCtrl.GetDelegateSignalItem();
                ctrl.SetDelegateSignalInfo(ssId, signal, resDict);                
                ctrl.SetButtonClickListener("m_menuItemIconButton", OnMenuItemIconButtonClick);
                ctrl.SetButtonClickListener("m_assignButton", OnDelegateSignalAssignButtonClick);
                ctrl.SetButtonClickListener("m_allowInShipTypeButton", OnAllowInShipTypeButtonClick);
                ctrl.SetButtonClickListener("m_rewardBonusButton", OnDelegateSignalRewardBonusButtonClick);
                ctrl.EventOnSignalRewardItemClick += OnMenuItemRewardItemClick;
                ctrl.SetEasyPool(m_easyPool);
                AddMenuItemToScrollView(ctrl);
            }
            if (needPlayTweens)
            {
                PlayAllScrollViewItemShowingEffect();
            }
            else
            {
                ShowAllScrollViewItemImmediately();
            }
        }

        /// <summary>
        /// Clears the list and adds one PVP row per signal through
        /// SetPvpSignalButtonEventAndAddMenu, the same wiring used for the other systems' PVP
        /// signals.
        /// </summary>
        public void RefreshScrollViewListByCurrSolarSystemPvpSignals(
            int ssId,
            List<LBSignalBase> signalList,
            Dictionary<string, UnityEngine.Object> resDict,
            bool needPlayTweens = false)
        {
            ClearScrollViewItems();
            foreach (var signal in signalList)
            {
                SetPvpSignalButtonEventAndAddMenu(m_menuItemProviderCtrl.GetPvpSignalItem(), signal as LBPVPSignal, resDict);
            }
            if (needPlayTweens)
            {
                PlayAllScrollViewItemShowingEffect();
            }
            else
            {
                ShowAllScrollViewItemImmediately();
            }
        }

        /// <summary>
        /// Appends PVP signals from other solar systems without clearing. A header root row is
        /// inserted whenever the signal's system differs from the previous signal's, so the list
        /// must be grouped by system. For example, systems 5, 5, 7 give header 5, signal, signal,
        /// header 7, signal, while 5, 7, 5 would give three headers. lastSsId starts at -1 so that
        /// the first signal always gets a header.
        /// </summary>
        public void AddScrollViewListByOtherSolarSystemPvpSignals(
            int ssId,
            List<LBSignalBase> otherPvpSignalList,
            Dictionary<string, UnityEngine.Object> resDict,
            bool needPlayTweens = false)
        {
            if (otherPvpSignalList != null && otherPvpSignalList.Count > 0)
            {
                int lastSsId = -1;
                foreach (var signal in otherPvpSignalList)
                {
                    if (signal.GetSolarSystemId() != lastSsId)
                    {
                        var rootCtrl = m_menuItemProviderCtrl.GetPvpSignalItemRoot();
                        var gdbSolarSystemInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemInfo(signal.GetSolarSystemId());
                        var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                        if (playerContext != null)
                        {
                            // Jump distance is measured from ssId to the signal's system. Without
                            // a player context, the header row is still added but gets no info
                            // set.
                            int distance = playerContext.GetGDBHelper().CalcSolarSystemJumpDistance(ssId, signal.GetSolarSystemId());
                            rootCtrl.SetPvpSignalRootInfo(gdbSolarSystemInfo, distance);
                        }   
                        AddMenuItemToScrollView(rootCtrl);
                        lastSsId = signal.GetSolarSystemId();
                    }
                    SetPvpSignalButtonEventAndAddMenu(m_menuItemProviderCtrl.GetPvpSignalItem(), signal as LBPVPSignal, resDict);
                }
            }
            // The show step covers every row in the list, including those added before this call,
            // so a tween replays the rows that were already shown.
            if (needPlayTweens)
            {
                PlayAllScrollViewItemShowingEffect();
            }
            else
            {
                ShowAllScrollViewItemImmediately();
            }
        }

        /// <summary>
        /// Appends one guild sentry row per entry without clearing. The pool is set before the
        /// info, and the strike button raises EventOnGuildSentrySignalStrikeButtonClick.
        /// </summary>
        public void AddScrollViewListByGuildSentrySingals(
            int ssId,
            List<GuildSentry> guildSentryList,
            Dictionary<string, UnityEngine.Object> resDict,
            bool needPlayTweens = false)
        {
            foreach (var guildInfo in guildSentryList)
            {
                var ctrl = m_menuItemProviderCtrl.GetGuildSentrySignalItem();
                ctrl.SetEasyPool(m_easyPool);
                ctrl.SetGuildSentrySignalnfo(guildInfo, resDict);
                ctrl.SetButtonClickListener("m_menuItemIconButton", OnMenuItemIconButtonClick);
                ctrl.SetButtonClickListener("m_strikeButton", OnJumpToGuildSentrySignalButtonClick);
                ctrl.SetButtonClickListener("m_allowInShipTypeButton", OnAllowInShipTypeButtonClick);
                AddMenuItemToScrollView(ctrl);
            }
            if (needPlayTweens)
            {
                PlayAllScrollViewItemShowingEffect();
            }
            else
            {
                ShowAllScrollViewItemImmediately();
            }
        }

        /// <summary>
        /// Shared wiring for a PVP row, used by both the current-system and the other-system
        /// builders. Assign, operate, ship-type, reward and loss-warning actions go to this class's
        /// events, and the row is appended last.
        /// </summary>
        private void SetPvpSignalButtonEventAndAddMenu(PvpSignalMenuItemUIController pvpSignalItem, LBPVPSignal signalInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            pvpSignalItem.SetSignalInfo(signalInfo, resDict, GameManager.Instance.PlayerContext as ProjectXPlayerContext);
            pvpSignalItem.SetButtonClickListener("m_menuItemIconButton", OnMenuItemIconButtonClick);
            pvpSignalItem.SetButtonClickListener("m_assignButton", OnPVPSignalAssignButtonClick);
            pvpSignalItem.SetButtonClickListener("m_operateButton", OnPVPSignalOperationButtonClick);
            pvpSignalItem.SetButtonClickListener("m_allowInShipTypeButton", OnAllowInShipTypeButtonClick);
            pvpSignalItem.EventOnRewardItemClick += OnMenuItemRewardItemClick;
            pvpSignalItem.EventOnLossWarningButtonClick += OnLossWarningButtonClick;
            pvpSignalItem.SetEasyPool(m_easyPool);
            AddMenuItemToScrollView(pvpSignalItem);
        }

        /// <summary>
        /// Appends one rescue row per entry without clearing. Each row starts in "Captain" fleet
        /// info mode.
        /// </summary>
        public void AddScrollViewListByRescuePvpSignals(
            List<LBPVPInvadeRescue> rescueInfoList,
            Dictionary<string, UnityEngine.Object> resDict,
            bool needPlayTweens = false)
        {
            foreach (var rescueInfo in rescueInfoList)
            {
                var ctrl = m_menuItemProviderCtrl.GetRescueItem();                
                ctrl.SetInvadeRescuePVPInfoToUI(rescueInfo, resDict);
                ctrl.SetFleetInfoMode("Captain");
                ctrl.SetButtonClickListener("m_menuItemIconButton", OnMenuItemIconButtonClick);
                ctrl.SetButtonClickListener("m_rescueButton", OnRescueStrikeButtonClick);
                ctrl.SetButtonClickListener("m_changeCaptainShowingButton", OnRescueCaptainShowingButtonClick);
                ctrl.SetButtonClickListener("m_allowInShipTypeButton", OnAllowInShipTypeButtonClick);
                ctrl.EventOnLossWarningButtonClick += OnLossWarningButtonClick;
                
                // Existing rescue-signal operation subscribers are dropped before this class
                // subscribes, so a pooled row does not keep forwarding to an earlier listener.
                ctrl.ClearInvadePlayerClickEvent();
                ctrl.EventOnRescueSignalOperationButtonClick += OnRescuePlayerOperationButtonClick;
                AddMenuItemToScrollView(ctrl);
            }
            if (needPlayTweens)
            {
                PlayAllScrollViewItemShowingEffect();
            }
            else
            {
                ShowAllScrollViewItemImmediately();
            }
        }

        public Vector3 GetItemSimpleInfoPanelDummyPos()
        {
            return m_itemSimpleInfoPanelLeftDummy.transform.position;
        }

        /// <summary>
        /// Appends a single infect row without clearing and without calling either show method.
        /// eventOnTimeout is assigned rather than added, which replaces any earlier timeout
        /// callback on that row.
        /// </summary>
        public void AddInfectInfoItemToScrollView(float infectProgress, DateTime selfHealingTime, ConfigDataItemDropInfo infectRewardInfo, bool isFinalBattle, Dictionary<string, UnityEngine.Object> resDict, Action eventOnTimeout)
        {
            InfectMenuItemUIController ctrl = m_menuItemProviderCtrl.GetInfectItem();
            ctrl.SetEasyPool(m_easyPool);
            ctrl.SetInfectDetailInfo(infectProgress, selfHealingTime, infectRewardInfo, isFinalBattle, resDict);
            ctrl.EventOnInfectFinalBattleAssignButtonClick += OnInfectFinalBattleStrikeButtonClick;
            ctrl.SetButtonClickListener("m_menuItemIconButton", OnMenuItemIconButtonClick);
            ctrl.EventOnTimeout = eventOnTimeout;
            ctrl.EventOnQuestRewardItemClick += OnMenuItemRewardItemClick;
            AddMenuItemToScrollView(ctrl);
        }

        /// <summary>
        /// Updates the count badge on a tab. A count of 0 hides the badge's parent object, and any
        /// other count shows it with the number as text. An unknown tabMode does nothing.
        /// </summary>
        public void SetScrollViewItemCountByTabMode(string tabMode, int count)
        {
            Text uiText = null;
            switch (tabMode)
            {
                case TABMODE_DELEGATESIGNAL:
                    uiText = m_delegateSignalCountText;
                    break;
                case TABMODE_PVPSIGNAL:
                    uiText = m_pvpSignalCountText;
                    break;
                case TABMODE_QUEST:
                    uiText = m_questCountText;
                    break;
                case TABMODE_QUESTSIGNAL:
                    uiText = m_questSignalCountText;
                    break;
                case TABMODE_CELESTIAL:
                    uiText = m_spaceSignalCountText;
                    break;
                default:
                    break;
            }
            if (count == 0)
            {
                if (uiText != null)
                {
                    uiText.transform.parent.gameObject.SetActive(false);
                }
            }
            else
            {
                if (uiText != null)
                {
                    uiText.transform.parent.gameObject.SetActive(true);
                    uiText.text = count.ToString();
                }
            }

        }

        /// <summary>
        /// Hides every row first, then schedules each to appear after a delay that grows by
        /// PlayItemTweensInterval per row. The first row starts immediately and the rest follow in
        /// list order.
        /// </summary>
        private void PlayAllScrollViewItemShowingEffect()
        {
            Debug.LogWarning("PlayAllScrollViewItemShowingEffect");
            foreach (var ctrl in m_scrollViewItemList)
            {
                ctrl.HideMenuItem(true);
            }
            float delayTime = 0f;
            foreach (var ctrl in m_scrollViewItemList)
            {
                ctrl.ShowMenuItemDelay(delayTime);
                delayTime += PlayItemTweensInterval;
            }
        }

        /// <summary>
        /// Shows every row with no tween. The Refresh methods use this when needPlayTweens is
        /// false.
        /// </summary>
        private void ShowAllScrollViewItemImmediately()
        {
            Debug.LogWarning("ShowAllScrollViewItemImmediately");
            foreach (var ctrl in m_scrollViewItemList)
            {
                ctrl.ShowMenuItemImmediately();
            }
        }

        public void SetViewScrollVerticalPosToTop(bool isInstant = false)
        {
            m_scrollViewUICtrl.SetScrollVerticalPosToTop(isInstant);
        }

        /// <summary>
        /// Each handler below checks that its event has subscribers, then raises it with data taken
        /// from the clicked row. Without that check, raising an event with no subscribers would
        /// throw.
        /// </summary>
        public event Action<MenuItemUIControllerBase> EventOnMenuItemIconButtonClick;
        private void OnMenuItemIconButtonClick(UIControllerBase ctrl)
        {
            if (EventOnMenuItemIconButtonClick != null)
            {
                EventOnMenuItemIconButtonClick(ctrl as MenuItemUIControllerBase);
            }
        }

        public event Action<ulong> EventOnQuestAssignButtonClick;
        public event Action<List<VirtualBuffDesc>> EventOnQuestRewardBonusButtonClick;
        public event Action<ulong> EventOnDelegateSignalAssignButtonClick;
        public event Action<DelegateSignalMenuItemUIController> EventOnDelegateSignalRewardBonusButtonClick;
        public event Action<PvpSignalMenuItemUIController> EventOnPVPSignalAssignButtonClick;
        public event Action<PvpSignalMenuItemUIController> EventOnPVPSignalOperationButtonClick;

        //journey event
        public event Action<GDBPlanetInfo> EventOnJumpToPlanetButtonClick;
        public event Action<GDBStarInfo> EventOnJumpToStarButtonClick;
        public event Action<GDBSpaceStationInfo> EventOnJumpToSpaceStationButtonClick;
        public event Action<GDBSpaceStationInfo> EventOnBaseDeployButtonClick;
        public event Action<WormholeMenuItemUIController> EventOnJumpToWormholeStargateButtonClick;
        public event Action EventOnJumpToUnknownWormholeButtonClick;
        public event Action<GDBStargateInfo> EventOnJumpToStargateButtonClick;
        public event Action<SignalInfo> EventOnJumpToSpaceSignalButtonClick;

        /// <summary>
        /// The row is cast with as, so the handler relies on being wired only to delegate signal
        /// rows. The assign event carries just the row's instance id.
        /// </summary>
        private void OnDelegateSignalAssignButtonClick(UIControllerBase ctrl)
        {
            if (EventOnDelegateSignalAssignButtonClick != null)
            {
                EventOnDelegateSignalAssignButtonClick((ctrl as DelegateSignalMenuItemUIController).GetInstanceId());
            }
        }

        private void OnDelegateSignalRewardBonusButtonClick(UIControllerBase ctrl)
        {
            if (EventOnDelegateSignalRewardBonusButtonClick != null)
            {
                EventOnDelegateSignalRewardBonusButtonClick(ctrl as DelegateSignalMenuItemUIController);
            }
        }

        private void OnPVPSignalAssignButtonClick(UIControllerBase ctrl)
        {
            if (EventOnPVPSignalAssignButtonClick != null)
            {
                EventOnPVPSignalAssignButtonClick(ctrl as PvpSignalMenuItemUIController);
            }
        }

        private void OnPVPSignalOperationButtonClick(UIControllerBase ctrl)
        {
            if (EventOnPVPSignalOperationButtonClick != null)
            {
                EventOnPVPSignalOperationButtonClick(ctrl as PvpSignalMenuItemUIController);
            }
        }

        private void OnQuestAssignButtonClick(UIControllerBase ctrl)
        {
            if (EventOnQuestAssignButtonClick != null)
            {
                EventOnQuestAssignButtonClick((ctrl as QuestMenuItemUIController).GetInstanceId());
            }
        }

        private void OnRewardBonusButtonClick(UIControllerBase ctrl)
        {
            if (EventOnQuestRewardBonusButtonClick != null)
            {
                // Forwards the quest's virtual buff list rather than the row itself.
                EventOnQuestRewardBonusButtonClick((ctrl as QuestMenuItemUIController).GetQuestVirtualBuff());
            }
        }

        //rescuce event
        public event Action<LBPVPInvadeRescue> EventOnRescueStrikeButtonClick;
        public event Action<RescueMenuItemUIController> EventOnRescueCaptainShowingButtonClick;

        public event Action<bool, MenuItemUIControllerBase> EventOnLossWarningButtonClick;
        private void OnRescueStrikeButtonClick(UIControllerBase ctrl)
        {
            if (EventOnRescueStrikeButtonClick != null)
            {
                // Forwards the row's LBPVPInvadeRescue data, not the row controller.
                EventOnRescueStrikeButtonClick((ctrl as RescueMenuItemUIController).GetRescueInfo());
            }
        }

        public event Action<LBPVPInvadeRescue, Vector3> EventOnRescueSignalOperationButtonClick;
        private void OnRescuePlayerOperationButtonClick(LBPVPInvadeRescue signalInfo, Vector3 position)
        {
            if (EventOnRescueSignalOperationButtonClick != null)
            {
                EventOnRescueSignalOperationButtonClick(signalInfo, position);
            }
        }

        private void OnRescueCaptainShowingButtonClick(UIControllerBase ctrl)
        {
            if (EventOnRescueCaptainShowingButtonClick != null)
            {
                EventOnRescueCaptainShowingButtonClick(ctrl as RescueMenuItemUIController);
            }
        }

        public event Action EventOnAllowInShipButtonClick;

        private void OnAllowInShipTypeButtonClick(UIControllerBase ctrl)
        {
            if (EventOnAllowInShipButtonClick != null)
            {
                EventOnAllowInShipButtonClick();
            }
        }

        private void OnJumpToStarButtonClick(UIControllerBase ctrl)
        {
            if (EventOnJumpToStarButtonClick != null)
            {
                EventOnJumpToStarButtonClick((ctrl as CelestialStarMenuItemUIController).GetGDBStarInfo());
            }
        }

        private void OnJumpToPlanetButtonClick(UIControllerBase ctrl)
        {
            if (EventOnJumpToPlanetButtonClick != null)
            {
                EventOnJumpToPlanetButtonClick((ctrl as CelestialPlanetMenuItemUIController).GetGDBPlanetInfo());
            }
        }

        private void OnJumpToSpaceStationButtonClick(UIControllerBase ctrl)
        {
            if (EventOnJumpToSpaceStationButtonClick != null)
            {
                EventOnJumpToSpaceStationButtonClick((ctrl as SpaceStationMenuItemUIController).GetGDBSpaceStationInfo());
            }
        }

        private void OnBaseDeployButtonClick(UIControllerBase ctrl)
        {
            if (EventOnBaseDeployButtonClick != null)
            {
                EventOnBaseDeployButtonClick((ctrl as SpaceStationMenuItemUIController).GetGDBSpaceStationInfo());
            }
        }

        private void OnJumptoStargateButtonClick(UIControllerBase ctrl)
        {
            if (EventOnJumpToStargateButtonClick != null)
            {
                EventOnJumpToStargateButtonClick((ctrl as StargateMenuItemUIController).GetGDBStargateInfo());
            }
        }

        /// <summary>
        /// Compares the character's level with the wormhole's recommended level. Below it, a hint
        /// box is shown and the jump event is raised only from its confirm callback. At or above
        /// it, the event is raised at once. For example, level 30 against a recommendation of 40
        /// shows the hint, while 40 against 40 jumps directly.
        /// </summary>
        private void OnJumpToWormholeStargateButtonClick(UIControllerBase ctrl)
        {
            var isCurCharacterOutEnterLevel =
                ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBCharacter()
                    .GetLevel();
            int wormholeLevel = (ctrl as WormholeMenuItemUIController).GetWormholeConfigStarGroupInfo().RecommendLevel;

            if (isCurCharacterOutEnterLevel < wormholeLevel)
            {
                // The localized hint text is formatted with the recommended level as its argument.
                string content = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_WormholeRecommendEnterLevel), wormholeLevel);
                WormholeGradeHintBoxUITask.Show(content,
                    () =>
                    {
                        // Subscribers are checked when the confirm callback runs, not when the box
                        // opens.
                        if(EventOnJumpToWormholeStargateButtonClick != null)
                            EventOnJumpToWormholeStargateButtonClick(ctrl as WormholeMenuItemUIController);
                    },
                    null);
            }
            else
            {
                if(EventOnJumpToWormholeStargateButtonClick != null)
                    EventOnJumpToWormholeStargateButtonClick(ctrl as WormholeMenuItemUIController);
            }
        }

        private void OnJumpToGuildSentrySignalButtonClick(UIControllerBase ctrl)
        {
            if (EventOnGuildSentrySignalStrikeButtonClick != null)
            {
                EventOnGuildSentrySignalStrikeButtonClick((ctrl as GuildSentrySignalMenuItemUIController).GetGuildSentryInterestScene());
            }
        }

        public event Action<GuildSentry> EventOnGuildSentrySignalStrikeButtonClick;

        private void OnJumpToUnknownWormholeButtonClick()
        {
            if (EventOnJumpToUnknownWormholeButtonClick != null)
            {
                EventOnJumpToUnknownWormholeButtonClick();
            }
        }

        private void OnJumpToSpaceSignalButtonClick(UIControllerBase ctrl)
        {
            if (EventOnJumpToSpaceSignalButtonClick != null)
            {
                EventOnJumpToSpaceSignalButtonClick((ctrl as SpaceSignalMenuItemUIController).GetSignal());
            }
        }

        public event Action<Vector3> EventOnSpaceSignalPrecisenessDetailButtonClick;

        private void OnSpaceSignalPrecisenessDetailButtonClick(UIControllerBase ctrl)
        {
            if (EventOnSpaceSignalPrecisenessDetailButtonClick != null)
            {
                // Passes the world position of the row's preciseness tip dummy, so listeners can
                // place a tip there.
                EventOnSpaceSignalPrecisenessDetailButtonClick((ctrl as SpaceSignalMenuItemUIController).GetSpaceSignalPrecisenessTipDummy());
            }
        }

        public event Action<CommonItemIconUIController> EventOnMenuItemRewardClick;
        public event Action<CommonItemIconUIController> EventOnMenuItemReward3DTouch;

        void OnMenuItemRewardItemClick(CommonItemIconUIController ctrl)
        {
            if (EventOnMenuItemRewardClick != null)
            {
                EventOnMenuItemRewardClick(ctrl);
            }
        }

        void OnMenuItemRewardItem3DTouch(CommonItemIconUIController ctrl)
        {
            if (EventOnMenuItemReward3DTouch != null)
            {
                EventOnMenuItemReward3DTouch(ctrl);
            }
        }

        public event Action EventOnMenuScrollViewClick;

        private void OnMenuScrollViewClick()
        {
            if (EventOnMenuScrollViewClick != null)
            {
                EventOnMenuScrollViewClick();
            }
        }

        private void OnLossWarningButtonClick(bool isDanger, MenuItemUIControllerBase ctrl)
        {
            if (EventOnLossWarningButtonClick != null)
            {
                EventOnLossWarningButtonClick(isDanger, ctrl);
            }
        }

        /// <summary>
        /// Drops the subscribers of the listed events, then returns every row to the pool through
        /// ClearScrollViewItems.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            EventOnMenuItemIconButtonClick = null;
            EventOnDelegateSignalAssignButtonClick = null;
            EventOnQuestAssignButtonClick = null;
            EventOnJumpToPlanetButtonClick = null;
            EventOnJumpToStarButtonClick = null;
            EventOnJumpToSpaceStationButtonClick = null;
            EventOnBaseDeployButtonClick = null;
            EventOnJumpToStargateButtonClick = null;
            EventOnDelegateSignalAssignButtonClick = null;
            EventOnPVPSignalAssignButtonClick = null;
            EventOnMenuItemRewardClick = null;
            EventOnRescueStrikeButtonClick = null;
            EventOnRescueCaptainShowingButtonClick = null;
            EventOnLossWarningButtonClick = null;
            ClearScrollViewItems();
        }

        /// <summary>
        /// Lets each row clear itself before handing its object back to the provider pool.
        /// Afterwards the list is emptied and the view scrolled to the top, so any index taken from
        /// the lookups before this call no longer applies.
        /// </summary>
        public void ClearScrollViewItems()
        {
            foreach (var ctrl in m_scrollViewItemList)
            {
                ctrl.Clear();
                m_menuItemProviderCtrl.ReturnObjectToPool(ctrl.gameObject);
            }
            m_scrollViewItemList.Clear();
            m_scrollViewUICtrl.ScrollToTop();
        }

        /// <summary>
        /// Activates the row and parents it under the content root. Passing false keeps its local
        /// layout values, and appending to the list makes list order the order in which rows were
        /// added.
        /// </summary>
        private void AddMenuItemToScrollView(MenuItemUIControllerBase ctrl)
        {         
            ctrl.gameObject.SetActive(true);
            ctrl.transform.SetParent(m_viewItemListRootTrans, false); 
            m_scrollViewItemList.Add(ctrl);
        }

        public event Action EventOnInfectFinalBattleStrikeButtonClick;

        void OnInfectFinalBattleStrikeButtonClick()
        {
            if (EventOnInfectFinalBattleStrikeButtonClick != null)
            {
                EventOnInfectFinalBattleStrikeButtonClick();
            }
        }

        /// <summary>
        /// Linear search in display order. It returns the first row the condition accepts, or null
        /// for an empty list or no match.
        /// </summary>
        private MenuItemUIControllerBase GetFirstMenuItem(Func<MenuItemUIControllerBase, bool> condition)
        {
            foreach (var item in m_scrollViewItemList)
            {
                if (condition(item))
                {
                    return item;
                }
            }
            return null;
        }

        public RectTransform GetSpaceStationItemRect()
        {
            var ctrl = GetFirstMenuItem(elem => elem is SpaceStationMenuItemUIController);
            // Returns the target info rect of the first space station row, or null when the list
            // has none.
            return null != ctrl ? ctrl.m_targetInfoTrans : null;
        }

        public SpaceStationMenuItemUIController GetSpaceStation()
        {
            return GetFirstMenuItem(elem => elem is SpaceStationMenuItemUIController) as SpaceStationMenuItemUIController;
        }

        public void EnableScrollView(bool isEnable = true)
        {
            m_scrollViewUICtrl.SetScrollViewValid(isEnable);
        }

        public GameObject GetSpaceStationBaseDeployButton()
        {
            // Returns the redeploy button object of the first space station row, or null when
            // there is no station row.
            var baseDeployButton = GetFirstMenuItem(elem => elem is SpaceStationMenuItemUIController) as SpaceStationMenuItemUIController;
            return null != baseDeployButton ? baseDeployButton.m_baseDeployButton.gameObject : null;
        }

        public RectTransform GetSpaceStationBaseDeployRect()
        {
            var baseDeployRect = GetFirstMenuItem(elem => elem is SpaceStationMenuItemUIController) as SpaceStationMenuItemUIController;
            return null != baseDeployRect ? baseDeployRect.m_baseDeployBgButtonRect : null;
        }
        public RectTransform GetSpaceStationBaseDeployButtonArea()
        {
            var baseDeployAreaBtn = GetFirstMenuItem(elem => elem is SpaceStationMenuItemUIController) as SpaceStationMenuItemUIController;
            return null != baseDeployAreaBtn?  baseDeployAreaBtn.m_baseDeployBtnArea : null;
        }

        public MenuItemUIControllerBase GetWormholeMenuPanelController()
        {
            return GetFirstMenuItem(elem => elem is WormholeMenuItemUIController);
        }

        public void UnLockBaseDeployButton()
        {
            //find target scrollview item
            var menuItemCtrl = GetFirstMenuItem(elem => elem is SpaceStationMenuItemUIController);
            if (menuItemCtrl != null)
            {
                (menuItemCtrl as SpaceStationMenuItemUIController).m_baseDeployButton.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Scrolls the first delegate signal row to the bottom of the view, then turns scrolling
        /// off so the row stays put. EnableScrollView(true) turns scrolling back on.
        /// </summary>
        public void SetAssignButtonForFristDelegateSignalItemInView()
        {
            var ctrl = GetFirstMenuItem(elem => elem is DelegateSignalMenuItemUIController);
            if (ctrl != null)
            {
                m_scrollViewUICtrl.SetMenuItemScrollToViewBottom(ctrl);
                m_scrollViewUICtrl.SetScrollViewValid(false);
            }
        }

        /// <summary>
        /// Built on first access in tab order: celestial, quest, quest signal, delegate signal, PVP
        /// signal. The array holds the bound references as they stand then, so it should first be
        /// read after binding has completed.
        /// </summary>
        private ButtonEx[] MenuTabButtonList
        {
            get
            {
                if (m_menuTabButtonList == null)
                {
                    m_menuTabButtonList = new ButtonEx[] { m_celestialTab, m_questTab, m_questSignalTab, m_delegateSignalTab, m_pvpSignalTab };
                }
                return m_menuTabButtonList;
            }
        }
    }
}
