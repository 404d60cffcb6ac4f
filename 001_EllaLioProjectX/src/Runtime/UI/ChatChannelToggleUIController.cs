/*
 * Builds a table from chat channel to tab once the bound fields are ready, then drives every tab
 * through that table. OnBindFiledsCompleted registers eight channels with AddChannelTab, which
 * stores each toggle with its badge and count text, hooks the toggle's value change and hides the
 * badge. SwitchToAppointChannel, SetOrCancelUnReadChatMsgTip and EnableToggle all look tabs up in
 * that table. They do nothing for a channel that was never registered, and they find nothing
 * before the bound fields have completed. A tab turning on raises EventOnChatTabTypeChange with
 * its channel, whether a click or SwitchToAppointChannel turned it on.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The chat window's channel tabs: one toggle a channel, each with a badge of the channel's
    /// unread messages. Turning a tab on tells the chat task which channel the player chose.
    /// </summary>
    public class ChatChannelToggleUIController : UIControllerBase
    {
        /// <summary>
        /// A channel's tab and its unread badge.
        /// </summary>
        private class ChannelTab
        {
            /// <summary>
            /// All three are set together in AddChannelTab from the bound objects of one channel.
            /// </summary>
            public Toggle m_toggle;
            public GameObject m_unReadTip;
            public Text m_unReadCountText;
        }

        // More unread messages than this show as "99+".
        private const int UnReadCountShowMax = 99;

        /// <summary>
        /// Filled by the indexer, so registering a channel a second time replaces its entry; the
        /// earlier toggle keeps the listener it was given.
        /// </summary>
        private readonly Dictionary<ChatChannel, ChannelTab> m_channelTabDict = new Dictionary<ChatChannel, ChannelTab>();

        /// <summary>
        /// Each channel has three bound objects under the scroll content: its toggle, the toggle's
        /// RedPoint badge and the badge's Text. OnBindFiledsCompleted passes each triple to
        /// AddChannelTab.
        /// </summary>
        [AutoBind("./Viewport/Content/LocalToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle LocalToggle;
        [AutoBind("./Viewport/Content/LocalToggle/RedPoint", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject LocalUnReadTip;
        [AutoBind("./Viewport/Content/LocalToggle/RedPoint/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text LocalUnReadCountText;
        [AutoBind("./Viewport/Content/SolarSystemToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle SolarSystemToggle;
        [AutoBind("./Viewport/Content/SolarSystemToggle/RedPoint", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject SolarSystemUnReadTip;
        [AutoBind("./Viewport/Content/SolarSystemToggle/RedPoint/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text SolarSystemUnReadCountText;
        [AutoBind("./Viewport/Content/StarFieldToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle StarFieldToggle;
        [AutoBind("./Viewport/Content/StarFieldToggle/RedPoint", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject StarFieldUnReadTip;
        [AutoBind("./Viewport/Content/StarFieldToggle/RedPoint/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text StarFieldUnReadCountText;
        [AutoBind("./Viewport/Content/TeamToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle TeamToggle;
        [AutoBind("./Viewport/Content/TeamToggle/RedPoint", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TeamUnReadTip;
        [AutoBind("./Viewport/Content/TeamToggle/RedPoint/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text TeamUnReadCountText;
        [AutoBind("./Viewport/Content/GuildToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle GuildToggle;
        [AutoBind("./Viewport/Content/GuildToggle/RedPoint", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject GuildUnReadTip;
        [AutoBind("./Viewport/Content/GuildToggle/RedPoint/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text GuildUnReadCountText;
        [AutoBind("./Viewport/Content/AllianceToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle AllianceToggle;
        [AutoBind("./Viewport/Content/AllianceToggle/RedPoint", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AllianceUnReadTip;
        [AutoBind("./Viewport/Content/AllianceToggle/RedPoint/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text AllianceUnReadCountText;
        [AutoBind("./Viewport/Content/WisperToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle WisperToggle;
        [AutoBind("./Viewport/Content/WisperToggle/RedPoint", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject WisperUnReadTip;
        [AutoBind("./Viewport/Content/WisperToggle/RedPoint/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text WisperUnReadCountText;
        [AutoBind("./Viewport/Content/SysToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle SysToggle;
        [AutoBind("./Viewport/Content/SysToggle/RedPoint", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject SysUnReadTip;
        [AutoBind("./Viewport/Content/SysToggle/RedPoint/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text SysUnReadCountText;

        /// <summary>
        /// Carries the channel of the tab that turned on; a tab turning off raises nothing.
        /// </summary>
        public event Action<ChatChannel> EventOnChatTabTypeChange;

        protected override void OnBindFiledsCompleted()
        {
            // The registrations below dereference every bound toggle and badge, so an unbound one
            // throws here rather than later.
            base.OnBindFiledsCompleted();
            AddChannelTab(ChatChannel.Local, LocalToggle, LocalUnReadTip, LocalUnReadCountText);
            AddChannelTab(ChatChannel.SolarSystem, SolarSystemToggle, SolarSystemUnReadTip, SolarSystemUnReadCountText);
            AddChannelTab(ChatChannel.StarField, StarFieldToggle, StarFieldUnReadTip, StarFieldUnReadCountText);
            AddChannelTab(ChatChannel.Team, TeamToggle, TeamUnReadTip, TeamUnReadCountText);
            AddChannelTab(ChatChannel.Guild, GuildToggle, GuildUnReadTip, GuildUnReadCountText);
            AddChannelTab(ChatChannel.Alliance, AllianceToggle, AllianceUnReadTip, AllianceUnReadCountText);
            AddChannelTab(ChatChannel.Wisper, WisperToggle, WisperUnReadTip, WisperUnReadCountText);
            AddChannelTab(ChatChannel.Sys, SysToggle, SysUnReadTip, SysUnReadCountText);
        }

        private void AddChannelTab(ChatChannel channel, Toggle toggle, GameObject unReadTip, Text unReadCountText)
        {
            m_channelTabDict[channel] = new ChannelTab
            {
                m_toggle = toggle,
                m_unReadTip = unReadTip,
                m_unReadCountText = unReadCountText,
            };
            // The lambda captures this call's channel, so each toggle reports its own channel to
            // the shared handler.
            toggle.onValueChanged.AddListener(isOn => OnChannelToggleValueChanged(channel, isOn));
            // Badges start hidden and stay so until SetOrCancelUnReadChatMsgTip shows them with a
            // positive count.
            unReadTip.SetActive(false);
        }

        /// <summary>
        /// Only the tab turning on tells the channel; the one turning off says nothing.
        /// </summary>
        private void OnChannelToggleValueChanged(ChatChannel channel, bool isOn)
        {
            // A call with isOn false, or with no subscribers, ends here with nothing raised.
            if (isOn && EventOnChatTabTypeChange != null)
            {
                EventOnChatTabTypeChange(channel);
            }
        }

        /// <summary>
        /// Turns the channel's tab on (its listeners hear of it as of a click).
        /// </summary>
        public void SwitchToAppointChannel(ChatChannel channel)
        {
            ChannelTab tab;
            // Unity's Toggle raises onValueChanged only when isOn changes, so choosing the tab
            // that is already on raises no EventOnChatTabTypeChange.
            if (m_channelTabDict.TryGetValue(channel, out tab))
            {
                tab.m_toggle.isOn = true;
            }
        }

        /// <summary>
        /// Shows the channel's badge with the unread count, or hides it.
        /// </summary>
        public void SetOrCancelUnReadChatMsgTip(bool isShow, ChatChannel channel, int unReadCount)
        {
            ChannelTab tab;
            if (!m_channelTabDict.TryGetValue(channel, out tab))
            {
                // A channel missing from the table leaves every badge unchanged.
                return;
            }
            // A count of zero or less hides the badge even when isShow is true; for example,
            // isShow true with a count of 0 hides it.
            bool show = isShow && unReadCount > 0;
            tab.m_unReadTip.SetActive(show);
            if (show)
            {
                // Counts of 150, 99 and 5 show as "99+", "99" and "5". The text is written only
                // while the badge shows, so a hidden badge keeps its old text until it is shown
                // again.
                tab.m_unReadCountText.text = unReadCount > UnReadCountShowMax
                    ? UnReadCountShowMax + "+"
                    : unReadCount.ToString();
            }
        }

        /// <summary>
        /// Locks or frees every tab, as the chat task's input goes.
        /// </summary>
        public void EnableToggle(bool isEnable)
        {
            foreach (var tab in m_channelTabDict.Values)
            {
                // Only interactable changes and isOn is left alone, so the chosen tab stays chosen
                // while the tabs are locked.
                tab.m_toggle.interactable = isEnable;
            }
        }
    }
}
