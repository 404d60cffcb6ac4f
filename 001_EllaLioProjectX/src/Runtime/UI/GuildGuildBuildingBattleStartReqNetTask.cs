/*
 * Asks the server to start a battle at a guild building in a given solar system and records the
 * server's result code. The caller constructs and starts the task. The base task registers the
 * acknowledgement handler and calls StartNetWorking, and the handler copies the code into m_result
 * and stops the task. No error tip is shown here, so the caller reads m_result after the stop and
 * decides what to display.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ProjectX.PlayerContext;
    using System;

    public class GuildGuildBuildingBattleStartReqNetTask : NetWorkTransactionTask
    {
        private readonly int m_solarSystemId;
        private readonly ulong m_buildingInstanceId;
        public int m_result;

        public GuildGuildBuildingBattleStartReqNetTask(int solarSytemId, ulong buildingInstanceId)
            : base(10f, true, false, false)
        {
            this.m_solarSystemId = solarSytemId;
            this.m_buildingInstanceId = buildingInstanceId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnGuildBuildingBattleStartAck += new Action<int>(this.OnGuildBuildingBattleStartAck);
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnGuildBuildingBattleStartAck -= new Action<int>(this.OnGuildBuildingBattleStartAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returns false without sending when the player context is not a
            // ProjectXPlayerContext; only the send call decides the return value.
            return ((playerContext != null) && playerContext.SendGuildBuildingBattleStartReq(this.m_solarSystemId, this.m_buildingInstanceId));
        }

        private void OnGuildBuildingBattleStartAck(int result)
        {
            this.m_result = result;
            base.Stop();
        }
    }
}
