/*
 * Fills one row of a scrolling list of guilds that can be offered an alliance invite, and reports
 * clicks on that row. Init wires the detail and invite buttons once. SetData runs on each fill: it
 * stores the guild id and two callbacks, then writes the name, member count, logo, language, base
 * location with jump distance, and alliance status. Both button handlers pass the stored id to
 * their callback, so SetData must run before a click means anything. The scroll-list hooks go to
 * the bound ScrollItemBaseUIController, which holds the item index and raises the fill event.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class AllianceGuildForInviteItemUIController : UIControllerBase, IScrollItem
    {
        private Action<uint> m_onClickEvent;
        private Action<uint> m_onClickInviteEvent;
        /// <summary>
        /// Code name in brackets, then the guild name, e.g. code "ABC" and name "Stars" give
        /// "[ABC]Stars".
        /// </summary>
        private const string GuildNameFormat = "[{0}]{1}";
        /// <summary>
        /// Starfield name, solar system name, then the formatted jump text in parentheses.
        /// </summary>
        private const string StarNameFormat = "{0}-{1} ({2})";
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollItemBaseUIController m_scrollCtrl;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_detailBtn;

        [AutoBind("./GuildNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_guildName;

        [AutoBind("./MemberCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_memberCount;
        [AutoBind("./SignGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GuildLogoController m_guildLogo;
        [AutoBind("./LanguageText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_regionName;
        [AutoBind("./OfficeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_baseLocationText;
        [AutoBind("./AllianceText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_allianceName;

        [AutoBind("./InviteButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_inviteBtn;

        /// <summary>
        /// The first two colors share one lighter gray for both alliance states. The last two share
        /// a darker gray for guilds with no alliance, whether invited or not.
        /// </summary>
        private readonly Color m_hasAllianceColor = new Color(224/255f, 227/255f, 229/255f);
        private readonly Color m_isInMyAllianceColor = new Color(224 / 255f, 227 / 255f, 229 / 255f);
        private readonly Color m_hasInvitedColor = new Color(163 / 255f, 166 / 255f, 172 / 255f);
        private readonly Color m_noAllianceColor = new Color(163 / 255f, 166 / 255f, 172 / 255f);


        private uint m_guildId;
        public void Init()
        {
            // Removing the listeners first keeps repeated Init calls from stacking handlers, so
            // one click fires each callback once.
            m_scrollCtrl.Init(this, true);
            m_detailBtn.onClick.RemoveAllListeners();
            m_detailBtn.onClick.AddListener(OnClick);
            m_inviteBtn.onClick.RemoveAllListeners();
            m_inviteBtn.onClick.AddListener(OnInviteClick);
        }

        public void SetData(GuildSimplestInfo guildInfo, AllianceInfo allianceInfo,List<uint> invitedGuildIds, Dictionary<string, UnityEngine.Object> resDict, Action<uint> clickEvent,Action<uint> clickInviteEvent = null ) 
        {
            // Both click handlers read this id. A reused row reports the guild from its latest
            // SetData.
            this.m_guildId = guildInfo.m_guild;
            this.m_onClickEvent = clickEvent;
            // The invite callback is optional. When it is null, invite clicks do nothing.
            this.m_onClickInviteEvent = clickInviteEvent;
            // The invite button shows only when the guild has no alliance (id 0), is not in
            // invitedGuildIds, and AllianceHelper allows inviting for allianceInfo.
            m_inviteBtn.gameObject.SetActive(guildInfo.m_allianceId == 0 && !invitedGuildIds.Contains(guildInfo.m_guild) && AllianceHelper.CanOperateMemberInvite(allianceInfo));
            m_guildName.text = string.Format(GuildNameFormat,guildInfo.m_codeName, guildInfo.m_name);
            m_memberCount.text = guildInfo.m_memberCount.ToString();
            m_guildLogo.SetLogo(guildInfo.m_logoInfo, resDict, true);
            var configDataGuildAllianceLanguageTypeInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildAllianceLanguageTypeInfo((int)guildInfo.m_languageType);
            // With no language config entry the text is cleared, so a reused row does not keep
            // another guild's language.
            if(configDataGuildAllianceLanguageTypeInfo != null)
            {
                m_regionName.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configDataGuildAllianceLanguageTypeInfo.NameStrKey);
            }
            else
            {
                m_regionName.text = string.Empty;
            }
            // Both lookups use the guild's base solar system. One gives the owning starfield and
            // the other the system's own info.
            var starInfo = ConfigDataHelper.GDBDataLoader.GetOwnerStarfieldBySolarSystemId(guildInfo.m_baseSolarSystem);
            var solarInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(guildInfo.m_baseSolarSystem);
            var startName = StarMapUIHelper.GetStarfieldName(starInfo);
            var solarSystemName = StarMapUIHelper.GetSolarSystemName(solarInfo);
            // With no player context the distance stays 0, so the row shows a jump count of 0.
            var value = 0;
            if(this.GetPlayerCtx()!=null)
            {
                // Counts jumps from the current character's solar system to the guild's base
                // system.
                value = this.GetPlayerCtx().GetGDBHelper().CalcSolarSystemJumpDistance(GetPlayerCtx().GetLBCharacter().GetSolarSystemId(), guildInfo.m_baseSolarSystem);
            }
            var praseInfo = string.Format(  StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NavigationJumpCountInfo), value);
            m_baseLocationText.text = string.Format(StarNameFormat,startName,solarSystemName,praseInfo);

            // Four cases: no alliance and invited shows InvitationHasSent; no alliance and not
            // invited shows NoAlliance; the same alliance id as allianceInfo shows
            // AlreadyInYourAlliance; any other alliance shows the guild's alliance name.
            m_allianceName.text = guildInfo.m_allianceId == 0 ? invitedGuildIds.Contains(guildInfo.m_guild) ?   StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_InvitationHasSent) :StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NoAlliance): allianceInfo.m_allianceId == guildInfo.m_allianceId ? StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_AlreadyInYourAlliance):guildInfo.m_allianceName;
            // The color picks follow the same branches as the text above, so text and color always
            // match.
            m_allianceName.color = guildInfo.m_allianceId ==0 ? invitedGuildIds.Contains(guildInfo.m_guild) ? m_hasInvitedColor: m_noAllianceColor  : allianceInfo.m_allianceId == guildInfo.m_allianceId ? m_isInMyAllianceColor: m_hasAllianceColor;
        }

        private void OnClick() 
        {
            // A row filled without a click callback ignores detail clicks.
            if(m_onClickEvent != null)
            {
                m_onClickEvent(this.m_guildId);
            }
        }
        private void OnInviteClick()
        {
            if (m_onClickInviteEvent != null)
            {
                m_onClickInviteEvent(this.m_guildId);
            }
        }

        #region IScrollItem

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            // Handlers add up, so each registration must be undone with the same delegate to avoid
            // duplicate fill calls.
            m_scrollCtrl.EventOnUIItemNeedFill += action;
        }

        /// <summary>
        /// Double-click registration is accepted, but no handler is stored.
        /// </summary>
        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
            
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemNeedFill -= action;
        }

        public int GetItemIndex()
        {
            // The index lives on the scroll controller, so it is read there rather than kept in
            // this class.
            return m_scrollCtrl.ItemIndex;
        }

        public void SetItemIndex(int index)
        {
            m_scrollCtrl.ItemIndex = index;
        }
        #endregion

        private ProjectXPlayerContext GetPlayerCtx()
        {
            // The as-cast yields null when the context is not a ProjectXPlayerContext. SetData
            // checks for that before computing the distance.
            return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
        }
    }
        
}
