/*
 * Sends a player auction item request with no parameters through the player context and waits for
 * the integer result code of its ack. RegisterNetworkEvent and UnregisterNetworkEvent hook and
 * unhook OnPlayerAuctionItemAck on the context's event. The handler records the code and stops the
 * task.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ProjectX.PlayerContext;
    using System;

    public class PlayerAuctionItemReqNetTask : NetWorkTransactionTask
    {
        protected int m_result;

        /// <summary>
        /// Takes no arguments because SendPlayerAuctionItemReq is called with none.
        /// </summary>
        public PlayerAuctionItemReqNetTask() : base(10f, true, false, false)
        {
        }

        protected void OnPlayerAuctionItemAck(int result)
        {
            this.m_result = result;
            base.Stop();
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnPlayerAuctionItemAck += new Action<int>(this.OnPlayerAuctionItemAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // A failed cast and a false send result both make this return false.
            return ((playerContext != null) && playerContext.SendPlayerAuctionItemReq());
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnPlayerAuctionItemAck -= new Action<int>(this.OnPlayerAuctionItemAck);
            }
        }

        /// <summary>
        /// Only the code arrives through this event, and it stays 0 until the handler runs.
        /// </summary>
        public int Result =>
            this.m_result;
    }
}
