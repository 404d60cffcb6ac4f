/*
 * Three network tasks each send one kind of signal scan request (delegate, PVP, manual) through
 * the player context and wait for its acknowledgement. When network events are registered, each
 * task attaches its handler to the matching ack event of ProjectXPlayerContext. It sends the
 * request in StartNetWorking, stores the integer result from the ack, calls Stop, and detaches the
 * handler again on unregister. The three classes differ only in the ack event and the send method
 * they use.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;


namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 委派信号扫描任务
    /// </summary>
    public class DelegateSignalScanReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Holds the result code delivered by the ack. It stays at its default of 0 until
        /// OnSignalScanAck runs, so it is meaningful only after the ack has arrived.
        /// </summary>
        public int m_signalScanResult;

        /// <summary>
        /// 委派信号扫描网络任务
        /// </summary>
        public DelegateSignalScanReqNetTask()
            : base(10f, true, false, false)
        { }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            // If the current player context is not a ProjectXPlayerContext, the cast yields null
            // and no handler is attached, so the task never receives an ack.
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx != null)
            {
                ctx.EventOnDelegateSignalScanAck += OnSignalScanAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx != null)
            {
                // Removes exactly the handler added in RegisterNetworkEvent, so a stopped task no
                // longer reacts to later acks of this kind.
                ctx.EventOnDelegateSignalScanAck -= OnSignalScanAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx != null)
            {
                // The send method's return value becomes the task's start result, and the base
                // call's own result is not used. A null context returns false instead.
                bool bRes = ctx.SendSignalDelegateScanReq();
                return bRes;
            }

            return false;
        }

        void OnSignalScanAck(int result)
        {
            // The result is stored before Stop so that anything reacting to the stop can already
            // read it.
            m_signalScanResult = result;
            Stop();
        }
    }

    /// <summary>
    /// PVP信号扫描任务
    /// </summary>
    public class PVPSignalScanReqNetTask : NetWorkTransactionTask
    {
        public int m_signalScanResult;

        public PVPSignalScanReqNetTask()
            : base(10f, true, false, false)
        { }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx != null)
            {
                // Same pattern as the delegate task, but bound to the PVP ack event; the handler
                // and field mean the same here.
                ctx.EventOnPvpSignalScanAck += OnSignalScanAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx != null)
            {
                ctx.EventOnPvpSignalScanAck -= OnSignalScanAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx != null)
            {
                bool bRes = ctx.SendPvpSignalScanReq();
                return bRes;
            }

            return false;
        }

        void OnSignalScanAck(int result)
        {
            m_signalScanResult = result;
            Stop();
        }
    }

    /// <summary>
    /// 手动信号扫描任务
    /// </summary>
    public class MannualSignalScanReqNetTask : NetWorkTransactionTask
    {
        public int m_signalScanResult;

        public MannualSignalScanReqNetTask()
            : base(10f, true, false, false)
        { }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx != null)
            {
                // Same pattern again, bound to the manual ack event and paired with
                // SendMannualSignalScanReq below.
                ctx.EventOnManualSignalScanAck += OnSignalScanAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx != null)
            {
                ctx.EventOnManualSignalScanAck -= OnSignalScanAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx != null)
            {
                bool bRes = ctx.SendMannualSignalScanReq();
                return bRes;
            }

            return false;
        }

        void OnSignalScanAck(int result)
        {
            m_signalScanResult = result;
            Stop();
        }
    }
}
