/*
 * Shows guild flagship hangar slots in a recycling vertical scroll list whose item views come from
 * an object pool. After binding, one copy of the item asset is made the pool's template, and each
 * pooled item gets click, fill and unpack callbacks that point back here. The update methods store
 * the ship list, unlocked slot count, building level, resource cache and selected index. The fill
 * callback reads those stored fields, so at least one update must run before any item is filled.
 * Item clicks and unpack completions are re-raised as events carrying the item index.
 */
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using MarchingBytes;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildFlagShipHangarShipListUIController : UIControllerBase
    {

        public List<IStaticFlagShipDataContainer> m_shipList;
        public Dictionary<string, UnityEngine.Object> m_dynamicResCacheDict;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool ShipListScrollViewEasyObjectPool;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect ShipListScrollViewLoopVerticalScrollRect;
        [AutoBind("./ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform ItemRootRectTransform;


        /// <summary>
        /// Starts at -1. If item indices are non-negative, this means no item is shown as selected
        /// until a caller passes a real index.
        /// </summary>
        public int m_guildFlagShipSelectIndex = -1;

        private int m_unlockSlotCount;
        private int m_buildingLevel;
        /// <summary>
        /// The same name loads the item asset from the container and looks up the pool entry, so
        /// the asset and the pool must share it.
        /// </summary>
        string m_shipListUIItemPoolName = "ShipListItem";


        /// <summary>
        /// Sets totalCount before RefillCells so the scroll rect knows how many cells exist. It
        /// then rebuilds the visible cells starting at startIndex.
        /// </summary>
        public void UpdateGuildFlagShipHangarShipListUI(List<IStaticFlagShipDataContainer> shipList, int unlockSlotCount, int buildingLevel, Dictionary<string, UnityEngine.Object> dynamicResCacheDict,int selectedIndex,int startIndex = 0)
        {
            m_shipList = shipList;
            m_dynamicResCacheDict = dynamicResCacheDict;
            m_unlockSlotCount = unlockSlotCount;
            m_guildFlagShipSelectIndex = selectedIndex;
            m_buildingLevel = buildingLevel;
            ShipListScrollViewLoopVerticalScrollRect.totalCount = shipList.Count;
            ShipListScrollViewLoopVerticalScrollRect.RefillCells(startIndex);
        }

        /// <summary>
        /// Repaints selection only on items that are currently visible. Items scrolled into view
        /// later pick up the new index in the fill step.
        /// </summary>
        public void UpdateSingleShipHangerSelected(int selectIndex)
        {
            m_guildFlagShipSelectIndex = selectIndex;
            List<GameObject> activeItemList = ShipListScrollViewLoopVerticalScrollRect.GetActiveGameObjectListInContext();
            for (int i = 0; i < activeItemList.Count; i++)
            {
                GuildFlagShipHangarShipListItemUIController itemCtrl = activeItemList[i].GetComponent<GuildFlagShipHangarShipListItemUIController>();
                int itemIndex = itemCtrl.GetItemIndex();
                // Skips views whose index is past the end of the stored list. For example, with 3
                // ships a view at index 3 is left unchanged.
                if (itemIndex < m_shipList.Count)
                {
                    itemCtrl.SetSelectState(itemIndex == m_guildFlagShipSelectIndex);
                }
            }
        }

        /// <summary>
        /// Leaves totalCount unchanged, so a longer or shorter list adds or removes no cells. Only
        /// the first visible item whose index equals updateSlotIndex is refilled. If that slot is
        /// off screen, nothing is redrawn now, and the stored data is used when it next scrolls
        /// into view.
        /// </summary>
        public void UpdateSingleShipHangar(List<IStaticFlagShipDataContainer> shipList, int unlockSlotCount, int buildingLevel, int updateSlotIndex, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            m_shipList = shipList;
            m_dynamicResCacheDict = dynamicResCacheDict;
            m_unlockSlotCount = unlockSlotCount;
            m_buildingLevel = buildingLevel;

            List<GameObject> activeItemList = ShipListScrollViewLoopVerticalScrollRect.GetActiveGameObjectListInContext();
            for (int i = 0; i < activeItemList.Count; i++)
            {
                GuildFlagShipHangarShipListItemUIController itemCtrl = activeItemList[i].GetComponent<GuildFlagShipHangarShipListItemUIController>();
                if (itemCtrl.GetItemIndex() == updateSlotIndex)
                {
                    OnGuildFlagShipUIItemFill(itemCtrl);
                    return;
                }
            }
        }

        /// <summary>
        /// Order matters here: the pool's template and the creation handler must both be in place
        /// before CreatePools, or items created there would be unwired. The template copy stays
        /// under ItemRoot, which is hidden afterwards so it never shows.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            var item = GetAssetInContainer<GameObject>(m_shipListUIItemPoolName);
            var prefab = GameObject.Instantiate(item);
            prefab.transform.SetParent(ItemRootRectTransform, false);
            PrefabControllerCreater.CreateAllControllers(prefab);
            PoolInfo poolInfo = ShipListScrollViewEasyObjectPool.GetPoolInfoByName(m_shipListUIItemPoolName);
            poolInfo.prefab = prefab;

            ShipListScrollViewEasyObjectPool.EventOnPoolObjectCreated += OnPoolItemCreated;
            ShipListScrollViewEasyObjectPool.CreatePools();
            ItemRootRectTransform.gameObject.SetActive(false);
        }

        /// <summary>
        /// Runs once for each item the pool creates, wiring it to this controller's click, fill and
        /// unpack handlers.
        /// </summary>
        void OnPoolItemCreated(string poolName, GameObject item)
        {
            var ctrl = item.gameObject.GetComponent<GuildFlagShipHangarShipListItemUIController>();
            ctrl.Init(true,OnGuildFalgShipUnpackingEnd);
            ctrl.RegisterItemClickEvent(OnGuildFlagShipUIItemClick);
            ctrl.RegisterItemNeedFillEvent(OnGuildFlagShipUIItemFill);
        }

        void OnGuildFlagShipUIItemClick(UIControllerBase shipItemCtrl)
        {
            if (EventOnGuildFlagShipListItemClick != null)
            {
                EventOnGuildFlagShipListItemClick(((GuildFlagShipHangarShipListItemUIController)shipItemCtrl).GetItemIndex());
            }
        }

        /// <summary>
        /// Activates the item before the range check, so an out-of-range item stays active but
        /// keeps its old content. For example, with 5 ships, index 5 logs an error and returns.
        /// </summary>
        void OnGuildFlagShipUIItemFill(UIControllerBase flagShipItemCtrl)
        {
            GuildFlagShipHangarShipListItemUIController flagShipListItemCtrl = (GuildFlagShipHangarShipListItemUIController)flagShipItemCtrl;
            flagShipListItemCtrl.gameObject.SetActive(true);
            int itemIndex = flagShipListItemCtrl.GetItemIndex();
            if (itemIndex >= m_shipList.Count)
            {
                Debug.LogError("GuildFlagShipHangarShipListUIController::OnGuildFlagShipUIItemFill Out Range :" + itemIndex);
                return;
            }

            IStaticFlagShipDataContainer flagShipDataContainer = m_shipList[itemIndex];
            flagShipListItemCtrl.UpdateGuildFlagShipHangarShipListItemInfo(flagShipDataContainer, m_dynamicResCacheDict, m_unlockSlotCount, m_buildingLevel, true);
            // Selection is evaluated on every fill, so recycled views never keep a stale
            // highlight.
            flagShipListItemCtrl.SetSelectState(itemIndex == m_guildFlagShipSelectIndex);
        }

        void OnGuildFalgShipUnpackingEnd(UIControllerBase flagShipItemCtrl)
        {
            if (EventOnGuildFlagShipListItemUnpackComplete != null)
            {
                EventOnGuildFlagShipListItemUnpackComplete(((GuildFlagShipHangarShipListItemUIController)flagShipItemCtrl).GetItemIndex());
            }
        }

        /// <summary>
        /// Both events pass the item's index and are raised only when a subscriber exists.
        /// </summary>
        public event System.Action<int> EventOnGuildFlagShipListItemClick;
        public event System.Action<int>  EventOnGuildFlagShipListItemUnpackComplete;
    }
}
