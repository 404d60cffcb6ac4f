/*
 * Converts chat content between the client's ChatInfo subclasses and the protocol's
 * ProChatCententInfo, and prepares received chat text. For outgoing chat, FillChatReqContentInfo
 * copies the sender and the fields of the matching subclass into the request. For incoming chat,
 * ConvertChatContentToChatInfo builds the subclass from a notice's content, and
 * OnChatNtfFillChatInfoCommonField adds the source, language and sender.
 * TranslateSysStringForMultiLanguage then rebuilds system text from the string table, and
 * ReplaceSensitiveWord masks text with '*'. The translation reads the source type that the
 * common-field step sets, so that step has to run first.
 */
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using Dest.Math;
using EllaLio.ProjectX.Runtime.UI;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        // Copies the payload of a chat message into the request's content; the sender goes along
        // as ChatContentPlayer.
        private void FillChatReqContentInfo(ChatInfo chatInfo, ProChatCententInfo reqContent)
        {
            reqContent.ChatContentPlayer = CommonLogicUtil.Convert2ProPlayerSimplestInfo(chatInfo.m_playerInfo);
            // A case fires only when the content type and the object's runtime class agree; if
            // either differs, no case matches and the request carries only the sender.
            switch (chatInfo.m_contentType)
            {
                case ChatContentType.Text when chatInfo is ChatContentText text:
                    reqContent.Text = text.m_text;
                    reqContent.StringId = text.m_stringId;
                    break;
                case ChatContentType.Voice when chatInfo is ChatContentVoice voice:
                    reqContent.InstanceId = voice.m_instanceId;
                    reqContent.Voice = voice.m_voice;
                    reqContent.VoiceLength = voice.m_voiceLenth;
                    reqContent.AudioFrequency = voice.m_audioFrequency;
                    reqContent.SampleLength = voice.m_sampleLength;
                    break;
                // The protocol content holds one field per axis, so the Vector3D is split into
                // three separate coordinates.
                case ChatContentType.Location when chatInfo is ChatContentLocation location:
                    reqContent.SolarSystemId = location.m_solarSystemId;
                    reqContent.LocationX = location.m_location.x;
                    reqContent.LocationY = location.m_location.y;
                    reqContent.LocationZ = location.m_location.z;
                    break;
                case ChatContentType.Item when chatInfo is ChatContentItem item:
                    // The store item type enum is sent as its int value and cast back in
                    // ConvertChatContentToChatInfo.
                    reqContent.ItemType = (int)item.m_type;
                    reqContent.ConfigId = item.m_configId;
                    break;
                case ChatContentType.Player when chatInfo is ChatContentPlayer player:
                    reqContent.PlayerName = player.m_playerName;
                    reqContent.PlayerGameUserId = player.m_playerGameUserId;
                    break;
                // Team invites reuse the SolarSystemId, PlayerName and PlayerGameUserId fields
                // that the Location and Player cases also fill, so only the content type tells
                // which meaning applies.
                case ChatContentType.TeamInvite when chatInfo is ChatContentTeamInvite teamInvite:
                    reqContent.TeamInstanceId = teamInvite.m_teamInstanceId;
                    reqContent.SolarSystemId = teamInvite.m_solarSystemId;
                    reqContent.PlayerName = teamInvite.m_playerName;
                    reqContent.PlayerGameUserId = teamInvite.m_playerGameUserId;
                    break;
                case ChatContentType.Guild when chatInfo is ChatContentGuild guild:
                    reqContent.GuildId = guild.m_guildId;
                    reqContent.GuildName = guild.m_guildName;
                    reqContent.GuildCodeName = guild.m_guildCodeName;
                    break;
            }
        }

        // Builds the ChatInfo subclass that the content type names from a notice's content.
        private ChatInfo ConvertChatContentToChatInfo(ChatContentType contentType, ProChatCententInfo content)
        {
            ChatInfo chatInfo;
            // No case handles Text: it and any type not listed fall to default and become
            // ChatContentText.
            switch (contentType)
            {
                case ChatContentType.Voice:
                    chatInfo = new ChatContentVoice
                    {
                        m_instanceId = content.InstanceId,
                        m_voice = content.Voice,
                        m_voiceLenth = content.VoiceLength,
                        m_audioFrequency = content.AudioFrequency,
                        m_sampleLength = content.SampleLength
                    };
                    break;
                case ChatContentType.Location:
                    chatInfo = new ChatContentLocation
                    {
                        m_solarSystemId = content.SolarSystemId,
                        m_location = new Vector3D { x = content.LocationX, y = content.LocationY, z = content.LocationZ }
                    };
                    break;
                case ChatContentType.Item:
                    chatInfo = new ChatContentItem
                    {
                        m_type = (StoreItemType)content.ItemType,
                        m_configId = content.ConfigId
                    };
                    break;
                case ChatContentType.Player:
                    chatInfo = new ChatContentPlayer
                    {
                        m_playerName = content.PlayerName,
                        m_playerGameUserId = content.PlayerGameUserId
                    };
                    break;
                case ChatContentType.TeamInvite:
                    chatInfo = new ChatContentTeamInvite
                    {
                        m_teamInstanceId = content.TeamInstanceId,
                        m_solarSystemId = content.SolarSystemId,
                        m_playerName = content.PlayerName,
                        m_playerGameUserId = content.PlayerGameUserId
                    };
                    break;
                case ChatContentType.Guild:
                    chatInfo = new ChatContentGuild
                    {
                        m_guildId = content.GuildId,
                        m_guildName = content.GuildName,
                        m_guildCodeName = content.GuildCodeName
                    };
                    break;
                default:
                    chatInfo = new ChatContentText
                    {
                        m_text = content.Text,
                        m_stringId = content.StringId
                    };
                    break;
            }
            // This is set after the switch so the object keeps the caller's type even in the
            // default branch. An unlisted type therefore yields a ChatContentText whose
            // m_contentType is not Text, and FillChatReqContentInfo would match that object to no
            // case.
            chatInfo.m_contentType = contentType;
            return chatInfo;
        }

        // Fills the fields every chat notice shares: source channel, language and sender.
        private void OnChatNtfFillChatInfoCommonField(ChatInfo chatInfo, ProChatInfo ntfChatInfo)
        {
            // Both ints are cast straight to the enums with no range check.
            chatInfo.m_srcType = (ChatSrcType)ntfChatInfo.ChatSrcType;
            chatInfo.m_languageType = (LanguageType)ntfChatInfo.LanguageType;
            // Without player info in the notice, m_playerInfo keeps whatever value it held before.
            if (ntfChatInfo.ProPlayerInfo != null)
            {
                chatInfo.m_playerInfo = CommonLogicUtil.Convert2PlayerSimplestInfo(ntfChatInfo.ProPlayerInfo);
            }
        }

        // System text that names a system message id is rebuilt from the string table in the
        // client's language; player text is left as written.
        private void TranslateSysStringForMultiLanguage(ChatInfo chatInfo)
        {
            ChatContentText text = chatInfo as ChatContentText;
            // Returns early for non-text content, for text sent by a player and for text with
            // string id 0, leaving m_text as received.
            if (text == null || text.m_srcType == ChatSrcType.Player || text.m_stringId == 0)
            {
                return;
            }
            ConfigDataSystemMessage configData = ConfigDataHelper.ConfigDataLoader.GetConfigDataSystemMessage(text.m_stringId);
            // A missing config entry or a server-push message also keeps the received text.
            if (configData == null || configData.Type == SystemMessageType.SystemMessageType_ServerPush)
            {
                return;
            }
            string format = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configData.ContentStrKey);
            // The format string is looked up by the config's key and filled from
            // m_formatStrParamList, read according to the config's parameter type list.
            text.m_text = StringFormatUtil.ParseFormatString(format, configData.FormatStringParamTypeList, text.m_formatStrParamList);
        }

        void ReplaceSensitiveWord(ChatInfo info)
        {
            ChatContentText text = info as ChatContentText;
            // Non-text content and null or empty text are left alone; otherwise the text is
            // replaced by a copy with sensitive words masked by '*'.
            if (text != null && !string.IsNullOrEmpty(text.m_text))
            {
                text.m_text = SensitiveWords.SensitiveWords.ReplaceSensitiveWord(text.m_text, '*');
            }
        }
    }
}
