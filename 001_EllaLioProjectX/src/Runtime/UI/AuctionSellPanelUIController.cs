/*
 * Hosts the player's auction sell list: a recycling vertical scroll list of sell slots, an "n/m"
 * count of filled slots, and helpers that find a slot's icon on screen. At bind time it builds one
 * sell-slot object with controllers, gives it to the object pool as the template and creates the
 * pools. Each pooled slot is initialised and wired as it is created. UpdateSellItem stores
 * parallel state and listing lists plus a resource cache, then refills the scroll list. Each
 * visible slot pulls its data through the fill event by its index, and slot and icon clicks become
 * EventOnSellItemClick with that index.
 */
using System;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using MarchingBytes;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class AuctionSellPanelUIController : UIControllerBase
    {
        /// <summary>
        /// Parallel to m_sellItemInfoList: entry i is the state string for listing i. The fill
        /// handler reads both lists at the same index, so this list needs at least as many entries.
        /// </summary>
        public List<string> m_sellItemStateList;
        /// <summary>
        /// May hold null entries for unfilled slots, which count toward the total but not toward
        /// the filled count.
        /// </summary>
        public List<AuctionItemDetailInfo> m_sellItemInfoList;
        public Dictionary<string, UnityEngine.Object> m_dynamicResCacheDict = null;
        private const string AuctionSellItemPoolName = "AuctionSellItem"; 
        public event Action<int> EventOnSellItemClick;

        #region Prefabs

        /// <summary>
        /// 配售滚动列表
        /// </summary>
        [AutoBind("./SellItemListGroup")]
        public LoopVerticalScrollRect m_itemListScrollRect;

        /// <summary>
        /// 配售滚动列表中的Item池
        /// </summary>
        [AutoBind("./SellItemListGroup")]
        public EasyObjectPool m_itemListUIItemPool;

        /// <summary>
        /// 拍卖配售界面IconItem父控件
        /// </summary>
        [AutoBind("./ItemRoot")]
        public GameObject m_itemRoot;

        /// <summary>
        /// 已上架的数量显示
        /// </summary>
        [AutoBind("./ShellNumberText")]
        public Text m_sellNumberText;

        #endregion
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // The template is instantiated and given controllers before it is assigned to the
            // pool, so pooled copies carry controllers that OnPoolItemCreated can Init.
            var itemPrefab = GetAssetInContainer<GameObject>(AuctionSellItemPoolName);
            GameObject itemRoot = UnityEngine.Object.Instantiate(itemPrefab);
            itemRoot.transform.SetParent(m_itemRoot.transform, false);
            // 手动为池中的预制体添加UI控制器
            PrefabControllerCreater.CreateAllControllers(itemRoot);

            var poolInfo = m_itemListUIItemPool.GetPoolInfoByName(AuctionSellItemPoolName);
            poolInfo.prefab = itemRoot;
            // The handler is attached before CreatePools runs, so any object that call creates is
            // initialised and wired.
            m_itemListUIItemPool.EventOnPoolObjectCreated += OnPoolItemCreated;
            m_itemListUIItemPool.CreatePools();
        }

        public void UpdateSellItem(List<string> sellItemStateList ,List<AuctionItemDetailInfo> sellItemList, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_sellItemStateList = sellItemStateList;
            m_sellItemInfoList = sellItemList;
            m_dynamicResCacheDict = resDict;
            // Setting totalCount and then calling RefillCells rebuilds the visible cells. Each
            // cell raises the fill event, which lands in OnBuyItemFill.
            m_itemListScrollRect.totalCount = m_sellItemInfoList.Count;
            m_itemListScrollRect.RefillCells();
            var notNullSellItemList = sellItemList.FindAll(p => p != null);
            // For example, 5 entries with 2 nulls display "3/5".
            m_sellNumberText.text = string.Format("{0}/{1}", notNullSellItemList.Count, sellItemList.Count);
        }

        public void SetSellItemSelected(int selextedIndex)
        {

        }
        
        /// <summary>
        /// 获取Item图标相对于ItemRoot的坐标
        /// </summary>
        public Vector3 GetItemIconPos(int index)
        {
            Vector3 iconPos = Vector3.zero;
            // Only active cells are searched. A slot scrolled out of view returns Vector3.zero,
            // the same as no match. The value returned is the icon transform's position.
            var items = m_itemListScrollRect.GetActiveGameObjectListInContext();
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i].GetComponent<AuctionSellItemUIController>();
                if (item != null && item.GetItemIndex() ==index)
                {
                    iconPos = item.m_itemIconUICtrl.transform.position;
                    break;
                }
            }
            return iconPos;
        }

        /// <summary>
        /// 获取Item的图标的宽高
        /// </summary>
        public Vector2 GetItemIconSize(int index)
        {
            Vector2 iconSize = Vector2.zero;
            // Same search as GetItemIconPos. Vector2.zero means no active slot has that index.
            var items = m_itemListScrollRect.GetActiveGameObjectListInContext();
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i].GetComponent<AuctionSellItemUIController>();
                if (item != null && item.GetItemIndex() == index)
                {
                    RectTransform rectTran = item.m_itemIconUICtrl.transform as RectTransform;
                    iconSize = CommonUIUtil.GetRectTransformWorldSize(rectTran);
                    break;
                }
            }
            return iconSize;
        }

        private void OnBuyItemClick(UIControllerBase ctrl)
        {
            var itemShow = ctrl as AuctionSellItemUIController;
            // A wrong controller type and a missing subscriber both end in the error log.
            if (itemShow != null && EventOnSellItemClick!=null)
            {
                EventOnSellItemClick(itemShow.GetItemIndex());
            }
            else
            {
                Debug.LogError(" OnBuyItemClick type error");
            }
        }

        private void OnBuyItemFill(UIControllerBase ctrl)
        {
            var itemShow = ctrl as AuctionSellItemUIController;
            if (itemShow != null)
            {
                int index = itemShow.GetItemIndex();
                // An index past the listing list leaves the slot with its old content. The state
                // list is read at the same index.
                if (m_sellItemInfoList.Count > index)
                {
                    itemShow.UpdateAuctionSellItem(m_sellItemStateList[index], m_sellItemInfoList[index], m_dynamicResCacheDict);
                }
            }
        }

        private void OnPoolItemCreated(string poolName, GameObject item)
        {
            var itemUIShow = item.gameObject.GetComponent<AuctionSellItemUIController>();
            itemUIShow.Init();
            itemUIShow.RegisterItemClickEvent(OnBuyItemClick);
            itemUIShow.RegisterItemNeedFillEvent(OnBuyItemFill);
            // Icon clicks go to the same handler as slot clicks. The slot passes itself as sender,
            // so both report the slot index.
            itemUIShow.EventOnItemIconClick += OnBuyItemClick;
        }
    }
}
