// Stand-in for the game server: the station's NPC dialogs, NPC shop, item store and item use on one client connection.
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   NpcDialogStartReq -> NpcDialogStartAck: the NPC's greeting and its options, for an NPC of
    ///       the character's station (-1010, the client's "no NPC here", for any other)
    ///   NpcShopBuyItemReq -> NpcShopBuyItemAck: the goods of the shop whose NPC greeted last are
    ///       paid from the character's currencies and enter its item store (the client's codes:
    ///       NPCShop_BuyItemArgs, NPCShop_BindMoneyNotEnough, Money_NotEnough)
    ///   StoreItemBatchSaleReq -> StoreItemBatchSaleAck: item store slots sold at their items'
    ///       sale price into the bind money, as the client prices them (ItemStore_NotExistItem,
    ///       ItemStore_CountNotEnough, ItemStore_LoadItemConfigFailed for an item with no price row)
    ///   ShipStoreItemSaleReq -> ShipStoreItemSaleAck: items of the docked ship's cargo (the shop's
    ///       ship store tab away from the base) sold at the same price (the cargo moves' codes)
    ///   StoreItemUseReq -> StoreItemUseAck: a usable box (NormalItemType_UsableBox) of an item
    ///       store slot is opened: it leaves the store and each item its drop row (Param) shows
    ///       enters it, once a box (ItemStore_NotExistItem, ItemStore_CountNotEnough,
    ///       ItemStore_ItemNotCanUse, ItemStore_ItemDropBoxNotExist)
    ///   HangarShipTransformSingleItemFromMSStoreReq / ...ToMSStoreReq: items of an item store
    ///       slot move into a hangar ship's cargo and back (the client's codes: a ship index with
    ///       no ship ErrCodeHangarShipStateErr, a slot that is not in the store or the cargo
    ///       ErrCodeStoreItemIndexWrong, a count of 0 ErrCodeStoreItemNumNotValid, more than the
    ///       slot holds ErrCodeStoreItemNotEnoughNum)
    /// </summary>
    public partial class ClientSession
    {
        public const int NpcNotInStationError = -1010;

        private StationConfigRows m_stationRows;

        // The NPC whose shop the last greeting offered; 0 for none.
        private int m_shopNpcId;

        private StationConfigRows StationRows
        {
            get
            {
                if (m_stationRows == null)
                {
                    m_stationRows = StationConfigRows.Load(m_settings.FindDataRoot(), m_log);
                }
                return m_stationRows;
            }
        }

        private bool HandleStationRequest(object msg)
        {
            switch (msg)
            {
                case NpcDialogStartReq req:
                    OnNpcDialogStartReq(req);
                    return true;
                case NpcShopBuyItemReq req:
                    OnNpcShopBuyItemReq(req);
                    return true;
                case StoreItemBatchSaleReq req:
                    OnStoreItemBatchSaleReq(req);
                    return true;
                case ShipStoreItemSaleReq req:
                    OnShipStoreItemSaleReq(req);
                    return true;
                case StoreItemUseReq req:
                    OnStoreItemUseReq(req);
                    return true;
                case HangarShipTransformSingleItemFromMSStoreReq req:
                    OnHangarShipTransformSingleItemFromMSStoreReq(req);
                    return true;
                case HangarShipTransformSingleItemToMSStoreReq req:
                    OnHangarShipTransformSingleItemToMSStoreReq(req);
                    return true;
            }
            return false;
        }

        private void OnNpcDialogStartReq(NpcDialogStartReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ack = new NpcDialogStartAck { NpcId = req.NpcId };
            var npc = character != null && !character.IsInSpace ? StationRows.FindStationNpc(character.SpaceStationId, req.NpcId) : null;
            if (npc == null)
            {
                ack.Result = NpcNotInStationError;
            }
            else
            {
                ack.DialogInfo = StationRows.BuildHelloDialog(npc);
                AddQuestDialogOptions(character, npc.ID, ack.DialogInfo);
                AddFactionQuestDialogOption(character, npc.ID, ack.DialogInfo);
                m_shopNpcId = ack.DialogInfo.OptList.Exists(opt => opt.OptType == (int)NpcDialogOptType.OpenShop) ? npc.ID : 0;
            }
            m_log(string.Format("{0}: NpcDialogStartReq npc {1} -> {2}, dialog {3}, {4} options", m_name, req.NpcId, ack.Result,
                ack.DialogInfo != null ? ack.DialogInfo.DialogId : 0, ack.DialogInfo != null ? ack.DialogInfo.OptList.Count : 0));
            Send(ack);
        }

        private void OnNpcShopBuyItemReq(NpcShopBuyItemReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ack = new NpcShopBuyItemAck();
            var shopList = m_shopNpcId != 0 ? StationRows.GetNpcShopItemList(m_shopNpcId) : null;
            var costs = new Dictionary<CurrencyType, long>();
            var goods = new List<KeyValuePair<ConfigDataNpcShopItemInfo, long>>();
            foreach (var order in req.ItemList)
            {
                var row = StationRows.GetShopItem(order.Id);
                if (character == null || shopList == null || row == null || !shopList.NPCShopItemList.Contains(order.Id) || order.Value <= 0
                    || goods.Exists(g => g.Key.ID == order.Id))
                {
                    ack.Result = (int)ErrorCodes.NPCShop_BuyItemArgs;
                    break;
                }
                long cost;
                costs.TryGetValue(row.CurrencyType, out cost);
                costs[row.CurrencyType] = cost + order.Value * row.Price;
                goods.Add(new KeyValuePair<ConfigDataNpcShopItemInfo, long>(row, order.Value * row.DefaultOrderCount));
            }
            foreach (var cost in costs)
            {
                if (ack.Result == 0 && (ulong)cost.Value > character.GetCurrency(cost.Key))
                {
                    ack.Result = cost.Key == CurrencyType.CurrencyType_BindMoney ? (int)ErrorCodes.NPCShop_BindMoneyNotEnough : (int)ErrorCodes.Money_NotEnough;
                }
            }
            if (ack.Result == 0)
            {
                foreach (var cost in costs)
                {
                    var amount = character.ChangeCurrency(cost.Key, -cost.Value);
                    ack.CurrencyUpdateList.Add(new ProCurrencyUpdateInfo { CurrencyType = (int)cost.Key, CurrencyNum = amount, ChangeValue = -cost.Value });
                }
                foreach (var good in goods)
                {
                    var normal = good.Key.Type == StoreItemType.StoreItemType_Normal ? StationRows.GetNormalItem(good.Key.ConfigID) : null;
                    var item = character.ChangeStoreItem((int)good.Key.Type, good.Key.ConfigID, normal != null && normal.IsBindOnPick, good.Value);
                    ack.ItemUpdateList.Add(new ProStoreItemUpdateInfo { Item = item.ToProto(), ChangeValue = (int)good.Value });
                }
                ack.ItemList.AddRange(req.ItemList);
            }
            m_log(string.Format("{0}: NpcShopBuyItemReq {1} -> {2}, bind money {3}", m_name,
                string.Join(", ", req.ItemList.ConvertAll(order => order.Id + " x" + order.Value)), ack.Result, character != null ? character.BindMoney : 0));
            Send(ack);
        }

        private void OnStoreItemBatchSaleReq(StoreItemBatchSaleReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ack = new StoreItemBatchSaleAck();
            long price = 0;
            foreach (var sale in req.StoreItemIndexCountList)
            {
                var item = character != null ? character.StoreItems.Find(i => i.Index == sale.Id && i.Count > 0) : null;
                ack.Result = item == null ? (int)ErrorCodes.ItemStore_NotExistItem
                    : sale.Value <= 0 || sale.Value > item.Count ? (int)ErrorCodes.ItemStore_CountNotEnough : SalePrice(item, sale.Value, ref price);
                if (ack.Result != 0)
                {
                    break;
                }
            }
            if (ack.Result == 0)
            {
                foreach (var sale in req.StoreItemIndexCountList)
                {
                    var item = character.StoreItems.Find(i => i.Index == sale.Id);
                    character.ChangeStoreItem(item.ItemType, item.ConfigId, item.IsBind, -sale.Value);
                }
                character.ChangeCurrency(CurrencyType.CurrencyType_BindMoney, price);
                ack.StoreItemIndexCountList.AddRange(req.StoreItemIndexCountList);
            }
            m_log(string.Format("{0}: StoreItemBatchSaleReq {1} -> {2}, bind money {3}", m_name,
                string.Join(", ", req.StoreItemIndexCountList.ConvertAll(sale => "slot " + sale.Id + " x" + sale.Value)), ack.Result, character != null ? character.BindMoney : 0));
            Send(ack);
        }

        /// <summary>
        /// Adds count of the item at its sale price to price: any item type the shop's sale tab
        /// lists, priced by the game's own CommonLogicUtil (ItemStore_LoadItemConfigFailed for an
        /// item with no row).
        /// </summary>
        private int SalePrice(PlayerCharacter.StoreItem item, long count, ref long price)
        {
            ServerConfigDataLoader.CommonLoader(m_settings.FindDataRoot());
            if (CommonLogicUtil.GetStoreItemConfigData((StoreItemType)item.ItemType, item.ConfigId) == null)
            {
                return (int)ErrorCodes.ItemStore_LoadItemConfigFailed;
            }
            price += (long)CommonLogicUtil.GetStoreItemSalePrice((StoreItemType)item.ItemType, item.ConfigId) * count;
            return 0;
        }

        private void OnShipStoreItemSaleReq(ShipStoreItemSaleReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ship = character != null && !character.IsInSpace ? character.FindShip(character.CurrShipInstanceId) : null;
            var ack = new ShipStoreItemSaleAck();
            var cargo = new List<PlayerCharacter.StoreItem>();
            long price = 0;
            foreach (var sale in req.StoreItemList)
            {
                var src = ship == null ? null : character.StoreItems.Find(i => character.ShipStore(ship).Contains(i.Index) && i.Count > 0
                    && i.ItemType == sale.ItemType && i.ConfigId == sale.ConfigId && i.IsBind == sale.IsBind);
                ack.Result = CheckShipStoreMove(ship, src, sale.Count);
                if (ack.Result == 0)
                {
                    ack.Result = SalePrice(src, sale.Count, ref price);
                }
                if (ack.Result != 0)
                {
                    break;
                }
                cargo.Add(src);
            }
            if (ack.Result == 0)
            {
                for (int i = 0; i < cargo.Count; i++)
                {
                    RemoveShipCargo(character, ship, cargo[i], req.StoreItemList[i].Count, false);
                }
                character.ChangeCurrency(CurrencyType.CurrencyType_BindMoney, price);
                ack.StoreItemList.AddRange(req.StoreItemList);
            }
            m_log(string.Format("{0}: ShipStoreItemSaleReq {1} -> {2}, bind money {3}", m_name,
                string.Join(", ", req.StoreItemList.ConvertAll(sale => sale.ConfigId + " x" + sale.Count)), ack.Result, character != null ? character.BindMoney : 0));
            Send(ack);
        }

        private void OnStoreItemUseReq(StoreItemUseReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ack = new StoreItemUseAck();
            var item = character != null ? character.StoreItems.Find(i => i.Index == req.StoreItemIndex && i.Count > 0) : null;
            var row = item != null && item.ItemType == (int)StoreItemType.StoreItemType_Normal ? StationRows.GetNormalItem(item.ConfigId) : null;
            var drop = row != null && row.NormalItemType == NormalItemType.NormalItemType_UsableBox ? StationRows.GetItemDrop(row.Param) : null;
            ack.Result = item == null ? (int)ErrorCodes.ItemStore_NotExistItem
                : req.StoreItemCount <= 0 || req.StoreItemCount > item.Count ? (int)ErrorCodes.ItemStore_CountNotEnough
                : row == null || row.NormalItemType != NormalItemType.NormalItemType_UsableBox ? (int)ErrorCodes.ItemStore_ItemNotCanUse
                : drop == null ? (int)ErrorCodes.ItemStore_ItemDropBoxNotExist : 0;
            if (ack.Result == 0)
            {
                var box = character.ChangeStoreItem(item.ItemType, item.ConfigId, item.IsBind, -req.StoreItemCount);
                ack.UpdateItemList.Add(new ProStoreItemUpdateInfo { Item = box.ToProto(), ChangeValue = -req.StoreItemCount });
                foreach (var dropItem in drop.UIShowItemList)
                {
                    ack.UpdateItemList.AddRange(character.ChangeItemCount(dropItem.type, dropItem.configId, req.StoreItemCount));
                }
            }
            m_log(string.Format("{0}: StoreItemUseReq slot {1} x{2} -> {3}, {4} store updates", m_name, req.StoreItemIndex, req.StoreItemCount,
                ack.Result, ack.UpdateItemList.Count));
            Send(ack);
        }

        private int CheckShipStoreMove(PlayerCharacter.HangarShip ship, PlayerCharacter.StoreItem src, int count)
        {
            return ship == null ? ErrorCode.ErrCodeHangarShipStateErr
                : src == null ? ErrorCode.ErrCodeStoreItemIndexWrong
                : count <= 0 ? ErrorCode.ErrCodeStoreItemNumNotValid
                : count > src.Count ? ErrorCode.ErrCodeStoreItemNotEnoughNum : 0;
        }

        private void OnHangarShipTransformSingleItemFromMSStoreReq(HangarShipTransformSingleItemFromMSStoreReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ship = character != null ? character.FindShipByIndex(req.HangarShipIndex) : null;
            var src = character != null ? character.StoreItems.Find(i => i.Index == req.StoreItemIndex && i.Count > 0 && i.Flag == 0) : null;
            var ack = new HangarShipTransformSingleItemFromMSStoreAck
            {
                HangarShipIndex = req.HangarShipIndex,
                StoreItemIndex = req.StoreItemIndex,
                StoreItemCount = req.StoreItemCount,
                DestStoreItemIndex = -1,
                Result = CheckShipStoreMove(ship, src, req.StoreItemCount),
            };
            if (ack.Result == 0)
            {
                var cargo = character.LoadShipStore(ship, src, req.StoreItemCount);
                ack.DestStoreItemIndex = cargo.Index;
                ack.DestStoreItemInstanceId = cargo.InstanceId;
            }
            m_log(string.Format("{0}: HangarShipTransformSingleItemFromMSStoreReq hangar {1} store item {2} x{3} -> {4}, cargo store item {5}",
                m_name, req.HangarShipIndex, req.StoreItemIndex, req.StoreItemCount, ack.Result, ack.DestStoreItemIndex));
            Send(ack);
        }

        private void OnHangarShipTransformSingleItemToMSStoreReq(HangarShipTransformSingleItemToMSStoreReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ship = character != null ? character.FindShipByIndex(req.HangarShipIndex) : null;
            var src = ship != null && character.ShipStore(ship).Contains(req.StoreItemIndex) ? character.StoreItems[req.StoreItemIndex] : null;
            var ack = new HangarShipTransformSingleItemToMSStoreAck
            {
                HangarShipIndex = req.HangarShipIndex,
                StoreItemIndex = req.StoreItemIndex,
                StoreItemCount = req.StoreItemCount,
                DestStoreItemIndex = -1,
                Result = CheckShipStoreMove(ship, src, req.StoreItemCount),
            };
            if (ack.Result == 0)
            {
                ack.DestStoreItemIndex = character.UnloadShipStore(ship, src, req.StoreItemCount).Index;
            }
            m_log(string.Format("{0}: HangarShipTransformSingleItemToMSStoreReq hangar {1} cargo store item {2} x{3} -> {4}, store item {5}",
                m_name, req.HangarShipIndex, req.StoreItemIndex, req.StoreItemCount, ack.Result, ack.DestStoreItemIndex));
            Send(ack);
        }
    }
}
