/*
 * Requests a speed-up of one guild production line, paid with guild trade money, and keeps the
 * server's result code. The constructor stores the line id and speed-up level. StartNetWorking
 * forwards both in that order to the player context's send method. The ack event, subscribed and
 * unsubscribed in the register pair, carries only an int result; the handler stores it and stops
 * the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using NetWorkTransactionTask = EllaLio.ZendaNex.Runtime.TaskNs.NetWorkTransactionTask;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildProductionLineSpeedUpByGuildTradeMoneyReqNetTask : NetWorkTransactionTask
    {
        //入参
        private readonly ulong m_lineId;
        /// <summary>
        /// The level is passed to the send call without any range check here.
        /// </summary>
        private readonly int m_speedUpLevel;

        //出参
        private int m_result;
        public int Result
        {
            get { return m_result; }
            set { m_result = value; }
        }
        public GuildProductionLineSpeedUpByGuildTradeMoneyReqNetTask(ulong lineId, int speedUpLevel) : base(10f, true, false, false)
        {
            // Result keeps int.MinValue until the ack handler overwrites it. A caller can treat
            // that value as "no reply received".
            m_result = int.MinValue;
            m_lineId = lineId;
            m_speedUpLevel = speedUpLevel;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildProductionLineSpeedUpByTradeMoneyAck += OnGuildProductionLineSpeedUpByTradeMoneyAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildProductionLineSpeedUpByTradeMoneyAck -= OnGuildProductionLineSpeedUpByTradeMoneyAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // This returns false without sending when there is no ProjectXPlayerContext. Otherwise
            // it returns whatever the send call reports.
            return playerCtx != null 
                 && playerCtx.SendGuildProductionLineSpeedUpByGuildTradeMoneyReq(m_lineId, m_speedUpLevel);
        }

        /// <summary>
        /// The handler ends the task on the first speed-up ack seen while subscribed, without
        /// matching it to this line id.
        /// </summary>
        void OnGuildProductionLineSpeedUpByTradeMoneyAck(int result)
        {
            m_result = result;

            Stop();
        }
    }
}
