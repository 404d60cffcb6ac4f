/*
 * Drives a quest-finished message box that shows a message with a back-to-station button and a
 * next button, and raises one of two events when either is clicked. Showing and closing go through
 * the main state controller. The show methods return a serial effect process for the caller to
 * run, or null when nothing needs to animate. Button listeners are attached once field binding
 * completes, and Clear drops every subscriber to both events.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SolarSystemQuestFinishMsgBoxUIController : UIControllerBase
    {
        public event Action EventOnBackToStationButtonClick;

        public event Action EventOnNextButtonClick;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_mainStateController;

        [AutoBind("./Detail/IconImage/BackImage", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_backToStationButton;

        [AutoBind("./Detail/Text", AutoBindAttribute.InitState.NotInit)]
        public Text m_msgText;

        [AutoBind("./Detail/IconImage/NextImage", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_nextButton;

        protected override void OnBindFiledsCompleted()
        {
            // Listeners are found by field name, so these strings must match the bound field names
            // exactly.
            base.SetButtonClickListener("m_backToStationButton", new Action<UIControllerBase>(this.OnBackToStationButtonClick));
            base.SetButtonClickListener("m_nextButton", new Action<UIControllerBase>(this.OnNextButtonClick));
            base.OnBindFiledsCompleted();
        }

        public CommonUIStateEffectProcess ShowQuestFinishMsgBox(bool isShow, string msg = "", bool immediateHide = false, bool withBack = true)
        {
            UIPlayingEffectInfo newNeedPlayInfo = null;
            if (isShow)
            {
                base.gameObject.SetActive(true);
                // withBack selects between two states; for example, withBack false plays
                // "ShowWithOutBack", which the name suggests leaves out the back button.
                string toStateName = !withBack ? "ShowWithOutBack" : "ShowWithBack";
                newNeedPlayInfo = new UIPlayingEffectInfo(this.m_mainStateController, toStateName, false, false);
                // The text is set after the effect info is built but before the caller runs the
                // returned process.
                this.m_msgText.text = msg;
            }
            else if (immediateHide)
            {
                // An immediate hide deactivates the object with no close animation and returns
                // null.
                base.gameObject.SetActive(false);
            }
            else if (base.gameObject.activeSelf)
            {
                // Only a box that is currently active plays "Close"; an inactive box falls through
                // to return null, so hiding it twice plays nothing the second time.
                base.gameObject.SetActive(true);
                newNeedPlayInfo = new UIPlayingEffectInfo(this.m_mainStateController, "Close", false, false);
            }
            // Wraps the single effect in a serial process; every branch that built no effect info
            // returns null, so callers must handle null.
            if (newNeedPlayInfo != null)
            {
                return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial, new UIPlayingEffectInfo[]
                {
                    newNeedPlayInfo
                });
            }
            return null;
        }

        public CommonUIStateEffectProcess ShowGotoNextScienceExploreQuestMsgBox(bool isShow, bool immediately = false)
        {
            // Unlike ShowQuestFinishMsgBox, this always returns a process and never touches the
            // GameObject's active flag or the message text; immediately is passed straight to the
            // effect info.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial, new UIPlayingEffectInfo[]
            {
                new UIPlayingEffectInfo(this.m_mainStateController, isShow ? "ShowNext" : "Close", immediately, false)
            });
        }

        public override void Clear()
        {
            // Subscribers are dropped before the base clear, so later clicks raise nothing until
            // new handlers are added.
            this.EventOnBackToStationButtonClick = null;
            this.EventOnNextButtonClick = null;
            base.Clear();
        }

        private void OnBackToStationButtonClick(UIControllerBase ctrl)
        {
            // The click handlers ignore the sender and forward to the event only when it has
            // subscribers.
            if (this.EventOnBackToStationButtonClick != null)
            {
                this.EventOnBackToStationButtonClick();
            }
        }

        private void OnNextButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnNextButtonClick != null)
            {
                this.EventOnNextButtonClick();
            }
        }
    }
}
