// Stand-in for the game server: the character's hangar state (the current ship, the fitted slots and their ammo,
// the ships' cargo).
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class PlayerCharacter
    {
        // The ship the character flies (DSPlayerSpaceBasicNtf.ShipInstanceId); 0 for none.
        public ulong CurrShipInstanceId;

        // The character's ship templates (fittings saved by name), ordered by index, and their
        // data section's version (DSShipCustomTemplateNtf), raised by each change.
        public readonly List<ProShipCustomTemplateInfo> ShipTemplates = new List<ProShipCustomTemplateInfo>();
        public int ShipTemplateVersion = NewFirstVersion();

        public DSShipCustomTemplateNtf BuildShipTemplateNtf()
        {
            var ntf = new DSShipCustomTemplateNtf { Version = ShipTemplateVersion };
            ntf.TemplateList.AddRange(ShipTemplates);
            return ntf;
        }

        /// <summary>
        /// Keeps a copy of the template at the first index free, as the client numbers the
        /// templates it adds (indexes 0, 1, 3 take 2).
        /// </summary>
        public ProShipCustomTemplateInfo AddShipTemplate(ProShipCustomTemplateInfo info)
        {
            var index = 0;
            while (index < ShipTemplates.Count && ShipTemplates[index].Index == index)
            {
                index++;
            }
            var template = new ProShipCustomTemplateInfo { Index = index, Name = info.Name, ShipConfId = info.ShipConfId, CanBeDelete = true };
            template.HighSlot.AddRange(info.HighSlot);
            template.MiddleSlot.AddRange(info.MiddleSlot);
            template.LowSlot.AddRange(info.LowSlot);
            ShipTemplates.Insert(index, template);
            ShipTemplateVersion++;
            return template;
        }

        // The item store index of the item fitted in each ship's high (and middle) slots, by ship instance.
        private readonly Dictionary<ulong, Dictionary<int, int>> m_fittedHighSlots = new Dictionary<ulong, Dictionary<int, int>>();
        private readonly Dictionary<ulong, Dictionary<int, int>> m_fittedMiddleSlots = new Dictionary<ulong, Dictionary<int, int>>();

        /// <summary>
        /// The store index of the item fitted in the ship's high slot (or middle slot); -1 for an empty slot.
        /// </summary>
        public int FittedStoreIndex(HangarShip ship, int slotIndex, ShipEquipSlotType slotType = ShipEquipSlotType.ShipEquipSlotType_High)
        {
            Dictionary<int, int> slots;
            int storeIndex;
            return FittedSlots(slotType).TryGetValue(ship.InstanceId, out slots) && slots.TryGetValue(slotIndex, out storeIndex) ? storeIndex : -1;
        }

        private Dictionary<ulong, Dictionary<int, int>> FittedSlots(ShipEquipSlotType slotType)
        {
            return slotType == ShipEquipSlotType.ShipEquipSlotType_Middle ? m_fittedMiddleSlots : m_fittedHighSlots;
        }

        /// <summary>
        /// Fits one of the store slot's items into the ship's high slot (or middle slot): the item
        /// leaves its stack for a slot of its own, marked as equipped on a ship (the client's SuspendItem).
        /// </summary>
        public StoreItem FitHighSlot(HangarShip ship, int slotIndex, StoreItem src, ShipEquipSlotType slotType = ShipEquipSlotType.ShipEquipSlotType_High)
        {
            src.Count--;
            src.Version++;
            var fitted = StoreItems.Find(i => i.Count <= 0);
            if (fitted == null)
            {
                fitted = new StoreItem { Index = StoreItems.Count };
                StoreItems.Add(fitted);
            }
            fitted.ItemType = src.ItemType;
            fitted.ConfigId = src.ConfigId;
            fitted.IsBind = src.IsBind;
            fitted.Count = 1;
            fitted.Flag = 1;
            fitted.InstanceId = ++LastItemInstanceId;
            fitted.Version++;
            Dictionary<int, int> slots;
            if (!FittedSlots(slotType).TryGetValue(ship.InstanceId, out slots))
            {
                FittedSlots(slotType)[ship.InstanceId] = slots = new Dictionary<int, int>();
            }
            slots[slotIndex] = fitted.Index;
            ship.Version++;
            ItemStoreVersion++;
            return fitted;
        }

        /// <summary>
        /// Takes the item out of the ship's high slot (or middle slot) back into the store, onto its
        /// stack (the client's ResumeItem); the store slot it went to.
        /// </summary>
        public StoreItem UnfitHighSlot(HangarShip ship, int slotIndex, ShipEquipSlotType slotType = ShipEquipSlotType.ShipEquipSlotType_High)
        {
            var fitted = StoreItems[FittedStoreIndex(ship, slotIndex, slotType)];
            FittedSlots(slotType)[ship.InstanceId].Remove(slotIndex);
            fitted.Count = 0;
            fitted.Flag = 0;
            fitted.Version++;
            ship.Version++;
            return ChangeStoreItem(fitted.ItemType, fitted.ConfigId, fitted.IsBind, 1);
        }

        // The item store slots that hold each ship's cargo (flag StoreOnShip), by ship instance.
        private readonly Dictionary<ulong, List<int>> m_shipStores = new Dictionary<ulong, List<int>>();

        public List<int> ShipStore(HangarShip ship)
        {
            List<int> store;
            if (!m_shipStores.TryGetValue(ship.InstanceId, out store))
            {
                m_shipStores[ship.InstanceId] = store = new List<int>();
            }
            return store;
        }

        /// <summary>
        /// Moves count items of the store slot into the ship's cargo: onto the cargo stack of the
        /// same item, else into a slot of their own marked as stored on the ship (the client's
        /// SuspendItem); the cargo's slot.
        /// </summary>
        public StoreItem LoadShipStore(HangarShip ship, StoreItem src, int count)
        {
            var store = ShipStore(ship);
            var dest = StoreItems.Find(i => store.Contains(i.Index) && i.Count > 0 && i.ItemType == src.ItemType && i.ConfigId == src.ConfigId && i.IsBind == src.IsBind)
                ?? StoreItems.Find(i => i.Count <= 0 && i != src);
            if (dest == null)
            {
                dest = new StoreItem { Index = StoreItems.Count };
                StoreItems.Add(dest);
            }
            if (dest.Count <= 0)
            {
                dest.ItemType = src.ItemType;
                dest.ConfigId = src.ConfigId;
                dest.IsBind = src.IsBind;
                dest.Count = 0;
                dest.Flag = 2;
                dest.InstanceId = ++LastItemInstanceId;
                store.Add(dest.Index);
            }
            src.Count -= count;
            src.Version++;
            dest.Count += count;
            dest.Version++;
            ship.Version++;
            ItemStoreVersion++;
            return dest;
        }

        /// <summary>
        /// Moves count items of the ship's cargo slot back onto the item store's stack (the
        /// client's ResumeItem); the store slot they went to.
        /// </summary>
        public StoreItem UnloadShipStore(HangarShip ship, StoreItem src, int count)
        {
            var dest = ChangeStoreItem(src.ItemType, src.ConfigId, src.IsBind, count);
            src.Count -= count;
            src.Version++;
            if (src.Count <= 0)
            {
                src.Flag = 0;
                ShipStore(ship).Remove(src.Index);
            }
            ship.Version++;
            return dest;
        }

        // The ammo loaded in each ship's high slots, by ship instance and slot.
        private readonly Dictionary<ulong, Dictionary<int, ProAmmoStoreItemInfo>> m_slotAmmo = new Dictionary<ulong, Dictionary<int, ProAmmoStoreItemInfo>>();

        /// <summary>
        /// The ammo loaded in the ship's high slot; null for none.
        /// </summary>
        public ProAmmoStoreItemInfo SlotAmmo(HangarShip ship, int slotIndex)
        {
            Dictionary<int, ProAmmoStoreItemInfo> slots;
            ProAmmoStoreItemInfo ammo;
            return m_slotAmmo.TryGetValue(ship.InstanceId, out slots) && slots.TryGetValue(slotIndex, out ammo) ? ammo : null;
        }

        /// <summary>
        /// Puts the ammo into the ship's high slot, in place of what it held.
        /// </summary>
        public void PutSlotAmmo(HangarShip ship, int slotIndex, ProAmmoStoreItemInfo ammo)
        {
            Dictionary<int, ProAmmoStoreItemInfo> slots;
            if (!m_slotAmmo.TryGetValue(ship.InstanceId, out slots))
            {
                m_slotAmmo[ship.InstanceId] = slots = new Dictionary<int, ProAmmoStoreItemInfo>();
            }
            slots[slotIndex] = ammo;
        }

        /// <summary>
        /// Loads up to clipSize rounds of the store slot's ammo into the ship's high slot. Ammo of
        /// another kind already loaded goes back into the store first (returned in removed); the
        /// count loaded leaves the store slot, as the client takes it from its own store.
        /// </summary>
        public int ReloadSlotAmmo(HangarShip ship, int slotIndex, StoreItem src, int clipSize, out ProAmmoStoreItemInfo removed)
        {
            var loaded = SlotAmmo(ship, slotIndex);
            removed = loaded != null && loaded.ConfigId != src.ConfigId ? UnloadSlotAmmo(ship, slotIndex) : null;
            if (loaded != null && loaded.ConfigId != src.ConfigId)
            {
                loaded = null;
            }
            var count = (int)System.Math.Min(src.Count, clipSize - (loaded != null ? loaded.Count : 0));
            if (loaded == null)
            {
                PutSlotAmmo(ship, slotIndex, loaded = new ProAmmoStoreItemInfo { ConfigId = src.ConfigId, ItemType = src.ItemType });
            }
            loaded.Count += count;
            src.Count -= count;
            src.Version++;
            ship.Version++;
            ItemStoreVersion++;
            return count;
        }

        /// <summary>
        /// Takes the ammo loaded in the ship's high slot back into the store, onto its stack; what
        /// was unloaded, at the store slot it went to, or null when the slot held no rounds (an empty
        /// clip of its default ammo only leaves the slot, as the store takes nothing).
        /// </summary>
        public ProAmmoStoreItemInfo UnloadSlotAmmo(HangarShip ship, int slotIndex)
        {
            var loaded = SlotAmmo(ship, slotIndex);
            if (loaded == null)
            {
                return null;
            }
            m_slotAmmo[ship.InstanceId].Remove(slotIndex);
            if (loaded.Count == 0)
            {
                return null;
            }
            loaded.Index = ChangeStoreItem(loaded.ItemType, loaded.ConfigId, false, loaded.Count).Index;
            return loaded;
        }

        /// <summary>
        /// Sets the rounds loaded in the ship's high slot to count, of the ammo it holds: more
        /// come from the ship's cargo first, then the item store (as the client's own reload takes
        /// them); fewer go back into the store (returned in removed, with the store slot).
        /// </summary>
        public void SetSlotAmmoCount(HangarShip ship, int slotIndex, int count, out ProAmmoStoreItemInfo removed)
        {
            var loaded = SlotAmmo(ship, slotIndex);
            removed = new ProAmmoStoreItemInfo();
            if (count < loaded.Count)
            {
                removed = new ProAmmoStoreItemInfo { ItemType = loaded.ItemType, ConfigId = loaded.ConfigId, Count = loaded.Count - count };
                removed.Index = ChangeStoreItem(loaded.ItemType, loaded.ConfigId, false, removed.Count).Index;
            }
            var store = ShipStore(ship);
            var needed = count - loaded.Count;
            foreach (var src in StoreItems.FindAll(i => needed > 0 && i.Count > 0 && i.ItemType == loaded.ItemType && i.ConfigId == loaded.ConfigId && (i.Flag == 0 || store.Contains(i.Index)))
                .OrderBy(i => store.Contains(i.Index) ? 0 : 1))
            {
                var taken = (int)System.Math.Min(src.Count, needed);
                src.Count -= taken;
                src.Version++;
                needed -= taken;
            }
            loaded.Count = count;
            ship.Version++;
            ItemStoreVersion++;
        }

        /// <summary>
        /// Tops the ammo loaded in the ship's high slot up by at most count rounds of the same
        /// ammo, as the client's AutoReloadAmmoForAllWeaponGroups does: from the item store first
        /// when fromItemStore (a ship in its hangar), then from the ship's cargo; the rounds loaded.
        /// </summary>
        public int AutoReloadSlotAmmo(HangarShip ship, int slotIndex, int count, bool fromItemStore)
        {
            var loaded = SlotAmmo(ship, slotIndex);
            var store = ShipStore(ship);
            var added = 0;
            foreach (var src in StoreItems.FindAll(i => i.Count > 0 && i.ItemType == loaded.ItemType && i.ConfigId == loaded.ConfigId
                    && (fromItemStore && i.Flag == 0 || store.Contains(i.Index)))
                .OrderBy(i => store.Contains(i.Index) ? 1 : 0))
            {
                var taken = (int)System.Math.Min(src.Count, count - added);
                src.Count -= taken;
                src.Version++;
                added += taken;
            }
            if (added > 0)
            {
                loaded.Count += added;
                ship.Version++;
                ItemStoreVersion++;
            }
            return added;
        }

        /// <summary>
        /// The rounds of an ammo the ship's cargo and the item store hold, that a slot can load.
        /// </summary>
        public long AmmoAvailable(HangarShip ship, int itemType, int configId)
        {
            var store = ShipStore(ship);
            return StoreItems.FindAll(i => i.Count > 0 && i.ItemType == itemType && i.ConfigId == configId && (i.Flag == 0 || store.Contains(i.Index))).Sum(i => i.Count);
        }

        // The last instance id given to an item of the store (the starter ship takes the first).
        public ulong LastItemInstanceId;

        /// <summary>
        /// Unpacks one of the store slot's ship items into the empty hangar: the item leaves its
        /// stack for a slot of its own marked as unpacked (the client's SuspendItem), which the
        /// new ship keeps as its store item and whose instance id it takes, as the client does.
        /// </summary>
        public HangarShip UnpackShip(StoreItem packed, int hangarIndex)
        {
            packed.Count--;
            packed.Version++;
            var unpacked = StoreItems.Find(i => i.Count <= 0 && i != packed);
            if (unpacked == null)
            {
                unpacked = new StoreItem { Index = StoreItems.Count };
                StoreItems.Add(unpacked);
            }
            unpacked.ItemType = packed.ItemType;
            unpacked.ConfigId = packed.ConfigId;
            unpacked.IsBind = packed.IsBind;
            unpacked.Count = 1;
            unpacked.Flag = 4;
            unpacked.InstanceId = ++LastItemInstanceId;
            unpacked.Version++;
            ItemStoreVersion++;
            var ship = new HangarShip { Index = hangarIndex, InstanceId = unpacked.InstanceId, ConfigId = packed.ConfigId, StoreIndex = unpacked.Index };
            Ships.Add(ship);
            Ships.Sort((a, b) => a.Index - b.Index);
            return ship;
        }

        /// <summary>
        /// Salvages a destroyed ship, as the client's LogicBlockShipSalvageBase.SalvageShipImpl: its
        /// cargo leaves the store and the ship is whole again in its hangar.
        /// </summary>
        public void SalvageShip(HangarShip ship)
        {
            EmptyShipStore(ship);
            ship.DestroyState = EllaLio.ProjectX.Common.ShipDestroyState.None;
            ship.Version++;
        }

        /// <summary>
        /// Discards a destroyed ship, as the client's LogicBlockShipHangarsBase.DestoryShipImpl: its
        /// cargo, the items fitted in its slots (and their rounds) and the ship item it was unpacked
        /// from leave the store, and its hangar is empty.
        /// </summary>
        public void DiscardShip(HangarShip ship)
        {
            EmptyShipStore(ship);
            foreach (var fitted in new[] { m_fittedHighSlots, m_fittedMiddleSlots })
            {
                Dictionary<int, int> slots;
                if (fitted.TryGetValue(ship.InstanceId, out slots))
                {
                    slots.Values.ToList().ForEach(index => ClearStoreItem(StoreItems[index]));
                    fitted.Remove(ship.InstanceId);
                }
            }
            m_slotAmmo.Remove(ship.InstanceId);
            if (ship.StoreIndex >= 0)
            {
                ClearStoreItem(StoreItems[ship.StoreIndex]);
            }
            Ships.Remove(ship);
        }

        /// <summary>
        /// A destroyed ship loses the cargo its picks in space made (picked): the client held it in
        /// the ship's own store only, which went with the ship, and never in its item store. Those
        /// slots leave the cargo and the store, the ones past its end too, so the store's next new
        /// slot is the client's next (a later item there threw CreateEmptyItemForIndex index error).
        /// </summary>
        public void LosePickedCargo(HangarShip ship, List<int> picked)
        {
            var store = ShipStore(ship);
            foreach (var index in picked.Where(store.Contains).ToList())
            {
                store.Remove(index);
                ClearStoreItem(StoreItems[index]);
            }
            while (StoreItems.Count > 0 && picked.Contains(StoreItems.Count - 1) && StoreItems[StoreItems.Count - 1].Count <= 0)
            {
                StoreItems.RemoveAt(StoreItems.Count - 1);
            }
        }

        /// <summary>
        /// A slot a pick made and a discard emptied before the dock, which the client never had:
        /// the store's last slot, if another pick's, takes its place (or it leaves the list as the
        /// last), so that the slots the dock sends follow on from the client's.
        /// </summary>
        public void DropPickedSlot(HangarShip ship, StoreItem emptied, List<int> picked)
        {
            var last = StoreItems[StoreItems.Count - 1];
            if (picked.Remove(last.Index))
            {
                StoreItems.RemoveAt(last.Index);
                if (last != emptied)
                {
                    var store = ShipStore(ship);
                    store[store.IndexOf(last.Index)] = emptied.Index;
                    StoreItems[emptied.Index] = last;
                    last.Index = emptied.Index;
                }
            }
        }

        private void EmptyShipStore(HangarShip ship)
        {
            ShipStore(ship).ForEach(index => ClearStoreItem(StoreItems[index]));
            ShipStore(ship).Clear();
        }

        private void ClearStoreItem(StoreItem item)
        {
            item.Count = 0;
            item.Flag = 0;
            item.Version++;
            ItemStoreVersion++;
        }

        public HangarShip FindShipByIndex(int hangarIndex)
        {
            foreach (var ship in Ships)
            {
                if (ship.Index == hangarIndex)
                {
                    return ship;
                }
            }
            return null;
        }
    }
}
