/*
 * Shows a modal confirmation panel for wormhole teleports in one of four modes: entering a
 * wormhole gate, leaving through a back point, entering a dark room, or a warning about the
 * top-level wormhole environment buff. The UITaskBase pipeline drives it. UpdateDataCache reads
 * the intent parameters for the current mode into fields, InitAllUIControllers hooks the
 * controller's button events, and UpdateView plays the panel effect state for that mode. Confirm
 * and cancel both play the close effect first and do their work in its completion callback.
 * Confirm in the three teleport modes sends a teleport request for the cached NPC id and then
 * returns to the previous task. The 3D layer blur is on while the panel is active and off when it
 * is paused or stopped.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.SolarSystem;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class WormholeTeleportConfirmInfoUITask : UITaskBase
    {
        #region protected

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
			// Stores the pipeline context before the first pipeline run starts, then turns on the
			// 3D blur behind the panel.
			m_currPipeLineCtx = this.GetPipeLineCtx();
            SceneManager.Instance.Enable3DLayerBlur(true);
            return this.StartUpdatePipeLine(intent, false, false, true, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The panel has a single layer, built from the one entry in m_layerDescArray. It is
            // pushed back only when it is no longer in the scene stack, so a resume never pushes
            // it twice.
            if (this.m_layerArray[0].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.m_layerArray[0]);
            }

            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnPause()
        {
            // Blur is switched off here and switched back on in OnResume, so it follows the paused
            // and active states of the task.
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnPause();
        }

        protected override void OnStop()
        {
            // m_mainCtrl stays null when InitAllUIControllers found no controllers. These removals
            // balance the four subscriptions made there.
            if (m_mainCtrl != null)
            {
                m_mainCtrl.EventOnConfirmButtonClick -= OnConfirmButtonClick;
                m_mainCtrl.EventOnCancelButtonClick -= OnCancelButtonClick;
                m_mainCtrl.EventOnBgButtonClick -= OnBgButtonClick;
                m_mainCtrl.EventOnLossWarningButtonClick -= OnLossWarningButtonClick;
                m_mainCtrl.Clear();
            }

            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // Returning true makes every pipeline run reload the fields from the current intent,
            // so a resumed task picks up new parameters.
            return true;
        }

        protected override void UpdateDataCache()
        {
            // The intent is expected to be a UIIntentCustom. Each mode reads only its own keys,
            // and an unknown mode leaves every field unchanged.
            UIIntentCustom intent = m_currIntent as UIIntentCustom;
            switch (m_currMode)
            {
                case WormholeEnterInfoUITaskModeWormholeGate:
                    UpdateDataCache_WormholeGateMode(intent);
                    break;
                case WormholeEnterInfoUITaskModeWormholeBackPoint:
                    UpdateDataCache_WormholeBackPointMode(intent);
                    break;
                case WormholeEnterInfoUITaskModeWormholeDarkRoom:
                    UpdateDataCache_WormholeDarkRoom(intent);
                    break;
                case WormholeEnterInfoUITaskModeWormholeWarning:
                    UpdateDataCache_WormholeBufWarning(intent);
                    break;

                default:
                    break;
            }
        }

        protected void UpdateDataCache_WormholeGateMode(UIIntentCustom intent)
        {
            // Gate mode needs the star group config for the recommended level, the rarity flag to
            // pick the activity, and the NPC id for the teleport request.
            m_wormholeInfo = intent.GetClassParam<ConfigDataWormholeStarGroupInfo>(ParamKeyWormholeStarGroupInfo);
            m_isRareWormhole = intent.GetStructParam<bool>(ParamKeyWormholeIsRare);
            m_interactionNpcId = intent.GetStructParam<uint>(ParamKeyInteractionNpcId);
            m_playerCount = intent.GetStructParam<int>(ParamKeyWormholePlayerCount);
        }

        protected void UpdateDataCache_WormholeBackPointMode(UIIntentCustom intent)
        {
            // Leaving through a back point needs only the NPC id that is later sent with the
            // teleport request.
            m_interactionNpcId = intent.GetStructParam<uint>(ParamKeyInteractionNpcId);
        }

        protected void UpdateDataCache_WormholeDarkRoom(UIIntentCustom intent)
        {
            // Dark room mode also needs only the NPC id for the teleport request.
            m_interactionNpcId = intent.GetStructParam<uint>(ParamKeyInteractionNpcId);
        }

        protected void UpdateDataCache_WormholeBufWarning(UIIntentCustom intent)
        {
            // The callback may be null. OnConfirmButtonClick checks for this before invoking it.
            m_onWarningPanelConfirm = intent.GetClassParam<Action>(ParamKeyWormholeOnConfirmAction);
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // The panel loads no dynamic resources beyond its layer prefab.
            return false;
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // With an empty controller array, m_mainCtrl stays null and no events are hooked.
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as WormholeTeleportConfirmInfoUIController;
                m_mainCtrl.EventOnConfirmButtonClick += OnConfirmButtonClick;
                m_mainCtrl.EventOnCancelButtonClick += OnCancelButtonClick;
                m_mainCtrl.EventOnBgButtonClick += OnBgButtonClick;
                m_mainCtrl.EventOnLossWarningButtonClick += OnLossWarningButtonClick;
            }
        }

        protected override void UpdateView()
        {
            // Chooses which panel effect state is played, using the same mode strings as
            // UpdateDataCache.
            switch (m_currMode)
            {
                case WormholeEnterInfoUITaskModeWormholeGate:
                    UpdateView_WormholeGateMode();
                    break;
                case WormholeEnterInfoUITaskModeWormholeBackPoint:
                    UpdateView_WormholeBackPointMode();
                    break;
                case WormholeEnterInfoUITaskModeWormholeDarkRoom:
                    UpdateView_WormholeDarkRoom();
                    break;
                case WormholeEnterInfoUITaskModeWormholeWarning:
                    UpdateView_WormholeTopLevelBufWarning();
                    break;
                default:
                    break;
            }
        }

        private void UpdateView_WormholeGateMode()
        {
            // The wormhole name is filled in only when the player is in a space scene whose
            // instance id resolves to a global scene. Otherwise the name is set to empty.
            if (this.PlayerCtx.GetLBSpaceScene().IsInScene())
            {
                uint spaceSceneInstanceId = this.PlayerCtx.GetLBSpaceScene().GetSpaceSceneInstanceId();
                var globalSceneInfo = this.PlayerCtx.GetLBSolarSystemInfo().GetGlobalSceneByInstanceId(spaceSceneInstanceId);
                if (globalSceneInfo != null)
                {
                    m_mainCtrl.SetEnterWormholeName(SolarSystemUIHelper.GetGlobalSceneName(globalSceneInfo.Value));
                }
                else
                {
                    m_mainCtrl.SetEnterWormholeName(string.Empty);
                }
            }
            else
            {
                m_mainCtrl.SetEnterWormholeName(string.Empty);
            }

            // Reads the recommended level from the star group config cached in gate mode, so gate
            // mode relies on that parameter being set.
            m_mainCtrl.SetEnterWormholeLimitLevel( m_wormholeInfo.RecommendLevel);


            // The activity is chosen by rarity. A rare wormhole uses WormholeSuper and any other
            // uses WormholeNormal.
            ConfigDataActivityInfo activityInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataActivityInfo(
                (int)(m_isRareWormhole ? ActivityType.WormholeSuper : ActivityType.WormholeNormal));
            
            bool isExtraRightValid = false;

            // The extra daily play count parameter is consulted only for normal wormholes. Any
            // positive value marks the extra right as valid.
            if (!m_isRareWormhole)
            {
                int extraRight = PlayerCtx.GetLBCustomizedParameter().

                    GetIntValue(CustomizedParameter.CustomizedParameter_ExtraDailyWormholePlayCount);
                isExtraRightValid = extraRight > 0;
            }
            
            // 可进入次数
            int totalPlayCount = PlayerCtx.GetLBActivity().GetActivityPlayCountLimit(activityInfo);
            // 已进入次数
            int playedCount = 0;
            // Uses the first player activity whose type matches. If none matches, playedCount
            // stays 0 and the full limit is shown as remaining.
            var activities = PlayerCtx.GetLBActivity().GetPlayerActivityList();
            foreach (var playerActivityInfo in activities)
            {
                if (playerActivityInfo.m_type == activityInfo.ActivityType)
                {
                    playedCount = playerActivityInfo.m_playedCount;
                    break;
                }
            }

            // Shows remaining entries against the limit. For example, a limit of 3 with 1 played
            // shows 2 of 3.
            m_mainCtrl.SetEnterWormholeCount(
                isExtraRightValid,
                totalPlayCount - playedCount,
                totalPlayCount);

            
            
            // The loss warning button is switched on only in gate mode. No other mode sets it.
            m_mainCtrl.SetLossWarningButtonState(true);
            
            this.PlayUIProcess(m_mainCtrl.GetPanelEffectProcess(PanelState_EnterWormhole), true);
        }

        private void UpdateView_WormholeBackPointMode()
        {
            // When the wormhole environment buff is at its permanent final level, a separate leave
            // state is played instead of the plain leave state.
            this.PlayUIProcess(m_mainCtrl.GetPanelEffectProcess(
                this.IsWormholeEnvBufFullLevel() ? PanelState_LeaveWormholeTopLevelBuf : PanelState_LeaveWormhole), true);
        }

        private void UpdateView_WormholeDarkRoom()
        {
            this.PlayUIProcess(m_mainCtrl.GetPanelEffectProcess(PanelState_EnterDarkRoom), true);
        }

        private void UpdateView_WormholeTopLevelBufWarning()
        {
            PlayUIProcess(m_mainCtrl.GetPanelEffectProcess(PanelState_WormholeBuffWarning), true);
        }

        private void OnConfirmButtonClick()
        {
            // The close animation plays first, and the mode-specific action runs only in its
            // completion callback.
            CommonUIStateEffectProcess closeAnimeProcess = m_mainCtrl.GetPanelEffectProcess(PanelState_Close);
            this.PlayUIProcess(closeAnimeProcess, true,
                (uiProcess, result) =>
                {
                    switch (m_currMode)
                    {
                        case WormholeEnterInfoUITaskModeWormholeWarning:
                            // The callback is read into a local, the task is paused, and then the
                            // callback runs. This mode does not return to the previous task.
                            var confirmAction = m_onWarningPanelConfirm;
                            this.Pause();
                            if (confirmAction != null)
                            {
                                confirmAction();
                            }
                            break;
                        case WormholeEnterInfoUITaskModeWormholeGate:
                        {
                            // After sending the teleport request, the enter-wormhole sail report
                            // starts recording with the current solar system and the localized
                            // name of the current space scene.
                            PlayerCtx.SendNpcInteractionTeleportConfirmReq(m_interactionNpcId);
                            LogicBlockSailReportClient sailReport = PlayerCtx.GetLBSailReport();
                            string sceneName = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(PlayerCtx.GetLBSpaceScene().GetSpaceSceneConfInfo().NameStrKey);
                            sailReport.StartRecordSailReportEvent(PlayerCtx.CurrSolarSystemId, SailReportEventType.SailReportEventType_EnterWormHole, sceneName);
                            this.Pause();
                            // Only a returnable intent knows its previous task. With any other
                            // intent type, the task just stays paused.
                            UIIntentReturnable thisIntent = m_currIntent as UIIntentReturnable;
                            if (thisIntent != null)
                            {
                                UIManager.Instance.ReturnUITask(thisIntent.PrevTaskIntent, null);
                            }
                            break;
                        }
                        case WormholeEnterInfoUITaskModeWormholeDarkRoom:
                            {
                                // Dark room mode sends the same teleport request but records no
                                // sail report.
                                PlayerCtx.SendNpcInteractionTeleportConfirmReq(m_interactionNpcId);
                                this.Pause();
                                UIIntentReturnable thisIntent = m_currIntent as UIIntentReturnable;
                                if (thisIntent != null)
                                {
                                    UIManager.Instance.ReturnUITask(thisIntent.PrevTaskIntent, null);
                                }
                                break;
                            }
                        case WormholeEnterInfoUITaskModeWormholeBackPoint:
                            {
                                PlayerCtx.SendNpcInteractionTeleportConfirmReq(m_interactionNpcId);
                                // Fetches the player context directly from GameManager, which is
                                // the same lookup the PlayerCtx property performs.
                                ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                                LogicBlockSailReportClient sailReport = playerCtx.GetLBSailReport();


                                // Stops the enter-wormhole recording that gate mode started, keyed
                                // on the entrance solar system id that the sail report block
                                // holds.
                                sailReport.StopRecordSailReportEvent(sailReport.GetWormHoleEntranceSolarId(), SailReportEventType.SailReportEventType_EnterWormHole, false);

                                


                                this.Pause();
                                UIIntentReturnable thisIntent = m_currIntent as UIIntentReturnable;
                                if (thisIntent != null)
                                {
                                    UIManager.Instance.ReturnUITask(thisIntent.PrevTaskIntent, null);
                                }
                                break;
                            }
                    }
                });
        }

        private void OnCancelButtonClick()
        {
            CommonUIStateEffectProcess closeAnimeProcess = m_mainCtrl.GetPanelEffectProcess(PanelState_Close);
            this.PlayUIProcess(closeAnimeProcess, true,
                    (uiProcess, result) =>
                    {
                        // Cancel sends no request in any mode. In warning mode the stored callback
                        // is dropped without being invoked.
                        this.Pause();
                        UIIntentReturnable thisIntent = m_currIntent as UIIntentReturnable;
                        if (thisIntent != null)
                        {
                            UIManager.Instance.ReturnUITask(thisIntent.PrevTaskIntent, null);
                        }
                    });
        }

        /// <summary>
        /// Background clicks are subscribed but do nothing, so tapping outside the panel does not
        /// close it.
        /// </summary>
        private void OnBgButtonClick()
        {
        }

        protected void OnLossWarningButtonClick(bool isDanger)
        {
            // Opens the loss warning window at the controller's dummy anchor, using the input
            // position mode and passing the danger flag through unchanged.
            LossWarningWindowUITask.ShowLossWarningWindowUITask(isDanger, m_mainCtrl.GetLossWarningWindowDummyPos(), Vector2.zero, 0.0f,
                    LossWarningWindowUITask.LossWarningWindowPos.UseInput, null);
        }

        private bool IsWormholeEnvBufFullLevel()
        {
            // Takes the first buff on the player's ship that carries the wormhole environment
            // gameplay flag. It returns false when there is no such buff or when its configured
            // lifetime is nonzero.
            LogicBlockShipCompBufContainerClient bufContainer = PlayerCtx.SelfShip.GetLBBufContainer() as LogicBlockShipCompBufContainerClient;
            LBBufBase bufWormholeEnv = bufContainer.GetFirstBuffByGamePlayFlag(BufGamePlayFlag.BufGamePlayFlag_WormholeEnv);
            if (bufWormholeEnv != null)
            {
                // 最终Lv的Buf是永久的
                if (bufWormholeEnv.GetConfInfo().LifeTime == 0)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion

        #region private variable
        private WormholeTeleportConfirmInfoUIController m_mainCtrl = null;
        private ConfigDataWormholeStarGroupInfo m_wormholeInfo = null;
        private bool m_isRareWormhole = false;

        private uint m_interactionNpcId = 0;

        private int m_playerCount = 0;


        /// <summary>
        /// Static entry point for warning mode. It builds a custom intent with this task's name,
        /// stores the confirm callback under its key, and logs an error if the manager fails to
        /// start the task.
        /// </summary>
        public static void ShowWormholeTopLevelBuffWarningPanel(Action onConfirm = null)
        {
            UIIntentCustom intent = new UIIntentCustom(TaskName, WormholeEnterInfoUITaskModeWormholeWarning);
            intent.SetParam(ParamKeyWormholeOnConfirmAction, onConfirm);

            if (UIManager.Instance.StartUITask(intent) == null)
            {
                Debug.LogError("WormholeTeleportConfirmInfoUITask::ShowWormholeTopLevelBuffWarningPanel Fail");
            }
        }

        // 最终等级惩罚时的模式
        protected Action m_onWarningPanelConfirm = null;
        #endregion

        #region private function

        /// <summary>
        /// Resolved on every access instead of cached, so it always reflects GameManager's current
        /// player context.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }



        #endregion

        #region const

        /// <summary>
        /// The single layer loaded for the panel. Its name is the link the controller description
        /// uses to attach to it.
        /// </summary>
        private LayerDesc[] m_layerDescArray = new LayerDesc[] {
            new  LayerDesc() {
                m_layerName = "WormholeTeleportConfirmInfoUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/StarMap_ABS/WormholeCorrelationBoxUIPrefab.prefab",
                m_isUILayer =true
            }
        };

        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[] {
            new UIControllerDesc() {
                // Must match m_layerName above, or the controller has no layer to attach to.
                m_attachLayerName = "WormholeTeleportConfirmInfoUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.WormholeTeleportConfirmInfoUIController"),
                m_ctrlName = "WormholeTeleportConfirmInfoUIController",
            }
        };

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



        /// <summary>
        /// Keys that callers set on a UIIntentCustom and that the UpdateDataCache readers look up.
        /// A missing key leaves that field as read from the intent.
        /// </summary>
        public const string ParamKeyWormholeStarGroupInfo = "WormholeStarGroupInfo";
        public const string ParamKeyWormholeIsRare = "WormholeIsRare";
        public const string ParamKeyInteractionNpcId = "InteractionNpcId";

        public const string ParamKeyWormholePlayerCount = "PlayerCount";
        public const string ParamKeyWormholeOnConfirmAction = "onConfirmAction";



        /// <summary>
        /// State names passed to the controller's GetPanelEffectProcess to pick the effect that is
        /// played.
        /// </summary>
        private const string PanelState_EnterWormhole = "EnterWormhole";
        private const string PanelState_EnterDarkRoom = "EnterDarkRoom";
        private const string PanelState_LeaveWormhole = "LeaveWormhole";
        private const string PanelState_WormholeBuffWarning = "WormholeBuffWarning";
        private const string PanelState_LeaveWormholeTopLevelBuf = "LeaveWormholeTopLevelBuf";
        private const string PanelState_Close = "Close";
        #endregion

        #region start params
        /// <summary>
        /// Mode strings carried by the intent. They select the branches in UpdateDataCache,
        /// UpdateView and OnConfirmButtonClick.
        /// </summary>
        public const string WormholeEnterInfoUITaskModeWormholeGate = "WormholeGate";
        public const string WormholeEnterInfoUITaskModeWormholeBackPoint = "WormholeBackPoint";
        public const string WormholeEnterInfoUITaskModeWormholeDarkRoom = "WormholeDarkRoom";
        public const string WormholeEnterInfoUITaskModeWormholeWarning = "WormholeWarning";

        #region mode
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            // Registers all four mode strings with the base task before the manager starts it, so
            // intents carrying any of these modes are accepted.
            RegisterModesDefine(WormholeEnterInfoUITaskModeWormholeGate, new string[]{
                WormholeEnterInfoUITaskModeWormholeBackPoint,
                WormholeEnterInfoUITaskModeWormholeDarkRoom,
                WormholeEnterInfoUITaskModeWormholeWarning});
        }
        #endregion

        #region task name
        /// <summary>
        /// Used as the task name in ShowWormholeTopLevelBuffWarningPanel when building the intent.
        /// </summary>
        public const string TaskName = "WormholeTeleportConfirmInfoUITask";

        public WormholeTeleportConfirmInfoUITask(string name)
            : base(name)
        {

        }

        #endregion
        #endregion
    }
}
