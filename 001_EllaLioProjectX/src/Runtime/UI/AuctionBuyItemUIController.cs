#if !LITE_DEF
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class AuctionBuyItemUIController : UIControllerBase, IClickableScrollItem
    {
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            m_scrollCtrl = gameObject.GetComponent<ScrollItemBaseUIController>();

            var itemPrefab = GetAssetInContainer("CommonItemUIPrefab");
            if (itemPrefab == null)
            {
                throw new Exception("CommonItemUIPrefab is not find in AuctionBuyItemUIController");
            }

            var itemGo = Instantiate(itemPrefab) as GameObject;
            if(itemGo == null)
            {
                throw new Exception("Instantiate CommonItemUIPrefab error");
            }
            itemGo.transform.SetParent(m_itemDummy.transform, false);
            PrefabControllerCreater.CreateAllControllers(itemGo);
            m_itemIconUICtrl = itemGo.GetComponent<CommonItemIconUIController>();
        }

        //初始化
        public void Init()
        {
            m_scrollCtrl.Init(this, true);
            m_itemIconUICtrl.Init(true);
            m_itemIconUICtrl.RegisterItemClickEvent(OnItemIconClick);
        }

        //注册、反注册点击事件
        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemClick += action;
        }
        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {

        }
        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemClick -= action;
        }

        //注册、反注册填充事件
        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemNeedFill += action;
        }
        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemNeedFill -= action;
        }

        //得到ItemIndex
        public int GetItemIndex()
        {
            return m_scrollCtrl.ItemIndex;
        }

        //设置ItemIndex
        public void SetItemIndex(int itemIndex)
        {
            m_scrollCtrl.ItemIndex = itemIndex;
        }

        public void UpdateAuctionItem(ProAuctionItemBriefInfo itemInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            var itemInfoData = ConfigDataHelper.ConfigDataLoader.GetConfigDataAuctionItemInfo(itemInfo.AuctionItemId);
            if (itemInfoData == null)
            {
                return;
            }

            var itemConfigData = ClientStoreItemBaseHelper.GetItemConfigData(itemInfoData.ItemType, itemInfoData.ItemId);
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(itemInfoData.ItemType, itemConfigData, false, false, m_itemIconUICtrl, resDict);

            m_price.text = StringFormatUtil.ConvertCountToUnitString(itemInfo.LowestPrice, DigitFormatUtil.DigitFormatType.Abbreviation);
            m_count.text = StringFormatUtil.ConvertCountToUnitString(itemInfo.TotalCount, DigitFormatUtil.DigitFormatType.Abbreviation);

            var nameStringKey = ClientStoreItemBaseHelper.GetItemNameStringKey(itemInfoData.ItemType, itemConfigData);
            m_name.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(nameStringKey);
            m_itemIconUICtrl.SetItemIndex(this.GetItemIndex());
        }

        private void OnItemIconClick(UIControllerBase ctrl)
        {
            if (EventOnItemIconClick != null)
            {
                EventOnItemIconClick(this.m_itemIconUICtrl);
            }
        }

        public event Action<UIControllerBase> EventOnItemIconClick;

        public ScrollItemBaseUIController m_scrollCtrl;
        public CommonItemIconUIController m_itemIconUICtrl;

        [AutoBind("./Money/MoneyNumberText")]
        public Text m_price;
        [AutoBind("./ItemDummy")]
        public GameObject m_itemDummy;
        [AutoBind("./TotalCountTitle/CountText")]
        public Text m_count;
        [AutoBind("./NameText")]
        public Text m_name;
    }
}
#endif
