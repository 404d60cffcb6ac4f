/*
 * Tracks whether one credit-level reward was claimed and when that level was achieved.
 */
using System;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
namespace EllaLio.ProjectX.Common {
  [Serializable]
  public class FactionCreditLevelRewardInfo {
    public bool m_bRewardGet;
    public DateTime m_achievedTime;

    public FactionCreditLevelRewardInfo() {
      m_achievedTime = DateTime.MinValue;
    }
  }

}
