// Stand-in for the game server: the flag ships in a guild's hangars (the flag ship hangar buildings
// of the solar systems it holds), the hangars' lock and the guild's flag ship log, kept for the
// server's run.
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class AccountStore
    {
        public partial class Guild
        {
            // The flag ships by hangar building instance id, one a slot.
            public readonly Dictionary<ulong, List<ProGuildFlagShipDetailInfo>> FlagShips = new Dictionary<ulong, List<ProGuildFlagShipDetailInfo>>();
            public readonly Dictionary<ulong, int> FlagShipListVersions = new Dictionary<ulong, int>();
            // The member who holds the hangars' lock (one lock for all of the guild's hangars).
            public string HangarLockMaster;
            // Newest first.
            public readonly List<ProGuildFlagShipOptLogInfo> FlagShipLogs = new List<ProGuildFlagShipOptLogInfo>();
        }

        private Dictionary<int, ConfigDataSpaceShipInfo> m_shipRows;
        private Dictionary<int, ConfigDataFlagShipRelativeData> m_flagShipRelativeRows;

        private ConfigDataSpaceShipInfo ShipRow(int id)
        {
            if (m_shipRows == null)
            {
                var root = m_settings.FindDataRoot();
                m_shipRows = ConfigDataFiles.ReadRows<ConfigDataSpaceShipInfo>(root, "ConfigDataSpaceShipInfo.asset", line => { }).ToDictionary(r => r.ID);
                m_flagShipRelativeRows = ConfigDataFiles.ReadRows<ConfigDataFlagShipRelativeData>(root, "ConfigDataFlagShipRelativeData.asset", line => { }).ToDictionary(r => r.ID);
            }
            ConfigDataSpaceShipInfo row;
            return m_shipRows.TryGetValue(id, out row) ? row : null;
        }

        /// <summary>
        /// The guild's hangars: each flag ship hangar building standing (level 1 or more) in a
        /// solar system it holds, with its ships; the hangar's instance id is its building's.
        /// </summary>
        public List<ProGuildFlagShipHangarDetailInfo> ListFlagShipHangars(Guild guild, DateTime now)
        {
            lock (m_lock)
            {
                var hangars = new List<ProGuildFlagShipHangarDetailInfo>();
                foreach (var building in GuildSolarSystems(guild.Id, now).SelectMany(s => s.Buildings)
                    .Where(b => b.Type == (int)GuildBuildingType.GuildBuildingType_GuildFlagShipHangar && b.Level >= 1))
                {
                    int version;
                    guild.FlagShipListVersions.TryGetValue(building.InstanceId, out version);
                    var hangar = new ProGuildFlagShipHangarDetailInfo
                    {
                        InstanceId = building.InstanceId,
                        SolarSystemId = building.SolarSystemId,
                        BuildingInstanceId = building.InstanceId,
                        BuildingLevel = building.Level,
                        DeployedTime = building.CurrStatusStartTime,
                        BasicInfoVersion = building.Level,
                        ShipListVersion = version + 1,
                    };
                    List<ProGuildFlagShipDetailInfo> ships;
                    if (guild.FlagShips.TryGetValue(building.InstanceId, out ships))
                    {
                        hangar.ShipList.AddRange(ships);
                    }
                    hangars.Add(hangar);
                }
                return hangars;
            }
        }

        // The member's guild and hangar for a hangar operation by the flag ship manage permission,
        // with the hangars' lock held by the member: 0 or the client's error code.
        private int FlagShipHangarOf(Account account, ulong hangarId, DateTime now, out Guild guild, out ProGuildFlagShipHangarDetailInfo hangar)
        {
            hangar = null;
            if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
            {
                return ErrorCode.ErrCodeGuildYouHaveNoGuild;
            }
            if (!HasGuildPermission(guild, account.GameUserId, GuildPermission.GuildPermission_FlagShipManage))
            {
                return ErrorCode.ErrCodeGuildFlagShipHangarNotPermission;
            }
            hangar = ListFlagShipHangars(guild, now).Find(h => h.InstanceId == hangarId);
            if (hangar == null)
            {
                return ErrorCode.ErrCodeGuildFlagShipHangarNotFound;
            }
            if (guild.HangarLockMaster != account.GameUserId)
            {
                return string.IsNullOrEmpty(guild.HangarLockMaster) ? ErrorCode.ErrCodeGuildFlagShipHangarNeedLock : ErrorCode.ErrCodeGuildFlagShipHangarIsLockedByAnotherPlayer;
            }
            return 0;
        }

        /// <summary>
        /// Locks the guild's hangars for the member (by the flag ship manage permission), or
        /// unlocks them when he holds the lock: 0 or the client's error code (-3024 when he holds
        /// it already, -3008 when another does).
        /// </summary>
        public int LockFlagShipHangars(Account account, bool isLocked)
        {
            lock (m_lock)
            {
                Guild guild;
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                if (!HasGuildPermission(guild, account.GameUserId, GuildPermission.GuildPermission_FlagShipManage))
                {
                    return ErrorCode.ErrCodeGuildFlagShipHangarNotPermission;
                }
                if (isLocked && guild.HangarLockMaster == account.GameUserId)
                {
                    return ErrorCode.ErrCodeGuildFlagShipHangarIsLockedBySelf;
                }
                if (!string.IsNullOrEmpty(guild.HangarLockMaster) && guild.HangarLockMaster != account.GameUserId)
                {
                    return ErrorCode.ErrCodeGuildFlagShipHangarIsLockedByAnotherPlayer;
                }
                guild.HangarLockMaster = isLocked ? account.GameUserId : null;
                return 0;
            }
        }

        /// <summary>
        /// A packed flag ship of the guild store goes into an empty unlocked slot of the hangar:
        /// one item leaves its stack for a store slot of its own marked as unpacked (the client's
        /// SuspendItem), whose instance id the ship takes; the ship starts as the client's SetShip
        /// makes it. 0 or the client's error code (the client's CheckForGuildFlagShipUnpack).
        /// </summary>
        public int UnpackFlagShip(Account account, ulong hangarId, int slotIndex, int storeIndex, DateTime now,
            out ProGuildStoreItemInfo packed, out ProGuildStoreItemInfo unpacked)
        {
            lock (m_lock)
            {
                packed = unpacked = null;
                Guild guild;
                ProGuildFlagShipHangarDetailInfo hangar;
                var result = FlagShipHangarOf(account, hangarId, now, out guild, out hangar);
                if (result != 0)
                {
                    return result;
                }
                if (slotIndex < 0)
                {
                    return ErrorCode.ErrCodeGuildFlagShipHangarParamError;
                }
                packed = storeIndex >= 0 && storeIndex < guild.StoreItems.Count ? guild.StoreItems[storeIndex] : null;
                if (packed == null || packed.Deleted || packed.ItemInfo.Count <= 0)
                {
                    return ErrorCode.ErrCodeGuildFlagShipHangarUnpackShipItemNotFound;
                }
                var shipRow = packed.ItemInfo.ItemType == (int)StoreItemType.StoreItemType_Ship ? ShipRow(packed.ItemInfo.ConfigId) : null;
                if (shipRow == null || shipRow.Type != ShipType.ShipType_Flagship)
                {
                    return ErrorCode.ErrCodeGuildFlagShipHangarUnpackItemNotCorrect;
                }
                if (packed.Flag != 0)
                {
                    return ErrorCode.ErrCodeGuildFlagShipHangarShipItemNotFoundOnStore;
                }
                if (hangar.ShipList.Any(s => s.ShipHangarIndex == slotIndex && !s.IsDestroyed))
                {
                    return ErrorCode.ErrCodeGuildFlagShipHangarSlotOccupyed;
                }
                // A hangar level's first logic effect gives its slots, as the client's guild
                // properties read it (SolarSystemFlagShipDockingAdd).
                var levelRow = GuildBuildingLevel(GuildBuildingType.GuildBuildingType_GuildFlagShipHangar, hangar.BuildingLevel);
                if (levelRow == null || levelRow.GuildLogicEffectList.Count == 0 || slotIndex >= (int)levelRow.GuildLogicEffectList[0].P2)
                {
                    return ErrorCode.ErrCodeGuildFlagShipHangarSlotLocked;
                }
                if (shipRow.Rank == RankType.RankType_T3 || (shipRow.Rank == RankType.RankType_T2 && slotIndex < 3))
                {
                    return ErrorCode.ErrCodeGuildFlagShipHangarSlotTechnologyRankNotMatching;
                }
                packed.ItemInfo.Count--;
                packed.Deleted = packed.ItemInfo.Count <= 0;
                packed.Version++;
                var source = packed;
                unpacked = guild.StoreItems.Find(i => i.Deleted && i != source);
                if (unpacked == null)
                {
                    unpacked = new ProGuildStoreItemInfo { Index = guild.StoreItems.Count };
                    guild.StoreItems.Add(unpacked);
                }
                unpacked.ItemInfo = new ProItemInfo { ItemType = packed.ItemInfo.ItemType, ConfigId = packed.ItemInfo.ConfigId, IsBind = packed.ItemInfo.IsBind, Count = 1, InstanceId = ++guild.LastStoreItemInstanceId };
                unpacked.Flag = (uint)ItemSuspendReason.UnpackedShip;
                unpacked.Deleted = false;
                unpacked.Version++;
                guild.StoreVersion++;
                var ship = new ProGuildFlagShipDetailInfo
                {
                    InstanceId = unpacked.ItemInfo.InstanceId,
                    ShipConfId = shipRow.ID,
                    ShipName = string.Empty,
                    ArmorCurr = (uint)shipRow.ArmorMax,
                    ShieldCurr = (uint)shipRow.ShieldMax,
                    ShipHangarIndex = slotIndex,
                    UnpackTime = now.Ticks,
                    StoreItemIndex = unpacked.Index,
                    SolarSystemId = hangar.SolarSystemId,
                    ShipState = (int)ShipState.InHangar,
                };
                ship.ModuleSlotList.AddRange(Enumerable.Repeat(-1, shipRow.LowSlotCount));
                List<ProGuildFlagShipDetailInfo> ships;
                if (!guild.FlagShips.TryGetValue(hangarId, out ships))
                {
                    guild.FlagShips[hangarId] = ships = new List<ProGuildFlagShipDetailInfo>();
                }
                ships.RemoveAll(s => s.ShipHangarIndex == slotIndex);
                ships.Add(ship);
                BumpFlagShipList(guild, hangarId);
                AddFlagShipLog(guild, GuildFlagShipOptLogType.GuildFlagShipOptLogType_UnpackShip, hangar.SolarSystemId, account.Character.Name, shipRow.ID, now);
                return 0;
            }
        }

        /// <summary>
        /// The flag ship of a hangar slot goes back into the guild store as a packed item, once its
        /// unpack preparation (its relative data's UnpackPrepareTime) is over and while it is in
        /// the hangar: its unpacked store slot is emptied and the item joins the store's stack of
        /// its ship (the client's ResumeItem). 0 or the client's error code (CheckForGuildFlagShipPack).
        /// </summary>
        public int PackFlagShip(Account account, ulong hangarId, int slotIndex, DateTime now, out ProGuildStoreItemInfo unpacked, out ProGuildStoreItemInfo packed)
        {
            lock (m_lock)
            {
                unpacked = packed = null;
                Guild guild;
                ProGuildFlagShipHangarDetailInfo hangar;
                var result = FlagShipHangarOf(account, hangarId, now, out guild, out hangar);
                if (result != 0)
                {
                    return result;
                }
                if (slotIndex < 0)
                {
                    return ErrorCode.ErrCodeGuildFlagShipHangarParamError;
                }
                var ship = hangar.ShipList.Find(s => s.ShipHangarIndex == slotIndex && !s.IsDeleted);
                if (ship == null)
                {
                    return ErrorCode.ErrCodeGuildFlagShipNotFound;
                }
                if (ship.IsDestroyed)
                {
                    return ErrorCode.ErrCodeGuildFlagShipIsDestroyed;
                }
                ConfigDataFlagShipRelativeData relative;
                m_flagShipRelativeRows.TryGetValue(ShipRow(ship.ShipConfId).RelativeFlagShipDataId, out relative);
                if (new DateTime(ship.UnpackTime).AddSeconds(relative != null ? relative.UnpackPrepareTime : 0) > now)
                {
                    return ErrorCode.ErrCodeGuildFlagShipUnpackNotFinished;
                }
                if (ship.ShipState != (int)ShipState.InHangar)
                {
                    return ErrorCode.ErrCodeGuildFlagShipHangarShipIsInSpace;
                }
                unpacked = guild.StoreItems[ship.StoreItemIndex];
                var item = unpacked.ItemInfo;
                unpacked.Deleted = true;
                unpacked.Flag = 0;
                unpacked.ItemInfo = new ProItemInfo { ItemType = item.ItemType, ConfigId = item.ConfigId, IsBind = item.IsBind };
                unpacked.Version++;
                packed = guild.StoreItems.Find(i => !i.Deleted && i.Flag == 0 && i.ItemInfo.ItemType == item.ItemType && i.ItemInfo.ConfigId == item.ConfigId);
                if (packed == null)
                {
                    packed = unpacked;
                    packed.Deleted = false;
                    packed.ItemInfo.InstanceId = item.InstanceId;
                }
                packed.ItemInfo.Count++;
                packed.Version++;
                guild.StoreVersion++;
                guild.FlagShips[hangarId].Remove(ship);
                BumpFlagShipList(guild, hangarId);
                AddFlagShipLog(guild, GuildFlagShipOptLogType.GuildFlagShipOptLogType_PackShip, hangar.SolarSystemId, account.Character.Name, ship.ShipConfId, now);
                return 0;
            }
        }

        /// <summary>
        /// The flag ship of a hangar slot for an operation on it, as the client's
        /// GuildCompFlagShipBase.HasAvailableFlagShip finds it: the member's guild and permission
        /// (-3014), the hangar (-3001), the hangars' lock when the operation takes it (-3007,
        /// -3008), the slot unlocked (-3003), a ship in it (-3047) not destroyed (-3048), unpacked
        /// (-3049) and in the hangar (-3023). 0 or the client's error code.
        /// </summary>
        private int HangarFlagShipOf(Account account, ulong hangarId, int slotIndex, GuildPermission permission, bool takesLock, DateTime now,
            out Guild guild, out ProGuildFlagShipHangarDetailInfo hangar, out ProGuildFlagShipDetailInfo ship)
        {
            hangar = null;
            ship = null;
            if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
            {
                return ErrorCode.ErrCodeGuildYouHaveNoGuild;
            }
            if (!HasGuildPermission(guild, account.GameUserId, permission))
            {
                return ErrorCode.ErrCodeGuildFlagShipHangarNotPermission;
            }
            if (slotIndex < 0)
            {
                return ErrorCode.ErrCodeGuildFlagShipHangarParamError;
            }
            hangar = ListFlagShipHangars(guild, now).Find(h => h.InstanceId == hangarId);
            if (hangar == null)
            {
                return ErrorCode.ErrCodeGuildFlagShipHangarNotFound;
            }
            if (takesLock && guild.HangarLockMaster != account.GameUserId)
            {
                return string.IsNullOrEmpty(guild.HangarLockMaster) ? ErrorCode.ErrCodeGuildFlagShipHangarNeedLock : ErrorCode.ErrCodeGuildFlagShipHangarIsLockedByAnotherPlayer;
            }
            var levelRow = GuildBuildingLevel(GuildBuildingType.GuildBuildingType_GuildFlagShipHangar, hangar.BuildingLevel);
            if (levelRow == null || levelRow.GuildLogicEffectList.Count == 0 || slotIndex >= (int)levelRow.GuildLogicEffectList[0].P2)
            {
                return ErrorCode.ErrCodeGuildFlagShipHangarSlotLocked;
            }
            ship = hangar.ShipList.Find(s => s.ShipHangarIndex == slotIndex && !s.IsDeleted);
            if (ship == null)
            {
                return ErrorCode.ErrCodeGuildFlagShipNotFound;
            }
            if (ship.IsDestroyed)
            {
                return ErrorCode.ErrCodeGuildFlagShipIsDestroyed;
            }
            ConfigDataFlagShipRelativeData relative;
            m_flagShipRelativeRows.TryGetValue(ShipRow(ship.ShipConfId).RelativeFlagShipDataId, out relative);
            if (new DateTime(ship.UnpackTime).AddSeconds(relative != null ? relative.UnpackPrepareTime : 0) > now)
            {
                return ErrorCode.ErrCodeGuildFlagShipUnpackNotFinished;
            }
            return ship.ShipState != (int)ShipState.InHangar ? ErrorCode.ErrCodeGuildFlagShipHangarShipIsInSpace : 0;
        }

        /// <summary>
        /// A flag ship of the hangar takes a name by the flag ship manage permission (the client's
        /// CheckForGuildFlagShipRename; no lock). 0 or the client's error code.
        /// </summary>
        public int RenameFlagShip(Account account, ulong hangarId, int slotIndex, string name, DateTime now)
        {
            lock (m_lock)
            {
                Guild guild;
                ProGuildFlagShipHangarDetailInfo hangar;
                ProGuildFlagShipDetailInfo ship;
                var result = HangarFlagShipOf(account, hangarId, slotIndex, GuildPermission.GuildPermission_FlagShipManage, false, now, out guild, out hangar, out ship);
                if (result != 0)
                {
                    return result;
                }
                if (string.IsNullOrEmpty(name) || name.Trim().Length == 0)
                {
                    return ErrorCode.ErrCodeGuildFlagShipHangarShipNameNotValid;
                }
                ship.ShipName = name;
                BumpFlagShipList(guild, hangarId);
                return 0;
            }
        }

        /// <summary>
        /// Fuel packages of the guild store go into the hangar's ships (a negative count takes them
        /// back out): the count in the store (-3009), each ship's fuel up to its relative data's
        /// EnergyPackageStoreSize, the store's stack of the package item less or more (a returned
        /// package's store slot is given in the entry, as the client's ChangeFlagShipFuel reads
        /// it). The client's CheckForGuildFlagShipSupplementFuel, the lock held. 0 or its code.
        /// </summary>
        public int SupplementFlagShipFuel(Account account, ulong hangarId, List<ProGuildFlagShipHangarShipSupplementFuelInfo> fuels, DateTime now)
        {
            lock (m_lock)
            {
                if (fuels.Count == 0)
                {
                    return ErrorCode.ErrCodeGuildFlagShipHangarParamError;
                }
                Guild guild = null;
                var ships = new List<ProGuildFlagShipDetailInfo>();
                var packageId = 0;
                var taken = 0;
                foreach (var fuel in fuels)
                {
                    ProGuildFlagShipHangarDetailInfo hangar;
                    ProGuildFlagShipDetailInfo ship;
                    var result = HangarFlagShipOf(account, hangarId, fuel.HangarShipIndex, GuildPermission.GuildPermission_FlagShipManage, true, now, out guild, out hangar, out ship);
                    if (result != 0)
                    {
                        return result;
                    }
                    packageId = m_flagShipRelativeRows[ShipRow(ship.ShipConfId).RelativeFlagShipDataId].EnergyPackageItemId;
                    taken += fuel.SupplementCount;
                    ships.Add(ship);
                }
                var stack = guild != null ? GuildStoreStack(guild, StoreItemType.StoreItemType_Normal, packageId) : null;
                if (taken > 0 && (stack != null ? stack.ItemInfo.Count : 0) < taken)
                {
                    return ErrorCode.ErrCodeGuildFlagShipHangarShipSupplementFuelNotEnough;
                }
                for (var i = 0; i < fuels.Count; i++)
                {
                    var fuel = fuels[i];
                    var size = m_flagShipRelativeRows[ShipRow(ships[i].ShipConfId).RelativeFlagShipDataId].EnergyPackageStoreSize;
                    ships[i].CurrFuel = fuel.SupplementCount < 0 ? Math.Max(0, ships[i].CurrFuel + fuel.SupplementCount) : Math.Min(ships[i].CurrFuel + fuel.SupplementCount, size);
                    var item = fuel.SupplementCount >= 0 ? stack : GuildStoreStack(guild, StoreItemType.StoreItemType_Normal, packageId) ?? NewGuildStoreSlot(guild, StoreItemType.StoreItemType_Normal, packageId);
                    item.ItemInfo.Count -= fuel.SupplementCount;
                    item.Deleted = item.ItemInfo.Count <= 0;
                    item.Version++;
                    fuel.FuelIndex = item.Index;
                    fuel.FuelInstanceId = item.ItemInfo.InstanceId;
                }
                guild.StoreVersion++;
                BumpFlagShipList(guild, hangarId);
                return 0;
            }
        }

        /// <summary>
        /// The member registers as the captain of a hangar's flag ship, by the flag ship drive
        /// permission: a ship with no captain (-3010), he captains no other (-3031). 0 or the
        /// client's error code (CheckForGuildFlagShipCaptainRegister).
        /// </summary>
        public int RegisterFlagShipCaptain(Account account, ulong hangarId, int slotIndex, DateTime now)
        {
            lock (m_lock)
            {
                Guild guild;
                ProGuildFlagShipHangarDetailInfo hangar;
                ProGuildFlagShipDetailInfo ship;
                var result = HangarFlagShipOf(account, hangarId, slotIndex, GuildPermission.GuildPermission_FlagShipDrive, false, now, out guild, out hangar, out ship);
                if (result != 0)
                {
                    return result;
                }
                if (ship.CaptainInfo != null)
                {
                    return ErrorCode.ErrCodeGuildFlagShipHangarShipAlreadyHasCaptain;
                }
                if (guild.FlagShips.Values.SelectMany(l => l).Any(s => s.CaptainInfo != null && s.CaptainInfo.PlayerGameUserId == account.GameUserId))
                {
                    return ErrorCode.ErrCodeGuildFlagShipBroadingFlagShipIsOnDriving;
                }
                var character = account.Character;
                ship.CaptainInfo = new ProPlayerSimplestInfo { PlayerGameUserId = account.GameUserId, Name = character.Name, Level = character.Level, Profession = character.Profession, AvatarId = character.AvatarId, GuildId = guild.Id };
                BumpFlagShipList(guild, hangarId);
                return 0;
            }
        }

        /// <summary>
        /// The captain of a hangar's flag ship is taken off: his own by the drive permission,
        /// another's by the manage permission (-3014), a ship with a captain (-3011). 0 or the
        /// client's error code (CheckForGuildFlagShipCaptainUnregister).
        /// </summary>
        public int UnregisterFlagShipCaptain(Account account, ulong hangarId, int slotIndex, DateTime now)
        {
            lock (m_lock)
            {
                Guild guild;
                ProGuildFlagShipHangarDetailInfo hangar;
                ProGuildFlagShipDetailInfo ship;
                var result = HangarFlagShipOf(account, hangarId, slotIndex, GuildPermission.GuildPermission_FlagShipDrive, false, now, out guild, out hangar, out ship);
                if (result == ErrorCode.ErrCodeGuildFlagShipHangarNotPermission)
                {
                    result = HangarFlagShipOf(account, hangarId, slotIndex, GuildPermission.GuildPermission_FlagShipManage, false, now, out guild, out hangar, out ship);
                }
                if (result != 0)
                {
                    return result;
                }
                if (ship.CaptainInfo == null)
                {
                    return ErrorCode.ErrCodeGuildFlagShipHangarShipHasNoCaptain;
                }
                var own = ship.CaptainInfo.PlayerGameUserId == account.GameUserId;
                if (!HasGuildPermission(guild, account.GameUserId, own ? GuildPermission.GuildPermission_FlagShipDrive : GuildPermission.GuildPermission_FlagShipManage))
                {
                    return ErrorCode.ErrCodeGuildFlagShipHangarNotPermission;
                }
                ship.CaptainInfo = null;
                BumpFlagShipList(guild, hangarId);
                return 0;
            }
        }

        /// <summary>
        /// A module of the guild store goes into a low slot of a hangar's flag ship: one item leaves
        /// its stack for a store slot of its own marked as equipped (the client's SetItem2SlotGroup),
        /// and a module already in the slot goes back to its stack first. The client's
        /// CheckForGuildFlagShipAddModuleEquip (-3019, -3016), the lock held. 0 or its code.
        /// </summary>
        public int AddFlagShipModule(Account account, GuildFlagShipHangarShipAddModuleEquip2SlotReq req, GuildFlagShipHangarShipAddModuleEquip2SlotAck ack, DateTime now)
        {
            lock (m_lock)
            {
                Guild guild;
                ProGuildFlagShipHangarDetailInfo hangar;
                ProGuildFlagShipDetailInfo ship;
                var result = HangarFlagShipOf(account, req.InstanceId, req.HangarShipIndex, GuildPermission.GuildPermission_FlagShipManage, true, now, out guild, out hangar, out ship);
                if (result != 0)
                {
                    return result;
                }
                if (req.EquipSlotIndex < 0 || req.EquipSlotIndex >= ship.ModuleSlotList.Count)
                {
                    return ErrorCode.ErrCodeGuildFlagShipHangarParamError;
                }
                var src = req.SrcEquipItemIndex >= 0 && req.SrcEquipItemIndex < guild.StoreItems.Count ? guild.StoreItems[req.SrcEquipItemIndex] : null;
                if (src == null || src.Deleted || src.Flag != 0 || src.ItemInfo.Count <= 0)
                {
                    return ErrorCode.ErrCodeGuildFlagShipHangarShipItemNotFoundOnStore;
                }
                ack.RemoveEquipStoreItemIndex = -1;
                if (ship.ModuleSlotList[req.EquipSlotIndex] >= 0)
                {
                    var back = ResumeGuildStoreItem(guild, guild.StoreItems[ship.ModuleSlotList[req.EquipSlotIndex]]);
                    ack.RemoveEquipStoreItemIndex = back.Index;
                    ack.RemoveEquipStoreItemInstanceId = back.ItemInfo.InstanceId;
                }
                var equipped = SuspendGuildStoreItem(guild, src, ItemSuspendReason.EquipOnShip);
                ship.ModuleSlotList[req.EquipSlotIndex] = equipped.Index;
                ack.SrcStoreItemIndex = src.Index;
                ack.DestStoreItemIndex = equipped.Index;
                ack.DestStoreItemInstanceId = equipped.ItemInfo.InstanceId;
                ack.AddEquipCount = 1;
                BumpFlagShipList(guild, req.InstanceId);
                return 0;
            }
        }

        /// <summary>
        /// The module of a low slot of a hangar's flag ship goes back to the guild store's stack
        /// (the client's RemoveItemFromSlotGroup); CheckForGuildFlagShipRemoveModuleEquip, the lock
        /// held. 0 or its code.
        /// </summary>
        public int RemoveFlagShipModule(Account account, GuildFlagShipHangarShipRemoveModuleEquip2SlotReq req, GuildFlagShipHangarShipRemoveModuleEquip2SlotAck ack, DateTime now)
        {
            lock (m_lock)
            {
                Guild guild;
                ProGuildFlagShipHangarDetailInfo hangar;
                ProGuildFlagShipDetailInfo ship;
                var result = HangarFlagShipOf(account, req.InstanceId, req.HangarShipIndex, GuildPermission.GuildPermission_FlagShipManage, true, now, out guild, out hangar, out ship);
                if (result != 0)
                {
                    return result;
                }
                if (req.EquipSlotIndex < 0 || req.EquipSlotIndex >= ship.ModuleSlotList.Count || ship.ModuleSlotList[req.EquipSlotIndex] < 0)
                {
                    return ErrorCode.ErrCodeGuildFlagShipHangarParamError;
                }
                var back = ResumeGuildStoreItem(guild, guild.StoreItems[ship.ModuleSlotList[req.EquipSlotIndex]]);
                ship.ModuleSlotList[req.EquipSlotIndex] = -1;
                ack.RemoveEquipStoreItemIndex = back.Index;
                ack.RemoveEquipStoreItemInstanceId = back.ItemInfo.InstanceId;
                BumpFlagShipList(guild, req.InstanceId);
                return 0;
            }
        }

        // The store's unsuspended stack of an item, or null.
        private static ProGuildStoreItemInfo GuildStoreStack(Guild guild, StoreItemType type, int configId)
        {
            return guild.StoreItems.Find(i => !i.Deleted && i.Flag == 0 && i.ItemInfo.ItemType == (int)type && i.ItemInfo.ConfigId == configId);
        }

        // An empty store slot (a deleted one, or a new one at the end) for an item of the guild.
        private static ProGuildStoreItemInfo NewGuildStoreSlot(Guild guild, StoreItemType type, int configId)
        {
            var slot = guild.StoreItems.Find(i => i.Deleted);
            if (slot == null)
            {
                slot = new ProGuildStoreItemInfo { Index = guild.StoreItems.Count };
                guild.StoreItems.Add(slot);
            }
            slot.ItemInfo = new ProItemInfo { ItemType = (int)type, ConfigId = configId, InstanceId = ++guild.LastStoreItemInstanceId };
            slot.Flag = 0;
            slot.Deleted = false;
            return slot;
        }

        // One item of a stack into a store slot of its own marked with the reason (SuspendItem).
        private static ProGuildStoreItemInfo SuspendGuildStoreItem(Guild guild, ProGuildStoreItemInfo source, ItemSuspendReason reason)
        {
            source.ItemInfo.Count--;
            source.Version++;
            var info = source.ItemInfo;
            // The source's own slot is not taken even when its stack is spent.
            var slot = NewGuildStoreSlot(guild, (StoreItemType)info.ItemType, info.ConfigId);
            source.Deleted = info.Count <= 0;
            slot.ItemInfo.IsBind = info.IsBind;
            slot.ItemInfo.Count = 1;
            slot.Flag = (uint)reason;
            slot.Version++;
            guild.StoreVersion++;
            return slot;
        }

        // A suspended item back into its stack (ResumeItem); the stack it joins.
        private static ProGuildStoreItemInfo ResumeGuildStoreItem(Guild guild, ProGuildStoreItemInfo suspended)
        {
            var info = suspended.ItemInfo;
            suspended.Deleted = true;
            suspended.Flag = 0;
            suspended.Version++;
            var stack = GuildStoreStack(guild, (StoreItemType)info.ItemType, info.ConfigId);
            if (stack == null)
            {
                stack = suspended;
                stack.Deleted = false;
                stack.ItemInfo = new ProItemInfo { ItemType = info.ItemType, ConfigId = info.ConfigId, IsBind = info.IsBind, InstanceId = info.InstanceId };
            }
            stack.ItemInfo.Count++;
            stack.Version++;
            guild.StoreVersion++;
            return stack;
        }

        /// <summary>
        /// The guild's flag ship log entries newer than the client's latest, newest first: 0 or
        /// the client's "you have no guild".
        /// </summary>
        public int ListFlagShipLogs(Account account, uint latestSeqId, List<ProGuildFlagShipOptLogInfo> logs)
        {
            lock (m_lock)
            {
                Guild guild;
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                logs.AddRange(guild.FlagShipLogs.Where(l => l.SeqId > latestSeqId));
                return 0;
            }
        }

        private static void BumpFlagShipList(Guild guild, ulong hangarId)
        {
            int version;
            guild.FlagShipListVersions.TryGetValue(hangarId, out version);
            guild.FlagShipListVersions[hangarId] = version + 1;
        }

        // A log entry of the member's operation on a ship: its texts are the member's name and the
        // ship's config id (the log type row's ServerStringValue and ShipName parameters).
        private static void AddFlagShipLog(Guild guild, GuildFlagShipOptLogType type, int solarSystemId, string memberName, int shipConfId, DateTime now)
        {
            var log = new ProGuildFlagShipOptLogInfo
            {
                LogType = (int)type,
                SolarSystemId = solarSystemId,
                CreateTime = now.Ticks,
                SeqId = guild.FlagShipLogs.Count > 0 ? guild.FlagShipLogs[0].SeqId + 1 : 1,
            };
            log.Content.Add(new ProFormatStringParamInfo { Index = 0, P1 = memberName });
            log.Content.Add(new ProFormatStringParamInfo { Index = 1, P1 = shipConfId.ToString() });
            guild.FlagShipLogs.Insert(0, log);
        }
    }
}
