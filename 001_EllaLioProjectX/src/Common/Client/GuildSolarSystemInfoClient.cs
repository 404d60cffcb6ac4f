/*
 * Extends the protocol's GuildSolarSystemInfo with client-side caches: occupying guild details,
 * extra building info and battle sync data. Each cache has its own last-update time, starting at
 * DateTime.MinValue. Every lookup scans its list in a straight line and returns the first match. A
 * null list or no match gives null, or false, so callers must expect data that has not arrived
 * yet. GetSovereignBattleSimpleInfo turns the first sovereign-type battle into a
 * SovereignBattleSimpleInfo, converting the protocol's tick counts into DateTime values.
 */
#region using

using EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;

#endregion using


using EllaLio.ZendaNex.Runtime.Resource;



namespace EllaLio.ProjectX.Common.Client
{
    [Serializable]
    public class GuildSolarSystemInfoClient : GuildSolarSystemInfo
    {
        /// <summary>
        /// DateTime.MinValue is earlier than any real time, so any real update time compares later
        /// than it.
        /// </summary>
        public DateTime m_basicStaticInfoLastUpdateTime = DateTime.MinValue;

        public OccupyGuildInfo m_occupyGuildInfo = new OccupyGuildInfo();

        public DateTime m_buildingInfoLastUpdateTime = DateTime.MinValue;
        /// <summary>
        /// May stay null; each lookup below checks for null before scanning.
        /// </summary>
        public List<ProGuildBuildingExInfo> m_buildingExInfos;

        public DateTime m_battleInfoLastUpdateTime = DateTime.MinValue;
        /// <summary>
        /// Also searched for sovereign battles and for building battles nested inside each battle.
        /// </summary>
        public List<ProGuildBattleClientSyncInfo> m_battleInfos;

        [Serializable]
        public class OccupyGuildInfo
        {
            public uint m_guildId;
            public string m_guildCodeName;
            public string m_guildName;
            public string m_occupiedGuildManifesto;
            public GuildLogoInfo m_guildLogoInfo;
            public bool m_isOccupiedByNpc;
        }

        /// <summary>
        /// Matches on InstanceId and returns the first hit in list order.
        /// </summary>
        public ProGuildBuildingExInfo GetBuildingExInfoByBuildingInstanceId(ulong instanceId)
        {
            if(m_buildingExInfos != null)
            {
                foreach(var info in m_buildingExInfos)
                {
                    if(info.InstanceId == instanceId)
                    {
                        return info;
                    }
                }
            }
            return null;
        }

        public ProGuildBattleClientSyncInfo GetBattleInfoByBattleInstanceId(ulong instanceId)
        {
            if(m_battleInfos != null)
            {
                foreach(var info in m_battleInfos)
                {
                    if(info.InstanceId == instanceId)
                    {
                        return info;
                    }
                }
            }
            return null;
        }

        public SovereignBattleSimpleInfo GetSovereignBattleSimpleInfo()
        {
            if(m_battleInfos != null)
            {
                foreach(var battleInfo in m_battleInfos)
                {
                    // BattleType is stored as an int, so the enum is cast to compare; only the
                    // first sovereign battle in the list is used.
                    if(battleInfo.BattleType == (int)GuildBattleType.SovereignBattle)
                    {
                        // StatTime and the status times are tick counts passed to DateTime(long);
                        // a value of 0 gives DateTime.MinValue.
                        var info = new SovereignBattleSimpleInfo
                        {
                            m_attackerGuildInfo = CommonLogicUtil.Convert2GuildSimplestInfo(battleInfo.AttackerGuild),
                            m_defenderGuildInfo = CommonLogicUtil.Convert2GuildSimplestInfo(battleInfo.DefenderGuild),
                            m_npcGuildConfigId = battleInfo.NpcGuildConfigId,
                            m_startTime = new DateTime(battleInfo.StatTime),
                            m_status = (GuildBattleStatus)battleInfo.Status,
                            m_currStatusStartTime = new DateTime(battleInfo.CurrStatusStartTime),
                            m_currStatusEndTime = new DateTime(battleInfo.CurrStatusEndTime)
                        };
                        return info;
                    }
                }
            }
            return null;
        }

        public ProGuildBuildingBattleClientSyncInfo GetBuildingBattleInfoByBuildingInstanceId(ulong instanceId)
        {
            if(m_battleInfos != null)
            {
                foreach(var battleInfo in m_battleInfos)
                {
                    // Searches the building battles of every battle in turn; BuildingBattleInfos
                    // itself is read without a null check.
                    foreach(var buildingBattleInfo in battleInfo.BuildingBattleInfos)
                    {
                        if(buildingBattleInfo.InstanceId == instanceId)
                        {
                            return buildingBattleInfo;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the same test as GetSovereignBattleSimpleInfo, so it is true exactly when that
        /// method returns non-null.
        /// </summary>
        public bool IsInSovereignBattle()
        {
            if(m_battleInfos != null)
            {
                foreach(var battleInfo in m_battleInfos)
                {
                    if(battleInfo.BattleType == (int)GuildBattleType.SovereignBattle)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

    }
}
