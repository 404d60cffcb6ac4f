/*
 * Runs a confirmation window for inviting one player to the local player's team. UpdateDataCache
 * reads the target's name and game user id from the intent, and UpdateView shows the name and
 * plays the open effect when the init flag is set. Confirm checks whether an invite may be sent,
 * creates a team first if the player has none, then runs TeamInviteReqNetTask and shows the
 * outcome as a tip. Cancel, a failed check and a finished invite all play the close effect and
 * then return to the previous UI task. The 3D layer blur is turned on in OnStart and OnResume and
 * off in OnPause and OnStop.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime;
using System;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TeamInviteWindowUITask : UITaskBase
    {
        public const string TaskName = "TeamInviteWindowUITask";
        public const string TeamInviteWindowUITaskModeNormal = "TeamInviteWindowUITaskMode_Normal";
        /// <summary>
        /// Set from the first UI controller in InitAllUIControllers; SetMainWindowState and
        /// UpdateView use it without a null check.
        /// </summary>
        private TeamInviteWindowUIController m_mainCtrl;
        private readonly LayerDesc[] m_layerDescArray;
        private readonly UIControllerDesc[] m_uiCtrlDescArray;
        /// <summary>
        /// Never assigned, so it keeps the default of 0; OnStart and OnResume add it to the update
        /// mask, and UpdateView checks it to decide whether to play the open effect.
        /// </summary>
        private readonly int m_initWindowFlagIndex;
        /// <summary>
        /// Filled by UpdateDataCache from the intent; null when the matching parameter is missing.
        /// </summary>
        private string m_targetPlayerName;
        private string m_targetGameUserId;

        public TeamInviteWindowUITask(string name) : base(name)
        {
            // The layer name must match m_attachLayerName of the controller description below, or
            // the controller has no layer to attach to.
            this.m_layerDescArray = new LayerDesc[] { new LayerDesc() {
                m_layerName = "TeamInviteWindowUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/Team/TeamInviteWindowUIPrefab.prefab",
                m_isUILayer = true
            } };
            this.m_uiCtrlDescArray = new UIControllerDesc[] { new UIControllerDesc() {
                m_attachLayerName = "TeamInviteWindowUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TeamInviteWindowUIController"),
                m_ctrlName = "TeamInviteWindowUIController"
            } };
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            this.RegisterModesDefine(TeamInviteWindowUITaskModeNormal, new string[0]);
        }

        private void OnCancelButtonClick()
        {
            // Clicks are ignored while input is disabled, such as while a create or invite request
            // is still running.
            if (!this.IsUIInputEnable)
            {
                return;
            }
            // The return to the previous task runs only after the close effect's process reports
            // back.
            this.SetMainWindowState(false, this.ReturnToPrevTask);
        }

        private void OnConfirmButtonClick()
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }
            int errCode;
            // A failed check shows the error code and closes the window without sending any
            // request.
            if (!this.PlayerCtx.GetLBTeamClient().CheckCondForSendTeamInvite(this.m_targetGameUserId, out errCode))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errCode, true);
                this.SetMainWindowState(false, this.ReturnToPrevTask);
                return;
            }
            // Blocks further clicks so that a second confirm cannot start duplicate requests; each
            // request's stop handler turns input back on.
            this.EnableUIInput(false);
            if (!this.PlayerCtx.GetLBTeamClient().HasTeam())
            {
                // Without a team, a team is created first and the invite is sent only if creation
                // returns 0.
                TeamCreateReqNetTask createTask = new TeamCreateReqNetTask(false, false, false);
                createTask.EventOnStop += delegate (Task task)
                {
                    TeamCreateReqNetTask createReq = (TeamCreateReqNetTask)task;
                    // On a network error input is restored and the handler returns without closing
                    // the window.
                    if (createReq.IsNetworkError)
                    {
                        this.EnableUIInput(true);
                        return;
                    }
                    int createResult = createReq.m_result;
                    if (createResult == 0)
                    {
                        this.SendTeamInvite();
                    }
                    else
                    {
                        // A non-zero creation result leaves the window open with input restored,
                        // so the player can retry or cancel.
                        this.EnableUIInput(true);
                        TipWindowUITask.ShowTipWindowWithErrorCode(createResult, true);
                    }
                };
                createTask.Start(null, null);
            }
            else
            {
                this.SendTeamInvite();
            }
        }

        /// <summary>
        /// Called directly when a team exists, or from the team-creation stop handler after it
        /// succeeds.
        /// </summary>
        private void SendTeamInvite()
        {
            TeamInviteReqNetTask inviteTask = new TeamInviteReqNetTask(this.m_targetPlayerName, this.m_targetGameUserId);
            inviteTask.EventOnStop += delegate (Task task)
            {
                // Input comes back on every stop, but on a network error the handler returns
                // before any tip and the window stays open.
                this.EnableUIInput(true);
                TeamInviteReqNetTask inviteReq = (TeamInviteReqNetTask)task;
                if (inviteReq.IsNetworkError)
                {
                    return;
                }
                int inviteResult = inviteReq.m_result;
                if (inviteResult == 0)
                {
                    // The string-table text is a format string, filled with the target player's
                    // name as its only argument.
                    string format = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_TeamInfo_TeamInviteSendFinish, new object[0]);
                    TipWindowUITask.ShowTipWindow(string.Format(format, this.m_targetPlayerName));
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(inviteResult, true);
                }
                // After success or a server error code, the window closes and control returns to
                // the previous task.
                this.SetMainWindowState(false, this.ReturnToPrevTask);
            };
            inviteTask.Start(null, null);
        }

        private void ReturnToPrevTask()
        {
            // Pausing first runs OnPause, which turns the blur off; if the intent is not a
            // UIIntentReturnable, the task is paused without returning anywhere.
            this.Pause();
            UIIntentReturnable returnIntent = this.m_currIntent as UIIntentReturnable;
            if (returnIntent != null)
            {
                UIManager.Instance.ReturnUITask(returnIntent.PrevTaskIntent, null);
            }
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Only the first controller is used, matching the single entry in m_uiCtrlDescArray.
            if (this.m_uiCtrlArray.Length != 0)
            {
                this.m_mainCtrl = this.m_uiCtrlArray[0] as TeamInviteWindowUIController;
                if (this.m_mainCtrl != null)
                {
                    this.m_mainCtrl.EventOnCancelButtonClick += this.OnCancelButtonClick;
                    this.m_mainCtrl.EventOnConfirmButtonClick += this.OnConfirmButtonClick;
                }
            }
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // Always true, so the target's name and id are read again from the intent whenever the
            // base asks.
            return true;
        }

        protected override void OnPause()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnPause();
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Setting the init flag again makes UpdateView replay the open effect when the window
            // comes back.
            this.m_currPipeLineCtx.AddUpdateMask(this.m_initWindowFlagIndex);
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.MainLayer);
            }
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The pipeline context kept here is the one OnResume and UpdateView use later.
            this.m_currPipeLineCtx = this.GetPipeLineCtx();
            this.m_currPipeLineCtx.AddUpdateMask(this.m_initWindowFlagIndex);
            SceneManager.Instance.Enable3DLayerBlur(true);
            return this.StartUpdatePipeLine(intent, false, false, true, onPipelineEnd);
        }

        private void SetMainWindowState(bool isShow = true, Action action = null)
        {
            UIPlayingEffectInfo effectInfo = this.m_mainCtrl.CreatMainWondonEffectInfo(isShow);
            CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { effectInfo });
            // The callback runs the action whether or not the process completed.
            this.PlayUIProcess(process, true, delegate (UIProcess uiProcess, bool isComplete)
            {
                if (action != null)
                {
                    action();
                }
            }, false);
        }

        protected override void UpdateDataCache()
        {
            // If the intent is not a UIIntentCustom, the target fields keep their earlier values.
            UIIntentCustom customIntent = this.m_currIntent as UIIntentCustom;
            if (customIntent != null)
            {
                object playerName;
                object playerGameUserId;
                if (!customIntent.TryGetParam("PlayerName", out playerName))
                {
                    playerName = null;
                    Debug.LogError("TeamInviteWindowUITask.UpdateDataCache failed, the param 'PlayerName' is not exist!");
                }
                if (!customIntent.TryGetParam("PlayerGameUserId", out playerGameUserId))
                {
                    playerGameUserId = null;
                    Debug.LogError("TeamInviteWindowUITask.UpdateDataCache failed, the param 'PlayerGameUserId' is not exist!");
                }
                // A missing parameter casts as null; a parameter of a type other than string makes
                // this cast throw InvalidCastException.
                this.m_targetPlayerName = (string)playerName;
                this.m_targetGameUserId = (string)playerGameUserId;
            }
        }

        protected override void UpdateView()
        {
            this.m_mainCtrl.SetPlayerName(this.m_targetPlayerName);
            // The open effect plays only when the init flag was set by OnStart or OnResume, not on
            // every view update.
            if (this.m_currPipeLineCtx.IsNeedUpdate(this.m_initWindowFlagIndex))
            {
                this.SetMainWindowState(true, null);
            }
        }

        protected override LayerDesc[] LayerDescArray =>
            this.m_layerDescArray;

        protected override UIControllerDesc[] UICtrlDescArray =>
            this.m_uiCtrlDescArray;

        /// <summary>
        /// Looked up again on each access, and null when the game's player context is not a
        /// ProjectXPlayerContext.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx =>
            (GameManager.Instance.PlayerContext as ProjectXPlayerContext);
    }
}
