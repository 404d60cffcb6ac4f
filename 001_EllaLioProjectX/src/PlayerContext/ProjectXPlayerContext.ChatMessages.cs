/*
 * Client-side chat for the player context: it builds and sends channel chat and voice-content
 * requests, and handles the server's chat notifications, acks and ban notice. Text sends copy a
 * caller's ChatInfo into a freshly built protocol request and pass it to
 * m_networkClient.SendMessage; the bool returned only reports whether that hand-off worked.
 * Incoming notifications are converted to ChatInfo, run through sensitive-word replacement and
 * common-field filling, forwarded to m_lbChatClient, and only then raised to subscribers. Acks
 * follow the same forward-then-raise order with just the result code, and a successful star field
 * ack also removes one configured item from the item store.
 */
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider,ILBPlayerContextDCProvider, 
        ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        /// <summary>
        /// Each ack event receives the server's integer Result unchanged, so subscribers compare it
        /// against ProErrorCode values themselves.
        /// </summary>
        public event Action<int> OnWisperChatAckEvent;      // 收到聊天悄悄话Ack
        public event Action<int> OnLocalChatAckEvent;       // 收到附近聊天频道聊天Ack
        public event Action<int> OnTeamChatAckEvent;        // 发送队伍聊天Ack
        public event Action<int> OnSolarSystemChatAckEvent; // 发送恒星系聊天Ack
        public event Action<int> OnStarFieldChatAckEvent;   // 发送星域聊天Ack
        public event Action<int> OnGuildChatAckEvent;       // 发送工会聊天Ack
        public event Action<int> OnAllianceChatAckEvent;    // 发送联盟聊天Ack

        public event Action<List<ChatContentVoice>> OnGetVoiceContentAckEvent;    // 收到获取语音内容反馈

        /// <summary>
        /// Subscribers get the converted ChatInfo after word replacement and common-field filling,
        /// which is the same instance already passed to m_lbChatClient.
        /// </summary>
        public event Action<ChatInfo> OnWisperChatNotify;       // 收到悄悄话聊天Ntf
        public event Action<ChatInfo> OnLocalChatNotify;        // 收到附近聊天频道聊天Ntf
        public event Action<ChatInfo> OnTeamChatNotify;         // 收到队伍聊天Ntf
        public event Action<ChatInfo> OnSolarSystemChatNotify;  // 收到恒星系聊天Ntf
        public event Action<ChatInfo> OnStarFieldChatNotify;    // 收到星域聊天Ntf
        /// <summary>
        /// Guild and alliance notifications also pass the integer ChatExtraOutputLocationType from
        /// the message, cast to the enum with no range check.
        /// </summary>
        public event Action<ChatInfo, ChatExtraOutputLocationType> OnGuildChatNotify;        // 收到工会聊天Ntf
        public event Action<ChatInfo, ChatExtraOutputLocationType> OnAllianceChatNotify;     // 收到联盟聊天Ntf
        /// <summary>
        /// Raised with the protocol message as received; unlike the chat handlers, nothing is
        /// converted, logged or forwarded first.
        /// </summary>
        public event Action<TipsWindowExNtf> OnTipsWindowExOutPutNotify;                     // 收到服务器通知的TipsWindowExNtf

        /// <summary>
        /// Readonly, so it is fixed at construction; every chat notification and ack handler calls
        /// it before raising its public event, so subscribers run after it returns.
        /// </summary>
        private readonly LogicBlockChatClient m_lbChatClient;

        /// <summary>
        /// Sends team chat; true means the request reached SendMessage successfully, while the
        /// server's verdict arrives later through OnTeamChatAck.
        /// </summary>
        public bool SendTeamChatMsgReq(ChatInfo chatInfo)
        {
            Debug.Log("Send TeamChatMsg Req");

            // Both nested objects are created here because the two fill helpers are handed these
            // instances as targets to write into.
            ChatInTeamReq req = new ChatInTeamReq
            {
                ChatInfo = new ProChatInfo(),
                ChatContent = new ProChatCententInfo(),
            };
            // Argument order differs between the helpers: FillReqChatInfo takes (target, source)
            // but FillChatReqContentInfo takes (source, target).
            FillReqChatInfo(req.ChatInfo, chatInfo);
            FillChatReqContentInfo(chatInfo, req.ChatContent);

            // A false return is logged and passed back; nothing is retried or queued.
            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage send SendTeamChatMsgReq fail");
                return false;
            }

            return true;
        }

        // 发送恒星系聊天消息请求
        public bool SendSolarSystemChatMsgReq(ChatInfo chatInfo)
        {
            Debug.Log("Send SolarSystemChatMsg Req");

            // Same construction as the team request; the server's result comes back through
            // OnSolarSystemChatAck.
            ChatInSolarSystemReq req = new ChatInSolarSystemReq
            {
                ChatInfo = new ProChatInfo(),
                ChatContent = new ProChatCententInfo(),
            };
            FillReqChatInfo(req.ChatInfo, chatInfo);
            FillChatReqContentInfo(chatInfo, req.ChatContent);

            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage send SendSolarSystemChatMsgReq fail");
                return false;
            }

            return true;
        }

        // 发送星域聊天消息请求
        public bool SendStarFieldChatMsgReq(ChatInfo chatInfo)
        {
            Debug.Log("Send StarFieldChatMsg Req");

            // Same construction as the team request; the matching OnStarFieldChatAck consumes a
            // store item when the result is success.
            ChatInStarFieldReq req = new ChatInStarFieldReq
            {
                ChatInfo = new ProChatInfo(),
                ChatContent = new ProChatCententInfo(),
            };
            FillReqChatInfo(req.ChatInfo, chatInfo);
            FillChatReqContentInfo(chatInfo, req.ChatContent);

            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage send SendStarFieldChatMsgReq fail");
                return false;
            }

            return true;
        }

        // 发送工会聊天消息请求
        public bool SendGuildChatMsgReq(ChatInfo chatInfo)
        {
            Debug.Log("Send GuildChatMsg Req");

            // Same construction as the team request; the result comes back through OnGuildChatAck.
            ChatInGuildReq req = new ChatInGuildReq
            {
                ChatInfo = new ProChatInfo(),
                ChatContent = new ProChatCententInfo(),
            };
            FillReqChatInfo(req.ChatInfo, chatInfo);
            FillChatReqContentInfo(chatInfo, req.ChatContent);

            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage send SendGuildChatMsgReq fail");
                return false;
            }

            return true;
        }

        // 发送星域语音内容请求
        public bool SendStarFieldGetVoiceContentReq(List<ulong> instanceIdList)
        {
            // The count logs as -1 for a null list so it can be told apart from an empty one,
            // which logs 0.
            Debug.Log(string.Format("SendStarFieldGetVoiceContentReq,voiceCount:{0}",instanceIdList == null ? -1 : instanceIdList.Count));
            // A null or empty list returns false without sending, so false from this method means
            // either nothing to request or a failed send.
            if (instanceIdList != null && instanceIdList.Count > 0)
            {
                ChatVoiceContentInStarFieldReq voiceReq = new ChatVoiceContentInStarFieldReq();
                // Ids are copied in list order; duplicates are kept as given.
                voiceReq.InstanceIdList.AddRange(instanceIdList);

                bool ret = m_networkClient.SendMessage(voiceReq);
                if (!ret)
                {
                    Debug.LogError("SendMessage send SendStarFieldGetVoiceContentReq fail");
                    return false;
                }

                return true;
            }

            return false;
        }

        // 发送恒星系语音内容请求
        public bool SendSolarSystemGetVoiceContentReq(List<ulong> instanceIdList)
        {
            // Same rules as the star field voice request: -1 logged for null, false with no send
            // for null or empty.
            Debug.Log(string.Format("SendSolarSystemGetVoiceContentReq,voiceCount:{0}",instanceIdList == null ? -1 : instanceIdList.Count));
            if (instanceIdList != null && instanceIdList.Count > 0)
            {
                ChatVoiceContentInSolarSystemReq voiceReq = new ChatVoiceContentInSolarSystemReq();
                voiceReq.InstanceIdList.AddRange(instanceIdList);

                bool ret = m_networkClient.SendMessage(voiceReq);
                if (!ret)
                {
                    Debug.LogError("SendMessage send SendSolarSystemGetVoiceContentReq fail");
                    return false;
                }

                return true;
            }

            return false;
        }

        // 发送附近聊天语音内容请求
        public bool SendLocalGetVoiceContentReq(List<ulong> instanceIdList)
        {
            // Same null and empty handling as the other voice requests; replies arrive as
            // ChatVoiceContentAck, handled by OnGetVoiceContentAck.
            Debug.Log(string.Format("SendLocalGetVoiceContentReq,voiceCount:{0}",instanceIdList == null ? -1 : instanceIdList.Count));
            if (instanceIdList != null && instanceIdList.Count > 0)
            {
                ChatVoiceContentInLocalReq voiceReq = new ChatVoiceContentInLocalReq();
                voiceReq.InstanceIdList.AddRange(instanceIdList);

                bool ret = m_networkClient.SendMessage(voiceReq);
                if (!ret)
                {
                    Debug.LogError("SendMessage send SendLocalGetVoiceContentReq fail");
                    return false;
                }

                return true;
            }

            return false;
        }

        // 发送工会聊天语音内容请求
        public bool SendGuildGetVoiceContentReq(List<ulong> instanceIdList)
        {
            // Same null and empty handling as the other voice requests.
            Debug.Log(string.Format("SendGuildGetVoiceContentReq,voiceCount:{0}",instanceIdList == null ? -1 : instanceIdList.Count));
            if (instanceIdList != null && instanceIdList.Count > 0)
            {
                ChatVoiceContentInGuildReq voiceReq = new ChatVoiceContentInGuildReq();
                voiceReq.InstanceIdList.AddRange(instanceIdList);

                bool ret = m_networkClient.SendMessage(voiceReq);
                if (!ret)
                {
                    Debug.LogError("SendMessage send SendGuildGetVoiceContentReq fail");
                    return false;
                }

                return true;
            }

            return false;
        }

        // 收到聊天悄悄话Ntf
        public void OnWisperChatNtf(ChatInWisperNtf wisperNtf)
        {
            // ChatContent must be non-null here; only its ChatContentPlayer is null-checked, and
            // "NoPlayer" is logged in that case.
            Debug.Log(string.Format("OnWisperChatNtf,fromPlayer:{0}",wisperNtf.ChatContent.ChatContentPlayer == null ? "NoPlayer" : wisperNtf.ChatContent.ChatContentPlayer.PlayerGameUserId));

            // The integer content type is cast straight to the enum; conversion sees only the type
            // and ChatContent, and the common fields from ChatInfo are filled in afterwards.
            ChatInfo chatInfo = ConvertChatContentToChatInfo((ChatContentType)wisperNtf.ChatInfo.ChatContentType, wisperNtf.ChatContent);
            ReplaceSensitiveWord(chatInfo);
            // Whisper, team, solar system and star field notifications skip
            // TranslateSysStringForMultiLanguage, which local, guild and alliance apply.
            OnChatNtfFillChatInfoCommonField(chatInfo, wisperNtf.ChatInfo);

            // Forwarding happens before the event fires, so the logic block receives the message
            // even when nobody is subscribed.
            m_lbChatClient.OnWisperChatNtf(chatInfo);

            if (OnWisperChatNotify != null)
            {
                OnWisperChatNotify(chatInfo);
            }
        }

        // 发送聊天悄悄话Ack
        public void OnWisperChatAck(ChatInWisperAck wisperAck)
        {
            Debug.Log(string.Format("OnWisperChatAck,msg.result:{0}",wisperAck.Result));

            // The whole ack message goes to the logic block, but subscribers receive only its
            // Result.
            m_lbChatClient.OnWisperChatAck(wisperAck);

            if (OnWisperChatAckEvent != null)
            {
                OnWisperChatAckEvent(wisperAck.Result);
            }
        }

        // 收到附近聊天频道聊天Ntf
        public void OnLocalChatNtf(ChatInLocalNtf localNtf)
        {
            Debug.Log(string.Format("OnLocalChatNtf,fromPlayer:{0}",localNtf.ChatContent.ChatContentPlayer == null ? "NoPlayer" : localNtf.ChatContent.ChatContentPlayer.PlayerGameUserId));

            // The incoming protocol message is modified in place so that
            // OnChatNtfFillChatInfoCommonField is given a non-null, empty player record when the
            // server sent none.
            if (localNtf.ChatInfo.ProPlayerInfo == null)
            {
                localNtf.ChatInfo.ProPlayerInfo = new ProPlayerSimplestInfo();
            }
            ChatInfo chatInfo = ConvertChatContentToChatInfo((ChatContentType)localNtf.ChatInfo.ChatContentType, localNtf.ChatContent);
            ReplaceSensitiveWord(chatInfo);
            OnChatNtfFillChatInfoCommonField(chatInfo, localNtf.ChatInfo);
            // Translation runs last, after common fields are filled, on the same ChatInfo that is
            // then forwarded and raised.
            TranslateSysStringForMultiLanguage(chatInfo);

            m_lbChatClient.OnLocalChatNtf(chatInfo);

            if (OnLocalChatNotify != null)
            {
                OnLocalChatNotify(chatInfo);
            }
        }

        // 发送附近聊天频道聊天Ack
        public void OnLocalChatAck(ChatInLocalAck localAck)
        {
            Debug.Log(string.Format("OnLocalChatAck,msg.result:{0}",localAck.Result));

            m_lbChatClient.OnLocalChatAck(localAck);

            if (OnLocalChatAckEvent != null)
            {
                OnLocalChatAckEvent(localAck.Result);
            }
        }

        // 收到队伍聊天Ntf
        public void OnTeamChatNtf(ChatInTeamNtf teamNtf)
        {
            // As with whisper, ChatContent itself is assumed non-null and only its player is
            // checked.
            Debug.Log(string.Format("OnTeamChatNtf,fromPlayer:{0}",teamNtf.ChatContent.ChatContentPlayer == null ? "NoPlayer" : teamNtf.ChatContent.ChatContentPlayer.PlayerGameUserId));

            ChatInfo chatInfo = ConvertChatContentToChatInfo((ChatContentType)teamNtf.ChatInfo.ChatContentType, teamNtf.ChatContent);
            ReplaceSensitiveWord(chatInfo);
            OnChatNtfFillChatInfoCommonField(chatInfo, teamNtf.ChatInfo);

            m_lbChatClient.OnTeamChatNtf(chatInfo);

            if (OnTeamChatNotify != null)
            {
                OnTeamChatNotify(chatInfo);
            }
        }

        // 发送队伍聊天Ack
        public void OnTeamChatAck(ChatInTeamAck teamAck)
        {
            Debug.Log(string.Format("OnTeamChatAck,msg.result:{0}",teamAck.Result));

            // Forwarded before raising, like every other ack handler here.
            m_lbChatClient.OnTeamChatAck(teamAck);

            if (OnTeamChatAckEvent != null)
            {
                OnTeamChatAckEvent(teamAck.Result);
            }
        }

        // 收到恒星系聊天Ntf
        public void OnSolarSystemChatNtf(ChatInSolarSystemNtf solarsystemNtf)
        {
            Debug.Log(string.Format("OnSolarSystemChatNtf,fromPlayer:{0}",solarsystemNtf.ChatContent.ChatContentPlayer == null ? "NoPlayer" : solarsystemNtf.ChatContent.ChatContentPlayer.PlayerGameUserId));

            // Same pipeline as whisper: convert, replace sensitive words, fill common fields, with
            // no translation step and no ProPlayerInfo default.
            ChatInfo chatInfo = ConvertChatContentToChatInfo((ChatContentType)solarsystemNtf.ChatInfo.ChatContentType, solarsystemNtf.ChatContent);
            ReplaceSensitiveWord(chatInfo);
            OnChatNtfFillChatInfoCommonField(chatInfo, solarsystemNtf.ChatInfo);

            m_lbChatClient.OnSolarSystemChatNtf(chatInfo);

            if (OnSolarSystemChatNotify != null)
            {
                OnSolarSystemChatNotify(chatInfo);
            }
        }

        // 发送恒星系聊天Ack
        public void OnSolarSystemChatAck(ChatInSolarSystemAck solarSystemAck)
        {
            Debug.Log(string.Format("OnSolarSystemChatAck,msg.result:{0}",solarSystemAck.Result));

            m_lbChatClient.OnSolarSystemChatAck(solarSystemAck);

            if (OnSolarSystemChatAckEvent != null)
            {
                OnSolarSystemChatAckEvent(solarSystemAck.Result);
            }
        }

        // 收到星域聊天Ntf
        public void OnStarFieldChatNtf(ChatInStarFieldNtf starFieldNtf)
        {
            Debug.Log(string.Format("OnStarFieldChatNtf,fromPlayer:{0}",starFieldNtf.ChatContent.ChatContentPlayer == null ? "NoPlayer" : starFieldNtf.ChatContent.ChatContentPlayer.PlayerGameUserId));

            // Same pipeline as whisper, without translation and without a ProPlayerInfo default.
            ChatInfo chatInfo = ConvertChatContentToChatInfo((ChatContentType)starFieldNtf.ChatInfo.ChatContentType, starFieldNtf.ChatContent);
            ReplaceSensitiveWord(chatInfo);
            OnChatNtfFillChatInfoCommonField(chatInfo, starFieldNtf.ChatInfo);

            m_lbChatClient.OnStarFieldChatNtf(chatInfo);

            if (OnStarFieldChatNotify != null)
            {
                OnStarFieldChatNotify(chatInfo);
            }
        }

        // 发送星域聊天Ack
        public void OnStarFieldChatAck(ChatInStarFieldAck starFieldAck)
        {
            // Unlike the other ack handlers, this one changes local item state before forwarding.
            Debug.Log(string.Format("OnStarFieldChatAck,msg.result:{0}",starFieldAck.Result));

            // 扣除星域聊天道具
            if (starFieldAck.Result == (int)ProErrorCode.ProErrorCode_Success)
            {
                // GetLBItemStore must return a LogicBlockItemStoreClient, otherwise the cast two
                // lines down throws InvalidCastException.
                LogicBlockItemStoreBase itemStore = GetLBItemStore();
                // The item template id comes from the configurable constant
                // FreePublicStarFieldChatItemId; each successful ack removes exactly one of it
                // from the normal store, and any other Result removes nothing.
                int iTemplateId = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigData.ConfigableConstId.FreePublicStarFieldChatItemId).Value;
                ((LogicBlockItemStoreClient) itemStore).RemoveMSStoreItemById(ConfigData.StoreItemType.StoreItemType_Normal, iTemplateId, 1);
            }

            // Removal happens before forwarding and raising, so the logic block and subscribers
            // see the store already reduced.
            m_lbChatClient.OnStarFieldChatAck(starFieldAck);

            if (OnStarFieldChatAckEvent != null)
            {
                OnStarFieldChatAckEvent(starFieldAck.Result);
            }
        }

        // 收到工会聊天Ntf
        public void OnGuildChatNtf(ChatInGuildNtf guildNtf)
        {
            Debug.Log(string.Format("OnGuildChatNtf,fromPlayer:{0}",guildNtf.ChatContent.ChatContentPlayer == null ? "NoPlayer" : guildNtf.ChatContent.ChatContentPlayer.PlayerGameUserId));

            // Conversion runs before the ProPlayerInfo default is set, which works because
            // conversion is given only the type and ChatContent, not ChatInfo.
            ChatInfo chatInfo = ConvertChatContentToChatInfo((ChatContentType)guildNtf.ChatInfo.ChatContentType, guildNtf.ChatContent);
            if (guildNtf.ChatInfo.ProPlayerInfo == null)
            {
                // Filled in place on the received message so the common-field step gets a non-null
                // player record.
                guildNtf.ChatInfo.ProPlayerInfo = new ProPlayerSimplestInfo();
            }
            ReplaceSensitiveWord(chatInfo);
            OnChatNtfFillChatInfoCommonField(chatInfo, guildNtf.ChatInfo);
            TranslateSysStringForMultiLanguage(chatInfo);

            m_lbChatClient.OnGuildChatNtf(chatInfo);

            if (OnGuildChatNotify != null)
            {
                // The output location is read from the notification, not from ChatInfo, and cast
                // to the enum without validation.
                OnGuildChatNotify(chatInfo,(ChatExtraOutputLocationType)guildNtf.ChatExtraOutputLocationType);
            }
        }

        // 收到联盟聊天Ntf
        public void OnAllianceChatNtf(ChatInAllianceNtf allianceNtf)
        {
            Debug.Log(string.Format("OnAllianceChatNtf,fromPlayer:{0}",allianceNtf.ChatContent.ChatContentPlayer == null ? "NoPlayer" : allianceNtf.ChatContent.ChatContentPlayer.PlayerGameUserId));

            // Same ordering as guild: convert, default ProPlayerInfo in place, replace words, fill
            // common fields, translate, forward, raise.
            ChatInfo chatInfo = ConvertChatContentToChatInfo((ChatContentType)allianceNtf.ChatInfo.ChatContentType, allianceNtf.ChatContent);
            if (allianceNtf.ChatInfo.ProPlayerInfo == null)
            {
                allianceNtf.ChatInfo.ProPlayerInfo = new ProPlayerSimplestInfo();
            }
            ReplaceSensitiveWord(chatInfo);
            OnChatNtfFillChatInfoCommonField(chatInfo, allianceNtf.ChatInfo);
            TranslateSysStringForMultiLanguage(chatInfo);

            m_lbChatClient.OnAllianceChatNtf(chatInfo);

            if (OnAllianceChatNotify != null)
            {
                OnAllianceChatNotify(chatInfo,(ChatExtraOutputLocationType)allianceNtf.ChatExtraOutputLocationType);
            }
        }

        // 收到服务器通知的TipsWindowExNtf
        public void OnTipsWindowExNtf(TipsWindowExNtf tipsWindowExNtf)
        {
            // No logging or logic-block forwarding; with no subscribers the notification is simply
            // dropped.
            if (OnTipsWindowExOutPutNotify != null)
            {
                OnTipsWindowExOutPutNotify(tipsWindowExNtf);
            }
        }

        // 发送工会聊天Ack
        public void OnGuildChatAck(ChatInGuildAck guildAck)
        {
            Debug.Log(string.Format("OnGuildChatAck,msg.result:{0}",guildAck.Result));

            m_lbChatClient.OnGuildChatAck(guildAck);

            if (OnGuildChatAckEvent != null)
            {
                OnGuildChatAckEvent(guildAck.Result);
            }
        }

        // 发送联盟聊天Ack
        public void OnAllianceChatAck(ChatInAllianceAck allianceAck)
        {
            Debug.Log(string.Format("OnAllianceChatAck,msg.result:{0}",allianceAck.Result));

            // Forwarded whole, then only Result is passed to subscribers.
            m_lbChatClient.OnAllianceChatAck(allianceAck);

            if (OnAllianceChatAckEvent != null)
            {
                OnAllianceChatAckEvent(allianceAck.Result);
            }
        }

        // 收到获取语音结果
        private void OnGetVoiceContentAck(ChatVoiceContentAck ack)
        {
            // Logs -1 when the voice list is null so that case is visible apart from an empty
            // list.
            Debug.Log(string.Format("OnGetVoiceContentAck,voiceCount:{0}",ack.ChatContentVoiceList == null ? -1 : ack.ChatContentVoiceList.Count));

            // The result list is built only when someone is subscribed; with no subscribers the
            // voice data is discarded and m_lbChatClient is not involved.
            if (OnGetVoiceContentAckEvent != null)
            {
                List<ChatContentVoice> voiceList = new List<ChatContentVoice>();
                // A null list from the server still raises the event, with an empty list.
                if (ack.ChatContentVoiceList != null)
                {
                    foreach (var item in ack.ChatContentVoiceList)
                    {
                        // Each protocol entry is copied field by field into a new
                        // ChatContentVoice; AudioSampleLength maps to m_sampleLength and
                        // VoiceLenth to m_voiceLenth.
                        ChatContentVoice voice = new ChatContentVoice
                        {
                            m_instanceId = item.InstanceId,
                            m_voice = item.Voice,
                            m_voiceLenth = item.VoiceLenth,
                            m_audioFrequency = item.AudioFrequency,
                            m_sampleLength = item.AudioSampleLength
                        };
                        voiceList.Add(voice);
                    }
                }
                // Subscribers receive a new list that the handler keeps no reference to.
                OnGetVoiceContentAckEvent(voiceList);
            }
        }

        // 收到聊天被禁ntf
        private void OnChatBannedNtf(ChatBannedNtf ntf)
        {
            // The DateTime(long) constructor treats BannedTime as ticks, 100-nanosecond units
            // since 0001-01-01, with Kind Unspecified; 0 gives DateTime.MinValue, and a negative
            // value or one above DateTime.MaxValue.Ticks throws ArgumentOutOfRangeException.
            DateTime bannedTime = new DateTime(ntf.BannedTime);
            Debug.Log(string.Format("OnChatBannedNtf, BanTime:{0}",bannedTime));

            // A second DateTime is built from the same tick value, so it equals the logged one;
            // the ban reason is passed on unchanged.
            m_lbChatClient.Ban(new DateTime(ntf.BannedTime), ntf.BanReason);
        }

        /// <summary>
        /// Copies routing and sender fields from the caller's ChatInfo into the request; content
        /// itself is handled separately by FillChatReqContentInfo.
        /// </summary>
        private void FillReqChatInfo(ProChatInfo reqChatInfo, ChatInfo chatInfo)
        {
            reqChatInfo.ChatContentType = (int)chatInfo.m_contentType;  // 聊天内容后面的文字或者语音
            reqChatInfo.ChatSrcType = (int)chatInfo.m_srcType;  // 聊天的来源具体的某个聊天频道
            // The sender is converted to its protocol form through CommonLogicUtil, so the request
            // carries a converted player record rather than the caller's m_playerInfo itself.
            reqChatInfo.ProPlayerInfo = CommonLogicUtil.Convert2ProPlayerSimplestInfo(chatInfo.m_playerInfo);
            // The language enum is sent as its integer value, like the content and source types
            // above.
            reqChatInfo.LanguageType = (int) chatInfo.m_languageType;
        }
    }

}
