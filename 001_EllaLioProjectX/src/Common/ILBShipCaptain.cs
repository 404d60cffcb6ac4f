/*
 * Lets a captain look up a driving license level by license id. The nullable result is distinct
 * from level zero.
 */
using EllaLio.ConfigData;
using EllaLio.PropertiesCalculater;

namespace EllaLio.ProjectX.Common
{
    public interface ILBShipCaptain : IPropertiesProvider
    {
        int? GetDrivingLicenseLevelById(int drivingLicenseId);
    }
}
