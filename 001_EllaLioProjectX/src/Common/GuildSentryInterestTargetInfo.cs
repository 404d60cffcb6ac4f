using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A player the guild's sentries see in a watched scene, with the threat the player's ship
    /// poses.
    /// </summary>
    [Serializable]
    public class GuildSentryInterestTargetInfo
    {
        public string m_playerUserId;
        public int m_threatValue;
        public int m_shipId;
    }
}
