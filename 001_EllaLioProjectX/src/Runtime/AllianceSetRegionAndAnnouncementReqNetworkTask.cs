/*
 * Updates the region and announcement of the player's alliance in one request and reports the
 * outcome as a bool. StartTask captures the alliance id from the player's guild together with the
 * given region and announcement, then starts the task. StartNetWorking sends all three values. The
 * ack handler is attached in RegisterNetworkEvent and detached in UnregisterNetworkEvent. It
 * stores the server's result code, shows an error tip when the code is non-zero and stops the
 * task, after which the stop handler from StartTask calls back with true only for code 0. Every
 * method defers to its static bridge field instead when that field is set.
 */
namespace EllaLio.ProjectX.Runtime
{
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ProjectX.PlayerContext;
    using EllaLio.ProjectX.Runtime.UI;
    using EllaLio.ZendaNex.Runtime;
    using IL;
    using System;

    public class AllianceSetRegionAndAnnouncementReqNetworkTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Server result code; 0 is success and is also the value before any ack arrives.
        /// </summary>
        private int m_result;
        /// <summary>
        /// The three readonly request values are fixed by the constructor and only read in
        /// StartNetWorking.
        /// </summary>
        private readonly uint m_allianceId;
        private readonly int m_region;
        private readonly string m_announcement;
        private static DelegateBridge _c__Hotfix_ctor;
        private static DelegateBridge __Hotfix_StartTask;
        private static DelegateBridge __Hotfix_RegisterNetworkEvent;
        private static DelegateBridge __Hotfix_UnregisterNetworkEvent;
        private static DelegateBridge __Hotfix_StartNetWorking;
        private static DelegateBridge __Hotfix_OnAllianceSetRegionAndAnnouncementAck;
        private static DelegateBridge __Hotfix_get_Result;

        /// <summary>
        /// Public, unlike the battle list task, so a caller can build one with an explicit alliance
        /// id instead of going through StartTask.
        /// </summary>
        public AllianceSetRegionAndAnnouncementReqNetworkTask(uint allianceId, int region, string announcement) : base(10f, true, false, false)
        {
            DelegateBridge bridge = _c__Hotfix_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1362(this, allianceId, region, announcement);
            }
            else
            {
                this.m_allianceId = allianceId;
                this.m_region = region;
                this.m_announcement = announcement;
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
                    // Without a ProjectXPlayerContext the handler is never attached, so no ack can
                    // stop the task through OnAllianceSetRegionAndAnnouncementAck.
                    playerContext.EventOnAllianceSetRegionAndAnnouncementAck += new Action<int>(this.OnAllianceSetRegionAndAnnouncementAck);
                }
            }
        }

        private void OnAllianceSetRegionAndAnnouncementAck(int result)
        {
            DelegateBridge bridge = __Hotfix_OnAllianceSetRegionAndAnnouncementAck;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp31(this, result);
            }
            else
            {
                // Result is written before Stop because the stop handler in StartTask reads it;
                // any non-zero code also shows an error tip and becomes callback(false).
                this.m_result = result;
                if (result != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                }
                this.Stop();
            }
        }

        public static void StartTask(int region, string announcement, Action<bool> callBack = null)
        {
            DelegateBridge bridge = __Hotfix_StartTask;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp4191(region, announcement, callBack);
            }
            else
            {
                // Cast and GetLBGuild are not guarded, so this must only be called while the
                // player context is a ProjectXPlayerContext with a guild; the id is taken at this
                // moment.
                AllianceSetRegionAndAnnouncementReqNetworkTask task = new AllianceSetRegionAndAnnouncementReqNetworkTask(((ProjectXPlayerContext) GameManager.Instance.PlayerContext).GetLBGuild().GetAllianceId(), region, announcement);
                // With a network error the callback is not called; otherwise it gets Result == 0.
                task.EventOnStop += delegate (Task stoppedTask) {
                    AllianceSetRegionAndAnnouncementReqNetworkTask task2 = stoppedTask as AllianceSetRegionAndAnnouncementReqNetworkTask;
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
            // The base return value is not used; the task reports success only when the context
            // exists and SendAllianceSetRegionAndAnnouncementReq returns true.
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return ((playerContext != null) && playerContext.SendAllianceSetRegionAndAnnouncementReq(this.m_allianceId, this.m_region, this.m_announcement));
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
                    // Removes the subscription made in RegisterNetworkEvent, since a freshly built
                    // delegate for the same method and instance compares equal.
                    playerContext.EventOnAllianceSetRegionAndAnnouncementAck -= new Action<int>(this.OnAllianceSetRegionAndAnnouncementAck);
                }
            }
        }

        /// <summary>
        /// Read by the stop handler in StartTask once the ack has stored the code.
        /// </summary>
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
