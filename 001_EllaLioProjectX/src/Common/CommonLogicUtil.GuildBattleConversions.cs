/*
 * Converts guild battle, loss and compensation records between the game's model types and the
 * Pro-prefixed protocol messages, and answers config questions about guild building levels, solar
 * system flourish levels and guild production speed-ups. Each record type has a Convert2Pro… and a
 * Convert2… method that mirror each other field by field. Enums cross as int casts, and DateTime
 * values cross as Ticks and come back through new DateTime(ticks). Nested objects and list
 * elements go through the matching per-type converters. Config lookups all go through
 * ConfigDataHelper.ConfigDataLoader, and the flourish methods share GetValueFromListByIndex to
 * pick a per-difficulty column.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

using DateTime = System.DateTime;
using Debug = UnityEngine.Debug;
using GameObject = UnityEngine.GameObject;

namespace EllaLio.ProjectX.Common
{
    public static partial class CommonLogicUtil
    {
        /// <summary>
        /// Turns a building-lost report into its protocol form; a null report gives null. The
        /// building type goes out as its int value, and the time as ticks, which drop
        /// DateTime.Kind. m_lostItemList must not be null, since foreach over a null list throws.
        /// </summary>
        public static ProBuildingLostReport Convert2ProBuildingLostReport(BuildingLostReport report)
        {
            if (report == null)
            {
                return null;
            }
            ProBuildingLostReport pro = new ProBuildingLostReport();
            pro.InstanceId = report.m_instanceId;
            pro.SolarSystemId = report.m_solarSystemId;
            pro.BuildingType = (int)report.m_buildType;
            pro.LostTime = report.m_generateTime.Ticks;
            // Items are appended to the message's existing LostCostList in the report's order,
            // each through Convert2ProCostInfo.
            foreach (var costInfo in report.m_lostItemList)
            {
                pro.LostCostList.Add(Convert2ProCostInfo(costInfo));
            }
            return pro;
        }

        /// <summary>
        /// Reverse of Convert2ProBuildingLostReport; a null message gives null. The int building
        /// type is cast back without a range check, so an unknown number becomes an unnamed
        /// GuildBuildingType value.
        /// </summary>
        public static BuildingLostReport Convert2BuildingLostReport(ProBuildingLostReport proReport)
        {
            if (proReport == null)
            {
                return null;
            }
            BuildingLostReport report = new BuildingLostReport();
            report.m_instanceId = proReport.InstanceId;
            report.m_solarSystemId = proReport.SolarSystemId;
            report.m_buildType = (GuildBuildingType)proReport.BuildingType;
            // Rebuilding from ticks gives a DateTime of Unspecified kind, whatever kind it had
            // before sending.
            report.m_generateTime = new DateTime(proReport.LostTime);
            // A fresh list is assigned here, so the result never shares a list with the message
            // and is non-null even when LostCostList is empty.
            report.m_lostItemList = new List<CostInfo>();
            foreach (var proCostInfo in proReport.LostCostList)
            {
                report.m_lostItemList.Add(Convert2CostInfo(proCostInfo));
            }
            return report;
        }
        /// <summary>
        /// Same as the building report conversion but without a building type; a null report gives
        /// null, and m_lostItemList must not be null.
        /// </summary>
        public static ProSovereignLostReport Convert2ProSovereignLostReport(SovereignLostReport report)
        {
            if (report == null)
            {
                return null;
            }
            ProSovereignLostReport pro = new ProSovereignLostReport();
            pro.InstanceId = report.m_instanceId;
            pro.SolarSystemId = report.m_solarSystemId;
            pro.LostTime = report.m_generateTime.Ticks;
            foreach (var costInfo in report.m_lostItemList)
            {
                pro.LostCostList.Add(Convert2ProCostInfo(costInfo));
            }
            return pro;
        }

        /// <summary>
        /// Reverse of Convert2ProSovereignLostReport; null gives null, and the lost-item list is
        /// always newly created, so it is empty rather than null when nothing was lost.
        /// </summary>
        public static SovereignLostReport Convert2SovereignLostReport(ProSovereignLostReport proReport)
        {
            if (proReport == null)
            {
                return null;
            }
            SovereignLostReport report = new SovereignLostReport();
            report.m_instanceId = proReport.InstanceId;
            report.m_solarSystemId = proReport.SolarSystemId;
            report.m_generateTime = new DateTime(proReport.LostTime);
            report.m_lostItemList = new List<CostInfo>();
            foreach (var proCostInfo in proReport.LostCostList)
            {
                report.m_lostItemList.Add(Convert2CostInfo(proCostInfo));
            }
            return report;
        }

        /// <summary>
        /// Maps a loss-compensation record to its protocol form; null gives null. Its four times go
        /// out as ticks, its two enums as ints, and the loser and winner sides go through
        /// Convert2ProKillRecordOpponentInfo.
        /// </summary>
        public static ProLossCompensation Convert2ProLossCompensation(LossCompensation input)
        {
            if (input == null) return null;
            var result = new ProLossCompensation();
            result.CompensationCloseReason = (int)input.m_compensationCloseReason;
            result.CompensationCloseTime = input.m_compensationCloseTime.Ticks;
            result.CompensationCreateTime = input.m_compensationCreateTime.Ticks;
            result.CompensationStatus = (int)input.m_compensationStatus;
            result.InstanceId = input.m_InstanceId;
            // Model fields m_userId, m_userName and m_userMotherShipSolarSystemId map to the
            // Player-prefixed protocol fields; keep this pairing in step with
            // Convert2LossCompensation.
            result.PlayerUserId = input.m_userId;
            result.PlayerUserName = input.m_userName;
            result.KillSolarSystemId = input.m_killSolarSystemId;
            result.PlayerMotherShipSolarSystemId = input.m_userMotherShipSolarSystemId;
            result.KillTime = input.m_killTime.Ticks;
            result.LoserInfo = Convert2ProKillRecordOpponentInfo(input.m_loserInfo);
            result.WinnerInfo = Convert2ProKillRecordOpponentInfo(input.m_winnerInfo);
            // Unlike the report converters, a null lost-item list is allowed here and simply sends
            // no items.
            if (input.m_lostItemList != null)
            {
                foreach (var v in input.m_lostItemList)
                {
                    result.LostItemList.Add(Convert2ProLostItem(v));
                }
            }
            return result;
        }

        /// <summary>
        /// Reverse of Convert2ProLossCompensation; null gives null. Each time is rebuilt from ticks
        /// and each enum from its int.
        /// </summary>
        public static LossCompensation Convert2LossCompensation(ProLossCompensation input)
        {
            if (input == null) return null;
            var result = new LossCompensation();
            result.m_InstanceId = input.InstanceId;
            result.m_compensationCloseReason = (CompensationCloseReason)input.CompensationCloseReason;
            result.m_compensationCloseTime = new System.DateTime(input.CompensationCloseTime);
            result.m_compensationCreateTime = new System.DateTime(input.CompensationCreateTime);
            result.m_compensationStatus = (CompensationStatus)input.CompensationStatus;
            result.m_userId = input.PlayerUserId;
            result.m_userName = input.PlayerUserName;
            result.m_killTime = new System.DateTime(input.KillTime);
            result.m_killSolarSystemId = input.KillSolarSystemId;
            result.m_userMotherShipSolarSystemId = input.PlayerMotherShipSolarSystemId;
            result.m_loserInfo = Convert2KillRecordOpponentInfo(input.LoserInfo);
            result.m_winnerInfo = Convert2KillRecordOpponentInfo(input.WinnerInfo);
            // Items are appended to result.m_lostItemList, which this method does not create, in
            // the message's order.
            if (input.LostItemList != null)
            {
                foreach (var v in input.LostItemList)
                {
                    result.m_lostItemList.Add(Convert2LostItem(v));
                }
            }
            return result;
        }

        /// <summary>
        /// Maps one lost item with its compensation state; null gives null. The donator type and
        /// item status go out as ints, the compensation time as ticks, and the item detail through
        /// Convert2ProLostItemInfo.
        /// </summary>
        public static ProLostItem Convert2ProLostItem(LostItem input)
        {
            if (input == null) return null;
            var result = new ProLostItem();
            result.CompensationDonatorName = input.m_compensationDonatorName;
            result.CompensationDonatorType = (int)input.m_compensationDonatorType;
            result.CompensationStatus = (int)input.m_compensationStatus;
            result.CompensationTime = input.m_compensationTime.Ticks;
            result.Item = Convert2ProLostItemInfo(input.m_item);
            return result;
        }

        /// <summary>
        /// Reverse of Convert2ProLostItem; null gives null, and the two int fields are cast back to
        /// ItemCompensationDonatorType and ItemCompensationStatus.
        /// </summary>
        public static LostItem Convert2LostItem(ProLostItem input)
        {
            if (input == null) return null;
            var result = new LostItem();
            result.m_compensationDonatorName = input.CompensationDonatorName;
            result.m_compensationDonatorType = (ItemCompensationDonatorType)input.CompensationDonatorType;
            result.m_compensationStatus = (ItemCompensationStatus)input.CompensationStatus;
            result.m_compensationTime = new System.DateTime(input.CompensationTime);
            result.m_item = Convert2LostItemInfo(input.Item);
            return result;
        }

        /// <summary>
        /// Looks up the level-detail config for a building at a 1-based level. The building
        /// config's LevelDetailInfoList holds one level-detail id per level, so level n reads index
        /// n-1 and that id is then looked up. Returns null for a level below 1, a building with no
        /// config, an empty list, or a level past the list's end.
        /// </summary>
        public static ConfigDataGuildBuildingLevelDetailInfo GetGuildBuildingLevelDetailConf(
            GuildBuildingType buildingType, int level)
        {
            if (level < 1)
            {
                return null;
            }

            var buildingConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildBuildingInfo((int)buildingType);
            if (buildingConf != null)
            {
                int cnt = buildingConf.LevelDetailInfoList.Count;
                if (cnt == 0)
                {
                    return null;
                }

                // Example: with 3 ids, level 3 reads index 2, while level 4 gives cnt 3 <= 3 and
                // returns null.
                if (cnt <= (level - 1))
                {
                    return null;
                }
                else
                {
                    var levelId = buildingConf.LevelDetailInfoList[level - 1];
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildBuildingLevelDetailInfo(levelId);
                }
            }

            return null;
        }

        /// <summary>
        /// A building is at max level once the level reaches the number of configured levels. With
        /// 5 entries, level 5 or 7 gives true and level 4 gives false. A level of 0 or less, or a
        /// building with no config, gives false.
        /// </summary>
        public static bool IsGuildBuildingLevelMax(GuildBuildingType buildingType, int level)
        {
            if (level <= 0)
            {
                return false;
            }

            var buildingConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildBuildingInfo((int)buildingType);
            if (buildingConf != null)
            {
                int cnt = buildingConf.LevelDetailInfoList.Count;
                // An empty level list counts any positive level as max, because 0 <= level.
                if (cnt <= level)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Rebuilds a guild action from its protocol form, turning the expiry and completion ticks
        /// back into DateTime values; pro must not be null.
        /// </summary>
        public static GuildActionInfo Convert2GuildActionInfo(ProGuildActionInfo pro)
        {
            GuildActionInfo info = new GuildActionInfo();
            info.m_isFail = pro.IsFail;
            info.m_configId = pro.ConfigId;
            info.m_expiryTime = new DateTime(pro.ExpiryTime);
            info.m_instanceId = pro.InstanceId;
            info.m_isFail = pro.IsFail;
            info.m_process = pro.Process;
            info.m_solarSystemId = pro.SolarSystemId;
            info.m_completedTime = new DateTime(pro.CompletedTime);
            return info;
        }

        /// <summary>
        /// Reverse of Convert2GuildActionInfo; the expiry and completion times go out as ticks, and
        /// info must not be null.
        /// </summary>
        public static ProGuildActionInfo Convert2ProGuildActionInfo(GuildActionInfo info)
        {
            ProGuildActionInfo pro = new ProGuildActionInfo();
            pro.IsFail = info.m_isFail;
            pro.ConfigId = info.m_configId;
            pro.ExpiryTime = info.m_expiryTime.Ticks;
            pro.InstanceId = info.m_instanceId;
            pro.IsFail = info.m_isFail;
            pro.Process = info.m_process;
            pro.SolarSystemId = info.m_solarSystemId;
            pro.CompletedTime = info.m_completedTime.Ticks;
            return pro;
        }

        /// <summary>
        /// Finds the flourish level reached by a total flourish value in a solar system. Each
        /// config entry's key is a level, and its NeedFlourishValue and DailyGrow lists are read at
        /// the system's difficulty level as the column. The walk expects entries in rising level
        /// order: the first entry needing more than the value yields the level before it, and an
        /// entry with zero daily growth is the cap, reached once its need is met.
        /// </summary>
        public static int GetFlourishLevelByValue(int value, int solarSystemId)
        {
            // A zero or negative value short-cuts to level 1 without reading any config.
            if (value <= 0)
            {
                return 1;
            }
            int difficultLevel = GetSolarSystemDifficultLevel(solarSystemId);
            var enumerator = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataSolarSystemFlourishLevelInfo().GetEnumerator();
            while (enumerator.MoveNext())
            {
                var current = enumerator.Current;
                List<int> needFlourishValue = current.Value.NeedFlourishValue;
                List<int> dailyGrow = current.Value.DailyGrow;
                int needValue = CommonLogicUtil.GetValueFromListByIndex(needFlourishValue, difficultLevel);
                int grow = CommonLogicUtil.GetValueFromListByIndex(dailyGrow, difficultLevel);
                // Example: needs 0, 100 and 300 for levels 1 to 3, with growth only zero at level
                // 3. A value of 150 passes levels 1 and 2, then 300 > 150 returns 2. A value of
                // 400 meets level 3, whose growth is 0, so 3 is returned.
                if (needValue > value)
                {
                    return current.Key - 1;
                }
                else if (grow == 0)
                {
                    return current.Key;
                }
            }
            // Reached only when no entry needs more than the value and none has zero growth, or
            // when there are no entries; the result is then 0, not the top level.
            return 0;
        }

        /// <summary>
        /// The largest flourish value that counts in a solar system: the need of the first entry,
        /// in enumeration order, whose daily growth at this difficulty is zero.
        /// </summary>
        public static int GetFlourishMaxValue(int solarSystemId)
        {
            int difficultLevel = GetSolarSystemDifficultLevel(solarSystemId);
            var enumerator = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataSolarSystemFlourishLevelInfo().GetEnumerator();
            while (enumerator.MoveNext())
            {
                var current = enumerator.Current;
                List<int> needFlourishValue = current.Value.NeedFlourishValue;
                List<int> dailyGrow = current.Value.DailyGrow;
                int grow = CommonLogicUtil.GetValueFromListByIndex(dailyGrow, difficultLevel);
                if (grow == 0)
                {
                    return CommonLogicUtil.GetValueFromListByIndex(needFlourishValue, difficultLevel);
                }
            }
            // With no zero-growth entry there is no cap, so int.MaxValue is returned.
            return Int32.MaxValue;
        }

        /// <summary>
        /// The total flourish value needed to reach the given level, read from that level's config
        /// at the solar system's difficulty column. The level must have a config entry, since its
        /// NeedFlourishValue is read directly.
        /// </summary>
        public static int GetFlourishNeedValueByLevel(int flourishLevel, int solarSystemId)
        {
            var currFlourishConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSolarSystemFlourishLevelInfo(flourishLevel);
            int difficultLevel = GetSolarSystemDifficultLevel(solarSystemId);
            return CommonLogicUtil.GetValueFromListByIndex(currFlourishConfInfo.NeedFlourishValue, difficultLevel);
        }

        /// <summary>
        /// Progress within the current level: the total less that level's need. Example: total 150
        /// at level 2 needing 100 gives 50.
        /// </summary>
        public static int GetFlourishCurrValueByLevel(int currTotalValue, int flourishLevel, int solarSystemId)
        {
            int needValue = GetFlourishNeedValueByLevel(flourishLevel, solarSystemId);
            return currTotalValue - needValue;
        }

        /// <summary>
        /// Reads a list by index and clamps an index past the end to the last element. Example: for
        /// {10, 20, 30}, index 1 gives 20 and index 5 gives 30. A null or empty list gives
        /// default(T), which is 0 for int. A negative index is not clamped and goes straight to the
        /// indexer.
        /// </summary>
        public static T GetValueFromListByIndex<T>(List<T> list, int index)
        {
            if (list == null)
            {
                return default(T);
            }
            int listCount = list.Count;
            if (listCount == 0)
            {
                return default(T);
            }
            if (index >= listCount)
            {
                return list[listCount - 1];
            }
            else
            {
                return list[index];
            }
        }

        /// <summary>
        /// Maps the per-guild summary of one guild battle to its protocol form; null gives null.
        /// The five enums go out as ints, all four times as ticks, and both guilds through
        /// Convert2ProGuildSimplestInfo.
        /// </summary>
        public static ProGuildBattleSimpleReportInfo
            Convert2ProGuildBattleSimpleReportInfo(GuildBattleSimpleReportInfo info)
        {
            if (info == null)
            {
                return null;
            }
            var pro = new ProGuildBattleSimpleReportInfo();
            pro.GuildBattleInstanceId = info.m_guildBattleInstanceId;
            pro.SolarSystemId = info.m_solarSystemId;
            pro.Type = (int)info.m_type;
            pro.BuildingType = (int)info.m_buildingType;
            pro.GroupType = (int)info.m_groupType;
            pro.SelfGuildInfo = Convert2ProGuildSimplestInfo(info.m_selfGuildInfo);
            pro.EnemyGuildInfo = Convert2ProGuildSimplestInfo(info.m_enemyGuildInfo);
            pro.NpcGuildConfigId = info.m_npcGuildConfigId;
            pro.Status = (int)info.m_status;
            pro.CurrStatusStartTime = info.m_currStatusStartTime.Ticks;
            pro.CurrStatusEndTime = info.m_currStatusEndTime.Ticks;
            pro.IsWin = info.m_isWin;
            pro.KillingLostBindMoney = info.m_killingLostBindMoney;
            pro.SelfLostBindMoney = info.m_selfLostBindMoney;
            pro.StartTime = info.m_startTime.Ticks;
            pro.EndTime = info.m_endTime.Ticks;
            return pro;
        }

        /// <summary>
        /// Reverse of Convert2ProGuildBattleSimpleReportInfo; null gives null, each int is cast
        /// back to its enum unchecked, and each time is rebuilt from ticks.
        /// </summary>
        public static GuildBattleSimpleReportInfo Convert2GuildBattleSimpleReportInfo(
            ProGuildBattleSimpleReportInfo pro)
        {
            if (pro == null)
            {
                return null;
            }
            var info = new GuildBattleSimpleReportInfo();
            info.m_guildBattleInstanceId = pro.GuildBattleInstanceId;
            info.m_solarSystemId = pro.SolarSystemId;
            info.m_type = (GuildBattleType)pro.Type;
            info.m_buildingType = (GuildBuildingType)pro.BuildingType;
            info.m_groupType = (GuildBattleGroupType)pro.GroupType;
            info.m_selfGuildInfo = Convert2GuildSimplestInfo(pro.SelfGuildInfo);
            info.m_enemyGuildInfo = Convert2GuildSimplestInfo(pro.EnemyGuildInfo);
            info.m_npcGuildConfigId = pro.NpcGuildConfigId;
            info.m_status = (GuildBattleStatus)pro.Status;
            info.m_currStatusStartTime = new DateTime(pro.CurrStatusStartTime);
            info.m_currStatusEndTime = new DateTime(pro.CurrStatusEndTime);
            info.m_isWin = pro.IsWin;
            info.m_killingLostBindMoney = pro.KillingLostBindMoney;
            info.m_selfLostBindMoney = pro.SelfLostBindMoney;
            info.m_startTime = new DateTime(pro.StartTime);
            info.m_endTime = new DateTime(pro.EndTime);
            return info;
        }

        /// <summary>
        /// Maps a full guild battle report, including per-side totals and four stat lists, to its
        /// protocol form; null gives null. The attacker, defender and overall kill and loss figures
        /// are copied one to one. Each list is converted element by element in order and must not
        /// be null.
        /// </summary>
        public static ProGuildBattleReportInfo Convert2ProGuildBattleReportInfo(GuildBattleReportInfo info)
        {
            if (info == null)
            {
                return null;
            }
            var pro = new ProGuildBattleReportInfo();
            pro.Version = info.m_version;
            pro.GuildBattleInstanceId = info.m_guildBattleInstanceId;
            pro.SolarSystemId = info.m_solarSystemId;
            pro.Type = (int)info.m_type;
            pro.AttackerGuildInfo = Convert2ProGuildSimplestInfo(info.m_attackerGuildInfo);
            pro.DefenderGuildInfo = Convert2ProGuildSimplestInfo(info.m_defenderGuildInfo);
            pro.NpcGuildConfigId = info.m_npcGuildConfigId;
            pro.StartTime = info.m_startTime.Ticks;
            pro.EndTime = info.m_endTime.Ticks;
            pro.IsAttackerWin = info.m_isAttackerWin;
            pro.Status = (int)info.m_status;
            pro.CurrStatusStartTime = info.m_currStatusStartTime.Ticks;
            pro.CurrStatusEndTime = info.m_currStatusEndTime.Ticks;
            pro.TotalKillingLostBindMoney = info.m_totalKillingLostBindMoney;
            pro.TotalSelfLostShipCount = info.m_totalSelfLostShipCount;
            pro.DefenderKillingLostBindMoney = info.m_defenderKillingLostBindMoney;
            pro.DefenderSelfLostShipCount = info.m_defenderSelfLostShipCount;
            pro.AttackerKillingLostBindMoney = info.m_attackerKillingLostBindMoney;
            pro.AttackerSelfLostShipCount = info.m_attackerSelfLostShipCount;
            // Each of the four lists uses its own element converter, so a list added to the report
            // needs a loop here and a matching one in Convert2GuildBattleReportInfo.
            foreach (var v in info.m_playerKillLostStatInfoList)
            {
                pro.PlayerKillLostStatInfoList.Add(Convert2ProGuildBattlePlayerKillLostStatInfo(v));
            }

            foreach (var v in info.m_guildKillLostStatInfoList)
            {
                pro.GuildKillLostStatInfoList.Add(Convert2ProGuildBattleGuildKillLostStatInfo(v));
            }

            foreach (var v in info.m_shipLostStatInfoList)
            {
                pro.ShipLostStatInfoList.Add(Convert2ProGuildBattleShipLostStatInfo(v));
            }

            foreach (var v in info.m_guildBuildingSimpleInfoList)
            {
                pro.GuildBuildingSimpleInfoList.Add(Convert2ProGuildBattleGuildBuildingSimpleInfo(v));
            }

            return pro;
        }
        /// <summary>
        /// Reverse of Convert2ProGuildBattleReportInfo; null gives null. Version and the totals are
        /// copied straight across.
        /// </summary>
        public static GuildBattleReportInfo Convert2GuildBattleReportInfo(ProGuildBattleReportInfo pro)
        {
            if (pro == null)
            {
                return null;
            }
            var info = new GuildBattleReportInfo();
            info.m_version = pro.Version;
            info.m_guildBattleInstanceId = pro.GuildBattleInstanceId;
            info.m_solarSystemId = pro.SolarSystemId;
            info.m_type = (GuildBattleType)pro.Type;
            info.m_attackerGuildInfo = Convert2GuildSimplestInfo(pro.AttackerGuildInfo);
            info.m_defenderGuildInfo = Convert2GuildSimplestInfo(pro.DefenderGuildInfo);
            info.m_npcGuildConfigId = pro.NpcGuildConfigId;
            info.m_startTime = new DateTime(pro.StartTime);
            info.m_endTime = new DateTime(pro.EndTime);
            info.m_isAttackerWin = pro.IsAttackerWin;
            info.m_status = (GuildBattleStatus)pro.Status;
            info.m_currStatusStartTime = new DateTime(pro.CurrStatusStartTime);
            info.m_currStatusEndTime = new DateTime(pro.CurrStatusEndTime);
            info.m_totalKillingLostBindMoney = pro.TotalKillingLostBindMoney;
            info.m_totalSelfLostShipCount = pro.TotalSelfLostShipCount;
            info.m_defenderKillingLostBindMoney = pro.DefenderKillingLostBindMoney;
            info.m_defenderSelfLostShipCount = pro.DefenderSelfLostShipCount;
            info.m_attackerKillingLostBindMoney = pro.AttackerKillingLostBindMoney;
            info.m_attackerSelfLostShipCount = pro.AttackerSelfLostShipCount;
            // The four lists are appended to the lists the new GuildBattleReportInfo holds, which
            // this method does not create, keeping the message's order.
            foreach (var v in pro.PlayerKillLostStatInfoList)
            {
                info.m_playerKillLostStatInfoList.Add(Convert2GuildBattlePlayerKillLostStatInfo(v));
            }

            foreach (var v in pro.GuildKillLostStatInfoList)
            {
                info.m_guildKillLostStatInfoList.Add(Convert2GuildBattleGuildKillLostStatInfo(v));
            }

            foreach (var v in pro.ShipLostStatInfoList)
            {
                info.m_shipLostStatInfoList.Add(Convert2GuildBattleShipLostStatInfo(v));
            }

            foreach (var v in pro.GuildBuildingSimpleInfoList)
            {
                info.m_guildBuildingSimpleInfoList.Add(Convert2GuildBattleGuildBuildingSimpleInfo(v));
            }
            return info;
        }

        /// <summary>
        /// Maps one player's kill and loss line in a guild battle; null gives null. The group type
        /// crosses in a field named Group, and the player goes through
        /// Convert2ProPlayerSimplestInfo.
        /// </summary>
        public static ProGuildBattlePlayerKillLostStatInfo Convert2ProGuildBattlePlayerKillLostStatInfo(
            GuildBattlePlayerKillLostStatInfo info)
        {
            if (info == null)
            {
                return null;
            }
            var pro = new ProGuildBattlePlayerKillLostStatInfo();
            pro.Group = (int)info.m_groupType;
            pro.PlayerInfo = Convert2ProPlayerSimplestInfo(info.m_playerInfo);
            pro.KillingCount = info.m_killingCount;
            pro.SelfLostBindMoney = info.m_selfLostBindMoney;
            pro.KillingLostBindMoney = info.m_killingLostBindMoney;
            return pro;
        }

        /// <summary>
        /// Reverse of Convert2ProGuildBattlePlayerKillLostStatInfo; null gives null, and Group is
        /// cast back to GuildBattleGroupType.
        /// </summary>
        public static GuildBattlePlayerKillLostStatInfo Convert2GuildBattlePlayerKillLostStatInfo(
            ProGuildBattlePlayerKillLostStatInfo pro)
        {
            if (pro == null)
            {
                return null;
            }
            var info = new GuildBattlePlayerKillLostStatInfo();
            info.m_groupType = (GuildBattleGroupType)pro.Group;
            info.m_playerInfo = Convert2PlayerSimplestInfo(pro.PlayerInfo);
            info.m_killingCount = pro.KillingCount;
            info.m_selfLostBindMoney = pro.SelfLostBindMoney;
            info.m_killingLostBindMoney = pro.KillingLostBindMoney;
            return info;
        }

        /// <summary>
        /// Maps one guild's kill and loss money line; null gives null, and the group type crosses
        /// as the int field Group.
        /// </summary>
        public static ProGuildBattleGuildKillLostStatInfo Convert2ProGuildBattleGuildKillLostStatInfo(
            GuildBattleGuildKillLostStatInfo info)
        {
            if (info == null)
            {
                return null;
            }
            var pro = new ProGuildBattleGuildKillLostStatInfo();
            pro.Group = (int)info.m_groupType;
            pro.GuildInfo = Convert2ProGuildSimplestInfo(info.m_guildInfo);
            pro.KillingLostBindMoney = info.m_killingLostBindMoney;
            pro.SelfLostBindMoney = info.m_selfLostBindMoney;
            return pro;
        }

        /// <summary>
        /// Reverse of Convert2ProGuildBattleGuildKillLostStatInfo; null gives null.
        /// </summary>
        public static GuildBattleGuildKillLostStatInfo Convert2GuildBattleGuildKillLostStatInfo(
            ProGuildBattleGuildKillLostStatInfo pro)
        {
            if (pro == null)
            {
                return null;
            }
            var info = new GuildBattleGuildKillLostStatInfo();
            info.m_groupType = (GuildBattleGroupType)pro.Group;
            info.m_guildInfo = Convert2GuildSimplestInfo(pro.GuildInfo);
            info.m_killingLostBindMoney = pro.KillingLostBindMoney;
            info.m_selfLostBindMoney = pro.SelfLostBindMoney;
            return info;
        }

        /// <summary>
        /// Maps per-ship-type loss counts and money; null gives null. The model's m_shipConfigId
        /// travels in the protocol field ShipId.
        /// </summary>
        public static ProGuildBattleShipLostStatInfo Convert2ProGuildBattleShipLostStatInfo(
            GuildBattleShipLostStatInfo info)
        {
            if (info == null)
            {
                return null;
            }
            var pro = new ProGuildBattleShipLostStatInfo();
            pro.Group = (int)info.m_groupType;
            pro.ShipId = info.m_shipConfigId;
            pro.SelfLostCount = info.m_selfLostCount;
            pro.SelfLostBindMoney = info.m_selfLostBindMoney;
            return pro;
        }

        /// <summary>
        /// Reverse of Convert2ProGuildBattleShipLostStatInfo; null gives null, and ShipId goes back
        /// into m_shipConfigId.
        /// </summary>
        public static GuildBattleShipLostStatInfo Convert2GuildBattleShipLostStatInfo(
            ProGuildBattleShipLostStatInfo pro)
        {
            if (pro == null)
            {
                return null;
            }
            var info = new GuildBattleShipLostStatInfo();
            info.m_groupType = (GuildBattleGroupType)pro.Group;
            info.m_shipConfigId = pro.ShipId;
            info.m_selfLostCount = pro.SelfLostCount;
            info.m_selfLostBindMoney = pro.SelfLostBindMoney;
            return info;
        }

        /// <summary>
        /// Maps a building's current shield and armor percents for both sides; null gives null. The
        /// percent values are copied unchanged, with no scaling.
        /// </summary>
        public static ProGuildBattleGuildBuildingSimpleInfo Convert2ProGuildBattleGuildBuildingSimpleInfo(
            GuildBattleGuildBuildingSimpleInfo info)
        {
            if (info == null)
            {
                return null;
            }
            var pro = new ProGuildBattleGuildBuildingSimpleInfo();
            pro.BuildingType = (int)info.m_buildingType;
            pro.DefenderBuildingShieldPercentCurr = info.m_defenderBuildingShieldPercentCurr;
            pro.DefenderBuildingArmorPercentCurr = info.m_defenderBuildingArmorPercentCurr;
            pro.AttackerBuildingShieldPercentCurr = info.m_attackerBuildingShieldPercentCurr;
            pro.AttackerBuildingArmorPercentCurr = info.m_attackerBuildingArmorPercentCurr;
            return pro;
        }

        /// <summary>
        /// Reverse of Convert2ProGuildBattleGuildBuildingSimpleInfo; null gives null, and the
        /// building type is cast back from int.
        /// </summary>
        public static GuildBattleGuildBuildingSimpleInfo Convert2GuildBattleGuildBuildingSimpleInfo(
            ProGuildBattleGuildBuildingSimpleInfo pro)
        {
            if (pro == null)
            {
                return null;
            }
            var info = new GuildBattleGuildBuildingSimpleInfo();
            info.m_buildingType = (GuildBuildingType)pro.BuildingType;
            info.m_defenderBuildingShieldPercentCurr = pro.DefenderBuildingShieldPercentCurr;
            info.m_defenderBuildingArmorPercentCurr = pro.DefenderBuildingArmorPercentCurr;
            info.m_attackerBuildingShieldPercentCurr = pro.AttackerBuildingShieldPercentCurr;
            info.m_attackerBuildingArmorPercentCurr = pro.AttackerBuildingArmorPercentCurr;
            return info;
        }

        /// <summary>
        /// The log entry's time crosses as DateTime.Ticks, like the other guild reports.
        /// </summary>
        public static GuildCurrencyLogInfo Convert2GuildCurrencyLogInfo(ProGuildCurrencyLogInfo proInfo)
        {
            // proInfo has no null check here and must not be null; every field is read directly.
            GuildCurrencyLogInfo info = new GuildCurrencyLogInfo();
            // An int outside GuildCurrencyLogType is kept as an unnamed enum value rather than
            // rejected.
            info.m_type = (GuildCurrencyLogType)proInfo.Type;
            info.m_time = new DateTime(proInfo.Time);
            info.m_gameUserId = proInfo.GameUserId;
            info.m_operatorName = proInfo.OperatorName;
            info.m_changeCount = proInfo.ChangeCount;
            info.m_currBalance = proInfo.CurrBalance;
            info.m_param = proInfo.Param;
            return info;
        }

        /// <summary>
        /// The guild trade money one production speed-up of this level (a GuildProductionSpeedUpLevel)
        /// costs; 0 for a level that is not one.
        /// </summary>
        public static int GetTradeMoneyCostByGuildProductionSpeedUpLevel(int level)
        {
            // The int is cast to the enum and matched; each named level reads its own configurable
            // const, so costs change in config, not here.
            switch ((GuildProductionSpeedUpLevel)level)
            {
                case GuildProductionSpeedUpLevel.LowLevel:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConstId.ConfigableConstId_GuildProductionLowLevelSpeedUpCost).Value;
                case GuildProductionSpeedUpLevel.MidLevel:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConstId.ConfigableConstId_GuildProductionMidLevelSpeedUpCost).Value;
                case GuildProductionSpeedUpLevel.HighLevel:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConstId.ConfigableConstId_GuildProductionHighLevelSpeedUpCost).Value;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The seconds one production speed-up of this level takes off the line's rest time; 0 for
        /// a level that is not one.
        /// </summary>
        public static int GetTimeReduceByGuildProductionSpeedUpLevel(int level)
        {
            // Mirrors the cost lookup above, level by level, but reads the three reduce-time
            // consts.
            switch ((GuildProductionSpeedUpLevel)level)
            {
                case GuildProductionSpeedUpLevel.LowLevel:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConstId.ConfigableConstId_GuildProductionLowLevelSpeedUpReduceTime).Value;
                case GuildProductionSpeedUpLevel.MidLevel:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConstId.ConfigableConstId_GuildProductionMidLevelSpeedUpReduceTime).Value;
                case GuildProductionSpeedUpLevel.HighLevel:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConstId.ConfigableConstId_GuildProductionHighLevelSpeedUpReduceTime).Value;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Rebuilds a guild moments entry from its protocol form; proInfo must not be null. The
        /// create and expire times come back from ticks and TypeId is cast to GuildMomentsType. The
        /// brief and content parameter lists are appended in order to lists this method does not
        /// create, each element through Convert2FormatStringParamInfo.
        /// </summary>
        public static GuildMomentsInfo Convert2GuildMomentsInfo(ProGuildMomentsInfo proInfo)
        {
            var info = new GuildMomentsInfo();
            info.m_seqId = proInfo.SeqId;
            info.m_type = (EllaLio.ConfigData.GuildMomentsType) proInfo.TypeId;
            info.m_subTypeId = proInfo.SubTypeId;
            info.m_createTime = new DateTime(proInfo.CreateTime);
            info.m_expireTime = new DateTime(proInfo.ExpireTime);
            info.m_isShowInSummary = proInfo.IsShowInSummary;
            foreach (var v in proInfo.BriefFormatStrParamList)
            {
                info.m_briefFormatStrParamList.Add(Convert2FormatStringParamInfo(v));
            }
            foreach (var v in proInfo.ContentFormatStrParamList)
            {
                info.m_contentFormatStrParamList.Add(Convert2FormatStringParamInfo(v));
            }
            return info;
        }
    }
}
