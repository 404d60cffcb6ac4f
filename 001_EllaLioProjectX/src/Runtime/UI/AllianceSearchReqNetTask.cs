/*
 * Sends an alliance search for a key string through the player context and waits for the matching
 * acknowledgement event. The handler copies the returned alliances into a list and stops the task.
 * RegisterNetworkEvent and UnregisterNetworkEvent attach and detach that same handler on the
 * context, and AllianceInfoList exposes the collected results afterwards.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class AllianceSearchReqNetTask : NetWorkTransactionTask
    {
        private string m_key;
        private List<AllianceBasicInfo> m_allianceInfoList;

        public AllianceSearchReqNetTask(string key) : base(10f, true, false, false)
        {
            m_key = key;
            // Created up front so AllianceInfoList is empty rather than null when no
            // acknowledgement has arrived.
            m_allianceInfoList = new List<AllianceBasicInfo>();
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (null != playerCtx)
            {
                playerCtx.EventOnAllianceSearchAck += OnAllianceSearchAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (null != playerCtx)
            {
                playerCtx.EventOnAllianceSearchAck -= OnAllianceSearchAck;
            }
        }
        
        protected override bool StartNetWorking()
        {
             base.StartNetWorking();
             ProjectXPlayerContext playerCtx =
                 GameManager.Instance.PlayerContext as ProjectXPlayerContext;
             // Reports failure if the current player context is not a ProjectXPlayerContext;
             // otherwise the send call's own result decides.
             return playerCtx != null && playerCtx.SendAllianceSearchReq(m_key);
        }

        private void OnAllianceSearchAck(List<AllianceBasicInfo> allianceInfoList)
        {
            // Appends rather than replaces, so results accumulate in the list created by the
            // constructor.
            m_allianceInfoList.AddRange(allianceInfoList);
            Stop();
        }

        public List<AllianceBasicInfo> AllianceInfoList
        {
            get { return m_allianceInfoList; }
        }
    }
}
