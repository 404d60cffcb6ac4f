/*
 * Drives the hangar panel for a destroyed ship. GetMainWidowUIProcess picks which animated state
 * the root state controller plays: PVP detail, PVE detail, buy salvage item, use salvage item, or
 * close. UpdateShipSalavageUI makes the same choice from the same ship and mode and fills that
 * panel's texts and item icons from the player context and config data. OnBindFiledsCompleted must
 * run before either of them, because it loads the salvage item id, the price and the no-record
 * text, and builds the ship and item icon controllers that the Show methods write into. The detail
 * info sub-panel is opened and closed on its own through GetTipWindowUIProcess.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class HangarShipSalvageUIController : UIControllerBase
    {
        /// <summary>
        /// Each value must match a state name defined on a CommonUIStateController. PVEShow,
        /// PVPShow, BuyContractShow, UseContractShow and Close belong to the root controller,
        /// PanelOpen and PanelClose to the detail info panel, Normal and Gray to the loss and kill
        /// buttons, and Show and Close to the add-count button.
        /// </summary>
        private const string StatePVEShow = "PVEShow";
        private const string StatePVPShow = "PVPShow";
        private const string StateBuyShipSalvageItemShow = "BuyContractShow";
        private const string StateUseShipSalvageItemShow = "UseContractShow";
        private const string StateClose = "Close";
        private const string StateShow = "Show";
        private const string StateDetailShow = "PanelOpen";
        private const string StateDetailClose = "PanelClose";
        private const string StateNormal = "Normal";
        private const string StateGray = "Gray";
        /// <summary>
        /// Asset keys looked up with GetAssetInContainer in OnBindFiledsCompleted; both prefabs are
        /// instantiated once per controller.
        /// </summary>
        private const string ShipItemAssetName = "ShipItemUIPrefab";
        private const string SalvageItemAssetName = "CommonItemUIPrefab";
        /// <summary>
        /// Store item id read from a configurable constant; it is used both for counting owned
        /// items in ShowPvePanel and for loading item config in ShowBuyPanel.
        /// </summary>
        private int m_shipSalvageId;
        /// <summary>
        /// Read from a configurable constant and only displayed in the buy panel; nothing here
        /// deducts it.
        /// </summary>
        private int m_buySalvageItemPrice;
        private string m_noRecordString;
        /// <summary>
        /// Built in OnBindFiledsCompleted and reused on every refresh; the Show methods assume they
        /// are already set.
        /// </summary>
        private HangarShipListItemUIController m_destroyedShipUICtrl;
        private CommonItemIconUIController m_useSalvageItemItemUICtrl;
        private CommonItemIconUIController m_buySalvageItemItemUICtrl;
        //购买打捞信息界面
        [AutoBind("./ContractInfoPanel/ContentTextGroup/IRNumberText")]
        public Text m_irNumberText;
        [AutoBind("./ContractInfoPanel/CommonItemDummy")]
        public RectTransform m_buySalvageItemDummy;
        [AutoBind("./ContractInfoPanel/MoneyGroup/IRMoneyGroup/MoneyNumberText")]
        public Text m_realMoneyCount;
        [AutoBind("./ContractInfoPanel/MoneyGroup/IRMoneyGroup/AddButton")]
        public Button m_realMoneyAddButton;
        [AutoBind("./ContractInfoPanel/MoneyGroup/SMoneyGroup/MoneyNumberText")]
        public Text m_tradeMoneyCount;
        [AutoBind("./ContractInfoPanel/MoneyGroup/CMoneyGroup/MoneyNumberText")]
        public Text m_bindMoneyCount;
        [AutoBind("./ContractInfoPanel/ButtonGroup/CancelButton")]
        public ButtonEx m_buySalvageItemCancelButton;
        [AutoBind("./ContractInfoPanel/ButtonGroup/ConfirmButton")]
        public ButtonEx m_buySalvageItemConfirmButton;
        //使用打捞信息界面
        [AutoBind("./SupplementInfoPanel/ButtonGroup/CancelButton")]
        public ButtonEx m_useSalvageItemCancelButton;
        [AutoBind("./SupplementInfoPanel/ButtonGroup/ConfirmButton")]
        public ButtonEx m_useSalvageItemConfirmButton;
        [AutoBind("./SupplementInfoPanel/CommonItemDummy")]
        public RectTransform m_useSalvageItemDummy;
        //打捞战损详情界面
        [AutoBind("./ShipLossyDetailPanel/DetailInfoPanel/CloseButton")]
        public ButtonEx m_tipBackgroundButton;
        [AutoBind("./ShipLossyDetailPanel/DetailInfoPanel")]
        public CommonUIStateController m_detailInfoPanelCommonUIStateController;
        [AutoBind("./ShipLossyDetailPanel/PvPContentGroup/HangarShipListItemDummy")]
        public RectTransform m_destoryShipDummy;
        /// <summary>
        /// The same LossButton node is bound twice, once as a state controller for Normal/Gray and
        /// once as a ButtonEx; the KillButton and SalvageButton nodes are bound the same way.
        /// </summary>
        [AutoBind("./ShipLossyDetailPanel/PvPContentGroup/LossButton")]
        public CommonUIStateController m_lossButtonStateCtrl;
        [AutoBind("./ShipLossyDetailPanel/PvPContentGroup/KillButton")]
        public CommonUIStateController m_killRecordButtonStateCtrl;
        [AutoBind("./ShipLossyDetailPanel/PvPContentGroup/LossButton")]
        public ButtonEx m_lossButton;
        [AutoBind("./ShipLossyDetailPanel/PvPContentGroup/RemoveButton")]
        public ButtonEx m_removeButton;
        [AutoBind("./ShipLossyDetailPanel/PvPContentGroup/KillButton")]
        public ButtonEx m_killButton;
        [AutoBind("./ShipLossyDetailPanel/PvPContentGroup/LocationText")]
        public Text m_destoryLocationText;
        [AutoBind("./ShipLossyDetailPanel/PvPContentGroup/TimeText")]
        public Text m_destoryTimeText;
        [AutoBind("./ShipLossyDetailPanel/PveContentGroup/SalvageButton")]
        public CommonUIStateController m_salvageButtonCommonUIStateController;
        [AutoBind("./ShipLossyDetailPanel/PveContentGroup/SalvageButton")]
        public ButtonEx m_salvageButton;
        [AutoBind("./ShipLossyDetailPanel/PveContentGroup/AbandonButton")]
        public ButtonEx m_abandonButton;
        [AutoBind("./ShipLossyDetailPanel/PveContentGroup/AddButton")]
        public ButtonEx m_addSalvageDailyCountButton;
        [AutoBind("./ShipLossyDetailPanel/PveContentGroup/AddButton")]
        public CommonUIStateController m_addSalvageDailyCountButtonStateCtrl;
        [AutoBind("./ShipLossyDetailPanel/PveContentGroup/SalvageTitleText/SalvageText")]
        public Text m_salvageDailyCountText;
        [AutoBind("./ShipLossyDetailPanel/BGImages/TitleText/TipsButton")]
        public ButtonEx m_tipsButton;
        [AutoBind("./ShipLossyDetailPanel/BGImages/CloseButton")]
        public ButtonEx m_closeButton;
        /// <summary>
        /// Bound to the root object itself; its state decides which of the sub-panels is visible.
        /// </summary>
        [AutoBind("./")]
        public CommonUIStateController m_shipSalvageStateCtrl;

        /// <summary>
        /// Invalid and Close have no case in either switch, so they lead to the Close state in
        /// GetMainWidowUIProcess and to no content update in UpdateShipSalavageUI.
        /// </summary>
        public enum UIMode
        {
            Invalid = -1,
            ShipSalvageInfoState,
            UseShipSalvageItem,
            BuyShipSalvageItem,
            Close,
        }

        public UIProcess GetMainWidowUIProcess(ILBStaticPlayerShip ship, UIMode mode, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
            // The default covers a null ship as well as the Invalid and Close modes.
            string targetStateName = StateClose;
            if (ship != null)
            {
                switch (mode)
                {
                    case UIMode.ShipSalvageInfoState:
                        // For example, a ship whose destroy state is PVPDestroy gets "PVPShow";
                        // any other destroy state falls back to "PVEShow".
                        targetStateName = ship.GetLBStaticBasicCtx().GetShipDestroyState() == ShipDestroyState.PVPDestroy ? StatePVPShow : StatePVEShow;
                        break;
                    case UIMode.UseShipSalvageItem:
                        targetStateName = StateUseShipSalvageItemShow;
                        break;
                    case UIMode.BuyShipSalvageItem:
                        targetStateName = StateBuyShipSalvageItemShow;
                        break;
                }
            }
            // The process wraps a single effect on the root controller, so Parallel mode has only
            // one entry to run.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(m_shipSalvageStateCtrl, targetStateName, isImmediateComplete, allowToRefreshSameState) );
        }

        public UIProcess GetTipWindowUIProcess(bool isShow, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
            // True plays "PanelOpen" on the detail info panel and false plays "PanelClose"; the
            // root state is left unchanged.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(m_detailInfoPanelCommonUIStateController, isShow ? StateDetailShow : StateDetailClose, isImmediateComplete, allowToRefreshSameState));
        }
        public void UpdateShipSalavageUI(ILBStaticPlayerShip ship, UIMode mode, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            // A null ship skips every update, so the panels keep whatever content they showed
            // last.
            if (ship != null)
            {
                switch (mode)
                {
                    case UIMode.ShipSalvageInfoState:
                        if (ship.GetLBStaticBasicCtx().GetShipDestroyState() == ShipDestroyState.PVPDestroy)
                        {
                            ShowPvpPanel(ship, dynamicResCacheDict);
                        }
                        else
                        {
                            ShowPvePanel(ship, dynamicResCacheDict);
                        }
                        break;
                    case UIMode.BuyShipSalvageItem:
                        // The buy and use panels do not read the ship; they depend only on player
                        // and config data.
                        ShowBuyPanel(dynamicResCacheDict);
                        break;
                    case UIMode.UseShipSalvageItem:
                        ShowUsePanel(dynamicResCacheDict);
                        break;
                }
            }
        }

        public void ShowPvpPanel(ILBStaticPlayerShip ship, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            m_destroyedShipUICtrl.SetModeByShipHangarInfo(ship, dynamicResCacheDict, 0);

            // The kill record is found by the lost ship's instance id, so only a destroyed ship
            // that has a record shows a location and time.
            KillRecordInfo killRecordInfo = PlayerContext.GetLBKillRecord().GetKillRecordByLostShipInstanceId(ship.GetInstanceId());
            // Without a record, both text fields show the localized no-record string and both
            // record buttons turn gray.
            if(killRecordInfo == null)
            {
                m_destoryLocationText.text = m_noRecordString;
                m_destoryTimeText.text = m_noRecordString;
                m_lossButtonStateCtrl.SetToUIStateExtra(StateGray, false, false, null);
                m_killRecordButtonStateCtrl.SetToUIStateExtra(StateGray, false, false, null);
            }
            else
            {
                m_destoryLocationText.text = CommonLogicUtil.GetSolarSystemName(killRecordInfo.m_solarSystemId);
                string dateString = StringFormatUtil.GetDateStringFromDateTime(killRecordInfo.m_time);
                string timeString = StringFormatUtil.GetTimeStringFromDateTime(killRecordInfo.m_time);
                // The date and time strings are joined with one space, giving "<date> <time>".
                m_destoryTimeText.text = string.Format("{0} {1}", dateString, timeString);
                // The loss button is Normal only when the player's guild id is above zero,
                // otherwise Gray; the kill button is always Normal once a record exists.
                m_lossButtonStateCtrl.SetToUIStateExtra(PlayerContext.GetLBGuild().GetGuildId() > 0 ? StateNormal : StateGray, false, false, null);
                m_killRecordButtonStateCtrl.SetToUIStateExtra(StateNormal, false, false, null);
            }
        }
        public void ShowPvePanel(ILBStaticPlayerShip ship, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            // With daily salvages left, for example 2, the text shows "2" and the add button goes
            // to Close. At 0 the text instead shows how many salvage items the player holds, for
            // example "3", and the add button goes to Show.
            int count = PlayerContext.GetLBShipSalvage().GetLeftDailyShipSalvageCount();
            if (count > 0)
            {
                m_salvageDailyCountText.text = count.ToString();
                m_addSalvageDailyCountButtonStateCtrl.SetToUIStateExtra(StateClose, false, true, null);
            }
            else
            {
                m_salvageDailyCountText.text = PlayerContext.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, m_shipSalvageId).ToString();
                m_addSalvageDailyCountButtonStateCtrl.SetToUIStateExtra(StateShow, false, true, null);
            }
        }
        public void ShowBuyPanel(Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            // Only real money is shown; the trade and bind money groups were hidden in
            // OnBindFiledsCompleted.
            m_realMoneyCount.text = PlayerContext.GetLBCharacter().GetRealMoney().ToString();
            m_irNumberText.text = m_buySalvageItemPrice.ToString();
            var normalItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(m_shipSalvageId);
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(StoreItemType.StoreItemType_Normal, normalItemInfo, false, false, m_buySalvageItemItemUICtrl, dynamicResCacheDict);
        }
        public void ShowUsePanel(Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            // Indexing [0] requires the store to hold at least one hangar salvage item, because an
            // empty list throws here; only the first item is displayed.
            var item = PlayerContext.GetLBItemStore().GetMSStoreItemListByNormalItemType(NormalItemType.NormalItemType_HangarShipSalvage)[0];
            // The "as" cast yields null when the item is not an ILBStoreItemClient.
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(item as ILBStoreItemClient, m_useSalvageItemItemUICtrl, dynamicResCacheDict);
        }
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // The id and price are read once at bind time, so later changes to those constants do
            // not reach this instance.
            m_shipSalvageId = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_ShipSalvageStoreItemId).Value;
            m_buySalvageItemPrice = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_BuyShipSalvageSalePriceInIRbyMoney).Value;
            m_noRecordString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NoRecord);
            // The ship item is instantiated under its dummy with worldPositionStays false, so it
            // takes on the dummy's local layout. CreateAllControllers is called before
            // GetComponent so that the controller has been created when it is fetched.
            GameObject prefab = GetAssetInContainer<GameObject>(ShipItemAssetName);
            GameObject destroyedShipObj = UnityEngine.Object.Instantiate(prefab);
            destroyedShipObj.transform.SetParent(m_destoryShipDummy, false);
            PrefabControllerCreater.CreateAllControllers(destroyedShipObj);
            m_destroyedShipUICtrl = destroyedShipObj.GetComponent<HangarShipListItemUIController>();
            //购买界面道具
            GameObject salvagePrefab = GetAssetInContainer<GameObject>(SalvageItemAssetName);
            GameObject buySalvageItemObj = UnityEngine.Object.Instantiate(salvagePrefab);
            buySalvageItemObj.transform.SetParent(m_buySalvageItemDummy, false);
            PrefabControllerCreater.CreateAllControllers(buySalvageItemObj);
            m_buySalvageItemItemUICtrl = buySalvageItemObj.GetComponent<CommonItemIconUIController>();
            //使用界面道具
            GameObject useSalvageItemObj = UnityEngine.Object.Instantiate(buySalvageItemObj);
            useSalvageItemObj.transform.SetParent(m_useSalvageItemDummy, false);
            m_useSalvageItemItemUICtrl = useSalvageItemObj.GetComponent<CommonItemIconUIController>();
            //详情界面
            m_detailInfoPanelCommonUIStateController.SetToUIStateExtra(StateDetailClose, true, true, null);
            // The parent groups are hidden, not the texts alone, so the whole trade and bind money
            // groups disappear and only the real money group remains.
            m_tradeMoneyCount.transform.parent.gameObject.SetActive(false);
            m_bindMoneyCount.transform.parent.gameObject.SetActive(false);
        }

        /// <summary>
        /// The "as" cast gives null when the game's context is not a ProjectXPlayerContext, so
        /// every PlayerContext call above depends on that type.
        /// </summary>
        private ProjectXPlayerContext PlayerContext
        {
            get
            {
               return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }
    }
}
