using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The made-up character an NPC invader shows in place of a player: faction, avatar, name ids,
    /// level, gender, profession and guild name id.
    /// </summary>
    [Serializable]
    public class FakeNpcInfo
    {
        public GrandFaction m_grandFaction;
        public int m_avatarId;
        public int m_lastNameId;
        public int m_firstNameId;
        public int m_level;
        public GenderType m_gender;
        public ProfessionType m_profession;
        public int m_guildNameId;
    }
}
