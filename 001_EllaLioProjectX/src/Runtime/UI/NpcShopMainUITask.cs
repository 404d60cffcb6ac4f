using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using System;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class NpcShopMainUITask : UITaskBase
    {
        private ConfigData.NpcShopItemCategory m_guideItemCategory;

        private int m_guideItemType;

        private NpcShopItemCategoryToggleUIController m_guideCategoryController;

        public const string NpcShopMainUITaskMode_Buy = "NpcShopMainUITaskMode_Buy";
        public const string NpcShopMainUITaskMode_SellFromShipStore = "NpcShopMainUITaskMode_SellFromShipStore";
        public const string NpcShopMainUITaskMode_SellFromItemStore = "NpcShopMainUITaskMode_SellFromItemStore";

        private DateTime m_nextShopItemClickCanTriggerTime;
        /// <summary>
        /// The gap between accepted item clicks is in seconds, so a second click within 0.2 seconds
        /// of the first is held back.
        /// </summary>
        private const float m_shopItemClickEventTriggerTimeSpan = 0.2f;

        private NpcShopMainUIController m_mainCtrl;
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask;

        private LayerDesc[] m_layerDescArray;
        private UIControllerDesc[] m_uiCtrlDescArray;

        private Dictionary<ConfigData.NpcShopItemCategory, List<int>> m_categoryToTypeDict;
        private Dictionary<ConfigData.NpcShopItemCategory, int> m_categoryToItemCountDict;
        private Dictionary<int, ConfigData.NpcShopItemCategory> m_typeToCategoryDict;

        private bool m_isNeedClearCacheOnPause;

        private ConfigData.NpcShopItemCategory m_selectShopCategoryForBuy;
        private NpcShopItemType m_selectShopTypeForBuy;
        private ConfigData.NpcShopItemCategory m_selectShopCategoryForShipStore;
        private NpcShopItemType m_selectShopTypeForShipStore;
        private ConfigData.NpcShopItemCategory m_selectShopCategoryForItemStore;
        private NpcShopItemType m_selectShopTypeForItemStore;

        private List<NpcShopItemUIInfo> m_currSelectedItemList;
        private List<NpcShopItemUIInfo> m_currSelectedBuyItemList;
        private List<NpcShopItemUIInfo> m_currSelectSellFromItemStoreList;
        private List<NpcShopItemUIInfo> m_currSelectSellFromShipStoreList;
        private List<NpcShopItemUIInfo> m_currShopItemList;
        private List<NpcShopItemUIInfo> m_currShopAutomaticItemList;

        private bool m_needTriggerByOrSellToggleEvent;
        private bool m_needTriggerShopTypeItemToggleEvent;
        private bool m_isShowAutomaticSellPanel;
        private bool m_isSaleTradeLegalItem;
        private IUIBackgroundManager m_backgroundManager;

        public const string ParamKeyNpcShopCatagary = "NpcShopCatagary";
        public const string ParamKeyNpcShopType = "NpcShopType";
        public const string ParamKeyIsTradeSaleShop = "IsTradeSaleShop";
        public const string ParamKeySaleTradeLegalItem = "IsTradeSaleLegal";
        public const string ParamKeyIsNeedAutomaticSell = "IsNeedAutomaticSell";
        public const string ParamKeyBackgroundManager = "BackgroundManager";

        private const int ShowBuyShipConfirmWndWithoutDrvingLisceneLevel = 20;

        private List<NpcShopItemFilter> m_canSelectFilterList;
        private bool m_isSortListPanelOpen;
        private int m_selectFilterCount;
        private NpcShopSortType m_sortState;
        private List<NpcShopItemFilter> m_filterList;
        private bool[] m_allfilterToggleStateList;

        public const string TaskName = "NpcShopMainUITask";

        public NpcShopMainUITask(string name) : base(name)
        {
            // A minimum value lets the very first item click through without waiting for the
            // 0.2-second gap.
            m_nextShopItemClickCanTriggerTime = DateTime.MinValue;
            m_layerDescArray = new LayerDesc[] { new LayerDesc() { m_layerName = "NpcShopUILayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/NpcShop/NpcShopUIPrefab.prefab", m_isUILayer = true }, };
            m_uiCtrlDescArray = new UIControllerDesc[]
            {
                new UIControllerDesc()
                {
                    m_attachLayerName = "NpcShopUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.NpcShopMainUIController"),
                    m_ctrlName = "NpcShopMainUIController",
                },
            };
            // Both category-keyed maps use an enum comparer, which compares the keys directly
            // instead of going through the default enum comparer.
            m_categoryToTypeDict = new Dictionary<ConfigData.NpcShopItemCategory, List<int>>(new CommonEnumComparerUtil.NpcShopItemCategoryComparer());
            m_categoryToItemCountDict = new Dictionary<ConfigData.NpcShopItemCategory, int>(new CommonEnumComparerUtil.NpcShopItemCategoryComparer());
            m_typeToCategoryDict = new Dictionary<int, ConfigData.NpcShopItemCategory>();

            // This starts true, so pausing the task drops cached state unless something clears the
            // flag first.
            m_isNeedClearCacheOnPause = true;

            m_currSelectedItemList = new List<NpcShopItemUIInfo>();
            m_currSelectedBuyItemList = new List<NpcShopItemUIInfo>();
            m_currSelectSellFromItemStoreList = new List<NpcShopItemUIInfo>();
            m_currSelectSellFromShipStoreList = new List<NpcShopItemUIInfo>();

            m_currShopItemList = new List<NpcShopItemUIInfo>();
            m_currShopAutomaticItemList = new List<NpcShopItemUIInfo>();

            // Both flags start true so the first toggle change from the buy/sell and type controls
            // goes through; code that sets them false suppresses the next event.
            m_needTriggerByOrSellToggleEvent = true;
            m_needTriggerShopTypeItemToggleEvent = true;

            m_canSelectFilterList = new List<NpcShopItemFilter>();
            // The filter list order is T1, T2, T3, None, and m_allfilterToggleStateList is meant
            // to be indexed in step with this list.
            m_filterList = new List<NpcShopItemFilter>() { NpcShopItemFilter.RankFilter_T1, NpcShopItemFilter.RankFilter_T2,NpcShopItemFilter.RankFilter_T3, NpcShopItemFilter.RankFilter_None};
        }


        public string GetFirstItemPathString()
        {
            return UserGuideUITask.GetGameObjectPath(m_mainCtrl.m_npcShopItemListCtrl.GetFristItemgameObject(), m_mainCtrl.gameObject, true);
        }

        public void GuideStepOne()
        {
            // The tutorial only runs when the pipeline is freshly initialised or the task is
            // resumed, not on ordinary refreshes.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {

                // The 10-tick delay gives the category toggles time to be built before the guide
                // searches them.
                this.ExecAfterTicks(() =>
                {
                    var uiCustomIntent = m_currIntent as UIIntentCustom;
                
                    if (null != uiCustomIntent)
                    {
                        int quickJump = uiCustomIntent.GetStructParam<int>("QuickJump");

                        // A QuickJump of zero means the task was opened normally, so no guide step
                        // runs.
                        if (0 != quickJump)
                        {
                            m_guideItemType = uiCustomIntent.GetStructParam<int>("ItemType");

                            ConfigDataNpcShopItemTypeInfo configDataNpcShopItemTypeInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShopItemTypeInfo(m_guideItemType);

                            // This assumes the item type has a config entry; a missing entry would
                            // fail here, before the null check below.
                            m_guideItemCategory = configDataNpcShopItemTypeInfo.Category;

                            m_guideCategoryController = m_mainCtrl.m_categoryToggleListCtrl.GetNpcShopCategoryController(m_guideItemCategory);

                            // The category may not exist in the current mode, and in that case the
                            // guide stops without highlighting anything.
                            if (m_guideCategoryController == null)
                            {
                                Debug.LogError($"Cannot find Category:{m_guideItemCategory} in {m_currMode}");
                                return;
                            }

                            m_mainCtrl.m_categoryToggleListCtrl.SetMenuItemScrollToViewBottom(m_guideCategoryController);

                            // Ships skip the category highlight and go straight to step two with
                            // isInRect true.
                            if (m_guideItemCategory == NpcShopItemCategory.NpcShopItemCategory_Ship)
                            {
                                GuideStepTwo(true);
                            }
                            else
                            {
                                //屏蔽点击，添加层，否则引导会错位。
                                EnableUIInput(false, false);

                                // Input is re-enabled in the same delayed callback that starts the
                                // guide, so the player cannot click during the two ticks when the
                                // layout can still shift.
                                this.ExecAfterTicks(() =>
                                {
                                    UnityEngine.RectTransform targetRectTransform =
                                        m_guideCategoryController.m_itemCategoryButton.transform as UnityEngine.RectTransform;

                                    RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(
                                        MainLayer.LayerCamera,
                                        targetRectTransform, GuideStepTwo, true);
                                    EnableUIInput(true, true);

                                }, 2);
                            }
                        }
                    }
                }, 10);
            }
        }

        /// <summary>
        /// This is the callback for the category highlight; when the tap lands outside the
        /// highlighted rect, nothing happens.
        /// </summary>
        public void GuideStepTwo(bool isInRect)
        {
            if (!isInRect)
                return;

            // Input is blocked after 1 tick and unblocked after 15 ticks, which leaves the type
            // toggles time to settle before they are highlighted.
            this.ExecAfterTicks(() => 
            {
                //屏蔽点击，添加层，否则引导会错位。
                EnableUIInput(false, false);
            }, 1);

            this.ExecAfterTicks(() =>
            {

                EnableUIInput(true, true);
                NpcShopItemTypeToggleUIController itemToggleUIController = m_guideCategoryController.GetItemToggleUIController(m_guideItemType);

                UnityEngine.RectTransform targetRectTransform = itemToggleUIController.m_itemTypeToggle.transform as UnityEngine.RectTransform;

                // The callback is left empty because the type highlight is the last step, so there
                // is nothing to chain after it.
                RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(MainLayer.LayerCamera, targetRectTransform, (bool isInRect2) =>
                {
                }, true);

            },15);

        }

        #region static method
        public static void OpenNpcShopWithoutDialog(UIIntent uiIntent, StoreItemType type, int configId, Action onEnd, IUIBackgroundManager backgroundManager = null)
        {
            GDBSpaceStationNpcTalkerInfo shopNpcInfo;
            // The NPC flag is fixed at 1 here, while the overload further down takes its flag from
            // a caller-supplied value.
            if (!GetShopNpc(out shopNpcInfo, 1))
            {
                return;
            }

            // The shop opens only after the server accepts the dialog start; if the server rejects
            // it, nothing opens and onEnd is not called.
            SendInStationNpcDialogStartReq(shopNpcInfo, (bool res) =>
            {
                if (!res)
                {
                    return;
                }
                var intent = new UIIntentReturnable(uiIntent, TaskName, NpcShopMainUITaskMode_Buy);
                // QuickJump together with ItemType makes GuideStepOne highlight that type once the
                // task starts.
                intent.SetParam("ItemType", ClientStoreItemBaseHelper.GetNpcShopItemTypeFromItemTypeInfo(type, configId));
                intent.SetParam("QuickJump", 1);
                intent.SetParam(ParamKeyBackgroundManager, backgroundManager);
                var npcShopTask = UIManager.Instance.StartUITask(intent);

                if (npcShopTask == null)
                {
                    Debug.LogError("Start NpcShop Failed;");
                }
                else
                {
                    // onEnd runs only when the UI task actually starts.
                    if (onEnd != null)
                    {
                        onEnd();
                    }
                }
            });
        }

        public static void OpenNpcShopWithoutDialog(UIIntent uiIntent, string mode, NpcShopItemCategory category, NpcShopItemType type, Action onEnd, IUIBackgroundManager backgroundManager = null)
        {
            GDBSpaceStationNpcTalkerInfo shopNpcInfo;
            if (!GetShopNpc(out shopNpcInfo, 1))
            {
                Debug.LogWarning("当前空间站没有商店NPC");
                return;
            }

            SendInStationNpcDialogStartReq(shopNpcInfo, (bool res) =>
            {
                if (!res)
                {
                    return;
                }

                UITaskBase uiTask = StartNpcShopMainUITaskWithFixedType(uiIntent, mode, category, type, backgroundManager);

                if (uiTask == null)
                {
                    Debug.LogError("Start NpcShop Failed;");
                }
                else
                {
                    if (onEnd != null)
                    {
                        onEnd();
                    }
                }
            });
        }

        public static void StartNpcShopMainUITaskWithOutDialog_Defult(ConfigData.NpcShopFlag shopFlag, UIIntent uiIntent, Action onEnd, IUIBackgroundManager backgroundManager = null, ILBStoreItemClient selectedItem = null)
        {
            GDBSpaceStationNpcTalkerInfo shopNpcInfo;
            if (!GetShopNpc(out shopNpcInfo, (int)shopFlag))
            {
                return;
            }

            SendInStationNpcDialogStartReq(shopNpcInfo, (bool res) =>
            {
                if (!res)
                {
                    return;
                }
                UITaskBase uiTask = StartNpcShopMainUITask_Defult(null, uiIntent, backgroundManager, selectedItem);

                if (uiTask == null)
                {
                    Debug.LogError("Start NpcShop Failed;");
                }
                else
                {
                    if (onEnd != null)
                    {
                        onEnd();
                    }
                }
            });
        }

        public static void StartNpcShopMainUITaskWithOutDialog_TradeSale(bool isLegal, UIIntent uiIntent, Action onEnd, IUIBackgroundManager backgroundManager = null)
        {
            GDBSpaceStationNpcTalkerInfo shopNpcInfo;

            // The flag is 0 here because trade shops are looked up by the trade-sale and legal
            // arguments instead of by a flag.
            if (!GetShopNpc(out shopNpcInfo, 0, true, isLegal))
            {
                return;
            }

            SendInStationNpcDialogStartReq(shopNpcInfo, (bool res) =>
            {
                if (!res)
                {
                    return;
                }
                // Shop info must be fetched before the task starts; if the fetch hits a network
                // error, nothing happens and no tip is shown.
                var task = new TradeNpcShopInfoReqNetTask();

                task.EventOnStop += (Task _task) =>
                {
                    TradeNpcShopInfoReqNetTask tradeTask = _task as TradeNpcShopInfoReqNetTask;
                    if (tradeTask == null || tradeTask.IsNetworkError)
                    {
                        return;
                    }
                    if (tradeTask.Result == (int)ErrorCodes.OK)
                    {
                        StartNpcShopMainUITask_TradeSale(null, isLegal, uiIntent, backgroundManager);
                        if (onEnd != null)
                        {
                            onEnd();
                        }
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode((int)tradeTask.Result, true);
                    }
                };
                task.Start();
            });
        }
        #endregion

        #region PipeLineProcess Support Function
        private NpcShopItemUIInfo GetNpcShopItemBindInfo(object key)
        {
            NpcShopItemUIInfo itemInfo = key as NpcShopItemUIInfo;
            return itemInfo;
        }

        private bool NpcShopItemListFilter(NpcShopItemUIInfo itemInfo, NpcShopItemFilter npcItemFilter)
        {
            switch (npcItemFilter)
            {
                case NpcShopItemFilter.RankFilter_None:
                    return false;
                case NpcShopItemFilter.RankFilter_T1:
                    return itemInfo.ItemRank == ItemRank.ItemRank_T1;
                case NpcShopItemFilter.RankFilter_T2:
                    return itemInfo.ItemRank == ItemRank.ItemRank_T2;
                case NpcShopItemFilter.RankFilter_T3:
                    return itemInfo.ItemRank == ItemRank.ItemRank_T3;
                default:
                    Debug.LogError("Filter Type Not Set");
                    return false;
            }
        }

        private NpcShopItemFilter GetNpcShopItemFilterType(UIControllerEvent uiControllerEvent)
        {
            switch (uiControllerEvent.m_ctrlId)
            {
                case nameof(m_mainCtrl.m_allFilterToggle):
                    return NpcShopItemFilter.RankFilter_None;
                case nameof(m_mainCtrl.m_t1FilterToggle):
                    return NpcShopItemFilter.RankFilter_T1;
                case nameof(m_mainCtrl.m_t2FilterToggle):
                    return NpcShopItemFilter.RankFilter_T2;
                case nameof(m_mainCtrl.m_t3FilterToggle):
                    return NpcShopItemFilter.RankFilter_T3;
                default:
                    Debug.LogError("Exception Id " + uiControllerEvent.m_ctrlId);
                    return NpcShopItemFilter.RankFilter_Unknow;
            }
        }

        //排序函数
        private int NpcShopItemListSortCompare(object key1, object key2)
        {
            //买商品列表的sort+filter
            NpcShopItemUIInfo first = GetNpcShopItemBindInfo(key1);
            NpcShopItemUIInfo second = GetNpcShopItemBindInfo(key2);

            int res = 0;
            // A sort state with no matching branch returns 0, which leaves the items in their
            // current order.
            if (m_sortState == NpcShopSortType.PlayerSelectId_Down || m_sortState == NpcShopSortType.PlayerSelectId_Up)
            {
                res = NpcShopItemSortById(first, second);
            }

            if (m_sortState == NpcShopSortType.PlayerSelectRank_Down || m_sortState == NpcShopSortType.PlayerSelectRank_Up)
            {
                res = NpcShopItemSortBySubRanktype(first, second);
            }

            if (m_sortState == NpcShopSortType.PlayerSelectSize_Down || m_sortState == NpcShopSortType.PlayerSelectSize_Up)
            {
                res = NpcShopItemSortByPickSize(first, second);
            }

            if (m_sortState == NpcShopSortType.PlayerSelectPrice_Down || m_sortState == NpcShopSortType.PlayerSelectPrice_Up)
            {
                res = NpcShopItemSortByPrice(first, second);
            }

            return res;
        }



        private void CloseItemSimpleInfoPanel()
        {
            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask.Stop();
                m_itemSimpleInfoUITask = null;
            }
        }

        private string GetNpcShopName()
        {
            if (m_isTradeSaleShop)
            {
                return (m_isSaleTradeLegalItem) 
                    ? I18N.Text(I18NDefine.ShopTradeSaleLegal) 
                    : I18N.Text(I18NDefine.ShopTradeSaleIllegal);
            }
            GDBSpaceStationInfo gDBSpaceStationInfo = CommonUtility.GetCurrentSpaceStationInfo();
            GDBSpaceStationNpcTalkerInfo npcInfo = gDBSpaceStationInfo.GetNpcInfoByNpcFlag((int)NpcFlag.Shop);
            if (npcInfo == null)
            {
                Logger.LogProcessingError("GetShopName Error: not find NpcShop");
                // m_isTradeSaleShop is always false at this point, because the true case has
                // already returned above.
                return (m_isTradeSaleShop)
                    ? I18N.Text("TradeSale_Legal")
                    : I18N.Text(I18NDefine.ShopTradeSaleIllegal);
            }
            return I18N.Text(npcInfo.NpcName);
        }

        private bool NeedShowTechDissatisfyObject(UIIntent intent)
        {
            return false;
        }
        #endregion

        #region NpcShopMainUITaskMask
        /// <summary>
        /// Index 5 is not used. Index 8 is the ignore-all tag, and every mask setter except the
        /// buy-items one clears it before adding its own tags.
        /// </summary>
        private const int m_cleanSelectedItemListMaskIndex = 1;
        private const int m_refreshBuyOrSellItemListMaskIndex = 2;
        private const int m_updateViewBuyOrSellTogglesMaskIndex = 3;
        private const int m_updateViewCategoryTogglesMaskIndex = 4;
        private const int m_updateViewSelectedItemListMaskIndex = 6;
        private const int m_refreshCurrSelectedItemTypeMaskIndex = 7;

        //准备处理Ui点击事件的时候，关闭所有的Update列队
        private const int m_ignoreAllPipeLineUpdate = 8;



        #endregion

        #region NetTask
        public void ExecNetTaskProcessForNpcShopBuyItemReq()
        {
            bool isNeedQueryTechRepTokenInfo = false;

            // A config value of 0 means the tech coin and commerce fund are shown, so the buy
            // request also returns updated tech and reputation values.
            if (ConfigDataHelper.ConfigDataLoader.ConfigableConstId_HideTechCoinAndCommerceFund == 0)
            {
                isNeedQueryTechRepTokenInfo = true;
            }

            NpcShopBuyItemReqNetTask npcShopRefitBuyItemReq;
            int refreshTech = 0;
            int refreshMotherShipReputation = 0;
            ErrorCodes realRes;
            if (isNeedQueryTechRepTokenInfo)
            {
                npcShopRefitBuyItemReq = new NpcShopBuyItemReqNetTask(refreshTech, refreshMotherShipReputation);
            }
            else
            {
                npcShopRefitBuyItemReq = new NpcShopBuyItemReqNetTask((int)ErrorCodes.OK, 0, 0);
            }

            var playerSelectedItemList = GetPlayerSelectedItem();

            foreach (var item in playerSelectedItemList)
            {
                npcShopRefitBuyItemReq.NpcShopBuyItemInfo.Add(new NpcShopItemInfo()
                {
                    ItemID = (item.IsItem) ? ((int)item.ItemId) : (0),
                    Count = item.BuyOrSellCount,
                    ShipID = (item.IsShip) ? ((int)item.ItemId) : (0),
                });
            }

            //playerData
            if (!isNeedQueryTechRepTokenInfo)
            {
                var playerContext = PlayerContext;
                var playerData = playerContext.GetPlayerData();
                // The backup is only put back when a user-guide lock task stops; if there is no
                // lock task, NpcShopBuyData stays null.
                var playerDataBackup = playerData.CloneAsAddDeltaSyncEntry(sbyte.MinValue);

                m_playerContextVM.NpcShopBuyData = null;

                Task task = UserGuideUITask.GetLockTask();

                if (task != null)
                {
                    task.EventOnStop += ((Task _task) =>
                    {
                        m_playerContextVM.NpcShopBuyData = playerDataBackup;
                    });
                }

                //标记是否需求请求科技币和商会资金
                playerContext.SetNeedQueryTechCoinAndCommrrceFund(false);
            }

            // Every failure path clears the selection so a stale list cannot be submitted again.
            npcShopRefitBuyItemReq.EventOnStop += (Task task) =>
            {
                //networkError
                if (npcShopRefitBuyItemReq.IsNetworkError)
                {
                    CleanAllSelectedItem();
                    return;
                }

                //matchError
                realRes = npcShopRefitBuyItemReq.RealResult;
                if (realRes == ErrorCodes.SCNpcShopServiceChanged)
                {
                    Debug.Log((int)ErrorCodes.SCNpcShopServiceChanged);

                    TipWindowUITask.ShowErrorCodeMessageBoxI18N((int)ErrorCodes.SCNpcShopServiceChanged, (window, res) =>
                    {
                        // On a service change, the current buy list is appended to the request's
                        // existing list and the same task is restarted, so entries from the first
                        // attempt stay in it.
                        foreach (var item in m_currSelectedBuyItemList)
                        {
                            npcShopRefitBuyItemReq.NpcShopBuyItemInfo.Add(new NpcShopItemInfo()
                            {
                                ItemID = (item.IsItem) ? ((int)item.ItemId) : (0),
                                ShipID = (item.IsShip) ? ((int)item.ItemId) : (0),
                                Count = item.BuyOrSellCount,
                            });
                        }

                        npcShopRefitBuyItemReq.Start();
                        return true;
                    });
                    return;
                }

                //npcShop.Type没有找到
                if (realRes == ErrorCodes.NpcShopTypeError)
                {
                    Debug.LogError((int)ErrorCodes.NpcShopTypeError);
                    TipWindowUITask.ShowErrorCodeMessageBoxI18N((int)ErrorCodes.NpcShopTypeError);
                    return;
                }
                //npcShop表格中没有这个物品，说明NPC不能出售这个物品了
                bool itemIdFail = (realRes == ErrorCodes.NpcShopItemIdNotFoundError);

                //addItemError
                bool addItemError = (realRes == ErrorCodes.NpcShopAddItemError);

                if (addItemError)
                {
                    CleanAllSelectedItem();
                    UpdateViewSelectedItemList();
                    m_npcShopStorageWndCtrl.UpdateOccupySpaceInfoTxt(GetTotalOccupySpaceForSelectedItemList());
                    return;
                }

                if (itemIdFail)
                {
                    (this.PlayerContext.CurrentTask as MyLobbyUITask)?.AddMessageBoxToUIManager(
                        FrameworkUITextFactory.Instance.GetText(FramewordTextStringTableKey.UITaskBase_errorTipsNitikeFund),
                        FrameworkUITextFactory.Instance.GetText(FramewordTextStringTableKey.UITaskBase_errorTipConfirm), null, (_realRes) =>
                        {
                            TipWindowUITask.ShowErrorCodeMessageBoxI18N((int)ErrorCodes.NpcShopItemIdNotFoundError, (window, res) =>
                            {
                                CleanAllSelectedItem();
                                UpdateViewSelectedItemList();

                                return true;
                            });
                        });
                    // This dialog is opened straight away, while the clearing happens later inside
                    // the nested message box callbacks.
                    m_mainCtrl.NotCanBuyItemDialog(m_currSelectedBuyItemList);
                    return;
                }

                if (realRes != ErrorCodes.OK)
                {
                    Logger.LogProcessingError($"(int)realRes={(int)realRes}");
                    CleanAllSelectedItem();
                    return;
                }

                //ok
                TipWindowUITask.ShowErrorCodeMessageBoxI18N(npcShopRefitBuyItemReq.BuyResult.ReturnValue, (window, res) =>
                {

                    // The refreshed tech and reputation are only written back in the mode where
                    // the request asked for them.
                    if (isNeedQueryTechRepTokenInfo)
                    {
                        ClientPlayerCoinInfoHelper.SetClientPlayerCoinInfoFromNpcShopMainUITask(refreshTech);
                        this.PlayerContext.RefreshMotherShipReputation(refreshMotherShipReputation);
                    }

                    showAddStorageItemListTipInfo();

                    m_playerContextVM.UpdateSelectedCategoryAndType();
                    // A successful purchase rebuilds the whole pipeline through the buy mask,
                    // which clears every tag.
                    SetPipeLineMaskForBuyShopItems();
                    PipeLineInternalUpdate();

                    CleanAllSelectedItem();
                    UpdateViewSelectedItemList();

                    return true;
                });
            };
            npcShopRefitBuyItemReq.Start();
        }

        public void ExecNetTaskProcessForShipStoreItemSaleReq()
        {
            if (!CheckCommanderShipCanPlaceOnPickSize())
            {
                //展示无法放置的提示信息框
                ShowCheckCommanderShipCanPlaceOnPickSizeWindow();
            }
            else
            {
                // Early in station progress, buying a ship first asks for confirmation and runs
                // the request only on yes; otherwise the request runs directly.
                if (!CheckShowBuyShipConfirmBox(ExecNetTaskProcessForShipStoreItemSaleReqImp))
                {
                    ExecNetTaskProcessForShipStoreItemSaleReqImp();
                }
            }
        }

        private void ExecNetTaskProcessForShipStoreItemSaleReqImp()
        {
            if (m_currSelectSellFromShipStoreList.Count < 1)
            {
                return;
            }

            bool islegalItem = m_isTradeSaleShop && m_isSaleTradeLegalItem;
            ShipStoreItemSaleReqNetTask shipStoreItemSaleReq = new ShipStoreItemSaleReqNetTask(islegalItem);

            // Only the first selected entry is sent, so selling from ship store handles one ship
            // or module at a time.
            NpcShopItemUIInfo itemInfo = m_currSelectSellFromShipStoreList[0];

            if (itemInfo.IsShip)
            {
                shipStoreItemSaleReq.ShipObj = new ShipInfoSummary()
                                                    {
                                                        ShipId = m_playerContext.GetPlayerSpaceShipIdByShipIndex(itemInfo.ShipIndex).GetValueOrDefault(),
                                                        ConfigId = itemInfo.ItemId,
                                                        ShipIndex = itemInfo.ShipIndex,
                                                    };

                shipStoreItemSaleReq.ShipObjHash = itemInfo.ObjectHash;

            }
            else if (itemInfo.IsSlimModule)
            {
                shipStoreItemSaleReq.SlimModuleObj = new SlimModuleInfoSummary()
                                                    {
                                                        SlimModuleId = m_playerContext.GetPlayerSlimModuleIdByModuleIndex(itemInfo.ShipIndex).ToInt(),
                                                        SlimModuleConfigId = itemInfo.ItemId,
                                                        SlimModuleIndex = itemInfo.ShipIndex,
                                                    };
                shipStoreItemSaleReq.slimModuleObjHash = itemInfo.ObjectHash;
            }

            shipStoreItemSaleReq.EventOnStop += (Task task) =>
            {
                //networkError
                if (shipStoreItemSaleReq.IsNetworkError)
                {
                    CleanAllSelectedItem();
                    return;
                }

                //UnKnowFailError
                if (shipStoreItemSaleReq.Result != (int)ErrorCodes.OK)
                {
                    //更新一次缓存，为了把无法正确卖出飞船/模块从自已卖的列表去掉
                    m_playerContextVM.UpdateSelectedCategoryAndType();
                    SetPipeLineMaskForBuyShopItems();
                    PipeLineInternalUpdate();

                    CleanAllSelectedItem();
                    UpdateViewSelectedItemList();

                    TipWindowUITask.ShowUnKownInternalError(
                            shipStoreItemSaleReq,
                            shipStoreItemSaleReq.RealResult, (window, res) =>
                            {
                                return true;
                            });
                    return;
                }

                //ok
                TipWindowUITask.ShowErrorCodeMessageBoxI18N(shipStoreItemSaleReq.ShipSaleResult.ReturnValue, (window, res) =>
                {
                    showAddStorageItemListTipInfo();

                    //其他状态，当飞船发送变化的时候，其他状态要及时更新
                    m_playerContextVM.UpdateSelectedCategoryAndType();
                    SetPipeLineMaskForBuyShopItems();
                    PipeLineInternalUpdate();

                    CleanAllSelectedItem();
                    UpdateViewSelectedItemList();

                    return true;
                });

            };
            shipStoreItemSaleReq.Start();
        }

        public void ExecNetTaskProcessForStoreItemBatchSaleReq()
        {
            if (!CheckCommanderShipCanPlaceOnPickSize())
            {
                //展示无法放置的提示信息框
                ShowCheckCommanderShipCanPlaceOnPickSizeWindow();
            }
            else
            {
                if (!CheckShowBuyShipConfirmBox(ExecNetTaskProcessForStoreItemBatchSaleReqImp))
                {
                    ExecNetTaskProcessForStoreItemBatchSaleReqImp();
                }
            }
        }

        public void ExecNetTaskProcessForStoreItemBatchSaleReqImp()
        {
            if (m_currSelectSellFromItemStoreList.Count < 1)
            {
                return;
            }

            bool islegalItem = m_isTradeSaleShop && m_isSaleTradeLegalItem;
            ItemStoreItemSaleReqNetTask itemStoreItemSaleReq = new ItemStoreItemSaleReqNetTask(islegalItem);

            foreach (var item in m_currSelectSellFromItemStoreList)
            {
                itemStoreItemSaleReq.ItemSaleList.Add(new ItemStoreItemSaleItem()
                {
                    ObjectHash = item.ObjectHash,
                    ConfigId = (int)item.ItemId,
                    Count = (int)item.BuyOrSellCount,
                });
            }

            itemStoreItemSaleReq.EventOnStop += (Task task) =>
            {
                //networkError
                if (itemStoreItemSaleReq.IsNetworkError)
                {
                    CleanAllSelectedItem();
                    return;
                }

                //UnKnowFailError
                if (itemStoreItemSaleReq.Result != (int)ErrorCodes.OK)
                {
                    //更新一次缓存，为了把无法正确卖出去的物品从自已卖的列表去掉
                    m_playerContextVM.UpdateSelectedCategoryAndType();
                    SetPipeLineMaskForBuyShopItems();
                    PipeLineInternalUpdate();

                    CleanAllSelectedItem();
                    UpdateViewSelectedItemList();

                    TipWindowUITask.ShowUnKownInternalError(
                                            itemStoreItemSaleReq,
                                            itemStoreItemSaleReq.RealResult, (window, res) =>
                                            {
                                                return true;
                                            });
                    return;
                }

                //ok
                TipWindowUITask.ShowErrorCodeMessageBoxI18N(itemStoreItemSaleReq.ItemSaleResultList[0].ReturnValue, (window, res) =>
                {
                    showAddStorageItemListTipInfo();

                    //其他状态，当仓库信息计数发送变化的时候，其他状态要及时更新
                    m_playerContextVM.UpdateSelectedCategoryAndType();
                    SetPipeLineMaskForBuyShopItems();
                    PipeLineInternalUpdate();

                    CleanAllSelectedItem();
                    UpdateViewSelectedItemList();

                    return true;
                });

            };
            itemStoreItemSaleReq.Start();
        }

        public void ExceNetTaskProcessForTradeNpcShopSale()
        {
            if (m_currSelectSellFromItemStoreList.Count < 1)
            {
                return;
            }

            TradeNpcShopSaleNetTask tradeNpcShopSale = new TradeNpcShopSaleNetTask();

            foreach (var item in m_currSelectSellFromItemStoreList)
            {
                tradeNpcShopSale.ItemSaleList.Add(new NpcShopSaleItemInfo()
                {
                    ObjectHash = item.ObjectHash,
                    ConfigId = (int)item.ItemId,
                    Count = (int)item.BuyOrSellCount,
                });
            }

            tradeNpcShopSale.EventOnStop += (Task task) =>
            {
                //networkError
                if (tradeNpcShopSale.IsNetworkError)
                {
                    CleanAllSelectedItem();
                    return;
                }

                //UnKnowFailError
                if (tradeNpcShopSale.Result != (int)ErrorCodes.OK)
                {
                    //更新一次缓存，为了把无法正确卖出去的物品从自已卖的列表去掉
                    m_playerContextVM.UpdateSelectedCategoryAndType();
                    SetPipeLineMaskForBuyShopItems();
                    PipeLineInternalUpdate();

                    CleanAllSelectedItem();
                    UpdateViewSelectedItemList();

                    TipWindowUITask.ShowUnKownInternalError(
                                            tradeNpcShopSale,
                                            tradeNpcShopSale.RealResult, (window, res) =>
                                            {
                                                return true;
                                            });
                    return;
                }

                //ok
                TipWindowUITask.ShowErrorCodeMessageBoxI18N(tradeNpcShopSale.ItemSaleResultList[0].ReturnValue, (window, res) =>
                {
                    showAddStorageItemListTipInfo();

                    //其他状态，当仓库信息计数发送变化的时候，其他状态要及时更新
                    m_playerContextVM.UpdateSelectedCategoryAndType();
                    SetPipeLineMaskForBuyShopItems();
                    PipeLineInternalUpdate();

                    CleanAllSelectedItem();
                    UpdateViewSelectedItemList();

                    return true;
                });
            };
            tradeNpcShopSale.Start();
        }

        public void ExecNetTaskProcessForItemAutoSaleReq()
        {
            if (m_currShopAutomaticItemList.Count < 1)
            {
                return;
            }

            ItemAutoSaleReqNetTask itemAutoSaleReq = new ItemAutoSaleReqNetTask();
            foreach (var itemInfo in m_currShopAutomaticItemList)
            {
                // AutoSaleIndex is the item's position in the auto-sale list; the server reports
                // index-out-of-range failures below.
                itemAutoSaleReq.NewSaleItemList.Add(new AutoSaleItemSummary { ConfigId = (int)itemInfo.ItemId, Count = itemInfo.BuyOrSellCount, AutoSaleIndex = (int)itemInfo.AutoSaleIndexInAutoSaleList });
            }

            itemAutoSaleReq.AddEventHandler(new NetWorkTransactionEventHandler()
            {
                OnTransactionSuccceed = (NetWorkTransaction task) =>
                {
                    AutoSaleResult ret = itemAutoSaleReq.AutoSaleResult.Instance<AutoSaleResult>();
                    if (ret.ReturnValue != (int)ErrorCodes.OK)
                    {
                        TipWindowUITask.ShowErrorCodeMessageBoxI18N(ret.ReturnValue);
                    }

                    m_playerContextVM.UpdateSelectedAutomaticItemSellCollectionData();
                    m_playerContextVM.UpdateSelectedCategoryAndType();

                    SetPipeLineMaskForAutoSellEnd();
                    PipeLineInternalUpdate();

                    CleanAllSelectedItem();
                    UpdateViewSelectedItemList();
                },

                OnTransactionFailed = (NetWorkTransaction task) =>
                {
                    // Only target and index errors clear the selection; locked items or a ship in
                    // use leave it as it is.
                    switch ((ErrorCodes)itemAutoSaleReq.Result)
                    {
                        case ErrorCodes.ItemAutoSaleIndexOutOfRange:
                        case ErrorCodes.ItemAutoSaleTargetNotFound:
                        case ErrorCodes.ItemAutoSaleTargetIsZero:
                        case ErrorCodes.CanNotUseItemTypeAutoSale:

                            CleanAllSelectedItem();
                            UpdateViewSelectedItemList();
                            break;

                        //unFinish
                        case Protocol.ErrorCodes.AutoSaleItemHasBeenLocked:
                        case Protocol.ErrorCodes.ShipIsBeingUsed:
                            break;

                        //unKnow
                        default:
                            break;
                    }
                },
                OnTransactionNetError = (NetWorkTransaction task) =>
                {
                    Logger.LogErrorFormat("NetWork transaction {0} end with error(timeout/net broken)", itemAutoSaleReq.GetType().Name);
                }
            });

            itemAutoSaleReq.Start();
        }
        #endregion

        #region GetCurrselectedItemInfo
        public List<NpcShopItemUIInfo> GetPlayerSelectedItem()
        {
            NpcShopItemType nsit = GetCurrModeSelectType();
            bool isAdd = nsit != NpcShopItemType.AllStoreItem;

            // When the type is AllStoreItem, the old combined list is returned without being
            // rebuilt.
            if (isAdd)
            {
                m_currSelectedItemList.Clear();
                // In the ship category only ship-store entries count as selected, so buy and
                // item-store picks are left out.
                if (GetCurrModeSelectCategory() == NpcShopItemCategory.NpcShopItemCategory_Ship)
                {
                    m_currSelectedItemList.AddRange(m_currSelectSellFromShipStoreList);
                }
                else
                {
                    m_currSelectedItemList.AddRange(m_currSelectedBuyItemList);
                    m_currSelectedItemList.AddRange(m_currSelectSellFromItemStoreList);
                    m_currSelectedItemList.AddRange(m_currSelectSellFromShipStoreList);
                    return m_currSelectedItemList;
                }
            }

            return m_currSelectedItemList;
        }

        public void AddPlayerSelectedItemWithoutUpdateView(NpcShopItemUIInfo selectItem)
        {
            List<NpcShopItemUIInfo> selectList = GetPlayerSelectedItem();
            // If none of the mode checks match, the insert goes into this placeholder list instead
            // of a mode list.
            List<NpcShopItemUIInfo> modeSelectedList = None.List<NpcShopItemUIInfo>();

            //1、条件分支
            if (IsBuyMode())
            {
                modeSelectedList = m_currSelectedBuyItemList;
                selectItem.IsBuy = true;
            }
            else if (IsSellToItemStoreMode())
            {
                modeSelectedList = m_currSelectSellFromItemStoreList;
                selectItem.IsBuy = false;
            }
            else if (IsSellToShipStoreMode())
            {
                modeSelectedList = m_currSelectSellFromShipStoreList;
                selectItem.IsBuy = false;
            }

            // New items are inserted before the last entry rather than appended, and go at index 0
            // when the list is empty.
            int lastindex = selectList.Count > 0 ? selectList.Count - 1 : 0;
            selectList.InsertIndex(lastindex, selectItem);
            modeSelectedList.InsertIndex(modeSelectedList.Count, selectItem);

            //2、改变选中的Category类型，这时候切换Category，可能改变选中的类型
            if (GetCurrModeSelectCategory() == NpcShopItemCategory.NpcShopItemCategory_None)
            {
                SetCurrModeSelectCategory(selectItem.MainType);
            }

            //3、如果自动出售里面有此物品，将其移除
            var automaticItem = m_currShopAutomaticItemList.FindEx((NpcShopItemUIInfo info) => { return info.ItemId == selectItem.ItemId; });
            if (automaticItem != null)
            {
                automaticItem.IsSelected = false;
                m_currShopAutomaticItemList.Remove(automaticItem);
                m_mainCtrl.m_npcShopAutomaticSellWndCtrl.UpdateDragItemTankInfo(m_itemSimpleInfoUITask, GetTotalCostMoneyForAutomaticSaleItemList());
            }
        }

        public void AddPlayerSelectedItem(NpcShopItemUIInfo selectItem)
        {
            AddPlayerSelectedItemWithoutUpdateView(selectItem);
            UpdatePlayerSelectedItemView(selectItem);
        }


        #endregion
    }
}
