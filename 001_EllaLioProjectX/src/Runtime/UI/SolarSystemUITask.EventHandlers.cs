/*
 * Turns game notifications into updates of the solar system screen. Each chat channel's notice is
 * tagged with its channel and passed to one helper that appends it to the chat panel. Quest
 * changes refresh the menu task's action plan button, and rescue, emergency signal and scan
 * notices recount the rescue button. The quest and rescue handlers ignore their arguments and
 * recompute from current player state, so repeated notices only cause a redraw.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class SolarSystemUITask
    {
        #region chat

        /// <summary>
        /// The chat handlers differ only in the channel they pass on, and the channel picks the
        /// line prefix that AddChatMsg builds.
        /// </summary>
        private void OnStarFieldChatNtf(ChatInfo chatInfo)
        {
            AddChatToChatPanel(ChatChannel.StarField, chatInfo);
        }

        private void OnSolarSystemChatNtf(ChatInfo chatInfo)
        {
            AddChatToChatPanel(ChatChannel.SolarSystem, chatInfo);
        }

        private void OnWisperChatNtf(ChatInfo chatInfo)
        {
            AddChatToChatPanel(ChatChannel.Wisper, chatInfo);
        }

        private void OnLocalChatNtf(ChatInfo chatInfo)
        {
            AddChatToChatPanel(ChatChannel.Local, chatInfo);
        }

        private void OnTeamChatNtf(ChatInfo chatInfo)
        {
            AddChatToChatPanel(ChatChannel.Team, chatInfo);
        }

        /// <summary>
        /// The extra output location is not used here, so guild messages reach the panel like those
        /// of any other channel.
        /// </summary>
        private void OnGuildChatNtf(ChatInfo chatInfo, ChatExtraOutputLocationType extraOutputType)
        {
            AddChatToChatPanel(ChatChannel.Guild, chatInfo);
        }

        private void OnAllianceChatNtf(ChatInfo chatInfo, ChatExtraOutputLocationType extraOutputType)
        {
            AddChatToChatPanel(ChatChannel.Alliance, chatInfo);
        }

        /// <summary>
        /// The chat panel keeps the last MaxChatItemCount messages; nothing is drawn while the
        /// screen is not running.
        /// </summary>
        private void AddChatToChatPanel(ChatChannel channel, ChatInfo chatInfo)
        {
            // Messages that arrive while the task is not running, or before the main controller
            // exists, are dropped rather than queued, so they never show up on the panel later.
            if (chatInfo == null || State != TaskState.Running || m_mainCtrl == null)
            {
                return;
            }
            // AddChatMsg rebuilds the whole text on every call. For example, with a limit of 5,
            // the sixth message pushes out the first and the panel shows messages 2 to 6.
            m_mainCtrl.CurrentSolarSystemFunButtonsUICtrl.AddChatMsg(channel, chatInfo, MaxChatItemCount);
        }

        /// <summary>
        /// Releasing the voice button sends the recording to the current channel when the player
        /// may talk there; otherwise the recording is dropped and the reason shown.
        /// </summary>
        private void OnSoundButtonUp()
        {
            // A button release with no recording in progress does nothing, so neither the check
            // nor the tip runs.
            if (!VoiceRecordHelper.Instance.IsRecording())
            {
                return;
            }
            int errCode;
            // The result is also kept in m_isCheckOk. m_sendMsgChannel must already hold the
            // channel that the recording goes to.
            m_isCheckOk = SendChatMsgCheck(out errCode);
            if (m_isCheckOk)
            {
                VoiceRecordHelper.Instance.StopRecord(m_sendMsgChannel);
            }
            else
            {
                // Cancelling instead of stopping discards the recording, so nothing is sent.
                VoiceRecordHelper.Instance.CancelRecord();
                TipWindowUITask.ShowTipWindowWithErrorCode(errCode);
            }
        }

        #endregion

        #region quest

        /// <summary>
        /// Changes to the quest lists only affect the counts, so each quest handler simply
        /// recounts.
        /// </summary>
        private void OnQuestWaitForAcceptListAdd(int questId, int questFactionId, int questLevel, int questSolarSystemId, bool fromQuestCancel, LBQuestEnv questEnv)
        {
            UpdateActionPlanButtonInfo();
        }

        private void OnQuestWaitForAcceptListRemove(int questId)
        {
            UpdateActionPlanButtonInfo();
        }

        private void OnQuestAccept(LBProcessingQuestBase quest)
        {
            UpdateActionPlanButtonInfo();
        }

        private void OnQuestCancel(LBProcessingQuestBase quest)
        {
            UpdateActionPlanButtonInfo();
        }

        /// <summary>
        /// The action plan button of the menu panel shows the unread story and quest count.
        /// </summary>
        private void UpdateActionPlanButtonInfo()
        {
            // Until the menu task exists there is no button to update.
            if (m_menuUITask == null)
            {
                return;
            }
            bool showRedPoint;
            bool showRedCount;
            // Returns the unread count and, through the out values, whether to show the red point
            // and whether to show its number.
            int unReadCount = QuestUIHelper.ShowStoryAndQuestConerTip(out showRedPoint, out showRedCount);
            m_menuUITask.UpdateActionPlanButtonUI(showRedPoint, showRedCount, unReadCount);
        }

        #endregion

        #region rescue and signal

        /// <summary>
        /// The rescue and signal handlers ignore their ids and recount from PlayerCtx.
        /// </summary>
        private void OnSelfMissionInvateStart(ulong signalInstanceId)
        {
            UpdateRescueButtonInfo();
        }

        private void OnSelfMissionInvateEnd(ulong signalInstanceId)
        {
            UpdateRescueButtonInfo();
        }

        private void OnGuildMemberMissionInvateStart(ulong signalInstanceId, int manualQuestSolarSystemId, uint manualQuestSceneInstanceId)
        {
            UpdateRescueButtonInfo();
        }

        private void OnGuildMemberMissionInvateEnd(ulong signalInstanceId, int manualQuestSolarSystemId, uint manualQuestSceneInstanceId)
        {
            UpdateRescueButtonInfo();
        }

        private void OnAddEmergencySignal(ulong signalInstanceId)
        {
            UpdateRescueButtonInfo();
        }

        private void OnRemoveEmergencySignal()
        {
            UpdateRescueButtonInfo();
        }

        /// <summary>
        /// A scan may bring emergency signals, so the rescue button is counted again.
        /// </summary>
        private void OnSpaceSignalScanNtf(int solarSystemId, SignalType signalType)
        {
            UpdateRescueButtonInfo();
        }

        /// <summary>
        /// The rescue button counts emergency signals, the guild's rescues and the player's own.
        /// </summary>
        private void UpdateRescueButtonInfo()
        {
            // If the rescue button controller is absent from the layout, no count is drawn.
            if (m_mainCtrl == null || m_mainCtrl.CurrentRescueSignalButtonUICtrl == null)
            {
                return;
            }
            m_mainCtrl.CurrentRescueSignalButtonUICtrl.UpdateRescueButtonCounts(PlayerCtx);
        }

        #endregion
    }
}
