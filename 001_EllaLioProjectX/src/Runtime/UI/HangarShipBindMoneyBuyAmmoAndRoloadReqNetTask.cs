/*
 * Sends a request to buy ammo with bound money and reload one equipment slot of a hangar ship,
 * then waits for the matching acknowledgement from the player context. The handler records the
 * result code and the added ammo count, then stops the task, after which callers read AckResult
 * and m_ammoAddCount.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.Timeline;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipBindMoneyBuyAmmoAndRoloadReqNetTask : NetWorkTransactionTask
    {
        int m_shipHangarIndex;
	    int m_equipSlotIndex;
	    public int m_ammoAddCount;
        /// <summary>
        /// Starts at -1 so a caller can tell that no acknowledgement was recorded; only the ack
        /// handler or the AckResult setter overwrites it.
        /// </summary>
        int m_ackResult = -1;

        public HangarShipBindMoneyBuyAmmoAndRoloadReqNetTask(int hangarShipIndex, int equipSlotIndex)
            : base(10.0f, true)
        {
            m_shipHangarIndex = hangarShipIndex;
		    m_equipSlotIndex = equipSlotIndex;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnHangarShipBindMoneyBuyAmmoAndRoloadAck += OnHangarShipBindMoneyBuyAmmoAndRoloadAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnHangarShipBindMoneyBuyAmmoAndRoloadAck -= OnHangarShipBindMoneyBuyAmmoAndRoloadAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returns the send call's success flag; both indices are passed on as given, with no
            // range check here.
            return playerCtx.SendHangarShipBindMoneyBuyAmmoAndRoloadReq(m_shipHangarIndex,m_equipSlotIndex);
        }

        protected void OnHangarShipBindMoneyBuyAmmoAndRoloadAck(int result, int slotIndex,int ammoAddCount)
        {
            // Acks are matched by slot index only, not by hangar index; while waiting on slot 2,
            // an ack for slot 3 changes nothing and the task keeps waiting.
            if (slotIndex != m_equipSlotIndex)
                return;

            m_ackResult = result;
            m_ammoAddCount = ammoAddCount;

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
