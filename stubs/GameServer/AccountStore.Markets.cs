// Stand-in for the game server: the server-wide auction, whose orders every character's auction screen sees.
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class AccountStore
    {
        /// <summary>
        /// An order on the auction: count items of an auction row (ConfigDataAuctionItemInfo) at a
        /// unit price, put up by a seller for a period of hours.
        /// </summary>
        public class AuctionOrder
        {
            public ulong InstanceId;
            public int AuctionItemId;
            public string SellerUserId;
            public int Count;
            public long Price;
            public int Period;
            public DateTime ExpireTime;
            public AuctionItemState State;

            public ProAuctionItemDetailInfo ToProto(long marketPrice)
            {
                return new ProAuctionItemDetailInfo
                {
                    AuctionItemInsId = InstanceId,
                    AuctionItemId = AuctionItemId,
                    AuctionItemState = (int)State,
                    AuctionItemCurrCount = Count,
                    Price = Price,
                    MarketPrice = marketPrice,
                    ExpireTime = ExpireTime.Ticks,
                };
            }
        }

        private readonly List<AuctionOrder> m_auctionOrders = new List<AuctionOrder>();
        private ulong m_lastAuctionOrderId;

        public int GetConstant(ConfigableConstId id)
        {
            return m_constants.Get(id);
        }

        /// <summary>
        /// The orders that match, cheapest first (the older first at one price).
        /// </summary>
        public List<AuctionOrder> ListAuctionOrders(Func<AuctionOrder, bool> match)
        {
            lock (m_lock)
            {
                var list = m_auctionOrders.FindAll(order => match(order));
                list.Sort((a, b) => a.Price != b.Price ? a.Price.CompareTo(b.Price) : a.InstanceId.CompareTo(b.InstanceId));
                return list;
            }
        }

        public AuctionOrder AddAuctionOrder(string sellerUserId, int auctionItemId, int count, long price, int period, DateTime now)
        {
            lock (m_lock)
            {
                var order = new AuctionOrder
                {
                    InstanceId = ++m_lastAuctionOrderId,
                    AuctionItemId = auctionItemId,
                    SellerUserId = sellerUserId,
                    Count = count,
                    Price = price,
                    Period = period,
                    ExpireTime = now.AddHours(period),
                    State = AuctionItemState.OnShelve,
                };
                m_auctionOrders.Add(order);
                return order;
            }
        }

        private readonly Dictionary<long, long> m_tradePrices = new Dictionary<long, long>();
        private uint m_tradePriceVersion = 1;

        /// <summary>
        /// What a trade NPC pays for one of a good: the good's sale price until the NPC has bought
        /// some; each one it buys lowers its price by one, down to half the sale price.
        /// </summary>
        public long GetTradePrice(int npcId, int itemId, long salePrice)
        {
            lock (m_lock)
            {
                long price;
                return m_tradePrices.TryGetValue(((long)npcId << 32) | (uint)itemId, out price) ? price : salePrice;
            }
        }

        public uint TradePriceVersion
        {
            get { lock (m_lock) { return m_tradePriceVersion; } }
        }

        /// <summary>
        /// The NPC buys count of the good at its price; what it paid.
        /// </summary>
        public long SellToTradeNpc(int npcId, int itemId, long salePrice, long count)
        {
            lock (m_lock)
            {
                var price = GetTradePrice(npcId, itemId, salePrice);
                m_tradePrices[((long)npcId << 32) | (uint)itemId] = Math.Max(salePrice / 2, price - count);
                m_tradePriceVersion++;
                return price * count;
            }
        }

        public void RemoveAuctionOrder(AuctionOrder order)
        {
            lock (m_lock)
            {
                m_auctionOrders.Remove(order);
            }
        }
    }
}
