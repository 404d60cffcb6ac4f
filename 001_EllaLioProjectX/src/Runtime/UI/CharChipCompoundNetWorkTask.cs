/*
 * Three request tasks for character chips: unsetting a slot, unlocking a new scheme and switching
 * to a scheme. Each follows one pattern: on registration it subscribes a handler to the matching
 * ack event on the player context, on start it sends the request, and when the ack arrives it
 * stores the result code and stops. Unregistration removes the same handler, so the event no
 * longer calls into a finished task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 收到成功后，卸下成功
    /// </summary>
    public class CharChipUnSetReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Slot sent with the unset request, fixed at construction.
        /// </summary>
        private readonly int m_slotIndex;
        /// <summary>
        /// Result code from the ack. Nothing presets it, so it reads 0 until an ack arrives.
        /// </summary>
        public int m_result;

        public CharChipUnSetReqNetTask(int slotIndex) : base(10f, true)
        {
            m_slotIndex = slotIndex;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            // The `as` cast yields null when the context is not a ProjectXPlayerContext, and the
            // subscription below would then throw.
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            playerCtx.EventOnCharChipUnSetAck += OnCharChipUnSetAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            playerCtx.EventOnCharChipUnSetAck -= OnCharChipUnSetAck;
        }

        /// <summary>
        /// The base start call's return value is ignored; success depends only on whether the send
        /// call reports that the request went out.
        /// </summary>
        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            return playerCtx.SendCharChipUnSetReq(m_slotIndex);
        }

        /// <summary>
        /// Both branches call Stop, so any code ends the task; callers tell success from failure
        /// only by reading m_result.
        /// </summary>
        private void OnCharChipUnSetAck(int result)
        {
            m_result = result;

            if (result == 0)
            {
                Stop();
            }
            else
            {
                Stop();
            }
        }
    }

    /// <summary>
    /// 收到成功后，新加方案解锁成功
    /// </summary>
    public class CharChipSchemeUnlockReqNetTask : NetWorkTransactionTask
    {
        public int m_result;

        public CharChipSchemeUnlockReqNetTask() : base(10f, true)
        {
            // Preset to -1 so a value of 0, which the handler tests for, can only come from an
            // ack.
            m_result = -1;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            playerCtx.EventOnCharChipSchemeUnlockAck += OnCharChipSchemeUnlockAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            playerCtx.EventOnCharChipSchemeUnlockAck -= OnCharChipSchemeUnlockAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            return playerCtx.SendCharChipSchemeUnlockReq();
        }

        /// <summary>
        /// Any code, zero or not, is kept in m_result before the task stops.
        /// </summary>
        private void OnCharChipSchemeUnlockAck(int result)
        {
            m_result = result;

            if (result == 0)
            {
                Stop();
            }
            else
            {
                Stop();
            }
        }
    }

    /// <summary>
    /// 收到成功后，切换方案成功
    /// </summary>
    public class CharChipSchemeSwithReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Scheme index passed unchanged to the switch request.
        /// </summary>
        private readonly int m_schemeIndex;
        public int m_result;

        public CharChipSchemeSwithReqNetTask(int schemeIndex) : base(10f, true)
        {
            m_result = -1;
            m_schemeIndex = schemeIndex;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            // The handler names differ in spelling from the event and the send method; the
            // subscribe and unsubscribe lines must use the same pair.
            playerCtx.EventOnCharChipSchemeSwithAck += OnCharChipSchemeSwitchAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            playerCtx.EventOnCharChipSchemeSwithAck -= OnCharChipSchemeSwitchAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            return playerCtx.SendCharChipSchemeSwithReq(m_schemeIndex);
        }

        /// <summary>
        /// Stores the server code, then stops on every outcome.
        /// </summary>
        private void OnCharChipSchemeSwitchAck(int result)
        {
            m_result = result;

            if (result == 0)
            {
                Stop();
            }
            else
            {
                Stop();
            }
        }
    }
}
