/*
 * Runs the trace panel for a celestial-scan quest, reading the quest config and instance ids from
 * the intent and deciding whether it is a star, planet or solar-system scan. When the record
 * button is pressed it checks the player ship's position, or the current solar system, against the
 * quest and stores the result. OnTick then plays a progress animation lasting a random 1500–2499
 * ms and shows the outcome; on success it sends a scan request through the player context. The
 * check result, delay and deadline fields are shared between QuestChecking and OnTick, and a
 * deadline of DateTime.MinValue means no check is running. The 3D layer blur is turned on at start
 * or resume and off at pause or stop, but only while the character is not in space.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.Scene;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using Dest.Math;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class FactionCreditTraceDataUITask : UITaskBase
    {
        #region   
        /// <summary>
        /// Keys under which StartFactionCreditTraceDataUITask stores the ids and UpdateDataCache
        /// reads them back.
        /// </summary>
        public const string ParamsKeyQuestInstanceId = "ParamsKeyQuestInstanceId";
        public const string ParamsKeyQuestConfigId = "ParamsKeyQuestConfigId";

        /// <summary>
        /// Result of the last check; OnTick shows it when the animation ends and clears it after
        /// sending the success request.
        /// </summary>
        bool m_CheckResult;
        /// <summary>
        /// Length of the current animation in milliseconds; OnTick divides by it to get the
        /// progress.
        /// </summary>
        long m_CheckTickDelay;
        private const int MinRandomTimeOut = 1500;
        private const int MaxRandomTimeOut = 2500;
        /// <summary>
        /// Time at which the running check animation ends; DateTime.MinValue means idle, and OnTick
        /// then does nothing.
        /// </summary>
        DateTime WaveImageOutTime;
        /// <summary>
        /// Unity's integer Random.Range excludes the maximum, so this yields 1500 to 2499. Each
        /// read draws a new value, which is why QuestChecking reads it once and stores it.
        /// </summary>
        int RangeTime { get { return UnityEngine.Random.Range(MinRandomTimeOut, MaxRandomTimeOut); } }
        #endregion
        public FactionCreditTraceDataUITask(string name)
            : base(name)
        {
        }
        FactionCreditTraceDataUIController m_MainCtrl;
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_currPipeLineCtx = GetPipeLineCtx();
            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
            }
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The main layer may have left the scene stack while paused, so it is pushed again
            // before resuming.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnPause()
        {
            m_currIntent.TargetMode = m_currMode;
            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(false);
            }
            base.OnPause();
        }

        protected override void OnStop()
        {
            m_currIntent.TargetMode = m_currMode;
            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(false);
            }
            base.OnStop();
        }

        int m_QuestConfigId;
        int m_QuestInstanceId;
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        bool m_IsStarScanQuest;
        bool m_IsPlanetScanQuest;
        bool m_IsSolarSystemScanQuest;
        protected override void UpdateDataCache()
        {
            UIIntentCustom intent = m_currIntent as UIIntentCustom;
            // If the intent is not a UIIntentCustom, the ids keep their previous values, which are
            // zero on the first run.
            if (intent != null)
            {
                m_QuestConfigId = intent.GetStructParam<int>(ParamsKeyQuestConfigId);
                m_QuestInstanceId = intent.GetStructParam<int>(ParamsKeyQuestInstanceId);
            }
            // The three flags are computed independently, so more than one can be true; UpdateView
            // and OnRecordButtonClick test them in a fixed order.
            m_IsStarScanQuest = PlayerCtx.GetLBCelestialScan().IsStarScanQuest(m_QuestInstanceId);
            m_IsPlanetScanQuest = PlayerCtx.GetLBCelestialScan().IsPlanetScanQuest(m_QuestInstanceId);
            m_IsSolarSystemScanQuest = PlayerCtx.GetLBCelestialScan().IsSolarSystemScanQuest(m_QuestInstanceId);
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        public static bool StartFactionCreditTraceDataUITask(UIIntent returnToIntent
            , int questConfigId, int instanceId
            , Action<bool> onEnd = null
            )
        {
            // Wrapping returnToIntent lets the close and yes buttons return to the caller through
            // PrevTaskIntent.
            UIIntentReturnable uiTraceEntityIntent = new UIIntentReturnable(returnToIntent, TaskName);
            uiTraceEntityIntent.SetParam(ParamsKeyQuestConfigId, questConfigId);
            uiTraceEntityIntent.SetParam(ParamsKeyQuestInstanceId, instanceId);
            // Previous UI tasks are destroyed and the back stack is not filled; the method returns
            // true when a task was started.
            return UIManager.Instance.StartUITask(uiTraceEntityIntent
                , destroyPrevUITasks: true, fillBackStack: false
                , onEnd: onEnd) != null;
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (this.m_uiCtrlArray.Length > 0)
            {
                // Index 0 is the single controller described in m_uiCtrlDescArray.
                m_MainCtrl = this.m_uiCtrlArray[0] as FactionCreditTraceDataUIController;
            }
            RegisterUIEvent();
            // Starts with no check animation running.
            WaveImageOutTime = DateTime.MinValue;
        }

        void RegisterUIEvent()
        {
            // The string names must match the button names the controller registers listeners for.
            m_MainCtrl.SetButtonClickListener("YesButton", OnYesButtonClick);
            m_MainCtrl.SetButtonClickListener("RecordButton", OnRecordButtonClick);
            m_MainCtrl.SetButtonClickListener("CloseButton", OnCloseButtonClick);
            m_MainCtrl.SetButtonClickListener("IconImageButton", OnDeatilInfoOpenClick);
            m_MainCtrl.SetButtonClickListener("CloseTipButton", OnDeatilInfoCloseClick);
        }

        protected override void UpdateView()
        {
            ConfigDataQuestInfo questInfo = ConfigDataLoader.GetConfigDataQuestInfo(m_QuestConfigId);
            string QuestTypeStr = string.Empty;
            // Later checks overwrite earlier ones: solar system wins over planet, planet over
            // star, and the string stays empty if none is set.
            if (m_IsStarScanQuest)
            {
                QuestTypeStr = "Fixed";
            }
            if (m_IsPlanetScanQuest)
            {
                QuestTypeStr = "Planet";
            }
            if (m_IsSolarSystemScanQuest)
            {
                QuestTypeStr = "Galaxy";
            }
            // Only the first completion condition of the quest is passed to the view.
            m_MainCtrl.UpdateViewScan(QuestTypeStr, m_CheckResult, questInfo.CompleteCondList[0], questInfo);
        }

        void OnCloseButtonClick(UIControllerBase ctrl)
        {
            this.Pause();
            // Returns to the intent that StartFactionCreditTraceDataUITask wrapped, pausing this
            // task first.
            UIIntentCustom tmpIntent = (UIIntentCustom)((UIIntentReturnable)this.m_currIntent).PrevTaskIntent;
            UIManager.Instance.ReturnUITask(tmpIntent);
        }

        void OnDeatilInfoOpenClick(UIControllerBase ctrl)
        {
            // Opening and closing the detail panel only switch named UI states on the controller.
            m_MainCtrl.DetailInfoPanelUIState.SetToUIStateExtra("PanelOpen", false, true);
        }

        void OnDeatilInfoCloseClick(UIControllerBase ctr)
        {
            m_MainCtrl.DetailInfoPanelUIState.SetToUIStateExtra("PanelClose", false, true);
        }

        void OnGoStartMapButtonClick(UIControllerBase ctrl)
        {
            ConfigDataQuestInfo tmpQuestInfo = ConfigDataLoader.GetConfigDataQuestInfo(m_QuestConfigId);
            if (tmpQuestInfo != null)
            {
                // Opens the star map with the quest's solar system id in two arguments and the
                // player's current solar system in between, using the security-level brush.
                StarMapManagerUITask.StartStarMapForStarfieldUITask(m_currIntent
                    , tmpQuestInfo.QuestSceneSolarSystemId
                    , PlayerCtx.CurrSolarSystemId
                    , tmpQuestInfo.QuestSceneSolarSystemId
                    , GEBrushType.GEBrushType_SecurityLevel);
            }
        }

        void OnYesButtonClick(UIControllerBase ctr)
        {
            this.Pause();
            // Uses a safe cast and logs an error if returning to the previous task yields null.
            UIIntentReturnable tmpIntent = this.m_currIntent as UIIntentReturnable;
            if (tmpIntent != null)
            {
                UITaskBase tmpSceneTask = UIManager.Instance.ReturnUITask(tmpIntent.PrevTaskIntent);
                if (tmpSceneTask == null)
                {
                    Debug.LogError("FactionCreditTraceDataUITask::OnCloseButtonClick::Return To " + tmpIntent.PrevTaskIntent.TargetTaskName + " Fail !");
                }
            }
        }

        void OnRecordButtonClick(UIControllerBase ctr)
        {
            ConfigDataQuestInfo tmpQuestInfo = ConfigDataLoader.GetConfigDataQuestInfo(m_QuestConfigId);
            // Without a ship no check starts; a tip is shown instead.
            if (PlayerCtx.SelfShip == null)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_FactionCreditTracDataInSpace);
                return;
            }
            Vector3D playerlocation = PlayerCtx.SelfShip.GetLocation();
            int getMax;
            bool checkResult = false;
            // With no planet as the nearest celestial, the check still runs its animation but as a
            // failure.
            if (m_IsPlanetScanQuest)
            {
                var tmpCoor = PlayerCtx.GetLBSolarSystemInfo().GetNearestCelestial(playerlocation);
                if (tmpCoor.m_planetInfo == null)
                {
                    QuestChecking(false);
                    return;
                }
                checkResult = PlayerCtx.GetLBCelestialScan()
                    .CheckPlanetScanByQuest(m_QuestInstanceId, playerlocation, tmpCoor.m_planetInfo, out getMax);
            }
            // A separate if, so when both flags are set the star result replaces the planet
            // result.
            if (m_IsStarScanQuest)
            {
                var tmpCoor = PlayerCtx.GetLBSolarSystemInfo().GetNearestCelestial(playerlocation);
                if (tmpCoor.m_starInfo == null)
                {
                    QuestChecking(false);
                    return;
                }
                checkResult = PlayerCtx.GetLBCelestialScan()
                    .CheckStarScanByQuest(m_QuestInstanceId, playerlocation, tmpCoor.m_starInfo, out getMax);
            }
            // This branch ignores the position and checks the character's current solar system
            // together with its infection state.
            if (m_IsSolarSystemScanQuest)
            {
                int nowSolarSystemId = PlayerCtx.GetLBCharacter().GetSolarSystemId();
                GDBSolarSystemInfo solarSystemInfo = PlayerCtx.GetGDBHelper().GetGDBSolarSystemInfo(nowSolarSystemId);
                checkResult = PlayerCtx.GetLBCelestialScan()
                    .CheckSolarSystemScanByQuest(m_QuestInstanceId
                    , solarSystemInfo, PlayerCtx.GetLBInfect().IsCurrSolarSystemInfected
                    , out getMax);
            }

            // If no scan flag is set, checkResult stays false and a failure is animated.
            QuestChecking(checkResult);
        }

        void QuestChecking(bool result)
        {
            // Hiding the record button prevents starting a second check while one is animating.
            m_CheckResult = result;
            m_CheckTickDelay = RangeTime;
            m_MainCtrl.RecordButton.gameObject.SetActive(false);
            // Example: with a delay of 2000 the deadline is 2000 ms after Timer.m_currTime, the
            // same clock OnTick compares against.
            WaveImageOutTime = Timer.m_currTime.AddMilliseconds(m_CheckTickDelay);
        }

        void SendQuestCheckingSucessReq()
        {
            if (PlayerCtx.SelfShip == null)
            {
                return;
            }
            // The double-precision location is copied into the protocol vector one component at a
            // time.
            Vector3D pos = PlayerCtx.SelfShip.GetLocation();
            ProVectorDouble ProPos = new ProVectorDouble();
            ProPos.X = pos.x;
            ProPos.Y = pos.y;
            ProPos.Z = pos.z;
            PlayerCtx.SendQuestCelestialScanReq(m_IsSolarSystemScanQuest, ProPos, PlayerCtx.GetLBInfect().IsCurrSolarSystemInfected);
        }

        protected override void OnTick()
        {
            base.OnTick();
            if (WaveImageOutTime == DateTime.MinValue)
            {
                return;
            }

            // Example: delay 2000 with 500 ms left gives 1 - 500/2000 = 0.75; Lerp from 0 to 1
            // returns that value unchanged.
            if (WaveImageOutTime >= Timer.m_currTime)
            {
                float tmpMaxValue = 1.0f;
                var span = WaveImageOutTime - Timer.m_currTime;
                float progressEase = UnityEngine.Mathf.Clamp01(tmpMaxValue - ((float)span.TotalMilliseconds / m_CheckTickDelay));
                m_MainCtrl.SetCurStateImage(UnityEngine.Mathf.Lerp(0f, 1f, progressEase), m_CheckResult);
            }
            else
            {
                // Cleared first so the end branch runs only once per check.
                WaveImageOutTime = DateTime.MinValue;
                m_MainCtrl.UpdateViewCheckEnd(m_CheckResult);
                if (m_CheckResult)
                {
                    SendQuestCheckingSucessReq();
                    // Cleared so one success sends a single request.
                    m_CheckResult = false;
                }
            }
        }

        ProjectXPlayerContext PlayerCtx
        {
            get
            {
                // Yields null when the game's player context is not a ProjectXPlayerContext.
                return (GameManager.Instance.PlayerContext as ProjectXPlayerContext);
            }
        }

        /// <summary>
        /// One UI layer loaded from the prefab; its name must match the controller's
        /// m_attachLayerName.
        /// </summary>
        UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]
        {
                new UITaskBase.LayerDesc()
                {
                    m_layerName = "FactionCreditTraceDataUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Activity/FactionCreditStarBoxUIPrefab.prefab",
                    m_isUILayer = true,
                }
        };

        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        /// <summary>
        /// The controller is created from the type name and attached at the prefab path inside that
        /// layer, becoming m_uiCtrlArray[0].
        /// </summary>
        UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
            {
                new UIControllerDesc()
                {
                    m_attachLayerName = "FactionCreditTraceDataUILayer",
                    m_attachPath = "FactionCreditStarBoxUIPrefab",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.FactionCreditTraceDataUIController"),
                    m_ctrlName = "FactionCreditTraceDataUIController",
                },
            };

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }
        /// <summary>
        /// Used as the target task name when StartFactionCreditTraceDataUITask builds its intent.
        /// </summary>
        public const string TaskName = "FactionCreditTraceDataUITask";
    }

}
