using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// An alliance's invitation to a guild, as the alliance keeps it.
    /// </summary>
    [Serializable]
    public class AllianceInviteInfo
    {
        public ulong m_instanceId;
        public uint m_allianceId;
        public uint m_inviteeGuildId;
        public DateTime m_createTime;
        public DateTime m_expireTime;
    }
}
