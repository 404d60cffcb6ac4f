/*
 * Fills the alliance info panel from an AllianceInfo and decides which buttons are masked for the
 * viewing player. SetData first falls back to the creating guild when no leader guild code is set.
 * It then writes the logo, names, member count, occupied solar system count and announcement, and
 * picks the leader's display name from the member list. IsMember compares the given id with the
 * player's own alliance id, and its result drives the masks for the member, battle list and manage
 * buttons. GetMainStateEffectInfo gives the state name to play on the root state controller when
 * the panel is shown or closed.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.PlayerContext;
    using IL;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;
    using Object = UnityEngine.Object;

    public class AllianceInfoUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainStateController;
        [AutoBind("./BGImages/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_closeButton;
        [AutoBind("./ManageButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_manageBtn;
        [AutoBind("./ManageButton/Image", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_manageBtnMask;
        [AutoBind("./AllyButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_memberBtn;
        [AutoBind("./AllyButton/Image", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_memberBtnMask;
        [AutoBind("./WarButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_battleListBtn;
        [AutoBind("./WarButton/Image", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_battleListBtnMask;
        [AutoBind("./FlagGroup/SignGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GuildLogoController m_iconController;
        [AutoBind("./FlagGroup/FlagNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_allianceNameText;
        [AutoBind("./FlagGroup/GuildText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_leaderGuildText;
        [AutoBind("./FlagGroup/AllyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_allyCount;
        [AutoBind("./FlagGroup/InfluenceText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_influenceCount;
        [AutoBind("./AnnouncementGroup/AnnouncementText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_announcement;
        [AutoBind("./FlagGroup/LeaderNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_leaderName;
        private const string Show = "Show";
        private const string Close = "Close";
        private const string GuildNameFormat = "[{0}]{1}";
        private static DelegateBridge __Hotfix_GetMainStateEffectInfo;
        private static DelegateBridge __Hotfix_SetData;
        private static DelegateBridge __Hotfix_IsMember;

        /// <summary>
        /// Maps true to the "Show" state and false to "Close" on m_mainStateController.
        /// </summary>
        public UIPlayingEffectInfo GetMainStateEffectInfo(bool isShow)
        {
            DelegateBridge bridge = __Hotfix_GetMainStateEffectInfo;
            return ((bridge == null) ? new UIPlayingEffectInfo(this.m_mainStateController, !isShow ? "Close" : "Show", false, false) : bridge.__Gen_Delegate_Imp4220(this, isShow));
        }

        /// <summary>
        /// Returns false when the player has no guild, so a player outside any alliance is never
        /// treated as a member.
        /// </summary>
        private bool IsMember(uint allianceId)
        {
            DelegateBridge bridge = __Hotfix_IsMember;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp1444(this, allianceId);
            }
            // The cast is unchecked; the player context must be a ProjectXPlayerContext here.
            LogicBlockGuildBase lBGuild = ((ProjectXPlayerContext) GameManager.Instance.PlayerContext).GetLBGuild();
            return ((lBGuild != null) && (lBGuild.GetAllianceId() == allianceId));
        }

        public void SetData(AllianceInfo info, Dictionary<string, Object> resDict)
        {
            DelegateBridge bridge = __Hotfix_SetData;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp26(this, info, resDict);
            }
            else
            {
                AllianceLogoInfo logoInfo = info.m_basicInfo.m_logoInfo;
                // This changes the passed-in info itself. A null or empty leader code copies code,
                // id and name from the creating guild, so later reads, including the leader lookup
                // below, use the creator.
                if (string.IsNullOrEmpty(info.m_basicInfo.m_leaderGuildCode))
                {
                    info.m_basicInfo.m_leaderGuildCode = info.m_basicInfo.m_createGuildCode;
                    info.m_basicInfo.m_leaderGuildId = info.m_basicInfo.m_createGuildId;
                    info.m_basicInfo.m_leaderGuildName = info.m_basicInfo.m_createGuildName;
                }
                // The logo preview is built from the background and painting ids and colors, with
                // resDict passed through.
                this.m_iconController.SetPreview(logoInfo.GetBgId(), logoInfo.GetPaintingId(), logoInfo.GetBgColor(), logoInfo.GetPaintingColor(), resDict, LogoHelper.LogoUsageType.Alliance, true);
                this.m_allianceNameText.text = info.m_basicInfo.m_name;
                // With code "ABC" and name "Stars", this shows "[ABC]Stars".
                this.m_leaderGuildText.text = string.Format("[{0}]{1}", info.m_basicInfo.m_leaderGuildCode, info.m_basicInfo.m_leaderGuildName);
                Text text = this.m_allyCount;
                // Ally count is the number of entries in the member list, not a field of the basic
                // info.
                int memberCount = info.m_memberList.Count;
                text.text = memberCount.ToString();
                this.m_influenceCount.text = info.m_basicInfo.m_occupiedSolarSystemCount.ToString();
                this.m_announcement.text = info.m_basicInfo.m_announcement;
                // Finds the member whose guild id matches the leader guild id; FirstOrDefault
                // yields null when none does.
                AllianceMemberInfo leaderMember = info.m_memberList.FirstOrDefault<AllianceMemberInfo>(member => member.m_guildId == info.m_basicInfo.m_leaderGuildId);
                if (leaderMember == null)
                {
                    // The fallback pairs the leader guild code with the creator's user name.
                    this.m_leaderName.text = string.Format("[{0}]{1}", info.m_basicInfo.m_leaderGuildCode, info.m_basicInfo.m_createGameUserName);
                }
                else
                {
                    // When the leader guild is in the list, both parts come from that member's
                    // guild info instead.
                    this.m_leaderName.text = string.Format("[{0}]{1}", leaderMember.m_guildInfo.m_codeName, leaderMember.m_guildInfo.m_leaderGameUserName);
                }
                // The member and battle list masks are shown for any alliance other than the
                // player's own.
                this.m_memberBtnMask.SetActive(!this.IsMember(info.m_allianceId));
                this.m_battleListBtnMask.SetActive(!this.IsMember(info.m_allianceId));
                // Manage is masked for non-members, and also for members when
                // CanOperateJoinLeaveAlliance, CanOperateInfoEdit and CanOperateMailSend all
                // return false. For example, a member for whom only CanOperateMailSend is true
                // gets no mask.
                this.m_manageBtnMask.SetActive(!this.IsMember(info.m_allianceId) || (!AllianceHelper.CanOperateJoinLeaveAlliance() && (!AllianceHelper.CanOperateInfoEdit(info) && !AllianceHelper.CanOperateMailSend(info))));
            }
        }
    }
}
