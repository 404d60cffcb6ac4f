/*
 * Drives a tabbed action-plan panel. It holds references to the panel's close button, its five tab
 * toggles and their corner badges, and turns button clicks into a close event or a tab event
 * carrying an ActionPlanTabType. It also exposes methods that an outside caller uses to highlight
 * one tab and to refresh each badge from counts and flags. Click listeners are wired in
 * OnBindFiledsCompleted, after the base class has handled the bound fields. Badge methods map
 * their inputs onto named UI states such as "Red", "Blue" and "None", and in some cases onto a
 * count label.
 */
using System;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ActionPlanManagerUIController : UIControllerBase
    {
        /// <summary>
        /// Invoked with no argument when the close button is clicked; closing the panel is left to
        /// subscribers.
        /// </summary>
        public event Action EventOnCloseButtonClick;
        /// <summary>
        /// Invoked by each of the five tab buttons with the matching ActionPlanTabType. Clicking a
        /// tab does not change the highlight by itself, so a subscriber must call SetSelectedTab to
        /// make the selection visible.
        /// </summary>
        public event Action<ActionPlanTabType> EventOnActionPlanTabClick;
        public event Action EventFactionCreditTabClick;

        /// <summary>
        /// The panel's root state controller, bound at "."; GetBgUIProcess drives its "Show" and
        /// "Close" states.
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_commonUIStateCtrl;

        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_closeButton;

        [AutoBind("./QuestListUIPrefabDummy", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_questListUIDummyPoint;
        [AutoBind("./BranchDummy", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_branchUIDummyPoint;
        [AutoBind("./ActivityUIPrefabDummy", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_activityUIDummyPoint;
        /// <summary>
        /// Each toggle path below is bound twice: once as a CommonUIStateController that
        /// SetSelectedTab switches between "Select" and "UnSelect", and once as the ButtonEx that
        /// raises the tab event.
        /// </summary>
        [AutoBind("./ToggleGroup/StoryToggle", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_storyTabUIStateCtrl;
        [AutoBind("./ToggleGroup/ExploreToggle", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_exploreTabUIStateCtrl;
        [AutoBind("./ToggleGroup/QuestToggle", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_questTabUIStateCtrl;
        [AutoBind("./ToggleGroup/BranchToggle", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_branchTabUIStateCtrl;

        [AutoBind("./ToggleGroup/FactionCreditToggle", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController FactionCreditTabUIStateCtrl;

        [AutoBind("./ToggleGroup/StoryToggle", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_storyTabButton;
        [AutoBind("./ToggleGroup/ExploreToggle", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_exploreTabButton;
        [AutoBind("./ToggleGroup/QuestToggle", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_questTabButton;
        [AutoBind("./ToggleGroup/BranchToggle", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_branchTabButton;
        [AutoBind("./ToggleGroup/FactionCreditToggle", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx FactionCreditToggleTabButton;

        /// <summary>
        /// The story badge is shown and hidden through this GameObject, while its colour is set
        /// through m_storyTabCornerImageUIStateCtrl, which is bound at the same PointGroup path.
        /// </summary>
        [AutoBind("./ToggleGroup/StoryToggle/PointGroup", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_storyTabCornerTipGroup;
        [AutoBind("./ToggleGroup/QuestToggle/PointGroup", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_questTabTipGroupStateCtrl;
        [AutoBind("./ToggleGroup/BranchToggle/PointGroup", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_branchTabTipGroupStateCtrl;
        [AutoBind("./ToggleGroup/FactionCreditToggle/PointGroup", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_FactionCreditTabTipGroupStateCtrl;
        [AutoBind("./ToggleGroup/StoryToggle/PointGroup/CornerImage/QuestCountText",AutoBindAttribute.InitState.NotInit)]
        public Text m_storyTabCountTip;
        [AutoBind("./ToggleGroup/ExploreToggle/PointGroup/CornerImage/QuestCountText",AutoBindAttribute.InitState.NotInit)]
        public Text m_exploreTabCountTip;
        [AutoBind("./ToggleGroup/QuestToggle/PointGroup/CornerImage/QuestCountText",AutoBindAttribute.InitState.NotInit)]
        public Text m_questTabCountTip;
        [AutoBind("./ToggleGroup/BranchToggle/PointGroup/CornerImage/QuestCountText", AutoBindAttribute.InitState.NotInit)]
        public Text m_branchTabCountTip;
        [AutoBind("./ToggleGroup/FactionCreditToggle/PointGroup/CornerImage/QuestCountText", AutoBindAttribute.InitState.NotInit)]
        public Text m_factionTabCountTip;
        [AutoBind("./ToggleGroup/StoryToggle/PointGroup/RedPoint",AutoBindAttribute.InitState.NotInit)]
        public GameObject m_storyTabRedPointTip;
        [AutoBind("./ToggleGroup/ExploreToggle/PointGroup/RedPoint",AutoBindAttribute.InitState.NotInit)]
        public GameObject m_exploreTabRedPointTip;
        /// <summary>
        /// Same object as m_storyTabCornerTipGroup, reached as a state controller, so
        /// UpdateStoryCornerTip can colour the badge after activating it.
        /// </summary>
        [AutoBind("./ToggleGroup/StoryToggle/PointGroup", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_storyTabCornerImageUIStateCtrl;
        /// <summary>
        /// Shares its PointGroup path with m_branchTabTipGroupStateCtrl; this reference only
        /// toggles visibility.
        /// </summary>
        [AutoBind("./ToggleGroup/BranchToggle/PointGroup", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_branchTabCornerTipGroup;
        [AutoBind("./ToggleGroup/FactionCreditToggle/PointGroup", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_factionTabCountTipGroup;

        [AutoBind("./TitleText/HelpIconButton", AutoBindAttribute.InitState.NotInit)]
        public SystemDescriptionController m_systemDescriptionCtrl;

        protected override void OnBindFiledsCompleted()
        {
            // The flag is set before the base call so that it is already in effect while
            // base.OnBindFiledsCompleted runs.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            // Buttons are identified by their field names as strings, so renaming one of these
            // fields also means updating the matching string here.
            SetButtonClickListener("m_closeButton", OnCloseButtonClick);
            SetButtonClickListener("m_storyTabButton", OnActionPlanStoryTabClick);
            SetButtonClickListener("m_exploreTabButton", OnActionPlanExploreTabClick);
            SetButtonClickListener("m_questTabButton", OnActionPlanQuestTabClick);
            SetButtonClickListener("m_branchTabButton", OnActionPlanBranchStoryTabClick);
            SetButtonClickListener("FactionCreditToggleTabButton", OnActionFactionCreditToggleTabClick);
        }

        /// <summary>
        /// Wraps a single effect on the root controller in a parallel process. isShow chooses
        /// between the "Show" and "Close" states, and isImmediate is passed through unchanged. The
        /// caller receives the process and is responsible for running it.
        /// </summary>
        public CommonUIStateEffectProcess GetBgUIProcess(bool isShow, bool isImmediate)
        {
            var uiPlayInfo =
                new UIPlayingEffectInfo(this.m_commonUIStateCtrl, isShow ? "Show" : "Close",false, isImmediate);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { uiPlayInfo });
        }
        public void SetSelectedTab(ActionPlanTabType actionPlanTabType)
        {
            // All five tabs are reset to "UnSelect" before one is selected, so at most one tab
            // ends up highlighted no matter what was selected before.
            m_storyTabUIStateCtrl.SetToUIStateExtra("UnSelect", false, true, null);
            m_exploreTabUIStateCtrl.SetToUIStateExtra("UnSelect", false, true, null);
            m_questTabUIStateCtrl.SetToUIStateExtra("UnSelect", false, true, null);
            m_branchTabUIStateCtrl.SetToUIStateExtra("UnSelect", false, true, null);
            FactionCreditTabUIStateCtrl.SetToUIStateExtra("UnSelect", false, true, null);

            switch (actionPlanTabType)
            {
                case ActionPlanTabType.Story:
                    m_storyTabUIStateCtrl.SetToUIStateExtra("Select", false, true, null);
                    break;
                case ActionPlanTabType.Explore:
                    m_exploreTabUIStateCtrl.SetToUIStateExtra("Select", false, true, null);
                    break;
                case ActionPlanTabType.Quest:
                    m_questTabUIStateCtrl.SetToUIStateExtra("Select", false, true, null);
                    break;
                case ActionPlanTabType.BranchStory:
                    m_branchTabUIStateCtrl.SetToUIStateExtra("Select", false, true, null);
                    break;
                case ActionPlanTabType.FactionCredit:
                    FactionCreditTabUIStateCtrl.SetToUIStateExtra("Select", false, true, null);
                    break;
                default:
                    // An undefined enum value throws here, after every tab has already been
                    // unselected, so the panel is left with no tab highlighted.
                    throw new ArgumentOutOfRangeException(nameof(actionPlanTabType), actionPlanTabType, null);
            }
        }

        public void UpdateQuestCornerTip(int acceptedQuestCount, int unacceptedQuestCount)
        {
            // Unaccepted quests take priority over accepted ones. For example, (accepted 3,
            // unaccepted 5) gives "Red" with the label "5", (3, 0) gives "Blue" with "3", and (0,
            // 0) gives "None" and leaves the label text as it was.
            if (unacceptedQuestCount > 0)
            {
                m_questTabTipGroupStateCtrl.SetToUIStateExtra("Red", false, false, null);
                m_questTabCountTip.text = unacceptedQuestCount.ToString();
            }
            else if (acceptedQuestCount > 0)
            {
                m_questTabTipGroupStateCtrl.SetToUIStateExtra("Blue", false, false, null);
                m_questTabCountTip.text = acceptedQuestCount.ToString();
            }
            else
            {
                m_questTabTipGroupStateCtrl.SetToUIStateExtra("None", false, false, null);
            }
        }

        // 活动计划中主线Tab中的角标
        public void UpdateStoryCornerTip(bool hasUnreceivedStoryReward, int unfinishSubQuestCount)
        {
            // An unclaimed reward takes priority over the count. The "Red" branch does not write
            // the count label, so the label keeps whatever text it last showed. For example,
            // (false, 2) shows "Blue" with "2", and (false, 0) hides the whole badge.
            if (hasUnreceivedStoryReward)
            {
                m_storyTabCornerTipGroup.SetActive(true);
                m_storyTabCornerImageUIStateCtrl.SetToUIStateExtra("Red", false, true, null);
            }
            else if (unfinishSubQuestCount > 0)
            {
                m_storyTabCornerTipGroup.SetActive(true);
                m_storyTabCornerImageUIStateCtrl.SetToUIStateExtra("Blue", false, true, null);
                m_storyTabCountTip.text = unfinishSubQuestCount.ToString();
            }
            else
            {
                m_storyTabCornerTipGroup.SetActive(false);
            }
        }

        // 活动计划中分支主线Tab中的角标
        public void UpdateBranchStoryCornerTip(int tipCount)
        {
            // The badge is visible only for a positive count, and "Red" is the only state ever
            // applied. The label is written even for zero; for example, 0 hides the group but
            // still sets the text to "0".
            m_branchTabCornerTipGroup.SetActive(tipCount>0);
            if (tipCount > 0)
            {
                m_branchTabTipGroupStateCtrl.SetToUIStateExtra("Red", false, true, null);
            }
            m_branchTabCountTip.text = tipCount.ToString();
        }

        // 活动计划中探索Tab中的角标
        public void UpdateExploreCornerTip(bool hasUnreceivedActivityReward)
        {
            // The explore tab has only a red dot, with no count, and it is shown exactly when an
            // activity reward is waiting.
            UnityUtil.SetGameObjectActive(m_exploreTabRedPointTip, hasUnreceivedActivityReward);
        }

        public void UpdateFactionCreditCornerTip(int canAcceptedQuestCount, bool hasWeeklyReward = false)
        {
            // The priority here is the reverse of UpdateQuestCornerTip: a positive count wins and
            // shows "Blue", and the weekly reward shows "Red" only when the count is zero or less.
            // For example, (2, true) gives "Blue" with "2", and (0, true) gives "Red" with the
            // label left untouched.
            if (canAcceptedQuestCount > 0)
            {
                m_FactionCreditTabTipGroupStateCtrl.SetToUIStateExtra("Blue", false, false, null);
                m_factionTabCountTip.text = canAcceptedQuestCount.ToString();
            }
            else if (hasWeeklyReward)
            {
                m_FactionCreditTabTipGroupStateCtrl.SetToUIStateExtra("Red", false, false, null);
            }
            else
            {
                m_FactionCreditTabTipGroupStateCtrl.SetToUIStateExtra("None", false, false, null);
            }
        }

        /// <summary>
        /// The click handlers ignore their UIControllerBase argument and only forward a fixed
        /// event; with no subscriber, the null-conditional call does nothing.
        /// </summary>
        public void OnCloseButtonClick(UIControllerBase go)
        {
            this.EventOnCloseButtonClick?.Invoke();
        }

        public void OnActionPlanStoryTabClick(UIControllerBase go)
        {
            EventOnActionPlanTabClick?.Invoke(ActionPlanTabType.Story);
        }

        public void OnActionPlanExploreTabClick(UIControllerBase go)
        {
            EventOnActionPlanTabClick?.Invoke(ActionPlanTabType.Explore);
        }

        public void OnActionPlanQuestTabClick(UIControllerBase go)
        {
            EventOnActionPlanTabClick?.Invoke(ActionPlanTabType.Quest);
        }

        public void OnActionPlanBranchStoryTabClick(UIControllerBase go)
        {
            EventOnActionPlanTabClick?.Invoke(ActionPlanTabType.BranchStory);
        }

        /// <summary>
        /// Reports the faction-credit tab through the shared tab event with
        /// ActionPlanTabType.FactionCredit, so it goes through the same path as the other four
        /// tabs.
        /// </summary>
        public void OnActionFactionCreditToggleTabClick(UIControllerBase go)
        {
            EventOnActionPlanTabClick?.Invoke(ActionPlanTabType.FactionCredit);
        }
    }
}
