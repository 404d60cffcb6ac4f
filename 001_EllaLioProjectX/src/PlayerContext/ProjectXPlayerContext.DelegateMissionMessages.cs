/*
 * Applies the server's delegate mission replies and notifications to the local delegate mission
 * logic in m_lbDelegateMission, then tells listeners through events. Start, player-cancel and
 * balance acks treat a zero Result as success. They update local state only on success, but always
 * raise their event with the result. State notifications are applied only to missions the local
 * logic already knows.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// Delegate missions: fleets sent out on a signal, called back by the player, finished or
    /// cancelled by the server, and balanced for their rewards.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// Raised after every start ack with its Result code, whether the start succeeded or not.
        /// </summary>
        public event Action<int> EventOnDelegateMissionStart;

        /// <summary>
        /// Converts each protocol item one-to-one and keeps the order. An empty list gives an empty
        /// list, and proItems must not be null.
        /// </summary>
        private static List<ItemInfo> Convert2ItemInfoList(List<ProItemInfo> proItems)
        {
            return proItems.ConvertAll<ItemInfo>(CommonLogicUtil.Convert2ItemInfo);
        }

        public void OnDelegateMissionStartAck(DelegateMissionStartAck ack)
        {
            Debug.Log(string.Format("OnDelegateMissionStartAck Result:{0}", ack.Result));
            // A zero Result without a MissionInfo changes nothing locally, but listeners still
            // receive the zero.
            if (ack.Result == 0 && ack.MissionInfo != null)
            {
                m_lbDelegateMission.OnDelegateMissionStart(CommonLogicUtil.Convert2DelegateMissionInfo(ack.MissionInfo));
            }
            EventOnDelegateMissionStart?.Invoke(ack.Result);
        }

        public void OnDelegateMissionCancelByPlayerAck(DelegateMissionCancelByPlayerAck ack)
        {
            Debug.Log(string.Format("OnDelegateMissionCancelByPlayerAck Result:{0} SignalInstanceId:{1}", ack.Result, ack.SignalInstanceId));
            if (ack.Result == 0)
            {
                // The true flag marks this as a player cancellation, which is the same call the
                // CancelByPlayer state notification makes.
                m_lbDelegateMission.OnDelegateMissionCancel(true, ack.SignalInstanceId, Convert2ItemInfoList(ack.CompleteRewardList), Convert2ItemInfoList(ack.ProcessRewardList));
            }
            EventOnDelegateMissionCancelByPlayer?.Invoke(ack.Result);
        }

        /// <summary>
        /// The server finished or cancelled a mission; the mission takes its state and rewards.
        /// </summary>
        public void OnDelegateMissionStateNtf(DelegateMissionStateNtf ntf)
        {
            // The cast accepts any int. A value outside the three handled states skips the switch
            // but still raises the state update event.
            DelegateMissionState state = (DelegateMissionState)ntf.State;
            Debug.Log(string.Format("OnDelegateMissionStateNtf SignalInstanceId:{0} State:{1}", ntf.SignalInstanceId, state));
            // An unknown instance id is logged and the handler returns early, so neither the
            // reward conversion nor the state update event runs.
            if (m_lbDelegateMission.GetMissionByInstanceId(ntf.SignalInstanceId) == null)
            {
                Debug.LogError(string.Format("OnDelegateMissionStateNtf no mission {0}", ntf.SignalInstanceId));
                return;
            }
            List<ItemInfo> completeRewardList = Convert2ItemInfoList(ntf.CompleteRewardList);
            List<ItemInfo> processRewardList = Convert2ItemInfoList(ntf.ProcessRewardList);
            switch (state)
            {
                case DelegateMissionState.Complete:
                    m_lbDelegateMission.OnDelegateMissionComplete(ntf.SignalInstanceId, completeRewardList, processRewardList);
                    break;
                case DelegateMissionState.Cancel:
                    m_lbDelegateMission.OnDelegateMissionCancel(false, ntf.SignalInstanceId, completeRewardList, processRewardList);
                    break;
                case DelegateMissionState.CancelByPlayer:
                    m_lbDelegateMission.OnDelegateMissionCancel(true, ntf.SignalInstanceId, completeRewardList, processRewardList);
                    break;
            }
            EventOnDelegateMissionStateUpdate?.Invoke(ntf.SignalInstanceId);
        }

        /// <summary>
        /// The balanced mission dismisses its captains and goes to the history; its rewards go to
        /// the listeners.
        /// </summary>
        public void OnDelegateMissionBalanceAck(DelegateMissionBalanceAck ack)
        {
            Debug.Log(string.Format("OnDelegateMissionBalanceAck Result:{0} SignalInstanceId:{1}", ack.Result, ack.SignalInstanceId));
            List<ItemInfo> rewardList = null;
            // Copied into a local so that a local balance failure can replace the server's zero
            // result. For example, Result 0 with a failed balance reporting errCode e reaches
            // listeners as e.
            int result = ack.Result;
            if (result == 0)
            {
                int errCode;
                if (!m_lbDelegateMission.DelegateMissionBalance(ack.SignalInstanceId, out rewardList, out errCode))
                {
                    Debug.LogError(string.Format("OnDelegateMissionBalanceAck balance error {0}", errCode));
                    result = errCode;
                }
            }
            // Listeners always get a list. It is empty when the server result was non-zero or the
            // balance gave none.
            EventOnDelegateMissionBalance?.Invoke(result, rewardList ?? new List<ItemInfo>());
        }
    }
}
