/*
 * Fetches wormhole gate info for a set of star fields. StartNetWorking sends one request per id,
 * passing the two need flags and the data version that the client's wormhole logic block reports
 * for that field. The ack handler counts replies and stops the task once their number reaches the
 * set size. RegisterNetworkEvent and UnregisterNetworkEvent attach and detach that handler on the
 * player context event.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StarFieldWormholeGateInfoMultiReqNetTask : NetWorkTransactionTask
    {
        readonly bool m_needWormholeInfo;
        readonly bool m_needRareWormholeInfo;
        readonly HashSet<int> m_starFieldIdSet;
        /// <summary>
        /// Reset to zero in StartNetWorking. It is compared against the set's Count at ack time,
        /// and the set is the caller's own instance, so changing that set after the start changes
        /// when the task stops.
        /// </summary>
        int m_processedCount;

        /// <summary>
        /// One request per star field in the set, for its wormhole gates, its rare gates or both;
        /// blockGlobalUIInput keeps the UI from taking input until every ack arrived.
        /// </summary>
        public StarFieldWormholeGateInfoMultiReqNetTask(HashSet<int> starFieldIdSet, bool needWormholeInfo, bool needRareWormholeInfo, bool blockGlobalUIInput)
            : base(10f, blockGlobalUIInput)
        {
            m_starFieldIdSet = starFieldIdSet;
            m_needWormholeInfo = needWormholeInfo;
            m_needRareWormholeInfo = needRareWormholeInfo;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            pc.EventOnStarfieldWormholeGateInfoAck += OnStarfieldWormholeGateInfoAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            pc.EventOnStarfieldWormholeGateInfoAck -= OnStarfieldWormholeGateInfoAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            m_processedCount = 0;
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockCompWormholeClient lbWormhole = pc.GetLBWormhole();
            bool ret = true;
            foreach(int starFieldId in m_starFieldIdSet)
            {
                uint dataVersion = lbWormhole.GetWormholeInfoDataVersion(starFieldId);
                ret = pc.SendStarfieldWormholeGateInfoReq(m_needWormholeInfo, m_needRareWormholeInfo, starFieldId, dataVersion);
                // A failed send ends the loop at once; the fields after it get no request, and the
                // start reports false.
                if (!ret)
                {
                    break;
                }
            }
            return ret;
        }

        void OnStarfieldWormholeGateInfoAck(StarFieldWormholeGateInfoAck ack)
        {
            m_processedCount++;
            // Every ack on the event counts, whatever its star field; with two ids, the second ack
            // ends the task.
            if(m_processedCount >= m_starFieldIdSet.Count)
            {
                Stop();
            }
        }
    }
}
