// Stand-in for the game server: the guilds' solar systems (sovereignty) and their buildings on one
// client connection.
using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   GuildOccupiedSolarSystemInfoReq -> GuildOccupiedSolarSystemInfoAck: the member's guild's
    ///       solar systems with their basic info, buildings and sovereignty battles (AccountStore.
    ///       SolarSystemBattles); the client's "you have no guild" for a player without one.
    ///   GuildSolarSystemBasicInfoReq, GuildSolarSystemBuildingInfoReq, GuildSolarSystemBattleInfoReq
    ///       -> their acks: one solar system's holder, its guild buildings, its battles.
    ///   GuildBuildingDeployUpgradeReq -> GuildBuildingDeployUpgradeAck: a building deployed or
    ///       upgraded (AccountStore.DeployGuildBuilding); GuildBuildingRecycleReq ->
    ///       GuildBuildingRecycleAck: one recycled.
    ///   GuildAntiTeleportEffectInfoReq, GuildAntiTeleportEffectActivateReq -> their acks: the
    ///       guild's anti-teleport stations' effects, one started (AccountStore.ActivateAntiTeleportEffect).
    ///   GuildCurrStarfieldGuildBattleInfoReq -> GuildCurrStarfieldGuildBattleInfoAck: a starfield's
    ///       solar systems in a sovereignty battle (AccountStore.StarfieldGuildBattles).
    ///   GuildBattleDeclareCostReq (building battle) -> GuildBattleDeclareCostAck, GuildBuildingBattleStartReq
    ///       -> GuildBuildingBattleStartAck: a guild starts a building battle on a building of a solar
    ///       system another guild holds (AccountStore.CheckBuildingBattleDeclare's checks); the system's
    ///       battles then list it.
    /// </summary>
    public partial class ClientSession
    {
        private bool HandleGuildBuilding(object msg, DateTime now)
        {
            switch (msg)
            {
                case GuildAntiTeleportEffectInfoReq req:
                    int version;
                    var effects = new GuildAntiTeleportEffectInfoAck();
                    effects.Result = m_store.ListAntiTeleportEffects(m_account, now, effects.EffectInfoList, out version);
                    effects.Version = version;
                    m_log(string.Format("{0}: GuildAntiTeleportEffectInfoReq version {1} -> {2}, version {3}, {4} stations", m_name, req.Version, effects.Result, effects.Version, effects.EffectInfoList.Count));
                    Send(effects);
                    return true;
                case GuildAntiTeleportEffectActivateReq req:
                    ProGuildAntiTeleportInfo effect;
                    var activated = new GuildAntiTeleportEffectActivateAck { Result = m_store.ActivateAntiTeleportEffect(m_account, req.InstanceId, now, out effect) };
                    m_log(string.Format("{0}: GuildAntiTeleportEffectActivateReq station {1} -> {2}{3}", m_name, req.InstanceId, activated.Result,
                        activated.Result == 0 ? string.Format(", until {0:HH:mm:ss}, cool down until {1:HH:mm:ss}", new DateTime(effect.EffectEndTime), new DateTime(effect.EffectCDEndTime)) : string.Empty));
                    Send(activated);
                    return true;
                case GuildOccupiedSolarSystemInfoReq req:
                    AccountStore.Guild guild;
                    var occupied = new GuildOccupiedSolarSystemInfoAck { Result = MemberGuild(out guild) };
                    foreach (var system in guild != null ? m_store.GuildSolarSystems(guild.Id, now) : new System.Collections.Generic.List<AccountStore.GuildSolarSystem>())
                    {
                        occupied.BasicInfoAckList.Add(GuildSolarSystemBasicInfo(system.SolarSystemId, true, now));
                        occupied.BuildingInfoAckList.Add(GuildSolarSystemBuildingInfo(system.SolarSystemId, now));
                        occupied.BattleInfoAckList.Add(new GuildSolarSystemBattleInfoAck { SolarSystemId = system.SolarSystemId, GuildBattleInfoList = m_store.SolarSystemBattles(system.SolarSystemId, now) });
                    }
                    m_log(string.Format("{0}: GuildOccupiedSolarSystemInfoReq -> {1}, {2} occupied solar systems", m_name, occupied.Result, occupied.BasicInfoAckList.Count));
                    Send(occupied);
                    return true;
                case GuildSolarSystemBasicInfoReq req:
                    var basic = GuildSolarSystemBasicInfo(req.SolarSystemId, req.NeedStaticData, now);
                    m_log(string.Format("{0}: GuildSolarSystemBasicInfoReq solar system {1} -> {2}, occupied by guild {3}", m_name, req.SolarSystemId, basic.Result, basic.OccupiedGuildId));
                    Send(basic);
                    return true;
                case GuildSolarSystemBuildingInfoReq req:
                    var buildings = GuildSolarSystemBuildingInfo(req.SolarSystemId, now);
                    m_log(string.Format("{0}: GuildSolarSystemBuildingInfoReq solar system {1} -> {2}, {3} buildings", m_name, req.SolarSystemId, buildings.Result, buildings.BuildingList.Count));
                    Send(buildings);
                    return true;
                case GuildSolarSystemBattleInfoReq req:
                    var battles = new GuildSolarSystemBattleInfoAck { SolarSystemId = req.SolarSystemId, GuildBattleInfoList = m_store.SolarSystemBattles(req.SolarSystemId, now) };
                    m_log(string.Format("{0}: GuildSolarSystemBattleInfoReq solar system {1} -> {2}, {3} battles", m_name, req.SolarSystemId, battles.Result, battles.GuildBattleInfoList.Count));
                    Send(battles);
                    return true;
                case GuildCurrStarfieldGuildBattleInfoReq req:
                    uint battleVersion;
                    var starfieldBattles = m_store.StarfieldGuildBattles(id => Flight.GetSolarSystem(id) != null && Flight.GetSolarSystem(id).StarfieldId == req.StarFieldId, out battleVersion);
                    var starfield = new GuildCurrStarfieldGuildBattleInfoAck { StarFieldId = req.StarFieldId, DataVersion = battleVersion };
                    starfield.BattleStatusInfoList.AddRange(starfieldBattles);
                    m_log(string.Format("{0}: GuildCurrStarfieldGuildBattleInfoReq starfield {1} version {2} -> {3}, version {4}, {5} in battle", m_name, req.StarFieldId, req.DataVersion, starfield.Result, battleVersion, starfieldBattles.Count));
                    Send(starfield);
                    return true;
                case GuildBattleDeclareCostReq req when req.BattleType == (int)GuildBattleType.BuildingBattle:
                    AccountStore.Guild declaring;
                    AccountStore.GuildSolarSystem held;
                    long battleCost;
                    var declareCost = new GuildBattleDeclareCostAck();
                    declareCost.Result = m_store.CheckBuildingBattleDeclare(m_account, req.SolarSystemId, req.BuildingInstanceId, Flight.GetSolarSystem(req.SolarSystemId) != null, now, out declaring, out held, out battleCost);
                    declareCost.Cost = battleCost;
                    m_log(string.Format("{0}: GuildBattleDeclareCostReq building battle solar system {1} building {2} -> {3}, cost {4}", m_name, req.SolarSystemId, req.BuildingInstanceId, declareCost.Result, declareCost.Cost));
                    Send(declareCost);
                    return true;
                case GuildBuildingBattleStartReq req:
                    AccountStore.BuildingBattle buildingBattle;
                    var battleStarted = new GuildBuildingBattleStartAck { SolarSystemId = req.SolarSystemId, BuildingInstanceId = req.BuildingInstanceId };
                    battleStarted.Result = m_store.StartBuildingBattle(m_account, req.SolarSystemId, req.BuildingInstanceId, Flight.GetSolarSystem(req.SolarSystemId) != null, now, out buildingBattle);
                    m_log(string.Format("{0}: GuildBuildingBattleStartReq solar system {1} building {2} -> {3}{4}", m_name, req.SolarSystemId, req.BuildingInstanceId, battleStarted.Result,
                        buildingBattle != null ? string.Format(", battle {0}: guild {1} against guild {2}", buildingBattle.InstanceId, buildingBattle.AttackerGuildId, buildingBattle.DefenderGuildId) : string.Empty));
                    Send(battleStarted);
                    return true;
                case GuildBuildingDeployUpgradeReq req:
                    ProGuildBuildingInfo deployed;
                    var deploy = new GuildBuildingDeployUpgradeAck { Result = m_store.DeployGuildBuilding(m_account, req.SolarSystemId, (GuildBuildingType)req.BuildingType, now, out deployed), Building = deployed };
                    m_log(string.Format("{0}: GuildBuildingDeployUpgradeReq solar system {1} building {2} -> {3}{4}", m_name, req.SolarSystemId, req.BuildingType, deploy.Result,
                        deployed != null ? string.Format(", deploying to level {0} until {1:HH:mm:ss}", deployed.Level + 1, new DateTime(deployed.CurrStatusEndTime)) : string.Empty));
                    Send(deploy);
                    return true;
                case GuildBuildingRecycleReq req:
                    ProGuildBuildingInfo recycled;
                    var recycle = new GuildBuildingRecycleAck { Result = m_store.RecycleGuildBuilding(m_account, req.SolarSystemId, (GuildBuildingType)req.BuildingType, now, out recycled), Building = recycled };
                    m_log(string.Format("{0}: GuildBuildingRecycleReq solar system {1} building {2} -> {3}", m_name, req.SolarSystemId, req.BuildingType, recycle.Result));
                    Send(recycle);
                    return true;
            }
            return false;
        }

        // One solar system's holder (with its static part when asked for) and flourish.
        private GuildSolarSystemBasicInfoAck GuildSolarSystemBasicInfo(int solarSystemId, bool withStaticData, DateTime now)
        {
            var system = m_store.FindGuildSolarSystem(solarSystemId, now);
            var holder = system != null ? m_store.FindGuild(system.GuildId) : null;
            var ack = new GuildSolarSystemBasicInfoAck { SolarSystemId = solarSystemId, HasStaticData = withStaticData, CurrDynamicDataVersion = system != null ? system.DynamicVersion : (ushort)StarMapGuildOccupyDynamicVersion };
            if (system != null)
            {
                ack.FlourishValue = system.FlourishValue;
            }
            if (withStaticData && holder != null)
            {
                ack.OccupiedGuildId = holder.Id;
                ack.OccupiedGuildName = holder.Name;
                ack.OccupiedGuildCodeName = holder.Code;
                ack.OccupiedGuildManifesto = holder.Manifesto;
                ack.OccupiedGuildLogoInfo = AccountStore.BuildLogo(holder);
            }
            return ack;
        }

        private GuildSolarSystemBuildingInfoAck GuildSolarSystemBuildingInfo(int solarSystemId, DateTime now)
        {
            var system = m_store.FindGuildSolarSystem(solarSystemId, now);
            var ack = new GuildSolarSystemBuildingInfoAck { SolarSystemId = solarSystemId, BuildingDataVersion = system != null ? system.BuildingVersion : (ushort)StarMapGuildOccupyStaticVersion };
            if (system != null)
            {
                ack.BuildingList.AddRange(system.Buildings);
            }
            return ack;
        }
    }
}
