/*
 * Drives the guild flagship hangar list panel: a looping vertical scroll view whose rows come from
 * an object pool and are filled from a cached hangar list. OnBindFiledsCompleted turns the
 * ShipHangarListItem asset into the pool prefab and hooks each pooled row's Init, click and fill
 * handling before the pool is built. UpdateViewGuildFlagShipHangarListUI stores the list, resource
 * cache and selected hangar id, then refills the scroll view. Fill requests read that stored state
 * to update a row and mark the selected hangar. Row clicks are re-raised through a public event.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using MarchingBytes;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildFlagShipHangarListUIController : UIControllerBase
    {
        /// <summary>
        /// Holds the last requested visibility. It is set as soon as the show/hide process is
        /// created, not when its effect finishes.
        /// </summary>
        private bool m_isShow = false;
        private const string ShipHangarListAssetName = "ShipHangarListItem";
        private const string StateShow = "Show";
        private const string StateClose = "Close";

        /// <summary>
        /// Raised with the clicked row; if nothing is subscribed, the click is dropped.
        /// </summary>
        public event Action<GuildFlagShipHangarListItemUIController> EventOnGuildFlagHangarShipListItemClick;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool m_hangarListEasyObjectPool;
        [AutoBind("./ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect m_hangarListScrollRect;
        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_closeButton;
        [AutoBind("./ScrollView/ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_itemRoot;
        [AutoBind("./HangarDestoryedPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_hangarDestoryedPanelStateCtrl;

        /// <summary>
        /// Compared with each row's building instance id during fill, and the matching row gets the
        /// selected state.
        /// </summary>
        private ulong m_selectHangarInsId = 0;

        /// <summary>
        /// Both caches are set by UpdateViewGuildFlagShipHangarListUI and read by the fill handler,
        /// and stay null until the first update call.
        /// </summary>
        private List<IGuildFlagShipHangarDataContainer> m_hangarListCache;
        private Dictionary<string, UnityEngine.Object> m_dynamicResCacheDict;

        public UIProcess ShowOrHideShipHangrListPanel(bool isShow, bool immediateComplete, bool allowToRefreshSameState)
        {
            m_isShow = isShow;
            // One effect run in parallel mode: the returned process plays the Show or Close state
            // on m_stateCtrl.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_stateCtrl, isShow ? StateShow : StateClose, immediateComplete, allowToRefreshSameState));
        }

        public void UpdateViewGuildFlagShipHangarListUI(
            List<IGuildFlagShipHangarDataContainer> hangarList,
            Dictionary<string, UnityEngine.Object> dynamicResCacheDict,
            ulong selectHangarInsId,
            int startIndex = 0)
        {
            // The caches are stored before RefillCells so that any fill request it causes sees the
            // new list and selection.
            m_dynamicResCacheDict = dynamicResCacheDict;
            m_hangarListCache = hangarList;
            m_selectHangarInsId = selectHangarInsId;
            // totalCount sets how many row indexes the scroll rect will request, one per hangar.
            m_hangarListScrollRect.totalCount = hangarList.Count;
            m_hangarListScrollRect.RefillCells(startIndex);
        }

        public bool IsShow()
        {
            return m_isShow;
        }

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            var shipListItemPrefab = GetAssetInContainer<GameObject>(ShipHangarListAssetName);
            // The instantiated copy, not the raw asset, becomes the pool prefab, so pooled rows
            // are cloned from an object whose controllers already exist.
            var poolInstanceObj = GameObject.Instantiate(shipListItemPrefab);
            poolInstanceObj.transform.SetParent(m_itemRoot, false);
            PrefabControllerCreater.CreateAllControllers(poolInstanceObj);
            var poolInfo = m_hangarListEasyObjectPool.GetPoolInfoByName(ShipHangarListAssetName);
            poolInfo.prefab = poolInstanceObj;
            // Subscribed before CreatePools so that rows created while the pool is built are also
            // initialised and wired.
            m_hangarListEasyObjectPool.EventOnPoolObjectCreated += OnPoolItemCreated;
            m_hangarListEasyObjectPool.CreatePools();
            // Hides the item root, which holds the template copy used as the pool prefab.
            m_itemRoot.gameObject.SetActive(false);
        }

        private void OnPoolItemCreated(string poolName, GameObject item)
        {
            var ctrl = item.gameObject.GetComponent<GuildFlagShipHangarListItemUIController>();
            // Each pooled row is initialised once on creation, and its click and fill events are
            // routed to this panel.
            ctrl.Init();
            ctrl.RegisterItemClickEvent(OnGuildFlagHangarShipListItemClick);
            ctrl.RegisterItemNeedFillEvent(OnGuildFlagHangarShipListItemFill);
        }

        private void OnGuildFlagHangarShipListItemClick(UIControllerBase shipItemCtrl)
        {
            EventOnGuildFlagHangarShipListItemClick?.Invoke((GuildFlagShipHangarListItemUIController)shipItemCtrl);
        }

        private void OnGuildFlagHangarShipListItemFill(UIControllerBase shipItemCtrl)
        {
            var ctrl = (GuildFlagShipHangarListItemUIController)shipItemCtrl;
            int itemIndex = ctrl.GetItemIndex();
            // An index at or past the cached count is logged, and the row keeps whatever it showed
            // before.
            if (itemIndex >= m_hangarListCache.Count)
            {
                Debug.LogError("GuildFlagShipHangarListUIController 数据填充时越界");
                return;
            }
        
            var mapData = m_hangarListCache[itemIndex];
            ctrl.UpdateGuildHangarListItem(mapData, m_dynamicResCacheDict);
            // Selection is decided at fill time, so a row reused for another hangar also updates
            // its highlight.
            ctrl.SetSelectState(mapData.GetReadOnlyBasicInfo().m_buildingInstanceId == m_selectHangarInsId);
        }
    }
}
