/*
 * Shows a timed interaction with a space target. StartTargetInteraction opens the panel and starts
 * a countdown, and Update advances it each frame and fills the progress bar. The end event reports
 * true when time runs out, or false when StopTargetInteraction cancels. The remaining time is the
 * only running state: a value above zero means an interaction is in progress, which is what Update
 * and IsDuringInteraction test. Enabling and disabling the component each log a stack trace.
 */
namespace EllaLio.ProjectX.Runtime.UI {
    using System;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ProjectX.Common;
    using UnityEngine;
    using UnityEngine.UI;
    using Time = UnityEngine.Time;

    /// <summary>
    /// 太空战斗 - 目标事件交互界面
    /// </summary>
    public class SolarSystemTargetInteractionUIController : UIControllerBase {
        private Action<bool> m_eventOnTargetInteractEnd;
        protected float m_countDownTotalTime;
        protected float m_countDownLeftTime;
        
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController StateCtrl;
        
        [AutoBind("./ProgressBarBGImage/ProgressBarImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ProgressBarImage;
        
        [AutoBind("./Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text InteractDesc;
    
        /// <summary>
        /// Subscription uses a compare-and-swap loop. A new combined delegate is built from a
        /// snapshot and stored only if the field still holds that snapshot; otherwise the loop
        /// retries with the newer value, so concurrent adds or removes are not lost.
        /// </summary>
        public event Action<bool> EventOnTargetInteractEnd
        {
            add {
                Action<bool> Action1;
                Action<bool> Action2;
                Action2 = this.m_eventOnTargetInteractEnd;
                do {
                    Action1 = Action2;
                    Action2 = System.Threading.Interlocked.CompareExchange<Action<bool>>(ref this.m_eventOnTargetInteractEnd, ((Action<bool>)(Delegate.Combine(Action1, value))), Action2);
                }
                while ((Action2 != Action1));
            }
            remove {
                Action<bool> Action1;
                Action<bool> Action2;
                Action2 = this.m_eventOnTargetInteractEnd;
                do {
                    Action1 = Action2;
                    Action2 = System.Threading.Interlocked.CompareExchange<Action<bool>>(ref this.m_eventOnTargetInteractEnd, ((Action<bool>)(Delegate.Remove(Action1, value))), Action2);
                }
                while ((Action2 != Action1));
            }
        }
        
        private void OnEnable() {
            Debug.Log("SolarSystemTargetInteractionUIController::OnEnable - 堆栈: " + CommonLogHelper.GetStackTraceInfoForDebugging(-1));
        }
        
        private void OnDisable() {
            Debug.Log("SolarSystemTargetInteractionUIController::OnDisable - 堆栈: " + CommonLogHelper.GetStackTraceInfoForDebugging(-1));
        }
        
        protected void Update() {
            float ProgressBarValue;
            
            // Once the time has hit zero this block stops running, so the bar keeps its last fill.
            if ((this.m_countDownLeftTime > 0F)) {
                this.m_countDownLeftTime -= Time.deltaTime;
                
                // Completion is signalled once the time reaches or overshoots zero.
                if ((this.m_countDownLeftTime <= 0F)) {
                    this.m_countDownLeftTime = 0F;
                    this.StateCtrl.SetToUIStateExtra("Close", false, false, null);
                    if ((this.m_eventOnTargetInteractEnd != null)) {
                        this.m_eventOnTargetInteractEnd(true);
                    }
                }
                
                // The fraction of time elapsed: with 5 seconds total and 2 left, the bar is at
                // 0.6, and at completion it reaches 1. The total cannot be zero here, because time
                // left above zero means StartTargetInteraction set both to the same positive
                // value. The clamp keeps the fill within 0 to 1.
                ProgressBarValue = (1F - (this.m_countDownLeftTime / this.m_countDownTotalTime));
                
                if ((ProgressBarValue > 1F)) {
                    ProgressBarValue = 1F;
                }
                else if ((ProgressBarValue < 0F)) {
                    ProgressBarValue = 0F;
                }
                
                this.ProgressBarImage.fillAmount = ProgressBarValue;
            }
        }
        
        /// <summary>
        /// Restarts from the beginning even if an interaction is running, without firing the end
        /// event for the one it replaces. A time of zero or less starts no countdown, so the panel
        /// shows but Update never completes it.
        /// </summary>
        public virtual void StartTargetInteraction(float countDownTime, string desc) {
            Debug.Log(("SolarSystemTargetInteractionUIController::StartTargetInteraction desc: " + desc));
            this.StateCtrl.SetToUIStateExtra("Show", false, true, null);
            this.m_countDownTotalTime = countDownTime;
            this.m_countDownLeftTime = countDownTime;
            this.ProgressBarImage.fillAmount = 0F;
            this.InteractDesc.text = desc;
        }
        
        /// <summary>
        /// Fires the end event with false even if no interaction was running, and clears the time
        /// so Update stops counting.
        /// </summary>
        public virtual void StopTargetInteraction() {
            Debug.Log("SolarSystemTargetInteractionUIController::StopTargetInteraction");
            this.StateCtrl.SetToUIStateExtra("Close", false, false, null);
            this.m_countDownLeftTime = 0F;
            if ((this.m_eventOnTargetInteractEnd != null)) {
                this.m_eventOnTargetInteractEnd(false);
            }
        }
        
        public virtual bool IsDuringInteraction() {
            return (this.m_countDownLeftTime > 0F);
        }
    }
}
