/*
 * Drives the star map UI for one solar system. Once field binding completes, it instantiates child
 * panels from assets in its container, parents them under bound dummy transforms, and wires their
 * buttons to private handlers that re-raise parameterless public events for an outside owner. The
 * owner then pushes data in through public methods: infection panels, virtual buff icons, location
 * markers, guild sentry signal HUDs taken from an object pool, and base redeploy info. The lists
 * of location items, buff icons and HUDs are reused across calls, growing on demand and
 * deactivating surplus entries. SetUICanvas must be called before any screen-to-UI conversion,
 * because TransformFromScreenPosToUIPos reads the stored canvas's camera.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using MarchingBytes;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Acts as a relay: child controllers report clicks to the private handlers here, and each
    /// handler forwards the click to whichever owner subscribed to the matching public event.
    /// </summary>
    public class StarMapForSolarSystemUIController : UIControllerBase
    {
        /// <summary>
        /// Whatever is assigned to these two fields is replaced in OnBindFiledsCompleted by
        /// controllers on freshly instantiated prefabs.
        /// </summary>
        public StarMapInfectDetailUIController m_infectDetailUICtrl;
        public StarMapInfectFinalBattleUIController m_infectFinalBattleUICtrl;
        /// <summary>
        /// Records which infection panel was last opened through this class; HideInfectUI and
        /// SetCurrInfectUIPos test the detail flag before the final battle flag.
        /// </summary>
        private bool m_isInfectDetailUICtrlShown;
        private bool m_isInfectFinalBattleUIShown;

        /// <summary>
        /// SetVirtualBuffIcon hides this button when the buff list is empty and parents extra icon
        /// clones under it.
        /// </summary>
        [AutoBind("./VirtualBuffButton", AutoBindAttribute.InitState.NotInit)]
        public Button m_virtualBuffButton;
        /// <summary>
        /// Serves both as the first buff icon and as the template cloned for further icons.
        /// </summary>
        [AutoBind("./VirtualBuffButton/BuffItem", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_buffItem;
        /// <summary>
        /// Only this dummy's world position is used, returned by GetVirtualBuffDetailUIPosition.
        /// </summary>
        [AutoBind("./VirtualBuffDetailUIDummy", AutoBindAttribute.InitState.NotInit)]
        public RectTransform m_virtualBuffDetailUIDummy;
        
        /// <summary>
        /// Assigned in OnBindFiledsCompleted from the instantiated OrientedTargetSelectWnd prefab.
        /// </summary>
        public StarMapOrientedTargetSelectWndUIController m_orientedTargetSelectWndUICtrl;

        /// <summary>
        /// Entry 0 is the controller on m_buffItem, added during binding; SetVirtualBuffIcon
        /// appends clones, and no shown code removes entries.
        /// </summary>
        private List<VirtuallBuffIconUIController> m_virtualBufIconCtrlList = new List<VirtuallBuffIconUIController>();

        /// <summary>
        /// Raised when the select window's commander button is clicked.
        /// </summary>
        public event Action EventOnOrientedTargetSelectWnd_CommanderButtonClick;

        public event Action EventOnOrientedTargetSelectWnd_MotherShipButtonClick;
        
        /// <summary>
        /// Raised by the select window's cancel button, through
        /// OnOrientedTargetSelectWnd_CancelButtonClick.
        /// </summary>
        public event Action EventOnOrientedTargetSelectWnd_BackgroundButtonClick;
        
        /// <summary>
        /// These four are raised by the matching handlers below; owners subscribe here instead of
        /// to the child controllers.
        /// </summary>
        public event Action EventOnBackToPreviousStarMapButtonClick;
        public event Action EventOnOrientationButtonClick;
        public event Action EventOnBackToPreviousUIButtonClick;
        public event Action EventOnHomeButtonClick;

        public event Action EventOnCloseButtonClick;

        /// <summary>
        /// The four probe events are raised by buttons in the common button group, wired in
        /// OnBindFiledsCompleted.
        /// </summary>
        public event Action EventOnPVEScanProbeButtonClick;

        public event Action EventOnPVPScanProbeButtonClick;

        public event Action EventOnManualScanProbeButtonClick;

        public event Action EventOnGuildSentryProbeButtonClick;

        /// <summary>
        /// The tab events are raised by the right popup menu's tab buttons.
        /// </summary>
        public event Action EventOnCelestialTabClick;

        public event Action EventOnQuestTabClick;

        public event Action EventOnQuestSignalTabClick;

        public event Action EventOnDelegateSignalTabClick;
        public event Action EventOnPvpSignalTabClick;

        /// <summary>
        /// Raised by the redeploy panel's button; the listener is attached each time
        /// ShowBaseRedeployInfo gets non-null info.
        /// </summary>
        public event Action EventOnBaseRedeployInfoButtonClick;

        /// <summary>
        /// Raised by m_virtualBuffButton, registered on this controller itself during binding.
        /// </summary>
        public event Action EventOnVirtualBuffButtonClick;
        
        /// <summary>
        /// An empty path binds the component on this controller's own object.
        /// </summary>
        [AutoBind("", AutoBindAttribute.InitState.NotInit)]
        public CanvasGroup m_starMapCanvasGroup;
        [AutoBind("", AutoBindAttribute.InitState.NotInit)]
        public RectTransform m_starMapRootTrans;

        /// <summary>
        /// Pool that supplies guild sentry HUD items; InitEasyPool hooks its creation event and
        /// builds the pools.
        /// </summary>
        [AutoBind("./EasyPoolRoot", AutoBindAttribute.InitState.NotInit)]
        public EasyObjectPool m_easyPool;
        [AutoBind("./WndRoot", AutoBindAttribute.InitState.NotInit)]
        public RectTransform m_wndRootTrans;
        [AutoBind("./ButtonGroupRoot", AutoBindAttribute.InitState.NotInit)]
        public RectTransform m_buttonGroupTrans;
        [AutoBind("./RightPopupMenuRoot", AutoBindAttribute.InitState.NotInit)]
        public Transform m_popupMenuRootTrans;

        /// <summary>
        /// Shared parent for the oriented target info, location markers and sentry HUDs; location
        /// items and HUD positions are computed relative to this transform.
        /// </summary>
        [AutoBind("./OrientationUIRoot", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_orientationUIRoot;

        // 恒星UI左下角
        [AutoBind("./LeftBottomRoot", AutoBindAttribute.InitState.NotInit)]
        public RectTransform m_leftBottomTrans;

        // 恒星UI右上角
        [AutoBind("./RightTopRoot", AutoBindAttribute.InitState.NotInit)]
        public RectTransform m_rightTopTrans;
        /// <summary>
        /// Parent for the new-area arrival panel.
        /// </summary>
        [AutoBind("./NewAreaArriveDummy", AutoBindAttribute.InitState.NotInit)]
        public RectTransform m_newAreaArriveDummy;
        // 允许战舰入内
        [AutoBind("./AllowInShipGroupDummy", AutoBindAttribute.InitState.NotInit)]
        public RectTransform m_allowInShipGroupDummy;

        /// <summary>
        /// Both infection panels are parented here, so each one is placed relative to this root
        /// until SetCurrInfectUIPos moves it.
        /// </summary>
        [AutoBind("./InfectInfoUIRoot", AutoBindAttribute.InitState.NotInit)]
        public RectTransform m_infectInfoUITrans;

        [AutoBind("./LossWarningDummy", AutoBindAttribute.InitState.NotInit)]
        public RectTransform m_lossWarningDummy;
        
        /// <summary>
        /// Parent for the solar system info panel.
        /// </summary>
        [AutoBind("./SolarSystemInfoPanelDummy", AutoBindAttribute.InitState.NotInit)]
        public RectTransform m_solarSystemInfoPanelDummy;
        
        /// <summary>
        /// Both space signal panels share this parent.
        /// </summary>
        [AutoBind("./SpaceSignalPanelDummy", AutoBindAttribute.InitState.NotInit)]
        public RectTransform m_spaceSignalPanelDummy;
        
        

        /// <summary>
        /// Each of these controllers except the redeploy one is filled in during binding; the
        /// redeploy controller stays null until ShowBaseRedeployInfo first receives non-null info.
        /// </summary>
        public StarMapCommonButtonGroupUIController m_commonButtonGroupCtrl;
        public StarMapForSolarSystemRightPopupMenuUIController m_popupMenuCtrl;
        public CommonNewAreaInfoUIController m_newAreaInfoUICtrl;
        public BaseRedeploySimpleInfoUIController m_baseRedeployInfoUIController;
        public StarMapSolarSystemInfoPanelUIController m_solarSystemInfoPanelCtrl;
        public SpaceSignalLowPrecisenessUIController m_spaceSignalLowPrecisenessUICtrl;
        public SpaceSignalPrecisenessDetailInfoPanelUIController m_spaceSignalPrecisenessDetailInfoPanelUICtrl;
        /// <summary>
        /// Location markers reused by UpdateOrientationUIInfo; items beyond the current active
        /// count stay in the list, deactivated.
        /// </summary>
        public List<StarMapItemLocationUIController> m_locationUIItemList = new List<StarMapItemLocationUIController>();
        /// <summary>
        /// Filled by CommonUIUtil.PrepareItemForDatas from the pool; ClearOnPause and Clear hand
        /// every entry back to the pool and empty the list.
        /// </summary>
        public List<GuildSentrySignalHudUIController> m_guildSentrySignalHudList = new List<GuildSentrySignalHudUIController>();
        /// <summary>
        /// Local positions of the corner markers, captured once at binding and handed to every
        /// location item created in CreateStarMapLocationUIItem.
        /// </summary>
        private Vector2 m_starMapLeftBottomPos;
        private Vector2 m_starMapRightTopPos;
        /// <summary>
        /// Pool name compared in OnPoolObjectCreated and passed to PrepareItemForDatas; click
        /// wiring happens only for objects from a pool with exactly this name.
        /// </summary>
        private const string GuildSentrySingalHudItem = "GuildSentrySingalHudItem";
        /// <summary>
        /// Set only through SetUICanvas; its world camera is used for screen-point conversion.
        /// </summary>
        private Canvas m_canvas;
        
        
        /// <summary>
        /// Moves the panel to the centre of its parent, fills in progress and self-healing time,
        /// then returns a show process (not immediate) built by the panel.
        /// </summary>
        public UIProcess ShowInfectDetailUI(float infectProgress, DateTime selfHealingTime)
        {
            // Clears any position left over from an earlier SetCurrInfectUIPos call.
            m_infectDetailUICtrl.transform.localPosition = Vector3.zero;
            m_infectDetailUICtrl.SetSolarSystemInfectUIInfo(infectProgress, selfHealingTime);
            m_isInfectDetailUICtrlShown = true;
            return m_infectDetailUICtrl.CreateInfectDetailWindowProcess(true, false);
        }

        /// <summary>
        /// Opening this panel does not clear the detail flag. If both flags are set, one
        /// HideInfectUI call hides only the detail panel and a second call hides this one.
        /// </summary>
        public UIProcess ShowInfectFinalBattleUI()
        {
            m_infectFinalBattleUICtrl.transform.localPosition = Vector3.zero;
            m_isInfectFinalBattleUIShown = true;
            return m_infectFinalBattleUICtrl.CreateInfectFinalBattleWindowProcess(true, false);
        }

        /// <summary>
        /// Hides at most one panel per call, detail first, and clears its flag before building the
        /// process. Returns null when neither flag is set, so callers must accept a null process.
        /// </summary>
        public UIProcess HideInfectUI(bool immediateHide = false)
        {
            if (m_isInfectDetailUICtrlShown)
            {
                m_isInfectDetailUICtrlShown = false;
                return m_infectDetailUICtrl.CreateInfectDetailWindowProcess(false, immediateHide);
            }

            if (m_isInfectFinalBattleUIShown)
            {
                m_isInfectFinalBattleUIShown = false;
                return m_infectFinalBattleUICtrl.CreateInfectFinalBattleWindowProcess(false, immediateHide);
            }

            return null;
        }

        /// <summary>
        /// Sets the world position, not the local one, of whichever panel is flagged as shown; when
        /// neither is flagged, the call does nothing.
        /// </summary>
        public void SetCurrInfectUIPos(Vector3 pos)
        {
            if (m_isInfectDetailUICtrlShown)
            {
                m_infectDetailUICtrl.transform.position = pos;
            }
            else if (m_isInfectFinalBattleUIShown)
            {
                m_infectFinalBattleUICtrl.transform.position = pos;
            }
        }

        /// <summary>
        /// Builds every child panel in a fixed pattern: instantiate the prefab, create its
        /// controllers, set its active state, parent it with worldPositionStays false so the
        /// prefab's local layout is kept, then fetch its controller and register button listeners
        /// by field name.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;

            base.OnBindFiledsCompleted();
            GraphicSettingHelper.MarginAdjustHorizontal(transform as RectTransform);
            
            // Read after the horizontal margin adjustment; each location item later receives these
            // two values.
            m_starMapLeftBottomPos = new Vector2(m_leftBottomTrans.transform.localPosition.x, m_leftBottomTrans.transform.localPosition.y);
            m_starMapRightTopPos = new Vector2(m_rightTopTrans.transform.localPosition.x, m_rightTopTrans.transform.localPosition.y);
           
            // 加载OrientedTargetSelectWnd并挂载到WndRoot下
            var orientedTargetSelectWndUIPrefab = GetAssetInContainer<GameObject>("OrientedTargetSelectWnd");
            var orientedTargetSelectWnd = GameObject.Instantiate<GameObject>(orientedTargetSelectWndUIPrefab);
            PrefabControllerCreater.CreateAllControllers(orientedTargetSelectWnd);
            // The select window starts hidden and is later shown through
            // ShowOrientedTargetSelectWnd.
            orientedTargetSelectWnd.SetActive(false);
            orientedTargetSelectWnd.transform.SetParent(m_wndRootTrans, false);
            m_orientedTargetSelectWndUICtrl = orientedTargetSelectWnd.GetComponent<StarMapOrientedTargetSelectWndUIController>();
            // Listener keys are field names on the child controller, so they must match those
            // names exactly.
            m_orientedTargetSelectWndUICtrl.SetButtonClickListener("m_commanderButton", OnOrientedTargetSelectWnd_CommanderButtonClick);
            m_orientedTargetSelectWndUICtrl.SetButtonClickListener("m_motherShipButton", OnOrientedTargetSelectWnd_MotherShipButtonClick);
            // The cancel button routes to a handler that raises the background-click event, not a
            // separate cancel event.
            m_orientedTargetSelectWndUICtrl.SetButtonClickListener("m_cancelButton", OnOrientedTargetSelectWnd_CancelButtonClick);
            
            // 加载按钮组UI，挂载到整体右侧
            var buttonGroupUIPrefab = GetAssetInContainer<GameObject>("ButtonGroupPrefab");
            var buttonGroupUIObj = GameObject.Instantiate<GameObject>(buttonGroupUIPrefab);
            PrefabControllerCreater.CreateAllControllers(buttonGroupUIObj);
            buttonGroupUIObj.SetActive(true);
            buttonGroupUIObj.transform.SetParent(m_buttonGroupTrans, false);
            m_commonButtonGroupCtrl = buttonGroupUIObj.GetComponent<StarMapCommonButtonGroupUIController>();
            // Puts the shared button group into its solar-system configuration before its
            // listeners are attached.
            m_commonButtonGroupCtrl.SetButtonGroupMode("SolarSystem");
            m_commonButtonGroupCtrl.SetButtonClickListener("m_backToPreviousStarMapButton", OnBackToPreviousStarMapButtonClick);
            m_commonButtonGroupCtrl.SetButtonClickListener("m_orientationButton", OnOrientationButtonClick);
            m_commonButtonGroupCtrl.SetButtonClickListener("m_pveScanProbeButton", OnPVEScanProbeButtonClick);
            m_commonButtonGroupCtrl.SetButtonClickListener("m_pvpScanProbeButton", OnPVPScanProbeButtonClick);
            m_commonButtonGroupCtrl.SetButtonClickListener("m_manualSignalScanProbeButton", OnManualScanProbeButtonClick);
            m_commonButtonGroupCtrl.SetButtonClickListener("m_guildSentrySignalProbeButton", OnGuildSentryProbeButtonClick);
            
            // 加载右侧按钮组UI
            var popupMenuUIUIPrefab = GetAssetInContainer<GameObject>("PopMenuUIPrefab");
            var popupMenuUIUIObj = GameObject.Instantiate<GameObject>(popupMenuUIUIPrefab);
            PrefabControllerCreater.CreateAllControllers(popupMenuUIUIObj);
            popupMenuUIUIObj.SetActive(true);
            popupMenuUIUIObj.transform.SetParent(m_popupMenuRootTrans, false);
            m_popupMenuCtrl = popupMenuUIUIObj.GetComponent<StarMapForSolarSystemRightPopupMenuUIController>();
            // The tabs register through the same click-listener call as the buttons; each handler
            // forwards to the matching tab event.
            m_popupMenuCtrl.SetButtonClickListener("m_celestialTab", OnCelestialTabToggleStateChanged);
            m_popupMenuCtrl.SetButtonClickListener("m_questTab", OnQuestTabToggleStateChanged);
            m_popupMenuCtrl.SetButtonClickListener("m_questSignalTab", OnQuestSignalTabToggleStateChanged);
            m_popupMenuCtrl.SetButtonClickListener("m_delegateSignalTab", OnDelegateSignalTabToggleStateChanged);
            m_popupMenuCtrl.SetButtonClickListener("m_pvpSignalTab", OnPvpSignalTabToggleStateChanged);

            m_popupMenuCtrl.SetButtonClickListener("m_closeButton", OnCloseButtonClick);
            
            // The new-area panel is active from the start under its dummy.
            var newAreaInfoUIPrefab = GetAssetInContainer<GameObject>("NewAreaArriveUIPrefab");
            var newAreaInfoUIObj = GameObject.Instantiate(newAreaInfoUIPrefab);
            PrefabControllerCreater.CreateAllControllers(newAreaInfoUIObj);
            newAreaInfoUIObj.SetActive(true);
            newAreaInfoUIObj.transform.SetParent(m_newAreaArriveDummy, false);
            m_newAreaInfoUICtrl = newAreaInfoUIObj.GetComponent<CommonNewAreaInfoUIController>();
            
            var infectInfoUIPerfab = GetAssetInContainer<GameObject>("InfectDetailUIPrefab");
            var infectInfoUIObj = GameObject.Instantiate<GameObject>(infectInfoUIPerfab);
            PrefabControllerCreater.CreateAllControllers(infectInfoUIObj);
            // Both infection panels start inactive under the same root; they become visible only
            // through their window processes.
            infectInfoUIObj.SetActive(false);
            infectInfoUIObj.transform.SetParent(m_infectInfoUITrans, false);
            StarMapInfectDetailUIController infectDetailUICtrl = infectInfoUIObj.GetComponent<StarMapInfectDetailUIController>();
            m_infectDetailUICtrl = infectDetailUICtrl;

            // 6.6节点新改感染圈UI设计
            var infectFinalBattleUIPerfab = GetAssetInContainer<GameObject>("InfectFinalBattleUIPrefab");
            var infectFinalBattleUIObj = GameObject.Instantiate<GameObject>(infectFinalBattleUIPerfab);
            PrefabControllerCreater.CreateAllControllers(infectFinalBattleUIObj);
            infectFinalBattleUIObj.SetActive(false);
            infectFinalBattleUIObj.transform.SetParent(m_infectInfoUITrans, false);
            StarMapInfectFinalBattleUIController infectFinalBattleUICtrl = infectFinalBattleUIObj.GetComponent<StarMapInfectFinalBattleUIController>();
            m_infectFinalBattleUICtrl = infectFinalBattleUICtrl;
            
            // The info panel's active state is left as set in its prefab.
            var solarSystemInfoPanelUIPerfab = GetAssetInContainer<GameObject>("StarMapSolarSystemInfoPanelUIPrefab");
            var solarSystemInfoPanelUIObj = GameObject.Instantiate<GameObject>(solarSystemInfoPanelUIPerfab);
            PrefabControllerCreater.CreateAllControllers(solarSystemInfoPanelUIObj);
            solarSystemInfoPanelUIObj.transform.SetParent(m_solarSystemInfoPanelDummy, false);
            m_solarSystemInfoPanelCtrl = solarSystemInfoPanelUIObj.GetComponent<StarMapSolarSystemInfoPanelUIController>();
            
            var spaceSignalPrecisenessPanelUIPerfab = GetAssetInContainer<GameObject>("SpaceSignalLowPrecisenessUIPrefab");
            var spaceSignalPrecisenessPanelUIObj = GameObject.Instantiate<GameObject>(spaceSignalPrecisenessPanelUIPerfab);
            PrefabControllerCreater.CreateAllControllers(spaceSignalPrecisenessPanelUIObj);
            spaceSignalPrecisenessPanelUIObj.transform.SetParent(m_spaceSignalPanelDummy, false);
            // Both space signal panels start hidden; the confirm and cancel buttons of the
            // low-preciseness panel feed the jump events declared further down.
            spaceSignalPrecisenessPanelUIObj.gameObject.SetActive(false);
            m_spaceSignalLowPrecisenessUICtrl = spaceSignalPrecisenessPanelUIObj.GetComponent<SpaceSignalLowPrecisenessUIController>();
            m_spaceSignalLowPrecisenessUICtrl.SetButtonClickListener("m_confirmButton",OnJumpToSpaceSignalConfirmButtonClick);
            m_spaceSignalLowPrecisenessUICtrl.SetButtonClickListener("m_cancelButton",OnJumpToSpaceSignalCancelButtonClick);
            
            var spaceSignalPrecisenessDetailUIPerfab = GetAssetInContainer<GameObject>("SpaceSignalPrecisenessDetailInfoPanelUIPrefab");
            var spaceSignalPrecisenessDetailUIObj = GameObject.Instantiate<GameObject>(spaceSignalPrecisenessDetailUIPerfab);
            PrefabControllerCreater.CreateAllControllers(spaceSignalPrecisenessDetailUIObj);
            spaceSignalPrecisenessDetailUIObj.transform.SetParent(m_spaceSignalPanelDummy, false);
            spaceSignalPrecisenessDetailUIObj.gameObject.SetActive(false);
            m_spaceSignalPrecisenessDetailInfoPanelUICtrl = spaceSignalPrecisenessDetailUIObj.GetComponent<SpaceSignalPrecisenessDetailInfoPanelUIController>();
            m_spaceSignalPrecisenessDetailInfoPanelUICtrl.SetButtonClickListener("m_backGroundButton",OnSpaceSignalPrecisenessDetailBGButtonClick);
            
            GraphicSettingHelper.MarginAdjustHorizontal(transform as RectTransform);
            SetButtonClickListener("m_virtualBuffButton",OnVirtualBuffButtonClick);
            // Controllers are created on the template before it is used. SetVirtualBuffIcon later
            // clones this object without calling CreateAllControllers again.
            PrefabControllerCreater.CreateAllControllers(m_buffItem);
            m_virtualBufIconCtrlList.Add(m_buffItem.GetComponent<VirtuallBuffIconUIController>());
            // Runs last, after every child panel is in place.
            InitEasyPool();
        }

        private void InitEasyPool()
        {
            // Subscribed before CreatePools so that any object the pool builds during that call
            // also passes through OnPoolObjectCreated.
            m_easyPool.EventOnPoolObjectCreated += OnPoolObjectCreated;
            m_easyPool.CreatePools();
        }

        /// <summary>
        /// Runs once per newly created pool object rather than on each reuse, so a HUD's click
        /// handler is attached only once even when the object cycles through the pool.
        /// </summary>
        void OnPoolObjectCreated(string poolName, GameObject go)
        {
            PrefabControllerCreater.CreateAllControllers(go);
            if (poolName == GuildSentrySingalHudItem)
            {
                // 监控执勤舰队提示Icon点击
                var ctrl = go.GetComponent<GuildSentrySignalHudUIController>();
                if (ctrl != null)
                {
                    // Forwards the clicked scene instance id up to
                    // EventOnGuildSentryHudItemClicked.
                    ctrl.EventOnHudItemClicked += OnGuildSentryHudItemClicked;
                }
            }
        }

        /// <summary>
        /// Projects the screen point onto the plane of m_starMapRootTrans and returns a world
        /// position; callers assign it to transform.position.
        /// </summary>
        public Vector3 TransformFromScreenPosToUIPos(Vector2 screenPos)
        {
            Vector3 uiPos;
            // 这里camera传入m_starMapRootTrans.parent的camera对象才是正解
            RectTransformUtility.ScreenPointToWorldPointInRectangle(m_starMapRootTrans, screenPos,
                m_canvas.worldCamera, out uiPos);
            return uiPos;
        }

        public void SetUICanvas(Canvas canvas)
        {
            m_canvas = canvas;
        }

        /// <summary>
        /// Hides the map by fading and blocking raycasts instead of deactivating it, so child
        /// objects and their state stay alive.
        /// </summary>
        public void SetUIActive(bool isActive)
        {
            m_starMapCanvasGroup.alpha = isActive ? 1 : 0;
            m_starMapCanvasGroup.blocksRaycasts = isActive;
        }

        /// <summary>
        /// Creates the simple info panel on first use, fills it, shows it, then moves it to the
        /// point under the given screen position.
        /// </summary>
        public void ShowOrientedTargetSimpleInfo(Vector2 screenPos, string targetName, Sprite targetIcon)
        {
            var ctrl = GetOrientedTargetSimpleInfoUICtrl();
            if (ctrl != null)
            {
                ctrl.SetTargetItemInfo(targetName, targetIcon);
                ctrl.ShowOrHideTargetItemInfoUI(true);
                ctrl.transform.position = TransformFromScreenPosToUIPos(screenPos);
            }
        }

        /// <summary>
        /// May instantiate the panel just to hide it, because the getter creates it when it is
        /// missing.
        /// </summary>
        public void HideOrientedTargetSimpleInfo()
        {
            var ctrl = GetOrientedTargetSimpleInfoUICtrl();
            if (ctrl != null)
            {
                ctrl.ShowOrHideTargetItemInfoUI(false);
            }
        }

        /// <summary>
        /// An empty list hides the button and returns without touching the icons. Only the Military
        /// and Economic lists from the sort are shown, in that order. Example: with 3 icons cached
        /// and 1 buff given, icon 0 is updated and icons 1 and 2 are deactivated. With 1 icon
        /// cached and 3 buffs given, 2 clones are made and the cache grows to 3.
        /// </summary>
        public void SetVirtualBuffIcon(List<VirtualBuffDesc> buffList, Dictionary<string,UnityEngine.Object> resDic)
        {
            if (buffList.Count == 0)
            {
                m_virtualBuffButton.gameObject.SetActive(false);
                return;
            }
            m_virtualBuffButton.gameObject.SetActive(true);

            Dictionary<VirtualBuffCategory, List<VirtualBuffDesc>> sortDic = QuestUIHelper.GetVirtualBuffSortList(buffList);
            var sortedBuffList = new List<VirtualBuffDesc>();
            sortedBuffList.AddRange(sortDic[VirtualBuffCategory.Military]);
            sortedBuffList.AddRange(sortDic[VirtualBuffCategory.Economic]);
            for (int i = 0; i < sortedBuffList.Count; i++)
            {
                if (i >= m_virtualBufIconCtrlList.Count)
                {
                    // Clones the template and parents it under the button with its local layout
                    // kept.
                    GameObject buffObject = GameObject.Instantiate<GameObject>(this.m_buffItem);
                    buffObject.transform.SetParent(this.m_virtualBuffButton.transform, false);
                    m_virtualBufIconCtrlList.Add(buffObject.GetComponent<VirtuallBuffIconUIController>());
                }
                m_virtualBufIconCtrlList[i].gameObject.SetActive(true);
                m_virtualBufIconCtrlList[i].UpdateVirtualBuffItemUI(sortedBuffList[i], resDic);
            }

            // Deactivates the surplus icons without destroying them, so later calls can reuse
            // them.
            for (int j = sortedBuffList.Count; j < m_virtualBufIconCtrlList.Count; j++)
            {
                m_virtualBufIconCtrlList[j].gameObject.SetActive(false);
            }

        }

        /// <summary>
        /// World position of the detail dummy, for placing a buff detail panel.
        /// </summary>
        public Vector3 GetVirtualBuffDetailUIPosition()
        {
            return this.m_virtualBuffDetailUIDummy.position;
        }

        /// <summary>
        /// Returns the HUDs to the pool without touching event subscribers, unlike Clear.
        /// </summary>
        public void ClearOnPause()
        {
            foreach (var item in m_guildSentrySignalHudList)
            {
                m_easyPool.ReturnObjectToPool(item.gameObject);
            }
            m_guildSentrySignalHudList.Clear();
        }

        /// <summary>
        /// Calls the base first, then drops subscribers of the listed events, clears the two child
        /// controllers, and returns the pooled HUDs.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            EventOnOrientedTargetSelectWnd_BackgroundButtonClick = null;
            EventOnOrientedTargetSelectWnd_CommanderButtonClick = null;
            EventOnOrientedTargetSelectWnd_MotherShipButtonClick = null;
            
            EventOnBackToPreviousUIButtonClick = null;
            EventOnHomeButtonClick = null;
            EventOnCloseButtonClick = null;

            EventOnBackToPreviousStarMapButtonClick = null;
            EventOnOrientationButtonClick = null;
            EventOnPVEScanProbeButtonClick = null;
            EventOnPVPScanProbeButtonClick = null;
            EventOnManualScanProbeButtonClick = null;
            EventOnGuildSentryProbeButtonClick = null;
            EventOnCelestialTabClick = null;
            EventOnQuestTabClick = null;
            EventOnQuestSignalTabClick = null;
            EventOnDelegateSignalTabClick = null;
            EventOnPvpSignalTabClick = null;
            EventOnBaseRedeployInfoButtonClick = null;

            m_commonButtonGroupCtrl.Clear();
            m_popupMenuCtrl.Clear();

            // The redeploy controller exists only if ShowBaseRedeployInfo ever received non-null
            // info, hence the null check; its listener is reset to null before it is cleared.
            if (m_baseRedeployInfoUIController != null)
            {
                m_baseRedeployInfoUIController.SetButtonClickListener("RedeployInfoButton", null);
                m_baseRedeployInfoUIController.Clear();
            }

            foreach (var item in m_guildSentrySignalHudList)
            {
                m_easyPool.ReturnObjectToPool(item.gameObject);
            }
            m_guildSentrySignalHudList.Clear();
        }
        
        /// <summary>
        /// Every handler below follows one pattern: ignore the sender, and invoke the matching
        /// event only when it has subscribers.
        /// </summary>
        void OnBackToPreviousUIButtonClick(UIControllerBase ctrl)
        {
            if (EventOnBackToPreviousUIButtonClick != null)
            {
                EventOnBackToPreviousUIButtonClick();
            }
        }
        
        void OnHomeButtonClick(UIControllerBase ctrl)
        {
            if (EventOnHomeButtonClick != null)
            {
                EventOnHomeButtonClick();
            }
        }

        void OnOrientedTargetSelectWnd_CommanderButtonClick(UIControllerBase ctrl)
        {
            if (EventOnOrientedTargetSelectWnd_CommanderButtonClick != null)
            {
                EventOnOrientedTargetSelectWnd_CommanderButtonClick();
            }
        }

        void OnOrientedTargetSelectWnd_MotherShipButtonClick(UIControllerBase ctrl)
        {
            if (EventOnOrientedTargetSelectWnd_MotherShipButtonClick != null)
            {
                EventOnOrientedTargetSelectWnd_MotherShipButtonClick();
            }
        }
        
        /// <summary>
        /// Cancel maps onto the background-click event, so owners treat both the same way.
        /// </summary>
        void OnOrientedTargetSelectWnd_CancelButtonClick(UIControllerBase ctrl)
        {
            if (EventOnOrientedTargetSelectWnd_BackgroundButtonClick != null)
            {
                EventOnOrientedTargetSelectWnd_BackgroundButtonClick();
            }
        }
        
        void OnBackToPreviousStarMapButtonClick(UIControllerBase ctrl)
        {
            if (EventOnBackToPreviousStarMapButtonClick != null)
            {
                EventOnBackToPreviousStarMapButtonClick();
            }
        }
        void OnOrientationButtonClick(UIControllerBase ctrl)
        {
            if (EventOnOrientationButtonClick != null)
            {
                EventOnOrientationButtonClick();
            }
        }
        
        void OnPVEScanProbeButtonClick(UIControllerBase ctrl)
        {
            if (EventOnPVEScanProbeButtonClick != null)
            {
                EventOnPVEScanProbeButtonClick();
            }
        }

        void OnPVPScanProbeButtonClick(UIControllerBase ctrl)
        {
            if (EventOnPVPScanProbeButtonClick != null)
            {
                EventOnPVPScanProbeButtonClick();
            }
        }

        void OnManualScanProbeButtonClick(UIControllerBase ctrl)
        {
            if (EventOnManualScanProbeButtonClick != null)
            {
                EventOnManualScanProbeButtonClick();
            }
        }

        void OnGuildSentryProbeButtonClick(UIControllerBase ctrl)
        {
            if (EventOnGuildSentryProbeButtonClick != null)
            {
                EventOnGuildSentryProbeButtonClick();
            }
        }

        void OnCloseButtonClick(UIControllerBase ctrl)
        {
            if (EventOnCloseButtonClick != null)
            {
                EventOnCloseButtonClick();
            }
        }
        
        void OnCelestialTabToggleStateChanged(UIControllerBase ctrl)
        {
            if (EventOnCelestialTabClick != null)
            {
                EventOnCelestialTabClick();
            }
        }
        
        void OnQuestTabToggleStateChanged(UIControllerBase ctrl)
        {
            if (EventOnQuestTabClick != null)
            {
                EventOnQuestTabClick();
            }
        }
        
        void OnQuestSignalTabToggleStateChanged(UIControllerBase ctrl)
        {
            if (EventOnQuestSignalTabClick != null)
            {
                EventOnQuestSignalTabClick();
            }
        }
        
        void OnDelegateSignalTabToggleStateChanged(UIControllerBase ctrl)
        {
            if (EventOnDelegateSignalTabClick != null)
            {
                EventOnDelegateSignalTabClick();
            }
        }
        
        void OnPvpSignalTabToggleStateChanged(UIControllerBase ctrl)
        {
            if (EventOnPvpSignalTabClick != null)
            {
                EventOnPvpSignalTabClick();
            }
        }
        
        void OnBaseRedeployInfoButtonClick(UIControllerBase ctrl)
        {
            if (EventOnBaseRedeployInfoButtonClick != null)
            {
                EventOnBaseRedeployInfoButtonClick();
            }
        }
        
        void OnVirtualBuffButtonClick(UIControllerBase ctrl)
        {
            if (EventOnVirtualBuffButtonClick != null)
            {
                EventOnVirtualBuffButtonClick();
            }
        }
        
        /// <summary>
        /// Resets the window to the centre of WndRoot before building a show process. The two flags
        /// are passed straight to the window's process factory.
        /// </summary>
        public UIProcess ShowOrientedTargetSelectWnd(bool immediateComplete, bool allowToRefreshSameState)
        {
            m_orientedTargetSelectWndUICtrl.transform.localPosition = Vector3.zero;
            return m_orientedTargetSelectWndUICtrl.CreateOrientedTargetSelectWndUIProcess(true, immediateComplete, allowToRefreshSameState);
        }

        /// <summary>
        /// Builds the hide process without changing the window's position.
        /// </summary>
        public UIProcess HideOrientedTargetSelectWnd(bool immediateComplete, bool allowToRefreshSameState)
        {
            return m_orientedTargetSelectWndUICtrl.CreateOrientedTargetSelectWndUIProcess(false, immediateComplete, allowToRefreshSameState);
        }

        /// <summary>
        /// Non-null info creates the panel lazily, re-attaches the button listener and shows the
        /// info. Null info is forwarded only to an existing panel, so no panel is created just to
        /// show nothing.
        /// </summary>
        public void ShowBaseRedeployInfo(MSRedeployInfo redeployInfo)
        {
            if (redeployInfo != null)
            {
                if (m_baseRedeployInfoUIController == null)
                {
                    {
                        var ctrlPrefab = GetAssetInContainer<GameObject>("BaseRedeployInfoUIPrefab");
                        var ctrlObj = GameObject.Instantiate(ctrlPrefab);
                        PrefabControllerCreater.CreateAllControllers(ctrlObj);
                        ctrlObj.SetActive(true);
                        // Parented directly under this controller and centred, not under one of
                        // the bound dummies.
                        ctrlObj.transform.SetParent(this.transform, false);
                        ctrlObj.transform.localPosition = Vector3.zero;

                        m_baseRedeployInfoUIController = ctrlObj.GetComponent<BaseRedeploySimpleInfoUIController>();
                    }
                }
                
                // The listener is set again on each call; Clear later sets it to null.
                m_baseRedeployInfoUIController.SetButtonClickListener("RedeployInfoButton", OnBaseRedeployInfoButtonClick);
                m_baseRedeployInfoUIController.ShowBaseRedeployInfo(redeployInfo);
            }
            else if(m_baseRedeployInfoUIController != null)
                m_baseRedeployInfoUIController.ShowBaseRedeployInfo(null);
        }

        /// <summary>
        /// Cached after the first call to the getter below; later calls return this same instance.
        /// </summary>
        StarMapOrientedTargetSimpleInfoUIController m_orientedTargetSimpleInfoUICtrl;
        StarMapOrientedTargetSimpleInfoUIController GetOrientedTargetSimpleInfoUICtrl()
        {
            if (m_orientedTargetSimpleInfoUICtrl != null)
            {
                return m_orientedTargetSimpleInfoUICtrl;
            }

            var ctrlPrefab = GetAssetInContainer<GameObject>("OrientedTargetSimpleInfoUIPrefab");
            var ctrlObj = GameObject.Instantiate(ctrlPrefab);
            PrefabControllerCreater.CreateAllControllers(ctrlObj);
            ctrlObj.SetActive(true);
            ctrlObj.transform.SetParent(m_orientationUIRoot.transform, false);

            var ctrl = ctrlObj.GetComponent<StarMapOrientedTargetSimpleInfoUIController>();
            m_orientedTargetSimpleInfoUICtrl = ctrl;
            return ctrl;
        }

        /// <summary>
        /// An entry is skipped when it has no players and is neither the mothership position nor a
        /// guild base. Example: entries A (2 players), B (0 players, plain) and C (0 players,
        /// mothership) with 3 cached items give activeCount 2: items 0 and 1 show A and C, and item
        /// 2 is deactivated.
        /// </summary>
        public void UpdateOrientationUIInfo(List<LogicBlockStarMapInfoClient.LocationItemInfo> uiItemInfoList)
        {
            // 原理为一个个激活gameObject，然后第一次update进行定位
            int activeCount = 0;
            for (int i = 0; i < uiItemInfoList.Count; i++)
            {
                var curInfo = uiItemInfoList[i];
                if (curInfo.m_playerCount == 0 && !curInfo.m_isMotherShipPos && !curInfo.m_isGuildBase)
                {
                    continue;
                }
                StarMapItemLocationUIController infoUI = null;

                // Reuses cached items by activeCount, not by i, so skipped entries leave no gaps.
                if (activeCount < m_locationUIItemList.Count)
                {
                    infoUI = m_locationUIItemList[activeCount];
                }
                else
                {
                    // New items come back inactive and are switched on a few lines below.
                    infoUI = CreateStarMapLocationUIItem();
                    m_locationUIItemList.Add(infoUI);
                }

                activeCount++;
                
                infoUI.gameObject.SetActive(true);
                
                infoUI.SetItemIconState(curInfo);
                // The Vector3 is built from the x and y UI-layer positions only, so z is 0.
                infoUI.DoOrientedToStarMapPos(new Vector3(curInfo.m_uiLayerPositionX, curInfo.m_uiLayerPositionY));
            }

            // disable不用的item
            for (int i = activeCount; i < m_locationUIItemList.Count; i++)
            {
                m_locationUIItemList[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Sizes the pooled HUD list to the scene count under the orientation root, then pairs HUD
        /// i with scene info i.
        /// </summary>
        public void CreateGuildSentrySignalHud(List<GuildSentryInterestScene> sceneInfos)
        {
            CommonUIUtil.PrepareItemForDatas(sceneInfos.Count, m_guildSentrySignalHudList
                , m_orientationUIRoot.transform as RectTransform, m_easyPool, GuildSentrySingalHudItem);
            
            for (int i = 0; i < m_guildSentrySignalHudList.Count; i++)
            {
                m_guildSentrySignalHudList[i].UpdateGuildSentrySignalHud(sceneInfos[i]);
            }
        }

        /// <summary>
        /// Each position is treated as a world point and converted into the orientation root's
        /// local space, with z forced to 0. HUDs beyond the end of uiPosList keep their previous
        /// positions.
        /// </summary>
        public void UpdateGuildSentrySignalHudPosition(List<Vector2> uiPosList)
        {
            for (int i = 0; i < m_guildSentrySignalHudList.Count; i++)
            {
                if(i >= uiPosList.Count)
                    continue;

                var uiLocalPos = m_orientationUIRoot.transform.InverseTransformPoint(
                    new Vector3(uiPosList[i].x, uiPosList[i].y, 0));
                
                m_guildSentrySignalHudList[i].transform.localPosition = new Vector3(uiLocalPos.x, uiLocalPos.y, 0);
            }
        }

        /// <summary>
        /// The new item starts inactive and is given the orientation root as its reference
        /// rectangle plus the corner positions captured at binding.
        /// </summary>
        protected StarMapItemLocationUIController CreateStarMapLocationUIItem()
        {
            var starMapLocationItemUIPrefab = GetAssetInContainer<GameObject>("StarMapLocationItemUIPrefab");
            var starMapLocationItemUIObj = GameObject.Instantiate<GameObject>(starMapLocationItemUIPrefab);
            PrefabControllerCreater.CreateAllControllers(starMapLocationItemUIObj);
            starMapLocationItemUIObj.SetActive(false);
            starMapLocationItemUIObj.transform.SetParent(this.m_orientationUIRoot.transform, false);
            var starMapLocationItemUICtrl = starMapLocationItemUIObj.GetComponent<StarMapItemLocationUIController>();
            
            starMapLocationItemUICtrl.SetReferenceTransform(this.m_orientationUIRoot.transform as RectTransform);
            starMapLocationItemUICtrl.SetStarMapLeftBottomPos(m_starMapLeftBottomPos);
            starMapLocationItemUICtrl.SetStarMapRightTopPos(m_starMapRightTopPos);

            return starMapLocationItemUICtrl;
        }

        /// <summary>
        /// Carries the scene instance id of the clicked sentry HUD.
        /// </summary>
        public event Action<ulong> EventOnGuildSentryHudItemClicked;

        /// <summary>
        /// Raised by the background button of the preciseness detail panel.
        /// </summary>
        public event Action EventOnSpaceSignalPrecisenessDetailBGButtonClick;
        
        /// <summary>
        /// Raised by the confirm and cancel buttons of the low-preciseness signal panel.
        /// </summary>
        public event Action EventOnJunpToSpaceSignalConfrimButtonClick;
        public event Action EventOnJumpToSpaceSignalCancelButtonClick;


        private void OnGuildSentryHudItemClicked(ulong sceneInstanceId)
        {
            if(EventOnGuildSentryHudItemClicked != null)
                EventOnGuildSentryHudItemClicked(sceneInstanceId);
        }

        private void OnSpaceSignalPrecisenessDetailBGButtonClick(UIControllerBase ctrl)
        {
            if(EventOnSpaceSignalPrecisenessDetailBGButtonClick != null)
                EventOnSpaceSignalPrecisenessDetailBGButtonClick();
        }
        
        private void OnJumpToSpaceSignalConfirmButtonClick(UIControllerBase ctrl)
        {
            if(EventOnJunpToSpaceSignalConfrimButtonClick != null)
                EventOnJunpToSpaceSignalConfrimButtonClick();
        }
        
        
        private void OnJumpToSpaceSignalCancelButtonClick(UIControllerBase ctrl)
        {
            if(EventOnJumpToSpaceSignalCancelButtonClick != null)
                EventOnJumpToSpaceSignalCancelButtonClick();
        }
    }
}
