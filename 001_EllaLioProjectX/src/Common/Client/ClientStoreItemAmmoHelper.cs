/*
 * Resolves ammo display data on the client for three store item kinds: normal, missile and drone
 * ammo. Each query has two overloads. The first takes a client store item, reads its type and
 * config object, and forwards them to the second, which takes the type and config directly, so
 * both paths give the same result. Lookups cast the config object to the config class that matches
 * the type and read a field from it. Name lookup resolves a key through the default string table.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    // 弹药扩展前端帮助类
    internal class ClientStoreItemAmmoHelper
    {
        #region Weapon

        public static uint GetTechRequirementForAmmo(ILBStoreItemClient item)
        {
            return GetTechRequirementForAmmo(item.GetItemType(), item.GetConfigInfo<object>());
        }
        /// <summary>
        /// Returns 0 for every item type, normal ammo included.
        /// </summary>
        public static uint GetTechRequirementForAmmo(StoreItemType itemType, object confInfo)
        {
            if (itemType == StoreItemType.StoreItemType_NormalAmmo)
            {
                return 0;
            }
            return 0;
        }
        /// <summary>
        /// 得到装备所对应的武器类型的字符串文字描述，如：“舰炮”、“激光”、“拉瓦尔炮弹”等，
        /// 不包含懒括号及其中的大小、品级等修饰信息
        /// </summary>
        public static string GetWeaponTypeStringKeyForAmmo(ILBStoreItemClient item)
        {
            return GetWeaponTypeStringKeyForAmmo(item.GetItemType(), item.GetConfigInfo<object>());
        }
        public static string GetWeaponTypeStringKeyForAmmo(StoreItemType itemType, object confInfo)
        {
            if (itemType == StoreItemType.StoreItemType_NormalAmmo)
            {
                // For normal ammo the config object is cast to ConfigDataAmmoInfo, and its
                // Category picks the description key; any other item type yields null.
                ConfigDataAmmoInfo ammoConfInfo = confInfo as ConfigDataAmmoInfo;
                return CommonLogicUtil.GetNormalAmmoTypeDescStringKey(ammoConfInfo.Category);
            }
            return null;
        }

        public static List<CommonPropertyInfo> GetAmmoPropertyList(ILBStoreItemClient item)
        {
            return GetAmmoPropertyList(item.GetItemType(), item.GetConfigInfo<object>());
        }

        public static List<CommonPropertyInfo> GetAmmoPropertyList(StoreItemType itemType, object confInfo)
        {
            switch (itemType)
            {
                case StoreItemType.StoreItemType_NormalAmmo:
                    // Each case casts the config to the class for that ammo kind and returns its
                    // PropertiesList; any type other than the three ammo kinds yields null.
                    return (confInfo as ConfigDataAmmoInfo).PropertiesList;
                case StoreItemType.StoreItemType_MissileAmmo:
                    return (confInfo as ConfigDataMissileInfo).PropertiesList;
                case StoreItemType.StoreItemType_DroneAmmo:
                    return (confInfo as ConfigDataDroneInfo).PropertiesList;
                default:
                    break;
            }
            return null;
        }

        public static string GetAmmoNameStr(StoreItemType ammoType, int ammoConfId)
        {
            // The config is fetched by type and id first, so an unknown id returns null before any
            // cast. Otherwise the name is that config's NameStrKey, resolved through the default
            // string table.
            object confObj = ClientStoreItemBaseHelper.GetItemConfigData(ammoType, ammoConfId);
            if (confObj == null)
            {
                return null;
            }

            switch (ammoType)
            {
                case StoreItemType.StoreItemType_NormalAmmo:
                    string str1key = (confObj as ConfigDataAmmoInfo).NameStrKey;
                    return  ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(str1key);
                case StoreItemType.StoreItemType_MissileAmmo:
                    string str2key = (confObj as ConfigDataMissileInfo).NameStrKey;
                    return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(str2key);
                case StoreItemType.StoreItemType_DroneAmmo:
                    string str3key = (confObj as ConfigDataDroneInfo).NameStrKey;
                    return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(str3key);
                default:
                    break;
            }
            return null;
        }
        #endregion
    }
}
