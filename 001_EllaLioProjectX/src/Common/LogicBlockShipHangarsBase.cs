/*
 * Manages a player's unlocked ship hangar slots. Initialize takes the player context, the hangar
 * data container and the item store (kft). PostInitialize must run after it. It reads up to 20
 * hangar unlock levels from config, sorts them, works out how many slots the current level
 * unlocks, and fills m_shipHangarList with one entry per unlocked slot, using null for an empty
 * slot. Level-up events append null slots as more unlock. The Check methods return 0 or a negative
 * error code. The change methods keep the list, the data container, the item store and the
 * used-slot counter in step.
 */
namespace EllaLio.ProjectX.Common
{
    using EllaLio.ConfigData;
    using System;
    using System.Collections.Generic;

    [Serializable]
    public abstract class LogicBlockShipHangarsBase
    {
        protected LogicBlockItemStoreBase kft;
        protected ILBPlayerContext m_playerCtx;
        protected IShipHangarListDataContainer m_hangarListDC;
        /// <summary>
        /// Has one entry per unlocked slot, so its Count stays equal to m_hangerUnlockCount.
        /// Destroying a ship nulls the entry instead of removing it, so hangar indices stay stable.
        /// </summary>
        protected List<ILBStaticPlayerShip> m_shipHangarList;
        /// <summary>
        /// Counts the non-null slots. It is raised in PostInitialize and lowered in
        /// DestoryShipImpl, and HasEmptySlot compares it with the unlock count.
        /// </summary>
        protected ulong m_shipHangarCurrUsedSlotCount;
        protected int m_hangerUnlockCount;
        protected List<int> m_hangerUnlockLevelList;

        protected LogicBlockShipHangarsBase()
        {
            this.m_shipHangarList = new List<ILBStaticPlayerShip>();
            this.m_hangerUnlockLevelList = new List<int>();
        }

        protected abstract ILBStaticPlayerShip CreateLBStaticPlayerShip(IStaticPlayerShipDataContainer shipDC, ILBPlayerContext playerCtx, int hangarIndex);

        /// <summary>
        /// Counts the leading entries that are less than or equal to level, and stops at the first
        /// entry above it. This relies on m_hangerUnlockLevelList being sorted ascending, which
        /// PostInitialize does. For example, with the list [1, 5, 10] and level 6, it counts 1 and
        /// 5, stops at 10, and returns 2.
        /// </summary>
        protected int CalcCurrentHangerPositionCount(int level)
        {
            int num = 0;
            using (List<int>.Enumerator enumerator = this.m_hangerUnlockLevelList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (enumerator.Current <= level)
                    {
                        num++;
                        continue;
                    }
                    break;
                }
            }
            return num;
        }
        /// <summary>
        /// The ship must be present, in the hangar and not destroyed. Packing is refused when it
        /// would leave no available ship, meaning the count of non-null, undestroyed ships is
        /// exactly 1. The store space needed is the ship item's own size plus everything the ship
        /// carries: its store contents, equipped weapon items and ammo.
        /// </summary>
        public int CheckPackShipToItemStore(int hangarIndex)
        {
            if ((hangarIndex < 0) || (hangarIndex >= this.GetHangerUnlockCount()))
            {
                return -201;
            }
            ILBStaticPlayerShip targetShip = this.m_shipHangarList[hangarIndex];
            if (targetShip == null)
            {
                return -204;
            }
            if (targetShip.GetLBStaticBasicCtx().GetShipState() != ShipState.InHangar)
            {
                return -202;
            }
            if (targetShip.GetLBStaticBasicCtx().GetShipDestroyState() != ShipDestroyState.None)
            {
                return -202;
            }
            if (this.GetAvailableShipInHangarCount() == 1)
            {
                return -211;
            }
            ulong itemSize = LBStoreItem.GetStoreItemOccupySize(targetShip.GetShipConfInfo(), 1L);
            ulong playerShipItemsSize = targetShip.GetLBShipItemStore().GetSpaceUsed();
            ulong weaponItemSize = targetShip.GetLBWeaponEquipSetupEnv().GetAllItemStoreSize();
            ulong ammoItemSize = targetShip.GetLBWeaponEquipSetupEnv().GetAllAmmoStoreSize();
            if (!this.kft.HasSpace(((itemSize + playerShipItemsSize) + weaponItemSize) + ammoItemSize))
            {
                return -102;
            }
            return 0;
        }

        /// <summary>
        /// The length check counts UTF-16 bytes, so at most 25 UTF-16 code units are allowed. For
        /// example, 25 ordinary characters give 50 bytes and pass, while 26 give 52 and fail. A
        /// character outside the basic plane counts as 4 bytes. Only the InSpaceWithPlayer state
        /// blocks a rename, so a destroyed ship can still be renamed.
        /// </summary>
        public int CheckShipChangeName(int hangarIndex, string shipName)
        {
            if ((hangarIndex < 0) || (hangarIndex >= this.GetHangerUnlockCount()))
            {
                return -201;
            }
            ILBStaticPlayerShip playerShip = this.GetLBStaticPlayerShipByHangarIndex(hangarIndex);
            if (playerShip == null)
            {
                return -204;
            }
            if (playerShip.GetLBStaticBasicCtx().GetShipState() == ShipState.InSpaceWithPlayer)
            {
                return -202;
            }
            if (string.IsNullOrEmpty(shipName))
            {
                return -212;
            }
            if (System.Text.Encoding.Unicode.GetByteCount(shipName) > 50)
            {
                return -208;
            }
            if (!InvalidCharacterFilter.InvalidCharacterFilterBase.Instance.CharacterValidCheck(shipName))
            {
                return -209;
            }
            if (SensitiveWords.SensitiveWords.IsSensitiveWord(shipName))
            {
                return -209;
            }
            return 0;
        }

        /// <summary>
        /// The checks run in order. First the index, then whether any slot is free by the used
        /// count, then whether this slot is empty, then the item itself. An unlocked-but-empty slot
        /// passes only if the used count is also below the unlock count.
        /// </summary>
        public int CheckUnpackShipFromItemStore(LBStoreItem item, int hangarIndex)
        {
            if ((hangarIndex < 0) || (hangarIndex >= this.GetHangerUnlockCount()))
            {
                return -201;
            }
            if (!this.HasEmptySlot())
            {
                return -206;
            }
            if (this.m_shipHangarList[hangarIndex] != null)
            {
                return -203;
            }
            if (item == null)
            {
                return -207;
            }
            if (item.GetItemType() != StoreItemType.StoreItemType_Ship)
            {
                return -205;
            }
            if (!item.IsInBaseStore())
            {
                return -202;
            }
            return 0;
        }

        /// <summary>
        /// Validates only the index and that the slot holds a ship. Unlike
        /// CheckPackShipToItemStore, it does not look at the ship's state or at whether this is the
        /// last available ship.
        /// </summary>
        public bool DestroyShip(int hangarIndex, out int errorCode)
        {
            errorCode = 0;
            if ((hangarIndex < 0) || (hangarIndex >= this.GetHangerUnlockCount()))
            {
                errorCode = -201;
                return false;
            }
            ILBStaticPlayerShip shipByHangarIndex = this.m_shipHangarList[hangarIndex];
            if (shipByHangarIndex == null)
            {
                errorCode = -204;
                return false;
            }
            this.DestoryShipImpl(hangarIndex);
            return true;
        }

        /// <summary>
        /// Does no validation, so callers must ensure hangarIndex is in range and the slot is
        /// occupied. DestroyShip and the salvage block's discard path both call it. The ship's
        /// carried items and equipment are removed before the ship's own store item is removed.
        /// That item is found through the store item index kept in the ship's data container. The
        /// data container is unset before the list entry is nulled and the used counter is lowered.
        /// </summary>
        public void DestoryShipImpl(int hangarIndex)
        {
            ILBStaticPlayerShip targetShip = this.m_shipHangarList[hangarIndex];
            targetShip.GetLBShipItemStore().DestoryAllShipStoreItems(OperateLogItemChangeType.DestroyShip);
            this.DestoryAllShipEquip(targetShip);
            int itemIndex = ((IStaticPlayerShipDataContainer) targetShip.GetShipDataContainer()).GetShipStoreItemIndex();
            this.kft.RemoveItemDirectly(this.kft.GetItemByIndex(itemIndex), OperateLogItemChangeType.DestroyShip, null);
            this.m_hangarListDC.UnsetShip(hangarIndex);
            this.m_shipHangarList[hangarIndex] = null;
            this.m_shipHangarCurrUsedSlotCount--;
        }

        /// <summary>
        /// Subclasses define how the equipment of the ship being destroyed is removed.
        /// DestoryShipImpl calls it before removing the ship's store item.
        /// </summary>
        public abstract void DestoryAllShipEquip(ILBStaticPlayerShip playerShip);
        /// <summary>
        /// Counts ships whose destroy state is None, so destroyed ships that still occupy a slot
        /// are left out.
        /// </summary>
        public int GetAvailableShipInHangarCount()
        {
            int num = 0;
            for (int i = 0; i < this.m_shipHangarList.Count; i++)
            {
                if ((this.m_shipHangarList[i] != null) && (this.m_shipHangarList[i].GetLBStaticBasicCtx().GetShipDestroyState() == ShipDestroyState.None))
                {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// Returns the lowest null index, or -1 when every unlocked slot is occupied.
        /// </summary>
        public int GetFirstEmptyShipHangarIndex()
        {
            int num = -1;
            List<ILBStaticPlayerShip> shipHangarList = this.GetShipHangarList();
            for (int i = 0; i < shipHangarList.Count; i++)
            {
                if (shipHangarList[i] == null)
                {
                    return i;
                }
            }
            return num;
        }

        public bool HasEmptySlot()
        {
            // Compares the unlock count with the used-slot counter rather than scanning the list.
            return (this.GetHangerUnlockCount() > ((int) this.GetSlotCountUsed()));
        }

        public int GetHangerListCount()
        {
            return this.m_shipHangarList.Count;
        }

        public int GetHangerUnlockCount()
        {
            return this.m_hangerUnlockCount;
        }

        /// <summary>
        /// A linear scan over occupied slots. Ships whose data container is not an
        /// IStaticPlayerShipDataContainer are skipped. Destroyed ships are skipped unless
        /// includeDestroyShip is true.
        /// </summary>
        public ILBStaticPlayerShip GetILBStaticPlayerShipByInstanceId(ulong instanceId, bool includeDestroyShip = false)
        {
            foreach (ILBStaticPlayerShip ship in this.m_shipHangarList)
            {
                if (ship != null)
                {
                    IStaticPlayerShipDataContainer shipDataContainer = ship.GetShipDataContainer() as IStaticPlayerShipDataContainer;
                    if (((shipDataContainer != null) && (shipDataContainer.GetInstanceId() == instanceId)) && (includeDestroyShip || (shipDataContainer.GetShipDestroyState() == ShipDestroyState.None)))
                    {
                        return ship;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Does no bounds check. An index outside the list makes the List indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public ILBStaticPlayerShip GetLBStaticPlayerShipByHangarIndex(int hangarIndex)
        {
            return this.m_shipHangarList[hangarIndex];
        }

        /// <summary>
        /// Asks the hangar data container directly rather than searching m_shipHangarList.
        /// </summary>
        public IStaticPlayerShipDataContainer GetPlayerShipDCByInstanceId(ulong instanceId)
        {
            return this.m_hangarListDC.GetShipDataContainer(instanceId);
        }

        /// <summary>
        /// Caps how many unlock levels PostInitialize collects, and with them the number of
        /// unlockable slots.
        /// </summary>
        public int GetSlotCountMax()
        {
            return 20;
        }

        public ulong GetSlotCountUsed()
        {
            return this.m_shipHangarCurrUsedSlotCount;
        }

        public List<ILBStaticPlayerShip> GetShipHangarList()
        {
            return this.m_shipHangarList;
        }

        public virtual bool Initialize(ILBPlayerContext playerCtx)
        {
            this.m_playerCtx = playerCtx;
            this.m_hangarListDC = playerCtx.GetShipHangarListDC();
            this.kft = playerCtx.GetLBItemStore();
            return true;
        }

        /// <summary>
        /// The cap of 20 is applied in the config dictionary's enumeration order, before sorting.
        /// Sorting with a - b gives ascending order, which CalcCurrentHangerPositionCount needs.
        /// The list is built by adding one entry per unlocked slot, so it is expected to be empty
        /// when this runs. Each slot's ship is rebuilt from the data container at that index, and
        /// only non-null ships raise the used counter.
        /// </summary>
        public virtual bool PostInitialize()
        {
            this.m_playerCtx.GetLBCharacter().EventOnLevelUp += new Action<int>(this.OnPlayerLevelUp);
            using (Dictionary<int, ConfigDataHangerUnlockInfo>.Enumerator enumerator = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataHangerUnlockInfo().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<int, ConfigDataHangerUnlockInfo> current = enumerator.Current;
                    if (this.m_hangerUnlockLevelList.Count < this.GetSlotCountMax())
                    {
                        this.m_hangerUnlockLevelList.Add(current.Value.DependLevel);
                    }
                }
            }
            this.m_hangerUnlockLevelList.Sort((a, b) => (a - b));
            this.m_hangerUnlockCount = this.CalcCurrentHangerPositionCount(this.m_playerCtx.GetLBCharacter().GetLevel());
            for (int i = 0; i < this.m_hangerUnlockCount; i++)
            {
                ILBStaticPlayerShip byIndex = null;
                IStaticPlayerShipDataContainer shipDataContainer = this.m_hangarListDC.GetShipDataContainer(i);
                if (shipDataContainer != null)
                {
                    byIndex = this.CreateLBStaticPlayerShip(shipDataContainer, this.m_playerCtx, i);
                }
                this.m_shipHangarList.Add(byIndex);
                if (byIndex != null)
                {
                    this.m_shipHangarCurrUsedSlotCount++;
                }
            }
            return true;
        }

        /// <summary>
        /// Only growth is handled. For example, with 3 slots unlocked and a new level that unlocks
        /// 5, two null entries are appended, m_hangerUnlockCount becomes 5, and listeners receive
        /// 5. A level that unlocks no more slots changes nothing and raises no event.
        /// </summary>
        protected void OnPlayerLevelUp(int level)
        {
            int hangarPositionCount = this.CalcCurrentHangerPositionCount(level);
            if (hangarPositionCount > this.m_hangerUnlockCount)
            {
                int addedCount = hangarPositionCount - this.m_hangerUnlockCount;
                for (int i = 0; i < addedCount; i++)
                {
                    this.m_shipHangarList.Add(null);
                }
                this.m_hangerUnlockCount = hangarPositionCount;
                if (this.EventOnHangerPositionAdd != null)
                {
                    this.EventOnHangerPositionAdd(this.m_hangerUnlockCount);
                }
            }
        }

        /// <summary>
        /// Runs every rule in CheckShipChangeName before writing, and passes back its error code
        /// unchanged.
        /// </summary>
        public bool ShipChangeName(int hangarIndex, string shipName, out int errCode)
        {
            errCode = this.CheckShipChangeName(hangarIndex, shipName);
            if (errCode != 0)
            {
                return false;
            }
            this.UpdateShipNameDirectly(hangarIndex, shipName);
            return true;
        }

        /// <summary>
        /// Bypasses the name rules. An index outside the unlocked range is ignored without an
        /// error.
        /// </summary>
        public void UpdateShipNameDirectly(int hangarIndex, string shipName)
        {
            if ((hangarIndex >= 0) && (hangarIndex < this.GetHangerUnlockCount()))
            {
                ILBStaticPlayerShip ship = this.m_shipHangarList[hangarIndex];
                ship.GetShipDataContainer().UpdateShipName(shipName);
            }
        }
        
        public event Action<int> EventOnHangerPositionAdd;
    }
}
