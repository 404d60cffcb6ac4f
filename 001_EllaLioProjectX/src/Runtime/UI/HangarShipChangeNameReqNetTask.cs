/*
 * Asks the server to rename the ship in one hangar slot and waits for the answer through
 * ProjectXPlayerContext. The ack handler is hooked in RegisterNetworkEvent and removed in
 * UnregisterNetworkEvent. StartNetWorking sends the index and the new name, and returns whether
 * sending succeeded. When the ack arrives, its result code is stored and Stop ends the task.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipChangeNameReqNetTask : NetWorkTransactionTask
    {
        private int m_shipHangarIndex;
        private string m_shipNewName;
        private int m_ackResult;



        public HangarShipChangeNameReqNetTask(int shipHangarIndex, string newname) : base(10f, true, false, false)
        {
            // Holds -1 until OnHangarShipChangeNameAck writes the server result.
            m_ackResult = -1;
            m_shipHangarIndex = shipHangarIndex;
            m_shipNewName = newname;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnHangarShipChangeNameAck += OnHangarShipChangeNameAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnHangarShipChangeNameAck -= OnHangarShipChangeNameAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendHangarShipChangeNameReq(m_shipHangarIndex, m_shipNewName);
        }

        protected void OnHangarShipChangeNameAck(int result)
        {
            m_ackResult = result;
            // Stop comes after the result is stored, so anything reacting to the task ending
            // already sees AckResult.
            Stop();
        }

        public int AckResult
        {
            get { return m_ackResult; }
            set { m_ackResult = value; }
        }
    }
}
