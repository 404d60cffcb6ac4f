/*
 * Drives the confirmation panel shown before entering a wormhole. It fills in the wormhole name,
 * level limit and remaining entry count, and exposes the panel's state change as an effect
 * process. It also turns each button click into a parameterless event: cancel, confirm (shared by
 * the enter button) and background. A child loss-warning button controller is created and hooked
 * up when the fields are bound; its click is re-raised here as EventOnLossWarningButtonClick with
 * its bool flag. All wiring happens in OnBindFiledsCompleted, so the other methods assume binding
 * has finished.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class WormholeTeleportConfirmInfoUIController : UIControllerBase
    {
        /// <summary>
        /// Null until OnBindFiledsCompleted fetches it. SetLossWarningButtonState uses it without a
        /// check, so it must not be called before binding.
        /// </summary>
        LossWarningButtonUIController m_lossWarningButtonUICtrl = null;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_panelStateCtrl;

        [AutoBind("./DangerDetail/TitleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_enterWormholeName;

        [AutoBind("./DangerDetail/InfoGroup/GoInLevelTitleText/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_enterWormholeLevel;

        [AutoBind("./DangerDetail/InfoGroup/TimesCountTitleText/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_canUseEnterCount;

        [AutoBind("./ReturnButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_cancelButton;

        [AutoBind("./ContinueButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_confirmButton;

        [AutoBind("./BlackBGImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_bgButton;

        [AutoBind("./EnterButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_enterDarkRoomButton;

        [AutoBind("./DangerDetail/LossWarningDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_lossWarningDummy;

        [AutoBind("./DangerDetail/LossWarningButton", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_lossWarningButton;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // Controllers under the loss warning button object are created first, so GetComponent
            // below can find LossWarningButtonUIController on it.
            PrefabControllerCreater.CreateAllControllers(m_lossWarningButton);
            m_lossWarningButtonUICtrl = m_lossWarningButton.GetComponent<LossWarningButtonUIController>();
            // The child's own events are registered before this controller subscribes to its
            // click.
            m_lossWarningButtonUICtrl.RegistAllEvent();

            m_lossWarningButtonUICtrl.EventOnLossWarningButtonClick += OnLossWarningButtonClick;

            // Each listener takes the bound field's name as a string; renaming a button field
            // needs its string changed here too.
            SetButtonClickListener("m_cancelButton", OnCancelButtonClick);
            SetButtonClickListener("m_confirmButton", OnConfirmButtonClick);
            SetButtonClickListener("m_bgButton", OnBgButtonClick);
            // The enter button shares the confirm handler, so clicking it raises
            // EventOnConfirmButtonClick exactly like the continue button.
            SetButtonClickListener("m_enterDarkRoomButton", OnConfirmButtonClick);
        }

        public event Action EventOnCancelButtonClick
        {
            add
            {
                // Same lock-free pattern as the other events: combine into a snapshot, then
                // publish with CompareExchange only if the field is unchanged, else retry.
                Action action = this.m_eventOnCancelButtonClick;
                Action action2;
                do
                {
                    action2 = action;
                    action = System.Threading.Interlocked.CompareExchange<Action>(ref this.m_eventOnCancelButtonClick, (Action)Delegate.Combine(action2, value), action);
                }
                while (action != action2);
            }
            remove
            {
                // Removal uses the same loop with Delegate.Remove. Removing a handler that was
                // never added leaves the list as it was.
                Action action = this.m_eventOnCancelButtonClick;
                Action action2;
                do
                {
                    action2 = action;
                    action = System.Threading.Interlocked.CompareExchange<Action>(ref this.m_eventOnCancelButtonClick, (Action)Delegate.Remove(action2, value), action);
                }
                while (action != action2);
            }
        }

        public event Action EventOnConfirmButtonClick
        {
            add
            {
                Action action = this.m_eventOnConfirmButtonClick;
                Action action2;
                do
                {
                    action2 = action;
                    action = System.Threading.Interlocked.CompareExchange<Action>(ref this.m_eventOnConfirmButtonClick, (Action)Delegate.Combine(action2, value), action);
                }
                while (action != action2);
            }
            remove
            {
                Action action = this.m_eventOnConfirmButtonClick;
                Action action2;
                do
                {
                    action2 = action;
                    action = System.Threading.Interlocked.CompareExchange<Action>(ref this.m_eventOnConfirmButtonClick, (Action)Delegate.Remove(action2, value), action);
                }
                while (action != action2);
            }
        }

        public event Action EventOnBgButtonClick
        {
            add
            {
                Action action = this.m_eventOnBgButtonClick;
                Action action2;
                do
                {
                    action2 = action;
                    action = System.Threading.Interlocked.CompareExchange<Action>(ref this.m_eventOnBgButtonClick, (Action)Delegate.Combine(action2, value), action);
                }
                while (action != action2);
            }
            remove
            {
                Action action = this.m_eventOnBgButtonClick;
                Action action2;
                do
                {
                    action2 = action;
                    action = System.Threading.Interlocked.CompareExchange<Action>(ref this.m_eventOnBgButtonClick, (Action)Delegate.Remove(action2, value), action);
                }
                while (action != action2);
            }
        }

        public event Action<bool> EventOnLossWarningButtonClick
        {
            add
            {
                // Same pattern for the generic Action<bool> type that carries the loss warning
                // flag.
                Action<bool> action = this.m_eventOnLossWarningButtonClick;
                Action<bool> action2;
                do
                {
                    action2 = action;
                    action = System.Threading.Interlocked.CompareExchange<Action<bool>>(ref this.m_eventOnLossWarningButtonClick, (Action<bool>)Delegate.Combine(action2, value), action);
                }
                while (action != action2);
            }
            remove
            {
                Action<bool> action = this.m_eventOnLossWarningButtonClick;
                Action<bool> action2;
                do
                {
                    action2 = action;
                    action = System.Threading.Interlocked.CompareExchange<Action<bool>>(ref this.m_eventOnLossWarningButtonClick, (Action<bool>)Delegate.Remove(action2, value), action);
                }
                while (action != action2);
            }
        }

        public void SetEnterWormholeName(string name)
        {
            m_enterWormholeName.text = name;
        }

        public void SetEnterWormholeLimitLevel(int level)
        {
            // Prefixes the level with "Lv."; a level of 25 shows as "Lv.25".
            m_enterWormholeLevel.text = string.Format("Lv.{0}", level);
        }

        public void SetEnterWormholeCount(bool extraCountObtained, int count, int maxCount)
        {
            // When the extra count is obtained, the max count is wrapped in a rich-text color tag.
            // For example, (true, 2, 5) shows "2/<color=#80BB43FF>5</color>" and (false, 2, 5)
            // shows "2/5".
            string formatString = extraCountObtained ? "{0}/<color=#80BB43FF>{1}</color>" : "{0}/{1}";
            m_canUseEnterCount.text = string.Format(formatString, count, maxCount);
        }

        public CommonUIStateEffectProcess GetPanelEffectProcess(string stateName)
        {
            // Wraps a single effect for stateName on m_panelStateCtrl and returns it as a serial
            // process. Nothing plays until the caller runs the returned process.
            UIPlayingEffectInfo panelUIPlaingEffectInfo = new UIPlayingEffectInfo(this.m_panelStateCtrl, stateName, false, true);
            CommonUIStateEffectProcess resultProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Serial,
                new UIPlayingEffectInfo[] { panelUIPlaingEffectInfo });
            return resultProcess;
        }
        
        public void SetLossWarningButtonState(bool isShow)
        {
            // The object's visibility and the child controller's state are both driven by the same
            // flag, so they stay in step.
            this.m_lossWarningButton.SetActive(isShow);
            m_lossWarningButtonUICtrl.UpdateLossWarningButtonState(isShow);
        }

        public Vector3 GetLossWarningWindowDummyPos()
        {
            // Returns the dummy's world-space transform position for the caller to place content
            // at.
            return this.m_lossWarningDummy.transform.position;
        }
        
        public void OnCancelButtonClick(UIControllerBase ctrl)
        {
            // Each click handler checks for null because no listener may have subscribed.
            if (this.m_eventOnCancelButtonClick != null)
            {
                this.m_eventOnCancelButtonClick();
            }
        }

        public void OnConfirmButtonClick(UIControllerBase ctrl)
        {
            if (this.m_eventOnConfirmButtonClick != null)
            {
                this.m_eventOnConfirmButtonClick();
            }
        }

        public void OnBgButtonClick(UIControllerBase ctrl)
        {
            if (this.m_eventOnBgButtonClick != null)
            {
                this.m_eventOnBgButtonClick();
            }
        }

        /// <summary>
        /// Passes the child controller's flag through unchanged to this controller's subscribers.
        /// </summary>
        public void OnLossWarningButtonClick(bool isDanger)
        {
            if (this.m_eventOnLossWarningButtonClick != null)
            {
                this.m_eventOnLossWarningButtonClick(isDanger);
            }
        }

        /// <summary>
        /// Private backing delegates for the events above, hidden from the debugger's variable
        /// view. The click handlers invoke them directly.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private Action m_eventOnCancelButtonClick;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private Action m_eventOnConfirmButtonClick;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private Action m_eventOnBgButtonClick;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private Action<bool> m_eventOnLossWarningButtonClick;

    }

}
