/*
 * Wraps an item lost in a kill, together with a ship-store flag and a bind-money amount.
 */
using System;

namespace EllaLio.ProjectX.Common {
    [Serializable]
    public class LostItemInfo {
        public bool m_isShipStoreItem;
        public double m_lostBindMoney;
        public SimpleItemInfoWithCount m_item;

        public LostItemInfo() {
        }

        public LostItemInfo(SimpleItemInfoWithCount o, bool isShipStoreItem = false, double lostBindMoney = 0.0) {
            // Stores the caller's object itself, not a copy.
            m_item = o;
            m_isShipStoreItem = isShipStoreItem;
            m_lostBindMoney = lostBindMoney;
        }
    }
}
