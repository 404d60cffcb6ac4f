/*
 * Asks the server what it costs to declare a guild battle of a given type on a building in a solar
 * system. The caller creates and starts the task itself. When the acknowledgement arrives, the
 * result code and cost are copied into the public fields and the task stops. Callers then read
 * m_result and m_battleCost from their stop handler.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.PlayerContext;
    using System;

    public class GuildBattleDeclareCostReqNetTask : NetWorkTransactionTask
    {
        private readonly int m_solarSystemId;
        private readonly ulong m_buildingInstanceId;
        private readonly int m_battleType;
        public int m_result;
        public long m_battleCost;

        public GuildBattleDeclareCostReqNetTask(int solarSytemId, ulong buildingInstanceId, GuildBattleType battleType)
            : base(10f, true, false, false)
        {
            this.m_solarSystemId = solarSytemId;
            this.m_buildingInstanceId = buildingInstanceId;
            // The enum is stored as its integer value because the send call takes an int.
            this.m_battleType = (int)battleType;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnGuildBattleDeclareCostAck += new Action<int, long>(this.OnGuildBattleDeclareCostAck);
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                // Removal works with a fresh delegate because delegates compare equal when they
                // wrap the same method on the same instance.
                playerContext.EventOnGuildBattleDeclareCostAck -= new Action<int, long>(this.OnGuildBattleDeclareCostAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return ((playerContext != null) && playerContext.SendGuildBattleDeclareCostReq(this.m_solarSystemId, this.m_buildingInstanceId, this.m_battleType));
        }

        private void OnGuildBattleDeclareCostAck(int result, long cost)
        {
            this.m_result = result;
            // The cost is stored even when the result code is nonzero, so it is meaningful only
            // alongside m_result.
            this.m_battleCost = cost;
            base.Stop();
        }
    }
}
