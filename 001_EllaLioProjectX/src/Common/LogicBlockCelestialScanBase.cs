using System;
using System.Collections.Generic;
using Dest.Math;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Celestial scans: quests that send the player to scan a star, a planet or a whole solar
    /// system. This block tells which kind of scan a quest in progress asks for by its complete
    /// conditions (a faction quest whose condition is a scan).
    /// </summary>
    [Serializable]
    public class LogicBlockCelestialScanBase
    {
        protected ILBPlayerContext m_playerCtx;
        protected LogicBlockQuestBase m_lbQuest;

        public virtual bool Initialize(ILBPlayerContext playerCtx)
        {
            m_playerCtx = playerCtx;
            return true;
        }

        /// <summary>
        /// The quest block is read here, once every block exists.
        /// </summary>
        public virtual bool PostInitialize()
        {
            m_lbQuest = m_playerCtx.GetLBQuest();
            return m_lbQuest != null;
        }

        public bool IsStarScanQuest(int questInstanceId)
        {
            return IsQuestOfType(questInstanceId, QuestType.QuestType_CelestialScan_StarScan);
        }

        public bool IsPlanetScanQuest(int questInstanceId)
        {
            return IsQuestOfType(questInstanceId, QuestType.QuestType_CelestialScan_PlanetScan);
        }

        public bool IsSolarSystemScanQuest(int questInstanceId)
        {
            return IsQuestOfType(questInstanceId, QuestType.QuestType_CelestialScan_SolarSystemScan);
        }

        /// <summary>
        /// Checks a scanned planet against the quest's planet scan conditions: its type (P1), its
        /// mass between P1 * 10E+21 and P1 * 10E+22 kg, and its gravity between P1 and P2 tenths
        /// of g, the ranges the quest text shows. metCount is how many of those conditions the
        /// planet meets; the scan succeeds when it meets all of them. location is where the ship
        /// scanned from; the caller gives the planet nearest to it.
        /// </summary>
        public bool CheckPlanetScanByQuest(int questInstanceId, Vector3D location, GDBPlanetInfo planetInfo, out int metCount)
        {
            metCount = 0;
            List<QuestCompleteCondInfo> condList = GetScanCondList(questInstanceId, QuestType.QuestType_CelestialScan_PlanetScan);
            if (condList == null || planetInfo == null)
            {
                return false;
            }
            return CheckScanConds(condList, cond => IsPlanetScanCondMet(cond, planetInfo), out metCount);
        }

        /// <summary>
        /// Whether a planet meets one planet scan condition; null for a condition of another kind.
        /// </summary>
        public static bool? IsPlanetScanCondMet(QuestCompleteCondInfo cond, GDBPlanetInfo planetInfo)
        {
            switch (cond.CondType)
            {
                case QuestCompleteCondType.QuestCompleteCondType_PlanetScanPlanetType:
                    return planetInfo.Type == cond.P1;
                case QuestCompleteCondType.QuestCompleteCondType_PlanetScanPlanetMass:
                    return planetInfo.Mass >= cond.P1 * 10E+21 && planetInfo.Mass <= cond.P1 * 10E+22;
                case QuestCompleteCondType.QuestCompleteCondType_PlanetScanPlanetGravity:
                    // Gravity is held in m/s2 and shown in g; the condition is in tenths of g.
                    double gravity = planetInfo.Gravity / StandardGravity;
                    return gravity >= cond.P1 * 0.1 && gravity <= cond.P2 * 0.1;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Checks a scanned star against the quest's star scan conditions: its radius between P1
        /// and P2 km, and its age between P1 and P2 billion years. As for planets, metCount is how
        /// many conditions the star meets, and all must be met.
        /// </summary>
        public bool CheckStarScanByQuest(int questInstanceId, Vector3D location, GDBStarInfo starInfo, out int metCount)
        {
            metCount = 0;
            List<QuestCompleteCondInfo> condList = GetScanCondList(questInstanceId, QuestType.QuestType_CelestialScan_StarScan);
            if (condList == null || starInfo == null)
            {
                return false;
            }
            return CheckScanConds(condList, cond => IsStarScanCondMet(cond, starInfo), out metCount);
        }

        /// <summary>
        /// Whether a star meets one star scan condition; null for a condition of another kind.
        /// </summary>
        public static bool? IsStarScanCondMet(QuestCompleteCondInfo cond, GDBStarInfo starInfo)
        {
            switch (cond.CondType)
            {
                case QuestCompleteCondType.QuestCompleteCondType_StarScanStarRadius:
                    // The radius is held in metres.
                    double radiusKm = starInfo.Radius / 1000;
                    return radiusKm >= cond.P1 && radiusKm <= cond.P2;
                case QuestCompleteCondType.QuestCompleteCondType_StarScanStarAge:
                    // The age is held in billions of years, as the condition is.
                    return starInfo.Age >= cond.P1 && starInfo.Age <= cond.P2;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Checks the current solar system against the quest's system scan conditions: its planet
        /// count between P1 and P2, and that it is infected. metCount is how many conditions the
        /// system meets, and all must be met.
        /// </summary>
        public bool CheckSolarSystemScanByQuest(int questInstanceId, GDBSolarSystemInfo solarSystemInfo, bool isInfected, out int metCount)
        {
            metCount = 0;
            List<QuestCompleteCondInfo> condList = GetScanCondList(questInstanceId, QuestType.QuestType_CelestialScan_SolarSystemScan);
            if (condList == null || solarSystemInfo == null)
            {
                return false;
            }
            return CheckScanConds(condList, cond => IsSolarSystemScanCondMet(cond, solarSystemInfo, isInfected), out metCount);
        }

        /// <summary>
        /// Whether a solar system meets one system scan condition; null for a condition of another kind.
        /// </summary>
        public static bool? IsSolarSystemScanCondMet(QuestCompleteCondInfo cond, GDBSolarSystemInfo solarSystemInfo, bool isInfected)
        {
            switch (cond.CondType)
            {
                case QuestCompleteCondType.QuestCompleteCondType_SolarSystemScanPlanetCount:
                    int planetCount = solarSystemInfo.Planets != null ? solarSystemInfo.Planets.Count : 0;
                    return planetCount >= cond.P1 && planetCount <= cond.P2;
                case QuestCompleteCondType.QuestCompleteCondType_SolarSystemScanIsInfected:
                    return isInfected;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Counts the conditions of the scan's kind (those isCondMet answers, not null) and those
        /// met; the scan succeeds when it has some and meets all of them.
        /// </summary>
        public static bool CheckScanConds(List<QuestCompleteCondInfo> condList, Func<QuestCompleteCondInfo, bool?> isCondMet, out int metCount)
        {
            metCount = 0;
            int scanCondCount = 0;
            foreach (QuestCompleteCondInfo cond in condList)
            {
                bool? isMet = isCondMet(cond);
                if (isMet == null)
                {
                    continue;
                }
                scanCondCount++;
                if (isMet.Value)
                {
                    metCount++;
                }
            }
            return scanCondCount > 0 && metCount == scanCondCount;
        }

        /// <summary>
        /// The complete conditions of a quest in progress that asks for the given scan kind; null
        /// for any other quest.
        /// </summary>
        private List<QuestCompleteCondInfo> GetScanCondList(int questInstanceId, QuestType questType)
        {
            if (!IsQuestOfType(questInstanceId, questType))
            {
                return null;
            }
            return m_lbQuest.GetProcessingQuestByInstanceId(questInstanceId).GetCompleteCondList();
        }

        /// <summary>
        /// One g in m/s2, the unit planet gravity is shown in.
        /// </summary>
        private const double StandardGravity = 9.80665;

        /// <summary>
        /// Whether a quest in progress asks for the given scan kind: a complete condition of that
        /// kind, as a faction quest's scan conditions are (QuestListUITask, IsFactionGameQuest).
        /// </summary>
        private bool IsQuestOfType(int questInstanceId, QuestType questType)
        {
            LBProcessingQuestBase quest = m_lbQuest.GetProcessingQuestByInstanceId(questInstanceId);
            return quest != null && quest.GetConfInfo() != null && quest.GetConfInfo().CompleteCondList.Exists(cond => GetScanKind(cond.CondType) == questType);
        }

        /// <summary>
        /// The scan kind a complete condition asks for, named by the celestial scan quest type;
        /// QuestType_None for a condition that is no scan.
        /// </summary>
        public static QuestType GetScanKind(QuestCompleteCondType condType)
        {
            switch (condType)
            {
                case QuestCompleteCondType.QuestCompleteCondType_StarScanStarRadius:
                case QuestCompleteCondType.QuestCompleteCondType_StarScanStarAge:
                    return QuestType.QuestType_CelestialScan_StarScan;
                case QuestCompleteCondType.QuestCompleteCondType_PlanetScanPlanetType:
                case QuestCompleteCondType.QuestCompleteCondType_PlanetScanPlanetMass:
                case QuestCompleteCondType.QuestCompleteCondType_PlanetScanPlanetGravity:
                    return QuestType.QuestType_CelestialScan_PlanetScan;
                case QuestCompleteCondType.QuestCompleteCondType_SolarSystemScanPlanetCount:
                case QuestCompleteCondType.QuestCompleteCondType_SolarSystemScanIsInfected:
                    return QuestType.QuestType_CelestialScan_SolarSystemScan;
                default:
                    return QuestType.QuestType_None;
            }
        }
    }
}
