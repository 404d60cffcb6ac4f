/*
 * Hosts the ranking window. It binds the close, back and three tab buttons and turns their clicks
 * into parameterless events. It also finds or creates the controllers for the total and single
 * ranking panels. UpdateRankingListUI maps a list type to exactly one selected tab and unselects
 * the other two. Other code reaches the panels through m_totalRankingUICtrl and
 * m_singleRankingUICtrl, which are set during binding and stay null when a panel object is missing
 * or no controller could be made.
 */
using System;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The ranking window: the personal, guild and alliance tabs, the close and back buttons, and
    /// its two panels, the overview of all lists and one whole list.
    /// </summary>
    public class RankingListUIController : UIControllerBase
    {
        /// <summary>
        /// These state names are applied to each tab's state controller.
        /// </summary>
        private const string SelectState = "Select";
        private const string UnSelectState = "UnSelect";

        [AutoBind("", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_windowsStateCtrl;

        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx CloseButton;
        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx BackButton;

        /// <summary>
        /// Each toggle is bound twice, as a ButtonEx for its clicks and as a
        /// CommonUIStateController for its selected look.
        /// </summary>
        [AutoBind("./ToggleGroup/PersonToggle", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx PersonRankingButton;
        [AutoBind("./ToggleGroup/PersonToggle", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_personTabStateCtrl;
        [AutoBind("./ToggleGroup/GuildToggle", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx GuildRankingButton;
        [AutoBind("./ToggleGroup/GuildToggle", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_guildTabStateCtrl;
        [AutoBind("./ToggleGroup/AllianceToggle", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx AllianceRankingButton;
        [AutoBind("./ToggleGroup/AllianceToggle", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_allianceTabStateCtrl;

        [AutoBind("./TotalRankingPanel", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_totalRankingPanel;
        [AutoBind("./SingleRankingPanel", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_singleRankingPanel;

        /// <summary>
        /// These are assigned in OnBindFiledsCompleted. Read them only after binding, and check
        /// them for null.
        /// </summary>
        public RankingListTotalRankingUIController m_totalRankingUICtrl;
        public RankingListSingleRankingUIController m_singleRankingUICtrl;

        public event Action EventOnPersonRankingToggleClick;
        public event Action EventOnGuildRankingToggleClick;
        public event Action EventOnAllianceRankingToggleClick;
        public event Action EventOnCloseButtonClick;
        public event Action EventOnBackButtonClick;

        protected override void OnBindFiledsCompleted()
        {
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            // This runs after base.OnBindFiledsCompleted, so the panel fields are already bound.
            m_totalRankingUICtrl = GetOrAddPanelCtrl<RankingListTotalRankingUIController>(m_totalRankingPanel);
            m_singleRankingUICtrl = GetOrAddPanelCtrl<RankingListSingleRankingUIController>(m_singleRankingPanel);

            // The strings match the names of the ButtonEx fields declared above. Each lambda reads
            // the event field when the click happens, so handlers subscribed after binding are
            // still raised.
            SetButtonClickListener("CloseButton", ctrl => Raise(EventOnCloseButtonClick));
            SetButtonClickListener("BackButton", ctrl => Raise(EventOnBackButtonClick));
            SetButtonClickListener("PersonRankingButton", ctrl => Raise(EventOnPersonRankingToggleClick));
            SetButtonClickListener("GuildRankingButton", ctrl => Raise(EventOnGuildRankingToggleClick));
            SetButtonClickListener("AllianceRankingButton", ctrl => Raise(EventOnAllianceRankingToggleClick));
        }

        public void SetBackButtonUIActive(bool isActive)
        {
            UnityUtil.SetGameObjectActive(BackButton.gameObject, isActive);
        }

        /// <summary>
        /// Selects the tab the list belongs to: the four player lists are the personal tab.
        /// </summary>
        public void UpdateRankingListUI(RankingListType type)
        {
            // KillRecordCount gives isPerson true, and GuildEvaluateScore selects only the guild
            // tab. Any type other than these two selects the personal tab.
            bool isGuild = type == RankingListType.GuildEvaluateScore;
            bool isAlliance = type == RankingListType.AllianceEvaluateScore;
            bool isPerson = !isGuild && !isAlliance;
            m_personTabStateCtrl.SetToUIStateExtra(isPerson ? SelectState : UnSelectState, false, true, null);
            m_guildTabStateCtrl.SetToUIStateExtra(isGuild ? SelectState : UnSelectState, false, true, null);
            m_allianceTabStateCtrl.SetToUIStateExtra(isAlliance ? SelectState : UnSelectState, false, true, null);
        }

        /// <summary>
        /// The panel's controller: the one on it, else one added and bound now.
        /// </summary>
        private T GetOrAddPanelCtrl<T>(GameObject panel) where T : UIControllerBase
        {
            if (panel == null)
            {
                return null;
            }
            // An existing controller on the panel is returned as it is, without a second
            // BindFields call.
            var ctrl = panel.GetComponent<T>();
            if (ctrl == null)
            {
                // The as-cast returns null if the added component is not a T. In that case
                // BindFields is skipped and null is returned.
                ctrl = PrefabControllerBase.AddControllerToGameObject(panel, null, new TypeDNName(typeof(T)), typeof(T).Name) as T;
                if (ctrl != null)
                {
                    ctrl.BindFields();
                }
            }
            return ctrl;
        }

        private static void Raise(Action evt)
        {
            // An event with no subscribers is null, so invoking it without this check would throw.
            if (evt != null)
            {
                evt();
            }
        }
    }
}
