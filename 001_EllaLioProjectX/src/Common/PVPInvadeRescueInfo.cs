using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A call for help against an invader: the signal or manual quest scene being invaded, when the
    /// invasion began, the captains there and those lost, and who invaded whom.
    /// </summary>
    [Serializable]
    public class PVPInvadeRescueInfo
    {
        public SignalInfo m_sourceSignal;
        public int m_manualQuestId;
        public int m_manualQuestSolarsystemId;
        public uint m_manualQuestSceneInstanceId;
        public DateTime m_invadeStartTime;
        public List<NpcCaptainStaticInfo> m_captainStaticList = new List<NpcCaptainStaticInfo>();
        public List<NpcCaptainSimpleDynamicInfo> m_captainDynamicList = new List<NpcCaptainSimpleDynamicInfo>();
        public List<ulong> m_destroyCaptainInstanceIdList = new List<ulong>();
        public PlayerSimpleInfo m_invadePlayerInfo;
        public PlayerSimpleInfo m_sourcePlayerInfo;
    }
}
