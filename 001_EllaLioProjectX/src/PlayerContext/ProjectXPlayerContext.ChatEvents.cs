/*
 * Exposes the chat notices, chat send acks, voice content replies and tips-window notices as a
 * second set of public events whose add and remove accessors forward to the matching backing
 * events. Nothing is stored here, so a handler added under one name can be removed under the
 * other. Only the chat handlers raise these events, by invoking the backing events. Because the
 * accessors use += and -=, adding the same handler twice makes it run twice per raise, and
 * removing a handler that was never added does nothing.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// The chat events under the EventOn... names most screens subscribe by; each is the same
    /// event as the On...Notify / On...AckEvent one the chat handlers raise.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// Whisper listeners get the ChatInfo after conversion, sensitive-word replacement and the
        /// common-field fill, and after the chat block has already stored it.
        /// </summary>
        public event Action<ChatInfo> EventOnWisperChatNtf
        {
            add { OnWisperChatNotify += value; }
            remove { OnWisperChatNotify -= value; }
        }

        public event Action<ChatInfo> EventOnLocalChatNtf
        {
            add { OnLocalChatNotify += value; }
            remove { OnLocalChatNotify -= value; }
        }

        public event Action<ChatInfo> EventOnTeamChatNtf
        {
            add { OnTeamChatNotify += value; }
            remove { OnTeamChatNotify -= value; }
        }

        public event Action<ChatInfo> EventOnSolarSystemChatNtf
        {
            add { OnSolarSystemChatNotify += value; }
            remove { OnSolarSystemChatNotify -= value; }
        }

        public event Action<ChatInfo> EventOnStarFieldChatNtf
        {
            add { OnStarFieldChatNotify += value; }
            remove { OnStarFieldChatNotify -= value; }
        }

        /// <summary>
        /// Guild and alliance listeners also get the extra output location, cast from the notice's
        /// raw int.
        /// </summary>
        public event Action<ChatInfo, ChatExtraOutputLocationType> EventOnGuildChatNtf
        {
            add { OnGuildChatNotify += value; }
            remove { OnGuildChatNotify -= value; }
        }

        public event Action<ChatInfo, ChatExtraOutputLocationType> EventOnAllianceChatNtf
        {
            add { OnAllianceChatNotify += value; }
            remove { OnAllianceChatNotify -= value; }
        }

        /// <summary>
        /// The int is the ack's Result code as the server sent it. The raw ack object goes only to
        /// the chat block.
        /// </summary>
        public event Action<int> EventOnWisperChatAck
        {
            add { OnWisperChatAckEvent += value; }
            remove { OnWisperChatAckEvent -= value; }
        }

        public event Action<int> EventOnLocalChatAck
        {
            add { OnLocalChatAckEvent += value; }
            remove { OnLocalChatAckEvent -= value; }
        }

        public event Action<int> EventOnTeamChatAck
        {
            add { OnTeamChatAckEvent += value; }
            remove { OnTeamChatAckEvent -= value; }
        }

        public event Action<int> EventOnSolarSystemChatAck
        {
            add { OnSolarSystemChatAckEvent += value; }
            remove { OnSolarSystemChatAckEvent -= value; }
        }

        /// <summary>
        /// On a successful result, one free star-field chat item has already been removed from the
        /// store by the time these listeners run.
        /// </summary>
        public event Action<int> EventOnStarFieldChatAck
        {
            add { OnStarFieldChatAckEvent += value; }
            remove { OnStarFieldChatAckEvent -= value; }
        }

        public event Action<int> EventOnGuildChatAck
        {
            add { OnGuildChatAckEvent += value; }
            remove { OnGuildChatAckEvent -= value; }
        }

        public event Action<int> EventOnAllianceChatAck
        {
            add { OnAllianceChatAckEvent += value; }
            remove { OnAllianceChatAckEvent -= value; }
        }

        public event Action<List<ChatContentVoice>> EventOnGetVoiceContentAck
        {
            add { OnGetVoiceContentAckEvent += value; }
            remove { OnGetVoiceContentAckEvent -= value; }
        }

        /// <summary>
        /// Tips notices reach these listeners exactly as received.
        /// </summary>
        public event Action<TipsWindowExNtf> EventOnTipsWindowExNtf
        {
            add { OnTipsWindowExOutPutNotify += value; }
            remove { OnTipsWindowExOutPutNotify -= value; }
        }
    }
}
