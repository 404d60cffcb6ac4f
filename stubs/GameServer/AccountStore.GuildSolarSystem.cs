// Stand-in for the game server: the solar systems guilds hold (sovereignty) and the guild buildings
// deployed in them, kept for the server's run.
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
            // The anti-teleport effects by station building instance id, and their list's version.
            public readonly Dictionary<ulong, ProGuildAntiTeleportInfo> AntiTeleportEffects = new Dictionary<ulong, ProGuildAntiTeleportInfo>();
            public int AntiTeleportVersion = 1;
        }

        public class GuildSolarSystem
        {
            public int SolarSystemId;
            public uint GuildId;
            public int FlourishValue;
            public ushort DynamicVersion = 1;
            public ushort BuildingVersion = 1;
            public readonly List<ProGuildBuildingInfo> Buildings = new List<ProGuildBuildingInfo>();
        }

        // By solar system id: one holder a system.
        private readonly Dictionary<int, GuildSolarSystem> m_guildSolarSystems = new Dictionary<int, GuildSolarSystem>();
        private ulong m_lastGuildBuildingId;
        // The star map's occupancy version: it rises with each change of a holder.
        private ushort m_guildOccupyVersion = 1;
        private Dictionary<int, ConfigDataGuildBuildingInfo> m_guildBuildingRows;
        private Dictionary<int, ConfigDataGuildBuildingLevelDetailInfo> m_guildBuildingLevelRows;

        /// <summary>
        /// The member's guild takes sovereignty of a solar system no guild holds (the GM panel's
        /// GMGUILDOCCUPY: the stand-in runs no sovereignty battle, whose win hands a system over);
        /// 0 or the client's error code.
        /// </summary>
        public int OccupySolarSystem(Account account, int solarSystemId)
        {
            lock (m_lock)
            {
                Guild guild;
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                if (m_guildSolarSystems.ContainsKey(solarSystemId))
                {
                    return ErrorCode.ErrCodeGuildSovereignWarSolarSystemBattleStatusError;
                }
                m_guildSolarSystems[solarSystemId] = new GuildSolarSystem { SolarSystemId = solarSystemId, GuildId = guild.Id };
                m_guildOccupyVersion++;
                return 0;
            }
        }

        /// <summary>
        /// The star map's occupancy of a starfield (its solar systems are those inStarfield takes):
        /// the guilds holding its systems, their alliances, and the systems each holds; with the
        /// version of the holders, which rises with each change.
        /// </summary>
        public ProStarMapGuildOccupyStaticInfo StarMapGuildOccupy(int starFieldId, Func<int, bool> inStarfield, out ushort version)
        {
            lock (m_lock)
            {
                version = m_guildOccupyVersion;
                var info = new ProStarMapGuildOccupyStaticInfo { StarFieldId = starFieldId, Version = version };
                foreach (var held in m_guildSolarSystems.Values.Where(s => inStarfield(s.SolarSystemId)).GroupBy(s => s.GuildId))
                {
                    Guild guild;
                    if (!m_guilds.TryGetValue(held.Key, out guild))
                    {
                        continue;
                    }
                    var systems = held.Select(s => s.SolarSystemId).ToList();
                    var alliance = GuildAlliance(guild.Id);
                    info.GuildOccupyInfoList.Add(new ProGuildOccupySolarSystemInfo { GuildId = guild.Id, OccupySolarSystemList = systems });
                    info.GuildInfoList.Add(new ProStarMapGuildSimpleInfo { GuildId = guild.Id, Name = guild.Name, CodeName = guild.Code, LogoInfo = BuildLogo(guild), AllianceId = alliance != null ? alliance.Id : 0 });
                    if (alliance == null)
                    {
                        continue;
                    }
                    var allianceOccupy = info.AllianceOccupyInfoList.Find(a => a.AllianceId == alliance.Id);
                    if (allianceOccupy == null)
                    {
                        info.AllianceOccupyInfoList.Add(allianceOccupy = new ProAllianceOccupySolarSystemInfo { AllianceId = alliance.Id });
                        info.AllianceInfoList.Add(new ProStarMapAllianceSimpleInfo { AllianceId = alliance.Id, Name = alliance.Name, LogoInfo = alliance.Logo });
                    }
                    allianceOccupy.OccupySolarSystemList.AddRange(systems);
                }
                return info;
            }
        }

        /// <summary>
        /// The solar system's holder, null when no guild holds it; its buildings' deploys and
        /// recycles that ended by now have taken effect.
        /// </summary>
        public GuildSolarSystem FindGuildSolarSystem(int solarSystemId, DateTime now)
        {
            lock (m_lock)
            {
                GuildSolarSystem system;
                if (!m_guildSolarSystems.TryGetValue(solarSystemId, out system))
                {
                    return null;
                }
                UpdateBuildings(system, now);
                return system;
            }
        }

        public List<GuildSolarSystem> GuildSolarSystems(uint guildId, DateTime now)
        {
            lock (m_lock)
            {
                var list = m_guildSolarSystems.Values.Where(s => s.GuildId == guildId).ToList();
                list.ForEach(s => UpdateBuildings(s, now));
                return list;
            }
        }

        /// <summary>
        /// The anti-teleport effects of the guild's anti-teleport stations (one a station standing
        /// in a solar system it holds, its effect times as activated, none before) and the list's
        /// version; 0 or the client's code.
        /// </summary>
        public int ListAntiTeleportEffects(Account account, DateTime now, List<ProGuildAntiTeleportInfo> list, out int version)
        {
            lock (m_lock)
            {
                version = 0;
                Guild guild;
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                foreach (var building in GuildSolarSystems(guild.Id, now).SelectMany(s => s.Buildings).Where(b => b.Type == (int)GuildBuildingType.GuildBuildingType_GuildAntiTeleportStation && b.Level >= 1))
                {
                    ProGuildAntiTeleportInfo effect;
                    list.Add(guild.AntiTeleportEffects.TryGetValue(building.InstanceId, out effect) ? effect : new ProGuildAntiTeleportInfo { InstanceId = building.InstanceId, SolarSystemId = building.SolarSystemId });
                }
                version = guild.AntiTeleportVersion;
                return 0;
            }
        }

        /// <summary>
        /// An anti-teleport station's effect starts by the activate permission (-1807): the station
        /// (-3205) standing normal (-3203), its effect not running (-3202) nor cooling down (-3204);
        /// it lasts its level's SolarSystemAntiTeleportEffectTimeLength seconds and cools down its
        /// SolarSystemAntiTeleportEffectCDTime more. 0 or the client's code.
        /// </summary>
        public int ActivateAntiTeleportEffect(Account account, ulong buildingInstanceId, DateTime now, out ProGuildAntiTeleportInfo effect)
        {
            lock (m_lock)
            {
                effect = null;
                Guild guild;
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                if (!HasGuildPermission(guild, account.GameUserId, GuildPermission.GuildPermission_AntiTeleportActivate))
                {
                    return ErrorCode.ErrCodeGuildPermissionDenied;
                }
                var building = GuildSolarSystems(guild.Id, now).SelectMany(s => s.Buildings).FirstOrDefault(b => b.InstanceId == buildingInstanceId && b.Type == (int)GuildBuildingType.GuildBuildingType_GuildAntiTeleportStation);
                if (building == null)
                {
                    return ErrorCode.ErrCodeGuildAntiTeleportBuildingNotFound;
                }
                if (building.Status != (int)GuildBuildingStatus.Normal || building.Level < 1)
                {
                    return ErrorCode.ErrCodeGuildAntiTeleportBuildingStateIsNotAvailable;
                }
                if (guild.AntiTeleportEffects.TryGetValue(buildingInstanceId, out effect))
                {
                    if (now.Ticks < effect.EffectEndTime)
                    {
                        return ErrorCode.ErrCodeGuildAntiTeleportEffectIsAlreadyActive;
                    }
                    if (now.Ticks < effect.EffectCDEndTime)
                    {
                        return ErrorCode.ErrCodeGuildAntiTeleportEffectIsCDing;
                    }
                }
                var levelRow = GuildBuildingLevel(GuildBuildingType.GuildBuildingType_GuildAntiTeleportStation, building.Level);
                Func<GuildPropertiesId, double> property = id => levelRow != null ? levelRow.GuildLogicEffectList.Where(e => e.P1 == (int)id).Sum(e => (double)e.P2) : 0;
                var end = now.AddSeconds(property(GuildPropertiesId.GuildPropertiesId_SolarSystemAntiTeleportEffectTimeLength));
                effect = new ProGuildAntiTeleportInfo
                {
                    InstanceId = buildingInstanceId,
                    SolarSystemId = building.SolarSystemId,
                    EffectStartTime = now.Ticks,
                    EffectEndTime = end.Ticks,
                    EffectCDEndTime = end.AddSeconds(property(GuildPropertiesId.GuildPropertiesId_SolarSystemAntiTeleportEffectCDTime)).Ticks,
                };
                guild.AntiTeleportEffects[buildingInstanceId] = effect;
                guild.AntiTeleportVersion++;
                return 0;
            }
        }

        // A deploy or upgrade that has ended leaves the building normal at its next level (it keeps
        // its level, 0 for a new one, while it deploys); a recycle that has ended removes it.
        private static void UpdateBuildings(GuildSolarSystem system, DateTime now)
        {
            var changed = system.Buildings.RemoveAll(b => b.Status == (int)GuildBuildingStatus.Recycling && b.CurrStatusEndTime <= now.Ticks) > 0;
            foreach (var building in system.Buildings.Where(b => b.Status == (int)GuildBuildingStatus.Deploying && b.CurrStatusEndTime <= now.Ticks))
            {
                building.Level++;
                building.Status = (int)GuildBuildingStatus.Normal;
                building.CurrStatusStartTime = building.CurrStatusEndTime;
                building.CurrStatusEndTime = 0;
                changed = true;
            }
            if (changed)
            {
                system.BuildingVersion++;
            }
        }

        // The level row of a building type (level from 1), null past its top level.
        private ConfigDataGuildBuildingLevelDetailInfo GuildBuildingLevel(GuildBuildingType type, int level)
        {
            if (m_guildBuildingRows == null)
            {
                var root = m_settings.FindDataRoot();
                m_guildBuildingRows = ConfigDataFiles.ReadRows<ConfigDataGuildBuildingInfo>(root, "ConfigDataGuildBuildingInfo.asset", line => { }).ToDictionary(r => r.ID);
                m_guildBuildingLevelRows = ConfigDataFiles.ReadRows<ConfigDataGuildBuildingLevelDetailInfo>(root, "ConfigDataGuildBuildingLevelDetailInfo.asset", line => { }).ToDictionary(r => r.ID);
            }
            ConfigDataGuildBuildingInfo row;
            ConfigDataGuildBuildingLevelDetailInfo levelRow = null;
            return level >= 1 && m_guildBuildingRows.TryGetValue((int)type, out row) && level <= row.LevelDetailInfoList.Count
                && m_guildBuildingLevelRows.TryGetValue(row.LevelDetailInfoList[level - 1], out levelRow) ? levelRow : null;
        }

        /// <summary>
        /// A member with the building admin permission deploys a building of a type in a solar
        /// system its guild holds (level 1), or upgrades the one standing there (normal, out of
        /// battle): the next level's buildings required, its flourish level (1 for the stand-in's
        /// systems) and its deploy item, which leaves the guild store; the building then deploys
        /// for the level's deploy time. 0 or the client's error code.
        /// </summary>
        public int DeployGuildBuilding(Account account, int solarSystemId, GuildBuildingType type, DateTime now, out ProGuildBuildingInfo building)
        {
            lock (m_lock)
            {
                building = null;
                Guild guild;
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                if (!HasGuildPermission(guild, account.GameUserId, GuildPermission.GuildPermission_GuildBuildingAdmin))
                {
                    return ErrorCode.ErrCodeGuildPermissionDenied;
                }
                var system = FindGuildSolarSystem(solarSystemId, now);
                if (system == null || system.GuildId != guild.Id)
                {
                    return ErrorCode.ErrCodeGuildBuildingOperationSolarSystemNotFindError;
                }
                var standing = system.Buildings.Find(b => b.Type == (int)type);
                if (standing != null && standing.Status != (int)GuildBuildingStatus.Normal)
                {
                    return ErrorCode.ErrCodeGuildBuildingUpgradeNotInNormalStatus;
                }
                var level = standing != null ? standing.Level + 1 : 1;
                var levelRow = GuildBuildingLevel(type, level);
                if (levelRow == null)
                {
                    return ErrorCode.ErrCodeGuildBuildingUpgradeLevelMax;
                }
                if (levelRow.SolarSystemFlourishLevel > 1)
                {
                    return ErrorCode.ErrCodeGuildBuildingUpgradeFlourishValueError;
                }
                foreach (var required in levelRow.BuildingRequire)
                {
                    var other = system.Buildings.Find(b => b.Type == required.Id);
                    if (other == null || other.Level < required.Level)
                    {
                        return ErrorCode.ErrCodeGuildBuildingUpgradeBuildingRequiredError;
                    }
                }
                if (levelRow.DeployItemId != 0)
                {
                    if (GuildStoreCount(guild, new ProSimpleItemInfoWithCount { ItemType = (int)StoreItemType.StoreItemType_Normal, ConfigId = levelRow.DeployItemId }) < 1)
                    {
                        return ErrorCode.ErrCodeGuildBuildingUpgradeDeployItemRequiredError;
                    }
                    ChangeGuildStoreItem(guild, StoreItemType.StoreItemType_Normal, levelRow.DeployItemId, -1);
                }
                building = standing ?? new ProGuildBuildingInfo { Type = (int)type, SolarSystemId = solarSystemId, InstanceId = ++m_lastGuildBuildingId };
                building.Status = (int)GuildBuildingStatus.Deploying;
                building.CurrStatusStartTime = now.Ticks;
                building.CurrStatusEndTime = now.AddSeconds(levelRow.DeployTime).Ticks;
                if (standing == null)
                {
                    system.Buildings.Add(building);
                }
                system.BuildingVersion++;
                return 0;
            }
        }

        /// <summary>
        /// A member with the building admin permission recycles a normal building of its guild's
        /// solar system: it comes down for its level's recycle time and its recycle items enter
        /// the guild store, one each. 0 or the client's error code.
        /// </summary>
        public int RecycleGuildBuilding(Account account, int solarSystemId, GuildBuildingType type, DateTime now, out ProGuildBuildingInfo building)
        {
            lock (m_lock)
            {
                building = null;
                Guild guild;
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                if (!HasGuildPermission(guild, account.GameUserId, GuildPermission.GuildPermission_GuildBuildingAdmin))
                {
                    return ErrorCode.ErrCodeGuildPermissionDenied;
                }
                var system = FindGuildSolarSystem(solarSystemId, now);
                if (system == null || system.GuildId != guild.Id)
                {
                    return ErrorCode.ErrCodeGuildBuildingOperationSolarSystemNotFindError;
                }
                building = system.Buildings.Find(b => b.Type == (int)type);
                if (building == null || building.Status != (int)GuildBuildingStatus.Normal)
                {
                    building = null;
                    return ErrorCode.ErrCodeGuildBuildingRecycleStatusError;
                }
                var levelRow = GuildBuildingLevel(type, building.Level);
                building.Status = (int)GuildBuildingStatus.Recycling;
                building.CurrStatusStartTime = now.Ticks;
                building.CurrStatusEndTime = now.AddSeconds(levelRow != null ? levelRow.RecycleTime : 0).Ticks;
                foreach (var item in levelRow != null ? levelRow.RecycleItem : new List<GuildBuildingLevelDetailInfoRecycleItem>())
                {
                    ChangeGuildStoreItem(guild, StoreItemType.StoreItemType_Normal, item.itemId, 1);
                }
                system.BuildingVersion++;
                return 0;
            }
        }

        /// <summary>
        /// A building battle: a guild's declaration of intrusion on a building of a solar system
        /// another guild holds.
        /// </summary>
        public class BuildingBattle
        {
            public ulong InstanceId;
            public int SolarSystemId;
            public ulong BuildingInstanceId;
            public uint AttackerGuildId;
            public uint DefenderGuildId;
            public DateTime StartTime;
        }

        // By building instance id: one battle a building.
        private readonly Dictionary<ulong, BuildingBattle> m_buildingBattles = new Dictionary<ulong, BuildingBattle>();

        /// <summary>
        /// Whether the member's guild may start a building battle on the building, and its cost, by
        /// the client's building battle codes: a member with the declare war permission, a known
        /// solar system held by another guild that is neither in its alliance nor its friend, a
        /// standing normal building not in a battle, and a wallet that pays the cost. No
        /// first-commit table or ConfigableConst gives the cost (the client reads it from
        /// GuildBattleDeclareCostAck alone): the stand-in's cost is 0.
        /// </summary>
        public int CheckBuildingBattleDeclare(Account account, int solarSystemId, ulong buildingInstanceId, bool knownSystem, DateTime now, out Guild guild, out GuildSolarSystem held, out long cost)
        {
            lock (m_lock)
            {
                cost = 0;
                held = null;
                guild = FindGuild(account.Character.GuildId);
                if (guild == null)
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                if (!HasGuildPermission(guild, account.GameUserId, GuildPermission.GuildPermission_DeclareWar))
                {
                    return ErrorCode.ErrCodeGuildPermissionDenied;
                }
                if (!knownSystem)
                {
                    return ErrorCode.ErrCodeGuildBuildingBattleSolarSystemIdError;
                }
                held = FindGuildSolarSystem(solarSystemId, now);
                if (held == null)
                {
                    return ErrorCode.ErrCodeGuildBuildingBattleSolarSystemHasNoOccupiedGuild;
                }
                if (held.GuildId == guild.Id)
                {
                    return ErrorCode.ErrCodeGuildBuildingBattleDestGuildIsSelf;
                }
                var alliance = GuildAlliance(guild.Id);
                DeplomacyOptType relation;
                if ((alliance != null && alliance.Members.Contains(held.GuildId))
                    || (Relations(guild.Id).Entries.TryGetValue("g" + held.GuildId, out relation) && relation == DeplomacyOptType.FriendAdd))
                {
                    return ErrorCode.ErrCodeGuildBuildingBattleDestGuildIsFriendly;
                }
                var building = held.Buildings.Find(b => b.InstanceId == buildingInstanceId);
                if (building == null)
                {
                    return ErrorCode.ErrCodeGuildBuildingBattleDestGuildError;
                }
                if (building.Status == (int)GuildBuildingStatus.Deploying)
                {
                    return ErrorCode.ErrCodeGuildBuildingBattleBuildingIsDeploying;
                }
                if (building.Status != (int)GuildBuildingStatus.Normal || m_buildingBattles.ContainsKey(buildingInstanceId))
                {
                    return ErrorCode.ErrCodeGuildBuildingBattleBuildingStatusError;
                }
                return guild.TradeMoney < (ulong)cost ? ErrorCode.ErrCodeGuildBuildingBattleTradeMoneyNotEnough : 0;
            }
        }

        /// <summary>
        /// The member's guild starts a building battle on the building (the checks above); its
        /// wallet pays the cost. 0 or the client's error code.
        /// </summary>
        public int StartBuildingBattle(Account account, int solarSystemId, ulong buildingInstanceId, bool knownSystem, DateTime now, out BuildingBattle battle)
        {
            lock (m_lock)
            {
                battle = null;
                Guild guild;
                GuildSolarSystem held;
                long cost;
                var result = CheckBuildingBattleDeclare(account, solarSystemId, buildingInstanceId, knownSystem, now, out guild, out held, out cost);
                if (result != 0)
                {
                    return result;
                }
                guild.TradeMoney -= (ulong)cost;
                battle = m_buildingBattles[buildingInstanceId] = new BuildingBattle
                {
                    InstanceId = ++m_lastGuildBattleId, SolarSystemId = solarSystemId, BuildingInstanceId = buildingInstanceId, AttackerGuildId = guild.Id, DefenderGuildId = held.GuildId, StartTime = now,
                };
                held.DynamicVersion++;
                return 0;
            }
        }

        // The solar system's building battles as the client shows them (after its sovereignty
        // battle): each prepares for ConfigableConst 223 seconds, then its first half goes on (the
        // stand-in runs no fight); the building's shield and armor stand full. A battle whose
        // building is gone (its system lost) ends with it.
        private void AddBuildingBattles(int solarSystemId, DateTime now, List<ProGuildBattleClientSyncInfo> list)
        {
            foreach (var battle in m_buildingBattles.Values.Where(b => b.SolarSystemId == solarSystemId).OrderBy(b => b.InstanceId).ToList())
            {
                GuildSolarSystem held;
                var building = m_guildSolarSystems.TryGetValue(solarSystemId, out held) && held.GuildId == battle.DefenderGuildId ? held.Buildings.Find(b => b.InstanceId == battle.BuildingInstanceId) : null;
                if (building == null)
                {
                    m_buildingBattles.Remove(battle.BuildingInstanceId);
                    continue;
                }
                var fight = battle.StartTime.AddSeconds(m_constants.Get(ConfigableConstId.ConfigableConstId_GuildBuildingBattlePrepareTime));
                var info = new ProGuildBattleClientSyncInfo
                {
                    BattleType = (int)GuildBattleType.BuildingBattle, InstanceId = battle.InstanceId, StatTime = battle.StartTime.Ticks,
                    AttackerGuild = BuildGuildSimplest(FindGuild(battle.AttackerGuildId)), DefenderGuild = BuildGuildSimplest(FindGuild(battle.DefenderGuildId)),
                    Status = (int)(now < fight ? GuildBattleStatus.Prepare : GuildBattleStatus.FirstHalf),
                    CurrStatusStartTime = (now < fight ? battle.StartTime : fight).Ticks, CurrStatusEndTime = now < fight ? fight.Ticks : 0,
                };
                info.BuildingBattleInfos.Add(new ProGuildBuildingBattleClientSyncInfo
                {
                    InstanceId = battle.BuildingInstanceId, ShieldMax = building.ShieldMax, ShieldCurr = building.ShieldMax, ArmorMax = building.ArmorMax, ArmorCurr = building.ArmorMax,
                });
                list.Add(info);
            }
        }
    }
}
