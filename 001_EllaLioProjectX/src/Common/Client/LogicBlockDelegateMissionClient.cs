/*
 * Handles client reactions to delegate-mission results. Cancel and complete notices look up the
 * mission by instance id, stamp it with the current server time and attach its two reward lists. A
 * query reports whether any mission still has a fleet busy.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockDelegateMissionClient : LogicBlockDelegateMissionBase
    {
        public List<DelegateMissionInfo> GetHistoryDelegateMissionInfoList()
        {
            return m_dc.GetHistoryDelegateMissionList();
        }

        public void OnDelegateMissionCancel(bool isByPlayer, UInt64 signalInstanceId, List<ItemInfo> completeRewardList, List<ItemInfo> processRewardList)
        {
            var mission = GetMissionByInstanceId(signalInstanceId);
            mission.SetCanceled(isByPlayer, m_playerCtx.GetCurrServerTime());
            mission.SetReward(completeRewardList, processRewardList);
        }

        public void OnDelegateMissionComplete(UInt64 signalInstanceId, List<ItemInfo> completeRewardList, List<ItemInfo> processRewardList)
        {
            var mission = GetMissionByInstanceId(signalInstanceId);
            // The state is checked before OnComplete runs, so an invading mission still reports
            // Invading and the PVP invade-rescue block is told that its invasion ended.
            if (mission.GetState() == DelegateMissionState.Invading)
            {
                m_playerCtx.GetLBPVPInvadeRescue().OnSelfMissionInvadeEnd(mission);
            }
            mission.OnComplete(m_playerCtx.GetCurrServerTime());
            mission.SetReward(completeRewardList, processRewardList);
        }

        public bool IsAnyFleetFightingOnDelegateMission()
        {
            var missionList = GetMissionList();
            foreach (var item in missionList)
            {
                var missionStatus = item.GetState();
                // Working and Invading count as fighting; every other state does not.
                if (missionStatus == DelegateMissionState.Working || missionStatus == DelegateMissionState.Invading)
                    return true;
            }
            return false;
        }

        protected override void AddExp2Captain(LBDelegateMission mission)
        {
            // Cast to the client type to reach its AddExp2Captain; each captain on the mission
            // gets the full completion exp.
            var lm = m_playerCtx.GetLBHiredCaptainManagement() as LogicBlockHiredCaptainManagementClient;
            foreach (var captain in mission.GetCaptainList())
            {
                lm.AddExp2Captain(captain, mission.GetMissionCompelteExp());
            }
        }
    }
}
