/*
 * Trimmed alliance view holding identity, name, logo and leader guild, and it can be built from an
 * AllianceBasicInfo.
 */
using System;

namespace EllaLio.ProjectX.Common {
  [Serializable]
  public class AllianceSimplestInfo {

    public uint m_allianceId;
    public string m_name;
    public AllianceLogoInfo m_logoInfo;
    public uint m_leaderGuildId;
    public string m_leaderGuildName;
    public string m_leaderGuildCode;

    public AllianceSimplestInfo() { 
      m_logoInfo = new AllianceLogoInfo();
    }

    /// <summary>
    /// Copies six fields from basicInfo. The logo allocated first is replaced by basicInfo's own
    /// AllianceLogoInfo object, so both instances share one logo.
    /// </summary>
    public AllianceSimplestInfo(AllianceBasicInfo basicInfo) {
      m_logoInfo = new AllianceLogoInfo();
      m_allianceId = basicInfo.m_allianceId;
      m_leaderGuildCode = basicInfo.m_leaderGuildCode;
      m_leaderGuildName = basicInfo.m_leaderGuildName;
      m_leaderGuildId = basicInfo.m_leaderGuildId;
      m_logoInfo = basicInfo.m_logoInfo;
      m_name = basicInfo.m_name;
    }
  }
}
