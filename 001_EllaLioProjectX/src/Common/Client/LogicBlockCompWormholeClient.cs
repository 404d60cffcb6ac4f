/*
 * Keeps a per-starfield cache of wormhole gate star group config on the client, with separate maps
 * for ordinary and rare gates. UpdateStarfieldWormholeGateInfo rebuilds both maps for a starfield
 * only when the incoming data version differs from the stored one. The TryGet and Get methods then
 * read those maps, and GetWormholeInfoDataVersion exposes the stored version so a caller can tell
 * which data it holds.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockCompWormholeClient
    {
        /// <summary>
        /// Maps starfield ID to an inner map from entry solar system ID to that gate's star group
        /// config; the rare-gate map below has the same shape.
        /// </summary>
        protected Dictionary<int, Dictionary<int, ConfigDataWormholeStarGroupInfo>> m_starfieldId2WormholeGateGroupInfoDict;
        /// <summary>
        /// Holds the last applied data version per starfield; a starfield with no entry reads as
        /// version 0.
        /// </summary>
        protected Dictionary<int, uint> m_starfieldWormholeGateDataVersionDict;
        protected Dictionary<int, Dictionary<int, ConfigDataWormholeStarGroupInfo>> m_starfieldId2RareWormholeGameGroupInfoDict;
        private ILBPlayerContext m_lbPlayerCtx;

        public LogicBlockCompWormholeClient()
        {
            m_starfieldId2WormholeGateGroupInfoDict = new Dictionary<int, Dictionary<int, ConfigDataWormholeStarGroupInfo>>();
            m_starfieldWormholeGateDataVersionDict = new Dictionary<int, uint>();
            m_starfieldId2RareWormholeGameGroupInfoDict = new Dictionary<int, Dictionary<int, ConfigDataWormholeStarGroupInfo>>();
        }

        public bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_lbPlayerCtx = lbPlayerCtx;
            return true;
        }

        /// <summary>
        /// Returns false with a null info when either the starfield has no cached map or the entry
        /// ID is absent from it, so a caller cannot tell those two cases apart.
        /// </summary>
        public bool TryGetWormholeStargroupInfo(int starfieldId, int entrySolarSystemId, out ConfigDataWormholeStarGroupInfo info)
        {
            Dictionary<int, ConfigDataWormholeStarGroupInfo> dictionary;
            if (!m_starfieldId2WormholeGateGroupInfoDict.TryGetValue(starfieldId, out dictionary))
            {
                info = null;
                return false;
            }
            if (!dictionary.TryGetValue(entrySolarSystemId, out info))
            {
                info = null;
                return false;
            }
            return true;
        }

        public bool TryGetRareWormholeStargroupInfo(int starfieldId, int entrySolarSystemId, out ConfigDataWormholeStarGroupInfo info)
        {
            Dictionary<int, ConfigDataWormholeStarGroupInfo> dictionary;
            if (!m_starfieldId2RareWormholeGameGroupInfoDict.TryGetValue(starfieldId, out dictionary))
            {
                info = null;
                return false;
            }
            if (!dictionary.TryGetValue(entrySolarSystemId, out info))
            {
                info = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns 0 for a starfield never updated, the same value a caller would see if version 0
        /// had been applied.
        /// </summary>
        public uint GetWormholeInfoDataVersion(int starfieldId)
        {
            uint num;
            if (!m_starfieldWormholeGateDataVersionDict.TryGetValue(starfieldId, out num))
            {
                num = 0;
            }
            return num;
        }

        /// <summary>
        /// Each IdLevelInfo's Level is looked up as a star group config ID, and its ID becomes the
        /// lookup key. Entries whose config lookup returns null are dropped without notice.
        /// </summary>
        public void UpdateStarfieldWormholeGateInfo(uint dataVersion, int starfieldId, List<IdLevelInfo> gateInfoList, List<IdLevelInfo> rareGateInfoList)
        {
            uint num;
            if (!m_starfieldWormholeGateDataVersionDict.TryGetValue(starfieldId, out num))
            {
                num = 0;
            }
            // The compare uses 0 as the default, so a first call for a starfield with dataVersion
            // 0 matches it and builds nothing. For example, calls with versions 0, then 3, then 3
            // build maps only on the 3 call.
            if (num != dataVersion)
            {
                // The version is stored before the maps are rebuilt. If Add below throws on a
                // duplicate ID, the new version is already recorded while the old maps remain.
                m_starfieldWormholeGateDataVersionDict[starfieldId] = dataVersion;
                Dictionary<int, ConfigDataWormholeStarGroupInfo> gateGroupInfoDict = new Dictionary<int, ConfigDataWormholeStarGroupInfo>();
                foreach (IdLevelInfo gateInfo in gateInfoList)
                {
                    ConfigDataWormholeStarGroupInfo starGroupInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataWormholeStarGroupInfo(gateInfo.Level);
                    if (starGroupInfo != null)
                    {
                        gateGroupInfoDict.Add(gateInfo.ID, starGroupInfo);
                    }
                }
                // Replaces the whole inner map rather than merging, so gates missing from the new
                // list disappear from the cache.
                m_starfieldId2WormholeGateGroupInfoDict[starfieldId] = gateGroupInfoDict;
                Dictionary<int, ConfigDataWormholeStarGroupInfo> rareGateGroupInfoDict = new Dictionary<int, ConfigDataWormholeStarGroupInfo>();
                foreach (IdLevelInfo rareGateInfo in rareGateInfoList)
                {
                    ConfigDataWormholeStarGroupInfo rareStarGroupInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataWormholeStarGroupInfo(rareGateInfo.Level);
                    if (rareStarGroupInfo != null)
                    {
                        rareGateGroupInfoDict.Add(rareGateInfo.ID, rareStarGroupInfo);
                    }
                }
                m_starfieldId2RareWormholeGameGroupInfoDict[starfieldId] = rareGateGroupInfoDict;
            }
        }

        /// <summary>
        /// Returns the cached dictionary instance itself, or null for an unknown starfield, so
        /// callers must null-check and any edits they make change the cache.
        /// </summary>
        public Dictionary<int, ConfigDataWormholeStarGroupInfo> GetWormholeGateInfoList(int starfieldId)
        {
            Dictionary<int, ConfigDataWormholeStarGroupInfo> dictionary;
            if (!m_starfieldId2WormholeGateGroupInfoDict.TryGetValue(starfieldId, out dictionary))
            {
                dictionary = null;
            }
            return dictionary;
        }

        public Dictionary<int, ConfigDataWormholeStarGroupInfo> GetRareWormholeGateInfoList(int starfieldId)
        {
            Dictionary<int, ConfigDataWormholeStarGroupInfo> dictionary;
            if (!m_starfieldId2RareWormholeGameGroupInfoDict.TryGetValue(starfieldId, out dictionary))
            {
                dictionary = null;
            }
            return dictionary;
        }
    }
}
