/*
 * Serializable NPC shop sale entry giving a trade item id with a count and a price, both held as
 * long.
 */
using System;
using IL;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class TradeNpcShopSaleItemInfo
    {
        public int m_tradeItemId;
        public long m_count;
        public long m_price;
        private static DelegateBridge _c__Hotfix_ctor;

        public TradeNpcShopSaleItemInfo()
        {
            DelegateBridge _c__Hotfix_ctor = TradeNpcShopSaleItemInfo._c__Hotfix_ctor;
            if (_c__Hotfix_ctor == null)
                return;
            _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
        }
    }
}
