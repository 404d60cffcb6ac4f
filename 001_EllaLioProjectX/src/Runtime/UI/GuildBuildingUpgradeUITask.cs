/*
 * Shows an upgrade panel for one guild building in a solar system and sends the upgrade request
 * when the player confirms. StartGuildBuildingUpgradeUITask packs the solar system id, the
 * building info and a bool callback into a custom intent. InitDataFromUIIntent reads them back on
 * every start and resume, and preparation first requests the guild item store info. The loaded
 * building art and item icons are passed to the controller in UpdateView. Confirming runs a local
 * check and then a network task, and both a successful upgrade and the close button pause the task
 * and report true or false through the callback.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using ConfigData = EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.Scene;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildBuildingUpgradeUITask : GuildUITaskBase
    {
        /// <summary>
        /// Taken from the first entry of m_uiCtrlArray in AutomationInitUIControllers; UpdateView
        /// and the tip handlers use it without a null check.
        /// </summary>
        GuildBuildingUpgradeUIController m_guildBuildingUpgradeUIController;

        /// <summary>
        /// Remembers the last item popup started, so a repeated click on the same item opens
        /// nothing new.
        /// </summary>
        ItemSimpleInfoUITask m_itemSimpleInfoUITask;

        /// <summary>
        /// These three fields are overwritten from the intent on each start and resume, and the
        /// callback may be null.
        /// </summary>
        GuildBuildingInfo m_guildBuildingInfo;
        int m_solarSystemId;
        Action<bool> m_actionOnUpgradeConfirm;

        /// <summary>
        /// The same keys are used when writing the intent and in InitDataFromUIIntent, so both
        /// sides must change together.
        /// </summary>
        public const string ParamKeyGuildBuildingInfo = "GuildBuildingInfo";
        public const string ParamKeySolarSystemId = "SolarSystemId";
        public const string ParamKeyActionOnUpgradeConfirm = "ActionOnUpgradeConfirm";

        /// <summary>
        /// The name argument is ignored; the task always registers under its class name, which
        /// matches the intent name built in StartGuildBuildingUpgradeUITask.
        /// </summary>
        public GuildBuildingUpgradeUITask(string name)
            :base(typeof(GuildBuildingUpgradeUITask).Name)
        {
        }

        public static void StartGuildBuildingUpgradeUITask(int solarSystemId, GuildBuildingInfo buildingInfo, Action<bool> onUpgradeConfirm)
        {
            UIIntentCustom intent = new UIIntentCustom(typeof(GuildBuildingUpgradeUITask).Name);
            intent.SetParam<int>(ParamKeySolarSystemId, solarSystemId);
            intent.SetParam<GuildBuildingInfo>(ParamKeyGuildBuildingInfo, buildingInfo);
            // The callback receives true after the server accepts the upgrade and false when the
            // close button is pressed.
            intent.SetParam<Action<bool>>(ParamKeyActionOnUpgradeConfirm, onUpgradeConfirm);
            UIManager.Instance.StartUITaskWithPrepare(intent);
        }

        /// <summary>
        /// The intent is not read here; the result of the store info request is passed on to
        /// onPrepareEnd unless that is null.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            GuildStoreUITask.SendGuildItemStoreInfoReq(res =>
            {
                if (onPrepareEnd != null)
                {
                    onPrepareEnd(res);
                }
            });
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The fields must be set here because CollectAllDynamicResForLoad and UpdateView
            // dereference m_guildBuildingInfo.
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
            // The main layer is pushed only when it is not already in the scene stack, so a resume
            // never pushes it twice.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            return base.OnResume(intent, onPipelineEnd);
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // No separate data cache is kept; the view reads the intent fields directly.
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
        /// The result always holds the building art for the current type and level plus the deploy
        /// item icon. The common item icon paths are added only on the initial pipeline: a first
        /// start yields art, common icons and deploy icon, while a resume yields just the two
        /// paths.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> needLoadDynamicResPathList = new List<string>();

            needLoadDynamicResPathList.Add(GuildUIHelper.GetGuildBuildingBigDisplayResPath(m_guildBuildingInfo.m_buildingType, m_guildBuildingInfo.m_level));
            if(m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(needLoadDynamicResPathList);
            }
            needLoadDynamicResPathList.Add(GuildUIHelper.GetDelpoyItemIconResPath(m_guildBuildingInfo));

            return needLoadDynamicResPathList;
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            //1初始化
            AutomationInitUIControllers();

            // A cost item click carries an item id and opens the item info popup for it.
            m_guildBuildingUpgradeUIController.EventOnCostItemClick += OnCostItemClick;
            if (m_guildBuildingUpgradeUIController != null)
            {
                // Buttons are looked up by these string names; the close button reports false
                // through the callback.
                m_guildBuildingUpgradeUIController.SetButtonClickListener("m_tipButton", OnTipButtonClick);
                m_guildBuildingUpgradeUIController.SetButtonClickListener("m_closeButton", OnBackGroupButtonClick);
                m_guildBuildingUpgradeUIController.SetButtonClickListener("m_tipWindowCloseButton", OnTipWindowBackButtonClick);
            }
        }
        private void AutomationInitUIControllers()
        {
            // Only index 0 is read, matching the single entry in m_uiCtrlDescArray.
            if (m_uiCtrlArray.Length >= 1)
            {
                m_guildBuildingUpgradeUIController = m_uiCtrlArray[0] as GuildBuildingUpgradeUIController;
            }

            //3控件数据初始化(代码赋值)
            if (m_guildBuildingUpgradeUIController != null)
            {
                m_guildBuildingUpgradeUIController.SetButtonClickListener("UpgradeButton", OnUpgradeButtonClick);
            }

        }

        protected override void UpdateView()
        {
            // The dynamic resource cache is passed so the controller can use the assets collected
            // in CollectAllDynamicResForLoad.
            m_guildBuildingUpgradeUIController.UpdateGuildBuildingUpgradePanel(
                m_guildBuildingInfo,
                m_solarSystemId,
                m_dynamicResCacheDict);
        }

        protected override void PostUpdateView()
        {

        }

        void OnCostItemClick(int itemId)
        {
            ShowItemSimpleInfoPanel(itemId);      
        }

        void OnUpgradeButtonClick(UIControllerBase controllerBase)
        {
            LogicBlockGuildClient lbGuild = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBGuild();
            SovereignBattleSimpleInfo sovereignBattleSimpleInfo = lbGuild.GetGuildSolarSystemInfo(m_solarSystemId).GetSovereignBattleSimpleInfo();
            // The upgrade is refused while a sovereign battle record exists and its status is not
            // BattleEnd; a null record lets it continue.
            if (sovereignBattleSimpleInfo != null && sovereignBattleSimpleInfo.m_status != GuildBattleStatus.BattleEnd)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1968, true);
                return;
            }

            GuildBuildingDeployUpgradeReq req = new GuildBuildingDeployUpgradeReq();
            req.BuildingType = (int)m_guildBuildingInfo.m_buildingType;
            req.SolarSystemId = m_solarSystemId;

            int result;
            GuildBuildingInfo resourceGatheringBuildingInfo;
            // A local check runs before anything is sent. One specific result code is handed to
            // GuildUIHelper.OutputGuildBuildingUpdateRequiredError with this building, and any
            // other failure shows a generic error tip.
            if (!lbGuild.GetSelfGuild().CheckGuildBuildingDeployUpgradeWithoutPermission(req, out result, out resourceGatheringBuildingInfo))
            {
                if(result == -1964)
                {
                    GuildUIHelper.OutputGuildBuildingUpdateRequiredError(m_solarSystemId, m_guildBuildingInfo, false);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                }

                return;
            }

            GuildBuildingDeployUpgradeReqNetTask guildBuildingDeployUpgradeReqNetTask = new GuildBuildingDeployUpgradeReqNetTask(m_solarSystemId, (int)m_guildBuildingInfo.m_buildingType);
            // On a network error nothing is shown. An OK result pauses the panel and reports true,
            // and any other server code is shown as a tip while the panel stays open.
            guildBuildingDeployUpgradeReqNetTask.EventOnStop += (Task task) =>
            {
                GuildBuildingDeployUpgradeReqNetTask req2 = task as GuildBuildingDeployUpgradeReqNetTask;

                if (req2.IsNetworkError)
                {
                    return;
                }
            
                if (req2.m_result == (int)ErrorCodes.OK)
                {
                    Pause();
                    if (m_actionOnUpgradeConfirm != null)
                    {
                        m_actionOnUpgradeConfirm(true);
                    }
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(req2.m_result, true);
                }
            };
            guildBuildingDeployUpgradeReqNetTask.Start();
        }

        /// <summary>
        /// Closing pauses this task before reporting false, the same order used on a successful
        /// upgrade.
        /// </summary>
        void OnBackGroupButtonClick(UIControllerBase controllerBase)
        {
            Pause();
            if (m_actionOnUpgradeConfirm != null)
            {
                m_actionOnUpgradeConfirm(false);
            }
        }

        void OnTipButtonClick(UIControllerBase ctrl)
        {
            // The tip button asks the controller for the tip window process with true, and the tip
            // window's close button asks for it with false.
            PlayUIProcess(m_guildBuildingUpgradeUIController.GetTipWindowUIProcess(true));
        }

        void OnTipWindowBackButtonClick(UIControllerBase ctrl)
        {
            PlayUIProcess(m_guildBuildingUpgradeUIController.GetTipWindowUIProcess(false));
        }
    
        void InitDataFromUIIntent(UIIntent intent)
        {
            //1 base
            UIIntentCustom intent2 = intent as UIIntentCustom;
            m_guildBuildingInfo = intent2.GetClassParam<GuildBuildingInfo>(ParamKeyGuildBuildingInfo);
            m_solarSystemId = intent2.GetStructParam<int>(ParamKeySolarSystemId);
            m_actionOnUpgradeConfirm = intent2.GetClassParam<Action<bool>>(ParamKeyActionOnUpgradeConfirm);
        }

        private void ShowItemSimpleInfoPanel(int itemId)
        {
            // When a popup task exists and already shows this normal store item, the click is
            // ignored.
            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(ConfigData.StoreItemType.StoreItemType_Normal, itemId))
            {
                return;
            }

            FakeLBStoreItem fakeLBStoreItem = new FakeLBStoreItem(ConfigData.StoreItemType.StoreItemType_Normal, itemId);
            m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(fakeLBStoreItem, m_currIntent, true, Vector3.zero, ItemSimpleInfoUITask.ButtonMode.NoButton, ItemSimpleInfoUITask.PositionType.UseInput, true);

            if(m_itemSimpleInfoUITask != null)
            {
                // All earlier popup events are cleared before subscribing, so handlers from
                // previous openings do not pile up on a reused popup task.
                m_itemSimpleInfoUITask.UnregisterAllEvent();
                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
            }
        }

        void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            // When the popup moves on to another task, this panel pauses too, without invoking the
            // confirm callback.
            Pause();
        }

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
        /// Declares one UI layer loaded from the upgrade prefab; the controller descriptor refers
        /// to it by layer index 0.
        /// </summary>
        readonly LayerDesc[] m_layerDescArray = new[]
        {
            new LayerDesc() { m_layerName = "OthersElements", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/StarMap/GuildBuildingUpgradeUIPrefab.prefab", m_isUILayer = true }
        };

        /// <summary>
        /// Layer index 0 places the controller in the OthersElements layer of m_layerDescArray.
        /// </summary>
        readonly UIControllerDesc[] m_uiCtrlDescArray = new[]
        {
            //use AutomationInitUIControllers instead,to avoid seeking wrong controller source!
            new UIControllerDesc{ m_ctrlName = "GuildBuildingUpgradeUIController", m_layerIndex = 0, m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("GuildBuildingUpgradeUIController") }
        };
    }
}
