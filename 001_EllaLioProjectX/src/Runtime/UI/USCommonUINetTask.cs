/*
 * Network transaction tasks that share one lifecycle. RegisterNetworkEvent subscribes an ack
 * handler on the ProjectXPlayerContext, and StartNetWorking sends the request through that
 * context. When the ack arrives, the handler stores the result code in Result and calls Stop,
 * while UnregisterNetworkEvent removes the handler again. Result starts at int.MinValue until an
 * ack has been received.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GetGuildTradePurchaseOrderListInfoNetTask : NetWorkTransactionTask
    {
        public int Result { get; private set; }

        private readonly StoreItemType m_storeItemType;
        private readonly int m_configId;

        /// <summary>
        /// The store item type is always Normal; only the config id comes from the caller.
        /// </summary>
        public GetGuildTradePurchaseOrderListInfoNetTask(int configId)
          : base(10.0f, true, false, false)
        {
            // int.MinValue is kept as the value meaning "no ack received yet".
            Result = int.MinValue;
            m_storeItemType = StoreItemType.StoreItemType_Normal;
            m_configId = configId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            // The `as` cast gives null when the game's player context is some other type. In that
            // case no handler is subscribed and the send step below reports failure.
            var playerCtx = (EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext
              as EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext);
            if (playerCtx != null)
                playerCtx.EventOnGuildTradePurchaseOrderListInfoAck += OnGetAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = (EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext
              as EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext);
            if (playerCtx != null)
                playerCtx.EventOnGuildTradePurchaseOrderListInfoAck -= OnGetAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = (EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext
              as EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext);

            //request to get guild trade purchase order list info
            return playerCtx != null && playerCtx.SendGuildTradePurchaseOrderListInfoReq(m_storeItemType, m_configId);
        }

        /// <summary>
        /// Result is assigned before Stop, so it is already set when Stop runs.
        /// </summary>
        private void OnGetAck(int result)
        {
            Result = result;
            Stop();
        }
    }

    /// <summary>
    /// Same lifecycle as the task above, but it requests the trade list with a legality flag and an
    /// item id.
    /// </summary>
    public class GetTradeListInfoReq : NetWorkTransactionTask
    {
        public int Result { get; private set; }

        private readonly bool m_isLegal;
        private readonly int m_tradeItemId;

        /// <summary>
        /// tradeItemId defaults to 0 when the caller omits it.
        /// </summary>
        public GetTradeListInfoReq(bool isLegal, int tradeItemId = 0)
          : base(10.0f, true, false, false)
        {
            Result = int.MinValue;
            m_isLegal = isLegal;
            m_tradeItemId = tradeItemId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = (EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext
              as EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext);
            if(playerCtx != null)
                playerCtx.EventOnTradeListInfoAck += OnTradeListGetAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            // Resolves the context again, so removal works as long as the context is the same
            // object that was subscribed in RegisterNetworkEvent.
            var playerCtx = (EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext
      as EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext);
            if (playerCtx != null)
                playerCtx.EventOnTradeListInfoAck -= OnTradeListGetAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = (EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext
              as EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext);

            //request to trade list
            return playerCtx != null && playerCtx.SendTradeListInfoReq(m_isLegal, m_tradeItemId);
        }

        /// <summary>
        /// Any trade-list ack raised by the context completes this task with that result code.
        /// </summary>
        private void OnTradeListGetAck(int result)
        {
            Result = result;
            Stop();
        }
    }
}
