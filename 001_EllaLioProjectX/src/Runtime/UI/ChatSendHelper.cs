/*
 * Sends chat messages to the server by channel and checks beforehand whether a channel permits
 * sending. SendChatMsgReqByChannel stamps the message with the current language and routes it to
 * one of seven per-channel methods. All seven follow one pattern: lock the optional UI task's
 * input, start a network request task, and in its stop handler unlock input, drop network errors
 * silently and show an error tip for any non-OK result. The Wisper path first needs a target user
 * id stored on the chat logic block. The helper holds no state besides its lazily created single
 * instance.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ChatSendHelper
    {
        /// <summary>
        /// Created on first access to Instance and dropped by ClearInstance.
        /// </summary>
        private static ChatSendHelper m_instance;

        /// <summary>
        /// Private, so the only instance comes from the Instance property.
        /// </summary>
        private ChatSendHelper()
        {
        }
        
        /// <summary>
        /// Disables input on the given UI task until the request stops; a null task simply skips
        /// the locking. The call returns right after starting the request, so its outcome is
        /// reported only through the stop handler.
        /// </summary>
        public void SendStarFieldChatMsgReq(ChatInfo chatInfo, UITaskBase uiTask)
        {
            Debug.Log("ChatUITask::SendStarFieldChatMsgReq");
            if (uiTask != null)
            {
                // Input stays off from here until the stop handler below runs.
                uiTask.EnableUIInput(false);
            }

            var reqTask = new StarFieldChatReqNetTask(chatInfo);
            // The handler re-enables input first, so every outcome, including a network failure or
            // a server rejection, returns control to the UI.
            reqTask.EventOnStop += task =>
            {
                if (uiTask != null)
                {
                    uiTask.EnableUIInput(true);
                }

                // A network error ends the handler with no tip shown; input has already been
                // restored above.
                if ((task as StarFieldChatReqNetTask).IsNetworkError)
                {
                    return;
                }

                // Result is compared with ErrorCodes.OK. Any other code is shown through the tip
                // window and logged, and OK leads to nothing further.
                var result = (task as StarFieldChatReqNetTask).Result;
                if (result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                    Debug.Log("ChatUITask::SendStarFieldChatMsgReq Fail !");
                    return;
                }
            };
            // The handler is attached before Start so that it is in place when the task stops.
            reqTask.Start();
        }
        
        /// <summary>
        /// Same lock, request and stop-handler sequence as the star field send, using a solar
        /// system request task.
        /// </summary>
        public void SendSolarSystemChatMsgReq(ChatInfo chatInfo, UITaskBase uiTask)
        {
            Debug.Log("ChatSendHelper::SendSolarSystemChatMsgReq");
            if (uiTask != null)
            {
                uiTask.EnableUIInput(false);
            }

            var reqTask = new SolarSystemChatReqNetTask(chatInfo);
            reqTask.EventOnStop += task =>
            {
                if (uiTask != null)
                {
                    uiTask.EnableUIInput(true);
                }

                if ((task as SolarSystemChatReqNetTask).IsNetworkError)
                {
                    return;
                }

                var result = (task as SolarSystemChatReqNetTask).Result;
                if (result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                    Debug.Log("ChatSendHelper::SendSolarSystemChatMsgReq Fail !");
                    return;
                }
            };
            reqTask.Start();
        }

        /// <summary>
        /// Same sequence as the star field send, using a team request task.
        /// </summary>
        public void SendTeamChatMsgReq(ChatInfo chatInfo, UITaskBase uiTask)
        {
            Debug.Log("ChatSendHelper::SendTeamChatMsgReq");
            if (uiTask != null)
            {
                uiTask.EnableUIInput(false);
            }

            var reqTask = new TeamChatReqNetTask(chatInfo);
            reqTask.EventOnStop += task =>
            {
                if (uiTask != null)
                {
                    uiTask.EnableUIInput(true);
                }

                if ((task as TeamChatReqNetTask).IsNetworkError)
                {
                    return;
                }

                var result = (task as TeamChatReqNetTask).Result;
                if (result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                    Debug.Log("ChatSendHelper::SendTeamChatMsgReq Fail !");
                    return;
                }
            };
            reqTask.Start();
        }

        /// <summary>
        /// Same sequence as the star field send, using a local request task.
        /// </summary>
        public void SendLocalChatMsgReq(ChatInfo chatInfo, UITaskBase uiTask)
        {
            Debug.Log("ChatSendHelper::SendLocalChatMsgReq");
            if (uiTask != null)
            {
                uiTask.EnableUIInput(false);
            }

            var reqTask = new LocalChatReqNetTask(chatInfo);
            reqTask.EventOnStop += task =>
            {
                if (uiTask != null)
                {
                    uiTask.EnableUIInput(true);
                }

                if ((task as LocalChatReqNetTask).IsNetworkError)
                {
                    return;
                }

                var result = (task as LocalChatReqNetTask).Result;
                if (result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                    Debug.Log("ChatSendHelper::SendLocalChatMsgReq Fail !");
                    return;
                }
            };
            reqTask.Start();
        }
        
        public void SendWisperChatMsgReq(ChatInfo chatInfo, UITaskBase uiTask)
        {
            Debug.Log("ChatSendHelper::SendWisperChatMsgReq");
            // The target user id is read from the chat logic block at send time, so it must be set
            // there before this is called.
            LogicBlockChatClient client = ((ProjectXPlayerContext) GameManager.Instance.PlayerContext).GetLBChat() as LogicBlockChatClient;
            // With no target id, an error tip is shown with code -1406 and the method returns
            // before touching input or creating a request.
            if (string.IsNullOrEmpty(client.m_wisperPlayerGameUserId))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1406, true);
                return;
            }

            if (uiTask != null)
            {
                uiTask.EnableUIInput(false);
            }

            // The id read above goes into the request together with the message.
            var reqTask = new WisperChatReqNetTask(client.m_wisperPlayerGameUserId, chatInfo);
            reqTask.EventOnStop += task =>
            {
                if (uiTask != null)
                {
                    uiTask.EnableUIInput(true);
                }

                if ((task as WisperChatReqNetTask).IsNetworkError)
                {
                    return;
                }

                var result = (task as WisperChatReqNetTask).Result;
                if (result != (int) ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                    Debug.Log("ChatSendHelper::SendWisperChatMsgReq Fail !");
                    return;
                }
            };
            reqTask.Start();
        }

        /// <summary>
        /// Same sequence as the star field send, using a guild request task.
        /// </summary>
        public void SendGuildChatMsgReq(ChatInfo chatInfo, UITaskBase uiTask)
        {
            Debug.Log("ChatUITask::SendGuildChatMsgReq");
            if (uiTask != null)
            {
                uiTask.EnableUIInput(false);
            }

            var reqTask = new GuildChatReqNetTask(chatInfo);
            reqTask.EventOnStop += task =>
            {
                if (uiTask != null)
                {
                    uiTask.EnableUIInput(true);
                }

                if ((task as GuildChatReqNetTask).IsNetworkError)
                {
                    return;
                }

                var result = (task as GuildChatReqNetTask).Result;
                if (result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                    Debug.Log("ChatUITask::SendStarFieldChatMsgReq Fail !");
                    return;
                }
            };
            reqTask.Start();
        }        
        
        /// <summary>
        /// Same sequence as the star field send, using an alliance request task.
        /// </summary>
        public void SendAllianceChatMsgReq(ChatInfo chatInfo, UITaskBase uiTask)
        {
            Debug.Log("ChatUITask::SendAllianceChatMsgReq");
            if (uiTask != null)
            {
                uiTask.EnableUIInput(false);
            }

            var reqTask = new AllianceChatReqNetTask(chatInfo);
            reqTask.EventOnStop += task =>
            {
                if (uiTask != null)
                {
                    uiTask.EnableUIInput(true);
                }

                if ((task as AllianceChatReqNetTask).IsNetworkError)
                {
                    return;
                }

                var result = (task as AllianceChatReqNetTask).Result;
                if (result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                    Debug.Log("ChatUITask::SendStarFieldChatMsgReq Fail !");
                    return;
                }
            };
            reqTask.Start();
        }
        
        /// <summary>
        /// uiTask defaults to null, in which case no input locking happens.
        /// </summary>
        public void SendChatMsgReqByChannel(ChatChannel channel, ChatInfo chatInfo, UITaskBase uiTask = null)
        {
            // The language is written into the caller's ChatInfo before routing, so the object is
            // changed even for channels that send nothing.
            chatInfo.m_languageType =
                CommonUIUtil.GetLangueTypeByLangeueSimpleName(GameManager.Instance.CurrLocalization);
            switch (channel)
            {
              case ChatChannel.Team:
                  SendTeamChatMsgReq(chatInfo, uiTask);
                  break;
              case ChatChannel.Wisper:
                  SendWisperChatMsgReq(chatInfo, uiTask);
                  break;
              case ChatChannel.Local:
                  SendLocalChatMsgReq(chatInfo, uiTask);
                  break;
              case ChatChannel.SolarSystem:
                  SendSolarSystemChatMsgReq(chatInfo, uiTask);
                  break;
              case ChatChannel.StarField:
                  SendStarFieldChatMsgReq(chatInfo, uiTask);
	              break;
              case ChatChannel.Alliance:
                  SendAllianceChatMsgReq(chatInfo, uiTask);
                  break;
              case ChatChannel.Guild:
                  SendGuildChatMsgReq(chatInfo, uiTask);
                  break;
              // Channels without a case send nothing and report nothing.
              default:
                  break;
            }
        }

        /// <summary>
        /// Returns ErrorCodes.OK as an int when sending is allowed and an error code otherwise; it
        /// sends nothing itself. For example, the Team channel with no team gives -1402 without
        /// asking the chat logic block.
        /// </summary>
        public int CheckChatMsgIsCanSend(ChatChannel channel)
        {
            int error = (int) ErrorCodes.OK;
            // The player context cast and the chat block lookup happen for every channel,
            // including unhandled ones.
            ProjectXPlayerContext playerCtx = (ProjectXPlayerContext) GameManager.Instance.PlayerContext;
            LogicBlockChatClient chatLbClient =
                playerCtx.GetLBChat() as LogicBlockChatClient;
            switch (channel)
            {
                case ChatChannel.Team:
                    // Team membership is checked first, and only a player in a team reaches the
                    // chat block's team check.
                    if (!playerCtx.GetLBTeamClient().HasTeam())
                    {
                        error = -1402;
                    }
                    else
                    {
                        // The out parameter overwrites the OK default with whatever the block
                        // reports.
                        chatLbClient.CheckChatInTeamChannel(out error);
                    }
                    break;
                case ChatChannel.Wisper:
                    chatLbClient.CheckChatInWisperChannel(out error);
                    break;
                case ChatChannel.Local:
                    chatLbClient.CheckChatInLocalChannel(out error);
                    break;
                case ChatChannel.SolarSystem:
                    chatLbClient.CheckChatInSolarSystemChannel(out error);
                    break;
                case ChatChannel.StarField:
                    chatLbClient.CheckChatInStarFieldChannel(out error);
                    break;
                case ChatChannel.Alliance:
                    chatLbClient.CheckChatInAllianceChannel(out error);
                    break;
                case ChatChannel.Guild:
                    chatLbClient.CheckChatInGuildChannel(out error);
                    break;
                // Unknown channels keep the OK default, so they pass the check.
                default:
                    break;
            }

            return error;
        }
        
        /// <summary>
        /// The next Instance access builds a new helper.
        /// </summary>
        public static void ClearInstance()
        {
            m_instance = null;
        }

        /// <summary>
        /// Created lazily on the first get; later gets return the same object until ClearInstance.
        /// </summary>
        public static ChatSendHelper Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new ChatSendHelper();
                }

                return m_instance;
            }
        }
    }
}
