/*
 * Holds the data of one captain level-up for the UI: the captain instance id, the level before and
 * after, and three feat lists.
 */
using System.Collections.Generic;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CaptainLevelUpInfo
    {
        /// <summary>
        /// The lists are stored as passed, so any later change the caller makes to them shows here
        /// too.
        /// </summary>
        public CaptainLevelUpInfo(ulong captainInsId, int preLevel, int currentLevel, List<LBNpcCaptainFeats> preFeats,
            List<LBNpcCaptainFeats> newFeats, List<LBNpcCaptainFeats> upFeats)
        {
            m_captainInstanceId = captainInsId;
            m_preLevel = preLevel;
            m_currentLevel = currentLevel;
            m_preFeats = preFeats;
            m_newFeats = newFeats;
            m_upgradeFeats = upFeats;
        }

        public ulong m_captainInstanceId;
        public int m_preLevel;
        public int m_currentLevel;
        public List<LBNpcCaptainFeats> m_preFeats;
        public List<LBNpcCaptainFeats> m_newFeats;
        public List<LBNpcCaptainFeats> m_upgradeFeats;
    }
}
