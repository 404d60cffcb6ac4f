using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Whether the player holds the driving licence a ship asks for.
    /// </summary>
    public static partial class CommonUIUtil
    {
        /// <summary>
        /// True when the player may fly the ship: no licence lists it, or the player has learnt
        /// (level 1 or more) the licence that lists it. drivingLicenseId is that licence, 0 when
        /// none lists the ship.
        /// </summary>
        public static bool CheckShipDrivingLicenseRequest(ConfigDataSpaceShipInfo shipInfo, out int drivingLicenseId)
        {
            drivingLicenseId = 0;
            if (shipInfo == null || ConfigDataHelper.ConfigDataLoader == null)
            {
                return true;
            }
            foreach (var pair in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataDrivingLicenseInfo())
            {
                var licenseInfo = pair.Value;
                if (licenseInfo != null && licenseInfo.DependsOnShips != null && licenseInfo.DependsOnShips.Contains(shipInfo.ID))
                {
                    drivingLicenseId = licenseInfo.ID;
                    break;
                }
            }
            if (drivingLicenseId == 0)
            {
                return true;
            }
            var playerCtx = GameManager.Instance == null ? null : GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var lbDrivingLicense = playerCtx == null ? null : playerCtx.GetLBDrivingLicense();
            if (lbDrivingLicense == null)
            {
                return false;
            }
            var license = lbDrivingLicense.GetDrivingLicense(drivingLicenseId);
            return license != null && license.GetLevel() > 0;
        }
    }
}
