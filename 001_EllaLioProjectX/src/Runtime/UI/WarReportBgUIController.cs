/*
 * Runs the war report background panel: it binds the panel's state controller, the back and close
 * buttons, four tab buttons, a state controller for each tab, and four dummy GameObjects, all by
 * child path. Once binding completes, each button's click goes to a private handler that raises
 * the matching public Action if one is assigned, so the owning code decides what a click does. The
 * owner calls UpdateTabSelectState to mark which tab is selected. It calls
 * GetPanelShowOrHideProcess to get a process that plays the panel's Show or Close state.
 */
using System;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class WarReportBgUIController : UIControllerBase
    {
        /// <summary>
        /// Tab button state names; UpdateTabSelectState puts exactly one tab in SelectMode and the
        /// other three in NormalMode.
        /// </summary>
        private const string NormalMode = "Normal";
        private const string SelectMode = "Select";

        /// <summary>
        /// These actions are null until the owner assigns them; the click handlers check for null,
        /// so a click with no listener does nothing.
        /// </summary>
        public Action EventOnBackButtonClick;
        public Action EventOnCloseButtonClick;

        public Action EventOnWarOverviewButtonClick;
        public Action EventOnLossRatioButtonClick;
        public Action EventOnLossShipButtonClick;
        public Action EventOnKillRankingListButtonClick;

        /// <summary>
        /// The "." path binds the state controller on this panel's own object;
        /// GetPanelShowOrHideProcess drives it.
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController PanelStateCtrl;

        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx BackButton;
        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx CloseButton;

        [AutoBind("./ButtonGroup/WarOverviewButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx WarOverviewButton;
        [AutoBind("./ButtonGroup/LossRatioButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx LossRatioButton;
        [AutoBind("./ButtonGroup/LossShipButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx LossShipButton;
        [AutoBind("./ButtonGroup/KillRankingListButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx KillRankingListButton;

        /// <summary>
        /// Binds the same child as WarOverviewButton but takes its CommonUIStateController instead
        /// of its ButtonEx; the next three fields pair with their buttons in the same way.
        /// </summary>
        [AutoBind("./ButtonGroup/WarOverviewButton", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController WarOverviewButtonStateCtrl;
        [AutoBind("./ButtonGroup/LossRatioButton", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController LossRatioButtonStateCtrl;
        [AutoBind("./ButtonGroup/LossShipButton", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController LossShipButtonStateCtrl;
        [AutoBind("./ButtonGroup/KillRankingListButton", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController KillRankingListButtonStateCtrl;

        /// <summary>
        /// Placeholder objects, one per tab, exposed for other code to use; this class does not
        /// read them.
        /// </summary>
        [AutoBind("./GuildPandectUIDummy", AutoBindAttribute.InitState.NotInit)]
        public GameObject WarOverviewDummy;
        [AutoBind("./GuildWarLossUIDummy", AutoBindAttribute.InitState.NotInit)]
        public GameObject LossRatioDummy;
        [AutoBind("./GuildShipLossUIDummy", AutoBindAttribute.InitState.NotInit)]
        public GameObject LossShipDummy;
        [AutoBind("./GuildKillGroupUIDummy", AutoBindAttribute.InitState.NotInit)]
        public GameObject RankingListDummy;

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call so that the flag already holds while the base method runs.
            this.AutoInitLocalizedString = true;

            base.OnBindFiledsCompleted();

            // Each string is the name of one of the bound ButtonEx fields above, and each handler
            // forwards the click to its public action.
            this.SetButtonClickListener("CloseButton", this.OnCloseButtonClick);
            this.SetButtonClickListener("BackButton", this.OnBackButtonClick);
            this.SetButtonClickListener("WarOverviewButton", this.OnWarOverviewButtonClick);
            this.SetButtonClickListener("LossRatioButton", this.OnLossRatioButtonClick);
            this.SetButtonClickListener("LossShipButton", this.OnLossShipButtonClick);
            this.SetButtonClickListener("KillRankingListButton", this.OnKillRankingListButtonClick);
        }

        public CommonUIStateEffectProcess GetPanelShowOrHideProcess(bool isShow, bool isImmediately)
        {
            // isShow chooses the "Show" or "Close" state of the panel controller, and
            // isImmediately is passed through unchanged.
            var panelEffectInfo = new UIPlayingEffectInfo(this.PanelStateCtrl, isShow ? "Show" : "Close", isImmediately, true);

            // The process holds only one effect, so the Parallel mode has nothing else to run
            // alongside it; the caller receives the process and decides when to run it.
            var processPanelParallelExec = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo[] { panelEffectInfo });

            return processPanelParallelExec;
        }

        public void UpdateTabSelectState(WarReportManagerUITask.TabType tabType)
        {
            // Every case writes all four controllers, so a state left over from an earlier
            // selection is always overwritten. For example, LossShip puts LossShipButton in Select
            // and the other three in Normal. A TabType value that matches none of these cases
            // changes nothing.
            switch (tabType)
            {
                // overview
                case WarReportManagerUITask.TabType.WarOverview:
                    this.WarOverviewButtonStateCtrl.SetToUIStateExtra(SelectMode, false, true);
                    this.LossRatioButtonStateCtrl.SetToUIStateExtra(NormalMode, false, true);
                    this.LossShipButtonStateCtrl.SetToUIStateExtra(NormalMode, false, true);
                    this.KillRankingListButtonStateCtrl.SetToUIStateExtra(NormalMode, false, true);
                    break;
                // loss ratio
                case WarReportManagerUITask.TabType.LossRatio:
                    this.WarOverviewButtonStateCtrl.SetToUIStateExtra(NormalMode, false, true);
                    this.LossRatioButtonStateCtrl.SetToUIStateExtra(SelectMode, false, true);
                    this.LossShipButtonStateCtrl.SetToUIStateExtra(NormalMode, false, true);
                    this.KillRankingListButtonStateCtrl.SetToUIStateExtra(NormalMode, false, true);
                    break;
                // ship stat
                case WarReportManagerUITask.TabType.LossShip:
                    this.WarOverviewButtonStateCtrl.SetToUIStateExtra(NormalMode, false, true);
                    this.LossRatioButtonStateCtrl.SetToUIStateExtra(NormalMode, false, true);
                    this.LossShipButtonStateCtrl.SetToUIStateExtra(SelectMode, false, true);
                    this.KillRankingListButtonStateCtrl.SetToUIStateExtra(NormalMode, false, true);
                    break;
                // ranking
                case WarReportManagerUITask.TabType.RankingList:
                    this.WarOverviewButtonStateCtrl.SetToUIStateExtra(NormalMode, false, true);
                    this.LossRatioButtonStateCtrl.SetToUIStateExtra(NormalMode, false, true);
                    this.LossShipButtonStateCtrl.SetToUIStateExtra(NormalMode, false, true);
                    this.KillRankingListButtonStateCtrl.SetToUIStateExtra(SelectMode, false, true);
                    break;
            }
        }

        /// <summary>
        /// The ctrl argument is required by the listener signature but is not used by the handler.
        /// </summary>
        private void OnBackButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnBackButtonClick != null)
            {
                this.EventOnBackButtonClick();
            }
        }

        private void OnCloseButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnCloseButtonClick != null)
            {
                this.EventOnCloseButtonClick();
            }
        }

        private void OnWarOverviewButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnWarOverviewButtonClick != null)
            {
                this.EventOnWarOverviewButtonClick();
            }
        }

        private void OnLossRatioButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnLossRatioButtonClick != null)
            {
                this.EventOnLossRatioButtonClick();
            }
        }

        private void OnLossShipButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnLossShipButtonClick != null)
            {
                this.EventOnLossShipButtonClick();
            }
        }

        private void OnKillRankingListButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnKillRankingListButtonClick != null)
            {
                this.EventOnKillRankingListButtonClick();
            }
        }
    }
}
