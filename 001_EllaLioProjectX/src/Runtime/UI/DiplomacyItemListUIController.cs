/*
 * Shows a scrolling list of diplomacy entries on a recycling loop scroll rect that draws its cells
 * from an object pool. Once fields are bound, it instantiates the item prefab under the item root
 * and makes that copy the pool's template. It then wires each pooled item's fill, click and button
 * events back into this controller. SetMode and InitData store context that every fill passes to
 * the item, so they should be called before the list is refilled. Callers supply the data list and
 * resource cache, and item actions come back out through the three public events.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using MarchingBytes;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DiplomacyItemListUIController : UIControllerBase
    {
        private const string DiplomacyItemPoolName = "DiplomacyItem";
        /// <summary>
        /// Indexed by each item's GetItemIndex during a fill, so it must hold at least the count
        /// last given to the scroll rect.
        /// </summary>
        public List<DiplomacyItemInfo> m_diplomacyItemList;

        public Dictionary<string, UnityEngine.Object> m_dynamicResCacheDict;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect m_itemListScrollRect;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool m_itemListUIItemPool;
        [AutoBind("./ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_itemRoot;
        /// <summary>
        /// Passed to every item on fill; a change shows only on cells filled afterwards.
        /// </summary>
        private bool m_isSearch;

        private uint m_selfGuildId;
        private uint m_selfAllianceId;


        /// <summary>
        /// Passed to items on fill and also sent along with each remove click.
        /// </summary>
        private bool m_hasPromissionDiplomacyUpdate = false;

        private bool m_isGuildDiplomacy;


        /// <summary>
        /// The instantiated copy, not the asset, becomes the pool prefab. The created handler is
        /// subscribed before CreatePools so any object the pool creates there is already wired.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            var prefab = GetAssetInContainer<GameObject>(DiplomacyItemPoolName);
            var go = GameObject.Instantiate(prefab);
            // Passing false keeps the copy's local position, rotation and scale instead of its
            // world placement.
            go.transform.SetParent(m_itemRoot.transform, false);
            PrefabControllerCreater.CreateAllControllers(go);
            var poolInfo = m_itemListUIItemPool.GetPoolInfoByName(DiplomacyItemPoolName);
            poolInfo.prefab = go;
            m_itemListUIItemPool.EventOnPoolObjectCreated += OnPoolItemCreated;
            m_itemListUIItemPool.CreatePools();
        }

        public void SetMode(bool isSearch)
        {
            m_isSearch = isSearch;
        }

        public void InitData(uint guildId,uint allianceId,bool hasPromissionDiplomacyUpdate,bool isGuildDiplomacy)
    {
            m_selfGuildId = guildId;
            m_selfAllianceId = allianceId;
            m_hasPromissionDiplomacyUpdate = hasPromissionDiplomacyUpdate;
            m_isGuildDiplomacy = isGuildDiplomacy;
        }

        /// <summary>
        /// 刷新公会外交列表
        /// </summary>
        /// <param name="startIndex">列表的起始位置</param>
        public void UpdateGuildDiplomacyItemInfoList(List<DiplomacyItemInfo> guildDiplomacyItemList, Dictionary<string, UnityEngine.Object> dynamicResCacheDict, int startIndex = 0)
        {
            m_diplomacyItemList = guildDiplomacyItemList;
            m_dynamicResCacheDict = dynamicResCacheDict;
            // The total count is set before refilling so the scroll rect knows how many indices
            // exist. For example, 30 entries with startIndex 10 start the view at the eleventh
            // entry.
            m_itemListScrollRect.totalCount = guildDiplomacyItemList.Count;
            m_itemListScrollRect.RefillCells(startIndex);
        }

        /// <summary>
        /// Only a currently visible cell is refilled; the first match stops the search. If no
        /// active cell matches, only the cache reference changes.
        /// </summary>
        public void UpdateSigleItemInfo(DiplomacyItemInfo item, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            m_dynamicResCacheDict = dynamicResCacheDict;
            List<GameObject> activeGameObjects = m_itemListScrollRect.GetActiveGameObjectListInContext();
            if (activeGameObjects != null)
            {
                foreach (GameObject go in activeGameObjects)
                {
                    DiplomacyItemUIController ctrl = go.GetComponent<DiplomacyItemUIController>();
                    if(ctrl.IsSameDiplomacyItem(item))
                    {
                        OnGuildDiplomacyItemFill(ctrl);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Refills the given controller directly, without checking which cells are visible.
        /// </summary>
        public void UpdateSignalItemInfoWithCtrl(DiplomacyItemUIController itemCtrl, Dictionary<string, UnityEngine.Object> dynamicResCacheDic)
        {
            m_dynamicResCacheDict = dynamicResCacheDic;
            OnGuildDiplomacyItemFill(itemCtrl);
        }

        /// <summary>
        /// Runs once per object the pool creates, so each item is initialized and subscribed a
        /// single time rather than on every reuse.
        /// </summary>
        private void OnPoolItemCreated(string poolName, GameObject item)
        {
            DiplomacyItemUIController itemCtrl = item.gameObject.GetComponent<DiplomacyItemUIController>();
            itemCtrl.Init();
            itemCtrl.RegisterItemNeedFillEvent(OnGuildDiplomacyItemFill);
            itemCtrl.RegisterItemClickEvent(OnGuildDiplomacyItemClick);
            itemCtrl.EventOnToggleSelect += OnDiplomacyRelationChange;
            itemCtrl.EventOnGuildDiplomacyRemoveButtonClick += OnRemoveButtonClick;
            itemCtrl.EventOnGuildDiplomacyNoPermissionButtonClick += OnNoPermissionSetDiplomacyButtonClick;
        }

        /// <summary>
        /// The data index comes from the item itself, so the list must still be the one the scroll
        /// rect was filled with. The layout is rebuilt even when the cast fails, so changed content
        /// sizes apply at once.
        /// </summary>
        private void OnGuildDiplomacyItemFill(UIControllerBase ctrl)
        {
            var itemCtrl = ctrl as DiplomacyItemUIController;
            if (itemCtrl != null)
            {
                itemCtrl.UpdateItemInfo(m_diplomacyItemList[itemCtrl.GetItemIndex()], m_isSearch, m_dynamicResCacheDict,m_selfGuildId,m_selfAllianceId,m_hasPromissionDiplomacyUpdate,m_isGuildDiplomacy);
            }
            LayoutRebuilder.ForceRebuildLayoutImmediate(ctrl.transform as RectTransform);
        }

        private void OnGuildDiplomacyItemClick(UIControllerBase ctrl)
        {
            if (this.EventOnGuildDiplomacyItemClick != null)
            {
                this.EventOnGuildDiplomacyItemClick(ctrl);
            }
        }

        /// <summary>
        /// Forwards the item's chosen state together with the item controller.
        /// </summary>
        private void OnDiplomacyRelationChange(UIControllerBase ctrl, DiplomacyState typeType)
        {
            if (this.EventOnRelationShipChanged != null)
            {
                this.EventOnRelationShipChanged(typeType, ctrl as DiplomacyItemUIController);
            }
        }

        private void OnRemoveButtonClick(UIControllerBase ctrl)
        {
            if(this.EventOnRemoveButtonClick != null)
            {
                this.EventOnRemoveButtonClick(ctrl,m_hasPromissionDiplomacyUpdate);
            }
        }

        /// <summary>
        /// A click without permission is reported as a relationship change to DiplomacyState.None
        /// rather than through a separate event.
        /// </summary>
        private void OnNoPermissionSetDiplomacyButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnRelationShipChanged != null)
            {
                this.EventOnRelationShipChanged(DiplomacyState.None, ctrl as DiplomacyItemUIController);
            }
        }
        
        public event Action<DiplomacyState, DiplomacyItemUIController> EventOnRelationShipChanged;

        public event Action<UIControllerBase> EventOnGuildDiplomacyItemClick;

        /// <summary>
        /// The bool is the update permission flag stored by InitData.
        /// </summary>
        public event Action<UIControllerBase,bool> EventOnRemoveButtonClick;
    }
}
