/*
 * Store slot wrapping an ItemInfo with an index, a deleted flag, a version and flag bits.
 */
using System;

namespace EllaLio.ProjectX.Common {

  [Serializable]
  public class StoreItemInfo {
    public ItemInfo m_itemInfo;
    public int m_index;

    public bool m_deleted;

    public uint m_version;
    public uint m_flag;

    /// <summary>
    /// m_flag starts at 0, so StoreItemUpdateInfo treats a new entry as not frozen.
    /// </summary>
    public StoreItemInfo() {
      m_itemInfo = new ItemInfo();
      m_index = -1;
      m_version = 1;
    }
  }
}
