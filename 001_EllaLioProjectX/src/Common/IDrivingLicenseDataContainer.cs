using EllaLio.ConfigData;

using EllaLio.ToolUtil;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Driving license upgrade info and reward claim state.
    /// </summary>
    public interface IDrivingLicenseDataContainer
    {
        // 驾驶证 上次升级信息
        DrivingLicenseUpgradeInfo GetUpgradeInfo();

        // 驾驶证 上次升级信息更新
        void UpdateUpgradeInfo(DrivingLicenseUpgradeInfo info);

        // 驾驶证 领取状态
        BitArrayEx GetRewardState();

        // 驾驶证 领取状态更新
        void UpdateRewardState(int id);
    }
}
