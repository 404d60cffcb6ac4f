/*
 * Asks the server to salvage the ship at a hangar index, passing a flag through unchanged, and
 * waits for a reply that carries a single result code. The handler stores that code and stops the
 * task. AckResult keeps -1 until a reply is handled.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.Timeline;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipSalvageReqNetTask : NetWorkTransactionTask
    {
        int m_shipHangarIndex;
		bool m_isSalvageShip;

        int m_ackResult = -1;

        public HangarShipSalvageReqNetTask(int hangarShipIndex, bool isSalvageShip)
            : base(10.0f, true)
        {
            m_shipHangarIndex = hangarShipIndex;
		    m_isSalvageShip = isSalvageShip;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            // The direct cast throws InvalidCastException if the player context is some other
            // type, whereas the `as` form used by the sibling tasks yields null there.
            var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            playerCtx.EventOnHangarShipSalvageAck += OnHangarShipSalvageAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            playerCtx.EventOnHangarShipSalvageAck -= OnHangarShipSalvageAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            return playerCtx.SendHangarShipSalvageReq(m_shipHangarIndex,m_isSalvageShip);
        }

        /// <summary>
        /// Any salvage ack raised while subscribed is accepted; nothing ties it to this task's
        /// hangar index.
        /// </summary>
        protected void OnHangarShipSalvageAck(int result)
        {
            m_ackResult = result;
            Stop();
        }

        public int AckResult
        {
            get
            {
                return m_ackResult;
            }
            set
            {
                m_ackResult = value;
            }
        }
    }
}
