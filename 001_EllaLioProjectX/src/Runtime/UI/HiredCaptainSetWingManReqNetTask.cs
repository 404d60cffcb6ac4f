/*
 * A network transaction task that asks the server to place a hired captain in a wingman slot and
 * records the result code. The ack handler is subscribed on registration and removed on
 * unregistration. StartNetWorking sends the request with the stored indices and captain id, and
 * the ack handler stores the code and stops the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HiredCaptainSetWingManReqNetTask : NetWorkTransactionTask
    {
        public ulong m_captainInstanceId;
        public int m_srcIndex;
        public int m_dstIndex;

        /// <summary>
        /// dstIndex comes before srcIndex here, but the send call takes them in the order src, dst,
        /// then the captain id. srcIndex defaults to -1 when the caller gives none.
        /// </summary>
        public HiredCaptainSetWingManReqNetTask(ulong captainInstanceId, int dstIndex, int srcIndex = -1) : base(10f, true, false, false)
        {
            this.m_captainInstanceId = captainInstanceId;
            this.m_srcIndex = srcIndex;
            this.m_dstIndex = dstIndex;
            // Until an ack arrives the result stays -1.
            this.CaptainSetWingManResult = -1;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnHiredCaptainSetWingManAck += new Action<int>(this.OnSetWingManAck);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnHiredCaptainSetWingManAck -= new Action<int>(this.OnSetWingManAck);
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerContext.SendHiredCaptainSetWingManReq(this.m_srcIndex, this.m_dstIndex, this.m_captainInstanceId);
        }

        private void OnSetWingManAck(int result)
        {
            this.CaptainSetWingManResult = result;
            // The result is stored before Stop so it is readable as soon as the task ends.
            Stop();
        }

        public int CaptainSetWingManResult { get; private set; }
    }
}
