using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Guild figures that change while it runs: members, members online, occupied systems.
    /// </summary>
    [Serializable]
    public class GuildSimpleRuntimeInfo
    {
        public int m_memberCount;
        public int m_onlineMemberCount;
        public int m_occupySolorSystemCount;
        public ushort m_version;
    }
}
