/*
 * Persistent state of one guild building: type, star system, instance id, level, status with its
 * time window, max shield and armor, scene position, the battle it is in, and a map from spying
 * guilds to their end times. The copy constructor duplicates the scalar fields and the position.
 */
using System;
using System.Collections.Generic;
using Dest.Math;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildBuildingInfo
    {
        public ConfigData.GuildBuildingType m_buildingType;
        public int m_solarSystemId;
        public ulong m_instanceId;
        public int m_level;
        public GuildBuildingStatus m_status;
        public float m_shieldMax;
        public float m_armorMax;
        public DateTime m_currStatusStartTime;
        public DateTime m_currStatusEndTime;
        public Vector3D m_sceneLocation; // 建筑在场景中的位置
        public ulong m_battleInstanceId;
        public Dictionary<uint, DateTime> m_spyGuildDic; // 潜伏在建筑里的军团的军团ID->结束潜伏时间

        public GuildBuildingInfo()
        {
            m_spyGuildDic = new Dictionary<uint, DateTime>();
        }

        /// <summary>
        /// A null info throws on the first field read.
        /// </summary>
        public GuildBuildingInfo(GuildBuildingInfo info)
        {
            // The copy starts with a new, empty spy map and takes no entries from info.
            m_spyGuildDic = new Dictionary<uint, DateTime>();
            m_buildingType = info.m_buildingType;
            m_solarSystemId = info.m_solarSystemId;
            m_instanceId = info.m_instanceId;
            m_level = info.m_level;
            m_status = info.m_status;
            m_shieldMax = info.m_shieldMax;
            m_armorMax = info.m_armorMax;
            m_currStatusStartTime = info.m_currStatusStartTime;
            m_currStatusEndTime = info.m_currStatusEndTime;
            m_sceneLocation = info.m_sceneLocation;
            m_battleInstanceId = info.m_battleInstanceId;
        }
    }
}
