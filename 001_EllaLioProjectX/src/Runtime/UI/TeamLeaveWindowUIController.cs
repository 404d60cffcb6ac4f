/*
 * Controls a leave-team confirmation window. It binds a state controller and two buttons, forwards
 * each button click as a parameterless event for the owning UI task, and builds effect info that
 * switches the state controller to its Show or Close state. Clear drops all subscribers.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Runtime.UI;
using System;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TeamLeaveWindowUIController : UIControllerBase
    {
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainStateCtrl;
        [AutoBind("./DetailPanel/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_cancelButton;
        [AutoBind("./DetailPanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_confirmButton;

        public event Action EventOnConfirmButtonClick;

        public event Action EventOnCancelButtonClick;

        public UIPlayingEffectInfo CreatMainWondonEffectInfo(bool isShow)
        {
            // The state controller must define states named exactly "Show" and "Close".
            return new UIPlayingEffectInfo(this.m_mainStateCtrl, isShow ? "Show" : "Close", false, false);
        }

        public override void Clear()
        {
            // Dropping the subscribers keeps the owning task's handlers from staying attached
            // after the controller is cleared.
            this.EventOnCancelButtonClick = null;
            this.EventOnConfirmButtonClick = null;
            base.Clear();
        }

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call, so the flag is already on when base.OnBindFiledsCompleted
            // runs.
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // Listeners are registered by field name, so these strings must match the bound field
            // names.
            this.SetButtonClickListener("m_confirmButton", this.OnConfirmButtonClick);
            this.SetButtonClickListener("m_cancelButton", this.OnCancelButtonClick);
        }

        private void OnCancelButtonClick(UIControllerBase ctrl)
        {
            // Clicks with no subscriber do nothing.
            if (this.EventOnCancelButtonClick != null)
            {
                this.EventOnCancelButtonClick();
            }
        }

        private void OnConfirmButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnConfirmButtonClick != null)
            {
                this.EventOnConfirmButtonClick();
            }
        }
    }
}
