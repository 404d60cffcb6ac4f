using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Who applied to join the guild and when.
    /// </summary>
    [Serializable]
    public class GuildJoinApplyBasicInfo
    {
        public string m_playerGameUserId;
        public DateTime m_time;
    }
}
