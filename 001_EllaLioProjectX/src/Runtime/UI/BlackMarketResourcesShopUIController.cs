/*
 * Runs a black-market resource shop panel made of a row of category buttons and a recycled
 * vertical list of item rows. OnBindFiledsCompleted builds the row template, hands it to the
 * object pool and wires each pooled row as it is created. Each row then forwards fill, click and
 * icon-click back to this panel, which re-raises them as public events; category clicks are
 * re-raised the same way. The panel holds no item data. A listener on EventOnResourceShopItemFill
 * fills each row, UpdateShopItemList sets the row count, and RefreshVisibleShopItems re-runs fill
 * on the rows currently on screen.
 */
using EllaLio.ZendaNex.Runtime.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
using MarchingBytes;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class BlackMarketResourcesShopUIController: UIControllerBase
    {
        public event Action<UIControllerBase> EventOnResourceShopItemFill;
        public event Action<UIControllerBase> EventOnResourceShopItemClick;
        public event Action<ResourceShopItemCategory> EventOnShopCategoryButtonClick;
        public event Action<UIControllerBase> EventOnResourceShopItemIconClick;

        [AutoBind("./ResourcesBuyGroup/ItemSimpleInfoRightDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemSimpleInfoRightDummyGameObject;
        [AutoBind("./ResourcesBuyGroup/ItemSimpleInfoLeftDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemSimpleInfoLeftDummyGameObject;
        [AutoBind("./ResourcesBuyGroup/ResourcesBuyItemList/Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect ScrollViewLoopVerticalScrollRect;
        [AutoBind("./ResourcesBuyGroup/ResourcesBuyItemList/Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool ScrollViewEasyObjectPool;
        [AutoBind("./ResourcesBuyGroup/ItemSimpleInfoLeftDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform ItemSimpleInfoLeftDummyRectTransform;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController MainPanelStateCtrl;
        [AutoBind("./ResourcesBuyGroup/ResourcesBuyButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform ButtonGroupRoot;

        /// <summary>
        /// Filled by InitShopCategoryList and used for selection and enabling. A category listed
        /// twice maps to the later button only.
        /// </summary>
        private readonly Dictionary<ResourceShopItemCategory, ResourceShopCategoryButtonUIController> m_categoryButtonDict = new Dictionary<ResourceShopItemCategory, ResourceShopCategoryButtonUIController>();
        /// <summary>
        /// A reused buffer handed to the scroll rect when collecting active rows.
        /// </summary>
        private List<GameObject> m_itemList = new List<GameObject>();

        public void InitShopCategoryList(List<ResourceShopItemCategory> categoryList)
        {
            m_categoryButtonDict.Clear();
            GameObject buttonPrefab = this.GetAssetInContainer<GameObject>("ResourceShopCategroryButtonUIPrefab");
            foreach (ResourceShopItemCategory category in categoryList)
            {
                GameObject buttonObj = UnityEngine.Object.Instantiate<GameObject>(buttonPrefab);
                buttonObj.transform.SetParent(ButtonGroupRoot, false);
                PrefabControllerCreater.CreateAllControllers(buttonObj);
                ResourceShopCategoryButtonUIController buttonCtrl = buttonObj.GetComponent<ResourceShopCategoryButtonUIController>();
                // An object without this controller stays under ButtonGroupRoot but is left out of
                // the map, so it never gets select or enable calls.
                if (buttonCtrl != null)
                {
                    buttonCtrl.SetButtonCategory(category);
                    buttonCtrl.EventOnButtonClick += OnShopCategoryButtonClick;
                    m_categoryButtonDict[category] = buttonCtrl;
                }
            }
        }

        public void SetSelectResourceShopCategory(ResourceShopItemCategory resourceShopCategory)
        {
            // Every button is cleared first, so a category with no button leaves none selected.
            foreach (KeyValuePair<ResourceShopItemCategory, ResourceShopCategoryButtonUIController> pair in m_categoryButtonDict)
            {
                pair.Value.SetSelect(false);
            }
            ResourceShopCategoryButtonUIController buttonCtrl = null;
            if (m_categoryButtonDict.TryGetValue(resourceShopCategory, out buttonCtrl))
            {
                buttonCtrl.SetSelect(true);
            }
        }

        public void SetShopCategoryButtonEnable(ResourceShopItemCategory resourceShopCategory, bool enable)
        {
            ResourceShopCategoryButtonUIController buttonCtrl = null;
            // A category with no button is ignored.
            if (m_categoryButtonDict.TryGetValue(resourceShopCategory, out buttonCtrl))
            {
                buttonCtrl.SetEnable(enable);
            }
        }

        public void UpdateShopItemList(int count)
        {
            // For example, a count of 12 makes the list treat indices 0 to 11 as rows, and
            // RefillCells(0) rebuilds the visible cells starting from index 0.
            ScrollViewLoopVerticalScrollRect.totalCount = count;
            ScrollViewLoopVerticalScrollRect.RefillCells(0);
        }

        public void RefreshVisibleShopItems()
        {
            // The returned list is stored so later calls reuse it as the buffer.
            m_itemList = ScrollViewLoopVerticalScrollRect.GetActiveGameObjectListInContext(m_itemList);
            for (int i = 0; i < m_itemList.Count; i++)
            {
                UIControllerBase itemCtrl = m_itemList[i].GetComponent<UIControllerBase>();
                if (itemCtrl != null)
                {
                    // Uses the same handler as the scroll's own fill requests, so listeners handle
                    // a refresh like a normal fill.
                    OnUIItemFill(itemCtrl);
                }
            }
        }

        /// <summary>
        /// Returns world positions of the two dummies, used as anchors to the left or right of the
        /// list.
        /// </summary>
        public Vector3 GetItemSimpleInfoDummyPosition(bool onLeft)
        {
            if (onLeft)
            {
                return ItemSimpleInfoLeftDummyGameObject.transform.position;
            }
            return ItemSimpleInfoRightDummyGameObject.transform.position;
        }

        /// <summary>
        /// Builds the process but does not start it; the caller runs it. The state controller must
        /// define "Show" and "Close".
        /// </summary>
        public UIProcess GetMainPanelShowOrHideProcess(bool isShow, bool immedite = false, bool allowToRefreshSameState = false)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[]
            {
                new UIPlayingEffectInfo(MainPanelStateCtrl, isShow ? "Show" : "Close", immedite, allowToRefreshSameState)
            });
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // The same string is both the container asset key and the pool name, so it must match
            // a pool configured on EasyObjectPool.
            string poolName = "BlackMarketItemUIPrefab";
            GameObject itemPrefab = this.GetAssetInContainer<GameObject>(poolName);
            GameObject itemObj = UnityEngine.Object.Instantiate<GameObject>(itemPrefab);
            PrefabControllerCreater.CreateAllControllers(itemObj);
            // The template is kept inactive under the pool, so it never shows and serves only as
            // the source for clones.
            itemObj.SetActive(false);
            itemObj.transform.SetParent(ScrollViewEasyObjectPool.transform, false);
            // Subscribed before CreatePools, so rows made while the pools are built are wired too.
            ScrollViewEasyObjectPool.EventOnPoolObjectCreated += OnNewItemCreateInPool;
            PoolInfo poolInfo = ScrollViewEasyObjectPool.GetPoolInfoByName(poolName);
            // The pool clones this prepared instance, which already has its controllers built,
            // instead of the raw asset.
            poolInfo.prefab = itemObj;
            ScrollViewEasyObjectPool.CreatePools();
        }

        private void OnNewItemCreateInPool(string poolName, GameObject item)
        {
            BlackMarketResourcesShopItemUIController itemCtrl = item.gameObject.GetComponent<BlackMarketResourcesShopItemUIController>();
            // This runs once per pooled object at creation, so recycling a row does not add its
            // handlers again.
            itemCtrl.Init(true);
            itemCtrl.RegisterItemNeedFillEvent(OnUIItemFill);
            itemCtrl.RegisterItemClickEvent(OnUIItemClick);
            itemCtrl.RegisterItemIconClickEvent(OnUIItemIconClick);
        }

        private void OnUIItemFill(UIControllerBase logItemCtrl)
        {
            // The null check skips raising the event when nothing has subscribed; the same pattern
            // appears in the handlers below.
            if (EventOnResourceShopItemFill != null)
            {
                EventOnResourceShopItemFill(logItemCtrl);
            }
        }

        private void OnUIItemClick(UIControllerBase logItemCtrl)
        {
            if (EventOnResourceShopItemClick != null)
            {
                EventOnResourceShopItemClick(logItemCtrl);
            }
        }

        private void OnUIItemIconClick(UIControllerBase logItemCtrl)
        {
            if (EventOnResourceShopItemIconClick != null)
            {
                EventOnResourceShopItemIconClick(logItemCtrl);
            }
        }

        private void OnShopCategoryButtonClick(ResourceShopItemCategory category)
        {
            if (EventOnShopCategoryButtonClick != null)
            {
                // Only re-raises the clicked category; selection state is changed by whoever calls
                // SetSelectResourceShopCategory.
                EventOnShopCategoryButtonClick(category);
            }
        }
    }
}
