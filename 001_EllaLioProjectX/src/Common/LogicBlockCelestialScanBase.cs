using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Celestial scans: quests that send the player to scan a star, a planet or a whole solar
    /// system. This block tells which kind of scan a quest in progress asks for.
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

        private bool IsQuestOfType(int questInstanceId, QuestType questType)
        {
            LBProcessingQuestBase quest = m_lbQuest.GetProcessingQuestByInstanceId(questInstanceId);
            return quest != null && quest.GetConfInfo() != null && quest.GetConfInfo().QuestType == questType;
        }
    }
}
