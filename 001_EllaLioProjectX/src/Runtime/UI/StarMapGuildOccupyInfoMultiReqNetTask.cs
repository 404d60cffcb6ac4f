using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Sends one territory request per star field in the set and stops after as many acks as there
    /// are star fields.
    /// </summary>
    public class StarMapGuildOccupyInfoMultiReqNetTask : NetWorkTransactionTask
    {
        readonly HashSet<int> m_starFieldIdSet;

        /// <summary>
        /// One request per star field in the set; blockGlobalUIInput keeps the UI from taking
        /// input until every ack arrived.
        /// </summary>
        public StarMapGuildOccupyInfoMultiReqNetTask(HashSet<int> starFieldIdSet, bool blockGlobalUIInput)
            : base(10f, blockGlobalUIInput)
        {
            m_starFieldIdSet = starFieldIdSet;
        }
        /// <summary>
        /// This is set when any ack reports that the data changed.
        /// </summary>
        bool m_isDataChange = false;


        
        int m_processedCount;

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            pc.EventOnStarMapGuildOccupyInfoAck += OnStarMapGuildOccupyInfoAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            pc.EventOnStarMapGuildOccupyInfoAck -= OnStarMapGuildOccupyInfoAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            // Resetting the count here lets a restarted task wait for a full new round of acks.
            m_processedCount = 0;
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            bool ret = true;
            foreach(int starFieldId in m_starFieldIdSet)
            {
                // Unlike the other multi-request tasks, no data version is sent with this request.
                ret = pc.SendStarMapGuildOccupyInfoReq(starFieldId);
                if (!ret)
                    break;
            }
            return ret;
        }

        /// <summary>
        /// The result code and star field of each ack are ignored; the change flag is collected and
        /// only the number of acks decides when to stop.
        /// </summary>
        void OnStarMapGuildOccupyInfoAck(int result,int starFieldId, bool isDataChange)
        {
            m_isDataChange |= isDataChange;
            m_processedCount ++;
            if (m_processedCount >= m_starFieldIdSet.Count)
            {
                Stop();
            }
        }

        public bool IsDataChange
        {
            get
            {
                return m_isDataChange;
            }
        }
    }
}
