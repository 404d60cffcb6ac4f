/*
 * Sends a request to leave the station in a given ship for a quest instance, and finishes on
 * either a failing ack or the space-enter notification. StartNetWorking returns whether the
 * request was sent. The ack handler stores its result code and calls Stop only when the code is
 * nonzero, so after a success code of 0 it is OnSpaceEnterNtf that calls Stop.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;


namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipStrikeForQuestNetTask: NetWorkTransactionTask
    {
        public ulong m_shipInstanceId;
        public int m_questInsId;

        /// <summary>
        /// Defaults to 0, the same value as a success code, so on its own it cannot show whether an
        /// ack arrived.
        /// </summary>
        public int m_strikeForQuestAckResult;

        public HangarShipStrikeForQuestNetTask(ulong shipInstanceId, int questInsId):base(10, true)
        {
            m_shipInstanceId = shipInstanceId;
            m_questInsId = questInsId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnLeaveStationForQuestAck += OnSpaceStationLeaveStationForQuestAck;
            playerCtx.EventOnSpaceEnterNtf += OnSpaceEnterNtf;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnLeaveStationForQuestAck -= OnSpaceStationLeaveStationForQuestAck;
            playerCtx.EventOnSpaceEnterNtf -= OnSpaceEnterNtf;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendSpaceStationLeaveForQuestReq(m_shipInstanceId, m_questInsId);
        }

        /// <summary>
        /// The questInsId carried by the ack is not compared with m_questInsId, so any ack raised
        /// on this event while registered is recorded.
        /// </summary>
        private void OnSpaceStationLeaveStationForQuestAck(int result,int questInsId)
        {
            m_strikeForQuestAckResult = result;

            if (m_strikeForQuestAckResult != 0)
            {
                Stop();
            }
        }

        private void OnSpaceEnterNtf(bool isLeaveStation)
        {
            Stop();
        }
    }
}
