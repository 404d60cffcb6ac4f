/*
 * Handles the server's replies about guild solar systems. Each handler logs the result code and
 * the ack's key fields, and most pass a successful ack (Result 0) on to the guild logic layer
 * m_lbGuild, or to the data section m_dsGuild for the reinforcement end time. The matching event
 * is then raised with the result code whether or not the request succeeded, so listeners also hear
 * about failures. The info acks pass the current server time along with their data. The
 * declare-cost, battle-start and space-station-leave replies change no state and only report to
 * listeners.
 */
using System;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// The guild's solar systems: occupied systems, basic, building and battle info, building
    /// deploy/upgrade and recycle, and the battles around them (declaring, starting, reinforcement
    /// time, reports), the sentry probe and the delegate mission reward multiplier.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// Unlike the other replies here, this one is raised through a public event; subscribers
        /// receive only the result code.
        /// </summary>
        public event Action<int> EventOnSpaceStationLeaveForGuildSentrySignalAck;

        /// <summary>
        /// All the guild's occupied systems at once; each part is cached with the current time so
        /// the validity checks know when to ask again.
        /// </summary>
        public void OnGuildOccupiedSolarSystemInfoAck(GuildOccupiedSolarSystemInfoAck ack)
        {
            Debug.Log(string.Format("OnGuildOccupiedSolarSystemInfoAck result {0}", ack.Result));
            // A non-zero result leaves the cached data untouched.
            if (ack.Result == 0)
            {
                m_lbGuild.OnGuildOccupiedSolarSystemInfoAck(ack, GetCurrServerTime());
            }
            // The event fires after the logic layer is updated, so a listener can read the new
            // data at once. With no subscribers the null-conditional call does nothing.
            m_eventOnGuildOccupiedSolarSystemInfoAck?.Invoke(ack.Result);
        }

        public void OnGuildSolarSystemBasicInfoAck(GuildSolarSystemBasicInfoAck ack)
        {
            Debug.Log(string.Format("OnGuildSolarSystemBasicInfoAck result {0} solarSystemId {1}", ack.Result, ack.SolarSystemId));
            if (ack.Result == 0)
            {
                // The current server time goes along with the data, as it does for the building
                // and battle info below.
                m_lbGuild.OnGuildSolarSystemBasicInfoAck(ack, GetCurrServerTime());
            }
            m_eventOnGuildSolarSystemBasicInfoAck?.Invoke(ack.Result);
        }

        public void OnGuildSolarSystemBuildingInfoAck(GuildSolarSystemBuildingInfoAck ack)
        {
            Debug.Log(string.Format("OnGuildSolarSystemBuildingInfoAck result {0} solarSystemId {1}", ack.Result, ack.SolarSystemId));
            if (ack.Result == 0)
            {
                m_lbGuild.OnGuildSolarSystemBuildingInfoAck(ack, GetCurrServerTime());
            }
            m_eventOnGuildSolarSystemBuildingInfoAck?.Invoke(ack.Result);
        }

        public void OnGuildSolarSystemBattleInfoAck(GuildSolarSystemBattleInfoAck ack)
        {
            Debug.Log(string.Format("OnGuildSolarSystemBattleInfoAck result {0} solarSystemId {1}", ack.Result, ack.SolarSystemId));
            if (ack.Result == 0)
            {
                m_lbGuild.OnGuildSolarSystemBattleInfoAck(ack, GetCurrServerTime());
            }
            m_eventOnGuildSolarSystemBattleInfoAck?.Invoke(ack.Result);
        }

        public void OnGuildBuildingDeployUpgradeAck(GuildBuildingDeployUpgradeAck ack)
        {
            Debug.Log(string.Format("OnGuildBuildingDeployUpgradeAck result {0}", ack.Result));
            // Both a zero result and a non-null building are required, so a success that carries
            // no building changes nothing locally but still reaches listeners.
            if (ack.Result == 0 && ack.Building != null)
            {
                m_lbGuild.OnGuildBuildingDeployUpgradeAck(ack);
            }
            m_eventOnGuildBuildingDeployUpgradeAck?.Invoke(ack.Result);
        }

        public void OnGuildBuildingRecycleAck(GuildBuildingRecycleAck ack)
        {
            Debug.Log(string.Format("OnGuildBuildingRecycleAck result {0}", ack.Result));
            if (ack.Result == 0 && ack.Building != null)
            {
                // The logic layer receives the whole ack.
                m_lbGuild.OnGuildBuildingRecycleAck(ack);
            }
            m_eventOnGuildBuildingRecycleAck?.Invoke(ack.Result);
        }

        public void OnGuildBattleReinforcementEndTimeSetAck(GuildBattleReinforcementEndTimeSetAck ack)
        {
            Debug.Log(string.Format("OnGuildBattleReinforcementEndTimeSetAck result {0} {1}:{2}", ack.Result, ack.EndHour, ack.EndMinuts));
            if (ack.Result == 0)
            {
                // Only the hour and minute are stored, in the guild data section rather than the
                // logic layer.
                m_dsGuild.UpdateGuildBattleSetting(ack.EndHour, ack.EndMinuts);
            }
            m_eventOnGuildBattleReinforcementEndTimeSetAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// The price of declaring a battle, shown before the player confirms.
        /// </summary>
        public void OnGuildBattleDeclareCostAck(GuildBattleDeclareCostAck ack)
        {
            Debug.Log(string.Format("OnGuildBattleDeclareCostAck result {0} cost {1}", ack.Result, ack.Cost));
            // The cost is handed to listeners even when the result is non-zero and is not stored
            // anywhere.
            m_eventOnGuildBattleDeclareCostAck?.Invoke(ack.Result, ack.Cost);
        }

        public void OnGuildBuildingBattleStartAck(GuildBuildingBattleStartAck ack)
        {
            Debug.Log(string.Format("OnGuildBuildingBattleStartAck result {0} solarSystemId {1} building {2}", ack.Result, ack.SolarSystemId, ack.BuildingInstanceId));
            // No local state changes here, and the same holds for the sovereign battle start
            // below.
            m_eventOnGuildBuildingBattleStartAck?.Invoke(ack.Result);
        }

        public void OnGuildSovereignBattleStartAck(GuildSovereignBattleStartAck ack)
        {
            Debug.Log(string.Format("OnGuildSovereignBattleStartAck result {0} solarSystemId {1}", ack.Result, ack.SolarSystemId));
            // The event name differs from the handler's name, which matters when subscribing.
            m_eventOnGuildSovereignBattleStartReqAck?.Invoke(ack.Result);
        }

        public void OnGuildBattleReportInfoAck(GuildBattleReportInfoAck ack)
        {
            Debug.Log(string.Format("OnGuildBattleReportInfoAck result {0}", ack.Result));
            // A full report is forwarded only on success and only when its report info is present.
            if (ack.Result == 0 && ack.ReportInfo != null)
            {
                m_lbGuild.OnGuildBattleReportInfoAck(ack);
            }
            m_eventOnGuildBattleReportInfoAck?.Invoke(ack.Result);
        }

        public void OnGuildBattleSimpleReportInfoAck(GuildBattleSimpleReportInfoAck ack)
        {
            Debug.Log(string.Format("OnGuildBattleSimpleReportInfoAck result {0} count {1}", ack.Result, ack.GuildBattleSimpleReportInfoList.Count));
            // Unlike the full report, the simple report list is forwarded whatever the result, so
            // the logic layer also sees failed acks. The log line above reads the list's Count, so
            // the list must be present.
            m_lbGuild.OnGuildBattleSimpleReportInfoAck(ack);
            m_eventOnGuildBattleSimpleReportInfoAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// A used sentry probe can be used again only after the time the server gives.
        /// </summary>
        public void OnGuildSentryProbeUseAck(GuildSentryProbeUseAck ack)
        {
            Debug.Log(string.Format("OnGuildSentryProbeUseAck result {0} solarSystemId {1}", ack.Result, ack.SolarSystemId));
            if (ack.Result == 0)
            {
                // The server value is read as DateTime ticks (100-nanosecond units), so 600000000
                // ticks is 60 seconds after the start of year 1.
                m_lbGuild.UpdateGuildSentryProbeAvailableTime(new DateTime(ack.NextAvailableTime));
            }
            m_eventOnGuildSentryProbeUseAck?.Invoke(ack.Result);
        }

        public void OnGuildSolarSystemDelegateMissionRewardMultiAck(GuildSolarSystemDelegateMissionRewardMultiAck ack)
        {
            Debug.Log(string.Format("OnGuildSolarSystemDelegateMissionRewardMultiAck result {0} solarSystemId {1} multi {2}", ack.Result, ack.SolarSystemId, ack.RewardMulti));
            if (ack.Result == 0)
            {
                // The multiplier is stored per system, keyed by the system id carried in the ack.
                m_lbGuild.UpdateGuildSolarSystemDelegateMissionRewardMulti(ack.SolarSystemId, ack.RewardMulti);
            }
            m_eventOnGuildSolarSystemDelegateMissionRewardMultiAck?.Invoke(ack.Result);
        }

        public void OnSpaceStationLeaveForGuildSentrySignalAck(SpaceStationLeaveForGuildSentrySignalAck ack)
        {
            Debug.Log(string.Format("OnSpaceStationLeaveForGuildSentrySignalAck msg Result:{0}", ack.Result));
            // No state changes here; only the result reaches subscribers.
            EventOnSpaceStationLeaveForGuildSentrySignalAck?.Invoke(ack.Result);
        }
    }
}
