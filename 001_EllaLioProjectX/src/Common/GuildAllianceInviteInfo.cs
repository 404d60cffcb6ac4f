using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// An alliance's invitation as the invited guild sees it: the alliance and who invited.
    /// </summary>
    [Serializable]
    public class GuildAllianceInviteInfo
    {
        public ulong m_instanceId;
        public uint m_allianceId;
        public string m_allianceName;
        public AllianceLogoInfo m_allianceLogo;
        public int m_allianceMemberGuildCount;
        public GuildAllianceLanguageType m_allianceLanguageType;
        public uint m_inviteeGuildId;
        public string m_inviterGameUserId;
        public string m_inviterGameUserName;
        public uint m_inviterGuildId;
        public string m_inviterGuildName;
        public string m_inviterGuildCode;
        public DateTime m_createTime;
        public DateTime m_expireTime;
    }
}
