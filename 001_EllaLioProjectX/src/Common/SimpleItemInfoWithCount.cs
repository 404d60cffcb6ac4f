/*
 * Compact item description with store type, config id, count, and bind and freeze flags, accepted
 * by the ItemInfo and LostItemInfo constructors.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common {
  [Serializable]
  public class SimpleItemInfoWithCount {

    public ConfigData.StoreItemType m_itemType;
    public int m_id; // 配置表Id
    public int m_count;
    public bool m_isBind;
    public bool m_isFreezing;
        
    public SimpleItemInfoWithCount() {
    }

    /// <summary>
    /// Bind and freeze default to false when omitted.
    /// </summary>
    public SimpleItemInfoWithCount(int configId, EllaLio.ConfigData.StoreItemType type, int count, bool isBind = false, bool isFreezing = false) {
      m_id = configId;
      m_itemType = type;
      m_count = count;
      m_isBind = isBind;
      m_isFreezing = isFreezing;
    }


  }
}
