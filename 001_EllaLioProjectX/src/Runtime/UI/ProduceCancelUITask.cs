/*
 * Shows a confirmation dialog for cancelling a production line, either the player's own line or a
 * guild line, picked by the mode in the intent. The static Show methods store the line in the
 * intent, UpdateDataCache copies it into the field for the current mode,
 * CollectAllDynamicResForLoad gathers icon paths for the line's item costs, and UpdateView hands
 * the line and loaded resources to the controller and plays the "Show" state. Confirm runs a local
 * check, sends a cancel request and closes through ClosePanel. A guild-leave notification or a
 * finished guild production also ends the dialog, and both cached lines are cleared on pause and
 * stop.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ProduceCancelUITask : UITaskBase
    {
        /// <summary>
        /// Only one of these two fields is filled, the one matching m_currMode; the other stays
        /// null.
        /// </summary>
        protected LBProductionLine m_currProduceLine4Self;
        protected GuildProductionLineInfo m_currProduceLine4Guild;

        /// <summary>
        /// Key under which both Show methods store the line and UpdateDataCache reads it back.
        /// </summary>
        public const string ProductionLineInfoKey = "LBProductionLineInfo";
        /// <summary>
        /// Taken from the first entry of m_uiCtrlArray; it is the only controller described in
        /// m_uiCtrlDescArray.
        /// </summary>
        public ProduceCancelUIController m_mainCtrl;
        /// <summary>
        /// Popup from the last item click, kept so that clicking the same item again toggles it off
        /// instead of opening a second one.
        /// </summary>
        ItemSimpleInfoUITask m_itemSimpleInfoUITask;

        /// <summary>
        /// The mode picks which field UpdateDataCache fills, which cost list is used for resources
        /// and which controller view method UpdateView calls.
        /// </summary>
        public const string UIMode_SelfProduce = "SelfProduceCance";
        public const string UIMode_GuildProduce = "GuildProduceCance";

        public const string TaskName = "ProduceCancelUITask";
        /// <summary>
        /// One UI layer loaded from this prefab; its name must match m_attachLayerName in the
        /// controller description below.
        /// </summary>
        private LayerDesc[] m_layerDescArray = new LayerDesc[1]{
                        new LayerDesc(){m_layerName="ProduceCancelUILayer",m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Manufacture/ProduceCancelUIPrefab.prefab",m_isUILayer = true}
                    };

        /// <summary>
        /// One controller, attached at "ProduceCancelUIPrefab" inside the layer above, so
        /// InitAllUIControllers finds it at index 0.
        /// </summary>
        private UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[1]{
                        new UIControllerDesc(){m_attachLayerName="ProduceCancelUILayer",m_attachPath = "ProduceCancelUIPrefab",m_ctrlTypeDNName=new TypeDNName(typeof(ProduceCancelUIController)),m_ctrlName = "ProduceCancelUIController"}
                    };

        public ProduceCancelUITask(string name)
            : base(name)
        {
        }

        #region UI Show
        /// <summary>
        /// With a returnToIntent the intent is returnable, so closing goes back to that intent;
        /// without one a plain custom intent is used and closing only pauses this task.
        /// </summary>
        public static UITaskBase ShowProduceCancelWindow(LBProductionLine produceLine, UIIntent returnToIntent = null)
        {
            UIIntent uiIntent = null;

            if (returnToIntent != null)
            {
                uiIntent = new UIIntentReturnable(returnToIntent, ProduceCancelUITask.TaskName, UIMode_SelfProduce);
            }
            else
            {
                uiIntent = new UIIntentCustom(ProduceCancelUITask.TaskName, UIMode_SelfProduce);
            }

            (uiIntent as UIIntentCustom).SetParam(ProductionLineInfoKey, produceLine);

            return UIManager.Instance.StartUITask(uiIntent);
        }

        /// <summary>
        /// Guild variant of ShowProduceCancelWindow, using the same parameter key with the guild
        /// mode.
        /// </summary>
        public static UITaskBase ShowProduceCancelWindowForGuild(GuildProductionLineInfo lineInfo, UIIntent return2Intent = null)
        {
            UIIntent uiIntent = null;
            if (return2Intent != null)
            {
                uiIntent = new UIIntentReturnable(return2Intent, ProduceCancelUITask.TaskName, UIMode_GuildProduce);
            }
            else
            {
                uiIntent = new UIIntentCustom(ProduceCancelUITask.TaskName, UIMode_GuildProduce);
            }

            (uiIntent as UIIntentCustom).SetParam(ProductionLineInfoKey, lineInfo);

            return UIManager.Instance.StartUITask(uiIntent);
        }
        #endregion

        #region overload
        /// <summary>
        /// The layer is pushed only when not already in the stack, so resuming a task whose layer
        /// is still shown does not push it twice; the guild-leave handler removed in OnPause is
        /// added back here.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
                SceneManager.Instance.PushLayer(this.MainLayer);
            this.RegisterNetWorkEvent();
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Clearing the lines means UpdateDataCache must read them again from the intent when the
        /// task resumes.
        /// </summary>
        protected override void OnPause()
        {
            this.Clear();
            this.UnRegisterNetWorkEvent(); 
            base.OnPause();
        }

        protected override void OnStop()
        {
            this.Clear();
            this.UnRegisterNetWorkEvent();
            base.OnStop();
        }

        /// <summary>
        /// Each tick in guild mode the line is checked against server time; once production is
        /// complete there is nothing left to cancel, so the dialog closes.
        /// </summary>
        protected override void OnTick()
        {
            base.OnTick();

            if (this.m_currProduceLine4Guild != null)
            {
                DateTime serverTime = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetCurrServerTime();
                if (this.m_currProduceLine4Guild.IsProduceCompleted(serverTime))
                {
                    // Nulling the field first means ClosePanel starts once and later ticks skip
                    // the check.
                    this.m_currProduceLine4Guild = null;
                    this.ClosePanel();
                }
            }
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            // Registers both mode names with the base task so intents with either mode can run it.
            this.RegisterModesDefine(ProduceCancelUITask.UIMode_SelfProduce, new string[]{
            ProduceCancelUITask.UIMode_GuildProduce});
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray != null)
            {
                m_mainCtrl = m_uiCtrlArray[0] as ProduceCancelUIController;
                // The controller's button and item events are routed to this task's handlers.
                m_mainCtrl.EventOnCancelButtonClick += this.OnCancelButtonClick;
                m_mainCtrl.EventOnConfirmButtonClick += this.OnConfirmButtonClick;
                m_mainCtrl.EventOnItemClick += this.OnItemClick;
                this.RegisterNetWorkEvent();
            }
        }

        /// <summary>
        /// Always true, so UpdateDataCache runs on every update pass and picks up the intent's
        /// current line.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// If the key is missing an error is logged and both fields keep their values. The "as"
        /// casts give null when the stored object's type does not match the mode, for example an
        /// LBProductionLine under guild mode leaves m_currProduceLine4Guild null.
        /// </summary>
        protected override void UpdateDataCache()
        {
            var intent = this.m_currIntent as UIIntentCustom;
            object objValue;
            if (!intent.TryGetParam(ProductionLineInfoKey, out objValue))
            {
                Debug.LogError("ProduceCancelUITask::UpdateDataCache Fail !");
                return;
            }

            switch (this.m_currMode)
            {
                case UIMode_GuildProduce:
                    this.m_currProduceLine4Guild = objValue as GuildProductionLineInfo;
                    break;
                case UIMode_SelfProduce:
                    this.m_currProduceLine4Self = objValue as LBProductionLine;
                    break;
            }
        }
        
        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// For each cost of item type, P1 is cast to the store item type and P2 is the config id
        /// used to find the icon; empty paths are skipped. A null line or cost list just yields no
        /// icons.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();
            List<CostInfo> costList = null;
            switch (this.m_currMode)
            {
                case UIMode_GuildProduce:
                    if (this.m_currProduceLine4Guild != null)
                    {
                        costList = this.m_currProduceLine4Guild.m_costList;
                    }
                    break;
                case UIMode_SelfProduce:
                    if (this.m_currProduceLine4Self != null)
                    {
                        costList = this.m_currProduceLine4Self.GetCostInfoList();
                    }
                    break;
            }

            if (costList != null)
            {
                foreach (CostInfo item in costList)
                {
                    if (item.CostType == CostType.CostType_Item)
                    {
                        object objConfig = ClientStoreItemBaseHelper.GetItemConfigData((StoreItemType)item.P1, item.P2);
                        string iconResFullPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo((StoreItemType)item.P1, objConfig);
                        if (!string.IsNullOrEmpty(iconResFullPath))
                        {
                            resPathList.Add(iconResFullPath);
                        }
                    }
                }
            }
            // The common item info and icon resources are added in every mode, even when no cost
            // icons were found.
            StoreItemUIHelper.CollectCommonItemInfoCommonResPath(resPathList);
            StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);
            return resPathList;
        }

        /// <summary>
        /// The loaded resources in m_dynamicResCacheDict are passed along so the controller can
        /// show the cost icons gathered above.
        /// </summary>
        protected override void UpdateView()
        {
            switch (this.m_currMode)
            {
                case UIMode_SelfProduce:
                    m_mainCtrl.UpdateViewInfo4SelfProduceMode(m_currProduceLine4Self, m_dynamicResCacheDict);
                    break;
                case UIMode_GuildProduce:
                    m_mainCtrl.UpdateViewInfo4GuildProduceMode(m_currProduceLine4Guild, m_dynamicResCacheDict);
                    break;
            }

            // Plays the "Show" state on the controller's common state controller once the view is
            // filled.
            UIPlayingEffectInfo currUIStatePlayingInfo = new UIPlayingEffectInfo(this.m_mainCtrl.m_commonUIStateCtrl, "Show", false, true);
            CommonUIStateEffectProcess currCommonUIStateEffectProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, currUIStatePlayingInfo);

            this.PlayUIProcess(currCommonUIStateEffectProcess, true, null);
        }
        #endregion

        #region RegisterNetWorkEvent

        /// <summary>
        /// Does nothing when the player context is not a ProjectXPlayerContext, since PlayerCtx is
        /// then null.
        /// </summary>
        private void RegisterNetWorkEvent()
        {
            if (this.PlayerCtx != null)
            {
                this.PlayerCtx.EventGuildLeaveNtf += OnGuildLeaveNtf;
            }
        }

        private void UnRegisterNetWorkEvent()
        {
            if (this.PlayerCtx != null)
            {
                this.PlayerCtx.EventGuildLeaveNtf -= OnGuildLeaveNtf;
            }
        }

        /// <summary>
        /// Only guild mode reacts. After the "Close" state plays, the task pauses, the
        /// "ProduceThreeDBGUITask" is paused if it is running, a guild-leave tip is shown and the
        /// space station UI is reset; unlike ClosePanel it does not return to a previous intent.
        /// </summary>
        void OnGuildLeaveNtf()
        {
            if (this.m_currMode == UIMode_GuildProduce)
            {
                UIPlayingEffectInfo currUIStatePlayingInfo = new UIPlayingEffectInfo(this.m_mainCtrl.m_commonUIStateCtrl, "Close", false, true);
                CommonUIStateEffectProcess currCommonUIStateEffectProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, currUIStatePlayingInfo);

                this.PlayUIProcess(currCommonUIStateEffectProcess, true, (currProcess, isCompleted) =>
                {
                    this.Pause();
                    UITaskBase task = UIManager.Instance.FindUITaskWithName("ProduceThreeDBGUITask", true);
                    if (task != null && task.State == Task.TaskState.Running)
                    {
                        task.Pause();
                    }
                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildLeave));
                    SpaceStationUITask.ResetSpaceStationUIToNormalState();
                });
            }
        }
  #endregion

        #region Handle Event
        /// <summary>
        /// Ignored while UI input is disabled or when neither line is set, for example after Clear.
        /// </summary>
        void OnConfirmButtonClick()
        {
            Debug.Log("ProduceCancelUITask::OnConfirmButtonClick");
            if (!this.IsUIInputEnable)
            {
                return;
            }

            if (m_currProduceLine4Self == null && m_currProduceLine4Guild == null)
            {
                return;
            }

            switch (this.m_currMode)
            {
                case UIMode_SelfProduce:
                    {
                        int errorCode = (int)ErrorCodes.NoError;
                        LogicBlockProduceClient lbProduce = ((ProjectXPlayerContext)(GameManager.Instance.PlayerContext)).GetLBProduce() as LogicBlockProduceClient;
                        // The local check runs before any request, so a refused cancel shows its
                        // error code without sending anything.
                        if (!lbProduce.CheckProductionLineCancel(m_currProduceLine4Self.GetIndex(), out errorCode))
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                            return;
                        }

                        ProductionLineCancelReqNetTask netTask = new ProductionLineCancelReqNetTask(this.m_currProduceLine4Self.GetIndex());
                        // On a network error the handler returns and the panel stays open;
                        // otherwise the result is shown as a stop tip or an error tip and the
                        // panel closes either way.
                        netTask.EventOnStop += (ZendaNex.Runtime.TaskNs.Task task) =>{
                            if (((ProductionLineCancelReqNetTask)task).IsNetworkError)
                            {
                                return;
                            }
                            int result = ((ProductionLineCancelReqNetTask)task).Result;
                            if (result == (int)ErrorCodes.NoError)
                            {
                                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Produce_Stop));
                            }
                            else
                            {
                                TipWindowUITask.ShowTipWindowWithErrorCode(result);
                            }
                            this.ClosePanel();                        
                        };
                        netTask.Start();
                    }
                    break;
                case UIMode_GuildProduce:
                    {
                        int errorCode = (int)ErrorCodes.NoError;
                        var currProjectXPlayerContext = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                        LogicBlockGuildClient lbGuild = currProjectXPlayerContext.GetLBGuild();

                        // The guild check also takes the current server time, since whether a
                        // guild line can still be cancelled depends on time.
                        if (!lbGuild.CheckProductionLineCancel(m_currProduceLine4Guild.m_productionLineId, currProjectXPlayerContext.GetCurrServerTime(), out errorCode))
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                            return;
                        }

                        GuildProductionLineCancelReqNetTask netTask = new GuildProductionLineCancelReqNetTask(m_currProduceLine4Guild.m_productionLineId);
                        netTask.EventOnStop += (task) =>
                        {
                            var t = task as GuildProductionLineCancelReqNetTask;
                            // A network error leaves the panel open with no tip.
                            if (!t.IsNetworkError)
                            {
                                if (t.Result == (int)ErrorCodes.NoError)
                                {
                                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Produce_Stop));

                                    // 获取最新的货币和物品库存
                                    bool isGetCurrcyInfo = false;
                                    bool isGetItemInfo = false;

                                    // Each refresh callback sets its own flag and closes only when
                                    // both flags are set, so ClosePanel runs once after both
                                    // requests finish, whichever ends first. The flags are locals
                                    // captured by both lambdas.
                                    GuildCurrencyInfoReqNetTask netCurrcyTask = new GuildCurrencyInfoReqNetTask(true);
                                    netCurrcyTask.EventOnStop += (currcyTask) =>
                                    {
                                        isGetCurrcyInfo = true;
                                        if (isGetCurrcyInfo && isGetItemInfo)
                                        {
                                            this.ClosePanel();
                                        }
                                    };

                                    GuildItemStoreInfoReqNetTask netItemStoreTask = new GuildItemStoreInfoReqNetTask(true);
                                    netItemStoreTask.EventOnStop += (itemStoreTask) =>
                                    {
                                        isGetItemInfo = true;
                                        if (isGetCurrcyInfo && isGetItemInfo)
                                        {
                                            this.ClosePanel();
                                        }
                                    };
                                    // The start order does not matter because of the two flags.
                                    netItemStoreTask.Start();
                                    netCurrcyTask.Start();
                                    // 获取最新的货币和物品库存结束
                                }
                                else
                                {
                                    // A refused guild cancel shows the error code and closes
                                    // without refreshing currency or items.
                                    TipWindowUITask.ShowTipWindowWithErrorCode(t.Result);
                                    this.ClosePanel();
                                }
                            }
                        };
                        netTask.Start();
                    }
                    break;
            }
        }

        /// <summary>
        /// P1 of the clicked cost becomes the item type and P2 the config id, the same mapping used
        /// when collecting icons.
        /// </summary>
        protected void OnItemClick(UIControllerBase uCtrl)
        {
            Debug.Log("ProduceCancelUITask::OnItemClick");
            if (!this.IsUIInputEnable)
            {
                return;
            }
            var itemCtrl = uCtrl as ProduceCancelItemUIController;
            if (itemCtrl == null || itemCtrl.m_currCostInfo == null)
            {
                return;
            }
            ItemInfo info = new ItemInfo();
            info.m_type = (StoreItemType)itemCtrl.m_currCostInfo.P1;
            info.m_configId = itemCtrl.m_currCostInfo.P2;
            this.ShowItemSimpleInfoUIPanel(info, itemCtrl);
        }

        /// <summary>
        /// Clicking the item already shown drops the popup reference and returns. The popup is
        /// anchored at the item's right edge: an item at x = 100 whose world width is 40 gives an
        /// anchor x of 120.
        /// </summary>
        private void ShowItemSimpleInfoUIPanel(ItemInfo itemInfo, ProduceCancelItemUIController itemCtrl)
        {
            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(itemInfo.m_type, itemInfo.m_configId))
            {
                this.CloseItemSimpleInfoUIPanel();
                return;
            }

            FakeLBStoreItem fakeItem = new FakeLBStoreItem(itemInfo);

            // "OnlyDetail" offers a detail button; items without detail info get "NoButton".
            string buttonMode = "OnlyDetail";
            if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(fakeItem))
            {
                buttonMode = "NoButton";
            }


            Vector2 rectSize = CommonUIUtil.GetRectTransformWorldSize(itemCtrl.transform as RectTransform);
            var itemCtrlPos = itemCtrl.transform.position;

            m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(fakeItem,
                m_currIntent, true, new Vector3(itemCtrlPos.x + rectSize.x * 0.5f, itemCtrlPos.y, itemCtrlPos.z),
                buttonMode, ItemSimpleInfoUITask.PositionType.OnRight, false, null, null, true, true, true);
            if (m_itemSimpleInfoUITask != null)
            {
                // The popup's existing handlers are removed before this task subscribes, so when
                // the popup enters another task only this task's handler runs and pauses this
                // dialog.
                m_itemSimpleInfoUITask.UnregisterAllEvent();
                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += this.OnItemSimpleInfoUITaskEnterAnotherUITask;
            }
        }

        /// <summary>
        /// Only the reference is dropped, so the next click on any item starts a fresh popup.
        /// </summary>
        private void CloseItemSimpleInfoUIPanel()
        {
            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask = null;
            }
        }

        /// <summary>
        /// Same flow as ClosePanel: play "Close", pause, then return to the previous intent if the
        /// intent is returnable.
        /// </summary>
        void OnCancelButtonClick()
        {
            Debug.Log("ProduceCancelUITask::OnCancelButtonClick");
            // 播放关闭动画
            UIPlayingEffectInfo currUIStatePlayingInfo = new UIPlayingEffectInfo(this.m_mainCtrl.m_commonUIStateCtrl, "Close", false, true);
            CommonUIStateEffectProcess currCommonUIStateEffectProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, currUIStatePlayingInfo);

            this.PlayUIProcess(currCommonUIStateEffectProcess, true, (currProcess, isCompleted) =>
            {
                this.Pause();
                UIIntentReturnable uiIntentReturnable = m_currIntent as UIIntentReturnable;
                if (uiIntentReturnable != null)
                {
                    UIManager.Instance.ReturnUITask(uiIntentReturnable.PrevTaskIntent);
                }
            });
        }

        /// <summary>
        /// Called from OnPause and OnStop; the confirm handler then ignores clicks until the lines
        /// are read again.
        /// </summary>
        protected void Clear()
        {
            this.m_currProduceLine4Self = null;
            this.m_currProduceLine4Guild = null;
        }
        #endregion

        #region Inner Methord

        /// <summary>
        /// This dialog pauses when the item popup moves on to another UI task.
        /// </summary>
        protected void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            this.Pause();
        }

        /// <summary>
        /// Shared close path for confirm results, completed guild production and net replies. The
        /// pause and return happen in the callback, after the "Close" state has played.
        /// </summary>
        protected void ClosePanel()
        {
            // 播放关闭动画
            UIPlayingEffectInfo currUIStatePlayingInfo = new UIPlayingEffectInfo(this.m_mainCtrl.m_commonUIStateCtrl, "Close", false, true);
            CommonUIStateEffectProcess currCommonUIStateEffectProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, currUIStatePlayingInfo);

            this.PlayUIProcess(currCommonUIStateEffectProcess, true, (currProcess, isCompleted) =>
            {
                this.Pause();
                UIIntentReturnable uiIntentReturnable = m_currIntent as UIIntentReturnable;
                if (uiIntentReturnable != null)
                {
                    UIManager.Instance.ReturnUITask(uiIntentReturnable.PrevTaskIntent);
                }
            });
        }
        #endregion

        #region Properties
        override protected LayerDesc[] LayerDescArray
        {
            get
            {
                return this.m_layerDescArray;
            }
        }

        override protected UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return this.m_uiCtrlDescArray;
            }
        }

        /// <summary>
        /// Null when the game's player context is not a ProjectXPlayerContext; the register and
        /// unregister methods check for that.
        /// </summary>
        protected ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }
        #endregion

    }
}
