/*
 * Drives the rebirth window: it shows the station name, locks the rebirth button for a countdown
 * while a progress bar drains, and relays button clicks to subscribers through
 * EventOnRebirthButtonClick. ActivateRebirthCountDownProcess sets the countdown and Update counts
 * it down every frame. When the countdown ends, Update unlocks the button and sets its visual
 * state back to Normal.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class RebirthUIController : UIControllerBase
    {
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_windowStateCtrl;
        [AutoBind("./DetailPanel/StationNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_stationNameText;
        [AutoBind("./DetailPanel/ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_rebirthCountDownProgressBar;
        [AutoBind("./DetailPanel/ResurgenceButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_rebirthButton;
        [AutoBind("./DetailPanel/ResurgenceButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_rebirthButtonStateCtrl;
        /// <summary>
        /// Kept unchanged during a countdown so Update can compute the bar fraction
        /// remaining/total.
        /// </summary>
        private float m_totalRebirthCountDownSec;
        private float m_remainingRebirthCountDownSec;

        public event Action EventOnRebirthButtonClick;

        protected override void OnBindFiledsCompleted()
        {
            base.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // The listener is looked up by the field's name string, so renaming m_rebirthButton
            // also means changing this literal.
            base.SetButtonClickListener("m_rebirthButton", new Action<UIControllerBase>(this.OnRebirthButtonClick));
        }

        /// <summary>
        /// Locks the button and starts the countdown; Update unlocks it once the remaining time
        /// reaches zero.
        /// </summary>
        public void ActivateRebirthCountDownProcess(float rebirthCountDownSec)
        {
            if (this.m_rebirthButtonStateCtrl != null)
            {
                this.m_rebirthButtonStateCtrl.SetToUIStateExtra("Disable", false, false, null);
            }
            this.m_rebirthButton.interactable = false;
            this.m_remainingRebirthCountDownSec = rebirthCountDownSec;
            this.m_totalRebirthCountDownSec = rebirthCountDownSec;
        }

        public void SetSpaceStationName(string name)
        {
            // The string-table entry is used as a format string with the station name as argument
            // {0}.
            string stringInStringTableWithId = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_PlayerRebirthTips, new object[0]);
            this.m_stationNameText.text = string.Format(stringInStringTableWithId, name);
        }

        /// <summary>
        /// Maps true to the "Show" state and false to the "Close" state on the window's state
        /// controller.
        /// </summary>
        public UIPlayingEffectInfo CreateMainWindownEffectInfo(bool isShow = true) => 
            new UIPlayingEffectInfo(this.m_windowStateCtrl, !isShow ? "Close" : "Show", false, false);

        private void Update()
        {
            // A countdown of zero or less never enters this block, so the button stays
            // non-interactable and the bar is not refreshed.
            if (this.m_remainingRebirthCountDownSec > 0f)
            {
                this.m_remainingRebirthCountDownSec -= Time.deltaTime;
                if (this.m_remainingRebirthCountDownSec <= 0f)
                {
                    // Clamped so the bar below gets exactly 0 rather than a negative fill.
                    this.m_remainingRebirthCountDownSec = 0f;
                    if (this.m_rebirthButtonStateCtrl != null)
                    {
                        this.m_rebirthButtonStateCtrl.SetToUIStateExtra("Normal", false, false, null);
                    }
                    this.m_rebirthButton.interactable = true;
                }
                // With a total of 5 seconds and 2 seconds elapsed, remaining is 3, so the fill is
                // 3/5 = 0.6.
                this.m_rebirthCountDownProgressBar.fillAmount = this.m_remainingRebirthCountDownSec / this.m_totalRebirthCountDownSec;
            }
        }

        public override void Clear()
        {
            // Drops every subscriber so a stopped task's handlers are no longer called after
            // Clear.
            this.EventOnRebirthButtonClick = null;
            base.Clear();
        }

        private void OnRebirthButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnRebirthButtonClick != null)
            {
                this.EventOnRebirthButtonClick();
            }
        }
    }
}
