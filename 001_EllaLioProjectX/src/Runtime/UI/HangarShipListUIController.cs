/*
 * Shows the hangar's ships in a recycled vertical scroll list whose cells come from an object pool
 * built at bind time. Callers pass in the ship list, a resource cache and the next unlock level.
 * The scroll rect then asks each cell to fill, and OnShipUIItemFill maps the cell index to a ship,
 * or to a trailing locked slot when the index equals the ship count. The selection is kept in
 * m_shipSelectIndex so that a cell filled later re-applies it, and clicks and fills are passed to
 * subscribers through two events. Lookups by index only see cells currently active in the scroll
 * rect.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipListUIController : UIControllerBase
    {
        /// <summary>
        /// Minus one means no locked slot is appended. Any other value adds one extra cell after
        /// the ships and is passed to every cell as it fills.
        /// </summary>
        public int m_shipHangarNextUnLocedLevel = -1;
        public List<ILBStaticPlayerShip> m_shipHangarShipInfoList;
        /// <summary>
        /// Minus one selects nothing. The value is kept so that a cell filled later can re-enter
        /// select mode.
        /// </summary>
        public int m_shipSelectIndex = -1;
        public Dictionary<string, UnityEngine.Object> m_dynamicResCacheDict;

        private string m_shipListUIItemPoolName = "ShipListItem";
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect ShipListScrollRect;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public MarchingBytes.EasyObjectPool ShipListUIItemPool;

        [AutoBind("./ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemRoot; // 对象池的PoolingRoot

        /// <summary>
        /// The pool prefab is a runtime copy of the container asset, parented under ItemRoot and
        /// given its controllers before it replaces the pool's prefab. The creation handler is
        /// subscribed before CreatePools, so any item made there is initialised and wired. ItemRoot
        /// is hidden last so the template copy does not show.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            GameObject savedPoolObj = GetAssetInContainer<GameObject>(m_shipListUIItemPoolName);
            GameObject copiedObj = GameObject.Instantiate(savedPoolObj);
            copiedObj.transform.SetParent(ItemRoot.transform, false);
            EllaLio.ZendaNex.Runtime.Prefab.PrefabControllerCreater.CreateAllControllers(copiedObj);
            var poolInfo = ShipListUIItemPool.GetPoolInfoByName(m_shipListUIItemPoolName);
            poolInfo.prefab = copiedObj;
            ShipListUIItemPool.EventOnPoolObjectCreated += OnPoolItemCreated;
            ShipListUIItemPool.CreatePools();
            ItemRoot.gameObject.SetActive(false);
        }

        public void UpdateShipHangarInfoList(List<ILBStaticPlayerShip> shipHangarList,
            Dictionary<string, UnityEngine.Object> dynamicResCacheDict, int nextUnLockLevel, int startIndex = 0)
        {
            m_shipHangarShipInfoList = shipHangarList;
            m_dynamicResCacheDict = dynamicResCacheDict;
            m_shipHangarNextUnLocedLevel = nextUnLockLevel;
            // Example: five ships with a next unlock level of 10 give six cells, the sixth being
            // the locked slot; a level of -1 gives only five cells.
            if (nextUnLockLevel != -1)
            {
                ShipListScrollRect.totalCount = m_shipHangarShipInfoList.Count + 1;
            }
            else
            {
                ShipListScrollRect.totalCount = m_shipHangarShipInfoList.Count;
            }
            ShipListScrollRect.RefillCells(startIndex);
        }

        public RectTransform GetFirstEmptyShipHangarRect()
        {
            // Returns the RectTransform of the first active cell, in list order, whose item
            // reports an empty hangar space. Returns null when no cell matches or none is active.
            var gameObjectList = ShipListScrollRect.GetActiveGameObjectListInContext();
            if (gameObjectList != null && gameObjectList.Count > 0)
            {
                var emptyCtrl = gameObjectList.Find((ctrl) =>
                {
                    var itemCtrl = ctrl.GetComponent<HangarShipListItemUIController>();
                    return itemCtrl != null && itemCtrl.IsShipHangarSpaceEmpty();
                });
                if (emptyCtrl != null)
                {
                    return (RectTransform)emptyCtrl.GetComponent<HangarShipListItemUIController>().transform;
                }
            }
            return null;
        }

        /// <summary>
        /// 根据机库舰船索引，获取当前视野内机库物品UI
        /// </summary>
        /// <param name="shipIndex">机库舰船索引</param>
        /// <param name="totalViewCount">视野范围内可见的物品总数</param>
        /// <returns></returns>
        public HangarShipListItemUIController GetShipItemByIndex(int shipIndex, out int totalViewCount)
        {
            List<GameObject> gameObjectList = ShipListScrollRect.GetActiveGameObjectListInContext();

            totalViewCount = 0;
            if (gameObjectList != null && gameObjectList.Count > 0)
            {
                foreach (var ctrl in gameObjectList)
                {
                    HangarShipListItemUIController item = ctrl.GetComponent<HangarShipListItemUIController>();
                    if (item != null)
                    {
                        if (item.GetItemIndex() == shipIndex)
                        {
                            return item;   // 当前机库舰船对应的UI物品
                        }

                        // Only cells checked before a match reach this point. A cell counts when
                        // its centre lies within half the viewport height of the viewport centre,
                        // so totalViewCount holds the visible cells seen before the match, or all
                        // visible cells when none matches.
                        RectTransform viewPort = ShipListScrollRect.viewport;
                        var viewItemVectorPosition = viewPort.InverseTransformPoint(item.transform.position);
                        if (Math.Abs(viewItemVectorPosition.y) <= viewPort.rect.height / 2)
                        {
                            totalViewCount += 1;
                        }
                    }
                }
            }

            return null;
        }

        public void SetShipItemScrollToViewBottom(HangarShipListItemUIController ctrl)
        {
            RectTransform contentRect = ShipListScrollRect.content;
            RectTransform viewPortRect = ShipListScrollRect.viewport;
            if (contentRect.rect.height <= viewPortRect.rect.height)
            {
                return;
            }  // 内容尺寸小于可视区域的时候，不用滚动
            RectTransform rt = (ctrl.transform) as RectTransform; //确保这个Prefab的Containing Object是RectTransform
            // space is the item's distance below the content top plus half its height, less the
            // current content offset. If it already fits within the viewport height, nothing
            // scrolls.
            float space = Mathf.Abs(rt.anchoredPosition.y) + rt.rect.height / 2 - Mathf.Abs(contentRect.anchoredPosition.y);
            if (space <= viewPortRect.rect.height)
            {
                return;
            }
            //计算滚动量，这里用的思路是，在ContentRect 之下还有多少内容没有展示出来。
            float max = contentRect.rect.height - viewPortRect.rect.height;
            // Example: content 1000 high and viewport 400 give max 600. An item at y -700 with
            // height 100 gives delta 750 - 400 = 350, so the normalized position is 1 - 350/600 ≈
            // 0.42, where 1 is the top.
            float delta = Mathf.Abs(rt.anchoredPosition.y) + rt.rect.height / 2 - viewPortRect.rect.height;
            ShipListScrollRect.verticalNormalizedPosition = 1 - (delta / max);
        }

        public void UpdateSingleShipHangerSelected(int selectIndex)
        {
            m_shipSelectIndex = selectIndex;
            List<GameObject> gameObjectList = ShipListScrollRect.GetActiveGameObjectListInContext();

            HangarShipListItemUIController ctrl = null;
            int i;
            // Only active cells are touched. The trailing locked slot is skipped because its index
            // equals the ship count, and other cells pick up the selection from m_shipSelectIndex
            // when they are filled.
            for (i = 0; i < gameObjectList.Count; i++)
            {
                ctrl = gameObjectList[i].GetComponent<HangarShipListItemUIController>();
                var currIndex = ctrl.GetItemIndex();
                if (currIndex < m_shipHangarShipInfoList.Count)
                {
                    if (currIndex == selectIndex)
                    {
                        ctrl.SetShipToSelectMode(m_shipHangarShipInfoList[currIndex]);
                    }
                    else
                    {
                        ctrl.SetShipToNormalMode(m_shipHangarShipInfoList[currIndex]);
                    }
                }
            }
        }

        public void UpdateSingleShipHangar(List<ILBStaticPlayerShip> shipHangarList, int updateSlotIndex, ILBStaticPlayerShip shipInfo,
            Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            m_shipHangarShipInfoList = shipHangarList;
            m_dynamicResCacheDict = dynamicResCacheDict;
            List<GameObject> gameObjectList = ShipListScrollRect.GetActiveGameObjectListInContext();

            HangarShipListItemUIController ctrl = null;
            int i;
            // Refreshes only the active cell whose index matches updateSlotIndex, running the
            // normal fill with the newly stored list and cache. A slot that is not active is left
            // as is until it is next filled.
            for (i = 0; i < gameObjectList.Count; i++)
            {
                ctrl = gameObjectList[i].GetComponent<HangarShipListItemUIController>();
                if (ctrl.GetItemIndex() == updateSlotIndex)
                {
                    OnShipUIItemFill(ctrl);
                    return;
                }
            }
        }

        private void OnPoolItemCreated(string poolName, GameObject item)
        {
            var itemCtrl = item.gameObject.GetComponent<HangarShipListItemUIController>();
            itemCtrl.Init(true);   // Init之后才会真正执行OnBindFiledsCompleted
            // Handlers are registered here, once for each pooled object as it is created.
            itemCtrl.RegisterItemClickEvent(OnShipUIItemClick);
            itemCtrl.RegisterItemNeedFillEvent(OnShipUIItemFill);
        }

        public event Action<UIControllerBase> EventOnShipListItemClick;

        public event Action<UIControllerBase> EventOnShipListItemFill;

        private void OnShipUIItemClick(UIControllerBase shipItemCtrl)
        {
            if (EventOnShipListItemClick != null)
            {
                EventOnShipListItemClick(shipItemCtrl);
            }
        }

        private void OnShipUIItemFill(UIControllerBase shipItemCtrl)
        {
            var item = (shipItemCtrl as HangarShipListItemUIController);
            item.gameObject.SetActive(true);
            int index = item.GetItemIndex();
            // An index above the ship count is logged and skipped. An index equal to it is the
            // locked slot, which is filled with no ship info.
            if (index > m_shipHangarShipInfoList.Count)
            {
                Debug.LogError("ShipListUIController::OnShipUIItemFill Out Range :" + index);
                return;
            }
            if (index == m_shipHangarShipInfoList.Count)  //如果是最后一个，那么设置成HangarLock模式
            {
                item.SetModeByShipHangarInfo(null, m_dynamicResCacheDict, m_shipHangarNextUnLocedLevel, true, true);
            }
            else
            {
                var shipItemInfo = m_shipHangarShipInfoList[index];
                item.SetModeByShipHangarInfo(shipItemInfo, m_dynamicResCacheDict, m_shipHangarNextUnLocedLevel, false, true);
                // Each cell is set up in normal form first, and only the stored selected index is
                // then switched to select mode.
                if(index == m_shipSelectIndex)
                {
                    item.SetShipToSelectMode(shipItemInfo);
                }
            }
            // Subscribers are told after the cell is set up, including for the locked slot, but
            // not after an out-of-range index returns early.
            if (EventOnShipListItemFill != null)
            {
                EventOnShipListItemFill(item);
            }
        }
    }
}
