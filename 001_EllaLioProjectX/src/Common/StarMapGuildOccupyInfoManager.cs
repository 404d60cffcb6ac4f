/*
 * Keeps in-memory lookups of which guild and alliance occupy each solar system. It also holds the
 * guild and alliance summaries shown on the star map and each solar system's dynamic info, all
 * mirrored from the star map occupy data container. Initialize loads these from the container for
 * every starfield listed in the galaxy info. Each write goes through the container first, then
 * stores the container's returned or confirmed result in the matching dictionary, so the cache
 * follows what the container accepted. OnTick asks the container to save to the database at most
 * once every 120 seconds, and per-starfield info is read straight from the container rather than
 * the cache.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Contexts;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;
using EllaLio.Utils;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 星图上公会占领信息管理
    /// </summary>
    [SynchronizationAttribute]
    public class StarMapGuildOccupyInfoManager
    {
        /// <summary>
        /// Handles every write and serves per-starfield static and dynamic info; the dictionaries
        /// below are built from what it returns.
        /// </summary>
        private readonly IStarMapGuildOccupyDataContainer m_dc;
        private readonly GDBHelper m_gdbHelper;

        /// <summary>
        /// Maps solar system id to occupying guild id. GetSolarSystemOccpuyGuild reads it, and
        /// GetStarMapSolarSystemGuildOccupyDict exposes it whole.
        /// </summary>
        private readonly Dictionary<int, uint> m_solarSystemGuildOccupyDict;
        private readonly Dictionary<int, uint> m_solarSystemAllianceOccupyDict;
        private readonly Dictionary<int, StarMapGuildOccupyDynamicInfo.SolarSystemDynamicInfo> m_solarSystemDynamicInfoDict;
        /// <summary>
        /// Guild and alliance summaries keyed by their ids, merged across all starfields.
        /// </summary>
        private readonly Dictionary<uint, StarMapGuildSimpleInfo> m_guildSimpleInfoDict;
        private readonly Dictionary<uint, StarMapAllianceSimpleInfo> m_allianceSimpleInfoDict;


        /// <summary>
        /// Seconds between database saves: 2 * 60 = 120.
        /// </summary>
        protected const int StarMapGuildOccupySaveDBTimeCD = 2 * 60;

        /// <summary>
        /// Starts at DateTime.MinValue, so the first OnTick saves at once.
        /// </summary>
        protected DateTime m_lastSaveDBTime;

        public StarMapGuildOccupyInfoManager(IStarMapGuildOccupyDataContainer dc, GDBHelper gdbHelper)
        {
            m_dc = dc;
            m_gdbHelper = gdbHelper;
            m_solarSystemGuildOccupyDict = new Dictionary<int, uint>();
            m_solarSystemAllianceOccupyDict = new Dictionary<int, uint>();
            m_solarSystemDynamicInfoDict = new Dictionary<int, StarMapGuildOccupyDynamicInfo.SolarSystemDynamicInfo>();
            m_guildSimpleInfoDict = new Dictionary<uint, StarMapGuildSimpleInfo>();
            m_allianceSimpleInfoDict = new Dictionary<uint, StarMapAllianceSimpleInfo>();
        }

        /// <summary>
        /// Call once on a fresh manager, since it merges every starfield into the same
        /// dictionaries. A starfield with no static or no dynamic info skips that part. It always
        /// returns true.
        /// </summary>
        public bool Initialize()
        {
            List<GDBStarfieldsSimpleInfo> starfieldsInfo = m_gdbHelper.GetGDBGalaxyInfo().Starfields;
            foreach (var starfield in starfieldsInfo)
            {
                StarMapGuildOccupyStaticInfo staticInfo = m_dc.GetStarMapGuildOccupyStaticInfo(starfield.Id);
                if (staticInfo != null)
                {
                    foreach (var occupyInfo in staticInfo.m_guildOccupyInfoList)
                    {
                        foreach (var solarSystemId in occupyInfo.m_solarSystemIdList)
                        {
                            // Add throws on a repeated solar system id, so each solar system may
                            // appear under at most one guild across all loaded starfields. The
                            // alliance loop below instead overwrites with the later entry.
                            m_solarSystemGuildOccupyDict.Add(solarSystemId, occupyInfo.m_guildId);
                        }
                    }

                    foreach (var occupyInfo in staticInfo.m_allianceOccupyInfoList)
                    {
                        foreach (var solarSystemId in occupyInfo.m_solarSystemIdList)
                        {
                            m_solarSystemAllianceOccupyDict[solarSystemId] = occupyInfo.m_allianceId;
                        }
                    }

                    foreach (var guildSimpleInfo in staticInfo.m_guildSimpleInfoList)
                    {
                        // When several starfields carry the same guild or alliance, the first one
                        // loaded is kept.
                        if (!m_guildSimpleInfoDict.ContainsKey(guildSimpleInfo.m_guildId))
                        {
                            m_guildSimpleInfoDict.Add(guildSimpleInfo.m_guildId, guildSimpleInfo);
                        }
                    }

                    foreach (var allianceSimpleInfo in staticInfo.m_allianceSimpleInfoList)
                    {
                        if (!m_allianceSimpleInfoDict.ContainsKey(allianceSimpleInfo.m_allianceId))
                        {
                            m_allianceSimpleInfoDict.Add(allianceSimpleInfo.m_allianceId, allianceSimpleInfo);
                        }
                    }
                }

                StarMapGuildOccupyDynamicInfo dynamicInfo = m_dc.GetStarMapGuildOccupyDynamicInfo(starfield.Id);
                if (dynamicInfo != null)
                {
                    foreach (var dynamicSolarSystem in dynamicInfo.m_solarSystemDynamicInfoList)
                    {
                        // Add throws if a solar system id repeats across the dynamic lists of the
                        // loaded starfields.
                        m_solarSystemDynamicInfoDict.Add(dynamicSolarSystem.m_solarSystemId, dynamicSolarSystem);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Saves once at least 120 seconds have passed. With a last save at 10:00:00, a tick at
        /// 10:01:59 does nothing and a tick at 10:02:00 saves. The timer then resets to the tick's
        /// own time, not to the due time.
        /// </summary>
        public void OnTick(DateTime currTime)
        {
            if (currTime >= m_lastSaveDBTime.AddSeconds(StarMapGuildOccupySaveDBTimeCD))
            {
                m_dc.SaveStarMapGuildOccupyInfo2DB();
                m_lastSaveDBTime = currTime;
            }
        }

        public void StarMapGuildOccupyInfoAdd(int starFieldId, int solarSystemId, uint guildId)
        {
            //有些时候添加太快，还没来及移除旧的就添加新的，由外部保证后面add进来的数据为最新的逻辑
            if (m_solarSystemGuildOccupyDict.ContainsKey(solarSystemId))
            {
                // Clears the container's old record for this solar system before adding the new
                // one; the cached value is simply overwritten.
                m_dc.StarMapGuildOccupyInfoRemove(starFieldId, solarSystemId);
            }

            m_dc.StarMapGuildOccupyInfoAdd(starFieldId, solarSystemId, guildId);
            m_solarSystemGuildOccupyDict[solarSystemId] = guildId;
        }

        public void StarMapGuildOccupyInfoRemove(int starFieldId, int solarSystemId, uint guildId)
        {
            // The remove is ignored unless the cache maps this solar system to the same guild.
            // This way a late remove for a guild that has already been replaced cannot drop the
            // newer owner.
            if (!m_solarSystemGuildOccupyDict.ContainsKey(solarSystemId) || m_solarSystemGuildOccupyDict[solarSystemId] != guildId)
            {
                //有可能不一致，由外部保证逻辑的递进关系
                return;
            }

            // The cache entry is dropped only when the container reports a successful removal,
            // keeping the two in step.
            if (m_dc.StarMapGuildOccupyInfoRemove(starFieldId, solarSystemId))
            {
                m_solarSystemGuildOccupyDict.Remove(solarSystemId);
            }
        }

        /// <summary>
        /// Same replace-then-add sequence as for guilds, keyed by alliance.
        /// </summary>
        public void StarMapAllianceOccupyInfoAdd(int starFieldId, int solarSystemId, uint allianceId)
        {
            if (m_solarSystemAllianceOccupyDict.ContainsKey(solarSystemId))
            {
                m_dc.StarMapAllianceOccupyInfoRemove(starFieldId, solarSystemId);
            }

            m_dc.StarMapAllianceOccupyInfoAdd(starFieldId, solarSystemId, allianceId);
            m_solarSystemAllianceOccupyDict[solarSystemId] = allianceId;
        }

        public void StarMapAllianceOccupyInfoRemove(int starFieldId, int solarSystemId, uint allianceId)
        {
            // Ignored unless the cached alliance for this solar system matches.
            if (!m_solarSystemAllianceOccupyDict.ContainsKey(solarSystemId) || m_solarSystemAllianceOccupyDict[solarSystemId] != allianceId)
            {
                return;
            }

            if (m_dc.StarMapAllianceOccupyInfoRemove(starFieldId, solarSystemId))
            {
                m_solarSystemAllianceOccupyDict.Remove(solarSystemId);
            }
        }

        public void StarMapGuildSimpleInfoAddOrUpdate(int starFieldId, StarMapGuildSimpleInfo info)
        {
            // Caches the record the container returns rather than the argument, keyed by that
            // record's guild id.
            StarMapGuildSimpleInfo res = m_dc.StarMapGuildSimpleInfoAddOrUpdate(starFieldId, info);
            m_guildSimpleInfoDict[res.m_guildId] = res;

        }

        public void StarMapAllianceSimpleInfoAddOrUpdate(int starFieldId, StarMapAllianceSimpleInfo info)
        {
            StarMapAllianceSimpleInfo res = m_dc.StarMapAllianceSimpleInfoAddOrUpdate(starFieldId, info);
            m_allianceSimpleInfoDict[res.m_allianceId] = res;
        }

        /// <summary>
        /// Null arguments are passed through to the container unchanged; the cache stores the full
        /// record it returns.
        /// </summary>
        public void StarMapSolarSystemDynamicInfoAddOrUpdate(int starFieldId, int solarSystemId, int? flourishValue, bool? isInGuildBattle)
        {
            StarMapGuildOccupyDynamicInfo.SolarSystemDynamicInfo info =
                m_dc.StarMapSolarSystemDynamicInfoAddOrUpdate(starFieldId, solarSystemId, flourishValue, isInGuildBattle);
            m_solarSystemDynamicInfoDict[solarSystemId] = info;
        }

        /// <summary>
        /// Overwrites cache entries from the container's result. Solar systems, guilds or alliances
        /// missing from it keep their old cached values, so an occupation is never removed here.
        /// </summary>
        public void StarMapGuildOccupyStaticInfoUpdate(StarMapGuildOccupyStaticInfo info)
        {
            StarMapGuildOccupyStaticInfo res = m_dc.StarMapGuildOccupyStaticInfoUpdate(info);
            foreach (var occupyInfo in res.m_guildOccupyInfoList)
            {
                foreach (var solarSystemId in occupyInfo.m_solarSystemIdList)
                {
                    m_solarSystemGuildOccupyDict[solarSystemId] = occupyInfo.m_guildId;
                }
            }

            foreach (var occupyInfo in res.m_allianceOccupyInfoList)
            {
                foreach (var solarSystemId in occupyInfo.m_solarSystemIdList)
                {
                    m_solarSystemAllianceOccupyDict[solarSystemId] = occupyInfo.m_allianceId;
                }
            }

            foreach (var guildSimpleInfo in res.m_guildSimpleInfoList)
            {
                m_guildSimpleInfoDict[guildSimpleInfo.m_guildId] = guildSimpleInfo;
            }

            foreach (var allianceSimpleInfo in res.m_allianceSimpleInfoList)
            {
                m_allianceSimpleInfoDict[allianceSimpleInfo.m_allianceId] = allianceSimpleInfo;
            }
        }

        public void StarMapGuildOccupyDynamicInfoUpdate(StarMapGuildOccupyDynamicInfo info)
        {
            // Only solar systems listed in the returned info are replaced; other cached entries
            // stay.
            StarMapGuildOccupyDynamicInfo res = m_dc.StarMapGuildOccupyDynamicInfoUpdate(info);
            foreach (var dynamicSolarSystem in res.m_solarSystemDynamicInfoList)
            {
                m_solarSystemDynamicInfoDict[dynamicSolarSystem.m_solarSystemId] = dynamicSolarSystem;
            }
        }

        /// <summary>
        /// When the container has nothing for the starfield, this returns null with version 0.
        /// </summary>
        public ProStarMapGuildOccupyStaticInfo GetStarMapGuildOccupyStaticProInfo(int starFieldId, out int version)
        {
            version = 0;
            StarMapGuildOccupyStaticInfo info = m_dc.GetStarMapGuildOccupyStaticInfo(starFieldId);
            if (info == null)
            {
                return null;
            }

            version = info.m_version;
            return CommonLogicUtil.Convert2ProStarMapGuildOccupyStaticInfo(info);
        }

        public ProStarMapGuildOccupyDynamicInfo GetStarMapGuildOccupyDynamicProInfo(int starFieldId, out int version)
        {
            version = 0;
            StarMapGuildOccupyDynamicInfo info = m_dc.GetStarMapGuildOccupyDynamicInfo(starFieldId);
            if (info == null)
            {
                return null;
            }

            version = info.m_version;
            return CommonLogicUtil.Convert2ProStarMapGuildOccupyDynamicInfo(info);
        }

        /// <summary>
        /// Returns 0 when no guild occupies the solar system, since TryGetValue leaves the default
        /// value.
        /// </summary>
        public uint GetSolarSystemOccpuyGuild(int solarSystemId)
        {
            uint guildId;
            m_solarSystemGuildOccupyDict.TryGetValue(solarSystemId, out guildId);
            return guildId;
        }

        /// <summary>
        /// Returns the type's default value when the solar system has no dynamic info cached.
        /// </summary>
        public StarMapGuildOccupyDynamicInfo.SolarSystemDynamicInfo GetSolarSystemDynamicInfo(int solarSystemId)
        {
            StarMapGuildOccupyDynamicInfo.SolarSystemDynamicInfo info;
            m_solarSystemDynamicInfoDict.TryGetValue(solarSystemId, out info);
            return info;
        }

        public StarMapGuildSimpleInfo GetStarMapGuildSimpleInfo(uint guildId)
        {
            StarMapGuildSimpleInfo info;
            if (m_guildSimpleInfoDict.TryGetValue(guildId, out info))
            {
                return info;
            }

            return null;
        }

        public StarMapAllianceSimpleInfo GetStarMapAllianceSimpleInfo(uint allianceId)
        {
            StarMapAllianceSimpleInfo info;
            if (m_allianceSimpleInfoDict.TryGetValue(allianceId, out info))
            {
                return info;
            }

            return null;
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so any change by a caller alters the cache.
        /// </summary>
        public Dictionary<int, uint> GetStarMapSolarSystemGuildOccupyDict()
        {
            return m_solarSystemGuildOccupyDict;
        }

        /// <summary>
        /// Reads the container directly, bypassing the cached dictionaries.
        /// </summary>
        public StarMapGuildOccupyStaticInfo GetStarMapGuildOccupyStaticInfo(int starFieldId)
        {
            return m_dc.GetStarMapGuildOccupyStaticInfo(starFieldId);
        }

        public StarMapGuildOccupyDynamicInfo GetStarMapGuildOccupyDynamicInfo(int starFieldId)
        {
            return m_dc.GetStarMapGuildOccupyDynamicInfo(starFieldId);
        }
    }
}
