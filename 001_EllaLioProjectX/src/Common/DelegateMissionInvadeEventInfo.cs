using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// One event of an invasion, with the captain or player it concerns and who killed them.
    /// </summary>
    [Serializable]
    public class DelegateMissionInvadeEventInfo
    {
        public DelegateMissionInvadeEventType m_eventType;
        public DateTime m_time;
        public NpcCaptainSimpleInfo m_relativeCaptain;
        public PlayerSimpleInfo m_relativePlayer;
        public NpcCaptainSimpleInfo m_killerCaptainInfo;
        public PlayerSimpleInfo m_killerPlayerInfo;
    }
}
