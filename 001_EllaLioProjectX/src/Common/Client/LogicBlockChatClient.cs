using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The client side of chat: a channel's last send time moves on when the server accepts a
    /// message (its ack has Result 0), which is what the base's per-channel throttles compare
    /// with; the last message heard on any channel is kept for the station's chat ticker.
    /// </summary>
    public class LogicBlockChatClient : LogicBlockChatBase
    {
        /// <summary>
        /// The player whispered messages go to.
        /// </summary>
        public string m_wisperPlayerGameUserId;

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
        }
    }
}
