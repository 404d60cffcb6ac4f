/*
 * Drives a horizontal scrolling list of item icons with a currency icon, a price line and a
 * confirm button. On binding it makes a template item, builds a pool of ten copies from it and
 * hooks each copy's fill, click and 3D-touch callbacks. UpdateItemStoreList stores the item list
 * and resources and refills the scroll view, which calls back for each cell to draw the item at
 * its index. Clicks, touches, fills and the confirm press are forwarded to subscribers as indexes
 * or item/controller pairs.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using MarchingBytes;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class NpcShopAutomaticSellBoxUIController : UIControllerBase
    {
        private bool m_isShowItemCount = true;

        /// <summary>
        /// Compared against each filled cell's index to choose its highlight; -1 matches no cell.
        /// </summary>
        private int m_selectedIndex = -1;

        //商店列表筛选前缓存列表
        List<ILBStoreItemClient> m_cachedItemList;

        /// <summary>
        /// Sprite cache passed on to icon filling; it is the same dictionary the caller gave to
        /// UpdateItemStoreList.
        /// </summary>
        Dictionary<string, UnityEngine.Object> m_cachedResDict;

        private const int PoolSize = 10;

        //物品模板
        GameObject m_itemTemplateGo;
        /// <summary>
        /// Used both to load the template asset and as the pool name, so both lookups must share
        /// this string.
        /// </summary>
        private const string ItemAtuoSellPoolName = "CommonItemUI";

        [AutoBind("./ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ConfirmButton;

        [AutoBind("./ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemRoot;

        [AutoBind("./SellGroup/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image MoneyIconImage;

        [AutoBind("./SellGroup/PriceText", AutoBindAttribute.InitState.NotInit, false)]
        public Text AutoSellPriceText;

        [AutoBind("./Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public LoopHorizontalScrollRect ItemSellListScrollRect;

        [AutoBind("./Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool ItemSearchListUIItemPool;
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController UIScrollViewStateCtrl;

        /// <summary>
        /// Each event's add and remove just combine into a private delegate field declared at the
        /// end of the class.
        /// </summary>
        public event Action EventOnConfimClick
        {
            add
            {
                m_EventOnConfimClick += value;
            }
            remove
            {
                m_EventOnConfimClick -= value;
            }
        }

        public event Action<int> EventOnItemClicked
        {
            add
            {
                m_EventOnItemClicked += value;
            }
            remove
            {
                m_EventOnItemClicked -= value;
            }
        }

        public event Action<int> EventOnItem3DTouch
        {
            add
            {
                m_EventOnItem3DTouch += value;
            }
            remove
            {
                m_EventOnItem3DTouch -= value;
            }
        }

        public event Action<ILBStoreItemClient, CommonItemIconUIController> EventOnItemFilled
        {
            add
            {
                m_EventOnItemFilled += value;
            }
            remove
            {
                m_EventOnItemFilled -= value;
            }
        }

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call so the base binding step sees it.
            AutoInitLocalizedString = true;

            base.OnBindFiledsCompleted();

            var itemTemplateGoRes = GetAssetInContainer<GameObject>(ItemAtuoSellPoolName);
            // The asset is instantiated so controllers can be attached and the copy parented,
            // rather than changing the loaded asset.
            m_itemTemplateGo = GameObject.Instantiate(itemTemplateGoRes);
            // Controllers must exist on the template before pooling, because each pooled object is
            // later asked for its CommonItemIconUIController.
            PrefabControllerCreater.CreateAllControllers(m_itemTemplateGo);
            m_itemTemplateGo.transform.SetParent(ItemRoot.transform, false);

            SetButtonClickListener("ConfirmButton", OnConfimClick);

            // Needs m_itemTemplateGo from the lines above, so this call has to stay last.
            CreateItemListPool(PoolSize);
        }

        public override void Clear()
        {

        }

        public void CreateItemListPool(int poolSize)
        {

            // The named pool entry is rewritten with size and prefab before CreatePools builds the
            // objects.
            var poolInfo = ItemSearchListUIItemPool.GetPoolInfoByName(ItemAtuoSellPoolName);
            poolInfo.poolSize = poolSize;
            poolInfo.prefab = m_itemTemplateGo;
            ItemSearchListUIItemPool.CreatePools();
            var stack = ItemSearchListUIItemPool.GetObjectPoolByName(ItemAtuoSellPoolName);
            // Every pooled icon gets the same three handlers here, so cells recycled by the scroll
            // view need no further wiring.
            foreach (var item in stack)
            {
                var itemIconCtrl = item.gameObject.GetComponent<CommonItemIconUIController>();
                itemIconCtrl.Init(true);
                itemIconCtrl.RegisterItemClickEvent(OnItemStoreUIItemClick);
                itemIconCtrl.RegisterItem3DtouchEvent(OnItemStoreUIItem3DTouch);
                itemIconCtrl.RegisterItemNeedFillEvent(OnItemStoreUIItemFill);
            }

            this.UIScrollViewStateCtrl.SetToUIStateExtra("Close", false);
        }

        public void UpdateItemStoreList(
            List<ILBStoreItemClient> itemList,
            Dictionary<string, UnityEngine.Object> resDict)
        {
            m_cachedItemList = itemList;
            m_cachedResDict = resDict;
            // Setting the count and refilling makes the scroll view re-request cells, each one
            // arriving at OnItemStoreUIItemFill.
            ItemSellListScrollRect.totalCount = itemList.Count;
            ItemSellListScrollRect.RefillCells();
        }

        /// <summary>
        /// Reads m_cachedItemList, so UpdateItemStoreList must have run first. With 25 items, index
        /// 24 is drawn and index 25 only logs an error.
        /// </summary>
        void OnItemStoreUIItemFill(UIControllerBase itemCtrl)
        {
            CommonItemIconUIController item = itemCtrl as CommonItemIconUIController;
            int index = item.GetItemIndex();
            if (index < m_cachedItemList.Count)
            {
                ILBStoreItemClient storeItem = m_cachedItemList[index];
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(
                    storeItem, item, this.m_cachedResDict, m_isShowItemCount);
                // Selection is recomputed per fill because pooled icons are reused for different
                // indexes.
                bool selected = (index == m_selectedIndex);
                item.SetIconIsSelected(selected);

                if (this.m_EventOnItemFilled != null)
                {
                    this.m_EventOnItemFilled(storeItem, item);
                }
            }
            else
            {
                Debug.LogError("Item index out of range!!!");
            }
        }

        /// <summary>
        /// Passes only the cell index; subscribers map it back to their own list.
        /// </summary>
        void OnItemStoreUIItemClick(UIControllerBase itemCtrl)
        {
            int itemIndex = (itemCtrl as CommonItemIconUIController).GetItemIndex();
            if (this.m_EventOnItemClicked != null)
            {
                this.m_EventOnItemClicked(itemIndex);
            }
        }

        void OnItemStoreUIItem3DTouch(UIControllerBase itemCtrl)
        {
            int itemIndex = (itemCtrl as CommonItemIconUIController).GetItemIndex();
            if (this.m_EventOnItem3DTouch != null)
            {
                this.m_EventOnItem3DTouch(itemIndex);
            }
        }

        public void SetCurrMoneyInfo(CurrencyType moneyType,
            ulong moneyNum,
            Dictionary<string, UnityEngine.Object> resDict)
        {
            // The currency is looked up as a store item of type currency, with the enum's integer
            // value as its id.
            string itemIconResFullPath =
                ClientStoreItemBaseHelper.GetItemIconResFullPath(
                StoreItemType.StoreItemType_Currency,
                (int)moneyType);
            MoneyIconImage.sprite = CommonUIUtil.GetSpriteFromCache(
                resDict, itemIconResFullPath);
            // Concatenation turns the unsigned amount into decimal text, for example 1500 becomes
            // "1500".
            AutoSellPriceText.text = "" + moneyNum;
        }

        void OnConfimClick(UIControllerBase ctr)
        {
            if (this.m_EventOnConfimClick != null)
            {
                this.m_EventOnConfimClick();
            }
        }

        /// <summary>
        /// These fields stay null until a handler is added, which is why each raise checks for null
        /// first.
        /// </summary>
        Action m_EventOnConfimClick;
        Action<int> m_EventOnItemClicked;
        Action<int> m_EventOnItem3DTouch;
        Action<ILBStoreItemClient, CommonItemIconUIController> m_EventOnItemFilled;

    }
}
