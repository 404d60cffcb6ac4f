/*
 * Sends a request to advance an in-space NPC dialog and waits for the reply through the player
 * context. RegisterNetworkEvent subscribes OnNextNpcDialog to EventOnInSpaceNpcDialogNextAck,
 * StartNetWorking sends the scene instance id and dialog id captured by the constructor, and
 * UnregisterNetworkEvent removes that same handler. When the reply arrives, its result, NPC id and
 * dialog info are copied into read-only properties and the task is stopped. Each method and
 * accessor first checks a static bridge field; most hand the call to it and skip their own body,
 * while the constructor calls it after assigning its fields.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System.Diagnostics;

namespace EllaLio.ProjectX.Runtime.UI {
    public class InSpaceNpcDialogNextReqNetTask : NetWorkTransactionTask {
        /// <summary>
        /// Captured once at construction and passed unchanged to SendInSpaceNpcDialogNextReq.
        /// </summary>
        private uint m_sceneInstanceId;
        private int m_dialogId;

        /// <summary>
        /// These backing fields are written only through the private setters called from
        /// OnNextNpcDialog, and are hidden from debugger views.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int m_nextNpcDialogReqResult;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int m_npcId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private NpcDialogInfo m_dialogInfo;

        private static IL.DelegateBridge _c__Hotfix_ctor;
        private static IL.DelegateBridge __Hotfix_RegisterNetworkEvent;
        private static IL.DelegateBridge __Hotfix_UnregisterNetworkEvent;
        private static IL.DelegateBridge __Hotfix_StartNetWorking;
        private static IL.DelegateBridge __Hotfix_OnNextNpcDialog;
        private static IL.DelegateBridge __Hotfix_set_NextNpcDialogReqResult;
        private static IL.DelegateBridge __Hotfix_get_NextNpcDialogReqResult;
        private static IL.DelegateBridge __Hotfix_set_NpcId;
        private static IL.DelegateBridge __Hotfix_get_NpcId;
        private static IL.DelegateBridge __Hotfix_set_DialogInfo;
        private static IL.DelegateBridge __Hotfix_get_DialogInfo;

        /// <summary>
        /// Fields are assigned before the bridge check, so the constructor's own assignments always
        /// happen and the bridge, if set, runs in addition.
        /// </summary>
        public InSpaceNpcDialogNextReqNetTask(uint sceneInstanceId, int dialogId) : base(10, true, false, false) {
            m_sceneInstanceId = sceneInstanceId;
            m_dialogId = dialogId;
            IL.DelegateBridge hotfix = _c__Hotfix_ctor;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp1466(this, sceneInstanceId, dialogId);
            }
        }

        protected override void RegisterNetworkEvent() {
            IL.DelegateBridge hotfix = __Hotfix_RegisterNetworkEvent;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp1(this);
                return;
            }

            // Base registration runs first, then this class adds its own subscription.
            base.RegisterNetworkEvent();

            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // This subscription must be undone in UnregisterNetworkEvent with the same method
            // group, or the context keeps calling this task after it ends.
            ctx.EventOnInSpaceNpcDialogNextAck += OnNextNpcDialog;
        }

        protected override void UnregisterNetworkEvent() {
            IL.DelegateBridge hotfix = __Hotfix_UnregisterNetworkEvent;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp1(this);
                return;
            }

            base.UnregisterNetworkEvent();

            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ctx.EventOnInSpaceNpcDialogNextAck -= OnNextNpcDialog;
        }

        protected override bool StartNetWorking() {
            IL.DelegateBridge hotfix = __Hotfix_StartNetWorking;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp9(this);
            }

            // The base result is discarded; the task reports only whether
            // SendInSpaceNpcDialogNextReq succeeded.
            base.StartNetWorking();

            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return ctx.SendInSpaceNpcDialogNextReq(m_sceneInstanceId, m_dialogId);
        }

        protected void OnNextNpcDialog(int result, int npcId, NpcDialogInfo dlgInfo) {
            IL.DelegateBridge hotfix = __Hotfix_OnNextNpcDialog;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp2886(this, result, npcId, dlgInfo);
                return;
            }

            // Any ack raised while subscribed is taken as this task's reply, since the arguments
            // are not compared with m_sceneInstanceId or m_dialogId. All three values are stored
            // before Stop() so they already hold the reply when the task stops.
            this.NextNpcDialogReqResult = result;
            this.NpcId  = npcId;
            this.DialogInfo = dlgInfo;

            Stop();
        }

        /// <summary>
        /// 设置NpcDialog请求结果
        /// </summary>
        public int NextNpcDialogReqResult {
            // Returns the default 0 until a reply has been handled.
            get {
                IL.DelegateBridge hotfix = __Hotfix_get_NextNpcDialogReqResult;
                if (hotfix != null)
                    return hotfix.__Gen_Delegate_Imp69(this);
                
                return m_nextNpcDialogReqResult;
            }

            private set {
                IL.DelegateBridge hotfix = __Hotfix_set_NextNpcDialogReqResult;
                if (hotfix != null) {
                    hotfix.__Gen_Delegate_Imp31(this, value);
                    return;
                }

                m_nextNpcDialogReqResult = value;
            }
        }
        /// <summary>
        /// 设置NpcDialog请求的Npc
        /// </summary>
        public int NpcId {
            // Like the result, stays 0 until OnNextNpcDialog sets it from the reply.
            get {
                IL.DelegateBridge hotfix = __Hotfix_get_NpcId;
                if (hotfix != null)
                    return hotfix.__Gen_Delegate_Imp69(this);
                
                return m_npcId;
            }

            private set {
                IL.DelegateBridge hotfix = __Hotfix_set_NpcId;
                if (hotfix != null) {
                    hotfix.__Gen_Delegate_Imp31(this, value);
                    return;
                }

                m_npcId = value;
            }
        }
        /// <summary>
        /// 设置获得的NpcDialog信息
        /// </summary>
        public NpcDialogInfo DialogInfo {
            // Holds the type's default value until a reply arrives, so read it only after the task
            // has stopped on an ack.
            get {
                IL.DelegateBridge hotfix = __Hotfix_get_DialogInfo;
                if (hotfix != null)
                    return hotfix.__Gen_Delegate_Imp1620(this);
                
                return m_dialogInfo;
            }

            private set {
                IL.DelegateBridge hotfix = __Hotfix_set_DialogInfo;
                if (hotfix != null) {
                    hotfix.__Gen_Delegate_Imp5(this, value);
                    return;
                }

                m_dialogInfo = value;
            }
        }
    }
}
