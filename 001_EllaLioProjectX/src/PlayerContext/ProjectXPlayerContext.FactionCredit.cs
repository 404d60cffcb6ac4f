/*
 * Sends faction credit requests and forwards faction credit level changes to the player ship's
 * friend-or-foe component. RegisterLogicBlockFactionEvent subscribes FactionCreditLevelChanged to
 * m_lbFaction; until then, credit changes do not reach the ship. Each Send method fills one
 * request: weekly quest reward, credit level reward, credit quest accept or celestial scan. Each
 * returns false only when SendMessage fails.
 */
using System;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        #region LogicBlockFactionHandler
        /// <summary>
        /// Each call adds another subscription, so it should run once per m_lbFaction; two calls
        /// would forward every credit change twice.
        /// </summary>
        private void RegisterLogicBlockFactionEvent()
        {
            m_lbFaction.EventOnFactionCreditLevelChanged += FactionCreditLevelChanged;
        }
        void FactionCreditLevelChanged(Int32 factionId, float credit)
        {
            Debug.Log($"FactionCreditLevelChanged factionId={factionId} credit={credit}");
            // The ship is only told while the character is in space and a ship exists; otherwise
            // the change is only logged. The IFF component is cast to the player type to reach
            // OnFactionCreditLevelChanged.
            if (m_lbCharacter.IsInSpace() && SelfShip != null)
            {
                (SelfShip.GetLBIFF() as LogicBlockShipCompIFF4Player).OnFactionCreditLevelChanged(factionId, credit);
            }
        }

        #endregion
        public bool SendFactionCreditQuestWeeklyRewardRe(int id, int factionId)
        {
            Debug.Log($"SendFactionCreditQuestWeeklyRewardRe id:{id}  factionId:{factionId}");
            var reqMsg = new FactionCreditQuestWeeklyRewardReq();
            reqMsg.Id = id;
            // The factionId argument is sent in the GrandFaction field.
            reqMsg.GrandFaction = factionId;
            var ret = m_networkClient.SendMessage(reqMsg);
            if (!ret)
            {
                Debug.LogError($"SendMessage send SendActivityVitalityGetRewardReq fail");
                return false;
            }
            return true;
        }
        public bool SendFactionCreditLevelRewardReq(int id, int grandFaction)
        {
            Debug.Log($"SendFactionCreditLevelRewardReq id:{id}  factionId:{grandFaction}");
            var reqMsg = new FactionCreditLevelRewardReq();
            reqMsg.Id = id;
            reqMsg.GrandFaction = grandFaction;
            var ret = m_networkClient.SendMessage(reqMsg);
            if (!ret)
            {
                Debug.LogError($"SendMessage send SendFactionCreditLevelRewardReq fail");
                return false;
            }
            return true;
        }
        public bool SendFactionCreditQuestAcceptReq(int questId, int questFactionId, int sceneSolarSystemId, int level)
        {
            Debug.Log($"SendFactionCreditQuestAcceptReq questId:{questId}  questFactionId:{questFactionId}");
            var reqMsg = new FactionCreditQuestAcceptReq();
            reqMsg.QuestId = questId;
            reqMsg.QuestFactionId = questFactionId;
            // Besides quest and faction, the request carries the solar system and quest level,
            // which the log line above leaves out.
            reqMsg.SceneSolarSysytemId = sceneSolarSystemId;
            reqMsg.QuestLevel = level;
            var ret = m_networkClient.SendMessage(reqMsg);
            if (!ret)
            {
                Debug.LogError($"SendMessage send SendFactionCreditQuestAcceptReq fail");
                return false;
            }
            return true;
        }
        public bool SendQuestCelestialScanReq(bool isSolarSystemScan, ProVectorDouble shipLocation, bool isInfected)
        {
            // shipLocation must not be null, since ToString is called on it for this log line
            // before the request is built.
            Debug.Log($"SendQuestCelestialScanReq isSolarSystemScan:{isSolarSystemScan}  shipLocation:{shipLocation.ToString()}");
            var reqMsg = new CelestialScanReq();
            reqMsg.IsSolarSystemScan = isSolarSystemScan;
            reqMsg.PlayerShipLocation = shipLocation;
            reqMsg.IsInfected = isInfected;
            var ret = m_networkClient.SendMessage(reqMsg);
            if (!ret)
            {
                Debug.LogError($"SendMessage send SendFactionCreditQuestAcceptReq fail");
                return false;
            }
            return true;
        }
    }
}
