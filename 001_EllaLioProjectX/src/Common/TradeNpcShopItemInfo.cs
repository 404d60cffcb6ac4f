/*
 * Serializable NPC shop entry giving a trade item id and its price as a long.
 */
using System;
using IL;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class TradeNpcShopItemInfo
    {
        public int m_tradeItemId;
        public long m_price;
        private static DelegateBridge _c__Hotfix_ctor;

        public TradeNpcShopItemInfo()
        {
            DelegateBridge _c__Hotfix_ctor = TradeNpcShopItemInfo._c__Hotfix_ctor;
            if (_c__Hotfix_ctor == null)
                return;
            _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
        }
    }
}
