/*
 * Records one guild's membership in an alliance, with its score, join time and last departure.
 */
using System;

namespace EllaLio.ProjectX.Common {
  [Serializable]
  public class AllianceMemberInfo {
    public uint m_allianceId;
    public uint m_guildId;
    public GuildSimplestInfo m_guildInfo;
    public int m_guildEvaluateScore;
    public DateTime m_joinTime;
    public DateTime m_lastLeaveAllianceTime;
    public GuildAllianceLeaveReason m_lastLeaveAllianceReason;

    public AllianceMemberInfo() {
      // Set explicitly to DateTime.MinValue; m_joinTime keeps the DateTime default, which is the
      // same value.
      m_lastLeaveAllianceTime = DateTime.MinValue;
    }

  }

}
