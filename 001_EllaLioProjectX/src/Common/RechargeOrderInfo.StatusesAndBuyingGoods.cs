/*
 * Status values for recharge order records and for orders, plus a struct holding a goods kind, a
 * goods id and an expiry time.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    public enum RechargeOrderInfoStatus : int
    {
        Ongoing = 0,
        Unacknowledged,
    }
    
    
    /// <summary>
    /// Undelivered is 0, the enum default, so an order status that is never assigned reads as
    /// Undelivered.
    /// </summary>
    public enum RechargeOrderStatus : int
    {
        Undelivered,
        Error,
        Delivered,
    }
    
    
    public struct RechargeStoreBuyingGoodsInfo
    {
        public RechargeGoodsType m_type;
        public int m_goodsId;
        public DateTime m_expiredTime;
    }
}
