/*
 * Drives the compose-mail panel in two modes, selected through m_mainStateController. The
 * single-recipient mode ("Show") is filled by UpdateMailSendInfo, and the group mode ("GroupSend")
 * by UpdateGroupMailSendInfo. Once field binding completes, the send and cancel buttons are wired,
 * and both input fields get a character limit plus a listener that shows a tip when the limit is
 * reached. Send raises the group event with title and body when in group mode and that event has a
 * subscriber; otherwise it raises the single event with the stored recipient id. Cancel only
 * raises its own event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class MailSendUIController : UIControllerBase 
    {
        /// <summary>
        /// Both limits are applied as InputField.characterLimit, so typing stops at 25 and 360
        /// characters. The same numbers are formatted into the limit tips.
        /// </summary>
        const int MailNameCharacterLimit = 25;
        const int MailDetailCharacterLimit = 360;

        /// <summary>
        /// The arguments are recipient id, title and body, in that order.
        /// </summary>
        public event Action<string,string,string> EventOnMailSendButtonClick;

        /// <summary>
        /// 用于群体发送
        /// </summary>
        public event Action<string, string> EventOnGroupMailSendButtonClick;
        public event Action EventOnMailSendCancelButtonClick;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainStateController;
        [AutoBind("./PlayerIcon/CharacterIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_charIconImage;
        [AutoBind("./PlayerIcon/JobIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_professionImage;
        [AutoBind("./PlayerNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_charNameText;

        [AutoBind("./MailNameInputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_mailNameInputField;
        [AutoBind("./MailDetailScrollView/Viewport/Content/MailDetailInputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_mailDetailInputField;
        [AutoBind("./ButtonGroup/SendButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SendButton;
        [AutoBind("./ButtonGroup/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CancelButton;

        /// <summary>
        /// 邮件发件者
        /// </summary>
        [AutoBind("./MyNameInfoPanel/CharacterNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_fromCharNameText;

        /// <summary>
        /// Recipient of single sends. It is empty until UpdateMailSendInfo sets it, and
        /// UpdateGroupMailSendInfo leaves it unchanged.
        /// </summary>
        string m_targetGameUserId = String.Empty;
        
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // Buttons are wired by name. Each input field then gets its limit and a length check
            // that runs on every text change.
            SetButtonClickListener("SendButton", OnSendButtonClick);
            SetButtonClickListener("CancelButton", OnCancelButtonClick);
            
            m_mailNameInputField.characterLimit = MailNameCharacterLimit;
            m_mailDetailInputField.characterLimit = MailDetailCharacterLimit;
            
            m_mailNameInputField.onValueChanged.AddListener(CheckMailNameInputField);
            m_mailDetailInputField.onValueChanged.AddListener(CheckMailDetailInputField);
        }

        private void OnCancelButtonClick(UIControllerBase obj)
        {
            if (EventOnMailSendCancelButtonClick != null)
            {
                EventOnMailSendCancelButtonClick();
            }
        }

        private void OnSendButtonClick(UIControllerBase obj)
        {
            // The group path needs both the GroupSend state and a group subscriber. If either is
            // missing, the single event fires with m_targetGameUserId, which may be empty or left
            // over from an earlier single mail.
            if (m_mainStateController.CheckCurrentState("GroupSend") && EventOnGroupMailSendButtonClick != null)
            {
                EventOnGroupMailSendButtonClick(GetMailTitle(), GetMailContent());
            }
            else if (EventOnMailSendButtonClick != null)
            {
                EventOnMailSendButtonClick(m_targetGameUserId,GetMailTitle(), GetMailContent());
            }
        }

        void OnDetailInputFieldEndEdit(string inputContent)
        {
            var cleanContent = SensitiveWords.SensitiveWords.ReplaceSensitiveWord(inputContent, '*');
            m_mailDetailInputField.text = cleanContent;
        }

        void OnTitleInputFieldEndEdit(string inputContent)
        {
            var cleanContent = SensitiveWords.SensitiveWords.ReplaceSensitiveWord(inputContent, '*');
            m_mailNameInputField.text = cleanContent;
        }
        
        internal void UpdateMailSendInfo(Sprite targetAvatarIcon,
            Sprite professionIcon,
            string sendToGameUserName,
            string sendToGameUserId,
            string sendFromGameUserName)
        {
            // Switching to "Show" also routes the next send to the single-recipient event.
            m_mainStateController.SetToUIStateExtra("Show", false, true);
            m_targetGameUserId = sendToGameUserId;
            m_charIconImage.sprite = targetAvatarIcon;
            m_professionImage.sprite = professionIcon;
            m_charNameText.text = sendToGameUserName;
            // The title is prefilled with the localized send-to string followed by the recipient's
            // name, and the body is cleared.
            m_mailNameInputField.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Mail_SendTo) + sendToGameUserName;
            m_mailDetailInputField.text = string.Empty;
            m_fromCharNameText.text = sendFromGameUserName;
        }

        void CheckMailNameInputField(string str)
        {
            // Because characterLimit is set, Length cannot exceed the limit, so the >= check fires
            // when the field reaches it. Typing the 25th title character shows the tip.
            if (str.Length >=MailNameCharacterLimit)
            {
                string errStr =
                    String.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_MailNameCharacterLimit), MailNameCharacterLimit);
                TipWindowUITask.ShowTipWindow(errStr);
            }
        }
        void CheckMailDetailInputField(string str)
        {
            // Same check for the body: reaching 360 characters shows the body-limit tip, with the
            // limit formatted into the localized text.
            if (str.Length >=MailDetailCharacterLimit)
            {
                string errStr =
                    String.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_MailDetailCharacterLimit), MailDetailCharacterLimit);
                TipWindowUITask.ShowTipWindow(errStr);
            }
        }

        internal void UpdateGroupMailSendInfo(string sendFromGameUserName)
        {
            // Group mode clears the title and body instead of prefilling a recipient, and it keeps
            // the sender's name shown.
            m_mainStateController.SetToUIStateExtra("GroupSend", false, true);
            m_mailNameInputField.text = string.Empty;
            m_mailDetailInputField.text = string.Empty;
            m_fromCharNameText.text = sendFromGameUserName;
        }

        private string GetMailTitle()
        {
            // Returns an empty string when the field is not bound, so the send events always
            // receive a non-null title.
            if(m_mailNameInputField != null)
            {
                return m_mailNameInputField.text;
            }
            return string.Empty;
        }

        private string GetMailContent()
        {
            // Same guard for the body, so the send events always receive a non-null body.
            if(m_mailDetailInputField != null)
            {
                return m_mailDetailInputField.text;
            }
            return string.Empty;
        }
    }
}
