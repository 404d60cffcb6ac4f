/*
 * One kill event: its time, the winner and loser, the lost items, the location, lost bind money,
 * the lost ship, and compensation state.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common {
  [Serializable]
  public class KillRecordInfo {
    public DateTime m_time;

    public KillRecordOpponentInfo m_winnerInfo;
    public KillRecordOpponentInfo m_losserInfo;
    public List<LostItemInfo> m_lostItemList;
    public int m_solarSystemId;
    public double m_lostBindMoney;

    public ulong m_lostShipInstanceId;
    public bool m_needSave2DB;
    public ulong m_instanceId;
    
    public CompensationStatus m_compensationStatus;

    public List<ItemCompensationStatus> m_itemCompensationStatus;
    /// <summary>
    /// Both lists start empty, while m_winnerInfo and m_losserInfo stay null until assigned.
    /// </summary>
    public KillRecordInfo() {
      m_lostItemList = new List<LostItemInfo>();
      m_itemCompensationStatus = new List<ItemCompensationStatus>();
    }
  }
}
