using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The players, guilds and alliances marked as friends or enemies. An id may stand in both
    /// sets; readers check the enemy set first.
    /// </summary>
    [Serializable]
    public class DiplomacyInfo
    {
        public List<string> m_friendlyPlayer = new List<string>();
        public List<uint> m_friendlyGuild = new List<uint>();
        public List<uint> m_friendlyAllience = new List<uint>();
        public List<string> m_enemyPlayer = new List<string>();
        public List<uint> m_enemyGuild = new List<uint>();
        public List<uint> m_enemyAllience = new List<uint>();
    }
}
