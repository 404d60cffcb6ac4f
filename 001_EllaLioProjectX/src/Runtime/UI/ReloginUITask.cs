/*
 * Drives the reconnect dialog, using one prefab layer with a ReloginUIController attached at its
 * root. UpdateView picks the screen from m_currMode. While automatic attempts remain it retries
 * without prompting and with a two-second cool-down, then falls back to a confirm prompt. A manual
 * retry first checks the bundle data version, then either relogs in or shows a message box that
 * quits the application. Once player info finishes initialising, a world-enter request runs. Its
 * result stops this task and sends the player into space, into a station or character creation, or
 * back to login.
 */
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Runtime.SDK;
using EllaLio.ProjectX.Common;
using System;
using Debug = UnityEngine.Debug;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Runtime.SolarSystem;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ReloginUITask : ReloginBySessionUITaskBase
    {
        /// <summary>
        /// Set in InitAllUIControllers from the first created controller. It stays null if that
        /// entry is not a ReloginUIController, and then no button listeners are registered.
        /// </summary>
        private ReloginUIController m_mainCtrl;

        /// <summary>
        /// Remaining automatic attempts. UpdateView refills it to AutoReconnectMaxCount, and
        /// StartTryToReconnectAuto decrements it before each try. While it is above zero,
        /// GetReloginCoolDownTime returns AutoReconnectCoolDownTime instead of the base value.
        /// </summary>
        private short m_autoReconnectCount;
        private const int AutoReconnectMaxCount = 3;
        private const float AutoReconnectCoolDownTime = 2;

        /// <summary>
        /// The single UI layer; its m_layerName must match m_attachLayerName in m_uiCtrlDescArray
        /// so the controller attaches to this prefab.
        /// </summary>
        private LayerDesc[] m_layerDescArray = new LayerDesc[1] {
            new LayerDesc {
                m_layerName = "ReloginUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/ReloginUIPrefab.prefab",
                m_isUILayer = true
            }
        };

        /// <summary>
        /// m_attachPath "./" places the controller at the layer prefab root, and the TypeDNName
        /// string gives the assembly and full controller type name.
        /// </summary>
        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[] {
            new UIControllerDesc {
                m_attachLayerName = "ReloginUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ReloginUIController"),
                m_ctrlName = "ReloginUIController"
            }
        };

        public ReloginUITask(string name)
                        : base(name)
        {
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            UnityEngine.Debug.LogError("Relogin:: OnStart");
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            UnityEngine.Debug.LogError("Relogin:: OnStop");
            // Detaches the retry and return handlers so the controller no longer calls back into
            // this stopped task.
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("RetryLoginButton", null);
                m_mainCtrl.SetButtonClickListener("ReturnToLoginButton", null);
            }
            base.OnStop();
        }

        protected override void OnPause()
        {
            UnityEngine.Debug.LogError("Relogin:: OnPause");
            base.OnPause();
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            UnityEngine.Debug.LogError("Relogin:: OnResume");
            // Puts the login state back to Inited before the base resume, so progress from before
            // the pause does not carry over. OnPlayerInfoInitEnd, for example, acts only in
            // StartPlayerInfoInit.
            m_loginTaskState = LoginState.Inited;
            return base.OnResume(intent, onPipelineEnd);
        }

        public override bool OnNewIntent(UIIntent intent, Action<bool> onPipelineEnd)
        {
            UnityEngine.Debug.LogError("Relogin:: OnNewIntent");
            return base.OnNewIntent(intent, onPipelineEnd);
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // The length guard avoids indexing an empty array, and the as-cast yields null for any
            // other controller type.
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as ReloginUIController;
            }
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("RetryLoginButton", OnRetryLoginButtonClicked);
                m_mainCtrl.SetButtonClickListener("ReturnToLoginButton", OnReturnToLoginConfirmButtonClicked);

                // Cancel only stops the task; it neither relogs in nor returns to login.
                m_mainCtrl.SetButtonClickListener("CancelButton", (ctrl) =>
                {
                    Stop();
                });
            }
        }

        protected override void UpdateView()
        {
            Debug.Log("Relogin::UpdateView::m_currMode: " + m_currMode);

            // Initialize the number of reconnect attempts
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                Debug.Log("Relogin::重置autoRetry次数为AutoReconnectMaxCount次");
                m_autoReconnectCount = AutoReconnectMaxCount;
            }

            switch (m_currMode)
            {
                case ReloginUITaskModeWaitForReloginConfirm:
                    {
                        // Example: after three automatic tries the count is 0, and this branch
                        // shows the manual confirm UI with input enabled.
                        if (m_autoReconnectCount > 0)
                        {
                            Debug.Log("Relogin:: m_autoReconnectCount > 0  StartTryToReconnectAuto");
                            StartTryToReconnectAuto();
                        }
                        else
                        {
                            Debug.Log("Relogin:: m_autoReconnectCount == 0  ShowWaitForReloginConfirmUI");
                            m_mainCtrl.ShowWaitForReloginConfirmUI();
                            EnableUIInput(true);
                        }
                    }
                    break;
                case ReloginUITaskModeWaitForReloginProcessing:
                    {
                        // Input is not re-enabled here, so button clicks stay ignored while
                        // relogin is in progress.
                        m_mainCtrl.ShowLoadingUI();
                    }
                    break;
                case ReloginUITaskModeWaitReturnToLoginConfirm:
                    {
                        m_mainCtrl.ShowWaitReturnToLoginConfirmUI();
                        EnableUIInput(true);
                    }
                    break;
                case ReloginUITaskModePromptToLoginAgain:
                    {
                        m_mainCtrl.ShowPromptToLoginAgain();
                        EnableUIInput(true);
                    }
                    break;
                case ReloginUITaskModeBundleDataVersionMisMatch:
                    {
                        EnableUIInput(true);
                        // Closes the relogin UI and shows a top-layer message box with the bundle
                        // mismatch text; its callback quits the application.
                        m_mainCtrl.CloseUI();
                        string msg = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BundleVersionMisMatch);

                        TopLayerMsgBoxUITask.ShowMsgBox(msg, false, () =>
                        {
                            UnityEngine.Application.Quit();
                        });
                    }
                    break;
            }
        }

        protected override void PostUpdateView()
        {
            base.PostUpdateView();

            CommonUITaskHelper.ClearUIActionWindowItem();
            CommonUITaskHelper.UnLockUIBlock();
        }

        protected override void OnGameServerDisconnected()
        {
            Debug.Log("Relogin:: OnGameServerDisconnected");
            // A pending session login is started by the disconnect. The flag is cleared first so a
            // later disconnect does not start it again. If StartGameSessionLogin returns false, an
            // error tip appears and the confirm mode is shown again.
            if (m_waitForStartGameSessionLogin)
            {
                Debug.Log("Relogin:: OnGameServerDisconnected m_waitForStartGameSessionLogin == true");
                m_waitForStartGameSessionLogin = false;
                if (!GameManager.Instance.PlayerContext.StartGameSessionLogin())
                {
                    Debug.LogError("Relogin:: OnGameServerDisconnected StartGameSessionLogin fail");
                    // 强制重置为会话过期弹框(超时 未收到LoginAck 提示玩家重新登录)
                    ShowErrorMsg(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_WaitingLoginMsgAckOutTime));
                    ShowWaitForReloginConfirmUI();
                }
            }
            else
            {
                Debug.Log("Relogin:: OnGameServerDisconnected m_waitForStartGameSessionLogin == false  ShowWaitForReloginConfirmUI");
                // Without a pending session login, only a disconnect during processing sends the
                // dialog back to the confirm mode; other modes are left unchanged.
                if (m_currMode == ReloginUITaskModeWaitForReloginProcessing)
                {
                    ShowWaitForReloginConfirmUI();
                }
            }
        }

        protected override void OnPlayerInfoInitEnd()
        {
            Debug.Log("Relogin::OnPlayerInfoInitEnd");
            // Ignores the callback unless login has reached StartPlayerInfoInit, so an early or
            // repeated notification cannot start another world-enter request.
            if (m_loginTaskState != LoginState.StartPlayerInfoInit)
            {
                Debug.Log("Relogin::OnPlayerInfoInitEnd error m_loginTaskState != LoginState.StartPlayerInfoInit");
                return;
            }

            base.OnPlayerInfoInitEnd();
            StartWorldEnterReq();
        }

        private void SendNecessaryReqToServer()
        {
            // The as-cast expects a ProjectXPlayerContext. A failed team info request is only
            // logged, and entering the game continues.
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (!playerContext.SendTeamInfoReq())
            {
                Debug.LogError("ReloginUITask.SendNecessaryReqToServer failed, SendTeamInfoReq error!");
            }
        }

        private void StartWorldEnterReq()
        {
            Debug.Log("Relogin::StartWorldEnterReq");

            var worldEnterReqTask = new WorldEnterReqNetTask(false);
            // Runs when the net task stops. Stop is called before the result is examined, and a
            // network error ends here with no further UI.
            worldEnterReqTask.EventOnStop += (Task task) =>
            {
                Debug.Log("Relogin::WorldEnterReqNetTask 1");
                // 无论成功还是失败，重登都结束了
                Stop();
                var returnTask = task as WorldEnterReqNetTask;
                if (returnTask.IsNetworkError)
                {
                    Debug.Log("Relogin::WorldEnterReqNetTask returnTask.IsNetworkError");
                    return;
                }

                Debug.Log("Relogin::WorldEnterReqNetTask 2");
                switch (returnTask.ResultState)
                {
                    // Space entry fades the screen and starts the solar system task from the fade
                    // callback, then starts the common tasks and requests team info.
                    case WorldEnterReqNetTask.WorldEnterReqResultState.SpaceEnter:
                        {
                            Debug.Log("Relogin::WorldEnterReqNetTask SpaceEnter");
                            
                            StartSolarSystemTask();
                            CommonUITaskHelper.StartCommonUITasksWhenEnterGame();

                            SendNecessaryReqToServer();
                        }
                        break;
                    case WorldEnterReqNetTask.WorldEnterReqResultState.SpaceStationEnter:
                        {
                            Debug.Log("Relogin::WorldEnterReqNetTask SpaceStationEnter");
                            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                            var logic = playerContext.GetLBUserGuide() as LogicBlockUserGuideClient;

                            // With the reset-character guide group unfinished, a prelude CG plays
                            // and then ResetCharacterInfoUITask opens in character-creation mode.
                            // Team info is not requested on this path.
                            if (!logic.IsStepGroupAlreadyCompleted(ResetCharacterInfoUITask.ResetCharacterUserGuideGroupId))
                            {
                                SDKHelper.SDKDebug("26", string.Empty);
                                CommonUITaskHelper.StartCommonUITasksWhenEnterGame();
                                CGPlayerUITask.StartPlayCG("camera_All_720P.usm", () =>
                                {
                                    UIIntentCustom intent = new UIIntentCustom("ResetCharacterInfoUITask", CharacterUITask.UIMODE_CREATECHARACTER);
                                    UIManager.Instance.StartUITask(intent);
                                }, CGPlayerUITask.CGLogicType.Prelude);
                            }
                            else
                            {
                                StartSpaceStationUITask();
                                CommonUITaskHelper.StartCommonUITasksWhenEnterGame();

                                SendNecessaryReqToServer();
                            }
                        }

                        break;
                    case WorldEnterReqNetTask.WorldEnterReqResultState.EnterWorldFailed:
                        {
                            Debug.Log("Relogin::WorldEnterReqNetTask EnterWorldFailed");
                            // A full target solar system gets its own tip text, and any other
                            // result code gets the generic login error. Both paths then return to
                            // login.
                            if (returnTask.m_result == (int)ErrorCodes.TargetSolarSysIsFull)
                            {
                                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_EnterWorldErrorSolarSystemFull));
                            }
                            else
                            {
                                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LoginEnterWorldError));
                            }
                            GameManager.Instance.Return2Login(false, true);
                        }
                        break;
                    // Any other result state does nothing beyond the Stop already called.
                    default:
                        {

                        }
                        break;
                }
            };
            // The stop handler is attached before Start so it is in place when the task stops.
            worldEnterReqTask.Start();
        }

        protected override bool IsNeedCheckLocalDataCache()
        {
            return true;
        }

        private void StartSolarSystemTask()
        {
            // The solar system task starts from the fade callback and enters with type FromSpace.
            ScreenFadeInOutUITask.StartFadeOutAndAutoFadeIn(false, 5.0f, () =>
            {
                SolarSystemTask.StartSolarSystemTask(ProjectX.Runtime.SolarSystem.EnterSolarSystemType.FromSpace);
            });
        }

        private void StartSpaceStationUITask()
        {
            // The result callback is empty and the second argument is null, so entry proceeds with
            // type FromStation and nothing waits on its outcome.
            SpaceStationUITask.StartSpaceStationUITaskWithPrepare((res) =>
            {
            }, null, EnterSpaceStationType.FromStation);
        }

       

        protected override void ShowErrorMsg(string key)
        {
            // Treats the argument as display text rather than a lookup key; the caller in this
            // class passes text already fetched from the string table.
            TipWindowUITask.ShowTipWindow(key);
            return;
        }

        protected override void OnRetryLoginButtonClicked(UIControllerBase ctrl)
        {
            Debug.Log("Relogin::OnRetryLoginButtonClicked");
            // Clicks are dropped while input is disabled, and input is disabled at once, so a
            // quick second click cannot start a second version check.
            if (!IsUIInputEnable)
            {
                return;
            }
            EnableUIInput(false);
            ShowWaitForReloginProcessingUI();
            // Relogin starts only after the bundle data version check passes. A mismatch switches
            // to the mode whose view shows the quitting message box.
            ResourceManager.Instance.StartCheckBundleDataVersion((checkResult) =>
            {
                if (checkResult)
                {
                    Debug.Log("Relogin::OnRetryLoginButtonClicked  StartRelogin");
                    StartRelogin();
                }
                else
                {
                    Debug.Log("Relogin::OnRetryLoginButtonClicked  ShowBundleDataVersionMisMatchUI");
                    ShowBundleDataVersionMisMatchUI();
                }
            });
        }

        protected override float GetReloginCoolDownTime()
        {
            // Example: with two automatic attempts left, the wait before relogin is 2 seconds; at
            // zero the base cool-down applies.
            if (m_autoReconnectCount > 0)
            {
                return AutoReconnectCoolDownTime;
            }
            else
            {
                return base.GetReloginCoolDownTime();
            }
        }

        private void StartTryToReconnectAuto()
        {
            // Decrementing before the try means a count of 3 allows exactly three automatic
            // attempts before UpdateView shows the confirm UI.
            m_autoReconnectCount--;
            Debug.Log(string.Format("Relogin::StartTryToReconnectAuto 剩余次数: {0}", m_autoReconnectCount));

            EnableUIInput(false);

            // Defers the processing UI and the relogin by one tick. Input stays disabled from the
            // line above until a later view re-enables it.
            PostDelayTicksExecuteAction(() =>
            {
                ShowWaitForReloginProcessingUI();
                Debug.Log("Relogin::StartTryToReconnectAuto  StartRelogin");

                StartRelogin();
            }, 1);
        }

        /// <summary>
        /// Returns the layer table above, which defines the single layer whose name the controller
        /// description attaches to.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }
    }
}
