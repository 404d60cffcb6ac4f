/*
 * Delegate mission data: active missions keyed by signal instance id with state updates for
 * completion and invasion, plus a separate history list.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Delegate mission（策划名：玩家信号组，信号组合）
    /// </summary>
    public interface IDelegateMissionListDataContainer
    {
        List<DelegateMissionInfo> GetDelegateMissionList();

        void AddDelegateMission(DelegateMissionInfo mission);

        void RemoveDelegateMission(ulong signalInsId);

        void UpdateDelegateMission(ulong signalInsId, DelegateMissionState state);

        /// <summary>
        /// The completion update carries the state, completion time and two ItemInfo reward lists,
        /// one for completion and one for process.
        /// </summary>
        void UpdateDelegateMission4Complete(ulong signalInsId, DelegateMissionState state, DateTime completeTime, List<ItemInfo> completeReward, List<ItemInfo> processReward);

        /// <summary>
        /// Invasion is recorded in two calls: start with the invading player and start time, end
        /// with a DelegateMissionInvadeInfo.
        /// </summary>
        void UpdateDelegateMission4InvadeStart(ulong signalInsId, PlayerSimpleInfo invadingPlayeInfo, DateTime invadingStartTime);

        void UpdateDelegateMission4InvadeEnd(ulong signalInsId, DelegateMissionInvadeInfo invadeInfo);

        void AddHistoryDelegateMission(DelegateMissionInfo info);

        List<DelegateMissionInfo> GetHistoryDelegateMissionList();
    }
}
