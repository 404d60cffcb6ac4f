using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A mission the player handed to hired captains: the signal it runs on, its state and times,
    /// the rewards gathered so far and any invasions it suffered.
    /// </summary>
    [Serializable]
    public class DelegateMissionInfo
    {
        public DelegateMissionState m_state;
        public SignalInfo m_sourceSignal;
        public DateTime m_startTime;
        public DateTime m_completeTime;
        public DateTime m_invadeStartTime;
        public float m_rewardMulti_ES;
        public int m_currDelegateMissionPoolCount;
        public float m_currGuildRewardMulti;
        public List<NpcCaptainInfo> m_captainList = new List<NpcCaptainInfo>();
        public List<ItemInfo> m_completeRewardList = new List<ItemInfo>();
        public List<ItemInfo> m_processRewardList = new List<ItemInfo>();
        public List<DelegateMissionInvadeInfo> m_invadeInfoList = new List<DelegateMissionInvadeInfo>();
        public List<ulong> m_destroyCaptainInstanceIdList = new List<ulong>();
        public PlayerSimpleInfo m_currInvadingPlayerInfo;
        public List<int> m_hiredCaptainStaticBufList = new List<int>();
    }
}
