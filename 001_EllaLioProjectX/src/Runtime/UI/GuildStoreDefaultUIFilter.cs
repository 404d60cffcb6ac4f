/*
 * Builds the item filters and dropdown labels for the guild store list from two pieces of state:
 * the selected tab and the selected dropdown value. GetItemFilters turns the tab into a predicate
 * that keeps only that tab's kind of item. When the dropdown value is not 0, it adds a second
 * predicate that narrows the result by sub-category. GetDropDownListByType builds the label list
 * for a tab, optionally preceded by an "All" entry. Callers can lock the tab, and after that the
 * dropdown value, so that ResetState leaves them untouched.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Holds the selection state per instance. A new instance starts with its fields at their type
    /// defaults: dropdown value 0 and both locks false.
    /// </summary>
    public class GuildStoreDefaultUIFilter : ItemStoreUIFilterBase
    {
        public GuildStoreDefaultUIFilter()
        {
            
        }

        /// <summary>
        /// Returns the unlocked parts of the selection to their starting point. The tab goes back
        /// to All and the dropdown to 0, the value for which GetItemFilters adds no sub-category
        /// predicate. A locked field keeps the value it was locked to.
        /// </summary>
        public void ResetState()
        {
            if (!m_isFixedItemType)
            {
                m_currGuildTabType = GuildItemListUIController.GuildStoreTabType.All;
            }
            if (!m_isFixedDropdownType)
            {
                m_currDropdownValue = 0;
            }
        }

        /// <summary>
        /// Sets the tab and locks it against ResetState. Calling this again simply replaces the
        /// locked tab, and the CurrGuildTabType setter ignores the lock, so the lock only guards
        /// ResetState.
        /// </summary>
        public void SetFixedItemType(GuildItemListUIController.GuildStoreTabType guildType)
        {
            m_currGuildTabType = guildType;
            m_isFixedItemType = true;
        }

        /// <summary>
        /// This ensures a locked sub-category never outlives a tab that ResetState would switch
        /// back to All. When called out of order, it logs an error and changes neither the value
        /// nor the lock.
        /// </summary>
        public void SetFixedDropDownType(int dropdownIndex)
        {
            // 只有在m_isFixedItemType 是true的情况下 才能用SetFixedDropDownType
            if (!m_isFixedItemType)
            {
                Debug.LogError("SetFixedDropDownType error: try to lock DropDownType without lock ItemType");
                return;
            }
            m_currDropdownValue = dropdownIndex;
            m_isFixedDropdownType = true;
        }

        /// <summary>
        /// Returns a new list on each call, so callers can keep or change it without affecting
        /// later calls. Which predicates are added is decided when the list is built. Each lambda
        /// reads m_currDropdownValue through this when it runs, so a later change to
        /// CurrDropdownValue changes what an already built dropdown predicate matches. The All tab,
        /// and any tab value the switch does not list, yields an empty list.
        /// </summary>
        public List<Func<ILBStoreItemClient, bool>> GetItemFilters()
        {
            List<Func<ILBStoreItemClient, bool>> itemFilters = new List<Func<ILBStoreItemClient, bool>>();
            switch (m_currGuildTabType)
            {
                case GuildItemListUIController.GuildStoreTabType.All:
                    break;
                case GuildItemListUIController.GuildStoreTabType.SpaceShip:
                    // Keeps ships whose hull type is one of the five listed. Any other ship type
                    // found in the store, flagships included, is dropped, and a warning naming the
                    // type is logged.
                    itemFilters.Add((storeItem) =>
                    {
                        var itemType = storeItem.GetItemType();
                        if (itemType != StoreItemType.StoreItemType_Ship)
                        {
                            return false;
                        }
                        var itemInfo = storeItem.GetConfigInfo<ConfigDataSpaceShipInfo>();
                        switch (itemInfo.Type)
                        {
                            case ShipType.ShipType_Frigate:
                            case ShipType.ShipType_Destroyer:
                            case ShipType.ShipType_Cruiser:
                            case ShipType.ShipType_BattleCruiser:
                            case ShipType.ShipType_BattleShip:
                                return true;
                        }
                        Debug.LogWarning(string.Format("在军团仓库里存在类型为{0}的船", itemInfo.Type));
                        return false;
                    });
                    // Compares the dropdown value directly with the ship type's integer value,
                    // with no offset. This predicate reads ship config without checking the item
                    // type first; the predicate above is the one that limits the list to ships.
                    if (m_currDropdownValue != 0)
                    {
                        itemFilters.Add((storeItem) =>
                        {
                            var itemInfo = storeItem.GetConfigInfo<ConfigDataSpaceShipInfo>();
                            return (int)itemInfo.Type == m_currDropdownValue;
                        });
                    }
                    break;
                case GuildItemListUIController.GuildStoreTabType.Weapon:
                    itemFilters.Add((storeItem) =>
                    {
                        return storeItem.GetItemType() == StoreItemType.StoreItemType_Weapon;
                    });
                    if (m_currDropdownValue != 0)
                    {
                        // Repeats the weapon check before reading weapon config, then compares the
                        // weapon category's integer value directly with the dropdown value.
                        itemFilters.Add(storeItem =>
                        {
                            var type = storeItem.GetItemType();
                            if (type == StoreItemType.StoreItemType_Weapon)
                            {
                                var weaponInfo = storeItem.GetConfigInfo<ConfigDataWeaponInfo>();
                                return (int)weaponInfo.Category == m_currDropdownValue;
                            }
                            return false;
                        });
                    }
                    break;
                case GuildItemListUIController.GuildStoreTabType.Ammo:
                    itemFilters.Add((storeItem) =>
                    {
                        // Three store item kinds count as ammo here: normal, missile and drone
                        // ammo.
                        return storeItem.GetItemType() == StoreItemType.StoreItemType_NormalAmmo ||
                               storeItem.GetItemType() == StoreItemType.StoreItemType_MissileAmmo ||
                               storeItem.GetItemType() == StoreItemType.StoreItemType_DroneAmmo;
                    });
                    if (m_currDropdownValue != 0)
                    {
                        // Only normal ammo has a category in its config, so missile and drone ammo
                        // are matched against fixed dropdown values instead.
                        itemFilters.Add(storeItem =>
                        {
                            var type = storeItem.GetItemType();
                            if (type == StoreItemType.StoreItemType_NormalAmmo)
                            {
                                var ammoInfo = storeItem.GetConfigInfo<ConfigDataAmmoInfo>();
                                return (int)ammoInfo.Category == m_currDropdownValue;
                            }
                            if (type == StoreItemType.StoreItemType_MissileAmmo)
                            {
                                // In the list from GetDropDownListByType(Ammo, true), All is at 0
                                // and railgun, plasma, cannon, laser and drone ammo fill 1 to 5,
                                // so position 6 is the missile ammo label.
                                return m_currDropdownValue == 6;
                            }
                            if (type == StoreItemType.StoreItemType_DroneAmmo)
                            {
                                // In that same list, position 5 is the drone ammo label.
                                return m_currDropdownValue == 5;
                            }
                            return false;
                        });
                    }
                    break;
                case GuildItemListUIController.GuildStoreTabType.Device:
                    // Device tab: equipment items in the Middle slot. Equipment in other slots is
                    // left to other tabs, such as Low for Component.
                    itemFilters.Add(storeItem =>
                    {
                        if (storeItem.GetItemType() != StoreItemType.StoreItemType_Equip)
                        {
                            return false;
                        }
                        var equipInfo = storeItem.GetConfigInfo<ConfigDataShipEquipInfo>();
                        if (equipInfo.SlotType != ShipEquipSlotType.ShipEquipSlotType_Middle)
                        {
                            return false;
                        }
                        return true;
                    });
                    if (m_currDropdownValue != 0)
                    {
                        // Device categories are compared with no offset; this tab's labels are
                        // read from equipment categories 1 to 19.
                        itemFilters.Add(storeItem =>
                        {
                            var type = storeItem.GetItemType();
                            if (type == StoreItemType.StoreItemType_Equip)
                            {
                                var equipInfo = storeItem.GetConfigInfo<ConfigDataShipEquipInfo>();
                                return (int)equipInfo.Category == m_currDropdownValue;
                            }
                            return false;
                        });
                    }
                    break;
                case GuildItemListUIController.GuildStoreTabType.Component:
                    // Component tab: equipment items in the Low slot.
                    itemFilters.Add(storeItem =>
                    {
                        if (storeItem.GetItemType() != StoreItemType.StoreItemType_Equip)
                        {
                            return false;
                        }
                        var equipInfo = storeItem.GetConfigInfo<ConfigDataShipEquipInfo>();
                        if (equipInfo.SlotType != ShipEquipSlotType.ShipEquipSlotType_Low)
                        {
                            return false;
                        }
                        return true;
                    });
                    if (m_currDropdownValue != 0)
                    {
                        itemFilters.Add(storeItem =>
                        {
                            var type = storeItem.GetItemType();
                            if (type == StoreItemType.StoreItemType_Equip)
                            {
                                var equipInfo = storeItem.GetConfigInfo<ConfigDataShipEquipInfo>();
                                // Component categories start at 21, so the dropdown value is
                                // shifted by 20. For example, value 1 matches category 21 and
                                // value 5 matches category 25, the same range
                                // GetDropDownListByType loads labels for.
                                return (int)equipInfo.Category == m_currDropdownValue + 20;
                            }
                            return false;
                        });
                    }
                    break;
                case GuildItemListUIController.GuildStoreTabType.Building:
                    // Building tab: normal items whose normal item type is the guild building
                    // type.
                    itemFilters.Add(storeItem =>
                    {
                        var type = storeItem.GetItemType();
                        if (type == StoreItemType.StoreItemType_Normal)
                        {
                            var normalItemInfo = storeItem.GetConfigInfo<ConfigDataNormalItemInfo>();
                            if (normalItemInfo.NormalItemType != NormalItemType.NormalItemType_GuildBuilding)
                            {
                                return false;
                            }
                            return true;
                        }
                        return false;
                    });
                    if (m_currDropdownValue != 0)
                    {
                        itemFilters.Add(storeItem =>
                        {
                            var normalItemInfo = storeItem.GetConfigInfo<ConfigDataNormalItemInfo>();
                            // Dropdown values 1 to 4 match Param directly. From 5 upward, Param -
                            // 9 == value - 5 means Param == value + 4. So value 5 matches Param 9
                            // and value 8 matches Param 12, and the eight building labels, counted
                            // from 1, cover Params 1 to 4 and 9 to 12.
                            if (m_currDropdownValue < 5)
                            {
                                return normalItemInfo.Param == m_currDropdownValue;
                            }
                            else
                            {
                                return normalItemInfo.Param - 9 == m_currDropdownValue - 5;
                            }
                        });
                    }
                    break;
                case GuildItemListUIController.GuildStoreTabType.Flagship:
                    // Flagship tab: flagship components and energy packs, which are both normal
                    // items, plus ships of the flagship type.
                    itemFilters.Add(storeItem =>
                    {
                        var type = storeItem.GetItemType();
                        if (type == StoreItemType.StoreItemType_Normal)
                        {
                            var normalItemInfo = storeItem.GetConfigInfo<ConfigDataNormalItemInfo>();
                            if (normalItemInfo.NormalItemType == NormalItemType.NormalItemType_FlagShipComp || normalItemInfo.NormalItemType == NormalItemType.NormalItemType_FlagShipEnergyPack)
                            {
                                return true;
                            }
                            return false;
                        }
                        else if (type == StoreItemType.StoreItemType_Ship)
                        {
                            var spaceShipInfo = storeItem.GetConfigInfo<ConfigDataSpaceShipInfo>();
                            if (spaceShipInfo.Type == ShipType.ShipType_Flagship)
                            {
                                return true;
                            }
                        }
                        return false;
                    });
                    if (m_currDropdownValue != 0)
                    {
                        itemFilters.Add(storeItem =>
                        {
                            // Value 1 keeps flagship components and value 2 keeps energy packs.
                            // Each branch checks its config for null because it reads normal-item
                            // or ship config without checking the item type first.
                            if (m_currDropdownValue == 1)
                            {
                                var normalItemInfo = storeItem.GetConfigInfo<ConfigDataNormalItemInfo>();
                                if (normalItemInfo != null && normalItemInfo.NormalItemType == NormalItemType.NormalItemType_FlagShipComp)
                                {
                                    return true;
                                }
                            }
                            else if (m_currDropdownValue == 2)
                            {
                                var normalItemInfo = storeItem.GetConfigInfo<ConfigDataNormalItemInfo>();
                                if (normalItemInfo != null && normalItemInfo.NormalItemType == NormalItemType.NormalItemType_FlagShipEnergyPack)
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                // Values from 3 upward select flagships of a single grand faction.
                                // Value 3 matches faction 1 and value 6 matches faction 4, which
                                // lines up with the four faction labels that follow the component
                                // and fuel labels.
                                var spaceShipInfo = storeItem.GetConfigInfo<ConfigDataSpaceShipInfo>();
                                if (spaceShipInfo != null && spaceShipInfo.Type == ShipType.ShipType_Flagship &&
                                    (int)spaceShipInfo.GrandFaction == m_currDropdownValue - 2)
                                {
                                    return true;
                                }
                            }

                            return false;
                        });
                    }
                    break;
                case GuildItemListUIController.GuildStoreTabType.Other:
                    // Other tab: only normal items of the guild mineral type.
                    itemFilters.Add(storeItem =>
                    {
                        var type = storeItem.GetItemType();
                        if (type == StoreItemType.StoreItemType_Normal)
                        {
                            var normalItemInfo = storeItem.GetConfigInfo<ConfigDataNormalItemInfo>();
                            if (normalItemInfo != null && normalItemInfo.NormalItemType == NormalItemType.NormalItemType_GuildMineral)
                            {
                                return true;
                            }
                        }
                        return false;
                    });
                    if (m_currDropdownValue != 0)
                    {
                        itemFilters.Add(storeItem =>
                        {
                            // Only dropdown value 1, the one label this tab lists, matches
                            // anything; any other non-zero value filters out every item.
                            if (m_currDropdownValue == 1)
                            {
                                var normalItemInfo = storeItem.GetConfigInfo<ConfigDataNormalItemInfo>();
                                return normalItemInfo != null &&
                                       normalItemInfo.NormalItemType == NormalItemType.NormalItemType_GuildMineral;
                            }

                            return false;
                        });
                    }
                    break;
            }
            return itemFilters;
        }

        /// <summary>
        /// Builds the labels for the currently selected tab, so the list follows CurrGuildTabType.
        /// </summary>
        public List<string> GetDropDownMenuList(bool needShowAll = false)
        {
            return GetDropDownListByType(m_currGuildTabType, needShowAll);
        }

        /// <summary>
        /// When needShowAll is true, an "All" label goes in at position 0, so the tab's own labels
        /// start at 1. That lines them up with the fixed values GetItemFilters checks, such as 5
        /// and 6 for drone and missile ammo.
        /// </summary>
        public List<string> GetDropDownListByType(GuildItemListUIController.GuildStoreTabType type, bool needShowAll = false)
        {
            var dropDownList = new List<string>();
            // Only the Device and Component branches use the string table manager, because their
            // labels come from config name keys rather than fixed string ids.
            var stringTableMgr = GameManager.Instance.StringTableManager;
            if (needShowAll)
            {
                dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ItemStore_All));
            }

            switch (type)
            {
                case GuildItemListUIController.GuildStoreTabType.All:
                    break;
                case GuildItemListUIController.GuildStoreTabType.SpaceShip:
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Frigate));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Destroyer));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Cruiser));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BattleCruiser));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BattleShip));
                    break;
                case GuildItemListUIController.GuildStoreTabType.Weapon:
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Railgun));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Plasma));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Cannon));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Laser));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Drone));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Missile));
                    break;
                case GuildItemListUIController.GuildStoreTabType.Ammo:
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_StoreItemListUI_Ammo_Railgun));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_StoreItemListUI_Ammo_Plasma));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_StoreItemListUI_Ammo_Cannon));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_StoreItemListUI_Ammo_Laser));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_StoreItemListUI_Ammo_Drone));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_StoreItemListUI_Ammo_Missle));
                    break;
                case GuildItemListUIController.GuildStoreTabType.Device:
                    // Category ids from 1 to 19 that have no config entry are left out, so the
                    // label count follows the loaded config.
                    for (var i = 1; i < 20; ++i)
                    {
                        var categaryInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataEquipCategoryInfo(i);
                        if (categaryInfo != null)
                        {
                            dropDownList.Add(stringTableMgr.GetStringInDefaultStringTable(categaryInfo.NameStrKey));
                        }
                    }
                    break;
                case GuildItemListUIController.GuildStoreTabType.Component:
                    // Component labels come from category ids 21 to 25 inclusive, which matches
                    // the +20 offset in the Component filter.
                    for (var i = 21; i <= 25; ++i)
                    {
                        var categaryInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataEquipCategoryInfo(i);
                        if (categaryInfo != null)
                        {
                            dropDownList.Add(stringTableMgr.GetStringInDefaultStringTable(categaryInfo.NameStrKey));
                        }
                    }
                    break;
                case GuildItemListUIController.GuildStoreTabType.Building:
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildStoreItemListUI_Building_EnergyCenter));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildStoreItemListUI_Building_MiningBuilding));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildStoreItemListUI_Building_ProductionFactory));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildStoreItemListUI_Building_GalaxyAlertTower));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildStoreItemListUI_Building_ShipDock));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildStoreItemListUI_Building_TradePort));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildStoreItemListUI_Building_TeleportStation));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildStoreItemListUI_Building_AntiTeleportStation));
                    break;
                case GuildItemListUIController.GuildStoreTabType.Flagship:
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildStoreItemListUI_Flagship_Component));
                    // The second Flagship label uses the Other tab's fuel string. With "All"
                    // first, it sits at position 2, the value the energy pack filter checks.
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildStoreItemListUI_Other_Fuel));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildStoreItemListUI_Flagship_ECD));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildStoreItemListUI_Flagship_NEF));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildStoreItemListUI_Flagship_RS));
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildStoreItemListUI_Flagship_OE));
                    break;
                case GuildItemListUIController.GuildStoreTabType.Other:
                    // This single label corresponds to dropdown value 1 in the Other filter.
                    dropDownList.Add(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildStoreItemListUI_Other_GuildMineral));
                    break;
            }
            
            return dropDownList;
        }

        /// <summary>
        /// Holds the sub-category index, where 0 means no sub-category filter. The lambdas from
        /// GetItemFilters read this field when they run, not when they are built.
        /// </summary>
        private int m_currDropdownValue;

        /// <summary>
        /// Writes skip the m_isFixedDropdownType check, so the dropdown lock only affects
        /// ResetState.
        /// </summary>
        public int CurrDropdownValue
        {
            get
            {
                return m_currDropdownValue;
            }
            set
            {
                m_currDropdownValue = value;
            }
        }

        /// <summary>
        /// Writes skip the m_isFixedItemType check, so the tab lock only affects ResetState.
        /// </summary>
        public GuildItemListUIController.GuildStoreTabType CurrGuildTabType
        {
            get
            {
                return m_currGuildTabType;
            }
            set
            {
                m_currGuildTabType = value;
            }
        }

        private GuildItemListUIController.GuildStoreTabType m_currGuildTabType;
        /// <summary>
        /// Set to true by SetFixedItemType; no member here sets it back to false.
        /// </summary>
        private bool m_isFixedItemType;
        /// <summary>
        /// Can only become true while m_isFixedItemType is already true.
        /// </summary>
        private bool m_isFixedDropdownType;
    }
}
