/*
 * Sends a request to claim the vitality reward at a given index and waits for the acknowledgement
 * from the player context. RegisterNetworkEvent subscribes to the ack. StartNetWorking sends the
 * request and returns whether the send succeeded. The ack handler stores the server result and
 * stops the task, and UnregisterNetworkEvent removes the subscription.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using SLua;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ActivityVitalityGetRewardReqTask : NetWorkTransactionTask
    {
        private int m_rewardIndex;
        private int m_result;
        public ActivityVitalityGetRewardReqTask(int rewardIndex, UITaskBase blockUITask)
            : base(10f, true, false, false)
        {
            // int.MinValue marks that no ack has arrived, so Result can tell a task that stopped
            // without one apart from any real server code.
            this.m_result = -2147483648;
            this.m_rewardIndex = rewardIndex;
        }

        private void OnActivityVitalityGetRewardAck(int result)
        {
            this.m_result = result;
            // Any ack stops the task; it is not matched against this request's reward index.
            this.Stop();
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnActivityVitalityGetRewardAck += new Action<int>(this.OnActivityVitalityGetRewardAck);
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerContext.SendActivityVitalityGetRewardReq(this.m_rewardIndex);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // A new delegate over the same instance and method compares equal, so this removes the
            // handler added in RegisterNetworkEvent.
            playerContext.EventOnActivityVitalityGetRewardAck -= new Action<int>(this.OnActivityVitalityGetRewardAck);
        }

        public int Result
        {
            get
            {
                return this.m_result;
            }
            set
            {
                this.m_result = value;
            }
        }
    }
}
