/*
 * Fills a guild information panel from data that callers pass in. The data covers basic details
 * (name, office location, language, join policy, announcement or manifesto, button states),
 * runtime counts and score, up to three recent guild moments, red-point markers and an alliance
 * invitation badge. OnBindFiledsCompleted has to run before
 * UpdateRecentMessageGuildMomentsBriefInfos, because it prepares and hides the template item that
 * the update clones. Moment items are kept in a pool that is reused across calls, and unused items
 * are hidden rather than destroyed. Show and close animations are not played here: three methods
 * build UIProcess objects from state controllers and return them to the caller.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.SDK;
using EllaLio.ConfigData;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Widgets and pooled moment items persist between calls, so each setter overwrites whatever an
    /// earlier call left in its widget instead of rebuilding the panel.
    /// </summary>
    public class GuildInfoUIController : UIControllerBase
    {
        /// <summary>
        /// These state names are passed to SetToUIStateExtra by SetRelationshipButtonState and
        /// SetButtonState, so they must match the states defined on those button state controllers.
        /// </summary>
        private const string StateNormal = "Normal";
        private const string StateGray = "Gray";

        /// <summary>
        /// Caps how many moments the summary shows: flagged entries after the third shown one are
        /// skipped, not queued.
        /// </summary>
        private const int MaxRecentMessageGuildMomentsBriefInfoNumber = 3;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_stateCtrl;

        [AutoBind("./LeftPanel", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_guildStateCtrl;
        [AutoBind("./LeftPanel/Details/NameText", AutoBindAttribute.InitState.NotInit)]
        public Text m_nameText;
        [AutoBind("./LeftPanel/Details/ShareButton", AutoBindAttribute.InitState.NotInit)]
        public Button m_shareButton;
        [AutoBind("./LeftPanel/Details/MemberCountText/ValueText", AutoBindAttribute.InitState.NotInit)]
        public Text m_memberCountText;
        [AutoBind("./LeftPanel/Details/OccupySolorSystemCountText/ValueText", AutoBindAttribute.InitState.NotInit)]
        public Text m_occupySolorSystemCountText;
        [AutoBind("./LeftPanel/Details/InfluenceGroup/InfluenceText", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_evaluateScoreTipButton;
        [AutoBind("./LeftPanel/Details/InfluenceGroup/ValueText", AutoBindAttribute.InitState.NotInit)]
        public Text m_evaluateScoreText;
        [AutoBind("./LeftPanel/Details/LanguageText/ValueText", AutoBindAttribute.InitState.NotInit)]
        public Text m_languageText;
        [AutoBind("./LeftPanel/Details/JoinPolicyText/ValueText", AutoBindAttribute.InitState.NotInit)]
        public Text m_joinPolicyText;
        [AutoBind("./LeftPanel/Details/OfficeText/NameAndJumpText", AutoBindAttribute.InitState.NotInit)]
        public Text m_officeLocationText;
        /// <summary>
        /// Shares its path with m_officeLocationText, so the label showing the office system and
        /// jump count is also the clickable office button.
        /// </summary>
        [AutoBind("./LeftPanel/Details/OfficeText/NameAndJumpText", AutoBindAttribute.InitState.NotInit)]
        public Button m_officeLocationButton;
        [AutoBind("./LeftPanel/Details/OfficeText", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_officeStateCtrl;
        [AutoBind("./LeftPanel/Details/OfficeText/ExplainButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_officeExplainButton;
        /// <summary>
        /// A pool of cloned moment items that grows on demand and is never shrunk; index i always
        /// holds the item for the i-th shown moment.
        /// </summary>
        readonly List<GuildInfoGuildMomentsBriefItemUIController> m_guildMomentsBriefItemUICtrlList = new
            List<GuildInfoGuildMomentsBriefItemUIController>();
        [AutoBind("./LeftPanel/Details/ManifestoOrAnnouncementDesc/Viewport/DescText", AutoBindAttribute.InitState.NotInit)]
        public Text m_manifestoOrAnnouncementDescText;
        [AutoBind("./LeftPanel/ButtonGroup/RelationButton", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_relationshipButtonStateCtrl;
        [AutoBind("./LeftPanel/ButtonGroup/RelationButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_relationshipButton;
        [AutoBind("./LeftPanel/ButtonGroup/MemberButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_memberButton;
        [AutoBind("./LeftPanel/ButtonGroup/MemberButton", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_memberButtonStateCtrl;
        [AutoBind("./LeftPanel/ButtonGroup/MemberButton/RedPoint", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_applyRedPoint;
        [AutoBind("./LeftPanel/ButtonGroup/MessageButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_messageButton;
        [AutoBind("./LeftPanel/ButtonGroup/MessageButton/RedPoint", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_messageRedPoint;
        [AutoBind("./LeftPanel/ButtonGroup/MessageButton", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_messageButtonStateCtrl;
        [AutoBind("./LeftPanel/ButtonGroup/DiplomacyButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_diplomacyButton;
        [AutoBind("./LeftPanel/ButtonGroup/DiplomacyButton", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_diplomacyButtonStateCtrl;
        [AutoBind("./LeftPanel/ButtonGroup/ManagementButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_managementButton;
        [AutoBind("./LeftPanel/ButtonGroup/ManagementButton/RedPoint", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_managementRedPoint;

        [AutoBind("./OfficeIntroducePanel", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_officeIntroducePanelstateCtrl;
        [AutoBind("./OfficeIntroducePanel/BGClick", AutoBindAttribute.InitState.NotInit)]
        public Button m_officeExplainPanelBGButton;

        [AutoBind("./SetRelationShipPanelDummy", AutoBindAttribute.InitState.NotInit)]
        public RectTransform m_setRelationShipPanelDummy;

        [AutoBind("./RightPanel/RecentMessage/LoadMoreButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_recentMessageButton;

        [AutoBind("./RightPanel/RecentMessage/MessageScrollView/Viewport/Content", AutoBindAttribute.InitState.NotInit)]
        public Transform m_recentMessageContent;
        [AutoBind("./RightPanel/RecentMessage/MessageScrollView/Viewport/Content/DescInfo", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_recentMessageGuildMomentsBriefItem;
        [AutoBind("./RightPanel/Alliance", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_allianceCtrl;
        [AutoBind("./RightPanel/Alliance/NoAlliance/DescText", AutoBindAttribute.InitState.NotInit)]
        public Text m_noAllianceTxt;
        [AutoBind("./RightPanel/Alliance/Alliance/Logo", AutoBindAttribute.InitState.NotInit)]
        public GuildLogoController m_allianceLogo;
        [AutoBind("./RightPanel/Alliance/Alliance/Name", AutoBindAttribute.InitState.NotInit)]
        public Text m_allianceName;
        [AutoBind("./RightPanel/Alliance/BGImages", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_allianceBtn;
        [AutoBind("./RightPanel/Alliance/EstablishAlliance/NumberBGImage", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_allianceInvitationNotice;
        [AutoBind("./RightPanel/Alliance/EstablishAlliance/NumberBGImage/Text", AutoBindAttribute.InitState.NotInit)]
        public Text m_allianceInvitationCountText;
        [AutoBind("./InfluenceDetailInfoPanel", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_evaluateScoreTipPanelStateCtrl;
        [AutoBind("./InfluenceDetailInfoPanel/BGClick", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_evaluateScoreTipPanelBackButton;

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call, so the flag is already in effect while the base binding
            // step completes.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // Controllers are created on the template once, so every clone made from it later
            // already carries a GuildInfoGuildMomentsBriefItemUIController for GetComponent to
            // find.
            PrefabControllerCreater.CreateAllControllers(m_recentMessageGuildMomentsBriefItem);
            // The template lives inside the scroll content, so it is hidden to keep it from
            // showing as an extra moment; clones start inactive too and are activated when used.
            UnityUtil.SetGameObjectActive(m_recentMessageGuildMomentsBriefItem, false);
            // In iOS review mode the StrategyPart under RightPanel is hidden; Transform.Find
            // returns null when no such child exists, hence the check.
            if (SDKHelper.IsIosReview)
            {
                var planet = transform.Find("RightPanel/StrategyPart");
                if(planet != null)
                {
                    planet.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// ¸üÐÂ¹«»á»ù´¡ÐÅÏ¢
        /// </summary>
        public void UpdateGuideBasicInfo(GuildBasicInfo guildeInfo, bool isSelf, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Switches the left panel between its own-guild and other-guild layouts before the
            // individual fields are filled.
            m_guildStateCtrl.SetToUIStateExtra(isSelf ? "Self" : "Other", false, true, null);

            SetOfficeLocation(guildeInfo.m_baseSolarSystem);
            SetName(guildeInfo.m_codeName, guildeInfo.m_name);
            SetLanguageType(guildeInfo.m_languageType, resDict);
            SetJoinPolicy(guildeInfo.m_joinPllicy);
            // The viewer's own guild shows its internal announcement, while another guild shows
            // its public manifesto in the same text box.
            SetManifestoOrAnnouncementDesc(isSelf ? guildeInfo.m_announcement : guildeInfo.m_manifesto);
            SetButtonState(isSelf);
        }

        /// <summary>
        /// ¸üÐÂ¹«»áÔËÐÐÊ±ÐÅÏ¢
        /// </summary>
        public void UpdateGuideRuntimeInfo(GuildSimpleRuntimeInfo guideInfo,int evaluateScore)
        {
            // The denominator is the configured GuildInitialMemberLimit constant, not a per-guild
            // value; for example 12 members and a limit of 30 give "12/30".
            SetGuideMemberCount(guideInfo.m_memberCount,
            ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.GuildInitialMemberLimit).Value);
            SetOccupySolorSystemCount(guideInfo.m_occupySolorSystemCount);
            SetEvaluateScore(evaluateScore);
        }

        /// <summary>
        /// ±ä¸ü¹«»á»ù´¡ÐÅÏ¢
        /// </summary>
        public void ChangeGuideBasicInfo(GuildBasicInfo guildeInfo, bool isSelf, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Only language and description are refreshed; name, office location, join policy and
            // button states keep the values set by UpdateGuideBasicInfo.
            SetLanguageType(guildeInfo.m_languageType, resDict);
            SetManifestoOrAnnouncementDesc(isSelf ? guildeInfo.m_announcement : guildeInfo.m_manifesto);
        }

        /// <summary>
        /// ÉèÖÃ¹«»áÐûÑÔ
        /// </summary>
        public void SetManifestoOrAnnouncementDesc(string desc)
        {
            m_manifestoOrAnnouncementDescText.text = desc;
        }

        /// <summary>
        /// ÉèÖÃÃû×Ö£¨×åÃû+Ãû×Ö£©
        /// </summary>
        public void SetName(string codeName, string guildName)
        {
            // For example, code name "ABC" and name "Stars" display as "[ABC]Stars".
            m_nameText.text = string.Format("[{0}]{1}", codeName, guildName);
        }

        /// <summary>
        /// ÉèÖÃÍÁÔÒ°´Å¥µÄ×´Ì¬
        /// </summary>
        public void SetRelationshipButtonState(bool isGray)
        {
            // True selects the "Gray" state and false selects "Normal".
            m_relationshipButtonStateCtrl.SetToUIStateExtra(isGray ? StateGray : StateNormal);
        }

        /// <summary>
        /// ÉèÖÃÉêÇëºìµã
        /// </summary>
        public void SetApplyRedPoint(bool display)
        {
            UnityUtil.SetGameObjectActive(m_applyRedPoint, display);
        }
        /// <summary>
        /// ÉèÖÃÏûÏ¢ºìµã
        /// </summary>
        public void SetMessageRedPoint(bool display)
        {
            UnityUtil.SetGameObjectActive(m_messageRedPoint, display);
        }
        /// <summary>
        /// ÉèÖÃ¹ÜÀíºìµã
        /// </summary>
        public void SetManagementRedPoint(bool display)
        {
            UnityUtil.SetGameObjectActive(m_managementRedPoint, display);
        }

        /// <summary>
        /// »ñÈ¡ÉèÖÃ¹«»á¹ØÏµÅäÖÃÃæ°åµÄÎ»ÖÃ
        /// </summary>
        public Vector3 GetSetRelationShipPanelPos()
        {
            // Returns the dummy's world position, so a relationship panel can be placed over that
            // anchor regardless of layout or scaling.
            return m_setRelationShipPanelDummy.position;
        }

        /// <summary>
        /// ¸üÐÂ¹«»á×î½üÏûÏ¢ÁÐ±í
        /// </summary>
        public void UpdateRecentMessageGuildMomentsBriefInfos(List<GuildMomentsInfo> briefInfos)
        {
            // Counts the moments shown so far; for example, with five entries where only 0, 2, 3
            // and 4 are flagged, entries 0, 2 and 3 fill slots 0 to 2 and the loop stops at entry
            // 4.
            int showCount = 0;
            for (int i = 0; i < briefInfos.Count; i++)
            {
                if (showCount >= MaxRecentMessageGuildMomentsBriefInfoNumber)
                {
                    break;
                }
                // Entries not flagged for the summary take no slot and do not count toward the
                // cap.
                if (!briefInfos[i].m_isShowInSummary)
                {
                    continue;
                }
                // A new clone is made only when the pool has no item for this slot yet;
                // worldPositionStays false lets the clone take its layout from
                // m_recentMessageContent.
                if (m_guildMomentsBriefItemUICtrlList.Count <= showCount)
                {
                    var item = Object.Instantiate(m_recentMessageGuildMomentsBriefItem.gameObject, m_recentMessageContent, false);
                    var guildMomentsItemUiCtrl = item.GetComponent<GuildInfoGuildMomentsBriefItemUIController>();
                    m_guildMomentsBriefItemUICtrlList.Add(guildMomentsItemUiCtrl);
                }
                var itemUiCtrl = m_guildMomentsBriefItemUICtrlList[showCount];
                // Reactivated on every use, because clones start inactive and an earlier call may
                // have hidden this item.
                UnityUtil.SetGameObjectActive(itemUiCtrl.gameObject, true);
                itemUiCtrl.UpdateMomentsBriefItem(briefInfos[i]);
                showCount++;
            }
            // Hides leftover pooled items; for example, if the last call showed 3 moments and this
            // one shows 1, slots 1 and 2 are hidden, and an empty list hides them all.
            for (int i = showCount; i < m_guildMomentsBriefItemUICtrlList.Count; i++)
            {
                UnityUtil.SetGameObjectActive(m_guildMomentsBriefItemUICtrlList[i].gameObject, false);
            }
        }

        /// <summary>
        /// Builds a process that plays "Show" or "Close" on the panel's root state controller;
        /// nothing is played until the caller runs the returned process.
        /// </summary>
        public UIProcess GetGuildInfoPanelUIProcess(bool isShow, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_stateCtrl, isShow ? "Show" : "Close", isImmediateComplete, allowToRefreshSameState));
        }

        public UIProcess GetOfficeeExplainPanelUIProcess(bool isShow, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_officeIntroducePanelstateCtrl, isShow ? "Show" : "Close", isImmediateComplete, allowToRefreshSameState));
        }
        /// <summary>
        /// Unlike the other two panel processes, this one uses the state names "PanelOpen" and
        /// "PanelClose".
        /// </summary>
        public UIProcess GetEvaluateScoreTipPanelUIProcess(bool isShow, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_evaluateScoreTipPanelStateCtrl, isShow ? "PanelOpen" : "PanelClose", isImmediateComplete,
                    allowToRefreshSameState));
        }

        private void SetButtonState(bool isSelf)
        {
            // Only the viewer's own guild gets the normal diplomacy and member buttons; any other
            // guild gets both in the gray state.
            var stateName = isSelf ? StateNormal : StateGray;
            m_diplomacyButtonStateCtrl.SetToUIStateExtra(stateName);
            m_memberButtonStateCtrl.SetToUIStateExtra(stateName);
        }

        private void SetGuideMemberCount(int count, int maxCount)
        {
            m_memberCountText.text = string.Format("{0}/{1}", count, maxCount);
        }

        private void SetOccupySolorSystemCount(int count)
        {
            m_occupySolorSystemCountText.text = count.ToString();
        }

        private void SetEvaluateScore(int score)
        {
            m_evaluateScoreText.text = score.ToString();
        }

        private void SetLanguageType(GuildAllianceLanguageType languageType, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Looks up the language config by the enum's integer value and displays its name
            // string from the default string table.
            var config = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildAllianceLanguageTypeInfo((int)languageType);
            // An unknown language type clears the language text, so no previous guild's language
            // stays.
            if (config != null)
            {
                m_languageText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(config.NameStrKey);
            }
            else
            {
                m_languageText.text = string.Empty;
            }
        }

        private void SetJoinPolicy(GuildJoinPolicy policy)
        {
            // Only AutoJoin and NeedConfirm have texts; any other policy value leaves
            // m_joinPolicyText unchanged.
            switch (policy)
            {
                case GuildJoinPolicy.AutoJoin:
                    m_joinPolicyText.text =
                        StringFormatUtil.GetStringInStringTableWithId(
                            StringTableId.StringTableId_GuildJoinPolicy_AutoJoin);
                    break;
                case GuildJoinPolicy.NeedConfirm:
                    m_joinPolicyText.text =
                        StringFormatUtil.GetStringInStringTableWithId(
                            StringTableId.StringTableId_GuildJoinPolicy_NeedConfirm);
                    break;
            }
        }

        private void SetOfficeLocation(int solarSystemId)
        {
            // When the solar system id has no GDB entry, the office area switches to its "None"
            // state and returns, so the location text is left untouched.
            var ssInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemId);
            if (ssInfo == null)
            {
                m_officeStateCtrl.SetToUIStateExtra("None");
                return;
            }
            // The starfield and its name are looked up, but only the solar system name reaches the
            // displayed text.
            var starfield = ConfigDataHelper.GDBDataLoader.GetOwnerStarfieldBySolarSystemId(solarSystemId);
            var starfieldName = StarMapUIHelper.GetStarfieldName(starfield);
            m_officeStateCtrl.SetToUIStateExtra("Have");

            var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var solarSystemName = StarMapUIHelper.GetSolarSystemName(ssInfo);
            // The jump count stays 0 when the current player context is not a
            // ProjectXPlayerContext; otherwise it is the jump distance from the player character's
            // current solar system to the office system.
            var distance = 0;
            if (projectXPlayerContext != null)
            {
                distance = projectXPlayerContext.GetGDBHelper().CalcSolarSystemJumpDistance(projectXPlayerContext.GetLBCharacter().GetSolarSystemId(), solarSystemId);
            }
            // The string-table entry is a format string that receives the jump distance as its
            // argument; the result is appended in brackets after the system name.
            var str = string.Format(
                StringFormatUtil.GetStringInStringTableWithId(
                    StringTableId.StringTableId_NavigationJumpCountInfo),
                distance);
            m_officeLocationText.text = string.Format("{0}[{1}]", solarSystemName, str);
        }

        /// <summary>
        /// ÉèÖÃÖûÇë¹«»á¸öÊýº¬ÓÐÏÔÊ¾ÏÞÖÆ
        /// </summary>
        public void SetInvitationCountNotice(int count)
        {
            // The badge is shown only for a positive count, but the text is updated either way;
            // ConvertCountClampToString is given 99 as the clamp limit for large counts.
            m_allianceInvitationNotice.SetActive(count > 0);
            m_allianceInvitationCountText.text = StringFormatUtil.ConvertCountClampToString(count, 99);
        }
    }
}
