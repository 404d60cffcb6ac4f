/*
 * Runs one guild trade order panel in three modes: creating a purchase order, modifying an
 * existing purchase order, and creating a transport order that ships goods from a purchase. Each
 * public entry method sets m_editMode, switches UIStateCtrl to the matching tab and fills the
 * widgets from the working values m_purchaseCount, m_purchasePrice, m_transportNum and
 * m_curDropIndex. The button, long-press, dropdown and input handlers wired in
 * OnBindFiledsCompleted test a proposed value with CheckOrderAmount, CheckOrderPrice or
 * CheckTransportCount. On failure they show a tip and keep or clamp the old value; on success they
 * store it and redraw that mode's group. The Yes, close, revocation, detail and money buttons do
 * no work of their own but raise public events carrying the current values, so the owning task
 * carries out the request. OnBindFiledsCompleted has to run before any entry method, because it
 * creates the log-text pool and the revocation confirm child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using MarchingBytes;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The AutoBind attributes name child paths under this panel. Some paths appear on two fields
    /// with different component types, for example a dropdown and its arrow state controller, or a
    /// Text and an InputField, so both fields refer to parts of the same object.
    /// </summary>
    public class GuildTradeOrderEditUIController : UIControllerBase
    {
        /// <summary>
        /// Limits for one transport order, filled by RefreshTransportSpaceInfo for the selected
        /// port. MaxCount is the smallest of the three counts, and CheckTransportCount compares
        /// MaxCount with each of them to choose which tip to show.
        /// </summary>
        private sealed class TransportMaxCountData
        {
            /// <summary>
            /// How many items fit into MaxShipSpace, from TradeUIHelper.GetMaxTransportNumBySpace
            /// and the size of one item.
            /// </summary>
            public int MaxStorageCount;

            /// <summary>
            /// Taken from the purchase order's m_count.
            /// </summary>
            public int MaxPurchaseCount;

            /// <summary>
            /// How many of this item the guild owns, from TradeUIHelper.GetGuildTradeItemOwnNum.
            /// </summary>
            public int MaxOwnCount;

            /// <summary>
            /// Smallest of the three counts above, and the upper bound for m_transportNum.
            /// </summary>
            public int MaxCount;

            /// <summary>
            /// Ship capacity of the selected destination port. It is the right-hand value of the
            /// capacity text.
            /// </summary>
            public float MaxShipSpace;
        }

        /// <summary>
        /// Decides which event OnYesButtonClick raises and whether revocation is allowed. It is
        /// also copied into the saved order info and passed along with the title detail events.
        /// </summary>
        private GuildTradeOrderEditUITask.GuildTradeOrderEditMode m_editMode;

        /// <summary>
        /// Shared by two dropdowns. In create-purchase mode it indexes m_itemConfigList, and in
        /// transport mode it indexes m_guildTradePortExtraInfoList, so it has to stay within the
        /// list the current mode uses.
        /// </summary>
        private int m_curDropIndex = 0;

        /// <summary>
        /// Working amount for the create and modify purchase modes. Handlers change it only after
        /// CheckOrderAmount passes, or clamp it to GetOrderMaxAmount when a typed value fails.
        /// </summary>
        private long m_purchaseCount = 0;

        /// <summary>
        /// Working unit price for both purchase modes. The displayed order total is m_purchaseCount
        /// * m_purchasePrice, so 12 items at 250 show 3000.
        /// </summary>
        private long m_purchasePrice = 0;

        /// <summary>
        /// Working amount to ship in transport mode. CheckTransportCount keeps steps and typed
        /// values within 0..m_transportMaxData.MaxCount.
        /// </summary>
        private int m_transportNum = 0;

        /// <summary>
        /// Created on the first RefreshTransportSpaceInfo and reused after that.
        /// UpdateTranportGroup and CheckTransportCount read it, so the refresh has to come first.
        /// </summary>
        private TransportMaxCountData m_transportMaxData = null;

        /// <summary>
        /// Trade config for the item in focus. It supplies the standard, minimum and maximum
        /// purchase prices used by the price checks and the percent display.
        /// </summary>
        private ConfigDataGuildTradeItemInfo m_guildTradeItemInfo = null;

        /// <summary>
        /// Items offered in the create dropdown, in option order, so option i is entry i.
        /// </summary>
        private List<ConfigDataNormalItemInfo> m_itemConfigList = null;

        /// <summary>
        /// The order being modified or shipped. When it is non-null, the money checks and maxima
        /// add its stored value (m_price * m_count) to the guild's trade money, so only the
        /// difference from the existing order has to be covered.
        /// </summary>
        private GuildTradePurchaseInfo m_guildTradePurchaseInfo = null;

        /// <summary>
        /// Log rows for the modified order. The scroll rect's totalCount comes from its Count, and
        /// OnLogTextItemFill reads it by row index.
        /// </summary>
        private List<GuildTradePurchaseOrderTransportLogInfo> m_guildTradePurchaseOrderTransportLogInfoList = null;

        /// <summary>
        /// Candidate destination ports, in the same order as the port dropdown options.
        /// </summary>
        private List<GuildTradePortExtraInfo> m_guildTradePortExtraInfoList = null;

        /// <summary>
        /// Pool name that OnPoolObjectCreated compares against before setting up a new object as a
        /// log row.
        /// </summary>
        private const string LogTextItemPoolName = "LogText";

        /// <summary>
        /// Parent under which OnBindFiledsCompleted places the revocation confirm instance.
        /// </summary>
        [AutoBind("./GuildTradeOrderRevocationConfirmDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject GuildTradeOrderRevocationConfirmDummy;

        /// <summary>
        /// Root state controller. The entry methods switch it to Goods, Modification or
        /// Transportation.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController UIStateCtrl;

        [AutoBind("./BGImages/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;

        [AutoBind("./BGImages/ButtonGroup/IconGroup/IconImage/ClickArea", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx TitleDetailInfoButton;

        /// <summary>
        /// Animated by GetTitleDetailInfoPanelShowOrHideProcess through its PanelOpen and
        /// PanelClose states.
        /// </summary>
        [AutoBind("./TitleDetailInfoPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController TitleDetailInfoPanelCtrl;

        /// <summary>
        /// GetTitleDetailInfoDescProcess switches this between its Transportation and Goods states.
        /// </summary>
        [AutoBind("./TitleDetailInfoPanel/FrameImage/BGImage/DetailInfo", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController TitleDetailInfoDescCtrl;

        [AutoBind("./TitleDetailInfoPanel/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx TitleDetailInfoCloseButton;

        [AutoBind("./LeftGroup/WaybillGroup/TaxButton/ClickImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx TaxDetailInfoButton;

        [AutoBind("./TaxDetailInfoPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController TaxDetailInfoPanelCtrl;

        [AutoBind("./TaxDetailInfoPanel/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx TaxDetailInfoCloseButton;

        /// <summary>
        /// Not bound by path. OnBindFiledsCompleted sets it from the instantiated confirm prefab,
        /// so it is null before that runs.
        /// </summary>
        public GuildTradeOrderRevocationConfirmUIController m_guildTradeOrderRevocationConfirmUIController = null;

        [AutoBind("./YesButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx YesButton;

        [AutoBind("./RevocationButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button RevocationButton;


        [AutoBind("./LeftGroup/CommonItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CommonItemDummy;

        [AutoBind("./LeftGroup/ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ItemNameText;

        [AutoBind("./LeftGroup/ExistingText/ExistingNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ExistingNumberText;

        [AutoBind("./LeftGroup/ItemDetailedText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ItemDetailedText;

        [AutoBind("./LeftGroup/WaybillGroup/MoneyIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image MoneyIconImage;

        /// <summary>
        /// Shared total label. UpdateGoodsGroup writes count times price into it, and
        /// UpdateTranportGroup writes the transport count times the order's unit price.
        /// </summary>
        [AutoBind("./LeftGroup/WaybillGroup/WaybillNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text OrderSumPriceText;

        [AutoBind("./LeftGroup/WaybillGroup/AgioImage/AgioText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DeltaSumPriceText;

        //购货模式相关属性
        [AutoBind("./GoodsGroup/ItemGroup/RightButtonDropdown", AutoBindAttribute.InitState.NotInit, false)]
        public Dropdown ChooseItemDropdownButton;

        /// <summary>
        /// Same object as ChooseItemDropdownButton, bound as its state controller.
        /// </summary>
        [AutoBind("./GoodsGroup/ItemGroup/RightButtonDropdown", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ChooseItemDropdownArrowUIStateCtrl;

        /// <summary>
        /// Same object as StandardPriceValueText. UpdateStandardPriceColor sets its colour state.
        /// </summary>
        [AutoBind("./GoodsGroup/StandardPriceImage/StandardPriceValueText", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController StandardPriceStateCtrl;

        /// <summary>
        /// The amount field listens on onValueChanged, so it is checked after every keystroke. The
        /// price field below listens only on onEndEdit.
        /// </summary>
        [AutoBind("./GoodsGroup/PurchaseNumGroup/PurchaseNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public InputField PurchaseNumberInputText;

        [AutoBind("./GoodsGroup/PurchaseNumGroup/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx PurchaseNumberAddButton;

        [AutoBind("./GoodsGroup/PurchaseNumGroup/SubtractButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx PurchaseNumberSubtractButton;

        [AutoBind("./GoodsGroup/PurchasePriceGroup/PurchasePriceValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PurchasePriceValueText;

        /// <summary>
        /// Same object as PurchasePriceValueText. UpdateGoodsGroup writes the price through this
        /// input field.
        /// </summary>
        [AutoBind("./GoodsGroup/PurchasePriceGroup/PurchasePriceValueText", AutoBindAttribute.InitState.NotInit, false)]
        public InputField PurchasePriceValueInputText;

        [AutoBind("./GoodsGroup/PurchasePriceGroup/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx PurchasePriceAddButton;

        [AutoBind("./GoodsGroup/PurchasePriceGroup/SubtractButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx PurchasePriceSubtractButton;

        [AutoBind("./GoodsGroup/StandardPriceImage/StandardPriceValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text StandardPriceValueText;


        //修改模式相关属性
        [AutoBind("./ModificationGroup/LeftGroup/ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MGItemNameLeft;

        [AutoBind("./ModificationGroup/LeftGroup/ExistingText/ExistingNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MGItemExistingNumText;

        [AutoBind("./ModificationGroup/LeftGroup/WaybillGroup/WaybillNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MGOrderSumPriceText;

        [AutoBind("./ModificationGroup/LeftGroup/WaybillGroup/AgioImage/AgioText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MGOrderDeltaSumPriceText;

        /// <summary>
        /// Same object as MGOrderDeltaSumPriceText. UpdatePricePercentageColor colours it from the
        /// sign of the change in total cost.
        /// </summary>
        [AutoBind("./ModificationGroup/LeftGroup/WaybillGroup/AgioImage/AgioText", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController MGDeltaUIStateCtrl;

        [AutoBind("./ModificationGroup/ModificationGroup/ItemGroup/ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MGItemNameRight;

        /// <summary>
        /// Same object as MGStandardPriceText, coloured by UpdateStandardPriceColor.
        /// </summary>
        [AutoBind("./ModificationGroup/ModificationGroup/StandardPriceGroup/StandardPriceText", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController MGStandardPriceStateCtrl;

        [AutoBind("./ModificationGroup/ModificationGroup/NumberGroup/PurchaseNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public InputField MGPurchaseNumberInputText;

        [AutoBind("./ModificationGroup/ModificationGroup/NumberGroup/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx MGPurchaseNumberAddButton;

        [AutoBind("./ModificationGroup/ModificationGroup/NumberGroup/SubtractButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx MGPurchaseNumberSubtractButton;

        [AutoBind("./ModificationGroup/ModificationGroup/PriceGroup/PurchasePriceText", AutoBindAttribute.InitState.NotInit, false)]
        public InputField MGPurchasePriceInputText;

        [AutoBind("./ModificationGroup/ModificationGroup/PriceGroup/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx MGPurchasePriceAddButton;

        [AutoBind("./ModificationGroup/ModificationGroup/PriceGroup/SubtractButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx MGPurchasePriceSubtractButton;

        [AutoBind("./ModificationGroup/ModificationGroup/StandardPriceGroup/StandardPriceText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MGStandardPriceText;


        /// <summary>
        /// Recycled list of transport log rows. The rows come from
        /// PurchaseOrderTransportLogTextObjPool on the same object.
        /// </summary>
        [AutoBind("./ModificationGroup/LogGroup/Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect PurchaseOrderTransportLogScrollRect;

        /// <summary>
        /// Set up by CreateLogTextListPool. Each object it creates for the LogText pool is hooked
        /// to OnLogTextItemFill.
        /// </summary>
        [AutoBind("./ModificationGroup/LogGroup/Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool PurchaseOrderTransportLogTextObjPool;


        /// <summary>
        /// Port choice in transport mode. BuildTransportDropDown disables it when only one port is
        /// offered.
        /// </summary>
        [AutoBind("./TransportGroup/PortGroup/RightButtonDropdown", AutoBindAttribute.InitState.NotInit, false)]
        public Dropdown TransportPortDropdownButton;

        [AutoBind("./TransportGroup/PortGroup/RightButtonDropdown", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController TransportPortDropdownArrowUIStateCtrl;

        [AutoBind("./TransportGroup/NumberGroup/TransportNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public InputField TransportNumberInputText;

        [AutoBind("./TransportGroup/NumberGroup/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx TransportNumberAddButton;

        [AutoBind("./TransportGroup/NumberGroup/SubtractButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx TransportNumberSubtractButton;

        /// <summary>
        /// Shows the purchase order's unit price. The transport total uses the same price per item.
        /// </summary>
        [AutoBind("./TransportGroup/PriceGroup/TotalPriceText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TransportOrderSinglePrice;

        /// <summary>
        /// Shows used space against ship capacity, written by UpdateTranportGroup.
        /// </summary>
        [AutoBind("./TransportGroup/CapacityGroup/CapacityValuText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TransportCapacityValueText;

        [AutoBind("./TransportGroup/TargetGroup/TargetText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TransportTargetText;


        /// <summary>
        /// Guild trade money. Each group update reads it again.
        /// </summary>
        [AutoBind("./MoneyGroup/SMoneyGroup/MoneyNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MoneyNumberText;

        /// <summary>
        /// Raises EventOnAddTradeMoneyBtnClick with the current working values.
        /// </summary>
        [AutoBind("./MoneyGroup/SMoneyGroup/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx AddTradeMoneyBtn;

        /// <summary>
        /// Enters create-purchase mode for the given items and returns without touching any state
        /// when the list is null or empty. Without preOrderInfo it starts on the first item, at
        /// that item's standard purchase price and a count of 0. With preOrderInfo it restores the
        /// price, amount and dropdown index saved by OnAddTradeMoneyBtnClick. The restored index
        /// directly indexes itemConfigList, so it has to be within the list.
        /// </summary>
        public void CreatePurchaseOrder(List<ConfigDataNormalItemInfo> itemConfigList, GuildTradeOrderEditUITask.GuildTradeOrderInfo preOrderInfo)
        {
            if (itemConfigList == null || itemConfigList.Count == 0)
            {
                return;
            }

            m_itemConfigList = itemConfigList;

            m_editMode = GuildTradeOrderEditUITask.GuildTradeOrderEditMode.CreatePurchaseOrder;

            // Item trade info is taken from the first list entry here. It is replaced when the
            // dropdown index changes or a saved selection is restored.
            m_guildTradeItemInfo = TradeUIHelper.GetGuildTradeItemInfo(StoreItemType.StoreItemType_Normal, itemConfigList[0].ID);

            // 设置切页控制器为购入模式
            this.UIStateCtrl.SetToUIStateExtra("Goods", false, true);

            // 下拉框数据填充
            var dropdownTextList = new List<string>();

            // Option text i is the name of itemConfigList[i]. The dropdown handler and
            // OnYesButtonClick depend on this order.
            foreach (var itemConfig in itemConfigList)
            {
                var name = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(itemConfig.NameStrKey);
                dropdownTextList.Add(name);
            }

            // Options are rebuilt on each call, so entries from an earlier item list do not
            // remain.
            this.ChooseItemDropdownButton.ClearOptions();
            this.ChooseItemDropdownButton.AddOptions(dropdownTextList);
            this.ChooseItemDropdownButton.RefreshShownValue();

            if (preOrderInfo == null)
            {
                m_purchasePrice = m_guildTradeItemInfo.PurchasePrice;
                m_purchaseCount = 0;
                m_curDropIndex = 0;
                // Setting value on a Unity Dropdown raises onValueChanged when the value changes.
                // m_curDropIndex is assigned first, so
                // OnCreatePurchaeOrder_ChooseItemDropdownClick sees an equal index and returns
                // before resetting price and count.
                this.ChooseItemDropdownButton.value = 0;
            }
            else
            {
                m_purchasePrice = (long)preOrderInfo.m_price;
                m_purchaseCount = (long)preOrderInfo.m_amount;
                m_curDropIndex = preOrderInfo.m_curDropdownIndex;
                m_guildTradeItemInfo = TradeUIHelper.GetGuildTradeItemInfo(StoreItemType.StoreItemType_Normal, itemConfigList[m_curDropIndex].ID);
                // Same order of assignments as above, so the listener's early return keeps the
                // restored price and count.
                this.ChooseItemDropdownButton.value = preOrderInfo.m_curDropdownIndex;
            }

            // 更新道具信息
            this.UpdateItemInfo(this.m_itemConfigList[this.m_curDropIndex]);

            // 更新商品信息
            this.UpdateGoodsGroup();
        }

        /// <summary>
        /// Enters modify mode for an existing purchase order. Without preOrderInfo, the working
        /// price and count start from the order itself; with it, they start from the values saved
        /// before opening the money panel. The item trade info is looked up from the order's config
        /// id before UpdateModificationGroup, which needs the standard price. Storing the order
        /// here also makes the later money checks add its current value to the available money.
        /// </summary>
        public void EditPurchaseOrder(GuildTradePurchaseInfo guildTradePurchaseInfo, List<GuildTradePurchaseOrderTransportLogInfo> guildTradePurchaseOrderTransportLogInfoList, GuildTradeOrderEditUITask.GuildTradeOrderInfo preOrderInfo)
        {
            m_guildTradePurchaseInfo = guildTradePurchaseInfo;
            m_guildTradePurchaseOrderTransportLogInfoList = guildTradePurchaseOrderTransportLogInfoList;

            m_editMode = GuildTradeOrderEditUITask.GuildTradeOrderEditMode.ModifyPurchaseOrder;

            if (preOrderInfo == null)
            {
                m_purchasePrice = m_guildTradePurchaseInfo.m_price;
                m_purchaseCount = m_guildTradePurchaseInfo.m_count;
            }
            else
            {
                m_purchasePrice = (long)preOrderInfo.m_price;
                m_purchaseCount = (long)preOrderInfo.m_amount;
            }            

            m_guildTradeItemInfo = TradeUIHelper.GetGuildTradeItemInfo(StoreItemType.StoreItemType_Normal, guildTradePurchaseInfo.m_configId);

            // 设置切页控制器为修改模式
            this.UIStateCtrl.SetToUIStateExtra("Modification", false, true);

            // 更新修改模式相关
            this.UpdateModificationGroup();

            // 填充购入订单对应货运单信息
            this.PurchaseOrderTransportLogScrollRect.totalCount = this.m_guildTradePurchaseOrderTransportLogInfoList == null ? 0 : this.m_guildTradePurchaseOrderTransportLogInfoList.Count;
            // totalCount, set just above from the log list (0 when the list is null), has to be in
            // place before RefillCells(0) rebuilds the rows from the first one. OnLogTextItemFill
            // fills each row.
            this.PurchaseOrderTransportLogScrollRect.RefillCells(0);
        }

        /// <summary>
        /// Enters transport mode for shipping goods of a purchase order to one of the given ports,
        /// and returns with no state change when the port list is empty. The order, the port list
        /// and index 0 are stored before RefreshTransportSpaceInfo, which reads them. That refresh
        /// has to come before UpdateTranportGroup, which reads m_transportMaxData. The transport
        /// count restarts at 0 on every call.
        /// </summary>
        public void CreateTransportOrder(GuildTradePurchaseInfo guildTradePurchaseInfo, List<GuildTradePortExtraInfo> guildTradePortInfoList)
        {            
            if (guildTradePortInfoList.Count == 0)
            {
                return;
            }

            m_guildTradePurchaseInfo = guildTradePurchaseInfo;

            m_editMode = GuildTradeOrderEditUITask.GuildTradeOrderEditMode.CreateTransportOrder;
            m_guildTradePortExtraInfoList = guildTradePortInfoList;
            m_curDropIndex = 0;
            m_transportNum = 0;

            this.RefreshTransportSpaceInfo();
                                                
            // 设置切页控制器为发货模式
            this.UIStateCtrl.SetToUIStateExtra("Transportation", false, true);
            
            // 构建交付港下拉
            this.BuildTransportDropDown();

            // 更新选择道具相关
            var itemConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(guildTradePurchaseInfo.m_configId);
            // The item comes from the order's config id, because this mode does not fill
            // m_itemConfigList.
            this.UpdateItemInfo(itemConfig);

            // 更新货运相关
            this.UpdateTranportGroup(); 
        }

        /// <summary>
        /// Builds a parallel effect process that plays PanelOpen or PanelClose on the title detail
        /// panel and returns it without running it. When opening, it also adds the description
        /// state for the mode, so the text matches the panel that is shown.
        /// </summary>
        public UIProcess GetTitleDetailInfoPanelShowOrHideProcess(GuildTradeOrderEditUITask.GuildTradeOrderEditMode mode, bool isShow)
        {
            var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(this.TitleDetailInfoPanelCtrl, isShow ? "PanelOpen" : "PanelClose"));
                    
            if (isShow)
            {        
                process.AddChild(this.GetTitleDetailInfoDescProcess(mode));
            }

            return process;
        }

        /// <summary>
        /// Same pattern as the title panel process, but for the tax panel and with no description
        /// child.
        /// </summary>
        public UIProcess GetTaxDetailInfoPanelShowOrHideProcess(bool isShow)
        {
            var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(this.TaxDetailInfoPanelCtrl, isShow ? "PanelOpen" : "PanelClose"));
                        
            return process;
        }

        /// <summary>
        /// Only CreateTransportOrder selects the Transportation text. Both purchase modes share
        /// Goods.
        /// </summary>
        public UIProcess GetTitleDetailInfoDescProcess(GuildTradeOrderEditUITask.GuildTradeOrderEditMode mode)
        {
            var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(this.TitleDetailInfoDescCtrl, mode == GuildTradeOrderEditUITask.GuildTradeOrderEditMode.CreateTransportOrder ? "Transportation" : "Goods"));
            return process;
        }

        /// <summary>
        /// 更新公共道具信息面板
        /// </summary>
        /// <param name="itemConfig"></param>
        private void UpdateItemInfo(ConfigDataNormalItemInfo itemConfig)
        {
            // Fills the shared left panel. The owned count is read from TradeUIHelper for normal
            // store items on each call.
            this.ItemNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(itemConfig.NameStrKey);
            this.ExistingNumberText.text = TradeUIHelper.GetGuildTradeItemOwnNum(StoreItemType.StoreItemType_Normal, itemConfig.ID).ToString();
            this.ItemDetailedText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(itemConfig.DescStrKey);
        }

        /// <summary>
        /// 更新购入模式区域
        /// </summary>
        private void UpdateGoodsGroup()
        {
            // Setting text on a Unity InputField raises onValueChanged when the text changes, so
            // this can re-enter OnCreatePurchaseOrder_AmountInput with the current count. The
            // nested UpdateGoodsGroup then writes unchanged text, and the chain stops there.
            this.PurchaseNumberInputText.text = m_purchaseCount.ToString();
            this.PurchasePriceValueInputText.text = m_purchasePrice.ToString();

            // 计算standardPrice和delta
            float standardPrice = m_guildTradeItemInfo.PurchasePrice == 0 ? 0 : m_guildTradeItemInfo.PurchasePrice;

            // standardDelta is the percent difference from the standard purchase price, truncated
            // toward zero. With a standard of 200, a price of 250 gives 50 / 200 * 100 = 25, shown
            // as +25%, and a price of 150 gives -25%.
            int standardDelta = (int)((m_purchasePrice - m_guildTradeItemInfo.PurchasePrice) / standardPrice * 100);
            // Only positive values get an explicit plus sign. Zero shows as 0%.
            this.StandardPriceValueText.text = standardDelta > 0 ? string.Format("+{0}%", standardDelta) : string.Format("{0}%", standardDelta);

            // 更新standardDelta颜色
            this.UpdateStandardPriceColor(this.StandardPriceStateCtrl, standardDelta);

            // The total is the long product of count and price, so 12 items at 250 show 3000.
            this.OrderSumPriceText.text = (m_purchaseCount * m_purchasePrice).ToString();
            // Trade money is re-read on each refresh, so changes made after the panel opened also
            // appear.
            this.MoneyNumberText.text = PlayerCtx.GetLBGuild().GetGuildCurrency().m_tradeMoney.ToString();
        }

        /// <summary>
        /// 更新修改模式区域
        /// </summary>
        private void UpdateModificationGroup()
        {
            // Name and owned count come from the order's config id. Both name labels get the same
            // string.
            var itemConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(m_guildTradePurchaseInfo.m_configId);
            this.MGItemNameLeft.text = this.MGItemNameRight.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(itemConfig.NameStrKey);
            this.MGItemExistingNumText.text = TradeUIHelper.GetGuildTradeItemOwnNum(StoreItemType.StoreItemType_Normal, m_guildTradePurchaseInfo.m_configId).ToString();

            var orderSum = m_purchasePrice * m_purchaseCount;
            this.MGOrderSumPriceText.text = orderSum.ToString();

            // deltaSum compares the new total with the order as stored, not with the previous
            // working values. An order of 10 at 100 edited to 12 at 110 gives 1320 - 1000 = +320.
            var deltaSum = orderSum - m_guildTradePurchaseInfo.m_count * m_guildTradePurchaseInfo.m_price;
            this.MGOrderDeltaSumPriceText.text = deltaSum > 0 ? string.Format("+{0}", deltaSum) : deltaSum.ToString();
            // Only the sign of the change decides the colour state.
            this.UpdatePricePercentageColor(this.MGDeltaUIStateCtrl, (int)deltaSum);

            this.MGPurchaseNumberInputText.text = m_purchaseCount.ToString();
            this.MGPurchasePriceInputText.text = m_purchasePrice.ToString();

            float standardPrice = m_guildTradeItemInfo.PurchasePrice == 0 ? 0 : m_guildTradeItemInfo.PurchasePrice;
            // Same percent rule as UpdateGoodsGroup, applied to the edited price.
            int standardDelta = (int)((m_purchasePrice - m_guildTradeItemInfo.PurchasePrice) / standardPrice * 100);
            this.MGStandardPriceText.text = standardDelta > 0 ? string.Format("+{0}%", standardDelta) : string.Format("{0}%", standardDelta);

            // 更新standardDelta颜色
            this.UpdateStandardPriceColor(this.MGStandardPriceStateCtrl, standardDelta);

            this.MoneyNumberText.text = PlayerCtx.GetLBGuild().GetGuildCurrency().m_tradeMoney.ToString();
        }

        /// <summary>
        /// Redraws transport mode from m_transportNum, the selected port and m_transportMaxData, so
        /// RefreshTransportSpaceInfo must already have run for the current port. The total uses the
        /// purchase order's unit price, so 5 items at 300 show 1500.
        /// </summary>
        private void UpdateTranportGroup()
        {
            this.TransportNumberInputText.text = m_transportNum.ToString();
            this.TransportOrderSinglePrice.text = m_guildTradePurchaseInfo.m_price.ToString();
            this.OrderSumPriceText.text = (m_transportNum * m_guildTradePurchaseInfo.m_price).ToString();
                        
            // In this mode m_curDropIndex indexes the port list.
            var destinationPortInfo = m_guildTradePortExtraInfoList[m_curDropIndex];

            // The location text is built from the destination port's solar system and the order's
            // own solar system.
            this.TransportTargetText.text = TradeUIHelper.GetTradeNpcLocationStr(destinationPortInfo.m_solarSystemId, m_guildTradePurchaseInfo.m_solarSystemId);

            var singleItemTransportSize = TradeUIHelper.GetSingleItemOccupySize(m_guildTradePurchaseInfo.m_configId, m_guildTradePurchaseInfo.m_itemType);
            var spaceOccupied = singleItemTransportSize * m_transportNum;
            // Shows used space over capacity, followed by the unit string. An item size of 2 with
            // 5 items against a capacity of 40 shows 10/40.
            this.TransportCapacityValueText.text = string.Format("{0}/{1} {2}", spaceOccupied, m_transportMaxData.MaxShipSpace, StringFormatUtil.GetUnitStereString());

            this.MoneyNumberText.text = PlayerCtx.GetLBGuild().GetGuildCurrency().m_tradeMoney.ToString();
        }

        /// <summary>
        /// Runs once the bound fields are set. It creates the log pool, instantiates the revocation
        /// confirm prefab under its dummy and creates that prefab's controllers before reading its
        /// controller component, then wires every listener. The dropdown and input listeners are
        /// added with AddListener, so running this a second time would attach each of them again.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // The pool and its creation hook have to exist before EditPurchaseOrder first refills
            // the log scroll rect.
            CreateLogTextListPool();

            var asset = GetAssetInContainer("GuildTradeOrderRevocationConfirm") as GameObject;
            var revocationConfirmObj = GameObject.Instantiate(asset);   
            // SetParent with false keeps the instance's local layout under the dummy rather than
            // its world position.
            revocationConfirmObj.transform.SetParent(GuildTradeOrderRevocationConfirmDummy.transform, false);
            UnityUtil.SetGameObjectActive(revocationConfirmObj, false);
            // Controllers are created on the new object before GetComponent, so the revocation
            // controller can be fetched on the next line.
            PrefabControllerCreater.CreateAllControllers(revocationConfirmObj);
            this.m_guildTradeOrderRevocationConfirmUIController = revocationConfirmObj.GetComponent<GuildTradeOrderRevocationConfirmUIController>();

            this.SetButtonClickListener("CloseButton", OnCloseButtonClick);
            this.SetButtonClickListener("YesButton", OnYesButtonClick);
            this.SetButtonClickListener("RevocationButton", OnRevocationButtonClick);

            this.SetButtonClickListener("TitleDetailInfoButton", OnTitleDetailButtonClick);
            this.SetButtonClickListener("TitleDetailInfoCloseButton", OnTitleDetailCloseButtonClick);
            this.SetButtonClickListener("TaxDetailInfoButton", OnTaxDetailButtonClick);
            this.SetButtonClickListener("TaxDetailInfoCloseButton", OnTaxDetailCloseButtonClick);

            //购入面板相关响应
            this.ChooseItemDropdownButton.onValueChanged.AddListener(OnCreatePurchaeOrder_ChooseItemDropdownClick);
            // Purchase-create buttons have separate click and long-press handlers. The edit and
            // transport buttons below reuse their click handler for long press, so each long-press
            // callback steps by one, just as a click does.
            this.SetButtonClickListener("PurchaseNumberAddButton", OnCreatePurchaseOrder_PurchaseNumberAddButtonClick);
            this.SetButtonLongPressingListener("PurchaseNumberAddButton", OnCreatePurchaseOrder_PurchaseNumberAddButtonLongPressing);
            this.SetButtonClickListener("PurchaseNumberSubtractButton", OnCreatePurchaseOrder_PurchaseNumberSubtractButtonClick);
            this.SetButtonLongPressingListener("PurchaseNumberSubtractButton", OnCreatePurchaseOrder_PurchaseNumberSubtractButtonLongPressing);
            
            this.SetButtonClickListener("PurchasePriceAddButton", OnCreatePurchaseOrder_PurchasePriceAddButtonClick);
            this.SetButtonLongPressingListener("PurchasePriceAddButton", OnCreatePurchaseOrder_PurchasePriceAddButtonLongPressing);
            this.SetButtonClickListener("PurchasePriceSubtractButton", OnCreatePurchaseOrder_PurchasePriceSubtractButtonClick);
            this.SetButtonLongPressingListener("PurchasePriceSubtractButton", OnCreatePurchaseOrder_PurchasePriceSubtractButtonLongPressing);

            // The amount is checked on every change, while the price is checked once when editing
            // ends.
            this.PurchaseNumberInputText.onValueChanged.AddListener(OnCreatePurchaseOrder_AmountInput);
            this.PurchasePriceValueInputText.onEndEdit.AddListener(OnCreatePurchaseOrder_PriceInput);

            //编辑面板相关响应
            this.SetButtonClickListener("MGPurchaseNumberAddButton", OnEditPurchaseOrder_PurchaseNumberAddButtonClick);
            // Long press on the modify-mode buttons calls the same handler as a click.
            this.SetButtonLongPressingListener("MGPurchaseNumberAddButton", OnEditPurchaseOrder_PurchaseNumberAddButtonClick);
            this.SetButtonClickListener("MGPurchaseNumberSubtractButton", OnEditPurchaseOrder_PurchaseNumberSubtractButtonClick);
            this.SetButtonLongPressingListener("MGPurchaseNumberSubtractButton", OnEditPurchaseOrder_PurchaseNumberSubtractButtonClick);

            this.SetButtonClickListener("MGPurchasePriceAddButton", OnEditPurchaseOrder_PurchasePriceAddButtonClick);
            this.SetButtonLongPressingListener("MGPurchasePriceAddButton", OnEditPurchaseOrder_PurchasePriceAddButtonClick);
            this.SetButtonClickListener("MGPurchasePriceSubtractButton", OnEditPurchaseOrder_PurchasePriceSubtractButtonClick);
            this.SetButtonLongPressingListener("MGPurchasePriceSubtractButton", OnEditPurchaseOrder_PurchasePriceSubtractButtonClick);

            // Same split as in create mode: the amount uses onValueChanged and the price uses
            // onEndEdit.
            this.MGPurchaseNumberInputText.onValueChanged.AddListener(OnEditPurchaseOrder_AmountInput);
            this.MGPurchasePriceInputText.onEndEdit.AddListener(OnEditPurchaseOrder_PriceInput);
            
            //订单面板相关响应
            this.TransportPortDropdownButton.onValueChanged.AddListener(OnCreateTransportOrder_TransportDropdownClick);

            // Transport count buttons also reuse the click handler for long press.
            this.SetButtonClickListener("TransportNumberAddButton", OnCreateTransportOrder_TransportNumberAddButtonClick);
            this.SetButtonLongPressingListener("TransportNumberAddButton", OnCreateTransportOrder_TransportNumberAddButtonClick);
            this.SetButtonClickListener("TransportNumberSubtractButton", OnCreateTransportOrder_TransportNumberSubtractButtonClick);
            this.SetButtonLongPressingListener("TransportNumberSubtractButton", OnCreateTransportOrder_TransportNumberSubtractButtonClick);

            // The transport amount is checked only when editing ends.
            this.TransportNumberInputText.onEndEdit.AddListener(OnCreateTransportOrer_AmountInput);

            //金钱栏
            this.SetButtonClickListener("AddTradeMoneyBtn", OnAddTradeMoneyBtnClick);
        }

        private void CreateLogTextListPool()
        {
            // The created-object hook is attached before CreatePools, so any object made while the
            // pools are created is also set up as a log row.
            this.PurchaseOrderTransportLogTextObjPool.EventOnPoolObjectCreated += OnPoolObjectCreated;
            this.PurchaseOrderTransportLogTextObjPool.CreatePools();
        }

        private void RefreshTransportSpaceInfo()
        {
            // The limits object is reused between calls. Only its fields are refreshed.
            if (this.m_transportMaxData == null)
            {
                this.m_transportMaxData = new TransportMaxCountData();
            }

            // Capacity depends on the selected port, so a change of port can change
            // MaxStorageCount and MaxCount.
            m_transportMaxData.MaxShipSpace = TradeUIHelper.GetGuildTradePortShipCapacity(m_guildTradePortExtraInfoList[m_curDropIndex].m_solarSystemId);
            var singleItemTransportSize = TradeUIHelper.GetSingleItemOccupySize(m_guildTradePurchaseInfo.m_configId, m_guildTradePurchaseInfo.m_itemType);
            m_transportMaxData.MaxOwnCount = TradeUIHelper.GetGuildTradeItemOwnNum(StoreItemType.StoreItemType_Normal, m_guildTradePurchaseInfo.m_configId);
            m_transportMaxData.MaxPurchaseCount = m_guildTradePurchaseInfo.m_count;
            m_transportMaxData.MaxStorageCount = TradeUIHelper.GetMaxTransportNumBySpace(singleItemTransportSize, m_transportMaxData.MaxShipSpace);
            // MaxCount is the least of owned stock, order count and what fits in the ship. Owning
            // 30, an order of 20 and space for 25 give 20.
            m_transportMaxData.MaxCount = Mathf.Min(new int[] { m_transportMaxData.MaxOwnCount, m_transportMaxData.MaxPurchaseCount, m_transportMaxData.MaxStorageCount });
        }

        /// <summary>
        /// 更新差价百分比颜色
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="percent"></param>
        private void UpdatePricePercentageColor(CommonUIStateController ctrl, int percent)
        {
            // The colour follows the sign only: above zero is Red, below zero is Green, and zero
            // is Normal. UpdateModificationGroup passes the change in total cost, so an order made
            // more expensive shows Red.
            if (percent == 0)
            {
                ctrl.SetToUIStateExtra("Normal", false, true);
            }
            else if (percent > 0)
            {
                ctrl.SetToUIStateExtra("Red", false, true);
            }
            else
            {
                ctrl.SetToUIStateExtra("Green", false, true);
            }
        }

        /// <summary>
        /// 更新standardPrice颜色
        /// </summary>
        /// <param name="price"></param>
        private void UpdateStandardPriceColor(CommonUIStateController ctrl, int price)
        {
            // The reverse of UpdatePricePercentageColor: a percent at or above standard, including
            // 0%, shows Green, and a percent below shows Red.
            if (price >= 0)
            {
                //绿色
                ctrl.SetToUIStateExtra("Green", false, true);
            }
            else
            {
                //红色
                ctrl.SetToUIStateExtra("Red", false, true);
            }
        }

        /// <summary>
        /// 构建交付港口下拉列表
        /// </summary>
        private void BuildTransportDropDown()
        {
            var destinationPortNamelist = new List<string>();

            // Option i is the name of port i. The same index later selects the port for capacity,
            // location text and the confirm event.
            for (int i = 0; i < m_guildTradePortExtraInfoList.Count; i++)
            {
                var portInfo = m_guildTradePortExtraInfoList[i];
                destinationPortNamelist.Add(TradeUIHelper.GetTradePortName(portInfo.m_solarSystemId));
            }

            this.TransportPortDropdownButton.ClearOptions();
            this.TransportPortDropdownButton.AddOptions(destinationPortNamelist);
            this.TransportPortDropdownButton.RefreshShownValue();
            // Setting value after the rebuild can raise onValueChanged.
            // OnCreateTransportOrder_TransportDropdownClick ignores it when the index equals
            // m_curDropIndex, which CreateTransportOrder has already set to 0.
            this.TransportPortDropdownButton.value = m_curDropIndex;

            // With a single port there is nothing to choose, so the dropdown is disabled and its
            // arrow is set to OnlyOne. Otherwise it is enabled again, in case an earlier call
            // disabled it.
            if (this.TransportPortDropdownButton.options.Count == 1)
            {
                this.TransportPortDropdownArrowUIStateCtrl.SetToUIStateExtra("OnlyOne", false, true);
                this.TransportPortDropdownButton.interactable = false;
            }
            else
            {
                this.TransportPortDropdownButton.interactable = true;
                this.TransportPortDropdownArrowUIStateCtrl.SetToUIStateExtra("Down", false, true);
            }
        }

        /// <summary>
        /// Returns 0 when the amount is acceptable, or otherwise a StringTableId value for the tip.
        /// Negatives fail first, then amounts over the configured guild purchase count limit, then
        /// cost. Cost is amount * m_purchasePrice, minus the stored order's value when
        /// m_guildTradePurchaseInfo is set, so in modify mode only the extra has to be covered.
        /// With trade money 500, an order of 10 at 100 raised to 14 gives 1400 - 1000 = 400, which
        /// passes. Zero is accepted.
        /// </summary>
        private int CheckOrderAmount(long amount)
        {
            var maxNum = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_GuildPurchaseItemCountLimit).Value;
            if (amount < 0)
            {
                return (int)StringTableId.StringTableId_GuildTradeOrderAmountLowerThanMin;
            }
            else if (amount > maxNum)//最大拍卖数量
            {
                return (int)StringTableId.StringTableId_GuildTradeOrderAmountOverThanMax;
            }
            else
            {
                ulong money = (ulong)(amount * this.m_purchasePrice);
                var guild = PlayerCtx.GetLBGuild();
                var chaxu = (long)money;

                if (m_guildTradePurchaseInfo != null)
                {
                    chaxu = (long)money - (m_guildTradePurchaseInfo.m_price * m_guildTradePurchaseInfo.m_count);
                }
                if (chaxu > (long)guild.GetGuildCurrency().m_tradeMoney)
                {
                    return (int)StringTableId.StringTableId_GuildTradeOrderAmountOverThanOwnMoney;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Returns the largest amount the money allows at the current price, capped by the
        /// configured count limit. In modify mode the stored order's value is first added back to
        /// trade money. With money 500, an order of 10 at 100 and a price of 100, the result is
        /// (500 + 1000) / 100 = 15. At price 0 there is nothing to divide by, so the current count
        /// is returned. The input handlers use this to clamp a failed amount.
        /// </summary>
        private long GetOrderMaxAmount()
        {
            var guild = PlayerCtx.GetLBGuild();
            ulong count = 0;
            ulong money = guild.GetGuildCurrency().m_tradeMoney;

            if (this.m_purchasePrice == 0)
            {
                return m_purchaseCount;
            }

            // Integer division truncates, so money 500 at price 150 gives 3.
            count = money / (ulong)this.m_purchasePrice;

            ulong total = money;

            if (m_guildTradePurchaseInfo != null)
            {
                total += (ulong)m_guildTradePurchaseInfo.m_count * (ulong)m_guildTradePurchaseInfo.m_price;
                count = total / (ulong)this.m_purchasePrice;
            }

            var maxNum = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_GuildPurchaseItemCountLimit).Value;
            // A count above int.MaxValue cannot go through the int cast below, so the limit is
            // returned directly.
            if (count > 2147483647)
            {
                return maxNum;
            }
            return Mathf.Min((int)count, maxNum);
        }

        /// <summary>
        /// Returns 0 when the price is acceptable, or otherwise a StringTableId value. Negatives
        /// fail first, then prices outside MinPurchasePrice..MaxPurchasePrice, with both ends
        /// allowed. Then m_purchaseCount * price must not exceed trade money plus, in modify mode,
        /// the stored order's value. With money 500 and an order of 10 at 100, raising the price to
        /// 150 gives 1500 against 1500, which passes.
        /// </summary>
        private int CheckOrderPrice(long price)
        {
            if (price < 0)
            {
                return (int)StringTableId.StringTableId_GuildTradeOrderPriceLowerThanMin;
            }
            else if (price < m_guildTradeItemInfo.MinPurchasePrice || price > m_guildTradeItemInfo.MaxPurchasePrice)
            {
                return (int)StringTableId.StringTableId_GuildTradeOrderPriceWrongRange;
            }
            else
            {
                ulong money = (ulong)(this.m_purchaseCount * price);
                var guild = PlayerCtx.GetLBGuild();
                var chaxu = guild.GetGuildCurrency().m_tradeMoney;

                if (m_guildTradePurchaseInfo != null)
                {
                    chaxu += (ulong)m_guildTradePurchaseInfo.m_price * (ulong)m_guildTradePurchaseInfo.m_count;
                }

                if (money > chaxu)
                {
                    return (int)StringTableId.StringTableId_GuildTradeOrderAmountOverThanOwnMoney;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Returns the highest unit price the money allows for the current count, capped by the
        /// item's MaxPurchasePrice. With count 0 it is the smaller of trade money and that maximum.
        /// Otherwise trade money, plus the stored order's value in modify mode, is divided by the
        /// count and truncated. With money 500, an order of 10 at 100 and a count of 10, the result
        /// is 1500 / 10 = 150.
        /// </summary>
        private long GetOrderMaxPrice()
        {
            var guild = PlayerCtx.GetLBGuild();
            if (this.m_purchaseCount == 0)
            {
                return (long)Mathf.Min(guild.GetGuildCurrency().m_tradeMoney, m_guildTradeItemInfo.MaxPurchasePrice);
            }

            var money = guild.GetGuildCurrency().m_tradeMoney;
            ulong total = money;

            if (m_guildTradePurchaseInfo != null)
            {
                total += (ulong)m_guildTradePurchaseInfo.m_count * (ulong)m_guildTradePurchaseInfo.m_price;
            }

            ulong count = (total / (ulong)this.m_purchaseCount);

            return Mathf.Min((int)count, m_guildTradeItemInfo.MaxPurchasePrice);
        }

        private long GetOrderMinPrice()
        {
            // Returns the item's minimum purchase price, or 0 when that minimum is negative.
            return Mathf.Max(0, m_guildTradeItemInfo.MinPurchasePrice);
        }

        /// <summary>
        /// 购入面板价格增加响应事件
        /// </summary>
        /// <param name="uiCtrl"></param>
        private void OnCreatePurchaseOrder_PurchasePriceAddButtonClick(UIControllerBase uiCtrl)
        {
            // The next price is checked before m_purchasePrice changes, so a failed step leaves
            // both state and display as they were and only shows the tip.
            long count1 = this.m_purchasePrice + 1;

            var result = CheckOrderPrice(count1);
            if (result != 0)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId((StringTableId)result);
                return;
            }
               
            m_purchasePrice++;

            // 更新商品信息
            this.UpdateGoodsGroup();
        }

        /// <summary>
        /// 购入面板价格增加响应事件（长按）
        /// </summary>
        /// <param name="uiCtrl"></param>
        private void OnCreatePurchaseOrder_PurchasePriceAddButtonLongPressing(UIControllerBase uiCtrl)
        {
            // Same one-step check and update as the click handler, run once per long-press
            // callback.
            long count1 = this.m_purchasePrice + 1;

            var result = CheckOrderPrice(count1);
            if (result != 0)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId((StringTableId)result);
                return;
            }

            m_purchasePrice++;

            // 更新商品信息
            this.UpdateGoodsGroup();
        }

        /// <summary>
        /// 购入面板价格减少响应事件（长按）
        /// </summary>
        /// <param name="uiCtrl"></param>
        private void OnCreatePurchaseOrder_PurchasePriceSubtractButtonLongPressing(UIControllerBase uiCtrl)
        {
            // The range check rejects prices below MinPurchasePrice, so stepping cannot take the
            // price under the item's minimum.
            long count1 = this.m_purchasePrice - 1;

            var result = CheckOrderPrice(count1);
            if (result != 0)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId((StringTableId)result);
                return;
            }

            m_purchasePrice--;

            // 更新商品信息
            this.UpdateGoodsGroup();
        }

        /// <summary>
        /// 购入面板价格减少响应事件
        /// </summary>
        /// <param name="uiCtrl"></param>
        private void OnCreatePurchaseOrder_PurchasePriceSubtractButtonClick(UIControllerBase uiCtrl)
        {
            // Same rule as the long-press decrement: the step is checked before the price changes.
            long count1 = this.m_purchasePrice - 1;

            var result = CheckOrderPrice(count1);
            if (result != 0)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId((StringTableId)result);
                return;
            }

            m_purchasePrice--;

            // 更新商品信息
            this.UpdateGoodsGroup();
        }

        /// <summary>
        /// 购入面板数量增加响应事件
        /// </summary>
        /// <param name="uiCtrl"></param>
        private void OnCreatePurchaseOrder_PurchaseNumberAddButtonClick(UIControllerBase uiCtrl)
        {
            // Stepping up goes through CheckOrderAmount, so it stops at the configured limit or
            // when trade money runs short.
            long count = m_purchaseCount + 1;

            var result = CheckOrderAmount(count);
            if (result != 0)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId((StringTableId)result);
                return;                
            }

            m_purchaseCount++;

            // 更新商品信息
            this.UpdateGoodsGroup();
        }

        /// <summary>
        /// 购入面板数量增加响应事件(长按)
        /// </summary>
        /// <param name="uiCtrl"></param>
        private void OnCreatePurchaseOrder_PurchaseNumberAddButtonLongPressing(UIControllerBase uiCtrl)
        {
            // Same check as the click handler, run once per long-press callback.
            long count = m_purchaseCount + 1;

            var result = CheckOrderAmount(count);
            if (result != 0)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId((StringTableId)result);
                return;
            }

            m_purchaseCount++;

            // 更新商品信息
            this.UpdateGoodsGroup();
        }

        /// <summary>
        /// 购入面板数量减少响应事件
        /// </summary>
        /// <param name="uiCtrl"></param>
        private void OnCreatePurchaseOrder_PurchaseNumberSubtractButtonClick(UIControllerBase uiCtrl)
        {
            // Stepping down from 0 tries -1, which fails with the below-minimum tip, so the count
            // stays at 0.
            long count = m_purchaseCount - 1;

            var result = CheckOrderAmount(count);
            if (result != 0)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId((StringTableId)result);
                return;
            }

            m_purchaseCount--;

            // 更新商品信息
            this.UpdateGoodsGroup();
        }

        /// <summary>
        /// 购入面板数量减少响应事件(长按)
        /// </summary>
        /// <param name="uiCtrl"></param>
        private void OnCreatePurchaseOrder_PurchaseNumberSubtractButtonLongPressing(UIControllerBase uiCtrl)
        {
            // Same check as the click handler, so the count cannot go below 0.
            long count = m_purchaseCount - 1;

            var result = CheckOrderAmount(count);
            if (result != 0)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId((StringTableId)result);
                return;
            }

            m_purchaseCount--;

            // 更新商品信息
            this.UpdateGoodsGroup();
        }

        /// <summary>
        /// 购入面板购入道具下拉框响应事件
        /// </summary>
        /// <param name="index"></param>
        private void OnCreatePurchaeOrder_ChooseItemDropdownClick(int index)
        {
            // Choosing the current item again returns early, so the working price and count are
            // kept.
            if (m_curDropIndex == index)
            {
                return;
            }

            m_curDropIndex = index;

            // A different item resets the price to its own standard purchase price and the count
            // to 0, because the checks now use that item's price range.
            m_guildTradeItemInfo = TradeUIHelper.GetGuildTradeItemInfo(StoreItemType.StoreItemType_Normal, m_itemConfigList[m_curDropIndex].ID);
            this.UpdateItemInfo(this.m_itemConfigList[m_curDropIndex]);
            
            m_purchasePrice = m_guildTradeItemInfo.PurchasePrice;
            m_purchaseCount = 0;

            // 更新商品信息
            this.UpdateGoodsGroup();
        }

        /// <summary>
        /// 编辑订单面板价格增加响应事件
        /// </summary>
        /// <param name="uiCtrl"></param>
        private void OnEditPurchaseOrder_PurchasePriceAddButtonClick(UIControllerBase uiCtrl)
        {
            // Modify-mode steps use the same checks as the create panel and redraw the
            // modification group. CheckOrderPrice adds the stored order's value to the money here.
            long count1 = this.m_purchasePrice + 1;

            var result = CheckOrderPrice(count1);
            if (result != 0)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId((StringTableId)result);
                return;
            }

            m_purchasePrice++;

            // 更新商品信息
            this.UpdateModificationGroup();
        }

        /// <summary>
        /// 编辑订单面板价格减少响应事件
        /// </summary>
        /// <param name="uiCtrl"></param>
        private void OnEditPurchaseOrder_PurchasePriceSubtractButtonClick(UIControllerBase uiCtrl)
        {
            // A rejected step leaves the price and the group unchanged.
            long count1 = this.m_purchasePrice - 1;

            var result = CheckOrderPrice(count1);
            if (result != 0)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId((StringTableId)result);
                return;
            }

            m_purchasePrice--;

            // 更新商品信息
            this.UpdateModificationGroup();
        }

        /// <summary>
        /// 编辑订单面板数量增响应事件
        /// </summary>
        /// <param name="uiCtrl"></param>
        private void OnEditPurchaseOrder_PurchaseNumberAddButtonClick(UIControllerBase uiCtrl)
        {
            // CheckOrderAmount subtracts the stored order's value here, so only the extra cost
            // counts against trade money.
            long count = m_purchaseCount + 1;

            var result = CheckOrderAmount(count);
            if (result != 0)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId((StringTableId)result);
                return;
            }

            m_purchaseCount++;

            // 更新商品信息
            this.UpdateModificationGroup();
        }

        /// <summary>
        /// 编辑订单面板数量减少响应事件
        /// </summary>
        /// <param name="uiCtrl"></param>
        private void OnEditPurchaseOrder_PurchaseNumberSubtractButtonClick(UIControllerBase uiCtrl)
        {
            // Stepping below 0 is rejected with the below-minimum tip.
            long count = m_purchaseCount - 1;

            var result = CheckOrderAmount(count);
            if (result != 0)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId((StringTableId)result);
                return;
            }

            m_purchaseCount--;

            // 更新商品信息
            this.UpdateModificationGroup();
        }

        /// <summary>
        /// 编辑订单面板数量写入事件
        /// </summary>
        /// <param name="text"></param>
        private void OnEditPurchaseOrder_AmountInput(string text)
        {
            // When the check fails, an amount over the limit or over budget is replaced by
            // GetOrderMaxAmount, while a negative entry keeps the previous count. The field is
            // rewritten in both cases, and because it listens on onValueChanged, that rewrite runs
            // this handler again with the kept value. Text that does not parse, such as an emptied
            // field, only logs an error.
            long amount = 0;
            if(long.TryParse(text, out amount))
            {
                var result = CheckOrderAmount(amount);
                if (result != 0)
                {
                    if (result != (int)StringTableId.StringTableId_GuildTradeOrderAmountLowerThanMin)
                    {
                        m_purchaseCount = GetOrderMaxAmount();
                    }
                    this.MGPurchaseNumberInputText.text = m_purchaseCount.ToString();

                    TipWindowUITask.ShowTipWindowWithStringTableId((StringTableId)result);
                    return;
                }

                m_purchaseCount = amount;

                // 更新商品信息
                this.UpdateModificationGroup();
            }
            else
            {
                Debug.LogError("GuildTradeOrderEditUIController.OnEditPurchaseOrder_AmountInput Error ! Invalid Input");
            }            
        }

        /// <summary>
        /// 编辑面板价格写入事件
        /// </summary>
        /// <param name="text"></param>
        private void OnEditPurchaseOrder_PriceInput(string text)
        {
            // A failed price is clamped to GetOrderMaxPrice only when it is not negative and is at
            // least MinPurchasePrice, meaning it was too high or cost too much. A negative or
            // too-low entry keeps the previous price. UpdateModificationGroup then writes the kept
            // value back into the field. With a maximum of 300 and money allowing 150, an entry of
            // 200 becomes 150.
            long price = 0;
            if(long.TryParse(text, out price))
            {
                var result = CheckOrderPrice(price);
                if (result != 0)
                {
                    if (result != (int)StringTableId.StringTableId_GuildTradeOrderPriceLowerThanMin)
                    {
                        if (price >= m_guildTradeItemInfo.MinPurchasePrice)
                        {
                            m_purchasePrice = GetOrderMaxPrice();
                        }
                    }

                    this.UpdateModificationGroup();
                    TipWindowUITask.ShowTipWindowWithStringTableId((StringTableId)result);
                    return;
                }

                m_purchasePrice = price;

                this.UpdateModificationGroup();
            }
            else
            {
                // Text that is not a number is replaced by the current price before the
                // invalid-price tip is shown.
                this.MGPurchasePriceInputText.text = m_purchasePrice.ToString();
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildTradeEditOrderInvalidPrice);
            }
        }        

        private int CheckTransportCount(int count)
        {
            // Returns 0 for counts in 0..MaxCount inclusive, and the below-minimum tip for
            // negatives. For counts above MaxCount it returns the tip for the limit MaxCount came
            // from, testing owned stock, then order count, then ship space. When limits are equal
            // the earlier test wins, so stock 20 and order 20 report the stock tip. -1 is returned
            // only when MaxCount matches none of them.
            if (count >= 0 && count <= m_transportMaxData.MaxCount)
            {
                return 0;
            }
            if (count < 0)
            {
                return (int)StringTableId.StringTableId_GuildTradeTransportAmountLowerThanMin;
            }

            if (m_transportMaxData.MaxCount == m_transportMaxData.MaxOwnCount)
            {
                return (int)StringTableId.StringTableId_GuildTradeTransportAmountOverThanOwn;
            }
            if(m_transportMaxData.MaxCount == m_transportMaxData.MaxPurchaseCount)
            {
                return (int)StringTableId.StringTableId_GuildTradeTransportAmountOverThanOrder;
            }
            if(m_transportMaxData.MaxCount == m_transportMaxData.MaxStorageCount)
            {
                return (int)StringTableId.StringTableId_GuildTradeTransportAmounyOverThanSpace;
            }

            return -1;
        }

        private void OnCreateTransportOrder_TransportNumberAddButtonClick(UIControllerBase uiCtrl)
        {
            // The new count is checked first, so a rejected step leaves m_transportNum and the
            // display unchanged.
            int count = m_transportNum + 1;
            var result = CheckTransportCount(count);
            if (result != 0)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId((StringTableId)result);
                return;
            }

            m_transportNum++;
            this.UpdateTranportGroup();
        }

        private void OnCreateTransportOrder_TransportNumberSubtractButtonClick(UIControllerBase uiCtrl)
        {
            // Stepping down from 0 is rejected with the below-minimum tip.
            int count = m_transportNum - 1;
            var result = CheckTransportCount(count);
            if (result != 0)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId((StringTableId)result);
                return;
            }

            m_transportNum--;
            this.UpdateTranportGroup();
        }

        private void OnCreateTransportOrder_TransportDropdownClick(int index)
        {
            // Repeating the current port returns early. A different port changes capacity, so the
            // limits are recomputed before the group is redrawn.
            if(m_curDropIndex == index)
            {
                return;
            }

            m_curDropIndex = index;
            this.RefreshTransportSpaceInfo();
            this.UpdateTranportGroup();
        }

        private void OnCreateTransportOrer_AmountInput(string text)
        {
            int count = 0;
            // A count above the limit is clamped to MaxCount, and a negative one keeps the
            // previous count; in both cases only the field is rewritten before the tip. With
            // MaxCount 20, an entry of 35 becomes 20. Text that is not a number restores the
            // field, shows the invalid-amount tip and logs an error.
            if(int.TryParse(text, out count))
            {
                var result = CheckTransportCount(count);
                if (result != 0)
                {
                    if (result != (int)StringTableId.StringTableId_GuildTradeTransportAmountLowerThanMin)
                    {
                        m_transportNum = m_transportMaxData.MaxCount;
                    }

                    this.TransportNumberInputText.text = m_transportNum.ToString();
                    
                    TipWindowUITask.ShowTipWindowWithStringTableId((StringTableId)result);
                    return;
                }

                m_transportNum = count;

                this.UpdateTranportGroup();
            }
            else
            {
                this.TransportNumberInputText.text = m_transportNum.ToString();
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildTradeTransportInvalidAmount);
                Debug.LogError("GuildTradeOrderEditUIController.OnCreateTransportOrer_AmountInput Error ! Invalid Input");
            }
        }

        private void OnAddTradeMoneyBtnClick(UIControllerBase ctrl)
        {
            //记录数据
            if (this.EventOnAddTradeMoneyBtnClick != null)
            {
                GuildTradeOrderEditUITask.GuildTradeOrderInfo orderInfo = new GuildTradeOrderEditUITask.GuildTradeOrderInfo();
                orderInfo.m_editMode = this.m_editMode;
                orderInfo.m_curDropdownIndex = this.m_curDropIndex;
                orderInfo.m_amount = (ulong)this.m_purchaseCount;
                orderInfo.m_price = (ulong)this.m_purchasePrice;
                this.EventOnAddTradeMoneyBtnClick(orderInfo);
            }
        }

        private void OnCreatePurchaseOrder_AmountInput(string text)
        {
            long amount = 0;
            // Same clamping as the modify-mode amount handler, but it redraws the goods group on
            // success. Because the field listens on onValueChanged, emptying it fails to parse and
            // logs an error without changing m_purchaseCount.
            if (long.TryParse(text, out amount))
            {
                var result = CheckOrderAmount(amount);
                if (result != 0)
                {
                    if (result != (int)StringTableId.StringTableId_GuildTradeOrderAmountLowerThanMin)
                    {
                        m_purchaseCount = GetOrderMaxAmount();
                    }
                    this.PurchaseNumberInputText.text = m_purchaseCount.ToString();

                    TipWindowUITask.ShowTipWindowWithStringTableId((StringTableId)result);
                    return;
                }

                m_purchaseCount = amount;

                // 更新商品信息
                this.UpdateGoodsGroup();
            }
            else
            {
                Debug.LogError("GuildTradeOrderEditUIController.OnCreatePurchaseOrder_AmountInput Error ! Invalid Input");
            }
        }

        private void OnCreatePurchaseOrder_PriceInput(string text)
        {
            int price = 0;
            // Parses as int rather than long, so text beyond the int range goes to the
            // invalid-price branch. A failed entry at or above MinPurchasePrice becomes
            // GetOrderMaxPrice, a lower one keeps the old price, and UpdateGoodsGroup writes the
            // kept value back into the field.
            if (int.TryParse(text, out price))
            {
                var result = CheckOrderPrice(price);
                if (result != 0)
                {
                    if (result != (int)StringTableId.StringTableId_GuildTradeOrderPriceLowerThanMin)
                    {
                        if (price >= m_guildTradeItemInfo.MinPurchasePrice)
                        {
                            m_purchasePrice = GetOrderMaxPrice();
                        }
                    }

                    this.UpdateGoodsGroup();
                    TipWindowUITask.ShowTipWindowWithStringTableId((StringTableId)result);
                    return;
                }

                m_purchasePrice = price;

                this.UpdateGoodsGroup();
            }
            else
            {
                this.PurchasePriceValueInputText.text = m_purchasePrice.ToString();
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildTradeEditOrderInvalidPrice);
                Debug.LogError("GuildTradeOrderEditUIController.OnCreatePurchaseOrder_PriceInput Error ! Invalid Input");
            }
        }

        private void OnLogTextItemFill(UIControllerBase uiCtrl)
        {
            // Fill callback for a recycled log row. The row's item index picks the log entry, and
            // a null list or an index outside it leaves the row unchanged.
            var tempCtrl = uiCtrl as GuildTradePurchaseOrderTransportLogListItemUIController;
            var tempindex = tempCtrl.GetItemIndex();
                        
            if (this.m_guildTradePurchaseOrderTransportLogInfoList != null && tempindex >= 0 && tempindex < this.m_guildTradePurchaseOrderTransportLogInfoList.Count)
            {
                tempCtrl.UpdateLogInfo(this.m_guildTradePurchaseOrderTransportLogInfoList[tempindex]);
            }
        }

        private void OnPoolObjectCreated(string name, GameObject obj)
        {
            // Only objects from the LogText pool are set up. Init runs before the fill callback is
            // registered.
            if (name == LogTextItemPoolName)
            {
                var ctrl = obj.GetComponent<GuildTradePurchaseOrderTransportLogListItemUIController>();
                ctrl.Init();

                ctrl.RegisterItemNeedFillEvent(OnLogTextItemFill);
            }
        }

        private void OnCloseButtonClick(UIControllerBase uiCtrl)
        {
            // Closing is handled by the event listener; this controller changes no state here.
            Debug.Log("GuildTradeOrderEditUIController:OnCloseButtonClick");

            if (this.EventOnOrderEditCloseButtonClick != null)
            {
                this.EventOnOrderEditCloseButtonClick();
            }
        }

        private void OnRevocationButtonClick(UIControllerBase uiCtrl)
        {
            // Revocation applies only to an existing order, so other modes ignore the button. The
            // listener receives the order being modified.
            if (m_editMode != GuildTradeOrderEditUITask.GuildTradeOrderEditMode.ModifyPurchaseOrder)
            {
                return;
            }

            if (this.EventOnDeletePurchaseOrderYesButtonClick != null)
            {
                this.EventOnDeletePurchaseOrderYesButtonClick(m_guildTradePurchaseInfo);
            }
        }

        private void OnTitleDetailButtonClick(UIControllerBase uiCtrl)
        {
            if (this.EventOnTitleDetailButtonClick != null)
            {
                // Passes the mode with true, the same pair
                // GetTitleDetailInfoPanelShowOrHideProcess takes.
                this.EventOnTitleDetailButtonClick(this.m_editMode, true);
            }
        }

        private void OnTitleDetailCloseButtonClick(UIControllerBase uiCtrl)
        {
            if (this.EventOnTitleDetailCloseButtonClick != null)
            {
                // Passes the mode with false for closing.
                this.EventOnTitleDetailCloseButtonClick(this.m_editMode, false);
            }
        }

        private void OnTaxDetailButtonClick(UIControllerBase uiCtrl)
        {
            if (this.EventOnTaxDetailButtonClick != null)
            {
                // Passes true to open the tax panel. The close handler below passes false.
                this.EventOnTaxDetailButtonClick(true);
            }
        }

        private void OnTaxDetailCloseButtonClick(UIControllerBase uiCtrl)
        {
            if (this.EventOnTaxDetailCloseButtonClick != null)
            {
                this.EventOnTaxDetailCloseButtonClick(false);
            }
        }

        private void OnYesButtonClick(UIControllerBase uiCtrl)
        {
            Debug.Log("GuildTradeOrderEditUIController:OnYesButtonClick");

            // Raises the confirm event for the current mode with the working values. Create mode
            // sends the selected item's config ID, the price and the count. Modify mode sends the
            // original order with the new price and count. Transport mode sends the selected port,
            // the order and m_transportNum.
            switch (m_editMode)
            {
                case GuildTradeOrderEditUITask.GuildTradeOrderEditMode.CreatePurchaseOrder:
                    if (this.EventOnCreatePurchaseOrderYesButtonClick != null)
                    {
                        this.EventOnCreatePurchaseOrderYesButtonClick(m_itemConfigList[m_curDropIndex].ID, m_purchasePrice, (ulong)m_purchaseCount);
                    }
                    break;

                case GuildTradeOrderEditUITask.GuildTradeOrderEditMode.ModifyPurchaseOrder:
                    if (this.EventOnEditPurchaseOrderYesButtonClick != null)
                    {
                        this.EventOnEditPurchaseOrderYesButtonClick(m_guildTradePurchaseInfo, m_purchasePrice, (ulong)m_purchaseCount);
                    }
                    break;

                case GuildTradeOrderEditUITask.GuildTradeOrderEditMode.CreateTransportOrder:
                    if (this.EventOnCreateTransportOrderYesButtonClick != null)
                    {
                        this.EventOnCreateTransportOrderYesButtonClick(m_guildTradePortExtraInfoList[m_curDropIndex], m_guildTradePurchaseInfo, m_transportNum);
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Raised with no arguments when the close button is clicked.
        /// </summary>
        public event Action EventOnOrderEditCloseButtonClick;

        /// <summary>
        /// Arguments are the item config ID, unit price and count.
        /// </summary>
        public event Action<int, long, ulong> EventOnCreatePurchaseOrderYesButtonClick;
        /// <summary>
        /// Arguments are the original order, the new unit price and the new count.
        /// </summary>
        public event Action<GuildTradePurchaseInfo, long, ulong> EventOnEditPurchaseOrderYesButtonClick;
        /// <summary>
        /// Raised by the revocation button in modify mode only, with the order to delete.
        /// </summary>
        public event Action<GuildTradePurchaseInfo> EventOnDeletePurchaseOrderYesButtonClick;

        /// <summary>
        /// Carries the working values so the panel can be restored after the money panel.
        /// </summary>
        public event Action<GuildTradeOrderEditUITask.GuildTradeOrderInfo> EventOnAddTradeMoneyBtnClick;

        /// <summary>
        /// Arguments are the current mode and true.
        /// </summary>
        public event Action<GuildTradeOrderEditUITask.GuildTradeOrderEditMode, bool> EventOnTitleDetailButtonClick;    

        public event Action<GuildTradeOrderEditUITask.GuildTradeOrderEditMode, bool> EventOnTitleDetailCloseButtonClick;

        /// <summary>
        /// Argument is true when opening the tax panel.
        /// </summary>
        public event Action<bool> EventOnTaxDetailButtonClick;

        public event Action<bool> EventOnTaxDetailCloseButtonClick;

        /// <summary>
        /// Arguments are the destination port, the source purchase order and the count to ship.
        /// </summary>
        public event Action<GuildTradePortExtraInfo, GuildTradePurchaseInfo, int> EventOnCreateTransportOrderYesButtonClick;

        /// <summary>
        /// Reads GameManager.Instance.PlayerContext again on each access and casts it with as, so a
        /// context of another type yields null.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

    }
}
