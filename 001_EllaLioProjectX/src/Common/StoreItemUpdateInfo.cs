/*
 * StoreItemUpdateInfo places a changed store entry into a plain, frozen or bound slot with its
 * change value. CurrencyUpdateInfo carries a currency type, a count and a change. Each type offers
 * IsEmptyInfo.
 */
using System;

namespace EllaLio.ProjectX.Common {
  
  [Serializable]
  public struct StoreItemUpdateInfo {
    public StoreItemInfo m_item;
    public int m_changeValue;

    // 冻结
    public StoreItemInfo m_freezingItem;
    public int m_freezingItemChangeValue;

    // 绑定
    public StoreItemInfo m_bindItem;
    public int m_bindItemChangeValue;

    public StoreItemUpdateInfo(StoreItemInfo itemInfo, int changeValue) {

      // Freezing is read from the StoreItemFlag_FreezingItem bit in m_flag and wins over binding.
      // Each branch clears the other two slots, so exactly one slot is filled.
      if ((itemInfo.m_flag & (uint)ConfigData.StoreItemFlag.StoreItemFlag_FreezingItem) != 0) {
        m_freezingItem = itemInfo;
        m_freezingItemChangeValue = changeValue;
        m_item = null;
        m_changeValue = 0;
        m_bindItem = null;
        m_bindItemChangeValue = 0;
      } else if (itemInfo.m_itemInfo.m_isBind) {
        m_bindItem = itemInfo;
        m_bindItemChangeValue = changeValue;
        m_item = null;
        m_changeValue = 0;
        m_freezingItem = null;
        m_freezingItemChangeValue = 0;
      } else {
        m_bindItem = null;
        m_bindItemChangeValue = 0;
        m_item = itemInfo;
        m_changeValue = changeValue;
        m_freezingItem = null;
        m_freezingItemChangeValue = 0;
      }
    }

    public bool IsEmptyInfo() {
      return m_item == null && m_bindItem == null && m_freezingItem == null;
    }
  }


  [Serializable]
  public struct CurrencyUpdateInfo {

    public ConfigData.CurrencyType m_type;
    public ulong m_count;
    /// <summary>
    /// Signed, unlike the unsigned m_count.
    /// </summary>
    public Int64 m_changeValue;

    /// <summary>
    /// Empty means only that the type is CurrencyType_Invalid, whatever the count fields hold.
    /// </summary>
    public bool IsEmptyInfo() {
      return m_type == ConfigData.CurrencyType.CurrencyType_Invalid;
    }

  }
}
