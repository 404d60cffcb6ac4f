using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Static lookups for ship store items, read from the ship config: its driving licence and
    /// the configs of its super weapon, super equipment and tactical equipment. Any other item
    /// type, or a ship without such a part, gives null.
    /// </summary>
    public static class ClientStoreItemShipHelper
    {
        public static ConfigDataDrivingLicenseInfo GetDriveingLicenseInfo(StoreItemType itemType, object confInfo)
        {
            var shipInfo = GetShipConfInfo(itemType, confInfo);
            if (shipInfo == null)
            {
                return null;
            }
            int licenseId = LBDrivingLicense.GetDrivingLicenseIdByShipConfig(shipInfo);
            return licenseId == 0 ? null : ConfigDataHelper.ConfigDataLoader.GetConfigDataDrivingLicenseInfo(licenseId);
        }

        public static ConfigDataShipSuperEquipInfo GetSuperEquipInfo(ILBStoreItemClient item)
        {
            var shipInfo = GetShipConfInfo(item.GetItemType(), item.GetConfigInfo<object>());
            if (shipInfo == null || shipInfo.SuperEquipId == 0)
            {
                return null;
            }
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataShipSuperEquipInfo(shipInfo.SuperEquipId);
        }

        public static ConfigDataSuperWeaponInfo GetSuperWeaponInfo(ILBStoreItemClient item)
        {
            var shipInfo = GetShipConfInfo(item.GetItemType(), item.GetConfigInfo<object>());
            if (shipInfo == null || shipInfo.SuperWeaponId == 0)
            {
                return null;
            }
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataSuperWeaponInfo(shipInfo.SuperWeaponId);
        }

        public static ConfigDataShipTacticalEquipInfo GetTacticalEquipInfo(ILBStoreItemClient item)
        {
            var shipInfo = GetShipConfInfo(item.GetItemType(), item.GetConfigInfo<object>());
            if (shipInfo == null || shipInfo.TacticalEquipId == 0)
            {
                return null;
            }
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataShipTacticalEquipInfo(shipInfo.TacticalEquipId);
        }

        private static ConfigDataSpaceShipInfo GetShipConfInfo(StoreItemType itemType, object confInfo)
        {
            return itemType == StoreItemType.StoreItemType_Ship ? confInfo as ConfigDataSpaceShipInfo : null;
        }
    }
}
