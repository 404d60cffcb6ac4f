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
