/*
 * Fills a single chat line for a space view: the channel's name text followed by "sender full
 * name:content", written into ChatText through the EmojiParseController the caller passes in.
 */
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ChatItemtInSpaceUIController : UIControllerBase
    {
        [AutoBind("./ChannelTitleText")]
        public Text ChatText;
        private const string ContentFormat = "{0}:{1}";

        public void UpdateItemInfo(ChatChannel chatChannel, ChatInfo chatInfo, EmojiParseController emojiHelper)
        {
            var msgContent = string.Format(ContentFormat, CharacterUIHelper.GetPlayerFullName(chatInfo.m_playerInfo.m_name, chatInfo.m_playerInfo.m_guildCodeName), ChatUIHelper.ConvertContentToView(chatInfo));

            // GetChatMsgNameText gets null as its second argument, and its result is put directly
            // in front of the message, with no separator added here.
            emojiHelper.SetEmojiAndText4ChatItem(ChatText, string.Format("{0}{1}", ChatUIHelper.GetChatMsgNameText(chatChannel, null), msgContent));

        }
    }
}
