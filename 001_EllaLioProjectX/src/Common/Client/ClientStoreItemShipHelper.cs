using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Static lookups for ship store items, read from the ship config: its driving licence and
    /// the configs of its super weapon, super equipment and tactical equipment, its licence bonus
    /// and special buff properties. Any other item type, or a ship without such a part, gives null.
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

        /// <summary>
        /// What one level of the ship's driving licence adds (callers scale it by the level);
        /// null for a ship without a licence or without such a bonus.
        /// </summary>
        public static List<CommonPropertyInfo> GetShipDrivingLicensePropertyList(StoreItemType itemType, object confInfo)
        {
            return GetShipDrivingLicensePropertyList(GetShipConfInfo(itemType, confInfo));
        }

        public static List<CommonPropertyInfo> GetShipDrivingLicensePropertyList(ConfigDataSpaceShipInfo shipInfo)
        {
            if (shipInfo == null || shipInfo.DrivingLicensePropertiesList.Count == 0
                || LBDrivingLicense.GetDrivingLicenseIdByShipConfig(shipInfo) == 0)
            {
                return null;
            }
            return new List<CommonPropertyInfo>(shipInfo.DrivingLicensePropertiesList);
        }

        /// <summary>
        /// The properties of the ship's special buffs, in buff order; null when it has none.
        /// </summary>
        public static List<CommonPropertyInfo> GetShipSpecialBufPropertyList(StoreItemType itemType, object confInfo)
        {
            return GetShipSpecialBufPropertyList(GetShipConfInfo(itemType, confInfo));
        }

        public static List<CommonPropertyInfo> GetShipSpecialBufPropertyList(ConfigDataSpaceShipInfo shipInfo)
        {
            if (shipInfo == null)
            {
                return null;
            }
            var result = new List<CommonPropertyInfo>();
            foreach (int bufId in shipInfo.SpecialBufIdList)
            {
                ConfigDataBufInfo bufInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(bufId);
                if (bufInfo != null)
                {
                    result.AddRange(bufInfo.PropertiesList);
                }
            }
            return result.Count == 0 ? null : result;
        }

        private static ConfigDataSpaceShipInfo GetShipConfInfo(StoreItemType itemType, object confInfo)
        {
            return itemType == StoreItemType.StoreItemType_Ship ? confInfo as ConfigDataSpaceShipInfo : null;
        }
    }
}
