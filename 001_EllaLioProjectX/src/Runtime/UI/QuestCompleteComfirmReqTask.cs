/*
 * Sends a completion confirmation for one quest instance and finishes when the player context
 * reports the confirm ack. Subscribing, sending and unsubscribing follow the same pattern as the
 * vitality reward task. The ack's result, quest id and rewards are not kept here, so callers get
 * nothing back from the task itself.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using SLua;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class QuestCompleteComfirmReqTask : NetWorkTransactionTask
    {
        private int m_questInstanceId;
        public QuestCompleteComfirmReqTask(int questInstanceId)
            : base(10f, true, false, false)
        {
            this.m_questInstanceId = questInstanceId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnQuestCompleteConfirmAck += new Action<int, int, List<QuestRewardInfo>, bool>(this.OnQuestCompleteAck);
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returns whether the request was sent; the ack subscription made earlier is what ends
            // the task.
            return playerContext.SendQuestCompleteConfirmReq(this.m_questInstanceId);
        }

        protected void OnQuestCompleteAck(int result, int questId, List<QuestRewardInfo> rewardList, bool diableReturnStationNotice)
        {
            // Stops on any confirm ack, whatever its result or quest id.
            this.Stop();
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Removes the handler added in RegisterNetworkEvent, which is matched by instance and
            // method.
            playerContext.EventOnQuestCompleteConfirmAck -= new Action<int, int, List<QuestRewardInfo>, bool>(this.OnQuestCompleteAck);
        }
    }
}
