/*
 * Four network transaction tasks, each wrapping one request to the player context and waiting for
 * the matching acknowledgement event. Each task subscribes its handler in RegisterNetworkEvent,
 * sends the request in StartNetWorking, and removes the handler in UnregisterNetworkEvent. The
 * handler stores the server's result code and then calls Stop. Result keeps the constructor's
 * initial value until an acknowledgement arrives, so a caller that reads it after a stop with no
 * ack never sees 0. The buy task also records the order instance id from its ack, which is the
 * kind of id the cancel task takes.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ProjectX.PlayerContext;
    using System;

    /// <summary>
    /// Requests the gift package list and sends no payload; only the result code is kept here, not
    /// the list.
    /// </summary>
    public class RechargeGiftPackageListReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Server result code; the helpers that read it treat 0 as success and anything else as an
        /// error code to show.
        /// </summary>
        private int m_result;

        public RechargeGiftPackageListReqNetTask() : base(10f, true, false, false)
        {
            // This value stays in place if the task stops before any ack, so that outcome can't be
            // mistaken for success (0).
            this.m_result = -2147481648;
        }

        /// <summary>
        /// Saving the code before calling Stop matters, because the stop listeners in
        /// BlackMarkUIHelper read Result as soon as the task stops.
        /// </summary>
        private void OnRechargeGiftPackageListAck(int result)
        {
            this.m_result = result;
            this.Stop();
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            // The cast yields null if the game manager holds a different context type; then no
            // handler is attached and the ack is never observed.
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnRechargeGiftPackageListAck += new Action<int>(this.OnRechargeGiftPackageListAck);
            }
        }

        protected override bool StartNetWorking()
        {
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returns false without sending when the context is missing; otherwise it returns
            // whatever the send call reports.
            return (playerContext != null) && playerContext.SendRechargeGiftPackageListReq();
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                // Removing with a fresh delegate works because delegates over the same target and
                // method compare equal. If the handler stayed attached, the context would keep
                // this task reachable and a later ack would write into it.
                playerContext.EventOnRechargeGiftPackageListAck -= new Action<int>(this.OnRechargeGiftPackageListAck);
            }
        }

        public int Result
        {
            get
            {
                return this.m_result;
            }
            set
            {
                this.m_result = value;
            }
        }
    }

    /// <summary>
    /// Buy request for one configured package; its ack returns both a result code and an order
    /// instance id.
    /// </summary>
    public class RechargeGiftPackageBuyReqNetTask : NetWorkTransactionTask
    {
        private int m_result;
        private readonly int m_packageId;
        /// <summary>
        /// Public and written only by the ack handler, so it remains 0 until an ack arrives.
        /// </summary>
        public ulong m_orderInstanceId;

        public RechargeGiftPackageBuyReqNetTask(int packageConfigId) : base(10f, true, false, false)
        {
            this.m_result = -2147481648;
            // The config id is kept unchanged and sent by StartNetWorking when networking begins.
            this.m_packageId = packageConfigId;
        }

        private void OnRechargeGiftPackageBuyAck(int result, ulong orderInstanceId)
        {
            this.m_result = result;
            this.m_orderInstanceId = orderInstanceId;
            this.Stop();
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnRechargeGiftPackageBuyAck += new Action<int, ulong>(this.OnRechargeGiftPackageBuyAck);
            }
        }

        protected override bool StartNetWorking()
        {
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return (playerContext != null) && playerContext.SendRechargeGiftPackageBuyReq(this.m_packageId);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnRechargeGiftPackageBuyAck -= new Action<int, ulong>(this.OnRechargeGiftPackageBuyAck);
            }
        }

        public int Result
        {
            get
            {
                return this.m_result;
            }
            set
            {
                this.m_result = value;
            }
        }
    }

    /// <summary>
    /// Cancels the order identified by the instance id given at construction; its ack carries only
    /// a result code.
    /// </summary>
    public class RechargeGiftPackageBuyCancelReqNetTask : NetWorkTransactionTask
    {
        private int m_result;
        private readonly ulong m_orderInstanceId;

        public RechargeGiftPackageBuyCancelReqNetTask(ulong orderInstanceId) : base(10f, true, false, false)
        {
            this.m_result = -2147481648;
            this.m_orderInstanceId = orderInstanceId;
        }

        private void OnRechargeGiftPackageBuyCancelAck(int result)
        {
            this.m_result = result;
            this.Stop();
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnRechargeGiftPackageBuyCancelAck += new Action<int>(this.OnRechargeGiftPackageBuyCancelAck);
            }
        }

        protected override bool StartNetWorking()
        {
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return (playerContext != null) && playerContext.SendRechargeGiftPackageBuyCancelReq(this.m_orderInstanceId);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnRechargeGiftPackageBuyCancelAck -= new Action<int>(this.OnRechargeGiftPackageBuyCancelAck);
            }
        }

        public int Result
        {
            get
            {
                return this.m_result;
            }
            set
            {
                this.m_result = value;
            }
        }
    }

    /// <summary>
    /// Follows the same pattern as the gift package list task, using the monthly card list request
    /// and ack.
    /// </summary>
    public class RechargeMonthlyCardListReqNetTask : NetWorkTransactionTask
    {
        private int m_result;

        public RechargeMonthlyCardListReqNetTask() : base(10f, true, false, false)
        {
            this.m_result = -2147481648;
        }

        private void OnRechargeMonthlyCardListAck(int result)
        {
            this.m_result = result;
            this.Stop();
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnRechargeMonthlyCardListAck += new Action<int>(this.OnRechargeMonthlyCardListAck);
            }
        }

        protected override bool StartNetWorking()
        {
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return (playerContext != null) && playerContext.SendRechargeMonthlyCardListReq();
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnRechargeMonthlyCardListAck -= new Action<int>(this.OnRechargeMonthlyCardListAck);
            }
        }

        public int Result
        {
            get
            {
                return this.m_result;
            }
            set
            {
                this.m_result = value;
            }
        }
    }
}
