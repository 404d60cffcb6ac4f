/*
 * Fetches three parts of a solar system's guild data, the basic, building and battle information,
 * as one task. It sends three requests and waits for all three acknowledgements. Each handler
 * marks its part done. The first nonzero result is stored in m_result and stops the task at once,
 * while success stops it only after all three flags are set. m_result stays 0 when every part
 * succeeds.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ProjectX.PlayerContext;
    using System;

    public class GuildSolarSystemInfoReqNetTask : NetWorkTransactionTask
    {
        private readonly int m_solarSystemId;
        private readonly int m_dynamicDataVersion;
        private readonly int m_buildingDataVersion;
        private bool m_isBasicInfoComplete;
        private bool m_isBuildingInfoComplete;
        private bool m_isBattleInfoComplete;
        private bool m_forceRefresh;
        public int m_result;

        public GuildSolarSystemInfoReqNetTask(int solarSytemId, int dynamicDataVersion, int buildingDataVersion, bool forceRefresh = false)
            : base(10f, true, false, false)
        {
            this.m_solarSystemId = solarSytemId;
            this.m_dynamicDataVersion = dynamicDataVersion;
            this.m_buildingDataVersion = buildingDataVersion;
            this.m_forceRefresh = forceRefresh;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext player = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (player != null)
            {
                // All three handlers are attached before anything is sent, so no acknowledgement
                // can arrive unheard; UnregisterNetworkEvent detaches the same three.
                player.EventOnGuildSolarSystemBasicInfoAck += new Action<int>(this.OnGuildSolarSystemBasicInfoAck);
                player.EventOnGuildSolarSystemBuildingInfoAck += new Action<int>(this.OnGuildSolarSystemBuildingInfoAck);
                player.EventOnGuildSolarSystemBattleInfoAck += new Action<int>(this.OnGuildSolarSystemBattleInfoAck);
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext player = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (player != null)
            {
                player.EventOnGuildSolarSystemBasicInfoAck -= new Action<int>(this.OnGuildSolarSystemBasicInfoAck);
                player.EventOnGuildSolarSystemBuildingInfoAck -= new Action<int>(this.OnGuildSolarSystemBuildingInfoAck);
                player.EventOnGuildSolarSystemBattleInfoAck -= new Action<int>(this.OnGuildSolarSystemBattleInfoAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext player = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Sends in the order basic, building, battle. The && chain halts at the first failed
            // send, so if the basic send fails, neither later request goes out and false is
            // returned. The battle request is the only one without a version number.
            return (((player != null) && player.SendGuildSolarSystemBasicInfoReq(this.m_solarSystemId, this.m_dynamicDataVersion, this.m_forceRefresh)) && player.SendGuildSolarSystemBuildingInfoReq(this.m_solarSystemId, this.m_buildingDataVersion, this.m_forceRefresh) && player.SendGuildSolarSystemBattleInfoReq(this.m_solarSystemId, this.m_forceRefresh));
        }

        private void OnGuildSolarSystemBasicInfoAck(int result)
        {
            this.m_isBasicInfoComplete = true;
            // A failure ends the task without waiting for the other parts. For example, basic
            // returns 0 and building then returns 5: m_result becomes 5 and the task stops before
            // battle replies.
            if (result != 0)
            {
                this.m_result = result;
                base.Stop();
            }
            else if (this.IsAllAckReturn())
            {
                // For example, with acknowledgements arriving battle, basic, building, all 0, the
                // first two still find a flag false, and the third completes the set and stops
                // here.
                base.Stop();
            }
        }

        private void OnGuildSolarSystemBuildingInfoAck(int result)
        {
            this.m_isBuildingInfoComplete = true;
            if (result != 0)
            {
                this.m_result = result;
                base.Stop();
            }
            else if (this.IsAllAckReturn())
            {
                base.Stop();
            }
        }

        private void OnGuildSolarSystemBattleInfoAck(int result)
        {
            this.m_isBattleInfoComplete = true;
            if (result != 0)
            {
                this.m_result = result;
                base.Stop();
            }
            else if (this.IsAllAckReturn())
            {
                base.Stop();
            }
        }

        /// <summary>
        /// True only once all three acknowledgements have arrived, in any order.
        /// </summary>
        private bool IsAllAckReturn()
        {
            return (((this.m_isBasicInfoComplete && this.m_isBuildingInfoComplete) && this.m_isBattleInfoComplete));
        }
    }
}
