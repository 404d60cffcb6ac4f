/*
 * Drives a star map search panel: finishing an edit in the input field or pressing the search
 * button reads the query. A non-empty query clears the old results and is passed to
 * EventOnSearchClicked subscribers, with searches throttled to one per SEARCH_FRAME_PERIOD frames.
 * Results arrive separately through UpdateItemSearchList, which sizes the looping scroll list.
 * Each pooled row then asks OnSerachItemFill for its ID by index, and a row click forwards that
 * row's SearchMapItemId through EventOnItemClicked. The row template and its pool are built once,
 * in that order, when field binding completes.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;
using LoopScrollRect = UnityEngine.UI.LoopScrollRect;
using MarchingBytes;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 星图-星区搜索UI界面
    /// </summary>
    public class StarMapForStarfieldSearchUIController : UIControllerBase
    {
        [AutoBind("./InputField/SearchButton")]
        public ButtonEx SearchButton;
        [AutoBind("./InputField")]
        public InputField InputFieldForSearch;

        [AutoBind("./FieldScrollView")]
        public CommonUIStateController ItemSearchListScrollRectUIState; //滑框状态控制器
        [AutoBind("./FieldScrollView")]
        public LoopVerticalScrollRect ItemSearchListScrollRect; //滑框
        [AutoBind("./FieldScrollView")]
        public ScrollViewEventHandler SearchListScrollViewClick; //滑框
        [AutoBind("./FieldScrollView")]
        public EasyObjectPool ItemSearchListUIItemPool; //滑框内容对象池
        [AutoBind("./ItemRoot")]
        public GameObject ItemRoot; //资源对象池父节点

        private GameObject m_itemTemplateGo; //模板对象  
        private const int SEARCH_FRAME_PERIOD = 15;//每15帧发送一次搜索请求
        private const string ItemSearchListUIItemPoolName = "ItemSearchListItem";

        /// <summary>
        /// Frame at which the next search may run; starting at 1 lets a search through once the
        /// frame count reaches 1. A search at frame 100 moves it to 115, so any search request in
        /// frames 100 to 114 is dropped.
        /// </summary>
        private int m_lastSearchEventFrameCount = 1;

        /// <summary>
        /// 绑定Prefab上的字段
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            SetButtonClickListener("SearchButton", OnSearchButtonClick);

            // The template must exist before InitEasyPool, which hands it to the pool as the
            // prefab for every row.
            m_itemTemplateGo = CreateTemplateItemEx(ItemSearchListUIItemPoolName, this.ItemRoot.transform, false);
            InitEasyPool();
            // Finishing an edit runs the same throttled search as the button.
            InputFieldForSearch.onEndEdit.AddListener(OnValueChangeInputStr);
            // The result list starts in its Close state until UpdateItemSearchList switches it to
            // Show.
            this.ItemSearchListScrollRectUIState.SetToUIStateExtra("Close", false,false);
        }

        private GameObject CreateTemplateItemEx(string name, Transform parent, bool active)
        {
            // Clones the container prefab, parents it with worldPositionStays false so it keeps
            // its local layout, and builds its controllers before returning it.
            var prefab = GetAssetInContainer<GameObject>(name);
            var go = GameObject.Instantiate<GameObject>(prefab);
            go.transform.SetParent(parent, false);
            EllaLio.ZendaNex.Runtime.Prefab.PrefabControllerCreater.CreateAllControllers(go);
            return go;
        }

        private void InitEasyPool()
        {
            // Subscribed before CreatePools so that rows created from then on get their click and
            // fill handlers.
            this.ItemSearchListUIItemPool.EventOnPoolObjectCreated += OnEasyPoolItemCreated;
            var poolInfo = this.ItemSearchListUIItemPool.GetPoolInfoByName(ItemSearchListUIItemPoolName);
            poolInfo.prefab = m_itemTemplateGo;
            // The pool entry gets the template and a size of 10 before the pools are built.
            poolInfo.poolSize = 10;
            this.ItemSearchListUIItemPool.CreatePools();
        }

        private void OnEasyPoolItemCreated(string poolName, GameObject item)
        {
            // Only rows from the search pool are wired here; objects from other named pools are
            // ignored.
            if (poolName == ItemSearchListUIItemPoolName)
            {
                OnEasyPoolTablRewardItemCreated(item);
            }
        }

        private void OnEasyPoolTablRewardItemCreated(GameObject item)
        {
            // Each row reports clicks to OnSearchItemClick and asks OnSerachItemFill for its data
            // when it must show an entry.
            var itemCtrl = item.GetComponent<StarMapSearchItemUIController>();
            itemCtrl.InitScrollItemCtrl();
            itemCtrl.RegisterItemClickEvent(OnSearchItemClick);
            itemCtrl.RegisterItemNeedFillEvent(OnSerachItemFill);
        }

        public override void Clear()
        {
            base.Clear();
            ClearSearchControl();
        }
        private void OnValueChangeInputStr(string str)
        {
            // The frame gate is checked here and again inside OnSearchButtonClick, which is the
            // step that moves the gate forward.
            if (!CheckAndUpdateCurrFrameSearcheEvent()) return;
            OnSearchButtonClick(null);
        }

        private bool CheckAndUpdateCurrFrameSearcheEvent()
        {
            int currFrameCount = Timer.GetCurrFrameCount();
            // Only reads the gate and never changes m_lastSearchEventFrameCount, so code that runs
            // a search must advance it itself.
            if (currFrameCount >= m_lastSearchEventFrameCount)
            {
                return true;
            } 
            return false;
        }

        public void OnSerachItemFill(UIControllerBase uiCtrl)
        {
            var searchItemcontroller = uiCtrl as StarMapSearchItemUIController;
            int itemIndex = searchItemcontroller.GetItemIndex();
            // Indices outside the stored list are ignored; with three results, index 3 or -1
            // leaves the row unchanged.
            if (itemIndex >= m_findedNameIDList.Count || itemIndex < 0)
            {
                return;
            }
            var searchItemId = m_findedNameIDList[itemIndex];
            searchItemcontroller.ItemUpdate(searchItemId);
        }

        public event Action<int> EventOnItemClicked;
        
        private void OnSearchItemClick(UIControllerBase uiCtrl)
        {
            var stemSearchItemUiCtrl = uiCtrl as StarMapSearchItemUIController;
            // With no subscriber the click is dropped.
            if (EventOnItemClicked != null)
            {
                EventOnItemClicked(stemSearchItemUiCtrl.SearchMapItemId);
            }
        }
        public event Func<string, List<int>> EventOnSearchClicked;

        /// <summary>
        /// Result IDs in display order: row index i shows entry i.
        /// </summary>
        private List<int> m_findedNameIDList = new List<int>();
        public void UpdateItemSearchList(List<int> findedNameIDList)
        {
            Debug.Log("   ===UpdateItemSearchList   " + findedNameIDList.Count);

            ItemSearchListScrollRectUIState.SetToUIStateExtra("Show", false, false);
            // The list is kept by reference, so the Clear in ClearSearchControl empties the same
            // list object the caller passed in.
            m_findedNameIDList = findedNameIDList;
            // Setting totalCount and then calling RefillCells rebuilds the visible rows, each of
            // which is filled through OnSerachItemFill.
            ItemSearchListScrollRect.totalCount = findedNameIDList.Count;
            ItemSearchListScrollRect.RefillCells();
        }

        /// <summary>
        /// 清理搜索
        /// </summary>
        /// <param name="isClearInput"></param>
        public void ClearSearchControl(bool isClearInput = true)
        {
            // The Close transition is only requested while the list object is active in the
            // hierarchy.
            if (ItemSearchListScrollRectUIState.gameObject.activeInHierarchy)
            {
                ItemSearchListScrollRectUIState.SetToUIStateExtra("Close", false,true);
            }
            if (this.m_findedNameIDList != null) { this.m_findedNameIDList.Clear(); }
            ItemSearchListScrollRect.ClearCells();
            // Searches pass false so the typed query stays in the field while the old results are
            // cleared.
            if (isClearInput) { InputFieldForSearch.text = string.Empty; }
        }
        
        /// <summary>
        /// 搜索点击事件
        /// </summary>
        /// <param name="ctr"></param>
        private void OnSearchButtonClick(UIControllerBase ctr)
        {
            //上次点击时间正常，搜索一次，才更新
            if (!CheckAndUpdateCurrFrameSearcheEvent()) return;
            // The gate moves forward before the input is checked, so even an empty query starts a
            // 15 frame wait.
            m_lastSearchEventFrameCount = Timer.GetCurrFrameCount() + SEARCH_FRAME_PERIOD;

            var input = GetInputString();
            if (string.IsNullOrEmpty(input))
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_SearchMapContextIsNull);
            }
            else
            {
                // Old results are cleared but the query is kept; new results come in through
                // UpdateItemSearchList, because the list the event returns is not used here.
                ClearSearchControl(false);
                if (EventOnSearchClicked != null)
                {
                    EventOnSearchClicked(input);
                }
            }
        }

        public bool IsOpened()
        {
            // Reports open only while the result list is in its Show state.
            return ItemSearchListScrollRectUIState.CheckCurrentState("Show");
        }

        /// <summary>
        /// 获取搜索栏的搜索字符串
        /// </summary>
        /// <returns></returns>
        public string GetInputString()
        {
            var str = InputFieldForSearch.text;
            // Commas become spaces before trimming, e.g. " ,mars, " becomes "mars".
            return str.Replace(',', ' ').Trim();
        }
    }
}
