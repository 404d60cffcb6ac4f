/*
 * Drives a guild flagship operation log panel: a scrolling list of log entries plus two dropdown
 * filter lists, one for log type and one for solar system, each shown in a recycling vertical
 * scroll rect fed by a shared object pool. When fields are bound, it prepares item templates,
 * assigns them to three named pools and hooks pool creation so every new item gets its fill and
 * click handlers. The owner pushes data through the UpdateViewOn methods, which cache each list
 * and refill its scroll from index 0. Scroll cells then pull their row from the cached list by
 * ItemIndex, and filter-row clicks are passed back to the owner as index events.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using UnityEngine;
using MarchingBytes;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    // 末日堡垒日志
    public sealed class GuildFlagShipOptLogUIController : UIControllerBase
    {
        /// <summary>
        /// Raised with the ItemIndex of the clicked log-type row, so the index points into the list
        /// last given to UpdateViewOnLogTypeFilterArea.
        /// </summary>
        public event Action<int> EventOnLogTypeFilterItemClick;

        /// <summary>
        /// Raised with the ItemIndex of the clicked solar-system row, so the index points into the
        /// list last given to UpdateViewOnSolarSystemFilterArea.
        /// </summary>
        public event Action<int> EventOnSolarSystemFilterItemClick;

        /// <summary>
        /// These names select pool entries on m_easyObjectPool and are matched against poolName in
        /// OnEasyObjectItemCreated; LogItem is also the asset key for the log item template.
        /// </summary>
        private const string LogItem = "LogItem";
        private const string LogTypeFilterItem = "LogTypeFilterItem";
        private const string SolarSystemFilterItem = "SolarSystemFilterItem";

        /// <summary>
        /// Held by reference; the fill handlers index into these lists, so each list's size must
        /// match the totalCount last set on its scroll rect.
        /// </summary>
        private List<GuildFlagShipOptLogInfo> m_cachedLogInfos;
        private List<GuildFlagShipOptLogUITask.GuildFlagShipLogTypeFilterItemInfo> m_cachedLogTypeFilterInfos;
        private List<GuildFlagShipOptLogUITask.GuildFlagShipLogSolarSystemFilterItemInfo>
            m_cachedSolarSystemFilterInfos;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_panelStateCtrl;

        [AutoBind("./BlackImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_backButton;

        [AutoBind("./BGImages/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_closeButton;

        [AutoBind("./FilterBackImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_filterBackButton;

        [AutoBind("./Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect m_logScrollRect;

        /// <summary>
        /// The same node is bound twice, as a state controller for its open/closed look and as a
        /// button.
        /// </summary>
        [AutoBind("./TypeDropdown", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_logTypeDropdownStateCtrl;

        [AutoBind("./TypeDropdown", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_logTypeDropdownButton;

        [AutoBind("./TypeDropdown/Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect m_logTypeDropdownScrollRect;

        [AutoBind("./SolarSystemDropdown", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_solarSystemDropdownStateCtrl;

        [AutoBind("./SolarSystemDropdown", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_solarSystemDropdownButton;

        [AutoBind("./SolarSystemDropdown/Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect m_solarSystemDropdownScrollRect;

        [AutoBind("./EasyObjectPoolRoot", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool m_easyObjectPool;

        [AutoBind("./EasyObjectPoolRoot/LogItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_logItemRootTf;

        [AutoBind("./EasyObjectPoolRoot/FilterItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_filterItemRootTf;

        /// <summary>
        /// One template serves both filter pools, so log-type and solar-system rows share a prefab
        /// and are told apart only by which pool created them.
        /// </summary>
        [AutoBind("./EasyObjectPoolRoot/FilterItemRoot/Item", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_filterItemTemplateGo;

        /// <summary>
        /// Wraps a single state effect on the root panel state controller in a parallel process;
        /// the caller decides when to run it.
        /// </summary>
        public UIProcess CreateProjectPanelProcess(string stateName, bool immediateComplete = false,
            bool allowToRefreshSameState = false)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel, new[]
                {
                    new UIPlayingEffectInfo(m_panelStateCtrl, stateName, immediateComplete, allowToRefreshSameState),
                });
        }

        public void UpdateViewOnLogArea(List<GuildFlagShipOptLogInfo> infos)
        {
            // Setting totalCount and refilling from 0 rebuilds the visible cells and scrolls back
            // to the top; for example, 30 entries gives totalCount 30 and cells filled from index
            // 0 on.
            m_cachedLogInfos = infos;
            m_logScrollRect.totalCount = m_cachedLogInfos.Count;
            m_logScrollRect.RefillCells(0);
        }

        public void UpdateViewOnLogTypeFilterArea(
            string stateName, bool isOpen, List<GuildFlagShipOptLogUITask.GuildFlagShipLogTypeFilterItemInfo> logTypeFilterInfos)
        {
            m_cachedLogTypeFilterInfos = logTypeFilterInfos;
            // The dropdown state is applied every time, but cells are refilled only when isOpen is
            // true, so a closed dropdown keeps its old cells while the cache already holds the new
            // list.
            m_logTypeDropdownStateCtrl.SetToUIStateExtra(stateName, false, true, null);
            if (isOpen)
            {
                m_logTypeDropdownScrollRect.totalCount = m_cachedLogTypeFilterInfos.Count;
                m_logTypeDropdownScrollRect.RefillCells(0);
            }
        }

        public void UpdateViewOnSolarSystemFilterArea(
            string stateName, bool isOpen, List<GuildFlagShipOptLogUITask.GuildFlagShipLogSolarSystemFilterItemInfo> solarSystemFilterInfo)
        {
            m_cachedSolarSystemFilterInfos = solarSystemFilterInfo;
            m_solarSystemDropdownStateCtrl.SetToUIStateExtra(stateName, false, true, null);
            if (isOpen)
            {
                m_solarSystemDropdownScrollRect.totalCount = m_cachedSolarSystemFilterInfos.Count;
                m_solarSystemDropdownScrollRect.RefillCells(0);
            }
        }

        /// <summary>
        /// Refreshes just the visible cell whose ItemIndex equals index; if that row is scrolled
        /// out of view nothing is redrawn now, and the next fill reads the updated entry from the
        /// cache. An index outside the cached list makes the list indexer throw.
        /// </summary>
        public void UpdateViewOnLogTypeFilterSpecialIndex(int index)
        {
            var info = m_cachedLogTypeFilterInfos[index];
            var items = new List<GameObject>();
            m_logTypeDropdownScrollRect.GetAllGameObjectListInContext(items);
            foreach (var item in items)
            {
                var ctrl = item.GetComponent<GuildFlagShipLogFilterItemUIController>();
                if (null != ctrl && index == ctrl.m_scrollItemCtrl.ItemIndex)
                {
                    ctrl.UpdateViewOfLogTypeFilter(info);
                }
            }
        }

        /// <summary>
        /// Same as the log-type version, but for the solar-system dropdown and its cached list.
        /// </summary>
        public void UpdateViewOnSolarSystemFilterSpecialIndex(int index)
        {
            var info = m_cachedSolarSystemFilterInfos[index];
            var items = new List<GameObject>();
            m_solarSystemDropdownScrollRect.GetAllGameObjectListInContext(items);
            foreach (var item in items)
            {
                var ctrl = item.GetComponent<GuildFlagShipLogFilterItemUIController>();
                if (null != ctrl && index == ctrl.m_scrollItemCtrl.ItemIndex)
                {
                    ctrl.UpdateViewOfSolarSystemFilter(info);
                }
            }
        }

        /// <summary>
        /// AutoInitLocalizedString is set before the base call. The template roots are hidden so
        /// the templates never show on screen. Controllers are created on the templates before the
        /// pools are built so that pooled clones carry them, and the creation handler is subscribed
        /// before CreatePools so the first objects it makes are wired too.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            UnityUtil.SetGameObjectActive(m_logItemRootTf.gameObject, false);
            UnityUtil.SetGameObjectActive(m_filterItemRootTf.gameObject, false);

            var logItemTemplate = GetAssetInContainer<GameObject>(LogItem);
            var logItem = GameObject.Instantiate(logItemTemplate, m_logItemRootTf);
            PrefabControllerCreater.CreateAllControllers(logItem);
            PrefabControllerCreater.CreateAllControllers(m_filterItemTemplateGo);

            var poolInfo = m_easyObjectPool.GetPoolInfoByName(LogItem);
            poolInfo.prefab = logItem;

            poolInfo = m_easyObjectPool.GetPoolInfoByName(LogTypeFilterItem);
            poolInfo.prefab = m_filterItemTemplateGo;
            poolInfo = m_easyObjectPool.GetPoolInfoByName(SolarSystemFilterItem);
            poolInfo.prefab = m_filterItemTemplateGo;

            m_easyObjectPool.EventOnPoolObjectCreated += OnEasyObjectItemCreated;
            m_easyObjectPool.CreatePools();
        }

        /// <summary>
        /// Wires each new pooled object according to the pool it came from; objects from any other
        /// pool name are left untouched.
        /// </summary>
        private void OnEasyObjectItemCreated(string poolName, GameObject item)
        {
            if (LogItem == poolName)
            {
                var logItemCtrl = item.GetComponent<GuildFlagShipLogItemUIController>();
                logItemCtrl.Init();
                logItemCtrl.m_scrollItemCtrl.EventOnUIItemNeedFill += OnLogItemFill;
            }
            else if (LogTypeFilterItem == poolName)
            {
                var logTypeFilterItemCtrl = item.GetComponent<GuildFlagShipLogFilterItemUIController>();
                logTypeFilterItemCtrl.Init();
                logTypeFilterItemCtrl.m_scrollItemCtrl.EventOnUIItemNeedFill += OnLogTypeFilterItemFill;
                logTypeFilterItemCtrl.m_scrollItemCtrl.EventOnUIItemClick += OnLogTypeFilterItemClick;
            }
            else if (SolarSystemFilterItem == poolName)
            {
                var ctrl = item.GetComponent<GuildFlagShipLogFilterItemUIController>();
                ctrl.Init();
                ctrl.m_scrollItemCtrl.EventOnUIItemNeedFill += OnSolarSystemFilterItemFill;
                ctrl.m_scrollItemCtrl.EventOnUIItemClick += OnSolarSystemFilterItemClick;
            }
        }

        /// <summary>
        /// Picks the log entry from the cache using the cell's ItemIndex, as set by the scroll rect
        /// when it recycles the cell.
        /// </summary>
        private void OnLogItemFill(UIControllerBase ctrl)
        {
            var logItemCtrl = ctrl as GuildFlagShipLogItemUIController;
            logItemCtrl.UpdateViewOnLogItem(m_cachedLogInfos[logItemCtrl.m_scrollItemCtrl.ItemIndex]);
        }

        private void OnLogTypeFilterItemFill(UIControllerBase ctrl)
        {
            var itemCtrl = ctrl as GuildFlagShipLogFilterItemUIController;
            itemCtrl.UpdateViewOfLogTypeFilter(m_cachedLogTypeFilterInfos[itemCtrl.m_scrollItemCtrl.ItemIndex]);
        }

        private void OnSolarSystemFilterItemFill(UIControllerBase ctrl)
        {
            var itemCtrl = ctrl as GuildFlagShipLogFilterItemUIController;
            itemCtrl.UpdateViewOfSolarSystemFilter(m_cachedSolarSystemFilterInfos[itemCtrl.m_scrollItemCtrl.ItemIndex]);
        }

        /// <summary>
        /// The null check lets clicks happen safely when no listener is subscribed.
        /// </summary>
        private void OnLogTypeFilterItemClick(UIControllerBase ctrl)
        {
            var itemCtrl = ctrl as GuildFlagShipLogFilterItemUIController;
            if (EventOnLogTypeFilterItemClick != null)
                EventOnLogTypeFilterItemClick(itemCtrl.m_scrollItemCtrl.ItemIndex);
        }

        private void OnSolarSystemFilterItemClick(UIControllerBase ctrl)
        {
            var itemCtrl = ctrl as GuildFlagShipLogFilterItemUIController;
            if (EventOnSolarSystemFilterItemClick != null)
                EventOnSolarSystemFilterItemClick(itemCtrl.m_scrollItemCtrl.ItemIndex);
        }
    }
}
