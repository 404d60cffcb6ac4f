/*
 * Runs a month-card shop panel as a UI task. Before it starts, it sends an SDK product-list
 * request and a month-card list request together, and it reports one combined result once both
 * have answered. The base UI pipeline then reloads the card list, loads icons and updates the
 * view, steered by bits from PipeLineStateMaskType. Intent parameters for show, hide and immediate
 * animation become those bits and are reset so they act once. Button events from the single
 * controller lead to purchase, subscription, daily-reward or item-info flows, and results set bits
 * and rerun the update pipeline.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using EllaLio.ZendaNex;
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.Scene;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.Common.Client;
    using EllaLio.ProjectX.PlayerContext;
    using UnityEngine;

    /// <summary>
    /// Lives inside a black market panel and reaches it only through its three public events.
    /// Listening for recharge delivery notifications is active while the task is started or
    /// resumed, and stops when it is paused or stopped.
    /// </summary>
    public class MonthCardUITask : UITaskBase
    {
        /// <summary>
        /// The only controller, taken from the first slot of m_uiCtrlArray. It stays null if that
        /// slot holds another type.
        /// </summary>
        private MonthCardUIController m_monthCardUIController;

        /// <summary>
        /// The subscriber is expected to call the passed action with an intent that a child task
        /// can be started under. If nobody subscribes, the item info popup never opens.
        /// </summary>
        public event Action<Action<UIIntent>> EventOnRequestSwitchTask;

        /// <summary>
        /// Asks the enclosing panel to pause. The action runs after the pause, and the flag asks to
        /// skip its animation.
        /// </summary>
        public event Action<Action, bool> EventOnRequestBlackMarketManagerUIPause;

        /// <summary>
        /// Raised after a purchase delivery or a daily reward claim, so the outer panel can redraw
        /// currency amounts.
        /// </summary>
        public event Action EventOnRequestRefreshMoneyInfo;

        /// <summary>
        /// Intent keys read by InitDataFromIntent. Each one is cleared to false once it has been
        /// turned into a pipeline mask bit.
        /// </summary>
        private static string ParamKeyIsShow = "IsShow";
        private static string ParamKeyIsHide = "IsHide";
        private static string ParamKeyIsPlayAniImmedite = "IsImmedite";
        /// <summary>
        /// Card list from the month-card logic block. The controller's card indexes point into this
        /// list, in this order.
        /// </summary>
        private List<LBRechargeMonthlyCard> m_monthCardList;
        /// <summary>
        /// Tri-state flag: null means the request has not answered yet in the current preparation,
        /// true or false is its result.
        /// </summary>
        private bool? m_isPrepare4SdkProductListSuccess;
        private bool? m_isPrepare4MonthCardSuccess;
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask;
        private MonthCardSubscriptionTask m_subscriptionUITask;
        /// <summary>
        /// One UI layer loaded from this prefab path. The controller below attaches to its root.
        /// </summary>
        private readonly UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[] {
            new UITaskBase.LayerDesc { m_layerName = "MonthCardUIPrefab", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/BlackMarket/MonthCard/MonthCardUIPrefab.prefab", m_isUILayer = true } };
        /// <summary>
        /// The controller is created by type name and lands at index 0 of m_uiCtrlArray, which
        /// AutomationInitUIControllers depends on.
        /// </summary>
        private readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[] {
            new UITaskBase.UIControllerDesc { m_attachLayerName = "MonthCardUIPrefab", m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.MonthCardUIController"), m_ctrlName = "MonthCardUIController" } };

        /// <summary>
        /// Each value is cast to int and used as a bit index in the current pipeline context's
        /// update mask.
        /// </summary>
        private enum PipeLineStateMaskType
        {
            IsShow,
            IsHide,
            IsPlayAniImmedite,
            NeedLoadDynamicRes,
            RefreshAllCard,
            PurchaseMonthCardSuccess,
            UpdateDailyButton
        }

        /// <summary>
        /// The base task name is always the class name, the same name StartTaskWithPrepare puts on
        /// its intent.
        /// </summary>
        public MonthCardUITask(string name) : base(typeof(MonthCardUITask).Name)
        {
        }

        /// <summary>
        /// Starts the task hidden, with its animation played immediately. Data and resources get
        /// ready while nothing is visible, and ShowMonthCardPanel reveals it later.
        /// </summary>
        public static void StartTaskWithPrepare(Action<bool> onPrepareEnd, Action onResLoadEnd = null, Action<bool> onPipelineEnd = null)
        {
            UIIntentCustom intent = new UIIntentCustom(typeof(MonthCardUITask).Name, null);
            intent.SetParam(ParamKeyIsHide, true);
            intent.SetParam(ParamKeyIsPlayAniImmedite, true);
            UIManager.Instance.StartUITaskWithPrepare(intent, onPrepareEnd, false, onPipelineEnd, onResLoadEnd);
        }

        /// <summary>
        /// Both flags are reset first so that answers from an earlier preparation cannot count
        /// toward this one. The two requests run at once and may finish in either order.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            this.m_isPrepare4SdkProductListSuccess = null;
            this.m_isPrepare4MonthCardSuccess = null;
            LogicBlockClientSdkInterface lBSdkInterface = (GameManager.Instance.PlayerContext as EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext).GetLBSdkInterface();
            lBSdkInterface.RequestSdkRechargeGoodsInfoList(delegate (bool res) {
                if (!res)
                {
                    Debug.LogError("MonthCardUITask  RequestSdkRechargeGoodsInfoList failed");
                }
                // Any answer, failed or not, marks this request as done so the join in
                // OnPrepareDataEnd can move on.
                this.m_isPrepare4SdkProductListSuccess = new bool?(res);
                this.OnPrepareDataEnd(onPrepareEnd);
            });
            BlackMarkUIHelper.SendMonthCardListReq(delegate (bool res) {
                if (!res)
                {
                    Debug.LogError("MonthCardUITask  SendMonthCardListReq failed");
                }
                this.m_isPrepare4MonthCardSuccess = new bool?(res);
                this.OnPrepareDataEnd(onPrepareEnd);
            });
        }

        private void OnPrepareDataEnd(Action<bool> onPrepareEnd)
        {
            // Joins the two callbacks: nothing happens until both flags are non-null. For example,
            // SDK true with month cards false reports false, and only both true reports true. If
            // one callback never comes, onPrepareEnd is never called.
            if ((this.m_isPrepare4SdkProductListSuccess != null) && (this.m_isPrepare4MonthCardSuccess != null))
            {
                if (onPrepareEnd != null)
                {
                    onPrepareEnd(this.m_isPrepare4MonthCardSuccess.Value && this.m_isPrepare4SdkProductListSuccess.Value);
                }
            }
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The pipeline context must be in place before InitDataFromIntent, because the mask
            // bits are written into it.
            this.m_currPipeLineCtx = base.GetPipeLineCtx();
            this.InitDataFromIntent(intent as UIIntentCustom);
            this.RegisterPlayCtxEvent();
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            // Unsubscribing here, and in OnPause, stops delivery notifications from restarting the
            // pipeline of a panel that is not running. OnStart and OnResume subscribe again.
            this.UnregisterPlayCtxEvent();
            base.OnStop();
        }

        protected override void OnPause()
        {
            this.UnregisterPlayCtxEvent();
            base.OnPause();
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Puts the main layer back on the scene stack if it has left it, before the base
            // resume runs the pipeline.
            if (base.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(base.MainLayer);
            }
            this.InitDataFromIntent(intent as UIIntentCustom);
            this.RegisterPlayCtxEvent();
            return base.OnResume(intent, onPipelineEnd);
        }

        public override bool OnNewIntent(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Only turns the new intent's parameters into mask bits. The event subscription from
            // start or resume is still in place.
            this.InitDataFromIntent(intent as UIIntentCustom);
            return base.OnNewIntent(intent, onPipelineEnd);
        }

        /// <summary>
        /// A resume reloads the card list, loads per-card icons and rebuilds every card. A pipeline
        /// after a purchase notification reloads the list and icons only. In any other case false
        /// is returned and m_monthCardList keeps its earlier value, which is unset before the first
        /// such pipeline.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            if (base.m_currPipeLineCtx.m_isTaskResume)
            {
                this.EnablePipelineStateMask(PipeLineStateMaskType.NeedLoadDynamicRes);
                this.EnablePipelineStateMask(PipeLineStateMaskType.RefreshAllCard);
                return true;
            }
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.PurchaseMonthCardSuccess))
            {
                this.EnablePipelineStateMask(PipeLineStateMaskType.NeedLoadDynamicRes);
                return true;
            }
            return false;
        }

        protected override void UpdateDataCache()
        {
            // Replaces the whole list. GetMonthCardByIndex and GetMonthCardById read it, so
            // controller indexes match this new order.
            this.m_monthCardList = this.LBMonthCardClient.GetRechargeMonthlyCardList(null);
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // Loads resources on the very first pipeline, or when IsNeedUpdateDataCache has set
            // NeedLoadDynamicRes.
            return (base.m_currPipeLineCtx.m_isInitPipeLine || this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.NeedLoadDynamicRes));
        }

        /// <summary>
        /// The first pipeline loads only the shared item-icon resources. A resume adds icons for
        /// every card. A pipeline after a purchase that is not a resume returns an empty list.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resList = new List<string>();
            if (base.m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resList);
                return resList;
            }
            if (base.m_currPipeLineCtx.m_isTaskResume)
            {
                foreach (LBRechargeMonthlyCard card in this.m_monthCardList)
                {
                    this.CollectDynamicResForMonthCard(resList, card);
                }
            }
            return resList;
        }

        /// <summary>
        /// Adds a card's background, then either its privilege icons or, only when it has no
        /// privileges, its daily reward icons. Reward fields are read by type: for currency P3 is
        /// the item id under the Normal store type, and for items P1 is the store item type and P2
        /// the config id.
        /// </summary>
        private void CollectDynamicResForMonthCard(List<string> resList, LBRechargeMonthlyCard monthCard)
        {
            // The background path is added with no empty check, unlike the other paths.
            resList.Add(monthCard.m_confInfo.BgIconPath);
            if (monthCard.m_confInfo.PriviledgeList.Count > 0)
            {
                foreach (MonthlyCardPriviledgeInfo privillege in monthCard.m_confInfo.PriviledgeList)
                {
                    ConfigDataMonthlyCardPriviledgeTypeInfo configDataMonthlyCardPriviledgeTypeInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataMonthlyCardPriviledgeTypeInfo((int) privillege.PriviledgeType);
                    // A privilege type missing from config gives a null path and is skipped.
                    // Otherwise the icon name is joined to the black market image folder.
                    string path = (configDataMonthlyCardPriviledgeTypeInfo != null) ? CommonUIUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/BlackMarket/", configDataMonthlyCardPriviledgeTypeInfo.IconPath) : null;
                    if ((configDataMonthlyCardPriviledgeTypeInfo != null) && !string.IsNullOrEmpty(path))
                    {
                        resList.Add(path);
                    }
                }
            }
            else if (monthCard.m_confInfo.DailyRewardContent.Count > 0)
            {
                foreach (QuestRewardInfo reward in monthCard.m_confInfo.DailyRewardContent)
                {
                    if (reward.RewardType == QuestRewardType.QuestRewardType_Currency)
                    {
                        string itemIconResFullPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Normal, reward.P3);
                        if (!string.IsNullOrEmpty(itemIconResFullPath))
                        {
                            resList.Add(itemIconResFullPath);
                        }
                    }
                    else if ((reward.RewardType == QuestRewardType.QuestRewardType_BindItem) || (reward.RewardType == QuestRewardType.QuestRewardType_Item))
                    {
                        string str2 = ClientStoreItemBaseHelper.GetItemIconResFullPath((StoreItemType) reward.P1, reward.P2);
                        if (!string.IsNullOrEmpty(str2))
                        {
                            resList.Add(str2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only passes through to the base class.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
        }

        /// <summary>
        /// The base must create the controllers first, then the typed field is set, then the three
        /// click events are hooked. Each event carries a card index into m_monthCardList.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            this.AutomationInitUIControllers();
            this.m_monthCardUIController.EventOnMonthCardBuyButtonClick += new Action<int>(this.OnMonthCardItemBuyButtonClick);
            this.m_monthCardUIController.EventOnMonthCardDailyRewardButtonClick += new Action<int>(this.OnMonthCardItemDailyRewardButtonClick);
            this.m_monthCardUIController.EventOnMonthCardDailyRewardItemClick += new Action<int, ILBStoreItemClient>(this.OnMonthCardItemDailyRewardItemClick);
        }

        private void AutomationInitUIControllers()
        {
            // Guards against an empty controller array. The as-cast leaves the field null if slot
            // 0 holds another type.
            if (base.m_uiCtrlArray.Length >= 1)
            {
                this.m_monthCardUIController = base.m_uiCtrlArray[0] as MonthCardUIController;
            }
        }

        protected override void UpdateView()
        {
            // The immediate flag is read once and used by whichever transition runs. Hide wins if
            // both bits are set. StartTaskWithPrepare sets hide and immediate, so the first view
            // hides with no animation.
            bool isImmeNeedeite = this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsPlayAniImmedite);
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsHide))
            {
                CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[0]);
                // The hide process sits alone inside a parallel container, so the transition is
                // played as one process through PlayUIProcess.
                process.AddChild(this.m_monthCardUIController.GetMainPanelShowOrHideProcess(false, isImmeNeedeite, false));
                base.PlayUIProcess(process, true, null, false);
            }
            else if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShow))
            {
                CommonUIStateEffectProcess process2 = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[0]);
                process2.AddChild(this.m_monthCardUIController.GetMainPanelShowOrHideProcess(true, isImmeNeedeite, false));
                base.PlayUIProcess(process2, true, null, false);
            }
            // Cards are rebuilt from the current list and the loaded resource cache after a resume
            // or a purchase delivery.
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.RefreshAllCard) || this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.PurchaseMonthCardSuccess))
            {
                this.m_monthCardUIController.UpdateMonthCardItemList(this.m_monthCardList, base.m_dynamicResCacheDict);
            }
            // After a daily reward claim only the button states change; the cards themselves are
            // not rebuilt.
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateDailyButton))
            {
                this.m_monthCardUIController.UpdateMonthCardDailyRewardButtonState();
            }
        }

        /// <summary>
        /// Left empty so nothing runs after the view update.
        /// </summary>
        protected override void PostUpdateView()
        {
        }

        private void RegisterPlayCtxEvent()
        {
            ProjectXPlayerContext playerCtx = this.PlayerCtx;
            // Removal in UnregisterPlayCtxEvent works with a new delegate instance because
            // delegates on the same target and method compare equal.
            playerCtx.EventOnRechargeMonthlyCardDeliverNtf += new Action<ulong>(this.OnRechargeMonthCardDeliverNtf);
        }

        private void UnregisterPlayCtxEvent()
        {
            ProjectXPlayerContext playerCtx = this.PlayerCtx;
            playerCtx.EventOnRechargeMonthlyCardDeliverNtf -= new Action<ulong>(this.OnRechargeMonthCardDeliverNtf);
        }

        /// <summary>
        /// Shows the order panel for the delivered order. Its callback refreshes money and reruns
        /// the pipeline with the purchase bit, which reloads the list and rebuilds the cards.
        /// </summary>
        private void OnRechargeMonthCardDeliverNtf(ulong orderInstanceId)
        {
            Debug.Log("MontCardUITask OnRechargeMonthCardDeliverNtf");
            BlackMarkUIHelper.ShowRechargeOrderInfoPanel(orderInstanceId, delegate {
                this.RequestRefreshMoneyInfo();
                this.EnablePipelineStateMask(PipeLineStateMaskType.PurchaseMonthCardSuccess);
                base.StartUpdatePipeLine(null, false, false, true, null);
            });
        }

        /// <summary>
        /// Reached from the subscription panel's buy button. That panel is paused before the
        /// purchase starts. The result only shows a tip; the list refresh comes from the delivery
        /// notification.
        /// </summary>
        private void OnMonthCardSubscriptionBuyBtnClick(LBRechargeMonthlyCard cardItem)
        {
            if (this.m_subscriptionUITask != null)
            {
                this.m_subscriptionUITask.Pause();
            }
            MonthCardPurchaseTask task = new MonthCardPurchaseTask(cardItem);
            task.EventOnPurchaseEnd += delegate (PurchaseRechargeGoodsResult res) {
                if (res != PurchaseRechargeGoodsResult.Success)
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_MonthCardBuyFailedNotifyText, new object[0]);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_MonthCardBuySuccessNotifyText, new object[0]);
                }
            };
            task.Start(null, null);
        }

        /// <summary>
        /// An out-of-range index gives null and the click is ignored. The card's payment type picks
        /// the subscription flow or a direct purchase.
        /// </summary>
        private void OnMonthCardItemBuyButtonClick(int cardIndex)
        {
            LBRechargeMonthlyCard cardById = this.GetMonthCardByIndex(cardIndex);
            if (cardById != null)
            {
                if (cardById.m_confInfo.PaymentType == MonthlyCardPaymentType.MonthlyCardPaymentType_Subscribe)
                {
                    // The subscription task starts under this task's current intent. Clearing its
                    // events before adding the handler keeps repeated opens from stacking
                    // handlers.
                    this.m_subscriptionUITask = MonthCardSubscriptionTask.StartMonthCardSubscriptionTask(base.CurrentIntent, cardById) as MonthCardSubscriptionTask;
                    this.m_subscriptionUITask.UnRegistAllEvent();
                    this.m_subscriptionUITask.EventOnBuyBtnClick += new Action<LBRechargeMonthlyCard>(this.OnMonthCardSubscriptionBuyBtnClick);
                }
                else
                {
                    // One-time purchase: the task only reports success or failure as a tip window.
                    MonthCardPurchaseTask task = new MonthCardPurchaseTask(cardById);
                    task.EventOnPurchaseEnd += delegate (PurchaseRechargeGoodsResult res) {
                        if (res != PurchaseRechargeGoodsResult.Success)
                        {
                            TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_MonthCardBuyFailedNotifyText, new object[0]);
                        }
                        else
                        {
                            TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_MonthCardBuySuccessNotifyText, new object[0]);
                        }
                    };
                    task.Start(null, null);
                }
            }
        }

        /// <summary>
        /// A reward already received shows a tip and sends no request. Otherwise the card's id is
        /// sent to claim the reward.
        /// </summary>
        private void OnMonthCardItemDailyRewardButtonClick(int cardIndex)
        {
            LBRechargeMonthlyCard monthCard = this.GetMonthCardByIndex(cardIndex);
            if (monthCard != null)
            {
                if (monthCard.m_readonlyInfo.m_isDailyRewardReceived)
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_MonthCardDailyRewardAlreadyReceive, new object[0]);
                }
                else
                {
                    RechargeMonthlyCardDailyRewardReceiveReqNetTask receiveTask = new RechargeMonthlyCardDailyRewardReceiveReqNetTask(monthCard.m_readonlyInfo.m_id);
                    receiveTask.EventOnStop += delegate (EllaLio.ZendaNex.Runtime.TaskNs.Task task) {
                        RechargeMonthlyCardDailyRewardReceiveReqNetTask reqTask = task as RechargeMonthlyCardDailyRewardReceiveReqNetTask;
                        // On a network error nothing is shown and nothing is refreshed. A non-zero
                        // result code shows that error. Zero shows the reward tips, and both
                        // non-network cases refresh money and the daily buttons.
                        if (!reqTask.IsNetworkError)
                        {
                            if (reqTask.Result != 0)
                            {
                                TipWindowUITask.ShowTipWindowWithErrorCode(reqTask.Result, true);
                            }
                            else
                            {
                                // Looks the card up again by the id kept on the request, not
                                // through the captured card.
                                this.ShowDailyRewardTipInfo(reqTask.m_monthCardId);
                            }
                            this.RequestRefreshMoneyInfo();
                            this.EnablePipelineStateMask(PipeLineStateMaskType.UpdateDailyButton);
                            base.StartUpdatePipeLine(null, false, false, true, null);
                        }
                    };
                    receiveTask.Start(null, null);
                }
            }
        }

        /// <summary>
        /// The index is checked against the card list, then the index and item go on to the popup
        /// so its position follows the clicked card.
        /// </summary>
        private void OnMonthCardItemDailyRewardItemClick(int cardIndex, ILBStoreItemClient rewardItem)
        {
            LBRechargeMonthlyCard monthCard = this.GetMonthCardByIndex(cardIndex);
            if (monthCard != null)
            {
                if (rewardItem != null)
                {
                    this.ShowItemSimpleInfoPanel(cardIndex, rewardItem);
                }
            }
        }

        /// <summary>
        /// Writes show and animation parameters into the current intent and starts the task again.
        /// InitDataFromIntent turns them into bits and clears them. The current intent must be a
        /// UIIntentCustom.
        /// </summary>
        public void ShowMonthCardPanel(bool immedite, Action<bool> onEnd = null)
        {
            UIIntentCustom currentIntent = this.CurrentIntent as UIIntentCustom;
            currentIntent.SetParam(ParamKeyIsPlayAniImmedite, immedite);
            currentIntent.SetParam(ParamKeyIsShow, true);
            UIManager instance = UIManager.Instance;
            UIIntentCustom intent = currentIntent;
            bool flag = false;
            Action<bool> action = onEnd;
            instance.StartUITask(intent, flag, false, null, action);
        }

        /// <summary>
        /// A task that is not running reports true at once. A running task pauses the subscription
        /// panel, plays the hide process, and pauses itself in the callback before passing on the
        /// result. Without a controller it pauses at once and reports true.
        /// </summary>
        public void HideMonthCardPanel(bool immedite, Action<bool> onEnd)
        {
            if (this.State != EllaLio.ZendaNex.Runtime.TaskNs.Task.TaskState.Running)
            {
                if (onEnd != null)
                {
                    onEnd(true);
                }
            }
            else if (this.m_monthCardUIController != null)
            {
                if (this.m_subscriptionUITask != null)
                {
                    this.m_subscriptionUITask.Pause();
                }
                UIProcess process = this.m_monthCardUIController.GetMainPanelShowOrHideProcess(false, immedite, false);
                base.PlayUIProcess(process, true, delegate (UIProcess p, bool result) {
                    this.Pause();
                    if (onEnd != null)
                    {
                        onEnd(result);
                    }
                }, false);
            }
            else
            {
                Debug.LogWarning("MonthCardUITask.HideMonthCardPanel m_monthCardUIController==null");
                this.Pause();
                if (onEnd != null)
                {
                    onEnd(true);
                }
            }
        }

        /// <summary>
        /// Reads the bit for this state from the current pipeline context, so bits last only for
        /// that pipeline.
        /// </summary>
        private bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return base.m_currPipeLineCtx.IsNeedUpdate((int) state);
        }

        private void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            base.m_currPipeLineCtx.AddUpdateMask((int) state);
        }

        /// <summary>
        /// Each parameter that is true becomes a mask bit and is set back to false. An intent used
        /// again, as in ShowMonthCardPanel, then does not repeat old requests.
        /// </summary>
        private void InitDataFromIntent(UIIntentCustom intent)
        {
            if (intent.GetStructParam<bool>(ParamKeyIsShow))
            {
                this.EnablePipelineStateMask(PipeLineStateMaskType.IsShow);
                intent.SetParam(ParamKeyIsShow, false);
            }
            if (intent.GetStructParam<bool>(ParamKeyIsHide))
            {
                this.EnablePipelineStateMask(PipeLineStateMaskType.IsHide);
                intent.SetParam(ParamKeyIsHide, false);
            }
            if (intent.GetStructParam<bool>(ParamKeyIsPlayAniImmedite))
            {
                this.EnablePipelineStateMask(PipeLineStateMaskType.IsPlayAniImmedite);
                intent.SetParam(ParamKeyIsPlayAniImmedite, false);
            }
        }

        /// <summary>
        /// The popup opens only when none exists or it shows a different item, so clicking the same
        /// item again does nothing. The position is taken before the switch request and captured
        /// for the callback.
        /// </summary>
        private void ShowItemSimpleInfoPanel(int cardIndex, ILBStoreItemClient itemInfo)
        {
            StoreItemType itemType = itemInfo.GetItemType();
            int itemConfigId = ClientStoreItemBaseHelper.GetItemConfigId(itemType, itemInfo.GetConfigInfo<object>());
            if ((this.m_itemSimpleInfoUITask == null) || !this.m_itemSimpleInfoUITask.IsTheSameItem(itemType, itemConfigId))
            {
                Vector3 pos = this.m_monthCardUIController.GetItemSimpleInfoPanelLocation(cardIndex);
                this.RequestSwitchTask(delegate (UIIntent intent) {
                    string activeIconName = "OnlyDetail";
                    // Items without detail info get the "NoButton" layout; all others get
                    // "OnlyDetail".
                    if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(itemInfo))
                    {
                        activeIconName = "NoButton";
                    }
                    this.m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(itemInfo, intent, true, pos, activeIconName, ItemSimpleInfoUITask.PositionType.UseInput, false, null, null, true, true, true);
                    if (this.m_itemSimpleInfoUITask != null)
                    {
                        // Clearing old events first means this task's handler is the popup's only
                        // EventOnEnterAnotherTask subscriber.
                        this.m_itemSimpleInfoUITask.UnregisterAllEvent();
                        this.m_itemSimpleInfoUITask.EventOnEnterAnotherTask += new Action<string>(this.OnItemSimpleInfoUITaskEnterAnotherUITask);
                    }
                });
            }
        }

        /// <summary>
        /// When the popup moves on to another task, the enclosing panel is paused with its
        /// animation and no follow-up action.
        /// </summary>
        private void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            this.PauseBlackMarketPanel(null, false);
        }

        /// <summary>
        /// Out-of-range indexes give null instead of throwing; with three cards, index 3 or -1
        /// returns null.
        /// </summary>
        private LBRechargeMonthlyCard GetMonthCardByIndex(int index)
        {
            if ((index < 0) || (index >= this.m_monthCardList.Count))
            {
                return null;
            }
            return this.m_monthCardList[index];
        }

        /// <summary>
        /// Linear search that returns the first card with a matching id, or null.
        /// </summary>
        private LBRechargeMonthlyCard GetMonthCardById(int id)
        {
            foreach (LBRechargeMonthlyCard card in this.m_monthCardList)
            {
                if (card.m_readonlyInfo.m_id == id)
                {
                    return card;
                }
            }
            return null;
        }

        /// <summary>
        /// Shows one tip window per daily reward, using a string-table format. For currency, P1 is
        /// the currency type and P2 the amount, so a reward shows as "name  amount" with two
        /// spaces.
        /// </summary>
        private void ShowDailyRewardTipInfo(int monthCardId)
        {
            LBRechargeMonthlyCard monthCardById = this.GetMonthCardById(monthCardId);
            if (monthCardById != null)
            {
                string format = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_PickDropBoxItemSuccess, new object[0]);
                foreach (QuestRewardInfo curr in monthCardById.m_confInfo.DailyRewardContent)
                {
                    if (curr.RewardType == QuestRewardType.QuestRewardType_Currency)
                    {
                        string itemInfomationStr = string.Format("{0}  {1}", StringFormatUtil.GetCurrencyTypeName((CurrencyType) curr.P1), curr.P2);
                        TipWindowUITask.ShowTipWindow(string.Format(format, itemInfomationStr));
                    }
                    else if ((curr.RewardType == QuestRewardType.QuestRewardType_BindItem) || (curr.RewardType == QuestRewardType.QuestRewardType_Item))
                    {
                        TipWindowUITask.ShowTipWindow(string.Format(format, SolarSystemUIHelper.GetDropBoxItemDescStr((StoreItemType) curr.P1, curr.P2, curr.P3)));
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when no subscriber is attached, and PauseBlackMarketPanel and
        /// RequestRefreshMoneyInfo behave the same way.
        /// </summary>
        protected void RequestSwitchTask(Action<UIIntent> onRequestEndAction)
        {
            if (this.EventOnRequestSwitchTask != null)
            {
                this.EventOnRequestSwitchTask(onRequestEndAction);
            }
        }

        protected void PauseBlackMarketPanel(Action evntAfterPause, bool isIgnoreAnim = false)
        {
            if (this.EventOnRequestBlackMarketManagerUIPause != null)
            {
                this.EventOnRequestBlackMarketManagerUIPause(evntAfterPause, isIgnoreAnim);
            }
        }

        protected void RequestRefreshMoneyInfo()
        {
            if (this.EventOnRequestRefreshMoneyInfo != null)
            {
                this.EventOnRequestRefreshMoneyInfo();
            }
        }

        /// <summary>
        /// Reads the SDK interface from the current player context on every access, without caching
        /// it.
        /// </summary>
        private LogicBlockClientSdkInterface LBSdkInterface
        {
            get
            {
                return (GameManager.Instance.PlayerContext as EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext).GetLBSdkInterface();
            }
        }

        private LogicBlockRechargeMonthlyCardClient LBMonthCardClient
        {
            get
            {
                // The as-cast gives null if the logic block is of another client type.
                return ((GameManager.Instance.PlayerContext as EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext).GetLBRechargeMonthlyCard() as LogicBlockRechargeMonthlyCardClient);
            }
        }

        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return (GameManager.Instance.PlayerContext as ProjectXPlayerContext);
            }
        }

        /// <summary>
        /// Returns the fixed descriptors from which the base class loads the prefab layer and
        /// attaches the controller.
        /// </summary>
        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                return this.m_layerDescArray;
            }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return this.m_uiCtrlDescArray;
            }
        }
    }
}
