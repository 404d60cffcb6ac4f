/*
 * Drives an auction buy panel made of a category and type toggle list and a recycled scrolling
 * list of auction items. After field binding it sets up the toggle list controller, clones the
 * item prefab under the item root, gives that clone to the object pool as its template and builds
 * the pools, wiring each pooled item to this panel's handlers. Callers push data through
 * UpdateBuyItemInfoList, and visible cells then pull their entry by index through the fill
 * callback. Item and toggle clicks are re-raised as this panel's own events, and toggle-state
 * calls are passed straight to the toggle list controller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
using MarchingBytes;
using EllaLio.ProjectX.Protocol;


namespace EllaLio.ProjectX.Runtime.UI
{
    public class AuctionBuyPanelUIController : UIControllerBase
    {
        #region Property

        /// <summary>
        /// Raised with the index reported by the clicked item's icon controller.
        /// </summary>
        public event Action<int> EventOnBuyItemIconClick;

        public event Action<int> EventOnBuyItemClick;

        public event Action<NpcShopItemCategory> EventOnItemCategoryButtonClick;

        public event Action<int> EventOnItemTypeToggleSelected;

        public event Action EventOnFinishedProductButtonClick;

        public event Action EventOnBluePrintButtonClick;

        #endregion

        #region UIEvent

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // Controllers are created under the toggle root before the GetComponent lookup below
            // reads one of them.
            PrefabControllerCreater.CreateAllControllers(m_toggleGroupRoot);
            m_toggleListCtrl = m_toggleGroupRoot.GetComponent<AuctionItemCatagoryToggleListUIController>();
            m_toggleListCtrl.EventOnFinishedProductButtonClick += OnClickFinishedProductClick;
            m_toggleListCtrl.EventOnBluePrintButtonClick += OnBluePrintClick;
            m_toggleListCtrl.EventOnItemCategoryButtonClick += OnItemCategoryClick;
            m_toggleListCtrl.EventOnItemTypeToggleSelected += OnItemTypeToggleSelected;

            //Item
            var prefabObject = GetAssetInContainer<GameObject>(AuctionBuyItemPoolName);
            // The pool is given this scene clone, not the container asset, as its template, so
            // controllers made on the clone come with every pooled copy.
            var cloneObject = GameObject.Instantiate(prefabObject);
            cloneObject.transform.SetParent(m_itemRoot.transform, false);
            PrefabControllerCreater.CreateAllControllers(cloneObject);

            PoolInfo poolInfo = m_itemListUIItemPool.GetPoolInfoByName(AuctionBuyItemPoolName);
            poolInfo.prefab = cloneObject;
            // Subscribing before CreatePools means any items CreatePools creates also pass through
            // OnPoolItemCreated and get their click and fill handlers.
            m_itemListUIItemPool.EventOnPoolObjectCreated += OnPoolItemCreated;
            m_itemListUIItemPool.CreatePools();
        }

        public void UpdateBuyItemInfoList(List<ProAuctionItemBriefInfo> buyItemInfoList, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            m_buyItemInfoList = buyItemInfoList;
            m_dynamicResCacheDict = dynamicResCacheDict;
            // The count is set before the refill so the scroll rect knows how many cells exist;
            // with 3 entries it lays out indices 0 to 2 from the top.
            m_itemListScrollRect.totalCount = m_buyItemInfoList.Count;
            m_itemListScrollRect.RefillCells(0);
        }

        public GameObject GetFristBuyItem()
        {
            // Returns the first cell GameObject currently inside the scroll view.
            return m_itemListScrollRect.GetFirstGameObjectInViewRect();
        }

        public void UpdateaCategoryAndTypeSelectState(NpcShopItemCategory category, NpcShopItemType type, bool isBluePrint)
        {
            m_toggleListCtrl.UpdateaCategoryAndTypeSelectState(category, type, isBluePrint);
        }

        public void ClearAllTypeToggleSelectState(NpcShopItemCategory category)
        {
            m_toggleListCtrl.ClearAllTypeToggleSelectState(category);
        }

        public void SwitchCateGoryToggleState(NpcShopItemCategory category, bool isBluePrint)
        {
            m_toggleListCtrl.SwitchCateGoryToggleState(category, isBluePrint);
        }

        public void SwitchBluePrintOrFinishedProductToggleState(bool isBluePrint)
        {
            m_toggleListCtrl.SwitchBluePrintOrFinishedProductToggleState(isBluePrint);
        }

        public void CreateAllCategoryToggles(
            Dictionary<NpcShopItemCategory, List<int>> bluePrintToggleList,
            Dictionary<NpcShopItemCategory, List<int>> finishedProductToggleList, Dictionary<string, UnityEngine.Object> resDict)   
        {
            m_toggleListCtrl.CreateAllCategoryToggles(bluePrintToggleList, finishedProductToggleList, resDict);
        }

        public Vector3 GetItemSimpleInfoPos(bool isLeft)
        {
            // Gives the world position of one of two anchor transforms, so a caller can place a
            // small info popup on either side.
            return isLeft ? m_itemSimpleInfoLeftDummy.position : m_itemSimpleInfoRightDummy.position;
        }
        #endregion

        #region Event

        private void OnPoolItemCreated(string poolName, GameObject item)
        {
            // Runs once per pooled object, so handlers are attached once per item rather than on
            // each refill.
            var itemUI = item.gameObject.GetComponent<AuctionBuyItemUIController>();
            itemUI.Init();
            itemUI.RegisterItemClickEvent(OnBuyItemClick);
            itemUI.RegisterItemNeedFillEvent(OnBuyItemFill);
            itemUI.EventOnItemIconClick += OnBuyItemIconClick;
        }

        private void OnBuyItemClick(UIControllerBase ctrl)
        {
            var itemUI = ctrl as AuctionBuyItemUIController;
            if (EventOnBuyItemClick != null)
            {
                EventOnBuyItemClick(itemUI.GetItemIndex());
            }
        }

        private void OnBuyItemFill(UIControllerBase ctrl)
        {
            var itemUI = ctrl as AuctionBuyItemUIController;
            int index = itemUI.GetItemIndex();
            // An index past the end leaves the cell as it is; with 2 entries a cell at index 2 is
            // skipped.
            if (m_buyItemInfoList.Count > index)
            {
                itemUI.UpdateAuctionItem(m_buyItemInfoList[index], m_dynamicResCacheDict);
            }
        }

        private void OnBuyItemIconClick(UIControllerBase ctrl)
        {
            // The sender here is the icon's own controller, not the row controller, so the index
            // comes from the icon.
            var itemUI = ctrl as CommonItemIconUIController;
            if (itemUI != null && EventOnBuyItemIconClick != null)
            {
                EventOnBuyItemIconClick(itemUI.GetItemIndex());
            }
            else
            {
                // Reached both when the sender is not an icon controller and when no one listens
                // to EventOnBuyItemIconClick.
                Debug.LogError("AuctionBuyPanelUIController:OnBuyItemIconClick error!");
            }

        }

        private void OnClickFinishedProductClick()
        {
            if (EventOnFinishedProductButtonClick != null)
            {
                EventOnFinishedProductButtonClick();
            }
        }

        private void OnBluePrintClick()
        {
            if (EventOnBluePrintButtonClick != null)
            {
                EventOnBluePrintButtonClick();
            }
        }

        private void OnItemCategoryClick(NpcShopItemCategory category)
        {
            if (EventOnItemCategoryButtonClick != null)
            {
                EventOnItemCategoryButtonClick(category);
            }
        }

        private void OnItemTypeToggleSelected(int index)
        {
            if (EventOnItemTypeToggleSelected != null)
            {
                EventOnItemTypeToggleSelected(index);
            }
        }

        #endregion

        private AuctionItemCatagoryToggleListUIController m_toggleListCtrl;

        /// <summary>
        /// The scroll rect and the pool are read from the same child object, which carries both
        /// components.
        /// </summary>
        [AutoBind("./BuyItemListGroup", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect m_itemListScrollRect;
        [AutoBind("./BuyItemListGroup", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool m_itemListUIItemPool;
        /// <summary>
        /// Used both to find the prefab asset in the container and to find the matching pool entry.
        /// </summary>
        const string AuctionBuyItemPoolName = "AuctionBuyItem";
        /// <summary>
        /// Shared state written by UpdateBuyItemInfoList and read by OnBuyItemFill whenever a cell
        /// needs its data.
        /// </summary>
        public List<ProAuctionItemBriefInfo> m_buyItemInfoList;
        public Dictionary<string, UnityEngine.Object> m_dynamicResCacheDict;

        [AutoBind("./ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_itemRoot;
        [AutoBind("./ItemCategoryToggleGroupPrefab", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_toggleGroupRoot;
        [AutoBind("./ItemSimpleInfoLeftDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_itemSimpleInfoLeftDummy;
        [AutoBind("./ItemSimpleInfoRightDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_itemSimpleInfoRightDummy;
    }
}
