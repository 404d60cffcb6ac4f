/*
 * Drives a guild purchase-order screen: a pooled, looping scroll list, category toggles, a lazily
 * built filter popup, and two modal panels, one for filling an order from the player's own stock
 * (sell) and one for creating or changing a guild order (edit). The list shows open orders outside
 * edit mode or when the total category (type 0) is selected, and catalogue products of the
 * selected type otherwise. The owner pushes data in through SetResDict, SetMenuInfo, SetFilter and
 * RefreshProductList. User actions go out through events, and most of them carry a callback that
 * the handler calls back to close a panel or clear the batch selection. RefreshProductList has to
 * run before a sell panel opens, because ShowSellPanel reads the filtered order list it builds.
 * SetResDict and SetMenuInfo have to run before SetEditMode(true), because that call rebuilds the
 * category toggles from their data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using MarchingBytes;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The two nested sorters are held as fields and reused by every refresh; each one's per-item
    /// count cache is cleared just before it sorts.
    /// </summary>
    public sealed class GuildPurchaseUIController : UIControllerBase
    {
        /// <summary>
        /// A value of 0 means the total category; any other value is an NPC shop item type id,
        /// compared against GetNpcShopItemTypeFromItemTypeInfo of each catalogue entry. The setter
        /// acts only on a real change: it syncs the selection of every category toggle in use and
        /// then raises OnSelectTypeChanged once. Assigning the current value again does nothing.
        /// </summary>
        public int SelectedType
        {
            get { return m_selectedType; }
            set
            {
                if (m_selectedType != value)
                {
                    m_selectedType = value;
                    // Toggle controllers left over from an earlier, longer menu are pooled but not
                    // in use, so they are skipped.
                    foreach (var itemCategoryController in m_productItemCategoryToggleList)
                    {
                        if (itemCategoryController.IsUse)
                        {
                            itemCategoryController.CheckIsSelected(m_selectedType);
                        }
                    }
                    OnSelectTypeChanged?.Invoke(m_selectedType);
                }
            }
        }

        /// <summary>
        /// Removes every subscriber from all eleven public events, so a new owner can subscribe
        /// without getting duplicate calls. The button, input and pool listeners added in
        /// OnBindFiledsCompleted are left in place.
        /// </summary>
        public void ResetEvents()
        {
            OnSelectTypeChanged = null;
            EventOnItemIconClick = null;
            EventOnItemClick = null;
            OnFilterChanged = null;
            EventOnSellPanelItemIconClick = null;
            OnOrderModified = null;
            OnOrderCancelled = null;
            OnOrderCreated = null;
            OnSellCountTooMany = null;
            OnDisplayGuildMoney = null;
            OnOrderMatched = null;
        }
        public event Action<int> OnSelectTypeChanged;

        /// <summary>
        /// Set only in the completion callbacks of WindowOpen and WindowClose, so it changes after
        /// the state transition finishes, not when it is requested.
        /// </summary>
        public bool IsOpened { get; set; }

        /// <summary>
        /// Chooses which list feeds the scroll view, together with SelectedType; see
        /// RefreshProductList and OnItemFill.
        /// </summary>
        public bool IsEditMode { get; set; }

        /// <summary>
        /// SetEditMode keeps this false whenever edit mode is off. Row clicks toggle checkmarks
        /// instead of raising EventOnItemClick while it is true.
        /// </summary>
        public bool IsBatchEditMode { get; set; }

        /// <summary>
        /// Holds the state last requested through ShowFilter, so a repeated request plays no
        /// transition.
        /// </summary>
        public bool FilterShown { get; set; }

        /// <summary>
        /// Arguments are the auction item id of the clicked row and the parity of its row index (0
        /// for even rows, 1 for odd rows).
        /// </summary>
        public event Action<int, int> EventOnItemIconClick;

        public event Action<ConfigDataAuctionItemInfo> EventOnSellPanelItemIconClick;

        /// <summary>
        /// Receives the existing order, the new count from the edit panel, and a callback that
        /// closes the edit panel.
        /// </summary>
        public event Action<GuildPurchaseOrderInfo, long, Action> OnOrderModified; 

        /// <summary>
        /// Receives the live m_checkedList itself, not a copy, together with ClearSelect as the
        /// callback.
        /// </summary>
        public event Action<List<int>, Action> OnOrderCancelled;

        /// <summary>
        /// Receives the auction item id, the requested count, and a callback that closes the edit
        /// panel.
        /// </summary>
        public event Action<int, long, Action> OnOrderCreated;

        /// <summary>
        /// Receives the auction item id, the count the player chose to hand in, and a callback that
        /// closes the sell panel.
        /// </summary>
        public event Action<int, long, Action> OnOrderMatched;

        /// <summary>
        /// Receives DisplayGuildMoney, so the handler can redraw the guild trade-money label in the
        /// edit panel when it needs to.
        /// </summary>
        public event Action<Action> OnDisplayGuildMoney; 
        
        /// <summary>
        /// Raised when the sell count is cut back to its cap, from typed input or from the add
        /// button.
        /// </summary>
        public event Action OnSellCountTooMany;

        public event Action<int> EventOnItemClick;

        /// <summary>
        /// Only forwards changes made in the filter popup; the filter does not take effect until
        /// the owner calls SetFilter and refreshes.
        /// </summary>
        public event Action<AuctionBuyItemFilterType> OnFilterChanged;

        /// <summary>
        /// Starts at 0, the total category.
        /// </summary>
        private int m_selectedType = 0;
        
        /// <summary>
        /// Grows on demand in CreateAllCategoryToggles and never shrinks; spare entries are parked
        /// by SetToUse(false, ...) with an invalid category.
        /// </summary>
        private readonly List<ProductCategoryController> m_productItemCategoryToggleList = new List<ProductCategoryController>();
        
        /// <summary>
        /// Auction item ids checked in batch mode. OnItemClick adds an id only when it is absent,
        /// so each id appears at most once. The list survives leaving batch mode and is emptied
        /// only by ClearSelect.
        /// </summary>
        private readonly List<int> m_checkedList = new List<int>();
        
        /// <summary>
        /// Starts as the bitwise complement of None. An item passes IsSuitToFilter only when all of
        /// its rank, sub-rank and size flags are set here.
        /// </summary>
        public AuctionBuyItemFilterType m_filterType = ~AuctionBuyItemFilterType.None;

        private readonly ItemSorter m_sorter = new ItemSorter();
        private readonly OrderSorter m_orderSorter = new OrderSorter();

        /// <summary>
        /// Catalogue entries from the last refresh that match the selected type and the filter;
        /// rows read it only in edit mode with a non-zero type.
        /// </summary>
        private List<ConfigDataAuctionItemInfo> m_productList;
        /// <summary>
        /// Orders from the last refresh that still have a remaining count and pass the filter. It
        /// is null when RefreshProductList got null, and FindOrderCount then reports 0 for every
        /// item.
        /// </summary>
        private List<GuildPurchaseOrderInfo> m_orderList;
        /// <summary>
        /// Maps each menu category to its item type ids, in the order CreateAllCategoryToggles
        /// builds the toggles.
        /// </summary>
        private Dictionary<NpcShopItemCategory, List<int>> m_toggleList;

        /// <summary>
        /// Created the first time edit mode is entered and kept afterwards.
        /// </summary>
        public ItemFilterUIController m_filter;
        /// <summary>
        /// Each panel's icon is instantiated the first time that panel is shown and reused
        /// afterwards.
        /// </summary>
        private CommonItemIconUIController m_sellItemIcon;
        private CommonItemIconUIController m_editItemIcon;
        /// <summary>
        /// The unit price of whichever panel was shown last, shared by both panels' total cost: the
        /// guild price, or the market price when the guild reports -1.
        /// </summary>
        private long m_eachCost;
        /// <summary>
        /// The remaining count of the order shown in the sell panel, which is one of the two caps
        /// on the sell count.
        /// </summary>
        private long m_orderNeedCount;
        /// <summary>
        /// The item in whichever panel was shown last; the confirm handlers and the detail icon
        /// click read it.
        /// </summary>
        private ConfigDataAuctionItemInfo m_operatingItem;
        
        /// <summary>
        /// Names of UI states passed to CommonUIStateController; the last three entries name
        /// container assets and a pool instead.
        /// </summary>
        private const string Show = "Show";
        private const string Open = "Open";
        private const string Close = "Close";
        private const string PanelOpen = "PanelOpen";
        private const string PanelClose = "PanelClose";
        private const string Normal = "Normal";
        private const string Batch = "Batch";
        private const string Edit = "Edit";
        private const string Gray = "Gray";
        private const string Up = "Up";
        private const string Down = "Down";
        private const string PurchaseItemTemplate = "PurchaseItemTemplate";
        private const string PurchaseItem = "PurchaseItem";
        private const string FilterPrefab = "Filter";

        [AutoBind("./BackButton")]
        public ButtonEx m_backBtn;

        [AutoBind("./")]
        public CommonUIStateController m_mainPanel;

        [AutoBind("./TitleText/DealParticularsButton")]
        public ButtonEx m_tipsBtn;

        [AutoBind("./EmptyPanel")]
        public CommonUIStateController m_emptyUIStateCtrl;

        /// <summary>
        /// The same node is bound twice. The state controller follows the toggle's value through
        /// the listener added in InitTotalButton.
        /// </summary>
        [AutoBind("./ToggleGroup/GuildItemCategory/Viewport/Content/ItemCategoryToggle/TotalItems")]
        public ToggleEx m_total;

        [AutoBind("./ToggleGroup/GuildItemCategory/Viewport/Content/ItemCategoryToggle/TotalItems")]
        public CommonUIStateController m_totalCtrl;

        [AutoBind("./ToggleGroup/GuildItemCategory/Viewport/Content/ItemCategoryToggle")]
        public Transform m_l1ToggleRoot;

        /// <summary>
        /// Template for level-one category headers, cloned once for each menu category.
        /// </summary>
        [AutoBind("./ToggleGroup/GuildItemCategory/Viewport/Content/ItemCategoryToggle/MenuItem")]
        public GameObject m_l1Toggle;

        /// <summary>
        /// Template for a category's sub-menu container; each category gets its own clone, and the
        /// original stays a template.
        /// </summary>
        [AutoBind("./ToggleGroup/GuildItemCategory/Viewport/Content/ItemCategoryToggle/ItemTypeToggles")]
        public Transform m_l2ToggleRoot;

        [AutoBind("./ScrollView/Viewport/Content")]
        public Transform m_prodRoot;

        /// <summary>
        /// The same node supplies both the object pool for rows and the loop scroll that asks for
        /// them.
        /// </summary>
        [AutoBind("./ScrollView")]
        public EasyObjectPool m_prodPool;

        [AutoBind("./ScrollView")]
        public LoopVerticalScrollRect m_prodScroll;

        [AutoBind("./TipsPos")]
        public Transform m_tipsPos;
        [AutoBind("./TipsPos/0")]
        public Transform m_tipsPos0;
        [AutoBind("./TipsPos/1")]
        public Transform m_tipsPos1;

        [AutoBind("./DetailInfoPanel")]
        public CommonUIStateController m_tips;

        [AutoBind("./DetailInfoPanel/CloseBtn")]
        public ButtonEx m_tipsCloseBtn;

        [AutoBind("./CompileGroup/CompileButton")]
        public ButtonEx m_editBtn;

        [AutoBind("./CompileGroup/QuitCompileButton")]
        public ButtonEx m_stopEditBtn;

        [AutoBind("./CompileGroup/BatchButton")]
        public ButtonEx m_batchEditBtn;

        [AutoBind("./CompileGroup/RevocationButton")]
        public ButtonEx m_revocationBtn;
        [AutoBind("./CompileGroup/RevocationButton")]
        public CommonUIStateController m_revocationBtnCtrl;

        [AutoBind("./CompileGroup/CancelButton")]
        public ButtonEx m_cancelBtn;

        [AutoBind("./CompileGroup/FilterButton")]
        public ButtonEx m_filterBtn;
        [AutoBind("./CompileGroup/FilterButton")]
        public CommonUIStateController m_filterBtnCtrl;

        [AutoBind("./CompileGroup")]
        public CommonUIStateController m_editPanel;
        
        /// <summary>
        /// Its height is set in SetEditMode, which is smaller in edit mode.
        /// </summary>
        [AutoBind("./ScrollView")]
        public RectTransform m_scrollView;

        /// <summary>
        /// Sell panel, whose fields below start with m_sell.
        /// </summary>
        [AutoBind("./HintGroup01")]
        public CommonUIStateController m_hint1;

        /// <summary>
        /// Edit panel, whose fields below start with m_edit, including the guild money label.
        /// </summary>
        [AutoBind("./HintGroup02")]
        public CommonUIStateController m_hint2;

        [AutoBind("./HintGroup01/BlackBGImage")]
        public ButtonEx m_hint1Back;

        [AutoBind("./HintGroup02/BlackBGImage")]
        public ButtonEx m_hint2Back;
        
        /// <summary>
        /// Target heights of the scroll view: the larger one outside edit mode and the smaller one
        /// in edit mode, 80 units apart.
        /// </summary>
        private const float ScrollMaxHeight = 626f;
        private const float ScrollMinHeight = 546f;

        [AutoBind("./FilterPos")]
        public Transform m_filterPos;

        [AutoBind("./HintGroup02/STitleMoneyGroup/MoneyNumberText")]
        public FrequentChangeText m_guildMoney;

        [AutoBind("./HintGroup01/ContentGroup/ItemImage/OwnTitleText/OwnText")]
        public FrequentChangeText m_sellHasCount;
        [AutoBind("./HintGroup01/ContentGroup/ItemImage/PriceTitleText/OwnText")]
        public FrequentChangeText m_sellPrice;
        [AutoBind("./HintGroup01/ContentGroup/DonatePanel/ItemCountText")]
        public FrequentChangeText m_sellTotalCost;
        [AutoBind("./HintGroup01/ContentGroup/DonatePanel/NumberImage")]
        public InputField m_sellCount;
        /// <summary>
        /// Numeric mirror of m_sellCount. Every path that changes it also rewrites the input text,
        /// so the two stay in step.
        /// </summary>
        public long m_sellCountNum;
        [AutoBind("./HintGroup01/ContentGroup/ItemImage/NameText")]
        public Text m_sellNameText;
        [AutoBind("./HintGroup01/ContentGroup/ItemImage/CommonItemDummy")]
        public Transform m_sellIconDummy;
        [AutoBind("./HintGroup01/ContentGroup/Scroll View/Viewport/Content")]
        public Transform m_dailyView;
        [AutoBind("./HintGroup01/ContentGroup/Scroll View/Viewport/Content/MessageText")]
        public Text m_dailyText;
        /// <summary>
        /// Pool of log lines for the sell panel; its first entry is the bound m_dailyText itself,
        /// and clones are added after it.
        /// </summary>
        private readonly List<Text> m_dailyTextList = new List<Text>();
        [AutoBind("./HintGroup01/ContentGroup/Buttons/ConfirmButton")]
        public ButtonEx m_sellConfirm;
        [AutoBind("./HintGroup01/ContentGroup/Buttons/CancelButton")]
        public ButtonEx m_sellCancel;
        [AutoBind("./HintGroup01/ContentGroup/DonatePanel/AddButton")]
        public ButtonEx m_sellAdd;
        [AutoBind("./HintGroup01/ContentGroup/DonatePanel/RemoveButton")]
        public ButtonEx m_sellMinus;
        [AutoBind("./HintGroup01/DealParticularsButton")]
        public ButtonEx m_sellTitleBtn;
        [AutoBind("./HintGroup01/DetailInfoPanel")]
        public CommonUIStateController m_sellTips;

        [AutoBind("./HintGroup02/ContentGroup/ItemImage/OwnTitleText/OwnText")]
        public FrequentChangeText m_editHasCount;
        [AutoBind("./HintGroup02/ContentGroup/ItemImage/PriceTitleText/OwnText")]
        public FrequentChangeText m_editPrice;
        [AutoBind("./HintGroup02/ContentGroup/DonatePanel/ItemCountText")]
        public FrequentChangeText m_editTotalCost;
        [AutoBind("./HintGroup02/ContentGroup/DonatePanel/NumberImage")]
        public InputField m_editCount;
        /// <summary>
        /// Numeric mirror of m_editCount; ShowEditPanel seeds it with the current order count.
        /// </summary>
        public long m_editCountNum = 0;
        [AutoBind("./HintGroup02/ContentGroup/ItemImage/NameText")]
        public Text m_editNameText;
        [AutoBind("./HintGroup02/ContentGroup/ItemImage/CommonItemDummy")]
        public Transform m_editIconDummy;
        [AutoBind("./HintGroup02/ContentGroup/DonatePanel/AddButton")]
        public ButtonEx m_editAdd;
        [AutoBind("./HintGroup02/ContentGroup/DonatePanel/RemoveButton")]
        public ButtonEx m_editMinus;
        [AutoBind("./HintGroup02/ContentGroup/Buttons/ConfirmButton")]
        public ButtonEx m_editConfirm;
        [AutoBind("./HintGroup02/ContentGroup/Buttons/CancelButton")]
        public ButtonEx m_editCancel;
        [AutoBind("./HintGroup02/DealParticularsButton")]
        public ButtonEx m_editTitleBtn;
        [AutoBind("./HintGroup02/DetailInfoPanel")]
        public CommonUIStateController m_editTips;

        [AutoBind("./MoneyGroup/SMoneyGroup/MoneyNumberText")]
        public Text GuildTradeMoneyValueText;
        [AutoBind("./MoneyGroup/SMoneyGroup/AddButton")]
        public ButtonEx GuildTradeMoneyAddButton;

        /// <summary>
        /// Plays the Show state on the whole screen; IsOpened becomes true only when the transition
        /// completes, and the result flag goes on to the caller.
        /// </summary>
        public void WindowOpen(Action<bool> onFinish = null)
        {
            m_mainPanel.SetToUIStateExtra(Show, false, true, (bool res) =>
            {
                IsOpened = true;
                onFinish?.Invoke(res);
            });
        }
        
        /// <summary>
        /// Mirror of WindowOpen: plays Close, then clears IsOpened and reports the result.
        /// </summary>
        public void WindowClose(Action<bool> onFinish = null)
        {
            m_mainPanel.SetToUIStateExtra(Close, false, true, (bool res) =>
            {
                IsOpened = false;
                onFinish?.Invoke(res);
            });
        }
        
        public void DisplayMoneyCount(ulong currency)
        {
            GuildTradeMoneyValueText.text = currency.ToString();
        }

        /// <summary>
        /// Opens or closes the detail info panel bound under the title button.
        /// </summary>
        public void ShowTips(bool show)
        {
            m_tips.SetToUIStateExtra(show ? PanelOpen : PanelClose, false, true);
        }

        public void ShowEditButton(bool isShow)
        {
            m_editBtn.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// Rebuilds the category menu from m_toggleList, so SetMenuInfo must have stored a non-null
        /// dictionary first. Each entry reuses the pooled controller at the same index or creates
        /// one, gets its listeners rebound, and is loaded with its type ids, m_resDict, the edit
        /// mode and SelectedType. Controllers past the last entry are parked. Categories appear in
        /// the dictionary's enumeration order.
        /// </summary>
        public void CreateAllCategoryToggles()
        {
            int index = 0;
            foreach (KeyValuePair<NpcShopItemCategory, List<int>> pair in m_toggleList)
            {
                NpcShopItemCategory key = pair.Key;
                // Creates controllers only for indexes the pool does not cover yet. For example,
                // with 2 pooled controllers and a 4-entry menu, the loop runs at indexes 2 and 3
                // only.
                while (m_productItemCategoryToggleList.Count <= index)
                {
                    GameObject newCategoryGameObj = GameObject.Instantiate(m_l1Toggle);
                    newCategoryGameObj.name = m_l1Toggle.name;
                    newCategoryGameObj.transform.SetParent(m_l1ToggleRoot, false);
                    newCategoryGameObj.transform.SetAsLastSibling();
                    newCategoryGameObj.transform.localScale = Vector3.one;
                    ProductCategoryController productCategoryController = newCategoryGameObj.GetComponent<ProductCategoryController>();
                    // Each header gets a fresh copy of the sub-menu container as a sibling placed
                    // just after it under the same root, so every category expands its own list.
                    GameObject tmpGameObject = GameObject.Instantiate(m_l2ToggleRoot.gameObject);
                    productCategoryController.m_subMenuRoot = tmpGameObject.transform;
                    productCategoryController.m_subMenuRoot.SetParent(m_l1ToggleRoot, false);
                    productCategoryController.m_subMenuRoot.SetAsLastSibling();
                    productCategoryController.m_subMenuRoot.localScale = Vector3.one;
                    // New categories start collapsed.
                    productCategoryController.SetOpen(false);
                    m_productItemCategoryToggleList.Add(productCategoryController);
                }

                // A selection changes SelectedType only in edit mode; outside edit mode, picking a
                // type has no effect.
                m_productItemCategoryToggleList[index].SetOnSelectListener(t =>
                {
                    if (IsEditMode && SelectedType != t)
                    {
                        SelectedType = t;
                    }
                });
                // Works like an accordion: opening one category collapses every other open one,
                // then turns on only the sub toggle whose type id equals SelectedType.
                m_productItemCategoryToggleList[index].SetWillOpenListener(c =>
                {
                    foreach (ProductCategoryController t in m_productItemCategoryToggleList)
                    {
                        if (t != c && t.IsOpen)
                        {
                            t.SetOpen(false);
                        }
                    }

                    foreach (ProductTypeController t in c.m_subMenues)
                    {
                        t.m_toggle.isOn = t.m_typeId == SelectedType;
                    }
                });
                m_productItemCategoryToggleList[index].SetToUse(IsEditMode, key, pair.Value, m_resDict, SelectedType);
                index++;
            }
            
            // Parks spare controllers with an invalid category and null data, so a shorter menu
            // hides the extra headers.
            for (int i = index; i < m_productItemCategoryToggleList.Count; i++)
            {
                m_productItemCategoryToggleList[i].SetToUse(false, NpcShopItemCategory.NpcShopItemCategory_Invalid, null, null, 0);
            }
        }

        /// <summary>
        /// Stores the reference only; the menu is rebuilt on the next CreateAllCategoryToggles,
        /// which SetEditMode(true) calls.
        /// </summary>
        public void SetMenuInfo(Dictionary<NpcShopItemCategory, List<int>> productToggleList)
        {
            m_toggleList = productToggleList;
        }

        private Dictionary<string, UnityEngine.Object> m_resDict;

        /// <summary>
        /// Stores the resource dictionary that category toggles, row icons and panel icons use.
        /// </summary>
        public void SetResDict(Dictionary<string, UnityEngine.Object> resDict)
        {
            m_resDict = resDict;
        }

        /// <summary>
        /// Adds one listener to the total toggle. Turning it on plays Open and resets SelectedType
        /// to 0, which deselects the category toggles and raises OnSelectTypeChanged when the value
        /// changes. Turning it off only plays Close.
        /// </summary>
        public void InitTotalButton()
        {
            m_total.onValueChanged.AddListener(value =>
            {
                m_totalCtrl.SetToUIStateExtra(value ? Open : Close, false, true);
                if (value)
                {
                    SelectedType = 0;
                }
            });
        }

        /// <summary>
        /// Rebuilds both lists, sorts the one on display, sets the scroll's row count and refills
        /// it. itemInfo must not be null. Catalogue entries are kept when they pass the filter and
        /// either match SelectedType or, for type 0, have an open order. For example, in edit mode
        /// with type 5 and 12 matching products, the scroll shows 12 rows; in every other case it
        /// shows the order count, or 0 when there are no orders.
        /// </summary>
        public void RefreshProductList(IEnumerable<KeyValuePair<int, ConfigDataAuctionItemInfo>> itemInfo, List<GuildPurchaseOrderInfo> orderList)
        {
            // Assigned before the product query because that query calls FindOrderCount, which
            // reads this new filtered list.
            m_orderList = orderList?.Where(order => order.m_restItemCount > 0 && IsSuitToFilter(order)).ToList();
            m_productList = itemInfo.Where(info => ((SelectedType == 0 && FindOrderCount(info.Value.ID) > 0) || 
                                                    (SelectedType == info.Value.ItemType.GetNpcShopItemTypeFromItemTypeInfo(info.Value.ItemId))) &&
                                                    IsSuitToFilter(info.Value)).Select(info => info.Value).ToList();

            // Amounts to m_orderList being non-null while the order list is the one on display
            // (outside edit mode, or in edit mode with type 0). The held-count cache is cleared
            // first so current stock decides the order.
            if ((!IsEditMode && m_orderList != null) || (IsEditMode && m_orderList != null && SelectedType == 0))
            {
                m_orderSorter.ClearTempData();
                m_orderList.Sort(m_orderSorter);
            }
            // ItemSorter is given this refresh's orders, so products with an open order sort to
            // the top.
            if (IsEditMode && m_productList != null && SelectedType != 0)
            {
                m_sorter.SetListAndClearTempData(m_orderList);
                m_productList.Sort(m_sorter);
            }

            // The && is evaluated before ?:, and ?? before ?:, so a null order list gives 0 rows.
            m_prodScroll.totalCount = IsEditMode && SelectedType != 0 ? m_productList.Count : m_orderList?.Count ?? 0;
            m_prodScroll.RefillCells();
            m_emptyUIStateCtrl.SetToUIStateExtra(m_prodScroll.totalCount == 0 ? Show : Close, true, true);
        }

        /// <summary>
        /// Looks up the order's catalogue entry; an order with no entry fails the test. It builds
        /// the item's flag set by OR-ing its rank, sub-rank and size flags, then passes only if
        /// every one of those flags is enabled. For example, an item with rank A and size small
        /// fails when the small flag is cleared, because the AND keeps only rank A, which differs
        /// from the item's flags.
        /// </summary>
        private bool IsSuitToFilter(GuildPurchaseOrderInfo order)
        {
            ConfigDataAuctionItemInfo info = ConfigDataLoader.GetConfigDataAuctionItemInfo(order.m_auctionItemId);
            if (info == null)
            {
                return false;
            }
            object itemCfg = info.ItemType.GetItemConfigData(info.ItemId);
            AuctionBuyItemFilterType filter = AuctionBuyItemFilterType.None;
            filter |= ItemFilterUIController.GetItemRankFilter(itemCfg.GetItemRankLevel());
            filter |= ItemFilterUIController.GetItemSubRankFilter(itemCfg.GetItemSubRankLevel());
            filter |= ItemFilterUIController.GetItemSizeFilter(info.ItemType.GetItemSizeType(itemCfg));
            return (m_filterType & filter) == filter;
        }

        /// <summary>
        /// Same flag test for a catalogue entry; a null entry, or an item whose config cannot be
        /// found, fails.
        /// </summary>
        private bool IsSuitToFilter(ConfigDataAuctionItemInfo info)
        {
            if (info == null)
            {
                return false;
            }
            object itemCfg = info.ItemType.GetItemConfigData(info.ItemId);
            if (itemCfg == null)
            {
                return false;
            }

            AuctionBuyItemFilterType filter = AuctionBuyItemFilterType.None;
            filter |= ItemFilterUIController.GetItemRankFilter(itemCfg.GetItemRankLevel());
            filter |= ItemFilterUIController.GetItemSubRankFilter(itemCfg.GetItemSubRankLevel());
            filter |= ItemFilterUIController.GetItemSizeFilter(info.ItemType.GetItemSizeType(itemCfg));
            return (m_filterType & filter) == filter;
        }

        /// <summary>
        /// Runs once for each row object the pool creates. It wires click, fill and icon-click
        /// handling, so recycled rows keep these handlers without being wired again.
        /// </summary>
        private void OnPoolItemCreated(string poolName, GameObject item)
        {
            GuildPurchaseProductController ctrl = item.GetComponent<GuildPurchaseProductController>();
            ctrl.Init();
            ctrl.RegisterItemClickEvent(OnItemClick);
            ctrl.RegisterItemNeedFillEvent(OnItemFill);
            ctrl.EventOnItemIconClick += OnItemIconClick;
        }

        /// <summary>
        /// In batch mode, a click toggles the row's checkmark and its id in m_checkedList, but only
        /// for products with an open order; other rows ignore the click. The revocation button goes
        /// gray when nothing is checked. Outside batch mode, the click is reported through
        /// EventOnItemClick.
        /// </summary>
        private void OnItemClick(UIControllerBase ctrl)
        {
            GuildPurchaseProductController item = ctrl as GuildPurchaseProductController;
            if (null != item)
            {
                if (IsBatchEditMode)
                {
                    if (FindOrderCount(item.ProdId) > 0)
                    {
                        if (m_checkedList.Contains(item.ProdId))
                        {
                            m_checkedList.Remove(item.ProdId);
                            item.SetChecked(false);
                        }
                        else
                        {
                            m_checkedList.Add(item.ProdId);
                            item.SetChecked(true);
                        }
                        m_revocationBtnCtrl.SetToUIStateExtra(m_checkedList.Count > 0 ? Normal : Gray, false, true);
                    }
                }
                else
                {
                    EventOnItemClick?.Invoke(item.ProdId);
                }
            }
        }

        /// <summary>
        /// Called by the loop scroll when a row needs data for its index. The branches follow the
        /// same list choice as RefreshProductList. A row whose index is past the end of the active
        /// list is hidden.
        /// </summary>
        private void OnItemFill(UIControllerBase ctrl)
        {
            int index = ((GuildPurchaseProductController) ctrl).GetItemIndex();
            if (IsEditMode && SelectedType != 0)
            {
                ctrl.gameObject.SetActive(m_productList != null && m_productList.Count > index);
                if (m_productList != null && m_productList.Count > index)
                {
                    ConfigDataAuctionItemInfo info = m_productList[index];
                    GuildPurchaseProductController itemCtrl = (GuildPurchaseProductController) ctrl;
                    itemCtrl.UpdateWithProductInfo(info, m_resDict);
                    LBStoreItem item = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBItemStore().GetMSStoreItemById(info.ItemType, info.ItemId);
                    long orderCount = FindOrderCount(info.ID);
                    if (SelectedType == 0)
                    {
                        itemCtrl.SetCount(item == null ? 0 : item.GetItemCount(), orderCount);
                    }
                    else
                    {
                        // Shows how many of this item the guild holds next to the open order's
                        // remaining count; the extra true argument is passed only on this path.
                        int totalCount = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBGuild().GetGuildItemCountByItemId(info.ItemType, info.ItemId);
                        itemCtrl.SetCount(totalCount, orderCount, true);
                    }
                    
                    // Clears the check on every row that is not a checkable batch row, so a
                    // recycled row never keeps another item's checkmark.
                    if (IsBatchEditMode && orderCount > 0)
                    {
                        itemCtrl.SetChecked(m_checkedList.Contains(info.ID));
                    }
                    else
                    {
                        itemCtrl.UnsetChecked();
                    }
                }
            }

            else if (! IsEditMode || SelectedType == 0)
            {
                // Order rows come from the filtered order list and show the player's own stock
                // against the order's remaining count.
                ctrl.gameObject.SetActive(m_orderList != null && m_orderList.Count > index);
                if (m_orderList != null && m_orderList.Count > index)
                {
                    GuildPurchaseOrderInfo orderInfo = m_orderList[index];
                    ConfigDataAuctionItemInfo info =
                        ConfigDataLoader.GetConfigDataAuctionItemInfo(orderInfo.m_auctionItemId);
                    if (info == null)
                    {
                        return;
                    }
                    GuildPurchaseProductController itemCtrl = (GuildPurchaseProductController) ctrl;
                    itemCtrl.UpdateWithProductInfo(info, m_resDict);
                    LBStoreItem item = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBItemStore().GetMSStoreItemById(info.ItemType, info.ItemId);
                    itemCtrl.SetCount(item == null ? 0 : item.GetItemCount(), orderInfo.m_restItemCount);
                    if (IsBatchEditMode && orderInfo.m_restItemCount > 0)
                    {
                        itemCtrl.SetChecked(m_checkedList.Contains(info.ID));
                    }
                    else
                    {
                        itemCtrl.UnsetChecked();
                    }
                }
            }
        }

        /// <summary>
        /// Linear scan of the filtered order list that returns the remaining count of the first
        /// order for the item. It returns 0 when the list is null, when the item has no order, or
        /// when its order was filtered out.
        /// </summary>
        private long FindOrderCount(int prodId)
        {
            if (m_orderList != null)
            {
                foreach (GuildPurchaseOrderInfo orderInfo in m_orderList)
                {
                    if (orderInfo.m_auctionItemId == prodId)
                    {
                        return orderInfo.m_restItemCount;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Maps the row index into whichever list is on display and reports the id with the index
        /// parity; for example, row 7 reports parity 1.
        /// </summary>
        private void OnItemIconClick(UIControllerBase ctrl)
        {
            CommonItemIconUIController item = ctrl as CommonItemIconUIController;
            if (item != null && EventOnItemIconClick!=null)
            {
                if (IsEditMode && SelectedType != 0)
                {
                    EventOnItemIconClick(m_productList[item.GetItemIndex()].ID, item.GetItemIndex() & 1);
                }
                else if (! IsEditMode || SelectedType == 0)
                {
                    EventOnItemIconClick(m_orderList[item.GetItemIndex()].m_auctionItemId, item.GetItemIndex() & 1);
                }
            }
        }

        /// <summary>
        /// Switches between normal, edit and batch-edit modes and updates everything that depends
        /// on the mode. It changes toggles, toolbar state, scroll height and row checkmarks, but it
        /// does not refill the rows' data; a later RefreshProductList does that.
        /// </summary>
        public void SetEditMode(bool editMode, bool batchMode = false)
        {
            IsEditMode = editMode;
            IsBatchEditMode = IsEditMode && batchMode;
            if (!editMode)
            {
                // Turning the total toggle on goes back to type 0 through the listener added in
                // InitTotalButton, and every category header is parked.
                m_total.isOn = true;
                foreach (ProductCategoryController category in m_productItemCategoryToggleList)
                {
                    category.SetToUse(false, NpcShopItemCategory.NpcShopItemCategory_Invalid, null, null, 0);
                }
            }
            else
            {
                CreateAllCategoryToggles();
            }

            m_editPanel.SetToUIStateExtra(IsBatchEditMode ? Batch : IsEditMode ? Edit : Normal, false, true);

            // Sets the height to a fixed target whatever the anchors are. With stretched anchors,
            // the rect height equals the parent height times the anchor span plus sizeDelta.y, so
            // the span part is subtracted. For example, a parent 800 tall with anchors 0.1 to 0.9
            // gives an offset of 640, so edit mode sets 546 - 640 = -94, which renders 546 tall.
            var parent = m_scrollView.parent as RectTransform;
            Rect parentRect = parent.rect;
            float h = parentRect.height;
            float y = m_scrollView.anchorMax.y;
            float min = m_scrollView.anchorMin.y;
            float offset = h * (y - min);
            m_scrollView.sizeDelta = new Vector2(m_scrollView.sizeDelta.x, IsEditMode ? ScrollMinHeight - offset : ScrollMaxHeight - offset);

            // Only rows already visible are touched. Batch mode restores their checks from
            // m_checkedList, which survived earlier mode changes. Leaving batch mode hides the
            // checks but keeps the ids.
            if (IsBatchEditMode)
            {
                List<GameObject> activeItemList = m_prodScroll.GetActiveGameObjectListInContext();
                foreach (GameObject item in activeItemList)
                {
                    GuildPurchaseProductController ctrl = item.GetComponent<GuildPurchaseProductController>();
                    if (ctrl != null && FindOrderCount(ctrl.ProdId) > 0)
                    {
                        ctrl.SetChecked(m_checkedList.Contains(ctrl.ProdId));
                    }
                }
                m_revocationBtnCtrl.SetToUIStateExtra(m_checkedList.Count > 0 ? Normal : Gray, false, true);
            }
            else
            {
                List<GameObject> activeItemList = m_prodScroll.GetActiveGameObjectListInContext();
                foreach (GameObject item in activeItemList)
                {
                    GuildPurchaseProductController ctrl = item.GetComponent<GuildPurchaseProductController>();
                    if (ctrl != null)
                    {
                        ctrl.UnsetChecked();
                    }
                }
            }

            // Builds the filter popup once: it instantiates the container asset, builds its
            // controllers, positions it at m_filterPos, loads the current flags into it, closes it
            // on background click, forwards changes, and starts it closed.
            if (editMode && null == m_filter)
            {
                GameObject asset = this.GetAssetInContainer<GameObject>(FilterPrefab);
                GameObject obj = GameObject.Instantiate(asset);
                obj.name = FilterPrefab;
                PrefabControllerCreater.CreateAllControllers(obj);
                obj.transform.SetParent(transform, false);
                obj.transform.localScale = Vector3.one;
                m_filter = obj.GetComponent<ItemFilterUIController>();
                m_filter.m_commonUIStatePanelMode.transform.position = m_filterPos.position;
                m_filter.SetAllFilterButtonState(m_filterType);
                m_filter.EventOnBackGroundButtonClick += () => ShowFilter(false);
                m_filter.EventOnFilterChange += OnFilterChange;
                m_filter.m_commonUIStateCtrl.SetToUIStateExtra(Close, true, true);
            }
        }

        private void OnFilterChange(AuctionBuyItemFilterType filter)
        {
            OnFilterChanged?.Invoke(filter);
        }

        /// <summary>
        /// Takes effect on the next RefreshProductList; the filter popup's buttons are not updated
        /// here.
        /// </summary>
        public void SetFilter(AuctionBuyItemFilterType filter)
        {
            m_filterType = filter;
        }

        /// <summary>
        /// Requests for the current state are ignored. The filter button still flips between Up and
        /// Down when the popup has not been created yet.
        /// </summary>
        public void ShowFilter(bool isShow)
        {
            if (FilterShown != isShow)
            {
                if (null != m_filter)
                {
                    m_filter.m_commonUIStateCtrl.SetToUIStateExtra(isShow ? Show : Close, false, true);
                }
                m_filterBtnCtrl.SetToUIStateExtra(isShow ? Down : Up, false, true);
                FilterShown = isShow;
            }
        }

        /// <summary>
        /// Hands the handler the live checked list and ClearSelect. The selection is emptied, and
        /// the revocation button grayed, only when the handler calls that callback.
        /// </summary>
        public void BatchRevocate()
        {
            OnOrderCancelled?.Invoke(m_checkedList, ClearSelect);
        }

        private void ClearSelect()
        {
            m_checkedList.Clear();
            m_revocationBtnCtrl.SetToUIStateExtra(Gray, false, true);
        }

        /// <summary>
        /// Plays the panel transition first, then fills the panel only when showing with a non-zero
        /// id. Filling looks up the item's order in m_orderList, so that list must be non-null. If
        /// the order or its catalogue entry cannot be found, it returns with the panel shown but
        /// not refilled. Filling sets the cap and unit price, resets the count to 0, and lists the
        /// order's logs newest first.
        /// </summary>
        public void ShowSellPanel(bool isShow, int prodId = 0)
        {
            m_hint1.SetToUIStateExtra(isShow ? Show : Close, false, true);
            if (isShow && prodId != 0)
            {
                GuildPurchaseOrderInfo orderInfo = null;
                foreach (GuildPurchaseOrderInfo info in m_orderList)
                {
                    if (info.m_auctionItemId == prodId)
                    {
                        orderInfo = info;
                        break;
                    }
                }

                if (orderInfo == null)
                {
                    return;
                }

                // The order's remaining count becomes the upper bound for the sell count, together
                // with the stock the player holds.
                m_orderNeedCount = orderInfo.m_restItemCount;
                ProjectXPlayerContext ctx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                ShowSellTips(false);
                ConfigDataAuctionItemInfo info2 = ConfigDataLoader.GetConfigDataAuctionItemInfo(prodId);
                if (info2 == null)
                {
                    return;
                }
                LBStoreItem item = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBItemStore()
                        .GetMSStoreItemById(info2.ItemType, info2.ItemId);
                m_sellHasCount.SetNumber(item == null ? 0 : item.GetItemCount());
                object cfg = info2.ItemType.GetItemConfigData(info2.ItemId);
                string nameStringKey = info2.ItemType.GetItemNameStringKey(cfg);
                m_sellNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(nameStringKey);

                if (m_sellItemIcon == null)
                {
                    UnityEngine.Object commonItemAsset = GetAssetInContainer("CommonItemUIPrefab");
                    if (commonItemAsset == null)
                    {
                        throw new Exception("CommonItemUIPrefab is not find in AuctionBuyItemUIController");
                    }

                    GameObject commonItemGameObject = UnityEngine.Object.Instantiate(commonItemAsset) as GameObject;
                    if (commonItemGameObject == null)
                    {
                        throw new Exception("Instantiate CommonItemUIPrefab error");
                    }

                    commonItemGameObject.transform.SetParent(m_sellIconDummy, false);
                    PrefabControllerCreater.CreateAllControllers(commonItemGameObject);
                    m_sellItemIcon = commonItemGameObject.GetComponent<CommonItemIconUIController>();
                    m_sellItemIcon.Init(true);
                    m_sellItemIcon.RegisterItemClickEvent(OnDetailPanelItemIconClick);
                }

                m_operatingItem = info2;
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(info2.ItemType, cfg, false, false, m_sellItemIcon,
                    m_resDict, -1);

                // The guild reports -1 when it has no price of its own, and the market price is
                // used instead. For example, -1 with a market price of 150 gives a unit price of
                // 150.
                long guildPrice = ctx.GetLBGuild().GetGuildPrice(info2.ID);
                m_eachCost = guildPrice == -1 ? info2.MarketPrice : guildPrice;
                m_sellCountNum = 0;
                m_sellCount.text = "0";
                SetSellTotalCost();
                m_sellPrice.SetNumber(m_eachCost);

                // The bound text object becomes entry 0, so clones are added only when an order
                // has more than one log.
                if (m_dailyTextList.Count == 0)
                {
                    m_dailyTextList.Add(m_dailyText);
                }

                int index = 0;
                // Logs are written newest first by m_time. Pooled lines are cloned when needed,
                // and lines left over from a longer log are emptied and hidden below.
                foreach (GuildPurchaseLogInfo log in orderInfo.m_logList.OrderByDescending(o => o.m_time))
                {
                    while (m_dailyTextList.Count <= index)
                    {
                        GameObject lb = GameObject.Instantiate(m_dailyText.gameObject);
                        lb.transform.SetParent(m_dailyView, false);
                        lb.transform.localPosition = Vector3.zero;
                        lb.name = m_dailyText.name;
                        lb.transform.localScale = Vector3.one;
                        m_dailyTextList.Add(lb.GetComponent<Text>());
                    }
                    m_dailyTextList[index].text = GuildPurchaseLogInfo2String(log);
                    m_dailyTextList[index].gameObject.SetActive(true);
                    index++;
                }

                for (int i = index; i < m_dailyTextList.Count; i++)
                {
                    m_dailyTextList[i].text = string.Empty;
                    m_dailyTextList[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Fills the edit panel the same way as the sell panel, but it shows the guild's stock of
        /// the item and seeds the count with the current order's remaining count, which is 0 when
        /// there is no order, meaning a new order. Guild money is drawn at once and also handed to
        /// OnDisplayGuildMoney for later redraws.
        /// </summary>
        public void ShowEditPanel(bool isShow, int prodId = 0)
        {
            m_hint2.SetToUIStateExtra(isShow ? Show : Close, false, true);
            if (isShow && prodId != 0)
            {
                ProjectXPlayerContext ctx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                ShowEditTips(false);
                ConfigDataAuctionItemInfo info = ConfigDataLoader.GetConfigDataAuctionItemInfo(prodId);
                if (info == null)
                {
                    return;
                }

                int guildItemCountByItemId = ctx.GetLBGuild().GetGuildItemCountByItemId(info.ItemType, info.ItemId);
                long orderCount = FindOrderCount(prodId);
                m_editHasCount.SetNumber(guildItemCountByItemId);
                object cfg = info.ItemType.GetItemConfigData(info.ItemId);
                string nameStringKey = info.ItemType.GetItemNameStringKey(cfg);
                m_editNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(nameStringKey);

                if (m_editItemIcon == null)
                {
                    UnityEngine.Object commonItemAsset = GetAssetInContainer("CommonItemUIPrefab");
                    if (commonItemAsset == null)
                    {
                        throw new Exception("CommonItemUIPrefab is not find in AuctionBuyItemUIController");
                    }

                    GameObject commonItemGameObject = UnityEngine.Object.Instantiate(commonItemAsset) as GameObject;
                    if (commonItemGameObject == null)
                    {
                        throw new Exception("Instantiate CommonItemUIPrefab error");
                    }

                    commonItemGameObject.transform.SetParent(m_editIconDummy, false);
                    PrefabControllerCreater.CreateAllControllers(commonItemGameObject);
                    m_editItemIcon = commonItemGameObject.GetComponent<CommonItemIconUIController>();
                    m_editItemIcon.Init(true);
                    m_editItemIcon.RegisterItemClickEvent(OnDetailPanelItemIconClick);
                }

                m_operatingItem = info;
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(info.ItemType, cfg, false, false, m_editItemIcon,
                    m_resDict, -1);

                long guildPrice = ctx.GetLBGuild().GetGuildPrice(info.ID);
                m_eachCost = guildPrice == -1 ? info.MarketPrice : guildPrice;
                m_editCountNum = orderCount;
                m_editCount.text = m_editCountNum.ToString();
                m_editPrice.SetNumber(m_eachCost);
                SetEditTotalCost();
                DisplayGuildMoney();

                OnDisplayGuildMoney?.Invoke(DisplayGuildMoney);
            }
        }

        private void DisplayGuildMoney()
        {
            ProjectXPlayerContext ctx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            m_guildMoney.SetNumber(ctx.GetLBGuild().GetGuildCurrency().m_tradeMoney, null, 2);
        }

        /// <summary>
        /// Picks a format string by log type and returns an empty string for any other type. The
        /// operator is prefixed with the bracketed job name when the job config exists. Format
        /// arguments are the time as two-digit year, month, day and 24-hour time; the operator
        /// title; the rest count times groupCount; and the completed count. Every caller here uses
        /// a groupCount of 1.
        /// </summary>
        private static string GuildPurchaseLogInfo2String(GuildPurchaseLogInfo log, int groupCount = 1)
        {
            string format;
            switch (log.m_type)
            {
                case GuildPurchaseLogType.Create:
                    format = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_GuildPurchaseLogTextCreate);
                    break;
                case GuildPurchaseLogType.Match:
                    format = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_GuildPurchaseLogTextMatch);
                    break;
                case GuildPurchaseLogType.Modify:
                    format = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_GuildPurchaseLogTextModify);
                    break;
                default:
                    return string.Empty;
            }

            ConfigDataGuildJobInfo self =
                ConfigDataLoader.GetConfigDataGuildJobInfo((int) log.m_operatorJob);
            string title = self == null ? log.m_operatorName : $"[{StringTableProvider.GetStringInDefaultStringTable(self.NameStrKey)}]{log.m_operatorName}";

            return string.Format(StringTableProvider.GetStringInDefaultStringTable(format),
                log.m_time.ToString("yy-MM-dd HH:mm"), title, log.m_restCount*groupCount, log.m_completedCount);
        }

        public void SellCancel()
        {
            ShowSellPanel(false);
        }

        /// <summary>
        /// Sends the item and the current sell count, which may be 0. The callback closes the
        /// panel; nothing is sent when there is no handler or no item.
        /// </summary>
        public void SellConfirm()
        {
            if (OnOrderMatched != null && m_operatingItem != null)
            {
                OnOrderMatched(m_operatingItem.ID, m_sellCountNum, () => ShowSellPanel(false));
            }
        }

        public void EditCancel()
        {
            ShowEditPanel(false);
        }

        /// <summary>
        /// An order counts as existing only if it is in the filtered m_orderList with a remaining
        /// count above zero. Such an order is modified to the new count; in any other case an order
        /// is requested for creation. Nothing is sent when there is no item or when m_orderList is
        /// null.
        /// </summary>
        public void EditConfirm()
        {
            if (m_operatingItem != null && m_orderList != null)
            {
                GuildPurchaseOrderInfo orderInfo = null;
                foreach (GuildPurchaseOrderInfo info in m_orderList)
                {
                    if (info.m_auctionItemId == m_operatingItem.ID)
                    {
                        orderInfo = info;
                        break;
                    }
                }

                if (orderInfo != null && orderInfo.m_restItemCount > 0)
                {
                    //modify
                    OnOrderModified?.Invoke(orderInfo ,m_editCountNum, () => ShowEditPanel(false));
                }
                else
                {
                    //create
                    OnOrderCreated?.Invoke(m_operatingItem.ID, m_editCountNum, () => ShowEditPanel(false));
                }
            }
        }

        /// <summary>
        /// Total is count times the shared unit price; for example, 3 at 150 shows 450.
        /// </summary>
        private void SetSellTotalCost()
        {
            m_sellTotalCost.SetNumber(m_sellCountNum*m_eachCost);
        }

        private void SetEditTotalCost()
        {
            m_editTotalCost.SetNumber(m_editCountNum * m_eachCost);
        }

        /// <summary>
        /// Both panels' icons report m_operatingItem, which is the item of the panel shown last.
        /// </summary>
        private void OnDetailPanelItemIconClick(UIControllerBase ctrl)
        {
            if (EventOnSellPanelItemIconClick != null && m_operatingItem != null)
            {
                EventOnSellPanelItemIconClick(m_operatingItem);
            }
        }

        /// <summary>
        /// Acts as a toggle: a show request while the tips are open closes them, and a close
        /// request while they are already closed plays nothing.
        /// </summary>
        public void ShowSellTips(bool isShow)
        {
            if (isShow && m_sellTips.CheckCurrentState(PanelOpen))
            {
                isShow = false;
            }

            if (!isShow && m_sellTips.CheckCurrentState(PanelClose))
            {
                return;
            }

            m_sellTips.SetToUIStateExtra(isShow ? PanelOpen : PanelClose, false, true);
        }

        public void ShowEditTips(bool isShow)
        {
            if (isShow && m_editTips.CheckCurrentState(PanelOpen))
            {
                isShow = false;
            }

            if (!isShow && m_editTips.CheckCurrentState(PanelClose))
            {
                return;
            }

            m_editTips.SetToUIStateExtra(isShow ? PanelOpen : PanelClose, false, true);
        }

        /// <summary>
        /// Runs once after the fields are bound. It sets up the row pool, hooks the plus and minus
        /// buttons (a long press repeats the step), and commits typed counts when editing ends
        /// rather than on each keystroke.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            GameObject purchaseItemTemplate = this.GetAssetInContainer<GameObject>(PurchaseItemTemplate);
            GameObject purchaseItem = GameObject.Instantiate(purchaseItemTemplate);
            purchaseItem.transform.SetParent(transform, false);
            PrefabControllerCreater.CreateAllControllers(purchaseItem);
            // The template instance becomes the pool's prefab, and the created-object handler is
            // subscribed before CreatePools, so every pooled row goes through OnPoolItemCreated.
            MarchingBytes.PoolInfo info = m_prodPool.GetPoolInfoByName(PurchaseItem);
            info.prefab = purchaseItem;
            m_prodPool.EventOnPoolObjectCreated += OnPoolItemCreated;
            m_prodPool.CreatePools();
            purchaseItem.SetActive(false);
            m_sellMinus.onClick.AddListener(MinusSellCount);
            m_sellAdd.onClick.AddListener(AddSellCount);
            m_sellMinus.onLongPressing.AddListener(MinusSellCount);
            m_sellAdd.onLongPressing.AddListener(AddSellCount);
            // Only the sell add button tracks when a long press starts and ends, which
            // AddSellCount uses to raise the too-many event once per press.
            m_sellAdd.onLongPressStart.AddListener(SellAddLongPressStart);
            m_sellAdd.onLongPressEnd.AddListener(SellAddLongPressEnd);

            m_editMinus.onClick.AddListener(MinusEditCount);
            m_editAdd.onClick.AddListener(AddEditCount);
            m_editMinus.onLongPressing.AddListener(MinusEditCount);
            m_editAdd.onLongPressing.AddListener(AddEditCount);


            m_sellCount.onEndEdit.AddListener(OnSellInputChanged);
            m_editCount.onEndEdit.AddListener(OnEditInputChanged);
        }

        private bool m_isSellAddLongPressing = false;

        /// <summary>
        /// Set once the add button hits the cap during the current long press;
        /// SellAddLongPressStart resets it.
        /// </summary>
        private bool m_numberOverflowDuringLongPressing = false;

        void SellAddLongPressStart()
        {
            m_isSellAddLongPressing = true;
            m_numberOverflowDuringLongPressing = false;
        }

        void SellAddLongPressEnd()
        {
            m_isSellAddLongPressing = false;
        }


        /// <summary>
        /// Clamps the typed count to at most int.MaxValue and then to the smaller of the order's
        /// remaining count and the displayed held count, raising OnSellCountTooMany when that cap
        /// applies. For example, typing 250 with 100 needed and 40 held gives 40. A number with too
        /// many digits becomes long.MaxValue in TryParseCount, then int.MaxValue, and then the same
        /// cap.
        /// </summary>
        private void OnSellInputChanged(string value)
        {
            // Empty input, text that is not a number and negative numbers are reset to 0.
            long parsed = 0;
            if (string.IsNullOrEmpty(value) || !TryParseCount(value, out parsed) || parsed < 0)
            {
                m_sellCount.text = "0";
                m_sellCountNum = 0;
                SetSellTotalCost();
            }
            else
            {
                m_sellCountNum = parsed;
                if (m_sellCountNum > int.MaxValue)
                {
                    m_sellCountNum = int.MaxValue;
                }
                if (m_sellCountNum > Math.Min(m_orderNeedCount, m_sellHasCount.IntValue))
                {
                    m_sellCountNum = Math.Min(m_orderNeedCount, m_sellHasCount.IntValue);
                    OnSellCountTooMany?.Invoke();
                }
                m_sellCount.text = m_sellCountNum.ToString();
                SetSellTotalCost();
            }
        }

        /// <summary>
        /// Same parsing as the sell input, but the only upper bound is int.MaxValue.
        /// </summary>
        private void OnEditInputChanged(string value)
        {
            long parsed = 0;
            if (string.IsNullOrEmpty(value) || !TryParseCount(value, out parsed) || parsed < 0)
            {
                m_editCount.text = "0";
                m_editCountNum = 0;
                SetEditTotalCost();
            }
            else
            {
                m_editCountNum = parsed;
                if (m_editCountNum > int.MaxValue)
                {
                    m_editCountNum = int.MaxValue;
                }
                m_editCount.text = m_editCountNum.ToString();
                SetEditTotalCost();
            }
        }

        /// <summary>
        /// Succeeds on a normal long parse. It also succeeds, with long.MaxValue as the result, for
        /// a string of digits only that is too long for long, so huge inputs clamp instead of
        /// resetting. Any other string fails; for example "12a" fails, while "-5" parses and is
        /// rejected by the callers.
        /// </summary>
        private static bool TryParseCount(string value, out long result)
        {
            if (long.TryParse(value, out result))
            {
                return true;
            }
            result = long.MaxValue;
            return value.Length > 0 && value.All(c => c >= '0' && c <= '9');
        }

        /// <summary>
        /// Steps up until the smaller of the order's remaining count and the held count. At the
        /// cap, a single click raises OnSellCountTooMany every time, but a long press raises it
        /// only on the first repeat that hits the cap.
        /// </summary>
        private void AddSellCount()
        {
            if (m_sellCountNum < int.MaxValue)
            {
                if (m_sellCountNum < Math.Min(m_orderNeedCount, m_sellHasCount.IntValue))
                {
                    m_sellCount.text = (++m_sellCountNum).ToString();
                    SetSellTotalCost();
                }
                else
                {
                    if (m_isSellAddLongPressing)
                    {
                        if (m_numberOverflowDuringLongPressing)
                        {
                            return;
                        }
                        m_numberOverflowDuringLongPressing = true;
                    }
                    OnSellCountTooMany?.Invoke();
                }
            }
        }
        /// <summary>
        /// Never goes below 0.
        /// </summary>
        private void MinusSellCount()
        {
            if (m_sellCountNum > 0)
            {
                m_sellCount.text = (--m_sellCountNum).ToString();
                SetSellTotalCost();
            }
        }
        /// <summary>
        /// Unlike the sell count, the edit count has no cap apart from int.MaxValue.
        /// </summary>
        private void AddEditCount()
        {
            if (m_editCountNum < int.MaxValue)
            {
                m_editCount.text = (++m_editCountNum).ToString();
                SetEditTotalCost();
            }
        }
        private void MinusEditCount()
        {
            if (m_editCountNum > 0)
            {
                m_editCount.text = (--m_editCountNum).ToString();
                SetEditTotalCost();
            }
        }

        /// <summary>
        /// Sorts catalogue entries so that those with an open order come before those without, then
        /// by ascending ID. A null entry sorts first. Order counts are cached per ID until
        /// SetListAndClearTempData is called.
        /// </summary>
        public class ItemSorter : IComparer<ConfigDataAuctionItemInfo>
        {
            private readonly Dictionary<int, int> m_hasCount;
            private List<GuildPurchaseOrderInfo> m_orderList;

            public ItemSorter()
            {
                m_hasCount = new Dictionary<int, int>();
            }

            int IComparer<ConfigDataAuctionItemInfo>.Compare(ConfigDataAuctionItemInfo v1, ConfigDataAuctionItemInfo v2)
            {
                if (v1 == null)
                {
                    return -1;
                }
                if (v2 == null)
                {
                    return 1;
                }

                if (GetCount(v1) > 0 && GetCount(v2) == 0)
                {
                    return -1;
                }

                if (GetCount(v1) == 0 && GetCount(v2) > 0)
                {
                    return 1;
                }

                return v1.ID.CompareTo(v2.ID);
            }

            /// <summary>
            /// Looks up the count once per ID and caches it, narrowing the long remaining count to
            /// int.
            /// </summary>
            private int GetCount(ConfigDataAuctionItemInfo info)
            {
                if (!m_hasCount.ContainsKey(info.ID))
                {
                    int count = (int) FindOrderCount(info.ID);
                    m_hasCount[info.ID] = count;
                    return count;
                }

                return m_hasCount[info.ID];
            }

            /// <summary>
            /// Same first-match scan as the controller's FindOrderCount, but over the list given to
            /// SetListAndClearTempData.
            /// </summary>
            private long FindOrderCount(int prodId)
            {
                if (m_orderList != null)
                {
                    foreach (GuildPurchaseOrderInfo orderInfo in m_orderList)
                    {
                        if (orderInfo.m_auctionItemId == prodId)
                        {
                            return orderInfo.m_restItemCount;
                        }
                    }
                }
                return 0;
            }

            /// <summary>
            /// Must run before each sort so the cache matches the current orders.
            /// </summary>
            public void SetListAndClearTempData(List<GuildPurchaseOrderInfo> orderList)
            {
                m_orderList = orderList;
                m_hasCount.Clear();
            }
        }

        /// <summary>
        /// Sorts orders so that items the player holds come before items they don't, then by
        /// ascending auction item id. The item store is fetched once, when the sorter is built
        /// along with the controller, so a player context must exist at that point.
        /// </summary>
        public class OrderSorter : IComparer<GuildPurchaseOrderInfo>
        {
            private readonly Dictionary<int, int> m_hasCount;
            private readonly LogicBlockItemStoreBase m_lbStore;

            public OrderSorter()
            {
                m_hasCount = new Dictionary<int, int>();
                m_lbStore = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBItemStore();
            }

            int IComparer<GuildPurchaseOrderInfo>.Compare(GuildPurchaseOrderInfo v1, GuildPurchaseOrderInfo v2)
            {
                if (v1 == null)
                {
                    return -1;
                }
                if (v2 == null)
                {
                    return 1;
                }

                int count1 = GetCount(v1);
                int count2 = GetCount(v2);

                if (count1 > 0 && count2 == 0)
                {
                    return -1;
                }

                if (count1 == 0 && count2 > 0)
                {
                    return 1;
                }

                return v1.m_auctionItemId.CompareTo(v2.m_auctionItemId);
            }

            /// <summary>
            /// An order whose catalogue entry is missing counts as 0 and is not cached; other
            /// counts are cached per auction item id.
            /// </summary>
            private int GetCount(GuildPurchaseOrderInfo order)
            {
                ConfigDataAuctionItemInfo info = ConfigDataLoader.GetConfigDataAuctionItemInfo(order.m_auctionItemId);
                if (info == null)
                {
                    return 0;
                }
                if (!m_hasCount.ContainsKey(info.ID))
                {
                    LBStoreItem item = m_lbStore.GetMSStoreItemById(info.ItemType, info.ItemId);
                    int count = item == null ? 0 : item.GetItemCount();
                    m_hasCount[info.ID] = count;
                    return count;
                }

                return m_hasCount[info.ID];
            }

            /// <summary>
            /// Called before each sort in RefreshProductList, so held counts reflect the player's
            /// current stock.
            /// </summary>
            public void ClearTempData()
            {
                m_hasCount.Clear();
            }
        }
    }
}
