/*
 * Holds the serializable summary of an alliance: its identity, announcement, logo, leader and
 * creator guilds, and aggregate counts and score.
 */
using System;

namespace EllaLio.ProjectX.Common {
  [Serializable]
  public class AllianceBasicInfo {

    public uint m_allianceId;
    public string m_name;
    public string m_announcement;
    public ConfigData.GuildAllianceLanguageType m_languageType;
    public AllianceLogoInfo m_logoInfo;
    public uint m_leaderGuildId;

    public string m_leaderGuildCode;
    public string m_leaderGuildName;
    public DateTime m_createTime;
    public uint m_createGuildId;
    public string m_createGuildName;
    public string m_createGuildCode;
    public string m_createGameUserId;
    public string m_createGameUserName;
    public int m_occupiedSolarSystemCount;
    public int m_totalGameUserCount;

    public int m_totalGuildCount;

    public int m_totalEvaluateScore;
    /// <summary>
    /// Excluded from serialization, so a deserialized copy has DateTime.MinValue here until it is
    /// set again.
    /// </summary>
    [NonSerialized]
    public DateTime m_cacheExpireTime;
    
    /// <summary>
    /// The logo is allocated up front, so m_logoInfo is never null after construction.
    /// </summary>
    public AllianceBasicInfo() { 
      m_logoInfo = new AllianceLogoInfo();
    }

  }

}
