/*
 * Shows one item needed for a ship template slot: its icon, its name, an owned-versus-needed count
 * and an optional buy button. At bind time a common item icon prefab is instantiated under
 * ItemDummy and its click is forwarded. Each update stores the item and refreshes the icon and
 * texts. Later, the buy click uses that stored item to work out which NPC shop item type to
 * request. The buy event is raised only for items that are FakeLBStoreItem instances.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using System.Collections.Generic;
using System;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;
using static EllaLio.ProjectX.Common.ConfigDataHelper;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ShipTemplateSlotItemUIController : CommonMenuItemUIController
    {
        /// <summary>
        /// Last item passed to UpdateShipTemplateSlotItem; it is null until the first update, and
        /// buy clicks do nothing while it is null.
        /// </summary>
        private ILBStoreItemClient m_lbItemInfo;

        private CommonItemIconUIController m_itemCtrl;

        public event Action<UIControllerBase> EventOnItemClick;
        public event Action<UIControllerBase, NpcShopItemType> EventOnItemBuyClick;

        [AutoBind("./ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemDummy;

        [AutoBind("./BuyButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BuyButton;

        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NameText;

        [AutoBind("./NumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NumberText;

        public void UpdateShipTemplateSlotItem(ILBStoreItemClient item, int needCount, int totalNeedCount, bool isBuyFromMall, Dictionary<string, UnityEngine.Object> assetDict)
        {
            m_lbItemInfo = item;
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(item, m_itemCtrl, assetDict, false, false);
            // After the helper fills the icon, its data is replaced with an ItemInfo built from
            // the item type and config id, and the cast here expects a FakeLBStoreItem.
            ItemInfo iteminfo = new ItemInfo();
            iteminfo.m_type = item.GetItemType();
            iteminfo.m_configId = (item as FakeLBStoreItem).GetConfgId();
            m_itemCtrl.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, iteminfo);

            BuyButton.gameObject.SetActive(isBuyFromMall);
            // The colour compares the owned count against totalNeedCount, while the text shows
            // needCount. For example, owning 3 with totalNeedCount 5 and needCount 2 shows 3/2 in
            // the shortage colour.
            if (needCount > 0)
            {
                var isEnough = item.GetItemCount() >= totalNeedCount;
                string color = isEnough ? "18D219FF" : "D21818FF";
                string countText = string.Format("<color=#{0}>{1}</color><color=#FFFFFFFF>/{2}</color>", color, item.GetItemCount(), needCount);
                NumberText.text = countText;
                NumberText.gameObject.SetActive(true);
            }
            else
            {
                NumberText.gameObject.SetActive(false);
            }
            var nameKey = ClientStoreItemBaseHelper.GetItemNameStringKey(item);    
            // With an empty key NameText is left unchanged, so it keeps whatever text it showed
            // before.
            if (!string.IsNullOrEmpty(nameKey))
            {
                NameText.text = StringTableProvider.GetStringInDefaultStringTable(nameKey);
            }
        }

        public CommonItemIconUIController GetItemIconCtrl()
        {
            return m_itemCtrl;
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            GameObject itemUICtrl = GetAssetInContainer<GameObject>("CommonItemUIPrefab");

            GameObject tmpGo = GameObject.Instantiate(itemUICtrl);

            PrefabControllerCreater.CreateAllControllers(tmpGo);

            tmpGo.transform.SetParent(ItemDummy.transform, false);

            m_itemCtrl = tmpGo.GetComponent<CommonItemIconUIController>();

            m_itemCtrl.Init(true);

            m_itemCtrl.RegisterItemClickEvent(OnItemClick);

            // The buy button is wired by its name here rather than through the BuyButton field.
            SetButtonClickListener("BuyButton", OnItemBuyClick);

        }

        private void OnItemClick(UIControllerBase ctrl)
        {
            if (EventOnItemClick != null)
            {
                EventOnItemClick(ctrl);
            }
        }

        private void OnItemBuyClick(UIControllerBase ctrl)
        {
            // The event needs both a subscriber and a stored item. The config id and item type are
            // mapped to a shop item type, which is cast to NpcShopItemType before the event is
            // raised.
            if (EventOnItemBuyClick != null && m_lbItemInfo != null)
            {
                var itemType = m_lbItemInfo.GetItemType();
                    
                FakeLBStoreItem fakeItem = m_lbItemInfo as FakeLBStoreItem;
                if (fakeItem != null)
                {
                    var configId = fakeItem.GetConfgId();
                    var needType = ClientStoreItemBaseHelper.GetNpcShopItemTypeFromItemTypeInfo(itemType, configId);
                    EventOnItemBuyClick(ctrl, (NpcShopItemType)needType);
                }
                else
                {
                    Debug.LogError("物品不能转化为FakeLBStoreItem！");
                }                                                    
            }
        }



    }


}
