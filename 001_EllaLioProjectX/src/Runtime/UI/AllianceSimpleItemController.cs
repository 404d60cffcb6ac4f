/*
 * Shows one alliance row in the invitation scroll list and reports clicks on it by alliance id.
 * The owning list calls Init on each pooled object, registers a fill callback, and on each fill
 * calls SetData with the entry and up to three callbacks. The click handlers then pass the stored
 * id to the matching callback. The row index lives in the scroll item controller, which the owner
 * reads to pick the entry.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Common;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class AllianceSimpleItemController : UIControllerBase, IScrollItem
    {
        [AutoBind("./")]
        public ScrollItemBaseUIController m_scrollCtrl;
        [AutoBind("./")]
        public ButtonEx m_detailBtn;
        [AutoBind("./AllianceNameText")]
        public Text m_allianceName;
        [AutoBind("./GuildNameText")]
        public Text m_allianceLeaderGuildName;
        [AutoBind("./GuildText")]
        public Text m_allianceGuildCount;
        [AutoBind("./SignGroup")]
        public GuildLogoController m_allianceLogo;
        [AutoBind("./CounryText")]
        public Text m_regionName;
        [AutoBind("./CounryImage")]
        public Image m_regionIcon;
        [AutoBind("./JoinButton")]
        public ButtonEx m_inviteBtn;
        [AutoBind("./IgnoreButton")]
        public ButtonEx m_ignoreBtn;
        [AutoBind("./NoInvitation")]
        public GameObject m_noInvitation;

        /// <summary>
        /// Renders as the guild code in brackets followed by the guild name; for example, code ABC
        /// and name Foo give "[ABC]Foo".
        /// </summary>
        private const string GuildNameFormat = "[{0}]{1}";

        /// <summary>
        /// The callbacks and the id are replaced on every SetData call, because pooled rows are
        /// reused for different entries.
        /// </summary>
        private Action<UInt32> m_onClickEvent;
        private Action<UInt32> m_onClickApplyEvent;
        private Action<UInt32> m_onClickIgnoreEvent;
        private uint m_allianceId;

        public void Init()
        {
            m_scrollCtrl.Init(this, true);
            // Listeners are removed before they are added, so calling Init again on a reused row
            // doesn't stack handlers.
            m_detailBtn.onClick.RemoveAllListeners();
            m_detailBtn.onClick.AddListener(OnClick);

            m_inviteBtn.onClick.RemoveAllListeners();
            m_inviteBtn.onClick.AddListener(OnApplyClick);

            m_ignoreBtn.onClick.RemoveAllListeners();
            m_ignoreBtn.onClick.AddListener(OnIgnoreClick);
        }

        public void SetData(GuildAllianceInviteInfo info,
            Dictionary<string, UnityEngine.Object> resDict,
            Action<UInt32> clickEvent, Action<UInt32> clickApplyEvent = null, Action<UInt32> clickIgnoreEvent = null)
        {
            m_allianceId = info.m_allianceId;
            m_onClickEvent = clickEvent;
            // The apply and ignore callbacks may be null, and the matching click handlers then do
            // nothing.
            m_onClickApplyEvent = clickApplyEvent;
            m_onClickIgnoreEvent = clickIgnoreEvent;

            m_allianceName.text = info.m_allianceName;
            m_allianceLeaderGuildName.text = string.Format(GuildNameFormat, info.m_inviterGuildCode, info.m_inviterGuildName);
            m_allianceLogo.SetLogo(info.m_allianceLogo, resDict, true);
           
            // An invitation counts only if the player's own invite list has an entry with this
            // alliance id whose expiry is later than the current server time. For example, an
            // expiry of 1000 against a server time of 1200 doesn't count.
            bool isInvited = false;
            ProjectXPlayerContext playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            List<GuildAllianceInviteInfo> infoList = playerCtx.GetLBGuild().GetGuildAllianceInviteList();
            foreach (var v in infoList)
            {
                if (v.m_allianceId == info.m_allianceId && v.m_expireTime> playerCtx.GetCurrServerTime())
                {
                    isInvited = true;
                }
            }
            // The join button and the no-invitation marker are set to opposite states, so exactly
            // one of them shows.
            m_inviteBtn.gameObject.SetActive(isInvited);
            m_noInvitation.SetActive(!isInvited);

            m_allianceGuildCount.text = info.m_allianceMemberGuildCount.ToString();

            // If the language type has no config entry, the region text is cleared so a recycled
            // row shows nothing left from a previous use.
            ConfigDataGuildAllianceLanguageTypeInfo regionInfo = ConfigDataLoader.GetConfigDataGuildAllianceLanguageTypeInfo
                                                                        ((int)info.m_allianceLanguageType);
            if (regionInfo != null)
            {
                m_regionName.text = StringTableProvider.GetStringInDefaultStringTable(regionInfo.NameStrKey);
            }
            else
            {
                m_regionName.text = string.Empty;
            }
        }

        private void OnClick()
        {
            // Each click handler does nothing until SetData has supplied its callback.
            if (m_onClickEvent != null)
            {
                m_onClickEvent(m_allianceId);
            }
        }

        private void OnApplyClick()
        {
            if (m_onClickApplyEvent != null)
            {
                m_onClickApplyEvent(m_allianceId);
            }
        }

        private void OnIgnoreClick()
        {
            if (m_onClickIgnoreEvent != null)
            {
                m_onClickIgnoreEvent(m_allianceId);
            }
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            // Handlers accumulate on the scroll controller, so each registration should be paired
            // with UnregisterItemNeedFillEvent to avoid repeated calls.
            m_scrollCtrl.EventOnUIItemNeedFill += action;
        }
        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemNeedFill -= action;
        }

        /// <summary>
        /// The scroll list sets this index through SetItemIndex, and the owner reads it to choose
        /// which entry fills the row.
        /// </summary>
        public int GetItemIndex()
        {
            return m_scrollCtrl.ItemIndex;
        }
        public void SetItemIndex(int index)
        {
            m_scrollCtrl.ItemIndex = index;
        }
    }
}
