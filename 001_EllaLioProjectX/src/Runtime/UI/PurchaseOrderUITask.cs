/*
 * Runs a guild purchase-order window for one ship custom template. StartTask puts the template
 * into a returnable intent. PrepareForStartOrResume waits for three network requests before the
 * task goes on, and OnStart or OnResume read the template back from the intent.
 * CollectAllDynamicResForLoad gathers icon paths for the ship and its slot items, with no repeats.
 * UpdateView passes those icons, the guild's money and the template to the one controller and
 * plays its Show effect. Confirming sends the selected orders one request at a time, after a
 * budget check, then plays the Close effect and returns to the previous task.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI {
    public sealed class PurchaseOrderUITask : GuildUITaskBase {
        /// <summary>
        /// Set in OnStart and refreshed in OnResume. Resource collection and UpdateView read its
        /// fields without a null check, so it must be set before they run.
        /// </summary>
        ShipCustomTemplateInfo m_templateInfo;
        /// <summary>
        /// Intent parameter key that StartTask writes and that OnStart and OnResume read.
        /// </summary>
        const string TemplateInfo = "TemplateInfo";
        /// <summary>
        /// Effect state names played on the controller's main panel when the window opens and
        /// closes.
        /// </summary>
        const string Show = "Show";
        const string Close = "Close";

        ItemSimpleInfoUITask m_itemTask;
        private PurchaseOrderFormBoxUIController m_mainCtrl;

        /// <summary>
        /// Single layer; LayerDescIndex 0 in the controller description refers to this entry.
        /// </summary>
        readonly LayerDesc[] m_layerDescArray = new[] {
            new LayerDesc("GuildPurchase", "GuildPurchaseLayer"),
        };
        /// <summary>
        /// Only controller; AutomationInitUIControllers expects it at index 0 of m_uiCtrlArray.
        /// </summary>
        readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[] {
            new UIControllerDesc {
                LayerDescIndex = 0, PrefabPath = "UISceneGuildPurchase/UISceneGuildPurchase/GuildPurchasePanel",
                CtrlFullName = "EllaLio.ProjectX.Runtime.UI.PurchaseOrderFormBoxUIController"
            },
        };

        /// <summary>
        /// Target task name in StartTask; it equals the type name that the constructor passes to
        /// the base, and the constructor's own name argument is not used.
        /// </summary>
        public const string TaskName = "PurchaseOrderUITask";
        
        public PurchaseOrderUITask(string name) : 
            base(typeof(PurchaseOrderUITask).Name) {
        }

        public static void StartTask(UIIntent preIntent, ShipCustomTemplateInfo templateInfo) {
            // A returnable intent keeps preIntent so CloseWindow can go back to it.
            var intent = new UIIntentReturnable(preIntent, TaskName);
            intent.SetParam(TemplateInfo, templateInfo);
            UIManager.Instance.StartUITaskWithPrepare(intent);
        }

        /// <summary>
        /// Each request callback sets its own flag and then checks the other two. Whichever of the
        /// three finishes last sees all flags set and calls onPrepareEnd(true). The responses are
        /// not inspected, and onPrepareEnd is never called with false here.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd) {
            bool listReqComplete = false; // 订单信息
            bool priceReqComplete = false; // 价格
            bool storeInfoReqComplete = false; // 公会仓库
            var storeReqTask = new GuildItemStoreInfoReqNetTask();
            // The stop handler is attached before Start, so the store request reports through it
            // like the other two.
            storeReqTask.EventOnStop += task => {
                storeInfoReqComplete = true;
                if (listReqComplete && priceReqComplete && onPrepareEnd != null) {
                    onPrepareEnd.Invoke(true);
                }
            };
            storeReqTask.Start();
            GuildPurchaseAuctionIdAndPriceListReqNetTask.StartTask(res => {
                priceReqComplete = true;
                if (listReqComplete && storeInfoReqComplete && onPrepareEnd != null) {
                    onPrepareEnd.Invoke(true);
                }
            });
            GuildPurchaseOrderListReqNetTask.StartTask(res => {
                listReqComplete = true;
                if (priceReqComplete && storeInfoReqComplete && onPrepareEnd != null) {
                    onPrepareEnd.Invoke(true);
                }
            });
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd) {
            // Reads the template that StartTask stored under the TemplateInfo key.
            m_templateInfo = ((UIIntentCustom)intent).GetClassParam<ShipCustomTemplateInfo>(TemplateInfo);
            return base.OnStart(intent, onPipelineEnd);
        }
        
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd) {
            // Pushes the main layer back when it is no longer in the scene stack, so the window
            // shows again on resume.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack) {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            // If the resuming intent carries a different template object, it replaces the cached
            // one, so the next resource collection and view use it.
            if (m_templateInfo !=
                ((UIIntentCustom) intent).GetClassParam<ShipCustomTemplateInfo>(TemplateInfo)) {
                m_templateInfo = ((UIIntentCustom) intent).GetClassParam<ShipCustomTemplateInfo>(TemplateInfo);
            }
            return base.OnResume(intent, onPipelineEnd);
        }
        
        protected override void OnStop() {
            // Clears the controller's events before the base stop runs.
            m_mainCtrl.ResetEvents();
            base.OnStop();
        }

        protected override void OnPause() {
            base.OnPause();
        }

        /// <summary>
        /// No cache update is needed; the data comes from the prepare requests and the player
        /// context.
        /// </summary>
        protected override bool IsNeedUpdateDataCache() {
            return false;
        }

        protected override void UpdateDataCache() {
            
        }

        /// <summary>
        /// Returning true makes the base call CollectAllDynamicResForLoad.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes() {
            return true;
        }

        protected override List<string> CollectAllDynamicResForLoad() {
            var resList = new List<string>();
            // Common item icon resources are added only on the init pipeline; resumes add only the
            // template's icons.
            if (m_currPipeLineCtx.m_isInitPipeLine) {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resList);
            }

            // A path is added only when non-null and not already listed. For example, two high
            // slots holding the same item add its icon once.
            var shipIconPath = TradeItemIconPath(StoreItemType.StoreItemType_Ship, m_templateInfo.m_shipConfId);
            if (shipIconPath != null && !resList.Contains(shipIconPath)) {
                resList.Add(shipIconPath);
            }

            // High slots give both the item icon and the ammo icon. Middle and low slot ids are
            // looked up as equipment.
            foreach (var slotInfo in m_templateInfo.m_highSlot) {
                var iconPath0 = TradeItemIconPath(slotInfo.ItemType, slotInfo.ItemId);
                if (iconPath0 != null && !resList.Contains(iconPath0)) {
                    resList.Add(iconPath0);
                }
                var iconPath1 = TradeItemIconPath(slotInfo.AmmoItemType, slotInfo.AmmoItemId);
                if (iconPath1 != null && !resList.Contains(iconPath1)) {
                    resList.Add(iconPath1);
                }
            }

            foreach (var itemId in m_templateInfo.m_middleSlot) {
                var iconPath2 = TradeItemIconPath(StoreItemType.StoreItemType_Equip, itemId);
                if (iconPath2 != null && !resList.Contains(iconPath2)) {
                    resList.Add(iconPath2);
                }
            }

            foreach (var itemId in m_templateInfo.m_lowSlot) {
                var iconPath3 = TradeItemIconPath(StoreItemType.StoreItemType_Equip, itemId);
                if (iconPath3 != null && !resList.Contains(iconPath3)) {
                    resList.Add(iconPath3);
                }
            }
            
            return resList;
        }

        /// <summary>
        /// Looks up the item's config data by type and id, then resolves the icon's full resource
        /// path from that data.
        /// </summary>
        static string TradeItemIconPath(StoreItemType itemType, int itemId) {
            var info = ClientStoreItemBaseHelper.GetItemConfigData(itemType, itemId);
            return ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(itemType, info);
        }
        
        protected override void InitAllUIControllers() {
            base.InitAllUIControllers();
            AutomationInitUIControllers();
        }
        
        /// <summary>
        /// The four buttons and the item-detail event are wired only when the first controller is a
        /// PurchaseOrderFormBoxUIController.
        /// </summary>
        void AutomationInitUIControllers() {
            if (m_uiCtrlArray.Length > 0) {
                m_mainCtrl = m_uiCtrlArray[0] as PurchaseOrderFormBoxUIController;
                if (m_mainCtrl != null) {
                    m_mainCtrl.SetButtonClickListener("m_infoBtn", OnTipsInfoOpen);
                    m_mainCtrl.SetButtonClickListener("m_backImgBtn", OnTipsInfoClose);
                    m_mainCtrl.SetButtonClickListener("m_confirmBtn", OnNewOrderConfirm);
                    m_mainCtrl.SetButtonClickListener("m_cancelBtn", OnNewOrderCancel);
                    RegisterEvents();
                }
            }
        }

        protected override void UpdateView() {
            if (m_mainCtrl != null) {
                var guildCurrency = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBGuild()
                    .GetGuildCurrency();
                // Shows the guild's trade money, then fills the form from the template, the player
                // context and the loaded icon cache.
                m_mainCtrl.m_totalGuildMoney.SetNumber(guildCurrency.m_tradeMoney);
                m_mainCtrl.SetContent(m_templateInfo, (ProjectXPlayerContext)GameManager.Instance.PlayerContext, m_dynamicResCacheDict);
                
                var showEffect = UIProcessFactory.CreateCommonUIStateEffectProcess(
                    UIProcess.ProcessExecMode.Serial,
                    new UIPlayingEffectInfo(m_mainCtrl.m_mainPanel, Show));
                PlayUIProcess(showEffect);
            }
        }
        
        protected override void PostUpdateView() {
            
        }
        
        void OnTipsInfoOpen(UIControllerBase ctrl) {
            ((PurchaseOrderFormBoxUIController)ctrl).SetInfoTipsState(true);
        }
        
        void OnTipsInfoClose(UIControllerBase ctrl) {
            ((PurchaseOrderFormBoxUIController)ctrl).SetInfoTipsState(false);
        }

        void OnNewOrderConfirm(UIControllerBase ctrl) {
            // Only entries with a count above zero become orders; each key and value pass
            // unchanged as the two arguments of the create request.
            var orders = new Queue<KeyValuePair<int, int>>();
            foreach (var kv in m_mainCtrl.m_selectedItemCount) {
                if (kv.Value > 0) {
                    orders.Enqueue(kv);
                }
            }
            OperateOrderQueue(orders);
        }

        void OperateOrderQueue(Queue<KeyValuePair<int, int>> orders) {
            // With nothing selected, the window just closes.
            if (orders.Count == 0) {
                CloseWindow();
            } else {
                var player = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                // Projected cost is the new total plus, for each existing order, its price times
                // its remaining count. A price of -1 falls back to the config market price. For
                // example, a new total of 500 and one existing order with 3 left at 100 gives 800;
                // against 700 trade money, the warning box appears.
                long newTotalPrice = m_mainCtrl.m_totalPrice.IntValue;
                var orderList = player.GetLBGuild().GetGuildPurchaseOrderListInfo();
                foreach (var info in orderList) {
                    long price = player.GetLBGuild().GetGuildPrice(info.m_auctionItemId);
                    if (price == -1) {
                        var auctionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAuctionItemInfo(info.m_auctionItemId);
                        if (auctionInfo != null) {
                            price = auctionInfo.MarketPrice;
                        }
                    }
                    newTotalPrice += price * info.m_restItemCount;
                }
                if (newTotalPrice > (long)player.GetLBGuild().GetGuildCurrency().m_tradeMoney) {
                    var tips = StringFormatUtil.GetStringInStringTableWithId(
                        StringTableId.StringTableId_GuildMoneyLessThanToPay);
                    // The message box callback still sends every order, then closes.
                    MsgBoxUITask.ShowMsgBox(tips, true, () => {
                        SendOrder(orders, CloseWindow);
                    });
                } else {
                    SendOrder(orders, CloseWindow);
                }
            }
        }
        /// <summary>
        /// Sends orders one by one. Each create request's callback calls SendOrder again with the
        /// same queue, so the next request starts only after the previous one answers. The callback
        /// does not look at res. When the queue is empty, it shows the confirmation tip and then
        /// runs onEnd.
        /// </summary>
        void SendOrder(Queue<KeyValuePair<int, int>> orders, Action onEnd) {
            if (orders.Count > 0) {
                var order = orders.Dequeue();
                GuildPurchaseOrderCreateReqNetTask.StartTask(order.Key, order.Value, (res) => {
                    SendOrder(orders, onEnd);
                });
            } else {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(
                    StringTableId.StringTableId_GuildPurchaseConfirmed));
                onEnd?.Invoke();
            } 
        }
        void OnNewOrderCancel(UIControllerBase ctrl) {
            CloseWindow();
        }

        /// <summary>
        /// Plays the Close effect first; the task stops and returns only if that process reports
        /// success.
        /// </summary>
        void CloseWindow() {
            var closeEffect = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Serial,
                new UIPlayingEffectInfo(m_mainCtrl.m_mainPanel, Close));
            PlayUIProcess(closeEffect, true, (proc, res) => {
                if (res) {
                    Stop();
                    // Returns only when the current intent is returnable, as one from StartTask
                    // is.
                    var ret = CurrentIntent as UIIntentReturnable;
                    if (ret != null) {
                        UIManager.Instance.ReturnUITask(ret.PrevTaskIntent);
                    }
                }
            });
        }
        
        /// <summary>
        /// ResetEvents runs before the handler is attached.
        /// </summary>
        void RegisterEvents() {
            m_mainCtrl.ResetEvents();
            m_mainCtrl.OnItemDetailOpen += OnItemDetailOpen; // 创建订单时查看物品详情
        }

        void UnregisterEvents() {
            m_mainCtrl.OnItemDetailOpen -= OnItemDetailOpen; 
        }
        
        void OnItemDetailOpen(FakeLBStoreItem item, Vector3 tipsPosition) {
            // Reuses the open tip when it shows the same item type and config id; otherwise it
            // starts a new tip task. The detail mode depends on whether the item has detail info.
            if (m_itemTask == null || !m_itemTask.IsTheSameItem(item.GetItemType(), item.GetConfgId())) {
                m_itemTask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(item, CurrentIntent, true, tipsPosition, 
                    ClientStoreItemBaseHelper.IsItemHasDetailInfo(item) ? "OnlyDetail" : "NoButton",ItemSimpleInfoUITask.PositionType.UseInput,
                    false, null, null, true, true, true);
                // Clears the new tip task's events, then pauses this task when the tip moves on to
                // another task.
                m_itemTask.UnregisterAllEvent();
                m_itemTask.EventOnEnterAnotherTask += taskName => {
                    Pause();
                };
            }
        }

        /// <summary>
        /// Layer and controller descriptions the base class uses to build the UI.
        /// </summary>
        protected override LayerDesc[] LayerDescArray => m_layerDescArray;

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray => m_uiCtrlDescArray;
    }
}
