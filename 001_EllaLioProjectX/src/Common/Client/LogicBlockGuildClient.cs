/*
 * Client-side guild logic covering production checks, sovereignty and building loss reports, a
 * cache of per-solar-system guild data, starfield battle status, delegate mission reward
 * multipliers and loss compensation. Most methods forward to m_guild when it exists and return
 * null, 0 or false when it does not. Production checks first pass CheckPlayerGuildInfo4Production
 * and only then ask m_guild. Solar-system acks go through three cache-update helpers into
 * m_guildSolarSystemCachedInfos, which create an entry the first time a system is seen, and
 * m_guild is told only about systems it reports as occupied. Compensation donations change the
 * player's own member info in m_guildPlayerDC before the compensation is pushed to m_guild.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
	public partial class LogicBlockGuildClient : LogicBlockGuildBase
	{
		/// <summary>
		/// Returns false when there is no guild object, so callers treat a missing guild the same
		/// as a version mismatch.
		/// </summary>
		public bool CheckGuildProductionDataVersion(uint version)
		{
			if (m_guild != null)
			{
				return m_guild.CheckGuildProductionDataVersion(version);
			}
			return false;
		}

		/// <summary>
		/// Returns 0 when there is no guild object, so this result cannot tell "no guild" apart
		/// from "version 0".
		/// </summary>
		public uint GetGuildProductionDataVersion()
		{
			if (m_guild != null)
			{
				return m_guild.GetGuildProductionDataVersion();
			}
			return 0u;
		}

		public void SetGuldProductionDataVersion(uint version)
		{
			if (m_guild != null)
			{
				m_guild.SetGuildProductionDataVersion(version);
			}
		}

		/// <summary>
		/// Returns null rather than an empty list when there is no guild object, so callers must
		/// check for null before iterating.
		/// </summary>
		public List<CostInfo> CalcGuildProductionItemRealCost(int solarSystemId, GuildProduceCategory category, List<CostInfo> configCostList, int count)
		{
			if (m_guild != null)
			{
				return m_guild.CalcGuidProductionItemRealCost(solarSystemId, category, configCostList, count);
			}
			return null;
		}

		public ulong CalcGuildProductionTradeMoneyRealCost(int solarSystemId, GuildProduceCategory category, ulong configMoneyCost, int count)
		{
			if (m_guild != null)
			{
				return m_guild.CalcGuildProductionTradeMoneyRealCost(solarSystemId, category, configMoneyCost, count);
			}
			return 0uL;
		}

		public int CalcGuildProductionTimeRealCost(int solarSystemId, GuildProduceCategory category, int configTime, int count)
		{
			if (m_guild != null)
			{
				return m_guild.CalcGuildProductionTimeRealCost(solarSystemId, category, configTime, count);
			}
			return 0;
		}

		/// <summary>
		/// All out values are reset first, so a caller that fails the permission gate still gets 0
		/// money, 0 time and a null cost list, with errCode set by the gate.
		/// </summary>
		public bool CheckProductionLineStart(ulong lineId, int templeteId, int produceCount, out int errCode, out ulong moneyCost, out int timeCost, out List<CostInfo> costList)
		{
			moneyCost = 0uL;
			timeCost = 0;
			costList = null;
			// The guild and permission gate runs before m_guild is consulted, so its error code
			// takes priority over any line-specific error.
			if (!CheckPlayerGuildInfo4Production(out errCode))
			{
				return false;
			}
			return m_guild.CheckProductionLineStart(lineId, templeteId, produceCount, out errCode, out moneyCost, out timeCost, out costList);
		}

		/// <summary>
		/// Uses the same gate as the start check, and the gate's errCode is returned unchanged when
		/// it fails.
		/// </summary>
		public bool CheckProductionLineCancel(ulong lineId, DateTime currTime, out int errCode)
		{
			if (!CheckPlayerGuildInfo4Production(out errCode))
			{
				return false;
			}
			return m_guild.CheckProductionLineCancel(lineId, currTime, out errCode);
		}

		/// <summary>
		/// 检查生产线加速.
		/// </summary>
		/// <returns><c>true</c>, if production line speed up by trade money was checked, <c>false</c> otherwise.</returns>
		/// <param name="lineId">Line identifier.</param>
		/// <param name="errCode">Error code.</param>
		public bool CheckProductionLineSpeedUpByTradeMoney(ulong lineId, int speedUpLevel, ulong currTradeMoney, DateTime currTime, out int errCode, out int costTradeMoney)
		{
			// The cost is zeroed before the gate so it is defined on every early return.
			costTradeMoney = 0;
			if (!CheckPlayerGuildInfo4Production(out errCode))
			{
				return false;
			}
			return m_guild.CheckProductionLineSpeedUpByTradeMoney(lineId, speedUpLevel, currTradeMoney, currTime, out errCode, out costTradeMoney);
		}

		/// <summary>
		/// Completion goes through the same guild and permission gate before m_guild decides.
		/// </summary>
		public bool CheckProductionLineComplete(ulong lineId, DateTime currTime, out int errCode)
		{
			if (!CheckPlayerGuildInfo4Production(out errCode))
			{
				return false;
			}
			return m_guild.CheckProductionLineComplete(lineId, currTime, out errCode);
		}

		/// <summary>
		/// Unlike the production-line checks, this overload does not run the permission gate and
		/// calls m_guild directly.
		/// </summary>
		public bool CheckProduceTempleteUnlockCondition(ConfigDataGuildProduceTempleteInfo confInfo, out int errCode)
		{
			return m_guild.CheckProduceTempleteUnlockCondition(confInfo, out errCode);
		}

		/// <summary>
		/// Collects failing condition codes in a list. Only the sovereign galaxy count condition is
		/// evaluated here, and a zero result counts as no failure. An empty list therefore means
		/// that condition is met, while a non-zero code from the helper gives a one-element list.
		/// </summary>
		public List<int> CheckProduceTempleteUnlockCondition(ConfigDataGuildProduceTempleteInfo confInfo)
		{
			List<int> list = new List<int>();
			int num = m_guild.CheckProduceTempleteUnlockCondition_SovereignGalaxyCount(confInfo);
			if (num != 0)
			{
				list.Add(num);
			}
			return list;
		}

		/// <summary>
		/// The checks run in a fixed order. A player with guild id 0 gets -1800 even though they
		/// also lack the permission, and a guild member without the production admin permission
		/// gets -2051. errCode stays 0 only when true is returned.
		/// </summary>
		public bool CheckPlayerGuildInfo4Production(out int errCode)
		{
			errCode = 0;
			if (GetGuildId() == 0)
			{
				errCode = -1800;
				return false;
			}
			List<GuildJobType> guildJob = GetGuildJob();
			if (!GuildMemberBase.HasPermission(guildJob, GuildPermission.GuildPermission_GuildProductionAdmin))
			{
				errCode = -2051;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Has no effect when there is no guild object, so the report list is not cached anywhere
		/// else.
		/// </summary>
		public void RefleshSovereignLostReportList(List<SovereignLostReport> sovereignLostReportList)
		{
			if (m_guild != null)
			{
				m_guild.RefleshSovereignLostReportList(sovereignLostReportList);
			}
		}

		/// <summary>
		/// Null when there is no guild object.
		/// </summary>
		public List<SovereignLostReport> GetSovereignLostReportList()
		{
			if (m_guild != null)
			{
				return m_guild.GetSovereignLostReportList();
			}
			return null;
		}

		/// <summary>
		/// The report is dropped when there is no guild object.
		/// </summary>
		public void AddSovereignLostReport(SovereignLostReport report)
		{
			if (m_guild != null)
			{
				m_guild.AddSovereignLostReport(report);
			}
		}

		/// <summary>
		/// The report is dropped when there is no guild object.
		/// </summary>
		public void AddBuildingLostReport(BuildingLostReport report)
		{
			if (m_guild != null)
			{
				m_guild.AddBuildingLostReport(report);
			}
		}

		/// <summary>
		/// Null both when there is no guild object and when m_guild has no report with that id.
		/// </summary>
		public BuildingLostReport GetBuildingLostReport(ulong reportId)
		{
			if (m_guild != null)
			{
				return m_guild.GetBuildingLostReport(reportId);
			}
			return null;
		}
		
        /// <summary>
        /// Every basic, building and battle entry in the ack is written to the cache with the same
        /// currTime, even when there is no guild object. Only then is the whole ack forwarded to
        /// m_guild.
        /// </summary>
        public void OnGuildOccupiedSolarSystemInfoAck(GuildOccupiedSolarSystemInfoAck ack, DateTime currTime)
		{
			foreach (GuildSolarSystemBasicInfoAck basicInfoAck in ack.BasicInfoAckList)
			{
				GuildSolarSystemBasicCaChedInfoUpdate(basicInfoAck, currTime);
			}
			foreach (GuildSolarSystemBuildingInfoAck buildingInfoAck in ack.BuildingInfoAckList)
			{
				GuildSolarSystemBuildingCaChedInfoUpdate(buildingInfoAck, currTime);
			}
			foreach (GuildSolarSystemBattleInfoAck battleInfoAck in ack.BattleInfoAckList)
			{
				GuildSolarSystemBattleCaChedInfoUpdate(battleInfoAck, currTime);
			}
			if (m_guild != null)
			{
				m_guild.OnGuildOccupiedSolarSystemInfoAck(ack);
			}
		}

		/// <summary>
		/// The cache is always updated. m_guild is notified with the cached entry only when it
		/// reports this system as occupied.
		/// </summary>
		public void OnGuildSolarSystemBasicInfoAck(GuildSolarSystemBasicInfoAck ack, DateTime currTime)
		{
			GuildSolarSystemInfoClient guildSolarSystemInfoClient = GuildSolarSystemBasicCaChedInfoUpdate(ack, currTime);
			if (m_guild != null && m_guild.IsSolarSystemOccupied(ack.SolarSystemId))
			{
				m_guild.OnGuildSolarSystemInfoAck(guildSolarSystemInfoClient);
			}
		}

		/// <summary>
		/// Creates and registers a cache entry on first sight of the system, then merges the ack
		/// into it. Occupier fields are overwritten only when the ack carries static data. The
		/// flourish value changes only when the dynamic data version differs. The timestamp is
		/// refreshed on every call, even when nothing else changed.
		/// </summary>
		private GuildSolarSystemInfoClient GuildSolarSystemBasicCaChedInfoUpdate(GuildSolarSystemBasicInfoAck ack, DateTime currTime)
		{
			GuildSolarSystemInfoClient guildSolarSystemInfo = GetGuildSolarSystemInfo(ack.SolarSystemId);
			if (guildSolarSystemInfo == null)
			{
				guildSolarSystemInfo = new GuildSolarSystemInfoClient();
				guildSolarSystemInfo.m_solarSystemId = ack.SolarSystemId;
				m_guildSolarSystemCachedInfos[ack.SolarSystemId] = guildSolarSystemInfo;
			}
			if (ack.HasStaticData)
			{
				guildSolarSystemInfo.m_occupyGuildInfo.m_guildId = ack.OccupiedGuildId;
				guildSolarSystemInfo.m_occupyGuildInfo.m_guildName = ack.OccupiedGuildName;
				guildSolarSystemInfo.m_occupyGuildInfo.m_occupiedGuildManifesto = ack.OccupiedGuildManifesto;
				guildSolarSystemInfo.m_occupyGuildInfo.m_guildCodeName = ack.OccupiedGuildCodeName;
				guildSolarSystemInfo.m_occupyGuildInfo.m_guildLogoInfo = CommonLogicUtil.Convert2GuildLogoInfo(ack.OccupiedGuildLogoInfo);
				// NPC occupation is derived from the guild id just written, so it always matches
				// the new occupier.
				guildSolarSystemInfo.m_occupyGuildInfo.m_isOccupiedByNpc = IsSolarSystemOccupiedByNpc(guildSolarSystemInfo.m_occupyGuildInfo.m_guildId);
				// The ack carries the time as ticks, and it is rebuilt into a DateTime here.
				guildSolarSystemInfo.m_nextSovereignBattleStartMinTime = new DateTime(ack.NextSovereignBattleStartMinTime);
			}
			// If the ack repeats the cached version, the flourish value is left as it is.
			if (guildSolarSystemInfo.m_version != ack.CurrDynamicDataVersion)
			{
				guildSolarSystemInfo.m_version = ack.CurrDynamicDataVersion;
				guildSolarSystemInfo.m_flourishValue = ack.FlourishValue;
			}
			guildSolarSystemInfo.m_basicStaticInfoLastUpdateTime = currTime;
			return guildSolarSystemInfo;
		}

		public void OnGuildSolarSystemBuildingInfoAck(GuildSolarSystemBuildingInfoAck ack, DateTime currTime)
		{
			GuildSolarSystemInfoClient guildSolarSystemInfoClient = GuildSolarSystemBuildingCaChedInfoUpdate(ack, currTime);
			if (m_guild != null && m_guild.IsSolarSystemOccupied(ack.SolarSystemId))
			{
				m_guild.OnGuildSolarSystemInfoAck(guildSolarSystemInfoClient);
			}
		}

		/// <summary>
		/// Creates the entry on first sight. The building list is rebuilt only when the building
		/// data version differs, while the extra building info and the timestamp are replaced on
		/// every call.
		/// </summary>
		private GuildSolarSystemInfoClient GuildSolarSystemBuildingCaChedInfoUpdate(GuildSolarSystemBuildingInfoAck ack, DateTime currTime)
		{
			GuildSolarSystemInfoClient guildSolarSystemInfo = GetGuildSolarSystemInfo(ack.SolarSystemId);
			if (guildSolarSystemInfo == null)
			{
				guildSolarSystemInfo = new GuildSolarSystemInfoClient();
				guildSolarSystemInfo.m_solarSystemId = ack.SolarSystemId;
				m_guildSolarSystemCachedInfos[ack.SolarSystemId] = guildSolarSystemInfo;
			}
			if (guildSolarSystemInfo.m_buildingVersion != ack.BuildingDataVersion)
			{
				guildSolarSystemInfo.m_buildingVersion = ack.BuildingDataVersion;
				// The list is cleared before refilling so that buildings missing from the ack do
				// not linger in the cache.
				guildSolarSystemInfo.m_buildingList.Clear();
				foreach (ProGuildBuildingInfo building in ack.BuildingList)
				{
					guildSolarSystemInfo.m_buildingList.Add(CommonLogicUtil.Convert2GuildBuildingInfo(building));
				}
			}
			guildSolarSystemInfo.m_buildingExInfos = ack.BuildingExInfo;
			guildSolarSystemInfo.m_buildingInfoLastUpdateTime = currTime;
			return guildSolarSystemInfo;
		}

		/// <summary>
		/// 处理行星要塞战争信息回执.
		/// </summary>
		/// <param name="ack">Ack.</param>
		public void OnGuildSolarSystemBattleInfoAck(GuildSolarSystemBattleInfoAck ack, DateTime currTime)
		{
			// m_guild is notified only for systems it reports as occupied, and the cache is
			// updated regardless.
			GuildSolarSystemInfoClient guildSolarSystemInfoClient = GuildSolarSystemBattleCaChedInfoUpdate(ack, currTime);
			if (m_guild != null && m_guild.IsSolarSystemOccupied(ack.SolarSystemId))
			{
				m_guild.OnGuildSolarSystemInfoAck(guildSolarSystemInfoClient);
			}
		}

		/// <summary>
		/// Battle info has no version check, so each ack replaces the cached list wholesale and
		/// refreshes its timestamp.
		/// </summary>
		private GuildSolarSystemInfoClient GuildSolarSystemBattleCaChedInfoUpdate(GuildSolarSystemBattleInfoAck ack, DateTime currTime)
		{
			GuildSolarSystemInfoClient guildSolarSystemInfo = GetGuildSolarSystemInfo(ack.SolarSystemId);
			if (guildSolarSystemInfo == null)
			{
				guildSolarSystemInfo = new GuildSolarSystemInfoClient();
				guildSolarSystemInfo.m_solarSystemId = ack.SolarSystemId;
				m_guildSolarSystemCachedInfos[ack.SolarSystemId] = guildSolarSystemInfo;
			}
			guildSolarSystemInfo.m_battleInfos = ack.GuildBattleInfoList;
			guildSolarSystemInfo.m_battleInfoLastUpdateTime = currTime;
			return guildSolarSystemInfo;
		}

		/// <summary>
		/// Guild id 0 is treated as "not occupied by an NPC" without a lookup. Otherwise every NPC
		/// guild config key is scanned for a match, for example id 5 matches only if a config entry
		/// is keyed 5.
		/// </summary>
		private bool IsSolarSystemOccupiedByNpc(uint guildId)
		{
			if (guildId == 0)
			{
				return false;
			}
			foreach (KeyValuePair<int, ConfigDataNpcGuildInfo> allConfigDataNpcGuildInfo in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataNpcGuildInfo())
			{
				if (allConfigDataNpcGuildInfo.Key == guildId)
				{
					return true;
				}
			}
			return false;
		}

		// 要塞建造/升级
		public void OnGuildBuildingDeployUpgradeAck(GuildBuildingDeployUpgradeAck ack)
		{
			// Acks for a system that is not cached return here, before the m_guild notification
			// below, so m_guild is not told either.
			if (!m_guildSolarSystemCachedInfos.ContainsKey(ack.Building.SolarSystemId))
			{
				return;
			}
			GuildSolarSystemInfoClient guildSolarSystemInfoClient = m_guildSolarSystemCachedInfos[ack.Building.SolarSystemId];
			if (guildSolarSystemInfoClient != null)
			{
				// A building is matched by type, so it is appended if the system has none of that
				// type and otherwise refreshed in place.
				GuildBuildingInfo guildBuildingByType = guildSolarSystemInfoClient.GetGuildBuildingByType((GuildBuildingType)ack.Building.Type, false);
				if (guildBuildingByType == null)
				{
					guildSolarSystemInfoClient.m_buildingList.Add(CommonLogicUtil.Convert2GuildBuildingInfo(ack.Building));
				}
				else
				{
					RefreshGuildBuildingInfo(guildBuildingByType, ack.Building);
				}
				// The cached building version is bumped locally. A later building info ack that
				// still carries the old server version now counts as different, so the list is
				// rebuilt from the server.
				guildSolarSystemInfoClient.m_buildingVersion++;
			}
			if (m_guild != null)
			{
				m_guild.OnGuildBuildingDeployUpgradeAck(ack);
			}
		}

		// 要塞拆除
		public void OnGuildBuildingRecycleAck(GuildBuildingRecycleAck ack)
		{
			// Same as the deploy path: uncached systems are ignored entirely, including the
			// m_guild notification.
			if (!m_guildSolarSystemCachedInfos.ContainsKey(ack.Building.SolarSystemId))
			{
				return;
			}
			GuildSolarSystemInfoClient guildSolarSystemInfoClient = m_guildSolarSystemCachedInfos[ack.Building.SolarSystemId];
			if (guildSolarSystemInfoClient != null)
			{
				// The recycled building is kept and refreshed from the ack rather than removed
				// from the list, so its new state comes from the ack's status fields.
				GuildBuildingInfo guildBuildingByType = guildSolarSystemInfoClient.GetGuildBuildingByType((GuildBuildingType)ack.Building.Type, false);
				if (guildBuildingByType == null)
				{
					guildSolarSystemInfoClient.m_buildingList.Add(CommonLogicUtil.Convert2GuildBuildingInfo(ack.Building));
				}
				else
				{
					RefreshGuildBuildingInfo(guildBuildingByType, ack.Building);
				}
				// Bumping the version makes the next building info ack rebuild the list from
				// server data.
				guildSolarSystemInfoClient.m_buildingVersion++;
			}
			if (m_guild != null)
			{
				m_guild.OnGuildBuildingRecycleAck(ack);
			}
		}

		/// <summary>
		/// Returns null for systems never seen in any ack.
		/// </summary>
		public GuildSolarSystemInfoClient GetGuildSolarSystemInfo(int solarSystemId)
		{
			GuildSolarSystemInfoClient value;
			if (m_guildSolarSystemCachedInfos.TryGetValue(solarSystemId, out value))
			{
				return value;
			}
			return null;
		}
		
		/// <summary>
		/// Returns false for uncached systems and while 60 seconds or less have passed since the
		/// last basic update. For example, an update at t and a check at t+45s gives false, while a
		/// check at t+61s gives true.
		/// </summary>
		public bool CheckGuildSolarSystemBasicInfoValid(int solarSystemId, DateTime currTime)
		{
			GuildSolarSystemInfoClient guildSolarSystemInfo = GetGuildSolarSystemInfo(solarSystemId);
			if (guildSolarSystemInfo == null)
			{
				return false;
			}
			if ((currTime - guildSolarSystemInfo.m_basicStaticInfoLastUpdateTime).TotalSeconds <= 60.0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Same 60-second rule as the basic check, measured from the building info timestamp.
		/// </summary>
		public bool CheckGuildSolarSystemBuildingInfoValid(int solarSystemId, DateTime currTime)
		{
			GuildSolarSystemInfoClient guildSolarSystemInfo = GetGuildSolarSystemInfo(solarSystemId);
			if (guildSolarSystemInfo == null)
			{
				return false;
			}
			if ((currTime - guildSolarSystemInfo.m_buildingInfoLastUpdateTime).TotalSeconds <= 60.0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Same 60-second rule, measured from the battle info timestamp.
		/// </summary>
		public bool CheckGuildSolarSystemBattleInfoValid(int solarSystemId, DateTime currTime)
		{
			GuildSolarSystemInfoClient guildSolarSystemInfo = GetGuildSolarSystemInfo(solarSystemId);
			if (guildSolarSystemInfo == null)
			{
				return false;
			}
			if ((currTime - guildSolarSystemInfo.m_battleInfoLastUpdateTime).TotalSeconds <= 60.0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Overwrites the listed fields of the existing object in place, so other references to
		/// that building info see the change. Status start and end times arrive as ticks.
		/// </summary>
		private void RefreshGuildBuildingInfo(GuildBuildingInfo buildInfo, ProGuildBuildingInfo proBuildInfo)
		{
			buildInfo.m_buildingType = (GuildBuildingType)proBuildInfo.Type;
			buildInfo.m_solarSystemId = proBuildInfo.SolarSystemId;
			buildInfo.m_instanceId = proBuildInfo.InstanceId;
			buildInfo.m_level = proBuildInfo.Level;
			buildInfo.m_status = (GuildBuildingStatus)proBuildInfo.Status;
			buildInfo.m_shieldMax = proBuildInfo.ShieldMax;
			buildInfo.m_armorMax = proBuildInfo.ArmorMax;
			buildInfo.m_currStatusStartTime = new DateTime(proBuildInfo.CurrStatusStartTime);
			buildInfo.m_currStatusEndTime = new DateTime(proBuildInfo.CurrStatusEndTime);
		}

		/// <summary>
		/// Starfields without stored data report version 0.
		/// </summary>
		public uint GetStarfieldGuildBattleStatusDataVersion(int starfieldId)
		{
			uint value;
			if (!m_solarSytemGuildBattleStatusDataVersionDict.TryGetValue(starfieldId, out value))
			{
				value = 0u;
			}
			return value;
		}

		/// <summary>
		/// Null when no status has been stored for the starfield.
		/// </summary>
		public Dictionary<int, ProSolarSystemGuildBattleStatusInfo> GetStarfieldGuildBattleStatus(int starfieldId)
		{
			Dictionary<int, ProSolarSystemGuildBattleStatusInfo> value;
			m_solarSystemGuildBattleStatusDict.TryGetValue(starfieldId, out value);
			return value;
		}

		/// <summary>
		/// An update is skipped only when a non-zero incoming version equals the stored one.
		/// Version 0 always forces a refresh, including for a starfield that has not been seen
		/// before. Otherwise the starfield's status map is replaced with a new one, not merged.
		/// </summary>
		public void UpdateGuildCurrStarfieldGuildBattleInfo(int starfieldId, uint dataVersion, List<ProSolarSystemGuildBattleStatusInfo> stateInfoList)
		{
			uint value;
			if (!m_solarSytemGuildBattleStatusDataVersionDict.TryGetValue(starfieldId, out value))
			{
				value = 0u;
			}
			if (dataVersion != 0 && value == dataVersion)
			{
				return;
			}
			m_solarSytemGuildBattleStatusDataVersionDict[starfieldId] = dataVersion;
			Dictionary<int, ProSolarSystemGuildBattleStatusInfo> dictionary = new Dictionary<int, ProSolarSystemGuildBattleStatusInfo>();
			foreach (ProSolarSystemGuildBattleStatusInfo stateInfo in stateInfoList)
			{
				// Dictionary.Add throws if two entries share a SolarSystemId.
				dictionary.Add(stateInfo.SolarSystemId, stateInfo);
			}
			m_solarSystemGuildBattleStatusDict[starfieldId] = dictionary;
		}

		/// <summary>
		/// Checks run in order. A system missing from the stored status gives
		/// DisablePlayerSovereignty. An active battle gives InBattleStatus. A next battle time
		/// later than the current server time gives WaitForBattle. Anything else gives
		/// EnablePlayerSovereignty.
		/// </summary>
		public SolarSystemGuildBattleStatus GetSolarSystemGuildBattleStatus(int starfieldId, int solarSyatemId)
		{
			Dictionary<int, ProSolarSystemGuildBattleStatusInfo> solarSystemStatusDict;
			ProSolarSystemGuildBattleStatusInfo statusInfo;
			if (m_solarSystemGuildBattleStatusDict.TryGetValue(starfieldId, out solarSystemStatusDict) && solarSystemStatusDict.TryGetValue(solarSyatemId, out statusInfo))
			{
				if (statusInfo.InBattleStatus)
				{
					return SolarSystemGuildBattleStatus.InBattleStatus;
				}
				long nextSovereignBattleStartMinTime = statusInfo.NextSovereignBattleStartMinTime;
				DateTime currServerTime = PlayerCtxClient.GetCurrServerTime();
				// Both sides are compared as ticks, and the server clock comes from
				// PlayerCtxClient rather than local time.
				if (nextSovereignBattleStartMinTime > currServerTime.Ticks)
				{
					return SolarSystemGuildBattleStatus.WaitForBattle;
				}
				return SolarSystemGuildBattleStatus.EnablePlayerSovereignty;
			}
			return SolarSystemGuildBattleStatus.DisablePlayerSovereignty;
		}

		public void UpdateGuildSolarSystemDelegateMissionRewardMulti(int solarSystemId, float rewardMulti)
		{
			// Overwrites any earlier multiplier for the system.
			m_solarSystemDelegateMissionRewardMultiDict[solarSystemId] = rewardMulti;
		}

		/// <summary>
		/// Systems with no stored multiplier return 0, not 1.
		/// </summary>
		public float GetGuildSolarSystemDelegateMissionRewardMulti(int solarSystemId)
		{
			float value;
			if (!m_solarSystemDelegateMissionRewardMultiDict.TryGetValue(solarSystemId, out value))
			{
				value = 0f;
			}
			return value;
		}

		/// <summary>
		/// Overwrites today's donation count with the given value instead of adding to it, then
		/// writes the info back to the data container.
		/// </summary>
		public void UpdateCompensationDonateToday(string playerUserId,int count)
		{
			GuildMemberDynamicInfo selfMemberDynamicInfo = m_guildPlayerDC.GetSelfMemberDynamicInfo();
			selfMemberDynamicInfo.m_compensationDonateToday = count;
			m_guildPlayerDC.UpdateSelfMemberDynamicInfo(selfMemberDynamicInfo);
		}

		/// <summary>
		/// Adds contributionAdd to both the total and the weekly contribution and counts one more
		/// donation today, then stores the info. For example, a total of 100 with an add of 20
		/// becomes 120. The compensation itself is updated in m_guild only when it exists.
		/// </summary>
		public void DonateCompensation(LossCompensation compensation, string playerUserId, long contributionAdd)
		{
			GuildMemberDynamicInfo selfMemberDynamicInfo = m_guildPlayerDC.GetSelfMemberDynamicInfo();
			selfMemberDynamicInfo.m_contribution += contributionAdd;
			selfMemberDynamicInfo.m_contributionCurrWeek += contributionAdd;
			selfMemberDynamicInfo.m_compensationDonateToday += 1;
			m_guildPlayerDC.UpdateSelfMemberDynamicInfo(selfMemberDynamicInfo);
			if (m_guild != null)
			{
				m_guild.UpdateCompensation(compensation);
			}
		}

		public void RefreshCompensationList(List<LossCompensation> compensations, int version)
		{
			if (m_guild != null)
			{
				m_guild.RefreshCompensationList(compensations, version);
			}
		}

		public int GetCompensationListVersion()
		{
			return m_guild.GetCompensationListVersion();
		}

		public void UpdateCompensation(LossCompensation compensation)
		{
			if (m_guild != null)
			{
				m_guild.UpdateCompensation(compensation);
			}
		}

		public void AddCompensation(LossCompensation compensation)
		{
			if (m_guild != null)
			{
				m_guild.AddCompensation(compensation);
			}
		}

		public void SetAutoCompensation(bool isAuto)
		{
			if (m_guild != null)
			{
				m_guild.SetAutoCompensation(isAuto);
			}
		}

		/// <summary>
		/// Returns a new list, so callers can change it without touching the guild's list. Ship
		/// type 0 returns every compensation. Any other type keeps entries whose first lost item's
		/// id maps to a space ship config of that type, so each entry is expected to have at least
		/// one lost item.
		/// </summary>
		public List<LossCompensation> GetCompensationListByShipType(EllaLio.ConfigData.ShipType shipType)
		{
			if (m_guild == null)
			{
				return null;
			}
			List<LossCompensation> compensationList = m_guild.GetCompensationList();
			List<LossCompensation> list = new List<LossCompensation>();
			if (shipType == 0)
			{
				list.AddRange(compensationList);
			}
			else
			{
				foreach (LossCompensation item in compensationList)
				{
					int id = item.m_lostItemList[0].m_item.m_item.m_id;
					ConfigDataSpaceShipInfo configDataSpaceShipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(id);
					if (configDataSpaceShipInfo.Type == shipType)
					{
						list.Add(item);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Has no effect when there is no guild object.
		/// </summary>
		public void CloseCompensation(ulong instanceId, CompensationCloseReason reason)
		{
			if (m_guild != null)
			{
				m_guild.CloseCompensation(instanceId, reason);
			}
		}

		/// <summary>
		/// Reads the count kept by UpdateCompensationDonateToday and DonateCompensation.
		/// </summary>
		public int GetDonateTimesToday()
		{
			GuildMemberDynamicInfo selfMemberDynamicInfo = m_guildPlayerDC.GetSelfMemberDynamicInfo();
			return selfMemberDynamicInfo.m_compensationDonateToday;
		}
	}
}
