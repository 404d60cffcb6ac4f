/*
 * Keeps running totals for a player ship's fitted slot groups (item storage size, ammo storage
 * size, CPU cost and power cost) and answers whether a group may be used, whether tech
 * prerequisites are met, and which ammo can be chosen, loaded, unloaded or bought with bind money.
 * PostInitialize computes all four totals eagerly and then subscribes to the ship's weapon-equip
 * and ammo updating events. Those handlers only raise dirty flags, and the public getters
 * recompute a total on its next read. Initialize must run first, because nearly every method
 * reaches captain, tech, stores and properties through the owner ship stored there. Check methods
 * report failure as a negative integer code, either returned or through an errCode out value, with
 * 0 meaning the action may proceed.
 */
using System.Collections.Generic;
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Player-ship form of the weapon/equip setup environment; slot groups come from the inherited
    /// LbWeaponEquip, while player-wide stores, tech and captain data come through the owner ship.
    /// </summary>
    public class LogicBlockShipCompWeaponEquipSetupEnv4PlayerShip : LogicBlockShipCompWeaponEquipSetupEnv
    {
        /// <summary>
        /// Sum of per-group item storage sizes over high, middle and low groups, kept as a float
        /// and rounded up only when read.
        /// </summary>
        protected float m_allItemStoreSize;
        /// <summary>
        /// Raised by OnShipWeaponEquipUpdating and cleared by GetAllItemStoreSize after
        /// recomputing; its default of false means a read before PostInitialize returns 0.
        /// </summary>
        protected bool m_allItemStoreSizeDirty;
        /// <summary>
        /// Ammo storage size of high groups only, since CalcAllAmmoStoreSize reads no other slot
        /// class.
        /// </summary>
        protected float m_allAmmoStoreSize;
        /// <summary>
        /// Raised by both update handlers, so a change to ammo alone also forces a recompute of
        /// this total.
        /// </summary>
        protected bool m_allAmmoStoreSizeDirty;


        /// <summary>
        /// CPU cost of every slot group, rounded up once after summing.
        /// </summary>
        protected uint m_allItemCostCPU;
        protected bool m_allItemCostCPUDirty;


        /// <summary>
        /// Power cost of every slot group, computed the same way as the CPU total.
        /// </summary>
        protected uint m_allItemCostPower;
        protected bool m_allItemCostPowerDirty;

        /// <summary>
        /// The same object is passed to base.Initialize; it is kept here through its player-ship
        /// interface for the player-only lookups.
        /// </summary>
        protected ILBStaticPlayerShip m_ownerShip;

        public LogicBlockShipCompWeaponEquipSetupEnv4PlayerShip()
        {
        }

        public bool Initialize(ILBStaticPlayerShip ship)
        {
            // Set before the base call, so the field is filled whatever the base returns.
            m_ownerShip = ship;

            return base.Initialize(ship);
        }

        public override bool PostInitialize()
        {
            // Totals are filled eagerly here; after this they refresh only through the dirty flags
            // and the getters.
            CalcAllItemStoreSize();
            CalcAllAmmoStoreSize();
            CalcAllItemCostCPU();
            CalcAllItemCostPower();


            // Subscribing after the eager calculation means later changes only mark the cached
            // totals dirty, so the cost of recomputing is paid by the getters rather than by each
            // update.
            m_ownerShip.GetLBWeaponEquipSetup().EventOnWeaponEquipUpdating += OnShipWeaponEquipUpdating;
            m_ownerShip.GetLBWeaponAmmoSetup().EventOnWeaponAmmoUpdating += OnShipWeaponAmmoUpdating;



            return base.PostInitialize();
        }


        /// <summary>
        /// Only middle and low groups are gated; any other slot type is always available. A gated
        /// group needs the captain's level in the ship's driving license to reach the level listed
        /// for that group index.
        /// </summary>
        public override bool IsWeaponEquipSlotGroupOptAvaiable(LBStaticWeaponEquipSlotGroup group)
        {
            if (group.GetSlotType() != ShipEquipSlotType.ShipEquipSlotType_Middle &&
               group.GetSlotType() != ShipEquipSlotType.ShipEquipSlotType_Low)
                return true;

            LBStaticShipBase shipBase = (LBStaticShipBase)m_ownerShip;
            // A ship carrying this flag skips the license gate entirely.
            if (shipBase.CheckShipFlag(ShipFlag.ShipFlag_StrikeWithoutDrivingLicense))
                return true;

            int groupIndex = group.GetGroupIndex();
            int drivingLicenseId = m_ownerShip.GetLBStaticBasicCtx().GetDrivingLicenseId();
            // A null level means the captain holds no level in this license, and it passes only
            // where the required level is 0.
            int? drivingLicenseLevel = m_ownerShip.GetLBCaptain().GetCaptain().GetDrivingLicenseLevelById(drivingLicenseId);
            ConfigDataDrivingLicenseInfo drivingLicenseInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDrivingLicenseInfo(drivingLicenseId);
            // A missing license config blocks every gated group rather than opening it.
            if(drivingLicenseInfo == null)
            {
                return false;
            }
            List<int> unlockList = null;
            if(group.GetSlotType() == ShipEquipSlotType.ShipEquipSlotType_Middle)
            {
                unlockList = drivingLicenseInfo.MiddleSlotUnlockList;
            }
            else
            {
                unlockList = drivingLicenseInfo.LowSlotUnlockList;
            }

            // An empty unlock list, or a group index past its end, leaves that group unrestricted.
            if(unlockList.Count == 0)
            {
                return true;
            }
            if(unlockList.Count <= groupIndex)
            {
                return true;
            }
            // Example: MiddleSlotUnlockList [0, 2, 4] with group index 2 needs level 4, so a
            // captain at level 3 or with no level gets false; index 0 is always open, and index 5
            // is past the list and also open.
            int unlockLicenseLevel = unlockList[groupIndex];
            if(unlockLicenseLevel == 0 ||
                (drivingLicenseLevel.HasValue && drivingLicenseLevel.Value >= unlockLicenseLevel)
                )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Player ships accept every slot class here; the per-group restriction is applied in
        /// IsWeaponEquipSlotGroupOptAvaiable instead.
        /// </summary>
        public override bool IsHighSlotGroupAllowedToSet()
        {

            return true;
        }

        public override bool IsMiddleSlotGroupAllowedToSet()
        {

            return true;
        }
        public override bool IsLowSlotGroupAllowedToSet()
        {

            return true;
        }


        /// <summary>
        /// Every dependency in the weapon or equip config must be present in the player's tech at
        /// no less than the required level. An empty dependency list passes, and any other item
        /// type is reported as not ready.
        /// </summary>
        public override bool IsDependTechReadyForWeaponEquip(StoreItemType itemType, int configId)
        {
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Weapon:
                    {
                        var itemConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(configId);
                        foreach (var dependTechInfo in itemConf.DependTechList)
                        {
                            var techType = m_ownerShip.GetLBPlayerContext().GetLBTech().GetTechById(dependTechInfo.Id);
                            if (techType == null || techType.GetLevel() < dependTechInfo.Level)
                                return false;
                        }
                        return true;
                    }
                case StoreItemType.StoreItemType_Equip:
                    {
                        var itemConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(configId);
                        foreach (var dependTechInfo in itemConf.DependTechList)
                        {
                            var techType = m_ownerShip.GetLBPlayerContext().GetLBTech().GetTechById(dependTechInfo.Id);
                            if (techType == null || techType.GetLevel() < dependTechInfo.Level)
                                return false;
                        }
                        return true;
                    }
            }

            return false;
        }

        /// <summary>
        /// Asks the player's item store for room for the group's items, adding the group's ammo
        /// when it holds a weapon.
        /// </summary>
        public override bool CheckItemStoreCapacityForSlotItem(LBStaticWeaponEquipSlotGroup group)
        {
            float itemSize = group.GetAllItemStoreSize();
            if(group.IsWeapon())
            {
                itemSize = itemSize + group.GetAllAmmoStoreSize();
            }
            if (!m_ownerShip.GetLBPlayerContext().GetLBItemStore().HasSpace(itemSize))
            {
                return false;
            }
            return true;
        }

        public override bool CheckItemStoreCapacityForAllSlotItems()
        {
            // Uses the cached totals, each already rounded up, so an item size of 3.2 and an ammo
            // size of 1.5 ask for 4 + 2 = 6 units.
            return m_ownerShip.GetLBPlayerContext().GetLBItemStore().HasSpace(GetAllItemStoreSize()+GetAllAmmoStoreSize());
        }


        /// <summary>
        /// High groups count twice over: 1 per group whose fitted item matches, plus the loaded
        /// ammo count where the ammo matches. Middle and low groups are scanned only for equip
        /// items. Example: two high groups each loaded with 40 of ammo id 7 give 80 for that ammo.
        /// </summary>
        public int GetItemEquipedCount(StoreItemType itemType, int itemConfigId)
        {
            int equipCount = 0;
            foreach (LBStaticWeaponEquipSlotGroup highGroup in LbWeaponEquip.GetHighSlotGroups())
            {
                
                if (!highGroup.IsGroupEmpty() && highGroup.IsSameEquip(itemType, itemConfigId))
                {
                    equipCount++;
                }

                if(!highGroup.IsGroupEmpty() &&
                    highGroup.GetAmmoType() == itemType &&
                    highGroup.GetAmmoConfId() == itemConfigId)
                {
                    equipCount += highGroup.GetAmmoCount();
                }
                
            }

            if (itemType == StoreItemType.StoreItemType_Equip)
            {
                foreach (LBStaticWeaponEquipSlotGroup middleGroup in LbWeaponEquip.GetMiddleSlotGroups())
                {
                    if (!middleGroup.IsGroupEmpty() && middleGroup.IsSameEquip(itemType, itemConfigId))
                    {
                        equipCount++;
                    }
                }

                foreach (LBStaticWeaponEquipSlotGroup lowGroup in LbWeaponEquip.GetLowSlotGroups())
                {
                    if (!lowGroup.IsGroupEmpty() && lowGroup.IsSameEquip(itemType, itemConfigId))
                    {
                        equipCount++;
                    }
                }
            }


            return equipCount;
        }

        public ulong GetAllItemStoreSize()
        {
            // Recomputes only when an update has marked the total dirty since the last read.
            if (m_allItemStoreSizeDirty)
            {
                CalcAllItemStoreSize();
                m_allItemStoreSizeDirty = false;
            }
            // Rounded up on every read, so 12.3 becomes 13, while the stored float stays
            // unrounded.
            return (ulong)Math.Ceiling(m_allItemStoreSize);
        }

        public ulong GetAllAmmoStoreSize()
        {
            if (m_allAmmoStoreSizeDirty)
            {
                CalcAllAmmoStoreSize();
                m_allAmmoStoreSizeDirty = false;
            }
            return (ulong)Math.Ceiling(m_allAmmoStoreSize);
        }

        public uint GetAllItemCostCPU()
        {
            if (m_allItemCostCPUDirty)
            {
                CalcAllItemCostCPU();
                m_allItemCostCPUDirty = false;
            }
            return m_allItemCostCPU;
        }

        public uint GetAllItemCostPower()
        {
            if (m_allItemCostPowerDirty)
            {
                CalcAllItemCostPower();
                m_allItemCostPowerDirty = false;
            }
            return m_allItemCostPower;
        }

        /// <summary>
        /// Picks one ammo id that the weapon accepts and that is in stock, together with how much
        /// of it to load. Ammo that can fill the whole clip is preferred over ammo that cannot.
        /// Among full-clip candidates the one with higher rank, then subrank, then stock wins;
        /// among partial ones, the larger stock wins.
        /// </summary>
        public bool FindAvailableAmmoItemInfoForWeapon(int weaponConfigId, int weaponMaxAmmoClipSize, out ItemInfo ammoInfo)
        {
            ammoInfo = null;
            ConfigDataWeaponInfo weaponConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(weaponConfigId);
            // An unknown weapon config yields false with ammoInfo left null.
            if (weaponConf == null)
                return false;

            // 寻找符合武器ClipSizeMax的弹药
            StoreItemType ammoType = StoreItemType.StoreItemType_NormalAmmo;
            // Weapons other than missile and drone use normal ammo; IsAmmoMatchWithWeapon uses the
            // same mapping.
            if (weaponConf.Category == WeaponCategory.WeaponCategory_Missile)
            {
                ammoType = StoreItemType.StoreItemType_MissileAmmo;
            }
            else if (weaponConf.Category == WeaponCategory.WeaponCategory_Drone)
            {
                ammoType = StoreItemType.StoreItemType_DroneAmmo;
            }
            
            CommonLogHelper.LogImp.DebugLog(false, "FindAvailableAmmoItemInfoForWeapon weaponMaxAmmoClipSize is {0}", weaponMaxAmmoClipSize);
            // Starting the count at -1 lets the first candidate with any stock beat the empty
            // selection.
            int selectAmmoId = -1;
            int selectedMatchClipAmmoCount = -1;
            RankType selectAmmoRank = RankType.RankType_Invalid;
            SubRankType selectAmmoSubRank = SubRankType.SubRankType_Invalid;
            // Set only when a later full-clip candidate replaces an earlier full-clip pick.
            bool isSelectOverflowClip = false;
            foreach (int availableAmmoId in weaponConf.AvailableAmmoType)
            {
                LogicBlockItemStoreBase itemStore = m_ownerShip.GetLBPlayerContext().GetLBItemStore();
                LogicBlockShipCompItemStoreBase shipItemStore = m_ownerShip.GetLBShipItemStore();
                // Stock is the sum of the base store and the ship's own store; ids with none in
                // either are skipped.
                int ammoStoreCount = itemStore.GetMSStoreItemCountById(ammoType, availableAmmoId)
                    + shipItemStore.GetShipStoreItemCountByConfigId(ammoType, availableAmmoId);
                if (ammoStoreCount <= 0)
                    continue;

                object ammoConfInfo = LBStoreItem.GetStoreItemConfigData(availableAmmoId, ammoType);
                RankType ammoRank = LBStoreItem.GetStoreItemRank(ammoConfInfo);
                SubRankType ammoSubRank = LBStoreItem.GetStoreItemSubRank(ammoConfInfo);
                // The first full-clip candidate replaces any partial pick, because the selected
                // count is still below the clip size; later ones must win
                // CompareConfigDataAmmoInfoForWeapon, which breaks rank and subrank ties by the
                // larger stock.
                if (ammoStoreCount >= weaponMaxAmmoClipSize)
                {
                    if (selectedMatchClipAmmoCount < weaponMaxAmmoClipSize)
                    {
                        selectedMatchClipAmmoCount = ammoStoreCount;
                        selectAmmoId = availableAmmoId;
                        selectAmmoRank = ammoRank;
                        selectAmmoSubRank = ammoSubRank;
                        
                        CommonLogHelper.LogImp.DebugLog(false, "FindAvailableAmmoItemInfoForWeapon set first selected ammo, less than maxclipsize,id {0} rank {1} subrank {2} count {3}", selectAmmoId, ammoRank, ammoSubRank
                            , selectedMatchClipAmmoCount);
                    }
                    else
                    {
                        CommonLogHelper.LogImp.DebugLog(false, "FindAvailableAmmoItemInfoForWeapon more or equal to maxclipsize, compare with pre selected ammo,id {0} rank {1} subrank {2} count {3}", availableAmmoId, ammoRank, ammoSubRank
                            , ammoStoreCount); 
                        if (CompareConfigDataAmmoInfoForWeapon(selectAmmoRank, selectAmmoSubRank, selectedMatchClipAmmoCount, ammoRank, ammoSubRank, ammoStoreCount) > 0)//比之前的档次高
                        {
                            selectedMatchClipAmmoCount = ammoStoreCount;
                            selectAmmoId = availableAmmoId;
                            selectAmmoRank = ammoRank;
                            selectAmmoSubRank = ammoSubRank;
                            isSelectOverflowClip = true;
                            CommonLogHelper.LogImp.DebugLog(false, "FindAvailableAmmoItemInfoForWeapon change ammo overflow maxclipsize,id {0} rank {1} subrank {2} count {3}", selectAmmoId, ammoRank, ammoSubRank
                            , selectedMatchClipAmmoCount); 
                        }
                    }
                }
                else
                {
                    // A partial candidate can never displace a full-clip pick, because its stock
                    // is below the selected count; among partial candidates, equal stock is
                    // settled by rank, then subrank.
                    if (isSelectOverflowClip)
                    {
                        continue;
                    }
                    if (ammoStoreCount > selectedMatchClipAmmoCount)
                    {
                        selectedMatchClipAmmoCount = ammoStoreCount;
                        selectAmmoId = availableAmmoId;
                        selectAmmoRank = ammoRank;
                        selectAmmoSubRank = ammoSubRank;
                        CommonLogHelper.LogImp.DebugLog(false, "FindAvailableAmmoItemInfoForWeapon set ammo less than maxclipsize,id {0} count {1}", selectAmmoId, selectedMatchClipAmmoCount);
                    }
                    else if (ammoStoreCount == selectedMatchClipAmmoCount && CompareConfigDataAmmoInfoForWeapon(selectAmmoRank, selectAmmoSubRank, selectedMatchClipAmmoCount, ammoRank, ammoSubRank, ammoStoreCount) > 0)
                    {
                        selectedMatchClipAmmoCount = ammoStoreCount;
                        selectAmmoId = availableAmmoId;
                        selectAmmoRank = ammoRank;
                        selectAmmoSubRank = ammoSubRank;
                        CommonLogHelper.LogImp.DebugLog(false, "FindAvailableAmmoItemInfoForWeapon change ammo less than maxclipsize,id {0} rank {1} subrank {2} count {3}", selectAmmoId, ammoRank, ammoSubRank,
                            selectedMatchClipAmmoCount); 
                    }
                }
                

            }
            // Example with a clip size of 50: A has 30 (partial, selected), then B has 80 (first
            // full clip, replaces A), then C has 60 and a higher rank value than B (replaces B).
            // The count is clamped to min(60, 50) = 50.
            selectedMatchClipAmmoCount = Math.Min(selectedMatchClipAmmoCount, weaponMaxAmmoClipSize);
            CommonLogHelper.LogImp.DebugLog(false, "FindAvailableAmmoItemInfoForWeapon check size to {0}", selectedMatchClipAmmoCount);
            // Ids of 0 or below are never returned, so finding no stock returns false with a null
            // ammoInfo.
            if (selectAmmoId > 0)
            {
                ammoInfo = new ItemInfo()
                {
                    m_configId = selectAmmoId,
                    m_type = ammoType,
                    m_count = selectedMatchClipAmmoCount,
                };
                CommonLogHelper.LogImp.DebugLog(false, "FindAvailableAmmoItemInfoForWeapon finally set iteminfo to id {0} count {1}", selectAmmoId, selectedMatchClipAmmoCount);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Both the ammo store type derived from the weapon category and the presence of the id in
        /// AvailableAmmoType must match.
        /// </summary>
        public bool IsAmmoMatchWithWeapon(ConfigDataWeaponInfo weaponConf, StoreItemType ammoType, int ammoConfigId)
        {
            if (weaponConf == null)
                return false;

            StoreItemType weaponAmmoType = StoreItemType.StoreItemType_NormalAmmo;
            if (weaponConf.Category == WeaponCategory.WeaponCategory_Missile)
            {
                weaponAmmoType = StoreItemType.StoreItemType_MissileAmmo;
            }
            else if (weaponConf.Category == WeaponCategory.WeaponCategory_Drone)
            {
                weaponAmmoType = StoreItemType.StoreItemType_DroneAmmo;
            }

            if (weaponAmmoType == ammoType && weaponConf.AvailableAmmoType.Contains(ammoConfigId))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks that the group exists, holds a weapon, and that the player's item store has room
        /// for the given count of the group's ammo. A distinct negative code marks each failure,
        /// and 0 means the unload may proceed.
        /// </summary>
        public int CheckUnloadAmmoFromSlotGroup(LBStaticWeaponEquipSlotGroup group, int unloadAmmoCount)
        {
            if (group == null)
            {
                // 不存在这个武器装具槽
                return -414;
            }

            if (!group.IsWeapon())
            {
                // 这个武器装具槽不是武器装具
                return -403;
            }

            ulong ammoStoreSize = LBStoreItem.CalcAmmoStoreSize(group.GetAmmoType(), group.GetAmmoConfId(),unloadAmmoCount);
            if (!m_ownerShip.GetLBPlayerContext().GetLBItemStore().HasSpace(ammoStoreSize))
            {
                return -102;
            }
            
            return 0;
        }

        /// <summary>
        /// Works out the bind-money cost of topping up a weapon group's clip with the ammo it
        /// already holds. Empty, non-weapon or full groups return a negative code with a null info
        /// and zero cost.
        /// </summary>
        public int CheckReloadAmmoUseBindMoney(LBStaticWeaponEquipSlotGroup group, out AmmoInfo reloadAmmoInfo, out long needBindMoney)
        {
            reloadAmmoInfo = null;
            needBindMoney = 0;
            if (group.IsGroupEmpty())
                return -415;

            if (!group.IsWeapon())
                return -403;

            if(group.IsWeaponAmmoFull())
                return -411;

            AmmoInfo ammoInfoInSlotGroup = group.GetAmmoInfo();
            object ammoConf = LBStoreItem.GetStoreItemConfigData(ammoInfoInSlotGroup.m_ammoConfigId, ammoInfoInSlotGroup.m_ammoType);
            RankType ammoRank = LBStoreItem.GetStoreItemRank(ammoConf);
            float ammoBindMoneyBuyPrice = LBStaticWeaponEquipSlotGroup.GetAmmoBindMoneyBuyPrice(ammoInfoInSlotGroup);
            reloadAmmoInfo = new AmmoInfo();
            // Only T1 ammo with a positive bind-money price is refilled; other ammo still returns
            // 0, but with a count of 0, config id 0 and type Max, so the cost is 0.
            if (ammoRank == RankType.RankType_T1 && ammoBindMoneyBuyPrice > 0)
            {
                reloadAmmoInfo.m_ammoConfigId = ammoInfoInSlotGroup.m_ammoConfigId;
                reloadAmmoInfo.m_ammoType = ammoInfoInSlotGroup.m_ammoType;
                reloadAmmoInfo.m_ammoCount = group.GetEmptyAmmoClipCount();
            }
            else
            {
                reloadAmmoInfo.m_ammoCount = 0;
                reloadAmmoInfo.m_ammoConfigId = 0;
                reloadAmmoInfo.m_ammoType = StoreItemType.StoreItemType_Max;
            }

            // The price is converted to long before multiplying, so 2.7 per round with 10 empty
            // slots gives 2 × 10 = 20.
            needBindMoney = (long)ammoBindMoneyBuyPrice * reloadAmmoInfo.m_ammoCount;

            return 0;
        }


        /// <summary>
        /// The list index matches the order of the high slot groups, with null where the group
        /// failed its check. Groups that pass with a count of 0 still add an entry, but they add
        /// nothing to the total.
        /// </summary>
        public long CalcAutoReloadAmmoUseBindMoney(out List<AmmoInfo> reloadAmmoInfoList)
        {
            long bindMoney = 0;
            reloadAmmoInfoList = new List<AmmoInfo>();
            foreach(LBStaticWeaponEquipSlotGroup highGroup in LbWeaponEquip.GetHighSlotGroups())
            {
                AmmoInfo reloadAmmo = null;
                long reloadAmmoBindMoney = 0;
                if (CheckReloadAmmoUseBindMoney(highGroup, out reloadAmmo, out reloadAmmoBindMoney) == 0)
                {
                    reloadAmmoInfoList.Add(reloadAmmo);
                    bindMoney += reloadAmmoBindMoney;
                }
                else
                {
                    reloadAmmoInfoList.Add(null);
                }
            }
            return bindMoney;
        }

        /// <summary>
        /// Validates, in order: the group is not empty; the source is in the base store with stock;
        /// the source is ammo; the group holds a weapon; any loaded ammo is the same; the clip is
        /// not full; the ammo type fits the weapon category; and the config lists the id. The first
        /// failure sets errCode and returns 0.
        /// </summary>
        public int CalcLoadableAmmoCount(LBStaticWeaponEquipSlotGroup group, LBStoreItem srcMSStoreItem, out int errCode)
        {
            errCode = 0;
            if (group.IsGroupEmpty())
            {
                errCode = -415;
                return 0;
            }

            if (!srcMSStoreItem.IsInBaseStore() || srcMSStoreItem.GetItemCount() == 0)
            {
                errCode = -414;
                return 0;
            }

            if (srcMSStoreItem.GetItemType() != StoreItemType.StoreItemType_DroneAmmo &&
                srcMSStoreItem.GetItemType() != StoreItemType.StoreItemType_MissileAmmo &&
                srcMSStoreItem.GetItemType() != StoreItemType.StoreItemType_NormalAmmo)
            {
                errCode = -408;
                return 0;
            }

            if (!group.IsWeapon())
            {
                errCode = -403;
                return 0;
            }

            if (group.GetAmmoCount() != 0)
            {
                // A group that already holds ammo accepts only the same type and config id; an
                // empty clip accepts any ammo that passes the later checks.
                if (group.GetAmmoType() != srcMSStoreItem.GetItemType() || group.GetAmmoConfId() != srcMSStoreItem.GetConfId())
                {
                    errCode = -410;
                    return 0;
                }
            }

            if (group.IsWeaponAmmoFull())
            {
                errCode = -411;
                return 0;
            }

            WeaponCategory weaponCategory = group.GetWeaponCategory();
            // Missile weapons take missile ammo, drone weapons take drone ammo, and every other
            // category takes normal ammo.
            if (weaponCategory == WeaponCategory.WeaponCategory_Missile)
            {
                if (srcMSStoreItem.GetItemType() != StoreItemType.StoreItemType_MissileAmmo)
                {
                    errCode = -408;
                    return 0;
                }
            }
            else if (weaponCategory == WeaponCategory.WeaponCategory_Drone)
            {
                if (srcMSStoreItem.GetItemType() != StoreItemType.StoreItemType_DroneAmmo)
                {
                    errCode = -408;
                    return 0;
                }
            }
            else if (srcMSStoreItem.GetItemType() != StoreItemType.StoreItemType_NormalAmmo)
            {
                errCode = -408;
                return 0;
            }

            List<int> availableAmmoList = group.GetConfInfo<ConfigDataWeaponInfo>().AvailableAmmoType;
            if (!availableAmmoList.Contains(srcMSStoreItem.GetConfId()))
            {
                errCode = -409;
                return 0;
            }

            // Loads as much as fits, capped by stock: 30 empty slots with 12 in store gives 12,
            // and with 50 in store gives 30.
            int loadableAmmoCount = group.GetEmptyAmmoClipCount();
            int storeItemCount = srcMSStoreItem.GetItemCount();
            if (loadableAmmoCount > storeItemCount)
            {
                loadableAmmoCount = storeItemCount;
            }
            return loadableAmmoCount;
        }



        /// <summary>
        /// A fitting change can alter every total, so all four flags are raised.
        /// </summary>
        protected void OnShipWeaponEquipUpdating()
        {
            m_allItemStoreSizeDirty = true;
            m_allAmmoStoreSizeDirty = true;
            m_allItemCostPowerDirty = true;
            m_allItemCostCPUDirty = true;
        }

        /// <summary>
        /// An ammo change affects only the ammo storage total.
        /// </summary>
        protected void OnShipWeaponAmmoUpdating()
        {
            m_allAmmoStoreSizeDirty = true;
        }

        /// <summary>
        /// Adds each group's own item storage size over all three slot classes.
        /// </summary>
        protected void CalcAllItemStoreSize()
        {
            m_allItemStoreSize = 0;
            foreach (LBStaticWeaponEquipSlotGroup highGroup in LbWeaponEquip.GetHighSlotGroups())
            {
                m_allItemStoreSize += highGroup.GetAllItemStoreSize();
            }
            foreach (LBStaticWeaponEquipSlotGroup middleGroup in LbWeaponEquip.GetMiddleSlotGroups())
            {
                m_allItemStoreSize += middleGroup.GetAllItemStoreSize();
            }
            foreach (LBStaticWeaponEquipSlotGroup lowGroup in LbWeaponEquip.GetLowSlotGroups())
            {
                m_allItemStoreSize += lowGroup.GetAllItemStoreSize();
            }
        }

        /// <summary>
        /// Only high groups contribute, because ammo is summed from high slot groups alone.
        /// </summary>
        protected void CalcAllAmmoStoreSize()
        {
            // High Slot: 计算弹药所需储物容量
            float additionalAmmoStoreSize = 0;

            m_allAmmoStoreSize = 0;
            additionalAmmoStoreSize = 0;
            foreach (LBStaticWeaponEquipSlotGroup highGroup in LbWeaponEquip.GetHighSlotGroups())
            {
                additionalAmmoStoreSize += highGroup.GetAllAmmoStoreSize();
            }
            m_allAmmoStoreSize = additionalAmmoStoreSize;
        }

        /// <summary>
        /// Sums each group's in-space CPU cost and rounds once at the end, so 1.4 + 1.4 gives 3
        /// rather than 2 + 2.
        /// </summary>
        protected void CalcAllItemCostCPU()
        {
            // 计算消耗的CPU

            m_allItemCostCPU = 0;

            List<LBStaticWeaponEquipSlotGroup> equipSlotGroupList = LbWeaponEquip.GetAllWeaponEquipSlotGroups();
            float allItemCostCPU = 0;
            foreach (LBStaticWeaponEquipSlotGroup group in equipSlotGroupList)
            {
                LBFakeInspaceWeaponEquipGroup fakeInspaceEquipGroup = group.InSpaceGroup as LBFakeInspaceWeaponEquipGroup;
                allItemCostCPU += fakeInspaceEquipGroup.CalcTotalCPUCost();
            }
            
            m_allItemCostCPU = (uint)Math.Ceiling(allItemCostCPU);
        }

        /// <summary>
        /// Same approach as the CPU total, using each in-space group's power cost.
        /// </summary>
        protected void CalcAllItemCostPower()
        {
            // 计算消耗的Power

            m_allItemCostPower = 0;

            List<LBStaticWeaponEquipSlotGroup> equipSlotGroupList = LbWeaponEquip.GetAllWeaponEquipSlotGroups();
            float allItemCostPower = 0;
            foreach (LBStaticWeaponEquipSlotGroup group in equipSlotGroupList)
            {
                LBFakeInspaceWeaponEquipGroup fakeInspaceEquipGroup = group.InSpaceGroup as LBFakeInspaceWeaponEquipGroup;
                allItemCostPower += fakeInspaceEquipGroup.CalcTotalPowerCost();
            }
            
            m_allItemCostPower = (uint)Math.Ceiling(allItemCostPower);
        }

        // 计算物品加载到舰船装备槽后舰船的总CPU消耗
        public float CalcItemCostCPUAfterEquipped(LBStoreItem srcMSStoreItem)
        {
            // The base cost comes from the weapon or equip config; any other item type keeps a
            // base of 0.
            StoreItemType itemType = srcMSStoreItem.GetItemType();
            uint itemCostCPU = 0;
            if (itemType == StoreItemType.StoreItemType_Weapon)
            {
                ConfigDataWeaponInfo weaponInfo = srcMSStoreItem.GetConfigInfo<ConfigDataWeaponInfo>();
                itemCostCPU = weaponInfo.CPUCost;
            }
            else if (itemType == StoreItemType.StoreItemType_Equip)
            {
                ConfigDataShipEquipInfo equipInfo = srcMSStoreItem.GetConfigInfo<ConfigDataShipEquipInfo>();
                itemCostCPU = equipInfo.CPUCost;
            }

            // Every adjustment argument is fixed at 0 or 1, so the result depends only on the
            // item's own config cost and on what the shared formula does with it; no current ship
            // total is added.
            int subA = 0;
            int addB = 0;
            int subSubA = 0; 
            int multiC = 0;
            int multiMultiB = 1;
            int multiMultiC = 1;
            float allItemCostCPU = Formula.CalcCommonFormulaForMultiAndAdd(itemCostCPU, subA, addB, subSubA, multiC, multiMultiB, multiMultiC, false);
            return allItemCostCPU;
        }

        // 计算物品加载到舰船装备槽后舰船的总Power消耗
        public float CalcItemCostPowerAfterEquipped(LBStoreItem srcMSStoreItem)
        {
            // The base cost comes from the weapon or equip config; any other item type keeps a
            // base of 0.
            StoreItemType itemType = srcMSStoreItem.GetItemType();
            uint itemCostPower = 0;
            if (itemType == StoreItemType.StoreItemType_Weapon)
            {
                ConfigDataWeaponInfo weaponInfo = srcMSStoreItem.GetConfigInfo<ConfigDataWeaponInfo>();
                itemCostPower = weaponInfo.PowerCost;
            }
            else if (itemType == StoreItemType.StoreItemType_Equip)
            {
                ConfigDataShipEquipInfo equipInfo = srcMSStoreItem.GetConfigInfo<ConfigDataShipEquipInfo>();
                itemCostPower = equipInfo.PowerCost;
            }
            //计算卡槽消耗
            int subA = 0; 
            int addB = 0;
            int subSubA = 0; 
            int multiC = 0;
            // The power-cost property id depends on the item's type and config id; 0 and Max mean
            // there is none, which leaves the multiplier at 1.
            PropertiesId costPowerPropId = LBStaticWeaponEquipSlotGroup.GetPropertiesIdForPowerCostNS(srcMSStoreItem.GetItemType(), srcMSStoreItem.GetConfId());
            float multiMultiB = 1f;
            if (costPowerPropId != 0 && costPowerPropId != PropertiesId.PropertiesId_Max)
            {
                // With a property present, the multiplier is the ship's calculated value for that
                // property, so ship stats can scale the item's power cost.
                multiMultiB = m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(costPowerPropId);
            }
            
            int multiMultiC = 1;
            float allItemCostPower = Formula.CalcCommonFormulaForMultiAndAdd(itemCostPower, subA, addB, subSubA, multiC, multiMultiB, multiMultiC, false);
            return allItemCostPower;
        }

        // 返回值 >0 表示第二组档次高，<0 反之，0 相等
        protected int CompareConfigDataAmmoInfoForWeapon(RankType rank1, SubRankType subRank1, int count1, RankType rank2, SubRankType subRank2, int count2)
        {
            // Compares by enum integer value, then by subrank, then by count. Example: equal rank
            // and subrank with counts 60 and 80 gives 20.
            int rankCompareValue = (int)(rank2) - (int)(rank1);
            if (rankCompareValue != 0)
                return rankCompareValue;

            int subRankCompareValue = (int)(subRank2) - (int)(subRank1);
            if (subRankCompareValue != 0)
                return subRankCompareValue;

            return count2 - count1;
        }
    }
}
