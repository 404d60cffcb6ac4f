/*
 * Sends a gift CD-key exchange request through the player context and keeps the server's integer
 * reply. The acknowledgement handler is subscribed in RegisterNetworkEvent, the request goes out
 * in StartNetWorking, and the handler stores Result and stops the task.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ProjectX.PlayerContext;

    public class ExchangeGiftCDKeyNetTask : NetWorkTransactionTask
    {
        private string m_giftCDKey;

        /// <summary>
        /// 兑换礼包CD-KEY的结果
        /// </summary>
        public int Result;

        public ExchangeGiftCDKeyNetTask(string giftCdKey)
        : base(10, true, false, false)
        {
            this.m_giftCDKey = giftCdKey;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var PXPC = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            PXPC.EventExchangeGiftCDKeyAck += this.OnExchangeGiftCDKeyAck;
                
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var PXPC = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            PXPC.EventExchangeGiftCDKeyAck -= this.OnExchangeGiftCDKeyAck;

        }

        protected override bool StartNetWorking()
        {
            var PXPC = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The request is sent before the base call, and the base call's return value becomes
            // this method's result.
            PXPC.SendExchangeGiftCDKeyReq(this.m_giftCDKey);
            return base.StartNetWorking();
        }

        private void OnExchangeGiftCDKeyAck(int result)
        {
            // Result is set before Stop so that it already holds the reply when the task ends.
            this.Result = result;
            this.Stop();
        }
    }
}
