/*
 * Describes a change to one ship-store entry, placed into a plain, frozen or bound slot with its
 * change value. GuildStoreItemUpdateInfo is the single-slot guild counterpart. IsEmptyInfo reports
 * whether no slot holds an entry.
 */
using System;

namespace EllaLio.ProjectX.Common {

  [Serializable]
  public struct ShipStoreItemUpdateInfo {
    public ShipStoreItemInfo m_shipItem;
    public int m_changeValue;

    // 冻结
    public ShipStoreItemInfo m_shipFreezingItem;
    public int m_freezingItemChangeValue;


    // 绑定
    public ShipStoreItemInfo m_shipBindItem;
    public int m_bindItemChangeValue;

    /// <summary>
    /// Freezing wins over binding, so an entry that is both frozen and bound goes to the freezing
    /// slot. The test reads the entry's own m_isFreezing, not the one inside m_itemInfo. Each
    /// branch clears the other two slots, so exactly one slot is filled.
    /// </summary>
    public ShipStoreItemUpdateInfo(ShipStoreItemInfo itemInfo, int changeValue)
    {

        if (itemInfo.m_isFreezing==true)
        {
            m_shipFreezingItem = itemInfo;
            m_freezingItemChangeValue = changeValue;

            m_shipItem = null;
            m_changeValue = 0;
            m_shipBindItem = null;
            m_bindItemChangeValue = 0;

        }
        else if (itemInfo.m_itemInfo.m_isBind)
        {
            m_shipBindItem = itemInfo;
            m_bindItemChangeValue = changeValue;

            m_shipItem = null;
            m_changeValue = 0;

            m_shipFreezingItem = null;
            m_freezingItemChangeValue = 0;
        }
        else
        {
            m_shipBindItem = null;
            m_bindItemChangeValue = 0;
            m_shipFreezingItem = null;
            m_freezingItemChangeValue = 0;
            m_shipItem = itemInfo;
            m_changeValue = changeValue;
        }
    }

    /// <summary>
    /// The constructor always fills one slot, so this is true for an unset value such as
    /// default(ShipStoreItemUpdateInfo).
    /// </summary>
    public bool IsEmptyInfo() {
      return m_shipBindItem == null && m_shipItem == null && m_shipFreezingItem == null;
    }
    }

    [Serializable]
    public struct GuildStoreItemUpdateInfo
    {
        public GuildStoreItemInfo m_item;
        public int m_changeValue;

        public GuildStoreItemUpdateInfo(GuildStoreItemInfo itemInfo, int changeValue)
        {

            m_item = itemInfo;
            m_changeValue = changeValue;
        }

        /// <summary>
        /// True when m_item is null, including when the constructor was given null.
        /// </summary>
        public bool IsEmptyInfo()
        {
            return m_item == null;
        }
    }
}
