using System.Collections.Generic;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        public partial class GuildSolarSystemInfoListDataContainer
        {
            /// <summary>
            /// Replaces the building with the same instance id in the building's solar system, or
            /// adds it there; a building of a system the guild does not hold is ignored.
            /// </summary>
            public void UpdateSolarSystemBuilding(GuildBuildingInfo info)
            {
                if (info == null)
                {
                    return;
                }
                GuildSolarSystemInfo solarSystemInfo = GetSolarSystemInfo(info.m_solarSystemId);
                if (solarSystemInfo == null)
                {
                    return;
                }
                if (solarSystemInfo.m_buildingList == null)
                {
                    solarSystemInfo.m_buildingList = new List<GuildBuildingInfo>();
                }
                int index = solarSystemInfo.m_buildingList.FindIndex(building => building.m_instanceId == info.m_instanceId);
                if (index >= 0)
                {
                    solarSystemInfo.m_buildingList[index] = info;
                }
                else
                {
                    solarSystemInfo.m_buildingList.Add(info);
                }
                SetDirty();
            }

            public void RemoveSolarSystemBuilding(int solarSystemId, ulong instanceId)
            {
                GuildSolarSystemInfo solarSystemInfo = GetSolarSystemInfo(solarSystemId);
                if (solarSystemInfo == null || solarSystemInfo.m_buildingList == null)
                {
                    return;
                }
                SetDirtyWhen(solarSystemInfo.m_buildingList.RemoveAll(building => building.m_instanceId == instanceId) > 0);
            }

            /// <summary>
            /// A system already held is replaced by the new info.
            /// </summary>
            public void AddOccupiedSolarSystem(GuildSolarSystemInfo info)
            {
                if (info == null)
                {
                    return;
                }
                m_solarSystemInfoList.RemoveAll(solarSystem => solarSystem.m_solarSystemId == info.m_solarSystemId);
                m_solarSystemInfoList.Add(info);
                SetDirty();
            }

            public void RemoveOccupiedSolarSystem(int solarSystemId)
            {
                SetDirtyWhen(m_solarSystemInfoList.RemoveAll(solarSystem => solarSystem.m_solarSystemId == solarSystemId) > 0);
            }

            /// <summary>
            /// The versions of the occupied solar system's dynamic data and building list as the
            /// server last sent them; an unknown solar system is ignored.
            /// </summary>
            public void UpdateSolarSystemVersionInfo(int solarSystemId, ushort dynamicDataVersion, ushort buildingDataVersion)
            {
                GuildSolarSystemInfo info = GetSolarSystemInfo(solarSystemId);
                if (info == null)
                {
                    return;
                }
                info.m_version = dynamicDataVersion;
                info.m_buildingVersion = buildingDataVersion;
                SetDirty();
            }

            private GuildSolarSystemInfo GetSolarSystemInfo(int solarSystemId)
            {
                return m_solarSystemInfoList.Find(solarSystem => solarSystem.m_solarSystemId == solarSystemId);
            }
        }
    }
}
