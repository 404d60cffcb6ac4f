/*
 * Three guild request tasks follow one pattern. Each hooks its ack handler on the player context,
 * sends one request through that context, and stops itself when the matching ack brings a result
 * code. The item-store and currency tasks pass a force-send flag to the send call, and the
 * donation task passes an amount. Callers read m_result once the task has finished; it stays -1 if
 * no ack came. Every step needs the player context to be a ProjectXPlayerContext; otherwise no
 * handler is hooked and StartNetWorking returns false.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildItemStoreInfoReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// -1 means no ack has been received yet; the code from the ack replaces it.
        /// </summary>
        public int m_result = -1;
        /// <summary>
        /// Passed unchanged to SendGuildItemStoreInfoReq; it is false unless the constructor is
        /// given true.
        /// </summary>
        public bool m_isForceSend;

        public GuildItemStoreInfoReqNetTask(bool isForceSend = false):
            base(10f, true, false, false)
        {
            m_isForceSend = isForceSend;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            // Without a ProjectXPlayerContext nothing is subscribed, so the task cannot be ended
            // by an ack.
            if (GameManager.Instance.PlayerContext is ProjectXPlayerContext playerCtx)
            {
                playerCtx.EventOnGuildItemStoreInfoAck += OnGuildItemStoreInfoAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            if (GameManager.Instance.PlayerContext is ProjectXPlayerContext playerCtx)
            {
                // Removes the handler that RegisterNetworkEvent added, looking the context up
                // again through GameManager.
                playerCtx.EventOnGuildItemStoreInfoAck -= OnGuildItemStoreInfoAck;
            }
        }

        protected override bool StartNetWorking()
        {
            // The base result is ignored; the returned value only reports whether the player
            // context accepted the request.
            base.StartNetWorking();

            if (GameManager.Instance.PlayerContext is ProjectXPlayerContext playerCtx)
            {
                return playerCtx.SendGuildItemStoreInfoReq(m_isForceSend);
            }

            return false;
        }

        void OnGuildItemStoreInfoAck(int result)
        {
            m_result = result;
            // m_result is written before Stop, so it is already set when the task ends.
            Stop();
        }
    }

    public class GuildCurrencyInfoReqNetTask : NetWorkTransactionTask
    {
        public int m_result = -1;
        public bool m_isForceSend;

        public GuildCurrencyInfoReqNetTask(bool isForceSend = false):
            base(10f, true, false, false)
        {
            m_isForceSend = isForceSend;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            if (GameManager.Instance.PlayerContext is ProjectXPlayerContext playerCtx)
            {
                playerCtx.EventOnGuildCurrencyInfoAck += OnGuildCurrencyInfoAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            if (GameManager.Instance.PlayerContext is ProjectXPlayerContext playerCtx)
            {
                playerCtx.EventOnGuildCurrencyInfoAck -= OnGuildCurrencyInfoAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            if (GameManager.Instance.PlayerContext is ProjectXPlayerContext playerCtx)
            {
                // Same flow as the item-store task, using the currency request and its ack event.
                return playerCtx.SendGuildCurrencyInfoReq(m_isForceSend);
            }

            return false;
        }

        void OnGuildCurrencyInfoAck(int result)
        {
            m_result = result;
            Stop();
        }
    }

    public class GuildDonateTradeMoneyReqNetTask : NetWorkTransactionTask
    {
        public int m_result = -1;
        private int m_donateTradeMoney;

        /// <summary>
        /// The amount is stored as given, with no range check here; zero or negative values reach
        /// SendGuildDonateTradeMoneyReq unchanged.
        /// </summary>
        public GuildDonateTradeMoneyReqNetTask(int donateTradeMoney):
            base(10f, true, false, false)
        {
            m_donateTradeMoney = donateTradeMoney;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            if (GameManager.Instance.PlayerContext is ProjectXPlayerContext playerCtx)
            {
                playerCtx.EventGuildDonateTradeMoneyAck += GuildDonateTradeMoneyAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            if (GameManager.Instance.PlayerContext is ProjectXPlayerContext playerCtx)
            {
                playerCtx.EventGuildDonateTradeMoneyAck -= GuildDonateTradeMoneyAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            if (GameManager.Instance.PlayerContext is ProjectXPlayerContext playerCtx)
            {
                return playerCtx.SendGuildDonateTradeMoneyReq(m_donateTradeMoney);
            }

            return false;
        }

        /// <summary>
        /// Stores the donation result code before stopping, as the other two tasks do.
        /// </summary>
        void GuildDonateTradeMoneyAck(int result)
        {
            m_result = result;
            Stop();
        }
    }
}
