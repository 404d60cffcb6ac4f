/*
 * Translates a store item into what the client UI shows: sprite paths, localisation string keys,
 * rank and size data, sale price, and shop and blueprint classifications. The item can arrive as
 * an ILBStoreItemClient or as a StoreItemType plus either a config id or an untyped config row.
 * Most members switch on StoreItemType, cast the row to the matching ConfigData class and read one
 * field, so the type and the row must belong together. Id-based overloads fetch the row through
 * GetItemConfigData, which logs a miss, and then reuse the row-based overload. No state is kept;
 * the tables behind LBStoreItem and ConfigDataHelper.ConfigDataLoader must be loaded before any
 * call.
 */
using System.Collections.Generic;
using System.Diagnostics;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Holds no fields and has only static members, so calls are independent of each other and need
    /// no instance. The protected members can be reached only from here and from derived classes.
    /// </summary>
    public class ClientStoreItemBaseHelper
    {
        /// <summary>
        /// Fetches the untyped config row for an item through LBStoreItem. The result is null when
        /// no row matches; callers such as GetItemIconResFullPath, GetItemNameStringKey and
        /// IsStoreItemRecommend rely on that null rather than on an exception.
        /// </summary>
        public static object GetItemConfigData(StoreItemType itemType, int configId)
        {
            // The argument order is reversed here: LBStoreItem takes the config id first and the
            // item type second, unlike this method's own parameters. Swapping them compiles only
            // if the types allow it, so keep the order when editing.
            object confData = LBStoreItem.GetStoreItemConfigData(configId, itemType);
            // A miss is logged with the type, the id and the current stack trace, so the caller
            // that asked for the missing row shows up in the log. The null is still returned to
            // the caller rather than thrown.
            if (confData == null)
            {
                Debug.LogError(string.Format("GetItemConfigData(StoreItemType {0}, int {1})==null ExtractStackTrace={2}",
                    itemType, configId, UnityEngine.StackTraceUtility.ExtractStackTrace()));
            }

            return confData;
        }

        /// <summary>
        /// Overload that reads the type from the item and applies the type-only rule below; the
        /// item itself must not be null, since GetItemType is called on it directly.
        /// </summary>
        public static bool CanSale(ILBStoreItemClient item)
        {
            return CanSale(item.GetItemType());
        }

        /// <summary>
        /// Sale permission depends only on the item type. Quest items and minerals are refused, and
        /// every other value, StoreItemType_Currency and any type added later included, is allowed
        /// unless a case is added here.
        /// </summary>
        public static bool CanSale(StoreItemType itemType)
        {
            if (itemType == StoreItemType.StoreItemType_QuestItem)
            {
                return false;
            }

            if (itemType == StoreItemType.StoreItemType_Mineral)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Overload that reads the type from the item and applies the type-only rule below.
        /// </summary>
        public static bool CanDestory(ILBStoreItemClient item)
        {
            return CanDestory(item.GetItemType());
        }

        /// <summary>
        /// Destruction is refused only for quest items, which is narrower than the sale rule: a
        /// mineral returns true here but false from CanSale.
        /// </summary>
        public static bool CanDestory(StoreItemType itemType)
        {
            if (itemType == StoreItemType.StoreItemType_QuestItem)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the bind-on-pick flag from LBStoreItem for the given row. This method itself
        /// does no null handling or miss logging, so an unknown id is handled entirely inside
        /// LBStoreItem.
        /// </summary>
        public static bool GetStoreItemBindInfo(StoreItemType itemType, int configId)
        {
            return LBStoreItem.IsBindOnPick(configId, itemType);
        }

        /// <summary>
        /// Builds an item's icon sprite path from its config row. A null confInfo returns
        /// string.Empty, while a type with no case below, such as StoreItemType_Currency, returns
        /// null, so callers must treat both values as no icon. Currency icons come from
        /// GetItemIconResFullPath(StoreItemType, int) instead, which maps the currency id directly.
        /// </summary>
        public static string GetItemIconResFullPathWithConfigInfo(StoreItemType itemType, object confInfo)
        {
            // Shared folder prefix for every item icon built in this method. Each case passes it
            // together with the row's own IconResPath to CommonLogicUtil.GetIconSpriteResFullPath,
            // so moving the item icon folder means changing only this constant.
            const string baseIconImageResPath = "Assets/GameProject/RuntimeAssets/UI/UIImages/Item/";

            if (confInfo == null)
            {
                return string.Empty;
            }

            // Each case casts with 'as' to the config class that belongs to its type. If confInfo
            // is a row of a different class, the cast yields null and reading IconResPath throws a
            // NullReferenceException, so the type and the row must come from the same item or
            // lookup.
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Ship:
                    {
                        var spaceShip = confInfo as ConfigDataSpaceShipInfo;
                        return CommonLogicUtil.GetIconSpriteResFullPath(baseIconImageResPath, spaceShip.IconResPath);
                    }
                case StoreItemType.StoreItemType_Equip:
                    {
                        var shipEquip = confInfo as ConfigDataShipEquipInfo;
                        return CommonLogicUtil.GetIconSpriteResFullPath(baseIconImageResPath, shipEquip.IconResPath);
                    }
                case StoreItemType.StoreItemType_DroneAmmo:
                    {
                        var drone = confInfo as ConfigDataDroneInfo;
                        return CommonLogicUtil.GetIconSpriteResFullPath(baseIconImageResPath, drone.IconResPath);
                    }
                case StoreItemType.StoreItemType_MissileAmmo:
                    {
                        var missile = confInfo as ConfigDataMissileInfo;
                        return CommonLogicUtil.GetIconSpriteResFullPath(baseIconImageResPath, missile.IconResPath);
                    }
                case StoreItemType.StoreItemType_NormalAmmo:
                    {
                        var ammo = confInfo as ConfigDataAmmoInfo;
                        return CommonLogicUtil.GetIconSpriteResFullPath(baseIconImageResPath, ammo.IconResPath);
                    }
                case StoreItemType.StoreItemType_Mineral:
                    {
                        var mineral = confInfo as ConfigDataMineralTypeInfo;
                        return CommonLogicUtil.GetIconSpriteResFullPath(baseIconImageResPath, mineral.IconResPath);
                    }
                case StoreItemType.StoreItemType_Normal:
                    {
                        var normalItem = confInfo as ConfigDataNormalItemInfo;
                        return CommonLogicUtil.GetIconSpriteResFullPath(baseIconImageResPath, normalItem.IconResPath);
                    }
                case StoreItemType.StoreItemType_Weapon:
                    {
                        var weapon = confInfo as ConfigDataWeaponInfo;
                        return CommonLogicUtil.GetIconSpriteResFullPath(baseIconImageResPath, weapon.IconResPath);
                    }
                case StoreItemType.StoreItemType_Chip:
                    {
                        var chip = confInfo as ConfigDataCharChipInfo;
                        return CommonLogicUtil.GetIconSpriteResFullPath(baseIconImageResPath, chip.IconResPath);
                    }
                case StoreItemType.StoreItemType_FeatsBook:
                    {
                        var featsBook = confInfo as ConfigDataNpcCaptainFeatsBookInfo;
                        return CommonLogicUtil.GetIconSpriteResFullPath(baseIconImageResPath, featsBook.IconResPath);
                    }
                case StoreItemType.StoreItemType_ProduceBlueprint:
                    {
                        var blueprint = confInfo as ConfigDataProduceBlueprintInfo;
                        return CommonLogicUtil.GetIconSpriteResFullPath(baseIconImageResPath, blueprint.IconResPath);
                    }
                case StoreItemType.StoreItemType_CrackBox:
                    {
                        var crackBox = confInfo as ConfigDataCrackBoxInfo;
                        return CommonLogicUtil.GetIconSpriteResFullPath(baseIconImageResPath, crackBox.IconResPath);
                    }
                // Quest items still get an icon here even though CanSale and CanDestory refuse
                // them, so display and permission are decided independently.
                case StoreItemType.StoreItemType_QuestItem:
                    {
                        var item = confInfo as ConfigDataQuestItemInfo;
                        return CommonLogicUtil.GetIconSpriteResFullPath(baseIconImageResPath, item.IconResPath);
                    }
                case StoreItemType.StoreItemType_GuildProduceTemplete:
                    {
                        var templete = confInfo as ConfigDataGuildProduceTempleteInfo;
                        return CommonLogicUtil.GetIconSpriteResFullPath(baseIconImageResPath, templete.IconResPath);
                    }
                // StoreItemType_Currency and any other unlisted type reach this break and end at
                // the null return below, not at string.Empty.
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Recovers the config id from a row using the same type-to-class casts as the icon lookup.
        /// A null confInfo and an unlisted type, StoreItemType_Currency included, both return 0, so
        /// a return of 0 cannot be told apart from a real id of 0.
        /// IsStoreItemRecommend(ILBStoreItemClient, ILBStoreItemClient) uses this to turn items
        /// back into ids.
        /// </summary>
        public static int GetItemConfigId(StoreItemType itemType, object confInfo)
        {
            if (confInfo == null)
            {
                return 0;
            }

            // As in the icon lookup, a row of the wrong class makes the cast null and the ID read
            // throws, so only the null row itself is caught by the check above.
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Ship:
                    {
                        var spaceShip = confInfo as ConfigDataSpaceShipInfo;
                        return spaceShip.ID;
                    }
                case StoreItemType.StoreItemType_Equip:
                    {
                        var shipEquip = confInfo as ConfigDataShipEquipInfo;
                        return shipEquip.ID;
                    }
                case StoreItemType.StoreItemType_DroneAmmo:
                    {
                        var drone = confInfo as ConfigDataDroneInfo;
                        return drone.ID;
                    }
                case StoreItemType.StoreItemType_MissileAmmo:
                    {
                        var missile = confInfo as ConfigDataMissileInfo;
                        return missile.ID;
                    }
                case StoreItemType.StoreItemType_NormalAmmo:
                    {
                        var ammo = confInfo as ConfigDataAmmoInfo;
                        return ammo.ID;
                    }
                case StoreItemType.StoreItemType_Mineral:
                    {
                        var mineral = confInfo as ConfigDataMineralTypeInfo;
                        return mineral.ID;
                    }
                case StoreItemType.StoreItemType_Normal:
                    {
                        var normalItem = confInfo as ConfigDataNormalItemInfo;
                        return normalItem.ID;
                    }
                case StoreItemType.StoreItemType_Weapon:
                    {
                        var weapon = confInfo as ConfigDataWeaponInfo;
                        return weapon.ID;
                    }
                case StoreItemType.StoreItemType_Chip:
                    {
                        var chip = confInfo as ConfigDataCharChipInfo;
                        return chip.ID;
                    }
                case StoreItemType.StoreItemType_FeatsBook:
                    {
                        var featsBook = confInfo as ConfigDataNpcCaptainFeatsBookInfo;
                        return featsBook.ID;
                    }
                case StoreItemType.StoreItemType_ProduceBlueprint:
                    {
                        var blueprint = confInfo as ConfigDataProduceBlueprintInfo;
                        return blueprint.ID;
                    }
                case StoreItemType.StoreItemType_CrackBox:
                    {
                        var crackBox = confInfo as ConfigDataCrackBoxInfo;
                        return crackBox.ID;
                    }
                case StoreItemType.StoreItemType_QuestItem:
                    {
                        var item = confInfo as ConfigDataQuestItemInfo;
                        return item.ID;
                    }
                case StoreItemType.StoreItemType_GuildProduceTemplete:
                    {
                        var templete = confInfo as ConfigDataGuildProduceTempleteInfo;
                        return templete.ID;
                    }
                default:
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Icon path from a type and a config id. Currencies are not looked up in any table: the id
        /// is cast straight to CurrencyType and mapped to a fixed sprite. Every other type goes
        /// through GetItemConfigData, which logs a miss, and then through
        /// GetItemIconResFullPathWithConfigInfo. Example: (StoreItemType_Currency,
        /// (int)CurrencyType_RealMoney) returns the RealMoney sprite without touching config
        /// tables.
        /// </summary>
        public static string GetItemIconResFullPath(StoreItemType itemType, int confId)
        {
            if (itemType == StoreItemType.StoreItemType_Currency)
            {
                // For currency items the config id doubles as the CurrencyType value, so the id
                // passed in must be the numeric CurrencyType of that currency.
                var currencyType = (CurrencyType)confId;
                switch (currencyType)
                {
                    // Each returned path ends in '@' followed by a sprite name that matches the
                    // file name; the loader that consumes these strings expects that form.
                    case CurrencyType.CurrencyType_BindMoney:
                        return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/BindMoney.png@BindMoney";
                    case CurrencyType.CurrencyType_RealMoney:
                        return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/RealMoney.png@RealMoney";
                    case CurrencyType.CurrencyType_TradeMoney:
                        return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/TradeMoney.png@TradeMoney";
                    // All seven CreditCurrency values return the same honor01 sprite, so giving
                    // one of them its own icon means replacing only its line.
                    case CurrencyType.CurrencyType_CreditCurrency_One: return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/honor01.png@honor01";
                    case CurrencyType.CurrencyType_CreditCurrency_ECD: return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/honor01.png@honor01";
                    case CurrencyType.CurrencyType_CreditCurrency_NEF: return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/honor01.png@honor01";
                    case CurrencyType.CurrencyType_CreditCurrency_RS: return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/honor01.png@honor01";
                    case CurrencyType.CurrencyType_CreditCurrency_OE: return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/honor01.png@honor01";
                    case CurrencyType.CurrencyType_CreditCurrency_USG: return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/honor01.png@honor01";
                    case CurrencyType.CurrencyType_CreditCurrency_CIV: return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/honor01.png@honor01";
                    // PanGala and GuildGala reuse the trade and Bonus sprites from the same
                    // folder.
                    case CurrencyType.CurrencyType_PanGala: return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/trade.png@trade";
                    case CurrencyType.CurrencyType_GuildGala: return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Bonus.png@Bonus";
                }
            }
            else
            {
                // A missing row gives null from GetItemConfigData, which the next call turns into
                // string.Empty after the miss has been logged.
                object confInfo = GetItemConfigData(itemType, confId);
                return GetItemIconResFullPathWithConfigInfo(itemType, confInfo);
            }

            // Reached only for a currency whose CurrencyType has no case above, so an unknown
            // currency gives null while an unknown config row gives string.Empty.
            return null;
        }

        /// <summary>
        /// Battle-screen counterpart of the currency icons: the same CurrencyType cases, but
        /// sprites taken from the Battle folder, with all seven credit currencies sharing
        /// CreditCurrency_One. Unlike GetItemIconResFullPath, an unlisted currency returns
        /// string.Empty here, not null.
        /// </summary>
        public static string GetBattleCurrencyIconResFullPath(CurrencyType currencyType)
        {
            switch (currencyType)
            {
                case CurrencyType.CurrencyType_BindMoney:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/BindMoney.png@BindMoney";
                case CurrencyType.CurrencyType_RealMoney:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/RealMoney.png@RealMoney";
                case CurrencyType.CurrencyType_TradeMoney:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/TradeMoney.png@TradeMoney";
                case CurrencyType.CurrencyType_CreditCurrency_One: return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/CreditCurrency_One.png@CreditCurrency_One";
                case CurrencyType.CurrencyType_CreditCurrency_ECD: return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/CreditCurrency_One.png@CreditCurrency_One";
                case CurrencyType.CurrencyType_CreditCurrency_NEF: return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/CreditCurrency_One.png@CreditCurrency_One";
                case CurrencyType.CurrencyType_CreditCurrency_RS: return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/CreditCurrency_One.png@CreditCurrency_One";
                case CurrencyType.CurrencyType_CreditCurrency_OE: return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/CreditCurrency_One.png@CreditCurrency_One";
                case CurrencyType.CurrencyType_CreditCurrency_USG: return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/CreditCurrency_One.png@CreditCurrency_One";
                case CurrencyType.CurrencyType_CreditCurrency_CIV: return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/CreditCurrency_One.png@CreditCurrency_One";
                case CurrencyType.CurrencyType_PanGala: return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/trade.png@trade";
                case CurrencyType.CurrencyType_GuildGala: return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/Bonus.png@Bonus";
            }

            return string.Empty;
        }

        /// <summary>
        /// Uses the row the item already holds, so there is no id lookup and no miss logging; a
        /// null row gives string.Empty and a currency item gives null.
        /// </summary>
        public static string GetItemIconResFullPath(ILBStoreItemClient item)
        {
            return GetItemIconResFullPathWithConfigInfo(item.GetItemType(), item.GetConfigInfo<object>());
        }

        /// <summary>
        /// Overload that reads the type and the row from the item and applies the row-based badge
        /// choice below.
        /// </summary>
        public static string GetItemLeftBottomIconResFullPath(ILBStoreItemClient item)
        {
            return GetItemLeftBottomIconResFullPath(item.GetItemType(), item.GetConfigInfo<object>());
        }

        /// <summary>
        /// Picks the small corner badge of an item. Weapons always show the high-slot badge,
        /// equipment shows the badge of its own SlotType, ships show the badge of their ShipType,
        /// and blueprints show the badge of the item they produce. A null confInfo and every other
        /// type return string.Empty.
        /// </summary>
        public static string GetItemLeftBottomIconResFullPath(StoreItemType itemType, object confInfo)
        {
            if (confInfo == null)
            {
                return string.Empty;
            }

            switch (itemType)
            {
                case StoreItemType.StoreItemType_Weapon:
                    // Weapons read no slot field here; they are always given the
                    // ShipEquipSlotType_High badge, and confInfo is only checked for null.
                    return GetSlotTypeIconResPathBySlotType(ShipEquipSlotType.ShipEquipSlotType_High);
                case StoreItemType.StoreItemType_Equip:
                    {
                        var shipEquip = confInfo as ConfigDataShipEquipInfo;
                        return GetSlotTypeIconResPathBySlotType(shipEquip.SlotType);
                    }
                case StoreItemType.StoreItemType_Ship:
                    {
                        var spaceShip = confInfo as ConfigDataSpaceShipInfo;
                        // Ship badges come from GetShipTypeIconByShipType, which logs an error for
                        // ship types it does not know.
                        return GetShipTypeIconByShipType(spaceShip.Type);
                    }
                case StoreItemType.StoreItemType_ProduceBlueprint:
                    {
                        var blueprint = confInfo as ConfigDataProduceBlueprintInfo;
                        // Resolves the product row and re-enters this method with the product's
                        // type, so a blueprint for an equipment item shows that equipment's slot
                        // badge and a blueprint for a ship shows the ship type badge.
                        return GetBlueprintLeftBottomSlotResFullPath(blueprint);
                    }
                default:
                    break;
            }

            return string.Empty;
        }

        /// <summary>
        /// Maps the high, middle and low slot types to ItemStore badges; any other slot value
        /// returns string.Empty.
        /// </summary>
        protected static string GetSlotTypeIconResPathBySlotType(ShipEquipSlotType slotType)
        {
            switch (slotType)
            {
                case ShipEquipSlotType.ShipEquipSlotType_High:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/HighSlotImage.png@HighSlotImage";
                case ShipEquipSlotType.ShipEquipSlotType_Middle:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/MiddleSlotImage.png@MiddleSlotImage";
                case ShipEquipSlotType.ShipEquipSlotType_Low:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/LowSlotImage.png@LowSlotImage";
                default:
                    break;
            }

            return string.Empty;
        }

        /// <summary>
        /// Chain of equality checks over seven ship types. Any other value, for example
        /// ShipType_Carrier, which GetShipTypeDescStringKey does handle, logs an error through
        /// CommonLogHelper and returns string.Empty.
        /// </summary>
        public static string GetShipTypeIconByShipType(ShipType shipType)
        {
            if (shipType == ShipType.ShipType_Frigate)
            {
                return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Battle_Ship_FF.png@Icon_UI_Battle_Ship_FF";
            }

            if (shipType == ShipType.ShipType_Destroyer)
            {
                return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Battle_Ship_DD.png@Icon_UI_Battle_Ship_DD";
            }

            if (shipType == ShipType.ShipType_Cruiser)
            {
                return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Battle_Ship_CA.png@Icon_UI_Battle_Ship_CA";
            }

            if (shipType == ShipType.ShipType_BattleCruiser)
            {
                return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Battle_Ship_BC.png@Icon_UI_Battle_Ship_BC";
            }

            if (shipType == ShipType.ShipType_BattleShip)
            {
                return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Battle_Ship_BB.png@Icon_UI_Battle_Ship_BB";
            }

            if (shipType == ShipType.ShipType_Industry)
            {
                return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Battle_Ship_IN.png@Icon_UI_Battle_Ship_IN";
            }

            if (shipType == ShipType.ShipType_Flagship)
            {
                return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Battle_Ship_DN.png@Icon_UI_Battle_Ship_DN";
            }

            // An error is logged and an empty path returned, so an unmapped ship type blanks its
            // badge without throwing.
            CommonLogHelper.LogImp.ErrorLog(true, "Get Ship Type Icon Path Faill");
            return string.Empty;
        }

        /// <summary>
        /// Rank comes from the config row through LBStoreItem.GetStoreItemRank, which takes only
        /// the row, so the item type is not passed.
        /// </summary>
        public static RankType GetItemRankLevel(ILBStoreItemClient item)
        {
            return GetItemRankLevel(item.GetConfigInfo<object>());
        }

        /// <summary>
        /// Two steps: row to RankType, then RankType to the NameStrKey of its ConfigDataRankInfo;
        /// an invalid rank ends as null.
        /// </summary>
        public static string GetItemRankLevelStrKey(ILBStoreItemClient item)
        {
            var rankType = GetItemRankLevel(item.GetConfigInfo<object>());
            return GetItemRankLevelStrFKey(rankType);
        }

        /// <summary>
        /// Row-based rank lookup; the row-only signature means any config class can be passed, and
        /// the result depends on how LBStoreItem reads it.
        /// </summary>
        public static RankType GetItemRankLevel(object configInfo)
        {
            return LBStoreItem.GetStoreItemRank(configInfo);
        }

        /// <summary>
        /// Same two steps as the item overload, starting from a row the caller already holds.
        /// </summary>
        public static string GetItemRankLevelStrKey(object configInfo)
        {
            RankType rankType = LBStoreItem.GetStoreItemRank(configInfo);
            return GetItemRankLevelStrFKey(rankType);
        }

        /// <summary>
        /// Returns null for RankType_Invalid without touching config. Any other value indexes the
        /// rank table by its numeric value.
        /// </summary>
        public static string GetItemRankLevelStrFKey(RankType rankType)
        {
            if (rankType == RankType.RankType_Invalid)
            {
                return null;
            }

            ConfigDataRankInfo rankInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataRankInfo((int)rankType);
            // NameStrKey is read from the loader result without a null check, so the rank table
            // needs a row for every RankType other than RankType_Invalid that can reach this line.
            return rankInfo.NameStrKey;
        }

        /// <summary>
        /// Shadowed tier badge for T1 to T3 from the ItemStore folder; any other RankType,
        /// RankType_Invalid included, returns string.Empty.
        /// </summary>
        public static string GetItemRankLevelResFullPath(RankType type)
        {
            switch (type)
            {
                case RankType.RankType_T1:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/T1Image.png@T1Image";
                case RankType.RankType_T2:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/T2Image.png@T2Image";
                case RankType.RankType_T3:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/T3Image.png@T3Image";
                default:
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Large tier image from the Hangar folder, with the same T1 to T3 coverage and the same
        /// string.Empty fallback as GetItemRankLevelResFullPath.
        /// </summary>
        public static string GetItemRankBigImageResFullPath(RankType type)
        {
            switch (type)
            {
                case RankType.RankType_T1:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/T1BigImage.png@T1BigImage";
                case RankType.RankType_T2:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/T2BigImage.png@T2BigImage";
                case RankType.RankType_T3:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/T3BigImage.png@T3BigImage";
                default:
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Shadow-free tier badge; the three sprites differ from GetItemRankLevelResFullPath only
        /// in file and sprite name, and anything else returns string.Empty.
        /// </summary>
        public static string GetItemRankLevelResFullPathWithoutShadow(RankType type)
        {
            switch (type)
            {
                case RankType.RankType_T1:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/T1.png@T1";
                case RankType.RankType_T2:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/T2.png@T2";
                case RankType.RankType_T3:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/T3.png@T3";
                default:
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Sub-rank counterpart of GetItemRankLevel: the row is passed to
        /// LBStoreItem.GetStoreItemSubRank and the item type plays no part.
        /// </summary>
        public static SubRankType GetItemSubRankLevel(ILBStoreItemClient item)
        {
            return GetItemSubRankLevel(item.GetConfigInfo<object>());
        }

        /// <summary>
        /// Row to SubRankType, then SubRankType to its name key; an invalid sub-rank ends as null.
        /// </summary>
        public static string GetItemSubRankLevelStrKey(ILBStoreItemClient item)
        {
            SubRankType subRankType = GetItemSubRankLevel(item.GetConfigInfo<object>());
            return GetItemSubRankLevelStrKey(subRankType);
        }

        public static SubRankType GetItemSubRankLevel(object configInfo)
        {
            return LBStoreItem.GetStoreItemSubRank(configInfo);
        }

        /// <summary>
        /// Same two steps as the item overload, for a row the caller already holds.
        /// </summary>
        public static string GetItemSubRankLevelStrKey(object configInfo)
        {
            SubRankType subRankType = LBStoreItem.GetStoreItemSubRank(configInfo);
            return GetItemSubRankLevelStrKey(subRankType);
        }

        /// <summary>
        /// Returns null for SubRankType_Invalid; every other value indexes the sub-rank table by
        /// number.
        /// </summary>
        public static string GetItemSubRankLevelStrKey(SubRankType subRankType)
        {
            if (subRankType == SubRankType.SubRankType_Invalid)
            {
                return null;
            }

            ConfigDataSubRankInfo rankInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSubRankInfo((int)subRankType);
            // NameStrKey is read without a null check, so a sub-rank value with no table row
            // throws here.
            return rankInfo.NameStrKey;
        }

        /// <summary>
        /// Shadowed sub-rank badge for S1 to S5, with sprites named R1 to R5; any other value
        /// returns string.Empty.
        /// </summary>
        public static string GetItemSubRankLevelResFullPath(SubRankType type)
        {
            switch (type)
            {
                case SubRankType.SubRankType_S1:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R1Image.png@R1Image";
                case SubRankType.SubRankType_S2:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R2Image.png@R2Image";
                case SubRankType.SubRankType_S3:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R3Image.png@R3Image";
                case SubRankType.SubRankType_S4:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R4Image.png@R4Image";
                case SubRankType.SubRankType_S5:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R5Image.png@R5Image";
                default:
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Shadow-free sub-rank badge with the same S1 to S5 coverage and the same string.Empty
        /// fallback.
        /// </summary>
        public static string GetItemSubRankLevelResFullPathWithOutShadow(SubRankType type)
        {
            switch (type)
            {
                case SubRankType.SubRankType_S1:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R1.png@R1";
                case SubRankType.SubRankType_S2:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R2.png@R2";
                case SubRankType.SubRankType_S3:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R3.png@R3";
                case SubRankType.SubRankType_S4:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R4.png@R4";
                case SubRankType.SubRankType_S5:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/R5.png@R5";
                default:
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Resolves the row's SubRankType first and then the hex string for that sub-rank.
        /// </summary>
        public static string GetItemSubRankLevelColorStr(object configInfo)
        {
            SubRankType subRankType = GetItemSubRankLevel(configInfo);
            return GetItemSubRankLevelColorStr(subRankType);
        }

        /// <summary>
        /// Returns an eight-hex-digit string for each of S1 to S5. There is no default label: an
        /// invalid or unlisted SubRankType drops out of the switch and gets the S1 value at the
        /// end, so an unranked item is given the same string as S1 rather than an empty one.
        /// </summary>
        public static string GetItemSubRankLevelColorStr(SubRankType subRank)
        {
            switch (subRank)
            {
                case SubRankType.SubRankType_S1:
                    return "8e959dff";

                case SubRankType.SubRankType_S2:
                    return "589b52ff";

                case SubRankType.SubRankType_S3:
                    return "528ec3ff";

                case SubRankType.SubRankType_S4:
                    return "954ad7ff";

                case SubRankType.SubRankType_S5:
                    return "e88b12ff";
            }

            return "8e959dff";
        }

        /// <summary>
        /// Overload that reads the type and the row from the item; no id lookup or miss logging
        /// happens on this path.
        /// </summary>
        public static string GetItemNameStringKey(ILBStoreItemClient item)
        {
            return GetItemNameStringKey(item.GetItemType(), item.GetConfigInfo<object>());
        }

        /// <summary>
        /// Id-based overload: a missing row is logged by GetItemConfigData and then comes back as
        /// string.Empty from the row overload.
        /// </summary>
        public static string GetItemNameStringKey(StoreItemType itemType, int itemId)
        {
            object confInfo = GetItemConfigData(itemType, itemId);
            return GetItemNameStringKey(itemType, confInfo);
        }

        /// <summary>
        /// Name string key read straight from the row. Unlike the icon and id lookups,
        /// StoreItemType_Currency is covered here through ConfigDataCurrencyInfo. A null confInfo
        /// gives string.Empty, a type outside these cases gives null, and a row of the wrong class
        /// throws on the NameStrKey read.
        /// </summary>
        public static string GetItemNameStringKey(StoreItemType itemType, object confInfo)
        {
            if (confInfo == null)
            {
                return string.Empty;
            }

            switch (itemType)
            {
                case StoreItemType.StoreItemType_Ship:
                    {
                        var spaceShip = confInfo as ConfigDataSpaceShipInfo;
                        return spaceShip.NameStrKey;
                    }
                case StoreItemType.StoreItemType_Equip:
                    {
                        var shipEquip = confInfo as ConfigDataShipEquipInfo;
                        return shipEquip.NameStrKey;
                    }
                case StoreItemType.StoreItemType_DroneAmmo:
                    {
                        var drone = confInfo as ConfigDataDroneInfo;
                        return drone.NameStrKey;
                    }
                case StoreItemType.StoreItemType_MissileAmmo:
                    {
                        var missile = confInfo as ConfigDataMissileInfo;
                        return missile.NameStrKey;
                    }
                case StoreItemType.StoreItemType_NormalAmmo:
                    {
                        var ammo = confInfo as ConfigDataAmmoInfo;
                        return ammo.NameStrKey;
                    }
                case StoreItemType.StoreItemType_Normal:
                    {
                        var normalItem = confInfo as ConfigDataNormalItemInfo;
                        return normalItem.NameStrKey;
                    }
                case StoreItemType.StoreItemType_Weapon:
                    {
                        var weapon = confInfo as ConfigDataWeaponInfo;
                        return weapon.NameStrKey;
                    }
                case StoreItemType.StoreItemType_Mineral:
                    {
                        var mineral = confInfo as ConfigDataMineralTypeInfo;
                        return mineral.NameStrKey;
                    }
                case StoreItemType.StoreItemType_Chip:
                    {
                        var chip = confInfo as ConfigDataCharChipInfo;
                        return chip.NameStrKey;
                    }
                case StoreItemType.StoreItemType_FeatsBook:
                    {
                        var featsBook = confInfo as ConfigDataNpcCaptainFeatsBookInfo;
                        return featsBook.NameStrKey;
                    }
                case StoreItemType.StoreItemType_ProduceBlueprint:
                    {
                        var blueprint = confInfo as ConfigDataProduceBlueprintInfo;
                        return blueprint.NameStrKey;
                    }
                case StoreItemType.StoreItemType_CrackBox:
                    {
                        var crackBox = confInfo as ConfigDataCrackBoxInfo;
                        return crackBox.NameStrKey;
                    }
                case StoreItemType.StoreItemType_QuestItem:
                    {
                        var item = confInfo as ConfigDataQuestItemInfo;
                        return item.NameStrKey;
                    }
                case StoreItemType.StoreItemType_GuildProduceTemplete:
                    {
                        var templete = confInfo as ConfigDataGuildProduceTempleteInfo;
                        return templete.NameStrKey;
                    }
                // Currency rows are read as ConfigDataCurrencyInfo, so a currency item's row must
                // be of that class for this case to work.
                case StoreItemType.StoreItemType_Currency:
                    {
                        var currency = confInfo as ConfigDataCurrencyInfo;
                        return currency.NameStrKey;
                    }
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Size class of an item, read through the row-based overload below, with its S fallback
        /// for a null row.
        /// </summary>
        public static ShipSizeType GetItemSizeType(ILBStoreItemClient item)
        {
            return GetItemSizeType(item.GetItemType(), item.GetConfigInfo<object>());
        }
        /// <summary>
        /// Size badge path for S, M, L and N. ShipSizeType_XL and ShipSizeType_Invalid have no case
        /// and return string.Empty, although GetItemSizeTypeStringKey does return a key for XL.
        /// </summary>
        public static string GetItemSizeTypeResFullPath(ShipSizeType sizeType)
        {
            switch (sizeType)
            {
                case ShipSizeType.ShipSizeType_S:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/S.png@S";
                case ShipSizeType.ShipSizeType_M:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/M.png@M";
                case ShipSizeType.ShipSizeType_L:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/L.png@L";
                case ShipSizeType.ShipSizeType_N:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/N.png@N";
                default:
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Reads the size class from the row. There are two different fallbacks: a null confInfo
        /// returns ShipSizeType_S, while a present row of a type with no case, such as ships,
        /// minerals or normal items, returns ShipSizeType_Invalid. Blueprints take the size of the
        /// item they produce through GetBlueprintSizeType.
        /// </summary>
        public static ShipSizeType GetItemSizeType(StoreItemType itemType, object confInfo)
        {
            if (confInfo == null)
            {
                // Null rows report S, so GetItemSizeTypeStringKey still looks up string 61 for
                // them and returns its key rather than string.Empty.
                return ShipSizeType.ShipSizeType_S;
            }

            // Stays Invalid for every type that has no case below.
            ShipSizeType sizeType = ShipSizeType.ShipSizeType_Invalid;

            switch (itemType)
            {
                case StoreItemType.StoreItemType_Equip:
                    {
                        var shipEquip = confInfo as ConfigDataShipEquipInfo;
                        sizeType = shipEquip.SizeType;
                        break;
                    }
                case StoreItemType.StoreItemType_DroneAmmo:
                    {
                        var drone = confInfo as ConfigDataDroneInfo;
                        sizeType = drone.SizeType;
                        break;
                    }
                case StoreItemType.StoreItemType_MissileAmmo:
                    {
                        var missile = confInfo as ConfigDataMissileInfo;
                        sizeType = missile.SizeType;
                        break;
                    }
                case StoreItemType.StoreItemType_NormalAmmo:
                    {
                        var ammo = confInfo as ConfigDataAmmoInfo;
                        sizeType = ammo.SizeType;
                        break;
                    }
                case StoreItemType.StoreItemType_Weapon:
                    {
                        var weapon = confInfo as ConfigDataWeaponInfo;
                        sizeType = weapon.SizeType;
                        break;
                    }
                case StoreItemType.StoreItemType_CrackBox:
                    {
                        // Crack boxes carry their own SizeType field, like ammo, weapons and
                        // equipment.
                        var replaceCell = confInfo as ConfigDataCrackBoxInfo;
                        sizeType = replaceCell.SizeType;
                        break;
                    }
                case StoreItemType.StoreItemType_ProduceBlueprint:
                    {
                        var blueprint = confInfo as ConfigDataProduceBlueprintInfo;
                        // For a blueprint whose product is a ship, the nested call re-enters this
                        // switch with StoreItemType_Ship and gets ShipSizeType_Invalid, since
                        // ships have no case here.
                        sizeType = GetBlueprintSizeType(blueprint);
                        break;
                    }
                default:
                    break;
            }

            return sizeType;
        }

        public static string GetItemSizeTypeStringKey(ILBStoreItemClient item)
        {
            return GetItemSizeTypeStringKey(item.GetItemType(), item.GetConfigInfo<object>());
        }

        /// <summary>
        /// Maps the size class to a string-table id, 61 to 65 for S, M, L, XL and N, and returns
        /// that row's ValueStrKey. Invalid or unlisted sizes keep the starting id of -1 and return
        /// string.Empty. Example: an equipment row with SizeType M sets 62 and returns
        /// GetConfigDataStringTable(62).ValueStrKey.
        /// </summary>
        public static string GetItemSizeTypeStringKey(StoreItemType itemType, object confInfo)
        {
            int stringId = -1;
            ShipSizeType sizeType = GetItemSizeType(itemType, confInfo);
            switch (sizeType)
            {
                case ShipSizeType.ShipSizeType_Invalid:
                    break;
                case ShipSizeType.ShipSizeType_S:
                    {
                        stringId = 61;
                        break;
                    }
                case ShipSizeType.ShipSizeType_M:
                    {
                        stringId = 62;
                        break;
                    }
                case ShipSizeType.ShipSizeType_L:
                    {
                        stringId = 63;
                        break;
                    }
                case ShipSizeType.ShipSizeType_XL:
                    {
                        stringId = 64;
                        break;
                    }
                case ShipSizeType.ShipSizeType_N:
                    {
                        stringId = 65;
                        break;
                    }
                default:
                    break;
            }

            // Only a positive id reaches the table, so the -1 starting value never triggers a
            // lookup; the ValueStrKey read assumes the row for the chosen id exists.
            if (stringId > 0)
            {
                var configData = ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable(stringId);
                return configData.ValueStrKey;
            }
            return string.Empty;
        }

        /// <summary>
        /// Overload that takes the type from the item; the row is not needed for this key.
        /// </summary>
        public static string GetItemGeneralTypeDescStringKey(ILBStoreItemClient item)
        {
            return GetItemGeneralTypeDescStringKey(item.GetItemType());
        }

        /// <summary>
        /// Broad category key per item type, taken from fixed StringTableId entries through
        /// CommonLogicUtil. The three ammo kinds share the AmmoType key. StoreItemType_Normal,
        /// StoreItemType_Currency, StoreItemType_GuildProduceTemplete and any other unlisted type
        /// return null.
        /// </summary>
        public static string GetItemGeneralTypeDescStringKey(StoreItemType itemType)
        {
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Ship:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_ShipType);
                case StoreItemType.StoreItemType_Equip:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_EquipType);
                case StoreItemType.StoreItemType_Weapon:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_WeaponType);
                case StoreItemType.StoreItemType_NormalAmmo:
                case StoreItemType.StoreItemType_MissileAmmo:
                case StoreItemType.StoreItemType_DroneAmmo:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_AmmoType);
                case StoreItemType.StoreItemType_Mineral:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_MineralType);
                case StoreItemType.StoreItemType_Chip:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_ChipType);
                case StoreItemType.StoreItemType_FeatsBook:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_FeatsBookType);
                case StoreItemType.StoreItemType_ProduceBlueprint:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_ProduceBlueprintType);
                case StoreItemType.StoreItemType_CrackBox:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_CrackBoxType);
                case StoreItemType.StoreItemType_QuestItem:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_QuestItemType);
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Overload that reads the type and the row from the item.
        /// </summary>
        public static string GetItemDetailTypeDescStringKey(ILBStoreItemClient item)
        {
            return GetItemDetailTypeDescStringKey(item.GetItemType(), item.GetConfigInfo<object>());
        }

        /// <summary>
        /// Finer type key chosen from a type-specific field of the row: ShipType, EquipType,
        /// DroneType, ammo Category, NormalItemType or WeaponType. Missile ammo gets one fixed key
        /// and never reads confInfo. There is no null check, so the other listed types need a
        /// matching non-null row; unlisted types return string.Empty.
        /// </summary>
        public static string GetItemDetailTypeDescStringKey(StoreItemType itemType, object confInfo)
        {
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Ship:
                    {
                        var spaceShip = confInfo as ConfigDataSpaceShipInfo;
                        return GetShipTypeDescStringKey(spaceShip.Type);
                    }
                case StoreItemType.StoreItemType_Equip:
                    {
                        var shipEquip = confInfo as ConfigDataShipEquipInfo;
                        // GetEquipTypeDescStringKey returns string.Empty for every EquipType, so
                        // equipment yields an empty detail key on this path.
                        return GetEquipTypeDescStringKey(shipEquip.Type);
                    }
                case StoreItemType.StoreItemType_DroneAmmo:
                    {
                        var drone = confInfo as ConfigDataDroneInfo;
                        return GetDroneTypeDescStringKey(drone.Type);
                    }
                case StoreItemType.StoreItemType_MissileAmmo:
                    {
                        // Missile ammo ignores confInfo entirely, so a null row is harmless for
                        // this one case.
                        return GetMissileTypeDescStringKey();
                    }
                case StoreItemType.StoreItemType_NormalAmmo:
                    {
                        var ammo = confInfo as ConfigDataAmmoInfo;
                        // Normal ammo is described by the weapon Category it belongs to, not by a
                        // type field of its own.
                        return GetNormalAmmoTypeDescStringKey(ammo.Category);
                    }
                case StoreItemType.StoreItemType_Normal:
                    {
                        var normalItem = confInfo as ConfigDataNormalItemInfo;
                        return GetNormalItemTypeDescStringKey(normalItem.NormalItemType);
                    }
                case StoreItemType.StoreItemType_Weapon:
                    {
                        var weapon = confInfo as ConfigDataWeaponInfo;
                        return GetWeaponTypeDescStringKey(weapon.Type);
                    }
                default:
                    break;
            }

            return string.Empty;
        }

        /// <summary>
        /// Routes ammo items to the per-ammo helper classes by type; only normal ammo passes its
        /// config row along. Any non-ammo item returns null.
        /// </summary>
        public static string GetWeaponTypeStringKeyForAmmo(ILBStoreItemClient item)
        {
            switch (item.GetItemType())
            {
                case StoreItemType.StoreItemType_DroneAmmo:
                    return ClientStoreItemDroneHelper.GetWeaponTypeStringKeyForAmmo(item.GetItemType());
                case StoreItemType.StoreItemType_MissileAmmo:
                    return ClientStoreItemMissileHelper.GetWeaponTypeStringKeyForAmmo(item.GetItemType());
                case StoreItemType.StoreItemType_NormalAmmo:
                    return ClientStoreItemAmmoHelper.GetWeaponTypeStringKeyForAmmo(item.GetItemType(), item.GetConfigInfo<object>());
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Overload that reads the type and the row from the item.
        /// </summary>
        public static string GetItemGrandFactionStringKey(ILBStoreItemClient item)
        {
            return GetItemGrandFactionStringKey(item.GetItemType(), item.GetConfigInfo<object>());
        }

        /// <summary>
        /// Faction name key for ships, equipment and weapons, read from the row's GrandFaction; the
        /// three listed types need a non-null row. Every other type falls back to the name of
        /// GrandFaction_Invalid, so the faction table must return a row for that value, since
        /// GetGrandFactionNameStringKey reads NameStrKey unchecked.
        /// </summary>
        public static string GetItemGrandFactionStringKey(StoreItemType itemType, object confInfo)
        {
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Ship:
                    {
                        var spaceShip = confInfo as ConfigDataSpaceShipInfo;
                        return GetGrandFactionNameStringKey(spaceShip.GrandFaction);
                    }
                case StoreItemType.StoreItemType_Equip:
                    {
                        var shipEquip = confInfo as ConfigDataShipEquipInfo;
                        return GetGrandFactionNameStringKey(shipEquip.GrandFaction);
                    }
                case StoreItemType.StoreItemType_Weapon:
                    {
                        var weapon = confInfo as ConfigDataWeaponInfo;
                        return GetGrandFactionNameStringKey(weapon.GrandFaction);
                    }
                default:
                    break;
            }
            return GetGrandFactionNameStringKey(GrandFaction.GrandFaction_Invalid);
        }

        /// <summary>
        /// Overload that reads the type and the row from the item.
        /// </summary>
        public static string GetItemDescriptionStringkey(ILBStoreItemClient item)
        {
            return GetItemDescriptionStringkey(item.GetItemType(), item.GetConfigInfo<object>());
        }

        /// <summary>
        /// Description key read from the row's DescStrKey. There is no null check, so a null
        /// confInfo throws for any listed type; unlisted types, StoreItemType_Currency among them,
        /// return null.
        /// </summary>
        public static string GetItemDescriptionStringkey(StoreItemType itemType, object confInfo)
        {
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Ship:
                    {
                        var spaceShip = confInfo as ConfigDataSpaceShipInfo;
                        return spaceShip.DescStrKey;
                    }
                case StoreItemType.StoreItemType_Equip:
                    {
                        var shipEquip = confInfo as ConfigDataShipEquipInfo;
                        return shipEquip.DescStrKey;
                    }
                case StoreItemType.StoreItemType_DroneAmmo:
                    {
                        var drone = confInfo as ConfigDataDroneInfo;
                        return drone.DescStrKey;
                    }
                case StoreItemType.StoreItemType_MissileAmmo:
                    {
                        var missile = confInfo as ConfigDataMissileInfo;
                        return missile.DescStrKey;
                    }
                case StoreItemType.StoreItemType_NormalAmmo:
                    {
                        var ammo = confInfo as ConfigDataAmmoInfo;
                        return ammo.DescStrKey;
                    }
                case StoreItemType.StoreItemType_Normal:
                    {
                        var normalItem = confInfo as ConfigDataNormalItemInfo;
                        return normalItem.DescStrKey;
                    }
                case StoreItemType.StoreItemType_Mineral:
                    {
                        var mineral = confInfo as ConfigDataMineralTypeInfo;
                        return mineral.DescStrKey;
                    }
                case StoreItemType.StoreItemType_Weapon:
                    {
                        var weapon = confInfo as ConfigDataWeaponInfo;
                        return weapon.DescStrKey;
                    }
                case StoreItemType.StoreItemType_Chip:
                    {
                        var chip = confInfo as ConfigDataCharChipInfo;
                        return chip.DescStrKey;
                    }
                case StoreItemType.StoreItemType_FeatsBook:
                    {
                        var featsBook = confInfo as ConfigDataNpcCaptainFeatsBookInfo;
                        return featsBook.DescStrKey;
                    }
                case StoreItemType.StoreItemType_ProduceBlueprint:
                    {
                        var blueprint = confInfo as ConfigDataProduceBlueprintInfo;
                        return blueprint.DescStrKey;
                    }
                case StoreItemType.StoreItemType_CrackBox:
                    {
                        var crackBox = confInfo as ConfigDataCrackBoxInfo;
                        return crackBox.DescStrKey;
                    }
                case StoreItemType.StoreItemType_QuestItem:
                    {
                        var item = confInfo as ConfigDataQuestItemInfo;
                        return item.DescStrKey;
                    }
                case StoreItemType.StoreItemType_GuildProduceTemplete:
                    {
                        var templete = confInfo as ConfigDataGuildProduceTempleteInfo;
                        return templete.DescStrKey;
                    }
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Ship art path under the Ships folder, built from the row's ArtResource. The item's row
        /// must be a ConfigDataSpaceShipInfo; for any other item the cast gives null and the
        /// ArtResource read throws.
        /// </summary>
        public static string GetShipArtResPath(ILBStoreItemClient item)
        {
            var shipConfig = item.GetConfigInfo<object>() as ConfigDataSpaceShipInfo;
            return CommonLogicUtil.GetShipArtResFullPath("Assets/GameProject/RuntimeAssets/Ships/", shipConfig.ArtResource);
        }

        /// <summary>
        /// Same source as GetShipArtResPath but for the LOD0 model, built by
        /// CommonLogicUtil.GetShipArtLOD0ResFullPath.
        /// </summary>
        public static string GetShipArtLOD0ResPath(ILBStoreItemClient item)
        {
            var shipConfig = item.GetConfigInfo<object>() as ConfigDataSpaceShipInfo;
            // A null or empty ArtResource returns string.Empty instead of a path;
            // GetShipArtResPath has no such check and passes the value on unchanged.
            if (string.IsNullOrEmpty(shipConfig.ArtResource))
            {
                return string.Empty;
            }
            return CommonLogicUtil.GetShipArtLOD0ResFullPath("Assets/GameProject/RuntimeAssets/Ships/", shipConfig.ArtResource);
        }

        /// <summary>
        /// Space taken by one unit of the item, computed by LBStoreItem from the row alone; the
        /// item's amount is not read here.
        /// </summary>
        public static float GetPackedSize(ILBStoreItemClient item)
        {
            return LBStoreItem.GetOneSingleStoreItemOccupySize(item.GetConfigInfo<object>());
        }

        /// <summary>
        /// Overload that reads the type and the row from the item.
        /// </summary>
        public static float GetItemSalePrice(ILBStoreItemClient item)
        {
            return GetItemSalePrice(item.GetItemType(), item.GetConfigInfo<object>());
        }

        /// <summary>
        /// Sale price of one unit, read from the row as float. Types with no case,
        /// StoreItemType_Currency and StoreItemType_GuildProduceTemplete among them, return 0,
        /// while listed types need a matching non-null row.
        /// </summary>
        public static float GetItemSalePrice(StoreItemType itemType, object confInfo)
        {
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Ship:
                    {
                        var spaceShip = confInfo as ConfigDataSpaceShipInfo;
                        return spaceShip.SalePrice;
                    }
                case StoreItemType.StoreItemType_Equip:
                    {
                        var shipEquip = confInfo as ConfigDataShipEquipInfo;
                        return shipEquip.SalePrice;
                    }
                case StoreItemType.StoreItemType_DroneAmmo:
                    {
                        var drone = confInfo as ConfigDataDroneInfo;
                        return drone.SalePrice;
                    }
                case StoreItemType.StoreItemType_MissileAmmo:
                    {
                        var missile = confInfo as ConfigDataMissileInfo;
                        return missile.SalePrice;
                    }
                case StoreItemType.StoreItemType_NormalAmmo:
                    {
                        var ammo = confInfo as ConfigDataAmmoInfo;
                        return ammo.SalePrice;
                    }
                case StoreItemType.StoreItemType_Normal:
                    {
                        var normalItem = confInfo as ConfigDataNormalItemInfo;
                        return normalItem.SalePrice;
                    }
                case StoreItemType.StoreItemType_Weapon:
                    {
                        var weapon = confInfo as ConfigDataWeaponInfo;
                        return weapon.SalePrice;
                    }
                case StoreItemType.StoreItemType_Mineral:
                    {
                        var mineral = confInfo as ConfigDataMineralTypeInfo;
                        return mineral.SalePrice;
                    }
                case StoreItemType.StoreItemType_Chip:
                    {
                        var chip = confInfo as ConfigDataCharChipInfo;
                        return chip.SalePrice;
                    }
                case StoreItemType.StoreItemType_FeatsBook:
                    {
                        var featsBook = confInfo as ConfigDataNpcCaptainFeatsBookInfo;
                        return featsBook.SalePrice;
                    }
                case StoreItemType.StoreItemType_ProduceBlueprint:
                    {
                        var blueprint = confInfo as ConfigDataProduceBlueprintInfo;
                        return blueprint.SalePrice;
                    }
                case StoreItemType.StoreItemType_CrackBox:
                    {
                        var crackBox = confInfo as ConfigDataCrackBoxInfo;
                        return crackBox.SalePrice;
                    }
                case StoreItemType.StoreItemType_QuestItem:
                    {
                        var item = confInfo as ConfigDataQuestItemInfo;
                        return item.SalePrice;
                    }
                default:
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Overload that reads the type and the row from the item; only the type affects the
        /// result.
        /// </summary>
        public static bool IsItemHasDetailInfo(ILBStoreItemClient item)
        {
            return IsItemHasDetailInfo(item.GetItemType(), item.GetConfigInfo<object>());
        }

        /// <summary>
        /// Detail availability depends on the type alone; confInfo is never read.
        /// </summary>
        public static bool IsItemHasDetailInfo(StoreItemType itemType, object confInfo)
        {
            // These five types return false and every other type returns true, so any type not
            // added to this list shows detail info.
            if (itemType == StoreItemType.StoreItemType_Normal ||
                itemType == StoreItemType.StoreItemType_Mineral ||
                itemType == StoreItemType.StoreItemType_Chip ||
                itemType == StoreItemType.StoreItemType_FeatsBook ||
                itemType == StoreItemType.StoreItemType_QuestItem)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Classifies an item into an NPC shop tab and returns the NpcShopItemType as int. Weapon,
        /// equipment, ship and normal ammo rows with an unlisted category fall to a fixed tab
        /// inside their own switch. Blueprints are delegated to GetNpcShopItemTypeFromBlueprintId.
        /// </summary>
        public static int GetNpcShopItemTypeFromItemTypeInfo(StoreItemType itemType, int configId)
        {
            // Starting value, kept when the config row is missing, when a normal item's
            // NormalItemType has no case, or when the store type itself is unlisted, such as quest
            // items, crack boxes or currency.
            NpcShopItemType shopType = NpcShopItemType.NpcShopItemType_Other;
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Normal:
                    {
                        var normalItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(configId);
                        // Rows are fetched straight from ConfigDataLoader and null-checked here,
                        // so a missing row leaves the Other tab without any logging.
                        if (normalItemInfo != null)
                        {
                            // Normal items are split by NormalItemType; a type without a case
                            // leaves the NpcShopItemType_Other value in place.
                            switch (normalItemInfo.NormalItemType)
                            {
                                case NormalItemType.NormalItemType_NpcCaptainShipComp:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Other_Captain;
                                    }
                                    break;
                                case NormalItemType.NormalItemType_ProduceMaterial:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Other_Manufacture;
                                    }
                                    break;
                                case NormalItemType.NormalItemType_TradeLegalGood_ECD:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_TradeLegalGood_ECD;
                                    }
                                    break;
                                case NormalItemType.NormalItemType_TradeLegalGood_NEF:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_TradeLegalGood_NEF;
                                    }
                                    break;
                                case NormalItemType.NormalItemType_TradeLegalGood_RS:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_TradeLegalGood_RS;
                                    }
                                    break;
                                case NormalItemType.NormalItemType_TradeLegalGood_OE:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_TradeLegalGood_OE;
                                    }
                                    break;
                                case NormalItemType.NormalItemType_TradeLegalGood_USG:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_TradeLegalGood_USG;
                                    }
                                    break;
                                case NormalItemType.NormalItemType_TradeIllegalGood:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_TradeIllegalGood;
                                    }
                                    break;
                                // Both speed-up kinds share the SpeedUp function tab.
                                case NormalItemType.NormalItemType_TechSpeedUp:
                                case NormalItemType.NormalItemType_MSRedeploySpeedUp:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_NormalItemFunctionItem_SpeedUp;
                                    }
                                    break;
                                case NormalItemType.NormalItemType_HiredCaptainExpAdd:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_NormalItemFunctionItem_HiredCaptain;
                                    }
                                    break;
                                // Bind-money exchange items land in the same personal exchange tab
                                // that minerals use below.
                                case NormalItemType.NormalItemType_BindMoneyExchange:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_NormalItemExchangeItem_Personal;
                                    }
                                    break;
                            }
                        }
                    }
                    break;

                case StoreItemType.StoreItemType_Weapon:
                    {
                        var weaponInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(configId);
                        if (weaponInfo != null)
                        {
                            // Weapons are split by Category; an unlisted category is placed in the
                            // Railgun tab rather than left as Other.
                            switch (weaponInfo.Category)
                            {
                                case WeaponCategory.WeaponCategory_Railgun:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Weapon_Railgun;
                                    }
                                    break;
                                case WeaponCategory.WeaponCategory_Laser:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Weapon_Laser;
                                    }
                                    break;
                                case WeaponCategory.WeaponCategory_Plasma:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Weapon_Plasma;
                                    }
                                    break;
                                case WeaponCategory.WeaponCategory_Cannon:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Weapon_Cannon;
                                    }
                                    break;
                                case WeaponCategory.WeaponCategory_Missile:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Weapon_Missile;
                                    }
                                    break;
                                case WeaponCategory.WeaponCategory_Drone:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Weapon_Drone;
                                    }
                                    break;
                                default:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Weapon_Railgun;
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                case StoreItemType.StoreItemType_Equip:
                    {
                        var equipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(configId);
                        if (equipInfo != null)
                        {
                            // Equipment splits into Device and Component tabs: the nine categories
                            // up to TacticalEquipment map to Device tabs, the five enhancer
                            // categories from DamageEnhancer on map to Component tabs, and any
                            // other category defaults to Device_SelfEnhancer.
                            switch (equipInfo.Category)
                            {
                                case EquipCategory.EquipCategory_SelfEnhancer:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Device_SelfEnhancer;
                                    }
                                    break;
                                case EquipCategory.EquipCategory_RangeEnhancer:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Device_RangeEnhancer;
                                    }
                                    break;
                                case EquipCategory.EquipCategory_SelfRecover:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Device_SelfRecover;
                                    }
                                    break;
                                case EquipCategory.EquipCategory_RemoteRecover:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Device_RemoteRecover;
                                    }
                                    break;
                                case EquipCategory.EquipCategory_RangeRecover:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Device_RangeRecover;
                                    }
                                    break;
                                case EquipCategory.EquipCategory_RemoteDisturber:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Device_RemoteDisturber;
                                    }
                                    break;
                                case EquipCategory.EquipCategory_RangeDisturber:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Device_RangeDisturber;
                                    }
                                    break;
                                case EquipCategory.EquipCategory_RemoteEnhancer:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Device_RemoteEnhancer;
                                    }
                                    break;
                                case EquipCategory.EquipCategory_TacticalEquipment:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Device_TacticalEquipment;
                                    }
                                    break;
                                case EquipCategory.EquipCategory_DamageEnhancer:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Component_DamageEnhancer;
                                    }
                                    break;
                                case EquipCategory.EquipCategory_ShootRangeEnhancer:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Component_ShootRangeEnhancer;
                                    }
                                    break;
                                case EquipCategory.EquipCategory_ElectronicEnhancer:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Component_ElectronicEnhancer;
                                    }
                                    break;
                                case EquipCategory.EquipCategory_ShieldEnhancer:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Component_ShieldEnhancer;
                                    }
                                    break;
                                case EquipCategory.EquipCategory_DrivingEnhancer:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Component_DrivingEnhancer;
                                    }
                                    break;
                                default:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Device_SelfEnhancer;
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                case StoreItemType.StoreItemType_Ship:
                    {
                        var spaceShipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(configId);
                        if (spaceShipInfo != null)
                        {
                            // Six ship types have tabs; every other type, ShipType_Flagship and
                            // ShipType_Carrier included, goes to the Frigate tab.
                            switch (spaceShipInfo.Type)
                            {
                                case ShipType.ShipType_Frigate:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Ship_Frigate;
                                    }
                                    break;
                                case ShipType.ShipType_Destroyer:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Ship_Destroyer;
                                    }
                                    break;
                                case ShipType.ShipType_Cruiser:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Ship_Cruiser;
                                    }
                                    break;
                                case ShipType.ShipType_BattleCruiser:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Ship_BattleCruiser;
                                    }
                                    break;
                                case ShipType.ShipType_BattleShip:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Ship_BattleShip;
                                    }
                                    break;
                                case ShipType.ShipType_Industry:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Ship_Industry;
                                    }
                                    break;
                                default:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Ship_Frigate;
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                case StoreItemType.StoreItemType_NormalAmmo:
                    {
                        var ammoInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAmmoInfo(configId);
                        if (ammoInfo != null)
                        {
                            // Normal ammo is split by the weapon category it belongs to, with an
                            // unlisted category defaulting to the Railgun ammo tab.
                            switch (ammoInfo.Category)
                            {
                                case WeaponCategory.WeaponCategory_Railgun:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Ammo_Railgun;
                                    }
                                    break;
                                case WeaponCategory.WeaponCategory_Laser:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Ammo_Laser;
                                    }
                                    break;
                                case WeaponCategory.WeaponCategory_Plasma:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Ammo_Plasma;
                                    }
                                    break;
                                case WeaponCategory.WeaponCategory_Cannon:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Ammo_Cannon;
                                    }
                                    break;
                                case WeaponCategory.WeaponCategory_Missile:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Ammo_Missile;
                                    }
                                    break;
                                case WeaponCategory.WeaponCategory_Drone:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Ammo_Drone;
                                    }
                                    break;
                                default:
                                    {
                                        shopType = NpcShopItemType.NpcShopItemType_Ammo_Railgun;
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                case StoreItemType.StoreItemType_MissileAmmo:
                    {
                        // Missile and drone ammo each have a single tab and read no config, so any
                        // configId classifies them.
                        shopType = NpcShopItemType.NpcShopItemType_Ammo_Missile;
                    }
                    break;
                case StoreItemType.StoreItemType_DroneAmmo:
                    {
                        shopType = NpcShopItemType.NpcShopItemType_Ammo_Drone;
                    }
                    break;
                case StoreItemType.StoreItemType_Mineral:
                    {
                        // Minerals go straight to the personal exchange tab without reading
                        // config.
                        shopType = NpcShopItemType.NpcShopItemType_NormalItemExchangeItem_Personal;
                    }
                    break;
                case StoreItemType.StoreItemType_Chip:
                    {
                        var chipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharChipInfo(configId);
                        // A missing chip row keeps the Other tab; only a present row reaches the
                        // category checks.
                        if (chipInfo != null)
                        {
                            // Categories are tested in turn; any category other than Attack,
                            // Defence or Electron is placed in the Drive tab.
                            if (chipInfo.Category == PropertyCategory.PropertyCategory_Attack)
                            {
                                shopType = NpcShopItemType.NpcShopItemType_CharChip_Attack;
                            }
                            else if (chipInfo.Category == PropertyCategory.PropertyCategory_Defence)
                            {
                                shopType = NpcShopItemType.NpcShopItemType_CharChip_Defence;
                            }
                            else if (chipInfo.Category == PropertyCategory.PropertyCategory_Electron)
                            {
                                shopType = NpcShopItemType.NpcShopItemType_CharChip_Electron;
                            }
                            else
                            {
                                shopType = NpcShopItemType.NpcShopItemType_CharChip_Drive;
                            }
                        }
                    }
                    break;
                case StoreItemType.StoreItemType_FeatsBook:
                    {
                        var bookInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsBookInfo(configId);
                        if (bookInfo != null)
                        {
                            // Fight, Produce and Tech map to their own tabs and every other feats
                            // book type falls to the Quest tab.
                            if (bookInfo.Type == FeatsBookType.FeatsBookType_Fight)
                            {
                                shopType = NpcShopItemType.NpcShopItemType_FeatsBook_Battle;
                            }
                            else if (bookInfo.Type == FeatsBookType.FeatsBookType_Produce)
                            {
                                shopType = NpcShopItemType.NpcShopItemType_FeatsBook_Produce;
                            }
                            else if(bookInfo.Type == FeatsBookType.FeatsBookType_Tech)
                            {
                                shopType = NpcShopItemType.NpcShopItemType_FeatsBook_Tec;
                            }
                            else
                            {
                                shopType = NpcShopItemType.NpcShopItemType_FeatsBook_Quest;
                            }
                        }
                    }
                    break;
                case StoreItemType.StoreItemType_ProduceBlueprint:
                    {
                        // May return NpcShopItemType_Invalid, which then replaces the Other
                        // starting value for a blueprint whose product cannot be classified.
                        shopType = GetNpcShopItemTypeFromBlueprintId(configId);
                    }
                    break;
                default:
                    break;
            }
            // Returned as int, so callers receive the numeric NpcShopItemType value.
            return (int)shopType;
        }
        /// <summary>
        /// Shop tab for a blueprint, chosen from the item it produces: the blueprint row gives
        /// ProductType and ProductId, the product's own row gives its category or ship type, and
        /// each maps to a Blueprint tab that mirrors the item tabs above.
        /// </summary>
        public static NpcShopItemType GetNpcShopItemTypeFromBlueprintId(int blueprintId)
        {
            // Starts at NpcShopItemType_Invalid, not Other, and stays there when the blueprint row
            // or the product row is missing or the product type has no case.
            NpcShopItemType shopType = NpcShopItemType.NpcShopItemType_Invalid;
            var blueprintConfigData = ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceBlueprintInfo(blueprintId);
            if (blueprintConfigData != null)
            {
                // Only weapon, equipment, ship and the three ammo kinds are classified; blueprints
                // for other products stay Invalid.
                switch (blueprintConfigData.ProductType)
                {
                    case StoreItemType.StoreItemType_Weapon:
                        {
                            var weaponInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(blueprintConfigData.ProductId);
                            if (weaponInfo != null)
                            {
                                // An unlisted weapon category defaults to the Railgun weapon
                                // blueprint tab, matching the item mapping.
                                switch (weaponInfo.Category)
                                {
                                    case WeaponCategory.WeaponCategory_Railgun:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_WeaponBlueprint_Weapon_Railgun;
                                        }
                                        break;
                                    case WeaponCategory.WeaponCategory_Laser:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_WeaponBlueprint_Weapon_Laser;
                                        }
                                        break;
                                    case WeaponCategory.WeaponCategory_Plasma:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_WeaponBlueprint_Weapon_Plasma;
                                        }
                                        break;
                                    case WeaponCategory.WeaponCategory_Cannon:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_WeaponBlueprint_Weapon_Cannon;
                                        }
                                        break;
                                    case WeaponCategory.WeaponCategory_Missile:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_WeaponBlueprint_Weapon_Missile;
                                        }
                                        break;
                                    case WeaponCategory.WeaponCategory_Drone:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_WeaponBlueprint_Weapon_Drone;
                                        }
                                        break;
                                    default:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_WeaponBlueprint_Weapon_Railgun;
                                        }
                                        break;
                                }
                            }
                        }
                        break;
                    case StoreItemType.StoreItemType_Equip:
                        {
                            var equipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(blueprintConfigData.ProductId);
                            if (equipInfo != null)
                            {
                                // Same nine Device and five Component split as the item mapping,
                                // with unlisted categories defaulting to the SelfEnhancer device
                                // blueprint tab.
                                switch (equipInfo.Category)
                                {
                                    case EquipCategory.EquipCategory_SelfEnhancer:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_DeviceBlueprint_Equip_SelfEnhancer;
                                        }
                                        break;
                                    case EquipCategory.EquipCategory_RangeEnhancer:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_DeviceBlueprint_Equip_RangeEnhancer;
                                        }
                                        break;
                                    case EquipCategory.EquipCategory_SelfRecover:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_DeviceBlueprint_Equip_SelfRecover;
                                        }
                                        break;
                                    case EquipCategory.EquipCategory_RemoteRecover:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_DeviceBlueprint_Equip_RemoteRecover;
                                        }
                                        break;
                                    case EquipCategory.EquipCategory_RangeRecover:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_DeviceBlueprint_Equip_RangeRecover;
                                        }
                                        break;
                                    case EquipCategory.EquipCategory_RemoteDisturber:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_DeviceBlueprint_Equip_RemoteDisturber;
                                        }
                                        break;
                                    case EquipCategory.EquipCategory_RangeDisturber:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_DeviceBlueprint_Equip_RangeDisturber;
                                        }
                                        break;
                                    case EquipCategory.EquipCategory_RemoteEnhancer:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_DeviceBlueprint_Equip_RemoteEnhancer;
                                        }
                                        break;
                                    case EquipCategory.EquipCategory_TacticalEquipment:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_DeviceBlueprint_Equip_TacticalEquipment;
                                        }
                                        break;
                                    case EquipCategory.EquipCategory_DamageEnhancer:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_ComponentBlueprint_DamageEnhancer;
                                        }
                                        break;
                                    case EquipCategory.EquipCategory_ShootRangeEnhancer:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_ComponentBlueprint_ShootRangeEnhancer;
                                        }
                                        break;
                                    case EquipCategory.EquipCategory_ElectronicEnhancer:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_ComponentBlueprint_ElectronicEnhancer;
                                        }
                                        break;
                                    case EquipCategory.EquipCategory_ShieldEnhancer:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_ComponentBlueprint_ShieldEnhancer;
                                        }
                                        break;
                                    case EquipCategory.EquipCategory_DrivingEnhancer:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_ComponentBlueprint_DrivingEnhancer;
                                        }
                                        break;
                                    default:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_DeviceBlueprint_Equip_SelfEnhancer;
                                        }
                                        break;
                                }
                            }
                        }
                        break;
                    case StoreItemType.StoreItemType_Ship:
                        {
                            var spaceShipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(blueprintConfigData.ProductId);
                            if (spaceShipInfo != null)
                            {
                                // Six ship types map to ship blueprint tabs; any other ship type
                                // defaults to the Frigate blueprint tab.
                                switch (spaceShipInfo.Type)
                                {
                                    case ShipType.ShipType_Frigate:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_ShipBlueprint_Frigate;
                                        }
                                        break;
                                    case ShipType.ShipType_Destroyer:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_ShipBlueprint_Destroyer;
                                        }
                                        break;
                                    case ShipType.ShipType_Cruiser:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_ShipBlueprint_Cruiser;
                                        }
                                        break;
                                    case ShipType.ShipType_BattleCruiser:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_ShipBlueprint_BattleCruiser;
                                        }
                                        break;
                                    case ShipType.ShipType_BattleShip:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_ShipBlueprint_BattleShip;
                                        }
                                        break;
                                    case ShipType.ShipType_Industry:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_ShipBlueprint_Industry;
                                        }
                                        break;
                                    default:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_ShipBlueprint_Frigate;
                                        }
                                        break;
                                }
                            }
                        }
                        break;
                    case StoreItemType.StoreItemType_NormalAmmo:
                        {
                            var ammoInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAmmoInfo(blueprintConfigData.ProductId);
                            if (ammoInfo != null)
                            {
                                // Normal ammo products split by weapon category, with an unlisted
                                // category defaulting to the Railgun ammo blueprint tab.
                                switch (ammoInfo.Category)
                                {
                                    case WeaponCategory.WeaponCategory_Railgun:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_AmmoBlueprint_Ammo_Railgun;
                                        }
                                        break;
                                    case WeaponCategory.WeaponCategory_Laser:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_AmmoBlueprint_Ammo_Laser;
                                        }
                                        break;
                                    case WeaponCategory.WeaponCategory_Plasma:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_AmmoBlueprint_Ammo_Plasma;
                                        }
                                        break;
                                    case WeaponCategory.WeaponCategory_Cannon:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_AmmoBlueprint_Ammo_Cannon;
                                        }
                                        break;
                                    case WeaponCategory.WeaponCategory_Missile:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_AmmoBlueprint_Ammo_Missile;
                                        }
                                        break;
                                    case WeaponCategory.WeaponCategory_Drone:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_AmmoBlueprintt_Ammo_Drone;
                                        }
                                        break;
                                    default:
                                        {
                                            shopType = NpcShopItemType.NpcShopItemType_AmmoBlueprint_Ammo_Railgun;
                                        }
                                        break;
                                }
                            }
                        }
                        break;
                    case StoreItemType.StoreItemType_MissileAmmo:
                        {
                            // Missile and drone ammo products map to fixed tabs without reading
                            // the product row.
                            shopType = NpcShopItemType.NpcShopItemType_AmmoBlueprint_Ammo_Missile;
                        }
                        break;
                    case StoreItemType.StoreItemType_DroneAmmo:
                        {
                            shopType = NpcShopItemType.NpcShopItemType_AmmoBlueprintt_Ammo_Drone;
                        }
                        break;
                    default:
                        break;
                }
            }
            return shopType;
        }

        /// <summary>
        /// Blueprint type for an item, using the same category splits as the shop mapping but
        /// returning at once from each case. There are no category defaults here: a missing row or
        /// unlisted category breaks out and returns BlueprintType_Invalid. Example: a weapon whose
        /// Category has no case gets BlueprintType_Invalid here but the Railgun tab from
        /// GetNpcShopItemTypeFromItemTypeInfo.
        /// </summary>
        public static BlueprintType GetBlueprintTypeFromItemTypeInfo(
            StoreItemType type,
            int configId)
        {
            switch (type)
            {
                case StoreItemType.StoreItemType_Normal:
                    {
                        // Normal items have no blueprint type and return Invalid without any
                        // lookup.
                        return BlueprintType.BlueprintType_Invalid;
                    }
                case StoreItemType.StoreItemType_Weapon:
                    {
                        // A missing weapon row skips the inner switch and ends at
                        // BlueprintType_Invalid below.
                        var weaponInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(configId);
                        if (weaponInfo != null)
                        {
                            switch (weaponInfo.Category)
                            {
                                case WeaponCategory.WeaponCategory_Railgun:
                                    {
                                        return BlueprintType.BlueprintType_WeaponBlueprint_Weapon_Railgun;
                                    }
                                case WeaponCategory.WeaponCategory_Laser:
                                    {
                                        return BlueprintType.BlueprintType_WeaponBlueprint_Weapon_Laser;
                                    }
                                case WeaponCategory.WeaponCategory_Plasma:
                                    {
                                        return BlueprintType.BlueprintType_WeaponBlueprint_Weapon_Plasma;
                                    }
                                case WeaponCategory.WeaponCategory_Cannon:
                                    {
                                        return BlueprintType.BlueprintType_WeaponBlueprint_Weapon_Cannon;
                                    }
                                case WeaponCategory.WeaponCategory_Missile:
                                    {
                                        return BlueprintType.BlueprintType_WeaponBlueprint_Weapon_Missile;
                                    }
                                case WeaponCategory.WeaponCategory_Drone:
                                    {
                                        return BlueprintType.BlueprintType_WeaponBlueprint_Weapon_Drone;
                                    }
                                default:
                                    break;
                            }
                        }
                    }
                    break;
                case StoreItemType.StoreItemType_Equip:
                    {
                        var equipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(configId);
                        if (equipInfo != null)
                        {
                            // The case order lists TacticalEquipment before RemoteEnhancer, unlike
                            // the shop mapping; the order of labels does not change which value is
                            // returned.
                            switch (equipInfo.Category)
                            {
                                case EquipCategory.EquipCategory_SelfEnhancer:
                                    {
                                        return BlueprintType.BlueprintType_DeviceBlueprint_SelfEnhancer;
                                    }
                                case EquipCategory.EquipCategory_RangeEnhancer:
                                    {
                                        return BlueprintType.BlueprintType_DeviceBlueprint_RangeEnhancer;
                                    }
                                case EquipCategory.EquipCategory_SelfRecover:
                                    {
                                        return BlueprintType.BlueprintType_DeviceBlueprint_SelfRecover;
                                    }
                                case EquipCategory.EquipCategory_RemoteRecover:
                                    {
                                        return BlueprintType.BlueprintType_DeviceBlueprint_RemoteRecover;
                                    }
                                case EquipCategory.EquipCategory_RangeRecover:
                                    {
                                        return BlueprintType.BlueprintType_DeviceBlueprint_RangeRecover;
                                    }
                                case EquipCategory.EquipCategory_RemoteDisturber:
                                    {
                                        return BlueprintType.BlueprintType_DeviceBlueprint_RemoteDisturber;
                                    }
                                case EquipCategory.EquipCategory_RangeDisturber:
                                    {
                                        return BlueprintType.BlueprintType_DeviceBlueprint_RangeDisturber;
                                    }
                                case EquipCategory.EquipCategory_TacticalEquipment:
                                    {
                                        return BlueprintType.BlueprintType_DeviceBlueprint_TacticalEquipment;
                                    }
                                case EquipCategory.EquipCategory_RemoteEnhancer:
                                    {
                                        return BlueprintType.BlueprintType_DeviceBlueprint_RemoteEnhancer;
                                    }
                                case EquipCategory.EquipCategory_DamageEnhancer:
                                    {
                                        return BlueprintType.BlueprintType_ComponentBlueprint_DamageEnhancer;
                                    }
                                case EquipCategory.EquipCategory_ShootRangeEnhancer:
                                    {
                                        return BlueprintType.BlueprintType_ComponentBlueprint_ShootRangeEnhancer;
                                    }
                                case EquipCategory.EquipCategory_ElectronicEnhancer:
                                    {
                                        return BlueprintType.BlueprintType_ComponentBlueprint_ElectronicEnhancer;
                                    }
                                case EquipCategory.EquipCategory_ShieldEnhancer:
                                    {
                                        return BlueprintType.BlueprintType_ComponentBlueprint_ShieldEnhancer;
                                    }
                                case EquipCategory.EquipCategory_DrivingEnhancer:
                                    {
                                        return BlueprintType.BlueprintType_ComponentBlueprint_DrivingEnhancer;
                                    }
                                default:
                                    break;
                            }
                        }
                    }
                    break;
                case StoreItemType.StoreItemType_Ship:
                    {
                        var spaceShipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(configId);
                        if (spaceShipInfo != null)
                        {
                            // Six ship types are mapped; any other ship type breaks out to
                            // BlueprintType_Invalid.
                            switch (spaceShipInfo.Type)
                            {
                                case ShipType.ShipType_Frigate:
                                    {
                                        return BlueprintType.BlueprintType_ShipBlueprint_Frigate;
                                    }
                                case ShipType.ShipType_Destroyer:
                                    {
                                        return BlueprintType.BlueprintType_ShipBlueprint_Destroyer;
                                    }
                                case ShipType.ShipType_Cruiser:
                                    {
                                        return BlueprintType.BlueprintType_ShipBlueprint_Cruiser;
                                    }
                                case ShipType.ShipType_BattleCruiser:
                                    {
                                        return BlueprintType.BlueprintType_ShipBlueprint_BattleCruiser;
                                    }
                                case ShipType.ShipType_BattleShip:
                                    {
                                        return BlueprintType.BlueprintType_ShipBlueprint_BattleShip;
                                    }
                                case ShipType.ShipType_Industry:
                                    {
                                        return BlueprintType.BlueprintType_ShipBlueprint_Industry;
                                    }
                                default:
                                    break;
                            }
                        }
                    }
                    break;
                case StoreItemType.StoreItemType_NormalAmmo:
                    {
                        var ammoInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAmmoInfo(configId);
                        if (ammoInfo != null)
                        {
                            switch (ammoInfo.Category)
                            {
                                case WeaponCategory.WeaponCategory_Railgun:
                                    {
                                        return BlueprintType.BlueprintType_AmmoBlueprint_Ammo_Railgun;
                                    }
                                case WeaponCategory.WeaponCategory_Laser:
                                    {
                                        return BlueprintType.BlueprintType_AmmoBlueprint_Ammo_Laser;
                                    }
                                case WeaponCategory.WeaponCategory_Plasma:
                                    {
                                        return BlueprintType.BlueprintType_AmmoBlueprint_Ammo_Plasma;
                                    }
                                case WeaponCategory.WeaponCategory_Cannon:
                                    {
                                        return BlueprintType.BlueprintType_AmmoBlueprint_Ammo_Cannon;
                                    }
                                case WeaponCategory.WeaponCategory_Missile:
                                    {
                                        return BlueprintType.BlueprintType_AmmoBlueprint_Ammo_Missile;
                                    }
                                case WeaponCategory.WeaponCategory_Drone:
                                    {
                                        return BlueprintType.BlueprintType_AmmoBlueprintt_Ammo_Drone;
                                    }
                                default:
                                    break;
                            }
                        }
                    }
                    break;
                case StoreItemType.StoreItemType_MissileAmmo:
                    {
                        // Missile and drone ammo resolve without config, so any configId yields
                        // their ammo blueprint type.
                        return BlueprintType.BlueprintType_AmmoBlueprint_Ammo_Missile;
                    }
                case StoreItemType.StoreItemType_DroneAmmo:
                    {
                        return BlueprintType.BlueprintType_AmmoBlueprintt_Ammo_Drone;
                    }
                // These labels share the default path and end at BlueprintType_Invalid.
                case StoreItemType.StoreItemType_Currency:
                case StoreItemType.StoreItemType_Mineral:
                case StoreItemType.StoreItemType_Chip:
                case StoreItemType.StoreItemType_FeatsBook:
                default:
                    break;
            }
            return BlueprintType.BlueprintType_Invalid;
        }

        /// <summary>
        /// Broad blueprint category for an item type. Only equipment needs a config id, passed as
        /// equipConfigId with 0 by default. Weapons map to WeaponBlueprint and ships to
        /// ShipBlueprint without reading config, while ProduceBlueprint, QuestItem, Currency and
        /// other unlisted types return BlueprintCategory_Invalid.
        /// </summary>
        public static BlueprintCategory GetBlueprintCategoryFormItemTypeInfo(StoreItemType type, int equipConfigId = 0)
        {
            switch (type)
            {
                case StoreItemType.StoreItemType_Normal:
                    {
                        return BlueprintCategory.BlueprintCategory_OtherBlueprint;
                    }
                case StoreItemType.StoreItemType_Weapon:
                    {
                        return BlueprintCategory.BlueprintCategory_WeaponBlueprint;
                    }
                case StoreItemType.StoreItemType_Equip:
                    {
                        // For equipment, a caller relying on the default of 0 gets a lookup for id
                        // 0, and a missing row ends at BlueprintCategory_Invalid.
                        var equipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(equipConfigId);
                        if (equipInfo != null)
                        {
                            // The slot comes from the category table keyed by the equipment's
                            // Category, not from the equipment row's own SlotType.
                            var equipConfigData = ConfigDataHelper.ConfigDataLoader.GetConfigDataEquipCategoryInfo((int)equipInfo.Category);
                            if (equipConfigData != null)
                            {
                                // Middle slot gives Device and low slot gives Component; a high
                                // slot or any other value breaks out to BlueprintCategory_Invalid.
                                switch (equipConfigData.SlotType)
                                {
                                    case ShipEquipSlotType.ShipEquipSlotType_Middle:
                                        {
                                            return BlueprintCategory.BlueprintCategory_DeviceBlueprint;
                                        }
                                    case ShipEquipSlotType.ShipEquipSlotType_Low:
                                        {
                                            return BlueprintCategory.BlueprintCategory_ComponentBlueprint;
                                        }
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    break;
                case StoreItemType.StoreItemType_Ship:
                    {
                        return BlueprintCategory.BlueprintCategory_ShipBlueprint;
                    }
                case StoreItemType.StoreItemType_NormalAmmo:
                    {
                        return BlueprintCategory.BlueprintCategory_AmmoBlueprint;
                    }
                case StoreItemType.StoreItemType_MissileAmmo:
                    {
                        return BlueprintCategory.BlueprintCategory_AmmoBlueprint;
                    }
                case StoreItemType.StoreItemType_DroneAmmo:
                    {
                        return BlueprintCategory.BlueprintCategory_AmmoBlueprint;
                    }
                case StoreItemType.StoreItemType_Mineral:
                    {
                        return BlueprintCategory.BlueprintCategory_OtherBlueprint;
                    }
                case StoreItemType.StoreItemType_Chip:
                    {
                        return BlueprintCategory.BlueprintCategory_OtherBlueprint;
                    }
                case StoreItemType.StoreItemType_FeatsBook:
                    {
                        return BlueprintCategory.BlueprintCategory_OtherBlueprint;
                    }
                case StoreItemType.StoreItemType_CrackBox:
                    {
                        return BlueprintCategory.BlueprintCategory_OtherBlueprint;
                    }
                default:
                    break;
            }
            return BlueprintCategory.BlueprintCategory_Invalid;
        }

        /// <summary>
        /// Returns true when the row has a positive BindMoneyBuyPrice. Besides the three ammo
        /// kinds, weapons and equipment are covered as well; every other type returns false.
        /// confInfo must match the type, or the cast gives null and the price read throws.
        /// </summary>
        public static bool CanBuyAmmoUseBindMoney(StoreItemType itemType, object confInfo)
        {
            switch (itemType)
            {
                case StoreItemType.StoreItemType_NormalAmmo:
                    {
                        var ammo = confInfo as ConfigDataAmmoInfo;
                        return ammo.BindMoneyBuyPrice > 0;
                    }
                case StoreItemType.StoreItemType_MissileAmmo:
                    {
                        var missile = confInfo as ConfigDataMissileInfo;
                        return missile.BindMoneyBuyPrice > 0;
                    }
                case StoreItemType.StoreItemType_DroneAmmo:
                    {
                        var drone = confInfo as ConfigDataDroneInfo;
                        return drone.BindMoneyBuyPrice > 0;
                    }
                case StoreItemType.StoreItemType_Weapon:
                    {
                        var weapon = confInfo as ConfigDataWeaponInfo;
                        return weapon.BindMoneyBuyPrice > 0;
                    }
                case StoreItemType.StoreItemType_Equip:
                    {
                        var equip = confInfo as ConfigDataShipEquipInfo;
                        return equip.BindMoneyBuyPrice > 0;
                    }
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Obtain-source list read straight from the row for twelve types. StoreItemType_DroneAmmo,
        /// StoreItemType_QuestItem, StoreItemType_GuildProduceTemplete and any other unlisted type
        /// return null. Each cast is followed by a member read, so a null row or a row of the wrong
        /// class throws rather than returning null.
        /// </summary>
        public static List<ItemObtainSourceType> GetItemObtainSourceTypeList(StoreItemType itemType, object confInfo)
        {
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Normal:
                    return (confInfo as ConfigDataNormalItemInfo).ObtainSourceList;
                case StoreItemType.StoreItemType_Weapon:
                    return (confInfo as ConfigDataWeaponInfo).ObtainSourceList;
                case StoreItemType.StoreItemType_Ship:
                    return (confInfo as ConfigDataSpaceShipInfo).ObtainSourceList;
                case StoreItemType.StoreItemType_ProduceBlueprint:
                    return (confInfo as ConfigDataProduceBlueprintInfo).ObtainSourceList;
                case StoreItemType.StoreItemType_Equip:
                    return (confInfo as ConfigDataShipEquipInfo).ObtainSourceList;
                case StoreItemType.StoreItemType_Chip:
                    return (confInfo as ConfigDataCharChipInfo).ObtainSourceList;
                case StoreItemType.StoreItemType_CrackBox:
                    return (confInfo as ConfigDataCrackBoxInfo).ObtainSourceList;
                case StoreItemType.StoreItemType_Currency:
                    return (confInfo as ConfigDataCurrencyInfo).ObtainSourceList;
                case StoreItemType.StoreItemType_FeatsBook:
                    return (confInfo as ConfigDataNpcCaptainFeatsBookInfo).ObtainSourceList;
                case StoreItemType.StoreItemType_Mineral:
                    return (confInfo as ConfigDataMineralTypeInfo).ObtainSourceList;
                case StoreItemType.StoreItemType_MissileAmmo:
                    return (confInfo as ConfigDataMissileInfo).ObtainSourceList;
                case StoreItemType.StoreItemType_NormalAmmo:
                    return (confInfo as ConfigDataAmmoInfo).ObtainSourceList;
            }
            return null;
        }

        /// <summary>
        /// Turns the source enums into their config rows, one per entry and in the same order,
        /// keeping duplicates.
        /// </summary>
        public static List<ConfigDataItemObtainSourceTypeInfo> GetItemObtainSourceTypeInfoList(StoreItemType itemType, object confInfo)
        {
            var typeList = GetItemObtainSourceTypeList(itemType, confInfo);
            // A null or empty source list returns null rather than an empty list, so callers must
            // null-check the result.
            if (typeList != null && typeList.Count > 0)
            {
                var typeInfoList = new List<ConfigDataItemObtainSourceTypeInfo>();
                foreach (var type in typeList)
                {
                    // The loader result is added as is, without a null check, so the returned list
                    // can hold whatever the loader gives for an unknown type.
                    var typeInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataItemObtainSourceTypeInfo((int)type);
                    typeInfoList.Add(typeInfo);
                }
                return typeInfoList;
            }

            return null;
        }

        /// <summary>
        /// Scans every auto-sale entry and compares its AutoSaleItemList value with the given id,
        /// returning true at the first match. The cost grows with the table size because there is
        /// no keyed lookup; an empty table returns false.
        /// </summary>
        public static bool IsAutomaticSaleItem(int shipItemID)
        {
            Dictionary<int, ConfigDataAutoSaleItemListInfo> infoDic = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataAutoSaleItemListInfo();

            foreach (var VARIABLE in infoDic)
            {
                if (VARIABLE.Value.AutoSaleItemList == shipItemID)
                {
                    return true;
                }
            }

            return false;

        }

        /// <summary>
        /// Converts both items to a type and id pair through GetItemConfigId, then defers to the id
        /// overload, which fetches both rows again. A type GetItemConfigId does not cover yields id
        /// 0, so the outcome for such items depends on GetItemConfigData for that pair.
        /// </summary>
        public static bool IsStoreItemRecommend(ILBStoreItemClient srcItem, ILBStoreItemClient targetItem)
        {
            return IsStoreItemRecommend(srcItem.GetItemType(),
                ClientStoreItemBaseHelper.GetItemConfigId(srcItem.GetItemType(), srcItem.GetConfigInfo<object>()),
                targetItem.GetItemType(),
                ClientStoreItemBaseHelper.GetItemConfigId(targetItem.GetItemType(), targetItem.GetConfigInfo<object>()));
        }

        /// <summary>
        /// Decides whether the dest item ranks above the src item. Both must share a type and have
        /// rows; chips, equipment and weapons are compared and every other type returns false. Rank
        /// and SubRank compare by enum numeric value: a higher Rank wins, or an equal Rank with a
        /// higher SubRank. Example: src Rank 2 SubRank 3 against dest Rank 2 SubRank 4 gives true;
        /// dest Rank 2 SubRank 3 gives false; dest Rank 1 SubRank 5 gives false.
        /// </summary>
        public static bool IsStoreItemRecommend(
            StoreItemType srcItemType,
            int srcItemConfigId,
            StoreItemType destItemType,
            int destItemConfigId)
        {
            // Items of different types are never compared, so this check comes before any config
            // lookup.
            if (srcItemType != destItemType)
            {
                return false;
            }

            // Both lookups go through GetItemConfigData, so a missing row is logged before the
            // false return.
            var srcConfigInfo = GetItemConfigData(srcItemType, srcItemConfigId);
            var destConfigInfo = GetItemConfigData(destItemType, destItemConfigId);
            if (srcConfigInfo == null || destConfigInfo == null)
            {
                return false;
            }

            switch (srcItemType)
            {
                case StoreItemType.StoreItemType_Chip:
                    {
                        var srcChip = srcConfigInfo as ConfigDataCharChipInfo;
                        var destChip = destConfigInfo as ConfigDataCharChipInfo;
                        // Chips must share a Category; size plays no part for them.
                        if (srcChip.Category != destChip.Category)
                        {
                            return false;
                        }

                        // Lower-rank or equal-rank and equal-subrank pairs fall out of this chain
                        // to the break and the final false.
                        if (destChip.Rank > srcChip.Rank)
                        {
                            return true;
                        }
                        else if(destChip.Rank == srcChip.Rank && destChip.SubRank > srcChip.SubRank)
                        {
                            return true;
                        }
                    }
                    break;
                case StoreItemType.StoreItemType_Equip:
                    {
                        var srcEquip = srcConfigInfo as ConfigDataShipEquipInfo;
                        var destEquip = destConfigInfo as ConfigDataShipEquipInfo;
                        // Equipment must fit the same slot type before rank is considered.
                        if (srcEquip.SlotType != destEquip.SlotType)
                        {
                            return false;
                        }

                        // A dest equipment of size N matches any source size; otherwise the sizes
                        // must be equal. Example: src M with dest N passes, src M with dest L
                        // returns false, and src N with dest M also returns false.
                        if (destEquip.SizeType != ShipSizeType.ShipSizeType_N
                            && srcEquip.SizeType != destEquip.SizeType)
                        {
                            return false;
                        }

                        if (destEquip.Rank > srcEquip.Rank)
                        {
                            return true;
                        }
                        else if (destEquip.Rank == srcEquip.Rank && destEquip.SubRank > srcEquip.SubRank)
                        {
                            return true;
                        }
                    }
                    break;
                case StoreItemType.StoreItemType_Weapon:
                    {
                        var srcWeapon = srcConfigInfo as ConfigDataWeaponInfo;
                        var destWeapon = destConfigInfo as ConfigDataWeaponInfo;
                        // Weapons must agree in both Category and SizeType, with no N exception.
                        if (srcWeapon.Category != destWeapon.Category
                            || srcWeapon.SizeType != destWeapon.SizeType)
                        {
                            return false;
                        }

                        if (destWeapon.Rank > srcWeapon.Rank)
                        {
                            return true;
                        }
                        else if (destWeapon.Rank == srcWeapon.Rank && destWeapon.SubRank > srcWeapon.SubRank)
                        {
                            return true;
                        }
                    }
                    break;
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Badge of the blueprint's product, resolved by ProductType and ProductId.
        /// </summary>
        protected static string GetBlueprintLeftBottomSlotResFullPath(ConfigDataProduceBlueprintInfo blueprintConfigData)
        {
            if (blueprintConfigData == null)
            {
                return string.Empty;
            }

            StoreItemType itemType = blueprintConfigData.ProductType;
            int itemId = blueprintConfigData.ProductId;
            // Fetched through LBStoreItem directly rather than GetItemConfigData, so a missing
            // product row is not logged.
            object confInfo = LBStoreItem.GetStoreItemConfigData(itemId, itemType);
            if (confInfo == null)
            {
                return string.Empty;
            }

            // Re-enters the left-bottom badge lookup with the product's type and row.
            return GetItemLeftBottomIconResFullPath(itemType, confInfo);
        }

        /// <summary>
        /// Size of the blueprint's product; a missing blueprint or product row yields
        /// ShipSizeType_Invalid.
        /// </summary>
        protected static ShipSizeType GetBlueprintSizeType(ConfigDataProduceBlueprintInfo blueprintConfigData)
        {
            if (blueprintConfigData == null)
            {
                return ShipSizeType.ShipSizeType_Invalid;
            }

            StoreItemType itemType = blueprintConfigData.ProductType;
            int itemId = blueprintConfigData.ProductId;
            object confInfo = LBStoreItem.GetStoreItemConfigData(itemId, itemType);
            // This check keeps a missing product from reaching GetItemSizeType, which would report
            // ShipSizeType_S for a null row.
            if (confInfo == null)
            {
                return ShipSizeType.ShipSizeType_Invalid;
            }

            return GetItemSizeType(itemType, confInfo);
        }

        /// <summary>
        /// Ship type keys cover Carrier and Flagship but not Industry; any unlisted ship type
        /// returns null.
        /// </summary>
        private static string GetShipTypeDescStringKey(ShipType shipType)
        {
            switch (shipType)
            {
                case ShipType.ShipType_Frigate:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_Frigate);
                case ShipType.ShipType_Destroyer:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_Destroyer);
                case ShipType.ShipType_Cruiser:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_Cruiser);
                case ShipType.ShipType_BattleCruiser:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_BattleCruiser);
                case ShipType.ShipType_BattleShip:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_BattleShip);
                case ShipType.ShipType_Carrier:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_Carrier);
                case ShipType.ShipType_Flagship:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_Flagship);
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Returns string.Empty for every EquipType; the argument is not read.
        /// </summary>
        private static string GetEquipTypeDescStringKey(EquipType equipType)
        {
            return string.Empty;
        }

        /// <summary>
        /// Three drone types have keys; any other drone type returns null.
        /// </summary>
        private static string GetDroneTypeDescStringKey(DroneType droneType)
        {
            switch (droneType)
            {
                case DroneType.DroneType_Attacker:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_AttackerDrone);
                case DroneType.DroneType_Defender:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_DefenderDrone);
                case DroneType.DroneType_Sniper:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_SniperDrone);
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// One fixed key shared by all missile ammo, independent of the row.
        /// </summary>
        private static string GetMissileTypeDescStringKey()
        {
            return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_Missile);
        }

        /// <summary>
        /// Same cases and keys as GetWeaponCategoryDescStringKey below; unlisted categories return
        /// null.
        /// </summary>
        private static string GetNormalAmmoTypeDescStringKey(WeaponCategory weaponCat)
        {
            switch (weaponCat)
            {
                case WeaponCategory.WeaponCategory_Laser:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_Laser);
                case WeaponCategory.WeaponCategory_Missile:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_Missile);
                case WeaponCategory.WeaponCategory_Railgun:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_Railgun);
                case WeaponCategory.WeaponCategory_Plasma:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_Plasma);
                case WeaponCategory.WeaponCategory_Cannon:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_Cannon);
                case WeaponCategory.WeaponCategory_Drone:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_Drone);
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Public weapon category key lookup, identical in its cases to
        /// GetNormalAmmoTypeDescStringKey; unlisted categories return null.
        /// </summary>
        public static string GetWeaponCategoryDescStringKey(WeaponCategory weaponCat)
        {
            switch (weaponCat)
            {
                case WeaponCategory.WeaponCategory_Laser:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_Laser);
                case WeaponCategory.WeaponCategory_Missile:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_Missile);
                case WeaponCategory.WeaponCategory_Railgun:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_Railgun);
                case WeaponCategory.WeaponCategory_Plasma:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_Plasma);
                case WeaponCategory.WeaponCategory_Cannon:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_Cannon);
                case WeaponCategory.WeaponCategory_Drone:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_Drone);
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Only NormalItemType_Normal has a key; every other normal item type returns null, so most
        /// detail keys for normal items end as null.
        /// </summary>
        private static string GetNormalItemTypeDescStringKey(NormalItemType itemType)
        {
            switch (itemType)
            {
                case NormalItemType.NormalItemType_Normal:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_NormalItem);
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Eight weapon types map to keys; any other weapon type returns null.
        /// </summary>
        private static string GetWeaponTypeDescStringKey(WeaponType weaponType)
        {
            switch (weaponType)
            {
                case WeaponType.WeaponType_LaserPulse:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_WeaponType_LaserPulse);
                case WeaponType.WeaponType_LaserBunding:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_WeaponType_LaserBunding);
                case WeaponType.WeaponType_BurstRailgun:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_WeaponType_BurstRailgun);
                case WeaponType.WeaponType_SniperRailgun:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_WeaponType_SniperRailgun);
                case WeaponType.WeaponType_MissileLauncher:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_WeaponType_MissileLauncher);
                case WeaponType.WeaponType_FreePlasma:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_WeaponType_FreePlasma);
                case WeaponType.WeaponType_HiNRGPlasma:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_WeaponType_HiNRGPlasma);
                case WeaponType.WeaponType_DroneCabin:
                    return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_WeaponType_DroneCabin);
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Reads NameStrKey directly from the loader result with no null check, so every faction
        /// value passed here, GrandFaction_Invalid included, must have a row.
        /// </summary>
        private static string GetGrandFactionNameStringKey(GrandFaction gfType)
        {
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataGrandFactionInfo((int)gfType).NameStrKey;
        }

        /// <summary>
        /// Unlike GetGrandFactionNameStringKey, a missing category row is checked and returns
        /// string.Empty instead of throwing.
        /// </summary>
        public static string GetEquipCategoryDescStringKey(EquipCategory equipCategory)
        {
            var configInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataEquipCategoryInfo((int)equipCategory);
            if (configInfo != null)
            {
                return configInfo.NameStrKey;
            }

            return string.Empty;
        }
    }
}
