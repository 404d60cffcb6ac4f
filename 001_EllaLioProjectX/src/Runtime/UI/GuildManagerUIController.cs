/*
 * Drives the guild manager's tab bar. It wires each tab button to raise
 * EventOnGuideManagerTabChanged with that tab's GuildManagerTabType, marks the selected tab, and
 * plays the panel's show or close state. It also refreshes the badges on the war, action and
 * benefits buttons. The war and action badge methods read the player's guild logic block and show
 * counts only when the given guild id is the player's own guild and showGuildInfoToOtherState is
 * false. Components are found by hierarchy path through AutoBind.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common.Client;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildManagerUIController : UIControllerBase
    {
        /// <summary>
        /// Root state controller; GetShowOrHideUIProcess switches it between its "Show" and "Close"
        /// states.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_commonUIStateCtrl;

        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_closeButton;

        [AutoBind("./ButtonGroup/GuildInfoButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_guildInfoButton;
        /// <summary>
        /// The button and its state controller are bound from the same path, so both components
        /// must sit on that one object; the same pairing holds for the other tab buttons.
        /// </summary>
        [AutoBind("./ButtonGroup/GuildInfoButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_guildInfoButtonStateCtrl;

        [AutoBind("./ButtonGroup/GuildBenefitsButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_guildBenefitsButton;
        [AutoBind("./ButtonGroup/GuildBenefitsButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_guildBenefitsButtonStateCtrl;
        /// <summary>
        /// Badge for the benefits tab; only UpdateGuildBenefitsRedPoint changes it.
        /// </summary>
        [AutoBind("./ButtonGroup/GuildBenefitsButton/PointGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_guildBenefitsCornerMarkStateCtrl;

        [AutoBind("./ButtonGroup/GuildActionButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_actionButton;
        [AutoBind("./ButtonGroup/GuildActionButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_actionButtonStateCtrl;
        /// <summary>
        /// Badge object for the action tab. UpdateGuildActionCount shows it when counted actions
        /// exist and writes the count into m_actionCount.
        /// </summary>
        [AutoBind("./ButtonGroup/GuildActionButton/PointGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_actionCornerObj;
        [AutoBind("./ButtonGroup/GuildActionButton/PointGroup/CornerImage/QuestCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_actionCount;

        [AutoBind("./ButtonGroup/ManagementButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_fleetManagementButton;
        [AutoBind("./ButtonGroup/ManagementButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_fleetManagementStateCtrl;
        [AutoBind("./ButtonGroup/ManagementButton/PointGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_fleetSubscriptStateCtrl;
        [AutoBind("./ButtonGroup/ManagementButton/PointGroup/CornerImage/QuestCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_fleetSubscriptText;

        [AutoBind("./ButtonGroup/GuildWarButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_guildWarButton;
        [AutoBind("./ButtonGroup/GuildWarButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_guildWarButtonStateCtrl;
        /// <summary>
        /// War badge; UpdateGuildWarButtonPointGroup chooses between its "Red" and "Blue" states.
        /// </summary>
        [AutoBind("./ButtonGroup/GuildWarButton/PointGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_guildWarButtonPointGroupStateCtrl;
        [AutoBind("./ButtonGroup/GuildWarButton/PointGroup/CornerImage/QuestCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_guildWarButtonPointGroupText;

        [AutoBind("./TitleText/HelpIconButton", AutoBindAttribute.InitState.NotInit, false)]
        public SystemDescriptionController m_systemDescriptionCtrl;

        protected static string m_buttonNormalState = "Normal";
        protected static string m_buttonSelectState = "Select";

        /// <summary>
        /// Raised with the clicked tab's type; subscribers decide what switching means, and with no
        /// subscribers a click does nothing.
        /// </summary>
        public event Action<GuildManagerTabType> EventOnGuideManagerTabChanged;

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base method runs, so it is already in effect there.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // The strings repeat the button field names above; keep them matching when a field is
            // renamed.
            SetButtonClickListener("m_guildInfoButton", OnGuildInfoButtonClick);
            SetButtonClickListener("m_guildBenefitsButton", OnGuildBenefitsButtonClick);
            SetButtonClickListener("m_actionButton", OnGuildActionButtonClick);
            SetButtonClickListener("m_fleetManagementButton", OnGuildFleetManagementButton);
            SetButtonClickListener("m_guildWarButton", OnGuildWarButton);
        }

        public UIProcess GetShowOrHideUIProcess(bool isShow, bool isImmediate = false)
        {
            // isImmediate is carried in the effect info; with a single effect, the Parallel
            // process holds just this state change.
            var ctrlEffect = new UIPlayingEffectInfo(m_commonUIStateCtrl, isShow ? "Show" : "Close", false, isImmediate);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, ctrlEffect);
        }

        public void SetToggleGroupVisible(GuildManagerTabType visibleType)
        {
            // Exactly one tab gets "Select" when visibleType matches one of the five; any other
            // value leaves all five at "Normal".
            m_guildInfoButtonStateCtrl.SetToUIStateExtra(visibleType == GuildManagerTabType.GuildInfo ? "Select" : "Normal", false, true);
            m_actionButtonStateCtrl.SetToUIStateExtra(visibleType == GuildManagerTabType.GuildAction ? "Select" : "Normal", false, true);
            m_guildBenefitsButtonStateCtrl.SetToUIStateExtra(visibleType == GuildManagerTabType.GuildBenefits ? "Select" : "Normal", false, true);
            m_fleetManagementStateCtrl.SetToUIStateExtra(visibleType == GuildManagerTabType.GuildFleetManagement ? "Select" : "Normal", false, true);
            m_guildWarButtonStateCtrl.SetToUIStateExtra(visibleType == GuildManagerTabType.GuildWar ? "Select" : "Normal", false, true);
        }

        public void UpdateGuildWarButtonPointGroup(uint guildId, bool showGuildInfoToOtherState)
        {
            ProjectXPlayerContext mPlayerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient mLBGuild = mPlayerCtx.GetLBGuild();
            if (showGuildInfoToOtherState || mLBGuild == null || mLBGuild.GetGuildId() != guildId)
            {
                // This branch only hides the badge object; it is activated again below when
                // unfinished reports exist.
                UnityUtil.SetGameObjectActive(m_guildWarButtonPointGroupStateCtrl.gameObject, false);
                return;
            }

            // Counts reports whose status is anything other than BattleEnd. Example: statuses
            // BattleEnd, other, other give unreadCount 2.
            var guildBattleSimpleReportInfos = mLBGuild.GetGuildBattleSimpleReportInfos();
            var unreadCount = 0;
            foreach (var info in guildBattleSimpleReportInfos)
            {
                if (info.m_status != GuildBattleStatus.BattleEnd)
                {
                    unreadCount++;
                }
            }

            if (unreadCount > 0)
            {
                UnityUtil.SetGameObjectActive(m_guildWarButtonPointGroupStateCtrl.gameObject, true);
                // The red state shows no number. The count text is written only in the blue
                // branch, so otherwise it keeps whatever was last set.
                if (CharacterRedPointHelpher.IsShowGuildWarRedPoint())
                {
                    m_guildWarButtonPointGroupStateCtrl.SetToUIStateExtra("Red", false,
                        true);
                }
                else
                {
                    m_guildWarButtonPointGroupStateCtrl.SetToUIStateExtra("Blue", false,
                        true);
                    // The count is clamped to 1..99, so 150 unfinished reports display as 99.
                    m_guildWarButtonPointGroupText.text = Mathf.Clamp(unreadCount, 1, 99).ToString();
                }
            }
            else
            {
                UnityUtil.SetGameObjectActive(m_guildWarButtonPointGroupStateCtrl.gameObject,
                    false);
            }
        }

        public void UpdateGuildActionCount(uint guildId, bool showGuildInfoToOtherState)
        {
            ProjectXPlayerContext mPlayerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient mLBGuild = mPlayerCtx.GetLBGuild();
            // Hidden first, so every early return and a zero count leave the badge off.
            UnityUtil.SetGameObjectActive(m_actionCornerObj.gameObject, false);
            if (showGuildInfoToOtherState || mLBGuild == null || mLBGuild.GetGuildId() != guildId)
            {
                return;
            }
            var actionInfos = mLBGuild.GetGuildActionInfos();
            var count = 0;
            // Each collection in the dictionary's values is walked, and every action that
            // IsActionFailed rejects is skipped. Example: lists of 2 and 3 actions with one failed
            // give count 4.
            foreach (var infos in actionInfos.Values)
            {
                foreach (var info in infos)
                {
                    if (!GuildActionUITask.IsActionFailed(info))
                    {
                        count++;
                    }
                }
            }

            if (count > 0)
            {
                m_actionCornerObj.gameObject.SetActive(true);
                // Unlike the war badge, this count is not clamped.
                m_actionCount.text = count.ToString();
            }
        }

        public void UpdateGuildBenefitsRedPoint(bool show)
        {
            // The "Red" state is applied only when showing; hiding just deactivates the object and
            // leaves its state as it was.
            if (show)
            {
                m_guildBenefitsCornerMarkStateCtrl.SetToUIStateExtra("Red", true, false);
            }
            UnityUtil.SetGameObjectActive(m_guildBenefitsCornerMarkStateCtrl.gameObject, show);
        }

        /// <summary>
        /// Each click handler ignores the clicked controller and raises the tab event with its own
        /// fixed tab type.
        /// </summary>
        protected void OnGuildInfoButtonClick(UIControllerBase ctrl)
        {
            if (EventOnGuideManagerTabChanged != null)
            {
                EventOnGuideManagerTabChanged(GuildManagerTabType.GuildInfo);
            }
        }

        protected void OnGuildBenefitsButtonClick(UIControllerBase ctrl)
        {
            if (EventOnGuideManagerTabChanged != null)
            {
                EventOnGuideManagerTabChanged(GuildManagerTabType.GuildBenefits);
            }
        }

        protected void OnGuildFleetManagementButton(UIControllerBase ctrl)
        {
            if (EventOnGuideManagerTabChanged != null)
            {
                EventOnGuideManagerTabChanged(GuildManagerTabType.GuildFleetManagement);
            }
        }

        protected void OnGuildWarButton(UIControllerBase ctrl)
        {
            if (EventOnGuideManagerTabChanged != null)
            {
                EventOnGuideManagerTabChanged(GuildManagerTabType.GuildWar);
            }
        }

        protected void OnGuildActionButtonClick(UIControllerBase ctrl)
        {
            if (EventOnGuideManagerTabChanged != null)
            {
                EventOnGuideManagerTabChanged(GuildManagerTabType.GuildAction);
            }
        }

    }
}
