/*
 * Shows a confirmation panel for recycling one guild building in a given solar system. The static
 * starter packs the solar system id, the building info and a bool callback into a custom intent,
 * then attaches a produce-redirect handler to the started task. OnStart and OnResume read those
 * values back into fields before the base pipeline runs, so resource collection and UpdateView can
 * use them. Confirming blocks the recycle while a sovereign battle there is unfinished, then runs
 * a local check. If the building has produce info, a message box is shown instead. Otherwise
 * GuildBuildingRecycleReqNetTask sends the request and waits for the ack, and success or closing
 * pauses the task and reports through the callback.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildBuildingRecycleUITask : GuildUITaskBase
    {
        /// <summary>
        /// Kept so that clicking the item already shown returns early instead of opening a second
        /// info panel.
        /// </summary>
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask;

        private GuildBuildingRecycleUIController m_guildBuildingRecycleUIController;

        /// <summary>
        /// These three fields are filled only by InitDataFromUIIntent, on start and on every
        /// resume.
        /// </summary>
        private GuildBuildingInfo m_guildBuildingInfo;
        private int m_solarSystemId;
        private Action<bool> m_actionOnRecycleConfirm;

        /// <summary>
        /// The starter writes these keys and InitDataFromUIIntent reads them, so both sides must
        /// use the same strings.
        /// </summary>
        public const string ParamKeyGuildBuildingInfo = "GuildBuildingInfo";
        public const string ParamKeySolarSystemId = "SolarSystemId";
        public const string ParamKeyActionOnRecycleConfirm = "ActionOnRecycleConfirm";

        /// <summary>
        /// The layer name must match the controller description's m_layerName, or the controller
        /// has no layer to attach to.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[1]
        {
        new LayerDesc()
        {
            m_layerName = "MainLayer",
            m_assetName = "GuildBuildingRecycleUIPrefab",
            m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/StarMap/GuildBuildingRecycleUIPrefab.prefab",
            m_isUILayer = true,
            m_canScaleRenderTexture = true,
        }
        };

        /// <summary>
        /// This is the only controller, which is why AutomationInitUIControllers takes it from
        /// index 0 of m_uiCtrlArray.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[1]
        {
        new UIControllerDesc()
        {
            m_layerName = "MainLayer",
            m_controllerName = "GuildBuildingRecycleUIController",
            m_ctrlTypeDNName = new TypeDNName("GuildBuildingRecycleUIController"),
            m_attachPath = "./",
            m_isLayoutRoot = true,
        }
        };

        /// <summary>
        /// The name argument is ignored; the task is always named after its type, the same name the
        /// starter puts in the intent.
        /// </summary>
        public GuildBuildingRecycleUITask(string name)
            : base(typeof(GuildBuildingRecycleUITask).Name)
        {
        }

        /// <summary>
        /// onBuildInProduceConfirm does not travel in the intent; it is attached to the returned
        /// task's event, so it is not re-read on resume.
        /// </summary>
        public static void StartGuildBuildingRecycleUITask(int solarSystemId, GuildBuildingInfo buildingInfo, Action<bool> onRecycleConfirm, Action<ulong> onBuildInProduceConfirm)
        {
            UIIntentCustom uIIntentCustom = new UIIntentCustom(typeof(GuildBuildingRecycleUITask).Name, null);
            uIIntentCustom.SetParam(ParamKeySolarSystemId, solarSystemId);
            uIIntentCustom.SetParam(ParamKeyGuildBuildingInfo, buildingInfo);
            uIIntentCustom.SetParam(ParamKeyActionOnRecycleConfirm, onRecycleConfirm);
            GuildBuildingRecycleUITask guildBuildingRecycleUITask = UIManager.Instance.StartUITask(uIIntentCustom, true, false, null, null) as GuildBuildingRecycleUITask;
            // Setting the event to null drops any handlers already attached, so afterwards the
            // event holds only onBuildInProduceConfirm.
            guildBuildingRecycleUITask.EventOnGotoGuildProduceUITask = null;
            guildBuildingRecycleUITask.EventOnGotoGuildProduceUITask += onBuildInProduceConfirm;
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // This must come before base.OnStart, because the pipeline it starts calls
            // CollectAllDynamicResForLoad, which reads m_guildBuildingInfo.
            InitDataFromUIIntent(intent);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // A resume can bring a new intent, so the fields are refreshed before the layer is
            // pushed and the pipeline reruns.
            InitDataFromUIIntent(intent);

            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// There is no cached data; everything the view needs comes from the intent.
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
            return true;
        }

        /// <summary>
        /// The list holds the building's large image for its type and level and the recycle item
        /// icons. Common item icon resources are added only on the init pipeline.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPaths = new List<string>();

            // 加载建筑图片
            resPaths.Add(GuildUIHelper.GetGuildBuildingBigDisplayResPath(m_guildBuildingInfo.m_buildingType, m_guildBuildingInfo.m_level));
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPaths);
            }


            GuildUIHelper.CollectRecycleItemIconResPath(resPaths, m_guildBuildingInfo);
            return resPaths;
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // This assigns m_guildBuildingRecycleUIController, so it must run before the event and
            // button hookups below.
            AutomationInitUIControllers();

            m_guildBuildingRecycleUIController.EventOnRecycleItemClick += OnRecycleItemClick;
            m_guildBuildingRecycleUIController.SetButtonClickListener("m_buildInProduceConfirmButton", OnBuildInProduceConfirmButtonClick);
            m_guildBuildingRecycleUIController.SetButtonClickListener("m_buildInProduceBgButton", OnBuildInProduceBgButtonClick);
            m_guildBuildingRecycleUIController.SetButtonClickListener("m_tipButton", OnTipButtonClick);
            m_guildBuildingRecycleUIController.SetButtonClickListener("m_closeButton", OnBackGroupButtonClick);
            m_guildBuildingRecycleUIController.SetButtonClickListener("m_tipWindowCloseButton", OnTipWindowBackButtonClick);
        }
        private void AutomationInitUIControllers()
        {
            // When the array is empty the field stays as it was, and the ConfirmButton hookup
            // below is skipped if it is null.
            if (m_uiCtrlArray.Length >= 1)
            {
                m_guildBuildingRecycleUIController = m_uiCtrlArray[0] as GuildBuildingRecycleUIController;
            }
            if (m_guildBuildingRecycleUIController != null)
            {
                m_guildBuildingRecycleUIController.SetButtonClickListener("ConfirmButton", OnConfirmButtonClick);
            }
        }

        protected override void UpdateView()
        {
            // The detail content is re-shown because the in-production path hides it.
            m_guildBuildingRecycleUIController.ShowDetailContent(true);
            PlayUIProcess(m_guildBuildingRecycleUIController.CreateShowMainPanelProcess(true), true, null, false);
            // The loaded images are passed in from m_dynamicResCacheDict.
            m_guildBuildingRecycleUIController.UpdateGuildBuildingRecycle(m_guildBuildingInfo, m_dynamicResCacheDict);
        }

        protected override void PostUpdateView()
        {
        }

        private void OnRecycleItemClick(int itemId)
        {
            ShowItemSimpleInfoPanel(itemId);
        }

        /// <summary>
        /// The message box is hidden first, and its completion callback pauses this task and raises
        /// the event with the building's instance id.
        /// </summary>
        private void OnBuildInProduceConfirmButtonClick(UIControllerBase ctrl)
        {
            PlayUIProcess(m_guildBuildingRecycleUIController.CreateShowBuildingInProduceMsgBoxProcess(false), true,
                (UIProcess p, bool r) => {
                    Pause();
                    if (EventOnGotoGuildProduceUITask != null)
                    {
                        EventOnGotoGuildProduceUITask(m_guildBuildingInfo.m_instanceId);
                    }
                }, false);

        }

        /// <summary>
        /// The static starter sets this event; it fires only from the in-production message box
        /// confirm.
        /// </summary>
        public event Action<UInt64> EventOnGotoGuildProduceUITask;

        /// <summary>
        /// The background click dismisses the message box and restores the detail content without
        /// leaving the panel.
        /// </summary>
        private void OnBuildInProduceBgButtonClick(UIControllerBase ctrl)
        {
            var process = m_guildBuildingRecycleUIController.CreateShowBuildingInProduceMsgBoxProcess(false);
            m_guildBuildingRecycleUIController.ShowDetailContent(true);
            PlayUIProcess(process, true, null, false);
        }

        /// <summary>
        /// Checks run in order: the battle state, then the local recycle check, then the production
        /// state. The request is sent only when all three pass.
        /// </summary>
        private void OnConfirmButtonClick(UIControllerBase controllerBase)
        {
            LogicBlockGuildClient lbGuild = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBGuild();
            SovereignBattleSimpleInfo guildSovereignBattleSimpleInfo = lbGuild.GetGuildSolarSystemInfo(m_solarSystemId).GetSovereignBattleSimpleInfo();
            // A null battle info counts as no battle; any status other than BattleEnd blocks the
            // recycle with the in-battle error tip.
            if (guildSovereignBattleSimpleInfo != null && guildSovereignBattleSimpleInfo.m_status != GuildBattleStatus.BattleEnd)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ProErrorCode.GuildSolarSystemIsInBattle);
            }
            else
            {
                GuildBuildingRecycleReq recycleReq = new GuildBuildingRecycleReq();
                recycleReq.BuildingType = (int)m_guildBuildingInfo.m_buildingType;
                recycleReq.SolarSystemId = m_solarSystemId;
                int result;
                GuildBuildingInfo buildingInfo;
                // On failure, result holds the error code shown in the tip.
                if (!lbGuild.GetSelfGuild().CheckGuildBuildingRecycleWithoutPermission(recycleReq, out result, out buildingInfo))
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result);
                }
                else if (CheckIsBuildingInProcude())
                {
                    m_guildBuildingRecycleUIController.ShowDetailContent(false);
                    UIProcess process = m_guildBuildingRecycleUIController.CreateShowBuildingInProduceMsgBoxProcess(true);
                    PlayUIProcess(process, true, null, false);
                }
                else
                {
                    GuildBuildingRecycleReqNetTask task = new GuildBuildingRecycleReqNetTask(m_solarSystemId, (int)m_guildBuildingInfo.m_buildingType);
                    task.EventOnStop += (Task task2) =>
                    {
                        var netTask = task2 as GuildBuildingRecycleReqNetTask;
                        // On a network error the handler returns without a tip or callback, and
                        // the panel stays open.
                        if (netTask.IsNetworkError)
                        {
                            return;
                        }
                        if (netTask.m_result == (int)ProErrorCode.ProErrorCodeSuccess)
                        {
                            // On success the panel is paused before the caller hears true.
                            Pause();
                            if (m_actionOnRecycleConfirm != null)
                            {
                                m_actionOnRecycleConfirm(true);
                            }
                        }
                        else
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(netTask.m_result);
                        }
                    };

                    task.Start(null, null);
                }
            }
        }

        /// <summary>
        /// Closing also pauses the panel, and the caller hears false.
        /// </summary>
        private void OnBackGroupButtonClick(UIControllerBase controllerBase)
        {
            Pause();
            if (m_actionOnRecycleConfirm != null)
            {
                m_actionOnRecycleConfirm(false);
            }
        }

        private void OnTipButtonClick(UIControllerBase ctrl)
        {
            // The tip button and the tip window's close button play the same process, with true to
            // show and false to hide.
            PlayUIProcess(m_guildBuildingRecycleUIController.GetTipWindowUIProcess(true), true, null, false);
        }

        private void OnTipWindowBackButtonClick(UIControllerBase ctrl)
        {
            PlayUIProcess(m_guildBuildingRecycleUIController.GetTipWindowUIProcess(false), true, null, false);
        }

        private void InitDataFromUIIntent(UIIntent intent)
        {
            // The intent is assumed to be a UIIntentCustom carrying all three keys, as the static
            // starter builds it.
            UIIntentCustom uiIntentCustom = intent as UIIntentCustom;
            m_guildBuildingInfo = uiIntentCustom.GetClassParam<GuildBuildingInfo>(ParamKeyGuildBuildingInfo);
            m_solarSystemId = uiIntentCustom.GetStructParam<int>(ParamKeySolarSystemId);
            m_actionOnRecycleConfirm = uiIntentCustom.GetClassParam<Action<bool>>(ParamKeyActionOnRecycleConfirm);
        }

        private void ShowItemSimpleInfoPanel(int itemId)
        {
            // Clicking the item that is already shown does nothing.
            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(StoreItemType.StoreItemType_Normal, itemId) == true)
            {
                return;
            }
            // A display-only store item with count 1 is built from the id for the info panel.
            FakeLBStoreItem storeItem = new FakeLBStoreItem(StoreItemType.StoreItemType_Normal, itemId, false, false, 1);
            m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(storeItem, m_currIntent, true, UnityEngine.Vector3.zero, "NoButton", ItemSimpleInfoUITask.PositionType.UseInput, true, null, null, true, true, true);
            if (m_itemSimpleInfoUITask != null)
            {
                // Earlier subscribers are cleared so that only this task reacts when the info
                // panel moves to another task.
                m_itemSimpleInfoUITask.UnregisterAllEvent();
                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
            }
        }

        /// <summary>
        /// When the item panel opens another task, this panel is paused too.
        /// </summary>
        private void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            Pause();
        }

        /// <summary>
        /// Looks up the building by instance id in the solar system's extended info; it returns
        /// true only when that record exists and has ProduceInfo.
        /// </summary>
        bool CheckIsBuildingInProcude()
        {
            LogicBlockGuildClient lbGuild = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBGuild();
            GuildSolarSystemInfoClient guildSolarSystemInfo = lbGuild.GetGuildSolarSystemInfo(m_solarSystemId);
            var guildBuildingInfo = guildSolarSystemInfo.GetBuildingExInfoByBuildingInstanceId(m_guildBuildingInfo.m_instanceId);
            if (guildBuildingInfo != null && guildBuildingInfo.ProduceInfo != null)
            {
                return true;
            }
            return false;
        }

        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }
    }

    /// <summary>
    /// Sends one recycle request and finishes when the matching ack arrives; the caller reads
    /// m_result in its EventOnStop handler.
    /// </summary>
    public class GuildBuildingRecycleReqNetTask : NetWorkTransactionTask
    {
        private readonly int m_solarSystemId;
        private readonly int m_buildingType;
        /// <summary>
        /// Holds the ack's result code; ProErrorCodeSuccess means the recycle went through.
        /// </summary>
        public int m_result;

        public GuildBuildingRecycleReqNetTask(int solarSytemId, int buildingType)
            : base(10f)
        {
            m_solarSystemId = solarSytemId;
            m_buildingType = buildingType;
        }

        /// <summary>
        /// The ack handler is subscribed here and removed in UnregisterNetworkEvent, so it does not
        /// stay attached to the player context after the transaction.
        /// </summary>
        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildBuildingRecycleAck += OnGuildBuildingRecycleAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildBuildingRecycleAck -= OnGuildBuildingRecycleAck;
            }
        }

        /// <summary>
        /// Returns false when there is no player context or the send fails.
        /// </summary>
        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx != null && playerCtx.SendGuildBuildingRecycleReq(m_solarSystemId, m_buildingType);
        }

        private void OnGuildBuildingRecycleAck(int result)
        {
            m_result = result;
            // Stop raises EventOnStop, where the recycle confirm handler reads m_result.
            Stop();
        }
    }
}
