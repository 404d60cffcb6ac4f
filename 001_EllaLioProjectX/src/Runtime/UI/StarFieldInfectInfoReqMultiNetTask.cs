/*
 * Sends one infect info request for each star field in the set. Each request carries the data
 * version that the infect logic block holds for that star field. The task stops once it has
 * received as many acks as the set has entries. Acks are only counted and are not matched back to
 * a star field id.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StarFieldInfectInfoReqMultiNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// The caller's set is stored by reference, and its Count is read again on every ack.
        /// </summary>
        private readonly HashSet<int> m_starFieldIdSet;

        /// <summary>
        /// One request per star field in the set; blockGlobalUIInput keeps the UI from taking
        /// input until every ack arrived.
        /// </summary>
        public StarFieldInfectInfoReqMultiNetTask(HashSet<int> starFieldIdSet, bool blockGlobalUIInput)
            : base(10f, blockGlobalUIInput)
        {
            m_starFieldIdSet = starFieldIdSet;
        }
        /// <summary>
        /// Counts received acks. It is reset to zero each time networking starts.
        /// </summary>
        private int m_processedCount;

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnStarfieldInfectInfoAck += new Action<StarFieldInfectInfoAck>(this.OnStarFieldInfectInfoAck);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnStarfieldInfectInfoAck -= new Action<StarFieldInfectInfoAck>(this.OnStarFieldInfectInfoAck);
        }

        /// <summary>
        /// Sending stops at the first failed request and the method returns false. Requests already
        /// sent stay sent.
        /// </summary>
        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            this.m_processedCount = 0;
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockCompInfectClient lBInfect = playerContext.GetLBInfect();
            bool result = true;
            foreach (int starFieldId in this.m_starFieldIdSet)
            {
                uint infectInfoDataVersion = lBInfect.GetInfectInfoDataVersion(starFieldId);
                result = playerContext.SendStarfieldInfectInfoReq(starFieldId, infectInfoDataVersion);
                if (!result)
                {
                    break;
                }
            }
            return result;
        }

        private void OnStarFieldInfectInfoAck(StarFieldInfectInfoAck ack)
        {
            this.m_processedCount++;
            // Example: with the set {3, 7}, the first ack makes the count 1 and the second makes
            // it 2, which reaches Count and stops the task.
            if (this.m_processedCount >= this.m_starFieldIdSet.Count)
            {
                base.Stop();
            }
        }
    }
}
