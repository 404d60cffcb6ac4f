/*
 * Turns the server's NPC dialog messages into client dialog objects and passes them to listeners
 * through events. The station dialog acks also update the station context before their event
 * fires, but only when the result is 0 and a dialog is present. In-space dialogs and the quest
 * acks (condition dialog completed, items handed in) only log and raise their event. The four
 * dialog handlers share Convert2NpcDialogInfo for the conversion.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// Talking with NPCs in a station and in space, and the quest steps done through a dialog
    /// (a condition dialog completed, items handed in).
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// Result, the NPC's id and the dialog it shows.
        /// </summary>
        public event Action<int, int, NpcDialogInfo> EventOnNpcDialogStartAck;

        /// <summary>
        /// Raised after a station dialog moves on, with the same arguments as the start event. The
        /// dialog is null when the ack carried none.
        /// </summary>
        public event Action<int, int, NpcDialogInfo> EventOnNpcDialogNextAck;

        /// <summary>
        /// Raised when an in-space dialog starts. Unlike the station events, no context is updated
        /// before it fires.
        /// </summary>
        public event Action<int, int, NpcDialogInfo> EventOnInSpaceNpcDialogStartNtf;

        public event Action<int, int, NpcDialogInfo> EventOnInSpaceNpcDialogNextAck;

        /// <summary>
        /// Passes only the result. The quest instance id in the ack is logged but not handed to
        /// listeners.
        /// </summary>
        public event Action<int> EventOnNpcDialogQuestCondCompleteAck;

        public event Action<int> EventOnNpcDialogQuestCommitItemAck;

        private static NpcDialogInfo Convert2NpcDialogInfo(ProNpcDialogInfo proInfo)
        {
            // A missing dialog gives null, which the handlers pass on to listeners unchanged.
            if (proInfo == null)
            {
                return null;
            }
            NpcDialogInfo info = new NpcDialogInfo();
            info.DialogId = proInfo.DialogId;
            foreach (ProNpcDialogOptInfo proOpt in proInfo.OptList)
            {
                // OptType is cast straight to the enum, so a number with no named member still
                // gets through as an unnamed enum value.
                info.OptList.Add(new NpcDialogOptInfo() { OptType = (NpcDialogOptType)proOpt.OptType, P1 = proOpt.P1, P2 = proOpt.P2, P3 = proOpt.P3 });
            }
            info.ReplaceNpc = CommonLogicUtil.Convert2NpcDNId(proInfo.ReplaceNpc);
            // The parameter list is only created when the message holds parameters. With none, the
            // field keeps whatever the NpcDialogInfo constructor gave it.
            if (proInfo.FormatStrParamList.Count != 0)
            {
                info.FormatStrParamList = new List<FormatStringParamInfo>();
                foreach (ProFormatStringParamInfo proParam in proInfo.FormatStrParamList)
                {
                    info.FormatStrParamList.Add(CommonLogicUtil.Convert2FormatStringParamInfo(proParam));
                }
            }
            return info;
        }

        /// <summary>
        /// The station context takes the NPC and dialog the player now talks in.
        /// </summary>
        public void OnNpcDialogStartAck(NpcDialogStartAck ack)
        {
            Debug.Log(string.Format("OnNpcDialogStartAck Result:{0} NpcId:{1}", ack.Result, ack.NpcId));
            NpcDialogInfo dialog = Convert2NpcDialogInfo(ack.DialogInfo);
            // The station context changes only on result 0 with a dialog. Listeners are told in
            // every case, including failures that carry a null dialog.
            if (ack.Result == 0 && dialog != null)
            {
                m_lbStationContext.NpcDialogStart(ack.NpcId, dialog);
            }
            EventOnNpcDialogStartAck?.Invoke(ack.Result, ack.NpcId, dialog);
        }

        public void OnNpcDialogNextAck(NpcDialogNextAck ack)
        {
            Debug.Log(string.Format("OnNpcDialogNextAck Result:{0} NpcId:{1}", ack.Result, ack.NpcId));
            NpcDialogInfo dialog = Convert2NpcDialogInfo(ack.DialogInfo);
            if (ack.Result == 0 && dialog != null)
            {
                m_lbStationContext.NpcDialogNext(ack.NpcId, dialog);
            }
            EventOnNpcDialogNextAck?.Invoke(ack.Result, ack.NpcId, dialog);
        }

        public void OnInSpaceNpcDialogStartNtf(InSpaceNpcDialogStartNtf ntf)
        {
            Debug.Log(string.Format("OnInSpaceNpcDialogStartNtf Result:{0} NpcId:{1}", ntf.Result, ntf.NpcId));
            // No result check here, so listeners get failures and null dialogs as they arrive.
            EventOnInSpaceNpcDialogStartNtf?.Invoke(ntf.Result, ntf.NpcId, Convert2NpcDialogInfo(ntf.DialogInfo));
        }

        public void OnInSpaceNpcDialogNextAck(InSpaceNpcDialogNextAck ack)
        {
            Debug.Log(string.Format("OnInSpaceNpcDialogNextAck Result:{0} NpcId:{1}", ack.Result, ack.NpcId));
            EventOnInSpaceNpcDialogNextAck?.Invoke(ack.Result, ack.NpcId, Convert2NpcDialogInfo(ack.DialogInfo));
        }

        public void OnNpcDialogQuestCondDialogCompleteAck(NpcDialogQuestCondDialogCompleteAck ack)
        {
            Debug.Log(string.Format("OnNpcDialogQuestCondDialogCompleteAck Result:{0} QuestInstanceId:{1}", ack.Result, ack.QuestInstanceId));
            EventOnNpcDialogQuestCondCompleteAck?.Invoke(ack.Result);
        }

        public void OnNpcDialogQuestCommitItemAck(NpcDialogQuestCommitItemAck ack)
        {
            Debug.Log(string.Format("OnNpcDialogQuestCommitItemAck Result:{0} QuestInstanceId:{1}", ack.Result, ack.QuestInstanceId));
            EventOnNpcDialogQuestCommitItemAck?.Invoke(ack.Result);
        }
    }
}
