/*
 * Runs a character-reset screen on top of CharacterUITask's create-character mode, with a
 * LoginBGTask behind it. OnStart finds or starts that background task, then runs the update
 * pipeline. Resource loading counts as finished only once both the base resources and the
 * background task are ready. The enter button sends the chosen name, faction, profession, resource
 * id and gender through ResetCharactorInfoReqNetTask and reacts to its result code. A later
 * space-station-enter or space-enter notification stops this task and starts the matching in-game
 * task.
 */
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.SDK;
using System;
using EllaLio.ProjectX.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Uses only the create-character UI mode, and tracks its progress in m_resetTaskState, which
    /// the shown code writes but never reads.
    /// </summary>
    public class ResetCharacterInfoUITask : CharacterUITask
    {
        // The name ProjectXUITaskRegister registers this task under; it hides CharacterUITask's.
        public new const string UITaskName = "ResetCharacterInfoUITask";

        public ResetCharacterInfoUITask(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Read by IsLoadAllResCompleted. It is set at once when a LoginBGTask already exists, or
        /// later by OnLoadAllResCompletedInLoginBGTask.
        /// </summary>
        protected bool m_isLoginBGTaskReadyToShow = false;
        protected ResetCharacterUITaskState m_resetTaskState = ResetCharacterUITaskState.None;
        /// <summary>
        /// Assigned in StartLoginBGTask, then used by UpdateView, PostOnLoadAllResCompleted and
        /// OnStop.
        /// </summary>
        private LoginBGTask m_bgTask;

        protected override void InitlizeBeforeManagerStartItImp()
        {
            // Registers the create-character mode under its own name, which is the only mode this
            // task defines.
            base.RegisterModesDefine(CharacterUITask.UIMODE_CREATECHARACTER, CharacterUITask.UIMODE_CREATECHARACTER);
            InitResAndNameDict();
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            SDKHelper.SDKDebug("27", string.Empty);
            // Runs before the pipeline starts so m_bgTask is set before UpdateView calls
            // SetGrandFaction on it.
            bool loginBGTaskRes = StartLoginBGTask();
            m_resetTaskState = ResetCharacterUITaskState.Start;
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            m_userId = playerCtx.m_gameUserId;
            m_currPipeLineCtx = GetPipeLineCtx();
            SetPipeLineMaskForCreateCharacterInit();
            // Paired with the removal in OnStop, so the handler stays attached only while this
            // task runs.
            UIManager.Instance.EventReturnToLoginUI += OnReturnToLoginConfirmed;
            UIIntent currIntent = intent;
            Action<bool> onCurrPipelineEnd = onPipelineEnd;
            bool pipeLineRes = base.StartUpdatePipeLine(currIntent, false, false, true, onCurrPipelineEnd);
            // Succeeds only if both the pipeline and the background task started.
            return pipeLineRes && loginBGTaskRes;
        }

        protected override void OnStop()
        {
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                // Removes the handlers added in InitAllUIControllers. The null check covers a
                // player context that is not a ProjectXPlayerContext.
                playerCtx.EventOnSpaceStationEnterNtf -= OnSpaceStationEnterNtf;
                playerCtx.EventOnSpaceEnterNtf -= OnSpaceEnterNtf;
            }
            if (this.m_bgTask != null)
            {
                // Stops the background task whether it was found or newly started here.
                this.m_bgTask.Stop();
            }
            UIManager.Instance.EventReturnToLoginUI -= OnReturnToLoginConfirmed;
            base.OnStop();
        }

        protected override void UpdateDataCache()
        {
            UpdateDataCache_CreateCharacterMode();
        }

        protected override void PostOnLoadAllResCompleted()
        {
            // Only the first (init) pipeline hands control back to the background task.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                m_bgTask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
            }
            base.PostOnLoadAllResCompleted();
        }

        protected override bool IsLoadAllResCompleted()
        {
            // Both must be ready, e.g. base done but background still loading gives false until
            // its callback arrives.
            return base.IsLoadAllResCompleted() && m_isLoginBGTaskReadyToShow;
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // These subscriptions are made here rather than in OnStart, and OnStop removes them.
            playerCtx.EventOnSpaceStationEnterNtf += OnSpaceStationEnterNtf;
            playerCtx.EventOnSpaceEnterNtf += OnSpaceEnterNtf;
        }

        protected override void PostUpdateView()
        {
            SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
            base.PostUpdateView();
        }

        protected override void UpdateView()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                // Fades in only on the init pipeline; later refreshes skip the fade.
                ScreenFadeInOutUITask.StartManualFadeIn(1);
            }
            m_bgTask.SetGrandFaction(m_faction);
            m_mainCtrl.SetEnterGameButtonText(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_EnterWorld));
            m_mainCtrl.SwitchMode("CreateCharacter");
            UpdateResetCharacterView();
        }
        protected void UpdateResetCharacterView()
        {
            // Each IsNeedUpdate number is a pipeline mask bit; bit 1 currently triggers nothing.
            if (m_currPipeLineCtx.IsNeedUpdate(1) && m_mainCtrl.GetSoundEnabled())
            {
            }
            if (m_currPipeLineCtx.IsNeedUpdate(2))
            {
                m_mainCtrl.SwitchFactionTextWin();
            }
            if (m_currPipeLineCtx.IsNeedUpdate(3))
            {
                m_mainCtrl.SetFactionText(m_faction);
                m_mainCtrl.SetFactionIcon(m_faction);
                m_mainCtrl.OpenFactionTextWin();
                // The face list is looked up by the faction-profession key, so it is rebuilt
                // whenever faction or profession changes.
                m_mainCtrl.UpdateFaceItemList(m_factionProf2ResIdDict[CharacterUITask.GetFactionProfKey(m_faction, m_profession)], m_dynamicResCacheDict);
            }
            if (m_currPipeLineCtx.IsNeedUpdate(4))
            {
                m_mainCtrl.SetProfessionToggle(m_profession);
                m_mainCtrl.UpdateFaceItemList(m_factionProf2ResIdDict[CharacterUITask.GetFactionProfKey(m_faction, m_profession)], m_dynamicResCacheDict);
            }
            if (m_currPipeLineCtx.IsNeedUpdate(6))
            {
                m_mainCtrl.SetAvatarRes(m_resId, m_dynamicResCacheDict);
            }
            // Bit 8 repeats the work of bits 3, 4 and 6 and also sets create-character mode.
            if (m_currPipeLineCtx.IsNeedUpdate(8))
            {
                m_mainCtrl.SetFactionText(m_faction);
                m_mainCtrl.SetFactionIcon(m_faction);
                m_mainCtrl.OpenFactionTextWin();
                m_mainCtrl.SetAvatarRes(m_resId, m_dynamicResCacheDict);
                m_mainCtrl.SetProfessionToggle(m_profession);
                m_mainCtrl.SetCreateCharacterMode();
                m_mainCtrl.UpdateFaceItemList(m_factionProf2ResIdDict[CharacterUITask.GetFactionProfKey(m_faction, m_profession)], m_dynamicResCacheDict);
            }
            if (m_currPipeLineCtx.IsNeedUpdate(7))
            {
                m_mainCtrl.SetCharacterName(m_characterName);
            }
            if (m_currPipeLineCtx.IsNeedUpdate(9))
            {
                // Reads the name typed in the controller back into m_characterName before the
                // confirm window shows it.
                m_characterName = m_mainCtrl.GetCharacterName();
                m_mainCtrl.OpenConfirmWin(m_characterName, m_faction, m_profession, m_resId, m_dynamicResCacheDict);
            }
        }

        protected bool StartLoginBGTask()
        {
            // Reuses a running LoginBGTask, which is treated as already ready to show.
            m_bgTask = UIManager.Instance.FindUITaskWithName("LoginBGTask", true) as LoginBGTask;
            if (m_bgTask != null)
            {
                m_isLoginBGTaskReadyToShow = true;
                return true;
            }

            // A new task reports readiness later through the callback. It is started with the
            // player's motherLand.
            m_bgTask = LoginBGTask.StartLoginBgTask(OnLoadAllResCompletedInLoginBGTask, (GameManager.Instance.PlayerContext as ProjectXPlayerContext).m_motherLand);
            if (m_bgTask == null)
            {
                Debug.LogError("Start LoginBGTask fail");
                return false;
            }
            return true;
        }
        protected void OnLoadAllResCompletedInLoginBGTask()
        {
            m_isLoginBGTaskReadyToShow = true;
            // The callback may arrive before or after base loading. Completion fires only when
            // both are done.
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        protected override void OnEnterButtonClick(UIControllerBase controllerBase)
        {
            // Input is disabled below, so further clicks return here until the request handler
            // enables it again.
            if (!IsUIInputEnable)
            {
                return;
            }
            SDKHelper.SDKDebug("34", string.Empty);
            this.EnableUIInput(false);
            m_mainCtrl.EnableEnterGameButton(false);
            StartRenameCharacterReq();
        }
        protected void OnSpaceStationEnterNtf(SpaceStationEnterNtf msg)
        {
            m_resetTaskState = ResetCharacterUITaskState.SpaceStationEnter;
            // Stop runs OnStop, which removes these handlers, before the next tasks start.
            Stop();
            StartSpaceStationUITask();
            CommonUITaskHelper.StartCommonUITasksWhenEnterGame();
        }
        protected void OnSpaceEnterNtf(bool isLeaveStation)
        {
            m_resetTaskState = ResetCharacterUITaskState.SpaceEnter;
            Stop();
            StartSolarSystemTask();
            CommonUITaskHelper.StartCommonUITasksWhenEnterGame();
        }

        /// <summary>
        /// Step id passed to UserGuideUITask.SkipStep once a reset succeeds.
        /// </summary>
        public static int ResetCharacterUserGuideStepId = 20;
        public static int ResetCharacterUserGuideGroupId = 10;

        protected enum ResetCharacterUITaskState
        {
            None,
            Start,
            StartResetCharacter,
            CharacterReseted,

            SpaceEnter,
            SpaceStationEnter,
        }

        private void StartRenameCharacterReq()
        {
            // On a rejected name, the button, mode and input are restored and no request is sent.
            if (!ValidateInputCharacterName(m_mainCtrl.GetCharacterName()))
            {
                m_mainCtrl.EnableEnterGameButton(true);
                m_mainCtrl.SwitchMode("CreateCharacter");
                this.EnableUIInput(true);
                return;
            }

            m_mainCtrl.EnableEnterGameButton(false);
            m_resetTaskState = ResetCharacterUITaskState.StartResetCharacter;
            ResetCharactorInfoReqNetTask task = new ResetCharactorInfoReqNetTask(m_mainCtrl.GetCharacterName(), m_faction, m_profession, m_resId, m_gender);
            // Runs when the net task stops, by ack or otherwise, and reads its stored result.
            task.EventOnStop += (Task task1) =>
            {
                ResetCharactorInfoReqNetTask task2 = task1 as ResetCharactorInfoReqNetTask;
                if (task2.IsNetworkError)
                {
                    return;
                }

                // A result of 0 is handled as success; any other value shows a tip and restores
                // input.
                if (task2.ResetCharactorResult == 0)
                {
                    m_resetTaskState = ResetCharacterUITaskState.CharacterReseted;
                    UserGuideUITask.SkipStep(ResetCharacterUserGuideStepId);
                    // Stores the player's motherLand as an int under "SavedGrandFaction".
                    PlayerPrefs.SetInt("SavedGrandFaction", (int)((ProjectXPlayerContext)GameManager.Instance.PlayerContext).m_motherLand);
                    if (GameManager.Instance.GameClientSetting.LoginSetting.LoginUseSDK)
                    {
                        PDSDK.Instance.doSetExtData(SDKHelper.PDSDKGameRoleJsonString, "CreateRole");
                        Debug.Log(string.Format("PDSDK.Instance.doSetExtData(SDKHelper.PDSDKGameRoleJsonString, CreateRole): {0}", SDKHelper.PDSDKGameRoleJsonString));
                        PDSDK.Instance.StartGame(SDKHelper.PDSDKStartGameJsonString);
                        Debug.Log(string.Format("PDSDK.Instance.StartGame(PDSDKStartGameJsonString) : {0}", SDKHelper.PDSDKStartGameJsonString));
                    }
                }
                else
                {
                    ClientConfigDataLoader configDataLoaders = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
                    StringTableManagerBase strTableMgr = GameManager.Instance.StringTableManager;
                    string tipString = string.Empty;

                    // Result -152 shows string table entry 90; every other nonzero code shows
                    // entry 46.
                    switch (task2.ResetCharactorResult)
                    {
                        case -152:
                            tipString = strTableMgr.GetStringInDefaultStringTable(configDataLoaders.GetConfigDataStringTable(90).ValueStrKey);
                            break;
                        default:
                            tipString = strTableMgr.GetStringInDefaultStringTable(configDataLoaders.GetConfigDataStringTable(46).ValueStrKey);
                            break;
                    }

                    TipWindowUITask.ShowTipWindow(tipString);
                    this.EnableUIInput(true);
                    m_mainCtrl.EnableEnterGameButton(true);
                    m_mainCtrl.SwitchMode("CreateCharacter");
                }
            };
            task.Start();
        }
    }

    /// <summary>
    /// A network transaction that sends one reset request and stops when the matching ack arrives,
    /// keeping its result code.
    /// </summary>
    public class ResetCharactorInfoReqNetTask : NetWorkTransactionTask
    {
        private string m_charactorName;
        private GrandFaction m_faction;
        private ProfessionType m_profession;
        private int m_resId;
        private GenderType m_gender;
        /// <summary>
        /// Int32.MinValue means no ack has been received yet.
        /// </summary>
        protected int m_resetCharactorResult = Int32.MinValue;
        
        public ResetCharactorInfoReqNetTask(string charactorName, GrandFaction faction, ProfessionType profession, int resId, GenderType gender)
            : base(netWorkingTimeOut: 10)
        {
            this.m_charactorName = charactorName;
            this.m_faction = faction;
            this.m_profession = profession;
            this.m_resId = resId;
            this.m_gender = gender;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx = (GameManager.Instance.PlayerContext as ProjectXPlayerContext);
            // Listens for the reset ack only between registration and unregistration.
            playerCtx.EventOnResetCharacterInfoAck += OnCreateCharactor;

        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = (GameManager.Instance.PlayerContext as ProjectXPlayerContext);
            playerCtx.EventOnResetCharacterInfoAck -= OnCreateCharactor;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = (GameManager.Instance.PlayerContext as ProjectXPlayerContext);
            
            // Enums are sent as ints, in the order name, faction, profession, gender, resId, which
            // differs from the constructor order.
            return playerCtx.SendResetCharactorInfoReq(m_charactorName, (int)m_faction, (int)m_profession, (int)m_gender, m_resId);

        }

        protected void OnCreateCharactor(int result)
        {
            // The result is stored before Stop so EventOnStop listeners read the ack's value.
            ResetCharactorResult = result;
            this.Stop();
        }
        
        public int ResetCharactorResult
        {
            get
            {
                return m_resetCharactorResult;
            }

            // The setter is private, so only OnCreateCharactor writes the result.
            private set
            {
                m_resetCharactorResult = value;
            }
        }
    }
}
