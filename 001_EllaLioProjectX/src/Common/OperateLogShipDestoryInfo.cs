/*
 * Log record of a ship's destruction, holding where it happened, the killer (player or NPC ship),
 * how the death is classed, the items lost, and the team state of the losing and winning sides.
 */
using System.Collections.Generic;
using IL;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public class OperateLogShipDestoryInfo
    {
        public int m_ownerShipId;
        public string m_killerGameUserId;
        public int m_currentSolarSystemId;
        public SceneType m_currentSceneType;
        public int m_relativeQuestId;
        public int m_currentSceneId;
        public int m_sceneLevel;
        public int m_killerNpcShipId;
        /// <summary>
        /// OpetateDestoryType starts at 1, so a new record holds 0 here, which matches no named
        /// member until assigned.
        /// </summary>
        public OperateLogShipDestoryInfo.OpetateDestoryType m_deadType;
        public List<SimpleItemInfoWithCount> m_lostItemList;
        /// <summary>
        /// TeamStatus starts at 0 with NotAvailable, so both team status fields default to
        /// NotAvailable.
        /// </summary>
        public OperateLogShipDestoryInfo.TeamStatus m_loserTeamStatus;
        public OperateLogShipDestoryInfo.TeamStatus m_winnerTeamStatus;
        private static DelegateBridge _c__Hotfix_ctor;

        public OperateLogShipDestoryInfo()
        {
            // The lost-item list starts empty rather than null.
            this.m_lostItemList = new List<SimpleItemInfoWithCount>();
            DelegateBridge _c__Hotfix_ctor = OperateLogShipDestoryInfo._c__Hotfix_ctor;
            if (_c__Hotfix_ctor == null)
                return;
            _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
        }

        public enum OpetateDestoryType
        {
            OutSide = 1,
            QuestScene = 2,
            Wormhole = 3,
            beInvaded = 4,
            invading = 5,
        }

        public enum TeamStatus
        {
            NotAvailable,
            InFleet,
            InTeam,
            InFleetAndTeam,
        }
    }
}
