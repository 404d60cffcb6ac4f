/*
 * Shows short prompt messages through one shared UI task that starts on the first request and
 * queues later ones. ShowTipWindowEx wraps the text and type in a CommonPromptData. If no task is
 * found, or it is neither Running nor Ready, the data goes to a newly started task inside the
 * intent under "CommonPrompt", and OnStart/OnResume copy it into m_promptData. Otherwise the layer
 * is brought to the top and the data is queued. OnTick moves one queued prompt into m_promptData
 * every 0.3 s of real time and starts an update pipeline. UpdateView hands the prompt to the
 * controller, and m_promptData is cleared after each view update.
 */
namespace EllaLio.ProjectX.Runtime.UI {
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.Scene;
    using EllaLio.ZendaNex.Runtime.UI;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class TipWindowExUITask : UITaskBase {
        /// <summary>
        /// Prompts that arrive while the task is already running, in arrival order: PushData adds
        /// at the tail, OnTick takes from the head, and ClearMsg empties it.
        /// </summary>
        private readonly LinkedList<CommonPromptData> m_promptInfoList;
        private const string NormalMode = "NormalMode";
        public const string TaskName = "TipWindowExUITask";
        private const string IntentKey = "CommonPrompt";
        private const float TickIntervalTime = 0.3f;
        /// <summary>
        /// Real-time stamp of the last queue check; it starts at 0, so the first check happens once
        /// 0.3 s have passed since startup.
        /// </summary>
        private float m_lastTime;
        /// <summary>
        /// Prompt to show on the next view update, set from the intent or from the queue.
        /// </summary>
        private CommonPromptData m_promptData;
        private TipWindowExUIController m_mainCtrl;
        private readonly LayerDesc[] m_layerDescArray;
        private readonly UIControllerDesc[] m_uiCtrlDescArray;

        public TipWindowExUITask(string name) : base(name) {
            // The layer name here must match m_attachLayerName in the controller description,
            // which attaches the controller to this layer.
            this.m_layerDescArray = new LayerDesc[] {
                new LayerDesc {
                    m_layerName = "CommonPromptUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/CommonPromptUIPrefab.prefab",
                    m_isUILayer = true
                }
            };
            this.m_uiCtrlDescArray = new UIControllerDesc[] {
                new UIControllerDesc {
                    m_attachLayerName = "CommonPromptUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TipWindowExUIController"),
                    m_ctrlName = "CommonPromptUIController"
                }
            };
            this.m_promptInfoList = new LinkedList<CommonPromptData>();
        }

        public void BringTipToTop() {
            if (base.MainLayer != null) {
                SceneManager.Instance.BringLayerToTop(base.MainLayer as UISceneLayer);
            }
        }

        public static void ClearMsg() {
            TipWindowExUITask taskFrame = UIManager.Instance.FindUITaskWithName(TaskName, true) as TipWindowExUITask;
            // Does nothing when the task is not found, and drops only queued prompts, not the one
            // already set for display.
            if (taskFrame != null) {
                taskFrame.m_promptInfoList.Clear();
            }
        }

        protected override void ClearContextOnUpdateViewEnd() {
            base.ClearContextOnUpdateViewEnd();
            // Because the prompt is cleared after every view update, it must be set again before
            // the next pipeline run; OnTick does this before StartUpdatePipeLine.
            this.m_promptData = null;
        }

        private void InitDataFromUIIntent(UIIntent uiIntent) {
            UIIntentCustom customIntent = uiIntent as UIIntentCustom;
            if (customIntent != null) {
                // Same key that ShowTipWindowEx uses with SetParam; if the intent is not a
                // UIIntentCustom, m_promptData keeps its previous value.
                this.m_promptData = customIntent.GetClassParam<CommonPromptData>("CommonPrompt");
            }
        }

        public override void InitlizeBeforeManagerStartIt() {
            base.InitlizeBeforeManagerStartIt();
            base.RegisterModesDefine("NormalMode", new string[0]);
        }

        protected override void InitAllUIControllers() {
            base.InitAllUIControllers();
            if (this.m_uiCtrlArray.Length > 0) {
                // Only the first controller is used; if the array is empty, m_mainCtrl stays null
                // and OnTick skips the queue.
                this.m_mainCtrl = this.m_uiCtrlArray[0] as TipWindowExUIController;
            }
        }

        protected override void InitLayerStateOnLoadAllResCompleted() {
            base.InitLayerStateOnLoadAllResCompleted();
            // Pushes only when the layer is not already in the stack, so the same layer is never
            // pushed twice.
            if (base.MainLayer.State != SceneLayerBase.LayerState.InStack) {
                SceneManager.Instance.PushLayer(base.MainLayer);
            }
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd) {
            // The layer may have left the stack while paused, so it is pushed back before the
            // resumed intent's data is read.
            if ((base.MainLayer != null) && (base.MainLayer.State != SceneLayerBase.LayerState.InStack)) {
                SceneManager.Instance.PushLayer(base.MainLayer);
            }
            this.InitDataFromUIIntent(intent);
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd) {
            this.InitDataFromUIIntent(intent);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void UpdateView() {
            // Has no null checks, so m_mainCtrl and m_promptData must both be set whenever a view
            // update runs.
            this.m_mainCtrl.UpdateWindow(this.m_promptData.m_info, this.m_promptData.m_promptType);
        }

        protected override void OnTick() {
            CommonPromptData data;
            base.OnTick();
            // Throttles queue draining: with the last check at 10.0, a tick at 10.2 skips and a
            // tick at 10.35 checks, so at most one prompt leaves the queue per 0.3 s.
            if ((Time.realtimeSinceStartup - this.m_lastTime) >= 0.3f) {
                this.m_lastTime = Time.realtimeSinceStartup;
                // Needs the controller, a queued prompt and a free display item; if any is
                // missing, prompts stay queued for a later interval.
                if ((this.m_mainCtrl != null) && (this.m_promptInfoList.Count > 0) && this.m_mainCtrl.HasEmptyItem()) {
                    data = this.m_promptInfoList.First.Value;
                    this.m_promptInfoList.RemoveFirst();
                    // A null entry is removed without being shown, and the next entry waits for
                    // the next interval.
                    if (data != null) {
                        this.m_promptData = data;
                        // Reuses the current intent; the queued prompt reaches UpdateView through
                        // m_promptData, not through the intent.
                        base.StartUpdatePipeLine(base.m_currIntent, false, false, true, null);
                    }
                }
            }
        }

        private void PushData(CommonPromptData data) {
            this.m_promptInfoList.AddLast(data);
        }

        public static void ShowTipWindowEx(string info, PromptType promptType = PromptType.Normal) {
            CommonPromptData promptData = new CommonPromptData(info, promptType);
            TipWindowExUITask taskFrame = UIManager.Instance.FindUITaskWithName(TaskName, true) as TipWindowExUITask;
            // Starts a new task when none exists or when it is in any state other than Running or
            // Ready.
            if ((taskFrame == null) || ((taskFrame.State != ZendaNex.Runtime.TaskNs.Task.TaskState.Running) && (taskFrame.State != ZendaNex.Runtime.TaskNs.Task.TaskState.Ready))) {
                UIIntentCustom intent = new UIIntentCustom(TaskName, "NormalMode");
                intent.SetParam("CommonPrompt", promptData);
                if (UIManager.Instance.StartUITask(intent, false, false, null, null) == null) {
                    Debug.LogError("StartUITask TipWindowExUITask ERROR !!!");
                }
            } else {
                // Raises the existing layer so the queued prompt will appear above other layers.
                if (taskFrame.MainLayer != null) {
                    SceneManager.Instance.BringLayerToTop(taskFrame.MainLayer as UISceneLayer);
                }
                taskFrame.PushData(promptData);
            }
        }

        protected override LayerDesc[] LayerDescArray =>
            this.m_layerDescArray;

        protected override UIControllerDesc[] UICtrlDescArray =>
            this.m_uiCtrlDescArray;

        /// <summary>
        /// Read-only pair of prompt text and type, built once per ShowTipWindowEx call.
        /// </summary>
        private class CommonPromptData {
            public readonly string m_info;
            public readonly TipWindowExUITask.PromptType m_promptType;

            public CommonPromptData(string info, TipWindowExUITask.PromptType promptType) {
                this.m_info = info;
                this.m_promptType = promptType;
            }
        }

        public enum PromptType {
            Normal
        }
    }
}
