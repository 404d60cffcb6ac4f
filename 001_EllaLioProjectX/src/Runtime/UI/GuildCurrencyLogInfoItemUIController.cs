/*
 * Fills one row of a scrolling guild currency log list from a GuildCurrencyLogInfo record.
 * OnBindFiledsCompleted fetches the ScrollItemBaseUIController on the same game object, so it has
 * to run before Init, RegisterItemNeedFillEvent or GetItemIndex, which all forward to that
 * controller. UpdateLogItem uses the row's list index for background striping. It looks up the log
 * type's config row and uses it to colour the amount and to drive two switches: one picks the name
 * shown, the other the value formatted into the description. The player context from GameManager
 * decides whether an entry belongs to the local player.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Controller for a single log row; m_scrollCtrl links it to the list that positions the rows
    /// and asks them to be refilled.
    /// </summary>
    public sealed class GuildCurrencyLogInfoItemUIController : UIControllerBase
    {
        /// <summary>
        /// Not auto-bound like the fields below; it is assigned in OnBindFiledsCompleted from the
        /// same game object.
        /// </summary>
        public ScrollItemBaseUIController m_scrollCtrl;
        /// <summary>
        /// Binds the same "./AlterationText" path as AlterationText, so the colour states set
        /// through this controller act on the amount text node.
        /// </summary>
        [AutoBind("./AlterationText", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController LogTextCommonUIStateController;
        [AutoBind("./SurplusText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SurplusText;
        [AutoBind("./AlterationText", AutoBindAttribute.InitState.NotInit, false)]
        public Text AlterationText;
        [AutoBind("./ProjectText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ProjectText;
        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NameText;
        [AutoBind("./TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TimeText;
        /// <summary>
        /// The "./" path binds the row's own root, whose states switch the row background.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController GuildCurrencyLogInfoItemUIPrefabCommonUIStateController;

        /// <summary>
        /// Writes every text field of the row from logInfo, so a recycled row is fully overwritten
        /// on each call. The config row fetched by type must exist, because its IsPayments,
        /// GuildCurrencyLogType and DescStrKey are read without a check.
        /// </summary>
        public void UpdateLogItem(GuildCurrencyLogInfo logInfo)
        {
            // An even ItemIndex gives true and the "Bg" state; for example, index 0 gives "Bg", 1
            // gives "NoBg" and 2 gives "Bg", which produces alternating stripes.
            var isOdd = ((m_scrollCtrl.ItemIndex % 2) == 0);
            GuildCurrencyLogInfoItemUIPrefabCommonUIStateController.SetToUIStateExtra(isOdd ? "Bg" : "NoBg", false, false);
            TimeText.text = StringFormatUtil.GetDateStringFromDateTime(logInfo.m_time);
            // Only positive amounts get an explicit plus: 50 shows "+50", -30 already carries its
            // sign as "-30", and 0 shows "0" with no sign.
            AlterationText.text = logInfo.m_changeCount > 0 ? "+" + logInfo.m_changeCount.ToString() : logInfo.m_changeCount.ToString();
            SurplusText.text = logInfo.m_currBalance.ToString();
            // The config is keyed by the integer value of m_type. Both switches below branch on
            // the config's GuildCurrencyLogType field, not on m_type directly.
            var logTypeConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildCurrencyLogTypeInfo((int)logInfo.m_type);
            // The "as" cast gives null when the context is another type or absent, and the colour
            // then falls through to the red/green branch.
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The local player's own entries get the "Yello" state whatever their direction; other
            // entries are "Red" for payments and "Green" otherwise.
            if (playerContext != null && logInfo.m_gameUserId == playerContext.m_gameUserId)
            {
                LogTextCommonUIStateController.SetToUIStateExtra("Yello", false, false);
            }
            else
            {
                LogTextCommonUIStateController.SetToUIStateExtra(logTypeConfigInfo.IsPayments ? "Red" : "Green", false, false);
            }
            // Invalid and any type not listed keep this empty string, so the name field is cleared
            // for them.
            var nameText = string.Empty;
            switch (logTypeConfigInfo.GuildCurrencyLogType)
            {
                case GuildCurrencyLogType.GuildCurrencyLogType_Invalid:
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyGuildActionIncome:
                    // Some income types show a fixed localized department label instead of the
                    // operator's name.
                    nameText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildJointSecurityServiceDepartment, new object[0]);
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyDonateIncome:
                    nameText = logInfo.m_operatorName;
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyGuildGiftBagIncome:
                    nameText = logInfo.m_operatorName;
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyPurchaseOutcome:
                    nameText = logInfo.m_operatorName;
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyGuildTradeOutcome:
                    nameText = logInfo.m_operatorName;
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyGuildProduceSpeedUpOutcome:
                    nameText = logInfo.m_operatorName;
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyTacticalPointOutcome:
                    nameText = logInfo.m_operatorName;
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyGuildRedeployOutcome:
                    nameText = logInfo.m_operatorName;
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyOccupyAintenanceOutcome:
                    nameText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildJointSecurityServiceDepartment, new object[0]);
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyWarOnSovereignOutcome:
                    nameText = logInfo.m_operatorName;
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyProduceOutcome:
                    nameText = logInfo.m_operatorName;
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TacticalPointGuildActionIncome:
                    nameText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildJointSecurityServiceDepartment, new object[0]);
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TacticalPointDonateIncome:
                    nameText = logInfo.m_operatorName;
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TacticalPointLearnOutcome:
                    nameText = logInfo.m_operatorName;
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_InformationPointOccupyIncome:
                    nameText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildJointSecurityServiceDepartment, new object[0]);
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_InformationPointDonateIncome:
                    nameText = logInfo.m_operatorName;
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_InformationPointGuildActionOutcome:
                    nameText = logInfo.m_operatorName;
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyGuildTradePurchaseOrderEditIncome:
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyGuildTradePurchaseOrderEditOutcome:
                    // For purchase order edits, a null or empty operator name falls back to the
                    // transport entity label; otherwise the operator's name is shown.
                    if (string.IsNullOrEmpty(logInfo.m_operatorName))
                    {
                        nameText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildTradeTransportEntity, new object[0]);
                    }
                    else
                    {
                        nameText = logInfo.m_operatorName;
                    }
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyGuildTradePurchaseTransportFailIncome:
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyGuildTradeTransportSucceedIncome:
                    // Transport results show the transport entity label even if an operator name
                    // is present.
                    nameText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildTradeTransportEntity, new object[0]);
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyAllianceCreateOutcome:
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyAllianceNameChangeOutcome:
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyAllianceLogoChangeOutcome:
                    nameText = logInfo.m_operatorName;
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyGuildCompensationOutcome:
                    // A compensation entry with no operator name gets the automatic compensation
                    // label.
                    if (string.IsNullOrEmpty(logInfo.m_operatorName))
                    {
                        nameText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildAutoCompensation, new object[0]);
                    }
                    else
                    {
                        nameText = logInfo.m_operatorName;
                    }
                    break;
                default:
                    break;
            }
            NameText.text = nameText;
            // paramString is the argument for the description's placeholder. It stays empty for
            // types that carry no parameter.
            var paramString = string.Empty;
            switch (logTypeConfigInfo.GuildCurrencyLogType)
            {
                case GuildCurrencyLogType.GuildCurrencyLogType_Invalid:
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyGuildActionIncome:
                    // The m_param > 0 guard leaves the parameter empty for zero or negative values
                    // rather than looking up a config row.
                    if (logInfo.m_param > 0)
                    {
                        // Resolves the guild action's name key and then localizes it through the
                        // default string table.
                        var nameKey = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildActionInfo(logInfo.m_param).NameStrKey;
                        paramString = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(nameKey);
                    }
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyPurchaseOutcome:
                    if (logInfo.m_param > 0)
                    {
                        // The auction item lookup is null-checked. The item type and id then
                        // resolve the item config and its name key, and StringTableManager
                        // localizes the key.
                        var auctionItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAuctionItemInfo(logInfo.m_param);
                        if (auctionItemInfo != null)
                        {
                            var itemConfigData = ClientStoreItemBaseHelper.GetItemConfigData(auctionItemInfo.ItemType, auctionItemInfo.ItemId);
                            var nameKey = ClientStoreItemBaseHelper.GetItemNameStringKey(auctionItemInfo.ItemType, itemConfigData);
                            paramString = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(nameKey);
                        }
                    }
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyGuildTradeOutcome:
                    if (logInfo.m_param > 0)
                    {
                        // Two-step lookup: the black market shop item gives a NormalItemID, and
                        // that normal item supplies the name key.
                        var shopItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBlackMarketShopItemInfo(logInfo.m_param);
                        var normalItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(shopItemInfo.NormalItemID);
                        var nameKey = normalItemInfo.NameStrKey;
                        paramString = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(nameKey);
                    }
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyGuildProduceSpeedUpOutcome:
                    // The raw number is shown as is, with no > 0 guard; a param of 30 becomes
                    // "30", and 0 becomes "0".
                    paramString = logInfo.m_param.ToString();
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyTacticalPointOutcome:
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyGuildRedeployOutcome:
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyOccupyAintenanceOutcome:
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyWarOnSovereignOutcome:
                    if (logInfo.m_param > 0)
                    {
                        // The parameter is treated as a solar system id and turned into its
                        // display name.
                        paramString = CommonLogicUtil.GetSolarSystemName(logInfo.m_param);
                    }
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyProduceOutcome:
                    if (logInfo.m_param > 0)
                    {
                        // Uses the produce template config's name key, localized the same way as
                        // guild actions.
                        var nameKey = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildProduceTempleteInfo(logInfo.m_param).NameStrKey;
                        paramString = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(nameKey);
                    }
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TacticalPointGuildActionIncome:
                    if (logInfo.m_param > 0)
                    {
                        var nameKey = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildActionInfo(logInfo.m_param).NameStrKey;
                        paramString = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(nameKey);
                    }
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_TacticalPointLearnOutcome:
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_InformationPointGuildActionOutcome:
                    if (logInfo.m_param > 0)
                    {
                        var nameKey = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildActionInfo(logInfo.m_param).NameStrKey;
                        paramString = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(nameKey);
                    }
                    break;
                case GuildCurrencyLogType.GuildCurrencyLogType_Max:
                    break;
                default:
                    break;
            }
            var descString = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(logTypeConfigInfo.DescStrKey);
            // string.Format inserts paramString into the localized description. If the description
            // is "Bought {0}" and the param is "Ore", the text becomes "Bought Ore". A description
            // with no placeholder ignores the param.
            ProjectText.text = string.Format(descString, paramString);
        }
        protected override void OnBindFiledsCompleted()
        {
            // The flag is set before the base implementation runs, so the flag is already in place
            // during that call.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // Fetched after the base call. Until this runs, m_scrollCtrl is null, and the
            // scroll-related methods below cannot be used.
            m_scrollCtrl = gameObject.GetComponent<ScrollItemBaseUIController>();
        }
        public void Init(bool careButtonClick = true)
        {
            // Hands this controller to the scroll item so the list can drive it; careButtonClick
            // defaults to true.
            m_scrollCtrl.Init(this, careButtonClick);
        }
        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            // Each call adds one more subscription, so registering the same action twice makes it
            // run twice per fill request.
            m_scrollCtrl.EventOnUIItemNeedFill += action;
        }
        public int GetItemIndex()
        {
            // Returns the index the scroll controller currently holds for this row. UpdateLogItem
            // reads the same value for its striping.
            return m_scrollCtrl.ItemIndex;
        }
    }
}
