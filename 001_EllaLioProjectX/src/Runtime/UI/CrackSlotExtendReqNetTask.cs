/*
 * Wraps five crack-related server requests (slot extend, queue add box, queue remove box, speed-up
 * by real money, box reward claim) as transaction tasks that each send one request and wait for
 * one acknowledgement. Every task follows the same cycle through its NetWorkTransactionTask
 * overrides: RegisterNetworkEvent subscribes an ack handler on the ProjectXPlayerContext,
 * StartNetWorking sends the request with the index given to the constructor, and the handler
 * stores the reply and calls Stop. UnregisterNetworkEvent removes that same handler. Reply
 * properties keep their defaults (0 or null) until the handler has run.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System.Collections.Generic;
using System.Timers;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Sends one crack slot extend request and keeps the result code from the matching ack.
    /// </summary>
    public class CrackSlotExtendReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Set only in the constructor, so every send from this task uses the same index.
        /// </summary>
        private int m_extendIdx;

        public CrackSlotExtendReqNetTask(int extendIdx):base(10f, true, false, false)
        {
            m_extendIdx = extendIdx;
        }


        /// <summary>
        /// The handler added here must be the one removed in UnregisterNetworkEvent; a subscription
        /// left in place keeps this task referenced by the player context.
        /// </summary>
        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            // The as cast yields null when the player context is not a ProjectXPlayerContext, and
            // the next line then throws a NullReferenceException.
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnCrackSlotExtendAck += OnCrackSlotExtendAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnCrackSlotExtendAck -= OnCrackSlotExtendAck;
        }

        /// <summary>
        /// Returns the boolean from the send call rather than from base.StartNetWorking, whose
        /// return value is discarded.
        /// </summary>
        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendCrackSlotExtendReq(m_extendIdx);
        }

        /// <summary>
        /// Stays 0 until an ack arrives; the code stores the server's value without interpreting
        /// it.
        /// </summary>
        public int CrackSlotExtendResult { get; private set; }

        /// <summary>
        /// The result is not matched against m_extendIdx, so any extend ack raised while this task
        /// is subscribed completes it.
        /// </summary>
        protected void OnCrackSlotExtendAck(int result)
        {
            CrackSlotExtendResult = result;
            // The result is stored before Stop so it is already in place when the task stops.
            Stop();
        }

    }

    /// <summary>
    /// Asks the server to add the box at m_boxItemIdx to the crack queue and keeps both the result
    /// code and the item index from the ack.
    /// </summary>
    public class CrackQueueAddBoxReqNetTask : NetWorkTransactionTask
    {
        private int m_boxItemIdx;

        public CrackQueueAddBoxReqNetTask(int boxItemIdx) : base(10f, true, false, false)
        {
            m_boxItemIdx = boxItemIdx;
        }


        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnCrackQueueAddBoxAck += OnCrackQueueAddBoxAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnCrackQueueAddBoxAck -= OnCrackQueueAddBoxAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendCrackQueueAddBoxReq(m_boxItemIdx);
        }

        public int CrackQueueAddBoxResult { get; private set; }
        /// <summary>
        /// Filled from the ack, not from m_boxItemIdx; the code never compares the two.
        /// </summary>
        private int m_itemIndex;
        public int ItemIndex
        {
            get { return m_itemIndex; }
        }


        /// <summary>
        /// For example, an ack of (0, 5) leaves CrackQueueAddBoxResult at 0 and ItemIndex at 5,
        /// both set before Stop.
        /// </summary>
        protected void OnCrackQueueAddBoxAck(int result, int itemIndex)
        {
            CrackQueueAddBoxResult = result;
            m_itemIndex = itemIndex;
            Stop();
        }

    }

    /// <summary>
    /// Asks the server to remove a box from the crack queue; the constructor's itemIdx is kept in
    /// m_boxItemIdx and sent unchanged.
    /// </summary>
    public class CrackQueueRemoveBoxReqNetTask : NetWorkTransactionTask
    {
        private int m_boxItemIdx;

        public CrackQueueRemoveBoxReqNetTask(int itemIdx) : base(10f, true, false, false)
        {
            m_boxItemIdx = itemIdx;
        }


        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnCrackQueueRemoveBoxAck += OnCrackQueueRemoveBoxAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnCrackQueueRemoveBoxAck -= OnCrackQueueRemoveBoxAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendCrackQueueRemoveBoxReq(m_boxItemIdx);
        }

        public int CrackQueueRemoveBoxResult { get; private set; }

        /// <summary>
        /// Any remove ack while subscribed is taken as this task's reply.
        /// </summary>
        protected void OnCrackQueueRemoveBoxAck(int result)
        { 
            CrackQueueRemoveBoxResult = result;
            Stop();
        }
    }

    /// <summary>
    /// Sends a speed-up-by-real-money request for the box at m_boxIdx and keeps the result code.
    /// </summary>
    public class CrackSpeedUpByRealMoneyReqNetTask : NetWorkTransactionTask
    {
        private int m_boxIdx;

        public CrackSpeedUpByRealMoneyReqNetTask(int boxIdx) : base(10f, true, false, false)
        {
            m_boxIdx = boxIdx;
        }


        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnCrackSpeedUpByRealMoneyAck += OnCrackSpeedUpByRealMoneyAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnCrackSpeedUpByRealMoneyAck -= OnCrackSpeedUpByRealMoneyAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendCrackSpeedUpByRealMoneyReq(m_boxIdx);
        }

        public int CrackSpeedUpByRealMoneyResult { get; private set; }

        /// <summary>
        /// Stores the code before Stop, as in the other tasks.
        /// </summary>
        protected void OnCrackSpeedUpByRealMoneyAck(int result)
        {
            CrackSpeedUpByRealMoneyResult = result;
            Stop();
        }
    }

    /// <summary>
    /// Claims the reward of a cracked box and keeps both the result code and the reward list from
    /// the ack.
    /// </summary>
    public class CrackBoxGetRewardReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Public and writable, so a value changed before StartNetWorking runs is the one sent.
        /// </summary>
        public int m_boxItemIndex;

        public CrackBoxGetRewardReqNetTask(int boxItemIndex) : base(10f, true, false, false)
        {
            m_boxItemIndex = boxItemIndex;
        }


        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnCrackedBoxGetRewardAck += OnCrackBoxGetRewardAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnCrackedBoxGetRewardAck -= OnCrackBoxGetRewardAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendCrackBoxGetRewardReq(m_boxItemIndex);
        }

        public int CrackBoxGetRewardResult { get; private set; }

        /// <summary>
        /// Null until the ack arrives; it then holds the same list object the event passed in, not
        /// a copy.
        /// </summary>
        public List<StoreItemUpdateInfo> CrackBoxRewardInfoList;


        /// <summary>
        /// Subscribed to EventOnCrackedBoxGetRewardAck; both fields are set before Stop so callers
        /// can read the code and the rewards together.
        /// </summary>
        protected void OnCrackBoxGetRewardAck(int result, List<StoreItemUpdateInfo> rewardList)
        {
            CrackBoxGetRewardResult = result;
            CrackBoxRewardInfoList = rewardList;
            Stop();
        }


    }
}
