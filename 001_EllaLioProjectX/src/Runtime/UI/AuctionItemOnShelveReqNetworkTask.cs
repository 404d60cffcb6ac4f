/*
 * Asks the server, through the player context, to put an item instance on the auction shelf with a
 * count, price and period, then waits for an integer ack. RegisterNetworkEvent attaches the ack
 * handler and UnregisterNetworkEvent detaches it. StartNetWorking forwards all five constructor
 * values unchanged and returns whether the send succeeded, and the handler records the code and
 * calls Stop.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class AuctionItemOnShelveReqNetworkTask : NetWorkTransactionTask
    {
        private ulong AuctionItemInsId;
        private int AuctionItemId;
        private int ItemCount;
        private long Price;
        private int Period;
        /// <summary>
        /// Keeps its default of 0 until OnAuctionItemOnShelveAck runs; only the result code is kept
        /// here, not a whole ack object.
        /// </summary>
        private int m_result;
        
        public AuctionItemOnShelveReqNetworkTask(ulong AuctionItemInsId, int AuctionItemId, int ItemCount, long Price, int Period)
            : base(10.0f, true, false, false)
        {
            this.AuctionItemInsId = AuctionItemInsId;
            this.AuctionItemId = AuctionItemId;
            this.ItemCount = ItemCount;
            this.Price = Price;
            this.Period = Period;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            pc.EventOnAuctionItemOnShelveAck += OnAuctionItemOnShelveAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            pc.EventOnAuctionItemOnShelveAck -= OnAuctionItemOnShelveAck;
        }

        protected override bool StartNetWorking()
        {
            // The base call runs first, but the return value comes from the send, not from the
            // base method.
            base.StartNetWorking();
            var pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return pc.SendAuctionItemOnShelveReq(AuctionItemInsId, AuctionItemId, ItemCount, Price, Period);
        }

        private void OnAuctionItemOnShelveAck(int result)
        {
            m_result = result;

            Stop();
        }

        public int Result
        {
            get
            {
                return m_result;
            }
        }
    }
}
