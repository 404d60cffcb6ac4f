/*
 * Shows a star-map panel with the infection progress as a percentage label and fill bar. It also
 * shows a self-healing countdown measured against the player's current server time, or a "not
 * valid" label when no healing time applies. Clicks on the info button are forwarded to
 * subscribers of EventOnInfoButtonClick. The listener for those clicks is registered once the
 * AutoBind fields are bound. The panel's Show and Close transitions are wrapped as UIProcess
 * objects so callers can schedule them with other UI effects.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ProjectX.PlayerContext;
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    public class StarMapInfectDetailUIController : UIControllerBase
    {
        public event Action EventOnInfoButtonClick;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./InfectInfoRoot/InfectProgressRoot/InfectProgressInfo", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_infectProgressText;
        [AutoBind("./InfectInfoRoot/InfectProgressRoot/InfectProgressBar/ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_infectProgressImage;
        [AutoBind("./InfectInfoRoot/InfectSelfHealingRoot/InfectSelfHealingTime", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_infectSelfHealingTimeText;
        [AutoBind("./InfectInfoRoot/InfectSelfHealingRoot/InfectSelfHealingNotValid", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_infectSelfHealingNotValidText;
        [AutoBind("./InfectInfoRoot/InfoButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_infectInfoButton;

        protected override void OnBindFiledsCompleted()
        {
            // The listener is looked up by the field's name, so it has to be registered after the
            // AutoBind fields are filled in and before the base call finishes setup.
            base.SetButtonClickListener("m_infectInfoButton", new Action<UIControllerBase>(this.OnInfoButtonClick));
            base.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        public void SetSolarSystemInfectUIInfo(float infectProgress, DateTime selfHealingTime)
        {
            // The percentage is truncated and then raised to at least 1: 0.257 gives 25%, while
            // 0.004 becomes 0 and then shows as 1%. The fill bar at the next step still uses the
            // raw value.
            int progressPercent = Mathf.Max((int) (infectProgress * 100f), 1);
            this.m_infectProgressText.text = string.Format("{0}%", progressPercent.ToString());
            this.m_infectProgressImage.fillAmount = infectProgress;
            // DateTime.MaxValue marks "no self-healing time". Only the countdown text or the
            // not-valid text is active at any one time.
            if (selfHealingTime != DateTime.MaxValue)
            {
                this.m_infectSelfHealingTimeText.gameObject.SetActive(true);
                this.m_infectSelfHealingNotValidText.gameObject.SetActive(false);
                // The remaining time is the healing time minus the current server time, converted
                // to display text.
                this.m_infectSelfHealingTimeText.text = StringFormatUtil.ConvertTimpSpanToString(selfHealingTime - this.PlayerCtx.GetCurrServerTime());
            }
            else
            {
                this.m_infectSelfHealingTimeText.gameObject.SetActive(false);
                this.m_infectSelfHealingNotValidText.gameObject.SetActive(true);
            }
        }

        private void OnInfoButtonClick(UIControllerBase ctrl)
        {
            // Copying the event to a local first means the null check and the call see the same
            // delegate, even if a handler unsubscribes in between.
            Action eventOnInfoButtonClick = this.EventOnInfoButtonClick;
            if (eventOnInfoButtonClick != null)
            {
                eventOnInfoButtonClick();
            }
        }

        private ProjectXPlayerContext PlayerCtx =>
            (GameManager.Instance.PlayerContext as ProjectXPlayerContext);

        public UIProcess CreateInfectDetailWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState = true, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            // A single effect entry on the root state controller selects the "Show" state when
            // isShow is true and "Close" otherwise. The other flags are passed through unchanged.
            UIPlayingEffectInfo[] playEffectInfos = new UIPlayingEffectInfo[] { new UIPlayingEffectInfo(this.m_stateCtrl, !isShow ? "Close" : "Show", immediateComplete, allowToRefreshSameState) };
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, playEffectInfos);
        }
    }
}
