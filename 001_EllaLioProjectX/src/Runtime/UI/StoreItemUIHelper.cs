/*
 * Static helpers for item-store screens that order store items, gather sprite paths for loading,
 * map enums to icon paths, build ship names and count the items a player owns. The two comparers
 * build keys from the helpers in ClientStoreItemBaseHelper and from GetItemTypeSortValue, and can
 * be passed to a list sort. The Collect methods only append to a list the caller owns, in the form
 * asset path, '@', then a name matching the file name. Some of them skip repeats and most do not.
 * The class holds no state of its own: each query reads GameManager.Instance and the config loader
 * when it is called.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using JetBrains.Annotations;
using Enum = System.Enum;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Stateless holder of static methods; nothing here needs an instance, and nothing is cached
    /// between calls.
    /// </summary>
    public class StoreItemUIHelper
    {
        /// <summary>
        /// Orders by type bucket (ascending), then rank, sub-rank and size (each descending), then
        /// store index (ascending), stopping at the first key that differs.
        /// </summary>
        public static int StoreItemComparer(ILBStoreItemClient a, ILBStoreItemClient b)
        {
            int aValue, bValue;
            // The bucket comes from GetItemTypeSortValue, so an equip of type 3 (key 53) sorts
            // before a weapon of type 1 (key 101), whatever their ranks.
            aValue = GetItemTypeSortValue(a);
            bValue = GetItemTypeSortValue(b);
            if (aValue != bValue)
            {
                // Ascending: a negative result puts a first, so the smaller bucket comes first.
                return aValue - bValue;
            }

            aValue = (int) ClientStoreItemBaseHelper.GetItemRankLevel(a);
            bValue = (int) ClientStoreItemBaseHelper.GetItemRankLevel(b);
            if (aValue != bValue)
            {
                // Reversed operands make this descending: a at rank 3 and b at rank 1 gives 1 - 3
                // = -2, so the higher rank is listed first.
                return bValue - aValue;
            }

            aValue = (int) ClientStoreItemBaseHelper.GetItemSubRankLevel(a);
            bValue = (int) ClientStoreItemBaseHelper.GetItemSubRankLevel(b);
            if (aValue != bValue)
            {
                // Same descending rule as rank: the higher sub-rank comes first among items of
                // equal rank.
                return bValue - aValue;
            }

            aValue = (int) ClientStoreItemBaseHelper.GetItemSizeType(a);
            bValue = (int) ClientStoreItemBaseHelper.GetItemSizeType(b);
            if (aValue != bValue)
            {
                // Descending again, so the larger size value comes first when type, rank and
                // sub-rank all tie.
                return bValue - aValue;
            }

            // Final tiebreak on store index. Equal indices, including an item compared with
            // itself, give 0.
            return a.GetStoreItemIndex().CompareTo(b.GetStoreItemIndex());
        }

        //战舰库存界面专用，if需要更通用的排序方式另加排序函数
        public static int StoreItemComparerByGuildFlagShip(ILBStoreItemClient a, ILBStoreItemClient b)
        {
            // Unlike StoreItemComparer, rank here is ascending (aValue - bValue), so lower ranks
            // come first, and no type bucket is used.
            int aValue = (int) ClientStoreItemBaseHelper.GetItemRankLevel(a);
            int bValue = (int) ClientStoreItemBaseHelper.GetItemRankLevel(b);
            if (aValue != bValue)
            {
                return aValue - bValue;
            }
            
            // Both items must carry a ConfigDataSpaceShipInfo, because the ID is read with no null
            // check. Like the main comparer, equal IDs give 0.
            return a.GetConfigInfo<ConfigDataSpaceShipInfo>().ID.CompareTo(b.GetConfigInfo<ConfigDataSpaceShipInfo>().ID);
        }

        /// <summary>
        /// Maps an item to a sort key in steps of 50 per item kind, so each kind keeps its own
        /// range and the kind's own type or category orders items inside it.
        /// </summary>
        private static int GetItemTypeSortValue(ILBStoreItemClient item)
        {
            // Step between kind buckets; changing it moves every non-ship key and must stay larger
            // than any per-kind type value added below.
            const int increment = 50;
            int itemSortValue = increment;
            switch (item.GetItemType())
            {
                case StoreItemType.StoreItemType_Ship:
                    ConfigDataSpaceShipInfo shipConfInfo = item.GetConfigInfo<ConfigDataSpaceShipInfo>();
                    // Ships return their raw ship type with no bucket offset, unlike every other
                    // kind.
                    return (int) shipConfInfo.Type;
                case StoreItemType.StoreItemType_Equip:
                    var equipConfInfo = item.GetConfigInfo<ConfigDataShipEquipInfo>();
                    // A missing equip config counts as type 0, so the item sits at the bucket base
                    // of 50.
                    int type = equipConfInfo == null ? 0 : (int) equipConfInfo.Type;
                    return itemSortValue + type;
                case StoreItemType.StoreItemType_Weapon:
                    var weaponConfInfo = item.GetConfigInfo<ConfigDataWeaponInfo>();
                    int weaponType = weaponConfInfo == null ? 0 : (int) weaponConfInfo.Type;
                    // Weapons land at 100 plus weapon type, e.g. 100 + 2 = 102.
                    return itemSortValue * 2 + weaponType;
                case StoreItemType.StoreItemType_DroneAmmo:
                    var droneConfInfo = item.GetConfigInfo<ConfigDataDroneInfo>();
                    int droneType = droneConfInfo == null ? 0 : (int)droneConfInfo.Type;
                    // Drone ammo uses the third bucket: 150 plus drone type, or 150 if the config
                    // is missing.
                    return itemSortValue * 3 + droneType;
                case StoreItemType.StoreItemType_MissileAmmo:
                    // Missile ammo has one fixed key, 201, with no inner ordering.
                    return itemSortValue * 4 + 1;
                case StoreItemType.StoreItemType_NormalAmmo:
                    var ammoInfo = item.GetConfigInfo<ConfigDataAmmoInfo>();
                    // Ammo is split by weapon category: laser 251, railgun 301, plasma 351.
                    if (ammoInfo != null && ammoInfo.Category == WeaponCategory.WeaponCategory_Laser)
                        return itemSortValue * 5 + 1;
                    else if (ammoInfo != null && ammoInfo.Category == WeaponCategory.WeaponCategory_Railgun)
                        return itemSortValue * 6 + 1;
                    else if (ammoInfo != null && ammoInfo.Category == WeaponCategory.WeaponCategory_Plasma)
                        return itemSortValue * 7 + 1;
                        
                    // Reached when the ammo config is missing or its category is none of the three
                    // above; the key is 401.
                    return itemSortValue * 8 + 1;
                case StoreItemType.StoreItemType_Chip:
                    var chipConfInfo = item.GetConfigInfo<ConfigDataCharChipInfo>();
                    int chipType = chipConfInfo == null ? 0 : (int) chipConfInfo.Category;
                    // Chips use their Category, not Type: 450 plus category.
                    return itemSortValue * 9 + chipType;
                case StoreItemType.StoreItemType_Mineral:
                    // Minerals share one fixed key, 501.
                    return itemSortValue * 10 + 1;  
                default:
                    // Any other item type gets 551, after every bucket above.
                    return itemSortValue * 11 + 1;
            }
        }

        /// <summary>
        /// Appends slot-type icons and ship-type icons first, then the error icon and the T, R and
        /// size-letter images; nothing is checked for repeats, so calling it twice on one list
        /// doubles each entry.
        /// </summary>
        public static void CollectCommonItemIconCommonResPath(List<string> resList)
        {
            CollectSlotTypeIconResPath(resList);
            CollectShipTypeIconResPath(resList);
            
            resList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_Item_Error.png@Icon_Item_Error");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/T1Image.png@T1Image");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/T2Image.png@T2Image");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/T3Image.png@T3Image");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R1Image.png@R1Image");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R2Image.png@R2Image");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R3Image.png@R3Image");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R4Image.png@R4Image");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R5Image.png@R5Image");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/S.png@S");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/M.png@M");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/L.png@L");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/N.png@N");
        }

        /// <summary>
        /// Appends the T1 to R5 images without the "Image" suffix, which are different files from
        /// the ones CollectCommonItemIconCommonResPath adds.
        /// </summary>
        public static void CollectCommonItemInfoCommonResPath(List<string> resList)
        {
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/T1.png@T1");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/T2.png@T2");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/T3.png@T3");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R1.png@R1");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R2.png@R2");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R3.png@R3");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R4.png@R4");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R5.png@R5");
        }

        /// <summary>
        /// Appends the high, middle and low slot images; used by CollectCommonItemIconCommonResPath
        /// and open to callers on its own.
        /// </summary>
        public static void CollectSlotTypeIconResPath(List<string> resPathList)
        {
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/HighSlotImage.png@HighSlotImage");
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/MiddleSlotImage.png@MiddleSlotImage");
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/LowSlotImage.png@LowSlotImage");
        }

        /// <summary>
        /// Adds the icon of every MineralType value, asking ClientStoreItemBaseHelper for each
        /// path.
        /// </summary>
        public static void CollectMineralTypeIconResPath(List<string> resPathList)
        {
            var  mineralTypes = Enum.GetValues(typeof(MineralType));
            // The foreach casts each boxed enum value to int, so the loop matches the integer ids
            // passed to GetItemIconResFullPath.
            foreach (int mineralType in mineralTypes)
            {
                // The MineralType_Max value is skipped, so no icon is asked for it.
                if (mineralType == (int) MineralType.MineralType_Max)
                {
                    continue;
                }
                var path = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Mineral, mineralType);
                // Empty paths are dropped and a path already in the list is not added again, so
                // this call can safely follow another collector on the same list.
                if (!string.IsNullOrEmpty(path) && !resPathList.Contains(path))
                {
                    resPathList.Add(path);
                }
            }
        }

        /// <summary>
        /// Seven hull-type icons from the Common folder, added with no repeat check.
        /// </summary>
        public static void CollectShipTypeIconResPath(List<string> resPathList)
        {
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Battle_Ship_FF.png@Icon_UI_Battle_Ship_FF");
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Battle_Ship_DD.png@Icon_UI_Battle_Ship_DD");
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Battle_Ship_CA.png@Icon_UI_Battle_Ship_CA");
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Battle_Ship_BC.png@Icon_UI_Battle_Ship_BC");
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Battle_Ship_BB.png@Icon_UI_Battle_Ship_BB");
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Battle_Ship_IN.png@Icon_UI_Battle_Ship_IN");
            resPathList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Battle_Ship_DN.png@Icon_UI_Battle_Ship_DN");
        }
        
        /// <summary>
        /// The Battle-folder counterpart of CollectShipTypeIconResPath: it adds the drop-box icon,
        /// has no IN icon, and checks each path before adding it.
        /// </summary>
        public static void CollectShipTypeIconResPathInSpace(List<string> resPathList)
        {
            string path;
            // Folder prefix that every entry below is joined to.
            const string shipConfPath = "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/";

            path = shipConfPath + "Icon_UI_Battle_Ship_FF.png@Icon_UI_Battle_Ship_FF";
            if (!resPathList.Contains(path))
            {
                resPathList.Add(path);
            }
            
            path = shipConfPath + "Icon_UI_Battle_Ship_DD.png@Icon_UI_Battle_Ship_DD";
            if (!resPathList.Contains(path))
            {
                resPathList.Add(path);
            }
            
            path = shipConfPath + "Icon_UI_Battle_Ship_CA.png@Icon_UI_Battle_Ship_CA";
            if (!resPathList.Contains(path))
            {
                resPathList.Add(path);
            }
            
            path = shipConfPath + "Icon_UI_Battle_Ship_BC.png@Icon_UI_Battle_Ship_BC";
            if (!resPathList.Contains(path))
            {
                resPathList.Add(path);
            }
            
            path = shipConfPath + "Icon_UI_Battle_Ship_BB.png@Icon_UI_Battle_Ship_BB";
            if (!resPathList.Contains(path))
            {
                resPathList.Add(path);
            }
            
            path = shipConfPath + "Icon_UI_Battle_Ship_DN.png@Icon_UI_Battle_Ship_DN";
            if (!resPathList.Contains(path))
            {
                resPathList.Add(path);
            }
            
            path = shipConfPath + "Icon_UI_Battle_DropBox.png@Icon_UI_Battle_DropBox";
            if (!resPathList.Contains(path))
            {
                resPathList.Add(path);
            }
        }
        /// <summary>
        /// Currency icons from the Battle folder, added without a repeat check; CreditCurrency_One
        /// stands where the Common set has honor01.
        /// </summary>
        public static void CollectCurrecyIconResPathInSpace(List<string> resPathList)
        {
            string path;
            const string path2 = "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/";

            path = path2 + "BindMoney.png@BindMoney";
            resPathList.Add(path);

            path = path2 + "RealMoney.png@RealMoney";
            resPathList.Add(path);

            path = path2 + "TradeMoney.png@TradeMoney";
            resPathList.Add(path);
            
            path = path2 + "CreditCurrency_One.png@CreditCurrency_One";
            resPathList.Add(path);
            
            path = path2 + "trade.png@trade";
            resPathList.Add(path);
            
            path = path2 + "Bonus.png@Bonus";
            resPathList.Add(path);
        }

        /// <summary>
        /// Currency icons from the Common folder; the TradeMoney and RealMoney entries match the
        /// strings GetBlackMarketShopPayIconResFullPath returns for player payments.
        /// </summary>
        public static void CollectCurrecyIconResPath(List<string> resPathList)
        {
            string path;
            const string path2 = "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/";

            path = path2 + "BindMoney.png@BindMoney";
            resPathList.Add(path);

            path = path2 + "RealMoney.png@RealMoney";
            resPathList.Add(path);

            path = path2 + "TradeMoney.png@TradeMoney";
            resPathList.Add(path);
            
            path = path2 + "honor01.png@honor01";
            resPathList.Add(path);
            
            path = path2 + "trade.png@trade";
            resPathList.Add(path);
            
            path = path2 + "Bonus.png@Bonus";
            resPathList.Add(path);
        }

        /// <summary>
        /// Guild currency icons; Army_TradeMoney matches the path returned for guild trade money in
        /// GetBlackMarketShopPayIconResFullPath.
        /// </summary>
        public static void CollectGuildCurrecyIconResPath(List<string> resPathList)
        {
            string path;
            const string path2 = "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/";

            path = path2 + "Army_TradeMoney.png@Army_TradeMoney";
            resPathList.Add(path);

            path = path2 + "Policy.png@Policy";
            resPathList.Add(path);

            path = path2 + "Info.png@Info";
            resPathList.Add(path);
        }

        /// <summary>
        /// Appends the ship background images; the distinct files are the five
        /// GetShipBGIconPathByFaction can return, and the O image is added three times.
        /// </summary>
        public static void CollectShipBGImageResPath(List<string> resPath)
        {
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ShipLargeIcon/Group02_ABS/ShipBGImageN.png@ShipBGImageN");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ShipLargeIcon/Group02_ABS/ShipBGImageO.png@ShipBGImageO");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ShipLargeIcon/Group02_ABS/ShipBGImageU.png@ShipBGImageU");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ShipLargeIcon/Group02_ABS/ShipBGImageR.png@ShipBGImageR");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ShipLargeIcon/Group02_ABS/ShipBGImageO.png@ShipBGImageO");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ShipLargeIcon/Group02_ABS/ShipBGImageT.png@ShipBGImageT");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ShipLargeIcon/Group02_ABS/ShipBGImageO.png@ShipBGImageO");
        }

        /// <summary>
        /// 根据配置中的money type 类型获取货币图标
        /// </summary>
        [CanBeNull]
        public static string GetBlackMarketShopPayIconResFullPath(BlackMarketShopPayType currencyType)
        {
            // Only the three pay types below have icons; any other value falls through to null,
            // which the CanBeNull attribute flags for callers.
            switch (currencyType)
            {
                case BlackMarketShopPayType.BlackMarketShopPayType_PlayerTradeMoney:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/TradeMoney.png@TradeMoney";
                case BlackMarketShopPayType.BlackMarketShopPayType_PlayerRealMoney:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/RealMoney.png@RealMoney";
                case BlackMarketShopPayType.BlackMarketShopPayType_GuildTradeMoney:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Army_TradeMoney.png@Army_TradeMoney";
             }
            return null;
        }

        /// <summary>
        /// Maps a faction to its ship background image; OE and USG both get the O image.
        /// </summary>
        public static string GetShipBGIconPathByFaction(GrandFaction faction)
        {
            string iconPath;
            switch (faction)
            {
                case GrandFaction.GrandFaction_NEF:
                    iconPath = "Assets/GameProject/RuntimeAssets/UI/UIImages/ShipLargeIcon/Group02_ABS/ShipBGImageN.png@ShipBGImageN";
                    break;
                case GrandFaction.GrandFaction_OE:
                    iconPath = "Assets/GameProject/RuntimeAssets/UI/UIImages/ShipLargeIcon/Group02_ABS/ShipBGImageO.png@ShipBGImageO";
                    break;
                case GrandFaction.GrandFaction_RS:
                    iconPath = "Assets/GameProject/RuntimeAssets/UI/UIImages/ShipLargeIcon/Group02_ABS/ShipBGImageR.png@ShipBGImageR";
                    break;
                case GrandFaction.GrandFaction_USG:
                    iconPath = "Assets/GameProject/RuntimeAssets/UI/UIImages/ShipLargeIcon/Group02_ABS/ShipBGImageO.png@ShipBGImageO";
                    break;
                case GrandFaction.GrandFaction_ECD:
                    iconPath = "Assets/GameProject/RuntimeAssets/UI/UIImages/ShipLargeIcon/Group02_ABS/ShipBGImageU.png@ShipBGImageU";
                    break;
                case GrandFaction.GrandFaction_TT:
                    iconPath = "Assets/GameProject/RuntimeAssets/UI/UIImages/ShipLargeIcon/Group02_ABS/ShipBGImageT.png@ShipBGImageT";
                    break;                
                default:
                    // An unknown faction gives an empty string, not null as the pay-icon lookup
                    // does, so callers must test for empty.
                    return string.Empty;
            }

            return iconPath;
        }

        /// <summary>
        /// Returns null when the config has no icon path; otherwise joins it to the Common folder
        /// through CommonLogicUtil. The config itself must not be null.
        /// </summary>
        public static string GetItemObtainSourcePath(ConfigDataItemObtainSourceTypeInfo config)
        {
            if (string.IsNullOrEmpty(config.IconResPath))
            {
                return null;
            }
            return CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/", config.IconResPath);
        }

        /// <summary>
        /// Passes straight through to CommonLogicUtil so UI code can reach it from this class.
        /// </summary>
        public static string GetCrackBoxArtResFullPath(string resPrefix, string confResPath)
        {
            return CommonLogicUtil.GetCrackBoxArtResFullPath(resPrefix, confResPath);                      
        }

        /// <summary>
        /// Builds a name from the ship's own name and the name of its ship type, both read from the
        /// default string table and joined by StringFormatUtil.
        /// </summary>
        public static string GetShipFullTypeName(int shipConfId)
        {
            ConfigDataSpaceShipInfo shipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(shipConfId);
            if (shipInfo == null)
            {
                // An unknown ship config id gives null, so no string table lookup is made.
                return null;
            }

            string name1 = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(shipInfo.NameStrKey);
            // The ship type config is found by casting the ship's Type enum to its int id.
            ConfigDataShipTypeInfo shipTypeInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipTypeInfo((int) shipInfo.Type);
            string name2 = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(shipTypeInfo.NameStrKey);
            return StringFormatUtil.GetStringByTwoNounsConcatenation(name1, name2);
        }

        /// <summary>
        /// Resolves an NPC ship to its ship config through a template picked by monster level, then
        /// reuses GetShipFullTypeName.
        /// </summary>
        public static string GetNpcShipFullTypeName(int npcShipConfId, int npcMonsterLevel = 0)
        {
            ConfigDataNpcShipInfo npcConfigInfo =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShipInfo(npcShipConfId);

            // An unknown NPC id or one with no template entries gives null before a template is
            // picked.
            if (npcConfigInfo == null || npcConfigInfo.ShipTemplateInfo.Count == 0)
            {
                return null;
            }
            // With the default level of 0, the template is whatever NpcShipDataContainerBase picks
            // for level 0.
            int templateId = NpcShipDataContainerBase.GetNpcShipTemplateIdByMonsterLevel(npcConfigInfo, npcMonsterLevel);
            var templateInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShipTemplateInfo(templateId);
            
            if (templateInfo == null)
            {
                return null;
            }
            
            // Can still be null when the template names a ship config the loader does not know.
            return GetShipFullTypeName(templateInfo.ShipConfId);
            
        }

        /// <summary>
        /// Reads the ship type's config by its int value and returns its localised name.
        /// </summary>
        public static string GetShipTypeName(ShipType shipType)
        {
            var shipTypeConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipTypeInfo((int)shipType);
            return GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(shipTypeConfInfo.NameStrKey);
        }

        public static string GetShipConfName(int shipConfId)
        {           
            var shipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(shipConfId);
            if (shipInfo != null)
            {
                return GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(shipInfo.NameStrKey);
            }
            // A missing ship config gives an empty string here, while GetShipFullTypeName gives
            // null.
            return string.Empty;
        }

        /// <summary>
        /// Uses the ship's own config and formats it with the overload below.
        /// </summary>
        public static string GetShipFullForceName(ILBStaticShip shipHangarInfo)
        {
            return GetShipFullForceName(shipHangarInfo.GetShipConfInfo());
        }

        /// <summary>
        /// Formats "abbreviation-name": a faction abbreviation "X" and ship name "Y" give "X-Y".
        /// </summary>
        public static string GetShipFullForceName(ConfigDataSpaceShipInfo shipConfig)
        {
            GrandFaction grandFaction = shipConfig.GrandFaction;
            // Looks up the faction config, not a ship type config, despite the variable name, and
            // reads its abbreviated name key.
            var shipTypeConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGrandFactionInfo((int)grandFaction);
            var grandName = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(shipTypeConfInfo.AbbreviateNameStrKey);
            
            var shipName = shipConfig.NameStrKey;
            var shipNameStr = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(shipName);
            return string.Format("{0}-{1}", grandName, shipNameStr);
        }
        
        /// <summary>
        /// 获取actor/物品栏物品数量(主基地物品栏+当前战舰载舰物品栏)
        /// </summary>
        public static int GetCurrentItemCount(StoreItemType itemType, int itemId, bool includeStoreItem = false)
        {
            // Stays 0 when there is no ProjectXPlayerContext or no usable ship store, so callers
            // get a count, never an error, in those cases.
            int itemCount = 0;
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                // In space the count comes from the flying ship (SelfShip); otherwise it comes
                // from the character's current ship.
                if (context.GetLBCharacter().IsInSpace())
                {
                    if (context.SelfShip != null)
                    {
                        // Counted only when the ship's store is a
                        // LogicBlockShipCompItemStoreClient; any other store leaves the ship part
                        // at 0.
                        if (context.SelfShip.GetLBShipItemStore() is LogicBlockShipCompItemStoreClient logicBlockShipCompItemStoreClient)
                        {
                            itemCount = logicBlockShipCompItemStoreClient.GetShipStoreItemCountByConfigId(itemType, itemId);
                        }
                    }
                }
                else
                {
                    var ship = context.GetLBCharacter().GetCurrShip();
                    if (ship != null)
                    {
                        if (ship.GetLBShipItemStore() is LogicBlockShipCompItemStoreClient logicBlockShipCompItemStoreClient)
                        {
                            itemCount = logicBlockShipCompItemStoreClient.GetShipStoreItemCountByConfigId(itemType, itemId);
                        }
                    }
                }
                // Adds the main-base store when the caller asks for it or the character stays with
                // the mother ship: 3 on the ship plus 5 in the base gives 8, and without either
                // condition the result is 3.
                if (includeStoreItem || context.GetLBCharacter().IsStayWithMotherShip())
                {
                    itemCount += context.GetLBItemStore().GetMSStoreItemCountById(itemType, itemId);
                }
            }
            return itemCount;
        }

        /// <summary>
        /// Counts only the main-base store, ignoring any ship; returns 0 without a
        /// ProjectXPlayerContext.
        /// </summary>
        public static int GetCurrentItemCountInItemStore(StoreItemType itemType, int itemId)
        {
            var context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context == null)
            {
                return 0;
            }
            return context.GetLBItemStore().GetMSStoreItemCountById(itemType, itemId);
        }

        /// <summary>
        /// Returns true when the item has no tech requirements, including item types
        /// GetItemTechDependenceList does not handle, and false once any required tech is missing
        /// or below its level.
        /// </summary>
        public static bool CheckCurrItemTechDependence(StoreItemType itemType, object config)
        {
            var techDependenceList = GetItemTechDependenceList(itemType, config);
            if (techDependenceList == null || techDependenceList.Count == 0)
            {
                return true;
            }
            foreach (var  techDepence in techDependenceList)
            {
                // PlayerCtx is read again on each pass; when it is null the check is skipped, so
                // the method ends up returning true.
                if (PlayerCtx != null)
                {
                    var techItemClient = PlayerCtx.GetLBTech().GetTechById(techDepence.Id);
                    // A tech the player does not have counts as failed, the same as one below the
                    // required level: level 2 against a need of 3 returns false.
                    if (techItemClient == null || techItemClient.GetLevel() < techDepence.Level)
                    {
                        return false;
                    }
                }
            }

            return true;
           
        }
        
        /// <summary>
        /// Only blueprints, equips and weapons carry dependency lists; any other type returns null.
        /// config must be the config class that matches itemType, because the cast result is used
        /// directly.
        /// </summary>
        public static List<ConfIdLevelInfo> GetItemTechDependenceList(StoreItemType itemType, object config)
        {
            List<ConfIdLevelInfo> techDependenceList = null;
            switch (itemType)
            {
                case StoreItemType.StoreItemType_ProduceBlueprint:
                {
                    var bluePrintConfig = config as ConfigDataProduceBlueprintInfo;
                    techDependenceList = bluePrintConfig.DependTechList;
                    break;
                }
                case StoreItemType.StoreItemType_Equip:
                {
                    var equipConfig = config as ConfigDataShipEquipInfo;
                    techDependenceList = equipConfig.DependTechList;
                    break;
                }
                case StoreItemType.StoreItemType_Weapon:
                {
                    var weaponConfig = config as ConfigDataWeaponInfo;
                    techDependenceList = weaponConfig.DependTechList;
                    break;
                }
            }

            return techDependenceList;
        }

        /// <summary>
        /// Appends the PassiveSkill icons of every tech the item depends on, then of every related
        /// tech.
        /// </summary>
        public static void CollectItemDepenceAndRelativeTechIcon(StoreItemType itemType, object config, List<string> resList)
        {
            List<ConfIdLevelInfo> techDependenceList = null;
            List<int> techRelativeList = null;
            switch (itemType)
            {
                case StoreItemType.StoreItemType_ProduceBlueprint:
                {
                    var bluePrintConfig = config as ConfigDataProduceBlueprintInfo;
                    techDependenceList = bluePrintConfig.DependTechList;
                    // Blueprints have no related techs here, so an empty list lets the second loop
                    // run without a null check.
                    techRelativeList = new List<int>();
                    break;
                }
                case StoreItemType.StoreItemType_Ship:
                {
                    var shipConfig = config as ConfigDataSpaceShipInfo;
                    // Ships have only related techs; the empty dependency list plays the same
                    // role.
                    techDependenceList = new List<ConfIdLevelInfo>();
                    techRelativeList = shipConfig.RelativeTechList;
                    break;
                }
                case StoreItemType.StoreItemType_Equip:
                {
                    var equipConfig = config as ConfigDataShipEquipInfo;
                    techDependenceList = equipConfig.DependTechList;
                    techRelativeList = equipConfig.RelativeTechList;
                    break;
                }
                case StoreItemType.StoreItemType_Weapon:
                {
                    var weaponConfig = config as ConfigDataWeaponInfo;
                    techDependenceList = weaponConfig.DependTechList;
                    techRelativeList = weaponConfig.RelativeTechList;
                    break;
                }
                default:
                {
                    // Other item types add nothing and leave the list unchanged.
                    return;
                }
            }
            
            // No repeat check is made, so a tech in both lists, or already in resList, adds its
            // icon again.
            foreach (var techDependence in techDependenceList)
            {
                var configDataTechInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(techDependence.Id);
                resList.Add(CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", configDataTechInfo.IconArtResString));
            }
            
            foreach (var techRelative in techRelativeList)
            {
                var configDataTechInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(techRelative);
                resList.Add(CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", configDataTechInfo.IconArtResString));
            }
        }

        /// <summary>
        /// Read fresh on each use, so it follows any change of GameManager's player context; it is
        /// null when that context is not a ProjectXPlayerContext.
        /// </summary>
        private static ProjectXPlayerContext PlayerCtx => GameManager.Instance.PlayerContext as ProjectXPlayerContext;
    }
}
