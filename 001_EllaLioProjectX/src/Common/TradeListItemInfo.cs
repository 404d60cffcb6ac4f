/*
 * Serializable trade list entry pairing a trade item and an NPC id with its current and previous
 * price, both held as long.
 */
using System;
using IL;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class TradeListItemInfo
    {
        public int m_tradeItemId;
        public NpcDNId m_tradeNpcDNId;
        public long m_currPrice;
        public long m_oldPrice;
        private static DelegateBridge _c__Hotfix_ctor;

        public TradeListItemInfo()
        {
            DelegateBridge _c__Hotfix_ctor = TradeListItemInfo._c__Hotfix_ctor;
            if (_c__Hotfix_ctor == null)
                return;
            _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
        }
    }
}
