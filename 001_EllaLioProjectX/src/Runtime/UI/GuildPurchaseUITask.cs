/*
 * Runs the guild purchase-order screen: listing the guild's buy orders, creating, changing and
 * cancelling them, and selling items into them. StartTask opens the screen only when a guild
 * exists. PrepareForStartOrResume then fetches the order list, prices, item store and guild money
 * before the UI pipeline runs. IsNeedLoadDynamicRes and CollectAllDynamicResForLoad choose the
 * icons to load, and UpdateView redraws through GuildPurchaseUIController, whose events are routed
 * to the order handlers here. Each handler sends a net request and, when the reply arrives,
 * redraws the product list from the guild's cached order list, but only while m_mainCtrl.IsOpened
 * is true.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ZendaNex.Runtime.TaskNs;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildPurchaseUITask : GuildUITaskBase
    {
        GuildPurchaseUIController m_mainCtrl;
        /// <summary>
        /// Maps each guild purchase category to the NpcShopItemType ids shown under it. It is built
        /// once, in CollectNpcItemCategroy2TypeDic, and passed to the controller's menu.
        /// </summary>
        Dictionary<NpcShopItemCategory, List<int>> m_productCatagory2TypeDic;
        /// <summary>
        /// Holds the item tip task opened by the last icon click. A second click on the same item
        /// only clears this field instead of opening another tip.
        /// </summary>
        ItemSimpleInfoUITask m_itemSimpleInfoUITask;
        /// <summary>
        /// Zero means the screen lists the guild's existing orders. Any other value lists the
        /// purchasable auction items of that type, both when choosing icons in
        /// CollectAllDynamicResForLoad and when the selection changes.
        /// </summary>
        public NpcShopItemType SelectedShopItemType {
            get; set;
        }
        public GuildPurchaseUITask(string name):base(typeof(GuildPurchaseUITask).Name)
        {
        }
        public event Action<GuildPurchaseUITask> OnReturnToPrevTask;
        const string Show = "Show";
        const string Close = "Close";
        /// <summary>
        /// One UI layer, loaded from the prefab path, which holds the whole screen.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[1] {
            new LayerDesc{ m_layerName = UILayerNames.KttXTaskLayer,
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/Purchase/GuildPurchaseUIPrefab.prefab", m_isUILayer = true }
        };
        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        /// <summary>
        /// One controller, attached at the layer root. AutomationInitUIControllers reads it back as
        /// m_uiCtrlArray[0].
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[1] {
            new UIControllerDesc{ m_layerName = UILayerNames.KttXTaskLayer, m_attachPath = "./", m_ctrlName = "GuildPurchaseUIController",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildPurchaseUIController") }
        };
        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }
        public const string TaskName = "GuildPurchaseUITask";
        /// <summary>
        /// Opens the screen only if the player context is a ProjectXPlayerContext and the player
        /// has a guild. Otherwise nothing starts, and neither onPrepareEnd nor onPipelineEnd is
        /// invoked. With a previous intent, the intent is returnable, so CloseWindow can hand
        /// control back to that task.
        /// </summary>
        public static void StartTask(UIIntent prevIntent, Action<bool> onPrepareEnd, Action<bool> onPipelineEnd = null)
        {
            if((GameManager.Instance.PlayerContext as ProjectXPlayerContext) != null && (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBGuild().GetSelfGuild() != null)
            {
                UIIntent intent = prevIntent == null
                   ? new UIIntent(TaskName)
                   : new UIIntentReturnable(prevIntent, TaskName);
                UIManager.Instance.StartUITaskWithPrepare(
                    intent,
                    onPrepareEnd, true, onPipelineEnd);
            }         
        }

        /// <summary>
        /// This is a deferred LINQ query over the auction config, filtered to IsGuildPurchase
        /// entries. It is evaluated again each time it is enumerated, so every RefreshProductList
        /// call and icon collection walks the config anew.
        /// </summary>
        IEnumerable<KeyValuePair<int, ConfigDataAuctionItemInfo>> m_itemInfo = null;

        /// <summary>
        /// Preparation chains two stages. RequestData waits for its three requests, and only then
        /// is the guild money fetched. onPrepareEnd always receives true, whatever the money reply
        /// holds.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            RequestData(() =>
            {
                // The money line shows the guild's wallet, asked for with the orders.
                GuildStoreUITask.SendGuildMoneyInfoReq(res =>
                {
                    if (onPrepareEnd != null)
                    {
                        onPrepareEnd(true);
                    }
                }, true, true);
            });
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The 3D layer blur is on while the screen is active and off when it stops or pauses,
            // so each start or resume turns it back on.
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            // ResetEvents runs before the base stop, while m_mainCtrl is still set.
            m_mainCtrl.ResetEvents();
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();
        }

        protected override void OnPause()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnPause();
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // A layer popped during a pause is pushed back before the base resume, so the screen
            // is in the scene stack again when it is redrawn.
            if(MainLayer.State!=SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnResume(intent, onPipelineEnd);
        }

        #region UpdatePipeLine 回调

        /// <summary>
        /// Set when the order list or the filters change. UpdateView consumes it by redrawing the
        /// list and clearing it.
        /// </summary>
        bool m_needRefreshList = false;
        /// <summary>
        /// The last order-list update time this task has seen. It starts at DateTime.MinValue, so
        /// the first comparison with any real update time marks the list for refresh.
        /// </summary>
        DateTime m_cachePurchaseOrderListUpdateTime = new DateTime();

        /// <summary>
        /// 请求数据
        /// </summary>
        private void RequestData(Action callBack)
        {
            if(m_itemInfo == null)
                m_itemInfo = from item in ConfigDataLoader.GetAllConfigDataAuctionItemInfo() where item.Value.IsGuildPurchase select item;
            if (m_productCatagory2TypeDic == null)
            {
                CollectNpcItemCategroy2TypeDic();
            }
            bool listReqComplete = false;
            bool priceReqComplete = false;
            bool storeInfoReqComplete = false;
            GuildPurchaseOrderListReqNetTask.StartTask((res) =>
            {
                listReqComplete = true;
                if (priceReqComplete && storeInfoReqComplete)
                {
                    if (callBack != null)
                    {
                        callBack();
                    }
                }
            });
            GuildPurchaseAuctionIdAndPriceListReqNetTask.StartTask((res) =>
            {
                priceReqComplete = true;
                if (listReqComplete && storeInfoReqComplete)
                {
                    if (callBack != null)
                    {
                        callBack();
                    }
                }
            });
            // The store-info task is created by hand and reports through EventOnStop rather than a
            // result callback. The handler must be attached before Start.
            GuildItemStoreInfoReqNetTask itemStoreInfoReqTask = new GuildItemStoreInfoReqNetTask(false);
            itemStoreInfoReqTask.EventOnStop += (Task task) =>
            {
                storeInfoReqComplete = true;
                if (listReqComplete && priceReqComplete)
                {
                    if (callBack != null)
                    {
                        callBack();
                    }
                }
            };
            itemStoreInfoReqTask.Start();
        }

        /// <summary>
        /// All data is fetched during preparation, so the pipeline never refreshes a data cache
        /// itself.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return false;
        }

        protected override void UpdateDataCache()
        {

        }

        /// <summary>
        /// Dynamic resources are reloaded on the first pipeline, or when the guild's order list has
        /// a newer update time than the cached one. Example: the cache holds 10:00 and the guild
        /// reports 10:05. The flag is set, the cache becomes 10:05, and a second call with 10:05 no
        /// longer sets it. The flag is also set externally by the filter and type handlers.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            LogicBlockGuildClient lbGuild = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBGuild();
            if (m_cachePurchaseOrderListUpdateTime < lbGuild.LastPurchaseOrderListUpdateTime)
            {
                m_needRefreshList = true;
                m_cachePurchaseOrderListUpdateTime = lbGuild.LastPurchaseOrderListUpdateTime;
            }
            return (m_currPipeLineCtx.m_isInitPipeLine || m_needRefreshList);
        }

        /// <summary>
        /// Category icons and common item resources load only on the first pipeline. Item icons
        /// depend on SelectedShopItemType: zero loads the icon of each current order's item,
        /// skipping orders whose auction id has no config. Other values load icons for the
        /// guild-purchasable items of that type. Paths are deduplicated with List.Contains, so two
        /// orders for the same item add one path.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);
                StoreItemUIHelper.CollectCommonItemInfoCommonResPath(resPathList);
                // 分类的icon
                var categoryInfoArray = ConfigDataLoader.GetAllConfigDataNpcShopItemCategoryInfo();
                foreach (var categoryInfoKeyValue in categoryInfoArray)
                {
                    string iconRes = categoryInfoKeyValue.Value.IconRes;
                    if (!string.IsNullOrEmpty(iconRes))
                    {
                        string resFullPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/", iconRes);
                        resPathList.Add(resFullPath);
                    }
                }
            }
            if (SelectedShopItemType == 0)
            {
                List<GuildPurchaseOrderInfo> orderList = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBGuild().GetGuildPurchaseOrderListInfo();
                foreach (GuildPurchaseOrderInfo info in orderList)
                {
                    ConfigDataAuctionItemInfo aucInfo = ConfigDataLoader.GetConfigDataAuctionItemInfo(info.m_auctionItemId);
                    if (aucInfo == null)
                        continue;
                    string resFullPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(aucInfo.ItemType, aucInfo.ItemId);
                    if (!string.IsNullOrEmpty(resFullPath) && !resPathList.Contains(resFullPath))
                    {
                        resPathList.Add(resFullPath);
                    }
                }
            }
            else
            {
                // The type of each item is derived from its item type and id, then compared as an
                // int with the selected NpcShopItemType.
                var quryInfo = from info in m_itemInfo where ClientStoreItemBaseHelper.GetNpcShopItemTypeFromItemTypeInfo(info.Value.ItemType, info.Value.ItemId) == (int)SelectedShopItemType select info;
                foreach (var info in quryInfo)
                {
                    string resFullPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(info.Value.ItemType, info.Value.ItemId);
                    if (!string.IsNullOrEmpty(resFullPath) && !resPathList.Contains(resFullPath))
                    {
                        resPathList.Add(resFullPath);
                    }
                }
            }
            return resPathList;
        }

        /// <summary>
        /// The base creates the controllers first. The automation step then fetches the main one,
        /// so the order cannot be swapped.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            AutomationInitUIControllers();
        }

        /// <summary>
        /// Wires each named button to a handler. m_editBtn and m_stopEditBtn both map to SetEdit,
        /// which toggles the mode. m_batchEditBtn and m_cancelBtn both map to SetBatchEdit.
        /// SetMenuInfo needs m_productCatagory2TypeDic, which RequestData builds during
        /// preparation. If the first controller is not a GuildPurchaseUIController, m_mainCtrl
        /// stays null and no wiring happens.
        /// </summary>
        private void AutomationInitUIControllers()
        {
            if (m_uiCtrlArray.Length > 0)
            { 
                m_mainCtrl = m_uiCtrlArray[0] as GuildPurchaseUIController;
                if (m_mainCtrl != null)
                {
                    m_mainCtrl.SetButtonClickListener("m_backBtn", CloseWindow);
                    m_mainCtrl.SetButtonClickListener("m_tipsBtn", ShowTips);
                    m_mainCtrl.SetButtonClickListener("m_tipsCloseBtn", HideTips);
                    m_mainCtrl.SetButtonClickListener("m_editBtn", SetEdit);
                    m_mainCtrl.SetButtonClickListener("m_stopEditBtn", SetEdit);
                    m_mainCtrl.SetButtonClickListener("m_batchEditBtn", SetBatchEdit);
                    m_mainCtrl.SetButtonClickListener("m_cancelBtn", SetBatchEdit);
                    m_mainCtrl.SetButtonClickListener("m_revocationBtn", BatchRevocate);
                    m_mainCtrl.SetButtonClickListener("m_sellTitleBtn", ShowSellTips);
                    m_mainCtrl.SetButtonClickListener("m_editTitleBtn", ShowEditTips);
                    m_mainCtrl.SetButtonClickListener("m_hint1Back", HideSellTips);
                    m_mainCtrl.SetButtonClickListener("m_hint2Back", HideEditTips);
                    m_mainCtrl.SetButtonClickListener("m_filterBtn", ShowFilter);
                    m_mainCtrl.SetButtonClickListener("m_sellConfirm", SellConfirm);
                    m_mainCtrl.SetButtonClickListener("m_sellCancel", SellCancel);
                    m_mainCtrl.SetButtonClickListener("m_editConfirm", EditConfirm);
                    m_mainCtrl.SetButtonClickListener("m_editCancel", EditCancel);
                    m_mainCtrl.SetButtonClickListener("GuildTradeMoneyAddButton", OnGuildTradeMoneyAddButton);
                    m_mainCtrl.InitTotalButton();
                    RegisterEvents();
                    m_mainCtrl.SetMenuInfo(m_productCatagory2TypeDic);
                }
            }
        }

        /// <summary>
        /// ResetEvents runs before the handlers are subscribed. OnSellCountTooMany is routed to the
        /// parameterless ShowTips overload, which shows the sale-count-too-many tip. The
        /// button-driven ShowTips(ctrl) overload is a different path.
        /// </summary>
        private void RegisterEvents()
        {
            m_mainCtrl.ResetEvents();
            m_mainCtrl.OnSelectTypeChanged += OnSelectTypeChanged;
            m_mainCtrl.EventOnItemIconClick += OnItemIconClick;
            m_mainCtrl.EventOnItemClick += OnItemClick;
            m_mainCtrl.OnFilterChanged += OnFilterChanged;
            m_mainCtrl.EventOnSellPanelItemIconClick += OnSellItemIconClick;
            m_mainCtrl.OnOrderModified += OnOrderModified;
            m_mainCtrl.OnOrderCancelled += OnOrderCancelled;
            m_mainCtrl.OnOrderCreated += OnOrderCreated;
            m_mainCtrl.OnOrderMatched += OnOrderMatched;
            m_mainCtrl.OnSellCountTooMany += ShowTips;
            m_mainCtrl.OnDisplayGuildMoney += GuildMoneyReq;
        }

        private void UnregisterEvents()
        {
            m_mainCtrl.OnSelectTypeChanged -= OnSelectTypeChanged;
            m_mainCtrl.EventOnItemIconClick -= OnItemIconClick;
            m_mainCtrl.EventOnItemClick -= OnItemClick;
            m_mainCtrl.OnFilterChanged -= OnFilterChanged;
            m_mainCtrl.EventOnSellPanelItemIconClick -= OnSellItemIconClick;
            m_mainCtrl.OnOrderModified -= OnOrderModified;
            m_mainCtrl.OnOrderCancelled -= OnOrderCancelled;
            m_mainCtrl.OnOrderCreated -= OnOrderCreated;
            m_mainCtrl.OnOrderMatched -= OnOrderMatched;
            m_mainCtrl.OnDisplayGuildMoney -= GuildMoneyReq;
        }

        private void ShowTips()
        {
            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SaleCountTooMany));
        }

        /// <summary>
        /// callBack is invoked unconditionally once the currency request stops, so the controller
        /// must pass a non-null delegate.
        /// </summary>
        private void GuildMoneyReq(Action callBack)
        {
            GuildCurrencyInfoReqNetTask imReq = new GuildCurrencyInfoReqNetTask(false);
            imReq.EventOnStop += (Task task) =>
            {
                callBack();
            };
            imReq.Start();
        }

        /// <summary>
        /// The count is clamped to int.MaxValue before use. Zero is treated as cancelling the
        /// order, after a confirmation box. For other counts, the guild's total commitment is
        /// recomputed with this order's remaining count replaced by the new one. The total is then
        /// compared with the guild trade money, and a warning box appears when it exceeds that
        /// money; the box's action submits the same change. Within budget, the change is submitted
        /// directly.
        /// </summary>
        private void OnOrderModified(GuildPurchaseOrderInfo order, long count, Action callBack)
        {
            int iCount = count > int.MaxValue ? int.MaxValue : (int)count;
            if (iCount == 0)
            {
                MsgBoxUITask.ShowMsgBox(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildPurchaseWillCancel), true, () =>
                {
                    OrderModifySubmit(order, 0, () =>
                    {
                        TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildPurchaseCanceled));
                    }, callBack);
                });
            }
            else
            {
                ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                List<GuildPurchaseOrderInfo> orderList = pc.GetLBGuild().GetGuildPurchaseOrderListInfo();
                long totalPrice = 0;
                foreach (GuildPurchaseOrderInfo orderInfo in orderList)
                {
                    // GetGuildPrice returns -1 when no guild price is known, and the config
                    // MarketPrice stands in then. Example: orders A (price 10, 5 left) and B
                    // (price 20, 2 left), with B changed to 4. The total is 10×5 + 20×4 = 130. If
                    // the trade money is 100, the warning box is shown.
                    long price = pc.GetLBGuild().GetGuildPrice(orderInfo.m_auctionItemId);
                    if (price == -1)
                    {
                        ConfigDataAuctionItemInfo aucInfo = ConfigDataLoader.GetConfigDataAuctionItemInfo(orderInfo.m_auctionItemId);
                        if (aucInfo != null)
                        {
                            price = aucInfo.MarketPrice;
                        }
                    }
                    if (orderInfo == order)
                    {
                        totalPrice += price * iCount;
                    }
                    else
                    {
                        totalPrice += price * orderInfo.m_restItemCount;
                    }
                }
                if (totalPrice > (long)pc.GetLBGuild().GetGuildCurrency().m_tradeMoney)
                {
                    MsgBoxUITask.ShowMsgBox(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildMoneyLessThanToPay), true, () =>
                    {
                        OrderModifySubmit(order, iCount, () =>
                        {
                            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildPurchaseModified));
                        }, callBack);
                    });
                }
                else
                {
                    OrderModifySubmit(order, iCount, () =>
                    {
                        TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildPurchaseModified));
                    }, callBack);
                }
            }
        }

        /// <summary>
        /// After the server replies, the list is redrawn from the cached orders if the screen is
        /// open. Then the controller's callBack runs, and finally onFinished shows the result tip.
        /// The callbacks run regardless of the reply's content.
        /// </summary>
        private void OrderModifySubmit(GuildPurchaseOrderInfo order, int count, Action onFinished, Action callBack)
        {
            GuildPurchaseOrderModifyReqNetTask.StartTask(order.m_instanceId, count, (res) =>
            {
                if (m_mainCtrl != null && m_mainCtrl.IsOpened)
                {
                    m_mainCtrl.RefreshProductList(m_itemInfo, (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBGuild().GetGuildPurchaseOrderListInfo());
                }
                if (callBack != null)
                {
                    callBack();
                }
                if (onFinished != null)
                {
                    onFinished();
                }
            });
        }

        /// <summary>
        /// Costs the new order as its current price times the clamped count, using the config
        /// market price when the guild price is -1. The remaining value of every existing order is
        /// added on top. Example: a new order of 3 at 50 adds 150; existing orders worth 60 make
        /// 210. If the trade money is below 210, the warning box appears, and its action creates
        /// the order; otherwise creation is sent at once.
        /// </summary>
        private void OnOrderCreated(int prodId, long count, Action callBack)
        {
            int iCount = count > int.MaxValue ? int.MaxValue : (int)count;
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            List<GuildPurchaseOrderInfo> orderList = pc.GetLBGuild().GetGuildPurchaseOrderListInfo();
            long curPrice = pc.GetLBGuild().GetGuildPrice(prodId);
            if (curPrice == -1)
            {
                ConfigDataAuctionItemInfo aucInfo = ConfigDataLoader.GetConfigDataAuctionItemInfo(prodId);
                if (aucInfo != null)
                {
                    curPrice = aucInfo.MarketPrice;
                }
            }
            long totalPrice = curPrice * iCount;
            foreach (GuildPurchaseOrderInfo orderInfo in orderList)
            {
                // curPrice is reused for each existing order, so the new order's price has already
                // been consumed into totalPrice before the loop starts.
                curPrice = pc.GetLBGuild().GetGuildPrice(orderInfo.m_auctionItemId);
                if (curPrice == -1)
                {
                    ConfigDataAuctionItemInfo aucInfo = ConfigDataLoader.GetConfigDataAuctionItemInfo(orderInfo.m_auctionItemId);
                    if (aucInfo != null)
                    {
                        curPrice = aucInfo.MarketPrice;
                    }
                }
                totalPrice += curPrice * orderInfo.m_restItemCount;
            }
            if (totalPrice > (long)pc.GetLBGuild().GetGuildCurrency().m_tradeMoney)
            {
                MsgBoxUITask.ShowMsgBox(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildMoneyLessThanToPay), true, () =>
                {
                    OrderCreateSubmit(prodId, iCount, callBack);
                });
            }
            else
            {
                OrderCreateSubmit(prodId, iCount, callBack);
            }
        }

        /// <summary>
        /// Redraws only while the screen is open, since the reply can arrive after the screen has
        /// closed.
        /// </summary>
        private void OrderCreateSubmit(int prodId, int count, Action callBack)
        {
            GuildPurchaseOrderCreateReqNetTask.StartTask(prodId, count, (res) =>
            {
                if (m_mainCtrl != null && m_mainCtrl.IsOpened)
                {
                    m_mainCtrl.RefreshProductList(m_itemInfo, (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBGuild().GetGuildPurchaseOrderListInfo());
                }
                if (callBack != null)
                {
                    callBack();
                }
            });
        }

        /// <summary>
        /// An empty selection shows a choose-an-order tip and sends nothing. Otherwise, after
        /// confirmation, every cached order whose auction item id is in prodIds is mapped to its
        /// instance id. Two orders for the same product are therefore both cancelled. After the
        /// cancel reply, callBack runs first, then the order list is fetched again and redrawn.
        /// </summary>
        private void OnOrderCancelled(List<int> prodIds, Action callBack)
        {
            if (prodIds.Count == 0)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ChooseOrderFirst));
                return;
            }
            MsgBoxUITask.ShowMsgBox(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildPurchaseWillCancel), true, () =>
            {
                List<GuildPurchaseOrderInfo> orderList = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBGuild().GetGuildPurchaseOrderListInfo();
                ulong[] idList = (from order in orderList where prodIds.Contains(order.m_auctionItemId) select order.m_instanceId).ToArray();
                GuildPurchaseOrderCancelReqNetTask.StartTask(idList, (cancelRes) =>
                {
                    if (callBack != null)
                    {
                        callBack();
                    }
                    GuildPurchaseOrderListReqNetTask.StartTask((res) =>
                    {
                        if (m_mainCtrl != null && m_mainCtrl.IsOpened)
                        {
                            m_mainCtrl.RefreshProductList(m_itemInfo, (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBGuild().GetGuildPurchaseOrderListInfo());
                        }
                    });
                });
            });
        }

        /// <summary>
        /// A zero count skips everything and calls callBack directly, without a null check. Only
        /// the first cached order for prodId is sold into. After the sell reply, the order list is
        /// fetched, then item store info, and only then is the list redrawn and the money shown.
        /// callBack runs right after the list request is sent, before those refreshes finish.
        /// </summary>
        private void OnOrderMatched(int prodId, long count, Action callBack)
        {
            if (count == 0)
            {
                callBack();
                return;
            }
            int iCount = count > int.MaxValue ? int.MaxValue : (int)count;
            List<GuildPurchaseOrderInfo> orderList = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBGuild().GetGuildPurchaseOrderListInfo();
            GuildPurchaseOrderInfo targetOrder = null;
            foreach (GuildPurchaseOrderInfo order in orderList)
            {
                if (order.m_auctionItemId == prodId)
                {
                    targetOrder = order;
                    break;
                }
            }
            // If no order matches, the method runs the callback and returns.
            if (targetOrder == null)
            {
                if (callBack != null)
                {
                    callBack();
                }
                return;
            }
            GuildPurchaseOrderForSellReqNetTask.StartTask(targetOrder.m_instanceId, targetOrder.m_auctionItemId, iCount, (sellRes) =>
            {
                GuildPurchaseOrderListReqNetTask.StartTask((res) =>
                {
                    GuildItemStoreInfoReqNetTask itemStoreInfoReqTask = new GuildItemStoreInfoReqNetTask(false);
                    // The money display is refreshed here because selling into an order changes
                    // the guild trade money shown on screen.
                    itemStoreInfoReqTask.EventOnStop += (Task task) => {
                        if (m_mainCtrl != null && m_mainCtrl.IsOpened)
                        {
                            m_mainCtrl.RefreshProductList(m_itemInfo, (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBGuild().GetGuildPurchaseOrderListInfo());
                            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                            LogicBlockGuildClient lbGuildClient = pc.GetLBGuild();
                            if (lbGuildClient != null)
                            {
                                m_mainCtrl.DisplayMoneyCount(lbGuildClient.GetGuildCurrency().m_tradeMoney);
                            }
                        }
                    };
                    itemStoreInfoReqTask.Start();
                });
                if (callBack != null)
                {
                    callBack();
                }
            });
        }

        /// <summary>
        /// Opens the item tip at the sell panel's tip anchor. The "OnlyDetail" button set is used
        /// when the item has detail info, "NoButton" otherwise. The tip's existing handlers are
        /// cleared, then one is added. When the tip enters another task, this screen pauses and
        /// turns the blur back on.
        /// </summary>
        private void OnSellItemIconClick(ConfigDataAuctionItemInfo info)
        {
            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(info.ItemType, info.ItemId))
            {
                m_itemSimpleInfoUITask = null;
                return;
            }
            FakeLBStoreItem fakeItem = new FakeLBStoreItem(info.ItemType, info.ItemId, false, false, 1);
            m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(fakeItem, CurrentIntent, true, m_mainCtrl.m_tipsPos.position,
                ClientStoreItemBaseHelper.IsItemHasDetailInfo(fakeItem) ? "OnlyDetail" : "NoButton"
                , ItemSimpleInfoUITask.PositionType.UseInput);
            m_itemSimpleInfoUITask.UnregisterAllEvent();
            m_itemSimpleInfoUITask.EventOnEnterAnotherTask += (string taskName) =>
            {
                Pause();
                SceneManager.Instance.Enable3DLayerBlur(true);
            };
        }

        /// <summary>
        /// Setting the flag before StartUpdatePipeLine makes IsNeedLoadDynamicRes return true, so
        /// the pipeline reloads icons and UpdateView redraws the list with the new filter.
        /// </summary>
        private void OnFilterChanged(AuctionBuyItemFilterType filter)
        {
            m_mainCtrl.SetFilter(filter);
            m_needRefreshList = true;
            StartUpdatePipeLine();
        }

        /// <summary>
        /// The int from the controller is stored as NpcShopItemType. The next pipeline collects
        /// icons for that type, or for current orders when it is zero.
        /// </summary>
        private void OnSelectTypeChanged(int selectedType)
        {
            SelectedShopItemType = (NpcShopItemType)selectedType;
            m_needRefreshList = true;
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Resources are handed to the controller before any redraw, so list icons can resolve. The
        /// edit button is shown only with the order-manage permission. On the first show, the Show
        /// effect plays, and only on success is the screen marked open. The money is then shown,
        /// category toggles are built if the screen is in edit mode, and the list is drawn.
        /// </summary>
        protected override void UpdateView()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetResDict(m_dynamicResCacheDict);
                if (m_needRefreshList)
                {
                    m_mainCtrl.RefreshProductList(m_itemInfo, (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBGuild().GetGuildPurchaseOrderListInfo());
                    m_needRefreshList = false;
                }

                m_mainCtrl.ShowEditButton((GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBGuild().CheckGuildPermission(GuildPermission.GuildPermission_GuildPurchaseOrderManage));
                if (!m_mainCtrl.IsOpened)
                {
                    CommonUIStateEffectProcess showUp = UIProcessFactory.CreateCommonUIStateEffectProcess(
                        UIProcess.ProcessExecMode.Serial,
                        new UIPlayingEffectInfo(m_mainCtrl.m_mainPanel, Show, false, true));
                    PlayUIProcess(showUp, true, (proc, res) =>
                    {
                        if (res)
                        {
                            m_mainCtrl.IsOpened = true;
                            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                            LogicBlockGuildClient lbGuildClient = pc.GetLBGuild();
                            if (lbGuildClient != null)
                            {
                                m_mainCtrl.DisplayMoneyCount(lbGuildClient.GetGuildCurrency().m_tradeMoney);
                            }
                            if (m_mainCtrl.IsEditMode)
                            {
                                m_mainCtrl.CreateAllCategoryToggles();
                            }
                            m_mainCtrl.RefreshProductList(m_itemInfo, (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBGuild().GetGuildPurchaseOrderListInfo());
                        }
                    });
                }
            }
        }

        protected override void PostUpdateView()
        {
            
        }

        /// <summary>
        /// The user guide trigger fires only on the initial pipeline or a resume, not on the list
        /// refreshes caused by filter or type changes.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
            base.PostUpdateViewBeforeClearContext();
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterGuildPurchaseUI);
            }
        }

        /// <summary>
        /// Before the Close effect, the filter type and its buttons are set to the state given by
        /// -1, edit mode is turned off and the selected type is reset to zero. The next open
        /// therefore starts from those defaults. When the effect ends, the screen is marked closed
        /// whatever the result. It pauses only on success, then raises OnReturnToPrevTask and
        /// returns to the previous task if the intent is returnable.
        /// </summary>
        private void CloseWindow(UIControllerBase ctrl)
        {
            if (m_mainCtrl.m_filter != null)
            {
                m_mainCtrl.m_filterType = (AuctionBuyItemFilterType)(-1);
                m_mainCtrl.m_filter.SetAllFilterButtonState(m_mainCtrl.m_filterType);
            }

            m_mainCtrl.SetEditMode(false);
            m_mainCtrl.SelectedType = 0;
            CommonUIStateEffectProcess showUp = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Serial,
                new UIPlayingEffectInfo(m_mainCtrl.m_mainPanel, Close, false, true));
            PlayUIProcess(showUp, true, (proc, res) =>
            {
                m_mainCtrl.IsOpened = false;
                if (res)
                {
                    Pause();
                }
                if (OnReturnToPrevTask != null)
                {
                    OnReturnToPrevTask(this);
                }
                UIIntentReturnable returnableIntent = CurrentIntent as UIIntentReturnable;
                if (returnableIntent != null)
                {
                    UIManager.Instance.ReturnUITask(returnableIntent.PrevTaskIntent);
                }
            });
        }

        /// <summary>
        /// The button handlers receive the clicked controller and cast it back to
        /// GuildPurchaseUIController to toggle one panel.
        /// </summary>
        private void ShowTips(UIControllerBase ctrl)
        {
            (ctrl as GuildPurchaseUIController).ShowTips(true);
        }

        private void HideTips(UIControllerBase ctrl)
        {
            (ctrl as GuildPurchaseUIController).ShowTips(false);
        }

        /// <summary>
        /// Toggles edit mode, then redraws the list so the rows reflect the new mode.
        /// </summary>
        private void SetEdit(UIControllerBase ctrl)
        {
            (ctrl as GuildPurchaseUIController).SetEditMode(!(ctrl as GuildPurchaseUIController).IsEditMode);
            m_mainCtrl.RefreshProductList(m_itemInfo, (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBGuild().GetGuildPurchaseOrderListInfo());
        }

        /// <summary>
        /// Batch editing always keeps edit mode on and flips only the batch flag, so the batch and
        /// cancel buttons share this toggle.
        /// </summary>
        private void SetBatchEdit(UIControllerBase ctrl)
        {
            (ctrl as GuildPurchaseUIController).SetEditMode(true, !(ctrl as GuildPurchaseUIController).IsBatchEditMode);
        }

        public void BatchRevocate(UIControllerBase ctrl)
        {
            (ctrl as GuildPurchaseUIController).BatchRevocate();
        }

        /// <summary>
        /// Each click flips the filter panel between shown and hidden, based on FilterShown.
        /// </summary>
        public void ShowFilter(UIControllerBase ctrl)
        {
            (ctrl as GuildPurchaseUIController).ShowFilter(!(ctrl as GuildPurchaseUIController).FilterShown);
        }

        public void SellConfirm(UIControllerBase ctrl)
        {
            (ctrl as GuildPurchaseUIController).SellConfirm();
        }

        public void SellCancel(UIControllerBase ctrl)
        {
            (ctrl as GuildPurchaseUIController).SellCancel();
        }

        public void EditConfirm(UIControllerBase ctrl)
        {
            (ctrl as GuildPurchaseUIController).EditConfirm();
        }

        public void EditCancel(UIControllerBase ctrl)
        {
            (ctrl as GuildPurchaseUIController).EditCancel();
        }

        public void ShowSellTips(UIControllerBase ctrl)
        {
            (ctrl as GuildPurchaseUIController).ShowSellTips(true);
        }

        public void HideSellTips(UIControllerBase ctrl)
        {
            (ctrl as GuildPurchaseUIController).ShowSellTips(false);
        }

        public void ShowEditTips(UIControllerBase ctrl)
        {
            (ctrl as GuildPurchaseUIController).ShowEditTips(true);
        }

        public void HideEditTips(UIControllerBase ctrl)
        {
            (ctrl as GuildPurchaseUIController).ShowEditTips(false);
        }

        /// <summary>
        /// Opens the black market manager at the "WeeklyGiftPackage" entry, using this task's
        /// intent, and pauses this screen only if that task starts.
        /// </summary>
        private void OnGuildTradeMoneyAddButton(UIControllerBase ctrl)
        {
            BlackMarketManagerUITask.StartBlackMarketManagerUITaskWithPrepare(CurrentIntent, "WeeklyGiftPackage", (bool ret) =>
            {
                if (ret)
                {
                    Pause();
                }
            });
        }

        /// <summary>
        /// Every guild purchase category gets an empty list first, so a category with no matching
        /// types still appears as a key. A config item type is then added under its category only
        /// if it shows in the auction, is not a blueprint type, and its category is one of those
        /// keys. Types in other categories are dropped.
        /// </summary>
        private void CollectNpcItemCategroy2TypeDic()
        {
            // The comparer is passed explicitly so the enum-keyed dictionary uses
            // CommonEnumComparerUtil's comparison for its keys.
            m_productCatagory2TypeDic = new Dictionary<NpcShopItemCategory, List<int>>(new CommonEnumComparerUtil.NpcShopItemCategoryComparer());
            var guildTypes = GuildUIHelper.GetGuildPurchaseItemTypes();
            foreach (NpcShopItemCategory category in guildTypes)
            {
                m_productCatagory2TypeDic.Add(category, new List<int>());
            }

            var allTypes = ConfigDataLoader.GetAllConfigDataNpcShopItemTypeInfo();
            foreach (var item in allTypes)
            {
                if (item.Value.IsShowInAuction && !item.Value.IsBlueprintType && m_productCatagory2TypeDic.ContainsKey(item.Value.Category))
                {
                    m_productCatagory2TypeDic[item.Value.Category].Add(item.Key);
                }
            }
        }

        /// <summary>
        /// Clicks are ignored while an item tip task is running, so a tap that dismisses a tip does
        /// not also open a panel. In edit mode the edit panel opens for the product; otherwise the
        /// sell panel does.
        /// </summary>
        private void OnItemClick(int prodId)
        {
            UITaskBase simpleInfoTask = UIManager.Instance.FindUITaskWithName("ItemSimpleInfoUITask");
            if (simpleInfoTask != null && simpleInfoTask.State == Task.TaskState.Running)
            {
                return;
            }
            if (m_mainCtrl.IsEditMode)
            {
                m_mainCtrl.ShowEditPanel(true, prodId);
            }
            else
            {
                m_mainCtrl.ShowSellPanel(true, prodId);
            }
        }

        /// <summary>
        /// Item ids missing from the auction config are ignored. A tipsPosition of zero anchors the
        /// tip at m_tipsPos0, and any other value at m_tipsPos1. Otherwise this follows
        /// OnSellItemIconClick: a repeat click on the same item clears the stored tip, and entering
        /// another task from the tip pauses this screen.
        /// </summary>
        private void OnItemIconClick(int prodId, int tipsPosition)
        {
            ConfigDataAuctionItemInfo itemInfo = ConfigDataLoader.GetConfigDataAuctionItemInfo(prodId);
            if (itemInfo == null)
            {
                return;
            }
            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(itemInfo.ItemType, itemInfo.ItemId))
            {
                m_itemSimpleInfoUITask = null;
                return;
            }
            FakeLBStoreItem fakeItem = new FakeLBStoreItem(itemInfo.ItemType, itemInfo.ItemId, false, false, 1);
            m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(fakeItem, CurrentIntent, true, 
                tipsPosition == 0 ? m_mainCtrl.m_tipsPos0.position : m_mainCtrl.m_tipsPos1.position,
                ClientStoreItemBaseHelper.IsItemHasDetailInfo(fakeItem) ? "OnlyDetail" : "NoButton"
                , ItemSimpleInfoUITask.PositionType.UseInput);
            m_itemSimpleInfoUITask.UnregisterAllEvent();
            m_itemSimpleInfoUITask.EventOnEnterAnotherTask += (string taskName) =>
            {
                Pause();
                SceneManager.Instance.Enable3DLayerBlur(true);
            };
        }

        #endregion
    }
}
