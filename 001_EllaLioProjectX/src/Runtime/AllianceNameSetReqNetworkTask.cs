/*
 * Sends a request to rename the player's alliance and reports whether the server accepted it.
 * StartTask takes the alliance id from the player's guild at call time and pairs it with the new
 * name. StartNetWorking sends both. The ack handler, attached in RegisterNetworkEvent and detached
 * in UnregisterNetworkEvent, records the result code, shows an error tip for non-zero codes and
 * stops the task. The stop handler from StartTask then calls back with true only for code 0. A set
 * static bridge field replaces the body of the matching method.
 */
namespace EllaLio.ProjectX.Runtime
{
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ProjectX.PlayerContext;
    using EllaLio.ProjectX.Runtime.UI;
    using EllaLio.ZendaNex.Runtime;
    using IL;
    using System;

    public class AllianceNameSetReqNetworkTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Zero means the rename succeeded; holds 0 until the ack sets it.
        /// </summary>
        private int m_result;
        /// <summary>
        /// Set once in the constructor and sent, together with m_name, by StartNetWorking.
        /// </summary>
        private readonly uint m_allianceId;
        private readonly string m_name;
        private static DelegateBridge _c__Hotfix_ctor;
        private static DelegateBridge __Hotfix_StartTask;
        private static DelegateBridge __Hotfix_RegisterNetworkEvent;
        private static DelegateBridge __Hotfix_UnregisterNetworkEvent;
        private static DelegateBridge __Hotfix_StartNetWorking;
        private static DelegateBridge __Hotfix_OnAllianceNameSetAck;
        private static DelegateBridge __Hotfix_get_Result;

        public AllianceNameSetReqNetworkTask(uint allianceId, string name) : base(10f, true, false, false)
        {
            DelegateBridge bridge = _c__Hotfix_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp185(this, allianceId, name);
            }
            else
            {
                this.m_allianceId = allianceId;
                this.m_name = name;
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
                ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (playerContext != null)
                {
                    playerContext.EventOnAllianceNameSetAck += new Action<int>(this.OnAllianceNameSetAck);
                }
            }
        }

        /// <summary>
        /// Stores the code before calling Stop so the stop handler reads the final Result; for
        /// example, a code of 5 shows a tip and leads to callback(false).
        /// </summary>
        private void OnAllianceNameSetAck(int result)
        {
            DelegateBridge bridge = __Hotfix_OnAllianceNameSetAck;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp31(this, result);
            }
            else
            {
                this.m_result = result;
                if (result != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                }
                this.Stop();
            }
        }

        public static void StartTask(string name, Action<bool> callBack = null)
        {
            DelegateBridge bridge = __Hotfix_StartTask;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp5(name, callBack);
            }
            else
            {
                // The context is cast directly and GetLBGuild is used without a null check, so the
                // caller must have a ProjectXPlayerContext with a guild. The alliance id is read
                // here, not when the request is sent.
                AllianceNameSetReqNetworkTask task = new AllianceNameSetReqNetworkTask(((ProjectXPlayerContext) GameManager.Instance.PlayerContext).GetLBGuild().GetAllianceId(), name);
                // Skips the callback entirely on a network error; otherwise passes true only when
                // Result is 0.
                task.EventOnStop += delegate (Task stoppedTask) {
                    AllianceNameSetReqNetworkTask task2 = stoppedTask as AllianceNameSetReqNetworkTask;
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

        protected override bool StartNetWorking()
        {
            DelegateBridge bridge = __Hotfix_StartNetWorking;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp9(this);
            }
            // Returns false, ignoring the base result, when the context is missing or
            // SendAllianceNameSetReq reports failure.
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return ((playerContext != null) && playerContext.SendAllianceNameSetReq(this.m_allianceId, this.m_name));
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
                    // Delegates built from the same instance and method compare equal, so this
                    // detaches the handler added in RegisterNetworkEvent.
                    playerContext.EventOnAllianceNameSetAck -= new Action<int>(this.OnAllianceNameSetAck);
                }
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
