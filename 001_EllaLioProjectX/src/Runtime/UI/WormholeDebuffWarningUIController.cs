/*
 * Shows a wormhole debuff warning and forwards clicks on its back button to one callback.
 * InitDebuffWarningUIState turns the object on, stores the callback and plays the "Show" UI state.
 * StopDebuffWarningEffect turns the object off. The button listener is wired once the fields are
 * bound.
 */
using EllaLio.ZendaNex.Runtime.UI;
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class WormholeDebuffWarningUIController : UIControllerBase
    {
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_debuffWarningUIStateCtrl;

        [AutoBind("./BackToStationNotic/Detail/BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_backButton;

        public event Action EventOnBackButtonClick
        {
            add
            {
                // A lock-free add loop. It combines the handler into a snapshot and writes it with
                // CompareExchange only if the field still equals that snapshot. If another thread
                // changed the field in between, it retries with the new value.
                Action action = this.m_eventOnBackButtonClick;
                Action action2;
                do
                {
                    action2 = action;
                    action = System.Threading.Interlocked.CompareExchange<Action>(ref this.m_eventOnBackButtonClick, (Action)Delegate.Combine(action2, value), action);
                }
                while (action != action2);
            }
            remove
            {
                Action action = this.m_eventOnBackButtonClick;
                Action action2;
                do
                {
                    action2 = action;
                    action = System.Threading.Interlocked.CompareExchange<Action>(ref this.m_eventOnBackButtonClick, (Action)Delegate.Remove(action2, value), action);
                }
                while (action != action2);
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private Action m_eventOnBackButtonClick;

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base hook runs, so that hook already sees localized string init as
            // enabled.
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            base.SetButtonClickListener("m_backButton", OnBackButtonClick);
        }

        public void InitDebuffWarningUIState(Action onBackButtonClick)
        {
            this.gameObject.SetActive(true);
            // Plain assignment replaces any handlers added through EventOnBackButtonClick. Only
            // this callback is left.
            this.m_eventOnBackButtonClick = onBackButtonClick;
            // Plays "Show" only when it is not the current state, so repeated calls do not restart
            // it.
            if (this.m_debuffWarningUIStateCtrl.CheckCurrentState("Show") == false)
            {
                this.m_debuffWarningUIStateCtrl.SetToUIStateExtra("Show", false, true, null);
            }
        }

        public void StopDebuffWarningEffect()
        {
            // Only hides the object. The stored callback stays in place for the next show.
            this.gameObject.SetActive(false);
        }

        private void OnBackButtonClick(UIControllerBase ctrl)
        {
            // The check covers the case where no callback was stored or a null one was passed in.
            if (this.m_eventOnBackButtonClick != null)
            {
                this.m_eventOnBackButtonClick();
            }
        }
    }

}
