using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// An item the player has put up for auction: which auction item, how many are left, its price
    /// and the market price, its state and when the listing expires.
    /// </summary>
    [Serializable]
    public class AuctionItemDetailInfo
    {
        public ulong m_auctionItemInsId;
        public int m_auctionItemId;
        public AuctionItemState m_auctionItemState;
        public int m_auctionItemCurrCount;
        public long m_price;
        public long m_marketPrice;
        public DateTime m_expireTime;
    }
}
