using System.Collections.Generic;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// The requests of quests, NPC dialogs (in a station and in space), delegate missions,
    /// production lines and tech upgrades. True means only that the request went out; the result
    /// comes with the matching ack.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// Accepts the quest of the faction at the level, with its scene in the solar system.
        /// </summary>
        public bool SendQuestAcceptReq(int questId, int questFactionId, int sceneSolarSystemId, int level)
        {
            Debug.Log(string.Format("SendQuestAcceptReq questId:{0} factionId:{1} solarSystemId:{2} level:{3}", questId, questFactionId, sceneSolarSystemId, level));
            var req = new QuestAcceptReq
            {
                QuestId = questId,
                QuestFactionId = questFactionId,
                SceneSolarSystemId = sceneSolarSystemId,
                Level = level
            };
            return SendRequest(req, "SendQuestAcceptReq");
        }

        /// <summary>
        /// Accepts the random quest the player found by scanning.
        /// </summary>
        public bool SendManualQuestAcceptReq(ulong questInstanceId)
        {
            return SendRequest(new ManualQuestAcceptReq { QuestInstanceId = questInstanceId }, "SendManualQuestAcceptReq");
        }

        /// <summary>
        /// Confirms the completed quest, which gives its reward.
        /// </summary>
        public bool SendQuestCompleteConfirmReq(int questInstanceId)
        {
            return SendRequest(new QuestCompleteConfirmReq { QuestInstanceId = questInstanceId }, "SendQuestCompleteConfirmReq");
        }

        /// <summary>
        /// Starts the failed quest again.
        /// </summary>
        public bool SendQuestRetryOnFailReq(int questInstanceId)
        {
            return SendRequest(new QuestRetryOnFailReq { QuestInstanceId = questInstanceId }, "SendQuestRetryOnFailReq");
        }

        /// <summary>
        /// The quest's puzzle is solved; currencyList holds what the player paid for the hints.
        /// </summary>
        public bool SendQuestPuzzleGameReq(int questInstanceId, List<int> currencyList)
        {
            var req = new QuestPuzzleGameCompelteReq { QuestInstanceId = questInstanceId };
            if (currencyList != null)
            {
                req.CurrencyList.AddRange(currencyList);
            }
            return SendRequest(req, "SendQuestPuzzleGameReq");
        }

        public bool SendBranchStoryStartReq(int branchStoryId)
        {
            return SendRequest(new BranchStoryQuestListStartReq { BranchStoryId = branchStoryId }, "SendBranchStoryStartReq");
        }

        /// <summary>
        /// Starts talking to the NPC of the station the player is docked in.
        /// </summary>
        public bool SendNpcDialogStartReq(int npcId)
        {
            return SendRequest(new NpcDialogStartReq { NpcId = npcId }, "SendNpcDialogStartReq");
        }

        public bool SendNpcDialogNextReq(int dialogId)
        {
            return SendRequest(new NpcDialogNextReq { DialogId = dialogId }, "SendNpcDialogNextReq");
        }

        /// <summary>
        /// Confirms the station NPC's current dialog, which ends it.
        /// </summary>
        public bool SendNpcDialogConfirmReq()
        {
            return SendRequest(new NpcDialogConfirmReq(), "SendNpcDialogConfirmReq");
        }

        /// <summary>
        /// Hands the NPC the items the quest condition asks for.
        /// </summary>
        public bool SendNpcDialogQuestCommitItemReq(int questInstanceId, int questCondIndex)
        {
            var req = new NpcDialogQuestCommitItemReq { QuestInstanceId = questInstanceId, QuestCondIndex = questCondIndex };
            return SendRequest(req, "SendNpcDialogQuestCommitItemReq");
        }

        /// <summary>
        /// The dialog the quest condition asks for has been played.
        /// </summary>
        public bool SendNpcDialogQuestCondCompleteReq(int questInstanceId, int questCondIndex)
        {
            var req = new NpcDialogQuestCondDialogCompleteReq { QuestInstanceId = questInstanceId, QuestCondIndex = questCondIndex };
            return SendRequest(req, "SendNpcDialogQuestCondCompleteReq");
        }

        /// <summary>
        /// The next dialog of the NPC of the space scene.
        /// </summary>
        public bool SendInSpaceNpcDialogNextReq(uint sceneInstanceId, int dialogId)
        {
            var req = new InSpaceNpcDialogNextReq { SceneInstanceId = sceneInstanceId, DialogId = dialogId };
            return SendRequest(req, "SendInSpaceNpcDialogNextReq");
        }

        public bool SendInSpaceNpcDialogConfirmReq(uint sceneInstanceId)
        {
            return SendRequest(new InSpaceNpcDialogConfirmReq { SceneInstanceId = sceneInstanceId }, "SendInSpaceNpcDialogConfirmReq");
        }

        /// <summary>
        /// Sends the hired captains to the signal's delegate mission.
        /// </summary>
        public bool SendDelegateMissionStartReq(ulong signalInstanceId, List<ulong> captainInstanceIdList)
        {
            var req = new DelegateMissionStartReq { SignalInstanceId = signalInstanceId };
            req.CaptainInstanceIdList.AddRange(captainInstanceIdList);
            return SendRequest(req, "SendDelegateMissionStartReq");
        }

        /// <summary>
        /// Collects the ended mission's reward.
        /// </summary>
        public bool SendDelegateMissionBalanceReq(ulong missionInstanceId)
        {
            return SendRequest(new DelegateMissionBalanceReq { MissionInstanceId = missionInstanceId }, "SendDelegateMissionBalanceReq");
        }

        public bool SendDelegateMissionCancelByPlayerReq(ulong missionInstanceId)
        {
            var req = new DelegateMissionCancelByPlayerReq { MissionInstanceId = missionInstanceId };
            return SendRequest(req, "SendDelegateMissionCancelByPlayerReq");
        }

        /// <summary>
        /// Starts blueprintCount runs of the blueprint on the production line, led by the captain.
        /// </summary>
        public bool SendProductionLineStartReq(int blueprintIndexId, int blueprintCount, int lineIndex, ulong captainInstanceId)
        {
            var req = new ProductionLineStartReq
            {
                BlueprintIndexId = blueprintIndexId,
                BlueprintCount = blueprintCount,
                LineIndex = lineIndex,
                CaptainInstanceId = captainInstanceId
            };
            return SendRequest(req, "SendProductionLineStartReq");
        }

        public bool SendProductionLineCancelReq(int lineIndex)
        {
            return SendRequest(new ProductionLineCancelReq { LineIndex = lineIndex }, "SendProductionLineCancelReq");
        }

        /// <summary>
        /// Takes the finished products of the line.
        /// </summary>
        public bool SendProductionLineCompleteReq(int lineIndex)
        {
            return SendRequest(new ProductionLineCompleteConfirmReq { LineIndex = lineIndex }, "SendProductionLineCompleteReq");
        }

        /// <summary>
        /// Starts upgrading the tech to the level, led by the captain.
        /// </summary>
        public bool SendTechUpgradeStartReq(int techId, int upgradeLevel, ulong captainInstanceId)
        {
            var req = new TechUpgradeStartReq { TechId = techId, UpgradeLevel = upgradeLevel, CaptainInstanceId = captainInstanceId };
            return SendRequest(req, "SendTechUpgradeStartReq");
        }

        /// <summary>
        /// Upgrades the tech to the level at once for real money.
        /// </summary>
        public bool SendTechUpgradeByRealMoneyReq(int techId, int upgradeLevel)
        {
            var req = new TechUpgradeByRealMoneyReq { TechId = techId, UpgradeLevel = upgradeLevel };
            return SendRequest(req, "SendTechUpgradeByRealMoneyReq");
        }

        /// <summary>
        /// Shortens the running upgrade with speed-up items.
        /// </summary>
        public bool SendTechUpgradeSpeedUpReq(int techId, int speedUpItemId, int speedUpItemCount)
        {
            var req = new TechUpgradeSpeedUpReq { TechId = techId, SpeedUpItemId = speedUpItemId, SpeedUpItemCount = speedUpItemCount };
            return SendRequest(req, "SendTechUpgradeSpeedUpReq");
        }
    }
}
