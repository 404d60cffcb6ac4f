/*
 * Runs the pop-up editor for guild trade orders. Depending on the intent mode, it creates a
 * purchase order, edits or deletes an existing purchase order, or creates a transport order from a
 * purchase order. The static start helpers pack the caller's data into a returnable intent.
 * ClearContextOnIntentChange copies that data into fields, and UpdateView passes them to the edit
 * controller for the current mode. Button events from the controller start network tasks. On
 * success or cancel, PauseAndReturn pauses this task and returns to the previous intent with a
 * result value; success results refresh guild currency info first.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Scene;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Uses one layout-root edit controller and a revocation confirm panel, both on the PopUI
    /// layer. Every user action reaches this task as an event from the edit controller.
    /// </summary>
    public sealed class GuildTradeOrderEditUITask : UITaskBase
    {
        /// <summary>
        /// Raised only by relaying the edit controller's add-money event. This task does nothing
        /// else with it, so any effect depends on outside subscribers.
        /// </summary>
        public event Action<GuildTradeOrderInfo> EventOnAddTradeMoneyBtnClick;
        /// <summary>
        /// Filled from the intent only in transport mode. It is passed to the controller together
        /// with the purchase info.
        /// </summary>
        private List<GuildTradePortExtraInfo> m_cacheGuildTradePortExtraInfoList;

        /// <summary>
        /// The chosen value is stored on the previous task's intent under
        /// ParamKey_GuildTradeOrderEditResult so the calling UI can react.
        /// </summary>
        public enum GuildTradeOrderEditResult
        {
            None,
            Cancel,    // 取消当前操作。
            Error,    // 操作遇到错误。
            CreatePurchaseOrderSuccess,    // 创建购物单成功。
            EditPurchaseOrderSuccess,    // 编辑购物单成功。
            DeletePurchaseOrderSuccess,    // 删除购物单成功。
            CreateTransportOrderSuccess,    // 创建物流单成功。
        }

        /// <summary>
        /// Carried in GuildTradeOrderInfo and passed back by the controller when the title detail
        /// panel is toggled.
        /// </summary>
        public enum GuildTradeOrderEditMode
        {
            CreatePurchaseOrder,
            ModifyPurchaseOrder,
            CreateTransportOrder,
        }

        /// <summary>
        /// A plain data holder the caller passes as preOrderInfo. It is handed unchanged to the
        /// controller's create or edit view, and the controller sends it back with the add-money
        /// event.
        /// </summary>
        public class GuildTradeOrderInfo
        {
            public GuildTradeOrderEditMode m_editMode;
            public ulong m_amount;
            public int m_curPortIndex;
            public ulong m_price;
            public ulong m_totalMoney;
            public int m_curDropdownIndex;
        }

        /// <summary>
        /// This key is written on the returning intent, not read here.
        /// </summary>
        public const string ParamKey_GuildTradeOrderEditResult = "GuildTradeOrderEditResult";


        public const string ParamKey_GuildTradeItemConfigList = "GuildTradeItemConfigList";
        private List<ConfigDataNormalItemInfo> m_itemInfoConfigList;

        public const string ParamKey_GuildTradePurchaseInfo = "GuildTradePurchaseInfo";
        /// <summary>
        /// Read with GetStructParam in create-purchase mode only. It is the solar system id sent
        /// with the purchase order create request.
        /// </summary>
        private int m_guildTradePortLocateSolarSystemId;
        /// <summary>
        /// Set in modify and transport modes from the same intent key. Its id, solar system id,
        /// version, count and price feed the update, delete and transport requests.
        /// </summary>
        private GuildTradePurchaseInfo m_guildTradePurchaseInfo;

        public const string ParamKey_GuildTradePortInfoList = "GuildTradePortInfoList";

        public const string ParamKey_GuildTradePurchaseOrderTransportLogInfoList = "GuildTradePurchaseOrderTransportLogInfoList";
        private List<GuildTradePurchaseOrderTransportLogInfo> m_guildTradePurchaseOrderTransportLogInfoList;

        public const string ParamKey_GuildTradePortLocateSolarSystemId = "GuildTradePortLocateSolarSystemId";

        /// <summary>
        /// The stored key text is "PreOrderInfo" rather than the constant's name. Any code that
        /// reads or writes this parameter must use the constant.
        /// </summary>
        public const string ParamKey_GuildTradePreOrderInfo = "PreOrderInfo";
        private GuildTradeOrderInfo m_preOrderInfo;

        /// <summary>
        /// The three mode strings are registered in InitlizeBeforeManagerStartIt and compared
        /// against m_currMode and intent.TargetMode.
        /// </summary>
        public const string GuildTradeOrderEditUITaskMode_CreatePurchaseOrder = "CreatePurchaseOrder";

        public const string GuildTradeOrderEditUITaskMode_ModifyPurchaseOrder = "ModifyPurchaseOrder";

        public const string GuildTradeOrderEditUITaskMode_CreateTransportOrder = "CreateTransportOrder";

        public const string TaskName = "GuildTradeOrderEditUITask";

        /// <summary>
        /// Not taken from m_uiCtrlArray. It is copied from the edit controller's own field in
        /// InitAllUIControllers, so it stays null if the edit controller cast fails.
        /// </summary>
        public GuildTradeOrderRevocationConfirmUIController m_guildTradeOrderRevocationConfirmUIController;

        private GuildTradeOrderEditUIController m_guildTradeOrderEditUIController;
        /// <summary>
        /// Index 1 in the controller descriptors below refers to the PopUI entry of this array.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc() { m_layerName = "Tips", m_layerType = typeof(TipLayer)},
            new LayerDesc() { m_layerName = "PopUI", m_layerType = typeof(PopUILayer)}
        };
        /// <summary>
        /// The first entry is the layout root. InitAllUIControllers reads it as m_uiCtrlArray[0],
        /// so reordering these entries breaks that cast.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc { m_layerIndex = 1, m_prefabPath = "GUI/Dynamic_New/Prefabs/Guild/GuildTrade/GuildTradeOrderEditUIPrefab", m_isLayoutRoot = true, m_UICtrlType = typeof(GuildTradeOrderEditUIController) },
            new UIControllerDesc { m_layerIndex = 1, m_prefabPath = "GUI/Dynamic_New/Prefabs/Guild/GuildTrade/GuildTradeOrderRevocationConfirmPanelUIPrefab", m_isLayoutRoot = false, m_UICtrlType = typeof(GuildTradeOrderRevocationConfirmUIController)},
        };

        /// <summary>
        /// The name argument is ignored; the base always receives TaskName, which the intents
        /// created below target.
        /// </summary>
        public GuildTradeOrderEditUITask(string name)
            : base(TaskName)
        {

        }

        /// <summary>
        /// The result is cast with as, so callers get null if the manager returns a different task
        /// type. The preOrderInfo passed here is stored for UpdateView.
        /// </summary>
        public static GuildTradeOrderEditUITask StartGuildTradeOrderEditUITaskForCreatePurchaseOrder(UIIntent returnToIntent, List<ConfigDataNormalItemInfo> itemConfigList, int solarSystemId, GuildTradeOrderInfo preOrderInfo,
            Action<bool> onEnd = null)
        {
            var intent = new UIIntentReturnable(returnToIntent, TaskName, GuildTradeOrderEditUITaskMode_CreatePurchaseOrder);
            intent.SetParam(ParamKey_GuildTradeItemConfigList, itemConfigList);
            intent.SetParam(ParamKey_GuildTradePortLocateSolarSystemId, solarSystemId);
            intent.SetParam(ParamKey_GuildTradePreOrderInfo, preOrderInfo);
            return UIManager.Instance.StartUITask(intent, true, false, null, onEnd) as GuildTradeOrderEditUITask;
        }

        /// <summary>
        /// Same flow as the create helper, but in modify mode with an existing purchase order and
        /// its transport logs.
        /// </summary>
        public static GuildTradeOrderEditUITask StartGuildTradeOrderEditUITaskForEditPurchaseOrder(UIIntent returnToIntent, GuildTradePurchaseInfo guildTradePurchaseInfo, List<GuildTradePurchaseOrderTransportLogInfo> logInfoList, GuildTradeOrderInfo preOrderInfo,
                                                                                                         Action<bool> onEnd = null)
        {
            var intent = new UIIntentReturnable(returnToIntent, TaskName, GuildTradeOrderEditUITaskMode_ModifyPurchaseOrder);
            intent.SetParam(ParamKey_GuildTradePurchaseInfo, guildTradePurchaseInfo);
            intent.SetParam(ParamKey_GuildTradePurchaseOrderTransportLogInfoList, logInfoList);
            intent.SetParam(ParamKey_GuildTradePreOrderInfo, preOrderInfo);
            return UIManager.Instance.StartUITask(intent, true, false, null, onEnd) as GuildTradeOrderEditUITask;
        }

        /// <summary>
        /// Unlike the purchase helpers, this one goes through StartUITaskWithPrepare. That lets
        /// PrepareForStartOrResume run its network request before the task starts, and the method
        /// returns nothing.
        /// </summary>
        public static void StartGuildTradeOrderEditUITaskForCreateTransportOrder(UIIntent returnToIntent, GuildTradePurchaseInfo guildTradePurchaseInfo, List<GuildTradePortExtraInfo> tradePortInfoList,
                                                                                                         Action<bool> onEnd = null)
        {
            var intent = new UIIntentReturnable(returnToIntent, TaskName, GuildTradeOrderEditUITaskMode_CreateTransportOrder);
            intent.SetParam(ParamKey_GuildTradePurchaseInfo, guildTradePurchaseInfo);
            intent.SetParam(ParamKey_GuildTradePortInfoList, tradePortInfoList);
            UIManager.Instance.StartUITaskWithPrepare(intent, null, true, onEnd, null);
        }

        /// <summary>
        /// Only transport mode waits on the network; the other modes report success at once. For
        /// transport mode, onPrepareEnd(false) is reported on a network error or a non-OK result
        /// code, and a non-OK code also shows an error tip.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            if (intent.TargetMode != GuildTradeOrderEditUITaskMode_CreateTransportOrder)
            {
                onPrepareEnd(true);
                return;
            }

            var task = new GetGuildTradePortExtraInfoListNetTask(0);
            task.EventOnStop += delegate (Task t)
            {
                var netTask = t as GetGuildTradePortExtraInfoListNetTask;
                if (netTask == null || netTask.IsNetworkError)
                {
                    onPrepareEnd(false);
                    return;
                }
                int result = netTask.Result;
                if (result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                    onPrepareEnd(false);
                    return;
                }

                onPrepareEnd(true);
            };
            task.Start();
        }

        /// <summary>
        /// Each mode case reads only its own keys. Fields for other modes keep whatever values they
        /// had from an earlier intent.
        /// </summary>
        protected override void ClearContextOnIntentChange(UIIntent newIntent)
        {
            var intent = newIntent as UIIntentCustom;

            object param;
            switch (m_currMode)
            {
                case GuildTradeOrderEditUITaskMode_CreatePurchaseOrder:
                    // When a key is missing, TryGetParam fails and the field keeps its previous
                    // value. When the value has the wrong type, the as cast stores null.
                    if (
                        intent.TryGetParam(ParamKey_GuildTradeItemConfigList,
                            out param))
                        m_itemInfoConfigList = param as List<ConfigDataNormalItemInfo>;
                    // Unlike the TryGetParam reads, these typed getters assign whatever they
                    // return, even if the key is absent.
                    m_guildTradePortLocateSolarSystemId =
                        intent.GetStructParam<int>(ParamKey_GuildTradePortLocateSolarSystemId);

                    m_preOrderInfo = intent.GetClassParam<GuildTradeOrderInfo>(ParamKey_GuildTradePreOrderInfo);
                    break;

                case GuildTradeOrderEditUITaskMode_ModifyPurchaseOrder:
                    if (
                        intent.TryGetParam(ParamKey_GuildTradePurchaseInfo,
                            out param))
                        m_guildTradePurchaseInfo = param as GuildTradePurchaseInfo;
                    if (intent.TryGetParam(ParamKey_GuildTradePurchaseOrderTransportLogInfoList, out param))
                        m_guildTradePurchaseOrderTransportLogInfoList =
                            param as List<GuildTradePurchaseOrderTransportLogInfo>;

                    m_preOrderInfo = intent.GetClassParam<GuildTradeOrderInfo>(ParamKey_GuildTradePreOrderInfo);
                    break;

                case GuildTradeOrderEditUITaskMode_CreateTransportOrder:
                    if (
                        intent.TryGetParam(ParamKey_GuildTradePurchaseInfo,
                            out param))
                        m_guildTradePurchaseInfo = param as GuildTradePurchaseInfo;
                    if (
                        intent.TryGetParam(ParamKey_GuildTradePortInfoList,
                            out param))
                        m_cacheGuildTradePortExtraInfoList = param as List<GuildTradePortExtraInfo>;
                    break;
            }
        }

        /// <summary>
        /// Registers the three modes so the manager accepts intents that target them.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();

            RegisterModesDefine(GuildTradeOrderEditUITaskMode_CreatePurchaseOrder,
                    GuildTradeOrderEditUITaskMode_ModifyPurchaseOrder, GuildTradeOrderEditUITaskMode_CreateTransportOrder);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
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

        /// <summary>
        /// If the main layer has left the scene stack while this task was paused, it is pushed back
        /// before the base resume runs, so the pop-up becomes visible again.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            Debug.Log("TradeUITask OnResume");
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// All data arrives through intent parameters, so there is no data cache to refresh and no
        /// dynamic resources to load.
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
            return false;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            var retList = new List<string>();

            return retList;
        }

        /// <summary>
        /// The handlers are subscribed only when slot 0 really is a
        /// GuildTradeOrderEditUIController. The show and close events for both the tax detail and
        /// the title detail go to one handler each, and the bool argument picks show or hide.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            m_guildTradeOrderEditUIController = m_uiCtrlArray[0] as GuildTradeOrderEditUIController;
            if (m_guildTradeOrderEditUIController != null)
            {
                m_guildTradeOrderRevocationConfirmUIController = m_guildTradeOrderEditUIController.m_guildTradeOrderRevocationConfirmUIController;
                m_guildTradeOrderEditUIController.EventOnOrderEditCloseButtonClick += OnOrderEditCloseButtonClick;
                m_guildTradeOrderEditUIController.EventOnCreatePurchaseOrderYesButtonClick += OnCreatePurchaseOrderYesButtonClick;
                m_guildTradeOrderEditUIController.EventOnEditPurchaseOrderYesButtonClick += OnEditPurchaseOrderYesButtonClick;
                m_guildTradeOrderEditUIController.EventOnDeletePurchaseOrderYesButtonClick += OnDeletePurchaseOrderButtonClick;
                m_guildTradeOrderEditUIController.EventOnCreateTransportOrderYesButtonClick += OnCreateTransportOrderButtonClick;
                m_guildTradeOrderEditUIController.EventOnTaxDetailButtonClick += OnTaxDetailInfoButtonClick;
                m_guildTradeOrderEditUIController.EventOnTaxDetailCloseButtonClick += OnTaxDetailInfoButtonClick;
                m_guildTradeOrderEditUIController.EventOnTitleDetailButtonClick += OnTitleDetailInfoButtonClick;
                m_guildTradeOrderEditUIController.EventOnTitleDetailCloseButtonClick += OnTitleDetailInfoButtonClick;
                m_guildTradeOrderEditUIController.EventOnAddTradeMoneyBtnClick += OnGuildTradeMoneyAddButton;
            }
        }

        /// <summary>
        /// Chooses the controller's view setup from m_currMode, using the fields filled in
        /// ClearContextOnIntentChange for that same mode.
        /// </summary>
        protected override void UpdateView()
        {
            switch (m_currMode)
            {
                case GuildTradeOrderEditUITaskMode_CreatePurchaseOrder:
                    m_guildTradeOrderEditUIController.CreatePurchaseOrder(m_itemInfoConfigList, m_preOrderInfo);
                    break;
                case GuildTradeOrderEditUITaskMode_ModifyPurchaseOrder:
                    m_guildTradeOrderEditUIController.EditPurchaseOrder(m_guildTradePurchaseInfo, m_guildTradePurchaseOrderTransportLogInfoList, m_preOrderInfo);
                    break;
                case GuildTradeOrderEditUITaskMode_CreateTransportOrder:
                    m_guildTradeOrderEditUIController.CreateTransportOrder(m_guildTradePurchaseInfo, m_cacheGuildTradePortExtraInfoList);
                    break;
            }
        }

        protected override void PostUpdateView()
        {
            base.PostUpdateView();
        }

        /// <summary>
        /// Clicks are ignored while IsUIInputEnable is false; otherwise the task returns with the
        /// Cancel result.
        /// </summary>
        private void OnOrderEditCloseButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            PauseAndReturn(GuildTradeOrderEditResult.Cancel);
        }

        /// <summary>
        /// purchaseCount is unsigned, so the first test only catches 0, while the price test
        /// rejects 0 and negative values. For example, price 0 with count 3 shows the
        /// invalid-amount tip and sends nothing.
        /// </summary>
        private void OnCreatePurchaseOrderYesButtonClick(int configId, long purchasePrice, ulong purchaseCount)
        {
            Debug.Log("GuildTradeOrderEditUITask:OnOrderEditYesButtonClick");

            if (purchaseCount <= 0 || purchasePrice <= 0)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildTradeCreateOrderInvalidAmount);
                return;
            }

            var task = new SendGuildTradePurchaseOrderCreateNetTask(m_guildTradePortLocateSolarSystemId,
                StoreItemType.StoreItemType_Normal, configId, (int)purchaseCount, purchasePrice);
            // On a network error or an error code the task stays open with no result, so the
            // player can try again; only an OK result returns.
            task.EventOnStop += delegate (Task t)
            {
                var netTask = t as SendGuildTradePurchaseOrderCreateNetTask;
                if (netTask == null || netTask.IsNetworkError)
                {
                    return;
                }
                int result = netTask.Result;
                if (result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                    return;
                }

                PauseAndReturn(GuildTradeOrderEditResult.CreatePurchaseOrderSuccess);
            };
            task.Start();
        }

        /// <summary>
        /// A new count of 0 is not sent as an update. It goes to the delete flow, which asks for
        /// confirmation first. The update request passes the original order's instance id, solar
        /// system id and version along with the new values.
        /// </summary>
        private void OnEditPurchaseOrderYesButtonClick(GuildTradePurchaseInfo originPurchaseOrderInfo, long newPrice, ulong newCount)
        {
            Debug.Log("GuildTradeOrderEditUITask:OnEditPurchaseOrderYesButtonClick");

            if (newCount <= 0)
            {
                OnDeletePurchaseOrderButtonClick(originPurchaseOrderInfo);
                return;
            }

            var task = new SendGuildTradePurchaseOrderUpdateNetTask(originPurchaseOrderInfo.m_instanceId, originPurchaseOrderInfo.m_solarSystemId,
    (int)newCount, newPrice, originPurchaseOrderInfo.m_version);
            task.EventOnStop += delegate (Task t)
            {
                var netTask = t as SendGuildTradePurchaseOrderUpdateNetTask;
                if (netTask == null || netTask.IsNetworkError)
                {
                    return;
                }
                int result = netTask.Result;
                if (result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                    return;
                }

                PauseAndReturn(GuildTradeOrderEditResult.EditPurchaseOrderSuccess);
            };
            task.Start();
        }

        /// <summary>
        /// The refund shown in the confirm panel is count times price, cast to int; for example, 5
        /// items at price 200 show 1000. Of the callbacks, the first two only play the panel's
        /// reverse and close UI processes. The third sends the delete request and returns only when
        /// it succeeds.
        /// </summary>
        private void OnDeletePurchaseOrderButtonClick(GuildTradePurchaseInfo purchaseOrderInfo)
        {
            Debug.Log("GuildTradeOrderEditUITask:OnDeletePurchaseOrderButtonClick");

            var refund = (int)(purchaseOrderInfo.m_count * purchaseOrderInfo.m_price);
            m_guildTradeOrderRevocationConfirmUIController.Show(refund, delegate
            {
                PlayUIProcess(m_guildTradeOrderRevocationConfirmUIController.GetReverseIntroducePanelUIProcess());

            }, delegate
            {
                PlayUIProcess(m_guildTradeOrderRevocationConfirmUIController.GetCloseIntroducePanelUIProcess());

            }, delegate
            {
                SendGuildTradePurchaseOrderDelete(purchaseOrderInfo.m_instanceId, purchaseOrderInfo.m_solarSystemId, purchaseOrderInfo.m_version, delegate (bool res)
                {
                    if (res)
                    {
                        PauseAndReturn(GuildTradeOrderEditResult.DeletePurchaseOrderSuccess);
                    }
                });
            }, null);
        }

        /// <summary>
        /// Builds the request from the selected port's solar system id, plus the purchase order's
        /// item config id, price, solar system id and instance id. transportNum is not checked here
        /// before sending.
        /// </summary>
        private void OnCreateTransportOrderButtonClick(GuildTradePortExtraInfo guildTradePortExtraInfo, GuildTradePurchaseInfo guildTradePurchaseInfo,
                                                       int transportNum)
        {
            Debug.Log("GuildTradeOrderEditUITask:OnCreateTransportOrderButtonClick");

            var task = new SendGuildTradeTransportCreateNetTask(guildTradePortExtraInfo.m_solarSystemId,
                StoreItemType.StoreItemType_Normal, guildTradePurchaseInfo.m_configId, transportNum, guildTradePurchaseInfo.m_price,
                guildTradePurchaseInfo.m_solarSystemId, guildTradePurchaseInfo.m_instanceId);

            task.EventOnStop += delegate (Task t)
            {
                var netTask = t as SendGuildTradeTransportCreateNetTask;
                if (netTask == null || netTask.IsNetworkError)
                {
                    return;
                }

                int result = netTask.Result;
                if (result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                    return;
                }

                PauseAndReturn(GuildTradeOrderEditResult.CreateTransportOrderSuccess);
            };
            task.Start();
        }

        /// <summary>
        /// Shared by the tax detail show and close events; isShow selects which panel process is
        /// played.
        /// </summary>
        private void OnTaxDetailInfoButtonClick(bool isShow)
        {
            PlayUIProcess(m_guildTradeOrderEditUIController.GetTaxDetailInfoPanelShowOrHideProcess(isShow));
        }

        /// <summary>
        /// Same show/hide pattern for the title detail panel, with the mode passed through so the
        /// controller can pick the matching content.
        /// </summary>
        private void OnTitleDetailInfoButtonClick(GuildTradeOrderEditMode mode, bool isShow)
        {
            PlayUIProcess(m_guildTradeOrderEditUIController.GetTitleDetailInfoPanelShowOrHideProcess(mode, isShow));
        }

        /// <summary>
        /// Success results first request fresh guild currency info. The callback ignores its bool,
        /// so the task pauses and returns even when that request fails. Cancel skips the request
        /// and returns at once.
        /// </summary>
        private void PauseAndReturn(GuildTradeOrderEditResult editResult)
        {
            if (editResult == GuildTradeOrderEditResult.CreatePurchaseOrderSuccess 
                || editResult == GuildTradeOrderEditResult.CreateTransportOrderSuccess
                || editResult == GuildTradeOrderEditResult.DeletePurchaseOrderSuccess 
                || editResult == GuildTradeOrderEditResult.EditPurchaseOrderSuccess)
            {
                SendGuildCurrencyInfoReq(delegate(bool ret)
                {
                    Pause();

                    // These casts assume the intent came from one of the static helpers, whose
                    // UIIntentReturnable carries the caller's intent as PrevTaskIntent. The return
                    // callback does nothing.
                    var curIntent = m_currIntent as UIIntentReturnable;
                    var retIntent = curIntent.PrevTaskIntent as UIIntentCustom;
                    retIntent.SetParam(ParamKey_GuildTradeOrderEditResult, editResult);
                    UIManager.Instance.ReturnUITaskWithPrepare(retIntent, delegate (bool res)
                    {

                    });

                });
            }
            else
            {
                Pause();

                var curIntent = m_currIntent as UIIntentReturnable;
                var retIntent = curIntent.PrevTaskIntent as UIIntentCustom;
                retIntent.SetParam(ParamKey_GuildTradeOrderEditResult, editResult);
                UIManager.Instance.ReturnUITaskWithPrepare(retIntent, delegate (bool res)
                {

                });
            }
        }

        /// <summary>
        /// Relays the controller event outward, doing nothing when no one has subscribed.
        /// </summary>
        private void OnGuildTradeMoneyAddButton(GuildTradeOrderInfo info)
        {
            if (EventOnAddTradeMoneyBtnClick != null)
            {
                EventOnAddTradeMoneyBtnClick(info);
            }
        }

        /// <summary>
        /// Calls onEnd(false) on a network error, and on a non-OK code after showing an error tip;
        /// it calls onEnd(true) otherwise. A null onEnd is allowed.
        /// </summary>
        private void SendGuildCurrencyInfoReq(Action<bool> onEnd)
        {
            GuildCurrencyInfoReqNetTask task = new GuildCurrencyInfoReqNetTask(true);
            task.EventOnStop += (Task task1) =>
            {
                GuildCurrencyInfoReqNetTask result = task1 as GuildCurrencyInfoReqNetTask;
                if (result.IsNetworkError)
                {
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                    return;
                }

                if (result.m_result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result.m_result, true);
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                    return;
                }

                if (onEnd != null)
                {
                    onEnd(true);
                }
            };

            task.Start();
        }

        /// <summary>
        /// On a network error onEnd is never called, so the confirm panel's callback sees no
        /// result. Otherwise onEnd receives true only for an OK code, and an error code also shows
        /// a tip.
        /// </summary>
        private void SendGuildTradePurchaseOrderDelete(ulong instanceId, int solarSystemId, ushort version, Action<bool> onEnd)
        {
            SendGuildTradePurchaseOrderDeleteNetTask task = new SendGuildTradePurchaseOrderDeleteNetTask(instanceId, solarSystemId, version);
            task.EventOnStop += delegate (Task t)
            {
                var netTask = t as SendGuildTradePurchaseOrderDeleteNetTask;
                if (netTask == null || netTask.IsNetworkError)
                {
                    return;
                }

                int result = netTask.Result;
                if (result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                }
                if (onEnd != null)
                {
                    onEnd(result == (int)ErrorCodes.OK);
                }
            };
            task.Start();
        }

        /// <summary>
        /// The base class reads these two properties to build the layers and controllers described
        /// by the arrays above.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }
    }
}
