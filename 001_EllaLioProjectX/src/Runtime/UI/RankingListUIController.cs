using System;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The frame of the ranking screen: the personal, guild and alliance tabs, the close and
    /// back buttons, and the overview and single list panels inside it.
    /// </summary>
    public class RankingListUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_windowsStateCtrl;
        [AutoBind("./TotalRankingPanel", AutoBindAttribute.InitState.NotInit, false)]
        public RankingListTotalRankingUIController m_totalRankingUICtrl;
        [AutoBind("./SingleRankingPanel", AutoBindAttribute.InitState.NotInit, false)]
        public RankingListSingleRankingUIController m_singleRankingUICtrl;
        [AutoBind("./ToggleGroup/PersonRankingToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx PersonRankingToggle;
        [AutoBind("./ToggleGroup/GuildRankingToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx GuildRankingToggle;
        [AutoBind("./ToggleGroup/AllianceRankingToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx AllianceRankingToggle;
        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;
        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BackButton;

        public event Action EventOnPersonRankingToggleClick;
        public event Action EventOnGuildRankingToggleClick;
        public event Action EventOnAllianceRankingToggleClick;
        public event Action EventOnCloseButtonClick;
        public event Action EventOnBackButtonClick;

        // Set while the tabs are moved to match the shown list, so that doing so reports nothing.
        private bool m_isUpdatingToggles;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            PersonRankingToggle.onValueChanged.AddListener((isOn) => RaiseToggleEvent(isOn, EventOnPersonRankingToggleClick));
            GuildRankingToggle.onValueChanged.AddListener((isOn) => RaiseToggleEvent(isOn, EventOnGuildRankingToggleClick));
            AllianceRankingToggle.onValueChanged.AddListener((isOn) => RaiseToggleEvent(isOn, EventOnAllianceRankingToggleClick));
            CloseButton.onClick.AddListener(() =>
            {
                if (EventOnCloseButtonClick != null)
                {
                    EventOnCloseButtonClick();
                }
            });
            BackButton.onClick.AddListener(() =>
            {
                if (EventOnBackButtonClick != null)
                {
                    EventOnBackButtonClick();
                }
            });
        }

        public void SetBackButtonUIActive(bool isActive)
        {
            BackButton.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// Turns on the tab of the group the list belongs to: the guild list, the alliance list,
        /// or else the personal tab.
        /// </summary>
        public void UpdateRankingListUI(RankingListType type)
        {
            m_isUpdatingToggles = true;
            GuildRankingToggle.isOn = type == RankingListType.GuildEvaluateScore;
            AllianceRankingToggle.isOn = type == RankingListType.AllianceEvaluateScore;
            PersonRankingToggle.isOn = type != RankingListType.GuildEvaluateScore && type != RankingListType.AllianceEvaluateScore;
            m_isUpdatingToggles = false;
        }

        private void RaiseToggleEvent(bool isOn, Action toggleEvent)
        {
            if (isOn && !m_isUpdatingToggles && toggleEvent != null)
            {
                toggleEvent();
            }
        }
    }
}
