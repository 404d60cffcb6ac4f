/*
 * Sends a hangar ship's ammo setup as a list of integers and waits for the server's single result
 * code. It follows the same subscribe, send and handle order as the other hangar tasks. The
 * handler records the result and stops the task, after which AckResult holds the code, or -1 if no
 * ack was handled.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Timeline;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipSetAmmoNetTask : NetWorkTransactionTask
    {
        int m_shipHangarIndex;
		List<int> m_ammoSetInfoList;
        public int m_ammoAddCount;
        int m_ackResult = -1;

        public HangarShipSetAmmoNetTask(int hangarShipIndex, List<int> shipSetAmmoInfoList)
            : base(10.0f, true)
        {
            m_shipHangarIndex = hangarShipIndex;
			// The list is kept by reference, not copied, so changes the caller makes to it before
			// StartNetWorking runs are what gets sent.
			m_ammoSetInfoList = shipSetAmmoInfoList;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnHangarShipAmmoSetAck += OnHangarShipAmmoSetAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnHangarShipAmmoSetAck -= OnHangarShipAmmoSetAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendHangarShipAmmoSetReq(m_shipHangarIndex,m_ammoSetInfoList);
        }

        /// <summary>
        /// Any ammo-set ack raised while subscribed is accepted, with no check against the hangar
        /// index or the list sent.
        /// </summary>
        protected void OnHangarShipAmmoSetAck(int result)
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
