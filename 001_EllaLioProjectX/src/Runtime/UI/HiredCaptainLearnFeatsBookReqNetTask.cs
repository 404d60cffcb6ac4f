/*
 * A network transaction task that asks the server to have a hired captain learn from the feats
 * book item at a given index, then keeps the reply. RegisterNetworkEvent subscribes to the player
 * context's learn-feats-book ack, StartNetWorking sends the request, and the ack handler stores
 * the result code and the three feat lists before stopping the task. UnregisterNetworkEvent
 * removes the same handler. Callers read LearnResult and the lists once the task has ended.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HiredCaptainLearnFeatsBookReqNetTask : NetWorkTransactionTask
    {
        private ulong m_captainInstanceId;

        private int m_featsBookItemIndex;

        public HiredCaptainLearnFeatsBookReqNetTask(ulong captainInstanceId, int itemIndex)
            : base(10f, true, false, false)
        {
            this.m_captainInstanceId = captainInstanceId;
            this.m_featsBookItemIndex = itemIndex;
            // If the task ends without the ack handler running, LearnResult stays int.MinValue and
            // all three lists stay null.
            this.LearnResult = int.MinValue;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            projectXPlayerContext.EventOnHiredCaptainLearnFeatsBookAck += new Action<int, List<LBNpcCaptainFeats>, List<LBNpcCaptainFeats>, List<LBNpcCaptainFeats>>(this.OnLearnFeatsBookAck);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Removing a new delegate works because delegates for the same method and target
            // compare equal, so this detaches the one added at registration.
            projectXPlayerContext.EventOnHiredCaptainLearnFeatsBookAck -= new Action<int, List<LBNpcCaptainFeats>, List<LBNpcCaptainFeats>, List<LBNpcCaptainFeats>>(this.OnLearnFeatsBookAck);
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The task reports whatever the send call returns as its networking start result.
            return projectXPlayerContext.SendHiredCaptainLearnFeatsBookReq(this.m_captainInstanceId, this.m_featsBookItemIndex);
        }

        /// <summary>
        /// The ack supplies the feats before learning, the newly gained feats and the upgraded
        /// feats as separate lists, stored as given.
        /// </summary>
        protected void OnLearnFeatsBookAck(int result, List<LBNpcCaptainFeats> preFeatsList, List<LBNpcCaptainFeats> newFeatsList, List<LBNpcCaptainFeats> upgradeFeatsList)
        {
            this.LearnResult = result;
            this.PreFeatsList = preFeatsList;
            this.NewFeatsList = newFeatsList;
            this.UpgradeFeatsList = upgradeFeatsList;
            // Stop is called only after every property is assigned, so anything reacting to the
            // stop sees the full reply.
            Stop();
        }

        public int LearnResult
        {
            get;
            private set;
        }

        public List<LBNpcCaptainFeats> PreFeatsList
        {
            get;
            private set;
        }

        public List<LBNpcCaptainFeats> NewFeatsList
        {
            get;
            private set;
        }

        public List<LBNpcCaptainFeats> UpgradeFeatsList
        {
            get;
            private set;
        }
    }
}
