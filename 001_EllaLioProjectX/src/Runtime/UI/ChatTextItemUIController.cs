/*
 * Renders one text chat entry in one of two layouts, chosen by the entry's source type. A player
 * message shows the sender's name, a captain icon, the bubble text and an optional translate
 * button, while a system message shows a localized title line. After binding, the class builds the
 * captain icon and hooks the head button and the translate button to events that carry the current
 * ChatInfo. InitEmojiParseHelper must be called before UpdateChatItemInfo, which picks the layout
 * and chooses between the original and translated text through TranslateManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ChatTextItemUIController : ChatItemControllerBase
    {
        [AutoBind("./PlayerName/PlayerNameText")]
        public Text PlayerNameText;

        [AutoBind(".")]
        public CommonUIStateController uiStateCtrl;

        [AutoBind("./SystemMassage")]
        public Text SystemText;

        [AutoBind("./PlayerName/CommonCaptainDummy")]
        public GameObject CommanderItemDummy;

        [AutoBind("./ChatDetail/ChatBGImage/ChatText")]
        public Text ChatText;

        [AutoBind("./ChatDetail/ChatBGImage")]
        public Image BGImage;

        [AutoBind("./ChatDetail/ChatBGImage/TranslateButton")]
        public ButtonEx TranslateButton;
        [AutoBind("./ChatDetail/ChatBGImage/TranslateButton/TranslateText")]
        public Text TranslateButtonText;
        [AutoBind("./ChatDetail/ChatBGImage/TranslateButton")]
        public GameObject TranslateButtonGo;

        public CommonCaptainIconUIController CommanderItemCtrl;
        /// <summary>
        /// Must be set through InitEmojiParseHelper before UpdateChatItemInfo, because every
        /// visible text is written through it.
        /// </summary>
        private EmojiParseController m_emojiHelper;
        /// <summary>
        /// When this is true, UpdateTranslateButton shows the button whatever its argument is.
        /// </summary>
        private bool m_alwaysEnableTranslate = false;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            var player = GetAssetInContainer(m_commonItemPrefabName);
            if (player != null)
            {
                var itemView = UnityEngine.Object.Instantiate(player) as GameObject;
                itemView.transform.SetParent(CommanderItemDummy.transform, false);

                PrefabControllerCreater.CreateAllControllers(itemView);

                CommanderItemCtrl = itemView.GetComponent<CommonCaptainIconUIController>();
                CommanderItemCtrl.Init(true);
                CommanderItemCtrl.SetToCommanderUIState();

                CommanderItemCtrl.SetButtonClickListener("IconButton", OnPlayerHeadButtonClick);
            }

            SetButtonClickListener("TranslateButton", OnTranslateButtonClick);
        }

        public void InitEmojiParseHelper(EmojiParseController helper)
        {
            m_emojiHelper = helper;
        }

        public EmojiParseController GetEmojiParseHelper()
        {
            return m_emojiHelper;
        }

        /// <summary>
        /// Adds with +=, so repeated calls stack handlers; UnRegisterButtonClickEvent clears all of
        /// them.
        /// </summary>
        public void RegisterButtonClickEvent(Action<UIControllerBase, ChatInfo> playerHeadAction)
        {
            EventOnPlayerHeadButtonClick += playerHeadAction;
        }

        public void UnRegisterButtonClickEvent()
        {
            EventOnPlayerHeadButtonClick = null;
        }

        public void RegisterTranslateButtonClickEvent(Action<ChatInfo> translateButtonAction)
        {
            // Clearing first keeps at most one translate handler, unlike the head-button event,
            // which accumulates handlers.
            EventOnTranslateButtonClick = null;
            EventOnTranslateButtonClick += translateButtonAction;
        }

        protected void OnPlayerHeadButtonClick(UIControllerBase uCtrl)
        {
            EventOnPlayerHeadButtonClick?.Invoke(uCtrl, m_chatInfo);
        }

        public void UpdateChatItemInfo(ChatInfo chatInfo, Dictionary<string, UnityEngine.Object> m_dynamicCache, bool isSelf)
        {
            m_chatInfo = chatInfo;
            // All three handled source types read chatInfo as ChatContentText. Any other source
            // type leaves the UI state, the button and the texts exactly as the previous call set
            // them.
            switch (m_chatInfo.m_srcType)
            {
                case ChatSrcType.Player:
                    uiStateCtrl.SetToUIStateExtra("PlayerMessage");
                    UpdateTranslateButton(!isSelf);
                    PlayerNameText.text =
                        CharacterUIHelper.GetPlayerFullName(chatInfo.m_playerInfo.m_name, chatInfo.m_playerInfo.m_guildCodeName);

                    CommanderItemCtrl.SetCommanderInfo(chatInfo, m_dynamicCache, false);
                    if (isSelf)
                    {
                        // The sender's own message is always shown as originally written, never
                        // translated.
                        var text = (m_chatInfo as ChatContentText).m_text;
                        m_emojiHelper.SetEmojiAndText4ChatItem(ChatText, text);
                    }
                    else
                    {
                        var textToShow = GetChatText();
                        bool isShowTranslate = (m_chatInfo as ChatContentText).m_showTranslate;
                        // If a translation was requested but the lookup gave nothing, the original
                        // text is shown and treated as untranslated. This way the button label
                        // offers to translate again instead of offering to close the translation.
                        if (string.IsNullOrEmpty(textToShow) && isShowTranslate)
                        {
                            isShowTranslate = false;
                            textToShow = (m_chatInfo as ChatContentText).m_text;
                        }
                        // The label describes the action a click would take, so the close text
                        // appears only while a translation is actually on screen.
                        TranslateButtonText.text = StringFormatUtil.GetStringInStringTableWithId(
                            isShowTranslate ? StringTableId.StringTableId_TranslateColseText
                                : StringTableId.StringTableId_TranslateText);
                        m_emojiHelper.SetEmojiAndText4ChatItem(ChatText, textToShow);
                    }                    
                    break;
                case ChatSrcType.ChannelLocalSys:
                    // The string-table entry is a format string whose {0} receives the message
                    // text. System messages write into SystemText and always hide the translate
                    // button.
                    var localText = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LocalSystemMsgTitle), (chatInfo as ChatContentText).m_text);
                    uiStateCtrl.SetToUIStateExtra("SystemMessage");
                    UpdateTranslateButton(false);
                    m_emojiHelper.SetEmojiAndText4ChatItem(SystemText, localText);
                    break;
                case ChatSrcType.Sys:
                    var globalText = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GlobalSystemMsgTitle), (chatInfo as ChatContentText).m_text);
                    uiStateCtrl.SetToUIStateExtra("SystemMessage");
                    UpdateTranslateButton(false);
                    m_emojiHelper.SetEmojiAndText4ChatItem(SystemText, globalText);
                    break;
                default:
                    break;
            }
        }

        private void UpdateTranslateButton(bool enable)
        {
            // 只有非本人才显示
             if(m_alwaysEnableTranslate)
            {
                UnityUtil.SetGameObjectActive(TranslateButtonGo, true);
                return;
            }
             UnityUtil.SetGameObjectActive(TranslateButtonGo, enable);
        }

        /// <summary>
        /// Returns the original text unless m_showTranslate is set; in that case it asks
        /// TranslateManager for the translation of m_text, and an empty result is handled by the
        /// caller.
        /// </summary>
        private string GetChatText()
        {
            var chat = m_chatInfo as ChatContentText;
            if (!chat.m_showTranslate)
            {
                return chat.m_text;
            }
            return TranslateManager.Instance.GetTranslateString(chat.m_text);
        }

        /// <summary>
        /// Passes only the ChatInfo to subscribers, not the controller that was clicked.
        /// </summary>
        private void OnTranslateButtonClick(UIControllerBase ctrl)
        {
            EventOnTranslateButtonClick?.Invoke(m_chatInfo);
        }

        public event Action<UIControllerBase, ChatInfo> EventOnPlayerHeadButtonClick;
        public event Action<ChatInfo> EventOnTranslateButtonClick;
    }
}
