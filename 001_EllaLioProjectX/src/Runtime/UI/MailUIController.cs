/*
 * Keeps the mail screen's widgets in step with what the task passes in, and reports player input
 * back as events. Each panel (list, detail, writing) is opened by its own update call through its
 * state controller, and ClearUIMode closes all three beforehand. List rows are cloned from a
 * template on demand and reused. m_shownMailList holds the mails in row order, so a row click,
 * which carries only the row's index, maps back to its mail. Tabs report their category only when
 * switched on.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The mail screen: the category tabs with their unread counts, the mail list of the chosen
    /// category, the detail of one mail and the panel for writing one. A tab turned on, a mail
    /// clicked and a mail ticked in edit mode are passed on to the task.
    /// </summary>
    public class MailUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainStateCtrl;
        [AutoBind("./BackGroundButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BackGroundButton;
        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;
        [AutoBind("./MailListPanel/ButtonGroup/GetAllButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx GetAllButton;
        [AutoBind("./MailListPanel/ButtonGroup/DeleteAllButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DeleteAllButton;
        [AutoBind("./ToggleGroup/AllToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx AllToggle;
        [AutoBind("./ToggleGroup/PlayerToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx PlayerToggle;
        [AutoBind("./ToggleGroup/SystemToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx SystemToggle;
        [AutoBind("./ToggleGroup/GuildToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx GuildToggle;
        [AutoBind("./ToggleGroup/AllianceToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx AllianceToggle;
        [AutoBind("./ToggleGroup/AuctionToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx AuctionToggle;
        [AutoBind("./ToggleGroup/AllToggle/CountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text AllCountText;
        [AutoBind("./ToggleGroup/PlayerToggle/CountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PlayerCountText;
        [AutoBind("./ToggleGroup/SystemToggle/CountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SystemCountText;
        [AutoBind("./ToggleGroup/GuildToggle/CountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text GuildCountText;
        [AutoBind("./ToggleGroup/AllianceToggle/CountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text AllianceCountText;
        [AutoBind("./ToggleGroup/AuctionToggle/CountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text AuctionCountText;
        [AutoBind("./MailListPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mailListStateCtrl;
        [AutoBind("./MailListPanel/Scroll View/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_mailItemRoot;
        [AutoBind("./MailListPanel/Scroll View/Viewport/Content/MailItem", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_mailItemTemplate;
        [AutoBind("./MailListPanel/NoMailTip", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_noMailTip;
        [AutoBind("./MailDetailPanel", AutoBindAttribute.InitState.NotInit, false)]
        public MailItemDetailUICtrl m_mailItemDetailUICtrl;
        [AutoBind("./MailDetailPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mailDetailStateCtrl;
        [AutoBind("./MailSendPanel", AutoBindAttribute.InitState.NotInit, false)]
        public MailSendUIController m_mailSendUIController;
        [AutoBind("./MailSendPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mailSendStateCtrl;
        [AutoBind("./ItemSimpleInfoLeftDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemSimpleInfoLeftDummy;
        [AutoBind("./ItemSimpleInfoRightDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemSimpleInfoRightDummy;

        /// <summary>
        /// Raised with the tab's category only when a tab turns on. The tab that turns off in the
        /// same switch raises nothing, so one switch gives one event.
        /// </summary>
        public event Action<MailUITask.ModeCategory> EventOnMailTableTypeChange;
        /// <summary>
        /// Raised with the mail shown in the clicked row, looked up by the row's index in
        /// m_shownMailList.
        /// </summary>
        public event Action<LBStoredMail> EventOnMailItemClick;
        /// <summary>
        /// Passes a row's tick change straight on, with the row's controller and its mail.
        /// </summary>
        public event Action<UIControllerBase, LBStoredMail, bool> EventOnMailSelectedChange;

        private const string ShowState = "Show";
        private const string CloseState = "Close";

        /// <summary>
        /// Rows made so far, in index order. Nothing here removes a row; rows past the current list
        /// are hidden instead.
        /// </summary>
        private readonly List<MailItemUIController> m_mailItemList = new List<MailItemUIController>();
        /// <summary>
        /// A copy of the list last shown, so a later change to the caller's list does not shift
        /// which mail a row click picks.
        /// </summary>
        private readonly List<LBStoredMail> m_shownMailList = new List<LBStoredMail>();

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // Each tab maps to one category: the player tab reports Private and the auction tab
            // reports Trade.
            AddTabListener(AllToggle, MailUITask.ModeCategory.All);
            AddTabListener(PlayerToggle, MailUITask.ModeCategory.Private);
            AddTabListener(SystemToggle, MailUITask.ModeCategory.System);
            AddTabListener(GuildToggle, MailUITask.ModeCategory.Guild);
            AddTabListener(AllianceToggle, MailUITask.ModeCategory.Alliance);
            AddTabListener(AuctionToggle, MailUITask.ModeCategory.Trade);
        }

        /// <summary>
        /// Closes the list, the detail and the writing panel at once; the update that follows
        /// opens the one the task's mode needs.
        /// </summary>
        public void ClearUIMode()
        {
            // All three close together; only the update calls that follow open a panel again.
            m_mailListStateCtrl.SetToUIStateExtra(CloseState, true, true, null);
            m_mailDetailStateCtrl.SetToUIStateExtra(CloseState, true, true, null);
            m_mailSendStateCtrl.SetToUIStateExtra(CloseState, true, true, null);
        }

        /// <summary>
        /// Opens the writing panel for a mail to one player, with the player's portrait and
        /// profession (looked up in resDict, so the caller loads them beforehand).
        /// </summary>
        public void UpdateSendUIInfo(int sendToAvatarId, ProfessionType sendToProfession, string sendToName, string sendToGameUserId,
            string sendFromName, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_mailSendStateCtrl.SetToUIStateExtra(ShowState, true, true, null);
            // Both icons are looked up in resDict by resource path, so they must be loaded into it
            // before this call.
            Sprite avatarIcon = CommonUIUtil.GetSpriteFromCache(resDict, CharacterUIHelper.GetSquareIconFromAvatarId(sendToAvatarId), true);
            Sprite professionIcon = CommonUIUtil.GetSpriteFromCache(resDict, NpcUIHelper.GetNpcProfessionIconResPath(sendToProfession), true);
            m_mailSendUIController.UpdateMailSendInfo(avatarIcon, professionIcon, sendToName, sendToGameUserId, sendFromName);
        }

        /// <summary>
        /// Opens the writing panel for a mail to the whole group (guild or alliance).
        /// </summary>
        public void UpdateSendUIInfo(string sendFromName)
        {
            m_mailSendStateCtrl.SetToUIStateExtra(ShowState, true, true, null);
            m_mailSendUIController.UpdateGroupMailSendInfo(sendFromName);
        }

        /// <summary>
        /// Shows the mails of the category, one row each; in edit mode each row has a tick box,
        /// ticked for the mails whose instance id is in selectedMailIds. Rows are reused and the
        /// ones past the list hidden.
        /// </summary>
        public void UpdateMailListUIInfo(MailUITask.ModeCategory category, List<LBStoredMail> mailList, bool isEditor,
            Dictionary<string, UnityEngine.Object> resDict, HashSet<ulong> selectedMailIds)
        {
            m_mailListStateCtrl.SetToUIStateExtra(ShowState, true, true, null);
            // Cleared and refilled on every update, so a null mailList shows as an empty list with
            // the no-mail tip.
            m_shownMailList.Clear();
            if (mailList != null)
            {
                m_shownMailList.AddRange(mailList);
            }
            for (int i = 0; i < m_shownMailList.Count; i++)
            {
                LBStoredMail mail = m_shownMailList[i];
                // A mail is ticked only when its instance id is in the set; a null set ticks
                // nothing.
                bool isSelected = selectedMailIds != null && selectedMailIds.Contains(mail.GetMailInstanceId());
                // GetMailItem makes row i from the template when it does not exist yet, and
                // otherwise reuses it.
                GetMailItem(i).UpdateMailItemUIInfo(mail, isEditor, resDict, isSelected);
            }
            // Hides rows past the list. For example, with 3 mails and 5 rows made, rows 0 to 2
            // show and rows 3 and 4 hide.
            for (int i = 0; i < m_mailItemList.Count; i++)
            {
                m_mailItemList[i].gameObject.SetActive(i < m_shownMailList.Count);
            }
            // The template is row 0 once a row is made; before that it is no row and stays hidden.
            m_mailItemTemplate.SetActive(m_shownMailList.Count > 0);
            m_noMailTip.SetActive(m_shownMailList.Count == 0);
            // The collect-all button is hidden only on the private category.
            GetAllButton.gameObject.SetActive(category != MailUITask.ModeCategory.Private);
        }

        public void UpdateMailInfoDetail(LBStoredMail mail, Dictionary<string, UnityEngine.Object> resDict, bool showTranslate)
        {
            m_mailDetailStateCtrl.SetToUIStateExtra(ShowState, true, true, null);
            m_mailItemDetailUICtrl.UpdateMailInfoDetail(mail, resDict, showTranslate);
        }

        /// <summary>
        /// The unread counts on the tabs; a tab with none shows no count.
        /// </summary>
        public void UpdateMailStoreInfo(int allCount, int playerMailCount, int systemMailCount, int guildMailCount, int allianceMailCount, int auctionMailCount)
        {
            SetCount(AllCountText, allCount);
            SetCount(PlayerCountText, playerMailCount);
            SetCount(SystemCountText, systemMailCount);
            SetCount(GuildCountText, guildMailCount);
            SetCount(AllianceCountText, allianceMailCount);
            SetCount(AuctionCountText, auctionMailCount);
        }

        public UIProcess GetUIProcess(bool isShow, bool immediateComplete = false, bool allowToRefreshSameState = true)
        {
            // Builds a process that plays Show or Close on the whole screen's state controller;
            // the caller runs it.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_mainStateCtrl, isShow ? ShowState : CloseState, immediateComplete, allowToRefreshSameState));
        }

        /// <summary>
        /// A point between the left (0) and the right (1) marker for the item info panel.
        /// </summary>
        public Vector3 GetItemSimpleInfoPanelPos(float process)
        {
            // Vector3.Lerp clamps process to 0..1, so 0.5 gives the midpoint and values outside
            // the range stop at a marker.
            return Vector3.Lerp(ItemSimpleInfoLeftDummy.transform.position, ItemSimpleInfoRightDummy.transform.position, process);
        }

        private void AddTabListener(ToggleEx toggle, MailUITask.ModeCategory category)
        {
            // Each call captures its own category, so every tab reports the value it was
            // registered with.
            toggle.onValueChanged.AddListener((isOn) =>
            {
                if (isOn && EventOnMailTableTypeChange != null)
                {
                    EventOnMailTableTypeChange(category);
                }
            });
        }

        private static void SetCount(Text countText, int count)
        {
            // Zero or a negative count hides the text. The number is still written, so it is
            // current when the text shows again.
            countText.gameObject.SetActive(count > 0);
            countText.text = count.ToString();
        }

        private MailItemUIController GetMailItem(int index)
        {
            // The setup callback gives a new row its index, which OnMailItemClick later uses to
            // look up m_shownMailList, and hooks its click and tick events to this controller.
            return CommonUIUtil.GetTemplateListItem(m_mailItemList, index, m_mailItemTemplate, m_mailItemRoot.transform, (item, itemIndex) =>
            {
                item.ScrollItemCtrl.Init(item.ScrollItemCtrl, true);
                item.ScrollItemCtrl.ItemIndex = itemIndex;
                item.ScrollItemCtrl.EventOnUIItemClick += OnMailItemClick;
                item.RegToggleValueChangeEvent(OnMailItemSelectedChange);
            });
        }

        private void OnMailItemClick(UIControllerBase ctrl)
        {
            var scrollItem = ctrl as ScrollItemBaseUIController;
            // A click whose index falls outside the mails now shown is ignored, as is one from a
            // controller that is not a scroll item.
            if (scrollItem == null || scrollItem.ItemIndex < 0 || scrollItem.ItemIndex >= m_shownMailList.Count)
            {
                return;
            }
            if (EventOnMailItemClick != null)
            {
                EventOnMailItemClick(m_shownMailList[scrollItem.ItemIndex]);
            }
        }

        private void OnMailItemSelectedChange(UIControllerBase ctrl, LBStoredMail mail, bool isSelected)
        {
            if (EventOnMailSelectedChange != null)
            {
                EventOnMailSelectedChange(ctrl, mail, isSelected);
            }
        }
    }
}
