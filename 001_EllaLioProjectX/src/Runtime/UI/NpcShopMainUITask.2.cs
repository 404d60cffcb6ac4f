using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using EllaLio.ProjectX;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common.Client;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class NpcShopMainUITask
    {
        private bool m_isTradeSaleShop;
        private string m_npcShopName;
        public void ShowAddItemTipWindow(GDBItemInfo soildTaskItem, Action _Handle = null)
        {
            IItemTipDataProvider itemTipDataProvider = TipWindowUITask.CreateItemTipDataProvider(soildTaskItem);
            TipWindowUITask.ShowTipWindowItemIcon(itemTipDataProvider, onClickWindow: _Handle);
        }

        public bool CheckShowBuyShipConfirmBox(Action _Action)
        {
            if (m_playerContext == null)
            {
                return false;
            }

            int spaceStationGameProgress = m_playerContext.GetPlayerSpaceStationGameProgress();
            // At or above progress 20 no confirmation is ever shown, and the caller goes ahead
            // directly.
            if (spaceStationGameProgress >= ShowBuyShipConfirmWndWithoutDrvingLisceneLevel)
            {
                return false;
            }

            if (GetCurrModeSelectType() == NpcShopItemType.Ship)
            {
                MessageBoxUITask.ShowMessageBox(
                    I18N.Text("NpcShop_BuyShipConfirmCaption"),
                    I18N.Text("NpcShop_BuyShipConfirmText"),
                    I18N.Text("NpcShop_BuyShipConfirmBtnYes"),
                    I18N.Text("NpcShop_BuyShipConfirmBtnCancel"),
                    (window, ret) =>
                    {
                        if (ret)
                        {
                            //执行确认按钮操作；
                            _Action();
                        }
                        // Returning true closes the box whether the player confirmed or cancelled.
                        return true;
                    });
                // Returning true tells the caller to skip the request for now; it will run from
                // the confirmation callback.
                return true;
            }

            return false;
        }

        public bool CheckItemCanSaleInNpcShop(ILBStoreItemClient itemInfo)
        {
            if (itemInfo == null)
            {
                return false;
            }

            ConfigDataNpcShopInfo npcShopInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShopInfo(LBNpcShopClient.NpcShopId);
            if (npcShopInfo == null)
            {
                return false;
            }

            // Whether the item can be sold depends on the currently selected shop type, not on the
            // item passed in.
            return npcShopInfo.CanSellShopItemType(GetCurrModeSelectType());
        }

        #region CreateObject
        public NpcShopItemUIInfo CreateNpcShopItemFromItemStore(ILStoreItemClient item)
        {
            // Each entry is a copy, so editing counts or flags here leaves the store's own shop
            // info unchanged.
            NpcShopItemUIInfo shopItemInfo = ObjectCopier.Copy(item.NpcShopItemInfo);
            shopItemInfo.IsBuy = false;
            shopItemInfo.IsBuyFromLocalBMPStore = false;
            shopItemInfo.IsSellFromItemStore = true;
            shopItemInfo.IsSellFromShipStore = false;
            // Item-store entries keep the held amount in SellCount and use StoreObjectHash, while
            // ship-store entries set ObjectHash and ObjectIndex instead.
            shopItemInfo.SellCount = item.Count;
            shopItemInfo.StoreObjectHash = item.ObjectHash;
            // The default count is set after the sell flags, because GetDefaultSellCount reads
            // them.
            shopItemInfo.BuyOrSellCount = GetDefaultSellCount(shopItemInfo);

            shopItemInfo.SubRank = LBHelper.CalSubRankForItem(shopItemInfo.ItemId, shopItemInfo.ItemRank);

            return shopItemInfo;
        }

        public NpcShopItemUIInfo CreateNpcShopItemFromShipStore(ILBStoreItemClient item)
        {
            NpcShopItemUIInfo shopItemInfo = ObjectCopier.Copy(item.NpcShopItemInfo);
            shopItemInfo.IsBuy = false;
            shopItemInfo.IsBuyFromLocalBMPStore = false;
            shopItemInfo.IsSellFromItemStore = false;
            shopItemInfo.IsSellFromShipStore = true;
            shopItemInfo.SaleItemObj = item as ILBSaleItemObjClient;
            shopItemInfo.ObjectHash = item.ObjectHash;
            shopItemInfo.ObjectIndex = item.ObjectIndex;
            shopItemInfo.BuyOrSellCount = GetDefaultSellCount(shopItemInfo);
            shopItemInfo.SubRank = LBHelper.CalSubRankForItem(shopItemInfo.ItemId, shopItemInfo.ItemRank);

            return shopItemInfo;
        }

        public NpcShopItemUIInfo CreateNpcShopItemFromShipStoreWithID(ILBStoreItemClient item, int id)
        {
            NpcShopItemUIInfo shopItemInfo = ObjectCopier.Copy(item.NpcShopItemInfo);
            shopItemInfo.IsBuy = false;
            shopItemInfo.IsBuyFromLocalBMPStore = false;
            shopItemInfo.IsSellFromItemStore = false;
            shopItemInfo.IsSellFromShipStore = true;
            shopItemInfo.SaleItemObj = item as ILBSaleItemObjClient;
            shopItemInfo.ObjectHash = item.ObjectHash;
            shopItemInfo.ObjectIndex = item.ObjectIndex;
            shopItemInfo.BuyOrSellCount = GetDefaultSellCount(shopItemInfo);
            shopItemInfo.SubRank = LBHelper.CalSubRankForItem(shopItemInfo.ItemId, shopItemInfo.ItemRank);
            shopItemInfo.ID = id;

            return shopItemInfo;
        }

        public NpcShopItemUIInfo CreateNpcShopItemFromItemStoreWithID(ILStoreItemClient item, int id)
        {
            NpcShopItemUIInfo shopItemInfo = ObjectCopier.Copy(item.NpcShopItemInfo);
            shopItemInfo.IsBuy = false;
            shopItemInfo.IsBuyFromLocalBMPStore = false;
            shopItemInfo.IsSellFromItemStore = true;
            shopItemInfo.IsSellFromShipStore = false;
            shopItemInfo.SellCount = item.Count;
            shopItemInfo.StoreObjectHash = item.ObjectHash;
            shopItemInfo.BuyOrSellCount = GetDefaultSellCount(shopItemInfo);
            shopItemInfo.SubRank = LBHelper.CalSubRankForItem(shopItemInfo.ItemId, shopItemInfo.ItemRank);
            shopItemInfo.ID = id;

            return shopItemInfo;
        }
        #endregion
        #region lua
        #endregion
    }
}
