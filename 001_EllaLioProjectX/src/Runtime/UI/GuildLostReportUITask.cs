/*
 * Shows a report of what a guild lost, for one of three kinds of loss: a building, a sovereign or
 * a flagship, with the items lost alongside it. The static starters put the report, or for a
 * building possibly only its id, into a returnable intent. When only the id is given,
 * PrepareForStartOrResume loads the report from the guild logic block or over the network.
 * UpdateDataCache then sorts the one stored report object into the matching cache field,
 * CollectAllDynamicResForLoad gathers its pictures and item icons, and UpdateView hands them to
 * the controller. Closing marks the report as read, saves client data and returns to the previous
 * task, while a guild-leave notice closes the panel and resets the space station UI.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// A UI task built from one layer and one controller, both described by the arrays at the end
    /// of the class.
    /// </summary>
    public class GuildLostReportUITask : GuildUITaskBase
    {
        #region ext, cache info

        /// <summary>
        /// The three report fields are filled by as-casts of the same stored intent parameter, so a
        /// field is null unless that object is of its type.
        /// </summary>
        BuildingLostReport m_buildingLostReport;
        /// <summary>
        /// Read from the intent on every cache update, but used only for the building picture and
        /// the building view.
        /// </summary>
        int m_buildingLevel;
        SovereignLostReport m_sovereignLostReport;
        FlagShipLostReport m_flagShipLostReport;

        #endregion

        #region normal param

        /// <summary>
        /// Raised from the close callback, after Pause and before the return to the previous task.
        /// </summary>
        public event Action<GuildLostReportUITask> EventOnBeforeReturnPreTask;

        #endregion


        public GuildLostReportUITask(string name)
            : base(name)
        {
        }

        #region UI Task Start, Pause..

        /// <summary>
        /// The as-cast returns null if the manager hands back a task of another type.
        /// </summary>
        public static GuildLostReportUITask StartSovereignLostReportUITask(UIIntent returnToIntent, SovereignLostReport reportInfo)
        {
            UIIntentReturnable introductionIntent = new UIIntentReturnable(returnToIntent, TaskName);

            introductionIntent.SetParam(ParamKeyLostReportInfo, reportInfo);

            GuildLostReportUITask uiTask = UIManager.Instance.StartUITask(
                introductionIntent, true) as GuildLostReportUITask;

            return uiTask;
        }

        public static GuildLostReportUITask StartBuildingLostReportUITask(UIIntent returnToIntent, BuildingLostReport reportInfo, int buildingLevel)
        {
            UIIntentReturnable introductionIntent = new UIIntentReturnable(returnToIntent, TaskName);

            introductionIntent.SetParam(ParamKeyLostReportInfo, reportInfo);
            introductionIntent.SetParam(ParamKeyLostBuildingLevel, buildingLevel);

            GuildLostReportUITask uiTask = UIManager.Instance.StartUITask(
                introductionIntent, true) as GuildLostReportUITask;

            return uiTask;
        }

        /// <summary>
        /// Stores only the report id, so PrepareForStartOrResume must fetch the report before the
        /// task starts; the result arrives through onPrepareEnd instead of a return value.
        /// </summary>
        public static void StartBuildingLostReportUITask(UIIntent returnToIntent, ulong reportId, int buildingLevel, Action<bool> onPrepareEnd)
        {
            UIIntentReturnable introductionIntent = new UIIntentReturnable(returnToIntent, TaskName);

            introductionIntent.SetParam(ParamKeyLostReportId, reportId);
            introductionIntent.SetParam(ParamKeyLostBuildingLevel, buildingLevel);

            UIManager.Instance.StartUITaskWithPrepare(introductionIntent, onPrepareEnd, true);
        }

        /// <summary>
        /// Builds the report on the client from the ship itself. For example, a ship with two equal
        /// low-slot items of one config id and 12.7 fuel gives three entries: the ship with count
        /// 1, that item with count 2, and the fuel item with count 12.
        /// </summary>
        public static GuildLostReportUITask StartFlagShipLostReportUITask(UIIntent returnToIntent, IStaticFlagShipDataContainer ship)
        {
            FlagShipLostReport report = new FlagShipLostReport();

            List<CostInfo> resList = new List<CostInfo>();

            report.m_instanceId = ship.GetInstanceId();
            report.m_lostItemList = resList;
            report.m_shipName = ship.GetShipName();
            report.m_generateTime = ship.GetReadOnlyShipInstanceInfo().m_shipDestroyedTime;
            // The icon is the ship's configured relative path joined to the item image folder, and
            // CollectAllDynamicResForLoad loads it later.
            report.m_iconPath = CommonUIUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", ship.GetConfRelativeData().IconResPath);

            // The ship is always the first entry, with P1 as the store item type, P2 as the config
            // id and P3 as the count.
            resList.Add(new CostInfo
                {
                    CostType = CostType.CostType_Item,
                    P1 = (int)StoreItemType.StoreItemType_SpaceShip,
                    P2 = ship.GetShipConfId(),
                    P3 = 1,
                });

            foreach (var item in ship.GetLowSlotItemList())
            {
                // Null entries in the low-slot list add nothing to the report.
                if (item == null)
                {
                    continue;
                }

                // Searches the whole list, ship entry included, so equal items are merged into one
                // entry with a count instead of being listed twice.
                CostInfo old = resList.Find((cost) => cost.CostType == CostType.CostType_Item && cost.P1 == (int)item.m_itemType && cost.P2 == item.m_configId);

                if (old == null)
                {
                    resList.Add(new CostInfo
                        {
                            CostType = CostType.CostType_Item,
                            P1 = (int)item.m_itemType,
                            P2 = item.m_configId,
                            P3 = 1,
                        });
                }
                else
                {
                    // Because the found entry can be compared with null it is a reference, so this
                    // raises the count held in the list.
                    old.P3++;
                }
            }

            // The fuel entry is added only when fuel is above zero, and the cast drops the
            // fraction. Its item id comes from a configurable constant.
            if (ship.GetCurrShipFuel() > 0.0)
            {
                resList.Add(new CostInfo
                    {
                        CostType = CostType.CostType_Item,
                        P1 = (int)StoreItemType.StoreItemType_Item,
                        P2 = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_GuildFalgShipFuelItemId).Value,
                        P3 = (int)ship.GetCurrShipFuel()
                    });
            }

            // The report is stored as a plain object, and UpdateDataCache recovers it by its type.
            UIIntentReturnable introductionIntent = new UIIntentReturnable(returnToIntent, TaskName);
            introductionIntent.SetParam(ParamKeyLostReportInfo, report);

            GuildLostReportUITask uiTask = UIManager.Instance.StartUITask(
                introductionIntent, true) as GuildLostReportUITask;

            return uiTask;
        }

        /// <summary>
        /// Takes the report from the guild logic block when it is already there. Otherwise it sends
        /// a request and, once that succeeds, reads the report again from the logic block rather
        /// than from the task.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            // The cast throws if the intent is not a UIIntentCustom.
            ulong lossReportId = ((UIIntentCustom)intent).GetStructParam<ulong>(ParamKeyLostReportId);
            BuildingLostReport report = LbGuild.GetBuildingLostReport(lossReportId);
            if (report == null)
            {
                LostReportGetReqNetTask netTask = new LostReportGetReqNetTask(LostReportType.Building, lossReportId);

                netTask.EventOnStop += (task) =>
                    {
                        LostReportGetReqNetTask getTask = task as LostReportGetReqNetTask;
                        if (getTask == null || getTask.IsNetworkError)
                        {
                            // A network error, or a stopped task of another type, fails the
                            // preparation without showing a tip.
                            onPrepareEnd(false);
                            return;
                        }

                        if (getTask.Result == (int)ErrorCodes.OK)
                        {
                            ((UIIntentCustom)intent).SetParam(
                                GuildLostReportUITask.ParamKeyLostReportInfo,
                                LbGuild.GetBuildingLostReport(lossReportId));

                            onPrepareEnd(true);
                        }
                        else
                        {
                            onPrepareEnd(false);
                            // The failure is reported before the error tip is shown.
                            TipWindowUITask.ShowTipWindowWithErrorCode(getTask.Result);
                        }
                    };

                // The stop handler is attached before Start, so it is in place when the task
                // stops.
                netTask.Start();
            }
            else
            {
                ((UIIntentCustom)intent).SetParam(ParamKeyLostReportInfo, report);
                // When the report is already there, preparation finishes at once, without a
                // request.
                onPrepareEnd(true);
            }
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // After a pause the main layer may be out of the stack, so it is pushed back before
            // the base resume.
            if(this.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            // Adds back the leave-alliance handler removed on pause. It is removed first so that it
            // is never registered twice.
            UnRegisterNetWorkEvent();
            RegisterNetWorkEvent();

            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnPause()
        {
            // Without this, a guild-leave notice would play the close effect and pause a panel
            // that is already paused.
            UnRegisterNetWorkEvent();
            base.OnPause();            
        }

        protected override void OnStop()
        {
            // m_mainCtrl is null if the controllers were never initialised. Only the item click
            // handler is detached here.
            if (m_mainCtrl != null)
            {
                m_mainCtrl.EventOnItemClick -= OnItemClick;
            }
            UnRegisterNetWorkEvent();

            base.OnStop();
        }

        #endregion

        #region Data - Dynamic Res - UI Control


        /// <summary>
        /// Returning true rebuilds the cache on every pipeline run, so a new intent on resume shows
        /// its own report.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        protected override void UpdateDataCache()
        {
            // Clearing all three first means a report from an earlier intent does not survive when
            // the new intent carries a different kind.
            m_buildingLostReport = null;
            m_sovereignLostReport = null;
            m_flagShipLostReport = null;

            var introductionData = CurrentIntent as UIIntentCustom;

            if (introductionData == null)
            {
                // Without a custom intent, all three reports stay null and the building level
                // keeps its earlier value.
                return;
            }

            object lostInfo;
            if (introductionData.TryGetParam(ParamKeyLostReportInfo, out lostInfo))
            {
                m_buildingLostReport = lostInfo as BuildingLostReport;
                m_sovereignLostReport = lostInfo as SovereignLostReport;
                m_flagShipLostReport = lostInfo as FlagShipLostReport;
            }

            // Read for every report kind, though only building reports use it.
            m_buildingLevel = introductionData.GetStructParam<int>(ParamKeyLostBuildingLevel);
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// Collects the large picture for a building or sovereign report, or the ship icon for a
        /// flagship report. It adds the icon of each item-type lost entry and then the common item
        /// resources. Empty paths are skipped, so the list never holds an empty path.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();

            List<CostInfo> costInfoList = null;
            if (m_buildingLostReport != null)
            {
                costInfoList = m_buildingLostReport.m_lostItemList;

                string path = GuildUIHelper.GetGuildBuildingBigDisplayResPath(m_buildingLostReport.m_buildType,
                        m_buildingLevel);

                if (!string.IsNullOrEmpty(path))
                {
                    resPathList.Add(path);
                }

            }
            else if (m_sovereignLostReport != null)
            {
                // A sovereign report always shows the shield destabiliser building picture at
                // level 1.
                string path = GuildUIHelper.GetGuildBuildingBigDisplayResPath(GuildBuildingType.GuildBuildingType_BuildingShieldDestabiliser,
                        1);

                if (!string.IsNullOrEmpty(path))
                {
                    resPathList.Add(path);
                }

                costInfoList = m_sovereignLostReport.m_lostItemList;
            }
            else if (m_flagShipLostReport != null)
            {
                costInfoList = m_flagShipLostReport.m_lostItemList;

                if (!string.IsNullOrEmpty(m_flagShipLostReport.m_iconPath))
                {
                    resPathList.Add(m_flagShipLostReport.m_iconPath);
                }
            }

            if (costInfoList != null)
            {
                foreach (var item in costInfoList)
                {
                    // Entries that are not items have no item icon, so none is loaded for them.
                    if (item.CostType != CostType.CostType_Item)
                    {
                        continue;
                    }

                    // As in the flagship report, P1 is cast to the store item type and P2 is the
                    // config id.
                    var conf = ClientStoreItemBaseHelper.GetItemConfigData((StoreItemType)item.P1, item.P2);
                    var iconPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo((StoreItemType)item.P1, conf);

                    if (!string.IsNullOrEmpty(iconPath))
                    {
                        resPathList.Add(iconPath);
                    }
                }
            }

            // The common item resources are added whatever the report kind, even when no report
            // was found.
            StoreItemUIHelper.CollectCommonItemInfoCommonResPath(resPathList);
            StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);

            return resPathList;
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            // The first created controller is the main one, matching the single entry in
            // m_uiCtrlDescArray.
            if (m_uiCtrlArray.Length >= 1)
            {
                m_mainCtrl = m_uiCtrlArray[0] as GuildLostReportUIController;
            }

            if (m_mainCtrl != null)
            {
                m_mainCtrl.EventOnItemClick += OnItemClick;
                m_mainCtrl.EventOnCloseButtonClick += OnCloseButtonClick;
                // The leave-alliance handler is registered together with the controller events.
                // OnPause and OnStop remove it, and OnResume adds it back.
                RegisterNetWorkEvent();
            }
        }

        protected override void UpdateView()
        {
            // The first non-null report wins, checked in the order sovereign, building, flagship.
            // m_mainCtrl must be set by then.
            if (m_sovereignLostReport != null)
            {
                m_mainCtrl.UpdateLostItemListInfo(m_sovereignLostReport, m_dynamicResCacheDict);
            }
            else if (m_buildingLostReport != null)
            {
                m_mainCtrl.UpdateLostItemListInfo(m_buildingLostReport, m_buildingLevel, m_dynamicResCacheDict);
            }
            else if (m_flagShipLostReport != null)
            {
                m_mainCtrl.UpdateLostItemListInfo(m_flagShipLostReport, m_dynamicResCacheDict);
            }

            // The Show effect plays only on the first pipeline run or on resume, not on a plain
            // refresh.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                UIPlayingEffectInfo showProcess = new UIPlayingEffectInfo(
                    m_mainCtrl.PanelStateCtrl,
                    "Show",
                    false,
                    true);

                CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(
                    UIProcess.ProcessExecMode.Parallel,
                    showProcess);

                PlayUIProcess(process, true);
            }
        }

        /// <summary>
        /// Adding the same handler twice would call it twice, which is why OnResume removes it
        /// before adding it.
        /// </summary>
        void RegisterNetWorkEvent()
        {
            if (PlayerCtx != null)
            {
                PlayerCtx.EventGuildLeaveNtf += OnGuildLeaveNtf;
            }

        }

        void UnRegisterNetWorkEvent()
        {
            if (PlayerCtx != null)
            {
                PlayerCtx.EventGuildLeaveNtf -= OnGuildLeaveNtf;
            }

        }

        #endregion

        #region    -- Event

        /// <summary>
        /// Plays the Close effect, then in its callback pauses this task, pauses the background
        /// task named ProduceThreeDBGUITask if it is running, shows the leave tip and resets the
        /// space station UI. The callback does not check isCompleted.
        /// </summary>
        void OnGuildLeaveNtf()
        {

            UIPlayingEffectInfo closePlayInfo = new UIPlayingEffectInfo(
                m_mainCtrl.PanelStateCtrl,
                "Close",
                false,
                true);

            CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel,
                closePlayInfo);

            PlayUIProcess(process, true, (currProcess, isCompleted) =>
                {
                    Pause();
                    // Looked up by its name string.
                    UITaskBase uiTask = UIManager.Instance.FindUITaskWithName("ProduceThreeDBGUITask", true);
                    if (uiTask != null && uiTask.State == TaskState.Running)
                    {
                        uiTask.Pause();
                    }

                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildLeave));

                    SpaceStationUITask.ResetSpaceStationUIToNormalState();
                });
        }

        #region 物品相关

        /// <summary>
        /// A click on the item whose info panel is the current one goes to
        /// CloseItemSimpleInfoUIPanel and returns, so the next click on it opens the panel again.
        /// </summary>
        void ShowItemSimpleInfoUIPanel(ItemInfo itemInfo, GuildLostItemUIController itemCtrl)
        {
            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(itemInfo.m_type, itemInfo.m_configId))
            {
                CloseItemSimpleInfoUIPanel();
                return;
            }

            FakeLBStoreItem fakeItem = new FakeLBStoreItem(itemInfo);

            // Items without detail info get a panel with no button.
            string buttonType = "OnlyDetail";

            if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(fakeItem))
            {
                buttonType = "NoButton";
            }

            Vector2 itemSize = CommonUIUtil.GetRectTransformWorldSize(itemCtrl.transform as RectTransform);
            Vector3 itemPos = itemCtrl.transform.position;

            // The panel is anchored at the right edge of the clicked item: an item at x = 100 with
            // a world width of 40 gives x = 120.
            m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(
                fakeItem, m_currIntent, true, new Vector3(itemPos.x + itemSize.x * 0.5f, itemPos.y, itemPos.z),
                buttonType, ItemSimpleInfoUITask.PositionType.OnRight);


            if (m_itemSimpleInfoUITask != null)
            {
                // All events are cleared first, so this task's handler is the only one left on the
                // panel.
                m_itemSimpleInfoUITask.UnregisterAllEvent();
                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
            }
        }

        /// <summary>
        /// Only drops the stored reference, after which ShowItemSimpleInfoUIPanel treats the panel
        /// as absent.
        /// </summary>
        void CloseItemSimpleInfoUIPanel()
        {
            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask = null;
            }
        }


        /// <summary>
        /// When the info panel moves on to another task, this one pauses as well.
        /// </summary>
        protected void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            Pause();
        }

        /// <summary>
        /// Turns the clicked entry's P1 and P2 into an item type and config id. Clicks are ignored
        /// while input is disabled, or when the controller has no cost entry.
        /// </summary>
        protected void OnItemClick(UIControllerBase uCtrl)
        {
            Debug.Log("ProduceCancelUITask::OnItemClick");

            if (IsUIInputEnable == false)
            {
                return;
            }

            GuildLostItemUIController itemCtrl = uCtrl as GuildLostItemUIController;

            if (itemCtrl == null || itemCtrl.m_currCostInfo == null)
            {
                return;
            }

            ItemInfo itemInfo = new ItemInfo();
            itemInfo.m_type = (StoreItemType)itemCtrl.m_currCostInfo.P1;
            itemInfo.m_configId = itemCtrl.m_currCostInfo.P2;

            ShowItemSimpleInfoUIPanel(itemInfo, itemCtrl);
        }

        #endregion

        /// <summary>
        /// Does nothing while the item info panel is running. Otherwise it records the report's
        /// instance id as read and saves, then plays the close effect. The callback pauses the
        /// task, raises EventOnBeforeReturnPreTask and returns to the previous intent.
        /// </summary>
        void OnCloseButtonClick()
        {
            if (IsUIInputEnable == false)
            {
                return;
            }

            // The panel must be closed first, so the report cannot be closed from under it.
            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.State == TaskState.Running)
            {
                return;
            }

            LogicBlockClientCustomData LBClientCustom = PlayerCtx.GetLBClientCustomData();
            if (m_buildingLostReport != null)
            {
                LBClientCustom.AddHaveReadBuildingLostReport(m_buildingLostReport.m_instanceId);
            }
            else if (m_sovereignLostReport != null)
            {
                LBClientCustom.AddHaveReadSovereignLostReport(m_sovereignLostReport.m_instanceId);
            }
            else if (m_flagShipLostReport != null)
            {
                LBClientCustom.AddHaveReadDestoryedGuildFlagShip(m_flagShipLostReport.m_instanceId);
            }

            // The read mark is saved before the close effect starts, so it is kept even if the
            // return never happens.
            PlayerCtx.SaveClientCustomDataSection();

            UIPlayingEffectInfo closePlayInfo = new UIPlayingEffectInfo(
                m_mainCtrl.PanelStateCtrl,
                "Close",
                false,
                true);
            CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel,
                closePlayInfo);


            PlayUIProcess(process, true, (playProcess, result) =>
                {
                    Pause();

                    if (EventOnBeforeReturnPreTask != null)
                    {
                        EventOnBeforeReturnPreTask(this);
                    }

                    // Only a returnable intent leads back, and all the starters create one. With
                    // any other intent the task just stays paused.
                    UIIntentReturnable intentReturnable = m_currIntent as UIIntentReturnable;
                    if (intentReturnable != null)
                    {
                        UIManager.Instance.ReturnUITask(intentReturnable.PrevTaskIntent, null);
                    }
                }, false);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Null when the game's player context is of another type. LbGuild and OnCloseButtonClick
        /// use it without a null check.
        /// </summary>
        PlayerContext.ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        LogicBlockGuildClient LbGuild
        {
            get
            {
                return PlayerCtx.GetLBGuild();
            }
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

        #endregion

        #region -- ext class

        /// <summary>
        /// Built only on the client by StartFlagShipLostReportUITask. m_generateTime holds the
        /// ship's destroyed time.
        /// </summary>
        public class FlagShipLostReport
        {
            public ulong m_instanceId;
            public List<CostInfo> m_lostItemList;
            public DateTime m_generateTime;
            public string m_shipName;
            public string m_iconPath;
        }

        #endregion

        /// <summary>
        /// Intent parameter keys shared by the starters, PrepareForStartOrResume and
        /// UpdateDataCache.
        /// </summary>
        public const string ParamKeyLostReportId = "LostReportId";
        public const string ParamKeyLostReportInfo = "LostReportInfo";
        public const string ParamKeyLostBuildingLevel = "LostBuildingLevel";
        /// <summary>
        /// The task name given to every intent the starters create.
        /// </summary>
        public const string TaskName = "GuildLostReportUITask";

        /// <summary>
        /// The single UI layer, loaded from the loss prefab.
        /// </summary>
        private UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]
        {
            new UITaskBase.LayerDesc
            {
                m_layerName = "GuildLostReportUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/StarMap/GuildLossUIPrefab.prefab",
                m_isUILayer = true
            },
        };

        /// <summary>
        /// Creates the main controller by type name at the prefab root. InitAllUIControllers takes
        /// it as m_uiCtrlArray[0].
        /// </summary>
        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "GuildLostReportUILayer",
                m_attachPath = "GuildLossUIPrefab",
                m_ctrlTypeDNName = new TypeDNName(
                    "Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildLostReportUIController"),
                m_ctrlName = "GuildLostReportUIController"
            }
        };

        /// <summary>
        /// Set in InitAllUIControllers; UpdateView and the close paths use it without a null check.
        /// </summary>
        GuildLostReportUIController m_mainCtrl;

        /// <summary>
        /// The item info panel opened from this report, compared against in
        /// ShowItemSimpleInfoUIPanel and checked in OnCloseButtonClick.
        /// </summary>
        ItemSimpleInfoUITask m_itemSimpleInfoUITask;
    }
}
