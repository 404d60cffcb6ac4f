/*
 * Pairs a chat channel with one chat info so the UI can pass both as a single object through
 * public fields.
 */
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ChatUIInfo
    {
        public ChatUIInfo(ChatChannel chatChannel, ChatInfo chatInfo)
        {
            this.m_chatChannel = chatChannel;
            this.m_chatInfo = chatInfo;
        }
        public ChatChannel m_chatChannel;
        public ChatInfo m_chatInfo;

    }
}
