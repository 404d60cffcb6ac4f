using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A driving license upgrade in progress: the license, the level it goes to, and when it started
    /// and ends.
    /// </summary>
    [Serializable]
    public class DrivingLicenseUpgradeInfo
    {
        public int m_id;
        public int m_level;
        public DateTime m_startTime;
        public DateTime m_endTime;
    }
}
