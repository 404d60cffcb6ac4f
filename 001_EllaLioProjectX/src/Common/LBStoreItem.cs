/*
 * Wraps one stored item record and answers questions about it, and offers static helpers that turn
 * an item type plus config id into config data, packed storage size, rank, sub rank, sale price,
 * bind-money buy price and bind-on-pick state. An instance keeps the record and, on each
 * Reinitlize, resolves its config object through GetStoreItemConfigData; the instance config and
 * size accessors then reuse that cached object instead of looking it up again. Flag queries read
 * bits of the record's flag word: the low four bits mark suspension and bit 0x10 marks freezing.
 * Each method first checks its own static DelegateBridge field and, when that field is set,
 * forwards its arguments there and returns that result instead of running its own body; the
 * constructor does this check only after initialising.
 */
namespace EllaLio.ProjectX.Common
{
    using System;
    using EllaLio.ConfigData;
    using IL;

    /// <summary>
    /// Holds a record and the config object resolved from it; within this class both are written
    /// only by Reinitlize, so they stay in step as long as changes go through that method.
    /// </summary>
    public class LBStoreItem
    {
        /// <summary>
        /// The item record that every instance getter reads from, including the flag word, the
        /// index, the deleted state and the nested item info with type, config id, count, bind
        /// state and instance id.
        /// </summary>
        protected StoreItemInfo m_readOnlyInfo;
        /// <summary>
        /// Config object resolved from the record's item type and config id; its runtime type
        /// follows the item type, for example ConfigDataWeaponInfo for a weapon, and it is null for
        /// any type that GetStoreItemConfigData has no case for.
        /// </summary>
        protected object m_confInfo;
        /// <summary>
        /// One static bridge field per method; each method tests only its own field, so setting one
        /// field replaces that single method's behaviour while the others keep running their own
        /// bodies.
        /// </summary>
        private static DelegateBridge _c__Hotfix_ctor;
        private static DelegateBridge __Hotfix_Reinitlize;
        private static DelegateBridge __Hotfix_ClearForDelete;
        private static DelegateBridge __Hotfix_GetStoreItemIndex;
        private static DelegateBridge __Hotfix_GetInstanceId;
        private static DelegateBridge __Hotfix_GetItemType;
        private static DelegateBridge __Hotfix_GetConfId;
        private static DelegateBridge __Hotfix_GetConfigInfo;
        private static DelegateBridge __Hotfix_GetItemCount;
        private static DelegateBridge __Hotfix_IsDeleted;
        private static DelegateBridge __Hotfix_IsBind;
        private static DelegateBridge __Hotfix_IsFreezing;
        private static DelegateBridge __Hotfix_GetFlag;
        private static DelegateBridge __Hotfix_IsSuspend;
        private static DelegateBridge __Hotfix_IsInBaseStore;
        private static DelegateBridge __Hotfix_IsSameItem;
        private static DelegateBridge __Hotfix_GetSuspendReason;
        private static DelegateBridge __Hotfix_GetInternalStoreItemInfo;
        private static DelegateBridge __Hotfix_GetSelfOccupySize;
        private static DelegateBridge __Hotfix_GetSelfSingleItemOccupySize;
        private static DelegateBridge __Hotfix_GetStoreItemConfigData;
        private static DelegateBridge __Hotfix_GetStoreItemOccupySize;
        private static DelegateBridge __Hotfix_GetOneSingleStoreItemOccupySize;
        private static DelegateBridge __Hotfix_CalcAmmoStoreSize;
        private static DelegateBridge __Hotfix_GetStoreItemRank;
        private static DelegateBridge __Hotfix_GetStoreItemSubRank;
        private static DelegateBridge __Hotfix_GetSaleItemPrice;
        private static DelegateBridge __Hotfix_CalcBindMoneyBuyPrice;
        private static DelegateBridge __Hotfix_IsBindOnPick;
        private static DelegateBridge __Hotfix_GetItemInfoCopy;
        private static DelegateBridge __Hotfix_GetBlueprintSubRankType;
        private static DelegateBridge __Hotfix_GetBlueprintRankType;

        /// <summary>
        /// Reinitlize runs before the bridge check, so the record and cached config are already in
        /// place when a constructor bridge is installed, and that bridge receives the initialised
        /// instance together with the same info.
        /// </summary>
        public LBStoreItem(StoreItemInfo info)
        {
            this.Reinitlize(info);
            DelegateBridge bridge = _c__Hotfix_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp5(this, info);
            }
        }

        /// <summary>
        /// Sizes a batch of ammo by loading the config for its kind and passing it to
        /// GetStoreItemOccupySize, which multiplies and rounds up. Drone, missile and normal ammo
        /// each read their own config table; the int count widens to the long parameter without
        /// loss.
        /// </summary>
        public static ulong CalcAmmoStoreSize(StoreItemType ammoType, int ammoConfigId, int ammoCount)
        {
            DelegateBridge bridge = __Hotfix_CalcAmmoStoreSize;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2494(ammoType, ammoConfigId, ammoCount);
            }
            if (ammoType == StoreItemType.StoreItemType_DroneAmmo)
            {
                ConfigDataDroneInfo configDataDroneInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDroneInfo(ammoConfigId);
                return GetStoreItemOccupySize(configDataDroneInfo, ammoCount);
            }
            if (ammoType == StoreItemType.StoreItemType_MissileAmmo)
            {
                ConfigDataMissileInfo configDataMissileInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataMissileInfo(ammoConfigId);
                return GetStoreItemOccupySize(configDataMissileInfo, ammoCount);
            }
            // Any item type other than the three ammo kinds lands here and is treated as taking no
            // space at all.
            if (ammoType != StoreItemType.StoreItemType_NormalAmmo)
            {
                return 0L;
            }
            ConfigDataAmmoInfo ammoInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAmmoInfo(ammoConfigId);
            return GetStoreItemOccupySize(ammoInfo, ammoCount);
        }

        /// <summary>
        /// Bind-money buy price for count units of one item. The generic lookup only tests that a
        /// config exists for the pair; the typed lookup in each case fetches the same record again
        /// to read its BindMoneyBuyPrice. Example: a weapon whose BindMoneyBuyPrice is 12.5, with
        /// count 4, gives 12.5 × 4 = 50.
        /// </summary>
        public static float CalcBindMoneyBuyPrice(int confId, StoreItemType itemType, int count)
        {
            DelegateBridge bridge = __Hotfix_CalcBindMoneyBuyPrice;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2495(confId, itemType, count);
            }
            // A null here, whether from a missing config or from an item type with no lookup case,
            // makes the price 0 before the switch runs.
            object storeItemConfigData = GetStoreItemConfigData(confId, itemType);
            if (storeItemConfigData == null)
            {
                return 0f;
            }
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Weapon:
                {
                    ConfigDataWeaponInfo weaponInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(confId);
                    return (weaponInfo.BindMoneyBuyPrice * count);
                }
                case StoreItemType.StoreItemType_Equip:
                {
                    ConfigDataShipEquipInfo equipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(confId);
                    return (equipInfo.BindMoneyBuyPrice * count);
                }
                case StoreItemType.StoreItemType_NormalAmmo:
                {
                    ConfigDataAmmoInfo ammoInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAmmoInfo(confId);
                    return (ammoInfo.BindMoneyBuyPrice * count);
                }
                case StoreItemType.StoreItemType_MissileAmmo:
                {
                    ConfigDataMissileInfo missileInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataMissileInfo(confId);
                    return (missileInfo.BindMoneyBuyPrice * count);
                }
                case StoreItemType.StoreItemType_DroneAmmo:
                {
                    ConfigDataDroneInfo droneInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDroneInfo(confId);
                    return (droneInfo.BindMoneyBuyPrice * count);
                }
                case StoreItemType.StoreItemType_Normal:
                {
                    ConfigDataNormalItemInfo normalItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(confId);
                    return (normalItemInfo.BindMoneyBuyPrice * count);
                }
                // These types have a config but no bind-money price and yield 0; guild produce
                // templates are not listed and reach the final return, which also gives 0.
                case StoreItemType.StoreItemType_Ship:
                case StoreItemType.StoreItemType_Currency:
                case StoreItemType.StoreItemType_Mineral:
                case StoreItemType.StoreItemType_Chip:
                case StoreItemType.StoreItemType_FeatsBook:
                case StoreItemType.StoreItemType_ProduceBlueprint:
                case StoreItemType.StoreItemType_CrackBox:
                case StoreItemType.StoreItemType_QuestItem:
                    return 0f;
            }
            return 0f;
        }

        /// <summary>
        /// Its only work is the bridge call; with no bridge installed the call returns without
        /// changing the record or the cached config.
        /// </summary>
        public void ClearForDelete()
        {
            DelegateBridge b = __Hotfix_ClearForDelete;
            if (b != null)
            {
                b.__Gen_Delegate_Imp1(this);
            }
        }

        /// <summary>
        /// Reads the config id straight from the stored record, not from the cached config object.
        /// </summary>
        public int GetConfId()
        {
            DelegateBridge bridge = __Hotfix_GetConfId;
            return ((bridge != null) ? bridge.__Gen_Delegate_Imp69(this) : this.m_readOnlyInfo.m_itemInfo.m_configId);
        }

        /// <summary>
        /// Casts the cached config with as, so asking for a config class that does not match the
        /// item's type returns null rather than throwing. The bridge path uses a session of
        /// in-param, invoke and typed result calls in place of a fixed delegate method.
        /// </summary>
        public T GetConfigInfo<T>() where T : class
        {
            DelegateBridge bridge = __Hotfix_GetConfigInfo;
            if (bridge != null)
            {
                bridge.InvokeSessionStart();
                bridge.InParam<LBStoreItem>(this);
                bridge.Invoke(1);
                return bridge.InvokeSessionEndWithResult<T>();
            }
            return (this.m_confInfo as T);
        }

        /// <summary>
        /// Raw flag word; GetSuspendReason, IsSuspend and IsFreezing each read a different part of
        /// it, so this value combines both suspension and freezing state.
        /// </summary>
        public uint GetFlag()
        {
            DelegateBridge bridge = __Hotfix_GetFlag;
            return ((bridge != null) ? bridge.__Gen_Delegate_Imp1000(this) : this.m_readOnlyInfo.m_flag);
        }

        public ulong GetInstanceId()
        {
            DelegateBridge bridge = __Hotfix_GetInstanceId;
            return ((bridge != null) ? bridge.__Gen_Delegate_Imp1235(this) : this.m_readOnlyInfo.m_itemInfo.m_instanceId);
        }

        /// <summary>
        /// Gives callers the stored record itself as held in the field, whereas GetItemInfoCopy
        /// builds a new ItemInfo from it.
        /// </summary>
        public StoreItemInfo GetInternalStoreItemInfo()
        {
            DelegateBridge bridge = __Hotfix_GetInternalStoreItemInfo;
            return ((bridge != null) ? bridge.__Gen_Delegate_Imp1553(this) : this.m_readOnlyInfo);
        }

        /// <summary>
        /// Count held by the record; GetSelfOccupySize multiplies the cached config's packed size
        /// by this value.
        /// </summary>
        public int GetItemCount()
        {
            DelegateBridge bridge = __Hotfix_GetItemCount;
            return ((bridge != null) ? bridge.__Gen_Delegate_Imp69(this) : this.m_readOnlyInfo.m_itemInfo.m_count);
        }

        /// <summary>
        /// Returns a newly constructed ItemInfo built from the stored one, rather than the nested
        /// item info held in the record.
        /// </summary>
        public ItemInfo GetItemInfoCopy()
        {
            DelegateBridge bridge = __Hotfix_GetItemInfoCopy;
            return ((bridge != null) ? bridge.__Gen_Delegate_Imp1547(this) : new ItemInfo(this.m_readOnlyInfo.m_itemInfo));
        }

        /// <summary>
        /// Packed size of one unit, chosen by the exact runtime type of the config, so a subclass
        /// of one of these config classes would not match and falls to the final 0. Feats books
        /// take no space explicitly; currency, chip and guild produce template configs are not
        /// listed and also give 0, as does null.
        /// </summary>
        public static float GetOneSingleStoreItemOccupySize(object itemConfigData)
        {
            DelegateBridge bridge = __Hotfix_GetOneSingleStoreItemOccupySize;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp3(itemConfigData);
            }
            if (itemConfigData == null)
            {
                return 0f;
            }
            Type type = itemConfigData.GetType();
            if (type == typeof(ConfigDataWeaponInfo))
            {
                return (itemConfigData as ConfigDataWeaponInfo).PackedSize;
            }
            if (type == typeof(ConfigDataShipEquipInfo))
            {
                return (itemConfigData as ConfigDataShipEquipInfo).PackedSize;
            }
            if (type == typeof(ConfigDataSpaceShipInfo))
            {
                return (itemConfigData as ConfigDataSpaceShipInfo).PackedSize;
            }
            if (type == typeof(ConfigDataAmmoInfo))
            {
                return (itemConfigData as ConfigDataAmmoInfo).PackedSize;
            }
            if (type == typeof(ConfigDataMissileInfo))
            {
                return (itemConfigData as ConfigDataMissileInfo).PackedSize;
            }
            if (type == typeof(ConfigDataDroneInfo))
            {
                return (itemConfigData as ConfigDataDroneInfo).PackedSize;
            }
            if (type == typeof(ConfigDataMineralTypeInfo))
            {
                return (itemConfigData as ConfigDataMineralTypeInfo).PackedSize;
            }
            if (type == typeof(ConfigDataNormalItemInfo))
            {
                return (itemConfigData as ConfigDataNormalItemInfo).PackedSize;
            }
            if (type == typeof(ConfigDataNpcCaptainFeatsBookInfo))
            {
                return 0f;
            }
            if (type == typeof(ConfigDataProduceBlueprintInfo))
            {
                return (itemConfigData as ConfigDataProduceBlueprintInfo).PackedSize;
            }
            if (type == typeof(ConfigDataCrackBoxInfo))
            {
                return (itemConfigData as ConfigDataCrackBoxInfo).PackedSize;
            }
            if (type == typeof(ConfigDataQuestItemInfo))
            {
                return (itemConfigData as ConfigDataQuestItemInfo).PackedSize;
            }
            return 0f;
        }

        /// <summary>
        /// Size of the whole stack from the cached config and the record's count; for example a
        /// packed size of 0.4 and a count of 6 gives 2.4, stored as 3.
        /// </summary>
        public ulong GetSelfOccupySize()
        {
            DelegateBridge bridge = __Hotfix_GetSelfOccupySize;
            return ((bridge != null) ? bridge.__Gen_Delegate_Imp1235(this) : GetStoreItemOccupySize(this.m_confInfo, m_readOnlyInfo.m_itemInfo.m_count));
        }

        /// <summary>
        /// Sizes count units of this item's config regardless of how many units the record itself
        /// holds.
        /// </summary>
        public ulong GetSelfSingleItemOccupySize(int count)
        {
            DelegateBridge bridge = __Hotfix_GetSelfSingleItemOccupySize;
            return ((bridge != null) ? bridge.__Gen_Delegate_Imp2491(this, count) : GetStoreItemOccupySize(this.m_confInfo, count));
        }

        /// <summary>
        /// Central lookup used by Reinitlize, both price helpers, IsBindOnPick and the blueprint
        /// rank helpers. It returns object because each item type maps to a different config class,
        /// and callers then dispatch on the runtime type or cast it themselves.
        /// </summary>
        public static object GetStoreItemConfigData(int configId, StoreItemType itemType)
        {
            DelegateBridge bridge = __Hotfix_GetStoreItemConfigData;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2492(configId, itemType);
            }
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Normal:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(configId);

                case StoreItemType.StoreItemType_Weapon:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(configId);

                case StoreItemType.StoreItemType_Equip:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(configId);

                case StoreItemType.StoreItemType_Ship:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(configId);

                case StoreItemType.StoreItemType_NormalAmmo:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataAmmoInfo(configId);

                case StoreItemType.StoreItemType_MissileAmmo:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataMissileInfo(configId);

                case StoreItemType.StoreItemType_DroneAmmo:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataDroneInfo(configId);

                case StoreItemType.StoreItemType_Currency:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataCurrencyInfo(configId);

                case StoreItemType.StoreItemType_Mineral:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataMineralTypeInfo(configId);

                case StoreItemType.StoreItemType_Chip:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataCharChipInfo(configId);

                case StoreItemType.StoreItemType_FeatsBook:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsBookInfo(configId);

                case StoreItemType.StoreItemType_ProduceBlueprint:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceBlueprintInfo(configId);

                case StoreItemType.StoreItemType_CrackBox:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataCrackBoxInfo(configId);

                case StoreItemType.StoreItemType_QuestItem:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestItemInfo(configId);

                case StoreItemType.StoreItemType_GuildProduceTemplete:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildProduceTempleteInfo(configId);
            }
            // Item types without a case here give null, which the callers read as no config: zero
            // price, no bind-on-pick, and invalid rank through the blueprint helpers.
            return null;
        }

        public int GetStoreItemIndex()
        {
            DelegateBridge bridge = __Hotfix_GetStoreItemIndex;
            return ((bridge != null) ? bridge.__Gen_Delegate_Imp69(this) : this.m_readOnlyInfo.m_index);
        }

        /// <summary>
        /// Converts a per-unit packed size into whole storage units for count items; a null config
        /// or a zero count gives 0.
        /// </summary>
        public static ulong GetStoreItemOccupySize(object itemConfigData, long count)
        {
            DelegateBridge bridge = __Hotfix_GetStoreItemOccupySize;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2493(itemConfigData, count);
            }
            if (itemConfigData == null)
            {
                return 0L;
            }
            // The product is a float and is rounded up, so any fraction costs a whole unit: a
            // packed size of 0.3 with count 5 gives 1.5, which becomes 2.
            float num = GetOneSingleStoreItemOccupySize(itemConfigData) * count;
            return (ulong) Math.Ceiling((double) num);
        }

        /// <summary>
        /// Item type read from the record; Reinitlize used it together with the config id to choose
        /// which table the cached config came from.
        /// </summary>
        public StoreItemType GetItemType()
        {
            DelegateBridge bridge = __Hotfix_GetItemType;
            return ((bridge != null) ? bridge.__Gen_Delegate_Imp981(this) : this.m_readOnlyInfo.m_itemInfo.m_type);
        }

        public ItemSuspendReason GetSuspendReason()
        {
            DelegateBridge bridge = __Hotfix_GetSuspendReason;
            // Only the low four flag bits, the same mask IsSuspend uses, are cast to the reason.
            // Higher bits such as the freezing bit do not pass into the returned value.
            return ((bridge != null) ? bridge.__Gen_Delegate_Imp2490(this) : ((ItemSuspendReason) (this.m_readOnlyInfo.m_flag & 15)));
        }

        /// <summary>
        /// Bind state stored on this record, as opposed to IsBindOnPick, which reads the config
        /// rule for a type and config id.
        /// </summary>
        public bool IsBind()
        {
            DelegateBridge bridge = __Hotfix_IsBind;
            return ((bridge != null) ? bridge.__Gen_Delegate_Imp9(this) : this.m_readOnlyInfo.m_itemInfo.m_isBind);
        }

        /// <summary>
        /// Bind-on-pick rule read from the config of the given type and id. A missing config
        /// returns false; minerals always return false; currency and guild produce templates have
        /// configs but no case and reach the final false.
        /// </summary>
        public static bool IsBindOnPick(int confId, StoreItemType itemType)
        {
            DelegateBridge bridge = __Hotfix_IsBindOnPick;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2496(confId, itemType);
            }
            object storeItemConfigData = GetStoreItemConfigData(confId, itemType);
            if (storeItemConfigData == null)
            {
                return false;
            }
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Normal:
                {
                    ConfigDataNormalItemInfo normalItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(confId);
                    return normalItemInfo.IsBindOnPick;
                }
                case StoreItemType.StoreItemType_Weapon:
                {
                    ConfigDataWeaponInfo weaponInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(confId);
                    return weaponInfo.IsBindOnPick;
                }
                case StoreItemType.StoreItemType_Equip:
                {
                    ConfigDataShipEquipInfo equipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(confId);
                    return equipInfo.IsBindOnPick;
                }
                case StoreItemType.StoreItemType_Ship:
                {
                    ConfigDataSpaceShipInfo shipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(confId);
                    return shipInfo.IsBindOnPick;
                }
                case StoreItemType.StoreItemType_NormalAmmo:
                {
                    ConfigDataAmmoInfo ammoInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAmmoInfo(confId);
                    return ammoInfo.IsBindOnPick;
                }
                case StoreItemType.StoreItemType_MissileAmmo:
                {
                    ConfigDataMissileInfo missileInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataMissileInfo(confId);
                    return missileInfo.IsBindOnPick;
                }
                case StoreItemType.StoreItemType_DroneAmmo:
                {
                    ConfigDataDroneInfo droneInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDroneInfo(confId);
                    return droneInfo.IsBindOnPick;
                }
                case StoreItemType.StoreItemType_Mineral:
                    return false;

                case StoreItemType.StoreItemType_Chip:
                {
                    ConfigDataCharChipInfo chipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharChipInfo(confId);
                    return chipInfo.IsBindOnPick;
                }
                case StoreItemType.StoreItemType_FeatsBook:
                {
                    ConfigDataNpcCaptainFeatsBookInfo featsBookInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsBookInfo(confId);
                    return featsBookInfo.IsBindOnPick;
                }
                case StoreItemType.StoreItemType_ProduceBlueprint:
                {
                    ConfigDataProduceBlueprintInfo blueprintInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceBlueprintInfo(confId);
                    return blueprintInfo.IsBindOnPick;
                }
                case StoreItemType.StoreItemType_CrackBox:
                {
                    ConfigDataCrackBoxInfo crackBoxInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCrackBoxInfo(confId);
                    return crackBoxInfo.IsBindOnPick;
                }
                case StoreItemType.StoreItemType_QuestItem:
                {
                    ConfigDataQuestItemInfo questItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestItemInfo(confId);
                    return questItemInfo.IsBindOnPick;
                }
            }
            return false;
        }

        /// <summary>
        /// Deleted state is stored separately from the flag word, so a deleted item may still carry
        /// suspend or freeze bits.
        /// </summary>
        public bool IsDeleted()
        {
            DelegateBridge bridge = __Hotfix_IsDeleted;
            return ((bridge != null) ? bridge.__Gen_Delegate_Imp9(this) : this.m_readOnlyInfo.m_deleted);
        }

        /// <summary>
        /// Bit 0x10 sits just above the four suspend bits, so an item can be frozen and suspended
        /// at once: flag 0x13 gives true here and true from IsSuspend.
        /// </summary>
        public bool IsFreezing()
        {
            DelegateBridge bridge = __Hotfix_IsFreezing;
            return ((bridge != null) ? bridge.__Gen_Delegate_Imp9(this) : ((this.m_readOnlyInfo.m_flag & 0x10) != 0));
        }

        /// <summary>
        /// Counts only items that are neither deleted nor suspended; freezing alone does not
        /// exclude an item. It calls the public IsDeleted and IsSuspend, so bridges installed on
        /// those also change this result.
        /// </summary>
        public bool IsInBaseStore()
        {
            DelegateBridge bridge = __Hotfix_IsInBaseStore;
            return ((bridge != null) ? bridge.__Gen_Delegate_Imp9(this) : (!this.IsDeleted() && !this.IsSuspend()));
        }

        /// <summary>
        /// Compares item type, config id, bind state and freezing state; count, index, suspend bits
        /// and the deleted state are ignored. Because isFreezing defaults to false, a call that
        /// omits it matches only items without bit 0x10.
        /// </summary>
        public bool IsSameItem(StoreItemType type, int configId, bool isBind, bool isFreezing = false)
        {
            DelegateBridge bridge = __Hotfix_IsSameItem;
            return ((bridge != null) ? bridge.__Gen_Delegate_Imp2489(this, type, configId, isBind, isFreezing) : (((this.m_readOnlyInfo.m_itemInfo.m_type == type) && ((this.m_readOnlyInfo.m_itemInfo.m_configId == configId) && (this.m_readOnlyInfo.m_itemInfo.m_isBind == isBind))) && (this.IsFreezing() == isFreezing)));
        }

        /// <summary>
        /// Any non-zero value in the low four bits counts as suspended; flag 0x10 alone is frozen
        /// but not suspended, while 0x01 to 0x0F are all suspended.
        /// </summary>
        public bool IsSuspend()
        {
            DelegateBridge b = __Hotfix_IsSuspend;
            return ((b != null) ? b.__Gen_Delegate_Imp9(this) : ((this.m_readOnlyInfo.m_flag & 15) != 0));
        }

        /// <summary>
        /// Replaces the record and resolves its config again; after an item's type or config id
        /// changes, this must run again, or GetConfigInfo and the size methods keep using the old
        /// config. With the bridge set, neither field is assigned by this body.
        /// </summary>
        public void Reinitlize(StoreItemInfo info)
        {
            DelegateBridge bridge = __Hotfix_Reinitlize;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp5(this, info);
            }
            else
            {
                this.m_readOnlyInfo = info;
                this.m_confInfo = GetStoreItemConfigData(info.m_itemInfo.m_configId, info.m_itemInfo.m_type);
            }
        }

        /// <summary>
        /// Rank taken from the config's Rank property by exact runtime type. Minerals have no rank;
        /// crack boxes, quest items, currency and guild templates are not listed and also give
        /// RankType_Invalid. Blueprints take the rank of the item they produce.
        /// </summary>
        public static RankType GetStoreItemRank(object itemConfigData)
        {
            DelegateBridge bridge = __Hotfix_GetStoreItemRank;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp972(itemConfigData);
            }
            if (itemConfigData == null)
            {
                return RankType.RankType_Invalid;
            }
            Type type = itemConfigData.GetType();
            if (type == typeof(ConfigDataWeaponInfo))
            {
                return (itemConfigData as ConfigDataWeaponInfo).Rank;
            }
            if (type == typeof(ConfigDataShipEquipInfo))
            {
                return (itemConfigData as ConfigDataShipEquipInfo).Rank;
            }
            if (type == typeof(ConfigDataSpaceShipInfo))
            {
                return (itemConfigData as ConfigDataSpaceShipInfo).Rank;
            }
            if (type == typeof(ConfigDataAmmoInfo))
            {
                return (itemConfigData as ConfigDataAmmoInfo).Rank;
            }
            if (type == typeof(ConfigDataMissileInfo))
            {
                return (itemConfigData as ConfigDataMissileInfo).Rank;
            }
            if (type == typeof(ConfigDataDroneInfo))
            {
                return (itemConfigData as ConfigDataDroneInfo).Rank;
            }
            if (type == typeof(ConfigDataMineralTypeInfo))
            {
                return RankType.RankType_Invalid;
            }
            if (type == typeof(ConfigDataNormalItemInfo))
            {
                return (itemConfigData as ConfigDataNormalItemInfo).Rank;
            }
            if (type == typeof(ConfigDataCharChipInfo))
            {
                return (itemConfigData as ConfigDataCharChipInfo).Rank;
            }
            if (type == typeof(ConfigDataNpcCaptainFeatsBookInfo))
            {
                return (itemConfigData as ConfigDataNpcCaptainFeatsBookInfo).Rank;
            }
            if (type == typeof(ConfigDataProduceBlueprintInfo))
            {
                return GetBlueprintRankType(itemConfigData as ConfigDataProduceBlueprintInfo);
            }
            return RankType.RankType_Invalid;
        }

        /// <summary>
        /// Looks up the blueprint's product by ProductType and ProductId and ranks that config. If
        /// the product is itself a blueprint, GetStoreItemRank and this method call each other
        /// again for the next product in the chain.
        /// </summary>
        protected static RankType GetBlueprintRankType(ConfigDataProduceBlueprintInfo blueprintConfigData)
        {
            DelegateBridge bridge = __Hotfix_GetBlueprintRankType;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp972(blueprintConfigData);
            }
            if (blueprintConfigData == null)
            {
                return RankType.RankType_Invalid;
            }
            StoreItemType productType = blueprintConfigData.ProductType;
            int productId = blueprintConfigData.ProductId;
            object storeItemConfigData = GetStoreItemConfigData(productId, productType);
            if (storeItemConfigData == null)
            {
                return RankType.RankType_Invalid;
            }
            return GetStoreItemRank(storeItemConfigData);
        }

        /// <summary>
        /// Unlike rank, minerals and crack boxes carry a sub rank here, and guild produce templates
        /// read a property named SubRankType instead of SubRank. Quest items and currency are not
        /// listed and give SubRankType_Invalid.
        /// </summary>
        public static SubRankType GetStoreItemSubRank(object itemConfigData)
        {
            DelegateBridge bridge = __Hotfix_GetStoreItemSubRank;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp974(itemConfigData);
            }
            if (itemConfigData == null)
            {
                return SubRankType.SubRankType_Invalid;
            }
            Type type = itemConfigData.GetType();
            if (type == typeof(ConfigDataWeaponInfo))
            {
                return (itemConfigData as ConfigDataWeaponInfo).SubRank;
            }
            if (type == typeof(ConfigDataShipEquipInfo))
            {
                return (itemConfigData as ConfigDataShipEquipInfo).SubRank;
            }
            if (type == typeof(ConfigDataSpaceShipInfo))
            {
                return (itemConfigData as ConfigDataSpaceShipInfo).SubRank;
            }
            if (type == typeof(ConfigDataAmmoInfo))
            {
                return (itemConfigData as ConfigDataAmmoInfo).SubRank;
            }
            if (type == typeof(ConfigDataMissileInfo))
            {
                return (itemConfigData as ConfigDataMissileInfo).SubRank;
            }
            if (type == typeof(ConfigDataDroneInfo))
            {
                return (itemConfigData as ConfigDataDroneInfo).SubRank;
            }
            if (type == typeof(ConfigDataMineralTypeInfo))
            {
                return (itemConfigData as ConfigDataMineralTypeInfo).SubRank;
            }
            if (type == typeof(ConfigDataNormalItemInfo))
            {
                return (itemConfigData as ConfigDataNormalItemInfo).SubRank;
            }
            if (type == typeof(ConfigDataCharChipInfo))
            {
                return (itemConfigData as ConfigDataCharChipInfo).SubRank;
            }
            if (type == typeof(ConfigDataNpcCaptainFeatsBookInfo))
            {
                return (itemConfigData as ConfigDataNpcCaptainFeatsBookInfo).SubRank;
            }
            if (type == typeof(ConfigDataCrackBoxInfo))
            {
                return (itemConfigData as ConfigDataCrackBoxInfo).SubRank;
            }
            if (type == typeof(ConfigDataProduceBlueprintInfo))
            {
                return GetBlueprintSubRankType(itemConfigData as ConfigDataProduceBlueprintInfo);
            }
            if (type == typeof(ConfigDataGuildProduceTempleteInfo))
            {
                return (itemConfigData as ConfigDataGuildProduceTempleteInfo).SubRankType;
            }
            return SubRankType.SubRankType_Invalid;
        }

        /// <summary>
        /// Same product lookup as GetBlueprintRankType, so a blueprint's sub rank is its product's
        /// sub rank; a product type with no lookup case or no config gives SubRankType_Invalid.
        /// </summary>
        protected static SubRankType GetBlueprintSubRankType(ConfigDataProduceBlueprintInfo blueprintConfigData)
        {
            DelegateBridge bridge = __Hotfix_GetBlueprintSubRankType;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp974(blueprintConfigData);
            }
            if (blueprintConfigData == null)
            {
                return SubRankType.SubRankType_Invalid;
            }
            StoreItemType productType = blueprintConfigData.ProductType;
            int productId = blueprintConfigData.ProductId;
            object storeItemConfigData = GetStoreItemConfigData(productId, productType);
            if (storeItemConfigData == null)
            {
                return SubRankType.SubRankType_Invalid;
            }
            return GetStoreItemSubRank(storeItemConfigData);
        }

        /// <summary>
        /// Sale price for count units, read from the typed config after the generic lookup has
        /// confirmed that a config exists. It covers more types than CalcBindMoneyBuyPrice: ships,
        /// minerals, chips, feats books, blueprints, crack boxes and quest items all have a price
        /// here. Example: a mineral whose SalePrice is 2.5, with count 8, gives 20.
        /// </summary>
        public static float GetSaleItemPrice(int confId, StoreItemType itemType, int count)
        {
            DelegateBridge bridge = __Hotfix_GetSaleItemPrice;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2495(confId, itemType, count);
            }
            object storeItemConfigData = GetStoreItemConfigData(confId, itemType);
            if (storeItemConfigData == null)
            {
                return 0f;
            }
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Normal:
                {
                    ConfigDataNormalItemInfo normalItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(confId);
                    return (normalItemInfo.SalePrice * count);
                }
                case StoreItemType.StoreItemType_Weapon:
                {
                    ConfigDataWeaponInfo weaponInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(confId);
                    return (weaponInfo.SalePrice * count);
                }
                case StoreItemType.StoreItemType_Equip:
                {
                    ConfigDataShipEquipInfo equipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(confId);
                    return (equipInfo.SalePrice * count);
                }
                case StoreItemType.StoreItemType_Ship:
                {
                    ConfigDataSpaceShipInfo shipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(confId);
                    return (shipInfo.SalePrice * count);
                }
                case StoreItemType.StoreItemType_NormalAmmo:
                {
                    ConfigDataAmmoInfo ammoInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAmmoInfo(confId);
                    return (ammoInfo.SalePrice * count);
                }
                case StoreItemType.StoreItemType_MissileAmmo:
                {
                    ConfigDataMissileInfo missileInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataMissileInfo(confId);
                    return (missileInfo.SalePrice * count);
                }
                case StoreItemType.StoreItemType_DroneAmmo:
                {
                    ConfigDataDroneInfo droneInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDroneInfo(confId);
                    return (droneInfo.SalePrice * count);
                }
                // Currency has a config but no sale price here and leaves the switch to return 0;
                // guild produce templates reach the same result through default.
                case StoreItemType.StoreItemType_Currency:
                    break;

                case StoreItemType.StoreItemType_Mineral:
                {
                    ConfigDataMineralTypeInfo mineralTypeInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataMineralTypeInfo(confId);
                    return (mineralTypeInfo.SalePrice * count);
                }
                case StoreItemType.StoreItemType_Chip:
                {
                    ConfigDataCharChipInfo chipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharChipInfo(confId);
                    return (chipInfo.SalePrice * count);
                }
                case StoreItemType.StoreItemType_FeatsBook:
                {
                    ConfigDataNpcCaptainFeatsBookInfo featsBookInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsBookInfo(confId);
                    return (featsBookInfo.SalePrice * count);
                }
                case StoreItemType.StoreItemType_ProduceBlueprint:
                {
                    ConfigDataProduceBlueprintInfo blueprintInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceBlueprintInfo(confId);
                    return (blueprintInfo.SalePrice * count);
                }
                case StoreItemType.StoreItemType_CrackBox:
                {
                    ConfigDataCrackBoxInfo crackBoxInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCrackBoxInfo(confId);
                    return (crackBoxInfo.SalePrice * count);
                }
                case StoreItemType.StoreItemType_QuestItem:
                {
                    ConfigDataQuestItemInfo questItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestItemInfo(confId);
                    return (questItemInfo.SalePrice * count);
                }
                default:
                    break;
            }
            return 0f;
        }
    }
}
