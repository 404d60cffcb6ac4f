/*
 * Shows a confirmation dialog for either returning to the mother ship's base or entering a station
 * in the current (or wormhole gate) solar system, then starts the jump through CommonStrikeUtil on
 * confirm. ShowMsgBoxForEnterStation starts the task with an intent carrying the mode, a cancel
 * callback and a flag. UpdateDataCache copies those into fields and picks the target solar system.
 * StartLoadDynamicRes loads that system's info asynchronously to choose the nearest station in
 * EnterStation mode, and UpdateView pushes the layer and fills the controller. Confirm strikes
 * with this task as the source, and OnStrikeEnd hides and pauses the task; Cancel hides, pauses
 * and runs the stored cancel callback once.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using Dest.Math;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 进入空间站/返回基地的确认框
    /// </summary>
    public class MsgBoxForEnterStationUITask : UITaskBase, CommonStrikeUtil.IStrikeSrcUITask
    {
        /// <summary>
        /// Built once in the constructor and handed to the base class through LayerDescArray and
        /// UICtrlDescArray; the layer name must match m_attachLayerName in the controller
        /// descriptor.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray;
        private readonly UIControllerDesc[] m_uiCtrlDescArray;
        /// <summary>
        /// Target ids, reset to 0 by UpdateDataCache on each refresh; in EnterStation mode the
        /// station id is filled later by StartLoadDynamicRes.
        /// </summary>
        private int m_solarSystemId;
        private int m_spaceStationId;
        /// <summary>
        /// Read from the intent by UpdateDataCache and passed to the controller; stays false if the
        /// intent is not a UIIntentCustom.
        /// </summary>
        private bool m_isReturnBaseForFunc;
        /// <summary>
        /// Sampled when Confirm is clicked so that OnStrikeEnd knows whether to reset the
        /// solar-system UI after the jump.
        /// </summary>
        private bool m_isInSpace;
        /// <summary>
        /// Cancel callback moved out of the intent; it is set to null after one call, so it runs at
        /// most once per display.
        /// </summary>
        private Action m_onMsgBoxCancelClick;
        private MsgBoxForEnterStationUIController m_mainCtrl;

        /// <summary>
        /// Mode names used as the intent's TargetMode; UpdateView, UpdateDataCache and
        /// StartLoadDynamicRes branch on them.
        /// </summary>
        public const string TaskModeEnterBase = "EnterBase";
        public const string TaskModeEnterStation = "EnterStation";
        public const string ParamKeyEnterSpaceCancelAction = "OnEnterSpaceCancel";
        public const string ParamKeyIsReturnBaseForFunc = "IsReturnBaseForFunc";
        public const string TaskName = "MsgBoxForEnterStationUITask";

        public MsgBoxForEnterStationUITask(string name) : base(name)
        {
            m_layerDescArray = new LayerDesc[]
            {
                new LayerDesc
                {
                    m_layerName = "MsgBoxForEnterStationUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/JumpToStationUIPrefab.prefab",
                    m_isUILayer = true
                }
            };
            m_uiCtrlDescArray = new UIControllerDesc[]
            {
                new UIControllerDesc
                {
                    m_attachLayerName = "MsgBoxForEnterStationUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.MsgBoxForEnterStationUIController"),
                    m_ctrlName = "MsgBoxForEnterStationUIController"
                }
            };
        }

        /// <summary>
        /// Returns false without opening anything in two cases. The first is when EnterStation is
        /// requested in a wormhole system whose character gate system id is 0. The second is when
        /// UIManager fails to start the task. Example: isReturnBase=false in a wormhole with gate
        /// id 0 logs an error and returns false; isReturnBase=true skips this check.
        /// </summary>
        public static bool ShowMsgBoxForEnterStation(bool isReturnBase = true, bool returnBaseForFunc = true, Action onMsgBoxCancel = null)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // A null player context skips the wormhole check entirely.
            if (playerCtx != null && !isReturnBase && playerCtx.CurrSolarSystemInfo.SolarsystemType == GDBSolarSystemType.Wormhole)
            {
                int gateSolarSystemId = playerCtx.GetLBCharacter().GetWormholeGateSolarsystemId();
                if (gateSolarSystemId == 0)
                {
                    Debug.LogError("GetWormholeGateSolarsystemId==0");
                    return false;
                }
            }

            var intent = new UIIntentCustom(TaskName, null);
            // The action may be null; UpdateDataCache reads it back and then clears this intent
            // slot.
            intent.SetParam(ParamKeyEnterSpaceCancelAction, onMsgBoxCancel);
            intent.SetParam(ParamKeyIsReturnBaseForFunc, returnBaseForFunc);
            // isReturnBase=true opens the EnterBase mode, false opens EnterStation.
            intent.TargetMode = isReturnBase ? TaskModeEnterBase : TaskModeEnterStation;

            UITaskBase task = UIManager.Instance.StartUITask(intent, false, false, null, null);
            if (task == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, "MsgBoxForEnterStationUITask start failed!");
                return false;
            }
            return true;
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            RegisterModesDefine(TaskModeEnterBase, new string[] { TaskModeEnterStation });
        }

        protected override void OnStop()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.Clear();
            }
            base.OnStop();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Only index 0 is read, matching the single entry in m_uiCtrlDescArray; if the cast
            // fails, no button listeners are attached.
            if (m_uiCtrlArray.Length != 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as MsgBoxForEnterStationUIController;
                if (m_mainCtrl != null)
                {
                    m_mainCtrl.SetButtonClickListener("ConfirmButton", OnConfirmButtonClick);
                    m_mainCtrl.SetButtonClickListener("CancelButton", OnCancelButtonClick);
                }
            }
        }

        protected override void UpdateView()
        {
            switch (m_currMode)
            {
                case TaskModeEnterBase:
                case TaskModeEnterStation:
                    // Pushing only when the layer is not already in the stack lets a refresh reuse
                    // the layer without pushing it twice.
                    if (MainLayer.State != SceneLayerBase.LayerState.InStack)
                    {
                        SceneManager.Instance.PushLayer(MainLayer);
                    }
                    // Both modes share one view; the bool tells the controller whether the target
                    // is the base.
                    UpdateMsgBoxInfo(m_currMode == TaskModeEnterBase);
                    break;
            }
        }

        private void UpdateMsgBoxInfo(bool isJumpToBase)
        {
            var intent = m_currIntent as UIIntentCustom;
            if (intent == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, "MsgBoxUITask.UpdateMsgBoxInfo failed, the UIIntent is not a UIIntentCustom");
                return;
            }

            // Uses the ids set by UpdateDataCache and StartLoadDynamicRes. The distance is the
            // jump count from the current system to the target.
            GDBSolarSystemInfo solarSystemInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemInfo(m_solarSystemId);
            int distance = PlayerCtx.GetGDBHelper().CalcSolarSystemJumpDistance(PlayerCtx.CurrSolarSystemId, m_solarSystemId);
            m_mainCtrl.OnShowMsgBoxStart(solarSystemInfo, m_spaceStationId, distance, isJumpToBase, m_isReturnBaseForFunc);
            // Plays the show effect only after the controller has its data.
            SetMainWindowState(true, null);
        }

        protected override void StartLoadDynamicRes()
        {
            // With no target system (id 0), no lookup runs and the station id stays 0.
            if (m_solarSystemId > 0)
            {
                // The counter is raised before the async request and lowered in its callback,
                // which then continues the base loading step.
                m_loadingDynamicResCorutineCount++;
                PlayerCtx.GDBDataLoader.GetGDBSolarSystemInfoAsync(m_solarSystemId, ssInfo =>
                {
                    // Only EnterStation needs a station chosen; EnterBase already took the mother
                    // ship's station id in UpdateDataCache.
                    if (m_currMode == TaskModeEnterStation)
                    {
                        m_spaceStationId = GetNearstSpaceStationId(ssInfo);
                    }
                    m_loadingDynamicResCorutineCount--;
                    base.StartLoadDynamicRes();
                });
            }
            else
            {
                base.StartLoadDynamicRes();
            }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        protected override void UpdateDataCache()
        {
            base.UpdateDataCache();
            // Reset first so that a mode matching neither case leaves both ids at 0.
            m_solarSystemId = 0;
            m_spaceStationId = 0;
            switch (m_currMode)
            {
                case TaskModeEnterBase:
                    m_solarSystemId = PlayerCtx.GetLBMotherShipBasic().GetSolarSystemId();
                    m_spaceStationId = PlayerCtx.GetLBMotherShipBasic().GetSpaceStationId();
                    break;
                case TaskModeEnterStation:
                    // In a wormhole, the target is the gate's solar system, the same id that
                    // ShowMsgBoxForEnterStation checks for 0; elsewhere it is the current system.
                    if (PlayerCtx.CurrSolarSystemInfo.SolarsystemType == GDBSolarSystemType.Wormhole)
                    {
                        m_solarSystemId = PlayerCtx.GetLBCharacter().GetWormholeGateSolarsystemId();
                    }
                    else
                    {
                        m_solarSystemId = PlayerCtx.CurrSolarSystemId;
                    }
                    break;
            }

            m_onMsgBoxCancelClick = null;
            m_isReturnBaseForFunc = false;
            var intent = m_currIntent as UIIntentCustom;
            if (intent != null)
            {
                m_onMsgBoxCancelClick = intent.GetClassParam<Action>(ParamKeyEnterSpaceCancelAction);
                // Clearing the slot stops the intent from keeping the callback after it has been
                // moved into the field.
                intent.SetParam(ParamKeyEnterSpaceCancelAction, null);
                m_isReturnBaseForFunc = intent.GetStructParam<bool>(ParamKeyIsReturnBaseForFunc);
            }
        }

        private void EnterStation()
        {
            Debug.Log("准备进入空间站");
            // Wormhole strikes target the WormholeBackPoint of the gate system with station id 0;
            // otherwise they target the chosen station in m_solarSystemId. This task is passed as
            // the IStrikeSrcUITask source.
            if (PlayerCtx.CurrSolarSystemInfo.SolarsystemType == GDBSolarSystemType.Wormhole)
            {
                CommonStrikeUtil.StrikeForCelestial(this, NavigationNodeType.WormholeBackPoint, 0, m_solarSystemId, 0u, null);
            }
            else
            {
                CommonStrikeUtil.StrikeForCelestial(this, NavigationNodeType.EnterSpaceStation, m_spaceStationId, m_solarSystemId, 0u, null);
            }
        }

        /// <summary>
        /// Linear scan for the station closest to the player's ship; minDistance of -1 means "none
        /// yet", so the first station is always taken. With stations at distances 50, 20 and 30,
        /// the id of the one at 20 is returned; a tie keeps the earlier station, and an empty list
        /// returns 0.
        /// </summary>
        private int GetNearstSpaceStationId(GDBSolarSystemInfo solarSystemInfo)
        {
            double minDistance = -1d;
            int nearestId = 0;
            foreach (GDBSpaceStationInfo station in solarSystemInfo.SpaceStations)
            {
                var stationLocation = new Vector3D(station.LocationX, station.LocationY, station.LocationZ);
                double distance = Vector3D.DistanceEx(PlayerCtx.SelfShip.Location, stationLocation);
                if (minDistance < 0d || distance < minDistance)
                {
                    minDistance = distance;
                    nearestId = station.Id;
                }
            }
            return nearestId;
        }

        /// <summary>
        /// On success, hides the window and then pauses the task, resetting the solar-system UI
        /// only if the player was in space at confirm time; on failure the dialog stays open.
        /// </summary>
        public void OnStrikeEnd(bool success)
        {
            if (success)
            {
                SetMainWindowState(false, () =>
                {
                    if (m_isInSpace)
                    {
                        SolarSystemUITask.ResetSolarSystemUITaskToNormalState(null);
                    }
                    Pause();
                });
            }
        }

        /// <summary>
        /// Members of IStrikeSrcUITask; this task adds no step here.
        /// </summary>
        public void BeforeChooseShipForStrike(Action<UIIntent, bool> onEnd)
        {
        }

        public void BeforeEnterSpaceStationUITask(Action onEnd)
        {
        }

        private void OnConfirmButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnConfirmButtonClick");
            // Clicks are ignored while UI input is disabled.
            if (!IsUIInputEnable)
            {
                return;
            }
            var intent = m_currIntent as UIIntentCustom;
            if (intent == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, "MsgBoxUITask.OnConfirmButtonClick failed, m_currIntent is not a UIIntentCustom");
                return;
            }
            // Recorded before the strike so OnStrikeEnd can act on the state from the moment of
            // confirming.
            m_isInSpace = PlayerCtx.GetLBCharacter().IsInSpace();
            EnterStation();
        }

        private void OnCancelButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnCancelButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }
            var intent = m_currIntent as UIIntentCustom;
            if (intent == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, "MsgBoxUITask.onMsgBoxCancelClick failed, m_currIntent is not a UIIntentCustom");
                return;
            }
            // Pause and the callback run only after the close effect completes.
            SetMainWindowState(false, () =>
            {
                Pause();
                if (m_onMsgBoxCancelClick != null)
                {
                    m_onMsgBoxCancelClick();
                    m_onMsgBoxCancelClick = null;
                }
                else
                {
                    Debug.Log(false, "MsgBoxUITask.onMsgBoxCancelClick has not any callback, do you forget to set the 'OnMsgBoxConfirm' param on UIIntent?");
                }
            });
        }

        private void SetMainWindowState(bool isShow = true, Action action = null)
        {
            // Wraps the controller's show or close effect in a one-step serial process; action
            // runs from the completion callback whatever isComplete is.
            UIPlayingEffectInfo effectInfo = m_mainCtrl.CreateMainWindownEffectInfo(isShow);
            CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial, new UIPlayingEffectInfo[] { effectInfo });
            PlayUIProcess(process, true, (uiProcess, isComplete) =>
            {
                if (action != null)
                {
                    action();
                }
            }, false);
        }

        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        private ProjectXPlayerContext PlayerCtx
        {
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }
    }
}
