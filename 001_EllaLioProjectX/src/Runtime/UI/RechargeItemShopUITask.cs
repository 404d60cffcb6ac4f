/*
 * Drives the recharge item shop panel as a UI task. Before it starts or resumes, it sends two
 * requests at the same time, one for the SDK goods list and one for the shop item list, and
 * reports one combined result once both callbacks have come back. Intent flags are turned into
 * pipeline mask bits on start and resume, and UpdateView reads those bits to show or hide the
 * panel and refresh its contents. A buy click starts a purchase task. The view only changes after
 * the player context raises its delivery notification, which shows the order panel and then reruns
 * the update pipeline for the bought item.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

using UIProcess = EllaLio.ZendaNex.Runtime.UI.UIProcess;
using CommonUIStateEffectProcess = EllaLio.ZendaNex.Runtime.UI.CommonUIStateEffectProcess;
using UIProcessFactory = EllaLio.ZendaNex.Runtime.UI.UIProcessFactory;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class RechargeItemShopUITask:UITaskBase
    {       
        private RechargeItemShopUIController m_rechargeItemShopUIController;


        /// <summary>
        /// Each value is cast to int and passed to the pipeline context's mask methods, so the
        /// order of the members sets the mask ids.
        /// </summary>
        enum PipeLineStateMaskType
        {
            IsShow,
            IsHide,
            IsPlayAniImmedite,
            RefreshAllPackage,
            PurchaseItemSuccess
        }

        /// <summary>
        /// These intent parameter keys are read and then reset to false by InitDataFromIntent, so
        /// each flag acts only once per intent.
        /// </summary>
        static string ParamKeyIsShow = "IsShow";
        static string ParamKeyIsHide = "IsHide";
        static string ParamKeyIsPlayAniImmedite = "IsImmedite";


        /// <summary>
        /// This list is filled only by UpdateDataCache, which runs only on the resume path, and
        /// UpdateView passes it to the controller.
        /// </summary>
        private List<LBRechargeItem> m_rechargeItemList;

        /// <summary>
        /// Null means the SDK goods list reply has not arrived yet; PrepareForStartOrResume sets it
        /// back to null on every call.
        /// </summary>
        private bool? m_isPrepare4SdkProductListSuccess;

        /// <summary>
        /// Null means the shop item list reply has not arrived yet; OnPrepareDataEnd waits until
        /// this field and the SDK field are both non-null.
        /// </summary>
        private bool? m_isPrepare4RechargeItemShopSuccess;

        /// <summary>
        /// Holds the item id of the last buy click. A failed purchase sets it back to 0, and
        /// UpdateView uses it when PurchaseItemSuccess is set.
        /// </summary>
        private int m_currPurchaseItemId = 0;


        #region Layer and UIController
        readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
        new LayerDesc(){m_layerName = CommonUIDefs.MainLayerName, m_sortingOrder = CommonUIDefs.MainLayerSortingOrder }
        };

        /// <summary>
        /// There is a single controller entry, and AutomationInitUIControllers expects it at index
        /// 0 of m_uiCtrlArray.
        /// </summary>
        readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc(){  UIAssetPath =  "Assets/GameProject/RuntimeAssets/UI/Prefabs/FunctionUIPrefabs/BlackMarket/BlackmarketRechargeDiamondPanel.prefab" , 
            LayerName = CommonUIDefs.MainLayerName , ControllerTypeName = "RechargeItemShopUIController" },
      };

        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }


        #endregion


        /// <summary>
        /// The name argument is ignored; the base always gets the type name, which is also the name
        /// the intents in this class use.
        /// </summary>
        public RechargeItemShopUITask(string name)
            : base(typeof(RechargeItemShopUITask).Name)
        {            
        }

        /// <summary>
        /// Starts the task hidden with the animation played at once, and does not push it on the UI
        /// stack; ShowRechargeItemShop later makes it visible.
        /// </summary>
        public static void StartTaskWithPrepare(Action<bool> onPrepareEnd, Action onResLoadEnd = null
            , Action<bool> onPipelineEnd = null)
        {
            var intent = new UIIntentCustom(typeof(RechargeItemShopUITask).Name, null);
            intent.SetParam(ParamKeyIsHide, true);
            intent.SetParam(ParamKeyIsPlayAniImmedite, true);
            UIManager.Instance.StartUITaskWithPrepare(intent, onPrepareEnd, needPushStack: false,
                onPipelineEnd: onPipelineEnd, onResLoadEnd: onResLoadEnd);
        }

        /// <summary>
        /// Neither request waits for the other. Each callback stores its result and calls
        /// OnPrepareDataEnd, and only the second callback to arrive gets past the null check.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {            
            m_isPrepare4SdkProductListSuccess = null;
            m_isPrepare4RechargeItemShopSuccess = null;

            LBSdkInterface.RequestSdkRechargeGoodsInfoList((res) =>
            {
                if(res == false)
                {
                    Debug.LogError("RechargeItemShopUITask  RequestSdkRechargeGoodsInfoList failed");
                }
                m_isPrepare4SdkProductListSuccess = res;
                OnPrepareDataEnd(onPrepareEnd);
            });
            BlackMarkUIHelper.SendRechargeItemListReq((res)=>
            {
                if(res == false)
                {
                    Debug.LogError("RechargeItemShopUITask  SendRechargeItemListReq failed");
                }
                m_isPrepare4RechargeItemShopSuccess = res;
                OnPrepareDataEnd(onPrepareEnd);
            });
        }

        /// <summary>
        /// For example, if the SDK reply is true and arrives first, this returns early; if the shop
        /// reply then arrives as false, onPrepareEnd receives false.
        /// </summary>
        private void OnPrepareDataEnd(Action<bool> onPrepareEnd)
        {
            if (m_isPrepare4SdkProductListSuccess == null || m_isPrepare4RechargeItemShopSuccess == null)
                return;
            if (onPrepareEnd != null)
                onPrepareEnd(m_isPrepare4RechargeItemShopSuccess.Value
                    && m_isPrepare4SdkProductListSuccess.Value);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The pipeline context must be assigned before InitDataFromIntent, because
            // EnablePipelineStateMask writes into it.
            m_currPipeLineCtx = GetPipeLineCtx();

            InitDataFromIntent(intent as UIIntentCustom);

            RegisterPlayCtxEvent();
          
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            UnregisterPlayCtxEvent();
            base.OnStop();
        }

        /// <summary>
        /// Removing the delivery handler here means notifications are not handled while the task is
        /// paused; OnResume registers it again.
        /// </summary>
        protected override void OnPause()
        {
            UnregisterPlayCtxEvent();
            base.OnPause();
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // A paused task may have had its layer popped, so the layer is pushed back before the
            // view is updated.
            if(MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            InitDataFromIntent(intent as UIIntentCustom);

            RegisterPlayCtxEvent();          
        
            return base.OnResume(intent, onPipelineEnd);
        }
     

        /// <summary>
        /// Only a resume reloads the item list and sets RefreshAllPackage; a first start leaves
        /// both the list and that mask unchanged.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            if (m_currPipeLineCtx.m_isTaskResume)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.RefreshAllPackage);
                return true;
            }
            return false;
        }

        protected override void UpdateDataCache()
        {
            m_rechargeItemList = LBRechargeItemClient.GetRechargeItemList(FilterForMonthCard);
        }

        /// <summary>
        /// Keeps an item only when the SDK returns goods info of type Item for its id, so items the
        /// SDK does not know are dropped from the list.
        /// </summary>
        private bool FilterForMonthCard(int rechargeItemId)
        {
            return LBSdkInterface.GetRechargeGoodsInfo(RechargeGoodsType.Item, rechargeItemId) != null ;
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// Gathers the icon path of every configured recharge item, whether or not it passes the
        /// SDK filter, and skips empty paths and duplicates.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resList = new List<string>();

            var configInfos = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataRechargeItemInfo();
            var iconPath = string.Empty;

            foreach (var kvp in configInfos)
            {
                iconPath = CommonUIUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/BlackMarket/", kvp.Value.IconPath);
                if (!string.IsNullOrEmpty(iconPath) && !resList.Contains(iconPath))
                {
                    resList.Add(iconPath);
                }
            }
            
            return resList;
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
        }

        /// <summary>
        /// The base creates the controllers first, so the cast and the event subscription must come
        /// after it.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            AutomationInitUIControllers();

            m_rechargeItemShopUIController.EventOnRechargeItemBuyButtonClick += OnRechargetItemBuyButtonClick;
        }

        /// <summary>
        /// If the array is empty or the entry has another type, the field is left null;
        /// HideRechargeItemShop is the only member that checks for this.
        /// </summary>
        private void AutomationInitUIControllers()
        {
            if(m_uiCtrlArray.Length >= 1)
            {
                m_rechargeItemShopUIController = m_uiCtrlArray[0] as RechargeItemShopUIController;
            }
        }

      

        protected override void UpdateView()
        {    
            // The immediate flag applies to whichever of hide or show runs.
            bool isImmedite = IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsPlayAniImmedite);  

            // When both flags are set, hide takes precedence and show is ignored. The refresh and
            // purchase checks below run whatever the outcome.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsHide))
            {
                CommonUIStateEffectProcess process = UIProcessFactory.
                    CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);

                process.AddChild(m_rechargeItemShopUIController.GetMainPanelShowOrHideProcess(false, isImmedite, false));              

                PlayUIProcess(process);
            }
            else if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShow))
            {
                CommonUIStateEffectProcess process = UIProcessFactory.
                    CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);

                process.AddChild(m_rechargeItemShopUIController.GetMainPanelShowOrHideProcess(true, isImmedite, false));

                PlayUIProcess(process);
            }

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.RefreshAllPackage))
            {
                m_rechargeItemShopUIController.UpdateRechargeItemShop(m_rechargeItemList, m_dynamicResCacheDict);
            }

            // This is set only by the delivery notification handler, so just the bought item is
            // redrawn, not the whole list.
            if(IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.PurchaseItemSuccess))
            {
                m_rechargeItemShopUIController.UpdateRechargeItemById(m_currPurchaseItemId);
            }
        }

        protected override void PostUpdateView()
        {

        }

        private void RegisterPlayCtxEvent()
        {
            PlayerCtx.EventOnRechargeItemDeliverNtf += OnRechargeItemDeliverNtf;
        }

        private void UnregisterPlayCtxEvent()
        {
            PlayerCtx.EventOnRechargeItemDeliverNtf -= OnRechargeItemDeliverNtf;
        }

        /// <summary>
        /// Item effects stay hidden while the order info panel is open. When the panel's callback
        /// runs, a money refresh is requested, the effects are shown again, and the pipeline reruns
        /// with PurchaseItemSuccess set.
        /// </summary>
        private void OnRechargeItemDeliverNtf(ulong orderInstanceId)
        {
            Debug.Log("RechargeItemShopUITask OnRechargeItemDeliverNtf");
            m_rechargeItemShopUIController.SetAllRechargeItemEffectShowOrHide(false);
            BlackMarkUIHelper.ShowRechargeOrderInfoPanel(orderInstanceId, () =>
            {
                RequestRefreshMoneyInfo();
                m_rechargeItemShopUIController.SetAllRechargeItemEffectShowOrHide(true);
                EnablePipelineStateMask(PipeLineStateMaskType.PurchaseItemSuccess);
                StartUpdatePipeLine(null, false, false, true);
            });
        }


    

        /// <summary>
        /// The id is stored before the purchase starts. On success only a tip is shown, because the
        /// view update waits for the delivery notification. On failure the stored id is reset to 0
        /// and a failure tip is shown.
        /// </summary>
        private void OnRechargetItemBuyButtonClick(int id)
        {
            m_currPurchaseItemId = id;
            var task = new RechargeItemPurchaseTask(id);
            task.EventOnPurchaseEnd += (res) => 
            {
                if (res != PurchaseRechargeGoodsResult.Success)
                {
                    m_currPurchaseItemId = 0;
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_RechargeIteBuyFailedNotifyText);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_RechargeItemBuySuccessNotifyText);
                }
            };
            task.Start();
        }

        /// <summary>
        /// Writes the show and immediate flags into the current intent and hands it back to the UI
        /// manager; InitDataFromIntent then consumes the flags on the resulting start or resume.
        /// </summary>
        public void ShowRechargeItemShop(bool immedite, Action<bool> onEnd = null)
        {
            UIIntentCustom intentCustom = CurrentIntent as UIIntentCustom;
            intentCustom.SetParam(ParamKeyIsPlayAniImmedite, immedite);
            intentCustom.SetParam(ParamKeyIsShow, true);
            UIManager.Instance.StartUITask(intentCustom, onPipelineEnd: onEnd);
        }

        /// <summary>
        /// If the task is not running, onEnd is called at once with true. Otherwise the hide
        /// process plays and Pause runs only after it ends, and the process result is forwarded to
        /// onEnd.
        /// </summary>
        public void HideRechargeItemShop(bool immedite, Action<bool> onEnd)
        {
            if (State != TaskState.Running)
            {
                if (onEnd != null)
                {
                    onEnd.Invoke(true);
                }
                return;
            }

            if (m_rechargeItemShopUIController != null)
            {
                UIProcess process = m_rechargeItemShopUIController.GetMainPanelShowOrHideProcess(false, immedite, false);
                PlayUIProcess(process, onEnd: (p, result) =>
                {
                    Pause();
                    if (onEnd != null)
                    {
                        onEnd.Invoke(result);
                    }
                });
            }
            else
            {
                // Without a controller there is nothing to animate, so the task pauses right away
                // and reports success.
                Debug.LogWarning("RechargeItemShopUITask.HideRechargeItemShop m_rechargeItemShopUIController==null");
                Pause();

                if (onEnd != null)
                {
                    onEnd.Invoke(true);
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
        /// Each flag is cleared on the intent object after it is read, so reusing the same intent
        /// later does not repeat a show or hide unless it is set again.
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


        #region event

        /// <summary>
        /// Raised only from the order panel callback, after a delivered purchase.
        /// </summary>
        protected void RequestRefreshMoneyInfo()
        {
            if(EventOnRequestRefreshMoneyInfo != null)
            {
                EventOnRequestRefreshMoneyInfo();
            }
        }

        public event Action EventOnRequestRefreshMoneyInfo;
        #endregion

        #region private property
        /// <summary>
        /// These properties look up and cast the player context on every access instead of caching
        /// it.
        /// </summary>
        private LogicBlockClientSdkInterface LBSdkInterface
        {
            get
            {
                return (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBSdkInterface();
            }
        }

        private LogicBlockRechargeItemClient LBRechargeItemClient
        {
            get
            {
                return (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBRechargeItem() as LogicBlockRechargeItemClient;
            }
        }

        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }
        #endregion
    }
}
