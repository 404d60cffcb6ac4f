/*
 * One numbered chip scheme with an unlock flag and its slot list.
 */
using System;
using System.Collections.Generic;


namespace EllaLio.ProjectX.Common {
  
  [Serializable]
  public class CharChipSchemeInfo {
    
    public int m_index;
    public bool m_unLock;
    public List<CharChipSlotInfo> m_slotList;
    public CharChipSchemeInfo() {
      // Capacity 8 only presizes the list; it starts empty.
      m_slotList = new List<CharChipSlotInfo>(8);
    }


  }
}
