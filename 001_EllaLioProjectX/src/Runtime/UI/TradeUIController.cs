/*
 * Drives the trade screen's view. It shows one trade item's details, fills a recycled scroll list
 * with that item's sellers, purchasers or guild purchasers, runs a filter dropdown, and turns
 * toggle and button input into public events. A caller first passes data through one of the
 * Update...List methods, which store the list, the asset dictionary and a mode flag. The scroll
 * rect then asks each pooled row to fill itself, and OnTradeListItemFill reads whichever stored
 * list that flag selects. The dropdown works the same way, with a cached filter dictionary and a
 * selected index. OnBindFiledsCompleted must run first because it builds both pools and hooks the
 * UI listeners, and every forwarded event is dropped while EnableUIResponse(false) is in effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime;
using MarchingBytes;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Renders data its caller hands in and reports input back through the events below. Decisions
    /// such as switching tabs or navigating are left to whoever subscribes.
    /// </summary>
    public sealed class TradeUIController : UIControllerBase
    {
        /// <summary>
        /// Chooses which stored list OnTradeListItemFill reads and which row layout it applies.
        /// Each value is set by its matching Update...List method.
        /// </summary>
        private enum TradeListItemUpdateType
        {
            PersonalTradeItemSell,
            PersonalTradeItemPurchase,
            GuildTradeItemPurchase,
        }

        public event Action EventOnOpenShopButtonClick;
        /// <summary>
        /// Raised with the solar system id and station id passed up from a list row's go-to button.
        /// </summary>
        public event Action<int, int> EventOnGotoButtonClick;
        /// <summary>
        /// Raised only when a toggle turns on, with the tab tied to that toggle. A toggle switching
        /// off raises nothing.
        /// </summary>
        public event Action<TradeUITaskTabType> EventOnTabChanged;
        public event Action<int> EventOnDropdownChanged;
        /// <summary>
        /// Carries the scroll item index of the clicked dropdown entry, which is also its key in
        /// the cached filter dictionary.
        /// </summary>
        public event Action<int> EventOnDropdownItemClick;
        public event Action EventOnTradeFilterRootBtnClick;
        /// <summary>
        /// Carries the guild purchase entry of the row whose transport button was clicked.
        /// </summary>
        public event Action<GuildTradePurchaseInfo> EventOnTransportButtonClick;
        public event Action<int> EventOnRegionButtonClick;
        public event Action EventOnBgImageClick;


        /// <summary>
        /// Index of the filter entry drawn as selected, compared against each entry's Index when
        /// dropdown cells fill.
        /// </summary>
        private int m_curSelectedDropDownItem;
        /// <summary>
        /// Personal and guild modes each keep their last item config in a separate field, used for
        /// the detail header.
        /// </summary>
        private ConfigDataNormalItemInfo m_curPersonalTradeItemInfoConfig;
        private ConfigDataNormalItemInfo m_curGuildTradeItemInfoConfig;
        private TradeListItemUpdateType m_curTradeListItemUpdateType;
        /// <summary>
        /// Backing lists for the three row layouts. Each Update...List method replaces its list by
        /// reference, not by copy, so a later change to the caller's list shows up only after a
        /// refill.
        /// </summary>
        private List<TradeListItemSellInfo> m_personalTradeItemSellersInfo = new List<TradeListItemSellInfo>();
        private List<TradeListItemInfo> m_personalTradeItemPurchasersInfo = new List<TradeListItemInfo>();
        private List<GuildTradePurchaseInfo> m_guildTradeItemPurchasersInfo = new List<GuildTradePurchaseInfo>();
        /// <summary>
        /// Keyed by a purchaser's solar system id. OnTradeListItemFill looks up every guild row
        /// here, so each id in the guild list needs an entry or filling that row throws.
        /// </summary>
        private Dictionary<int, TradeUITask.TradePortJumNumInfo> m_nearestPortDic = new Dictionary<int, TradeUITask.TradePortJumNumInfo>();

        /// <summary>
        /// Asset cache used for the header icon and passed down to each row. It stays null until
        /// the first Update...List call.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> m_assetDict;
        /// <summary>
        /// Filter entries keyed by dropdown index, replaced by reference on each UpdateDropdownMenu
        /// call.
        /// </summary>
        private Dictionary<int, TradeUITask.TradeFilterInfo> m_cachedFilterInfoDict = new Dictionary<int, TradeUITask.TradeFilterInfo>();

        /// <summary>
        /// Gate checked by every forwarding handler. While it is false, clicks and toggle changes
        /// still happen on screen, but no event reaches subscribers.
        /// </summary>
        private bool m_responseToUIEvent = true;
        public void EnableUIResponse(bool value)
        {
            m_responseToUIEvent = value;
        }

        /// <summary>
        /// Background catcher shown only while the dropdown is expanded. Its click is forwarded as
        /// EventOnBgImageClick.
        /// </summary>
        [AutoBind("./DropDownBGBtn", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BGBtn;
        [AutoBind("./BGImages/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;
        [AutoBind("./BGImages/ShopButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ExchangeShopButton;


        /// <summary>
        /// Besides switching between its Personal, Guild and Close states, this object carries the
        /// ToggleGroup that UpdateToggleGroup clears.
        /// </summary>
        [AutoBind("./TitleToggleGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ToggleGroupUIStateCtrl;
        [AutoBind("./RightButtonDropdown", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DropdownRootBtn;
        [AutoBind("./RightButtonDropdown/Label", AutoBindAttribute.InitState.NotInit, false)]
        public Text DropdownRootText;
        [AutoBind("./RightButtonDropdown", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController DropdownRootUIStateCtrl;
        /// <summary>
        /// The scroll rect and the pool share one object: the rect decides which indices are
        /// visible, and the pool supplies the recycled entry objects.
        /// </summary>
        [AutoBind("./RightButtonDropdown/Template", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect DropdownScrollRect;
        [AutoBind("./RightButtonDropdown/Template", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool DropdownEasyPool;
        /// <summary>
        /// Template for dropdown entries. It is hidden and given its controllers before it becomes
        /// the pool's prefab.
        /// </summary>
        [AutoBind("./RightButtonDropdown/Template/Item", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject DropdownItem;

        [AutoBind("./TradePanel/LeftToggleGroup/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleGroup LeafMenuItemToggleGroup;


        /// <summary>
        /// Same pairing as the dropdown: this pool and TradeListScrollRect sit on one object and
        /// serve the trade list rows.
        /// </summary>
        [AutoBind("./TradePanel/ItemGroup/Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool TradeListItemPool;
        [AutoBind("./TradePanel/ItemGroup/ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemRoot;
        [AutoBind("./TradePanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController TradePanelUIStateCtrl;
        [AutoBind("./TradePanel/ItemGroup/Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect TradeListScrollRect;

        [AutoBind("./TitleToggleGroup/PurchaseToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle PurchaseToggle;
        [AutoBind("./TitleToggleGroup/SellToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle SellToggle;
        /// <summary>
        /// Bound to the contraband-sell toggle and mapped to the IlLegalInfo tab.
        /// </summary>
        [AutoBind("./TitleToggleGroup/SellContrabandToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle IlLegalToggle;
        /// <summary>
        /// Empty-state panel for the personal list. It also holds the countdown text for the
        /// illegal-list refresh.
        /// </summary>
        [AutoBind("./PersonalEmptyImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PersonalEmptyStateCtrl;
        [AutoBind("./GuildEmptyImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController GuildEmptyStateCtrl;
        [AutoBind("./PersonalEmptyImage/EmptyTimeText03", AutoBindAttribute.InitState.NotInit, false)]
        public Text IlLegalCountDownText;
        [AutoBind("./TitleToggleGroup/GuildToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle GuildToggle;
        [AutoBind("./TradePanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TradePanelGameObject;

        // 共用部分
        [AutoBind("./TradePanel/ItemGroup/IntroduceTitleGroup/IconNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TradeItemNameText;
        [AutoBind("./TradePanel/ItemGroup/IntroduceTitleGroup/IntroduceText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TradeItemIntroduceText;
        [AutoBind("./TradePanel/ItemGroup/IntroduceTitleGroup/PlaceOfOriginText",
            AutoBindAttribute.InitState.NotInit, false)]
        public Text TradeItemPlaceOfOriginText;
        [AutoBind("./TradePanel/ItemGroup/IntroduceTitleGroup/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image TradeItemIconImage;
        [AutoBind("./TradePanel/ItemGroup/IntroduceTitleGroup/ExistingText/ExistingNumberText",
            AutoBindAttribute.InitState.NotInit, false)]
        public Text TradeItemOwnNumText;
        [AutoBind("./TradePanel/ItemGroup/IntroduceTitleGroup/QualityImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController TradeItemIconQualityUIStatCtrl;
        [AutoBind("./BGImages/PersonalTradeTitleText/HelpIconButton",
            AutoBindAttribute.InitState.NotInit, false)]
        public SystemDescriptionController m_personalSystemDescriptionCtrl;

        [AutoBind("./BGImages/GuildTradeTitleText/HelpIconButton",
            AutoBindAttribute.InitState.NotInit, false)]
        public SystemDescriptionController m_guildSystemDescriptionCtrl;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController TradeUIStateCtrl;

        /// <summary>
        /// Runtime copy of the TradeListItem asset, parented under ItemRoot and used as the list
        /// pool's prefab.
        /// </summary>
        private GameObject m_itemTemplateGo;

        /// <summary>
        /// Pool names that route the shared pool callbacks. List rows use "TradeListItem" both as
        /// their pool name and as their asset name.
        /// </summary>
        private const string DropdownItemName = "DropdownItem";
        private const string TradeListItemPoolName = "TradeListItem";

        private const string TradeListItemAssetName = "TradeListItem";
        private const string TradeItemMenuItemName = "MenuItem";

        /// <summary>
        /// Switches the trade panel between its Show and Close states directly, without building a
        /// UIProcess.
        /// </summary>
        public void SetTradePanelState(bool isShow)
        {
            TradePanelUIStateCtrl.SetToUIStateExtra(isShow ? "Show" : "Close");
        }

        /// <summary>
        /// Maps a tab to its toggle: SellerInfo turns on the purchase toggle and PurchaserInfo
        /// turns on the sell toggle, matching the toggle handlers below. Turning on a toggle that
        /// is off fires its onValueChanged, so this also raises EventOnTabChanged unless responses
        /// are disabled. A toggle that is already on fires nothing.
        /// </summary>
        public void SetTab(TradeUITaskTabType tabType)
        {
            switch (tabType)
            {
                case TradeUITaskTabType.SellerInfo:
                    PurchaseToggle.isOn = true;
                    break;
                case TradeUITaskTabType.PurchaserInfo:
                    SellToggle.isOn = true;
                    break;
                case TradeUITaskTabType.IlLegalInfo:
                    IlLegalToggle.isOn = true;
                    break;
                case TradeUITaskTabType.GuildTradePortInfo:
                    GuildToggle.isOn = true;
                    break;
            }
        }

        /// <summary>
        /// A zero count plus a refill returns every visible row to the pool and leaves the stored
        /// lists untouched.
        /// </summary>
        public void ClearTradeList()
        {
            TradeListScrollRect.totalCount = 0;
            TradeListScrollRect.RefillCells();
        }

        public void ClearEmptyGroup()
        {
            UnityUtil.SetGameObjectActive(PersonalEmptyStateCtrl.gameObject, false);
            UnityUtil.SetGameObjectActive(GuildEmptyStateCtrl.gameObject, false);
        }

        public void ClearTradeShopButton()
        {
            UnityUtil.SetGameObjectActive(ExchangeShopButton.gameObject, false);
        }

        /// <summary>
        /// Stores the sellers list and assets before refilling, because the refill calls
        /// OnTradeListItemFill for each visible row and that method reads these fields. The
        /// countdown panel is always hidden in sell mode.
        /// </summary>
        public void UpdatePersonalTradeListForSell(ConfigDataNormalItemInfo itemConfig,
            List<TradeListItemSellInfo> tradeNpcConfigs, Dictionary<string, UnityEngine.Object> assetDic)
        {
            m_curTradeListItemUpdateType = TradeListItemUpdateType.PersonalTradeItemSell;
            m_curPersonalTradeItemInfoConfig = itemConfig;
            m_personalTradeItemSellersInfo = tradeNpcConfigs;
            m_assetDict = assetDic;
            UpdateTradeItemInfoInUI(m_curPersonalTradeItemInfoConfig);
            TradeListScrollRect.totalCount = m_personalTradeItemSellersInfo.Count;
            TradeListScrollRect.RefillCells();
            ShowOrHideRefreshTimePanel(false);
        }

        /// <summary>
        /// Follows the same flow as the sell variant. The empty panel with its countdown appears
        /// only when the item is not legal and no purchaser is listed. For a legal item, or for a
        /// non-empty list, it stays hidden.
        /// </summary>
        public void UpdatePersonalTradeListForPurchase(ConfigDataNormalItemInfo itemConfig,
            List<TradeListItemInfo> tradeListItemInfos, Dictionary<string, UnityEngine.Object> assetDic)
        {
            m_curTradeListItemUpdateType = TradeListItemUpdateType.PersonalTradeItemPurchase;
            m_curPersonalTradeItemInfoConfig = itemConfig;
            m_personalTradeItemPurchasersInfo = tradeListItemInfos;
            m_assetDict = assetDic;
            UpdateTradeItemInfoInUI(m_curPersonalTradeItemInfoConfig);
            TradeListScrollRect.totalCount = m_personalTradeItemPurchasersInfo.Count;
            TradeListScrollRect.RefillCells();
            if (!TradeUIHelper.IsPersonalTradeItemLegal(itemConfig.ID))
            {
                ShowOrHideRefreshTimePanel(m_personalTradeItemPurchasersInfo.Count == 0);
            }
            else
            {
                ShowOrHideRefreshTimePanel(false);
            }
        }

        /// <summary>
        /// Shows or hides the personal empty panel. When showing it, writes a rough time until the
        /// illegal trade list next refreshes, computed as the trade logic block's next refresh time
        /// minus the current server time.
        /// </summary>
        public void ShowOrHideRefreshTimePanel(bool show)
        {
            UnityUtil.SetGameObjectActive(PersonalEmptyStateCtrl.gameObject, show);
            if (show == true)
            {
                var playerPXCtx = EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                var currTime = playerPXCtx.GetCurrServerTime();
                var expireTime = (playerPXCtx.GetLBTrade() as LogicBlockTradeClient).GetTradeIlegalListNextRefreshTime();
                var refreshTime = expireTime - currTime;
                // More than one hour left shows ">1" with the hour unit.
                if (refreshTime.TotalHours > 1)
                {
                    IlLegalCountDownText.text = StringFormatUtil.GetStringByTwoNounsConcatenation(">1", StringFormatUtil.GetUnitHourString());
                }
                else if (refreshTime.TotalMinutes > 1)
                {
                    // Rounds the minutes component up to the next ten: 23 minutes gives 2.3, the
                    // ceiling is 3, so the text reads "<30". Exactly 40 minutes gives "<40".
                    var minuteString = UnityEngine.Mathf.CeilToInt(refreshTime.Minutes / 10f) * 10;
                    IlLegalCountDownText.text = StringFormatUtil.GetStringByTwoNounsConcatenation(("<"+minuteString), StringFormatUtil.GetUnitMinuteString());
                }
                else
                {
                    // One minute or less, including a refresh time already past, shows "<1" with
                    // the minute unit.
                    IlLegalCountDownText.text = StringFormatUtil.GetStringByTwoNounsConcatenation("<1", StringFormatUtil.GetUnitMinuteString());
                }
            }
        }

        /// <summary>
        /// Guild purchase flow. It stores the list and the nearest-port map before refilling so
        /// rows can look up their port, shows guild-side item details, and shows the guild empty
        /// panel exactly when the list is empty.
        /// </summary>
        public void UpdateGuildTradeListForPurchase(ConfigDataNormalItemInfo itemConfig,
            List<GuildTradePurchaseInfo> tradeListItemInfos,
            Dictionary<int, TradeUITask.TradePortJumNumInfo> nearestPortDic, Dictionary<string, UnityEngine.Object> assetDic)
        {
            m_curTradeListItemUpdateType = TradeListItemUpdateType.GuildTradeItemPurchase;
            m_curGuildTradeItemInfoConfig = itemConfig;
            m_guildTradeItemPurchasersInfo = tradeListItemInfos;
            m_nearestPortDic = nearestPortDic;
            m_assetDict = assetDic;
            UpdateTradeItemInfoInUI(m_curGuildTradeItemInfoConfig, isGuildTradeItem: true);
            TradeListScrollRect.totalCount = m_guildTradeItemPurchasersInfo.Count;
            TradeListScrollRect.RefillCells();
            UnityUtil.SetGameObjectActive(GuildEmptyStateCtrl.gameObject, m_guildTradeItemPurchasersInfo.Count == 0);
        }

        /// <summary>
        /// Copies the selected filter's text onto the dropdown's root button label.
        /// </summary>
        private void UpdateDropDownFatherItem(TradeUITask.TradeFilterInfo filterInfo)
        {
            DropdownRootText.text = filterInfo.ShowText;
        }

        /// <summary>
        /// 根据DropdownMenu的状态,更新DropdownMenu内容,展开/收起
        /// </summary>
        /// <param name="dropDownItemDict"></param>
        /// <param name="curSelectIndex"></param>
        /// <param name="isExpand"></param>
        public void UpdateDropdownMenu(Dictionary<int, TradeUITask.TradeFilterInfo> dropDownItemDict, int curSelectIndex, bool isExpand)
        {
            // The dictionary and index are cached first because refilling cells calls
            // OnDropdownItemNeedFill, which reads both.
            m_cachedFilterInfoDict = dropDownItemDict;
            m_curSelectedDropDownItem = curSelectIndex;
            UnityUtil.SetGameObjectActive(DropdownRootBtn.gameObject, true);
            if (isExpand)
            {
                // Expanding creates one cell per filter entry and shows the background catcher, so
                // a click outside the menu can be reported.
                DropdownScrollRect.totalCount = dropDownItemDict.Count;
                DropdownScrollRect.RefillCells();
                UnityUtil.SetGameObjectActive(BGBtn.gameObject, true);
                DropdownRootUIStateCtrl.SetToUIStateExtra("UP");
            }
            else
            {   
                UnExpandDropdownMenu();
                // Collapsing requires curSelectIndex to be a key of the dictionary, otherwise the
                // label lookup throws.
                UpdateDropDownFatherItem(dropDownItemDict[curSelectIndex]);
                DropdownRootUIStateCtrl.SetToUIStateExtra("Down");
            }
        }

        /// <summary>
        /// Collapses the menu by dropping all dropdown cells and hiding the background catcher. The
        /// root button and its label are left as they are.
        /// </summary>
        public void UnExpandDropdownMenu()
        {
            DropdownScrollRect.totalCount = 0;
            DropdownScrollRect.RefillCells();
            UnityUtil.SetGameObjectActive(BGBtn.gameObject, false);
        }


        /// <summary>
        /// Visits only the entry objects the scroll rect currently holds. The one whose item index
        /// matches is redrawn as selected and its text copied to the root label, and all others are
        /// unselected. If the match is not among them, the selected index and the label stay
        /// unchanged.
        /// </summary>
        public void UpdateSingleDropdownItem(TradeUITask.TradeFilterInfo itemInfo)
        {
            // 刷新DropdownScrollRect所有
            var itemObjectList = DropdownScrollRect.GetAllGameObjectListInContext();
            foreach (var itemObj in itemObjectList)
            {
                var itemCtrl = itemObj.GetComponent<TradeFilterUIController>();
                if (itemCtrl.ScrollItemBaseCtrl.ItemIndex == itemInfo.Index)
                {
                    itemCtrl.UpdateItemInfo(itemInfo, true);
                    UpdateDropDownFatherItem(itemInfo);
                    m_curSelectedDropDownItem = itemInfo.Index;
                }
                else
                {
                    itemCtrl.UnSelect();
                }
            }
        }


        /// <summary>
        /// Unlike UnExpandDropdownMenu, this clears the cells and also hides the root button,
        /// removing the dropdown from view entirely.
        /// </summary>
        public void ClearAndHideDropdownMenu()
        {
            DropdownScrollRect.ClearCells();
            UnityUtil.SetGameObjectActive(DropdownRootBtn.gameObject, false);
            UnityUtil.SetGameObjectActive(BGBtn.gameObject, false);
        }

        /// <summary>
        /// Returns the first row object inside the trade list's visible area.
        /// </summary>
        public UnityEngine.GameObject GetFristTradeItem()
        {
            return TradeListScrollRect.GetFirstGameObjectInViewRect();
        }

        /// <summary>
        /// Returns a process that plays the whole screen's Show or Close state, leaving it to the
        /// caller to run.
        /// </summary>
        public UIProcess GetRootUIShowOrHideProcess(bool isShow)
        {
            var uiEffectInfo = new UIPlayingEffectInfo(TradeUIStateCtrl, isShow ? "Show" : "Close", false, false);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, uiEffectInfo);
        }

        /// <summary>
        /// Closing ignores the mode. Showing picks Personal only for "TradeUITaskMode_Personal" and
        /// Guild for every other string.
        /// </summary>
        public UIProcess GetToggleGroupProcess(bool isShow, string mode)
        {
            UIPlayingEffectInfo uiEffectInfo = null;
            if (!isShow)
            {
                uiEffectInfo = new UIPlayingEffectInfo(ToggleGroupUIStateCtrl, "Close", false, false);
            }
            else
            {
                uiEffectInfo = new UIPlayingEffectInfo(ToggleGroupUIStateCtrl,
                    mode == "TradeUITaskMode_Personal" ? "Personal" : "Guild", false, false);
            }

            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, uiEffectInfo);
        }


        /// <summary>
        /// Guild mode on its GuildTradePortInfo tab gets Close even when showing, so that tab never
        /// displays the trade panel. Every other show case gets Show.
        /// </summary>
        public UIProcess GetTradePanelProcess(bool isShow, string mode, TradeUITaskTabType tab)
        {
            UIPlayingEffectInfo uiEffectInfo = null;
            if (!isShow)
            {
                uiEffectInfo = new UIPlayingEffectInfo(TradePanelUIStateCtrl, "Close", false, false);
            }
            else if (mode == "TradeUITaskMode_Guild"
                     && tab == TradeUITaskTabType.GuildTradePortInfo)
            {
                uiEffectInfo = new UIPlayingEffectInfo(TradePanelUIStateCtrl, "Close", false, false);
            }
            else
            {
                uiEffectInfo = new UIPlayingEffectInfo(TradePanelUIStateCtrl, "Show", false, false);
            }
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, uiEffectInfo);
        }

        /// <summary>
        /// Mode strings other than the two known ones leave the title state unchanged.
        /// </summary>
        public void UpdateTitle(string mode)
        {
            if (mode == "TradeUITaskMode_Personal")
            {
                TitleTextUIStateCtrl.SetToUIStateExtra("Personal", false);
            }
            else if (mode == "TradeUITaskMode_Guild")
            {
                TitleTextUIStateCtrl.SetToUIStateExtra("Guild", false);
            }
        }

        public void UpdateToggleGroup(string mode)
        {
            // Clearing every toggle after switching layout means the next SetTab call always
            // changes a toggle and therefore always raises EventOnTabChanged. The off transitions
            // raise nothing because the handlers ignore false.
            ToggleGroupUIStateCtrl.SetToUIStateExtra(mode == "TradeUITaskMode_Personal" ? "Personal" : "Guild", true);
            ToggleGroupUIStateCtrl.GetComponent<ToggleGroup>().SetAllTogglesOff();
        }

        [AutoBind("./BGImages",AutoBindAttribute.InitState.NotInit,false)]
        public CommonUIStateController TitleTextUIStateCtrl;

        /// <summary>
        /// Fills the shared detail header. Name and description come from the default string table.
        /// The origin text comes from guild trade config or personal trade config depending on
        /// isGuildTradeItem; when that lookup returns null, an error is logged and the previous
        /// origin text stays.
        /// </summary>
        private void UpdateTradeItemInfoInUI(ConfigDataNormalItemInfo itemConfig, bool isGuildTradeItem = false)
        {
            var nameStrKey = itemConfig.NameStrKey;
            var itemNameStr = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(nameStrKey);
            TradeItemNameText.text = itemNameStr;

            var introduceStrKey = itemConfig.DescStrKey;
            var introduceStr =
                ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(introduceStrKey);
            TradeItemIntroduceText.text = introduceStr;

            if (isGuildTradeItem)
            {
                var guildTradeItemInfo = TradeUIHelper.GetGuildTradeItemInfo(StoreItemType.StoreItemType_Normal,
                    itemConfig.ID);
                if (guildTradeItemInfo == null)
                {
                    Debug.LogError("TradeUIController.UpdateTradeItemInfoInUI Error To Get Item In GuilTradeItemInfo");
                }
                else
                {
                    TradeItemPlaceOfOriginText.text =
                        ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(guildTradeItemInfo.DescStrKey);
                }
            }
            else
            {
                var tradeItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTradeItemInfo(itemConfig.ID);
                if (tradeItemInfo == null)
                {
                    Debug.LogError("TradeUIController.UpdateTradeItemInfoInUI Error To Get Item In TradeItemInfo");
                }
                else
                {
                    TradeItemPlaceOfOriginText.text =
                        ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(tradeItemInfo.DescStrKey);
                }
            }

            // The icon path joins the item UI image folder with the config's icon path. The sprite
            // is then read from m_assetDict, which callers set before calling here.
            var spriteFullResPath =
                CommonLogicUtil.GetIconSpriteResFullPath(
                    "Assets/GameProject/RuntimeAssets/UI/UIImages/Item/",
                    itemConfig.IconResPath);
            var sprite = CommonUIUtil.GetSpriteFromCache(m_assetDict, spriteFullResPath, true);
            TradeItemIconImage.sprite = sprite;

            var itemSubRank = itemConfig.SubRank;
            // The quality frame state is named by the sub-rank number, for example SubRank 3
            // selects state "3".
            TradeItemIconQualityUIStatCtrl.SetToUIStateExtra(itemSubRank.ToString(), false);

            // The owned count comes from the guild or the personal store, depending on the mode.
            if (isGuildTradeItem)
            {
                TradeItemOwnNumText.text =
                    TradeUIHelper.GetGuildTradeItemOwnNum(StoreItemType.StoreItemType_Normal,
                        itemConfig.ID).ToString();
            }
            else
            {
                TradeItemOwnNumText.text =
                    TradeUIHelper.GetPersonalTradeItemOwnNum(StoreItemType.StoreItemType_Normal,
                        itemConfig.ID).ToString();
            }
        }

        /// <summary>
        /// Hooks the shared pool callbacks before CreatePools so objects it creates pass through
        /// EventOnPoolObjectCreated, and swaps the pool's prefab for the runtime template.
        /// </summary>
        private void CreateTradeListPool(int poolSize)
        {
            TradeListItemPool.EventOnPoolObjectReturnPool += EventOnPoolObjectReturnPool;
            TradeListItemPool.EventOnPoolObjectCreated += EventOnPoolObjectCreated;
            var poolInfo = TradeListItemPool.GetPoolInfoByName(TradeListItemAssetName);
            poolInfo.prefab = m_itemTemplateGo;
            TradeListItemPool.CreatePools();
        }

        /// <summary>
        /// Runs once the bound fields exist. The list row template must be instantiated, given its
        /// controllers and parented before the list pool is created from it, and the dropdown
        /// template is prepared the same way. UI listeners are registered last, once every control
        /// they touch is ready.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            var tradeListItemAsset = GetAssetInContainer<GameObject>("TradeListItem");
            m_itemTemplateGo = GameObject.Instantiate(tradeListItemAsset);
            PrefabControllerCreater.CreateAllControllers(m_itemTemplateGo);
            m_itemTemplateGo.transform.SetParent(ItemRoot.transform, false);
            CreateTradeListPool(10);

            // Dropdown Menu
            UnityUtil.SetGameObjectActive(DropdownItem, false);
            PrefabControllerCreater.CreateAllControllers(DropdownItem);
            DropdownEasyPool.EventOnPoolObjectReturnPool += EventOnPoolObjectReturnPool;
            DropdownEasyPool.EventOnPoolObjectCreated += EventOnPoolObjectCreated;
            var poolInfo = DropdownEasyPool.GetPoolInfoByName(DropdownItemName);
            poolInfo.prefab = DropdownItem;
            DropdownEasyPool.CreatePools();
            RegisterUIEvent();
        }

        // FillUI
        private void OnTradeListItemFill(UIControllerBase itemCtrl)
        {
            var tradeItemCtrl = itemCtrl as TradeListItemUIController;
            var itemIndex = tradeItemCtrl.GetItemIndex();
            switch (m_curTradeListItemUpdateType)
            {
                case TradeListItemUpdateType.PersonalTradeItemSell:
                    tradeItemCtrl.UpdateAsPersonalTradeItemSellInfo(
                        m_personalTradeItemSellersInfo[itemIndex], m_assetDict);
                    break;
                case TradeListItemUpdateType.PersonalTradeItemPurchase:
                    tradeItemCtrl.UpdateAsPersonalTradeItemPurchaseInfo(
                        m_personalTradeItemPurchasersInfo[itemIndex], m_assetDict);
                    break;
                case TradeListItemUpdateType.GuildTradeItemPurchase:
                    var guildTradePurchaserInfo = m_guildTradeItemPurchasersInfo[itemIndex];
                    tradeItemCtrl.UpdateAsGuildTradeItemPurchaseInfo(guildTradePurchaserInfo,
                        m_nearestPortDic[guildTradePurchaserInfo.m_solarSystemId].SolarSystemID, m_assetDict);
                    break;
            }
        }

        /// <summary>
        /// Logs the ids, then forwards them if anyone listens and responses are enabled.
        /// </summary>
        private void OnGotoButtonClick(int solarSystemId, int stationId)
        {
            Debug.Log($"TradeUIController:OnButtonGotoClick solarSystemId:{solarSystemId},stationId:{stationId}");
            if (EventOnGotoButtonClick != null && m_responseToUIEvent)
            {
                EventOnGotoButtonClick.Invoke(solarSystemId, stationId);
            }
        }

        private void OnOpenShopButtonClick()
        {
            Debug.Log("TradeUIController:OnOpenShopButtonClick");
            if (EventOnOpenShopButtonClick != null && m_responseToUIEvent)
            {
                EventOnOpenShopButtonClick.Invoke();
            }
        }

        private void OnTransportButtonClick(GuildTradePurchaseInfo guildTradePurchaseInfo)
        {
            if (EventOnTransportButtonClick != null && m_responseToUIEvent)
            {
                EventOnTransportButtonClick.Invoke(guildTradePurchaseInfo);
            }
        }
        private void OnRegionButtonClick(int solarSystemId)
        {
            if (EventOnRegionButtonClick != null && m_responseToUIEvent)
            {
                EventOnRegionButtonClick.Invoke(solarSystemId);
            }
        }
        /// <summary>
        /// Shared by both pools and keyed by pool name. List rows and menu items each get their own
        /// return-pool cleanup, and other pools need none here.
        /// </summary>
        private void EventOnPoolObjectReturnPool(string poolInfo, GameObject obj)
        {
            if (poolInfo == TradeListItemAssetName)
            {
                var tradeItemCtrl = obj.GetComponent<TradeListItemUIController>();
                tradeItemCtrl.OnPoolObjectReturnPool();
            }

            if (poolInfo == TradeItemMenuItemName)
            {
                var leafTradeItemCtrl = obj.GetComponent<TradeItemMenuItemUIController>();
                leafTradeItemCtrl.OnPoolObjectReturnPool();
            }
        }
        /// <summary>
        /// Wires each new object once, when its pool creates it. List rows get their fill callback
        /// and have their click events routed to this controller's forwarders, and dropdown entries
        /// get click and fill handlers. Because wiring happens at creation, a recycled object keeps
        /// its subscriptions.
        /// </summary>
        private void EventOnPoolObjectCreated(string poolInfo, GameObject obj)
        {
            if (poolInfo == "TradeListItem")
            {
                var tradeItemCtrl = obj.GetComponent<TradeListItemUIController>();
                tradeItemCtrl.Init();
                tradeItemCtrl.RegisterItemNeedFillEvent(OnTradeListItemFill);
                tradeItemCtrl.EventOnGotoButtonClick += OnGotoButtonClick;
                tradeItemCtrl.EventOnOpenShopButtonClick += OnOpenShopButtonClick;
                tradeItemCtrl.EventOnTransportButtonClick += OnTransportButtonClick;
                tradeItemCtrl.EventOnRegionButtonClick += OnRegionButtonClick;
            }
            else if(poolInfo == TradeItemMenuItemName)
            {
                var leafTradeItemCtrl = obj.GetComponent<TradeListItemUIController>();
                leafTradeItemCtrl.Init();
            }
            else if (poolInfo == DropdownItemName)
            {
                var itemCtrl = obj.GetComponent<TradeFilterUIController>();
                itemCtrl.Init(true);
                itemCtrl.ScrollItemBaseCtrl.EventOnUIItemClick += OnDropdownItemClick;
                itemCtrl.ScrollItemBaseCtrl.EventOnUIItemNeedFill += OnDropdownItemNeedFill;
            }
        }

        /// <summary>
        /// The sell toggle maps to PurchaserInfo, and only its on transition is reported.
        /// </summary>
        private void OnSellToggleValueChange(bool value)
        {
            if (value)
            {
                if (EventOnTabChanged != null && m_responseToUIEvent)
                {
                    EventOnTabChanged.Invoke(TradeUITaskTabType.PurchaserInfo);
                }
            }
        }

        private void OnIlLegalToggleValueChange(bool value)
        {
            if (value)
            {
                if (EventOnTabChanged != null && m_responseToUIEvent)
                {
                    EventOnTabChanged.Invoke(TradeUITaskTabType.IlLegalInfo);
                }
            }
        }
        /// <summary>
        /// The purchase toggle maps to SellerInfo, and only its on transition is reported.
        /// </summary>
        private void OnPurchaseToggleValueChange(bool value)
        {
            if (value)
            {
                if (EventOnTabChanged != null && m_responseToUIEvent)
                {
                    EventOnTabChanged.Invoke(TradeUITaskTabType.SellerInfo);
                }
            }
        }

        private void OnGuildToggleValueChange(bool value)
        {
            if (value)
            {
                if (EventOnTabChanged != null && m_responseToUIEvent)
                {
                    EventOnTabChanged.Invoke(TradeUITaskTabType.GuildTradePortInfo);
                }
            }
        }

        private void OnDropdownValueChanged(int index)
        {
            if (EventOnDropdownChanged != null && m_responseToUIEvent)
            {
                EventOnDropdownChanged.Invoke(index);
            }
        }

        private void OnDropDownRootBtnClick()
        {
            if (EventOnTradeFilterRootBtnClick != null && m_responseToUIEvent)
            {
                EventOnTradeFilterRootBtnClick.Invoke();
            }
        }

        private void OnBgImageClick(UIControllerBase ctrl)
        {
            if (EventOnBgImageClick != null && m_responseToUIEvent)
            {
                EventOnBgImageClick.Invoke();
            }
        }

        /// <summary>
        /// Looks up the entry by the cell's item index, so the cached dictionary must hold a key
        /// for every index from zero up to the count set in UpdateDropdownMenu.
        /// </summary>
        private void OnDropdownItemNeedFill(UIControllerBase ctrl)
        {
            var item = ctrl as TradeFilterUIController;
            // 更新项，index与上次选择项相同，则是选中状态
            var itemInfo = m_cachedFilterInfoDict[item.ScrollItemBaseCtrl.ItemIndex];
            item.UpdateItemInfo(itemInfo, itemInfo.Index == m_curSelectedDropDownItem);
        }

        // DropdownItemEvent
        private void OnDropdownItemClick(UIControllerBase ctrl)
        {
            // Reports only the clicked index. This controller changes no selection or label here;
            // that happens through UpdateSingleDropdownItem or UpdateDropdownMenu.
            if (EventOnDropdownItemClick != null && m_responseToUIEvent)
            {
                var item = ctrl as TradeFilterUIController;
                var index = item.ScrollItemBaseCtrl.ItemIndex;
                EventOnDropdownItemClick.Invoke(index);
            }
        }

        /// <summary>
        /// Called once from OnBindFiledsCompleted. Calling it again would add each toggle handler a
        /// second time.
        /// </summary>
        private void RegisterUIEvent()
        {
            SellToggle.onValueChanged.AddListener(OnSellToggleValueChange);
            PurchaseToggle.onValueChanged.AddListener(OnPurchaseToggleValueChange);
            IlLegalToggle.onValueChanged.AddListener(OnIlLegalToggleValueChange);
            GuildToggle.onValueChanged.AddListener(OnGuildToggleValueChange);
            DropdownRootBtn.onClick.AddListener(OnDropDownRootBtnClick);
            SetButtonClickListener("BGBtn", OnBgImageClick);
            
        }

        /// <summary>
        /// Mirrors RegisterUIEvent, except that the dropdown root button loses all its click
        /// listeners, not just this controller's.
        /// </summary>
        private void UnRegisterUIEvent()
        {
            SellToggle.onValueChanged.RemoveListener(OnSellToggleValueChange);
            PurchaseToggle.onValueChanged.RemoveListener(OnPurchaseToggleValueChange);
            IlLegalToggle.onValueChanged.RemoveListener(OnIlLegalToggleValueChange);
            GuildToggle.onValueChanged.RemoveListener(OnGuildToggleValueChange);
            DropdownRootBtn.onClick.RemoveAllListeners();
            SetButtonClickListener("BGBtn", null);
        }
    } // class TradeUIController
} // namespace EllaLio.ProjectX.Runtime.UI
