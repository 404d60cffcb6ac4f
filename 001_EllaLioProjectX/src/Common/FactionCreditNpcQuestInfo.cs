/*
 * Plain record of a quest id, its solar system and its next refresh time.
 */
using System;
namespace EllaLio.ProjectX.Common {
  [Serializable]
  public class FactionCreditNpcQuestInfo {
    public int m_questId;
    public int m_solarSystemId;
    public DateTime m_nextRefreshTime;

  }

}
