/*
 * Runs the guild building deployment screen as a UI task. StartGuildBuildingDeployUITask packs the
 * solar system id, the building info and a bool callback into an intent. Before start, the task
 * requests the guild item store info and passes that request's result on as the prepare result. On
 * start or resume it reads the parameters back, and the base pipeline loads the next-level image
 * and the cost item icon and then calls UpdateView. The deploy button checks the sovereign battle
 * state and a local rule check, then sends the deploy request; success or closing pauses the task
 * and calls the callback with true or false.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System.Collections.Generic;
using System;
using UnityEngine;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.ZendaNex.Runtime.TaskNs;


namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildBuildingDeployUITask : GuildUITaskBase
    {
        /// <summary>
        /// Last item info task opened from the cost icon, kept so that a repeat click on the same
        /// item is skipped.
        /// </summary>
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask;
        private GuildBuildingDeployUIController m_guildBuildingDeployUIController;
        private GuildBuildingInfo m_guildBuildingInfo;
        private int m_solarSystemId;
        /// <summary>
        /// Called with true after a successful deploy and false on close; it may be null.
        /// </summary>
        private Action<bool> m_actionOnDeployConfirm;

        /// <summary>
        /// Keys shared by StartGuildBuildingDeployUITask, which writes them, and
        /// InitDataFromUIIntent, which reads them.
        /// </summary>
        public const string ParamKeyGuildBuildingInfo = "GuildBuildingInfo";
        public const string ParamKeySolarSystemId = "SolarSystemId";
        public const string ParamKeyActionOnDeployConfirm = "ActionOnDeployConfirm";

        /// <summary>
        /// The task is always named after its type, which matches the intent name built in
        /// StartGuildBuildingDeployUITask.
        /// </summary>
        public GuildBuildingDeployUITask(string name)
            : base(typeof(GuildBuildingDeployUITask).Name)
            {
            }

        /// <summary>
        /// 布置建筑
        /// </summary>
        /// <param name="solarSystemId"></param>
        /// <param name="buildingInfo"></param>
        /// <param name="onDeployConfirm"></param>
        public static void StartGuildBuildingDeployUITask(int solarSystemId, GuildBuildingInfo buildingInfo, Action<bool> onDeployConfirm)
        {
            var uiIntent = new UIIntentCustom(typeof(GuildBuildingDeployUITask).Name);
            uiIntent.SetParam(ParamKeySolarSystemId, solarSystemId);
            uiIntent.SetParam(ParamKeyGuildBuildingInfo, buildingInfo);
            uiIntent.SetParam(ParamKeyActionOnDeployConfirm, onDeployConfirm);
            // Starting with prepare makes PrepareForStartOrResume run before the task starts.
            UIManager.Instance.StartUITaskWithPrepare(uiIntent, null, true);
        }

        /// <summary>
        /// Fetches the guild item store info, the store from which the controller reads the cost
        /// item count, and forwards the request's result as the prepare result.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            GuildStoreUITask.SendGuildItemStoreInfoReq(
                (bool res)=>{
                    onPrepareEnd?.Invoke(res);
                }, true, false
            );
        }

        /// <summary>
        /// Parameters are read before the base call, because the pipeline it runs collects
        /// resources and updates the view from these fields.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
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
            InitDataFromUIIntent(intent);
            // The layer is pushed again if it left the scene stack while the task was paused.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        #region Override

        /// <summary>
        /// No data cache is kept, so UpdateDataCache stays empty.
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
        /// Collects the big display image for level m_level + 1, which the controller looks up in
        /// the cache, and the deploy item icon.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> pathList = new List<string>();
            pathList.Add(GuildUIHelper.GetGuildBuildingBigDisplayResPath(m_guildBuildingInfo.m_buildingType, m_guildBuildingInfo.m_level + 1));
            // The common item icon resources are collected only on the init pipeline; later
            // pipelines rely on the copies already loaded.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(pathList);
            }
            pathList.Add(GuildUIHelper.GetDelpoyItemIconResPath(m_guildBuildingInfo));
            return pathList;
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            AutomationInitUIControllers();
            
            // The handler is added on every run of InitAllUIControllers.
            m_guildBuildingDeployUIController.EventOnCostItemClick += OnCostItemClick;

            if (m_guildBuildingDeployUIController != null)
            {
                // Listeners are bound by controller field name; the close button reports a cancel
                // through OnBackGroupButtonClick.
                m_guildBuildingDeployUIController.SetButtonClickListener("m_tipButton", OnTipButtonClick);
                m_guildBuildingDeployUIController.SetButtonClickListener("m_closeButton", OnBackGroupButtonClick);
                m_guildBuildingDeployUIController.SetButtonClickListener("m_tipWindowCloseButton", OnTipWindowBackButtonClick);
            }
        }

        private void AutomationInitUIControllers()
        {
            // The description array declares a single controller, so it sits in slot 0.
            if (m_uiCtrlArray.Length >= 1)
            {
                m_guildBuildingDeployUIController = m_uiCtrlArray[0] as GuildBuildingDeployUIController;
            }
            if (m_guildBuildingDeployUIController != null)
            {
                m_guildBuildingDeployUIController.SetButtonClickListener("DeployButton", OnDeployButtonClick);
            }
        }

        protected override void UpdateView()
        {
            // m_dynamicResCacheDict holds the resources loaded from CollectAllDynamicResForLoad's
            // paths.
            m_guildBuildingDeployUIController.UpdateGuildBuildingDeployInfo(m_guildBuildingInfo, m_solarSystemId, m_dynamicResCacheDict);
        }

        protected override void PostUpdateView()
        {

        }
        #endregion
        private void OnCostItemClick(int itemId)
        {
            ShowItemSimpleInfoPanel(itemId);
        }
        
        /// <summary>
        /// Blocks deployment during a sovereign battle and checks the rules locally before any
        /// request is sent; errors show as tips and keep the panel open.
        /// </summary>
        private void OnDeployButtonClick(UIControllerBase controllerBase)
        {
            var lbGuild = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBGuild();

            var battle = lbGuild.GetGuildSolarSystemInfo(m_solarSystemId).GetSovereignBattleSimpleInfo();
            // A battle in this system that has not ended stops deployment with a fixed error tip;
            // with no battle, or one that has ended, the check passes.
            if (battle != null && battle.m_status != GuildBattleStatus.BattleEnd)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1968);
                return;
            }
            //检查正式逻辑
            var req = new GuildBuildingDeployUpgradeReq();
            req.BuildingType = (int)m_guildBuildingInfo.m_buildingType;
            req.SolarSystemId = m_solarSystemId;
            // One specific result code gets the detailed requirement message, and any other
            // failure shows its code's tip.
            if (!lbGuild.GetSelfGuild().CheckGuildBuildingDeployUpgradeWithoutPermission(req, out var result, out var _))
            {
                if (result == -1964)
                {
                    GuildUIHelper.OutputGuildBuildingUpdateRequiredError(m_solarSystemId, m_guildBuildingInfo);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result);
                }
                return;
            }
            //发起请求
            var netTask = new GuildBuildingDeployUpgradeReqNetTask(m_solarSystemId, (int)m_guildBuildingInfo.m_buildingType);
            // A network error ends silently; result 0 is success, and any other code is shown as a
            // tip.
            netTask.EventOnStop += (Task task) =>
            {
                var deployNetTask = task as GuildBuildingDeployUpgradeReqNetTask;
                if (deployNetTask.IsNetworkError)
                {
                    return;
                }
                if (deployNetTask.m_result == 0)
                {
                    // The task pauses before the caller is told of success.
                    Pause();
                    m_actionOnDeployConfirm?.Invoke(true);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(deployNetTask.m_result);
                }
            };
            netTask.Start();
        }

        private void OnBackGroupButtonClick(UIControllerBase controllerBase)
        {
            
            // Closing counts as a cancel: the task pauses, then reports false.
            Pause();
            m_actionOnDeployConfirm?.Invoke(false);
        }

        private void OnTipButtonClick(UIControllerBase ctrl)
        {
            // Plays the open process on the detail panel; OnTipWindowBackButtonClick plays the
            // close one.
            PlayUIProcess(m_guildBuildingDeployUIController.GetTipWindowUIProcess(true));
        }

        private void OnTipWindowBackButtonClick(UIControllerBase ctrl)
        {
            PlayUIProcess(m_guildBuildingDeployUIController.GetTipWindowUIProcess(false));
        }

        /// <summary>
        /// The intent must be a UIIntentCustom with all three keys set, as
        /// StartGuildBuildingDeployUITask builds it.
        /// </summary>
        private void InitDataFromUIIntent(UIIntent intent)
        {
           
            var uiIntentCustom = intent as UIIntentCustom;
            m_guildBuildingInfo = uiIntentCustom.GetClassParam<GuildBuildingInfo>(ParamKeyGuildBuildingInfo);
            m_solarSystemId = uiIntentCustom.GetStructParam<int>(ParamKeySolarSystemId);
            m_actionOnDeployConfirm = uiIntentCustom.GetClassParam<Action<bool>>(ParamKeyActionOnDeployConfirm);
        }

        #region ItemSimpleInfoUITask

        private void ShowItemSimpleInfoPanel(int itemId)
        {
            // A click on the item that the tracked info task already shows does nothing.
            if(m_itemSimpleInfoUITask != null &&
                m_itemSimpleInfoUITask.IsTheSameItem(StoreItemType.StoreItemType_Normal, itemId))
            {
                return;
            }
            var storeItem = new FakeLBStoreItem(StoreItemType.StoreItemType_Normal, itemId);
            m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(storeItem, m_currIntent, true, Vector3.zero, 
                                        "NoButton");
            if (m_itemSimpleInfoUITask != null)
            {
                // Earlier handlers are cleared first, so only this task's handler stays on the
                // info task.
                m_itemSimpleInfoUITask.UnregisterAllEvent();
                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
            }
        }

        private void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            // When the info panel moves on to another task, this task pauses as well.
            Pause();
        }
        #endregion

        #region Cache Field
        protected override UITaskBase.LayerDesc[] LayerDescArray { get { return m_layerDescArray; } }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray { get { return m_uiCtrlDescArray; } }

        /// <summary>
        /// A single UI layer, loaded from the deployment panel prefab.
        /// </summary>
        private readonly UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]{
            new UITaskBase.LayerDesc("GuildBuildingDeployUILayer", "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/StarMap/GuildBuildingDeployUIPrefab.prefab") { m_isUILayer = true },
        };
        /// <summary>
        /// One controller on the task's layer, so AutomationInitUIControllers takes it from slot 0.
        /// </summary>
        private readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]{
            new UITaskBase.UIControllerDesc {
                // m_ctrlType must name GuildBuildingDeployUIController for the cast in
                // AutomationInitUIControllers to succeed.
                m_ctrlName = "GuildBuildingDeployUIController",
                m_ctrlType = "EllaLio.ProjectX.Runtime.UI.GuildBuildingDeployUIController",
                m_layerDescArrayIndex = 0,
                m_attachPath = "./",
            },

        };
        #endregion 
    }
}
