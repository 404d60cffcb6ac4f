/*
 * Turns the current store tab and dropdown choice into a list of item predicates, and builds the
 * dropdown labels that go with each tab. The tab picks a type-check predicate. A nonzero dropdown
 * value adds a second predicate that compares the selected position with a category value from the
 * item's config, so the label order made by GetDropDownMenuList has to line up with those category
 * numbers. Position 0 is the leading entry and adds no predicate. The SetFixed methods pin the tab
 * and the dropdown, and ResetState leaves pinned values alone.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using ClientStoreItemBaseHelper = EllaLio.ProjectX.Common.Client.ClientStoreItemBaseHelper;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ItemStoreDefaultUIFilter
    {
        /// <summary>
        /// Selected dropdown position, where 0 means no category filter. The predicates built by
        /// GetItemFilters read this field each time they run, not when they are built.
        /// </summary>
        private int m_currDropdownValue;
        private ItemStoreListUIController.ItemStoreTabType m_currItemTabType;
        /// <summary>
        /// Set by SetFixedItemType and never cleared in this class, so once the tab is pinned it
        /// survives every ResetState.
        /// </summary>
        private bool m_isFixedItemType;
        /// <summary>
        /// Can only become true after the tab is pinned, because SetFixedDropDownType refuses
        /// otherwise.
        /// </summary>
        private bool m_isFixedDropdownType;

        /// <summary>
        /// Returns unpinned state to its defaults, the All tab and dropdown position 0, while
        /// pinned values stay as they are.
        /// </summary>
        public void ResetState()
        {
            if (!m_isFixedItemType)
            {
                m_currItemTabType = ItemStoreListUIController.ItemStoreTabType.All;
            }
            if (!m_isFixedDropdownType)
            {
                m_currDropdownValue = 0;
            }
        }

        /// <summary>
        /// Pins the tab. Call this before SetFixedDropDownType, which depends on the flag set here.
        /// </summary>
        public void SetFixedItemType(ItemStoreListUIController.ItemStoreTabType itemType)
        {
            m_currItemTabType = itemType;
            m_isFixedItemType = true;
        }

        /// <summary>
        /// Without a pinned tab this logs an error and returns, so neither the dropdown value nor
        /// its flag changes.
        /// </summary>
        public void SetFixedDropDownType(int dropdownIndex)
        {
            if (!m_isFixedItemType)
            {
                Debug.LogError("SetFixedDropDownType error: try to lock DropDownType without lock ItemType");
                return;
            }
            
            m_currDropdownValue = dropdownIndex;
            m_isFixedDropdownType = true;
        }

        /// <summary>
        /// Builds a fresh list on each call, so callers may append to it, as
        /// GetTransactionStoreItemFilters does. The All tab has no case and gets an empty list.
        /// Whether a dropdown predicate is added is decided now from the current value, but the
        /// value it matches is read when it runs. With 3 at build time and 4 later, it compares
        /// against 4. With 0 at build time, none is added even if the value changes afterwards.
        /// </summary>
        public List<Func<ILBStoreItemClient, bool>> GetItemFilters()
        {
            List<Func<ILBStoreItemClient, bool>> result = new List<Func<ILBStoreItemClient, bool>>();
            switch (m_currItemTabType)
            {
                case ItemStoreListUIController.ItemStoreTabType.SpaceShip:
                    // Accepts only ship items of the five listed ship types. Any other type logs a
                    // warning and is rejected.
                    result.Add(delegate (ILBStoreItemClient storeItem)
                    {
                        if (storeItem.GetItemType() != StoreItemType.StoreItemType_Ship)
                        {
                            return false;
                        }
                        ConfigDataSpaceShipInfo configInfo = storeItem.GetConfigInfo<ConfigDataSpaceShipInfo>();
                        switch (configInfo.Type)
                        {
                            case ShipType.ShipType_Frigate:
                            case ShipType.ShipType_Destroyer:
                            case ShipType.ShipType_Cruiser:
                            case ShipType.ShipType_BattleCruiser:
                            case ShipType.ShipType_BattleShip:
                                return true;
                            default:
                                Debug.LogWarning(string.Format("在仓库里存在类型为{0}的船", configInfo.Type));
                                return false;
                        }
                    });
                    if (m_currDropdownValue != 0)
                    {
                        // Compares the ship type's integer value directly with the dropdown
                        // position, so position 2 keeps ships whose Type converts to 2. Unlike the
                        // Weapon branch, this predicate does not check the item type itself.
                        result.Add(delegate (ILBStoreItemClient storeItem)
                        {
                            ConfigDataSpaceShipInfo configInfo = storeItem.GetConfigInfo<ConfigDataSpaceShipInfo>();
                            return (int)configInfo.Type == m_currDropdownValue;
                        });
                    }
                    break;
                case ItemStoreListUIController.ItemStoreTabType.Weapon:
                    result.Add(delegate (ILBStoreItemClient storeItem) { return storeItem.GetItemType() == StoreItemType.StoreItemType_Weapon; });
                    if (m_currDropdownValue != 0)
                    {
                        // Non-weapon items are rejected before the config is read as weapon info.
                        // A weapon passes when its Category's integer value equals the dropdown
                        // position.
                        result.Add(delegate (ILBStoreItemClient storeItem)
                        {
                            StoreItemType itemType = storeItem.GetItemType();
                            if (itemType == StoreItemType.StoreItemType_Weapon)
                            {
                                ConfigDataWeaponInfo configInfo = storeItem.GetConfigInfo<ConfigDataWeaponInfo>();
                                return (int)configInfo.Category == m_currDropdownValue;
                            }
                            return false;
                        });
                    }
                    break;
                case ItemStoreListUIController.ItemStoreTabType.Ammo:
                    // Three ammo item types share this tab: normal, missile and drone.
                    result.Add(delegate (ILBStoreItemClient storeItem) { return storeItem.GetItemType() == StoreItemType.StoreItemType_NormalAmmo || storeItem.GetItemType() == StoreItemType.StoreItemType_MissileAmmo || storeItem.GetItemType() == StoreItemType.StoreItemType_DroneAmmo; });
                    if (m_currDropdownValue != 0)
                    {
                        // Normal ammo is matched on its config Category. Missile and drone ammo
                        // have no category lookup and match only at the fixed positions 6 and 5.
                        // Position 6 therefore shows every missile ammo item plus any normal ammo
                        // whose Category is 6.
                        result.Add(delegate (ILBStoreItemClient storeItem)
                        {
                            StoreItemType itemType = storeItem.GetItemType();
                            if (itemType == StoreItemType.StoreItemType_NormalAmmo)
                            {
                                ConfigDataAmmoInfo configInfo = storeItem.GetConfigInfo<ConfigDataAmmoInfo>();
                                return (int)configInfo.Category == m_currDropdownValue;
                            }
                            else if (itemType == StoreItemType.StoreItemType_MissileAmmo)
                            {
                                return m_currDropdownValue == 6;
                            }
                            else if (itemType == StoreItemType.StoreItemType_DroneAmmo)
                            {
                                return m_currDropdownValue == 5;
                            }
                            return false;
                        });
                    }
                    break;
                case ItemStoreListUIController.ItemStoreTabType.Device:
                    // Equipment goes to the Device tab only when its config exists and its slot
                    // type is Middle. The Component tab below uses the same test with the Low
                    // slot.
                    result.Add(delegate (ILBStoreItemClient storeItem)
                    {
                        if (storeItem.GetItemType() != StoreItemType.StoreItemType_Equip) { return false; }
                        ConfigDataShipEquipInfo configInfo = storeItem.GetConfigInfo<ConfigDataShipEquipInfo>();
                        if (configInfo == null || configInfo.SlotType != ShipEquipSlotType.ShipEquipSlotType_Middle)
                        {
                            return false;
                        }
                        return true;
                    });
                    if (m_currDropdownValue != 0)
                    {
                        // Position i matches equipment Category i, in step with the Device labels
                        // read from category ids 1 to 19.
                        result.Add(delegate (ILBStoreItemClient storeItem)
                        {
                            StoreItemType itemType = storeItem.GetItemType();
                            if (itemType == StoreItemType.StoreItemType_Equip)
                            {
                                ConfigDataShipEquipInfo configInfo = storeItem.GetConfigInfo<ConfigDataShipEquipInfo>();
                                return (int)configInfo.Category == m_currDropdownValue;
                            }
                            return false;
                        });
                    }
                    break;
                case ItemStoreListUIController.ItemStoreTabType.Component:
                    result.Add(delegate (ILBStoreItemClient storeItem)
                    {
                        if (storeItem.GetItemType() != StoreItemType.StoreItemType_Equip) { return false; }
                        ConfigDataShipEquipInfo configInfo = storeItem.GetConfigInfo<ConfigDataShipEquipInfo>();
                        if (configInfo == null || configInfo.SlotType != ShipEquipSlotType.ShipEquipSlotType_Low)
                        {
                            return false;
                        }
                        return true;
                    });
                    if (m_currDropdownValue != 0)
                    {
                        // Adds 20 to the position, so position 1 matches Category 21 and position
                        // 5 matches Category 25. That is the same id range the Component labels
                        // are read from.
                        result.Add(delegate (ILBStoreItemClient storeItem)
                        {
                            StoreItemType itemType = storeItem.GetItemType();
                            if (itemType == StoreItemType.StoreItemType_Equip)
                            {
                                ConfigDataShipEquipInfo configInfo = storeItem.GetConfigInfo<ConfigDataShipEquipInfo>();
                                return (int)configInfo.Category == m_currDropdownValue + 20;
                            }
                            return false;
                        });
                    }
                    break;
                case ItemStoreListUIController.ItemStoreTabType.Chip:
                    result.Add(delegate (ILBStoreItemClient storeItem) { return storeItem.GetItemType() == StoreItemType.StoreItemType_Chip; });
                    if (m_currDropdownValue != 0)
                    {
                        // Reads the chip config without a type check of its own and compares its
                        // Category with the position.
                        result.Add(delegate (ILBStoreItemClient storeItem)
                        {
                            ConfigDataCharChipInfo configInfo = storeItem.GetConfigInfo<ConfigDataCharChipInfo>();
                            return (int)configInfo.Category == m_currDropdownValue;
                        });
                    }
                    break;
                case ItemStoreListUIController.ItemStoreTabType.Material:
                    // Minerals, and Normal items of the ZipMineral type, go here. Every other
                    // Normal item lands in Other, so the two tabs split Normal items between them
                    // with no overlap.
                    result.Add(delegate (ILBStoreItemClient storeItem)
                    {
                        if (storeItem.GetItemType() == StoreItemType.StoreItemType_Mineral)
                        {
                            return true;
                        }
                        else if (storeItem.GetItemType() == StoreItemType.StoreItemType_Normal)
                        {
                            var itemInfo = storeItem.GetConfigInfo<ConfigDataNormalItemInfo>();
                            if (itemInfo.NormalItemType == NormalItemType.NormalItemType_ZipMineral)
                                return true;
                        }

                        return false;
                    });
                    break;
                case ItemStoreListUIController.ItemStoreTabType.FeatsBook:
                    result.Add(delegate (ILBStoreItemClient storeItem) { return storeItem.GetItemType() == StoreItemType.StoreItemType_FeatsBook; });
                    break;
                case ItemStoreListUIController.ItemStoreTabType.BluePrint:
                    result.Add(delegate (ILBStoreItemClient storeItem) { return storeItem.GetItemType() == StoreItemType.StoreItemType_ProduceBlueprint; });
                    if (m_currDropdownValue != 0)
                    {
                        // The blueprint's own config only gives a blueprint type. That type's info
                        // is looked up through the config loader, and its Category is what gets
                        // compared with the position.
                        result.Add(delegate (ILBStoreItemClient storeItem)
                        {
                            ConfigDataProduceBlueprintInfo configInfo = storeItem.GetConfigInfo<ConfigDataProduceBlueprintInfo>();
                            ConfigDataBlueprintTypeInfo blueInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBlueprintTypeInfo((int)configInfo.BlueprintType);
                            return (int)blueInfo.Category == m_currDropdownValue;
                        });
                    }
                    break;
                case ItemStoreListUIController.ItemStoreTabType.CrackBox:
                    result.Add(delegate (ILBStoreItemClient storeItem) { return storeItem.GetItemType() == StoreItemType.StoreItemType_CrackBox; });
                    break;
                case ItemStoreListUIController.ItemStoreTabType.Other:
                    // Takes quest items plus Normal items that are not ZipMineral, which is the
                    // complement of the Material rule for Normal items.
                    result.Add(delegate (ILBStoreItemClient storeItem)
                    {
                        if (storeItem.GetItemType() == StoreItemType.StoreItemType_QuestItem)
                        {
                            return true;
                        }
                        else if (storeItem.GetItemType() == StoreItemType.StoreItemType_Normal)
                        {
                            //除了熔炼材料以外的对象必须不属于Material分类
                            var itemInfo = storeItem.GetConfigInfo<ConfigDataNormalItemInfo>();
                            if (itemInfo.NormalItemType != NormalItemType.NormalItemType_ZipMineral)
                                return true;
                        }

                        return false;
                    });
                    break;
            }
            return result;
        }

        /// <summary>
        /// Narrows the tab predicates to tradeable items by appending an auction check and an
        /// unbound check after them.
        /// </summary>
        public List<Func<ILBStoreItemClient, bool>> GetTransactionStoreItemFilters()
        {
            var result = GetItemFilters();
            result.Add(delegate (ILBStoreItemClient storeItem)
                {
                    // The player context and the auction client are fetched each time the
                    // predicate runs, not once when the list is built.
                    var client= GameManager.Instance.PlayerContext as ProjectXPlayerContext;

                    // The auction client decides eligibility from the item type plus a config id
                    // derived from the type and the config.
                    return (client.GetLBAuction() as LogicBlockAuctionClient).IsItemIsAuctionItem(storeItem.GetItemType(),
                    ClientStoreItemBaseHelper.GetItemConfigId(storeItem.GetItemType(), storeItem.GetConfigInfo<object>()));
                });
            result.Add(delegate (ILBStoreItemClient storeItem)
                {
                    return !storeItem.IsBind();
                });

            return result;
        }

        /// <summary>
        /// Produces labels whose positions are the dropdown values that GetItemFilters compares
        /// against. Adding, removing or reordering a label shifts which category every later
        /// position selects. The list starts with one leading entry at position 0.
        /// </summary>
        public List<string> GetDropDownMenuList()
        {
            List<string> result = new List<string>();
            ClientConfigDataLoader dataLoader =
                GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
            var stringTableManager = GameManager.Instance.StringTableManager;
            // All 是空白选项
            result.Add(stringTableManager.GetStringInDefaultStringTable(dataLoader.GetConfigDataStringTable(
                12).ValueStrKey));
            // All, Material and Other clear the list so that no dropdown is shown. FeatsBook and
            // CrackBox keep only the leading entry.
            switch (m_currItemTabType)
            {
                case ItemStoreListUIController.ItemStoreTabType.All:
                    //All下拉选项为空
                    result.Clear();
                    break;
                case ItemStoreListUIController.ItemStoreTabType.SpaceShip:
                    result.Add(stringTableManager.GetStringInDefaultStringTable(dataLoader.GetConfigDataStringTable(
                        13).ValueStrKey));
                    result.Add(stringTableManager.GetStringInDefaultStringTable(dataLoader.GetConfigDataStringTable(
                        14).ValueStrKey));
                    result.Add(stringTableManager.GetStringInDefaultStringTable(dataLoader.GetConfigDataStringTable(
                        15).ValueStrKey));
                    result.Add(stringTableManager.GetStringInDefaultStringTable(dataLoader.GetConfigDataStringTable(
                        16).ValueStrKey));
                    result.Add(stringTableManager.GetStringInDefaultStringTable(dataLoader.GetConfigDataStringTable(
                        17).ValueStrKey));
                    break;
                case ItemStoreListUIController.ItemStoreTabType.Weapon:
                    // These six labels are appended in a fixed order. Label n, counting the
                    // leading entry as 0, is compared with weapon Category n.
                    result.Add(stringTableManager.GetStringInDefaultStringTable(dataLoader.GetConfigDataStringTable(
                        34).ValueStrKey));
                    result.Add(stringTableManager.GetStringInDefaultStringTable(dataLoader.GetConfigDataStringTable(
                        35).ValueStrKey));
                    result.Add(stringTableManager.GetStringInDefaultStringTable(dataLoader.GetConfigDataStringTable(
                        37).ValueStrKey));
                    result.Add(stringTableManager.GetStringInDefaultStringTable(dataLoader.GetConfigDataStringTable(
                        33).ValueStrKey));
                    result.Add(stringTableManager.GetStringInDefaultStringTable(dataLoader.GetConfigDataStringTable(
                        36).ValueStrKey));
                    result.Add(stringTableManager.GetStringInDefaultStringTable(dataLoader.GetConfigDataStringTable(
                        32).ValueStrKey));
                    break;
                case ItemStoreListUIController.ItemStoreTabType.Ammo:
                    // Label n is compared with normal ammo Category n. Positions 5 and 6 also
                    // select drone and missile ammo.
                    result.Add(stringTableManager.GetStringInDefaultStringTable(dataLoader.GetConfigDataStringTable(
                        684).ValueStrKey));
                    result.Add(stringTableManager.GetStringInDefaultStringTable(dataLoader.GetConfigDataStringTable(
                        685).ValueStrKey));
                    result.Add(stringTableManager.GetStringInDefaultStringTable(dataLoader.GetConfigDataStringTable(
                        687).ValueStrKey));
                    result.Add(stringTableManager.GetStringInDefaultStringTable(dataLoader.GetConfigDataStringTable(
                        683).ValueStrKey));
                    result.Add(stringTableManager.GetStringInDefaultStringTable(dataLoader.GetConfigDataStringTable(
                        686).ValueStrKey));
                    result.Add(stringTableManager.GetStringInDefaultStringTable(dataLoader.GetConfigDataStringTable(
                        682).ValueStrKey));
                    break;
                case ItemStoreListUIController.ItemStoreTabType.Device:
                    // Ids with no category info are skipped. Label positions equal category ids
                    // only while every id from 1 to 19 exists.
                    for (int i = 1; i < 20; ++i)
                    {
                        ConfigDataEquipCategoryInfo info = ConfigDataHelper.ConfigDataLoader.GetConfigDataEquipCategoryInfo(i);
                        if(info!=null)
                            result.Add(stringTableManager.GetStringInDefaultStringTable(info.NameStrKey));
                    }
                    break;
                case ItemStoreListUIController.ItemStoreTabType.Component:
                    // Category ids 21 to 25 give labels at positions 1 to 5, which the Component
                    // filter maps back by adding 20. Missing ids are skipped, as for Device.
                    for (int i = 21; 
                        i <= 25; ++i)
                    {
                        ConfigDataEquipCategoryInfo info = ConfigDataHelper.ConfigDataLoader.GetConfigDataEquipCategoryInfo(i);
                        if (info != null)
                            result.Add(stringTableManager.GetStringInDefaultStringTable(info.NameStrKey));
                    }
                    break;
                case ItemStoreListUIController.ItemStoreTabType.Chip:
                    // Four chip area names go at positions 1 to 4, and each position is compared
                    // with the chip config Category.
                    result.Add(CharacterUIHelper.GetChipAreaName(PropertyCategory.PropertyCategory_Attack));
                    result.Add(CharacterUIHelper.GetChipAreaName(PropertyCategory.PropertyCategory_Defence));
                    result.Add(CharacterUIHelper.GetChipAreaName(PropertyCategory.PropertyCategory_Electron));
                    result.Add(CharacterUIHelper.GetChipAreaName(PropertyCategory.PropertyCategory_Drive));
                    break;
                case ItemStoreListUIController.ItemStoreTabType.Material:
                    //Material下拉选项为空
                    result.Clear();
                    break;
                case ItemStoreListUIController.ItemStoreTabType.FeatsBook:
                    break;
                case ItemStoreListUIController.ItemStoreTabType.BluePrint:
                    // Label n is compared with Category n of the blueprint type info.
                    result.Add(stringTableManager.GetStringInDefaultStringTable(dataLoader.GetConfigDataStringTable(
                        365).ValueStrKey));
                    result.Add(stringTableManager.GetStringInDefaultStringTable(dataLoader.GetConfigDataStringTable(
                        368).ValueStrKey));
                    result.Add(stringTableManager.GetStringInDefaultStringTable(dataLoader.GetConfigDataStringTable(
                        369).ValueStrKey));
                    result.Add(stringTableManager.GetStringInDefaultStringTable(dataLoader.GetConfigDataStringTable(
                         366).ValueStrKey));
                    result.Add(stringTableManager.GetStringInDefaultStringTable(dataLoader.GetConfigDataStringTable(
                        367).ValueStrKey));
                    result.Add(stringTableManager.GetStringInDefaultStringTable(dataLoader.GetConfigDataStringTable(
                        370).ValueStrKey));
                    break;
                case ItemStoreListUIController.ItemStoreTabType.CrackBox:
                    break;
                case ItemStoreListUIController.ItemStoreTabType.Other:
                    //Other下拉选项为空
                    result.Clear();
                    break;

            }

            return result;
        }

        /// <summary>
        /// The setter writes directly and ignores m_isFixedDropdownType. Only ResetState honours
        /// the pinned flags.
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
        /// The setter ignores the pinned flag. Changing the tab does not reset the dropdown value,
        /// so the new tab's predicates use whatever position was selected before.
        /// </summary>
        public ItemStoreListUIController.ItemStoreTabType CurrItemTabType
        {
            get
            {
                return m_currItemTabType;
            }
            set
            {
                m_currItemTabType = value;
            }
        }
    }
}
