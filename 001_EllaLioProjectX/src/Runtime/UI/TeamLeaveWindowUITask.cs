/*
 * Runs a modal confirmation window for leaving the team, built from one prefab layer with one
 * controller. Starting or resuming blurs the 3D layer and flags the window for an update, so
 * UpdateView plays the show effect; pausing or stopping removes the blur and drops success
 * listeners. Cancel plays the hide effect and then pauses. Confirm disables input and runs a
 * TeamLeaveReqNetTask. On an OK result the window hides, notifies EventOnTeamLeaveSuccessed
 * subscribers and pauses; on an error code it re-enables input and shows an error tip.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TeamLeaveWindowUITask : UITaskBase
    {
        TeamLeaveWindowUIController m_mainCtrl;
        LayerDesc[] m_layerDescArray;
        UIControllerDesc[] m_uiCtrlDescArray;
        int m_initWindowFlagIndex;
        /// <summary>
        /// Backs EventOnTeamLeaveSuccessed. It is cleared on pause and on stop, so callers must
        /// subscribe again each time they open the window.
        /// </summary>
        Action m_onConfirmButtonClickAction;

        public const string TaskName = "TeamLeaveWindowUITask";

        public static string m_teamLeaveWindowUITaskModeNormal =
            "TeamLeaveWindowUITaskMode_Normal";

        public TeamLeaveWindowUITask(string name)
            : base(name)
        {
            m_layerDescArray = new LayerDesc[]
            {
                new LayerDesc()
                {
                    m_layerName = "TeamLeaveWindowUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/Team/TeamLeaveWindowUIPrefab.prefab",
                    m_isUILayer = true,
                },
            };

            m_uiCtrlDescArray = new UIControllerDesc[]
            {
                new UIControllerDesc()
                {
                    m_attachLayerName = "TeamLeaveWindowUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName(
                        "Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TeamLeaveWindowUIController"),
                    m_ctrlName = "TeamLeaveWindowUIController",
                }
            };
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            RegisterModesDefine(m_teamLeaveWindowUITaskModeNormal);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_currPipeLineCtx = GetPipeLineCtx();
            // Setting the flag before the pipeline runs makes UpdateView play the show effect on
            // the first update.
            m_currPipeLineCtx.AddUpdateMask(m_initWindowFlagIndex);

            SceneManager.Instance.Enable3DLayerBlur(true);

            return StartUpdatePipeLine(intent, false, false, true, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_currPipeLineCtx.AddUpdateMask(m_initWindowFlagIndex);
            // The layer may have left the scene stack while the task was paused, so it is pushed
            // back before the view updates.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            SceneManager.Instance.Enable3DLayerBlur(true);

            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnPause()
        {
            m_onConfirmButtonClickAction = null;
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnPause();
        }

        protected override void OnStop()
        {
            // Null when the controllers were never created, for example if the task stops before
            // its pipeline finished.
            if (m_mainCtrl != null)
            {
                m_mainCtrl.Clear();
            }

            m_onConfirmButtonClickAction = null;


            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            // Only one controller descriptor exists, so index 0 is the main window controller.
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as TeamLeaveWindowUIController;
                if (m_mainCtrl != null)
                {
                    m_mainCtrl.EventOnCancelButtonClick += OnCancelButtonClick;
                    m_mainCtrl.EventOnConfirmButtonClick += OnConfirmButtonClick;
                }
            }
        }

        protected override void UpdateView()
        {
            if (m_currPipeLineCtx.IsNeedUpdate(m_initWindowFlagIndex))
            {
                SetMainWindowState();
            }
        }

        private void OnCancelButtonClick()
        {
            // Ignores clicks while input is off, for example while a leave request is still
            // pending.
            if (!IsUIInputEnable)
            {
                return;
            }

            SetMainWindowState(false, () => { Pause(); });
        }

        private void OnConfirmButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            // Turning input off stops repeated confirm clicks from sending a second request before
            // the first one answers.
            EnableUIInput(false);
            var teamLeaveReqNetTask = new TeamLeaveReqNetTask();
            teamLeaveReqNetTask.EventOnStop +=
                delegate(Task task)
                {
                    TeamLeaveReqNetTask needNetTask = (TeamLeaveReqNetTask) task;
                    // On a network error the handler turns input back on and returns.
                    if (needNetTask.IsNetworkError)
                    {
                        EnableUIInput(true);
                        return;
                    }
                    int result = needNetTask.m_result;
                    if (result == (int) ProjectX.Common.ErrorCodes.OK)
                    {
                        SetMainWindowState(false, delegate
                        {
                            // Subscribers run after the hide effect but before Pause, because
                            // OnPause sets this action to null.
                            m_onConfirmButtonClickAction?.Invoke();
                            Pause();
                        });
                    }
                    else
                    {
                        EnableUIInput(true);
                        // Input is turned back on so the player can retry or cancel after seeing
                        // the error.
                        TipWindowUITask.ShowTipWindowWithErrorCode(result);
                    }
                };
            teamLeaveReqNetTask.Start();
        }


        void SetMainWindowState(bool isShow = true, Action action = null)
        {
            // Builds the effect info for showing when isShow is true and for hiding when it is
            // false.
            var info = m_mainCtrl.CreatMainWondonEffectInfo(isShow);
            var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                info);

            // The callback runs whether or not the process completed, so Pause and the success
            // notification are not skipped.
            PlayUIProcess(process, true, (uiProcess, isComplete) => { action?.Invoke(); });
        }

        protected override LayerDesc[] LayerDescArray => m_layerDescArray;

        protected override UIControllerDesc[] UICtrlDescArray => m_uiCtrlDescArray;

        /// <summary>
        /// The accessors store subscribers in m_onConfirmButtonClickAction, which ties their
        /// lifetime to that field's clearing in OnPause and OnStop.
        /// </summary>
        public event Action EventOnTeamLeaveSuccessed
        {
            add { m_onConfirmButtonClickAction += value; }
            remove { m_onConfirmButtonClickAction -= value; }
        }
    }
}
