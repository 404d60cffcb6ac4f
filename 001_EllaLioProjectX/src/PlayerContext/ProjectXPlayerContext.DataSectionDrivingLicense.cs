using System;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ToolUtil;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// The driving license: its last upgrade and, one bit per reward id, which rewards were
        /// taken.
        /// </summary>
        [Serializable]
        public class DataSectionDrivingLicense : DataSection, IDrivingLicenseDataContainer
        {
            private DrivingLicenseUpgradeInfo m_upgradeInfo;
            private BitArrayEx m_rewardState;

            public DataSectionDrivingLicense()
            {
                m_upgradeInfo = new DrivingLicenseUpgradeInfo();
                m_rewardState = new BitArrayEx(500);
            }

            /// <summary>
            /// The driving license section message carries its version alone.
            /// </summary>
            public void InitPlayerDrivingLicenseInfo(DSPlayerDrivingLicenseInfoNtf msg)
            {
                SetVersion((ushort)msg.Version);
            }

            public DrivingLicenseUpgradeInfo GetUpgradeInfo()
            {
                return m_upgradeInfo;
            }

            public void UpdateUpgradeInfo(DrivingLicenseUpgradeInfo info)
            {
                m_upgradeInfo = info;
                SetDirty();
            }

            public BitArrayEx GetRewardState()
            {
                return m_rewardState;
            }

            /// <summary>
            /// Marks the reward with this id as taken.
            /// </summary>
            public void UpdateRewardState(int id)
            {
                m_rewardState.SetValue(id, true);
                SetDirty();
            }
        }
    }
}
