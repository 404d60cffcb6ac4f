/*
 * Drives show, hide and named state transitions of popup windows and reports when each one
 * finishes. Each public method first asks the window, or a bare CommonUIStateController, to start
 * the transition. If the request is refused it returns false, and if the transition started at
 * once the finish handler runs immediately. Otherwise the task waits one tick and computes a
 * finish time as current server time plus the longest tween of that state. It then starts a
 * coroutine that polls server time every frame before calling the handler. Instance finds the task
 * by TaskName through UIManager; the task registers one mode and declares no layers or controllers
 * of its own.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommonPopupWndManagerUITask : UITaskBase
    {
        public const string TaskName = "CommonPopupWndManagerUITask";

        public static string CommonPopupWndManagerUITask_Default = "CommonPopupWndManagerUITask_Default";

        public static CommonPopupWndManagerUITask Instance
        {
            get
            {
                return UIManager.Instance.FindUITaskWithName(TaskName, true) as CommonPopupWndManagerUITask;
            }
        }

        public CommonPopupWndManagerUITask(string name)
            : base(name)
        {
        }

        protected override void UpdateView()
        {
           
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            this.RegisterModesDefine(CommonPopupWndManagerUITask_Default);
        }
        protected override void CheckLayerDescArray(List<LayerDesc> layerDescArray)
        {
           
        }

        protected override void OnTick()
        {
            base.OnTick();
        }

        public bool Show(CommonPopupWndUIControllerBase wndCtrl, Action onShownStart = null, Action onShownEnd = null, bool immediateShow = false, UITaskBase mainTask = null ,bool isForceShow = false)
        {
            // Windows deactivate themselves after binding and after hiding, so the object is
            // reactivated here before wndCtrl.Show drives its state controller.
            if(!wndCtrl.gameObject.activeSelf)
            {
                wndCtrl.gameObject.SetActive(true);
            }

            bool hasImmediateStarted;
            // A false result means the window is still inside an earlier transition and
            // isForceShow was not set; nothing is scheduled in that case.
            if (!wndCtrl.Show("Show", onShownStart, onShownEnd, immediateShow,isForceShow, out hasImmediateStarted))
            {
                return false;
            }

            // hasImmediateStarted comes back true when immediateShow was passed or the window
            // already sits in the "Show" state, so OnShowFinished runs within this call and clears
            // the window's busy flag.
            if (immediateShow || hasImmediateStarted)
            {
                wndCtrl.OnShowFinished();
            }
            else
            {
                this.ExecAfterTicks(() =>
                {
                    // The duration is read inside the deferred callback, one tick after the state
                    // was set; for example, a longest tween of 0.4 s read at server time T makes
                    // the coroutine call OnShowFinished once server time reaches T+0.4 s.
                    DateTime shownFinishedTime = PlayerCtx.GetCurrServerTime().AddSeconds((double)wndCtrl.GetWndTweenDurationMax("Show"));
                    m_corutineHelper.StartCorutine(this.ExecForCommonPopupWndShownFinished(shownFinishedTime, wndCtrl.OnShowFinished));
                }, 1);
            }

            return true;
        }

        public bool Hide(CommonPopupWndUIControllerBase wndCtrl, Action onHideStart = null, Action onHideEnd = null, bool immediateHide = false, UITaskBase mainTask = null, bool isForceHide = false)
        {
            bool hasImmediateStarted;
            // Hiding plays the state named "Close", and OnHideFinished deactivates the window once
            // it ends.
            if (!wndCtrl.Hide("Close", onHideStart, onHideEnd, immediateHide, isForceHide, out hasImmediateStarted))
            {
                return false;
            }

            if (immediateHide || hasImmediateStarted)
            {
                wndCtrl.OnHideFinished();
            }
            else
            {
                this.ExecAfterTicks(() =>
                {
                    DateTime hideFinishedTime = PlayerCtx.GetCurrServerTime().AddSeconds((double)wndCtrl.GetWndTweenDurationMax("Close"));
                    m_corutineHelper.StartCorutine(this.ExecForCommonPopupWndHideFinished(hideFinishedTime, wndCtrl.OnHideFinished));
                }, 1);
            }

            return true;
        }

        public bool StartState(CommonPopupWndUIControllerBase wndCtrl, string stateName, Action onStateStart = null, Action onStateEnd = null, bool immediateShow = false, bool isForceShow = false)
        {
            bool hasImmediateStarted;

            Debug.Log(string.Format("CommonPopupWndUIControllerBase：{0} StartState:{1}", wndCtrl.gameObject.name, stateName));

            if (!wndCtrl.StartState(stateName, onStateStart, onStateEnd, immediateShow, isForceShow, out hasImmediateStarted))
            {
                return false;
            }

            if (immediateShow || hasImmediateStarted)
            {
                wndCtrl.OnStateFinished();
            }
            else
            {
                this.ExecAfterTicks(() =>
                {
                    // Named states reuse the shown-finished coroutine and end in OnStateFinished,
                    // which fires the onStateEnd the window stored.
                    DateTime shownFinishedTime = PlayerCtx.GetCurrServerTime().AddSeconds((double)wndCtrl.GetWndTweenDurationMax(stateName));
                    m_corutineHelper.StartCorutine(this.ExecForCommonPopupWndShownFinished(shownFinishedTime, wndCtrl.OnStateFinished));
                }, 1);
            }
            return true;
        }
        /// <summary>
        /// Works on any CommonUIStateController without a window: it never refuses, calls
        /// onStateStart at once, and treats a controller already in stateName (unless forced) as an
        /// immediate start, calling onStateEnd without changing the state.
        /// </summary>
        public bool StartState(CommonUIStateController stateCtrl, string stateName, Action onStateStart = null, Action onStateEnd = null, bool immediateShow = false, bool isForceShow = false)
        {
            Debug.Log(string.Format("CommonUIStateController：{0} StartState:{1}", stateCtrl.gameObject.name, stateName));
            if (onStateStart != null)
            {
                onStateStart();
            }
            bool hasImmdiateStart = false;
            UIStateDesc uistateDesc = stateCtrl.GetCurrentUIState();
            if (!isForceShow && uistateDesc != null && uistateDesc.StateName == stateName)
            {
                hasImmdiateStart = true;
            }
            if (immediateShow || hasImmdiateStart)
            {
                if (onStateEnd != null)
                {
                    onStateEnd();
                }
            }
            else
            {
                // Only this branch switches the state; onStateEnd goes straight to the coroutine,
                // which null-checks it before calling.
                stateCtrl.SetToUIStateExtra(stateName, false, true, null);
                this.ExecAfterTicks(() =>
                {
                    DateTime shownFinishedTime = PlayerCtx.GetCurrServerTime().AddSeconds((double)stateCtrl.GetMaxTweenDurationByUIState(stateName));
                    m_corutineHelper.StartCorutine(this.ExecForCommonPopupWndShownFinished(shownFinishedTime, onStateEnd));
                }, 1);
            }
            return true;
        }



        private IEnumerator ExecForCommonPopupWndShownFinished(DateTime shownFinishedTime, Action action)
        {
            // Polls once per frame against server time; a finish time that has already passed
            // skips the loop entirely and the action runs on the first step.
            while (this.PlayerCtx.GetCurrServerTime() < shownFinishedTime)
            {
                yield return null;
            }
            if (action != null)
            {
                action();
            }
        }

        private IEnumerator ExecForCommonPopupWndHideFinished(DateTime hideFinishedTime, Action action)
        {
            while (this.PlayerCtx.GetCurrServerTime() < hideFinishedTime)
            {
                yield return null;
            }
            if (action != null)
            {
                action();
            }
        }

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return this.m_layerDescArray;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return this.m_uiCtrlDescArray;
            }
        }

        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// Empty arrays: the task owns no layers or UI controllers and only acts on controllers
        /// passed into its methods.
        /// </summary>
        private LayerDesc[] m_layerDescArray = new LayerDesc[0];
        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[0];
    }
}
