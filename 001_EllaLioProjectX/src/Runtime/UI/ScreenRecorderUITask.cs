/*
 * Hosts the screen recording panel as a UI task that is started and stopped by name through
 * UIManager. Starting subscribes to the return-to-login event, and stopping ends any active
 * recording or broadcast and then unsubscribes. After the controllers are created, the first one
 * is taken as the main ScreenRecorderUIController and its buttons are wired to handlers here.
 * Recording and broadcasting share one status field on that controller and exclude each other:
 * starting one stops the other. The start and stop callbacks move that status between None,
 * Recording and Casting. The task loads no dynamic resources and keeps no data cache.
 */
using EllaLio.ZendaNex.Runtime.UI;
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common.Client;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ScreenRecorderUITask : UITaskBase
    {
        public static void StartTask()
        {
            // TaskName equals typeof(ScreenRecorderUITask).Name, which the constructor registers,
            // so StartTask and StopTask both address this task.
            UIIntent uiIntent = new UIIntent(TaskName);
            UIManager.Instance.StartUITask(uiIntent);
        }

        public static void StopTask()
        {
            UIManager.Instance.StopUITask(TaskName);
        }

        /// <summary>
        /// The name argument is ignored; the base always receives the class name.
        /// </summary>
        public ScreenRecorderUITask(string name) : base(typeof(ScreenRecorderUITask).Name)
        {
        }

        #region UITask override

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Paired with the removal in OnStop. Without that removal, the UIManager singleton
            // would keep calling OnLogout after the task ends.
            UIManager.Instance.EventReturnToLoginUI += OnLogout;
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            // Checked before unsubscribing and calling base. m_mainCtrl may be null if the
            // controllers were never initialized, and an active session is ended with the panel.
            if (m_mainCtrl != null && m_mainCtrl.m_recordingStatus == RecordingStatus.Recording)
            {
                StopScreenRecorder();
            }
            if (m_mainCtrl != null && m_mainCtrl.m_recordingStatus == RecordingStatus.Casting)
            {
                StopBroadCast();
            }
            UIManager.Instance.EventReturnToLoginUI -= OnLogout;
            base.OnStop();
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnTick()
        {
            base.OnTick();
        }

        /// <summary>
        /// Returns false to report that no data cache update is needed.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return false;
        }

        protected override void UpdateDataCache()
        {

        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return false;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            return null;
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            AutomationInitUIControllers();

            // Only index 0 is checked. The as-cast leaves m_mainCtrl null when that controller is
            // of another type, and in that case no button or event is wired.
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as ScreenRecorderUIController;
            }

            if (m_mainCtrl != null)
            {
                // Buttons are named by string, so these names have to match what
                // SetButtonClickListener looks up on the controller.
                m_mainCtrl.SetButtonClickListener("m_btnRecord", OnRecordClick);
                m_mainCtrl.SetButtonClickListener("m_btnCast", OnCastClick);
                m_mainCtrl.SetButtonClickListener("m_btnStop", OnStopLiveClick);
                m_mainCtrl.SetButtonClickListener("m_btnEnableMicrophone", OnEnableMicrophoneChanged);
                m_mainCtrl.SetButtonClickListener("m_btnEnableCamera", OnEnableCameraChanged);
                // Handled by OnStopRecord, which acts only while the status is Recording.
                m_mainCtrl.EventOnStopRecord += OnStopRecord;
            }
        }

        void AutomationInitUIControllers()
        {

        }

        void OnLogout(bool b)
        {
            // The preference key is deleted and saved at once, before the task stops. The bool
            // argument is not used.
            UnityEngine.PlayerPrefs.DeleteKey("ScreenRecordOpen");
            UnityEngine.PlayerPrefs.Save();
            Stop();
        }

        protected override void UpdateView()
        {
            // Assumes m_mainCtrl was set during controller initialization.
            m_mainCtrl.ShowScreenRecorder(true);
        }

        protected override void PostUpdateView()
        {
            
        }

        #endregion

        // screen record

        protected bool m_isPreViewing;
        /// <summary>
        /// Local wall-clock time, captured when recording starts.
        /// </summary>
        protected DateTime m_recordStartTime;

        void OnRecordClick(UIControllerBase ctrl)
        {
            // Example: with status Casting, the broadcast stops and then recording starts; with
            // Recording, nothing happens; with None, recording starts directly.
            if (m_mainCtrl.m_recordingStatus != RecordingStatus.Recording)
            {
                if (m_mainCtrl.m_recordingStatus == RecordingStatus.Casting)
                {
                    StopBroadCast();
                }
                StartScreenRecorder();
            }
        }

        void OnCastClick(UIControllerBase ctrl)
        {
            // Mirrors OnRecordClick: an active recording is stopped before a broadcast starts, and
            // a click while already Casting is ignored.
            if (m_mainCtrl.m_recordingStatus != RecordingStatus.Casting)
            {
                if (m_mainCtrl.m_recordingStatus == RecordingStatus.Recording)
                {
                    StopScreenRecorder();
                }
                StartBroadCast();
            }
        }

        void OnStopLiveClick(UIControllerBase ctrl)
        {
            // Only ends a broadcast; recordings end through OnStopRecord.
            if (m_mainCtrl.m_recordingStatus == RecordingStatus.Casting)
            {
                StopBroadCast();
            }
        }

        private void OnStopRecord()
        {
            if (m_mainCtrl.m_recordingStatus == RecordingStatus.Recording)
            {
                StopScreenRecorder();
            }

            // Logged whether or not a recording was active.
            Debug.Log("WaitingForPreview");
        }

        void OnEnableMicrophoneChanged(UIControllerBase ctrl)
        {
            if (m_mainCtrl.m_recordingStatus == RecordingStatus.Casting)
            {
            }
        }

        void OnEnableCameraChanged(UIControllerBase ctrl)
        {
            if (m_mainCtrl.m_recordingStatus == RecordingStatus.Casting)
            {
            }
        }

        protected void StartScreenRecorder()
        {
        }

        protected void OnScreenRecorderStart()
        {
            if (m_mainCtrl != null)
            {
                // Without a main controller, neither the start time nor the status changes.
                m_recordStartTime = DateTime.Now;
                m_mainCtrl.SetStatus(RecordingStatus.Recording);
                m_mainCtrl.OnMenuButtonClick();
            }
        }

        protected void StopScreenRecorder()
        {
        }

        protected void OnScreenRecorderStop()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetStatus(RecordingStatus.None);
                // Unlike OnBroadCastStop, this path does not call OnMenuButtonClick; it marks a
                // pending preview instead.
                m_isWaitingForPreview = true;
            }
        }

        protected void UpdateScreenRecord()
        {
        }

        protected void StartBroadCast()
        {
        }
            
        private void StartBroadCastCallback(bool started, string error)
        {
            // A failure resets the status through OnBroadCastStop. Success is reflected only when
            // OnBroadCastStart runs.
            if (started == false) 
            {
                Debug.LogError("ReplayKit.StartBroadCast failed! Error Msg:", error);
                OnBroadCastStop();
            } 
        }

        protected void OnBroadCastStart()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetStatus(RecordingStatus.Casting);
                m_mainCtrl.OnMenuButtonClick();
            }
        }

        protected void StopBroadCast()
        {

        }

        protected void OnBroadCastStop()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetStatus(RecordingStatus.None);
                m_mainCtrl.OnMenuButtonClick();
            }
        }

        #region UITask Data

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        #endregion

        private readonly LayerDesc[] m_layerDescArray;

        private readonly UIControllerDesc[] m_uiCtrlDescArray;

        /// <summary>
        /// Set by OnScreenRecorderStop once a recording ends.
        /// </summary>
        private bool m_isWaitingForPreview = false;

        const string TaskName = "ScreenRecorderUITask";

        /// <summary>
        /// Null until InitAllUIControllers finds a ScreenRecorderUIController at index 0. The
        /// button handlers and UpdateView dereference it without checking, while OnStop checks it
        /// first.
        /// </summary>
        private ScreenRecorderUIController m_mainCtrl = null;
    }
}
