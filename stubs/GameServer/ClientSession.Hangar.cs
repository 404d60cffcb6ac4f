// Stand-in for the game server: the hangar's requests.
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.LibClient;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.LibClient;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    /// The hangar's requests, answered from the character's hangars:
    ///   AutoReloadAmmoReq (the station's prepare, for the current ship; the strike screen's row)
    ///       -> AutoReloadAmmoAck with the rounds loaded into each high slot from the stores
    ///   HangarShipAddWeaponEquip2SlotReq -> a weapon from the item store into an empty high slot
    ///   HangarShipRemoveWeaponEquip2SlotReq -> the high slot's weapon (and its ammo) back into the
    ///       item store
    ///   HangarShipReloadAmmoReq -> ammo from the item store into a fitted weapon, up to its clip
    ///   HangarShipSetAmmoReq (the ammo reload screen) -> each listed slot's rounds set to a count
    ///   HangarShipBindMoneyBuyAmmoAndRoloadReq (the reload screen's refill of all slots, the strike screen's purchase panel) -> the
    ///       slot's clip filled with its ammo bought for bind money
    ///   ShipCustomTemplateAdd/Update/RemoveReq -> the character's templates (a fitting saved by name)
    ///   ShipCustomTemplateApplyReq -> the ship's fitting taken off and the template's fitted from the store (its lacking priced ammo bought)
    ///   HangarShipChangeNameReq (the hangar's rename panel) -> the hangar's ship renamed
    ///   InSpaceShipSingleItemRemoveReq (the cargo screen in space) -> items of the flying ship's cargo discarded
    ///   HangarShipSalvageReq (the salvage screen) -> a destroyed ship salvaged for its cost, or discarded
    /// </summary>
    public partial class ClientSession
    {
        /// <summary>
        /// Answers the package when it is one of the hangar's requests; false otherwise.
        /// </summary>
        private bool HandleHangar(ReceivedPackage package)
        {
            switch (package.MsgId)
            {
                case LibClientProtoProvider.MsgId_AutoReloadAmmoReq:
                    OnAutoReloadAmmoReq((AutoReloadAmmoReq)package.Msg);
                    return true;
                case LibClientProtoProvider.MsgId_HangarShipAddWeaponEquip2SlotReq:
                    OnHangarShipAddWeaponEquip2SlotReq((HangarShipAddWeaponEquip2SlotReq)package.Msg);
                    return true;
                case LibClientProtoProvider.MsgId_HangarShipRemoveWeaponEquip2SlotReq:
                    OnHangarShipRemoveWeaponEquip2SlotReq((HangarShipRemoveWeaponEquip2SlotReq)package.Msg);
                    return true;
                case LibClientProtoProvider.MsgId_HangarShipReloadAmmoReq:
                    OnHangarShipReloadAmmoReq((HangarShipReloadAmmoReq)package.Msg);
                    return true;
                case LibClientProtoProvider.MsgId_HangarShipSetAmmoReq:
                    OnHangarShipSetAmmoReq((HangarShipSetAmmoReq)package.Msg);
                    return true;
                case LibClientProtoProvider.MsgId_HangarShipBindMoneyBuyAmmoAndRoloadReq:
                    OnHangarShipBindMoneyBuyAmmoAndRoloadReq((HangarShipBindMoneyBuyAmmoAndRoloadReq)package.Msg);
                    return true;
                case LibClientProtoProvider.MsgId_HangarUnpackShipReq:
                    OnHangarUnpackShipReq((HangarUnpackShipReq)package.Msg);
                    return true;
                case LibClientProtoProvider.MsgId_ShipCustomTemplateAddReq:
                    OnShipCustomTemplateAddReq((ShipCustomTemplateAddReq)package.Msg);
                    return true;
                case LibClientProtoProvider.MsgId_ShipCustomTemplateUpdateReq:
                    OnShipCustomTemplateUpdateReq((ShipCustomTemplateUpdateReq)package.Msg);
                    return true;
                case LibClientProtoProvider.MsgId_ShipCustomTemplateRemoveReq:
                    OnShipCustomTemplateRemoveReq((ShipCustomTemplateRemoveReq)package.Msg);
                    return true;
                case LibClientProtoProvider.MsgId_ShipCustomTemplateApplyReq:
                    OnShipCustomTemplateApplyReq((ShipCustomTemplateApplyReq)package.Msg);
                    return true;
                case LibClientProtoProvider.MsgId_InSpaceShipSingleItemRemoveReq:
                    OnInSpaceShipSingleItemRemoveReq((InSpaceShipSingleItemRemoveReq)package.Msg);
                    return true;
                case LibClientProtoProvider.MsgId_HangarShipChangeNameReq:
                    OnHangarShipChangeNameReq((HangarShipChangeNameReq)package.Msg);
                    return true;
                case LibClientProtoProvider.MsgId_HangarShipSalvageReq:
                    OnHangarShipSalvageReq((HangarShipSalvageReq)package.Msg);
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Renames a hangar's ship, with the codes of the client's CheckShipChangeName: no ship at
        /// the index (-204), the ship out in space with the player (-202), an empty name (-212), a
        /// name over 50 UTF-16 bytes (-208).
        /// </summary>
        private void OnHangarShipChangeNameReq(HangarShipChangeNameReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ship = character != null ? character.FindShipByIndex(req.HangarShipIndex) : null;
            var ack = new HangarShipChangeNameAck { HangarShipIndex = req.HangarShipIndex, NewShipName = req.NewShipName };
            if (ship == null)
            {
                ack.Result = ErrorCode.ErrCodeHangarSlotEmpty;
            }
            else if (character.ShipStateOf(ship) == ShipState.InSpaceWithPlayer)
            {
                ack.Result = ErrorCode.ErrCodeHangarShipStateErr;
            }
            else if (string.IsNullOrEmpty(req.NewShipName))
            {
                ack.Result = ErrorCode.ErrCodeHangarShipNameIsEmtpy;
            }
            else if (System.Text.Encoding.Unicode.GetByteCount(req.NewShipName) > 50)
            {
                ack.Result = ErrorCode.ErrCodeHangarShipNameTooLong;
            }
            else
            {
                ship.Name = req.NewShipName;
                ship.Version++;
            }
            m_log(string.Format("{0}: HangarShipChangeNameReq hangar {1} \"{2}\" -> {3}", m_name, req.HangarShipIndex, req.NewShipName, ack.Result));
            Send(ack);
        }

        /// <summary>
        /// Salvages or discards a destroyed hangar ship, as the client's
        /// LogicBlockShipSalvageBase.CheckSalvageHangarShip refuses and charges it: a hangar not
        /// unlocked (-201), no ship (-204), a salvage of a ship not destroyed by an NPC ship or a
        /// discard of one not destroyed (-214), a salvage paid for by no salvage item of the item
        /// store and not enough real money (ConfigableConst 267) (-215). (Its first cost, a monthly
        /// card's free daily salvages, no character has here: billing answers unpaid.) A salvage
        /// empties the ship's cargo and the ship is whole again; a discard takes it out of its hangar.
        /// </summary>
        private void OnHangarShipSalvageReq(HangarShipSalvageReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var unlocked = character == null ? 0 : ConfigDataFiles.ReadRows<ConfigDataHangerUnlockInfo>(m_settings.FindDataRoot(), "ConfigDataHangerUnlockInfo.asset", m_log)
                .Count(r => r.DependLevel <= character.Level);
            var ship = character != null ? character.FindShipByIndex(req.HangarIndex) : null;
            var salvageItemIds = ConfigDataFiles.ReadRows<ConfigDataNormalItemInfo>(m_settings.FindDataRoot(), "ConfigDataNormalItemInfo.asset", m_log)
                .Where(r => r.NormalItemType == NormalItemType.NormalItemType_HangarShipSalvage).Select(r => r.ID).ToList();
            var salvageItem = ship == null || !req.IsSalvageShip ? null : character.StoreItems.Find(i => i.Count > 0 && i.Flag == 0
                && i.ItemType == (int)StoreItemType.StoreItemType_Normal && salvageItemIds.Contains(i.ConfigId));
            var cost = m_store.GetConstant(ConfigableConstId.CONFIGABLE_CONST_PVE_UNPACK_DESTROYED_SHIP_COST_RMB_COUNT);
            var ack = new HangarShipSalvageAck { HangarIndex = req.HangarIndex, IsSalvageShip = req.IsSalvageShip };
            if (req.HangarIndex < 0 || req.HangarIndex >= unlocked)
            {
                ack.Result = ErrorCode.ErrCodeHangarIndexWrong;
            }
            else if (ship == null)
            {
                ack.Result = ErrorCode.ErrCodeHangarSlotEmpty;
            }
            else if (req.IsSalvageShip ? ship.DestroyState != ShipDestroyState.PVEDestroy : ship.DestroyState == ShipDestroyState.None)
            {
                ack.Result = ErrorCode.ErrCodeHangarShipSalvageDestroyStateError;
            }
            else if (req.IsSalvageShip && salvageItem == null && character.RealMoney < (ulong)cost)
            {
                ack.Result = ErrorCode.ErrCodeHangarShipSalvageCostError;
            }
            else if (req.IsSalvageShip)
            {
                if (salvageItem != null)
                {
                    ack.UseSalvageItemId = salvageItem.ConfigId;
                    character.ChangeStoreItem(salvageItem.ItemType, salvageItem.ConfigId, salvageItem.IsBind, -1);
                }
                else
                {
                    ack.UseRealMoneyCount = cost;
                    character.ChangeCurrency(CurrencyType.CurrencyType_RealMoney, -cost);
                }
                character.SalvageShip(ship);
            }
            else
            {
                character.DiscardShip(ship);
            }
            m_log(string.Format("{0}: HangarShipSalvageReq hangar {1} {2} -> {3}{4}", m_name, req.HangarIndex, req.IsSalvageShip ? "salvage" : "discard", ack.Result,
                ack.UseRealMoneyCount > 0 ? ", real money " + ack.UseRealMoneyCount + " paid, " + character.RealMoney + " left" : ack.UseSalvageItemId != 0 ? ", salvage item " + ack.UseSalvageItemId : ""));
            Send(ack);
        }

        /// <summary>
        /// Fills each high slot's clip with the ammo it holds, as the client's ack does it
        /// (LogicBlockShipCompWeaponAmmoSetup4PlayerShip.AutoReloadAmmoForAllWeaponGroups): the
        /// item store first for a ship in its hangar, then its cargo; a slot with no weapon or no
        /// ammo takes none. The ack lists the rounds loaded a slot. (The station and the strike
        /// screen ask without ChangeAmmoAllowable, so no other ammo is chosen.) An index with no
        /// ship is the client's ErrCodeAutoReloadAmmoNotValidData.
        /// </summary>
        private void OnAutoReloadAmmoReq(AutoReloadAmmoReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ship = character != null ? character.FindShipByIndex(req.HangarShipIndex) : null;
            var ack = new AutoReloadAmmoAck { HangarShipIndex = req.HangarShipIndex, ChangeAmmoAllowable = req.ChangeAmmoAllowable };
            if (ship == null)
            {
                ack.Result = ErrorCode.ErrCodeAutoReloadAmmoNotValidData;
            }
            else
            {
                var fromItemStore = character.ShipStateOf(ship) == ShipState.InHangar;
                for (var i = 0; i < PlayerCharacter.HighSlotCount; i++)
                {
                    var fittedIndex = character.FittedStoreIndex(ship, i);
                    var weapon = fittedIndex >= 0 ? FindRow<ConfigDataWeaponInfo>("ConfigDataWeaponInfo.asset", character.StoreItems[fittedIndex].ConfigId, r => r.ID) : null;
                    var loaded = weapon != null ? character.SlotAmmo(ship, i) : null;
                    ack.AmmoCountList.Add(loaded != null && loaded.Count < weapon.AmmoClipSize
                        ? character.AutoReloadSlotAmmo(ship, i, weapon.AmmoClipSize - loaded.Count, fromItemStore) : 0);
                }
            }
            m_log(string.Format("{0}: AutoReloadAmmoReq hangar {1} -> {2}, ammo added [{3}]", m_name, req.HangarShipIndex, ack.Result,
                string.Join(",", ack.AmmoCountList)));
            Send(ack);
        }

        /// <summary>
        /// Fits the store slot's weapon into the ship's empty high slot (or its equipment into an
        /// empty middle slot), with the client's error codes: a slot the ship lacks or one already
        /// fitted, no such item, an item that is no weapon (a high slot takes weapons only) or no
        /// equipment (a middle slot).
        /// </summary>
        private void OnHangarShipAddWeaponEquip2SlotReq(HangarShipAddWeaponEquip2SlotReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ship = character != null ? character.FindShipByIndex(req.HangarShipIndex) : null;
            var src = character != null ? character.StoreItems.Find(i => i.Index == req.StoreIndex && i.Count > 0 && i.Flag == 0) : null;
            var ack = new HangarShipAddWeaponEquip2SlotAck
            {
                HangarShipIndex = req.HangarShipIndex,
                EquipSlotType = req.EquipSlotType,
                EquipSlotIndex = req.EquipSlotIndex,
                SrcStoreItemIndex = req.StoreIndex,
                DestStoreItemIndex = -1,
                RemoveWeaponEquipStoreItemIndex = -1,
            };
            var slotType = (ShipEquipSlotType)req.EquipSlotType;
            var middle = slotType == ShipEquipSlotType.ShipEquipSlotType_Middle;
            if (ship == null || slotType != ShipEquipSlotType.ShipEquipSlotType_High && !middle
                || req.EquipSlotIndex < 0 || req.EquipSlotIndex >= (middle ? PlayerCharacter.MiddleSlotCount : PlayerCharacter.HighSlotCount)
                || character.FittedStoreIndex(ship, req.EquipSlotIndex, slotType) >= 0)
            {
                ack.Result = ErrorCode.ErrCodeShipStaticWeaponEquipSlotNotAvailable;
            }
            else if (src == null)
            {
                ack.Result = ErrorCode.ErrCodeShipStaticWeaponEquipNotFoundItemFromItemStore;
            }
            else if (src.ItemType != (int)(middle ? StoreItemType.StoreItemType_Equip : StoreItemType.StoreItemType_Weapon))
            {
                ack.Result = ErrorCode.ErrCodeShipStaticWeaponEquipSlotTypeWrong;
            }
            else
            {
                var fitted = character.FitHighSlot(ship, req.EquipSlotIndex, src, slotType);
                ack.DestStoreItemIndex = fitted.Index;
                ack.DestStoreItemInstanceId = fitted.InstanceId;
                ack.AddWeaponEquipCount = 1;
                // A fitted weapon takes its ammo from the store at once, its default ammo first,
                // as the client's own fitting does (it loads the same rounds from its store); with
                // none held it keeps its default ammo, none of it, as the shared slot group does.
                var weapon = middle ? null : FindRow<ConfigDataWeaponInfo>("ConfigDataWeaponInfo.asset", fitted.ConfigId, r => r.ID);
                var ammo = weapon == null ? null : character.StoreItems.Find(i => i.Count > 0 && i.Flag == 0 && i.ItemType == (int)StoreItemType.StoreItemType_NormalAmmo && i.ConfigId == weapon.DefaultAmmoId)
                    ?? character.StoreItems.Find(i => i.Count > 0 && i.Flag == 0 && i.ItemType == (int)StoreItemType.StoreItemType_NormalAmmo && weapon.AvailableAmmoType.Contains(i.ConfigId));
                if (ammo != null)
                {
                    ProAmmoStoreItemInfo removed;
                    character.ReloadSlotAmmo(ship, req.EquipSlotIndex, ammo, weapon.AmmoClipSize, out removed);
                }
                else if (weapon != null)
                {
                    var empty = LBStaticWeaponEquipSlotGroup.GetDefaultAmmoInfo(weapon);
                    character.PutSlotAmmo(ship, req.EquipSlotIndex, new ProAmmoStoreItemInfo { ConfigId = empty.m_ammoConfigId, ItemType = (int)empty.m_ammoType });
                }
            }
            ack.ErrorCode = ack.Result;
            m_log(string.Format("{0}: HangarShipAddWeaponEquip2SlotReq hangar {1} {2} slot {3} store item {4} -> {5}{6}", m_name, req.HangarShipIndex,
                middle ? "middle" : "high", req.EquipSlotIndex, req.StoreIndex, ack.Result, ack.Result == 0 ? ", fitted as store item " + ack.DestStoreItemIndex : string.Empty));
            Send(ack);
        }

        /// <summary>
        /// Takes the high slot's weapon (or the middle slot's equipment) back into the item store;
        /// an empty slot is the client's ErrCodeShipStaticWeaponEquipGroupEmpty.
        /// </summary>
        private void OnHangarShipRemoveWeaponEquip2SlotReq(HangarShipRemoveWeaponEquip2SlotReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ship = character != null ? character.FindShipByIndex(req.HangarShipIndex) : null;
            var ack = new HangarShipRemoveWeaponEquip2SlotAck
            {
                HangarShipIndex = req.HangarShipIndex,
                EquipSlotType = req.EquipSlotType,
                EquipSlotIndex = req.EquipSlotIndex,
                RemoveWeaponEquipStoreItemIndex = -1,
            };
            var slotType = (ShipEquipSlotType)req.EquipSlotType;
            var middle = slotType == ShipEquipSlotType.ShipEquipSlotType_Middle;
            if (ship == null || slotType != ShipEquipSlotType.ShipEquipSlotType_High && !middle || character.FittedStoreIndex(ship, req.EquipSlotIndex, slotType) < 0)
            {
                ack.Result = ErrorCode.ErrCodeShipStaticWeaponEquipGroupEmpty;
            }
            else
            {
                ack.RemoveAmmoInfo = middle ? null : character.UnloadSlotAmmo(ship, req.EquipSlotIndex);
                var unfitted = character.UnfitHighSlot(ship, req.EquipSlotIndex, slotType);
                ack.RemoveWeaponEquipStoreItemIndex = unfitted.Index;
                ack.RemoveWeaponEquipStoreItemInstanceId = unfitted.InstanceId;
            }
            m_log(string.Format("{0}: HangarShipRemoveWeaponEquip2SlotReq hangar {1} {2} slot {3} -> {4}, store item {5}", m_name, req.HangarShipIndex,
                middle ? "middle" : "high", req.EquipSlotIndex, ack.Result, ack.RemoveWeaponEquipStoreItemIndex));
            Send(ack);
        }

        /// <summary>
        /// Loads the store slot's ammo into the weapon fitted in the ship's high slot, up to the
        /// weapon's clip (ConfigDataWeaponInfo.AmmoClipSize), with the client's error codes: an
        /// empty slot, no such item, ammo the weapon does not take (not in AvailableAmmoType), a
        /// full clip.
        /// </summary>
        private void OnHangarShipReloadAmmoReq(HangarShipReloadAmmoReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ship = character != null ? character.FindShipByIndex(req.HangarShipIndex) : null;
            var fittedIndex = ship != null && req.EquipSlotIndex >= 0 && req.EquipSlotIndex < PlayerCharacter.HighSlotCount ? character.FittedStoreIndex(ship, req.EquipSlotIndex) : -1;
            var weapon = fittedIndex >= 0 ? FindRow<ConfigDataWeaponInfo>("ConfigDataWeaponInfo.asset", character.StoreItems[fittedIndex].ConfigId, r => r.ID) : null;
            var src = character != null ? character.StoreItems.Find(i => i.Index == req.StoreIndex && i.Count > 0 && i.Flag == 0) : null;
            var loaded = ship != null ? character.SlotAmmo(ship, req.EquipSlotIndex) : null;
            var ack = new HangarShipReloadAmmoAck { HangarShipIndex = req.HangarShipIndex, EquipSlotIndex = req.EquipSlotIndex, StoreIndex = req.StoreIndex };
            if (weapon == null)
            {
                ack.Result = ErrorCode.ErrCodeShipStaticWeaponEquipGroupEmpty;
            }
            else if (src == null)
            {
                ack.Result = ErrorCode.ErrCodeShipStaticWeaponEquipNotFoundItemFromItemStore;
            }
            else if (src.ItemType != (int)StoreItemType.StoreItemType_NormalAmmo || !weapon.AvailableAmmoType.Contains(src.ConfigId))
            {
                ack.Result = ErrorCode.ErrCodeShipStaticWeaponEquipAmmoNotSupport;
            }
            else if (loaded != null && loaded.ConfigId == src.ConfigId && loaded.Count >= weapon.AmmoClipSize)
            {
                ack.Result = ErrorCode.ErrCodeShipStaticWeaponEquipAmmoNotEnoughClip;
            }
            else
            {
                ProAmmoStoreItemInfo removed;
                ack.AmmoCount = character.ReloadSlotAmmo(ship, req.EquipSlotIndex, src, weapon.AmmoClipSize, out removed);
                ack.RemoveAmmoInfo = removed;
            }
            m_log(string.Format("{0}: HangarShipReloadAmmoReq hangar {1} high slot {2} store item {3} -> {4}, ammo loaded {5}", m_name, req.HangarShipIndex,
                req.EquipSlotIndex, req.StoreIndex, ack.Result, ack.AmmoCount));
            Send(ack);
        }

        /// <summary>
        /// Sets each listed high slot's rounds to its count, of the ammo loaded there, all or none,
        /// with the client's error codes: a slot with no weapon, no ammo loaded to add to, a count
        /// past the weapon's clip, more rounds than the cargo and the store hold.
        /// </summary>
        private void OnHangarShipSetAmmoReq(HangarShipSetAmmoReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ship = character != null ? character.FindShipByIndex(req.HangarShipIndex) : null;
            var ack = new HangarShipSetAmmoAck { HangarShipIndex = req.HangarShipIndex };
            foreach (var set in req.SetAmmoReqInfoList)
            {
                var fittedIndex = ship != null && set.EquipSlotIndex >= 0 && set.EquipSlotIndex < PlayerCharacter.HighSlotCount ? character.FittedStoreIndex(ship, set.EquipSlotIndex) : -1;
                var weapon = fittedIndex >= 0 ? FindRow<ConfigDataWeaponInfo>("ConfigDataWeaponInfo.asset", character.StoreItems[fittedIndex].ConfigId, r => r.ID) : null;
                var loaded = weapon != null ? character.SlotAmmo(ship, set.EquipSlotIndex) : null;
                if (weapon == null)
                {
                    ack.Result = ErrorCode.ErrCodeShipStaticWeaponEquipGroupEmpty;
                }
                else if (set.AmmoCount < 0 || set.AmmoCount > weapon.AmmoClipSize)
                {
                    ack.Result = ErrorCode.ErrCodeShipStaticWeaponEquipAmmoNotEnoughClip;
                }
                else if ((loaded == null && set.AmmoCount > 0)
                    || (loaded != null && set.AmmoCount - loaded.Count > character.AmmoAvailable(ship, loaded.ItemType, loaded.ConfigId)))
                {
                    ack.Result = ErrorCode.ErrCodeShipStaticWeaponEquipAmmoNotEnough;
                }
                if (ack.Result != 0)
                {
                    break;
                }
            }
            if (ack.Result == 0)
            {
                foreach (var set in req.SetAmmoReqInfoList)
                {
                    var removed = new ProAmmoStoreItemInfo();
                    if (character.SlotAmmo(ship, set.EquipSlotIndex) != null)
                    {
                        character.SetSlotAmmoCount(ship, set.EquipSlotIndex, set.AmmoCount, out removed);
                    }
                    ack.SetAmmoReqInfoList.Add(set);
                    ack.RemoveAmmoInfoList.Add(removed);
                }
            }
            m_log(string.Format("{0}: HangarShipSetAmmoReq hangar {1} [{2}] -> {3}", m_name, req.HangarShipIndex,
                string.Join(",", req.SetAmmoReqInfoList.ConvertAll(s => "slot " + s.EquipSlotIndex + " to " + s.AmmoCount)), ack.Result));
            Send(ack);
        }

        /// <summary>
        /// Fills the high slot's clip with the ammo loaded there (an empty clip: the weapon's default
        /// ammo, as the client's slot group holds it), bought for bind money, as the client's
        /// CheckReloadAmmoUseBindMoney prices it (T1 ammo with a bind money price, the price times
        /// the empty rounds), with its error codes: no weapon, a full clip, ammo not sold for bind
        /// money, not enough bind money.
        /// </summary>
        private void OnHangarShipBindMoneyBuyAmmoAndRoloadReq(HangarShipBindMoneyBuyAmmoAndRoloadReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ship = character != null ? character.FindShipByIndex(req.HangarShipIndex) : null;
            var fittedIndex = ship != null && req.EquipSlotIndex >= 0 && req.EquipSlotIndex < PlayerCharacter.HighSlotCount ? character.FittedStoreIndex(ship, req.EquipSlotIndex) : -1;
            var weapon = fittedIndex >= 0 ? FindRow<ConfigDataWeaponInfo>("ConfigDataWeaponInfo.asset", character.StoreItems[fittedIndex].ConfigId, r => r.ID) : null;
            var defaultAmmo = LBStaticWeaponEquipSlotGroup.GetDefaultAmmoInfo(weapon);
            var loaded = weapon != null ? character.SlotAmmo(ship, req.EquipSlotIndex) ?? new ProAmmoStoreItemInfo { ConfigId = defaultAmmo.m_ammoConfigId, ItemType = (int)defaultAmmo.m_ammoType } : null;
            var ammo = loaded != null && loaded.ItemType == (int)StoreItemType.StoreItemType_NormalAmmo ? FindRow<ConfigDataAmmoInfo>("ConfigDataAmmoInfo.asset", loaded.ConfigId, r => r.ID) : null;
            var ack = new HangarShipBindMoneyBuyAmmoAndRoloadAck { HangarShipIndex = req.HangarShipIndex, EquipSlotIndex = req.EquipSlotIndex };
            var missing = loaded != null ? weapon.AmmoClipSize - loaded.Count : 0;
            var cost = ammo != null ? (ulong)((long)ammo.BindMoneyBuyPrice * missing) : 0;
            if (loaded == null)
            {
                ack.Result = ErrorCode.ErrCodeShipStaticWeaponEquipGroupEmpty;
            }
            else if (missing <= 0)
            {
                ack.Result = ErrorCode.ErrCodeShipStaticWeaponEquipAmmoNotEnoughClip;
            }
            else if (ammo == null || ammo.Rank != RankType.RankType_T1 || (long)ammo.BindMoneyBuyPrice <= 0)
            {
                ack.Result = ErrorCode.ErrCodeShipStaticWeaponEquipAmmoNotSupport;
            }
            else if (cost > character.BindMoney)
            {
                ack.Result = ErrorCode.ErrCodeUseBindMoneyNotEnoughError;
            }
            else
            {
                character.ChangeCurrency(CurrencyType.CurrencyType_BindMoney, -(long)cost);
                loaded.Count += missing;
                character.PutSlotAmmo(ship, req.EquipSlotIndex, loaded);
                ship.Version++;
                ack.AmmoCount = missing;
            }
            m_log(string.Format("{0}: HangarShipBindMoneyBuyAmmoAndRoloadReq hangar {1} high slot {2} -> {3}, {4} rounds for {5} bind money, {6} left", m_name,
                req.HangarShipIndex, req.EquipSlotIndex, ack.Result, ack.AmmoCount, ack.Result == 0 ? cost : 0, character != null ? character.BindMoney : 0));
            Send(ack);
        }

        // A row of a shipped config table by its id; null when the table has none.
        /// <summary>
        /// Unpacks the store's ship item into the hangar, refused as the client's
        /// CheckUnpackShipFromItemStore refuses: a hangar not unlocked at the character's level
        /// (ConfigDataHangerUnlockInfo), all hangars full, the hangar taken, no such item, an item
        /// that is no ship, one that is not in the store itself.
        /// </summary>
        private void OnHangarUnpackShipReq(HangarUnpackShipReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var unlocked = character == null ? 0 : ConfigDataFiles.ReadRows<ConfigDataHangerUnlockInfo>(m_settings.FindDataRoot(), "ConfigDataHangerUnlockInfo.asset", m_log)
                .Count(r => r.DependLevel <= character.Level);
            var item = character != null ? character.StoreItems.Find(i => i.Count > 0 && i.InstanceId == req.ShipPackedItemInsId) : null;
            var ack = new HangarUnpackShipAck { HangarIndex = req.HangarIndex, ShipPackedItemInsId = req.ShipPackedItemInsId, UnpackedItemIndex = -1 };
            if (req.HangarIndex < 0 || req.HangarIndex >= unlocked)
            {
                ack.Result = ErrorCode.ErrCodeHangarIndexWrong;
            }
            else if (character.Ships.Count >= unlocked)
            {
                ack.Result = ErrorCode.ErrCodeHangarNotEnoughSlot;
            }
            else if (character.FindShipByIndex(req.HangarIndex) != null)
            {
                ack.Result = ErrorCode.ErrCodeHangarSlotNotEmpty;
            }
            else if (item == null)
            {
                ack.Result = ErrorCode.ErrCodeHangarShipInsIdWrong;
            }
            else if (item.ItemType != (int)StoreItemType.StoreItemType_Ship)
            {
                ack.Result = ErrorCode.ErrCodeHangarItemTypeWrong;
            }
            else if (item.Flag != 0)
            {
                ack.Result = ErrorCode.ErrCodeHangarShipStateErr;
            }
            else
            {
                var ship = character.UnpackShip(item, req.HangarIndex);
                ack.UnpackedItemIndex = ship.StoreIndex;
                ack.ShipUnpackedItemInsId = character.StoreItems[ship.StoreIndex].InstanceId;
            }
            m_log(string.Format("{0}: HangarUnpackShipReq hangar {1} ship item {2} -> {3}{4}", m_name, req.HangarIndex, req.ShipPackedItemInsId, ack.Result,
                ack.Result == 0 ? ", ship " + character.FindShipByIndex(req.HangarIndex).ConfigId + " from store item " + ack.UnpackedItemIndex : string.Empty));
            Send(ack);
        }

        // The client's limits of a template (LogicBlockShipCustomTemplateBase): 100 templates, a
        // name of 50 UTF-16 bytes.
        private const int ShipCustomTemplateCountMax = 100;
        private const int ShipCustomTemplateNameLenMax = 50;

        private static bool IsShipCustomTemplateNameValid(string name)
        {
            return !string.IsNullOrEmpty(name) && System.Text.Encoding.Unicode.GetByteCount(name) <= ShipCustomTemplateNameLenMax;
        }

        /// <summary>
        /// Keeps the fitting as a template of the character, at the first free index as the client
        /// numbers it, with the client's codes: a predefined template, the count at its limit, a
        /// ship with no row, a bad name.
        /// </summary>
        private void OnShipCustomTemplateAddReq(ShipCustomTemplateAddReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var info = req.TemplateInfo;
            var ack = new ShipCustomTemplateAddAck();
            if (character == null || info == null || !info.CanBeDelete)
            {
                ack.Result = ErrorCode.ErrCodeShipCustomTemplateAddPreDefineTemplateError;
            }
            else if (character.ShipTemplates.Count >= ShipCustomTemplateCountMax)
            {
                ack.Result = ErrorCode.ErrCodeShipCustomTemplateAddMaxCountError;
            }
            else if (FindRow<ConfigDataSpaceShipInfo>("ConfigDataSpaceShipInfo.asset", info.ShipConfId, r => r.ID) == null)
            {
                ack.Result = ErrorCode.ErrCodeShipCustomTemplateShipConfigIdError;
            }
            else if (!IsShipCustomTemplateNameValid(info.Name))
            {
                ack.Result = ErrorCode.ErrCodeShipCustomTemplateNameLenError;
            }
            else
            {
                ack.TemplateInfo = character.AddShipTemplate(info);
            }
            m_log(string.Format("{0}: ShipCustomTemplateAddReq \"{1}\" ship {2} -> {3}{4}", m_name, info != null ? info.Name : null, info != null ? info.ShipConfId : 0,
                ack.Result, ack.Result == 0 ? ", template " + ack.TemplateInfo.Index : string.Empty));
            Send(ack);
        }

        /// <summary>
        /// Renames a template, with the client's codes: no such template, a bad name.
        /// </summary>
        private void OnShipCustomTemplateUpdateReq(ShipCustomTemplateUpdateReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var template = character != null ? character.ShipTemplates.Find(t => t.Index == req.Index) : null;
            var ack = new ShipCustomTemplateUpdateAck { Index = req.Index, Name = req.Name };
            if (template == null)
            {
                ack.Result = ErrorCode.ErrCodeShipCustomTemplateIndexError;
            }
            else if (!IsShipCustomTemplateNameValid(req.Name))
            {
                ack.Result = ErrorCode.ErrCodeShipCustomTemplateNameLenError;
            }
            else
            {
                template.Name = req.Name;
                character.ShipTemplateVersion++;
            }
            m_log(string.Format("{0}: ShipCustomTemplateUpdateReq template {1} \"{2}\" -> {3}", m_name, req.Index, req.Name, ack.Result));
            Send(ack);
        }

        private void OnShipCustomTemplateRemoveReq(ShipCustomTemplateRemoveReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var template = character != null ? character.ShipTemplates.Find(t => t.Index == req.TemplateIndex) : null;
            var ack = new ShipCustomTemplateRemoveAck { TemplateIndex = req.TemplateIndex };
            if (template == null)
            {
                ack.Result = ErrorCode.ErrCodeShipCustomTemplateIndexError;
            }
            else
            {
                character.ShipTemplates.Remove(template);
                character.ShipTemplateVersion++;
            }
            m_log(string.Format("{0}: ShipCustomTemplateRemoveReq template {1} -> {2}", m_name, req.TemplateIndex, ack.Result));
            Send(ack);
        }

        /// <summary>
        /// Fits the ship as the template (one of the character's, or a predefined row for the
        /// ship) says, as the client's CheckShipCustomTemplateApply and ShipCustomTemplateApply do:
        /// every fitted weapon and its ammo, then every fitted module, go back into the store (in
        /// slot order, as the client's CollectAllRemoveWeaponEquipGroups takes them), then each of
        /// the template's weapons comes from the store into its high slot with a clip of its ammo
        /// (with none held, its default ammo, none of it, as the client's ApplyDefaultAmmo leaves it),
        /// and each of its middle slot items into its middle slot (listed after the weapons, as the
        /// client's ShipCustomTemplateApply reads them). Refusals: no ship in a hangar (-1512), no
        /// template for the ship's type (-1508), the ship fitted so already (-1513), a weapon or module
        /// the store lacks, or its clips' ammo lacking for more bind money than held (-1514; a low
        /// slot item too, as it keeps no low slots). Ammo with a bind money price that the store and
        /// the ship's clips lack is bought, as the client's CheckShipCustomTemplateApply prices it.
        /// </summary>
        private void OnShipCustomTemplateApplyReq(ShipCustomTemplateApplyReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ship = character != null ? character.Ships.Find(s => s.InstanceId == req.ShipInstanceId) : null;
            var template = ship == null ? null : req.IsPredefineTemplate ? FindPreCustomTemplate(req.TemplateIndex) : character.ShipTemplates.Find(t => t.Index == req.TemplateIndex);
            var ack = new ShipCustomTemplateApplyAck { IsPredefineTemplate = req.IsPredefineTemplate, TemplateIndex = req.TemplateIndex, ShipInstanceId = req.ShipInstanceId };
            var weapons = template == null ? new List<int>() : Enumerable.Range(0, PlayerCharacter.HighSlotCount)
                .Select(i => i < template.HighSlot.Count && template.HighSlot[i] != null ? template.HighSlot[i].ItemId : 0).ToList();
            var modules = template == null ? new List<int>() : Enumerable.Range(0, PlayerCharacter.MiddleSlotCount).Select(i => template.MiddleSlot.ElementAtOrDefault(i)).ToList();
            var lacking = weapons.Select((id, i) => id == 0 || template.HighSlot[i].AmmoItemType != (int)StoreItemType.StoreItemType_NormalAmmo ? null : template.HighSlot[i])
                .Where(slot => slot != null).GroupBy(slot => slot.AmmoItemId).Select(g => new
                {
                    Ammo = FindRow<ConfigDataAmmoInfo>("ConfigDataAmmoInfo.asset", g.Key, r => r.ID),
                    Count = g.Sum(slot => FindRow<ConfigDataWeaponInfo>("ConfigDataWeaponInfo.asset", slot.ItemId, r => r.ID).AmmoClipSize) - character.GetItemCount(StoreItemType.StoreItemType_NormalAmmo, g.Key)
                        - Enumerable.Range(0, PlayerCharacter.HighSlotCount).Select(i => character.SlotAmmo(ship, i)).Where(a => a != null && a.ConfigId == g.Key).Sum(a => a.Count),
                }).Where(l => l.Ammo != null && l.Ammo.BindMoneyBuyPrice > 0 && l.Count > 0).ToList();
            var cost = (ulong)lacking.Sum(l => (long)l.Ammo.BindMoneyBuyPrice * l.Count);
            if (ship == null)
            {
                ack.Result = ErrorCode.ErrCodeShipCustomTemplateApplyShipInstanceIdError;
            }
            else if (template == null || template.ShipConfId != ship.ConfigId)
            {
                ack.Result = ErrorCode.ErrCodeShipCustomTemplateIndexError;
            }
            else if (IsShipSameWithTemplate(character, ship, template))
            {
                ack.Result = ErrorCode.ErrCodeShipCustomTemplateApplySameWithTemplateError;
            }
            else if (template.LowSlot.Any(id => id != 0)
                || weapons.Where(id => id != 0).GroupBy(id => id).Any(g => g.Count() > ItemsHeld(character, ship, g.Key))
                || modules.Where(id => id != 0).GroupBy(id => id).Any(g => g.Count() > ItemsHeld(character, ship, g.Key, ShipEquipSlotType.ShipEquipSlotType_Middle))
                || cost > character.BindMoney)
            {
                ack.Result = ErrorCode.ErrCodeShipCustomTemplateApplyBindMoneyError;
            }
            else
            {
                for (var i = 0; i < PlayerCharacter.HighSlotCount; i++)
                {
                    var fittedIndex = character.FittedStoreIndex(ship, i);
                    if (fittedIndex < 0)
                    {
                        continue;
                    }
                    ack.RemovedAmmoInfoList.Add(character.UnloadSlotAmmo(ship, i) ?? new ProAmmoStoreItemInfo());
                    var unfitted = character.UnfitHighSlot(ship, i);
                    ack.RemovedShipEquips.Add(new ProStoreItemTransformInfo { FromIndex = fittedIndex, ToIndex = unfitted.Index, ToInstanceId = unfitted.InstanceId });
                }
                for (var i = 0; i < PlayerCharacter.MiddleSlotCount; i++)
                {
                    var fittedIndex = character.FittedStoreIndex(ship, i, ShipEquipSlotType.ShipEquipSlotType_Middle);
                    if (fittedIndex >= 0)
                    {
                        var unfitted = character.UnfitHighSlot(ship, i, ShipEquipSlotType.ShipEquipSlotType_Middle);
                        ack.RemovedShipEquips.Add(new ProStoreItemTransformInfo { FromIndex = fittedIndex, ToIndex = unfitted.Index, ToInstanceId = unfitted.InstanceId });
                    }
                }
                character.ChangeCurrency(CurrencyType.CurrencyType_BindMoney, -(long)cost);
                foreach (var l in lacking)
                {
                    var bought = character.ChangeStoreItem((int)StoreItemType.StoreItemType_NormalAmmo, l.Ammo.ID, false, l.Count).ToProto();
                    bought.ItemInfo.Count = l.Count;
                    ack.StoreItemAddList.Add(bought);
                }
                for (var i = 0; i < PlayerCharacter.HighSlotCount; i++)
                {
                    if (weapons[i] == 0)
                    {
                        continue;
                    }
                    var src = character.StoreItems.Find(s => s.Count > 0 && s.Flag == 0 && s.ItemType == (int)StoreItemType.StoreItemType_Weapon && s.ConfigId == weapons[i]);
                    var fitted = character.FitHighSlot(ship, i, src);
                    ack.Item2SlotGroupList.Add(new ProStoreItemTransformInfo { FromIndex = src.Index, ToIndex = fitted.Index, ToInstanceId = fitted.InstanceId });
                    var weapon = FindRow<ConfigDataWeaponInfo>("ConfigDataWeaponInfo.asset", weapons[i], r => r.ID);
                    var ammoId = template.HighSlot[i].AmmoItemId;
                    var ammo = weapon == null ? null : character.StoreItems.Find(s => s.Count > 0 && s.Flag == 0 && s.ItemType == (int)StoreItemType.StoreItemType_NormalAmmo
                        && (ammoId != 0 ? s.ConfigId == ammoId : s.ConfigId == weapon.DefaultAmmoId || weapon.AvailableAmmoType.Contains(s.ConfigId)));
                    if (ammo != null)
                    {
                        ProAmmoStoreItemInfo removed;
                        character.ReloadSlotAmmo(ship, i, ammo, weapon.AmmoClipSize, out removed);
                    }
                    else if (weapon != null)
                    {
                        var empty = LBStaticWeaponEquipSlotGroup.GetDefaultAmmoInfo(weapon);
                        character.PutSlotAmmo(ship, i, new ProAmmoStoreItemInfo { ConfigId = empty.m_ammoConfigId, ItemType = (int)empty.m_ammoType });
                    }
                }
                for (var i = 0; i < PlayerCharacter.MiddleSlotCount; i++)
                {
                    if (modules[i] == 0)
                    {
                        continue;
                    }
                    var src = character.StoreItems.Find(s => s.Count > 0 && s.Flag == 0 && s.ItemType == (int)StoreItemType.StoreItemType_Equip && s.ConfigId == modules[i]);
                    var fitted = character.FitHighSlot(ship, i, src, ShipEquipSlotType.ShipEquipSlotType_Middle);
                    ack.Item2SlotGroupList.Add(new ProStoreItemTransformInfo { FromIndex = src.Index, ToIndex = fitted.Index, ToInstanceId = fitted.InstanceId });
                }
            }
            ack.CurrencyUpdateInfo = new ProCurrencyUpdateInfo { CurrencyType = (int)CurrencyType.CurrencyType_BindMoney, CurrencyNum = character != null ? character.BindMoney : 0, ChangeValue = ack.Result == 0 ? -(long)cost : 0 };
            m_log(string.Format("{0}: ShipCustomTemplateApplyReq {1} template {2} ship {3} -> {4}{5}", m_name, req.IsPredefineTemplate ? "predefined" : "own", req.TemplateIndex,
                req.ShipInstanceId, ack.Result, ack.Result == 0 ? ", high slots [" + string.Join(",", weapons) + "], middle slots [" + string.Join(",", modules) + "], " + ack.RemovedShipEquips.Count + " taken off, " + cost + " bind money" : string.Empty));
            Send(ack);
        }

        /// <summary>
        /// The item fitted in the ship's high (or middle) slot (its config id); 0 for an empty slot.
        /// </summary>
        private static int FittedConfigId(PlayerCharacter character, PlayerCharacter.HangarShip ship, int slotIndex, ShipEquipSlotType slotType = ShipEquipSlotType.ShipEquipSlotType_High)
        {
            var index = character.FittedStoreIndex(ship, slotIndex, slotType);
            return index >= 0 ? character.StoreItems[index].ConfigId : 0;
        }

        /// <summary>
        /// Whether the ship is fitted so already, judged as the client's IsShipSameWithCustomTemplate
        /// judges it: each high slot's weapon and its ammo, each middle and low slot's item (a slot
        /// the template's list lacks is empty, as the client pads a predefined row).
        /// </summary>
        private bool IsShipSameWithTemplate(PlayerCharacter character, PlayerCharacter.HangarShip ship, ProShipCustomTemplateInfo template)
        {
            return Enumerable.Range(0, PlayerCharacter.HighSlotCount).All(i =>
                {
                    var slot = template.HighSlot.ElementAtOrDefault(i) ?? new ProShipTemplateHighSlotInfo();
                    var index = character.FittedStoreIndex(ship, i);
                    var ammo = character.SlotAmmo(ship, i);
                    if (index >= 0 && (ammo == null || ammo.ConfigId == 0))
                    {
                        // A weapon with no rounds holds its default ammo, none of it, as the client's ApplyDefaultAmmo leaves it.
                        var empty = LBStaticWeaponEquipSlotGroup.GetDefaultAmmoInfo(FindRow<ConfigDataWeaponInfo>("ConfigDataWeaponInfo.asset", character.StoreItems[index].ConfigId, r => r.ID));
                        ammo = empty != null && empty.m_ammoConfigId != 0 ? new ProAmmoStoreItemInfo { ItemType = (int)empty.m_ammoType, ConfigId = empty.m_ammoConfigId } : null;
                    }
                    return index < 0 ? slot.ItemId == 0 : character.StoreItems[index].ConfigId == slot.ItemId && character.StoreItems[index].ItemType == slot.ItemType
                        && (ammo != null ? ammo.ItemType : (int)StoreItemType.StoreItemType_Max) == slot.AmmoItemType && (ammo != null ? ammo.ConfigId : 0) == slot.AmmoItemId;
                })
                && Enumerable.Range(0, PlayerCharacter.MiddleSlotCount).All(i => FittedConfigId(character, ship, i, ShipEquipSlotType.ShipEquipSlotType_Middle) == template.MiddleSlot.ElementAtOrDefault(i))
                && template.LowSlot.All(id => id == 0);
        }

        /// <summary>
        /// The weapons (or, for the middle slots, the equipment) of a config the store holds and the
        /// ship wears, that a template can fit.
        /// </summary>
        private static long ItemsHeld(PlayerCharacter character, PlayerCharacter.HangarShip ship, int configId, ShipEquipSlotType slotType = ShipEquipSlotType.ShipEquipSlotType_High)
        {
            var middle = slotType == ShipEquipSlotType.ShipEquipSlotType_Middle;
            return character.StoreItems.Where(s => s.Count > 0 && s.Flag == 0 && s.ItemType == (int)(middle ? StoreItemType.StoreItemType_Equip : StoreItemType.StoreItemType_Weapon) && s.ConfigId == configId).Sum(s => s.Count)
                + Enumerable.Range(0, middle ? PlayerCharacter.MiddleSlotCount : PlayerCharacter.HighSlotCount).Count(i => FittedConfigId(character, ship, i, slotType) == configId);
        }

        /// <summary>
        /// A predefined template row (ConfigDataShipPreCustomTemplateInfo) as a template.
        /// </summary>
        private ProShipCustomTemplateInfo FindPreCustomTemplate(int id)
        {
            var row = FindRow<ConfigDataShipPreCustomTemplateInfo>("ConfigDataShipPreCustomTemplateInfo.asset", id, r => r.ID);
            if (row == null)
            {
                return null;
            }
            var info = new ProShipCustomTemplateInfo { Index = row.ID, ShipConfId = row.ShipConfId, MiddleSlot = row.MiddleSlotInfo, LowSlot = row.LowSlot };
            info.HighSlot.AddRange(row.HighSlotInfo.Select(h => new ProShipTemplateHighSlotInfo { ItemType = (int)h.ItemType, ItemId = h.ItemId, AmmoItemType = (int)h.AmmoItemType, AmmoItemId = h.AmmoItemId }));
            return info;
        }

        private T FindRow<T>(string table, int id, System.Func<T, int> rowId) where T : class
        {
            return ConfigDataFiles.ReadRows<T>(m_settings.FindDataRoot(), table, m_log).Find(r => rowId(r) == id);
        }

        /// <summary>
        /// Discards count items from the cargo of the ship in space: its cargo stack of the item
        /// loses them (the slot is freed when none are left). Refused as the cargo moves are: no
        /// ship in space, no such stack, a count of 0 or more than the stack holds.
        /// </summary>
        private void OnInSpaceShipSingleItemRemoveReq(InSpaceShipSingleItemRemoveReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ship = character != null && character.IsInSpace ? character.FindShip(character.CurrShipInstanceId) : null;
            var src = ship == null ? null : character.StoreItems.Find(i => character.ShipStore(ship).Contains(i.Index) && i.Count > 0
                && i.ItemType == req.StoreItemType && i.ConfigId == req.StoreItemId && i.IsBind == req.StoreItemIsBind);
            var ack = new InSpaceShipSingleItemRemoveAck
            {
                StoreItemType = req.StoreItemType,
                StoreItemId = req.StoreItemId,
                StoreItemCount = req.StoreItemCount,
                StoreItemIsBind = req.StoreItemIsBind,
                StoreItemIsFreezing = req.StoreItemIsFreezing,
                Result = CheckShipStoreMove(ship, src, req.StoreItemCount),
            };
            if (ack.Result == 0)
            {
                RemoveShipCargo(character, ship, src, req.StoreItemCount, req.StoreItemIsFreezing);
            }
            m_log(string.Format("{0}: InSpaceShipSingleItemRemoveReq item {1}/{2} x{3} -> {4}, {5} left in the cargo",
                m_name, req.StoreItemType, req.StoreItemId, req.StoreItemCount, ack.Result, src == null ? 0 : src.Count));
            Send(ack);
        }

        /// <summary>
        /// Takes count items off the ship's cargo slot (a discard in space, a sale from the hold).
        /// The client takes them from its ship alone: the current ship's hold in the hangars and
        /// the item store slot behind it get the stack as it is now, unless a pick made it (the
        /// client has it from the dock on).
        /// </summary>
        private void RemoveShipCargo(PlayerCharacter character, PlayerCharacter.HangarShip ship, PlayerCharacter.StoreItem src, int count, bool isFreezing)
        {
            src.Count -= count;
            src.Version++;
            if (src.Count <= 0)
            {
                src.Flag = 0;
                character.ShipStore(ship).Remove(src.Index);
            }
            ship.Version++;
            character.ItemStoreVersion++;
            var stack = new ProShipStoreItemInfo { StoreIndex = src.Index, IsFreezing = isFreezing, ItemInfo = src.ToProto().ItemInfo };
            var sync = new ShipStoreItemInfoSyncNtf();
            sync.ShipItemUpdateList.Add(src.IsBind ? new ProShipStoreItemUpdateInfo { BindItemChangeValue = -count, ShipBindItem = stack }
                : new ProShipStoreItemUpdateInfo { ChangeValue = -count, ShipItem = stack });
            if (!m_pickedCargo.Contains(src.Index))
            {
                Send(sync);
                SendItemUpdates(new List<ProStoreItemUpdateInfo> { new ProStoreItemUpdateInfo { Item = src.ToProto(), ChangeValue = -count } });
            }
            else if (src.Count <= 0)
            {
                character.DropPickedSlot(ship, src, m_pickedCargo);
            }
        }
    }
}
