/*
 * Fills a reused chat list item from a voice message and forwards its clicks to whoever registered
 * for them. Once binding completes, it puts a captain icon under the dummy when the icon asset is
 * found and hooks four buttons to private handlers. Those handlers raise the public events with
 * the stored m_chatInfo, so a click always reports the message the item was last filled with.
 * UpdateChatItemInfo stores that message and sets the name, icon, length, play animation, unread
 * dot and the speech-to-text block. Sound and player-head handlers are added with += and cleared
 * by UnRegisterButtonClickEvent, while the two text handlers are replaced on each registration.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Chat entry for a voice message: portrait, player name, the voice button with its length,
    /// the playing animation and the unread dot, and the voice's text (speech to text) with its
    /// translate button.
    /// </summary>
    public class ChatVoiceItemUIController : ChatItemControllerBase
    {
        /// <summary>
        /// These state names are passed to SetToUIStateExtra: the first two go to the sound icon
        /// and the last two to the text group.
        /// </summary>
        private const string StatePlaying = "Play";
        private const string StateStopped = "Stop";
        private const string StateShow = "Show";
        private const string StateClose = "Close";

        /// <summary>
        /// Set only when the icon asset is found; it stays null otherwise, and UpdateChatItemInfo
        /// checks for that.
        /// </summary>
        public CommonCaptainIconUIController CommanderItemCtrl;

        [AutoBind("./PlayerName/PlayerNameText")]
        public Text PlayerNameText;
        [AutoBind("./PlayerName/CommonCaptainDummy")]
        public GameObject CommanderItemDummy;
        [AutoBind("./ChatDetail/ChatBGImage/SoundButton")]
        public Button SoundButton;
        [AutoBind("./ChatDetail/ChatBGImage/SoundButton/TimeText")]
        public Text VoiceLengthText;
        [AutoBind("./ChatDetail/ChatBGImage/SoundButton/SoundImage")]
        public CommonUIStateController SoundPlayStateCtrl;
        [AutoBind("./ChatDetail/ChatBGImage/SoundButton/RedPoint")]
        public GameObject UnReadTipGo;
        [AutoBind("./ChatDetail/ChatBGImage/Audio2StringButton")]
        public Button Audio2StringButton;
        [AutoBind("./ChatDetail/TextGroup")]
        public CommonUIStateController VoiceTextStateCtrl;
        [AutoBind("./ChatDetail/TextGroup/ChatText")]
        public Text VoiceText;
        [AutoBind("./ChatDetail/TextGroup/TranslateButton")]
        public Button TranslateButton;
        [AutoBind("./ChatDetail/TextGroup/TranslateButton/TranslateText")]
        public Text TranslateButtonText;

        /// <summary>
        /// Whether the item shows its voice as playing.
        /// </summary>
        public bool IsPlaying { get; private set; }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // Without this asset no icon is made, so the player-head click never fires for this
            // item.
            var player = GetAssetInContainer(m_commonItemPrefabName);
            if (player != null)
            {
                var itemView = UnityEngine.Object.Instantiate(player) as GameObject;
                // Passing false as worldPositionStays keeps the prefab's local layout under the
                // dummy instead of its world placement.
                itemView.transform.SetParent(CommanderItemDummy.transform, false);
                PrefabControllerCreater.CreateAllControllers(itemView);
                CommanderItemCtrl = itemView.GetComponent<CommonCaptainIconUIController>();
                CommanderItemCtrl.Init(true);
                CommanderItemCtrl.SetToCommanderUIState();
                // The icon's own button drives the player-head event, and the sender it receives
                // is the icon controller.
                CommanderItemCtrl.SetButtonClickListener("IconButton", OnPlayerHeadButtonClick);
            }

            // These buttons are found by their names under this item, which must match the bound
            // objects' names.
            SetButtonClickListener("SoundButton", OnSoundButtonClick);
            SetButtonClickListener("Audio2StringButton", OnAudio2StringButtonClick);
            SetButtonClickListener("TranslateButton", OnTranslateButtonClick);
        }

        /// <summary>
        /// Adds to the handlers; UnRegisterButtonClickEvent removes them all.
        /// </summary>
        public void RegisterButtonClickEvent(Action<UIControllerBase, ChatInfo> soundAction, Action<UIControllerBase, ChatInfo> playerHeadAction)
        {
            // Because += is used, registering the same handlers twice makes each click run them
            // twice, unless UnRegisterButtonClickEvent is called first.
            EventOnSoundButtonClick += soundAction;
            EventOnPlayerHeadButtonClick += playerHeadAction;
        }

        public void UnRegisterButtonClickEvent()
        {
            // Assigning null drops every handler at once, which works here because the events are
            // field-like and declared in this class.
            EventOnSoundButtonClick = null;
            EventOnPlayerHeadButtonClick = null;
        }

        /// <summary>
        /// Replaces the speech-to-text and its translate handlers, so a reused item keeps one of
        /// each.
        /// </summary>
        public void RegisterAudio2StringButtonClick(Action<ChatInfo> audio2StringAction, Action<ChatInfo> translateAction)
        {
            EventOnAudio2StringButtonClick = audio2StringAction;
            EventOnTranslateButtonClick = translateAction;
        }

        /// <summary>
        /// Fills the item from a voice message; isPlaying keeps the animation of the voice that
        /// is playing while its item is reused.
        /// </summary>
        public void UpdateChatItemInfo(ChatInfo chatInfo, Dictionary<string, UnityEngine.Object> dynamicCache, bool isSelf, bool isPlaying)
        {
            m_chatInfo = chatInfo;
            var voice = chatInfo as ChatContentVoice;
            // The message and its player info are read with no null check.
            PlayerNameText.text = CharacterUIHelper.GetPlayerFullName(chatInfo.m_playerInfo.m_name, chatInfo.m_playerInfo.m_guildCodeName);
            if (CommanderItemCtrl != null)
            {
                CommanderItemCtrl.SetCommanderInfo(chatInfo, dynamicCache, false);
            }
            // A length of 7 shows as 7". A message that is not a ChatContentVoice shows an empty
            // length and, through UpdateVoiceText, a closed text group.
            VoiceLengthText.text = voice == null ? string.Empty : string.Format("{0}\"", voice.m_voiceLenth);
            SetSoundPlayAnimationState(isPlaying);
            // The dot shows only for an unread message from another player; the player's own
            // messages never show it.
            SetUnReadTip(!isSelf && !chatInfo.m_isRead);
            UpdateVoiceText(voice, isSelf);
        }

        /// <summary>
        /// The voice's text shows once it has been asked for: the result of speech to text (or
        /// its translation when the player chose that); the translate button only on others'
        /// voices.
        /// </summary>
        private void UpdateVoiceText(ChatContentVoice voice, bool isSelf)
        {
            // A voice that was never turned to text keeps the group closed.
            if (voice == null || !voice.m_isAudio2String)
            {
                VoiceTextStateCtrl.SetToUIStateExtra(StateClose, false, true);
                return;
            }
            // The result is looked up by the audio's MD5 on every refill; a null or empty result
            // closes the group the same way.
            string translatedText = TranslateManager.Instance.GetAudio2StringResult(voice.m_audioMd5);
            if (string.IsNullOrEmpty(translatedText))
            {
                VoiceTextStateCtrl.SetToUIStateExtra(StateClose, false, true);
                return;
            }
            VoiceTextStateCtrl.SetToUIStateExtra(StateShow, false, true);
            bool showTranslate = voice.m_showTranslate;
            // When no translation can be found, the speech-to-text result shows instead and the
            // button label reverts to StringTableId_TranslateText.
            if (showTranslate)
            {
                string translated = TranslateManager.Instance.GetTranslateString(translatedText);
                if (string.IsNullOrEmpty(translated))
                {
                    showTranslate = false;
                }
                else
                {
                    translatedText = translated;
                }
            }
            VoiceText.text = translatedText;
            // The player's own voices still show their text, but without the translate button.
            TranslateButton.gameObject.SetActive(!isSelf);
            TranslateButtonText.text = StringFormatUtil.GetStringInStringTableWithId(
                showTranslate ? StringTableId.StringTableId_TranslateColseText : StringTableId.StringTableId_TranslateText);
        }

        public void SetSoundPlayAnimationState(bool isPlaying)
        {
            // Recorded so the owner can read which item shows its voice as playing.
            IsPlaying = isPlaying;
            SoundPlayStateCtrl.SetToUIStateExtra(isPlaying ? StatePlaying : StateStopped, false, true);
        }

        public void SetUnReadTip(bool isShow)
        {
            UnReadTipGo.SetActive(isShow);
        }

        private void OnSoundButtonClick(UIControllerBase ctrl)
        {
            // This item is passed as the sender so the owner can reach the clicked item, for
            // example to change its animation or dot.
            EventOnSoundButtonClick?.Invoke(this, m_chatInfo);
        }

        private void OnPlayerHeadButtonClick(UIControllerBase ctrl)
        {
            // The sender here is whatever the icon's click passes in, not this item.
            EventOnPlayerHeadButtonClick?.Invoke(ctrl, m_chatInfo);
        }

        private void OnAudio2StringButtonClick(UIControllerBase ctrl)
        {
            EventOnAudio2StringButtonClick?.Invoke(m_chatInfo);
        }

        private void OnTranslateButtonClick(UIControllerBase ctrl)
        {
            EventOnTranslateButtonClick?.Invoke(m_chatInfo);
        }

        public event Action<UIControllerBase, ChatInfo> EventOnSoundButtonClick;
        public event Action<UIControllerBase, ChatInfo> EventOnPlayerHeadButtonClick;
        public event Action<ChatInfo> EventOnAudio2StringButtonClick;
        public event Action<ChatInfo> EventOnTranslateButtonClick;
    }
}
