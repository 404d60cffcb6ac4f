/*
 * Shows the guild staffing log screen and loads more entries on request. Before a start or resume,
 * PrepareForStartOrResume sends a staffing log request and reports success or failure through the
 * prepare callback. UpdateDataCache then reads the log list held by the guild logic block, and
 * UpdateView passes the entries and the has-more flag to the one controller. On an init pipeline
 * the view is left untouched and PostUpdateView pauses the task. The get-more button sends a
 * follow-up request and, on success, reruns the update pipeline with the GetMore mask.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.Scene;
using System;
using UnityEngine;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildMemberStaffingLogUITask : GuildUITaskBase
    {
        /// <summary>
        /// Set by every UpdateView from the pipeline's init flag and read by the following
        /// PostUpdateView.
        /// </summary>
        private bool m_pauseTaskOnPostUpdateView = false;
        private GuildMemberStaffingLogController m_staffingLogCtrl;
        private LogicBlockGuildClient.GuildStaffingLogFullInfo m_logList;
        private LayerDesc[] layer = new LayerDesc[]
        {
            new LayerDesc()
            {
                m_layerName = "GuildMemberStaffingLogLayer",
                m_isUILayer = true,
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/Member/GuildMemberStaffingLogPrefab.prefab",
            }
        };

        private UIControllerDesc[] ctrl = new UIControllerDesc[]
        {
            new UIControllerDesc
            {
                // Must match m_layerName in layer so the controller attaches to this prefab's
                // layer.
                m_attachLayerName = "GuildMemberStaffingLogLayer",
                m_attachPath = "./",
                m_ctrlName = "GuildMemberStaffingLogController",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildMemberStaffingLogController"),
            }
        };

        public const string TaskName = "GuildMemberStaffingLogUITask";
        public enum PipeLineMaskType
        {
            GetMore = 0
        }

        public GuildMemberStaffingLogUITask(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Unlike the other overload, this one goes through StartUITaskWithPrepare, passes
        /// onPipelineEnd to the UI manager and returns nothing.
        /// </summary>
        public static void StartTask(Action<bool> onPipelineEnd = null)
        {
            UIIntentCustom intent = new UIIntentCustom(TaskName);
            UIManager.Instance.StartUITaskWithPrepare(intent, null, false, onPipelineEnd);
        }

        /// <summary>
        /// The as cast makes this return null when the manager's result is not this task type.
        /// </summary>
        public static GuildMemberStaffingLogUITask StartTask(Action onLoadResComplete)
        {
            UIIntentCustom intent = new UIIntentCustom(TaskName);
            return UIManager.Instance.StartUITask(intent, false, false, onLoadResComplete) as GuildMemberStaffingLogUITask;
        }

        public void PlayShowProcess(bool show, Action<bool> onEnd = null)
        {
            if (onEnd != null)
            {
                onEnd(true);
            }
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The main layer is pushed only when it is not already on the scene stack, so a resume
            // does not push it a second time.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // ctrl describes a single controller, so the first entry of the controller array is
            // taken as the staffing log controller.
            m_staffingLogCtrl = m_uiCtrlArray[0] as GuildMemberStaffingLogController;
            m_staffingLogCtrl.EventOnGetMoreBtnClick += OnGetMoreLogBtnClick;
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // Always true, so every pipeline rereads the log list from the guild logic block.
            return true;
        }

        protected override void UpdateDataCache()
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient client = playerCtx.GetLBGuild();
            m_logList = client.GetStaffingLogListInfo();
        }

        protected override void UpdateView()
        {
            // On an init pipeline the flag is true, the controller is not updated and
            // PostUpdateView pauses the task. On a later pipeline, such as the get-more one, the
            // flag is false and the controller gets m_logList.
            m_pauseTaskOnPostUpdateView = m_currPipeLineCtx.m_isInitPipeLine;

            if (!m_pauseTaskOnPostUpdateView)
            {
                m_staffingLogCtrl.UpdateView(m_logList.listInfo.m_logList, m_logList.HasMore());
            }
        }

        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            // The intent is ignored; each start or resume sends a request from zero.
            RequstLogInfo(onPrepareEnd);
        }

        protected override void PostUpdateView()
        {
            if (m_pauseTaskOnPostUpdateView)
            {
                Pause();
            }
            else
            {
                base.PostUpdateView();
            }
        }

        /// <summary>
        /// Static, so it touches no task state. A nonzero result shows an error tip and reports
        /// false, and a zero result reports true.
        /// </summary>
        public static void RequstLogInfo(Action<bool> onPrepareEnd)
        {
            var reqNetTask = new GuildMemberStaffingLogReqNetTask(true);
            reqNetTask.EventOnStop += (Task task) =>
            {
                var netTask = task as GuildMemberStaffingLogReqNetTask;
                if (netTask == null)
                {
                    return;
                }

                if (netTask.IsNetworkError)
                {
                    return;
                }

                if (netTask.Result != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(netTask.Result, true);
                    if (onPrepareEnd != null)
                    {
                        onPrepareEnd(false);
                    }
                }
                else
                {
                    if (onPrepareEnd != null)
                    {
                        onPrepareEnd(true);
                    }
                }
            };
            reqNetTask.Start();
        }

        private void OnGetMoreLogBtnClick()
        {
            // Passes false to the send call, where RequstLogInfo passes true.
            var reqNetTask = new GuildMemberStaffingLogReqNetTask(false);
            reqNetTask.EventOnStop += (Task task) =>
            {
                var netTask = task as GuildMemberStaffingLogReqNetTask;
                if (netTask.IsNetworkError)
                {
                    return;
                }

                if (netTask == null)
                {
                    return;
                }

                if (netTask.Result != 0)
                {
                    // On a nonzero result only the error tip is shown and the view stays as it
                    // was.
                    TipWindowUITask.ShowTipWindowWithErrorCode(netTask.Result, true);
                }
                else
                {
                    // On success the GetMore mask is added and the update pipeline restarts with
                    // the current intent. This is not an init pipeline, so UpdateDataCache rereads
                    // the list and UpdateView refreshes the controller.
                    UITaskPipeLineCtx pipeLineCtx = GetPipeLineCtx();
                    pipeLineCtx.AddUpdateMask((int)PipeLineMaskType.GetMore);
                    StartUpdatePipeLine(m_currIntent);
                }
            };
            reqNetTask.Start();
        }

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return layer;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return ctrl;
            }
        }
    }
}
