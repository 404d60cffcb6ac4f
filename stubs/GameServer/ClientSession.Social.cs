// Stand-in for the game server: the social messages (chat, mail, team, player info, ranking, relations).
using System;
using EllaLio.LibClient;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.LibClient;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    /// Chat: a message sent in a channel is acked to the sender and sent, with the sender's info
    /// as the server knows it, to every logged-in player the channel reaches (the sender too):
    ///   ChatInLocalReq -> ChatInLocalAck, ChatInLocalNtf to the players in the same station
    ///       (or, in space, the same solar system)
    ///   ChatInSolarSystemReq -> ChatInSolarSystemAck, ChatInSolarSystemNtf to the solar system
    ///   ChatInTeamReq -> ChatInTeamAck (no team: the client's -1402), ChatInTeamNtf to the team
    ///   ChatInWisperReq -> ChatInWisperAck (to oneself -1405, to no online player -1406),
    ///       ChatInWisperNtf to the sender and the player
    /// </summary>
    public partial class ClientSession
    {
        private bool HandleSocial(ReceivedPackage package)
        {
            switch (package.MsgId)
            {
                case LibClientProtoProvider.MsgId_ChatInLocalReq:
                    var local = (ChatInLocalReq)package.Msg;
                    OnChatReq("local", local.ChatInfo, local.ChatContent, IsNearby,
                        result => new ChatInLocalAck { Result = result },
                        (info, content) => new ChatInLocalNtf { ChatInfo = info, ChatContent = content });
                    return true;
                case LibClientProtoProvider.MsgId_ChatInSolarSystemReq:
                    var solar = (ChatInSolarSystemReq)package.Msg;
                    OnChatReq("solar system", solar.ChatInfo, solar.ChatContent, (me, other) => other.SolarSystemId == me.SolarSystemId,
                        result => new ChatInSolarSystemAck { Result = result },
                        (info, content) => new ChatInSolarSystemNtf { ChatInfo = info, ChatContent = content });
                    return true;
                case LibClientProtoProvider.MsgId_ChatInTeamReq:
                    var team = (ChatInTeamReq)package.Msg;
                    OnChatReq("team", team.ChatInfo, team.ChatContent, (me, other) => other.TeamInstanceId == me.TeamInstanceId,
                        result => new ChatInTeamAck { Result = result },
                        (info, content) => new ChatInTeamNtf { ChatInfo = info, ChatContent = content },
                        me => me.TeamInstanceId == 0 ? ErrorCode.ErrCodeChatInTeamChannalHasNoTeamError : 0);
                    return true;
                case LibClientProtoProvider.MsgId_ChatInWisperReq:
                    var wisper = (ChatInWisperReq)package.Msg;
                    OnChatReq("whisper", wisper.ChatInfo, wisper.ChatContent,
                        (me, other) => other == me || other.GameUserId == wisper.DestGameUserId,
                        result => new ChatInWisperAck { Result = result },
                        (info, content) => new ChatInWisperNtf { ChatInfo = info, ChatContent = content },
                        me => CheckWisper(me, wisper.DestGameUserId));
                    return true;
            }
            return false;
        }

        // Local chat reaches the players docked in the same station, or in space in the same
        // solar system.
        private static bool IsNearby(PlayerCharacter me, PlayerCharacter other)
        {
            return other.SolarSystemId == me.SolarSystemId && other.IsInSpace == me.IsInSpace
                && (me.IsInSpace || other.SpaceStationId == me.SpaceStationId);
        }

        private int CheckWisper(PlayerCharacter me, string destGameUserId)
        {
            if (destGameUserId == me.GameUserId)
            {
                return ErrorCode.ErrCodeChatInWisperCantSentToSelfError;
            }
            return m_store.FindOnlineSession(destGameUserId) == null ? ErrorCode.ErrCodeChatNotWisperPlayerError : 0;
        }

        private void OnChatReq(string channel, ProChatInfo info, ProChatCententInfo content, Func<PlayerCharacter, PlayerCharacter, bool> reaches,
            Func<int, object> buildAck, Func<ProChatInfo, ProChatCententInfo, object> buildNtf, Func<PlayerCharacter, int> check = null)
        {
            var me = m_store.GetCharacter(m_account);
            var result = me == null || info == null || content == null ? ErrorCode.ErrCodeChatNotWisperPlayerError : check != null ? check(me) : 0;
            m_log(string.Format("{0}: Chat {1} ({2}) \"{3}\" -> {4}", m_name, channel, (ChatContentType)(info != null ? info.ChatContentType : 0),
                content != null ? content.Text : null, result));
            Send(buildAck(result));
            if (result != 0)
            {
                return;
            }
            // The sender is who the server knows this connection as, whatever the request says.
            info.ChatSrcType = (int)ChatSrcType.Player;
            info.ProPlayerInfo = me.BuildSimplestInfo();
            content.ChatContentPlayer = info.ProPlayerInfo;
            var receivers = m_store.ListOnlineSessions(other => reaches(me, other));
            foreach (ClientSession session in receivers)
            {
                session.Send(buildNtf(info, content));
            }
            m_log(string.Format("{0}: Chat {1} sent to {2} players", m_name, channel, receivers.Count));
        }
    }
}
