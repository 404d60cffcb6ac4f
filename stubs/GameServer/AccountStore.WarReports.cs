// Stand-in for the game server: the end of the sovereignty battles (the stand-in fights none),
// their reports and the lost reports of the guilds that lost, kept for the server's run.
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
        public partial class SovereignBattle
        {
            public DateTime EndTime;
            public bool IsAttackerWin;
        }

        /// <summary>
        /// What a guild lost: its solar systems (sovereignty reports) and the buildings that stood
        /// in them (building reports, by building instance id).
        /// </summary>
        public class GuildLostReports
        {
            public readonly List<ProSovereignLostReport> Sovereign = new List<ProSovereignLostReport>();
            public readonly Dictionary<ulong, ProBuildingLostReport> Buildings = new Dictionary<ulong, ProBuildingLostReport>();
        }

        // The ended sovereignty battles, oldest first.
        private readonly List<SovereignBattle> m_endedSovereignBattles = new List<SovereignBattle>();
        private readonly Dictionary<uint, GuildLostReports> m_guildLostReports = new Dictionary<uint, GuildLostReports>();
        private ulong m_lastLostReportId;

        /// <summary>
        /// When a sovereignty battle ends: after its declaration (ConfigableConst 227) and its
        /// preparation (225).
        /// </summary>
        public DateTime SovereignBattleEndTime(SovereignBattle battle)
        {
            return battle.StartTime.AddSeconds(m_constants.Get(ConfigableConstId.ConfigableConstId_GuildSovereignBattleDeclarationDuringTime)
                + m_constants.Get(ConfigableConstId.ConfigableConstId_GuildSovereignBattlePrepareTime));
        }

        /// <summary>
        /// Ends the sovereignty battles whose preparation is over by now. The stand-in fights no
        /// battle: no defender fights in the solar system, so the attackers win, the system passes
        /// to the attacking guild, the buildings the defenders had there are lost (each its deploy
        /// items of its levels) and the defending guild keeps a lost report of the system and one
        /// of each building. Returns the battles it ended.
        /// </summary>
        public List<SovereignBattle> SettleSovereignBattles(DateTime now)
        {
            lock (m_lock)
            {
                var ended = m_sovereignBattles.Values.Where(b => SovereignBattleEndTime(b) <= now).OrderBy(b => b.InstanceId).ToList();
                foreach (var battle in ended)
                {
                    m_sovereignBattles.Remove(battle.SolarSystemId);
                    battle.EndTime = SovereignBattleEndTime(battle);
                    battle.IsAttackerWin = true;
                    m_endedSovereignBattles.Add(battle);
                    GuildSolarSystem system;
                    if (!m_guildSolarSystems.TryGetValue(battle.SolarSystemId, out system) || system.GuildId != battle.DefenderGuildId)
                    {
                        continue;
                    }
                    UpdateBuildings(system, battle.EndTime);
                    var reports = LostReports(battle.DefenderGuildId);
                    var sovereign = new ProSovereignLostReport { InstanceId = ++m_lastLostReportId, SolarSystemId = system.SolarSystemId, LostTime = battle.EndTime.Ticks };
                    foreach (var building in system.Buildings)
                    {
                        var lost = new ProBuildingLostReport
                        {
                            BuildingType = building.Type, InstanceId = building.InstanceId, SolarSystemId = system.SolarSystemId, LostTime = battle.EndTime.Ticks,
                        };
                        for (var level = 1; level <= building.Level; level++)
                        {
                            var levelRow = GuildBuildingLevel((GuildBuildingType)building.Type, level);
                            if (levelRow != null && levelRow.DeployItemId != 0)
                            {
                                AddLostItem(lost.LostCostList, levelRow.DeployItemId);
                                AddLostItem(sovereign.LostCostList, levelRow.DeployItemId);
                            }
                        }
                        reports.Buildings[building.InstanceId] = lost;
                    }
                    reports.Sovereign.Add(sovereign);
                    system.GuildId = battle.AttackerGuildId;
                    system.Buildings.Clear();
                    system.DynamicVersion++;
                    system.BuildingVersion++;
                    m_guildOccupyVersion++;
                }
                return ended;
            }
        }

        private static void AddLostItem(List<ProCostInfo> list, int itemId)
        {
            var cost = list.Find(c => c.P2 == itemId);
            if (cost == null)
            {
                list.Add(new ProCostInfo { Type = (int)CostType.CostType_Item, P1 = (int)StoreItemType.StoreItemType_Normal, P2 = itemId, P3 = 1 });
            }
            else
            {
                cost.P3++;
            }
        }

        private GuildLostReports LostReports(uint guildId)
        {
            GuildLostReports reports;
            if (!m_guildLostReports.TryGetValue(guildId, out reports))
            {
                reports = m_guildLostReports[guildId] = new GuildLostReports();
            }
            return reports;
        }

        /// <summary>
        /// The solar systems the guild lost, oldest first.
        /// </summary>
        public List<ProSovereignLostReport> SovereignLostReports(uint guildId)
        {
            lock (m_lock)
            {
                return LostReports(guildId).Sovereign.ToList();
            }
        }

        /// <summary>
        /// One of the guild's lost reports: a solar system's by report id, a building's by
        /// building instance id; 0, ErrCodeLostReportGetReqParamError for another type or
        /// ErrCodeLostReportNotFind.
        /// </summary>
        public int FindLostReport(uint guildId, LostReportType type, ulong id, out ProSovereignLostReport sovereign, out ProBuildingLostReport building)
        {
            lock (m_lock)
            {
                sovereign = null;
                building = null;
                var reports = LostReports(guildId);
                switch (type)
                {
                    case LostReportType.Sovereign:
                        sovereign = reports.Sovereign.Find(r => r.InstanceId == id);
                        return sovereign != null ? 0 : ErrorCode.ErrCodeLostReportNotFind;
                    case LostReportType.Building:
                        return reports.Buildings.TryGetValue(id, out building) ? 0 : ErrorCode.ErrCodeLostReportNotFind;
                }
                return ErrorCode.ErrCodeLostReportGetReqParamError;
            }
        }

        /// <summary>
        /// A sovereignty battle, going on or ended, that the guild fought (attacking or defending)
        /// or that a guild of its alliance fought; null when there is none of that id.
        /// </summary>
        public SovereignBattle FindGuildBattle(uint guildId, ulong instanceId)
        {
            lock (m_lock)
            {
                var alliance = GuildAlliance(guildId);
                return m_sovereignBattles.Values.Concat(m_endedSovereignBattles).FirstOrDefault(b => b.InstanceId == instanceId
                    && (alliance != null ? alliance.Members.Contains(b.AttackerGuildId) || alliance.Members.Contains(b.DefenderGuildId)
                        : b.AttackerGuildId == guildId || b.DefenderGuildId == guildId));
            }
        }

        /// <summary>
        /// The battle's report: its guilds, solar system, times and state, and what it recorded of
        /// kills and losses: one entry a guild (both sides) of the ship losses and of what they
        /// destroyed, which no fight of the stand-in adds to; no player or ship took a loss.
        /// </summary>
        public ProGuildBattleReportInfo GuildBattleReport(SovereignBattle battle, DateTime now)
        {
            lock (m_lock)
            {
                var attacker = BuildGuildSimplest(FindGuild(battle.AttackerGuildId));
                var defender = BuildGuildSimplest(FindGuild(battle.DefenderGuildId));
                var report = new ProGuildBattleReportInfo
                {
                    GuildBattleInstanceId = battle.InstanceId, SolarSystemId = battle.SolarSystemId, Type = (int)GuildBattleType.SovereignBattle,
                    AttackerGuildInfo = attacker, DefenderGuildInfo = defender, StartTime = battle.StartTime.Ticks,
                };
                if (battle.EndTime != default(DateTime))
                {
                    report.Version = 2;
                    report.Status = (int)GuildBattleStatus.BattleEnd;
                    report.EndTime = battle.EndTime.Ticks;
                    report.IsAttackerWin = battle.IsAttackerWin;
                    report.CurrStatusStartTime = battle.EndTime.Ticks;
                }
                else
                {
                    var state = SolarSystemBattles(battle.SolarSystemId, now)[0];
                    report.Version = 1;
                    report.Status = state.Status;
                    report.CurrStatusStartTime = state.CurrStatusStartTime;
                    report.CurrStatusEndTime = state.CurrStatusEndTime;
                }
                report.GuildKillLostStatInfoList.Add(new ProGuildBattleGuildKillLostStatInfo { Group = (int)GuildBattleGroupType.Defender, GuildInfo = defender });
                report.GuildKillLostStatInfoList.Add(new ProGuildBattleGuildKillLostStatInfo { Group = (int)GuildBattleGroupType.Attacker, GuildInfo = attacker });
                return report;
            }
        }
    }
}
