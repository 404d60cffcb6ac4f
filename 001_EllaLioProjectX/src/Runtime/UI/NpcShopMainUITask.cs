/*
 * Declares the state, constructor, first-use guide and static entry points of an NPC shop UI task,
 * with buy and sell modes. The static openers find a shop NPC through GetShopNpc, send a
 * dialog-start request, and only on success start the task with intent parameters; the trade-sale
 * opener also runs a trade shop info network task first. When an intent carries a nonzero
 * QuickJump, GuideStepOne finds the target category and GuideStepTwo highlights the item type
 * toggle inside it. The two steps share the m_guide fields, which GuideStepOne sets before
 * GuideStepTwo reads them.
 */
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
        /// <summary>
        /// Category of the guided item type, taken from config in GuideStepOne.
        /// </summary>
        private ConfigData.NpcShopItemCategory m_guideItemCategory;

        /// <summary>
        /// Item type id read from the intent's ItemType parameter during the guide.
        /// </summary>
        private int m_guideItemType;

        /// <summary>
        /// Category toggle found in GuideStepOne; GuideStepTwo looks up the item type toggle inside
        /// it, so it must be set first.
        /// </summary>
        private NpcShopItemCategoryToggleUIController m_guideCategoryController;

        /// <summary>
        /// Mode name that OpenNpcShopWithoutDialog (config id overload) passes when it starts the
        /// task.
        /// </summary>
        public const string NpcShopMainUITaskMode_Buy = "NpcShopMainUITaskMode_Buy";
        public const string NpcShopMainUITaskMode_SellFromShipStore = "NpcShopMainUITaskMode_SellFromShipStore";
        public const string NpcShopMainUITaskMode_SellFromItemStore = "NpcShopMainUITaskMode_SellFromItemStore";

        /// <summary>
        /// Starts at DateTime.MinValue in the constructor, earlier than any real time.
        /// </summary>
        private DateTime m_nextShopItemClickCanTriggerTime;
        private const float m_shopItemClickEventTriggerTimeSpan = 0.2f;

        private NpcShopMainUIController m_mainCtrl;
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask;

        /// <summary>
        /// Layer and controller descriptors are filled once in the constructor.
        /// </summary>
        private LayerDesc[] m_layerDescArray;
        private UIControllerDesc[] m_uiCtrlDescArray;

        /// <summary>
        /// Category-keyed maps use a dedicated comparer for the enum key; the type-to-category map
        /// below uses the default int comparer.
        /// </summary>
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

        /// <summary>
        /// Selection lists are kept separately for buy, sell from item store and sell from ship
        /// store.
        /// </summary>
        private List<NpcShopItemUIInfo> m_currSelectedItemList;
        private List<NpcShopItemUIInfo> m_currSelectedBuyItemList;
        private List<NpcShopItemUIInfo> m_currSelectSellFromItemStoreList;
        private List<NpcShopItemUIInfo> m_currSelectSellFromShipStoreList;
        private List<NpcShopItemUIInfo> m_currShopItemList;
        private List<NpcShopItemUIInfo> m_currShopAutomaticItemList;

        /// <summary>
        /// Both toggle-event flags start as true in the constructor.
        /// </summary>
        private bool m_needTriggerByOrSellToggleEvent;
        private bool m_needTriggerShopTypeItemToggleEvent;
        private bool m_isShowAutomaticSellPanel;
        private bool m_isSaleTradeLegalItem;
        private IUIBackgroundManager m_backgroundManager;

        /// <summary>
        /// Intent parameter keys; the static openers set ParamKeyBackgroundManager together with
        /// the plain "ItemType" and "QuickJump" keys.
        /// </summary>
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
        /// <summary>
        /// Set in the constructor to the four rank filters, in the order T1, T2, T3, None.
        /// </summary>
        private List<NpcShopItemFilter> m_filterList;
        private bool[] m_allfilterToggleStateList;

        public const string TaskName = "NpcShopMainUITask";

        public NpcShopMainUITask(string name) : base(name)
        {
            m_nextShopItemClickCanTriggerTime = DateTime.MinValue;
            // One UI layer, named NpcShopUILayer, is loaded from the shop prefab path.
            m_layerDescArray = new LayerDesc[] { new LayerDesc() { m_layerName = "NpcShopUILayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/NpcShop/NpcShopUIPrefab.prefab", m_isUILayer = true }, };
            // A single controller is attached at the root ("./") of that layer, and its type is
            // given by a name string rather than a type reference.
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
            m_categoryToTypeDict = new Dictionary<ConfigData.NpcShopItemCategory, List<int>>(new CommonEnumComparerUtil.NpcShopItemCategoryComparer());
            m_categoryToItemCountDict = new Dictionary<ConfigData.NpcShopItemCategory, int>(new CommonEnumComparerUtil.NpcShopItemCategoryComparer());
            m_typeToCategoryDict = new Dictionary<int, ConfigData.NpcShopItemCategory>();

            // Defaults to true.
            m_isNeedClearCacheOnPause = true;

            m_currSelectedItemList = new List<NpcShopItemUIInfo>();
            m_currSelectedBuyItemList = new List<NpcShopItemUIInfo>();
            m_currSelectSellFromItemStoreList = new List<NpcShopItemUIInfo>();
            m_currSelectSellFromShipStoreList = new List<NpcShopItemUIInfo>();

            m_currShopItemList = new List<NpcShopItemUIInfo>();
            m_currShopAutomaticItemList = new List<NpcShopItemUIInfo>();

            m_needTriggerByOrSellToggleEvent = true;
            m_needTriggerShopTypeItemToggleEvent = true;

            m_canSelectFilterList = new List<NpcShopItemFilter>();
            m_filterList = new List<NpcShopItemFilter>() { NpcShopItemFilter.RankFilter_T1, NpcShopItemFilter.RankFilter_T2,NpcShopItemFilter.RankFilter_T3, NpcShopItemFilter.RankFilter_None};
        }


        /// <summary>
        /// Builds the path of the first shop item's game object relative to the main controller's
        /// game object, so m_mainCtrl and its item list must already exist.
        /// </summary>
        public string GetFirstItemPathString()
        {
            return UserGuideUITask.GetGameObjectPath(m_mainCtrl.m_npcShopItemListCtrl.GetFristItemgameObject(), m_mainCtrl.gameObject, true);
        }

        /// <summary>
        /// Acts only when the pipeline is on its first run or on resume; every other update is
        /// ignored. The body runs 10 ticks later, and does nothing unless the intent is a
        /// UIIntentCustom with a nonzero QuickJump.
        /// </summary>
        public void GuideStepOne()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {

                this.ExecAfterTicks(() =>
                {
                    var uiCustomIntent = m_currIntent as UIIntentCustom;
                
                    if (null != uiCustomIntent)
                    {
                        int quickJump = uiCustomIntent.GetStructParam<int>("QuickJump");

                        // OpenNpcShopWithoutDialog (config id overload) sets QuickJump to 1; a
                        // zero value means no guide runs.
                        if (0 != quickJump)
                        {
                            m_guideItemType = uiCustomIntent.GetStructParam<int>("ItemType");

                            // The category comes from the item type's config row, so the guide
                            // needs no category in the intent.
                            ConfigDataNpcShopItemTypeInfo configDataNpcShopItemTypeInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShopItemTypeInfo(m_guideItemType);

                            m_guideItemCategory = configDataNpcShopItemTypeInfo.Category;

                            m_guideCategoryController = m_mainCtrl.m_categoryToggleListCtrl.GetNpcShopCategoryController(m_guideItemCategory);

                            // If the current mode's category list has no such category, the guide
                            // stops after logging and no step two follows.
                            if (m_guideCategoryController == null)
                            {
                                Debug.LogError($"Cannot find Category:{m_guideItemCategory} in {m_currMode}");
                                return;
                            }

                            // Scrolls the category list so the guided category is in view before
                            // it is highlighted.
                            m_mainCtrl.m_categoryToggleListCtrl.SetMenuItemScrollToViewBottom(m_guideCategoryController);

                            // For the ship category, the category highlight is skipped and step
                            // two runs at once as if the click landed inside the target.
                            if (m_guideItemCategory == NpcShopItemCategory.NpcShopItemCategory_Ship)
                            {
                                GuideStepTwo(true);
                            }
                            else
                            {
                                //屏蔽点击，添加层，否则引导会错位。
                                EnableUIInput(false, false);

                                // After 2 ticks, the category button is highlighted with
                                // GuideStepTwo as its callback, and input is turned back on.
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
        /// Receives whether the guided click fell inside the target and does nothing when it did
        /// not. Input is blocked at tick 1 and restored at tick 15, just before the item type
        /// toggle is highlighted.
        /// </summary>
        public void GuideStepTwo(bool isInRect)
        {
            if (!isInRect)
                return;

            this.ExecAfterTicks(() => 
            {
                //屏蔽点击，添加层，否则引导会错位。
                EnableUIInput(false, false);
            }, 1);

            this.ExecAfterTicks(() =>
            {

                EnableUIInput(true, true);
                // Reads the controller stored by GuideStepOne, using the type id also stored
                // there.
                NpcShopItemTypeToggleUIController itemToggleUIController = m_guideCategoryController.GetItemToggleUIController(m_guideItemType);

                UnityEngine.RectTransform targetRectTransform = itemToggleUIController.m_itemTypeToggle.transform as UnityEngine.RectTransform;

                // The callback is empty, so the guide ends after this highlight.
                RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(MainLayer.LayerCamera, targetRectTransform, (bool isInRect2) =>
                {
                }, true);

            },15);

        }

        #region static method
        /// <summary>
        /// Looks up a shop NPC with flag 1, then starts the task in Buy mode with an ItemType
        /// converted from the store item type and config id, plus QuickJump 1 so GuideStepOne runs.
        /// onEnd runs only when UIManager returns a task.
        /// </summary>
        public static void OpenNpcShopWithoutDialog(UIIntent uiIntent, StoreItemType type, int configId, Action onEnd, IUIBackgroundManager backgroundManager = null)
        {
            GDBSpaceStationNpcTalkerInfo shopNpcInfo;
            // With no shop NPC, it returns without a log and onEnd is not called.
            if (!GetShopNpc(out shopNpcInfo, 1))
            {
                return;
            }

            SendInStationNpcDialogStartReq(shopNpcInfo, (bool res) =>
            {
                // A failed dialog-start request ends the flow silently, and onEnd is not called.
                if (!res)
                {
                    return;
                }
                var intent = new UIIntentReturnable(uiIntent, TaskName, NpcShopMainUITaskMode_Buy);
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
                    if (onEnd != null)
                    {
                        onEnd();
                    }
                }
            });
        }

        /// <summary>
        /// Same flow as the overload above, but it logs a warning when no NPC is found. The task is
        /// started by StartNpcShopMainUITaskWithFixedType with the given mode, category and type,
        /// and no guide parameters are set here.
        /// </summary>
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

        /// <summary>
        /// Uses the given shop flag, cast to int, for the NPC lookup, and starts the default task
        /// with a null first argument and the optional pre-selected item.
        /// </summary>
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

        /// <summary>
        /// Looks up the NPC with flag 0, a true third argument and isLegal. After the dialog-start
        /// request succeeds, it requests trade shop info before opening the trade-sale task.
        /// </summary>
        public static void StartNpcShopMainUITaskWithOutDialog_TradeSale(bool isLegal, UIIntent uiIntent, Action onEnd, IUIBackgroundManager backgroundManager = null)
        {
            GDBSpaceStationNpcTalkerInfo shopNpcInfo;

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
                var task = new TradeNpcShopInfoReqNetTask();

                // The stop handler is attached before Start so that it is in place when the task
                // finishes.
                task.EventOnStop += (Task _task) =>
                {
                    TradeNpcShopInfoReqNetTask tradeTask = _task as TradeNpcShopInfoReqNetTask;
                    // A null cast or a network error ends the flow without a tip, and onEnd is not
                    // called.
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
                        // Any result other than OK shows an error-code tip and does not open the
                        // shop.
                        TipWindowUITask.ShowTipWindowWithErrorCode(tradeTask.Result, true);
                    }
                };
                task.Start();
            });
        }
        #endregion

        #region PipeLineProcess Support Function
        /// <summary>
        /// Stops the simple info popup and clears the reference, so a second call does nothing.
        /// </summary>
        private void CloseItemSimpleInfoPanel()
        {
            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask.Stop();
                m_itemSimpleInfoUITask = null;
            }
        }
        #endregion

        #region NpcShopMainUITaskMask
        /// <summary>
        /// Indices for pipeline update mask bits; each one marks a separate refresh step to run.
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
    }
}
