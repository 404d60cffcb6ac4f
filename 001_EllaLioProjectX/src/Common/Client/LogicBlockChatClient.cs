using System.Collections.Generic;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The client side of chat: a channel's last send time moves on when the server accepts a
    /// message (its ack has Result 0), which is what the base's per-channel throttles compare
    /// with; the last message heard on any channel is kept for the station's chat ticker. Each
    /// channel keeps its latest messages (at most MaxChatCountPerChannel, the oldest go first)
    /// for the chat screen, with a flag telling that new ones came since the screen last looked.
    /// </summary>
    public class LogicBlockChatClient : LogicBlockChatBase
    {
        /// <summary>
        /// The player whispered messages go to.
        /// </summary>
        public string m_wisperPlayerGameUserId;

        /// <summary>
        /// The name of the player whispered messages go to.
        /// </summary>
        public string m_wisperPlayerName;

        public const int MaxChatCountPerChannel = 100;

        private readonly Dictionary<ChatChannel, List<ChatInfo>> m_chatInfoListDict = new Dictionary<ChatChannel, List<ChatInfo>>();
        private readonly HashSet<ChatChannel> m_changedChannelSet = new HashSet<ChatChannel>();

        public ChatInfo LastMsg { get; private set; }

        public ChatChannel LastMsgChannel { get; private set; }

        public void OnWisperChatNtf(ChatInfo chatInfo)
        {
            OnChatNtf(ChatChannel.Wisper, chatInfo);
        }

        public void OnLocalChatNtf(ChatInfo chatInfo)
        {
            OnChatNtf(ChatChannel.Local, chatInfo);
        }

        public void OnTeamChatNtf(ChatInfo chatInfo)
        {
            OnChatNtf(ChatChannel.Team, chatInfo);
        }

        public void OnSolarSystemChatNtf(ChatInfo chatInfo)
        {
            OnChatNtf(ChatChannel.SolarSystem, chatInfo);
        }

        public void OnStarFieldChatNtf(ChatInfo chatInfo)
        {
            OnChatNtf(ChatChannel.StarField, chatInfo);
        }

        public void OnGuildChatNtf(ChatInfo chatInfo)
        {
            OnChatNtf(ChatChannel.Guild, chatInfo);
        }

        public void OnAllianceChatNtf(ChatInfo chatInfo)
        {
            OnChatNtf(ChatChannel.Alliance, chatInfo);
        }

        public void OnWisperChatAck(ChatInWisperAck ack)
        {
            if (ack.Result == 0)
            {
                m_wisperLastSendTime = m_lbPlayerCtx.GetCurrServerTime();
            }
        }

        public void OnLocalChatAck(ChatInLocalAck ack)
        {
            if (ack.Result == 0)
            {
                m_localLastSendTime = m_lbPlayerCtx.GetCurrServerTime();
            }
        }

        public void OnTeamChatAck(ChatInTeamAck ack)
        {
            if (ack.Result == 0)
            {
                m_teamLastSendTime = m_lbPlayerCtx.GetCurrServerTime();
            }
        }

        public void OnSolarSystemChatAck(ChatInSolarSystemAck ack)
        {
            if (ack.Result == 0)
            {
                m_solarSystemLastSendTime = m_lbPlayerCtx.GetCurrServerTime();
            }
        }

        public void OnStarFieldChatAck(ChatInStarFieldAck ack)
        {
            if (ack.Result == 0)
            {
                m_starFieldSendTime = m_lbPlayerCtx.GetCurrServerTime();
            }
        }

        public void OnGuildChatAck(ChatInGuildAck ack)
        {
            if (ack.Result == 0)
            {
                m_guildSendTime = m_lbPlayerCtx.GetCurrServerTime();
            }
        }

        public void OnAllianceChatAck(ChatInAllianceAck ack)
        {
            if (ack.Result == 0)
            {
                m_allianceSendTime = m_lbPlayerCtx.GetCurrServerTime();
            }
        }

        protected void OnChatNtf(ChatChannel channel, ChatInfo chatInfo)
        {
            LastMsg = chatInfo;
            LastMsgChannel = channel;
            AddChatInfo(channel, chatInfo);
        }

        /// <summary>
        /// The channel's messages, oldest first; the list is the block's own, so it grows as
        /// messages come.
        /// </summary>
        public List<ChatInfo> GetChatInfoList(ChatChannel channel)
        {
            List<ChatInfo> list;
            if (!m_chatInfoListDict.TryGetValue(channel, out list))
            {
                list = new List<ChatInfo>();
                m_chatInfoListDict[channel] = list;
            }
            return list;
        }

        /// <summary>
        /// True once after messages came into the channel; asking again gives false until more
        /// come.
        /// </summary>
        public bool IsCacheChange(ChatChannel channel)
        {
            return m_changedChannelSet.Remove(channel);
        }

        /// <summary>
        /// Forgets which channels changed; the messages stay.
        /// </summary>
        public void ClearChatCacheList()
        {
            m_changedChannelSet.Clear();
        }

        /// <summary>
        /// A system message shown in the channel; with isNeedTip it counts as unread, so the
        /// channel's badge shows it.
        /// </summary>
        public void AddSysMsgToPointChannel(ChatChannel channel, ChatInfo msg, bool isNeedTip)
        {
            msg.m_isRead = !isNeedTip;
            AddChatInfo(channel, msg);
        }

        private void AddChatInfo(ChatChannel channel, ChatInfo chatInfo)
        {
            List<ChatInfo> list = GetChatInfoList(channel);
            list.Add(chatInfo);
            if (list.Count > MaxChatCountPerChannel)
            {
                list.RemoveRange(0, list.Count - MaxChatCountPerChannel);
            }
            m_changedChannelSet.Add(channel);
        }
    }
}
