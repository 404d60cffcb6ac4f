/*
 * Client-side access to star map guild occupation data. Initialize must run first: it takes the
 * data container and GDB helper from the player context and builds StarMapGuildOccupyInfoManager,
 * to which most methods forward. The class itself keeps only a per-star-field timestamp dictionary
 * that callers read and write to throttle refreshes. It also works out from config data whether a
 * solar system can be occupied and which NPC guild holds a system that no player guild occupies.
 */
#region using

using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

#endregion using




namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockStarMapGuildOccupyClient
    {
        /// <summary>
        /// Seconds a star field's recorded check time stays fresh.
        /// </summary>
        private const int StarFieldInfoTimeOutCD = 60;

        /// <summary>
        /// Written only by UpdateStarMapGuildOccupyInfo4StarFieldTimeOut; nothing shown removes
        /// entries.
        /// </summary>
        protected Dictionary<int, DateTime> m_starFieldLastCheckTimeDict = new Dictionary<int, DateTime>();

        protected ILBPlayerContext m_playerCtx;
        protected IStarMapGuildOccupyDataContainer m_dc;
        protected StarMapGuildOccupyInfoManager m_starMapGuildOccupyInfoManager;

        public void Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_playerCtx = lbPlayerCtx;
            m_dc = lbPlayerCtx.GetStartMapGuildOccupyDC();
            m_starMapGuildOccupyInfoManager = new StarMapGuildOccupyInfoManager(m_dc,lbPlayerCtx.GetGDBHelper());
            m_starMapGuildOccupyInfoManager.Initialize();
        }

        /// <summary>
        /// An unrecorded field always counts as timed out. If recorded at 12:00:00, a check at
        /// 12:01:00 gives false because the test is strictly greater, and 12:01:01 gives true.
        /// </summary>
        public bool IsStarMapGuildOccupyInfo4StarFieldTimeOut(int starFieldId,DateTime currTime)
        {
            if (m_starFieldLastCheckTimeDict.ContainsKey(starFieldId))
            {
                return currTime > m_starFieldLastCheckTimeDict[starFieldId].AddSeconds(StarFieldInfoTimeOutCD); 
            }

            return true;
        }

        /// <summary>
        /// Overwrites any earlier time, restarting the 60-second window for that field.
        /// </summary>
        public void UpdateStarMapGuildOccupyInfo4StarFieldTimeOut(int starFieldId,DateTime currTime)
        {
            m_starFieldLastCheckTimeDict[starFieldId] = currTime;
        }

        

        public void StarMapGuildOccupyStaticInfoUpdate(StarMapGuildOccupyStaticInfo info)
        {
            m_starMapGuildOccupyInfoManager.StarMapGuildOccupyStaticInfoUpdate(info);
        }

        public void StarMapGuildOccupyDynamicInfoUpdate(StarMapGuildOccupyDynamicInfo info)
        {
            m_starMapGuildOccupyInfoManager.StarMapGuildOccupyDynamicInfoUpdate(info);
        }

        /// <summary>
        /// Returns 0 when the manager has no info, so a missing record reads as version 0.
        /// </summary>
        public ushort GetStarFieldGuildOccupyStaticInfoVersion(int starFieldId)
        {
            var info = m_starMapGuildOccupyInfoManager.GetStarMapGuildOccupyStaticInfo(starFieldId);
            if(info != null)
            {
                return info.m_version;
            }
            return 0;
        }

        public ushort GetStarFieldGuildOccupyDynamicInfoVersion(int starFieldId)
        {
            var info = m_starMapGuildOccupyInfoManager.GetStarMapGuildOccupyDynamicInfo(starFieldId);
            if(info != null)
            {
                return info.m_version;
            }
            return 0;
        }

        public StarMapGuildOccupyStaticInfo GetStarMapGuildOccupyStaticInfo(int starFieldId)
        {
            return m_starMapGuildOccupyInfoManager.GetStarMapGuildOccupyStaticInfo(starFieldId);
        }

        public StarMapGuildOccupyDynamicInfo GetStarMapGuildOccupyDynamicInfo(int starFieldId)
        {
            return m_starMapGuildOccupyInfoManager.GetStarMapGuildOccupyDynamicInfo(starFieldId);
        }

        /// <summary>
        /// Occupiable only when the security level's absolute value is below 0.1; e.g. 0.05 or
        /// -0.09 pass, 0.1 does not.
        /// </summary>
        public bool IsSolarSystemOccupyable(int solarSystemId)
        {
            var info = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemId);
            float secLevel = CommonLogicUtil.GetSolarSystemSecurityLevel(solarSystemId, info);
            return Math.Abs(secLevel) < 0.1d;
        }

        /// <summary>
        /// A manager result of 0 means no occupying guild is recorded. The method then falls back
        /// to the default NPC guild for the system's culture and sets isNpcGuild. A system missing
        /// from the GDB data returns 0 with isNpcGuild false.
        /// </summary>
        public UInt32 GetSolarSystemOccpuyGuild(int solarSystemId,out bool isNpcGuild)
        {
            isNpcGuild = false;
            var guildId = m_starMapGuildOccupyInfoManager.GetSolarSystemOccpuyGuild(solarSystemId);
            if (guildId == 0)
            {
                var solarSystemGdbInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemId);
                if (solarSystemGdbInfo != null)
                {
                    isNpcGuild = true;
                    int culture = solarSystemGdbInfo.EditorChannelInfo.Culture;
                    // The culture comes from the solar system's editor channel info and selects
                    // the default NPC guild config.
                    ConfigDataNpcGuildInfo  npcGuildInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcGuildInfo((int) CommonLogicUtil.GetDefaultNpcGuildIdByCulture(culture));
                    guildId = (uint)npcGuildInfo.ID;
                }
            }
            return guildId;
        }

        public StarMapGuildOccupyDynamicInfo.SolarSystemDynamicInfo GetSolarSystemDynamicInfo(int solarSystemId)
        {
            return m_starMapGuildOccupyInfoManager.GetSolarSystemDynamicInfo(solarSystemId);
        }

        public StarMapGuildSimpleInfo GetStarMapGuildSimpleInfo(uint guildId)
        {
            return m_starMapGuildOccupyInfoManager.GetStarMapGuildSimpleInfo(guildId);
        }

        public StarMapAllianceSimpleInfo GetStarMapAllianceSimpleInfo(uint allianceId)
        {
            return m_starMapGuildOccupyInfoManager.GetStarMapAllianceSimpleInfo(allianceId);
        }

        public Dictionary<int, uint> GetStarMapSolarSystemGuildOccupyDict()
        {
            return m_starMapGuildOccupyInfoManager.GetStarMapSolarSystemGuildOccupyDict();
        } 
    }
}
