/*
 * Sends a request to auto-reload ammo for one hangar ship and waits for the matching
 * acknowledgement on the shared ProjectXPlayerContext. RegisterNetworkEvent subscribes the ack
 * handler and StartNetWorking sends the request. The handler stores the result code and the ammo
 * list, then calls Stop to end the task. Callers read AckResult and m_ammoAddList once the task
 * has stopped.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class AutoReloadAmmoReqNetTask : NetWorkTransactionTask
    {
        private int m_hangarShipIndex;
        private bool m_autoChangeAmmo;
        public List<int> m_ammoAddList;
        private int m_ackResult;

        public AutoReloadAmmoReqNetTask( int hangarShipIndex, bool autoChangeAmmo) : base(10f, true, false, false)
        {
            // Stays -1 until an ack arrives, so a task that stops without one still reports -1.
            m_ackResult = -1;
            m_hangarShipIndex = hangarShipIndex;
            m_autoChangeAmmo = autoChangeAmmo;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            // The as-cast yields null if the player context is some other type, and the next line
            // would then throw.
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnAutoReloadAmmoAck += OnAutoReloadAmmoAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnAutoReloadAmmoAck -= OnAutoReloadAmmoAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendAutoReloadAmmoReq(m_hangarShipIndex, m_autoChangeAmmo);
        }

        protected void OnAutoReloadAmmoAck(int result, List<int> ammoAddList)
        {
            m_ackResult = result;
            m_ammoAddList = ammoAddList;
            Stop();
        }
        public int AckResult
        {
            get { return m_ackResult; }
            set { m_ackResult = value; }
        }
    }
}
