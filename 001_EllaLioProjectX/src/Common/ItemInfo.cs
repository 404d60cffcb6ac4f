/*
 * Describes one stored item by config id, store type, instance id, bind and freeze flags, and
 * count, with copy constructors and a same-item check.
 */
using System;

namespace EllaLio.ProjectX.Common {

  [Serializable]
  public class ItemInfo {
    public int m_configId;
    public EllaLio.ConfigData.StoreItemType m_type;
    public ulong m_instanceId;
    public bool m_isBind;
    public bool m_isFreezing;
    public int m_count;

    public ItemInfo() {
      m_configId = 0;
      m_type = ConfigData.StoreItemType.StoreItemType_Max;
      m_count = 0;
    }

    /// <summary>
    /// Copies all six fields, giving an independent instance.
    /// </summary>
    public ItemInfo(ItemInfo from) {
      m_configId = from.m_configId;
      m_type = from.m_type;
      m_instanceId = from.m_instanceId;
      m_isBind = from.m_isBind;
      m_count = from.m_count;
      m_isFreezing = from.m_isFreezing;
    }

    /// <summary>
    /// m_instanceId has no source field here and stays 0.
    /// </summary>
    public ItemInfo(SimpleItemInfoWithCount from) {
      m_configId = from.m_id;
      m_type = from.m_itemType;
      m_isBind = from.m_isBind;
      m_count = from.m_count;
      m_isFreezing = from.m_isFreezing;
    }

    /// <summary>
    /// Matches on config id, type, bind flag and freeze flag only. Count and instance id are
    /// ignored, so stacks of 3 and 5 of the same item match. A null argument gives false.
    /// </summary>
    public bool IsContainSameItem(ItemInfo info)
    {
        if (info == null)
        {
            return false;
        }
        if (m_configId == info.m_configId 
            && m_type == info.m_type 
            &&m_isBind== info.m_isBind
            && m_isFreezing == info.m_isFreezing)
        {
            return true;
        }
        return false;
      }
  }

}
