/*
 * Shows a weekly list of recharge gift packages as a panel inside a larger black-market screen.
 * Before it starts, two requests run at the same time: one for the SDK goods list and one for the
 * gift package list. Their two results are joined into a single prepare result. Intent flags and
 * server pushes become pipeline state mask bits. The base pipeline's override hooks read these
 * bits to decide whether to rebuild the sorted package cache, which icon resources to load, and
 * which show, hide or list update to play. While the task runs, it polls server time each tick so
 * it can fetch the list again after the weekly reset. It asks its host to switch tasks, pause or
 * refresh money only through events, and nothing happens when no handler is subscribed.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class WeelyGiftPackageUITask : UITaskBase
    {
        #region UIEvent
        public event Action EventOnRequestRefreshMoneyInfo;//请求刷新货币信息

        /// <summary>
        /// The handler receives a callback that takes an intent. ShowItemSimpleInfoPanel passes a
        /// callback that uses this intent to start the item info task.
        /// </summary>
        public event Action<Action<EllaLio.ZendaNex.Runtime.UI.UIIntent>> EventOnRequestSwitchTask;//请求切换到子界面

        /// <summary>
        /// The handler receives an action to run after the pause and a flag that skips the
        /// animation. It is raised when the item info task enters another task.
        /// </summary>
        public event Action<Action, bool> EventOnRequestBlackMarketManagerUIPause;//请求 BlackMarket 暂停        
        #endregion
        /// <summary>
        /// The last item info task started here. Clicking the same item again while it exists does
        /// nothing.
        /// </summary>
        ItemSimpleInfoUITask m_itemSimpleInfoUITask;

        public WeelyGiftPackageUITask(string name)
        : base(name)
        {
        }
        #region IntentParam
        /// <summary>
        /// These keys carry bool commands in the intent. InitDataFromIntent reads each one and then
        /// sets it back to false, so each command acts only once.
        /// </summary>
        protected static string ParamKeyIsShow = "IsShow";
        protected static string ParamKeyIsHide = "IsHide";
        protected static string ParamKeyIsPlayAniImmedite = "IsImmedite";
        #endregion
        //Pipeline StateMask 定义
        enum PipeLineStateMaskType
        {
            /// <summary>
            /// Each value is cast to int and used as a mask bit on the pipeline context. The first
            /// three come from intent parameters, NeedLoadDynamicRes is set inside
            /// IsNeedUpdateDataCache, and the two Refresh values choose which list update
            /// UpdateView runs.
            /// </summary>
            IsShow,

            IsHide,

            IsPlayAniImmedite,

            NeedLoadDynamicRes,

            RefreshAllPackage,

            RefreshInCurrLocation,
        }
        /// <summary>
        /// Starts the task with the Hide and Immediate flags set, so it loads with the panel hidden
        /// and no animation. ShowWeeklyGiftPackage shows it later. onPrepareEnd receives the joined
        /// result of both prepare requests.
        /// </summary>
        public static void StartTaskWithPrepare(Action<bool> onPrepareEnd, Action onResLoadEnd = null, Action<bool> onPipelineEnd = null)
        {
            var intent = new UIIntentCustom(typeof(WeelyGiftPackageUITask).Name);
            intent.SetParam(ParamKeyIsHide, true);
            intent.SetParam(ParamKeyIsPlayAniImmedite, true);
            UIManager.Instance.StartUITaskWithPrepare(intent, onPrepareEnd, false, onPipelineEnd, onResLoadEnd);
        }

        /// <summary>
        /// Both requests run at the same time, and each callback stores its result and calls
        /// OnPrepareDataEnd. Whichever answer arrives second triggers onPrepareEnd, no matter the
        /// order.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            //预请求
            m_isPrepare4SdkProductListSuccess = null;
            // The flags are reset to null so that an unanswered request can be told apart from one
            // that failed (false).
            m_isPrepare4RechargeGiftPackageSuccess = null;
            var sdk = (ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext).
               GetLBSdkInterface();
            //同步Sdk礼包信息列表
            sdk.RequestSdkRechargeGoodsInfoList((res) =>
            {
                if (!res)
                    Debug.LogError("WeelyGiftPackageUITask  RequestSdkRechargeGoodsInfoList failed");
                m_isPrepare4SdkProductListSuccess = res;
                OnPrepareDataEnd(onPrepareEnd);
            });

            //请求周礼包数据
            BlackMarkUIHelper.SendRechargeGiftPackageListReq((res) =>
            {
                if (!res)
                    Debug.LogError("WeelyGiftPackageUITask  SendRechargeGiftPackageListReq failed");
                m_isPrepare4RechargeGiftPackageSuccess = res;
                OnPrepareDataEnd(onPrepareEnd);
            });


        }

        /// <summary>
        /// Returns until both nullable flags hold a value, so only the second callback gets past
        /// this point. The result is true only when both requests succeeded. For example, SDK true
        /// and package false gives onPrepareEnd(false).
        /// </summary>
        private void OnPrepareDataEnd(Action<bool> onPrepareEnd)
        {
            if (m_isPrepare4SdkProductListSuccess == null ||
                m_isPrepare4RechargeGiftPackageSuccess == null)
                return;

            if(onPrepareEnd!=null)
                onPrepareEnd(m_isPrepare4RechargeGiftPackageSuccess.Value &&
                              m_isPrepare4SdkProductListSuccess.Value );
        }

        protected override void OnTick()
        {
            base.OnTick();
            // Each frame this checks whether the weekly reset time has passed; see
            // Tick4GfitPackageResetTime.
            Tick4GfitPackageResetTime();
        }


        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // InitDataFromIntent writes masks into this context, so the context must be fetched
            // first.
            m_currPipeLineCtx = GetPipeLineCtx(); //开始处理 PipeLine 时，都必须先获取它   
            //处理Intent参数
            InitDataFromIntent(intent as UIIntentCustom);
            //监听周礼包推送
            RegisterPlayCtxEvent();

            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            // Matches the subscription made in OnStart and OnResume. Removing it on both stop and
            // pause means delivery pushes are not handled while the task is inactive, and resume
            // does not add a second handler.
            UnregisterPlayCtxEvent();
            base.OnStop();
        }

        protected override void OnPause()
        {
            UnregisterPlayCtxEvent();
            base.OnPause();
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Puts the main layer back on the scene stack if it is not already there, before the
            // intent is handled again.
            if (MainLayer.State != ZendaNex.Runtime.Scene.SceneLayerBase.LayerState.InStack)
                ZendaNex.Runtime.Scene.SceneManager.Instance.PushLayer(MainLayer);

            //处理Intent参数
            InitDataFromIntent(intent as UIIntentCustom);
            //监听周礼包推送
            RegisterPlayCtxEvent();

            return base.OnResume(intent, onPipelineEnd);
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // A resume always rebuilds the cache, reloads resources and redraws the whole list.
            // The other branches only add resource loading to a refresh that is already marked. An
            // intent that only shows or hides returns false and keeps the cached list.
            if (m_currPipeLineCtx.m_isTaskResume)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.NeedLoadDynamicRes);
                EnablePipelineStateMask(PipeLineStateMaskType.RefreshAllPackage);
                return true;
            }

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.RefreshInCurrLocation))
            {
                EnablePipelineStateMask(PipeLineStateMaskType.NeedLoadDynamicRes);
                return true;
            }

            // A full refresh triggered by the weekly reset updates the data and reloads the
            // resources, because new packages may need other icons.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.RefreshAllPackage))
            {
                EnablePipelineStateMask(PipeLineStateMaskType.NeedLoadDynamicRes);
                return true;
            }

            return false;
        }


        protected override void UpdateDataCache()
        {
            // Sort order: a higher UIPriority comes first, and ties go by ascending id. For
            // example, priorities 3 vs 1 give 1-3 = -2, so the priority 3 package comes first. Ids
            // 5 vs 2 with equal priority give 3, so id 2 comes first.
            m_giftPackageList = LBGiftPackageClient.GetWeeklyRechargeGiftPackageList();
            //UIPriority 越大越靠前
            //id 从小到大
            m_giftPackageList.Sort((a, b) =>
            {
                if (a.m_confInfo.UIPriority != b.m_confInfo.UIPriority)
                    return b.m_confInfo.UIPriority - a.m_confInfo.UIPriority;
                return a.m_readonlyInfo.m_id - b.m_readonlyInfo.m_id;
            });

            // The next refresh check is five seconds after the server's weekly refresh time.
            // Tick4GfitPackageResetTime compares this value with server time.
            m_packageResetTime = PlayerCtx.m_nextWeeklyRefreshTime.AddSeconds(5);
        }
        protected override bool IsNeedLoadDynamicRes()
        {
            //正在开始Task或者需要加载动态资源
            return m_currPipeLineCtx.m_isInitPipeLine ||
                IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.NeedLoadDynamicRes);
        }

        /// <summary>
        /// The first pipeline run collects only the common item icon resources and returns early.
        /// Later runs gather each package icon and each displayed reward icon. Empty paths are
        /// skipped, and Contains keeps the list free of duplicates.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var resPathList = new List<string>();
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);
                return resPathList;
            }

            string resFullPath = string.Empty;
            //1、礼包本身资源
            foreach (var item in m_giftPackageList)
            {
                // The full path is built from the fixed BlackMarket image folder and the package's
                // configured icon path.
                resFullPath = CommonUIUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/BlackMarket/", item.m_confInfo.IconResPath);
                if (!string.IsNullOrEmpty(resFullPath) && 
                    !resPathList.Contains(resFullPath) )
                    resPathList.Add(resFullPath);

                //2、礼包内容的资源路径
                foreach (var reward in item.m_confInfo.GiftPackageContent4Display)
                {
                    // Currency and guild trade money rewards have no quest icon path here. They
                    // are turned into a fake store item so their icon can be resolved through the
                    // store item config, using the Normal store item type.
                    if (reward.RewardType == ConfigData.QuestRewardType.QuestRewardType_Currency ||
                        reward.RewardType == ConfigData.QuestRewardType.QuestRewardType_GuildTradeMoney)
                    {
                        var fakeItem = BlackMarkUIHelper.ConvertQuestRewardInfo2FakeLBStoreItem(reward);
                        var configInfo = Common.Client.ClientStoreItemBaseHelper.GetItemConfigData(fakeItem.GetItemType(), fakeItem.GetConfgId());
                        resFullPath = Common.Client.ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo
                            (ConfigData.StoreItemType.StoreItemType_Normal, configInfo);
                    }
                    else
                    {
                        resFullPath = QuestUIHelper.GetQuestRewardIconResPathWithInfo(reward);
                    }

                    if (!string.IsNullOrEmpty(resFullPath) &&
                       !resPathList.Contains(resFullPath))
                        resPathList.Add(resFullPath);
                }
            }

            return resPathList;
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // This must run before the subscriptions below, because it is what assigns
            // m_weeklyGiftPackageUIController.
            AutomationInitUIControllers();

            //购买按钮事件处理
            m_weeklyGiftPackageUIController.EventOnWeeklyGiftPackageBuyButtonClick += OnGiftPackageItemBuyButtonClick;
            //礼包道具点击
            m_weeklyGiftPackageUIController.EventOnWeeklyGiftPacakgeRewardItemClick += OnGiftPacakgeItemRewardItemClick;

        }

        private void AutomationInitUIControllers()
        {
            // m_uiCtrlArray follows m_uiCtrlDescArray, which has one entry, so index 0 is the
            // weekly controller. The as cast gives null if the type differs.
            if (m_uiCtrlArray.Length >= 1)
            {
                m_weeklyGiftPackageUIController = m_uiCtrlArray[0] as WeeklyGiftPackageUIController;
            }
        }
        protected override void UpdateView()
        {
            // Hide wins over Show when both bits are set. Each branch plays a parallel process
            // with one child, the main panel's show or hide, and the Immediate bit is passed to
            // it.
            bool isImmedite = IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsPlayAniImmedite);
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsHide))
            {
                CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
                process.AddChild(m_weeklyGiftPackageUIController.GetMainPanelShowOrHideProcess(false, isImmedite));
                PlayUIProcess(process);
            }
            else if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShow))
            {
                CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
                process.AddChild(m_weeklyGiftPackageUIController.GetMainPanelShowOrHideProcess(true, isImmedite));
                PlayUIProcess(process);
            }

            // A full refresh rebuilds the whole list. A delivery push only sets
            // RefreshInCurrLocation, so it uses the update variant that keeps the current
            // location.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.RefreshAllPackage))
            {
                m_weeklyGiftPackageUIController.UpdateWeelyGiftPackageList(m_giftPackageList, m_dynamicResCacheDict);

            }
            else if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.RefreshInCurrLocation))
            {
                m_weeklyGiftPackageUIController.UpdateWeelyGiftPackageListWithKeepLocation(m_giftPackageList, m_dynamicResCacheDict);
            }

        }

        protected override void PostUpdateView()
        {

        }

        #region Property

        protected LogicBlockClientSdkInterface LBSdkInterface
        {
            get
            {
                return (ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBSdkInterface();
            }
        }

        protected LogicBlockRechargeGiftPackageClient LBGiftPackageClient
        {
            get
            {
                return (ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBRechargeGiftPackage()
                    as LogicBlockRechargeGiftPackageClient;
            }
        }
        protected ProjectXPlayerContext PlayerCtx
        {
            get { return ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }

        WeeklyGiftPackageUIController m_weeklyGiftPackageUIController;
        /// <summary>
        /// null means the request is still pending; true or false is its result.
        /// </summary>
        protected bool? m_isPrepare4SdkProductListSuccess;
        protected bool? m_isPrepare4RechargeGiftPackageSuccess;
        protected List<LBRechargeGiftPackage> m_giftPackageList;

        /// <summary>
        /// The server time after which the package list is requested again. UpdateDataCache sets it
        /// from the next weekly refresh.
        /// </summary>
        protected DateTime m_packageResetTime;
        /// <summary>
        /// The local timer time until which reset checks are paused. DateTime.MinValue means no
        /// pause is active.
        /// </summary>
        protected DateTime m_resetTimeRefreshReqCooldownTime = DateTime.MinValue;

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
        readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
                new LayerDesc{
                    m_layerName="WeeklyGiftPackageGroupUIprefab",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/BlackMarket/WeeklyGiftPackage/WeeklyGiftPackageGroupUIprefab.prefab",
                    m_isUILayer = true
                }
        };

        readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]{
                new UIControllerDesc{
                    // This must match m_layerName above. The controller is attached at the root of
                    // that layer, and its type is given as an assembly@full-name string.
                    m_attachLayerName = "WeeklyGiftPackageGroupUIprefab",
                    m_attachPath ="./",
                    m_ctrlTypeDNName=new ZendaNex.Runtime.TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.WeeklyGiftPackageUIController"),
                    m_ctrlName="WeeklyGiftPackageUIController",
                }
        };
        #endregion

        #region Ntf
        void RegisterPlayCtxEvent()
        {
            PlayerCtx.EventOnRechargeGiftPackageDeliverNtf += OnRechargeGiftPackageDeliverNtf;
        }

        void UnregisterPlayCtxEvent()
        {
            PlayerCtx.EventOnRechargeGiftPackageDeliverNtf -= OnRechargeGiftPackageDeliverNtf;
        }

        //礼包发货推送
        void OnRechargeGiftPackageDeliverNtf(ulong orderInstanceId)
        {
            Debug.LogError("WeelyGiftPackageUITask OnRechargeGiftPackageDeliverNtf");
            // The pipeline is restarted only after the order info panel finishes. At that point
            // the money display is refreshed and the list is reloaded through
            // RefreshInCurrLocation.
            BlackMarkUIHelper.ShowRechargeOrderInfoPanel(orderInstanceId, () => {
                RequestRefreshMoneyInfo();
                EnablePipelineStateMask(PipeLineStateMaskType.RefreshInCurrLocation);
                StartUpdatePipeLine();
            });
        }
        #endregion

        #region Event
        /// <summary>
        /// An index past the end is ignored. A sold-out package shows a tip. A package that fails
        /// the purchase check stops here, and otherwise a purchase task starts for it.
        /// </summary>
        void OnGiftPackageItemBuyButtonClick(int itemIndex)
        {
            //itemIndex 不在范围内 直接返回
            if (itemIndex >= m_giftPackageList.Count)
                return;

            var itemClient = m_giftPackageList[itemIndex];
            if (itemClient.IsSellOut())
            {
                NotifyGiftPackageSellOut();
                return;
            }
            //购买前置条件检查
            if (!BlackMarkUIHelper.IsGiftPackageCanPurchase(itemClient))
            {
                return;
            }

            GiftPackagePurchaseTask giftPackageTask = new GiftPackagePurchaseTask(itemClient);
            giftPackageTask.Start();
        }

        /// <summary>
        /// 礼包道具点击
        /// </summary>
        void OnGiftPacakgeItemRewardItemClick(ConfigData.QuestRewardInfo rewardInfo, bool onLeft, float x)
        {
            // The reward is turned into a fake store item so the shared item info panel can show
            // it. A null conversion is ignored.
            var storeItem = BlackMarkUIHelper.ConvertQuestRewardInfo2FakeLBStoreItem(rewardInfo);
            if (storeItem != null)
                ShowItemSimpleInfoPanel(storeItem, onLeft, x);
        }

        /// <summary>
        /// Virtual so that a subclass can change the sold-out notice.
        /// </summary>
        protected virtual void NotifyGiftPackageSellOut()
        {
            TipWindowUITask.ShowTipWindowWithStringTableId(ConfigData.StringTableId.StringTableId_BlackMarket_Weekly_PackageSoldOut);
        }

        #endregion

        #region API
        /// <summary>
        /// Reuses the current intent, sets Show together with the chosen Immediate flag, and starts
        /// the task again with it. InitDataFromIntent then turns these flags into mask bits and
        /// clears them.
        /// </summary>
        public void ShowWeeklyGiftPackage(bool immedite, Action<bool> onEnd = null)
        {
            var intent = CurrentIntent as UIIntentCustom;
            intent.SetParam(ParamKeyIsPlayAniImmedite, immedite);
            intent.SetParam(ParamKeyIsShow, true);
            UIManager.Instance.StartUITask(intent, false, false, null, onEnd);
        }

        public void HideWeeklyGiftPackage(bool immedite, Action<bool> onEnd)
        {
            // A task that is not running counts as already hidden, so onEnd is called with true
            // right away.
            if (State != ZendaNex.Runtime.TaskNs.Task.TaskState.Running)
            {
                if (onEnd != null)
                    onEnd(true);
                return;
            }

            if (m_weeklyGiftPackageUIController != null)
            {
                UIProcess showProcess = m_weeklyGiftPackageUIController.GetMainPanelShowOrHideProcess(false, immedite);
                // The task is paused only after the hide process ends, and onEnd receives that
                // process's result.
                PlayUIProcess(showProcess, true,
                    (UIProcess p, bool result) =>
                    {
                        Pause();

                        if (onEnd != null)
                            onEnd(result);
                    });
            }
            else
            {
                // With no controller there is nothing to animate, so the task still pauses and
                // reports success.
                Debug.LogWarning("WeelyGiftPackageUITask.HideWeeklyGiftPackage m_weeklyGiftPackageUIController==null");
                Pause();
                if (onEnd != null)
                    onEnd(true);
            }
        }

        #endregion

        #region Helper
        bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        void InitDataFromIntent(UIIntentCustom intent)
        {
            // Example: after ShowWeeklyGiftPackage sets IsShow, this adds the IsShow bit and
            // clears the parameter. A later resume with the same intent will not show the panel
            // again unless IsShow is set once more.
            if (intent.GetStructParam<bool>(ParamKeyIsShow))
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsShow);
                intent.SetParam(ParamKeyIsShow, false);
            }

            if (intent.GetStructParam<bool>(ParamKeyIsHide))
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsHide);
                intent.SetParam(ParamKeyIsHide, false);
            }

            if (intent.GetStructParam<bool>(ParamKeyIsPlayAniImmedite))
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsPlayAniImmedite);
                intent.SetParam(ParamKeyIsPlayAniImmedite, false);
            }
        }

        /// <summary>
        /// 周礼包刷新逻辑
        /// </summary>
        void Tick4GfitPackageResetTime()
        {
            //等待服务器通知更新后再进行时间获取和请求
            if (m_resetTimeRefreshReqCooldownTime != DateTime.MinValue)
            {
                // While the pause after a request is active, this frame does nothing else. The
                // pause ends once the local timer passes it.
                if (ZendaNex.Runtime.Timer.m_currTime >= m_resetTimeRefreshReqCooldownTime)
                    m_resetTimeRefreshReqCooldownTime = DateTime.MinValue;
                return;
            }
            //有请求在进行时跳出判断
            if (m_currPipeLineCtx.m_isRuning)
            {
                // No reset check runs while a pipeline is running, so a refresh does not overlap
                // another update.
                return;
            }

            //刷新时间检查
            var currServerTime = PlayerCtx.GetCurrServerTime();
            // Example: weekly refresh at 00:00:00 gives a reset time of 00:00:05. At 00:00:06 the
            // list is requested, and checks pause for two seconds of local timer. On success,
            // UpdateDataCache moves the reset time to the next week. On failure the reset time
            // stays the same, so the request is sent again after the pause.
            if (currServerTime > m_packageResetTime)
            {
                m_resetTimeRefreshReqCooldownTime = ZendaNex.Runtime.Timer.m_currTime.AddSeconds(2);
                BlackMarkUIHelper.SendRechargeGiftPackageListReq((res)=> {
                    if (res)
                    {
                        EnablePipelineStateMask(PipeLineStateMaskType.RefreshAllPackage);
                        StartUpdatePipeLine();
                    }
                });
            }
        }

        /// <summary>
        /// A click on the item already shown returns early. Otherwise the panel is placed at the
        /// controller's left or right dummy, with x replaced by the clicked x.
        /// </summary>
        void ShowItemSimpleInfoPanel(Common.Client.ILBStoreItemClient itemInfo, bool onLeft, float x)
        {
            ConfigData.StoreItemType itemType = itemInfo.GetItemType();
            int itemConfigId = Common.Client.ClientStoreItemBaseHelper.GetItemConfigId(itemType, itemInfo.GetConfigInfo<object>());
            if (m_itemSimpleInfoUITask != null)
            {
                if (m_itemSimpleInfoUITask.IsTheSameItem(itemType, itemConfigId))
                    return;
            }

            UnityEngine.Vector3 pos = m_weeklyGiftPackageUIController.GetItemSimpleDummyLocation(onLeft);
            pos.x = x;

            RequestSwitchTask((intent) =>
            {
                string configType = "OnlyDetail";

                // Items without detail info open the panel in NoButton mode; all others open in
                // OnlyDetail.
                if (!Common.Client.ClientStoreItemBaseHelper.IsItemHasDetailInfo(itemInfo))
                    configType = "NoButton";

                m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(itemInfo, intent,
                    true, pos, configType, ItemSimpleInfoUITask.PositionType.UseInput);
                if (m_itemSimpleInfoUITask != null)
                {
                    // All existing handlers are cleared first, so that when this info task enters
                    // another task, only this one pauses the black-market panel.
                    m_itemSimpleInfoUITask.UnregisterAllEvent();
                    m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
                }
            });
        }



        void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            PauseBlackMarketPanel(null);
        }
        #endregion

        #region UIEvent
        protected void RequestSwitchTask(Action<ZendaNex.Runtime.UI.UIIntent> onRequestEndAction)
        {
            // Nothing happens when no host handler is subscribed, and then the item info task is
            // never started.
            if (EventOnRequestSwitchTask != null)
                EventOnRequestSwitchTask(onRequestEndAction);
        }

        protected void PauseBlackMarketPanel(Action evntAfterPause,bool isIgnoreAnim = false)
        {
            if (EventOnRequestBlackMarketManagerUIPause != null)
                EventOnRequestBlackMarketManagerUIPause(evntAfterPause,isIgnoreAnim);
        }

        protected void RequestRefreshMoneyInfo()
        {
            if (EventOnRequestRefreshMoneyInfo != null)
                EventOnRequestRefreshMoneyInfo();
        }
        #endregion

    }
}
