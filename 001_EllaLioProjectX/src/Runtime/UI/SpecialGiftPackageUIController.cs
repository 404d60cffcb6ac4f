/*
 * Drives a horizontally looping carousel of gift packages, with a row of tab markers that follows
 * the snapped center item. Callers pass in a package list and a resource dictionary. The scroll
 * view is resized and refilled, and each pooled item root calls back through
 * OnItemRootCtrlNeedFill to get the package at its index. The tab row is rebuilt from the pool
 * whenever its count differs from the package list, and the tab under the center item is put in
 * the "Choose" state. The pools are set up in OnBindFiledsCompleted, which must run before any
 * update call. Buy clicks and icon clicks from item roots are raised again as index-based events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MarchingBytes;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using Object = UnityEngine.Object;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SpecialGiftPackageUIController : UIControllerBase
    {
        [AutoBind("./Scroll View/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform ContentRectTransform;
        [AutoBind("./Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public LoopHorizontalScrollRect PackageItemScollView;
        [AutoBind("./TabItemGroup", AutoBindAttribute.InitState.NotInit, true)]
        public RectTransform TabItemGroupRoot;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool EasyObjectPool;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SpecialGiftPackageStateCtrl;
        [AutoBind("./Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollSnapCenter4LoopScroll m_scrollSnap;

        /// <summary>
        /// The last list and resources passed in. The fill callback reads them whenever the scroll
        /// view asks a cell for content.
        /// </summary>
        protected List<LBRechargeGiftPackage> m_giftPackageList;
        protected Dictionary<string, Object> m_resDict;

        /// <summary>
        /// -1 means no tab has been highlighted yet, so the first update has nothing to reset.
        /// </summary>
        private int m_curShowTabIndex = -1;
        private List<CommonUIStateController> m_tabItemList = new List<CommonUIStateController>();

        public UIProcess GetMainPanelShowOrHideProcess(bool isShow, bool immedite = false, bool allowToRefreshSameState = false)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(SpecialGiftPackageStateCtrl, isShow ? "Show" : "Close", immedite, allowToRefreshSameState));
        }

        public void UpdateGiftPackageList(List<LBRechargeGiftPackage> giftPackageList, Dictionary<string, Object> resDict)
        {
            m_giftPackageList = giftPackageList;
            m_resDict = resDict;
            PackageItemScollView.totalCount = giftPackageList.Count;
            // Starting at item 0 scrolls the view back to the first package. The data is refreshed
            // but the scroll position is lost.
            PackageItemScollView.RefillCells(0);
            UpdateTabItemList();
        }

        public void UpdateSpecialGiftPackageListByIndex(List<LBRechargeGiftPackage> giftPackageList, Dictionary<string, Object> resDict, int index)
        {
            m_giftPackageList = giftPackageList;
            m_resDict = resDict;
            // Index 0, or an index past the end, has nothing to keep in place, so it falls back to
            // a full refill from the start.
            if (index >= m_giftPackageList.Count || index == 0)
            {
                UpdateGiftPackageList(giftPackageList, resDict);
                return;
            }
            // Worked example: the center item is 5 and the first shown item is 3, so the offset is
            // 2. A target index of 7 gives a new first index of 5, which puts item 7 in the
            // on-screen slot the old center had.
            int curCenterItemIndex = GetCurrGiftPackageIndex();
            int firstShowItemIndex = PackageItemScollView.StartItemIndex;
            int centerOffset = curCenterItemIndex - firstShowItemIndex;
            int newFirstShowItemIndex = index - centerOffset;
            // A negative start would place the target left of item 0, so a full refill is used
            // instead.
            if (newFirstShowItemIndex >= 0)
            {
                PackageItemScollView.totalCount = giftPackageList.Count;
                PackageItemScollView.RefillCellsWithKeepingContentAnchoredPosition(newFirstShowItemIndex);
                UpdateTabItemList();
            }
            else 
            {
                UpdateGiftPackageList(giftPackageList, resDict);
            }
        }

        public int GetCurrGiftPackageIndex()
        {
            // The snap reports the center relative to the first shown item. Adding StartItemIndex
            // turns it into an absolute index in the package list.
            return m_scrollSnap.GetCenterItemIndexUnclamped() + PackageItemScollView.StartItemIndex;
        }

        public override void Clear()
        {
            base.Clear();
            ClearAllTabItemList();
        }

        private void CreateTabItemList()
        {
            ClearAllTabItemList();
            int count = PackageItemScollView.totalCount;
            int centerItemIndex = m_scrollSnap.GetCenterItemIndexUnclamped();
            // One tab is made per scroll cell, and each starts as "Normal". UpdateTabItemList then
            // picks the chosen one.
            for (int idx = 0; idx < count; idx++)
            {
                var tabItemGO = EasyObjectPool.GetObjectFromPool("TabItem");
                var tabItemUICtrl = tabItemGO.GetComponent<CommonUIStateController>();
                tabItemUICtrl.transform.SetParent(TabItemGroupRoot, false);
                tabItemUICtrl.SetToUIStateExtra("Normal");
                m_tabItemList.Add(tabItemUICtrl);
            }
        }

        private void UpdateTabItemList()
        {
            // The rebuild is keyed to the package count. This matches totalCount because both
            // update paths set totalCount from the same list before calling here.
            if (m_tabItemList == null || m_tabItemList.Count == 0 || m_tabItemList.Count != m_giftPackageList.Count)
            {
                CreateTabItemList();
            }
            // An index at or beyond Count is clamped to Count. The range check below skips that
            // value, so no tab is chosen.
            int newTabIndex = Mathf.Clamp(GetCurrGiftPackageIndex(),0, m_tabItemList.Count);
            var oldTabIndex = m_curShowTabIndex;
            // The old tab is reset before the new one is set. If both indexes are equal, the tab
            // ends up as "Choose".
            if (oldTabIndex >=0 && oldTabIndex < m_tabItemList.Count)
                m_tabItemList[oldTabIndex].SetToUIStateExtra("Normal");
            if (newTabIndex >= 0 && newTabIndex < m_tabItemList.Count)
                m_tabItemList[newTabIndex].SetToUIStateExtra("Choose");
            m_curShowTabIndex = newTabIndex;
        }

        private void ClearAllTabItemList()
        {
            if (m_tabItemList == null || m_tabItemList.Count == 0)
                return;
            // Every tab goes back to the pool, which fires OnPoolObjectReturnPool. The list is
            // emptied only after all tabs are returned.
            for(int idx = 0; idx < m_tabItemList.Count; idx++)
            {
                var goItem = m_tabItemList[idx].gameObject;
                EasyObjectPool.ReturnObjectToPool(goItem);
            }
            m_tabItemList.Clear();
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            InitEasyPool();
            // The snap event is hooked only after the pools exist, so tab updates it triggers can
            // draw from them.
            m_scrollSnap.EventOnCenterItemChanged += OnCenterItemChanged;
        }

        private void InitEasyPool()
        {
            EasyObjectPool.EventOnPoolObjectCreated += OnEasyPoolObjectCreate;
            EasyObjectPool.EventOnPoolObjectReturnPool += OnPoolObjectReturnPool;
            // Each name must match a pool info already present in the EasyObjectPool. The prefab
            // comes from this controller's asset container.
            InitEasyPoolInfo("ItemRoot");
            InitEasyPoolInfo("NormalItem");
            InitEasyPoolInfo("ShipItem");
            InitEasyPoolInfo("TabItem");
            InitEasyPoolInfo("FeatureInfoItem");
            // Pools are created only after every prefab is assigned. Objects the pool creates fire
            // EventOnPoolObjectCreated, which is subscribed above.
            EasyObjectPool.CreatePools();
        }

        private void InitEasyPoolInfo(string assetName)
        {
            var poolSource = GetAssetInContainer<GameObject>(assetName);
            var poolInfo = EasyObjectPool.GetPoolInfoByName(assetName);
            poolInfo.prefab = poolSource;
        }

        private void OnCenterItemChanged(int index)
        {
            UpdateTabItemList();
        }

        private void OnEasyPoolObjectCreate(string poolName, GameObject item)
        {
            // This runs once per pooled instance when it is created, not each time it is reused.
            // Only item roots get the fill and click wiring.
            PrefabControllerCreater.CreateAllControllers(item);
            if (poolName == "ItemRoot")
            {
                var itemRootCtrl = item.GetComponent<SpecialGiftPackageItemRootUIController>();
                itemRootCtrl.Init(EasyObjectPool);
                itemRootCtrl.RegisterItemNeedFillEvent(OnItemRootCtrlNeedFill);
                itemRootCtrl.EventOnGiftPackageItemBuyButtonClick += OnGiftPackageItemBuyButtonClicked;
                itemRootCtrl.EventOnCommonItemIconClick += OnCommonItemIconClick;
            }
        }

        private void OnPoolObjectReturnPool(string poolName, GameObject item)
        {
            if (poolName == "ItemRoot")
            {
                SpecialGiftPackageItemRootUIController itemRootCtrl = item.GetComponent<SpecialGiftPackageItemRootUIController>();
                // An item root is reset whenever it goes back to the pool, so a reused instance
                // does not keep the old package's content.
                itemRootCtrl.Reset();
            }
        }

        private void OnItemRootCtrlNeedFill(UIControllerBase ctrl)
        {
            var itemRootCtrl = ctrl as SpecialGiftPackageItemRootUIController;
            var idx = itemRootCtrl.GetItemIndex();
            // A cell index past the end of the current list is left unfilled.
            if (idx >= m_giftPackageList.Count)
                return;
            itemRootCtrl.UpdateSpecialGiftPackageItem(m_giftPackageList[idx], m_resDict);
        }

        private void OnGiftPackageItemBuyButtonClicked(int index)
        {
            EventOnGiftPackageItemBuyButtonClick?.Invoke(index);
        }

        public event Action<int, Common.Client.ILBStoreItemClient, Vector3> EventOnGiftContentItemIconClick;
        private void OnCommonItemIconClick(LBRechargeGiftPackage giftPackage, Common.Client.ILBStoreItemClient rewardInfo, Vector3 pos)
        {
            // With no subscribers, the click is dropped without logging.
            if (EventOnGiftContentItemIconClick != null)
            {
                // IndexOf finds the package in the current list. A package that is no longer in
                // the list gives -1, which is logged as an error and not forwarded.
                var index = GetGiftPackageIndex(giftPackage);
                Debug.Log($"SpecialGiftPackageUIController.OnCommonItemIconClick Index :{index.ToString()} ID : {rewardInfo.GetStoreItemIndex()}");
                if (index == -1)
                {
                    Debug.LogError("SpecialGiftPackageUIController.OnCommonItemIconClick Index InValid");
                    return;
                }
                EventOnGiftContentItemIconClick.Invoke(index, rewardInfo, pos);
            }
        }

        /// <summary>
        /// Returns -1 for a missing or empty list or a null package. Otherwise it returns the first
        /// matching position, or -1 if there is none.
        /// </summary>
        private int GetGiftPackageIndex(LBRechargeGiftPackage giftPackage)
        {
            if (m_giftPackageList == null || m_giftPackageList.Count == 0)
                return -1;
            if (giftPackage == null)
                return -1;
            return m_giftPackageList.IndexOf(giftPackage);
        }

        /// <summary>
        /// Raised with the index that the item root reports, passed on unchanged.
        /// </summary>
        public event Action<int> EventOnGiftPackageItemBuyButtonClick;
    }
}
