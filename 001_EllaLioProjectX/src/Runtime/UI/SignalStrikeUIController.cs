/*
 * Builds the signal strike screen where captains are chosen to send to a delegate signal. The
 * caller fills it with UpdateSignalStrikeInfo, which copies the captain list, fills a pooled row
 * for each captain, marks the chosen ones and scrolls. Later choices only need
 * UpdateStrikeShipSelectionState, which works on the list kept from the last fill. A row click
 * reports the row's position in that list through EventOnCaptainItemSelectionButtonClick. Dropdown
 * and allow-in-ship changes are passed on as events, and the main screen, tips window and hit tip
 * window each open or close through a UIProcess playing a "Show" or "Close" state.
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
    /// The screen that sends hired captains to a delegate signal: the signal, the captains to
    /// choose from (sortable, or only the chosen ones), how many ships may go, the confirm tips
    /// window and the signal time hint.
    /// </summary>
    public class SignalStrikeUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;
        [AutoBind("./SignalInfo/SignalNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SignalNameText;
        [AutoBind("./SignalInfo/SignalTimeDetailButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SignalTimeDetailButton;
        [AutoBind("./SignalInfo/AllowInShipButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx AllowInShipButton;
        [AutoBind("./CaptainList/SortDropdown", AutoBindAttribute.InitState.NotInit, false)]
        public Dropdown SortDropdown;
        [AutoBind("./CaptainList/OnlyShowChosenToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx OnlyShowChosenToggle;
        [AutoBind("./CaptainList/Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollRect CaptainScrollRect;
        [AutoBind("./CaptainList/Scroll View/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CaptainItemRoot;
        [AutoBind("./CaptainList/Scroll View/Viewport/Content/CaptainItem", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CaptainItemTemplate;
        [AutoBind("./BottomGroup/ShipCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShipCountText;
        [AutoBind("./BottomGroup/QuickFormButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx QuickFormButton;
        [AutoBind("./BottomGroup/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ConfirmButton;
        [AutoBind("./TipsWindowPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController TipsWindowPanel;
        [AutoBind("./TipsWindowPanel/ContentText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TipsContentText;
        [AutoBind("./TipsWindowPanel/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx TipsCancelButton;
        [AutoBind("./TipsWindowPanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx TipsConfirmButton;
        [AutoBind("./HitTipWindows", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController HitTipWindowsStateCtrl;
        [AutoBind("./HitTipWindows/BGButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx HitTipWindowsBGButton;

        /// <summary>
        /// Raised with the new dropdown index when the player changes it; SetSortType does not
        /// raise it.
        /// </summary>
        public event Action<int> EventOnDropdownChanged;
        /// <summary>
        /// The index is the row's position in the captain list passed to the last
        /// UpdateSignalStrikeInfo.
        /// </summary>
        public event Action<int> EventOnCaptainItemSelectionButtonClick;
        public event Action EventOnAllowInShipButtonClick;

        /// <summary>
        /// Pooled rows: row i shows m_shownCaptainList[i], and rows past the shown count are hidden
        /// rather than destroyed.
        /// </summary>
        private readonly List<SignalStrikeCaptainItemUIController> m_captainItemList = new List<SignalStrikeCaptainItemUIController>();
        /// <summary>
        /// A copy of the caller's list, so selection updates can match rows to captains without the
        /// list being passed again.
        /// </summary>
        private readonly List<LBStaticHiredCaptain> m_shownCaptainList = new List<LBStaticHiredCaptain>();

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // The dropdown index is passed on as it is; the caller decides what each index sorts
            // by.
            SortDropdown.onValueChanged.AddListener((index) =>
            {
                if (EventOnDropdownChanged != null)
                {
                    EventOnDropdownChanged(index);
                }
            });
            AllowInShipButton.onClick.AddListener(() =>
            {
                if (EventOnAllowInShipButtonClick != null)
                {
                    EventOnAllowInShipButtonClick();
                }
            });
        }

        /// <summary>
        /// Shows the sort order without reporting it as a change.
        /// </summary>
        public void SetSortType(int sortType)
        {
            // Setting Dropdown.value fires onValueChanged when the value changes, so the listeners
            // are swapped for an empty event during the set and put back after it.
            var onValueChanged = SortDropdown.onValueChanged;
            SortDropdown.onValueChanged = new Dropdown.DropdownEvent();
            SortDropdown.value = sortType;
            SortDropdown.onValueChanged = onValueChanged;
        }

        /// <summary>
        /// Fills the screen: the signal's name, a row for every captain (the first shown is the
        /// one at startIndex) and the chosen count against the limit. The sprites are looked up in
        /// resDict.
        /// </summary>
        public void UpdateSignalStrikeInfo(LBSignalDelegateBase signal, List<LBStaticHiredCaptain> captainList, List<ulong> selectedCaptainIds,
            int shipCountLimit, Dictionary<string, UnityEngine.Object> resDict, int startIndex)
        {
            // The signal must not be null, since its config supplies the name before anything else
            // is filled.
            SignalNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(signal.GetConfInfo().NameStrKey);
            m_shownCaptainList.Clear();
            if (captainList != null)
            {
                m_shownCaptainList.AddRange(captainList);
            }
            // Each captain's row is created if needed and filled before the hiding loop below, so
            // the pool is already large enough for it.
            for (int i = 0; i < m_shownCaptainList.Count; i++)
            {
                GetCaptainItem(i).UpdateCaptainInfo(m_shownCaptainList[i], resDict);
            }
            // Rows beyond the captain count are turned off; for example, with six rows and four
            // captains, rows 4 and 5 are hidden.
            for (int i = 0; i < m_captainItemList.Count; i++)
            {
                m_captainItemList[i].gameObject.SetActive(i < m_shownCaptainList.Count);
            }
            // Selection is drawn after the rows are filled, so it matches the newly copied list.
            UpdateStrikeShipSelectionState(signal, selectedCaptainIds, shipCountLimit);
            ScrollToItem(startIndex);
        }

        /// <summary>
        /// Marks the chosen captains and shows how many of the allowed ships are chosen.
        /// </summary>
        public void UpdateStrikeShipSelectionState(LBSignalDelegateBase signal, List<ulong> selectedCaptainIds, int shipCountLimit)
        {
            // The count shown is the number of ids passed, even if some of them belong to no row
            // shown here.
            int selectedCount = selectedCaptainIds == null ? 0 : selectedCaptainIds.Count;
            // Both bounds are checked, so a row with no captain, or a captain with no row, is
            // skipped.
            for (int i = 0; i < m_shownCaptainList.Count && i < m_captainItemList.Count; i++)
            {
                LBStaticHiredCaptain captain = m_shownCaptainList[i];
                bool isSelected = selectedCaptainIds != null && selectedCaptainIds.Contains(captain.GetInstanceId());
                // The repair flag comes from the captain's current ship, and in the row's state it
                // wins over the choice.
                m_captainItemList[i].SetSelectionState(captain.GetCurrShip().m_needRepair, isSelected);
            }
            // For example, 2 chosen with a limit of 5 reads "2/5".
            ShipCountText.text = string.Format("{0}/{1}", selectedCount, shipCountLimit);
        }

        public UIProcess CreateMainUIProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode,
                new UIPlayingEffectInfo(m_stateCtrl, isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState));
        }

        /// <summary>
        /// Opens the tips window with the text, or closes it.
        /// </summary>
        public UIProcess ShowTipsWindow(bool isShow, string content = null)
        {
            // On close the panel is not turned off here and its text is kept; only the "Close"
            // state is played.
            if (isShow)
            {
                TipsWindowPanel.gameObject.SetActive(true);
                // A null content clears the text instead of keeping the old message.
                TipsContentText.text = content ?? string.Empty;
            }
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(TipsWindowPanel, isShow ? "Show" : "Close", false, true));
        }

        public UIProcess CreateHitTipUIProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode,
                new UIPlayingEffectInfo(HitTipWindowsStateCtrl, isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState));
        }

        /// <summary>
        /// Scrolls the list so that the row at index is at the top (as far as the list allows).
        /// </summary>
        private void ScrollToItem(int index)
        {
            // With no rows or a single row there is nothing to scroll, and a missing scroll rect
            // is skipped.
            int count = m_shownCaptainList.Count;
            if (CaptainScrollRect == null || count <= 1)
            {
                return;
            }
            index = Mathf.Clamp(index, 0, count - 1);
            // A normalized position of 1 is the top: with 5 rows, index 2 gives 1 - 2/4 = 0.5 and
            // index 4 gives 0, the bottom. Indexes out of range are clamped first.
            CaptainScrollRect.verticalNormalizedPosition = 1f - (float)index / (count - 1);
        }

        private SignalStrikeCaptainItemUIController GetCaptainItem(int index)
        {
            // The callback passed here gives the row its index and connects its click to this
            // screen's handler.
            return CommonUIUtil.GetTemplateListItem(m_captainItemList, index, CaptainItemTemplate, CaptainItemRoot.transform, (item, itemIndex) =>
            {
                item.ItemIndex = itemIndex;
                item.EventOnSelectionButtonClick += OnCaptainItemSelectionButtonClick;
            });
        }

        /// <summary>
        /// Passes the row index on; nothing happens when no one listens.
        /// </summary>
        private void OnCaptainItemSelectionButtonClick(int index)
        {
            if (EventOnCaptainItemSelectionButtonClick != null)
            {
                EventOnCaptainItemSelectionButtonClick(index);
            }
        }
    }
}
