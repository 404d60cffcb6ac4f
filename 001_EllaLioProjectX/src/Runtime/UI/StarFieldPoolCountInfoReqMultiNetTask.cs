/*
 * Asks for the pool count info of several star fields in one task. StartNetWorking sends one
 * request per id in the set, each with the data version that the client's pool logic block holds
 * for that field. Every ack raised on the shared event increments a counter, and the task stops
 * when the counter reaches the set size.
 */
using EllaLio.ZendaNex.Runtime;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StarFieldPoolCountInfoReqMultiNetTask : NetWorkTransactionTask
    {
        readonly HashSet<int> m_starFieldIdSet;

        /// <summary>
        /// One request per star field in the set; blockGlobalUIInput keeps the UI from taking
        /// input until every ack arrived.
        /// </summary>
        public StarFieldPoolCountInfoReqMultiNetTask(HashSet<int> starFieldIdSet, bool blockGlobalUIInput)
            : base(10f, blockGlobalUIInput)
        {
            m_starFieldIdSet = starFieldIdSet;
        }

        /// <summary>
        /// Counts the acks received since the last StartNetWorking; it is reset there, so a
        /// restarted task counts from zero.
        /// </summary>
        int m_processedCount;

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            pc.EventOnStarFieldPoolCountInfoAck += OnStarFieldPoolCountInfoAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            pc.EventOnStarFieldPoolCountInfoAck -= OnStarFieldPoolCountInfoAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            m_processedCount = 0;
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockSolarSystemPoolCountInfoClient lbPool = pc.GetLBSolarSystemPoolInfo();
            bool ret = true;
            foreach (int starFieldId in m_starFieldIdSet)
            {
                uint dataVersion = lbPool.GetStarfieldPoolInfoDataVersion(starFieldId);
                ret = pc.SendStarFieldPoolCountInfoReq(starFieldId, dataVersion);
                // On the first failed send the loop stops, later ids get no request and false is
                // returned; with an empty set nothing is sent and true is returned.
                if (!ret)
                {
                    break;
                }
            }
            return ret;
        }

        void OnStarFieldPoolCountInfoAck(StarFieldPoolCountInfoAck ack)
        {
            // The ack's star field is not checked, so with three ids any three acks stop the task.
            m_processedCount++;
            if (m_processedCount >= m_starFieldIdSet.Count)
            {
                Stop();
            }
        }
    }
}
