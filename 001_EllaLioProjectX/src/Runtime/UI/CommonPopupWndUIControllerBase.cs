/*
 * Base class for popup windows whose show, hide and other named states play through a
 * CommonUIStateController on the same GameObject. Show, Hide and the first StartState follow one
 * pattern. Each refuses while m_isDuringState is set unless forced, marks the window busy, runs
 * the start callback and stores the end callback. Each then either reports an immediate start when
 * the controller already shows that state or switches the controller to it. The matching
 * OnShowFinished, OnHideFinished or OnStateFinished clears the busy flag and fires the stored end
 * callback once. CommonPopupWndManagerUITask decides when to call them, and OnDisable also clears
 * the busy flag so a deactivated window accepts a new request.
 */
using EllaLio.ZendaNex.Runtime.UI;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommonPopupWndUIControllerBase : UIControllerBase
    {
        protected enum WndState
        {
            None,
            Opening,
            Opened,
            Closing,
            Closed
        }

        /// <summary>
        /// Fetched from the window's own GameObject in OnBindFiledsCompleted; Show, Hide, the first
        /// StartState and GetWndTweenDurationMax all dereference it, so that object needs the
        /// component.
        /// </summary>
        public CommonUIStateController m_commonUIStateCtrl;
        protected UITaskBase m_mainTask;
        protected Action m_onStateEnd;
        protected Action m_onShowEnd;
        protected Action m_onHideEnd;
        protected WndState m_wndState;
        protected WndState m_prevState;
        /// <summary>
        /// True from the start of a Show, Hide or first-overload StartState until the matching
        /// finish method or OnDisable; while set, unforced requests return false.
        /// </summary>
        protected bool m_isDuringState;

        protected override void OnBindFiledsCompleted()
        {
            this.AutoInitLocalizedString = true;
            this.m_commonUIStateCtrl = base.gameObject.GetComponent<CommonUIStateController>();
            // The window starts inactive and marked Closed, so CommonPopupWndManagerUITask.Show
            // has to reactivate it before showing.
            base.gameObject.SetActive(false);
            this.m_wndState = WndState.Closed;
            this.m_prevState = WndState.None;
            this.m_isDuringState = false;

            base.OnBindFiledsCompleted();
        }

        public void OnShowFinished()
        {
            this.m_wndState = WndState.None;
            this.m_prevState = WndState.None;
            this.m_isDuringState = false;

            // A recorded main task gets its UI input re-enabled and the reference is dropped, so a
            // second finish call does not re-enable it again.
            if(m_mainTask != null)
            {
                m_mainTask.EnableUIInput(true);
                m_mainTask = null;
            }

            if(this.m_onShowEnd != null)
            {
                Action onShowEnd = this.m_onShowEnd;
                // The callback is cleared before it runs so a later finish cannot call it twice.
                this.m_onShowEnd = null;
                onShowEnd();
            }
        }

        public void OnHideFinished()
        {
            this.m_wndState = WndState.None;
            this.m_prevState = WndState.None;
            this.m_isDuringState = false;
            // If the object was active, deactivating it here runs OnDisable, which saves the None
            // set just above into m_prevState and marks the window Closed.
            base.gameObject.SetActive(false);

            if (m_mainTask != null)
            {
                m_mainTask.EnableUIInput(true);
                m_mainTask = null;
            }

            if (this.m_onHideEnd != null)
            {
                Action onHideEnd = this.m_onHideEnd;
                this.m_onHideEnd = null;
                onHideEnd();
            }
        }

        public void OnStateFinished()
        {
            this.m_wndState = WndState.None;
            this.m_prevState = WndState.None;
            this.m_isDuringState = false;

            if (this.m_onStateEnd != null)
            {
                Action onStateEnd = this.m_onStateEnd;
                this.m_onStateEnd = null;
                onStateEnd();
            }
        }

        public bool Show(string stateName, Action onStateStart, Action onStateEnd, bool isImmediateStart, bool isForceStart, out bool hasImmediateStarted)
        {
            // hasImmediateStarted defaults to the caller's immediate flag, so an immediate request
            // reports as started even when the state is switched below.
            hasImmediateStarted = isImmediateStart;

            if (!isForceStart)
            {
                if (this.m_isDuringState)
                {
                    return false;
                }
            }

            this.m_wndState = WndState.None;
            this.m_isDuringState = true;
            if (onStateStart != null)
            {
                onStateStart();
            }

            this.m_onShowEnd = onStateEnd;
            UIStateDesc currentUIStateDesc = this.m_commonUIStateCtrl.GetCurrentUIState();
            // Example: an unforced Show("Show") while the controller is already in "Show" sets
            // hasImmediateStarted and returns before SetToUIStateExtra, leaving the window busy
            // until the manager calls OnShowFinished.
            if (!isForceStart)
            {
                if (currentUIStateDesc != null && currentUIStateDesc.StateName == stateName)
                {
                    hasImmediateStarted = true;
                    return true;
                }
            }
            this.m_commonUIStateCtrl.SetToUIStateExtra(stateName, isImmediateStart, true, null);
            return true;
        }

        public bool Hide(string stateName, Action onStateStart, Action onStateEnd, bool isImmediateStart, bool isForceStart, out bool hasImmediateStarted)
        {
            hasImmediateStarted = isImmediateStart;

            if (!isForceStart)
            {
                if (this.m_isDuringState)
                {
                    return false;
                }
            }

            this.m_wndState = WndState.None;
            this.m_isDuringState = true;
            if (onStateStart != null)
            {
                onStateStart();
            }

            this.m_onHideEnd = onStateEnd;
            UIStateDesc currentUIStateDesc = this.m_commonUIStateCtrl.GetCurrentUIState();
            if (!isForceStart)
            {
                if (currentUIStateDesc != null && currentUIStateDesc.StateName == stateName)
                {
                    hasImmediateStarted = true;
                    return true;
                }
            }
            this.m_commonUIStateCtrl.SetToUIStateExtra(stateName, isImmediateStart, true, null);
            return true;
        }

        public bool StartState(string stateName, Action onStateStart, Action onStateEnd, bool isImmediateStart, bool isForceStart, out bool hasImmediateStarted)
        {
            hasImmediateStarted = isImmediateStart;

            if(!isForceStart)
            {
                if (this.m_isDuringState)
                {
                    return false;
                }
            }

            this.m_wndState = WndState.None;
            this.m_isDuringState = true;
            if (onStateStart != null)
            {
                onStateStart();
            }

            this.m_onStateEnd = onStateEnd;
            UIStateDesc currentUIStateDesc = this.m_commonUIStateCtrl.GetCurrentUIState();
            if (!isForceStart)
            {
                if (currentUIStateDesc != null && currentUIStateDesc.StateName == stateName)
                {
                    hasImmediateStarted = true;
                    return true;
                }
            }
            this.m_commonUIStateCtrl.SetToUIStateExtra(stateName, isImmediateStart, true, null);
            return true;
        }

        /// <summary>
        /// Unlike the other three, this overload neither checks nor sets m_isDuringState, so it
        /// runs even during another transition, and its onStateEnd replaces any callback already
        /// waiting in the shared m_onStateEnd.
        /// </summary>
        public bool StartState(CommonUIStateController stateCtrl,string stateName, Action onStateStart, Action onStateEnd, bool isImmediateStart,bool isForceStart, out bool hasImmediateStarted)
        {
            hasImmediateStarted = isImmediateStart;

            this.m_wndState = WndState.None;
            if (onStateStart != null)
            {
                onStateStart();
            }

            this.m_onStateEnd = onStateEnd;
            UIStateDesc currentUIStateDesc = stateCtrl.GetCurrentUIState();
            if (!isForceStart)
            {
                if (currentUIStateDesc != null && currentUIStateDesc.StateName == stateName)
                {
                    hasImmediateStarted = true;
                    return true;
                }
            }
            stateCtrl.SetToUIStateExtra(stateName, isImmediateStart, true, null);
            return true;
        }


        public float GetWndTweenDurationMax(string stateName)
        {
            // Returns the longest tween of the named state as a float; the manager adds it as
            // seconds to server time to get the finish time.
            return (float)this.m_commonUIStateCtrl.GetMaxTweenDurationByUIState(stateName);
        }

        public bool IsOpeningOrClosing()
        {
            return this.m_wndState == WndState.Closing || this.m_wndState == WndState.Opening;
        }

        protected void OnDisable()
        {
            // Saving m_wndState lets OnEnable restore it if the object is reactivated; clearing
            // m_isDuringState drops any unfinished transition so the next unforced request is
            // accepted.
            this.m_prevState = this.m_wndState;
            this.m_wndState = WndState.Closed;
            this.m_isDuringState = false;
        }

        protected void OnEnable()
        {
            // A saved state of None means nothing to restore, so the Closed mark set by OnDisable
            // stays.
            if (this.m_prevState != WndState.None)
            {
                this.m_wndState = this.m_prevState;
                this.m_prevState = WndState.None;
            }
        }

        public bool IsEnable()
        {
            return base.gameObject.activeSelf;
        }
    }
}
