/*
 * Holds one weapon or equipment item in a group of ship slots, plus the ammo loaded into it, and
 * offers that item's extra properties to the property calculator through IPropertiesProvider. The
 * constructor or SetItem copy the item identity, resolve its config record, derive the
 * turret-or-equip count that also serves as the emptiness flag, and rebuild the property
 * dictionary and group mask; RemoveItem reverses this through CleanForEmptySlotGroup. ReloadAmmo,
 * UpdateAmmo and UnloadAmmo change the ammo. Each item or ammo change marks the storage-size
 * caches dirty so the getters recompute them lazily, and tells an attached InSpaceGroup to mark
 * its properties dirty. The static methods are lookup tables from a weapon category or equip type
 * to the PropertiesId of its CPU cost, power cost, group cooldown, energy cost or fire range.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.PropertiesCalculater;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Besides the item and ammo data, each instance keeps two derived caches: the property
    /// dictionary plus group mask built from the item config, and the two storage sizes guarded by
    /// dirty flags. Code that writes the item or ammo fields directly must rebuild or dirty these
    /// caches the way the existing mutators do, or the getters return stale values.
    /// </summary>
    [Serializable]
    public class LBStaticWeaponEquipSlotGroup : IPropertiesProvider
    {
        /// <summary>
        /// Optional link set through InSpaceGroup; after changing item or ammo, the mutators cast
        /// it to LBFakeInspaceWeaponEquipGroup and call SetPropertiesDirty on it.
        /// </summary>
        protected LBWeaponEquipGroupBase m_inSpaceGroup = null;
        /// <summary>
        /// Fixed at construction; the constructor uses it to give a High-slot weapon its default
        /// ammo when no ammo argument is passed.
        /// </summary>
        protected ShipEquipSlotType m_slotType;
        /// <summary>
        /// Set once in the constructor and only read back through GetGroupIndex.
        /// </summary>
        protected int m_groupIndex;

        /// <summary>
        /// Decides how m_slotItemConfigData is cast everywhere in this class.
        /// CleanForEmptySlotGroup sets it to StoreItemType_Max.
        /// </summary>
        protected StoreItemType m_equipedItemType;
        /// <summary>
        /// 0 when the group is empty; IsSameEquip compares it together with the item type.
        /// </summary>
        protected int m_equipedItemConfigId = 0;
        /// <summary>
        /// Copied from the slot info or store item and reset to false when the group is emptied.
        /// </summary>
        protected bool m_equipedItemIsBind = false;
        /// <summary>
        /// Copied in the same way; FreezingItemTimeout clears it on its own, without touching any
        /// cache.
        /// </summary>
        protected bool m_equipedItemIsFreezing = false;
        /// <summary>
        /// Turret count for a weapon, taken from its config, or 1 for an equip. A value of 0 is
        /// what makes the group empty, and IsGroupEmpty, IsWeapon, IsEquip and GetConfInfo all rely
        /// on it.
        /// </summary>
        protected int m_equipedWeaponTurretOrEquipCount = 0;
        /// <summary>
        /// Index of the item in its source store; CleanForEmptySlotGroup sets it to -1.
        /// </summary>
        protected int m_equipedItemStoreIndex;

        /// <summary>
        /// Clip capacity read from the weapon config's AmmoClipSize. It is assigned only for
        /// weapons and set to 0 by CleanForEmptySlotGroup. It bounds ReloadAmmo and the
        /// constructor's clamp, but not UpdateAmmo.
        /// </summary>
        protected int m_totalAmmoClipSize = 0;
        /// <summary>
        /// Null until ammo is assigned. The ammo methods create it on demand, and emptying the
        /// group keeps the object but zeroes its fields.
        /// </summary>
        protected AmmoInfo m_ammoInfo;

        /// <summary>
        /// A ConfigDataShipEquipInfo for equips, a ConfigDataWeaponInfo for weapons and null
        /// otherwise. Every hard cast in this class assumes it matches m_equipedItemType.
        /// </summary>
        protected object m_slotItemConfigData;

        /// <summary>
        /// Storage size of the item itself, returned through GetAllItemStoreSize.
        /// </summary>
        protected float m_allItemStoreSize = 0f;
        /// <summary>
        /// Set by SetItem and RemoveItem; GetAllItemStoreSize recomputes the size and clears the
        /// flag on its next call.
        /// </summary>
        protected bool m_allItemStoreSizeDirty = false;

        /// <summary>
        /// Per-unit storage size of the ammo kind times the loaded count.
        /// </summary>
        protected float m_allAmmoStoreSize = 0f;
        /// <summary>
        /// Set by every ammo mutation and by SetItem and RemoveItem; cleared when
        /// GetAllAmmoStoreSize recomputes.
        /// </summary>
        protected bool m_allAmmoStoreSizeDirty = false;

        //----------------------IPropertiesProvider-------------------------
        protected Dictionary<int, float> m_singleItemPropertiesInfoDict = new Dictionary<int, float>();
        /// <summary>
        /// Bit n is set when at least one cached property belongs to config group n. It is rebuilt
        /// together with the dictionary above by InitPropertiesCache and reset to 0 when the group
        /// is emptied.
        /// </summary>
        protected UInt32 m_singleItemPropertiesMask;
        //----------------------IPropertiesProvider-------------------------

        public LBStaticWeaponEquipSlotGroup(ShipEquipSlotType slotType, int groupIndex, ShipSlotGroupInfo info, AmmoInfo ammoInfo)
        {
            // Slot type and index are stored even for an empty group, because later SetItem calls
            // keep them.
            m_slotType = slotType;
            m_groupIndex = groupIndex;
            // The ammo is copied only when it names a non-zero config id. A non-null argument with
            // id 0 leaves m_ammoInfo null. The High-slot default further down tests the original
            // argument for null, so such a group starts without any ammo object.
            if (ammoInfo != null && ammoInfo.m_ammoConfigId != 0)
            {
                // A new AmmoInfo is built from the argument, so later changes here do not go
                // through the caller's reference.
                m_ammoInfo = new AmmoInfo(ammoInfo);
            }
            // A null info builds an empty group. Otherwise the identity fields are copied and the
            // derived state is built in a fixed order.
            if (info != null)
            {
                m_equipedItemType = info.m_itemType;
                m_equipedItemConfigId = info.m_configId;
                m_equipedItemStoreIndex = info.m_storeIndex;
                m_equipedItemIsBind = info.m_itemIsBind;
                m_equipedItemIsFreezing = info.m_itemIsFreezing;

                // The config record must be resolved first, because the turret count, the property
                // cache and the clip size all read it.
                InitSlotItemConfigData();
                // If the config record is null, this count is 0 and the group reports empty even
                // though the type and id were copied.
                m_equipedWeaponTurretOrEquipCount = (int)CalcEquipedItemCount();
                InitPropertiesCache();
                // Weapon-only setup: clip size, clamping of loaded ammo, and the High-slot
                // default.
                if (m_equipedItemType == StoreItemType.StoreItemType_Weapon)
                {
                    // The hard cast expects a weapon config to have been found for
                    // m_equipedItemConfigId.
                    m_totalAmmoClipSize = ((ConfigDataWeaponInfo)m_slotItemConfigData).AmmoClipSize;
                    // Loaded ammo above the clip is cut down. For example, 80 rounds passed in for
                    // a 50-round clip are stored as 50. Smaller counts are kept as they are.
                    if (m_ammoInfo != null && m_ammoInfo.m_ammoCount > m_totalAmmoClipSize)
                    {
                        m_ammoInfo.m_ammoCount = m_totalAmmoClipSize;
                    }
                    // Only High-slot weapons that got no ammo argument at all receive the default
                    // ammo, with its config id from the weapon and a count of 0.
                    if (slotType == ShipEquipSlotType.ShipEquipSlotType_High
                        && ammoInfo == null)
                    {
                        m_ammoInfo = GetDefaultAmmoInfo(m_slotItemConfigData as ConfigDataWeaponInfo);
                    }
                }
                // Both sizes are computed eagerly here, so the dirty flags keep their false
                // initial values until the first mutation.
                CalcAllItemStoreSize();
                CalcAllAmmoStoreSize();
            }
            else
            {
                // Resets every item and ammo field. If a valid ammoInfo was copied above, the
                // object stays but its id, count and type are zeroed.
                CleanForEmptySlotGroup();
            }
        }

        /// <summary>
        /// The cast uses 'as', so asking for the wrong record type gives null instead of throwing.
        /// An empty group gives null for any T.
        /// </summary>
        public T GetConfInfo<T>() where T : class
        {
            // Emptiness is checked before the cast, so a record left behind in a zero-count group
            // is never returned.
            if (IsGroupEmpty())
            {
                return null;
            }
            return m_slotItemConfigData as T;
        }

        /// <summary>
        /// Emptiness depends only on the turret-or-equip count; the item type and config id are not
        /// consulted.
        /// </summary>
        public bool IsGroupEmpty()
        {
            return m_equipedWeaponTurretOrEquipCount == 0;
        }

        /// <summary>
        /// No locked state is tracked, so every group reports unlocked.
        /// </summary>
        public bool IsGroupLocked()
        {
            return false;
        }

        /// <summary>
        /// Because emptiness is checked first, a group whose count is 0 is never reported as a
        /// weapon, even if the stored type still says Weapon.
        /// </summary>
        public bool IsWeapon()
        {
            if (IsGroupEmpty())
            {
                return false;
            }
            return m_equipedItemType == StoreItemType.StoreItemType_Weapon;
        }
        /// <summary>
        /// Returns the stored object itself. Changes made through that reference do not set the
        /// ammo-size dirty flag and do not notify InSpaceGroup.
        /// </summary>
        public AmmoInfo GetAmmoInfo()
        {
            return m_ammoInfo;
        }

        /// <summary>
        /// ReloadAmmo uses this as its upper bound.
        /// </summary>
        public int GetAmmoClipSize()
        {
            return m_totalAmmoClipSize;
        }

        /// <summary>
        /// With no ammo object the weapon never counts as full. Otherwise full means count &gt;=
        /// clip, so a group with clip 0 and count 0 reports full.
        /// </summary>
        public bool IsWeaponAmmoFull()
        {
            if (m_ammoInfo == null)
            {
                return false;
            }
            return m_ammoInfo.m_ammoCount >= m_totalAmmoClipSize;
        }

        /// <summary>
        /// WeaponCategory_Max is the value returned when the group holds no weapon. Passed into any
        /// static weapon lookup below, it falls through to 0.
        /// </summary>
        public WeaponCategory GetWeaponCategory()
        {
            if (IsWeapon())
            {
                // IsWeapon has already confirmed the type, so the hard cast matches the stored
                // record.
                return ((ConfigDataWeaponInfo)m_slotItemConfigData).Category;
            }
            return WeaponCategory.WeaponCategory_Max;
        }

        /// <summary>
        /// Same emptiness guard as IsWeapon, applied to equips.
        /// </summary>
        public bool IsEquip()
        {
            if (IsGroupEmpty())
            {
                return false;
            }
            return m_equipedItemType == StoreItemType.StoreItemType_Equip;
        }

        /// <summary>
        /// EquipCategory_Max is returned when the group holds no equip.
        /// </summary>
        public EquipCategory GetEquipCategory()
        {
            if (IsEquip())
            {
                return ((ConfigDataShipEquipInfo)m_slotItemConfigData).Category;
            }
            return EquipCategory.EquipCategory_Max;
        }

        /// <summary>
        /// EquipType_Max is returned when there is no equip. None of the equip lookups below has a
        /// case for it, so they return 0.
        /// </summary>
        public EquipType GetEquipType()
        {
            if (IsEquip())
            {
                return ((ConfigDataShipEquipInfo)m_slotItemConfigData).Type;
            }
            return EquipType.EquipType_Max;
        }

        /// <summary>
        /// EquipFunctionType_Max is returned when there is no equip.
        /// </summary>
        public EquipFunctionType GetEquipFunctionType()
        {
            if (IsEquip())
            {
                return ((ConfigDataShipEquipInfo)m_slotItemConfigData).FunctionType;
            }
            return EquipFunctionType.EquipFunctionType_Max;
        }

        /// <summary>
        /// An equip is launchable when its function type is anything other than Passive. Weapons
        /// and empty groups give false.
        /// </summary>
        public bool IsLaunchableEquip()
        {
            if (IsEquip())
            {
                var equipConf = (ConfigDataShipEquipInfo)m_slotItemConfigData;
                return equipConf.FunctionType != EquipFunctionType.EquipFunctionType_Passive;
            }
            return false;
        }

        /// <summary>
        /// Emptiness is not checked. An emptied group has type StoreItemType_Max and id 0, so it
        /// matches only that pair.
        /// </summary>
        public bool IsSameEquip(StoreItemType type, int configId)
        {
            return m_equipedItemType == type && m_equipedItemConfigId == configId;
        }

        /// <summary>
        /// 0 after the group is emptied.
        /// </summary>
        public int GetItemConfId()
        {
            return m_equipedItemConfigId;
        }

        public bool GetItemIsBind()
        {
            return m_equipedItemIsBind;
        }

        public bool GetItemIsFreezing()
        {
            return m_equipedItemIsFreezing;
        }

        /// <summary>
        /// -1 after CleanForEmptySlotGroup.
        /// </summary>
        public int GetEquipedItemStoreIndex()
        {
            return m_equipedItemStoreIndex;
        }

        /// <summary>
        /// 0 means the group is empty. Otherwise it is the weapon turret count or 1 for an equip.
        /// </summary>
        public int GetEquipedWeaponTurrentOrEquipCount()
        {
            return m_equipedWeaponTurretOrEquipCount;
        }

        /// <summary>
        /// 0 when the group holds no equip.
        /// </summary>
        public int GetEquipLimitId()
        {
            if (IsEquip())
            {
                return ((ConfigDataShipEquipInfo)m_slotItemConfigData).EquipLimitId;
            }
            return 0;
        }

        /// <summary>
        /// 0 when there is no ammo object. After UnloadAmmo the previous config id is still
        /// returned, because unloading keeps the id and resets only the type and count.
        /// </summary>
        public int GetAmmoConfId()
        {
            if (m_ammoInfo == null)
            {
                return 0;
            }
            return m_ammoInfo.m_ammoConfigId;
        }

        /// <summary>
        /// StoreItemType_Max when there is no ammo object, and also after UnloadAmmo or emptying,
        /// which both set the type to Max.
        /// </summary>
        public StoreItemType GetAmmoType()
        {
            if(m_ammoInfo == null)
            {
                return StoreItemType.StoreItemType_Max;
            }
            else
            {
                return m_ammoInfo.m_ammoType;
            }
        }

        /// <summary>
        /// 0 when there is no ammo object.
        /// </summary>
        public int GetAmmoCount()
        {
            if (m_ammoInfo == null)
            {
                return 0;
            }
            else
            {
                return m_ammoInfo.m_ammoCount;
            }
        }

        public ShipEquipSlotType GetSlotType()
        {
            return m_slotType;
        }

        public StoreItemType GetItemType()
        {
            return m_equipedItemType;
        }

        public int GetGroupIndex()
        {
            return m_groupIndex;
        }

        /// <summary>
        /// Free room in the clip, never negative. With clip 50 and 20 loaded it returns 30. With no
        /// ammo object it returns the whole clip, 50. With 60 loaded over a clip of 50 it returns 0
        /// instead of -10.
        /// </summary>
        public int GetEmptyAmmoClipCount()
        {
            if (m_ammoInfo == null)
            {
                return m_totalAmmoClipSize;
            }
            if (m_totalAmmoClipSize <= m_ammoInfo.m_ammoCount)
            {
                return 0;
            }
            else
            {
                return m_totalAmmoClipSize - m_ammoInfo.m_ammoCount;
            }
        }

        /// <summary>
        /// 装弹/添加武器/部件
        /// </summary>
        public bool SetItem(LBStoreItem srcMSStoreItem, AmmoInfo defaultAmmoInfo)
        {
            // An occupied group is never overwritten: it returns false and changes nothing, so
            // callers must RemoveItem first.
            if (!IsGroupEmpty())
            {
                return false;
            }

            // The identity fields are written before the type is checked, so even an unsupported
            // item type is recorded in them.
            m_equipedItemType = srcMSStoreItem.GetItemType();
            m_equipedItemConfigId = srcMSStoreItem.GetConfId();
            m_equipedItemStoreIndex = srcMSStoreItem.GetStoreItemIndex();
            m_equipedItemIsBind = srcMSStoreItem.IsBind();
            m_equipedItemIsFreezing = srcMSStoreItem.IsFreezing();

            if (m_equipedItemType == StoreItemType.StoreItemType_Equip)
            {
                // Equips always count as one item, whatever their config says.
                m_slotItemConfigData = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(m_equipedItemConfigId);
                m_equipedWeaponTurretOrEquipCount = 1;
            }
            else if (m_equipedItemType == StoreItemType.StoreItemType_Weapon)
            {
                // A weapon takes its turret count from config. If the config lookup gives null,
                // the hard cast on the next line throws.
                m_slotItemConfigData = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(m_equipedItemConfigId);
                m_equipedWeaponTurretOrEquipCount = (int)((ConfigDataWeaponInfo)m_slotItemConfigData).TurretCount;
                // The caller's AmmoInfo instance is stored as is, possibly null. Unlike the
                // constructor, no clip clamp is applied and no High-slot default is put in for
                // null.
                m_ammoInfo = defaultAmmoInfo;
            }
            else
            {
                // For any other item type the count keeps its empty-state value of 0. The group
                // therefore still reports empty, although SetItem returns true.
                m_slotItemConfigData = null;
            }
            // The property cache is rebuilt from the new config before the in-space group is told
            // that properties changed, so it sees the new values.
            InitPropertiesCache();
            if(InSpaceGroup != null)
            {
                (InSpaceGroup as LBFakeInspaceWeaponEquipGroup).SetPropertiesDirty();
            }

            // The clip size is refreshed only for weapons. For other types it keeps whatever value
            // it had before.
            if (m_equipedItemType == StoreItemType.StoreItemType_Weapon)
            {
                m_totalAmmoClipSize = ((ConfigDataWeaponInfo)m_slotItemConfigData).AmmoClipSize;
            }

            // Both the item size and the ammo size are marked dirty here, since the ammo object may
            // have been replaced; each is recomputed lazily on its next read.
            m_allItemStoreSizeDirty = true;
            m_allAmmoStoreSizeDirty = true;
            
            return true;
        }

        /// <summary>
        /// Removing from an empty group returns false. Otherwise CleanForEmptySlotGroup resets the
        /// item and zeroes the ammo, then both size caches are dirtied and the in-space group is
        /// notified.
        /// </summary>
        public bool RemoveItem()
        {
            if (IsGroupEmpty())
            {
                return false;
            }
            CleanForEmptySlotGroup();
            // Emptying zeroes the ammo object's count, so the cached ammo size must be recomputed
            // as well.
            m_allAmmoStoreSizeDirty = true;
            if(InSpaceGroup != null)
            {
                (InSpaceGroup as LBFakeInspaceWeaponEquipGroup).SetPropertiesDirty();
            }
            m_allItemStoreSizeDirty = true;

            return true;
        }

        /// <summary>
        /// 子弹
        /// </summary>
        public bool ReloadAmmo(int itemConfigId, StoreItemType itemType, int count)
        {
            // The ammo object is created on first use, so a weapon that was set with null ammo can
            // still be loaded.
            if (m_ammoInfo == null)
            {
                m_ammoInfo = new AmmoInfo();
            }
            // Type and id are overwritten, but the old count is kept and added to. Reloading a
            // different ammo kind therefore carries over the previous count.
            m_ammoInfo.m_ammoType = itemType;
            m_ammoInfo.m_ammoConfigId = itemConfigId;
            // Adds count to the loaded amount and clamps the result to [0, clip]. With 40 loaded,
            // clip 50 and count 30, it stores min(70, 50) = 50. With 10 loaded and count -15, it
            // stores max(0, -5) = 0. With clip 0 every result is 0.
            m_ammoInfo.m_ammoCount = Math.Max(0, Math.Min(m_ammoInfo.m_ammoCount + count, GetAmmoClipSize()));

            // The ammo count changed, so the ammo size must be recomputed; the item size is
            // unaffected.
            m_allAmmoStoreSizeDirty = true;
            if(InSpaceGroup != null)
            {
                (InSpaceGroup as LBFakeInspaceWeaponEquipGroup).SetPropertiesDirty();
            }

            return true;
        }
        
        /// <summary>
        /// Sets the count outright instead of adding to it, and clamps only at 0. Unlike
        /// ReloadAmmo, the result can exceed the clip: count 80 with a 50-round clip is stored as
        /// 80.
        /// </summary>
        public bool UpdateAmmo(int itemConfigId, StoreItemType itemType, int count)
        {
            if (m_ammoInfo == null)
            {
                m_ammoInfo = new AmmoInfo();
            }
            m_ammoInfo.m_ammoType = itemType;
            m_ammoInfo.m_ammoConfigId = itemConfigId;
            // A negative count is stored as 0.
            m_ammoInfo.m_ammoCount = Math.Max(0, count);

            m_allAmmoStoreSizeDirty = true;

            if (InSpaceGroup != null)
            {
                (InSpaceGroup as LBFakeInspaceWeaponEquipGroup).SetPropertiesDirty();
            }

            return true;
        }

        /// <summary>
        /// With no ammo object there is nothing to unload, and it still returns true.
        /// </summary>
        public bool UnloadAmmo()
        {
            if (m_ammoInfo == null)
            {
                return true;
            }

            // The config id is kept while the type becomes Max. CalcAllAmmoStoreSize then takes
            // its default branch and the ammo size becomes 0.
            m_ammoInfo.m_ammoType = StoreItemType.StoreItemType_Max;
            m_ammoInfo.m_ammoCount = 0;

            m_allAmmoStoreSizeDirty = true;

            // Here the in-space group is notified only when it actually is an
            // LBFakeInspaceWeaponEquipGroup.
            if (InSpaceGroup != null
                && InSpaceGroup is LBFakeInspaceWeaponEquipGroup)
            {
                (InSpaceGroup as LBFakeInspaceWeaponEquipGroup).SetPropertiesDirty();
            }
            return true;
        }

        /// <summary>
        /// Only the freeze flag changes; no cache or in-space notification depends on it.
        /// </summary>
        public void FreezingItemTimeout()
        {
            m_equipedItemIsFreezing = false;
        }

        /// <summary>
        /// Lazy read: the size is recomputed from the current config only while a mutator has
        /// marked it dirty, and the flag is then cleared.
        /// </summary>
        public float GetAllItemStoreSize()
        {
            if (m_allItemStoreSizeDirty)
            {
                CalcAllItemStoreSize();
                m_allItemStoreSizeDirty = false;
            }
            return m_allItemStoreSize;
        }

        /// <summary>
        /// Same lazy pattern for the ammo size, which depends on the ammo type, id and count.
        /// </summary>
        public float GetAllAmmoStoreSize()
        {
            if (m_allAmmoStoreSizeDirty)
            {
                CalcAllAmmoStoreSize();
                m_allAmmoStoreSizeDirty = false;
            }
            return m_allAmmoStoreSize;
        }

        /// <summary>
        /// Tests bit cacheGroup of the mask; for example, group 3 checks mask &amp; 8. C# uses only
        /// the low five bits of a uint shift count, so meaningful groups are 0 to 31.
        /// </summary>
        bool IPropertiesProvider.HasPropertiesGroup(int cacheGroup)
        {
            return (0 != (m_singleItemPropertiesMask & (1u << cacheGroup)));
        }

        /// <summary>
        /// Tests membership only, so a property stored with value 0 still counts as present.
        /// </summary>
        bool IPropertiesProvider.HasProperty(int propertiesId)
        {
            return m_singleItemPropertiesInfoDict.ContainsKey(propertiesId);
        }

        /// <summary>
        /// Returns the mask as built by InitPropertiesCache, 0 when the group is empty.
        /// </summary>
        uint IPropertiesProvider.GetPropertiesGroupMask()
        {
            return m_singleItemPropertiesMask;
        }

        /// <summary>
        /// This provider does no aggregation of its own: the Add, Min and Max getters all return
        /// the single stored value. ctx is ignored. A missing id returns false with result 0.
        /// </summary>
        bool IPropertiesProvider.GetPropertiesByIdAdd(int propertiesId, out float result, object ctx)
        {
            result = 0.0f;
            float value;
            if (!m_singleItemPropertiesInfoDict.TryGetValue(propertiesId, out value))
            {
                return false;
            }
            result = value;
            return true;
        }

        /// <summary>
        /// Same lookup as the Add variant. Each id has one entry, so its minimum is the value
        /// itself.
        /// </summary>
        bool IPropertiesProvider.GetPropertiesByIdMin(int propertiesId, out float result, object ctx)
        {
            result = 0.0f;
            float value;
            if (!m_singleItemPropertiesInfoDict.TryGetValue(propertiesId, out value))
            {
                return false;
            }
            result = value;
            return true;
        }

        /// <summary>
        /// Same lookup again; with a single entry per id the maximum equals the stored value.
        /// </summary>
        bool IPropertiesProvider.GetPropertiesByIdMax(int propertiesId, out float result, object ctx)
        {
            result = 0.0f;
            float value;
            if (!m_singleItemPropertiesInfoDict.TryGetValue(propertiesId, out value))
            {
                return false;
            }
            result = value;
            return true;
        }

        /// <summary>
        /// Turns a stored bonus v into the factor 1 + v; for example, 0.2 gives 1.2. A missing id
        /// returns false and leaves the neutral factor 1.0.
        /// </summary>
        bool IPropertiesProvider.GetPropertiesByIdOneAddMulti(int propertiesId, out float result, object ctx)
        {
            result = 1.0f;
            float value;
            if (!m_singleItemPropertiesInfoDict.TryGetValue(propertiesId, out value))
            {
                return false;
            }
            result = 1.0f + value;
            return true;
        }

        /// <summary>
        /// Factor 1 - v; for example, 0.2 gives 0.8. A value above 1 gives a negative factor, and a
        /// missing id leaves the neutral 1.0.
        /// </summary>
        bool IPropertiesProvider.GetPropertiesByIdOneSubMulti(int propertiesId, out float result, object ctx)
        {
            result = 1.0f;
            float value;
            if (!m_singleItemPropertiesInfoDict.TryGetValue(propertiesId, out value))
            {
                return false;
            }
            result = 1.0f - value;
            return true;
        }

        /// <summary>
        /// Registration does nothing, so subscribers never get group-dirty callbacks from this
        /// provider. Item changes are signalled only through InSpaceGroup.SetPropertiesDirty.
        /// </summary>
        void IPropertiesProvider.RegEventOnPropertiesGroupDirty(Action<int> action)
        {
        }

        /// <summary>
        /// Matching no-op for unregistration.
        /// </summary>
        void IPropertiesProvider.UnregEventOnPropertiesGroupDirty(Action<int> action)
        {
        }

        //-------------------------------------------------------------------

        protected void InitSlotItemConfigData()
        {
            // The config table is chosen by item type. Every other type, including Max for an
            // empty group, gets a null record.
            if (m_equipedItemType == StoreItemType.StoreItemType_Equip)
            {
                m_slotItemConfigData = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(m_equipedItemConfigId);
            }
            else if (m_equipedItemType == StoreItemType.StoreItemType_Weapon)
            {
                m_slotItemConfigData = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(m_equipedItemConfigId);
            }
            else
            {
                m_slotItemConfigData = null;
            }
        }

        /// <summary>
        /// Gives the weapon's turret count, or 1 for any other non-null config. A null config gives
        /// 0, which leaves the group empty. The constructor casts the UInt32 result to int.
        /// </summary>
        protected UInt32 CalcEquipedItemCount()
        {
            if(m_slotItemConfigData == null)
            {
                return 0;
            }
            if(m_equipedItemType == StoreItemType.StoreItemType_Weapon)
            {
                return ((ConfigDataWeaponInfo)m_slotItemConfigData).TurretCount;
            }
            else
            {
                return 1;
            }
        }

        protected void InitPropertiesCache()
        {
            // The cache is cleared first, so rerunning after SetItem leaves no entries from the
            // earlier item.
            m_singleItemPropertiesInfoDict.Clear();
            m_singleItemPropertiesMask = 0u;
            // Only equips and weapons have properties to cache; any other type leaves the
            // dictionary empty and the mask 0.
            if(m_equipedItemType == StoreItemType.StoreItemType_Equip)
            {
                var conf = m_slotItemConfigData as ConfigDataShipEquipInfo;
                if(conf != null)
                {
                    var infoList = conf.PropertiesList;
                    // Only entries from LocalPropertiesCount onward are cached. With 5 entries and
                    // LocalPropertiesCount 2, indices 2, 3 and 4 are added. Dictionary.Add throws
                    // ArgumentException if one id occurs twice in that range.
                    for (int index = conf.LocalPropertiesCount; index < conf.PropertiesList.Count; ++index)
                    {
                        m_singleItemPropertiesInfoDict.Add(infoList[index].Id, infoList[index].Value);
                        // The value is stored even when no properties config exists for the id;
                        // only the group bit is skipped in that case.
                        var propertiesConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataPropertiesInfo(infoList[index].Id);
                        if (propertiesConf == null)
                        {
                            continue;
                        }
                        // Sets the bit for the property's group; for example, Group 4 ORs in 1u <<
                        // 4 = 16. Properties in the same group share one bit.
                        m_singleItemPropertiesMask |= (1u << propertiesConf.Group);
                    }
                }
            }
            else if(m_equipedItemType == StoreItemType.StoreItemType_Weapon)
            {
                // The weapon branch caches the same slice of PropertiesList. It reads the record
                // directly, so a weapon type needs a resolved config here.
                var conf = m_slotItemConfigData as ConfigDataWeaponInfo;
                var infoList = conf.PropertiesList;
                for (int index = conf.LocalPropertiesCount; index < conf.PropertiesList.Count; ++index)
                {
                    m_singleItemPropertiesInfoDict.Add(infoList[index].Id, infoList[index].Value);
                    var propertiesConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataPropertiesInfo(infoList[index].Id);
                    if (propertiesConf == null)
                    {
                        continue;
                    }
                    m_singleItemPropertiesMask |= (1u << propertiesConf.Group);
                }
            }
        }

        /// <summary>
        /// Restores the state IsGroupEmpty detects: count 0, type Max, store index -1. The ammo
        /// object survives with zeroed fields, so later reloads reuse it. The size caches are left
        /// alone; RemoveItem dirties them itself.
        /// </summary>
        protected void CleanForEmptySlotGroup()
        {
            m_equipedItemType = StoreItemType.StoreItemType_Max;
            m_equipedItemConfigId = 0;
            m_equipedWeaponTurretOrEquipCount = 0;
            m_equipedItemStoreIndex = -1;
            m_equipedItemIsBind = false;
            m_equipedItemIsFreezing = false;
            m_totalAmmoClipSize = 0;
            // The object is zeroed in place rather than set to null, so GetAmmoInfo keeps
            // returning the same instance.
            if(m_ammoInfo != null)
            {
                m_ammoInfo.m_ammoConfigId = 0;
                m_ammoInfo.m_ammoCount = 0;
                m_ammoInfo.m_ammoType = StoreItemType.StoreItemType_Max;
            }
            m_slotItemConfigData = null;

            // The property cache is dropped together with the config, so HasProperty and the
            // getters report nothing for an empty group.
            m_singleItemPropertiesInfoDict.Clear();
            m_singleItemPropertiesMask = 0u;
        }
        
        protected void CalcAllItemStoreSize()
        {
            // Occupy size of one item taken from the config record. Unlike the ammo size, it is
            // not multiplied by any count.
            m_allItemStoreSize = LBStoreItem.GetOneSingleStoreItemOccupySize(m_slotItemConfigData);
        }

        protected void CalcAllAmmoStoreSize()
        {
            // No ammo object means size 0.
            if (m_ammoInfo == null)
            {
                m_allAmmoStoreSize = 0.0f;
                return;
            }
            // Each ammo kind has its own config table, and the size is the per-unit size times the
            // count. For example, 0.5 per unit with 20 loaded gives 10.
            switch (m_ammoInfo.m_ammoType)
            {
                // Drone ammo is sized from the drone config table, selected by the ammo's config
                // id.
                case StoreItemType.StoreItemType_DroneAmmo:
                    {
                        var conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataDroneInfo(m_ammoInfo.m_ammoConfigId);
                        m_allAmmoStoreSize = LBStoreItem.GetOneSingleStoreItemOccupySize(conf) * m_ammoInfo.m_ammoCount;
                    }
                    break;
                // Missile ammo uses the missile config table.
                case StoreItemType.StoreItemType_MissileAmmo:
                    {
                        var conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataMissileInfo(m_ammoInfo.m_ammoConfigId);
                        m_allAmmoStoreSize = LBStoreItem.GetOneSingleStoreItemOccupySize(conf) * m_ammoInfo.m_ammoCount;
                    }
                    break;
                // Normal ammo uses the ammo config table.
                case StoreItemType.StoreItemType_NormalAmmo:
                    {
                        var conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataAmmoInfo(m_ammoInfo.m_ammoConfigId);
                        m_allAmmoStoreSize = LBStoreItem.GetOneSingleStoreItemOccupySize(conf) * m_ammoInfo.m_ammoCount;
                    }
                    break;
                // Any other type gives 0, including Max after UnloadAmmo or emptying.
                default:
                    m_allAmmoStoreSize = 0.0f;
                    break;
            }
        }

        //----------------------------------Static----------------------------------

        public static AmmoInfo GetDefaultAmmoInfo(ConfigDataWeaponInfo weaponConf)
        {
            // No weapon config means no default ammo, and the constructor stores that null.
            if(weaponConf == null)
            {
                return null;
            }
            // The default uses the weapon config's DefaultAmmoId with count 0, so a new High-slot
            // weapon starts with an empty clip of its default ammo.
            int defaultAmmoConfigId = weaponConf.DefaultAmmoId;
            AmmoInfo newAmmoInfo = new AmmoInfo();
            newAmmoInfo.m_ammoConfigId = defaultAmmoConfigId;
            newAmmoInfo.m_ammoCount = 0;
            // The ammo kind follows the weapon category. Missile and Drone have their own kinds
            // and every other category uses normal ammo, which matches the three tables
            // CalcAllAmmoStoreSize reads.
            if (weaponConf.Category == WeaponCategory.WeaponCategory_Missile)
            {
                newAmmoInfo.m_ammoType = StoreItemType.StoreItemType_MissileAmmo;
            }
            else if (weaponConf.Category == WeaponCategory.WeaponCategory_Drone)
            {
                newAmmoInfo.m_ammoType = StoreItemType.StoreItemType_DroneAmmo;
            }
            else
            {
                newAmmoInfo.m_ammoType = StoreItemType.StoreItemType_NormalAmmo;
            }
            return newAmmoInfo;
        }

        /// <summary>
        /// Returns the per-unit price from the ammo kind's config record, not multiplied by any
        /// count. It is 0 for null ammo or when the record lookup gives null.
        /// </summary>
        public static float GetAmmoBindMoneyBuyPrice(AmmoInfo ammo)
        {
            if (ammo == null)
            {
                return 0.0f;
            }
            if(ammo.m_ammoType == StoreItemType.StoreItemType_MissileAmmo)
            {
                var conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataMissileInfo(ammo.m_ammoConfigId);
                if (conf == null)
                {
                    return 0.0f;
                }
                return conf.BindMoneyBuyPrice;
            }
            else if (ammo.m_ammoType == StoreItemType.StoreItemType_DroneAmmo)
            {
                var conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataDroneInfo(ammo.m_ammoConfigId);
                if (conf == null)
                {
                    return 0.0f;
                }
                return conf.BindMoneyBuyPrice;
            }
            else
            {
                var conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataAmmoInfo(ammo.m_ammoConfigId);
                if (conf == null)
                {
                    return 0.0f;
                }
                return conf.BindMoneyBuyPrice;
            }
        }

        /// <summary>
        /// Plain accessor: assigning a group does not mark anything dirty, so notification starts
        /// only with the next mutation.
        /// </summary>
        public LBWeaponEquipGroupBase InSpaceGroup
        {
            get
            {
                return m_inSpaceGroup;
            }
            set
            {
                m_inSpaceGroup = value;
            }
        }

        //-------------------propertiesid  getter for static-------------------

        public static PropertiesId GetPropertiesIdForCPUCostFinal(StoreItemType itemType, int itemId)
        {
            // Resolves the item config and delegates by weapon category or equip type. Any other
            // item type gives PropertiesId_Max, while an unmatched category inside the delegates
            // gives 0, so callers can see two different "no id" values.
            if (itemType == StoreItemType.StoreItemType_Weapon)
            {
                // Expects itemId to resolve to a weapon record, because its Category is read
                // directly.
                ConfigDataWeaponInfo conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(itemId);
                return GetWeaponPropertiesIdForCPUCostFinal(conf.Category);
            }
            else if (itemType == StoreItemType.StoreItemType_Equip)
            {
                // Equips are keyed by Type rather than Category.
                ConfigDataShipEquipInfo conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(itemId);
                return GetEquipPropertiesIdForCPUCostFinal(conf.Type);
            }
            else
            {
                return PropertiesId.PropertiesId_Max;
            }
        }

        public static PropertiesId GetWeaponPropertiesIdForCPUCostFinal(WeaponCategory weaponCategory)
        {
            // Each shooting category maps to its final CPU cost id; NormalAttack and any other
            // category leave the switch and give 0.
            switch (weaponCategory)
            {
                case WeaponCategory.WeaponCategory_Railgun:
                    {
                        return PropertiesId.PropertiesId_RailgunCPUCost_Final;
                    }
                case WeaponCategory.WeaponCategory_Plasma:
                    {
                        return PropertiesId.PropertiesId_PlasmaCPUCost_Final;
                    }
                case WeaponCategory.WeaponCategory_Cannon:
                    {
                        return PropertiesId.PropertiesId_CannonCPUCost_Final;
                    }
                case WeaponCategory.WeaponCategory_Laser:
                    {
                        return PropertiesId.PropertiesId_LaserCPUCost_Final;
                    }
                case WeaponCategory.WeaponCategory_Drone:
                    {
                        return PropertiesId.PropertiesId_DroneCPUCost_Final;
                    }
                case WeaponCategory.WeaponCategory_Missile:
                    {
                        return PropertiesId.PropertiesId_MissileCPUCost_Final;
                    }
                // NormalAttack has a case, but its empty block just breaks, giving the same 0 as
                // the default.
                case WeaponCategory.WeaponCategory_NormalAttack:
                    {
                    }
                    break;
                default:
                    break;
            }
            // C# lets the constant 0 convert to any enum, so this returns PropertiesId value 0
            // without a cast.
            return 0;
        }

        public static PropertiesId GetEquipPropertiesIdForCPUCostFinal(EquipType equipType)
        {
            // Equip types without a case, such as EquipType_Max from GetEquipType on an empty
            // group, leave the switch and give 0.
            switch (equipType)
            {
                case EquipType.EquipType_Booster:
                    {
                        return PropertiesId.PropertiesId_BoosterCostCPU_Final;
                    }
                case EquipType.EquipType_BlinkExecutor:
                    {
                        return PropertiesId.PropertiesId_BlinkExecutorCostCPU_Final;
                    }
                case EquipType.EquipType_ShieldRepairer:
                    {
                        return PropertiesId.PropertiesId_ShieldRepairerCostCPU_Final;
                    }
                case EquipType.EquipType_ShieldDisturber:
                    {
                        return PropertiesId.PropertiesId_ShieldDisturberCostCPU_Final;
                    }
                case EquipType.EquipType_RangeDisturber:
                    {
                        return PropertiesId.PropertiesId_RangeDisturberCostCPU_Final;
                    }
                case EquipType.EquipType_WeaponDisturber:
                    {
                        return PropertiesId.PropertiesId_WeaponDisturberCostCPU_Final;
                    }
                case EquipType.EquipType_SpeedReducer:
                    {
                        return PropertiesId.PropertiesId_SpeedReducerCostCPU_Final;
                    }
                case EquipType.EquipType_EnergyDec:
                    {
                        return PropertiesId.PropertiesId_EnergyDecCostCPU_Final;
                    }
                case EquipType.EquipType_ExtraEnergyPackage:
                    {
                        return PropertiesId.PropertiesId_ExtraEnergyPackageCostCPU_Final;
                    }
                case EquipType.EquipType_RemoteShieldRepairer:
                    {
                        return PropertiesId.PropertiesId_RemoteShieldRepairerCostCPU_Final;
                    }
                case EquipType.EquipType_RemoteEnergyRepairer:
                    {
                        return PropertiesId.PropertiesId_RemoteEnergyRepairerCostCPU_Final;
                    }
                case EquipType.EquipType_TeamAtkAsst:
                    {
                        return PropertiesId.PropertiesId_TeamAtkAsstCostCPU_Final;
                    }
                case EquipType.EquipType_TeamDefAsst:
                    {
                        return PropertiesId.PropertiesId_TeamDefAsstCostCPU_Final;
                    }
                case EquipType.EquipType_TeamElecAsst:
                    {
                        return PropertiesId.PropertiesId_TeamElecAsstCostCPU_Final;
                    }
                case EquipType.EquipType_TeamMovAsst:
                    {
                        return PropertiesId.PropertiesId_TeamMovAsstCostCPU_Final;
                    }
                case EquipType.EquipType_Invisibility:
                    {
                        return PropertiesId.PropertiesId_InvisibilityCostCPU_Final;
                    }
                case EquipType.EquipType_SelfWeaponModule:
                    {
                        return PropertiesId.PropertiesId_SelfWeaponModuleCostCPU_Final;
                    }
                case EquipType.EquipType_SelfRangeModule:
                    {
                        return PropertiesId.PropertiesId_SelfRangeModuleCostCPU_Final;
                    }
                case EquipType.EquipType_SelfDefModule:
                    {
                        return PropertiesId.PropertiesId_SelfDefModuleCostCPU_Final;
                    }
                case EquipType.EquipType_BlinkBlocker:
                    {
                        return PropertiesId.PropertiesId_BlinkBlockerCostCPU_Final;
                    }
                case EquipType.EquipType_ShieldCreator:
                    {
                        return PropertiesId.PropertiesId_ShieldCreatorCostCPU_Final;
                    }
                case EquipType.EquipType_SelfAtkAsst:
                    {
                        return PropertiesId.PropertiesId_SelfAtkAsstCostCPU_Final;
                    }
                case EquipType.EquipType_SelfRangeAsst:
                    {
                        return PropertiesId.PropertiesId_SelfRangeAsstCostCPU_Final;
                    }
                case EquipType.EquipType_SelfCritAsst:
                    {
                        return PropertiesId.PropertiesId_SelfCritAsstCostCPU_Final;
                    }
                case EquipType.EquipType_SelfAccuracyAsst:
                    {
                        return PropertiesId.PropertiesId_SelfAccuracyAsstCostCPU_Final;
                    }
                case EquipType.EquipType_SelfDefAsst:
                    {
                        return PropertiesId.PropertiesId_SelfDefAsstCostCPU_Final;
                    }
                case EquipType.EquipType_RemoteDefAsst:
                    {
                        return PropertiesId.PropertiesId_RemoteDefAsstCostCPU_Final;
                    }
                case EquipType.EquipType_RemoteMovAsst:
                    {
                        return PropertiesId.PropertiesId_RemoteMovAsstCostCPU_Final;
                    }
                case EquipType.EquipType_RemoteAtkDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteAtkDisturberCostCPU_Final;
                    }
                case EquipType.EquipType_RemoteAccuracyDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteAccuracyDisturberCostCPU_Final;
                    }
                case EquipType.EquipType_RemoteSignalDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteSignalDisturberCostCPU_Final;
                    }
                case EquipType.EquipType_RemoteDefDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteDefDisturberCostCPU_Final;
                    }
                case EquipType.EquipType_RemoteMovDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteMovDisturberCostCPU_Final;
                    }
                case EquipType.EquipType_TeamRangeAsst:
                    {
                        return PropertiesId.PropertiesId_TeamRangeAsstCostCPU_Final;
                    }
                case EquipType.EquipType_TeamCritAsst:
                    {
                        return PropertiesId.PropertiesId_TeamCritAsstCostCPU_Final;
                    }
                case EquipType.EquipType_TeamAccuracyAsst:
                    {
                        return PropertiesId.PropertiesId_TeamAccuracyAsstCostCPU_Final;
                    }
                case EquipType.EquipType_TeamAtkDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamAtkDisturberCostCPU_Final;
                    }
                case EquipType.EquipType_TeamRangeDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamRangeDisturberCostCPU_Final;
                    }
                case EquipType.EquipType_TeamAccuracyDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamAccuracyDisturberCostCPU_Final;
                    }
                case EquipType.EquipType_TeamSignalDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamSignalDisturberCostCPU_Final;
                    }
                case EquipType.EquipType_TeamDefDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamDefDisturberCostCPU_Final;
                    }
                case EquipType.EquipType_TeamMovDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamMovDisturberCostCPU_Final;
                    }
                case EquipType.EquipType_TeamEnergyDec:
                    {
                        return PropertiesId.PropertiesId_TeamEnergyDecCostCPU_Final;
                    }
                case EquipType.EquipType_TeamBlinkBlocker:
                    {
                        return PropertiesId.PropertiesId_TeamBlinkBlockerCostCPU_Final;
                    }
                case EquipType.EquipType_SpaceSignalGravityScanner:
                    {
                        return PropertiesId.PropertiesId_SpaceSignalGravityScannerCostCPU_Final;
                    }
                case EquipType.EquipType_SpaceSignalMicroWaveScanner:
                    {
                        return PropertiesId.PropertiesId_SpaceSignalMicroWaveScannerCostCPU_Final;
                    }
                case EquipType.EquipType_SpaceSignalRadiationScanner:
                    {
                        return PropertiesId.PropertiesId_SpaceSignalRadiationScannerCostCPU_Final;
                    }
            }
            // Reached for every equip type not listed above.
            return 0;
        }

        /// <summary>
        /// Same dispatch as the Final variant, but into the Base tables; non-weapon, non-equip
        /// types give PropertiesId_Max.
        /// </summary>
        public static PropertiesId GetPropertiesIdForCPUCostBase(StoreItemType itemType, int itemId)
        {
            if (itemType == StoreItemType.StoreItemType_Weapon)
            {
                ConfigDataWeaponInfo conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(itemId);
                return GetWeaponPropertiesIdForCPUCostBase(conf.Category);
            }
            else if (itemType == StoreItemType.StoreItemType_Equip)
            {
                ConfigDataShipEquipInfo conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(itemId);
                return GetEquipPropertiesIdForCPUCostBase(conf.Type);
            }
            return PropertiesId.PropertiesId_Max;
        }

        /// <summary>
        /// Base counterpart of the weapon CPU table; NormalAttack again falls through to 0.
        /// </summary>
        public static PropertiesId GetWeaponPropertiesIdForCPUCostBase(WeaponCategory weaponCategory)
        {
            switch (weaponCategory)
            {
                case WeaponCategory.WeaponCategory_Railgun:
                    {
                        return PropertiesId.PropertiesId_RailgunCPUCost_Base;
                    }
                case WeaponCategory.WeaponCategory_Plasma:
                    {
                        return PropertiesId.PropertiesId_PlasmaCPUCost_Base;
                    }
                case WeaponCategory.WeaponCategory_Cannon:
                    {
                        return PropertiesId.PropertiesId_CannonCPUCost_Base;
                    }
                case WeaponCategory.WeaponCategory_Laser:
                    {
                        return PropertiesId.PropertiesId_LaserCPUCost_Base;
                    }
                case WeaponCategory.WeaponCategory_Drone:
                    {
                        return PropertiesId.PropertiesId_DroneCPUCost_Base;
                    }
                case WeaponCategory.WeaponCategory_Missile:
                    {
                        return PropertiesId.PropertiesId_MissileCPUCost_Base;
                    }
                // As in the Final table, NormalAttack has no base CPU id.
                case WeaponCategory.WeaponCategory_NormalAttack:
                    {
                    }
                    break;
                default:
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Base counterpart of the equip CPU table; unmatched types give 0.
        /// </summary>
        public static PropertiesId GetEquipPropertiesIdForCPUCostBase(EquipType equipType)
        {
            switch (equipType)
            {
                case EquipType.EquipType_Booster:
                    {
                        return PropertiesId.PropertiesId_BoosterCostCPU_Base;
                    }
                case EquipType.EquipType_BlinkExecutor:
                    {
                        return PropertiesId.PropertiesId_BlinkExecutorCostCPU_Base;
                    }
                case EquipType.EquipType_ShieldRepairer:
                    {
                        return PropertiesId.PropertiesId_ShieldRepairerCostCPU_Base;
                    }
                case EquipType.EquipType_ShieldDisturber:
                    {
                        return PropertiesId.PropertiesId_ShieldDisturberCostCPU_Base;
                    }
                case EquipType.EquipType_RangeDisturber:
                    {
                        return PropertiesId.PropertiesId_RangeDisturberCostCPU_Base;
                    }
                case EquipType.EquipType_WeaponDisturber:
                    {
                        return PropertiesId.PropertiesId_WeaponDisturberCostCPU_Base;
                    }
                case EquipType.EquipType_SpeedReducer:
                    {
                        return PropertiesId.PropertiesId_SpeedReducerCostCPU_Base;
                    }
                case EquipType.EquipType_EnergyDec:
                    {
                        return PropertiesId.PropertiesId_EnergyDecCostCPU_Base;
                    }
                case EquipType.EquipType_ExtraEnergyPackage:
                    {
                        return PropertiesId.PropertiesId_ExtraEnergyPackageCostCPU_Base;
                    }
                case EquipType.EquipType_RemoteShieldRepairer:
                    {
                        return PropertiesId.PropertiesId_RemoteShieldRepairerCostCPU_Base;
                    }
                case EquipType.EquipType_RemoteEnergyRepairer:
                    {
                        return PropertiesId.PropertiesId_RemoteEnergyRepairerCostCPU_Base;
                    }
                case EquipType.EquipType_TeamAtkAsst:
                    {
                        return PropertiesId.PropertiesId_TeamAtkAsstCostCPU_Base;
                    }
                case EquipType.EquipType_TeamDefAsst:
                    {
                        return PropertiesId.PropertiesId_TeamDefAsstCostCPU_Base;
                    }
                case EquipType.EquipType_TeamElecAsst:
                    {
                        return PropertiesId.PropertiesId_TeamElecAsstCostCPU_Base;
                    }
                case EquipType.EquipType_TeamMovAsst:
                    {
                        return PropertiesId.PropertiesId_TeamMovAsstCostCPU_Base;
                    }
                case EquipType.EquipType_Invisibility:
                    {
                        return PropertiesId.PropertiesId_InvisibilityCostCPU_Base;
                    }
                case EquipType.EquipType_SelfWeaponModule:
                    {
                        return PropertiesId.PropertiesId_SelfWeaponModuleCostCPU_Base;
                    }
                case EquipType.EquipType_SelfRangeModule:
                    {
                        return PropertiesId.PropertiesId_SelfRangeModuleCostCPU_Base;
                    }
                case EquipType.EquipType_SelfDefModule:
                    {
                        return PropertiesId.PropertiesId_SelfDefModuleCostCPU_Base;
                    }
                case EquipType.EquipType_BlinkBlocker:
                    {
                        return PropertiesId.PropertiesId_BlinkBlockerCostCPU_Base;
                    }
                case EquipType.EquipType_ShieldCreator:
                    {
                        return PropertiesId.PropertiesId_ShieldCreatorCostCPU_Base;
                    }
                case EquipType.EquipType_SelfAtkAsst:
                    {
                        return PropertiesId.PropertiesId_SelfAtkAsstCostCPU_Base;
                    }
                case EquipType.EquipType_SelfRangeAsst:
                    {
                        return PropertiesId.PropertiesId_SelfRangeAsstCostCPU_Base;
                    }
                case EquipType.EquipType_SelfCritAsst:
                    {
                        return PropertiesId.PropertiesId_SelfCritAsstCostCPU_Base;
                    }
                case EquipType.EquipType_SelfAccuracyAsst:
                    {
                        return PropertiesId.PropertiesId_SelfAccuracyAsstCostCPU_Base;
                    }
                case EquipType.EquipType_SelfDefAsst:
                    {
                        return PropertiesId.PropertiesId_SelfDefAsstCostCPU_Base;
                    }
                case EquipType.EquipType_RemoteDefAsst:
                    {
                        return PropertiesId.PropertiesId_RemoteDefAsstCostCPU_Base;
                    }
                case EquipType.EquipType_RemoteMovAsst:
                    {
                        return PropertiesId.PropertiesId_RemoteMovAsstCostCPU_Base;
                    }
                case EquipType.EquipType_RemoteAtkDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteAtkDisturberCostCPU_Base;
                    }
                case EquipType.EquipType_RemoteAccuracyDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteAccuracyDisturberCostCPU_Base;
                    }
                case EquipType.EquipType_RemoteSignalDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteSignalDisturberCostCPU_Base;
                    }
                case EquipType.EquipType_RemoteDefDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteDefDisturberCostCPU_Base;
                    }
                case EquipType.EquipType_RemoteMovDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteMovDisturberCostCPU_Base;
                    }
                case EquipType.EquipType_TeamRangeAsst:
                    {
                        return PropertiesId.PropertiesId_TeamRangeAsstCostCPU_Base;
                    }
                case EquipType.EquipType_TeamCritAsst:
                    {
                        return PropertiesId.PropertiesId_TeamCritAsstCostCPU_Base;
                    }
                case EquipType.EquipType_TeamAccuracyAsst:
                    {
                        return PropertiesId.PropertiesId_TeamAccuracyAsstCostCPU_Base;
                    }
                case EquipType.EquipType_TeamAtkDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamAtkDisturberCostCPU_Base;
                    }
                case EquipType.EquipType_TeamRangeDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamRangeDisturberCostCPU_Base;
                    }
                case EquipType.EquipType_TeamAccuracyDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamAccuracyDisturberCostCPU_Base;
                    }
                case EquipType.EquipType_TeamSignalDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamSignalDisturberCostCPU_Base;
                    }
                case EquipType.EquipType_TeamDefDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamDefDisturberCostCPU_Base;
                    }
                case EquipType.EquipType_TeamMovDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamMovDisturberCostCPU_Base;
                    }
                case EquipType.EquipType_TeamEnergyDec:
                    {
                        return PropertiesId.PropertiesId_TeamEnergyDecCostCPU_Base;
                    }
                case EquipType.EquipType_TeamBlinkBlocker:
                    {
                        return PropertiesId.PropertiesId_TeamBlinkBlockerCostCPU_Base;
                    }
                case EquipType.EquipType_SpaceSignalGravityScanner:
                    {
                        return PropertiesId.PropertiesId_SpaceSignalGravityScannerCostCPU_Base;
                    }
                case EquipType.EquipType_SpaceSignalMicroWaveScanner:
                    {
                        return PropertiesId.PropertiesId_SpaceSignalMicroWaveScannerCostCPU_Base;
                    }
                case EquipType.EquipType_SpaceSignalRadiationScanner:
                    {
                        return PropertiesId.PropertiesId_SpaceSignalRadiationScannerCostCPU_Base;
                    }
            }
            // Reached for any equip type without a base CPU id.
            return 0;
        }

        /// <summary>
        /// Power-cost dispatch with the same item-type rule: weapons by category, equips by type,
        /// anything else PropertiesId_Max.
        /// </summary>
        public static PropertiesId GetPropertiesIdForPowerCostFinal(StoreItemType itemType, int itemId)
        {
            if (itemType == StoreItemType.StoreItemType_Weapon)
            {
                ConfigDataWeaponInfo conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(itemId);
                return GetWeaponPropertiesIdForPowerCostFinal(conf.Category);
            }
            else if (itemType == StoreItemType.StoreItemType_Equip)
            {
                ConfigDataShipEquipInfo conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(itemId);
                return GetEquipPropertiesIdForPowerCostFinal(conf.Type);
            }
            return PropertiesId.PropertiesId_Max;
        }

        /// <summary>
        /// Final power cost per shooting category; NormalAttack and others give 0.
        /// </summary>
        public static PropertiesId GetWeaponPropertiesIdForPowerCostFinal(WeaponCategory category)
        {
            switch (category)
            {
                case WeaponCategory.WeaponCategory_Railgun:
                    {
                        return PropertiesId.PropertiesId_RailgunPowerCost_Final;
                    }
                case WeaponCategory.WeaponCategory_Plasma:
                    {
                        return PropertiesId.PropertiesId_PlasmaPowerCost_Final;
                    }
                case WeaponCategory.WeaponCategory_Cannon:
                    {
                        return PropertiesId.PropertiesId_CannonPowerCost_Final;
                    }
                case WeaponCategory.WeaponCategory_Laser:
                    {
                        return PropertiesId.PropertiesId_LaserPowerCost_Final;
                    }
                case WeaponCategory.WeaponCategory_Drone:
                    {
                        return PropertiesId.PropertiesId_DronePowerCost_Final;
                    }
                case WeaponCategory.WeaponCategory_Missile:
                    {
                        return PropertiesId.PropertiesId_MissilePowerCost_Final;
                    }
                // NormalAttack has no power cost id here.
                case WeaponCategory.WeaponCategory_NormalAttack:
                    {
                    }
                    break;
                default:
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Final power cost per equip type; types without a case give 0.
        /// </summary>
        public static PropertiesId GetEquipPropertiesIdForPowerCostFinal(EquipType equipType)
        {
            switch (equipType)
            {
                case EquipType.EquipType_Booster:
                    {
                        return PropertiesId.PropertiesId_BoosterCostPower_Final;
                    }
                case EquipType.EquipType_BlinkExecutor:
                    {
                        return PropertiesId.PropertiesId_BlinkExecutorCostPower_Final;
                    }
                case EquipType.EquipType_ShieldRepairer:
                    {
                        return PropertiesId.PropertiesId_ShieldRepairerCostPower_Final;
                    }
                case EquipType.EquipType_ShieldDisturber:
                    {
                        return PropertiesId.PropertiesId_ShieldDisturberCostPower_Final;
                    }
                case EquipType.EquipType_RangeDisturber:
                    {
                        return PropertiesId.PropertiesId_RangeDisturberCostPower_Final;
                    }
                case EquipType.EquipType_WeaponDisturber:
                    {
                        return PropertiesId.PropertiesId_WeaponDisturberCostPower_Final;
                    }
                case EquipType.EquipType_SpeedReducer:
                    {
                        return PropertiesId.PropertiesId_SpeedReducerCostPower_Final;
                    }
                case EquipType.EquipType_EnergyDec:
                    {
                        return PropertiesId.PropertiesId_EnergyDecCostPower_Final;
                    }
                case EquipType.EquipType_ExtraEnergyPackage:
                    {
                        return PropertiesId.PropertiesId_ExtraEnergyPackageCostPower_Final;
                    }
                case EquipType.EquipType_RemoteShieldRepairer:
                    {
                        return PropertiesId.PropertiesId_RemoteShieldRepairerCostPower_Final;
                    }
                case EquipType.EquipType_RemoteEnergyRepairer:
                    {
                        return PropertiesId.PropertiesId_RemoteEnergyRepairerCostPower_Final;
                    }
                case EquipType.EquipType_TeamAtkAsst:
                    {
                        return PropertiesId.PropertiesId_TeamAtkAsstCostPower_Final;
                    }
                case EquipType.EquipType_TeamDefAsst:
                    {
                        return PropertiesId.PropertiesId_TeamDefAsstCostPower_Final;
                    }
                case EquipType.EquipType_TeamElecAsst:
                    {
                        return PropertiesId.PropertiesId_TeamElecAsstCostPower_Final;
                    }
                case EquipType.EquipType_TeamMovAsst:
                    {
                        return PropertiesId.PropertiesId_TeamMovAsstCostPower_Final;
                    }
                case EquipType.EquipType_Invisibility:
                    {
                        return PropertiesId.PropertiesId_InvisibilityCostPower_Final;
                    }
                case EquipType.EquipType_SelfWeaponModule:
                    {
                        return PropertiesId.PropertiesId_SelfWeaponModuleCostPower_Final;
                    }
                case EquipType.EquipType_SelfRangeModule:
                    {
                        return PropertiesId.PropertiesId_SelfRangeModuleCostPower_Final;
                    }
                case EquipType.EquipType_SelfDefModule:
                    {
                        return PropertiesId.PropertiesId_SelfDefModuleCostPower_Final;
                    }
                case EquipType.EquipType_BlinkBlocker:
                    {
                        return PropertiesId.PropertiesId_BlinkBlockerCostPower_Final;
                    }
                case EquipType.EquipType_ShieldCreator:
                    {
                        return PropertiesId.PropertiesId_ShieldCreatorCostPower_Final;
                    }
                case EquipType.EquipType_SelfAtkAsst:
                    {
                        return PropertiesId.PropertiesId_SelfAtkAsstCostPower_Final;
                    }
                case EquipType.EquipType_SelfRangeAsst:
                    {
                        return PropertiesId.PropertiesId_SelfRangeAsstCostPower_Final;
                    }
                case EquipType.EquipType_SelfCritAsst:
                    {
                        return PropertiesId.PropertiesId_SelfCritAsstCostPower_Final;
                    }
                case EquipType.EquipType_SelfAccuracyAsst:
                    {
                        return PropertiesId.PropertiesId_SelfAccuracyAsstCostPower_Final;
                    }
                case EquipType.EquipType_SelfDefAsst:
                    {
                        return PropertiesId.PropertiesId_SelfDefAsstCostPower_Final;
                    }
                case EquipType.EquipType_RemoteDefAsst:
                    {
                        return PropertiesId.PropertiesId_RemoteDefAsstCostPower_Final;
                    }
                case EquipType.EquipType_RemoteMovAsst:
                    {
                        return PropertiesId.PropertiesId_RemoteMovAsstCostPower_Final;
                    }
                case EquipType.EquipType_RemoteAtkDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteAtkDisturberCostPower_Final;
                    }
                case EquipType.EquipType_RemoteAccuracyDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteAccuracyDisturberCostPower_Final;
                    }
                case EquipType.EquipType_RemoteSignalDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteSignalDisturberCostPower_Final;
                    }
                case EquipType.EquipType_RemoteDefDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteDefDisturberCostPower_Final;
                    }
                case EquipType.EquipType_RemoteMovDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteMovDisturberCostPower_Final;
                    }
                case EquipType.EquipType_TeamRangeAsst:
                    {
                        return PropertiesId.PropertiesId_TeamRangeAsstCostPower_Final;
                    }
                case EquipType.EquipType_TeamCritAsst:
                    {
                        return PropertiesId.PropertiesId_TeamCritAsstCostPower_Final;
                    }
                case EquipType.EquipType_TeamAccuracyAsst:
                    {
                        return PropertiesId.PropertiesId_TeamAccuracyAsstCostPower_Final;
                    }
                case EquipType.EquipType_TeamAtkDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamAtkDisturberCostPower_Final;
                    }
                case EquipType.EquipType_TeamRangeDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamRangeDisturberCostPower_Final;
                    }
                case EquipType.EquipType_TeamAccuracyDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamAccuracyDisturberCostPower_Final;
                    }
                case EquipType.EquipType_TeamSignalDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamSignalDisturberCostPower_Final;
                    }
                case EquipType.EquipType_TeamDefDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamDefDisturberCostPower_Final;
                    }
                case EquipType.EquipType_TeamMovDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamMovDisturberCostPower_Final;
                    }
                case EquipType.EquipType_TeamEnergyDec:
                    {
                        return PropertiesId.PropertiesId_TeamEnergyDecCostPower_Final;
                    }
                case EquipType.EquipType_TeamBlinkBlocker:
                    {
                        return PropertiesId.PropertiesId_TeamBlinkBlockerCostPower_Final;
                    }
                case EquipType.EquipType_SpaceSignalGravityScanner:
                    {
                        return PropertiesId.PropertiesId_SpaceSignalGravityScannerCostPower_Final;
                    }
                case EquipType.EquipType_SpaceSignalMicroWaveScanner:
                    {
                        return PropertiesId.PropertiesId_SpaceSignalMicroWaveScannerCostPower_Final;
                    }
                case EquipType.EquipType_SpaceSignalRadiationScanner:
                    {
                        return PropertiesId.PropertiesId_SpaceSignalRadiationScannerCostPower_Final;
                    }
            }
            return 0;
        }

        /// <summary>
        /// Base power-cost dispatch with the same item-type rule.
        /// </summary>
        public static PropertiesId GetPropertiesIdForPowerCostBase(StoreItemType itemType, int itemId)
        {
            if (itemType == StoreItemType.StoreItemType_Weapon)
            {
                ConfigDataWeaponInfo conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(itemId);
                return GetWeaponPropertiesIdForPowerCostBase(conf.Category);
            }
            else if (itemType == StoreItemType.StoreItemType_Equip)
            {
                ConfigDataShipEquipInfo conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(itemId);
                return GetEquipPropertiesIdForPowerCostBase(conf.Type);
            }
            return PropertiesId.PropertiesId_Max;
        }

        /// <summary>
        /// Base power cost per weapon category; NormalAttack falls through to 0.
        /// </summary>
        public static PropertiesId GetWeaponPropertiesIdForPowerCostBase(WeaponCategory category)
        {
            switch (category)
            {
                case WeaponCategory.WeaponCategory_Railgun:
                    {
                        return PropertiesId.PropertiesId_RailgunPowerCost_Base;
                    }
                case WeaponCategory.WeaponCategory_Plasma:
                    {
                        return PropertiesId.PropertiesId_PlasmaPowerCost_Base;
                    }
                case WeaponCategory.WeaponCategory_Cannon:
                    {
                        return PropertiesId.PropertiesId_CannonPowerCost_Base;
                    }
                case WeaponCategory.WeaponCategory_Laser:
                    {
                        return PropertiesId.PropertiesId_LaserPowerCost_Base;
                    }
                case WeaponCategory.WeaponCategory_Drone:
                    {
                        return PropertiesId.PropertiesId_DronePowerCost_Base;
                    }
                case WeaponCategory.WeaponCategory_Missile:
                    {
                        return PropertiesId.PropertiesId_MissilePowerCost_Base;
                    }
                case WeaponCategory.WeaponCategory_NormalAttack:
                    {
                    }
                    break;
                default:
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Base power cost per equip type; unmatched types give 0.
        /// </summary>
        public static PropertiesId GetEquipPropertiesIdForPowerCostBase(EquipType equipType)
        {
            switch (equipType)
            {
                case EquipType.EquipType_Booster:
                    {
                        return PropertiesId.PropertiesId_BoosterCostPower_Base;
                    }
                case EquipType.EquipType_BlinkExecutor:
                    {
                        return PropertiesId.PropertiesId_BlinkExecutorCostPower_Base;
                    }
                case EquipType.EquipType_ShieldRepairer:
                    {
                        return PropertiesId.PropertiesId_ShieldRepairerCostPower_Base;
                    }
                case EquipType.EquipType_ShieldDisturber:
                    {
                        return PropertiesId.PropertiesId_ShieldDisturberCostPower_Base;
                    }
                case EquipType.EquipType_RangeDisturber:
                    {
                        return PropertiesId.PropertiesId_RangeDisturberCostPower_Base;
                    }
                case EquipType.EquipType_WeaponDisturber:
                    {
                        return PropertiesId.PropertiesId_WeaponDisturberCostPower_Base;
                    }
                case EquipType.EquipType_SpeedReducer:
                    {
                        return PropertiesId.PropertiesId_SpeedReducerCostPower_Base;
                    }
                case EquipType.EquipType_EnergyDec:
                    {
                        return PropertiesId.PropertiesId_EnergyDecCostPower_Base;
                    }
                case EquipType.EquipType_ExtraEnergyPackage:
                    {
                        return PropertiesId.PropertiesId_ExtraEnergyPackageCostPower_Base;
                    }
                case EquipType.EquipType_RemoteShieldRepairer:
                    {
                        return PropertiesId.PropertiesId_RemoteShieldRepairerCostPower_Base;
                    }
                case EquipType.EquipType_RemoteEnergyRepairer:
                    {
                        return PropertiesId.PropertiesId_RemoteEnergyRepairerCostPower_Base;
                    }
                case EquipType.EquipType_TeamAtkAsst:
                    {
                        return PropertiesId.PropertiesId_TeamAtkAsstCostPower_Base;
                    }
                case EquipType.EquipType_TeamDefAsst:
                    {
                        return PropertiesId.PropertiesId_TeamDefAsstCostPower_Base;
                    }
                case EquipType.EquipType_TeamElecAsst:
                    {
                        return PropertiesId.PropertiesId_TeamElecAsstCostPower_Base;
                    }
                case EquipType.EquipType_TeamMovAsst:
                    {
                        return PropertiesId.PropertiesId_TeamMovAsstCostPower_Base;
                    }
                case EquipType.EquipType_Invisibility:
                    {
                        return PropertiesId.PropertiesId_InvisibilityCostPower_Base;
                    }
                case EquipType.EquipType_SelfWeaponModule:
                    {
                        return PropertiesId.PropertiesId_SelfWeaponModuleCostPower_Base;
                    }
                case EquipType.EquipType_SelfRangeModule:
                    {
                        return PropertiesId.PropertiesId_SelfRangeModuleCostPower_Base;
                    }
                case EquipType.EquipType_SelfDefModule:
                    {
                        return PropertiesId.PropertiesId_SelfDefModuleCostPower_Base;
                    }
                case EquipType.EquipType_BlinkBlocker:
                    {
                        return PropertiesId.PropertiesId_BlinkBlockerCostPower_Base;
                    }
                case EquipType.EquipType_ShieldCreator:
                    {
                        return PropertiesId.PropertiesId_ShieldCreatorCostPower_Base;
                    }
                case EquipType.EquipType_SelfAtkAsst:
                    {
                        return PropertiesId.PropertiesId_SelfAtkAsstCostPower_Base;
                    }
                case EquipType.EquipType_SelfRangeAsst:
                    {
                        return PropertiesId.PropertiesId_SelfRangeAsstCostPower_Base;
                    }
                case EquipType.EquipType_SelfCritAsst:
                    {
                        return PropertiesId.PropertiesId_SelfCritAsstCostPower_Base;
                    }
                case EquipType.EquipType_SelfAccuracyAsst:
                    {
                        return PropertiesId.PropertiesId_SelfAccuracyAsstCostPower_Base;
                    }
                case EquipType.EquipType_SelfDefAsst:
                    {
                        return PropertiesId.PropertiesId_SelfDefAsstCostPower_Base;
                    }
                case EquipType.EquipType_RemoteDefAsst:
                    {
                        return PropertiesId.PropertiesId_RemoteDefAsstCostPower_Base;
                    }
                case EquipType.EquipType_RemoteMovAsst:
                    {
                        return PropertiesId.PropertiesId_RemoteMovAsstCostPower_Base;
                    }
                case EquipType.EquipType_RemoteAtkDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteAtkDisturberCostPower_Base;
                    }
                case EquipType.EquipType_RemoteAccuracyDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteAccuracyDisturberCostPower_Base;
                    }
                case EquipType.EquipType_RemoteSignalDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteSignalDisturberCostPower_Base;
                    }
                case EquipType.EquipType_RemoteDefDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteDefDisturberCostPower_Base;
                    }
                case EquipType.EquipType_RemoteMovDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteMovDisturberCostPower_Base;
                    }
                case EquipType.EquipType_TeamRangeAsst:
                    {
                        return PropertiesId.PropertiesId_TeamRangeAsstCostPower_Base;
                    }
                case EquipType.EquipType_TeamCritAsst:
                    {
                        return PropertiesId.PropertiesId_TeamCritAsstCostPower_Base;
                    }
                case EquipType.EquipType_TeamAccuracyAsst:
                    {
                        return PropertiesId.PropertiesId_TeamAccuracyAsstCostPower_Base;
                    }
                case EquipType.EquipType_TeamAtkDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamAtkDisturberCostPower_Base;
                    }
                case EquipType.EquipType_TeamRangeDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamRangeDisturberCostPower_Base;
                    }
                case EquipType.EquipType_TeamAccuracyDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamAccuracyDisturberCostPower_Base;
                    }
                case EquipType.EquipType_TeamSignalDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamSignalDisturberCostPower_Base;
                    }
                case EquipType.EquipType_TeamDefDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamDefDisturberCostPower_Base;
                    }
                case EquipType.EquipType_TeamMovDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamMovDisturberCostPower_Base;
                    }
                case EquipType.EquipType_TeamEnergyDec:
                    {
                        return PropertiesId.PropertiesId_TeamEnergyDecCostPower_Base;
                    }
                case EquipType.EquipType_TeamBlinkBlocker:
                    {
                        return PropertiesId.PropertiesId_TeamBlinkBlockerCostPower_Base;
                    }
                case EquipType.EquipType_SpaceSignalGravityScanner:
                    {
                        return PropertiesId.PropertiesId_SpaceSignalGravityScannerCostPower_Base;
                    }
                case EquipType.EquipType_SpaceSignalMicroWaveScanner:
                    {
                        return PropertiesId.PropertiesId_SpaceSignalMicroWaveScannerCostPower_Base;
                    }
                case EquipType.EquipType_SpaceSignalRadiationScanner:
                    {
                        return PropertiesId.PropertiesId_SpaceSignalRadiationScannerCostPower_Base;
                    }
            }
            return 0;
        }

        /// <summary>
        /// For weapons the config is still loaded, but the weapon switch has no cases, so the
        /// result is always 0.
        /// </summary>
        public static PropertiesId GetPropertiesIdForPowerCostNS(StoreItemType itemType, int itemId)
        {
            if (itemType == StoreItemType.StoreItemType_Weapon)
            {
                ConfigDataWeaponInfo conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(itemId);
                return GetWeaponPropertiesIdForPowerCostNS(conf.Category);
            }
            else if (itemType == StoreItemType.StoreItemType_Equip)
            {
                ConfigDataShipEquipInfo conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(itemId);
                return GetEquipPropertiesIdForPowerCostNS(conf.Type);
            }
            return PropertiesId.PropertiesId_Max;
        }

        /// <summary>
        /// The switch is empty, so every weapon category returns 0.
        /// </summary>
        public static PropertiesId GetWeaponPropertiesIdForPowerCostNS(WeaponCategory category)
        {
            switch (category)
            {
            }
            return 0;
        }

        /// <summary>
        /// Only the remote shield repairer and remote energy repairer have an NS power id; every
        /// other equip type gives 0.
        /// </summary>
        public static PropertiesId GetEquipPropertiesIdForPowerCostNS(EquipType equipType)
        {
            switch (equipType)
            {
                case EquipType.EquipType_RemoteShieldRepairer:
                    {
                        return PropertiesId.PropertiesId_RemoteShieldRepairerCostPower_NS;
                    }
                case EquipType.EquipType_RemoteEnergyRepairer:
                    {
                        return PropertiesId.PropertiesId_RemoteEnergyRepairerCostPower_NS;
                    }
            }
            return 0;
        }

        /// <summary>
        /// Weapons also pass their SizeType, because most categories have a separate cooldown id
        /// for each of the S, M and L sizes.
        /// </summary>
        public static PropertiesId GetPropertiesIdForGroupCD(StoreItemType itemType, int itemId)
        {
            if (itemType == StoreItemType.StoreItemType_Weapon)
            {
                ConfigDataWeaponInfo conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(itemId);
                return GetWeaponPropertiesIdForGroupCD(conf.Category, conf.SizeType);
            }
            else if (itemType == StoreItemType.StoreItemType_Equip)
            {
                ConfigDataShipEquipInfo conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(itemId);
                return GetEquipPropertiesIdForGroupCD(conf.Type);
            }
            return PropertiesId.PropertiesId_Max;
        }

        /// <summary>
        /// Two-level table: category first, then size. A Laser of size M gives the
        /// LaserMCD4NextGroup id. A Laser of size Max breaks out of both switches and gives 0.
        /// </summary>
        public static PropertiesId GetWeaponPropertiesIdForGroupCD(WeaponCategory category, ShipSizeType sizeType)
        {
            switch (category)
            {
                case WeaponCategory.WeaponCategory_Railgun:
                    {
                        // Railgun cooldowns differ by size.
                        switch (sizeType)
                        {
                            case ShipSizeType.ShipSizeType_S:
                                {
                                    return PropertiesId.PropertiesId_RailgunSCD4NextGroup_Final;
                                }
                            case ShipSizeType.ShipSizeType_M:
                                {
                                    return PropertiesId.PropertiesId_RailgunMCD4NextGroup_Final;
                                }
                            case ShipSizeType.ShipSizeType_L:
                                {
                                    return PropertiesId.PropertiesId_RailgunLCD4NextGroup_Final;
                                }
                            // Size Max or any unlisted size breaks out of the inner switch, and
                            // the outer break then leads to 0.
                            case ShipSizeType.ShipSizeType_Max:
                            default:
                                break;
                        }
                        break;
                    }
                case WeaponCategory.WeaponCategory_Plasma:
                    {
                        switch (sizeType)
                        {
                            case ShipSizeType.ShipSizeType_S:
                                {
                                    return PropertiesId.PropertiesId_PlasmaSCD4NextGroup_Final;
                                }
                            case ShipSizeType.ShipSizeType_M:
                                {
                                    return PropertiesId.PropertiesId_PlasmaMCD4NextGroup_Final;
                                }
                            case ShipSizeType.ShipSizeType_L:
                                {
                                    return PropertiesId.PropertiesId_PlasmaLCD4NextGroup_Final;
                                }
                            case ShipSizeType.ShipSizeType_Max:
                            default:
                                break;
                        }
                        break;
                    }
                // Cannon has one id whatever the size, so no inner switch is needed.
                case WeaponCategory.WeaponCategory_Cannon:
                    {
                        return PropertiesId.PropertiesId_CannonCD4NextGroup_Final;
                    }
                case WeaponCategory.WeaponCategory_Laser:
                    {
                        switch (sizeType)
                        {
                            case ShipSizeType.ShipSizeType_S:
                                {
                                    return PropertiesId.PropertiesId_LaserSCD4NextGroup_Final;
                                }
                            case ShipSizeType.ShipSizeType_M:
                                {
                                    return PropertiesId.PropertiesId_LaserMCD4NextGroup_Final;
                                }
                            case ShipSizeType.ShipSizeType_L:
                                {
                                    return PropertiesId.PropertiesId_LaserLCD4NextGroup_Final;
                                }
                            case ShipSizeType.ShipSizeType_Max:
                            default:
                                break;
                        }
                        break;
                    }
                case WeaponCategory.WeaponCategory_Drone:
                    {
                        switch (sizeType)
                        {
                            case ShipSizeType.ShipSizeType_S:
                                {
                                    return PropertiesId.PropertiesId_DroneSCD4NextGroup_Final;
                                }
                            case ShipSizeType.ShipSizeType_M:
                                {
                                    return PropertiesId.PropertiesId_DroneMCD4NextGroup_Final;
                                }
                            case ShipSizeType.ShipSizeType_L:
                                {
                                    return PropertiesId.PropertiesId_DroneLCD4NextGroup_Final;
                                }
                            case ShipSizeType.ShipSizeType_Max:
                            default:
                                break;
                        }
                        break;
                    }

                case WeaponCategory.WeaponCategory_Missile:
                    {
                        switch (sizeType)
                        {
                            case ShipSizeType.ShipSizeType_S:
                                {
                                    return PropertiesId.PropertiesId_MissileSCD4NextGroup_Final;
                                }
                            case ShipSizeType.ShipSizeType_M:
                                {
                                    return PropertiesId.PropertiesId_MissileMCD4NextGroup_Final;
                                }
                            case ShipSizeType.ShipSizeType_L:
                                {
                                    return PropertiesId.PropertiesId_MissileLCD4NextGroup_Final;
                                }
                            case ShipSizeType.ShipSizeType_Max:
                            default:
                                break;
                        }
                        break;
                    }

                // Unlike in the CPU and power tables, NormalAttack has its own cooldown id here,
                // and it also ignores size.
                case WeaponCategory.WeaponCategory_NormalAttack:
                    {
                        return PropertiesId.PropertiesId_NormalAttackCD4NextGroup_Final;
                    }
                default:
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Equip cooldowns use RoundCD ids keyed by type only, with no size dimension.
        /// </summary>
        public static PropertiesId GetEquipPropertiesIdForGroupCD(EquipType equipType)
        {
            switch (equipType)
            {
                case EquipType.EquipType_Booster:
                    {
                        return PropertiesId.PropertiesId_BoosterRoundCD_Final;
                    }
                case EquipType.EquipType_BlinkExecutor:
                    {
                        return PropertiesId.PropertiesId_BlinkExecutorRoundCD_Final;
                    }
                case EquipType.EquipType_ShieldRepairer:
                    {
                        return PropertiesId.PropertiesId_ShieldRepairerRoundCD_Final;
                    }
                case EquipType.EquipType_ShieldDisturber:
                    {
                        return PropertiesId.PropertiesId_ShieldDisturberRoundCD_Final;
                    }
                case EquipType.EquipType_RangeDisturber:
                    {
                        return PropertiesId.PropertiesId_RangeDisturberRoundCD_Final;
                    }
                case EquipType.EquipType_WeaponDisturber:
                    {
                        return PropertiesId.PropertiesId_WeaponDisturberRoundCD_Final;
                    }
                case EquipType.EquipType_SpeedReducer:
                    {
                        return PropertiesId.PropertiesId_SpeedReducerRoundCD_Final;
                    }
                case EquipType.EquipType_EnergyDec:
                    {
                        return PropertiesId.PropertiesId_EnergyDecRoundCD_Final;
                    }
                case EquipType.EquipType_ExtraEnergyPackage:
                    {
                        return PropertiesId.PropertiesId_ExtraEnergyPackageRoundCD_Final;
                    }
                case EquipType.EquipType_RemoteShieldRepairer:
                    {
                        return PropertiesId.PropertiesId_RemoteShieldRepairerRoundCD_Final;
                    }
                case EquipType.EquipType_RemoteEnergyRepairer:
                    {
                        return PropertiesId.PropertiesId_RemoteEnergyRepairerRoundCD_Final;
                    }
                case EquipType.EquipType_TeamAtkAsst:
                    {
                        return PropertiesId.PropertiesId_TeamAtkAsstRoundCD_Final;
                    }
                case EquipType.EquipType_TeamDefAsst:
                    {
                        return PropertiesId.PropertiesId_TeamDefAsstRoundCD_Final;
                    }
                case EquipType.EquipType_TeamElecAsst:
                    {
                        return PropertiesId.PropertiesId_TeamElecAsstRoundCD_Final;
                    }
                case EquipType.EquipType_TeamMovAsst:
                    {
                        return PropertiesId.PropertiesId_TeamMovAsstRoundCD_Final;
                    }
                case EquipType.EquipType_Invisibility:
                    {
                        return PropertiesId.PropertiesId_InvisibilityRoundCD_Final;
                    }
                case EquipType.EquipType_SelfWeaponModule:
                    {
                        return PropertiesId.PropertiesId_SelfWeaponModuleRoundCD_Final;
                    }
                case EquipType.EquipType_SelfRangeModule:
                    {
                        return PropertiesId.PropertiesId_SelfRangeModuleRoundCD_Final;
                    }
                case EquipType.EquipType_SelfDefModule:
                    {
                        return PropertiesId.PropertiesId_SelfDefModuleRoundCD_Final;
                    }
                case EquipType.EquipType_BlinkBlocker:
                    {
                        return PropertiesId.PropertiesId_BlinkBlockerRoundCD_Final;
                    }
                case EquipType.EquipType_ShieldCreator:
                    {
                        return PropertiesId.PropertiesId_ShieldCreatorRoundCD_Final;
                    }
                case EquipType.EquipType_SelfAtkAsst:
                    {
                        return PropertiesId.PropertiesId_SelfAtkAsstRoundCD_Final;
                    }
                case EquipType.EquipType_SelfRangeAsst:
                    {
                        return PropertiesId.PropertiesId_SelfRangeAsstRoundCD_Final;
                    }
                case EquipType.EquipType_SelfCritAsst:
                    {
                        return PropertiesId.PropertiesId_SelfCritAsstRoundCD_Final;
                    }
                case EquipType.EquipType_SelfAccuracyAsst:
                    {
                        return PropertiesId.PropertiesId_SelfAccuracyAsstRoundCD_Final;
                    }
                case EquipType.EquipType_SelfDefAsst:
                    {
                        return PropertiesId.PropertiesId_SelfDefAsstRoundCD_Final;
                    }
                case EquipType.EquipType_RemoteDefAsst:
                    {
                        return PropertiesId.PropertiesId_RemoteDefAsstRoundCD_Final;
                    }
                case EquipType.EquipType_RemoteMovAsst:
                    {
                        return PropertiesId.PropertiesId_RemoteMovAsstRoundCD_Final;
                    }
                case EquipType.EquipType_RemoteAtkDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteAtkDisturberRoundCD_Final;
                    }
                case EquipType.EquipType_RemoteAccuracyDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteAccuracyDisturberRoundCD_Final;
                    }
                case EquipType.EquipType_RemoteSignalDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteSignalDisturberRoundCD_Final;
                    }
                case EquipType.EquipType_RemoteDefDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteDefDisturberRoundCD_Final;
                    }
                case EquipType.EquipType_RemoteMovDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteMovDisturberRoundCD_Final;
                    }
                case EquipType.EquipType_TeamRangeAsst:
                    {
                        return PropertiesId.PropertiesId_TeamRangeAsstRoundCD_Final;
                    }
                case EquipType.EquipType_TeamCritAsst:
                    {
                        return PropertiesId.PropertiesId_TeamCritAsstRoundCD_Final;
                    }
                case EquipType.EquipType_TeamAccuracyAsst:
                    {
                        return PropertiesId.PropertiesId_TeamAccuracyAsstRoundCD_Final;
                    }
                case EquipType.EquipType_TeamAtkDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamAtkDisturberRoundCD_Final;
                    }
                case EquipType.EquipType_TeamRangeDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamRangeDisturberRoundCD_Final;
                    }
                case EquipType.EquipType_TeamAccuracyDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamAccuracyDisturberRoundCD_Final;
                    }
                case EquipType.EquipType_TeamSignalDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamSignalDisturberRoundCD_Final;
                    }
                case EquipType.EquipType_TeamDefDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamDefDisturberRoundCD_Final;
                    }
                case EquipType.EquipType_TeamMovDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamMovDisturberRoundCD_Final;
                    }
                case EquipType.EquipType_TeamEnergyDec:
                    {
                        return PropertiesId.PropertiesId_TeamEnergyDecRoundCD_Final;
                    }
                case EquipType.EquipType_TeamBlinkBlocker:
                    {
                        return PropertiesId.PropertiesId_TeamBlinkBlockerRoundCD_Final;
                    }
                case EquipType.EquipType_SpaceSignalGravityScanner:
                    {
                        return PropertiesId.PropertiesId_SpaceSignalGravityScannerRoundCD_Final;
                    }
                case EquipType.EquipType_SpaceSignalMicroWaveScanner:
                    {
                        return PropertiesId.PropertiesId_SpaceSignalMicroWaveScannerRoundCD_Final;
                    }
                case EquipType.EquipType_SpaceSignalRadiationScanner:
                    {
                        return PropertiesId.PropertiesId_SpaceSignalRadiationScannerRoundCD_Final;
                    }
            }
            // Reached for equip types without a RoundCD id.
            return 0;
        }

        /// <summary>
        /// Energy-cost dispatch: weapons by category, equips by type, other item types
        /// PropertiesId_Max.
        /// </summary>
        public static PropertiesId GetPropertiesIdForEnergyCostFinal(StoreItemType itemType, int itemId)
        {
            if (itemType == StoreItemType.StoreItemType_Weapon)
            {
                ConfigDataWeaponInfo conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(itemId);
                return GetWeaponPropertiesIdForEnergyCostFinal(conf.Category);
            }
            else if (itemType == StoreItemType.StoreItemType_Equip)
            {
                ConfigDataShipEquipInfo conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(itemId);
                return GetEquipPropertiesIdForEnergyCostFinal(conf.Type);
            }
            return PropertiesId.PropertiesId_Max;
        }

        /// <summary>
        /// NormalAttack has a launch-energy id here, so every listed category maps to an id and
        /// only the default path gives 0.
        /// </summary>
        public static PropertiesId GetWeaponPropertiesIdForEnergyCostFinal(WeaponCategory category)
        {
            switch (category)
            {
                case WeaponCategory.WeaponCategory_Railgun:
                    {
                        return PropertiesId.PropertiesId_RailgunLaunchCostEnergy_Final;
                    }
                case WeaponCategory.WeaponCategory_Plasma:
                    {
                        return PropertiesId.PropertiesId_PlasmaLaunchCostEnergy_Final;
                    }
                case WeaponCategory.WeaponCategory_Cannon:
                    {
                        return PropertiesId.PropertiesId_CannonLaunchCostEnergy_Final;
                    }
                case WeaponCategory.WeaponCategory_Laser:
                    {
                        return PropertiesId.PropertiesId_LaserLaunchCostEnergy_Final;
                    }
                case WeaponCategory.WeaponCategory_Drone:
                    {
                        return PropertiesId.PropertiesId_DroneLaunchCostEnergy_Final;
                    }
                case WeaponCategory.WeaponCategory_Missile:
                    {
                        return PropertiesId.PropertiesId_MissileLaunchCostEnergy_Final;
                    }
                case WeaponCategory.WeaponCategory_NormalAttack:
                    {
                        return PropertiesId.PropertiesId_NormalAttackLaunchCostEnergy_Final;
                    }
                default:
                    break;
            }
            return 0;
        }

        /// <summary>
        /// BlinkBlocker, the Self assist types, the Remote assist and disturber types,
        /// TeamRange/Crit/AccuracyAsst, the Team disturbers, TeamEnergyDec, TeamBlinkBlocker and
        /// the scanners have no flat energy case and give 0. Several of them have a percentage cost
        /// instead.
        /// </summary>
        public static PropertiesId GetEquipPropertiesIdForEnergyCostFinal(EquipType equipType)
        {
            switch (equipType)
            {
                case EquipType.EquipType_Booster:
                    {
                        return PropertiesId.PropertiesId_BoosterCostEnergy_Final;
                    }
                case EquipType.EquipType_BlinkExecutor:
                    {
                        return PropertiesId.PropertiesId_BlinkExecutorCostEnergy_Final;
                    }
                case EquipType.EquipType_ShieldRepairer:
                    {
                        return PropertiesId.PropertiesId_ShieldRepairerCostEnergy_Final;
                    }
                case EquipType.EquipType_ShieldDisturber:
                    {
                        return PropertiesId.PropertiesId_ShieldDisturberCostEnergy_Final;
                    }
                case EquipType.EquipType_RangeDisturber:
                    {
                        return PropertiesId.PropertiesId_RangeDisturberCostEnergy_Final;
                    }
                case EquipType.EquipType_WeaponDisturber:
                    {
                        return PropertiesId.PropertiesId_WeaponDisturberCostEnergy_Final;
                    }
                case EquipType.EquipType_SpeedReducer:
                    {
                        return PropertiesId.PropertiesId_SpeedReducerCostEnergy_Final;
                    }
                case EquipType.EquipType_EnergyDec:
                    {
                        return PropertiesId.PropertiesId_EnergyDecCostEnergy_Final;
                    }
                case EquipType.EquipType_ExtraEnergyPackage:
                    {
                        return PropertiesId.PropertiesId_ExtraEnergyPackageCostEnergy_Final;
                    }
                case EquipType.EquipType_RemoteShieldRepairer:
                    {
                        return PropertiesId.PropertiesId_RemoteShieldRepairerCostEnergy_Final;
                    }
                case EquipType.EquipType_RemoteEnergyRepairer:
                    {
                        return PropertiesId.PropertiesId_RemoteEnergyRepairerCostEnergy_Final;
                    }
                case EquipType.EquipType_TeamAtkAsst:
                    {
                        return PropertiesId.PropertiesId_TeamAtkAsstCostEnergy_Final;
                    }
                case EquipType.EquipType_TeamDefAsst:
                    {
                        return PropertiesId.PropertiesId_TeamDefAsstCostEnergy_Final;
                    }
                case EquipType.EquipType_TeamElecAsst:
                    {
                        return PropertiesId.PropertiesId_TeamElecAsstCostEnergy_Final;
                    }
                case EquipType.EquipType_TeamMovAsst:
                    {
                        return PropertiesId.PropertiesId_TeamMovAsstCostEnergy_Final;
                    }
                case EquipType.EquipType_Invisibility:
                    {
                        return PropertiesId.PropertiesId_InvisibilityCostEnergy_Final;
                    }
                case EquipType.EquipType_SelfWeaponModule:
                    {
                        return PropertiesId.PropertiesId_SelfWeaponModuleCostEnergy_Final;
                    }
                case EquipType.EquipType_SelfRangeModule:
                    {
                        return PropertiesId.PropertiesId_SelfRangeModuleCostEnergy_Final;
                    }
                case EquipType.EquipType_SelfDefModule:
                    {
                        return PropertiesId.PropertiesId_SelfDefModuleCostEnergy_Final;
                    }
                case EquipType.EquipType_ShieldCreator:
                    {
                        return PropertiesId.PropertiesId_ShieldCreatorCostEnergy_Final;
                    }
            }
            return 0;
        }

        /// <summary>
        /// Percentage energy cost exists only for equips; weapons and other item types get
        /// PropertiesId_Max without any config lookup.
        /// </summary>
        public static PropertiesId GetPropertiesIdForEnergyPercentCostFinal(StoreItemType itemType, int itemId)
        {
            if (itemType == StoreItemType.StoreItemType_Equip)
            {
                ConfigDataShipEquipInfo conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(itemId);
                return GetEquipPropertiesIdForEnergyPercentCostFinal(conf.Type);
            }
            return PropertiesId.PropertiesId_Max;
        }

        /// <summary>
        /// Booster, ShieldRepairer, ExtraEnergyPackage, RemoteShieldRepairer, RemoteEnergyRepairer,
        /// Invisibility and ShieldCreator have no percentage id and give 0. Some types, such as
        /// BlinkExecutor, appear both here and in the flat energy table, so a caller may read both
        /// costs.
        /// </summary>
        public static PropertiesId GetEquipPropertiesIdForEnergyPercentCostFinal(EquipType equipType)
        {
            switch (equipType)
            {
                case EquipType.EquipType_SelfWeaponModule:
                    {
                        return PropertiesId.PropertiesId_SelfWeaponModulePercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_SelfRangeModule:
                    {
                        return PropertiesId.PropertiesId_SelfRangeModulePercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_SelfDefModule:
                    {
                        return PropertiesId.PropertiesId_SelfDefModulePercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_BlinkExecutor:
                    {
                        return PropertiesId.PropertiesId_BlinkExecutorPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_ShieldDisturber:
                    {
                        return PropertiesId.PropertiesId_ShieldDisturberPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_RangeDisturber:
                    {
                        return PropertiesId.PropertiesId_RangeDisturberPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_WeaponDisturber:
                    {
                        return PropertiesId.PropertiesId_WeaponDisturberPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_SpeedReducer:
                    {
                        return PropertiesId.PropertiesId_SpeedReducerPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_EnergyDec:
                    {
                        return PropertiesId.PropertiesId_EnergyDecPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_TeamAtkAsst:
                    {
                        return PropertiesId.PropertiesId_TeamAtkAsstPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_TeamDefAsst:
                    {
                        return PropertiesId.PropertiesId_TeamDefAsstPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_TeamElecAsst:
                    {
                        return PropertiesId.PropertiesId_TeamElecAsstPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_TeamMovAsst:
                    {
                        return PropertiesId.PropertiesId_TeamMovAsstPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_BlinkBlocker:
                    {
                        return PropertiesId.PropertiesId_BlinkBlockerPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_SelfAtkAsst:
                    {
                        return PropertiesId.PropertiesId_SelfAtkAsstPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_SelfRangeAsst:
                    {
                        return PropertiesId.PropertiesId_SelfRangeAsstPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_SelfCritAsst:
                    {
                        return PropertiesId.PropertiesId_SelfCritAsstPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_SelfAccuracyAsst:
                    {
                        return PropertiesId.PropertiesId_SelfAccuracyAsstPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_SelfDefAsst:
                    {
                        return PropertiesId.PropertiesId_SelfDefAsstPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_RemoteDefAsst:
                    {
                        return PropertiesId.PropertiesId_RemoteDefAsstPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_RemoteMovAsst:
                    {
                        return PropertiesId.PropertiesId_RemoteMovAsstPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_RemoteAtkDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteAtkDisturberPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_RemoteAccuracyDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteAccuracyDisturberPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_RemoteSignalDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteSignalDisturberPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_RemoteDefDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteDefDisturberPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_RemoteMovDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteMovDisturberPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_TeamRangeAsst:
                    {
                        return PropertiesId.PropertiesId_TeamRangeAsstPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_TeamCritAsst:
                    {
                        return PropertiesId.PropertiesId_TeamCritAsstPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_TeamAccuracyAsst:
                    {
                        return PropertiesId.PropertiesId_TeamAccuracyAsstPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_TeamAtkDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamAtkDisturberPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_TeamRangeDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamRangeDisturberPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_TeamAccuracyDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamAccuracyDisturberPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_TeamSignalDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamSignalDisturberPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_TeamDefDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamDefDisturberPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_TeamMovDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamMovDisturberPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_TeamEnergyDec:
                    {
                        return PropertiesId.PropertiesId_TeamEnergyDecPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_TeamBlinkBlocker:
                    {
                        return PropertiesId.PropertiesId_TeamBlinkBlockerPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_SpaceSignalGravityScanner:
                    {
                        return PropertiesId.PropertiesId_SpaceSignalGravityScannerPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_SpaceSignalMicroWaveScanner:
                    {
                        return PropertiesId.PropertiesId_SpaceSignalMicroWaveScannerPercentageCostEnergy_Final;
                    }
                case EquipType.EquipType_SpaceSignalRadiationScanner:
                    {
                        return PropertiesId.PropertiesId_SpaceSignalRadiationScannerPercentageCostEnergy_Final;
                    }
            }
            return 0;
        }

        /// <summary>
        /// Fire-range dispatch with the usual item-type rule.
        /// </summary>
        public static PropertiesId GetPropertiesIdForFireRangeFinal(StoreItemType itemType, int itemId)
        {
            if (itemType == StoreItemType.StoreItemType_Weapon)
            {
                ConfigDataWeaponInfo conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(itemId);
                return GetWeaponPropertiesIdForFireRangeFinal(conf.Category);
            }
            else if (itemType == StoreItemType.StoreItemType_Equip)
            {
                ConfigDataShipEquipInfo conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(itemId);
                return GetEquipPropertiesIdForFireRangeFinal(conf.Type);
            }
            return PropertiesId.PropertiesId_Max;
        }

        /// <summary>
        /// Each category maps to its own range id; NormalAttack has one, and unlisted categories
        /// give 0.
        /// </summary>
        public static PropertiesId GetWeaponPropertiesIdForFireRangeFinal(WeaponCategory category)
        {
            switch (category)
            {
                case WeaponCategory.WeaponCategory_Railgun:
                    {
                        return PropertiesId.PropertiesId_RailgunMaxFireRange_Final;
                    }
                case WeaponCategory.WeaponCategory_Plasma:
                    {
                        return PropertiesId.PropertiesId_PlasmaMaxFireRange_Final;
                    }
                case WeaponCategory.WeaponCategory_Cannon:
                    {
                        return PropertiesId.PropertiesId_CannonMaxFireRange_Final;
                    }
                case WeaponCategory.WeaponCategory_Laser:
                    {
                        return PropertiesId.PropertiesId_LaserMaxFireRange_Final;
                    }
                case WeaponCategory.WeaponCategory_Drone:
                    {
                        // Drone maps to a control-range id rather than a max-fire-range id.
                        return PropertiesId.PropertiesId_DroneAmmoControlRange_Final;
                    }
                case WeaponCategory.WeaponCategory_Missile:
                    {
                        return PropertiesId.PropertiesId_MissileMaxFireRange_Final;
                    }
                case WeaponCategory.WeaponCategory_NormalAttack:
                    {
                        return PropertiesId.PropertiesId_NormalAttackMaxFireRange_Final;
                    }
                default:
                    break;
            }
            return 0;
        }

        /// <summary>
        /// The fourteen types listed first share one block returning 0, the same value unmatched
        /// types get. The three space-signal scanners have no case at all and also give 0.
        /// </summary>
        public static PropertiesId GetEquipPropertiesIdForFireRangeFinal(EquipType equipType)
        {
            switch (equipType)
            {
                case EquipType.EquipType_Booster:
                case EquipType.EquipType_BlinkExecutor:
                case EquipType.EquipType_ShieldRepairer:
                case EquipType.EquipType_ExtraEnergyPackage:
                case EquipType.EquipType_Invisibility:
                case EquipType.EquipType_SelfWeaponModule:
                case EquipType.EquipType_SelfRangeModule:
                case EquipType.EquipType_SelfDefModule:
                case EquipType.EquipType_ShieldCreator:
                case EquipType.EquipType_SelfAtkAsst:
                case EquipType.EquipType_SelfRangeAsst:
                case EquipType.EquipType_SelfCritAsst:
                case EquipType.EquipType_SelfAccuracyAsst:
                case EquipType.EquipType_SelfDefAsst:
                    {
                        return 0;
                    }
                // From here on, each type has its own fire-range id.
                case EquipType.EquipType_ShieldDisturber:
                    {
                        return PropertiesId.PropertiesId_ShieldDisturberFireRange_Final;
                    }
                case EquipType.EquipType_RangeDisturber:
                    {
                        return PropertiesId.PropertiesId_RangeDisturberFireRange_Final;
                    }
                case EquipType.EquipType_WeaponDisturber:
                    {
                        return PropertiesId.PropertiesId_WeaponDisturberFireRange_Final;
                    }
                case EquipType.EquipType_SpeedReducer:
                    {
                        return PropertiesId.PropertiesId_SpeedReducerFireRange_Final;
                    }
                case EquipType.EquipType_EnergyDec:
                    {
                        return PropertiesId.PropertiesId_EnergyDecFireRange_Final;
                    }
                case EquipType.EquipType_RemoteShieldRepairer:
                    {
                        return PropertiesId.PropertiesId_RemoteShieldRepairerFireRange_Final;
                    }
                case EquipType.EquipType_RemoteEnergyRepairer:
                    {
                        return PropertiesId.PropertiesId_RemoteEnergyRepairerFireRange_Final;
                    }
                case EquipType.EquipType_TeamAtkAsst:
                    {
                        return PropertiesId.PropertiesId_TeamAtkAsstFireRange_Final;
                    }
                case EquipType.EquipType_TeamDefAsst:
                    {
                        return PropertiesId.PropertiesId_TeamDefAsstFireRange_Final;
                    }
                case EquipType.EquipType_TeamElecAsst:
                    {
                        return PropertiesId.PropertiesId_TeamElecAsstFireRange_Final;
                    }
                case EquipType.EquipType_TeamMovAsst:
                    {
                        return PropertiesId.PropertiesId_TeamMovAsstFireRange_Final;
                    }
                case EquipType.EquipType_BlinkBlocker:
                    {
                        return PropertiesId.PropertiesId_BlinkBlockerFireRange_Final;
                    }
                case EquipType.EquipType_RemoteDefAsst:
                    {
                        return PropertiesId.PropertiesId_RemoteDefAsstFireRange_Final;
                    }
                case EquipType.EquipType_RemoteMovAsst:
                    {
                        return PropertiesId.PropertiesId_RemoteMovAsstFireRange_Final;
                    }
                case EquipType.EquipType_RemoteAtkDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteAtkDisturberFireRange_Final;
                    }
                case EquipType.EquipType_RemoteAccuracyDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteAccuracyDisturberFireRange_Final;
                    }
                case EquipType.EquipType_RemoteSignalDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteSignalDisturberFireRange_Final;
                    }
                case EquipType.EquipType_RemoteDefDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteDefDisturberFireRange_Final;
                    }
                case EquipType.EquipType_RemoteMovDisturber:
                    {
                        return PropertiesId.PropertiesId_RemoteMovDisturberFireRange_Final;
                    }
                case EquipType.EquipType_TeamRangeAsst:
                    {
                        return PropertiesId.PropertiesId_TeamRangeAsstFireRange_Final;
                    }
                case EquipType.EquipType_TeamCritAsst:
                    {
                        return PropertiesId.PropertiesId_TeamCritAsstFireRange_Final;
                    }
                case EquipType.EquipType_TeamAccuracyAsst:
                    {
                        return PropertiesId.PropertiesId_TeamAccuracyAsstFireRange_Final;
                    }
                case EquipType.EquipType_TeamAtkDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamAtkDisturberFireRange_Final;
                    }
                case EquipType.EquipType_TeamRangeDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamRangeDisturberFireRange_Final;
                    }
                case EquipType.EquipType_TeamAccuracyDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamAccuracyDisturberFireRange_Final;
                    }
                case EquipType.EquipType_TeamSignalDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamSignalDisturberFireRange_Final;
                    }
                case EquipType.EquipType_TeamDefDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamDefDisturberFireRange_Final;
                    }
                case EquipType.EquipType_TeamMovDisturber:
                    {
                        return PropertiesId.PropertiesId_TeamMovDisturberFireRange_Final;
                    }
                case EquipType.EquipType_TeamEnergyDec:
                    {
                        return PropertiesId.PropertiesId_TeamEnergyDecFireRange_Final;
                    }
                case EquipType.EquipType_TeamBlinkBlocker:
                    {
                        return PropertiesId.PropertiesId_TeamBlinkBlockerFireRange_Final;
                    }
            }
            // Reached by equip types with no case, such as the scanners and EquipType_Max.
            return 0;
        }
    }
}
