using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A shared sail report: the totals of one voyage, what it gathered and, serialized, the
    /// solar systems it passed (one SailReportSolarSystemInfo a byte array).
    /// </summary>
    public class ChatContentSailReport : ChatInfo
    {
        public string m_playerName;
        public float m_totalCauseDamage;
        public float m_totalSufferDamage;
        public double m_totalFlyDistance;
        public int m_totalJumpCount;
        public int m_destroyShipCount;
        public int m_totalEnterFightCount;
        public DateTime m_sailStartTime;
        public float m_sailDurationTime;
        public float m_sailGatherExp;
        public float m_sailGatherCredit;
        public float m_sailGatherMoney;
        public List<SimpleItemInfoWithCount> m_sailGatherItems;
        public List<byte[]> m_sailReportSolarSystemInfos;
    }
}
