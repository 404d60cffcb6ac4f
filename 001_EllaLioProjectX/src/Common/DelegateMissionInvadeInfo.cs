using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// One invasion of a delegated mission: who invaded, when, which captains were destroyed and
    /// which items were lost, with the events in the order they happened.
    /// </summary>
    [Serializable]
    public class DelegateMissionInvadeInfo
    {
        public DateTime m_startTime;
        public DateTime m_endTime;
        public PlayerSimpleInfo m_playerInfo;
        public List<ulong> m_destroyCaptainInstanceIdList = new List<ulong>();
        public List<SimpleItemInfoWithCount> m_lostDelegateItemList = new List<SimpleItemInfoWithCount>();
        public List<DelegateMissionInvadeEventInfo> m_eventInfoList = new List<DelegateMissionInvadeEventInfo>();
    }
}
