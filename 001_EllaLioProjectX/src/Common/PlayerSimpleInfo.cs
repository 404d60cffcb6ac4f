/*
 * Serializable player summary: name, faction, level, avatar, gender, profession, guild, alliance,
 * location and current ship. With no constructor, strings start null and numbers start at zero.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common {
  
  [Serializable]
  public class PlayerSimpleInfo {

    public string m_playerName;
    public ConfigData.GrandFaction m_grandFaction;
    public int m_level;
    public int m_avatarId;
    public ConfigData.GenderType m_gender;
    public ConfigData.ProfessionType m_profession;
    public string m_guildCodeName;
    public uint m_guildId;
    public string m_playerGameUserId;
    public int m_currSolarSystemId;
    
    public int m_currShipId;
    public bool m_isInSpace;

    public uint m_allianceId;
    public string m_allianceName;

  }

}
