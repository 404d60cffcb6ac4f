/*
 * Drives a captain's ship-management screen. It builds a pooled, recycling ship list from a
 * prepared prefab and shows the selected ship's radar chart, function button and use description
 * beside it. Callers start with UpdateShipListInfo, passing a captain, a per-ship state list and a
 * resource dictionary. Later, selection changes go through UpdateShipHangerSelectedState and data
 * refreshes through UpdateSelectedShipInfo. The list cells and the side panel both read the shared
 * fields m_selCaptain, m_captainStateList, m_selShipIndex and m_dynamicResCache, so the state list
 * is indexed in step with the captain's ship list. Clicks are not acted on here but passed out
 * through the two events.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using MarchingBytes;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CaptainShipManageUIController : UIControllerBase
    {
        // The buttons by their field names, as SetButtonClickListener takes them.
        public const string BtnID_BackButton = "BackButton";
        public const string BtnID_ShowListButton = "ShowListButton";
        public const string BtnID_FunctionButton = "FunctionButton";
        /// <summary>
        /// State names given to m_functionBtnStateCtrl.SetToUIStateExtra; SetShipInfoPanel picks
        /// one from the selected ship's state.
        /// </summary>
        string FunctionButtonState_Activate = "Activate";
        string FunctionButtonState_Aboard = "Aboard";
        string FunctionButtonState_Repair = "Repair";
        /// <summary>
        /// Used both as the asset name looked up in the container and as the pool name in
        /// ShipListUIItemPool.
        /// </summary>
        private string m_shipListItemPoolName = "CaptainShipListItem";
        /// <summary>
        /// Asset name of the captain icon prefab that OnBindFiledsCompleted instantiates under
        /// CaptainIconDummy.
        /// </summary>
        const string CaptainIconItemName = "CaptainIconItem";

        /// <summary>
        /// Whether the ship list panel is open; InitShipListPanel resets it to true and
        /// ChangeShipListShowState flips it.
        /// </summary>
        bool m_isShipListPanelShow = true;

        //所选中的船长
        public LBStaticHiredCaptain m_selCaptain;
        //船长上船状态信息表
        public List<int> m_captainStateList;
        // 资源字典
        public Dictionary<string, UnityEngine.Object> m_dynamicResCache;

        /// <summary>
        /// Created once in OnBindFiledsCompleted from the CaptainIconItem prefab; its click goes to
        /// OnCaptainShowButtonClick.
        /// </summary>
        CommonCaptainIconUIController m_captainIconCtrl;

        /// <summary>
        /// Taken from the ShipRadarChart object already in the hierarchy, after its controllers are
        /// created.
        /// </summary>
        CommonShipRadarChartUIController m_shipRadarChartCtrl;

        /// <summary>
        /// State controller on FunctionButton itself, switched between the Activate, Repair and
        /// Aboard states.
        /// </summary>
        CommonUIStateController m_functionBtnStateCtrl;

        /// <summary>
        /// May be null when no child carries a SystemDescriptionController, which is why
        /// ShowOrHideSystemDescriptionButton checks it.
        /// </summary>
        SystemDescriptionController m_descriptionCtrl;

        //选中的舰船编号
        public int m_selShipIndex;

        /// <summary>
        /// Root state controller, read by GetShipManagerState and driven by the processes from
        /// CreateMainWindowProcess.
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./ShipManagePanel/ShipListPanel/ShipListScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect ShipListScrollRect;
        /// <summary>
        /// The pool lives on the same object as ShipListScrollRect, which takes its cells from it.
        /// </summary>
        [AutoBind("./ShipManagePanel/ShipListPanel/ShipListScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool ShipListUIItemPool;
        /// <summary>
        /// Parent of the single template instance that the pool copies.
        /// </summary>
        [AutoBind("./ShipManagePanel/ShipListPanel/ShipListScrollView/ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public Transform ShipListTempleteItemRoot;
        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BackButton;
        [AutoBind("./ShipShowPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ShipShowPanel;
        [AutoBind("./ShipShowPanel/CaptainShowButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CaptainShowButton;
        [AutoBind("./UnwatchButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx UnwatchButton;
        [AutoBind("./ShipManagePanel/ShipListPanel/WatchButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx WatchButton;
        [AutoBind("./ShipManagePanel/ShipListPanel/ShowListButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ShowListButton;
        [AutoBind("./ShipManagePanel/ShipListPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ShipListPanelCtrl;
        [AutoBind("./ShipShowPanel/CaptainShowButton/CaptianInfo/CaptainDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CaptainIconDummy;
        [AutoBind("./ShipShowPanel/CaptainShowButton/CaptianInfo/CaptainNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainNameText;
        [AutoBind("./ShipShowPanel/CaptainShowButton/CaptianInfo/LvText/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text LvText;
        [AutoBind("./ShipShowPanel/FunctionButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx FunctionButton;
        [AutoBind("./ShipShowPanel/ShipRadarChart", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ShipRadarChart;
        [AutoBind("./ShipShowPanel/ShipRadarChart/ShipUseTypeNameText/ShipUseTypeValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShipUseTypeValueText;

        public override void Clear()
        {
            base.Clear();
            SetButtonClickListener("ShowListButton", null);
            EventOnShipListItemClick = null;
        }

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;

            base.OnBindFiledsCompleted();

            // One instance of the list item asset is built and parked under
            // ShipListTempleteItemRoot. Its controllers are created, and it becomes the prefab of
            // the pool that shares its name, so pooled cells are copies of this prepared instance.
            GameObject itemAsset = GetAssetInContainer<GameObject>(m_shipListItemPoolName);
            GameObject prefab = UnityEngine.Object.Instantiate(itemAsset);
            prefab.transform.SetParent(ShipListTempleteItemRoot.transform, false);
            PrefabControllerCreater.CreateAllControllers(prefab);
            PoolInfo poolInfo = ShipListUIItemPool.GetPoolInfoByName(m_shipListItemPoolName);
            poolInfo.prefab = prefab;

            // Attached before CreatePools so that no pooled item is created without passing
            // through OnPoolItemCreated.
            ShipListUIItemPool.EventOnPoolObjectCreated += OnPoolItemCreated;
            ShipListUIItemPool.CreatePools();

            // The null guard keeps a repeated bind from adding a second captain icon under the
            // dummy.
            if (m_captainIconCtrl == null)
            {
                var container = this.gameObject.GetComponent<PrefabResourceContainer>();
                var bagItemPrefabAsset = container.GetAsset<GameObject>(CaptainIconItemName);
                GameObject newItem = GameObject.Instantiate(bagItemPrefabAsset);
                PrefabControllerCreater.CreateAllControllers(newItem);
                newItem.transform.SetParent(this.CaptainIconDummy.transform, false);
                m_captainIconCtrl = newItem.GetComponent<CommonCaptainIconUIController>();
                m_captainIconCtrl.Init();
                m_captainIconCtrl.RegisterItemClickEvent(OnCaptainShowButtonClick);
            }
            // Both the icon's own click and this button route to OnCaptainShowButtonClick, so
            // either one raises EventOnShipCaptainShowButtonClick.
            SetButtonClickListener("CaptainShowButton", OnCaptainShowButtonClick);

            if (m_shipRadarChartCtrl == null)
            {
                // The chart is not instantiated; its controllers are created in place on the
                // existing child object.
                PrefabControllerCreater.CreateAllControllers(this.ShipRadarChart);
                m_shipRadarChartCtrl = this.ShipRadarChart.GetComponent<CommonShipRadarChartUIController>();
            }

            if (m_functionBtnStateCtrl == null)
            {
                m_functionBtnStateCtrl = FunctionButton.gameObject.GetComponent<CommonUIStateController>();
            }

            m_descriptionCtrl = GetComponentInChildren<SystemDescriptionController>();


            GraphicSettingHelper.MarginAdjustHorizontal(transform as RectTransform);
        }

        /// <summary>
        /// 初始化船长舰船信息
        /// </summary>
        /// <param name="selCaptain"></param>
        /// <param name="shipStateList"></param>
        /// <param name="resDict"></param>
        /// <param name="selectShipIndex"></param>
        /// <param name="startIndex"></param>
        public void UpdateShipListInfo(LBStaticHiredCaptain selCaptain, List<int> shipStateList, Dictionary<string, UnityEngine.Object> resDict, int selectShipIndex = 0, int startIndex = 0)
        {
            // Returns the ship list panel to its InitState and marks it shown before the cells are
            // rebuilt.
            InitShipListPanel();
            m_selCaptain = selCaptain;
            m_captainStateList = shipStateList;
            m_dynamicResCache = resDict;
            m_selShipIndex = selectShipIndex;

            // The fields are set first because RefillCells fills visible cells through
            // OnShipListItemFill, which reads them. For example, with five ships and startIndex 2,
            // totalCount becomes 5 and filling starts at cell 2.
            ShipListScrollRect.ClearCells();
            ShipListScrollRect.totalCount = m_selCaptain.GetShipList().Count;
            ShipListScrollRect.RefillCells(startIndex);

            UpdateCaptianIcon(selCaptain, m_dynamicResCache);

            CaptainNameText.text = m_selCaptain.GetName();
            LvText.text = selCaptain.GetLevel().ToString();

            // selectShipIndex must be a valid index into both the ship list and shipStateList, or
            // SetShipInfoPanel throws.
            SetShipInfoPanel();
        }

        /// <summary>
        /// 更新船长头像信息
        /// </summary>
        /// <param name="selCaptain"></param>
        /// <param name="resDict"></param>
        public void UpdateCaptianIcon(LBStaticHiredCaptain selCaptain, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_captainIconCtrl.SetCaptainInfo(selCaptain, false, resDict);
        }

        /// <summary>
        /// 设置右侧船只信息栏
        /// </summary>
        private void SetShipInfoPanel()
        {
            // Both m_selCaptain's ship list and m_captainStateList are indexed with
            // m_selShipIndex, so both need an entry there.
            LBStaticHiredCaptain.ShipInfo shipInfo = m_selCaptain.GetShipList()[m_selShipIndex];
            m_shipRadarChartCtrl.UpdateShipRadarChartInfo(shipInfo.m_ship as EllaLio.ProjectX.Common.Client.LBStaticHiredCaptainShipClient);

            // Reactivated on every call because the Driving branch hides the button; without this
            // it would stay hidden after selecting another ship.
            FunctionButton.gameObject.SetActive(true);
            int shipState = m_captainStateList[m_selShipIndex];
            // The checks run in order Locked, Malfunction, Driving, and the first match wins. A
            // state that passes both the Locked and Malfunction checks shows Activate. Any state
            // matching none of the three gets Aboard.
            if (CaptainShipStateHelper.CheckShipState(shipState, CaptainShipStateHelper.CaptainShipState.Locked))
            {
                m_functionBtnStateCtrl.SetToUIStateExtra(FunctionButtonState_Activate);
            }
            else if (CaptainShipStateHelper.CheckShipState(shipState, CaptainShipStateHelper.CaptainShipState.Malfunction))
            {
                m_functionBtnStateCtrl.SetToUIStateExtra(FunctionButtonState_Repair);
            }
            else if (CaptainShipStateHelper.CheckShipState(shipState, CaptainShipStateHelper.CaptainShipState.Driving))
            {
                FunctionButton.gameObject.SetActive(false);
            }
            else
            {
                m_functionBtnStateCtrl.SetToUIStateExtra(FunctionButtonState_Aboard);
            }

            // The text is cleared when there is no config or key, so the previous ship's
            // description is not left showing.
            var npcCaptainShipConf = shipInfo.m_npcCaptainShipConf;
            if (npcCaptainShipConf != null && !string.IsNullOrEmpty(npcCaptainShipConf.ShipUseDescStrKey))
            {
                ShipUseTypeValueText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(npcCaptainShipConf.ShipUseDescStrKey);
            }
            else
            {
                ShipUseTypeValueText.text = string.Empty;
            }
            
        }

        /// <summary>
        /// Raised by OnShipListItemClick with the clicked cell's item index.
        /// </summary>
        public event Action<int> EventOnShipListItemClick;

        /// <summary>
        /// 更新船只列表中舰船的选中状态
        /// </summary>
        /// <param name="selectIndex"></param>
        public void UpdateShipHangerSelectedState(int selectIndex)
        {
            // Stored so that cells filled later by scrolling also mark the right ship as selected.
            m_selShipIndex = selectIndex;

            // Only active cells are refreshed; cells whose item index is past the ship count are
            // skipped.
            var items = ShipListScrollRect.GetActiveGameObjectListInContext();
            HangarShipListItemUIController itemCtrl = null;
            List<LBStaticHiredCaptain.ShipInfo> shipInfos = m_selCaptain.GetShipList();
            for (int i = 0; i < items.Count; i++)
            {
                itemCtrl = items[i].GetComponent<HangarShipListItemUIController>();

                int itemIndex = itemCtrl.GetItemIndex();
                if (itemIndex < shipInfos.Count)
                {
                    itemCtrl.SetShipToSelectMode(shipInfos[itemIndex], itemIndex == selectIndex);
                }
            }

            SetShipInfoPanel();
        }
        
        /// <summary>
        /// Raised by OnCaptainShowButtonClick with the controller that was clicked.
        /// </summary>
        public event Action<UIControllerBase> EventOnShipCaptainShowButtonClick;

        /// <summary>
        /// 更新选中舰船的信息
        /// </summary>
        /// <param name="selCaptain"></param>
        /// <param name="shipStateList"></param>
        /// <param name="resDict"></param>
        public void UpdateSelectedShipInfo(LBStaticHiredCaptain selCaptain, List<int> shipStateList, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Replaces the shared data and refills every active cell in place. totalCount and
            // m_selShipIndex are left unchanged, so the ship count and the selection are assumed
            // to be the same as before.
            m_selCaptain = selCaptain;
            m_captainStateList = shipStateList;
            m_dynamicResCache = resDict;
            var items = ShipListScrollRect.GetActiveGameObjectListInContext();
            HangarShipListItemUIController itemCtrl = null;
            for (int i = 0; i < items.Count; i++)
            {
                itemCtrl = items[i].GetComponent<HangarShipListItemUIController>();
                OnShipListItemFill(itemCtrl);
            }
            SetShipInfoPanel();
        }

        /// <summary>
        /// Returns the current state name of the root state controller, or null when it has no
        /// current state.
        /// </summary>
        public string GetShipManagerState()
        {
            UIStateDesc uIStateDesc = this.m_stateCtrl.GetCurrentUIState();
            if (uIStateDesc != null)
            {
                return uIStateDesc.StateName;
            }
            return null;
        }

        /// <summary>
        /// 改变船只列表显示状态
        /// </summary>
        public void ChangeShipListShowState(int startIdx)
        {
            // Toggles the panel and refills only when it opens. For example, an open list closes
            // without a refill, and the next call reopens it and refills from startIdx.
            ShowShipListPanel(!m_isShipListPanelShow);
            if (m_isShipListPanelShow)
            {
                ShipListScrollRect.RefillCells(startIdx);
            }
        }
        
        /// <summary>
        /// 显示船只信息面板
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowShipInfoPanel(bool isShow)
        {
            ShipShowPanel.SetActive(isShow);
        }

        /// <summary>
        /// Does nothing when the screen has no description controller.
        /// </summary>
        public void ShowOrHideSystemDescriptionButton(bool isShow)
        {
            if (m_descriptionCtrl != null)
            {
                m_descriptionCtrl.ShowOrHideButton(isShow);
            }
        }

        /// <summary>
        /// Wraps a single transition of m_stateCtrl to the given state in a common UI state effect
        /// process, run in the given mode.
        /// </summary>
        public UIProcess CreateMainWindowProcess(string state, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            UIPlayingEffectInfo uIPlayingEffectInfo = new UIPlayingEffectInfo(this.m_stateCtrl, state, immediateComplete, allowToRefreshSameState);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, new UIPlayingEffectInfo[]
            {
                uIPlayingEffectInfo
            });
        }

        /// <summary>
        /// idx is a position among the currently active cells, not a ship index. Null is returned
        /// when there are idx or fewer active cells.
        /// </summary>
        public RectTransform GetRectByIndex(int idx)
        {
            var items = ShipListScrollRect.GetActiveGameObjectListInContext();
            if (items.Count > idx)
            {
                return (items[idx].transform as RectTransform);
            }
            return null;
        }
        

        private void InitShipListPanel()
        {
            m_isShipListPanelShow = true;
            // InitState is the panel's starting state, distinct from the Show and Close states
            // used when toggling.
            ShipListPanelCtrl.SetToUIStateExtra("InitState");
        }

        private void ShowShipListPanel(bool show)
        {
            m_isShipListPanelShow = show;
            if (show)
            {
                ShipListPanelCtrl.SetToUIStateExtra("Show");
            }
            else
            {
                ShipListPanelCtrl.SetToUIStateExtra("Close");
            }
        }

        /// <summary>
        /// Forwards the clicked controller; nothing happens when no handler is subscribed.
        /// </summary>
        public void OnCaptainShowButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnShipCaptainShowButtonClick != null)
            {
                this.EventOnShipCaptainShowButtonClick(ctrl);
            }
        }

        private void OnPoolItemCreated(string poolName, GameObject item)
        {
            // Runs once per pooled item as the pool creates it, wiring click and fill handlers
            // that stay with the item through reuse.
            HangarShipListItemUIController ctrl = item.gameObject.GetComponent<HangarShipListItemUIController>();
            ctrl.Init();
            ctrl.RegisterItemClickEvent(OnShipListItemClick);
            ctrl.RegisterItemNeedFillEvent(OnShipListItemFill);
        }

        private void OnShipListItemClick(UIControllerBase shipItemCtrl)
        {
            if (EventOnShipListItemClick != null)
            {
                HangarShipListItemUIController itemCtrl = shipItemCtrl as HangarShipListItemUIController;
                // The cell's item index is its position in the captain's ship list, which is what
                // subscribers receive.
                EventOnShipListItemClick(itemCtrl.GetItemIndex());
            }
        }

        /// <summary>
        /// 填充船只列表项
        /// </summary>
        private void OnShipListItemFill(UIControllerBase shipItemCtrl)
        {
            HangarShipListItemUIController itemCtrl = shipItemCtrl as HangarShipListItemUIController;
            // The cell is activated before the range check; a cell past the end is hidden again
            // so it does not show whatever content it held before.
            itemCtrl.gameObject.SetActive(true);
            int itemIndex = itemCtrl.GetItemIndex();
            List<LBStaticHiredCaptain.ShipInfo> shipInfos = m_selCaptain.GetShipList();
            if (itemIndex >= shipInfos.Count)
            {
                itemCtrl.gameObject.SetActive(false);
                return;
            }
            // Cells are marked selected from the stored m_selShipIndex, so a freshly filled cell
            // matches the current selection.
            bool isSelected = itemIndex == m_selShipIndex;
            // m_captainStateList is read at the same index as the ship list, so it must be at
            // least as long as the captain's ship list.
            itemCtrl.SetCaptainShipListItemInfo(shipInfos[itemIndex], m_dynamicResCache, m_captainStateList[itemIndex], isSelected);
        }
    }
}
