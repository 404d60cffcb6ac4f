/*
 * Drives a confirmation panel that shows a money amount with confirm and cancel buttons, plus an
 * info button for a detail sub-panel. Show must run first: it stores the four callbacks, writes
 * the amount, activates the panel and hides the detail panel. Confirm and cancel hide the whole
 * panel before calling their callback, while the two detail buttons only forward to theirs.
 * Opening and closing the detail panel is up to the caller, which plays the UIProcess from
 * GetReverseIntroducePanelUIProcess or GetCloseIntroducePanelUIProcess; both share m_isDetailShow
 * with Show.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    public class GuildTradeOrderRevocationConfirmUIController : UIControllerBase
    {
        /// <summary>
        /// Whether the detail panel was last asked to open; flipped by the reverse process, cleared
        /// by the close process and by Show.
        /// </summary>
        private bool m_isDetailShow;
        private const string PanelOpen = "PanelOpen";
        private const string PanelClose = "PanelClose";
        [AutoBind("./DetailInfoPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController DetailInfoPanelCtrl;
        [AutoBind("./DetailInfoPanel/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DetailCloseButton;
        [AutoBind("./BGImages/ButtonGroup/IconGroup/IconImage/ButtonCollider", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DetailInfoButton;
        [AutoBind("./BGImages/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;
        [AutoBind("./YesButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx YesButton;
        [AutoBind("./TextGroup/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image MoneyIconImage;
        [AutoBind("./TextGroup/NumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MoneyNumberText;
        /// <summary>
        /// Callbacks stored by Show; any of them may be null, so each handler checks before
        /// invoking.
        /// </summary>
        private Action m_onDetailCloseClick;
        private Action m_onDetailClick;
        private Action m_onCancel;
        private Action m_onConfirm;

        /// <summary>
        /// Deactivation comes before the callback, so a callback that calls Show again leaves the
        /// panel visible.
        /// </summary>
        private void OnCancelButtonClick(UIControllerBase uiCtrl)
        {
            UnityUtil.SetGameObjectActive(base.gameObject, false, false);
            if (this.m_onCancel != null)
            {
                this.m_onCancel();
            }
        }

        private void OnConfirmButtonClick(UIControllerBase uiCtrl)
        {
            UnityUtil.SetGameObjectActive(base.gameObject, false, false);
            if (this.m_onConfirm != null)
            {
                this.m_onConfirm();
            }
        }

        /// <summary>
        /// Neither detail handler touches m_isDetailShow or the panel, so any open or close
        /// animation has to come from the callback.
        /// </summary>
        private void OnDetailCloseButtonClick(UIControllerBase ctrl)
        {
            if (this.m_onDetailCloseClick != null)
            {
                this.m_onDetailCloseClick();
            }
        }

        private void OnDetailInfoButtonClick(UIControllerBase ctrl)
        {
            if (this.m_onDetailClick != null)
            {
                this.m_onDetailClick();
            }
        }

        /// <summary>
        /// Each string key is the name of one of the bound ButtonEx fields above, pairing
        /// CloseButton with cancel and YesButton with confirm.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            base.SetButtonClickListener("CloseButton", new Action<UIControllerBase>(this.OnCancelButtonClick), false, "");
            base.SetButtonClickListener("YesButton", new Action<UIControllerBase>(this.OnConfirmButtonClick), false, "");
            base.SetButtonClickListener("DetailInfoButton", new Action<UIControllerBase>(this.OnDetailInfoButtonClick), false, "");
            base.SetButtonClickListener("DetailCloseButton", new Action<UIControllerBase>(this.OnDetailCloseButtonClick), false, "");
        }

        public UIProcess GetCloseIntroducePanelUIProcess()
        {
            this.m_isDetailShow = false;
            return this.GetIntroducePanelUIProcess(false);
        }

        /// <summary>
        /// Wraps one effect on DetailInfoPanelCtrl in a Parallel process: true selects the
        /// PanelOpen state, false selects PanelClose.
        /// </summary>
        private UIProcess GetIntroducePanelUIProcess(bool isShow)
        {
            UIPlayingEffectInfo[] effectlist = new UIPlayingEffectInfo[] { new UIPlayingEffectInfo(this.DetailInfoPanelCtrl, isShow ? "PanelOpen" : "PanelClose", false, false) };
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, effectlist);
        }

        /// <summary>
        /// With the flag false after Show, the first call sets it true and returns the PanelOpen
        /// process, and the second sets it false and returns PanelClose.
        /// </summary>
        public UIProcess GetReverseIntroducePanelUIProcess()
        {
            this.m_isDetailShow = !this.m_isDetailShow;
            return this.GetIntroducePanelUIProcess(this.m_isDetailShow);
        }

        /// <summary>
        /// onCancel may be omitted; moneyNumber is written with plain ToString, so 1500 shows as
        /// 1500 with no grouping.
        /// </summary>
        public void Show(int moneyNumber, Action onDetailClick, Action onDetailCloseClick, Action onConfirm, Action onCancel = null)
        {
            this.MoneyNumberText.text = moneyNumber.ToString();
            this.m_onDetailClick = onDetailClick;
            this.m_onDetailCloseClick = onDetailCloseClick;
            this.m_onCancel = onCancel;
            this.m_onConfirm = onConfirm;
            UnityUtil.SetGameObjectActive(base.gameObject, true, false);
            // The detail panel always starts hidden, and m_isDetailShow is reset to match it so
            // the next toggle opens the panel.
            this.m_isDetailShow = false;
            UnityUtil.SetGameObjectActive(this.DetailInfoPanelCtrl.gameObject, false, false);
        }
    }
}
