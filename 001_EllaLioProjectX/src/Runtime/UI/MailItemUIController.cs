/*
 * Displays one mail entry in a reusable list. UpdateMailItemUIInfo caches the mail and fills in
 * the title, the send date, the sender block, the read and attachment markers and the selection
 * toggle. Changes to the toggle are forwarded through EventOnMailSelectedChange together with the
 * cached mail. RegToggleValueChangeEvent sets that event's handler and replaces any earlier one.
 * Update uses the player context fetched in Start and refreshes a countdown to the mail's timeout
 * about once a second, but only for normal system mails that have not timed out yet; otherwise it
 * hides the countdown. Because instances are reused, each display call overwrites most of the
 * state left by the previous mail.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ConfigData;
using static EllaLio.ProjectX.Common.ConfigDataHelper;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class MailItemUIController : UIControllerBase 
    {
        /// <summary>
        /// The mail currently shown. UpdateMailItemUIInfo sets it, and Update and the toggle
        /// callback read it, so both follow whichever mail the item was last filled with. While it
        /// is null, Update only hides the countdown.
        /// </summary>
        public LBStoredMailClient m_lbStoredMailClientCache;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController UIStateCtrl;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollItemBaseUIController ScrollItemCtrl;

        [AutoBind("./TitleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TitleText;

        /// <summary>
        /// 邮件发送时间
        /// </summary>
        [AutoBind("./MailSendTimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MailSendTimeText;

        [AutoBind("./TimeOutRoot/TimeOutText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TimeOutText;

        /// <summary>
        /// 是否选中的状态 通过toggle来展示
        /// </summary>
        [AutoBind("./SelectedToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx SelectedToggle;   

        /// <summary>
        /// 发件者职业头像
        /// </summary>
        [AutoBind("./PlayerInfo/PlayerIcon/ProfessionImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ProfessionImage;

        /// <summary>
        /// 发件者形象头像
        /// </summary>
        [AutoBind("./PlayerInfo/PlayerIcon/CharacterIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image CharacterIconImage;

        /// <summary>
        /// 发件者名称
        /// </summary>
        [AutoBind("./PlayerInfo/CharacterNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CharacterNameText;

        [AutoBind("./MailState/UnReadImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image UnReadImgage;

        [AutoBind("./MailState/ReadImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ReadImage;

        [AutoBind("./MailState/AttachmentTagImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image AttachmentTagImage;

        /// <summary>
        /// Receives the item itself, the cached mail and the new toggle value.
        /// RegToggleValueChangeEvent clears the event before adding its handler.
        /// </summary>
        public event Action<UIControllerBase, LBStoredMail, bool> EventOnMailSelectedChange;

        public DateTime m_currentTime;
        private ILBPlayerContext m_lbPlayerCtx;
        /// <summary>
        /// Time.time of the last countdown refresh. It starts at 0, so the first refresh waits
        /// until the game clock passes one second.
        /// </summary>
        private float m_lastTickTime;

        /// <summary>
        /// State names passed to UIStateCtrl to switch between the player-sender layout and the
        /// system-sender layout.
        /// </summary>
        private const string HasPlayerState = "FromPlayer";
        private const string NotHasPlayerState = "FromSystem";
        /// <summary>
        /// 初始化toggle点击回调
        /// </summary>
        /// <param name="action">Action input UIControllerBase, LBStoredMail, bool</param>
        public void RegToggleValueChangeEvent(Action<UIControllerBase, LBStoredMail, bool> action)
        {
            // Removing every listener before adding one keeps a reused item from calling
            // OnSelectedToggleValueChange twice per click. The null assignment likewise drops a
            // handler registered by a previous owner.
            SelectedToggle.onValueChanged.RemoveAllListeners();
            SelectedToggle.onValueChanged.AddListener(OnSelectedToggleValueChange);
            EventOnMailSelectedChange = null;
            EventOnMailSelectedChange += action;
        }

        private void OnSelectedToggleValueChange(bool currentValue)
        {
            if (EventOnMailSelectedChange != null)
            {
                EventOnMailSelectedChange(this, m_lbStoredMailClientCache, currentValue);
            }
        }

        void Start()
        {
            m_lbPlayerCtx = GameManager.Instance.PlayerContext as ILBPlayerContext;
        }

        void Update()
        {
            // The countdown is hidden when there is no mail, when the mail is not a normal system
            // mail, or when its timeout is earlier than server time (timeout 10:00 with server
            // time 10:01 hides it). Only the parent is checked and deactivated, which also hides
            // the text under it.
            if (m_lbStoredMailClientCache == null ||
                m_lbStoredMailClientCache.GetMailType() != MailType.MailType_SysNormal ||
                m_lbStoredMailClientCache.GetMailInfo().m_timeoutTime < m_lbPlayerCtx.GetCurrServerTime())
            {
                if (TimeOutText.transform.parent.gameObject.activeInHierarchy)
                {
                    TimeOutText.transform.parent.gameObject.SetActive(false);
                }

                return;
            }

            // Throttles the text refresh to roughly once per second instead of every frame.
            if (Time.time - m_lastTickTime > 1)
            {
                m_lastTickTime = Time.time;
                // The text object and its parent are both re-enabled here, so a parent hidden by
                // the branch above is shown again.
                if (!TimeOutText.gameObject.activeInHierarchy)
                {
                    TimeOutText.transform.parent.gameObject.SetActive(true);
                    TimeOutText.gameObject.SetActive(true);
                }

                // Remaining time is the timeout minus the current server time. For example,
                // 10:00:00 − 09:58:30 gives 00:01:30, which ConvertTimpSpanToString turns into
                // display text.
                TimeSpan timeRemain = m_lbStoredMailClientCache.GetReadonlyStoredMailInfo().m_mailInfo.m_timeoutTime -
                                      m_lbPlayerCtx.GetCurrServerTime();
                TimeOutText.text = StringFormatUtil.ConvertTimpSpanToString(timeRemain);
            }
        }

        /// <summary>
        /// 更新邮件深度信息，由于复用，也需要设置toggle相关状态
        /// </summary>
        /// <param name="storedMailClient">LBStoredMail</param>
        /// <param name="isEditor">isEditor</param>
        /// <param name="resDic">resDic</param>
        /// <param name="isSelected">isSelected</param>
        public void UpdateMailItemUIInfo(LBStoredMail storedMailClient,bool isEditor,Dictionary<string, UnityEngine.Object> resDic, bool isSelected)
        {
            // The caller must pass an LBStoredMailClient. Any other LBStoredMail makes the cast
            // yield null, and the next line dereferences the result.
            m_lbStoredMailClientCache = storedMailClient as LBStoredMailClient;
            MailInfo storedMailInfo = m_lbStoredMailClientCache.GetMailInfo();
            TitleText.text = CommonUIUtil.GetMailTitleString(m_lbStoredMailClientCache, false);
            MailSendTimeText.text = storedMailInfo.m_sendTime.ToString("yyyy/MM/dd");
            UpdateMailSendInfo(resDic,storedMailInfo);
            // The attachment marker needs all three conditions: the flag is set, the list is
            // non-null and the list has at least one entry. A set flag with an empty list shows no
            // marker.
            UpdateMailState(storedMailInfo.m_isReaded,storedMailInfo.m_hasAttachment&& storedMailInfo.m_attachmentList != null && storedMailInfo.m_attachmentList.Count >0);
            
            // The toggle is visible only in edit mode, but its isOn value is still set below, so a
            // reused item does not keep the previous mail's selection.
            SelectedToggle.gameObject.SetActive(isEditor);
            SetMailItemSelectState(isSelected);
            
            SetToggleState(storedMailClient);
        }

        /// <summary>
        /// 显示是否被选择
        /// </summary>
        public void ShowMailItemSelected(bool isShowSelected)
        {
            SelectedToggle.gameObject.SetActive(isShowSelected);
        }

        public void SetMailItemSelectState(bool isSeleceted)
        {
            // Listeners are removed while isOn is set, so this programmatic change does not raise
            // EventOnMailSelectedChange. Only clicks made after the listener is re-added reach
            // subscribers.
            SelectedToggle.onValueChanged.RemoveAllListeners();
            SelectedToggle.isOn = isSeleceted;
            SelectedToggle.onValueChanged.AddListener(OnSelectedToggleValueChange);
        }

        private void SetToggleState(LBStoredMail mailInfo)
        {
            //外部设置toggle，如果是引导邮件（附件还在邮箱里的邮件），toggle点击失效
            bool enableToggle = mailInfo.HasAttachement()&&mailInfo.HasAttachementStillInMail();
            // The toggle is disabled when the mail has attachments and some of them are still in
            // the mail, so the user cannot select such mails. Otherwise it stays enabled.
            SelectedToggle.enabled = !enableToggle;
        }
        private void UpdateMailSendInfo(Dictionary<string, UnityEngine.Object> resDic,MailInfo mailInfo )
        {
            bool isPlayerToPlayer = mailInfo.m_mailType == MailType.MailType_Player2Player;
            // Only player-to-player mail fills the avatar, the profession icon and the name. Other
            // types switch to the system layout and leave those widgets untouched.
            if (isPlayerToPlayer)
            {
                UIStateCtrl.SetToUIStateExtra(HasPlayerState, false, true);
                int senderAvartarId = mailInfo.m_senderAvartarId;
                // An avatar id of 0 skips the config lookup and leaves the current avatar sprite
                // in place.
                if (senderAvartarId != 0)
                {
                    var characterInfo =EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(senderAvartarId);
                    string filePath =
                        CommonLogicUtil.GetSquareIconSpriteResFullPath(
                            "Assets/GameProject/RuntimeAssets/UI/UIImages/Character/",
                            characterInfo.ResPath);
                    // The sprite is looked up in the caller's resDic by the full path built from
                    // the Character folder and the talker's ResPath.
                    CharacterIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDic, filePath, true);
                }
                string path = NpcUIHelper.GetNpcProfessionIconResPath(mailInfo.m_profession);
                ProfessionImage.sprite = CommonUIUtil.GetSpriteFromCache(resDic, path, true);
                CharacterNameText.text = CharacterUIHelper.GetPlayerFullName(mailInfo.m_senderPlayerName,mailInfo.m_senderGuildCodeName);
                
            }
            else
            {
                UIStateCtrl.SetToUIStateExtra(NotHasPlayerState, false, true);
            }
        }

        private void UpdateMailState(bool isReaded,bool hasAttachment)
        {
            // Exactly one of the unread and read markers is active at any time.
            UnReadImgage.gameObject.SetActive(!isReaded);
            ReadImage.gameObject.SetActive(isReaded);
            AttachmentTagImage.gameObject.SetActive(hasAttachment);
        }
    }
}
