// Stand-in for the game server: the guilds' production lines (the lines of their factory
// buildings), kept in memory for the server's run.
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
            // The lines of the guild's factories, by line id; version 0 is never sent.
            public readonly List<ProGuildProductionLineInfo> ProductionLines = new List<ProGuildProductionLineInfo>();
            public uint ProductionVersion = 1;
        }

        private ulong m_lastGuildProductionLineId;
        private Dictionary<int, ConfigDataGuildProduceTempleteInfo> m_guildProduceTempleteRows;

        /// <summary>
        /// The guild's production lines: each factory standing (level 1 or more) in a solar system
        /// the guild holds has ConfigableConst GuildProductionDefaultCount lines and those its
        /// level's SolarSystemProductionLineAdd effects add; lines of a factory gone go with it.
        /// </summary>
        public int ListGuildProductionLines(Account account, DateTime now, out Guild guild)
        {
            lock (m_lock)
            {
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                UpdateProductionLines(guild, now);
                return 0;
            }
        }

        private void UpdateProductionLines(Guild guild, DateTime now)
        {
            var factories = GuildSolarSystems(guild.Id, now).SelectMany(s => s.Buildings)
                .Where(b => b.Type == (int)GuildBuildingType.GuildBuildingType_GuildFactroy && b.Level >= 1).ToList();
            var changed = guild.ProductionLines.RemoveAll(l => !factories.Exists(f => f.InstanceId == l.FactoryInstanceId)) > 0;
            foreach (var factory in factories)
            {
                var levelRow = GuildBuildingLevel(GuildBuildingType.GuildBuildingType_GuildFactroy, factory.Level);
                var count = m_constants.Get(ConfigableConstId.ConfigableConstId_GuildProductionDefaultCount)
                    + (int)(levelRow != null ? levelRow.GuildLogicEffectList.Where(e => e.type == GuildLogicEffectType.GuildLogicEffectType_GuildProperties
                        && e.P1 == (int)GuildPropertiesId.GuildPropertiesId_SolarSystemProductionLineAdd).Sum(e => e.P2) : 0);
                for (var i = guild.ProductionLines.Count(l => l.FactoryInstanceId == factory.InstanceId); i < count; i++)
                {
                    guild.ProductionLines.Add(new ProGuildProductionLineInfo
                    {
                        LineId = ++m_lastGuildProductionLineId,
                        SolarSystemId = factory.SolarSystemId,
                        FactoryInstanceId = factory.InstanceId,
                        LineLevel = factory.Level,
                    });
                    changed = true;
                }
            }
            if (changed)
            {
                guild.ProductionVersion++;
            }
        }

        /// <summary>
        /// The flag ship slots of the guild's hangars standing in its solar systems: each level's
        /// first logic effect gives its slots, as the hangar screen reads it.
        /// </summary>
        public int GuildHangarSlots(Guild guild, DateTime now)
        {
            lock (m_lock)
            {
                return GuildSolarSystems(guild.Id, now).SelectMany(s => s.Buildings)
                    .Where(b => b.Type == (int)GuildBuildingType.GuildBuildingType_GuildFlagShipHangar && b.Level >= 1)
                    .Select(b => GuildBuildingLevel(GuildBuildingType.GuildBuildingType_GuildFlagShipHangar, b.Level))
                    .Sum(r => r != null && r.GuildLogicEffectList.Count > 0 ? (int)r.GuildLogicEffectList[0].P2 : 0);
            }
        }

        private ConfigDataGuildProduceTempleteInfo GuildProduceTemplete(int templeteId)
        {
            if (m_guildProduceTempleteRows == null)
            {
                m_guildProduceTempleteRows = ConfigDataFiles.ReadRows<ConfigDataGuildProduceTempleteInfo>(m_settings.FindDataRoot(), "ConfigDataGuildProduceTempleteInfo.asset", line => { }).ToDictionary(r => r.ID);
            }
            ConfigDataGuildProduceTempleteInfo row;
            return m_guildProduceTempleteRows.TryGetValue(templeteId, out row) ? row : null;
        }

        // The guild and the line a production admin works on: 0, or the client's error code.
        private int ProductionLineOf(Account account, ulong lineId, DateTime now, out Guild guild, out ProGuildProductionLineInfo line)
        {
            line = null;
            if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
            {
                return ErrorCode.ErrCodeGuildYouHaveNoGuild;
            }
            if (!HasGuildPermission(guild, account.GameUserId, GuildPermission.GuildPermission_GuildProductionAdmin))
            {
                return ErrorCode.ErrCodeGuildProductionNotPermission;
            }
            UpdateProductionLines(guild, now);
            line = guild.ProductionLines.Find(l => l.LineId == lineId);
            return line != null ? 0 : ErrorCode.ErrCodeGuildProductionIdNotFind;
        }

        private static bool IsProducing(ProGuildProductionLineInfo line, DateTime now)
        {
            return line.TempleteId != 0 && line.EndTime > now.AddSeconds(line.SpeedUpReduceTime).Ticks;
        }

        /// <summary>
        /// An idle line starts producing count of a template: the guild holds the solar systems the
        /// template asks for, its wallet pays the template's money costs and its store the item
        /// costs (P1 type, P2 id, P3 count), which leave it; the line ends after the template's
        /// time. 0 or the client's error code.
        /// </summary>
        public int StartGuildProduction(Account account, ulong lineId, int templeteId, int count, DateTime now)
        {
            lock (m_lock)
            {
                Guild guild;
                ProGuildProductionLineInfo line;
                var result = ProductionLineOf(account, lineId, now, out guild, out line);
                if (result != 0)
                {
                    return result;
                }
                if (line.TempleteId != 0)
                {
                    return ErrorCode.ErrCodeGuildProductionNotIdle;
                }
                if (count <= 0)
                {
                    return ErrorCode.ErrCodeGuildProductionCountError;
                }
                var row = GuildProduceTemplete(templeteId);
                if (row == null)
                {
                    return ErrorCode.ErrCodeGuildProductionTempleteIdNotFind;
                }
                if (m_guildSolarSystems.Values.Count(s => s.GuildId == guild.Id) < row.SovereignGalaxyCount)
                {
                    return ErrorCode.ErrCodeGuildProductionSolarSystemCountLess;
                }
                var items = row.CostList.Where(c => c.CostType == CostType.CostType_Item).ToList();
                var money = (ulong)row.CostList.Where(c => c.CostType != CostType.CostType_Item).Sum(c => (long)c.P2) * (ulong)count;
                if (guild.TradeMoney < money)
                {
                    return ErrorCode.ErrCodeGuildProductionCostCurrencyNotEnough;
                }
                if (items.Exists(c => GuildStoreCount(guild, new ProSimpleItemInfoWithCount { ItemType = c.P1, ConfigId = c.P2 }) < c.P3 * count))
                {
                    return ErrorCode.ErrCodeGuildProductionCostItemNotEnough;
                }
                guild.TradeMoney -= money;
                line.CostList.Clear();
                foreach (var cost in items)
                {
                    ChangeGuildStoreItem(guild, (StoreItemType)cost.P1, cost.P2, -cost.P3 * count);
                    line.CostList.Add(new ProCostInfo { Type = (int)cost.CostType, P1 = cost.P1, P2 = cost.P2, P3 = cost.P3 * count });
                }
                line.TempleteId = templeteId;
                line.ProduceCount = count;
                line.TradeMoneyCost = money;
                line.StartTime = now.Ticks;
                line.EndTime = now.AddSeconds((double)row.TimeCost * count).Ticks;
                line.SpeedUpReduceTime = 0;
                guild.ProductionVersion++;
                return 0;
            }
        }

        /// <summary>
        /// A producing line is sped up at a level (1 low to 3 high): the wallet pays the level's
        /// cost and the line's rest time shrinks by the level's seconds (ConfigableConst 199-204).
        /// 0 or the client's error code.
        /// </summary>
        public int SpeedUpGuildProduction(Account account, ulong lineId, int level, DateTime now, out int reduceTime)
        {
            lock (m_lock)
            {
                reduceTime = 0;
                Guild guild;
                ProGuildProductionLineInfo line;
                var result = ProductionLineOf(account, lineId, now, out guild, out line);
                if (result != 0)
                {
                    return result;
                }
                if (!IsProducing(line, now))
                {
                    return ErrorCode.ErrCodeGuildProductionNotInProduce;
                }
                if (level < (int)GuildProductionSpeedUpLevel.LowLevel || level > (int)GuildProductionSpeedUpLevel.HighLevel)
                {
                    return ErrorCode.ErrCodeGuildProductionSpeedUpLevelError;
                }
                var offset = level - (int)GuildProductionSpeedUpLevel.LowLevel;
                var cost = (ulong)m_constants.Get(ConfigableConstId.ConfigableConstId_GuildProductionLowLevelSpeedUpCost + offset);
                if (guild.TradeMoney < cost)
                {
                    return ErrorCode.ErrCodeGuildProductionSpeedUpCurrencyNotEnough;
                }
                guild.TradeMoney -= cost;
                reduceTime = m_constants.Get(ConfigableConstId.ConfigableConstId_GuildProductionLowLevelSpeedUpReduceTime + offset);
                line.SpeedUpReduceTime += reduceTime;
                guild.ProductionVersion++;
                return 0;
            }
        }

        /// <summary>
        /// The products of a line whose (sped-up) time has passed enter the guild store and the
        /// line is idle again; the production earns the guild its benefits (building or flag ship
        /// production). 0 or the client's error code.
        /// </summary>
        public int CompleteGuildProduction(Account account, ulong lineId, DateTime now)
        {
            lock (m_lock)
            {
                Guild guild;
                ProGuildProductionLineInfo line;
                var result = ProductionLineOf(account, lineId, now, out guild, out line);
                if (result != 0)
                {
                    return result;
                }
                if (line.TempleteId == 0 || IsProducing(line, now))
                {
                    return ErrorCode.ErrCodeGuildProductionNotCompleted;
                }
                var row = GuildProduceTemplete(line.TempleteId);
                ChangeGuildStoreItem(guild, row.ProduceCategory, row.ProductId, (int)row.ProductCount * line.ProduceCount);
                AddGuildBenefits(guild, row.TempleteCategory == GuildProduceCategory.GuildProduceCategory_ShipProduceTemplete
                    ? GuildBenefitsSubType.GuildBenefitsSubType_FlagshipProduce : GuildBenefitsSubType.GuildBenefitsSubType_BuildingProduce, now);
                ClearProductionLine(guild, line);
                return 0;
            }
        }

        /// <summary>
        /// A producing line is stopped: ConfigableConst GuildProductionCancelCostReturnPercent of its
        /// costs go back to the wallet and the store, and the line is idle. 0 or the client's error
        /// code.
        /// </summary>
        public int CancelGuildProduction(Account account, ulong lineId, DateTime now)
        {
            lock (m_lock)
            {
                Guild guild;
                ProGuildProductionLineInfo line;
                var result = ProductionLineOf(account, lineId, now, out guild, out line);
                if (result != 0)
                {
                    return result;
                }
                if (!IsProducing(line, now))
                {
                    return ErrorCode.ErrCodeGuildProductionNotInProduce;
                }
                var percent = m_constants.Get(ConfigableConstId.ConfigableConstId_GuildProductionCancelCostReturnPercent);
                guild.TradeMoney += line.TradeMoneyCost * (ulong)percent / 100;
                foreach (var cost in line.CostList)
                {
                    ChangeGuildStoreItem(guild, (StoreItemType)cost.P1, cost.P2, cost.P3 * percent / 100);
                }
                ClearProductionLine(guild, line);
                return 0;
            }
        }

        private static void ClearProductionLine(Guild guild, ProGuildProductionLineInfo line)
        {
            line.TempleteId = 0;
            line.ProduceCount = 0;
            line.StartTime = 0;
            line.EndTime = 0;
            line.SpeedUpReduceTime = 0;
            line.CostList.Clear();
            line.TradeMoneyCost = 0;
            guild.ProductionVersion++;
        }
    }
}
