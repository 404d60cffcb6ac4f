/*
 * Caches, for each starfield, the quest pool count and the delegate mission pool count of every
 * solar system in it, plus one data version per starfield. UpdateStarfieldPoolInfo swaps in a
 * starfield's whole pair of maps when the incoming version calls for it.
 * UpdateSingleSolarSystemPoolInfo patches one system in place after finding its owning starfield
 * through GDBDataLoader. The lookup methods resolve the starfield the same way, read the cached
 * count, and turn it into a config entry through CommonLogicUtil. Initialize must run before
 * UpdateStarfieldPoolInfo, which reads the server time from the player context.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockSolarSystemPoolCountInfoClient
    {
        private ILBPlayerContext m_lbPlayerCtx;
        /// <summary>
        /// Outer key is starfield id, inner key is solar system id, value is the quest pool count.
        /// </summary>
        private readonly Dictionary<int, Dictionary<int, int>> m_solarSystemQuestPoolCountDict;
        /// <summary>
        /// Same shape as the quest map; both update methods write the two maps together, so a
        /// starfield present in one is present in the other.
        /// </summary>
        private readonly Dictionary<int, Dictionary<int, int>> m_solarSystemDelegateMissionPoolCountDict;
        /// <summary>
        /// Last accepted data version per starfield; a missing entry is read as 0 by both methods
        /// that consult it.
        /// </summary>
        private readonly Dictionary<int, uint> m_solarSytemPoolCountDataVersionDict;
        /// <summary>
        /// Starts at DateTime.MinValue and is overwritten with server time at the end of every
        /// UpdateStarfieldPoolInfo call.
        /// </summary>
        private DateTime m_lastStarfieldPoolCountRefreshTime;
        #region constructor

        public LogicBlockSolarSystemPoolCountInfoClient()
        {
            m_solarSystemQuestPoolCountDict = new Dictionary<int, Dictionary<int, int>>();
            m_solarSystemDelegateMissionPoolCountDict = new Dictionary<int, Dictionary<int, int>>();
            m_solarSytemPoolCountDataVersionDict = new Dictionary<int, uint>();
            m_lastStarfieldPoolCountRefreshTime = DateTime.MinValue;
        }

        #endregion constructor

        #region functions

        /// <summary>
        /// Always returns true; the stored context is dereferenced later in
        /// UpdateStarfieldPoolInfo.
        /// </summary>
        public bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_lbPlayerCtx = lbPlayerCtx;
            return true;
        }

        /// <summary>
        /// Reads the quest map only, and hands back the cached inner dictionary itself, so changes
        /// made by the caller alter the cache.
        /// </summary>
        public bool TryGetStarfieldPoolCountInfo(int starfieldId, out Dictionary<int, int> solarSystemPoolCountInfoDict)
        {
            return m_solarSystemQuestPoolCountDict.TryGetValue(starfieldId, out solarSystemPoolCountInfoDict);
        }

        /// <summary>
        /// Quest counts only; the out value stays 0 and false is returned when either the starfield
        /// or the solar system is not cached.
        /// </summary>
        public bool TryGetSolarSystemPoolCountInfo(int starfieldId, int solarSystemId, out int solarSystemPoolCount)
        {
            Dictionary<int, int> solarSystemDict;
            solarSystemPoolCount = 0;
            if (m_solarSystemQuestPoolCountDict.TryGetValue(starfieldId, out solarSystemDict))
            {
                return solarSystemDict.TryGetValue(solarSystemId, out solarSystemPoolCount);
            }
            return false;
        }

        /// <summary>
        /// Uses no cached counts: the config row is keyed by difficulty level plus one, so a system
        /// at level 2 reads row 3.
        /// </summary>
        public ConfigDataSolarSystemPoolCountInitInfo GetSolarSystemPoolCountInitInfo(int solarSystemId)
        {
            var solarSystemDifficultLebel = CommonLogicUtil.GetSolarSystemDifficultLevel(solarSystemId, null);
            var cfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataSolarSystemPoolCountInitInfo(
                solarSystemDifficultLebel + 1);
            return cfg;
        }

        /// <summary>
        /// The cache is keyed by starfield, so the owning starfield is looked up first; false means
        /// no owner was found (logged), the count is not cached, or no config entry matches the
        /// count.
        /// </summary>
        public bool TryGetSolarSystemQuestPoolCountInfo(int solarSystemId,
            out ConfigDataSolarSystemQuestPoolCountInfo poolCountInfo)
        {
            poolCountInfo = null;
            var baseStarfieldInfo =
                ConfigDataHelper.GDBDataLoader.GetOwnerStarfieldBySolarSystemId(solarSystemId);
            if (baseStarfieldInfo == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false,
                    "LogicBlockSolarSystemPoolCountInfoClient.TryGetSolarSystemQuestPoolCountInfo error, can not get ownerBase starfield for solarSystemId = ",
                    solarSystemId);
                return false;
            }
            Dictionary<int, int> solarSystemPoolCountDict;
            if (!m_solarSystemQuestPoolCountDict.TryGetValue(baseStarfieldInfo.Id, out solarSystemPoolCountDict))
            {
                return false;
            }
            int solarSystemPoolCount;
            if (!solarSystemPoolCountDict.TryGetValue(solarSystemId, out solarSystemPoolCount))
            {
                return false;
            }
            // Maps the raw cached count to its config row for this system; a null result makes the
            // method return false.
            poolCountInfo = CommonLogicUtil.GetSolarSystemQuestPoolInfoByPoolCount(solarSystemPoolCount, solarSystemId);
            return poolCountInfo != null;
        }

        /// <summary>
        /// Mirrors the quest lookup above but reads the delegate mission map and its matching
        /// config conversion.
        /// </summary>
        public bool TryGetSolarSystemDelegateMissionPoolCountInfo(int solarSystemId,
            out ConfigDataSolarSystemDelegateMissionPoolCountInfo poolCountInfo)
        {
            poolCountInfo = null;
            var baseStarfieldInfo =
                ConfigDataHelper.GDBDataLoader.GetOwnerStarfieldBySolarSystemId(solarSystemId);
            if (baseStarfieldInfo == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false,
                    "LogicBlockSolarSystemPoolCountInfoClient.TryGetSolarSystemDelegateMissionPoolCountInfo error, can not get ownerBase starfield for solarSystemId = ",
                    solarSystemId);
                return false;
            }
            Dictionary<int, int> solarSystemPoolCountDict;
            if (
                !m_solarSystemDelegateMissionPoolCountDict.TryGetValue(baseStarfieldInfo.Id,
                    out solarSystemPoolCountDict))
            {
                return false;
            }
            int solarSystemPoolCount;
            if (!solarSystemPoolCountDict.TryGetValue(solarSystemId, out solarSystemPoolCount))
            {
                return false;
            }
            poolCountInfo = CommonLogicUtil.GetSolarSystemDelegateMissionPoolInfoByPoolCount(solarSystemPoolCount,
                solarSystemId);
            return poolCountInfo != null;
        }

        public uint GetStarfieldPoolInfoDataVersion(int starfieldId)
        {
            uint retVal;
            // Unknown starfields report 0, the same value UpdateStarfieldPoolInfo treats as having
            // no stored version.
            if (!m_solarSytemPoolCountDataVersionDict.TryGetValue(starfieldId, out retVal))
            {
                retVal = 0;
            }
            return retVal;
        }

        /// <summary>
        /// Returns null for an unknown starfield, otherwise the live cached quest dictionary.
        /// </summary>
        public Dictionary<int, int> GetStarfieldPoolInfo(int starfieldId)
        {
            Dictionary<int, int> retVal;
            m_solarSystemQuestPoolCountDict.TryGetValue(starfieldId, out retVal);
            return retVal;
        }

        /// <summary>
        /// Leaves the data version untouched, so a later full update carrying the same nonzero
        /// version is skipped and this patch stays in place.
        /// </summary>
        public void UpdateSingleSolarSystemPoolInfo(int solarSystemId, int questPoolCount,
            int delegateMissionPoolCount)
        {
            var baseStarfieldInfo =
                ConfigDataHelper.GDBDataLoader.GetOwnerStarfieldBySolarSystemId(solarSystemId);
            if (baseStarfieldInfo == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false,
                    "LogicBlockSolarSystemPoolCountInfoClient.UpdateSingleSolarSystemPoolInfo error, can not get ownerBase starfield for solarSystemId = ",
                    solarSystemId);
                return;
            }
            Dictionary<int, int> starSystemPoolCountDict;
            if (!m_solarSystemQuestPoolCountDict.TryGetValue(baseStarfieldInfo.Id, out starSystemPoolCountDict))
            {
                // The first system seen for a starfield creates its inner map; later calls
                // overwrite or add by solar system id.
                starSystemPoolCountDict = new Dictionary<int, int> {{solarSystemId, questPoolCount}};
                m_solarSystemQuestPoolCountDict.Add(baseStarfieldInfo.Id, starSystemPoolCountDict);
            }
            else
            {
                starSystemPoolCountDict[solarSystemId] = questPoolCount;
            }

            Dictionary<int, int> delegateMissionStarSystemPoolCountDict;
            if (
                !m_solarSystemDelegateMissionPoolCountDict.TryGetValue(baseStarfieldInfo.Id,
                    out delegateMissionStarSystemPoolCountDict))
            {
                delegateMissionStarSystemPoolCountDict = new Dictionary<int, int>
                {
                    {solarSystemId, delegateMissionPoolCount}
                };
                m_solarSystemDelegateMissionPoolCountDict.Add(baseStarfieldInfo.Id,
                    delegateMissionStarSystemPoolCountDict);
            }
            else
            {
                delegateMissionStarSystemPoolCountDict[solarSystemId] = delegateMissionPoolCount;
            }
        }

        /// <summary>
        /// The stored version is replaced whenever the incoming version is 0 or differs from it.
        /// For example, with 5 stored, an incoming 5 is ignored, while an incoming 6 rebuilds the
        /// maps and stores 6.
        /// </summary>
        public void UpdateStarfieldPoolInfo(uint dataVersion, int starfieldId,
            List<ProSolarSystemPoolCountInfo> poolCountInfoList)
        {
            uint localDataVersion;
            if (!m_solarSytemPoolCountDataVersionDict.TryGetValue(starfieldId, out localDataVersion))
            {
                localDataVersion = 0;
            }
            if (dataVersion == 0 || localDataVersion != dataVersion)
            {
                m_solarSytemPoolCountDataVersionDict[starfieldId] = dataVersion;
                // Fresh maps are built instead of merged, so systems missing from the list
                // disappear from the cache. A duplicate SolarSystemId in the list makes Add throw.
                var starSystemPoolCountDict = new Dictionary<int, int>();
                var delegateMissionStarSystemPoolCountDict = new Dictionary<int, int>();
                foreach (var item in poolCountInfoList)
                {
                    starSystemPoolCountDict.Add(item.SolarSystemId, item.QuestPoolCount);
                    delegateMissionStarSystemPoolCountDict.Add(item.SolarSystemId, item.DelegateMissionPoolCount);
                }
                m_solarSystemQuestPoolCountDict[starfieldId] = starSystemPoolCountDict;
                m_solarSystemDelegateMissionPoolCountDict[starfieldId] = delegateMissionStarSystemPoolCountDict;
            }
            // The refresh time is recorded even when the version matched and nothing was rebuilt.
            m_lastStarfieldPoolCountRefreshTime = m_lbPlayerCtx.GetCurrServerTime();
        }
        #endregion functions
    }

}
