/*
 * Requests the battle list of the player's current alliance and reports success through a bool
 * callback. StartTask reads the alliance id from the player's guild, builds a task holding it and
 * starts it. StartNetWorking sends the list request. The ack handler is subscribed in
 * RegisterNetworkEvent and removed in UnregisterNetworkEvent; it stores the result code and stops
 * the task. The stop handler attached in StartTask then turns that code into true for zero and
 * false otherwise. Each method first checks its static bridge field and, when it is set, hands the
 * whole call to it instead of running its own body.
 */
namespace EllaLio.ProjectX.Runtime
{
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ProjectX.PlayerContext;
    using EllaLio.ProjectX.Runtime.UI;
    using System;
    using EllaLio.ZendaNex.Runtime;
    using IL;

    public class AllianceBattleReqNetworkTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Result code from the ack. Zero means success, and any other value has already been shown
        /// as an error tip. It stays zero until the ack arrives.
        /// </summary>
        private int m_result;
        /// <summary>
        /// Alliance id captured at construction and sent with the request in StartNetWorking.
        /// </summary>
        private uint m_allianceId;
        private static DelegateBridge _c__Hotfix_ctor;
        private static DelegateBridge __Hotfix_StartTask;
        private static DelegateBridge __Hotfix_RegisterNetworkEvent;
        private static DelegateBridge __Hotfix_UnregisterNetworkEvent;
        private static DelegateBridge __Hotfix_StartNetWorking;
        private static DelegateBridge __Hotfix_OnGuildAllianceBattleListAck;
        private static DelegateBridge __Hotfix_get_Result;

        /// <summary>
        /// Private, so instances are only made by StartTask, which only gets here with a non-zero
        /// alliance id.
        /// </summary>
        private AllianceBattleReqNetworkTask(uint allianceId) : base(10f, true, false, false)
        {
            DelegateBridge bridge = _c__Hotfix_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp186(this, allianceId);
            }
            else
            {
                this.m_allianceId = allianceId;
            }
        }

        protected override void RegisterNetworkEvent()
        {
            DelegateBridge bridge = __Hotfix_RegisterNetworkEvent;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1(this);
            }
            else
            {
                base.RegisterNetworkEvent();
                // The ack handler is only attached when the context is a ProjectXPlayerContext;
                // otherwise no ack reaches OnGuildAllianceBattleListAck to stop the task.
                ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (playerContext != null)
                {
                    playerContext.EventOnOnAllianceGuildBattleSimpleReportInfoAck += new Action<int>(this.OnGuildAllianceBattleListAck);
                }
            }
        }

        public static void StartTask(Action<bool> callBack = null)
        {
            DelegateBridge bridge = __Hotfix_StartTask;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1(callBack);
            }
            else
            {
                ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                // Starts no task and calls back with false at once when there is no context, no
                // guild, or an alliance id of 0.
                if (((playerContext == null) || (playerContext.GetLBGuild() == null)) || (playerContext.GetLBGuild().GetAllianceId() == 0))
                {
                    if (callBack != null)
                    {
                        callBack(false);
                    }
                }
                else
                {
                    AllianceBattleReqNetworkTask task = new AllianceBattleReqNetworkTask(playerContext.GetLBGuild().GetAllianceId());
                    // Runs when the task stops. On a network error the callback is not invoked at
                    // all; otherwise it gets true only when Result is 0.
                    task.EventOnStop += delegate (Task stoppedTask) {
                        AllianceBattleReqNetworkTask task2 = stoppedTask as AllianceBattleReqNetworkTask;
                        if ((task2 != null) && !task2.IsNetworkError)
                        {
                            if (callBack != null)
                            {
                                callBack(task2.Result == 0);
                            }
                        }
                    };
                    task.Start(null, null);
                }
            }
        }

        protected override bool StartNetWorking()
        {
            DelegateBridge bridge = __Hotfix_StartNetWorking;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp9(this);
            }
            // The base return value is discarded; success depends only on the context existing and
            // SendAllianceBattleListReq returning true.
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return ((playerContext != null) && playerContext.SendAllianceBattleListReq(this.m_allianceId));
        }

        protected override void UnregisterNetworkEvent()
        {
            DelegateBridge bridge = __Hotfix_UnregisterNetworkEvent;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1(this);
            }
            else
            {
                base.UnregisterNetworkEvent();
                ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (playerContext != null)
                {
                    // A new delegate for the same instance and method compares equal to the one
                    // added in RegisterNetworkEvent, so this removes that subscription.
                    playerContext.EventOnOnAllianceGuildBattleSimpleReportInfoAck -= new Action<int>(this.OnGuildAllianceBattleListAck);
                }
            }
        }

        private void OnGuildAllianceBattleListAck(int result)
        {
            DelegateBridge bridge = __Hotfix_OnGuildAllianceBattleListAck;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp31(this, result);
            }
            else
            {
                // The result must be stored before Stop, since the stop handler set up in
                // StartTask reads it through Result.
                this.m_result = result;
                if (result != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                }
                this.Stop();
            }
        }

        public int Result
        {
            get
            {
                DelegateBridge bridge = __Hotfix_get_Result;
                return ((bridge == null) ? this.m_result : bridge.__Gen_Delegate_Imp69(this));
            }
        }
    }
}
