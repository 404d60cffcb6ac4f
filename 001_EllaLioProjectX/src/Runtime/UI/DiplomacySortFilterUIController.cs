/*
 * Drives the diplomacy list's sort-filter panel. Player, Guild and Alliance are bit flags that can
 * be combined, and the All button stands for all three at once. Button clicks only raise
 * EventOnSortFilterChanged with the clicked flag or the full combination. m_currFilter changes
 * only through SetAllFilterButtonState, which replaces it, and SetNewFilterByChangingFilter, which
 * toggles flags and never clears the last selected one. Both keep each button's Select or Unselect
 * state in line with the flags through SetSingleFilterButtonState, while
 * GetSortFilterPanelUIProcess opens or closes the panel itself.
 */
using System;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DiplomacySortFilterUIController : UIControllerBase
    {
        private const string StatePanelOpen = "PanelOpen";
        private const string StatePanelClose = "PanelClose";
        /// <summary>
        /// Combined value for the All button; SetSingleFilterButtonState matches it as its own
        /// case.
        /// </summary>
        const DiplomacyItemType AllFilter=DiplomacyItemType.Player|DiplomacyItemType.Guild|DiplomacyItemType.Alliance;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        [AutoBind("./All", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_sortAllButton;
        [AutoBind("/Player", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_sortPlayerButton;
        [AutoBind("./Guild", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_sortGuildButton;
        [AutoBind("./Alliance", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_sortAllianceButton;

        /// <summary>
        /// Bound at the same paths as the buttons above; these controllers give each button its
        /// Select or Unselect state.
        /// </summary>
        [AutoBind("./All", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_sortAllButtonStateCtrl;
        [AutoBind("/Player", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_sortPlayerButtonStateCtrl;
        [AutoBind("./Guild", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_sortGuildButtonStateCtrl;
        [AutoBind("./Alliance", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_sortAllianceButtonStateCtrl;

        private bool m_isSortFilterPanelShow;
        public event Action<DiplomacyItemType> EventOnSortFilterChanged;
        /// <summary>
        /// Current filter flags, returned by GetFilter. The click handlers leave it unchanged.
        /// </summary>
        private DiplomacyItemType m_currFilter;
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // The panel starts closed, which matches m_isSortFilterPanelShow keeping its default
            // of false.
            m_stateCtrl.SetToUIStateExtra(StatePanelClose, true, true, null);
            SetButtonClickListener("m_sortPlayerButton", OnPlayerButtonClick);
            SetButtonClickListener("m_sortGuildButton", OnGuildButtonClick);
            SetButtonClickListener("m_sortAllianceButton", OnAllianceButtonClick);
            SetButtonClickListener("m_sortAllButton", OnAllButtonClick);
        }


        public UIProcess GetSortFilterPanelUIProcess(bool isShow, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
            m_isSortFilterPanelShow = isShow;
            return UIProcessFactory.CreateCommonUIStateEffectProcess(
                    UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(
                    m_stateCtrl, isShow ? StatePanelOpen : StatePanelClose, isImmediateComplete, allowToRefreshSameState)
                );
        }

        /// <summary>
        /// Returns true only when every bit of containFilterType is set in sourceFilterType. For
        /// example, Player|Guild contains Player but not AllFilter, because Alliance is missing.
        /// </summary>
        public static bool HasItemFilterType(DiplomacyItemType sourceFilterType, DiplomacyItemType containFilterType)
        {
            return (sourceFilterType & containFilterType) == containFilterType;
        }
        public bool IsSortFilterPanelShow()
        {
            return m_isSortFilterPanelShow;

        }

        public void SetAllFilterButtonState(DiplomacyItemType filterType)
        {
            m_currFilter = filterType;
            // Every defined enum value except NoneType is passed on. SetSingleFilterButtonState
            // ignores any value other than the three flags and AllFilter.
            foreach (DiplomacyItemType itemType in Enum.GetValues(typeof(DiplomacyItemType)))
            {
                if (itemType == DiplomacyItemType.NoneType)
                {
                    continue;
                }
                SetSingleFilterButtonState(itemType, HasItemFilterType(filterType, itemType));
            }
            // The All button is set explicitly and shows Select only when all three flags are
            // present.
            SetSingleFilterButtonState(DiplomacyItemType.Player | DiplomacyItemType.Guild | DiplomacyItemType.Alliance, HasItemFilterType(filterType, DiplomacyItemType.Player | DiplomacyItemType.Guild | DiplomacyItemType.Alliance));
        }
        /// <summary>
        /// 点击切换新的过滤条件
        /// </summary>
        public bool SetNewFilterByChangingFilter(DiplomacyItemType filterType)
        {
            // Returns false and changes nothing when the click would remove the only selected
            // flag. Otherwise it applies the change and returns true; a value matching no case
            // also returns true, with nothing changed.
            switch (filterType)
            {
                case DiplomacyItemType.Player:
                case DiplomacyItemType.Guild:
                case DiplomacyItemType.Alliance:
                    // Masks m_currFilter to the three flags. Equality means filterType is the only
                    // flag left, for example current Guild with a Guild click.
                    if (((DiplomacyItemType.Player | DiplomacyItemType.Guild | DiplomacyItemType.Alliance) & m_currFilter) == filterType)
                    {
                        return false;
                    }

                    // Toggles the clicked flag. Clearing it with ~filterType keeps any other bits,
                    // so Player|Guild with a Player click becomes Guild.
                    if (HasItemFilterType(m_currFilter, filterType))
                    {
                        DiplomacyItemType reverseBitType = ~filterType;
                        m_currFilter = reverseBitType & m_currFilter;
                        SetSingleFilterButtonState(filterType, false);
                    }
                    else
                    {
                        m_currFilter |= filterType;
                        SetSingleFilterButtonState(filterType, true);
                    }
                    // The All button follows whether all three flags are now set; for example,
                    // adding Alliance to Player|Guild selects it.
                    SetSingleFilterButtonState(AllFilter, HasItemFilterType(m_currFilter, AllFilter));
                    break;
                case DiplomacyItemType.Player | DiplomacyItemType.Guild | DiplomacyItemType.Alliance:
                    // Clicking All when all three flags are set leaves only Guild selected, so the
                    // filter never becomes empty. The Guild button is not touched and keeps its
                    // Select state.
                    if (HasItemFilterType(m_currFilter, filterType))
                    {
                        m_currFilter &= ~(DiplomacyItemType.Player | DiplomacyItemType.Alliance);
                        SetSingleFilterButtonState(DiplomacyItemType.Player, false);
                        SetSingleFilterButtonState(DiplomacyItemType.Alliance, false);
                        SetSingleFilterButtonState(AllFilter, false);
                    }
                    else
                    {
                        // Otherwise all three flags are added and every button is selected.
                        m_currFilter |= filterType;
                        SetSingleFilterButtonState(DiplomacyItemType.Player, true);
                        SetSingleFilterButtonState(DiplomacyItemType.Guild, true);
                        SetSingleFilterButtonState(DiplomacyItemType.Alliance, true);
                        SetSingleFilterButtonState(AllFilter, true);
                    }
                    break;

            }
            return true;
        }

        public DiplomacyItemType GetFilter()
        {
            return m_currFilter;
        }

        /// <summary>
        /// The click handlers only report the requested value; the filter and the button states are
        /// not changed here.
        /// </summary>
        void OnAllButtonClick(UIControllerBase ctrl)
        {
            if (EventOnSortFilterChanged != null)
            {
                EventOnSortFilterChanged(DiplomacyItemType.Player | DiplomacyItemType.Guild | DiplomacyItemType.Alliance);
            }
        }
        void OnPlayerButtonClick(UIControllerBase ctrl)
        {
            if (EventOnSortFilterChanged != null)
            {
                EventOnSortFilterChanged(DiplomacyItemType.Player);
            }
        }

        void OnGuildButtonClick(UIControllerBase ctrl)
        {
            if (EventOnSortFilterChanged != null)
            {
                EventOnSortFilterChanged(DiplomacyItemType.Guild);
            }
        }
        void OnAllianceButtonClick(UIControllerBase ctrl)
        {
            if (EventOnSortFilterChanged != null)
            {
                EventOnSortFilterChanged(DiplomacyItemType.Alliance);
            }
        }

        private void SetSingleFilterButtonState(DiplomacyItemType filterType, bool isOn)
        {
            // A value matching no case, such as NoneType, changes no button.
            string stateName = isOn ? "Select" : "Unselect";
            switch (filterType)
            {
                case DiplomacyItemType.Player:
                    m_sortPlayerButtonStateCtrl.SetToUIStateExtra(stateName, false, false, null);
                    break;
                case DiplomacyItemType.Alliance:
                    m_sortAllianceButtonStateCtrl.SetToUIStateExtra(stateName, false, false, null);
                    break;
                case DiplomacyItemType.Guild:
                    m_sortGuildButtonStateCtrl.SetToUIStateExtra(stateName, false, false, null);
                    break;
                case DiplomacyItemType.Player | DiplomacyItemType.Guild | DiplomacyItemType.Alliance:
                    m_sortAllButtonStateCtrl.SetToUIStateExtra(stateName, false, false, null);
                    break;
            }
        }
    }
}
