/*
 * Serializable data about guild effects in solar systems: anti-teleport effect timings, teleport
 * tunnel effects with a client-side extension that carries flagship details, one solar system's
 * building list with lookups, and the buff and property effects buildings give. Only
 * GuildSolarSystemInfo has logic, which is two linear lookups over its building list.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class GuildAntiTeleportEffectInfo
	{
        public GuildAntiTeleportEffectInfo()
        {
            this.m_antiTeleportEffectStartTime = DateTime.MinValue;
            this.m_antiTeleportEffectEndTime = DateTime.MinValue;
            this.m_antiTeleportEffectCDEndTime = DateTime.MinValue;
        }

		/// <summary>
		/// Takes the id, the solar system id and all three times from info, so the copy matches the
		/// source field for field.
		/// </summary>
		public GuildAntiTeleportEffectInfo(GuildAntiTeleportEffectInfo info)
		{
            this.m_antiTeleportEffectStartTime = DateTime.MinValue;
            this.m_antiTeleportEffectEndTime = DateTime.MinValue;
            this.m_antiTeleportEffectCDEndTime = DateTime.MinValue;
            this.m_instanceId = info.m_instanceId;
			this.m_solarSystemId = info.m_solarSystemId;
			this.m_antiTeleportEffectStartTime = info.m_antiTeleportEffectStartTime;
			this.m_antiTeleportEffectEndTime = info.m_antiTeleportEffectEndTime;
			this.m_antiTeleportEffectCDEndTime = info.m_antiTeleportEffectCDEndTime;
		}

		public ulong m_instanceId;
		public int m_solarSystemId;
		public DateTime m_antiTeleportEffectStartTime; //无效起始时间
		public DateTime m_antiTeleportEffectEndTime; // 无效结束时间
		public DateTime m_antiTeleportEffectCDEndTime; // 抗跃迁干扰CD
	}

	[Serializable]
	public class GuildTeleportTunnelEffectInfo
	{
		public GuildTeleportTunnelEffectInfo()
		{
		}

		/// <summary>
		/// Copies only the four base fields. When info is a GuildTeleportTunnelEffectInfoClient,
		/// its anti-teleport flag and flagship extra info are not carried over.
		/// </summary>
		public GuildTeleportTunnelEffectInfo(GuildTeleportTunnelEffectInfo info)
		{
			this.m_instanceId = info.m_instanceId;
			this.m_solarSystemId = info.m_solarSystemId;
			this.m_teleportDistance = info.m_teleportDistance;
			this.m_isCreatedByFlagShip = info.m_isCreatedByFlagShip;
		}

		public ulong m_instanceId;
		public int m_solarSystemId;
		public float m_teleportDistance;
		public bool m_isCreatedByFlagShip;
	}

	[Serializable]
	public class GuildTeleportTunnelEffectInfoClient : GuildTeleportTunnelEffectInfo
	{
        public GuildTeleportTunnelEffectInfoClient()
        {
		}
		/// <summary>
		/// Client-side extension: it adds an anti-teleport limit flag and a
		/// GuildFlagShipTeleportEffectExtraInfo reference, which starts null.
		/// </summary>
		public bool m_isLimitedByAntiTeleport;
		public GuildFlagShipTeleportEffectExtraInfo m_flagShipExtraInfo;
	}

	[Serializable]
	public class GuildFlagShipTeleportEffectExtraInfo
	{
        public GuildFlagShipTeleportEffectExtraInfo()
        {
        }
		public int m_flagShipSceneConfId;
		public string m_flagShipGuildCodeName;
		public string m_flagShipDriverName;
	}

	[Serializable]
	public class GuildSolarSystemInfo
	{
		public GuildSolarSystemInfo()
		{
			m_buildingList = new List<GuildBuildingInfo>();
		}

		public int m_solarSystemId;
		public DateTime m_nextSovereignBattleStartMinTime;
		public ushort m_version;
		public int m_flourishValue;
		public ushort m_buildingVersion;
		public List<GuildBuildingInfo> m_buildingList;

		/// <summary>
		/// Returns the first building in list order whose type matches, or null. With containsLost
		/// false, Offline buildings are skipped, so an offline building of that type never hides a
		/// later online one.
		/// </summary>
		public GuildBuildingInfo GetGuildBuildingByType(GuildBuildingType type, bool containsLost)
		{
			foreach (var guildBuildingInfo in this.m_buildingList)
			{
				if (!containsLost && guildBuildingInfo.m_status == GuildBuildingStatus.Offline)
					continue;

				if (guildBuildingInfo.m_buildingType == type)
					return guildBuildingInfo;
			}

			return null;
		}

		/// <summary>
		/// Runs the same scan as GetGuildBuildingByType but matches on instance id. With
		/// containsLost false, an Offline building with that id yields null.
		/// </summary>
		public GuildBuildingInfo GetGuildBuildingByInstanceId(ulong instanceId, bool containsLost)
		{
			foreach (var guildBuildingInfo in this.m_buildingList)
			{
				if (!containsLost && guildBuildingInfo.m_status == GuildBuildingStatus.Offline)
					continue;

				if (guildBuildingInfo.m_instanceId == instanceId)
					return guildBuildingInfo;
			}

			return null;
		}
	}

	[Serializable]
	public class GuildBuildingSolarSystemEffectInfo
	{
		/// <summary>
		/// All four collections start empty. The three lists hold ints for player, mining and flag
		/// ships, and the dictionary maps an int key to a float.
		/// </summary>
		public GuildBuildingSolarSystemEffectInfo()
		{
			this.m_effectBufListForPlayerShip = new List<int>();
			this.m_effectBufListForMiningShip = new List<int>();
			this.m_effectBufListForFlagShip = new List<int>();
			this.m_effectGuildPropertiesDic = new Dictionary<int, float>();
		}

		public List<int> m_effectBufListForPlayerShip;
		public List<int> m_effectBufListForMiningShip;
		public List<int> m_effectBufListForFlagShip;
		public Dictionary<int, float> m_effectGuildPropertiesDic;
	}
}
