/*
 * Client-side driving-license logic for the server's upgrade notice. If a pending upgrade matches
 * the notified skill, it finishes through the base completion handler; otherwise the notified
 * skill and level are written directly with a third argument of 0.
 */
namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockDrivingLicenseClient : LogicBlockDrivingLicenseBase
    {
        public void DrivingLicenseUpgradeNtf(int skillId, int level)
        {
            DrivingLicenseUpgradeInfo upgradeInfo = GetUpgradeInfo();
            // Needs a non-null upgrade info whose nonzero id equals skillId and whose level is
            // nonzero; completion then uses the pending level, not the notified one.
            if (upgradeInfo != null && upgradeInfo.m_id != 0 && upgradeInfo.m_id == skillId && upgradeInfo.m_level != 0)
            {
                OnDrivingLicenseUpgradeComplete(upgradeInfo.m_id, upgradeInfo.m_level);
            }
            else
            {
                UpdateDrivingLicense(skillId, level, 0);
            }
        }

        public void DrivingAssessmentStart(int skillId, int level)
        {

        }
    }
}
