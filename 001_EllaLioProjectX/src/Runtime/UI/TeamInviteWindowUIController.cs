/*
 * Drives a two-button confirm/cancel window that shows a player's name and lets other code react
 * to either button. After the base class finishes binding, OnBindFiledsCompleted attaches the
 * cancel and confirm buttons to private handlers, which raise whichever Action delegates were
 * added through the two public events. SetPlayerName fills the name text, and
 * CreatMainWondonEffectInfo builds a UIPlayingEffectInfo that moves m_mainStateCtrl to its "Show"
 * or "Close" state. Every method and event accessor except the constructor first checks its own
 * static bridge field and, when that field is set, hands the call to it and skips its own body.
 */
using System;
using System.Threading;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TeamInviteWindowUIController : EllaLio.ZendaNex.Runtime.UI.UIControllerBase
    {
        protected override void OnBindFiledsCompleted()
        {
            // When this bridge is set, the whole body is skipped, including the base call and both
            // listener registrations, so the buttons would not reach the handlers below through
            // this code.
            IL.DelegateBridge bridge = __Hotfix_OnBindFiledsCompleted;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1(this);
                return;
            }
            // Set before calling the base implementation, so the flag is already in place while
            // the base binding runs.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // Each handler takes the UIControllerBase argument only to forward it to its bridge;
            // the default path ignores it.
            SetButtonClickListener("m_cancelButton", new Action<UIControllerBase>(OnCancelButtonClick));
            SetButtonClickListener("m_confirmButton", new Action<UIControllerBase>(OnConfirmButtonClick));
        }

        public void SetPlayerName(string name)
        {
            IL.DelegateBridge bridge = __Hotfix_SetPlayerName;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp5(this, name);
                return;
            }
            // Expects m_playerNameText to be bound already; a null field here throws a
            // NullReferenceException.
            m_playerNameText.text = name;
        }

        public EllaLio.ZendaNex.Runtime.UI.UIPlayingEffectInfo CreatMainWondonEffectInfo(bool isShow)
        {
            IL.DelegateBridge bridge = __Hotfix_CreatMainWondonEffectInfo;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp4220(this, isShow);
            }
            // true maps to the "Show" state and false to "Close"; the two trailing false flags are
            // passed through unchanged in both cases.
            string stateName = isShow ? "Show" : "Close";
            return new UIPlayingEffectInfo(m_mainStateCtrl, stateName, false, false);
        }

        [AutoBind("null", AutoBindAttribute.InitState.NotInit, false)]
        public EllaLio.ZendaNex.Runtime.UI.CommonUIStateController m_mainStateCtrl;

        [AutoBind("./DetailPanel/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public EllaLio.ZendaNex.Runtime.UI.ButtonEx m_cancelButton;

        [AutoBind("./DetailPanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public EllaLio.ZendaNex.Runtime.UI.ButtonEx m_confirmButton;

        [AutoBind("./DetailPanel/TextGroup/PlayerNameText", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Text m_playerNameText;

        /// <summary>
        /// Backing delegate for EventOnCancelButtonClick; it stays null until a subscriber is added
        /// and returns to null when the last one is removed.
        /// </summary>
        private System.Action m_eventOnCancelButtonClick;

        private System.Action m_eventOnConfirmButtonClick;

        public TeamInviteWindowUIController() : base()
        {
        }

        public event Action EventOnCancelButtonClick
        {
            add
            {
                IL.DelegateBridge bridge = __Hotfix_add_EventOnCancelButtonClick;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                // Lock-free update: snapshot the field, build the combined delegate, and publish
                // it only if the field still holds the snapshot. If another thread changed it in
                // between, CompareExchange returns that newer value, so current differs from
                // previous and the loop retries from it. No subscriber is lost this way.
                Action current = m_eventOnCancelButtonClick;
                Action previous;
                do
                {
                    previous = current;
                    Action combined = (Action)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref m_eventOnCancelButtonClick, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                IL.DelegateBridge bridge = __Hotfix_remove_EventOnCancelButtonClick;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action current = m_eventOnCancelButtonClick;
                Action previous;
                do
                {
                    previous = current;
                    // Delegate.Remove drops the last matching entry from the invocation list. It
                    // returns the list unchanged if value is absent, and returns null if value was
                    // the only entry.
                    Action reduced = (Action)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref m_eventOnCancelButtonClick, reduced, previous);
                }
                while (current != previous);
            }
        }

        public event Action EventOnConfirmButtonClick
        {
            add
            {
                IL.DelegateBridge bridge = __Hotfix_add_EventOnConfirmButtonClick;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                // Same compare-and-swap retry loop as the cancel event, applied to the confirm
                // delegate.
                Action current = m_eventOnConfirmButtonClick;
                Action previous;
                do
                {
                    previous = current;
                    Action combined = (Action)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref m_eventOnConfirmButtonClick, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                IL.DelegateBridge bridge = __Hotfix_remove_EventOnConfirmButtonClick;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action current = m_eventOnConfirmButtonClick;
                Action previous;
                do
                {
                    previous = current;
                    Action reduced = (Action)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref m_eventOnConfirmButtonClick, reduced, previous);
                }
                while (current != previous);
            }
        }

        private void OnCancelButtonClick(EllaLio.ZendaNex.Runtime.UI.UIControllerBase ctrl)
        {
            IL.DelegateBridge bridge = __Hotfix_OnCancelButtonClick;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp5(this, ctrl);
                return;
            }
            // Skipping the call when the field is null keeps a click with no subscribers from
            // throwing.
            if (m_eventOnCancelButtonClick != null)
            {
                m_eventOnCancelButtonClick();
            }
        }

        private void OnConfirmButtonClick(EllaLio.ZendaNex.Runtime.UI.UIControllerBase ctrl)
        {
            IL.DelegateBridge bridge = __Hotfix_OnConfirmButtonClick;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp5(this, ctrl);
                return;
            }
            // Subscribers run synchronously in the order they were added, and an exception from
            // one stops the rest.
            if (m_eventOnConfirmButtonClick != null)
            {
                m_eventOnConfirmButtonClick();
            }
        }

        /// <summary>
        /// One static bridge per method or accessor. Each stays null unless assigned elsewhere, in
        /// which case the matching method runs its own body.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_OnBindFiledsCompleted;
        private static IL.DelegateBridge __Hotfix_SetPlayerName;
        private static IL.DelegateBridge __Hotfix_CreatMainWondonEffectInfo;
        private static IL.DelegateBridge __Hotfix_OnCancelButtonClick;
        private static IL.DelegateBridge __Hotfix_OnConfirmButtonClick;
        private static IL.DelegateBridge __Hotfix_add_EventOnCancelButtonClick;
        private static IL.DelegateBridge __Hotfix_remove_EventOnCancelButtonClick;
        private static IL.DelegateBridge __Hotfix_add_EventOnConfirmButtonClick;
        private static IL.DelegateBridge __Hotfix_remove_EventOnConfirmButtonClick;
    }
}
