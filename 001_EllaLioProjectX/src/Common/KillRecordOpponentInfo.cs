/*
 * Describes one side of a kill: player, captain name ids, avatar, ship, guild, alliance, level,
 * profession, team and fleet. With no constructor, strings start null and numbers start at zero.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common {
  [Serializable]
  public class KillRecordOpponentInfo {
    public string m_playerName;
    public int m_captainLastNameId;
    public int m_captainFirstNameId;
    public int m_playerAvatarId;
    public int m_shipId;
    public string m_guildCodeName;
    public uint m_guildId;
    public string m_allianceName;
    public string m_playerGameUserId;
    public int m_level;
    public ProfessionType m_profession;
    public uint m_teamId;
    public ulong m_fleetId;
  }
}
