/*
 * Drives a panel that lists special recharge gift packages. Before it starts, it waits for two
 * concurrent requests, the SDK product list and the gift package list, and reports their combined
 * result. Start and resume turn one-shot intent flags into pipeline update-mask entries. Those
 * entries decide whether the list is re-read and sorted, which icons are loaded, and whether
 * UpdateView shows, hides, fully rebuilds or refreshes around one package index. Each tick,
 * expired packages trigger a list re-request with a 10 second cooldown, and purchase deliveries
 * trigger a refresh that keeps the bought package in view. Task switching, money refresh and
 * pausing are handed to whoever subscribes to the public events.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace EllaLio.ProjectX.Runtime.UI
{
    public class SpecialGiftPackageUITask : UITaskBase
    {
        /// <summary>
        /// Intent parameter keys. InitDataFromIntent reads each one once and then sets it back to
        /// false.
        /// </summary>
        private static string ParamKeyIsShow = "IsShow";
        private static string ParamKeyIsHide = "IsHide";
        private static string ParamKeyIsPlayAniImmedite = "IsImmedite";
        private SpecialGiftPackageUIController m_specialGiftPackageUIController;
        /// <summary>
        /// The subscriber is given a callback and is expected to invoke it with the intent for the
        /// next task. With no subscriber, the item info panel is never opened.
        /// </summary>
        public event Action<Action<UIIntent>> EventOnRequestSwitchTask;
        public event Action EventOnRequestRefreshMoneyInfo;
        /// <summary>
        /// Raised by PauseGiftSimpleInfoPanel with the after-pause callback and the skip-animation
        /// flag.
        /// </summary>
        public event Action<Action, bool> EventOnRequestBlackMarketManagerUIPause;
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask;
        /// <summary>
        /// Sorted by UpdateDataCache. It is null until that first runs. Indices sent by the
        /// controller for buy and icon clicks point into this list.
        /// </summary>
        private List<LBRechargeGiftPackage> m_specialGiftPackageList;

        /// <summary>
        /// Null means the request has not answered yet. OnPrepareDataEnd waits until both fields
        /// hold a value.
        /// </summary>
        private bool? m_isPrepare4SdkProductListSuccess;
        private bool? m_isPrepare4RechargeGiftPackageSuccess;
        /// <summary>
        /// The index handed to the controller on a RefreshWithLastPackageId view update.
        /// UpdateDataCache4LastPackageId recomputes it against the freshly sorted list.
        /// </summary>
        private int m_currUpdatePackageIndex;
        /// <summary>
        /// Id of the package to keep in view after a refresh. It is set on a buy click or before an
        /// expiry refresh, and reset to 0 when a purchase does not succeed.
        /// </summary>
        private int m_lastUpdatePackageId;
        /// <summary>
        /// DateTime.MinValue means no cooldown is active. Any other value is the Timer time at
        /// which expiry checks may run again.
        /// </summary>
        private DateTime m_expireTimeRefreshReqCooldownTime;
        /// <summary>
        /// Each value is cast to int and used as an entry of the pipeline context's update mask.
        /// The values are tested by number, so reordering them changes which entry each name uses.
        /// </summary>
        private enum PipeLineStateMaskType
        {
            IsShow = 0,
            IsHide,
            IsPlayAniImmedite,
            NeedLoadDynamicRes,
            RefreshAllPackage,
            RefreshWithLastPackageId, //刷新，需要记录id
        }

        /// <summary>
        /// The single layer name here must match m_attachLayerName in m_uiCtrlDescArray, or the
        /// controller has nothing to attach to.
        /// </summary>
        readonly LayerDesc[] m_layerDescArray = new LayerDesc[1] {
            new LayerDesc { m_layerName = "GiftPackageUILayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/BlackMarket/GiftPackageUILayer.prefab", m_isUILayer = true },
        };
        /// <summary>
        /// The controller type is resolved from the assembly-qualified name.
        /// AutomationInitUIControllers casts entry 0 of the created controllers to
        /// SpecialGiftPackageUIController.
        /// </summary>
        readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[1] {
            new UIControllerDesc { m_attachLayerName = "GiftPackageUILayer", m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SpecialGiftPackageUIController"), m_ctrlName = "GiftPackageUIController" }
        };

        /// <summary>
        /// The name argument is ignored. The task is always registered under the class name, which
        /// is also the name StartTaskWithPrepare puts in its intent.
        /// </summary>
        public SpecialGiftPackageUITask(string name)
            : base(typeof(SpecialGiftPackageUITask).Name)
        {
        }

        /// <summary>
        /// Starts the task with IsHide and IsPlayAniImmedite set, so its first pipeline hides the
        /// panel with no animation. ShowSpecailGiftPackage later brings it into view. onPrepareEnd
        /// receives the combined result of both data requests.
        /// </summary>
        public static void StartTaskWithPrepare(Action<bool> onPrepareEnd, Action onResLoadEnd = null, Action<bool> onPipelineEnd = null)
        {
            var intent = new UIIntentCustom(typeof(SpecialGiftPackageUITask).Name);
            intent.SetParam(ParamKeyIsHide, true);
            intent.SetParam(ParamKeyIsPlayAniImmedite, true);
            UIManager.Instance.StartUITaskWithPrepare(intent, onPrepareEnd, false, onPipelineEnd, onResLoadEnd);
        }

        /////////////////////////////////////////
        //数据准备
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            // Cleared first so that results left over from an earlier prepare cannot satisfy the
            // both-answered check early.
            m_isPrepare4SdkProductListSuccess = null;
            m_isPrepare4RechargeGiftPackageSuccess = null;

            LogicBlockClientSdkInterface sdkInterface = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBSdkInterface();
            // The two requests run at the same time and may answer in either order. Each callback
            // records its own result and then calls OnPrepareDataEnd.
            sdkInterface.RequestSdkRechargeGoodsInfoList((bool res) => {
                if (!res)
                {
                    Debug.LogError("SpecialGiftPackageUITask  RequestSdkRechargeGoodsInfoList failed");
                }
                m_isPrepare4SdkProductListSuccess = res;
                OnPrepareDataEnd(onPrepareEnd);
            });

            BlackMarkUIHelper.SendRechargeGiftPackageListReq((bool res) => {
                if (!res)
                {
                    Debug.LogError("SpecialGiftPackageUITask  SendRechargeGiftPackageListReq failed");
                }
                m_isPrepare4RechargeGiftPackageSuccess = res;
                OnPrepareDataEnd(onPrepareEnd);
            });
        }

        /// <summary>
        /// Returns until both results are known, so only the later of the two callbacks reaches
        /// onPrepareEnd. For example, SDK true and package list false gives onPrepareEnd(false).
        /// </summary>
        private void OnPrepareDataEnd(Action<bool> onPrepareEnd)
        {
            if (!m_isPrepare4SdkProductListSuccess.HasValue || !m_isPrepare4RechargeGiftPackageSuccess.HasValue)
            {
                return;
            }
            if (onPrepareEnd != null)
            {
                onPrepareEnd(m_isPrepare4RechargeGiftPackageSuccess.Value && m_isPrepare4SdkProductListSuccess.Value);
            }
        }
        protected override void OnTick()
        {
            base.OnTick();
            // The expiry check runs on every tick while the task ticks, including while no
            // pipeline is running.
            Tick4GfitPackageExpireTime();
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The context must be fetched first, because InitDataFromIntent writes mask entries
            // into m_currPipeLineCtx.
            m_currPipeLineCtx = GetPipeLineCtx();
            InitDataFromIntent(intent as UIIntentCustom);
            // The delivery handler is attached on start and resume and detached on stop and pause,
            // so it is only subscribed while the task is active.
            RegisterPlayCtxEvent();

            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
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
            // The layer may have been taken off the stack while the task was paused. It is pushed
            // back before the base resume updates the view.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            InitDataFromIntent(intent as UIIntentCustom);
            RegisterPlayCtxEvent();
          
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// A resume reloads icons and rebuilds the whole list, because the packages may have
        /// changed while the task was paused. A RefreshWithLastPackageId request reloads icons but
        /// keeps the per-index view update. In every other case it returns false and the cached
        /// list is left as it is.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            if (m_currPipeLineCtx.m_isTaskResume)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.NeedLoadDynamicRes);
                EnablePipelineStateMask(PipeLineStateMaskType.RefreshAllPackage);
                return true;
            }

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.RefreshWithLastPackageId))
            {
                EnablePipelineStateMask(PipeLineStateMaskType.NeedLoadDynamicRes);
                return true;
            }
           
            return false;
        }

        protected override void UpdateDataCache()
        {
            m_specialGiftPackageList = LBGiftPackageClient.GetSpecialRechargeGiftPackageList();
            // Sorts by UIPriority, highest first, then by id, lowest first. With priorities 5 and
            // 3, the 5 comes first. Two packages at priority 5 with ids 12 and 7 are ordered 7
            // then 12.
            m_specialGiftPackageList.Sort((LBRechargeGiftPackage a, LBRechargeGiftPackage b) => {
                if (a.m_confInfo.UIPriority != b.m_confInfo.UIPriority)
                {
                    return b.m_confInfo.UIPriority - a.m_confInfo.UIPriority;
                }

                return a.m_readonlyInfo.m_id - b.m_readonlyInfo.m_id;
            });
            // Only a refresh after a purchase or an expiry needs the package index mapped onto the
            // re-sorted list.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.RefreshWithLastPackageId))
            {
                UpdateDataCache4LastPackageId();
            }
         }

        /// <summary>
        /// Looks for the remembered id in the new list. If it is gone, it tries the package that
        /// LBGiftPackageClient reports as following it, and otherwise falls back to index 0.
        /// Example: id 7 at index 2 gives 2. If 7 is gone and the following package 8 sits at index
        /// 1, the result is 1. If neither is found, the result is 0.
        /// </summary>
        private void UpdateDataCache4LastPackageId()
        {
            //查找id所在index
            int index = BlackMarkUIHelper.GetPackageIndexById(m_specialGiftPackageList, m_lastUpdatePackageId);
            if (index != -1)
            {
                m_currUpdatePackageIndex = index;
                return;
            }
            //当前id已不存在则查找后续id的index

            LBRechargeGiftPackage nexPackage = LBGiftPackageClient.GetFollowingRechargeGiftPackage(m_lastUpdatePackageId);
            if (nexPackage != null)
            {
                index = BlackMarkUIHelper.GetPackageIndexById(m_specialGiftPackageList, nexPackage.m_readonlyInfo.m_id);
                if (index!=-1)
                {
                    m_currUpdatePackageIndex = index;
                    return;
                }
            }

            m_currUpdatePackageIndex = 0;
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // The first pipeline always loads resources. Later pipelines load only when
            // NeedLoadDynamicRes has been set.
            return m_currPipeLineCtx.m_isInitPipeLine || IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.NeedLoadDynamicRes);
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();
            // The initial pipeline collects only the common item icon resources and returns.
            // Package-specific icons are not gathered in this pass.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);
                return resPathList;
            }

            ClientConfigDataLoader configDataLoader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;

            // For each package this gathers the package icon, the icon of every displayed reward,
            // and every feature icon. Empty paths are skipped, and List.Contains keeps the list
            // free of duplicates.
            foreach (LBRechargeGiftPackage packageInfo in m_specialGiftPackageList)
            {
                string resPath = CommonUIUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/BlackMarket/", packageInfo.m_confInfo.IconResPath);
                if (!string.IsNullOrEmpty(resPath) && !resPathList.Contains(resPath))
                {
                    resPathList.Add(resPath);
                }

                foreach (var reward in packageInfo.m_confInfo.GiftPackageContent4Display)
                {
                    // Currency and guild trade money rewards are turned into a fake store item, so
                    // their icon comes from the item config. Every other reward type uses the
                    // quest reward icon path.
                    if (reward.RewardType == QuestRewardType.QuestRewardType_Currency || reward.RewardType == QuestRewardType.QuestRewardType_GuildTradeMoney)
                    {
                        FakeLBStoreItem fakeItem = BlackMarkUIHelper.ConvertQuestRewardInfo2FakeLBStoreItem(reward);
                        var itemConfigInfo = ClientStoreItemBaseHelper.GetItemConfigData(fakeItem.GetItemType(), fakeItem.GetConfgId());
                        resPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(StoreItemType.StoreItemType_Normal, itemConfigInfo);
                    }
                    else
                    {
                        resPath = QuestUIHelper.GetQuestRewardIconResPathWithInfo(reward);
                    }
                    
                    if (!string.IsNullOrEmpty(resPath) && !resPathList.Contains(resPath))
                    {
                        resPathList.Add(resPath);
                    }
                }


                foreach (int featureId in packageInfo.m_confInfo.FeatureList)
                {
                    // Feature ids are looked up in the client config loader. Only the icon path of
                    // each feature is used here.
                    ConfigDataGiftPackageFeatureInfo featureInfo = configDataLoader.GetConfigDataGiftPackageFeatureInfo(featureId);
                    string featurePath = CommonUIUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/BlackMarket/", featureInfo.IconPath);
                    if (!string.IsNullOrEmpty(featurePath) && !resPathList.Contains(featurePath))
                    {
                        resPathList.Add(featurePath);
                    }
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
            AutomationInitUIControllers();
           
            // Buy clicks are wired here and icon clicks in AutomationInitUIControllers. Both
            // handlers receive indices into m_specialGiftPackageList.
            m_specialGiftPackageUIController.EventOnGiftPackageItemBuyButtonClick += OnGiftPackageItemBuyButtonClick;
           
        }

        private void AutomationInitUIControllers()
        {
            // Entry 0 is the controller built from the single entry in m_uiCtrlDescArray.
            if (m_uiCtrlArray.Length >= 1)
            {
                m_specialGiftPackageUIController = m_uiCtrlArray[0] as SpecialGiftPackageUIController;
                m_specialGiftPackageUIController.EventOnGiftContentItemIconClick += OnGiftContentItemIconClick;
            }
         }

        protected override void UpdateView()
        {
            // The immediate flag applies to whichever of hide or show runs in this pass.
            bool isImmedite = IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsPlayAniImmedite);
            // Hide is checked before show, so when both flags are set, the panel is hidden and the
            // show flag has no effect.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsHide))
            {
                CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
                process.AddChild(m_specialGiftPackageUIController.GetMainPanelShowOrHideProcess(false, isImmedite, false));
                PlayUIProcess(process, true);
            }
            else if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShow))
            {
                CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
                process.AddChild(m_specialGiftPackageUIController.GetMainPanelShowOrHideProcess(true, isImmedite, false));
                PlayUIProcess(process, true);
            }

            // A full rebuild, which a resume requests, takes precedence. Otherwise a refresh after
            // a purchase or an expiry passes the index computed in UpdateDataCache4LastPackageId.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.RefreshAllPackage))
            {
                m_specialGiftPackageUIController.UpdateGiftPackageList(m_specialGiftPackageList, m_dynamicResCacheDict);
            }
            else if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.RefreshWithLastPackageId))
            {
                m_specialGiftPackageUIController.UpdateSpecialGiftPackageListByIndex(m_specialGiftPackageList, m_dynamicResCacheDict, m_currUpdatePackageIndex);
            }
        }

        protected override void PostUpdateView()
        {
        }


        #region NetProcessEvent

        private void RegisterPlayCtxEvent()
        {
            PlayerCtx.EventOnRechargeGiftPackageDeliverNtf += OnRechargeGiftPackageDeliverNtf;
        }

        private void UnregisterPlayCtxEvent()
        {
            PlayerCtx.EventOnRechargeGiftPackageDeliverNtf -= OnRechargeGiftPackageDeliverNtf;
        }

        private void OnRechargeGiftPackageDeliverNtf(ulong orderInstanceId)
        {
            // Logged at error level whenever a delivery notification arrives.
            Debug.LogError("SpecialGiftPackageUITask OnRechargeGiftPackageDeliverNtf");
            // Once the order info panel calls back, money info is refreshed and a pipeline is
            // re-run. That pipeline re-reads the list and keeps the package recorded in
            // m_lastUpdatePackageId in view.
            BlackMarkUIHelper.ShowRechargeOrderInfoPanel(orderInstanceId, () =>
            {
                RequestRefreshMoneyInfo();
                EnablePipelineStateMask(PipeLineStateMaskType.RefreshWithLastPackageId);
                StartUpdatePipeLine();
            });
        }

        #endregion


        #region event

        private void OnGiftPackageItemBuyButtonClick(int itemIndex)
        {
            // Ignores an index beyond the current list, which can happen if the list changed after
            // the controller last drew.
            if (itemIndex >= m_specialGiftPackageList.Count)
            {
                return;
            }
          
            LBRechargeGiftPackage packageInfo = m_specialGiftPackageList[itemIndex];
            // A package that cannot be bought is ignored silently.
            if (!BlackMarkUIHelper.IsGiftPackageCanPurchase(packageInfo))
            {
                return;
            }

            // The id is recorded before purchasing, so the delivery-triggered refresh can locate
            // this package or its successor.
            m_lastUpdatePackageId = packageInfo.m_readonlyInfo.m_id;
            GiftPackagePurchaseTask purchaseTask = new GiftPackagePurchaseTask(packageInfo);
            // Any result other than Success clears the remembered id back to 0.
            purchaseTask.EventOnPurchaseEnd += (PurchaseRechargeGoodsResult res)=> {
                if (res!= PurchaseRechargeGoodsResult.Success)
                {
                    m_lastUpdatePackageId = 0;
                }
            };
            purchaseTask.Start();
        }
        #endregion

        /// <summary>
        /// Reuses the current intent, sets the show and immediate flags, and restarts the task
        /// through UIManager. InitDataFromIntent then turns these flags into mask entries and
        /// clears them.
        /// </summary>
        public void ShowSpecailGiftPackage(bool immedite, Action<bool> onEnd = null)
        {
            UIIntentCustom intent = CurrentIntent as UIIntentCustom;
            intent.SetParam(ParamKeyIsPlayAniImmedite, immedite);
            intent.SetParam(ParamKeyIsShow, true);
            UIManager.Instance.StartUITask(intent, false, false, null, onEnd);
        }

        public void HideSpecialGiftPackage(bool immedite, Action<bool> onEnd)
        {
            // A task that is not running counts as already hidden and reports success right away.
            if (this.State != ZendaNex.Runtime.TaskNs.Task.TaskState.Running)
            {
                if (onEnd != null)
                {
                    onEnd(true);
                }
                return;
            }

            if (m_specialGiftPackageUIController!=null)
            {
                UIProcess process = m_specialGiftPackageUIController.GetMainPanelShowOrHideProcess(false, immedite, false);
                // The task is paused only after the hide animation ends, and pausing also detaches
                // the delivery handler. onEnd receives the animation result.
                PlayUIProcess(process, true, (UIProcess p, bool result) => {
                    Pause();
                    if (onEnd != null)
                    {
                        onEnd(result);
                    }
                });
            }
            else
            {
                // With no controller there is nothing to animate, so the task pauses at once and
                // reports true.
                Debug.LogWarning("SpecialGiftPackageUITask.HideSpecialGiftPackage m_specialGiftPackageUIController==null");
                Pause();
                if (onEnd != null)
                {
                    onEnd(true);
                }
            }
        }

        private bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        private void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        /// <summary>
        /// Each flag is consumed once and reset on the intent, so a later resume with the same
        /// intent does not repeat the show or hide. Example: after ShowSpecailGiftPackage, IsShow
        /// true enables the IsShow mask entry and leaves IsShow false on the intent.
        /// </summary>
        private void InitDataFromIntent(UIIntentCustom intent)
        {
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
        /// During a cooldown, each tick only checks whether it has elapsed. The tick that clears it
        /// still returns, so the expiry check resumes on the next tick. Example: a request at time
        /// T means no checks until Timer reaches T plus 10 seconds.
        /// </summary>
        private void Tick4GfitPackageExpireTime()
        {
            //10秒的请求冷却
            if (m_expireTimeRefreshReqCooldownTime != DateTime.MinValue)
            {
                if (Timer.m_currTime >= m_expireTimeRefreshReqCooldownTime)
                {
                    m_expireTimeRefreshReqCooldownTime = DateTime.MinValue;
                }
                return;
            }

            //管线开启时不刷新到，等下一次tick
            if (m_currPipeLineCtx.m_isRuning)
            {
                return;
            }

            // Nothing to check before the list is first loaded, or when it is empty.
            if (m_specialGiftPackageList==null || m_specialGiftPackageList.Count==0)
            {
                return;
            }

            // Server time is compared against each package's expire time. The first expired
            // package is enough to trigger a refresh.
            DateTime now = PlayerCtx.GetCurrServerTime();
            bool needRefresh = false;
            foreach (LBRechargeGiftPackage packge in m_specialGiftPackageList)
            {
                if (now > packge.m_readonlyInfo.m_expireTime)
                {
                    needRefresh = true;
                    break;
                }
            }

            //刷新则冷却10秒
            if (needRefresh)
            {
                // The cooldown is set before sending, so later ticks do not send again while the
                // request is pending. A failed request causes no refresh, and checks resume after
                // the cooldown.
                m_expireTimeRefreshReqCooldownTime = Timer.m_currTime.AddSeconds(10);
                BlackMarkUIHelper.SendRechargeGiftPackageListReq((bool res) => {
                    if (res)
                    {
                        RefreshPackageListWithCurrPackgetKeepLocation();
                    }
                });
            }

        }

        /// <summary>
        /// Reads the index currently shown by the controller and maps it to an id in the old list.
        /// After UpdateDataCache re-sorts the fresh list, UpdateDataCache4LastPackageId can find
        /// the same package or its successor.
        /// </summary>
        private void RefreshPackageListWithCurrPackgetKeepLocation()
        {
            int currIndex = m_specialGiftPackageUIController.GetCurrGiftPackageIndex();
            m_lastUpdatePackageId = BlackMarkUIHelper.GetPackageIdByIndex(m_specialGiftPackageList, currIndex);

            EnablePipelineStateMask(PipeLineStateMaskType.RefreshWithLastPackageId);
            StartUpdatePipeLine();
        }

        private void OnGiftContentItemIconClick(int packageIndex, ILBStoreItemClient rewardItem, Vector3 pos)
        {
            // A stale index from the controller is ignored, as in the buy handler.
            if (packageIndex >= m_specialGiftPackageList.Count)
            {
                return;
            }
            var packageInfo = m_specialGiftPackageList[packageIndex];
            // A null package entry or a null reward item opens nothing.
            if (packageInfo == null || rewardItem==null)
            {
                return;
            }
           
            ShowItemSimpleInfoPanel(packageIndex, rewardItem, pos);
         }
        protected void RequestRefreshMoneyInfo()
        {
            if (EventOnRequestRefreshMoneyInfo != null)
            {
                EventOnRequestRefreshMoneyInfo();
            }
        }

        /// <summary>
        /// Does nothing if the info task already shows an item with the same type and config id.
        /// Otherwise it asks the owner to switch tasks and opens the panel with the intent the
        /// owner supplies. The panel uses "OnlyDetail", or "NoButton" when the item has no detail
        /// info.
        /// </summary>
        private void ShowItemSimpleInfoPanel(int packageIndex, ILBStoreItemClient rewardItem, Vector3 pos)
        {
            StoreItemType t = rewardItem.GetItemType();
            int cfgId = ClientStoreItemBaseHelper.GetItemConfigId(t, rewardItem.GetConfigInfo<object>());
            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(t, cfgId))
            {
                return;
            }
            RequestSwitchTask((intent) =>
            {
                string nameFlagForShowPanel = "OnlyDetail";
                if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(rewardItem))
                {                    
                    nameFlagForShowPanel = "NoButton";
                }
                m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(
                   rewardItem, intent, true, pos, nameFlagForShowPanel, ItemSimpleInfoUITask.PositionType.UseInput);
                if (m_itemSimpleInfoUITask != null)
                {
                    // UnregisterAllEvent runs before this task's handler is attached, so a
                    // repeated open attaches the handler once instead of stacking it.
                    m_itemSimpleInfoUITask.UnregisterAllEvent();
                    m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
                }
            });
        }

        protected void RequestSwitchTask(Action<UIIntent> onRequestEndAction)
        {
            if (EventOnRequestSwitchTask != null)
            {
                EventOnRequestSwitchTask(onRequestEndAction);
            }
        }

        /// <summary>
        /// When the info panel moves to another task, the owner is asked to pause with no follow-up
        /// callback.
        /// </summary>
        private void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            PauseGiftSimpleInfoPanel(null);
        }

        public void PauseGiftSimpleInfoPanel(Action evntAfterPause, bool isIgnoreAnim = false)
        {
            if (EventOnRequestBlackMarketManagerUIPause != null)
            {
                EventOnRequestBlackMarketManagerUIPause(evntAfterPause, isIgnoreAnim);
            }
        }


        #region UIPropHelpers

        private LogicBlockClientSdkInterface LBSdkInterface
        {
            get
            {
                return (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBSdkInterface();
            }
        }
        /// <summary>
        /// Resolved from the game manager's player context on every access rather than cached.
        /// </summary>
        private LogicBlockRechargeGiftPackageClient LBGiftPackageClient
        {
            get
            {
                return (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBRechargeGiftPackage() as LogicBlockRechargeGiftPackageClient;
            }
        }

        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// The base task reads these two descriptor arrays to load the layer and create its
        /// controller.
        /// </summary>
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
    }
}
