/*
 * Checks development project requests against the player's item store and currencies, and matches
 * store items against configured development filters. Initialize must run before the other calls,
 * since it takes the development data container and item store from the player context.
 * CheckForDevelopmentProjectStart validates location, config, ownership and counts of the offered
 * cost items, then walks the project's cost filter list, consuming offered items in order and
 * testing each with CheckItemByFilter. GetItemByFilter scans the store with the same filter to
 * list eligible items. CheckItemByFilter splits into an unbound-blueprint path and a bound-chip
 * path depending on the filter's item type.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockDevelopmentBase
    {
        protected ILBPlayerContext m_playerCtx = null;
        protected IDevelopmentDataContainer m_dc = null;
        /// <summary>
        /// Item store taken from the player context in Initialize; both the start check and the
        /// filter scan read items through it.
        /// </summary>
        protected LogicBlockItemStoreBase m_lbItemStore;



        #region Initialize

        public LogicBlockDevelopmentBase()
        {
        }

        /// <summary>
        /// Caches the development data container and the item store from the context; the base
        /// version always returns true.
        /// </summary>
        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_playerCtx = lbPlayerCtx;
            m_dc = m_playerCtx.GetDevelopmentDC();

            m_lbItemStore = m_playerCtx.GetLBItemStore();

            return true;
        }

        public virtual bool PostInitialize()
        {
            return true;
        }

        protected bool HasEnoughItemByFilter1(List<ItemInfo> items, int filterId, RankType rank, SubRankType subRank, out int errCode)
        {
            errCode = 0;
            return true;
        }
        #endregion Initialize

        /// <summary>
        /// Returns true only when every check passes, and errCode then stays 0; on failure errCode
        /// holds the first failing reason. costItems must list the material entries first, in the
        /// order of the project's cost filter groups, and its total length must equal those
        /// material entries plus the number of item-type entries in DevelopmentCostList.
        /// </summary>
        public bool CheckForDevelopmentProjectStart(int projectId, List<ItemInfo> costItems, out int errCode)
        {
            errCode = 0;

            // Checked before the config lookup, so a player away from the mother ship gets this
            // error even with an unknown project id.
            if (false == m_playerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                errCode = (int)ErrorCodes.YouMustStayAtMotherShip;
                return false;
            }

            // A project id with no config entry fails with ConfigError before any item is
            // examined.
            ConfigDataDevelopmentProjectInfo projectInfo =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataDevelopmentProjectInfo(projectId);
            if (projectInfo == null)
            {
                errCode = (int)ErrorCodes.ConfigError;
                return false;
            }

            // Every offered entry, materials and item costs alike, must exist in the mother ship
            // store under its type, config id and bind flag.
            foreach (ItemInfo itemInfo in costItems)
            {
                var storeItem = m_lbItemStore.GetMSStoreItemById(itemInfo.m_type, itemInfo.m_configId
                    , itemInfo.m_isBind, false);
                if (null == storeItem)
                {
                    errCode = (int)ErrorCodes.YouNotHaveTheItem;
                    return false;
                }

                // Only the entry's own count is compared, so two entries naming the same store
                // item are each checked against the full store count.
                if (storeItem.GetItemCount() < itemInfo.m_count)
                {
                    errCode = (int)ErrorCodes.NotEnoughItemCount;
                    return false;
                }
            }

            // index walks costItems across all filter groups, so each group consumes a consecutive
            // run of entries that starts where the previous group stopped.
            int index = 0;
            foreach (DevelopmentCostItemList itemList in projectInfo.DevelopmentCostItemFilterList)
            {
                int nCount = itemList.CostNum;
                // Entries must add up to CostNum exactly. Example: with CostNum 3, entries with
                // counts 2 then 1 bring nCount to 0 and the group is met; an entry with count 4
                // exceeds the remaining 3 and is rejected.
                while (nCount > 0)
                {
                    // Running out of offered entries before the group's count is met is a client
                    // parameter error.
                    if (index >= costItems.Count)
                    {
                        errCode = (int)ErrorCodes.ClientParameterError;
                        return false;
                    }

                    ItemInfo itemInfo = costItems[index];
                    if (nCount < itemInfo.m_count)
                    {
                        errCode = (int)ErrorCodes.ClientParameterError;
                        return false;
                    }

                    nCount -= itemInfo.m_count;
                    // Each consumed entry must also pass the project's material filter at this
                    // group's rank and sub-rank; errCode comes from CheckItemByFilter.
                    if (false == CheckItemByFilter(itemInfo, projectInfo.MaterialFilterID
                        , itemList.Rank, itemList.SubRank, out errCode))
                    {
                        return false;
                    }

                    index++;
                }
            }

            // Only item-type cost entries are counted here, to size the tail of costItems;
            // currency entries are checked against the character's balance instead.
            int currencyIndex = 0;
            foreach (CostInfo costInfo in projectInfo.DevelopmentCostList)
            {
                if (costInfo.CostType == CostType.CostType_Item)
                {
                    currencyIndex++;
                }
                else if (costInfo.CostType == CostType.CostType_Currency)
                {
                    // P1 is read as the currency type and P2 as the required amount of that
                    // currency.
                    var currencyType = (CurrencyType)costInfo.P1;
                    ulong currencyValue = m_playerCtx.GetLBCharacter().GetCurrencyByType(currencyType);

                    if (currencyValue < (ulong)costInfo.P2)
                    {
                        errCode = (int)ErrorCodes.NotEnoughCurrency;
                        return false;
                    }
                }
                else
                {
                    // Any cost type other than item or currency rejects the whole request.
                    errCode = (int)ErrorCodes.DevelopmentCostTypeError;
                    return false;
                }
            }

            // Example: two filter groups that consume 3 entries plus one item-type cost require
            // costItems to hold exactly 4 entries; extra or missing entries fail here.
            if (index + currencyIndex != costItems.Count)
            {
                errCode = (int)ErrorCodes.ClientParameterError;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Collects an ItemInfo for each store item that passes CheckItemByFilter; errCode is
        /// always 0, and per-item filter errors are discarded.
        /// </summary>
        public void GetItemByFilter(int filterId, RankType rank, SubRankType subRank, out List<ItemInfo> outItems, out int errCode)
        {
            errCode = 0;

            var tempList = new List<ItemInfo>();
            m_lbItemStore.ForeachItems((item) =>
                {
                    // Items outside the base store that are freezing are skipped; base store items
                    // are included even when freezing.
                    if (!item.IsInBaseStore() && item.IsFreezing())
                    {
                        return false;
                    }

                    int _errCode = 0;
                    // The filter is tested against the store's internal item info, while the list
                    // receives the value from GetItemInfoCopy.
                    if (CheckItemByFilter(item.GetInternalStoreItemInfo().m_itemInfo, filterId, rank, subRank, out _errCode))
                    {
                        var itemInfo = item.GetItemInfoCopy();
                        tempList.Add(itemInfo);
                    }

                    // The callback returns false for every item, skipped or added alike.
                    return false;
                }
            );

            outItems = tempList;
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure: rank and sub-rank, then the
        /// filter config, then either the unbound blueprint path or the bound chip path. A filter
        /// whose StoreItemTypeFilter is StoreItemType_Max selects the bound chip path; any other
        /// value requires an unbound produce blueprint whose product matches that type.
        /// </summary>
        public bool CheckItemByFilter(ItemInfo itemInfo, int filterId, RankType rank, SubRankType subRank, out int errCode)
        {
            errCode = 0;

            // configData is the item's own config object; the branches below cast it to blueprint
            // or chip info.
            object configData = LBStoreItem.GetStoreItemConfigData(itemInfo.m_configId, itemInfo.m_type);
            RankType itemRank = LBStoreItem.GetStoreItemRank(configData);
            SubRankType itemSubRank = LBStoreItem.GetStoreItemSubRank(configData);
            // Rank and sub-rank must match exactly; a higher rank does not qualify.
            if (itemRank != rank || itemSubRank != subRank)
            {
                errCode = (int)ErrorCodes.DevelopmentMaterialError;
                return false;
            }

            // Rank is tested before the filter exists, so an unknown filter id only surfaces for
            // items that already match the rank.
            var filterConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDevelopmentFilterInfo(filterId);
            if (null == filterConfInfo)
            {
                errCode = (int)ErrorCodes.NotExistFilterIDInDevelopmentFilterConfig;
                return false;
            }

            // 非绑定道具过滤
            if (filterConfInfo.StoreItemTypeFilter != StoreItemType.StoreItemType_Max)
            {
                // The unbound path rejects bound items with a material error, and anything that is
                // not a produce blueprint as an invalid chip.
                if (itemInfo.m_isBind)
                {
                    errCode = (int)ErrorCodes.DevelopmentMaterialError;
                    return false;
                }

                if (itemInfo.m_type != StoreItemType.StoreItemType_ProduceBlueprint)
                {
                    errCode = (int)ErrorCodes.DevelopmentInvalidChip;
                    return false;
                }

                var blueprintInfo = configData as ConfigDataProduceBlueprintInfo;
                if (null == blueprintInfo)
                {
                    errCode = (int)ErrorCodes.DevelopmentInvalidChip;
                    return false;
                }

                // The blueprint's product config is looked up from its ProductId and ProductType;
                // the type checks below test that product, not the blueprint. A filter type
                // outside ship, weapon, ammo, equip and crack box passes once the product config
                // exists.
                var productInfo = LBStoreItem.GetStoreItemConfigData(blueprintInfo.ProductId, blueprintInfo.ProductType);
                if (null == productInfo)
                {
                    errCode = (int)ErrorCodes.ItemNotExistInConfig;
                    return false;
                }

                // ship
                if (filterConfInfo.StoreItemTypeFilter == StoreItemType.StoreItemType_Ship)
                {
                    // A ship filter needs a ship product whose config is ConfigDataSpaceShipInfo.
                    if (blueprintInfo.ProductType != StoreItemType.StoreItemType_Ship)
                    {
                        errCode = (int)ErrorCodes.DevelopmentInvalidChip;
                        return false;
                    }

                    var spaceShipInfo = productInfo as ConfigDataSpaceShipInfo;
                    if (null == spaceShipInfo)
                    {
                        errCode = (int)ErrorCodes.DevelopmentInvalidChip;
                        return false;
                    }

                    // GrandFaction_Max and ShipType_Invalid leave that field unconstrained; each
                    // set field must equal the ship's own value.
                    if (((filterConfInfo.GrandFactionFilter != GrandFaction.GrandFaction_Max)
                        && (spaceShipInfo.GrandFaction != filterConfInfo.GrandFactionFilter))
                        || (filterConfInfo.ShipTypeFilter != ShipType.ShipType_Invalid
                        && spaceShipInfo.Type != filterConfInfo.ShipTypeFilter))
                    {
                        errCode = (int)ErrorCodes.DevelopmentMaterialError;
                        return false;
                    }
                }

                if (filterConfInfo.StoreItemTypeFilter == StoreItemType.StoreItemType_Weapon)
                {
                    if (blueprintInfo.ProductType != StoreItemType.StoreItemType_Weapon)
                    {
                        errCode = (int)ErrorCodes.DevelopmentInvalidChip;
                        return false;
                    }

                    var weaponInfo = productInfo as ConfigDataWeaponInfo;
                    if (null == weaponInfo)
                    {
                        errCode = (int)ErrorCodes.DevelopmentInvalidChip;
                        return false;
                    }

                    // WeaponCategory_Max and ShipSizeType_Invalid leave that field unconstrained;
                    // a set field must equal the weapon's category or size type.
                    if ((filterConfInfo.WeaponCategoryFilter != WeaponCategory.WeaponCategory_Max
                        && weaponInfo.Category != filterConfInfo.WeaponCategoryFilter)
                        || (filterConfInfo.ShipSizeTypeFilter != ShipSizeType.ShipSizeType_Invalid
                        && weaponInfo.SizeType != filterConfInfo.ShipSizeTypeFilter))
                    {
                        errCode = (int)ErrorCodes.DevelopmentMaterialError;
                        return false;
                    }
                }

                if (filterConfInfo.StoreItemTypeFilter == StoreItemType.StoreItemType_NormalAmmo)
                {
                    // A normal ammo filter also accepts missile and drone ammo blueprints; each
                    // kind is then checked against its own config type.
                    if (blueprintInfo.ProductType != StoreItemType.StoreItemType_NormalAmmo
                        && blueprintInfo.ProductType != StoreItemType.StoreItemType_MissileAmmo
                        && blueprintInfo.ProductType != StoreItemType.StoreItemType_DroneAmmo)
                    {
                        errCode = (int)ErrorCodes.DevelopmentInvalidChip;
                        return false;
                    }

                    if (blueprintInfo.ProductType == StoreItemType.StoreItemType_NormalAmmo)
                    {
                        var ammoInfo = productInfo as ConfigDataAmmoInfo;
                        if (null == ammoInfo)
                        {
                            errCode = (int)ErrorCodes.DevelopmentInvalidChip;
                            return false;
                        }

                        if ((filterConfInfo.WeaponCategoryFilter != WeaponCategory.WeaponCategory_Max
                            && ammoInfo.Category != filterConfInfo.WeaponCategoryFilter)
                            || (filterConfInfo.ShipSizeTypeFilter != ShipSizeType.ShipSizeType_Invalid
                            && ammoInfo.SizeType != filterConfInfo.ShipSizeTypeFilter))
                        {
                            errCode = (int)ErrorCodes.DevelopmentMaterialError;
                            return false;
                        }
                    }
                    else if (blueprintInfo.ProductType == StoreItemType.StoreItemType_MissileAmmo)
                    {
                        var missileInfo = productInfo as ConfigDataMissileInfo;
                        if (null == missileInfo)
                        {
                            errCode = (int)ErrorCodes.DevelopmentInvalidChip;
                            return false;
                        }

                        // Missile products are not checked by their own category: a filter with a
                        // category set passes only if that category is Missile.
                        if ((filterConfInfo.WeaponCategoryFilter != WeaponCategory.WeaponCategory_Max
                            && filterConfInfo.WeaponCategoryFilter != WeaponCategory.WeaponCategory_Missile)
                            || (filterConfInfo.ShipSizeTypeFilter != ShipSizeType.ShipSizeType_Invalid
                            && missileInfo.SizeType != filterConfInfo.ShipSizeTypeFilter))
                        {
                            errCode = (int)ErrorCodes.DevelopmentMaterialError;
                            return false;
                        }
                    }
                    else
                    {
                        // Drone ammo products are read as ConfigDataAmmoInfo; the filter's
                        // category must be unset or Drone.
                        var droneInfo = productInfo as ConfigDataAmmoInfo;
                        if (null == droneInfo)
                        {
                            errCode = (int)ErrorCodes.DevelopmentInvalidChip;
                            return false;
                        }

                        if ((filterConfInfo.WeaponCategoryFilter != WeaponCategory.WeaponCategory_Max
                            && filterConfInfo.WeaponCategoryFilter != WeaponCategory.WeaponCategory_Drone)
                            || (filterConfInfo.ShipSizeTypeFilter != ShipSizeType.ShipSizeType_Invalid
                            && droneInfo.SizeType != filterConfInfo.ShipSizeTypeFilter))
                        {
                            errCode = (int)ErrorCodes.DevelopmentMaterialError;
                            return false;
                        }
                    }
                }

                if (filterConfInfo.StoreItemTypeFilter == StoreItemType.StoreItemType_Equip
                    || filterConfInfo.StoreItemTypeFilter == StoreItemType.StoreItemType_CrackBox)
                {
                    // Equip and CrackBox filters both require an equipment product and differ only
                    // in slot: Equip needs a middle-slot category, CrackBox a low-slot one.
                    if (blueprintInfo.ProductType != StoreItemType.StoreItemType_Equip)
                    {
                        errCode = (int)ErrorCodes.DevelopmentInvalidChip;
                        return false;
                    }

                    var equipInfo = productInfo as ConfigDataShipEquipInfo;
                    if (null == equipInfo)
                    {
                        errCode = (int)ErrorCodes.DevelopmentInvalidChip;
                        return false;
                    }

                    var equipCategoryInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataEquipCategoryInfo((int)equipInfo.Category);
                    if (equipCategoryInfo == null)
                    {
                        // The product's category has no entry in the equipment category config.
                        errCode = (int)ErrorCodes.ConfigError;
                        return false;
                    }

                    if (filterConfInfo.StoreItemTypeFilter == StoreItemType.StoreItemType_Equip)
                    {
                        if (equipCategoryInfo.SlotType != ShipEquipSlotType.ShipEquipSlotType_Middle)
                        {
                            errCode = (int)ErrorCodes.DevelopmentInvalidChip;
                            return false;
                        }
                    }
                    else if (filterConfInfo.StoreItemTypeFilter == StoreItemType.StoreItemType_CrackBox)
                    {
                        if (equipCategoryInfo.SlotType != ShipEquipSlotType.ShipEquipSlotType_Low)
                        {
                            errCode = (int)ErrorCodes.DevelopmentInvalidChip;
                            return false;
                        }
                    }

                    // EquipCategory_Max and ShipSizeType_Invalid leave that field unconstrained,
                    // as in the other product checks.
                    if ((filterConfInfo.EquipCategoryFilter != EquipCategory.EquipCategory_Max
                        && equipInfo.Category != filterConfInfo.EquipCategoryFilter)
                        || (filterConfInfo.ShipSizeTypeFilter != ShipSizeType.ShipSizeType_Invalid
                        && equipInfo.SizeType != filterConfInfo.ShipSizeTypeFilter))
                    {
                        errCode = (int)ErrorCodes.DevelopmentMaterialError;
                        return false;
                    }
                }
            }
            else    // 绑定道具过滤
            {
                // The bound path accepts only bound chip items whose config is
                // ConfigDataCharChipInfo.
                if (!itemInfo.m_isBind)
                {
                    errCode = (int)ErrorCodes.DevelopmentMaterialError;
                    return false;
                }

                if (itemInfo.m_type != StoreItemType.StoreItemType_Chip)
                {
                    errCode = (int)ErrorCodes.DevelopmentInvalidChip;
                    return false;
                }

                var charChip = configData as ConfigDataCharChipInfo;
                if (null == charChip)
                {
                    errCode = (int)ErrorCodes.DevelopmentInvalidChip;
                    return false;
                }

                // PropertyCategory_None and ChipType_Max leave that field unconstrained; a
                // mismatch reports DevelopmentChipMismatch rather than a material error.
                if ((filterConfInfo.ChipCategoryFilter != PropertyCategory.PropertyCategory_None
                    && charChip.Category != filterConfInfo.ChipCategoryFilter)
                    || (filterConfInfo.ChipTypeFilter != ChipType.ChipType_Max
                    && charChip.Type != filterConfInfo.ChipTypeFilter))
                {
                    errCode = (int)ErrorCodes.DevelopmentChipMismatch;
                    return false;
                }
            }
            // Reached only when every check on the chosen path has passed.
            return true;
        }
    }
}
