// Stand-in for the game server: the markets' requests (the auction) on one client connection.
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   AuctionItemTypeListReq -> AuctionItemTypeListAck: each auction row of the shop item type
    ///       with the lowest price and the count on sale (other characters' orders)
    ///   AuctionItemInfoReq -> AuctionItemInfoAck: a row's orders by price, cheapest first
    ///   AuctionItemOnShelveReq -> AuctionItemOnShelveAck: items leave the item store for a new
    ///       order; the client takes the listing fee (LogicBlockAuctionBase.CalcAuctionFee) from
    ///       its bind money, and the server does the same (the client's codes -1753 to -1758)
    ///   PlayerAuctionItemReq -> PlayerAuctionItemAck: the character's own orders
    ///   AuctionItemCallBackReq, AuctionItemUnShelveReq: an own order leaves the auction and what
    ///       is left of it returns to the item store (-1759, -1752)
    ///   AuctionItemBuyReq -> AuctionItemBuyAck: the cheapest orders of other characters, paid in
    ///       trade money; the items enter the buyer's store (StoreItemUpdateNtf), the sellers are
    ///       paid less the trade tax (ConfigableConst AuctionTradeTax, percent) and told
    ///       (PlayerAuctionItemUpdateNtf, PlayerCurrencyInfoNtf) when online (-1761 to -1765)
    ///   TradeListInfoReq -> TradeListInfoAck: the trade NPCs of the galaxy's stations that buy a
    ///       good (ConfigDataTradeSaleNpcShopInfo, legal or not) and the price each pays
    ///       (AccountStore.GetTradePrice, server-wide)
    ///   TradeNpcShopInfoReq -> TradeNpcShopInfoAck: what the station's trade NPC pays for each good
    ///   TradeNpcShopSaleItemsReq -> TradeNpcShopSaleItemsAck: goods of the item store sold to it
    ///       for trade money at the prices of the version the client shows
    ///       (ErrorTradeNpcShopDataVerNotMatch, FailedToTradeNpcShopSale, ItemStore_CountNotEnough)
    ///   BlackMarketBuyItemReq -> BlackMarketBuyItemAck: a black market good
    ///       (ConfigDataBlackMarketShopItemInfo) paid in its currency; bind or trade money, or
    ///       items into the item store (NPCShop_BuyItemArgs, Money_NotEnough; a guild's money
    ///       ErrCodeGuildNotExists: the character is in none)
    /// </summary>
    public partial class ClientSession
    {
        private Dictionary<int, ConfigDataAuctionItemInfo> m_auctionRows;
        private Dictionary<int, ConfigDataBlackMarketShopItemInfo> m_blackMarketRows;

        private Dictionary<int, ConfigDataAuctionItemInfo> AuctionRows
        {
            get
            {
                if (m_auctionRows == null)
                {
                    m_auctionRows = new Dictionary<int, ConfigDataAuctionItemInfo>();
                    foreach (var row in ConfigDataFiles.ReadRows<ConfigDataAuctionItemInfo>(m_settings.FindDataRoot(), "ConfigDataAuctionItemInfo.asset", m_log))
                    {
                        m_auctionRows[row.ID] = row;
                    }
                }
                return m_auctionRows;
            }
        }

        private bool HandleMarkets(object msg, DateTime now)
        {
            switch (msg)
            {
                case AuctionItemTypeListReq req:
                    OnAuctionItemTypeListReq(req);
                    return true;
                case AuctionItemInfoReq req:
                    OnAuctionItemInfoReq(req);
                    return true;
                case AuctionItemOnShelveReq req:
                    OnAuctionItemOnShelveReq(req, now);
                    return true;
                case PlayerAuctionItemReq _:
                    Send(BuildPlayerAuctionItemAck());
                    return true;
                case AuctionItemCallBackReq req:
                    Send(new AuctionItemCallBackAck { AuctionItemInsId = req.AuctionItemInsId, Result = TakeBackAuctionOrder("AuctionItemCallBackReq", req.AuctionItemInsId, ErrorCode.ErrCodeAuctionCallBackInsIdNotFindError) });
                    return true;
                case AuctionItemUnShelveReq req:
                    Send(new AuctionItemUnShelveAck { AuctionItemInsId = req.AuctionItemInsId, Result = TakeBackAuctionOrder("AuctionItemUnShelveReq", req.AuctionItemInsId, ErrorCode.ErrCodeAuctionUnShelveIdNotFindError) });
                    return true;
                case AuctionItemBuyReq req:
                    OnAuctionItemBuyReq(req);
                    return true;
                case TradeListInfoReq req:
                    OnTradeListInfoReq(req, now);
                    return true;
                case TradeNpcShopInfoReq req:
                    OnTradeNpcShopInfoReq(req, now);
                    return true;
                case TradeNpcShopSaleItemsReq req:
                    OnTradeNpcShopSaleItemsReq(req, now);
                    return true;
                case BlackMarketBuyItemReq req:
                    OnBlackMarketBuyItemReq(req);
                    return true;
            }
            return false;
        }

        private string GameUserId
        {
            get { return m_account != null ? m_account.GameUserId : null; }
        }

        /// <summary>
        /// The shop item type an auction row lists under: the one the client's own
        /// ClientStoreItemBaseHelper.GetNpcShopItemTypeFromItemTypeInfo files its item under (a
        /// railgun under Weapon_Railgun, its rounds under Ammo_Railgun, a normal item of no special
        /// kind under Other), as the auction's category toggles ask by.
        /// </summary>
        private NpcShopItemType GetAuctionShopItemType(ConfigDataAuctionItemInfo row)
        {
            ServerConfigDataLoader.CommonLoader(m_settings.FindDataRoot());
            return (NpcShopItemType)EllaLio.ProjectX.Common.Client.ClientStoreItemBaseHelper.GetNpcShopItemTypeFromItemTypeInfo(row.ItemType, row.ItemId);
        }

        private List<AccountStore.AuctionOrder> OthersOrders(int auctionItemId)
        {
            var me = GameUserId;
            return m_store.ListAuctionOrders(order => order.AuctionItemId == auctionItemId && order.SellerUserId != me && order.Count > 0);
        }

        private void OnAuctionItemTypeListReq(AuctionItemTypeListReq req)
        {
            var ack = new AuctionItemTypeListAck();
            foreach (var row in AuctionRows.Values)
            {
                if ((int)GetAuctionShopItemType(row) != req.ItemType)
                {
                    continue;
                }
                var orders = OthersOrders(row.ID);
                var brief = new ProAuctionItemBriefInfo { AuctionItemId = row.ID, LowestPrice = orders.Count > 0 ? orders[0].Price : 0 };
                orders.ForEach(order => brief.TotalCount += order.Count);
                ack.ItemList.Add(brief);
            }
            m_log(string.Format("{0}: AuctionItemTypeListReq type {1} -> {2}, {3}", m_name, req.ItemType, ack.Result,
                string.Join(", ", ack.ItemList.ConvertAll(item => item.AuctionItemId + " x" + item.TotalCount + " from " + item.LowestPrice))));
            Send(ack);
        }

        /// <summary>
        /// The orders of a row as one entry a price, cheapest first, at most
        /// AuctionItemOrderBriefListMaxCount of them; the total on sale.
        /// </summary>
        private int BuildOrderBriefs(int auctionItemId, List<ProAuctionOrderBriefInfo> briefs)
        {
            var max = m_store.GetConstant(ConfigableConstId.ConfigableConstId_AuctionItemOrderBriefListMaxCount);
            var total = 0;
            foreach (var order in OthersOrders(auctionItemId))
            {
                total += order.Count;
                var last = briefs.Count > 0 ? briefs[briefs.Count - 1] : null;
                if (last != null && last.Price == order.Price)
                {
                    last.Count += order.Count;
                }
                else if (max <= 0 || briefs.Count < max)
                {
                    briefs.Add(new ProAuctionOrderBriefInfo { Count = order.Count, Price = order.Price });
                }
            }
            return total;
        }

        private void OnAuctionItemInfoReq(AuctionItemInfoReq req)
        {
            var ack = new AuctionItemInfoAck();
            if (!AuctionRows.ContainsKey(req.AuctionItemId))
            {
                ack.Result = ErrorCode.ErrCodeAuctionQueryByIdNotFindOrderError;
            }
            else
            {
                ack.TotalItemCount = BuildOrderBriefs(req.AuctionItemId, ack.OrderListInfo);
            }
            m_log(string.Format("{0}: AuctionItemInfoReq {1} -> {2}, {3} on sale", m_name, req.AuctionItemId, ack.Result, ack.TotalItemCount));
            Send(ack);
        }

        private void OnAuctionItemOnShelveReq(AuctionItemOnShelveReq req, DateTime now)
        {
            var character = m_store.GetCharacter(m_account);
            var ack = new AuctionItemOnShelveAck { AuctionItemInsId = req.AuctionItemInsId, ItemCount = req.ItemCount, Price = req.Price, Period = req.Period };
            ConfigDataAuctionItemInfo row;
            AuctionRows.TryGetValue(req.AuctionItemId, out row);
            var mine = m_store.ListAuctionOrders(order => order.SellerUserId == GameUserId);
            var replaced = req.AuctionItemInsId != 0 ? mine.Find(order => order.InstanceId == req.AuctionItemInsId) : null;
            var alreadyOnOrder = replaced != null ? replaced.Count : 0;
            var fee = LogicBlockAuctionBase.CalcAuctionFee(req.Price, req.ItemCount, req.Period);
            if (character == null || row == null)
            {
                ack.Result = ErrorCode.ErrCodeAuctionOnShelveIdNotFindError;
            }
            else if (req.AuctionItemInsId != 0 && (replaced == null || replaced.AuctionItemId != req.AuctionItemId))
            {
                ack.Result = ErrorCode.ErrCodeAuctionOnShelveInsIdNotFindError;
            }
            else if (req.Price < m_store.GetConstant(ConfigableConstId.ConfigableConstId_AuctionPriceLimitMin)
                || req.Price > m_store.GetConstant(ConfigableConstId.ConfigableConstId_AuctionPriceLimitMax) || req.ItemCount <= 0 || req.Period <= 0)
            {
                ack.Result = ErrorCode.ErrCodeAuctionOnShelvePriceError;
            }
            else if (replaced == null && mine.Count >= m_store.GetConstant(ConfigableConstId.ConfigableConstId_PlayerAuctionItemOrderCountMax))
            {
                ack.Result = ErrorCode.ErrCodeAuctionOnShelveCountMaxError;
            }
            else if (req.ItemCount > alreadyOnOrder && character.GetItemCount(row.ItemType, row.ItemId) < req.ItemCount - alreadyOnOrder)
            {
                ack.Result = ErrorCode.ErrCodeAuctionOnShelveStoreItemNotEnoughError;
            }
            else if (character.GetCurrency(CurrencyType.CurrencyType_BindMoney) < (ulong)fee)
            {
                ack.Result = ErrorCode.ErrCodeAuctionOnShelveBindMoneyNotEnoughError;
            }
            var items = new List<ProStoreItemUpdateInfo>();
            if (ack.Result == 0)
            {
                if (replaced != null)
                {
                    m_store.RemoveAuctionOrder(replaced);
                }
                items = character.ChangeItemCount(row.ItemType, row.ItemId, alreadyOnOrder - req.ItemCount);
                character.ChangeCurrency(CurrencyType.CurrencyType_BindMoney, -fee);
                var order = m_store.AddAuctionOrder(GameUserId, row.ID, req.ItemCount, req.Price, req.Period, now);
                ack.NewAuctionItem = order.ToProto(row.MarketPrice);
            }
            m_log(string.Format("{0}: AuctionItemOnShelveReq {1} x{2} at {3} for {4} h -> {5}, order {6}, fee {7}, bind money {8}", m_name,
                req.AuctionItemId, req.ItemCount, req.Price, req.Period, ack.Result, ack.NewAuctionItem != null ? ack.NewAuctionItem.AuctionItemInsId : 0,
                ack.Result == 0 ? fee : 0, character != null ? character.BindMoney : 0));
            // The store's update first: the put-up screen refreshes its item list on the ack.
            SendItemUpdates(items);
            Send(ack);
        }

        private PlayerAuctionItemAck BuildPlayerAuctionItemAck()
        {
            var ack = new PlayerAuctionItemAck();
            foreach (var order in m_store.ListAuctionOrders(o => o.SellerUserId == GameUserId))
            {
                ConfigDataAuctionItemInfo row;
                ack.AuctionItemList.Add(order.ToProto(AuctionRows.TryGetValue(order.AuctionItemId, out row) ? row.MarketPrice : 0));
            }
            m_log(string.Format("{0}: PlayerAuctionItemReq -> {1}, {2} orders", m_name, ack.Result, ack.AuctionItemList.Count));
            return ack;
        }

        /// <summary>
        /// An own order leaves the auction; what is left of it returns to the item store.
        /// </summary>
        private int TakeBackAuctionOrder(string request, ulong instanceId, int notFound)
        {
            var character = m_store.GetCharacter(m_account);
            var order = m_store.ListAuctionOrders(o => o.SellerUserId == GameUserId && o.InstanceId == instanceId).Find(o => true);
            ConfigDataAuctionItemInfo row = null;
            var result = character == null || order == null || !AuctionRows.TryGetValue(order.AuctionItemId, out row) ? notFound : 0;
            if (result == 0)
            {
                m_store.RemoveAuctionOrder(order);
                SendItemUpdates(character.ChangeItemCount(row.ItemType, row.ItemId, order.Count));
            }
            m_log(string.Format("{0}: {1} order {2} -> {3}", m_name, request, instanceId, result));
            return result;
        }

        private void OnAuctionItemBuyReq(AuctionItemBuyReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ack = new AuctionItemBuyAck();
            ConfigDataAuctionItemInfo row;
            AuctionRows.TryGetValue(req.AuctionItemId, out row);
            var orders = OthersOrders(req.AuctionItemId);
            long cost = 0;
            var left = req.ItemCount;
            foreach (var order in orders)
            {
                var count = Math.Min(left, order.Count);
                cost += count * order.Price;
                left -= count;
            }
            if (character == null || row == null)
            {
                ack.Result = ErrorCode.ErrCodeAuctionBuyIdNotFindError;
            }
            else if (orders.Count == 0)
            {
                ack.Result = ErrorCode.ErrCodeAuctionBuyIdNotFindOrderError;
            }
            else if (req.ItemCount <= 0 || left > 0)
            {
                ack.Result = ErrorCode.ErrCodeAuctionBuyItemCountNotEnoughError;
            }
            else if (cost != req.Cost)
            {
                ack.Result = ErrorCode.ErrCodeAuctionBuyTradeMoneyForecastError;
            }
            else if (character.GetCurrency(CurrencyType.CurrencyType_TradeMoney) < (ulong)cost)
            {
                ack.Result = ErrorCode.ErrCodeAuctionBuyTradeMoneyNotEnoughError;
            }
            var items = new List<ProStoreItemUpdateInfo>();
            if (ack.Result == 0)
            {
                var taxPercent = m_store.GetConstant(ConfigableConstId.ConfigableConstId_AuctionTradeTax);
                left = req.ItemCount;
                foreach (var order in orders)
                {
                    var count = Math.Min(left, order.Count);
                    if (count == 0)
                    {
                        break;
                    }
                    left -= count;
                    order.Count -= count;
                    if (order.Count == 0)
                    {
                        m_store.RemoveAuctionOrder(order);
                    }
                    PayAuctionSeller(order, count * order.Price * (100 - taxPercent) / 100);
                }
                SendCurrencyUpdate(character, CurrencyType.CurrencyType_TradeMoney, -cost);
                items = character.ChangeItemCount(row.ItemType, row.ItemId, req.ItemCount);
            }
            else if (row != null)
            {
                ack.TotalItemCount = BuildOrderBriefs(req.AuctionItemId, ack.OrderListInfo);
            }
            m_log(string.Format("{0}: AuctionItemBuyReq {1} x{2} for {3} -> {4}, trade money {5}", m_name,
                req.AuctionItemId, req.ItemCount, req.Cost, ack.Result, character != null ? character.TradeMoney : 0));
            Send(ack);
            SendItemUpdates(items);
        }

        /// <summary>
        /// The seller's income, and what is left of the order, told to the seller when online.
        /// </summary>
        private void PayAuctionSeller(AccountStore.AuctionOrder order, long income)
        {
            var seller = m_store.FindCharacter(order.SellerUserId);
            var session = m_store.FindOnlineSession(order.SellerUserId) as ClientSession;
            if (seller == null)
            {
                return;
            }
            if (session != null)
            {
                // The income first: the seller's auction screen redraws, its money too, on the order's update.
                session.SendCurrencyUpdate(seller, CurrencyType.CurrencyType_TradeMoney, income);
                session.Send(new PlayerAuctionItemUpdateNtf { AuctionItemInsId = order.InstanceId, State = (int)order.State, CurrCount = order.Count });
            }
            else
            {
                seller.ChangeCurrency(CurrencyType.CurrencyType_TradeMoney, income);
            }
            m_log(string.Format("{0}: auction order {1} sold to {2}, {3} left, seller {4} paid {5}", m_name, order.InstanceId, GameUserId,
                order.Count, order.SellerUserId, income));
        }

        private void SendCurrencyUpdate(PlayerCharacter character, CurrencyType type, long change)
        {
            var amount = character.ChangeCurrency(type, change);
            Send(new PlayerCurrencyInfoNtf { UpdateInfo = new ProCurrencyUpdateInfo { CurrencyType = (int)type, CurrencyNum = amount, ChangeValue = change } });
        }

        private void OnBlackMarketBuyItemReq(BlackMarketBuyItemReq req)
        {
            if (m_blackMarketRows == null)
            {
                m_blackMarketRows = new Dictionary<int, ConfigDataBlackMarketShopItemInfo>();
                foreach (var r in ConfigDataFiles.ReadRows<ConfigDataBlackMarketShopItemInfo>(m_settings.FindDataRoot(), "ConfigDataBlackMarketShopItemInfo.asset", m_log))
                {
                    m_blackMarketRows[r.ID] = r;
                }
            }
            var character = m_store.GetCharacter(m_account);
            var ack = new BlackMarketBuyItemAck();
            ConfigDataBlackMarketShopItemInfo row;
            m_blackMarketRows.TryGetValue(req.ShopItemId, out row);
            var payCurrency = row == null ? CurrencyType.CurrencyType_Max
                : row.PayType == BlackMarketShopPayType.BlackMarketShopPayType_PlayerTradeMoney ? CurrencyType.CurrencyType_TradeMoney
                : row.PayType == BlackMarketShopPayType.BlackMarketShopPayType_PlayerRealMoney ? CurrencyType.CurrencyType_RealMoney : CurrencyType.CurrencyType_Max;
            var cost = row != null ? (long)row.Price * req.ShopItemCount : 0;
            if (character == null || row == null || req.ShopItemCount <= 0 || (row.ItemType != BlackMarketShopItemType.BlackMarketShopItemType_NormalItem
                && row.ItemType != BlackMarketShopItemType.BlackMarketShopItemType_PlayerBindMoney && row.ItemType != BlackMarketShopItemType.BlackMarketShopItemType_PlayerTradeMoney))
            {
                ack.Result = (int)ErrorCodes.NPCShop_BuyItemArgs;
            }
            else if (row.PayType == BlackMarketShopPayType.BlackMarketShopPayType_GuildTradeMoney)
            {
                ack.Result = ErrorCode.ErrCodeGuildNotExists;
            }
            else if (character.GetCurrency(payCurrency) < (ulong)cost)
            {
                ack.Result = (int)ErrorCodes.Money_NotEnough;
            }
            if (ack.Result == 0)
            {
                var amount = character.ChangeCurrency(payCurrency, -cost);
                ack.CurrencyUpdateInfo.Add(new ProCurrencyUpdateInfo { CurrencyType = (int)payCurrency, CurrencyNum = amount, ChangeValue = -cost });
                var count = (long)row.DefaultOrderCount * req.ShopItemCount;
                if (row.ItemType == BlackMarketShopItemType.BlackMarketShopItemType_NormalItem)
                {
                    ack.StoreItemUpdateInfo.AddRange(character.ChangeItemCount(StoreItemType.StoreItemType_Normal, row.NormalItemID, (int)count));
                }
                else
                {
                    var gain = row.ItemType == BlackMarketShopItemType.BlackMarketShopItemType_PlayerBindMoney ? CurrencyType.CurrencyType_BindMoney : CurrencyType.CurrencyType_TradeMoney;
                    ack.CurrencyUpdateInfo.Add(new ProCurrencyUpdateInfo { CurrencyType = (int)gain, CurrencyNum = character.ChangeCurrency(gain, count), ChangeValue = count });
                }
            }
            m_log(string.Format("{0}: BlackMarketBuyItemReq {1} x{2} -> {3}, bind money {4}, trade money {5}", m_name, req.ShopItemId, req.ShopItemCount,
                ack.Result, character != null ? character.BindMoney : 0, character != null ? character.TradeMoney : 0));
            Send(ack);
        }
    
        private List<ProNpcDNId> m_tradeSaleNpcs;
        private Dictionary<int, ConfigDataTradeSaleNpcShopInfo> m_tradeSaleRows;
        private List<ConfigDataTradeItemInfo> m_tradeItemRows;

        /// <summary>
        /// The trade NPCs that buy goods, where the galaxy's stations list them.
        /// </summary>
        private List<ProNpcDNId> TradeSaleNpcs
        {
            get
            {
                if (m_tradeSaleNpcs == null)
                {
                    var root = m_settings.FindDataRoot();
                    m_tradeSaleRows = new Dictionary<int, ConfigDataTradeSaleNpcShopInfo>();
                    foreach (var row in ConfigDataFiles.ReadRows<ConfigDataTradeSaleNpcShopInfo>(root, "ConfigDataTradeSaleNpcShopInfo.asset", m_log))
                    {
                        m_tradeSaleRows[row.ID] = row;
                    }
                    m_tradeItemRows = ConfigDataFiles.ReadRows<ConfigDataTradeItemInfo>(root, "ConfigDataTradeItemInfo.asset", m_log);
                    m_tradeSaleNpcs = new List<ProNpcDNId>();
                    var folder = System.IO.Path.Combine(root ?? "", GalaxyStartLocations.ConfigDataFolder);
                    foreach (var file in System.IO.Directory.Exists(folder) ? System.IO.Directory.GetFiles(folder, "GDBSolarSystemInfoList_*.asset") : new string[0])
                    {
                        foreach (var system in ConfigDataFiles.ReadFile<GDBSolarSystemInfo>(file, "galaxy", m_log))
                        {
                            foreach (var station in system.SpaceStations)
                            {
                                foreach (var npc in station.NpcList.FindAll(n => n.IsGlobalNpc && m_tradeSaleRows.ContainsKey(n.ID)))
                                {
                                    m_tradeSaleNpcs.Add(new ProNpcDNId { NpcId = npc.ID, SolarSystemId = system.Id, SpaceStationId = station.Id });
                                }
                            }
                        }
                    }
                }
                return m_tradeSaleNpcs;
            }
        }

        /// <summary>
        /// The goods a trade NPC buys: the trade goods of its kind (legal or not).
        /// </summary>
        private List<ConfigDataNormalItemInfo> GoodsBoughtBy(int npcId)
        {
            var goods = new List<ConfigDataNormalItemInfo>();
            ConfigDataTradeSaleNpcShopInfo sale;
            if (TradeSaleNpcs != null && m_tradeSaleRows.TryGetValue(npcId, out sale))
            {
                foreach (var tradeItem in m_tradeItemRows)
                {
                    var item = StationRows.GetNormalItem(tradeItem.ID);
                    if (item != null && (item.NormalItemType == NormalItemType.NormalItemType_TradeIllegalGood) != sale.IsLegal)
                    {
                        goods.Add(item);
                    }
                }
            }
            return goods;
        }

        /// <summary>
        /// Trade goods are bound when picked (their rows' IsBindOnPick), and the client sells them
        /// from that stack.
        /// </summary>
        private static long TradeGoodsHeld(PlayerCharacter character, int itemId)
        {
            var item = character.StoreItems.Find(i => i.ItemType == (int)StoreItemType.StoreItemType_Normal && i.ConfigId == itemId && i.IsBind && i.Count > 0 && i.Flag == 0);
            return item != null ? item.Count : 0;
        }

        /// <summary>
        /// Away from the mother ship the client sells from the current ship's cargo: its bound
        /// stack of the good there, or null.
        /// </summary>
        private static PlayerCharacter.StoreItem TradeGoodsInCargo(PlayerCharacter character, int itemId)
        {
            var ship = character.FindShip(character.CurrShipInstanceId);
            var cargo = ship != null ? character.ShipStore(ship) : new List<int>();
            return character.StoreItems.Find(i => cargo.Contains(i.Index) && i.ItemType == (int)StoreItemType.StoreItemType_Normal && i.ConfigId == itemId && i.IsBind && i.Count > 0);
        }

        private void OnTradeListInfoReq(TradeListInfoReq req, DateTime now)
        {
            var ack = new TradeListInfoAck { IsLegal = req.IsLegal, TradeItemId = req.TradeItemId, DataVersion = m_store.TradePriceVersion, NextRefreshTime = now.AddMinutes(10).Ticks };
            foreach (var npc in TradeSaleNpcs)
            {
                var item = GoodsBoughtBy(npc.NpcId).Find(good => req.IsLegal ? good.ID == req.TradeItemId : true);
                if (item != null)
                {
                    var price = m_store.GetTradePrice(npc.NpcId, item.ID, item.SalePrice);
                    ack.TradeListItemInfos.Add(new ProTradeListItemInfo { TradeItemId = item.ID, TradeNpcDNId = npc, CurrPrice = price, OldPrice = price });
                }
            }
            m_log(string.Format("{0}: TradeListInfoReq item {1} legal {2} -> {3}, {4}", m_name, req.TradeItemId, req.IsLegal, ack.Result,
                string.Join(", ", ack.TradeListItemInfos.ConvertAll(info => "npc " + info.TradeNpcDNId.NpcId + " at station " + info.TradeNpcDNId.SpaceStationId + " pays " + info.CurrPrice))));
            Send(ack);
        }

        private void OnTradeNpcShopInfoReq(TradeNpcShopInfoReq req, DateTime now)
        {
            var ack = new TradeNpcShopInfoAck { DataVersion = m_store.TradePriceVersion, NextRefreshTime = now.AddMinutes(10).Ticks };
            var npcId = req.TradeNpcDNId != null ? req.TradeNpcDNId.NpcId : 0;
            foreach (var item in GoodsBoughtBy(npcId))
            {
                ack.TradeNpcShopItemInfos.Add(new ProTradeNpcShopItemInfo { TradeItemId = item.ID, Price = m_store.GetTradePrice(npcId, item.ID, item.SalePrice) });
            }
            m_log(string.Format("{0}: TradeNpcShopInfoReq npc {1} -> {2}, {3}", m_name, npcId, ack.Result,
                string.Join(", ", ack.TradeNpcShopItemInfos.ConvertAll(info => info.TradeItemId + " at " + info.Price))));
            Send(ack);
        }

        private void OnTradeNpcShopSaleItemsReq(TradeNpcShopSaleItemsReq req, DateTime now)
        {
            var character = m_store.GetCharacter(m_account);
            var ack = new TradeNpcShopSaleItemsAck();
            var npcId = req.TradeNpcDNId != null ? req.TradeNpcDNId.NpcId : 0;
            var goods = GoodsBoughtBy(npcId);
            var sales = new List<ProIdValueInfo>(req.StoreTradeItemInfos);
            sales.AddRange(req.ShipStoreTradeItemInfos);
            foreach (var sale in sales)
            {
                var cargo = req.ShipStoreTradeItemInfos.Contains(sale) && character != null ? TradeGoodsInCargo(character, sale.Id) : null;
                ack.Result = req.DataVersion != m_store.TradePriceVersion ? (int)ErrorCodes.ErrorTradeNpcShopDataVerNotMatch
                    : character == null || !goods.Exists(good => good.ID == sale.Id) ? (int)ErrorCodes.FailedToTradeNpcShopSale
                    : sale.Value <= 0 || sale.Value > (req.ShipStoreTradeItemInfos.Contains(sale) ? (cargo != null ? cargo.Count : 0) : TradeGoodsHeld(character, sale.Id)) ? (int)ErrorCodes.ItemStore_CountNotEnough : 0;
                if (ack.Result != 0)
                {
                    break;
                }
            }
            long paid = 0;
            if (ack.Result == 0)
            {
                foreach (var sale in sales)
                {
                    var cargo = req.ShipStoreTradeItemInfos.Contains(sale) ? TradeGoodsInCargo(character, sale.Id) : null;
                    if (cargo != null)
                    {
                        cargo.Count -= sale.Value;
                        cargo.Version++;
                        if (cargo.Count <= 0)
                        {
                            cargo.Flag = 0;
                            character.ShipStore(character.FindShip(character.CurrShipInstanceId)).Remove(cargo.Index);
                        }
                        ack.ShipStoreItemUpdateInfos.Add(new ProShipStoreItemUpdateInfo { BindItemChangeValue = -(int)sale.Value, ShipBindItem = new ProShipStoreItemInfo { StoreIndex = cargo.Index,
                            ItemInfo = new ProItemInfo { ItemType = cargo.ItemType, ConfigId = cargo.ConfigId, Count = (int)Math.Max(cargo.Count, 0), IsBind = true } } });
                    }
                    else
                    {
                        var item = character.ChangeStoreItem((int)StoreItemType.StoreItemType_Normal, sale.Id, true, -sale.Value);
                        ack.StoreItemUpdateInfos.Add(new ProStoreItemUpdateInfo { Item = item.ToProto(), ChangeValue = -(int)sale.Value });
                    }
                    paid += m_store.SellToTradeNpc(npcId, sale.Id, goods.Find(good => good.ID == sale.Id).SalePrice, sale.Value);
                }
                ack.CurrencyUpdateInfo.Add(new ProCurrencyUpdateInfo { CurrencyType = (int)CurrencyType.CurrencyType_TradeSellItem,
                    CurrencyNum = character.ChangeCurrency(CurrencyType.CurrencyType_TradeSellItem, paid), ChangeValue = paid });
                OnActivityPlayed(character, ActivityType.ActivityType_PlayerTrade);
            }
            ack.DataVersion = m_store.TradePriceVersion;
            ack.NextRefreshTime = now.AddMinutes(10).Ticks;
            foreach (var item in goods)
            {
                ack.TradeNpcShopItemInfos.Add(new ProTradeNpcShopItemInfo { TradeItemId = item.ID, Price = m_store.GetTradePrice(npcId, item.ID, item.SalePrice) });
            }
            m_log(string.Format("{0}: TradeNpcShopSaleItemsReq npc {1} {2} -> {3}, paid {4}, trade money {5}", m_name, npcId,
                string.Join(", ", sales.ConvertAll(sale => sale.Id + " x" + sale.Value)), ack.Result, paid, character != null ? character.TradeMoney : 0));
            Send(ack);
        }
    }
}
