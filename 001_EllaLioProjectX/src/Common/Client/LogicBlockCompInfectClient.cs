/*
 * Keeps the client's cached view of infection for each starfield: the solar systems whose
 * infection is shown, a data version, and the next self-healing time. A bulk starfield update
 * replaces the whole solar system set only when the version differs. A single solar system update
 * patches one entry, found through its owning starfield, and leaves the version untouched. Both
 * paths keep only systems with raw progress of at least 0.1 or an open final battle, and store
 * progress divided by 100. A flag for the current solar system is held separately and set from
 * outside.
 */
using EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockCompInfectClient
    {
        /// <summary>
        /// Read and written only through IsCurrSolarSystemInfected; none of the update methods here
        /// change it.
        /// </summary>
        private bool m_isCurrSolarSystemInfected;

        /// <summary>
        /// Next self-healing time per starfield id, built from the tick counts passed to the update
        /// methods.
        /// </summary>
        private Dictionary<int, DateTime> m_nextSelfHealingTimeDict = new Dictionary<int, DateTime>();
        /// <summary>
        /// Maps starfield id to a map of solar system id to its infection entry. A starfield's
        /// inner map exists only after an update has reached it, and systems below the threshold
        /// are absent.
        /// </summary>
        private Dictionary<int, Dictionary<int, SolarSystemInfectInfo>> m_solarSystemInfectProcessInfoDict =
            new Dictionary<int, Dictionary<int, SolarSystemInfectInfo>>();
        /// <summary>
        /// Last data version applied per starfield; a missing entry counts as 0.
        /// </summary>
        private Dictionary<int, uint> m_infectInfoDataVersionDict = new Dictionary<int, uint>();

        private ILBPlayerContext m_lbPlayerCtx;

        /// <summary>
        /// Only stores the player context and always returns true.
        /// </summary>
        public bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_lbPlayerCtx = lbPlayerCtx;
            return true;
        }

        /// <summary>
        /// Returns false with a null result when either the starfield or the solar system has no
        /// entry, which also covers systems left out for low progress.
        /// </summary>
        public bool TryGetInfectInfo(int starfieldId, int solarSystemId, out SolarSystemInfectInfo infectInfo)
        {
            infectInfo = null;
            if (!m_solarSystemInfectProcessInfoDict.TryGetValue(starfieldId, out Dictionary<int, SolarSystemInfectInfo> solarSystemInfectInfoDict))
            {
                return false;
            }

            if (!solarSystemInfectInfoDict.TryGetValue(solarSystemId, out infectInfo))
            {
                return false;
            }

            return true;
        }

        public uint GetInfectInfoDataVersion(int starfieldId)
        {
            if (!m_infectInfoDataVersionDict.TryGetValue(starfieldId, out uint infectInfoDataVersion))
            {
                infectInfoDataVersion = 0;
            }
            return infectInfoDataVersion;
        }

        public bool TryGetStarfieldSelfHealingTime(int starfieldId, out DateTime time)
        {
            return m_nextSelfHealingTimeDict.TryGetValue(starfieldId, out time);
        }

        public void UpdateStarfieldInfectInfo(uint dataVersion, int starfieldId, long nextInfectRefreshTime, long nextSelfHealingTime, List<ProInfectInfo> infectInfoList)
        {
            // The self-healing time is refreshed on every call, even when the version matches and
            // the list is skipped. The long value is read as ticks.
            m_nextSelfHealingTimeDict[starfieldId] = new DateTime(nextSelfHealingTime);

            if (!m_infectInfoDataVersionDict.TryGetValue(starfieldId, out uint currInfectInfoDataVersion))
            {
                currInfectInfoDataVersion = 0;
            }

            // A new version replaces the starfield's whole entry set. An equal version skips the
            // list, and that includes version 0 for a starfield never seen before. The existing
            // inner map is cleared and refilled, so a map already returned by GetInfectInfoDict
            // reflects the new data.
            if (currInfectInfoDataVersion != dataVersion)
            {
                m_infectInfoDataVersionDict[starfieldId] = dataVersion;
                if (!m_solarSystemInfectProcessInfoDict.TryGetValue(starfieldId, out Dictionary<int, SolarSystemInfectInfo> solarSystemInfectInfoDict))
                {
                    solarSystemInfectInfoDict = new Dictionary<int, SolarSystemInfectInfo>();
                    m_solarSystemInfectProcessInfoDict.Add(starfieldId, solarSystemInfectInfoDict);
                }
                solarSystemInfectInfoDict.Clear();
                foreach (var infectInfo in infectInfoList)
                {
                    // Raw progress is on a 0 to 100 scale: 45 passes and is stored as 0.45, while
                    // 0.05 without an open final battle is dropped. A repeated SolarSystemId in
                    // the list makes Add throw.
                    if (infectInfo.Progress >= 0.1f
                        || infectInfo.FinalBattleOpen)
                    {
                        solarSystemInfectInfoDict.Add(infectInfo.SolarSystemId, new SolarSystemInfectInfo()
                        {
                            m_infectProgress = infectInfo.Progress / 100.0f,
                            m_solarSystemId = infectInfo.SolarSystemId,
                            m_isFinalBattleOpen = infectInfo.FinalBattleOpen
                        });
                    }
                }
            }
        }

        public void UpdateSolarSystemInfectInfo(int solarSystemId, float infectProgress, bool finalBattleOpen, long selfHealingTime)
        {
            // The owning starfield comes from the GDB solar system data; an unknown solar system
            // id changes nothing.
            var normalSolarSystemInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemId);
            if (normalSolarSystemInfo == null)
            {
                return;
            }

            m_nextSelfHealingTimeDict[normalSolarSystemInfo.OwnerStarfieldId] = new DateTime(selfHealingTime);

            // Below the threshold with no open final battle, the entry is removed instead of
            // stored, which matches the filter in the bulk update.
            if (infectProgress < 0.1f
                && !finalBattleOpen)
            {
                TryRemoveInfectInfo(normalSolarSystemInfo.OwnerStarfieldId, solarSystemId);
                return;
            }

            // No version is changed here, so a later bulk update with a new version overwrites
            // this patch.
            if (!m_solarSystemInfectProcessInfoDict.TryGetValue(normalSolarSystemInfo.OwnerStarfieldId, out Dictionary<int, SolarSystemInfectInfo> solarSystemInfectInfoDict))
            {
                solarSystemInfectInfoDict = new Dictionary<int, SolarSystemInfectInfo>();
                solarSystemInfectInfoDict.Add(solarSystemId, new SolarSystemInfectInfo()
                {
                    m_solarSystemId = solarSystemId,
                    m_infectProgress = infectProgress / 100.0f,
                    m_isFinalBattleOpen = finalBattleOpen
                });
                m_solarSystemInfectProcessInfoDict.Add(normalSolarSystemInfo.OwnerStarfieldId, solarSystemInfectInfoDict);
            }
            else
            {
                solarSystemInfectInfoDict[solarSystemId] = new SolarSystemInfectInfo()
                {
                    m_solarSystemId = solarSystemId,
                    m_infectProgress = infectProgress / 100.0f,
                    m_isFinalBattleOpen = finalBattleOpen
                };
            }
        }

        /// <summary>
        /// Returns the stored map itself, not a copy. Callers see later updates, and changes made
        /// through it alter this cache. Returns null when the starfield has no entry.
        /// </summary>
        public Dictionary<int, SolarSystemInfectInfo> GetInfectInfoDict(int starfieldId)
        {
            if (!m_solarSystemInfectProcessInfoDict.TryGetValue(starfieldId, out Dictionary<int, SolarSystemInfectInfo> dict))
            {
                return null;
            }
            return dict;
        }

        private bool TryRemoveInfectInfo(int starfieldId, int solarSystemId)
        {
            if (m_solarSystemInfectProcessInfoDict.TryGetValue(starfieldId, out Dictionary<int, SolarSystemInfectInfo> solarSystemInfectInfoDict))
            {
                return solarSystemInfectInfoDict.Remove(solarSystemId);
            }
            return false;
        }

        public bool IsCurrSolarSystemInfected
        {
            get
            {
                return m_isCurrSolarSystemInfected;
            }
            set
            {
                m_isCurrSolarSystemInfected = value;
            }
        }

        /// <summary>
        /// Progress here is the stored fraction, that is, raw progress divided by 100.
        /// </summary>
        public class SolarSystemInfectInfo
        {
            public int m_solarSystemId;
            public float m_infectProgress;
            public bool m_isFinalBattleOpen;
        }
    }
}
