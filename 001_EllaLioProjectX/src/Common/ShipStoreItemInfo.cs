/*
 * Ship-store entry wrapping an ItemInfo with a freeze flag and a slot index.
 */
using System;


namespace EllaLio.ProjectX.Common {
  [Serializable]
  public class ShipStoreItemInfo {
    public ItemInfo m_itemInfo;
    public bool m_isFreezing;  //冻结状态
    public int m_storeIndex;//在ShipStore中的index


    public ShipStoreItemInfo()
    {
        m_itemInfo = null;
        m_isFreezing = false;
        m_storeIndex = -1;
    }

    public ShipStoreItemInfo(ShipStoreItemInfo info)
    {

        // Builds a new ItemInfo, so the copy's item can change without touching the source.
        m_itemInfo = new ItemInfo(info.m_itemInfo);
        m_isFreezing = info.m_isFreezing;
        m_storeIndex = info.m_storeIndex;
    }

    /// <summary>
    /// Runs the ItemInfo same-item check and also compares this entry's own freeze flag, alongside
    /// the one inside ItemInfo. m_storeIndex is ignored, and a null argument gives false.
    /// </summary>
    public bool IsContainSameItem(ShipStoreItemInfo info)
    {
        if (info == null)
        {
            return false;
        }
        if (m_itemInfo.IsContainSameItem(info.m_itemInfo) 
            && m_isFreezing == info.m_isFreezing)
        {
            return true;
        }
        return false;
     }
  }
}
