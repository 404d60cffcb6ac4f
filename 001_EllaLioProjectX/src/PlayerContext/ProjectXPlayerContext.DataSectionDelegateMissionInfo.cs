/*
 * Holds the player's active delegate missions and their history as two lists that
 * InitDelegateMission fills from the server notice and that are then edited in place. Active
 * missions are matched by the instance id of their source signal, read through GetSignalInsId,
 * which gives 0 for a mission without one. AddDelegateMission first drops every mission on the
 * same signal id, and each update method goes through UpdateMission, which changes the first match
 * and marks the section dirty only when it finds one. The getters return the live lists, not
 * copies.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// The delegate missions the player's captains run on signals, keyed by the source
        /// signal's instance id, and the finished ones kept as history.
        /// </summary>
        [Serializable]
        public class DataSectionDelegateMissionInfo : DataSection, IDelegateMissionListDataContainer
        {
            /// <summary>
            /// The lists are readonly only as references: InitDelegateMission clears and refills
            /// these same lists, so a list taken from a getter earlier shows the new contents.
            /// </summary>
            private readonly List<DelegateMissionInfo> m_missionList;
            private readonly List<DelegateMissionInfo> m_historyMissionList;

            public DataSectionDelegateMissionInfo()
            {
                m_missionList = new List<DelegateMissionInfo>();
                m_historyMissionList = new List<DelegateMissionInfo>();
            }

            /// <summary>
            /// The section message replaces the missions and the history kept before.
            /// </summary>
            public void InitDelegateMission(DSDelegateMissionInfoNtf msg)
            {
                m_missionList.Clear();
                m_missionList.AddRange(msg.MissionList.ConvertAll(CommonLogicUtil.Convert2DelegateMissionInfo));
                m_historyMissionList.Clear();
                m_historyMissionList.AddRange(msg.HistoryMissionList.ConvertAll(CommonLogicUtil.Convert2DelegateMissionInfo));
                // The version is cast to ushort, so it wraps past 65535: for example 70000 is
                // stored as 4464.
                SetVersion((ushort)msg.Version);
            }

            public List<DelegateMissionInfo> GetDelegateMissionList()
            {
                // This is the live list, so changes made through it do not call SetDirty.
                return m_missionList;
            }

            /// <summary>
            /// A mission on a signal that already has one replaces it.
            /// </summary>
            public void AddDelegateMission(DelegateMissionInfo mission)
            {
                if (mission == null)
                {
                    return;
                }
                // Missions without a source signal all count as id 0, so adding one of them
                // removes every other mission without a signal.
                m_missionList.RemoveAll(m => GetSignalInsId(m) == GetSignalInsId(mission));
                m_missionList.Add(mission);
                SetDirty();
            }

            public void RemoveDelegateMission(ulong signalInsId)
            {
                // RemoveAll returns how many missions went; every mission on the signal is
                // removed, and only a count above zero marks the section dirty.
                SetDirtyWhen(m_missionList.RemoveAll(m => GetSignalInsId(m) == signalInsId) > 0);
            }

            public void UpdateDelegateMission(ulong signalInsId, DelegateMissionState state)
            {
                UpdateMission(signalInsId, mission => mission.m_state = state);
            }

            public void UpdateDelegateMission4Complete(ulong signalInsId, DelegateMissionState state, DateTime completeTime, List<ItemInfo> completeReward, List<ItemInfo> processReward)
            {
                UpdateMission(signalInsId, mission =>
                {
                    mission.m_state = state;
                    mission.m_completeTime = completeTime;
                    // Null reward lists are stored as empty lists, so readers of the mission need
                    // no null check.
                    mission.m_completeRewardList = completeReward ?? new List<ItemInfo>();
                    mission.m_processRewardList = processReward ?? new List<ItemInfo>();
                });
            }

            public void UpdateDelegateMission4InvadeStart(ulong signalInsId, PlayerSimpleInfo invadingPlayeInfo, DateTime invadingStartTime)
            {
                UpdateMission(signalInsId, mission =>
                {
                    // The invader and the start time are set together and cleared together by
                    // UpdateDelegateMission4InvadeEnd.
                    mission.m_currInvadingPlayerInfo = invadingPlayeInfo;
                    mission.m_invadeStartTime = invadingStartTime;
                });
            }

            /// <summary>
            /// The finished invasion joins the mission's invasion record and no one is invading
            /// any more.
            /// </summary>
            public void UpdateDelegateMission4InvadeEnd(ulong signalInsId, DelegateMissionInvadeInfo invadeInfo)
            {
                UpdateMission(signalInsId, mission =>
                {
                    if (invadeInfo != null)
                    {
                        // A null invadeInfo still ends the invasion, but adds no record.
                        mission.m_invadeInfoList.Add(invadeInfo);
                    }
                    mission.m_currInvadingPlayerInfo = null;
                    mission.m_invadeStartTime = DateTime.MinValue;
                });
            }

            public void AddHistoryDelegateMission(DelegateMissionInfo info)
            {
                if (info == null)
                {
                    return;
                }
                // History is only appended to; nothing here removes entries or checks for a
                // mission already in it.
                m_historyMissionList.Add(info);
                SetDirty();
            }

            public List<DelegateMissionInfo> GetHistoryDelegateMissionList()
            {
                return m_historyMissionList;
            }

            /// <summary>
            /// Changes the mission on the signal, if it has one.
            /// </summary>
            private void UpdateMission(ulong signalInsId, Action<DelegateMissionInfo> change)
            {
                // Only the first mission on the signal is changed, and an unknown id leaves the
                // section clean.
                DelegateMissionInfo mission = m_missionList.Find(m => GetSignalInsId(m) == signalInsId);
                if (mission == null)
                {
                    return;
                }
                change(mission);
                SetDirty();
            }

            private static ulong GetSignalInsId(DelegateMissionInfo mission)
            {
                // A call with signalInsId 0 therefore matches missions whose source signal is
                // null.
                return mission.m_sourceSignal == null ? 0UL : mission.m_sourceSignal.m_instanceId;
            }
        }
    }
}
