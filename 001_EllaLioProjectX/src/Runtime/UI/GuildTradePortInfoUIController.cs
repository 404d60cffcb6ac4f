/*
 * Drives a guild trade port panel: a scrolling list of ports on the left and, on the right, the
 * chosen port's title, purchase order and transport details. OnBindFiledsCompleted must run first,
 * since it builds the two item icons, the row template and a ten-object row pool. Each pooled row
 * calls back into OnTradePortItemFill and OnTradePortListItemClick. UpdateTradePortExtraInfoList
 * caches the port dictionary and a snapshot of its keys, which the fill callback and
 * UpdateTradePortTradeInfo both read. Selection is kept as a solar system id in
 * m_curGuildPortIndex and re-applied whenever a row is filled.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using EllaLio.ProjectX.Common;
    using EllaLio.ConfigData;
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using UnityEngine.UI;
    using MarchingBytes;

    public sealed class GuildTradePortInfoUIController : UIControllerBase
    {
        /// <summary>
        /// Set by UpdateTradePortExtraInfoList and passed to the icon helper when the purchase and
        /// transport icons are drawn.
        /// </summary>
        public Dictionary<string, UnityEngine.Object> m_assetDic;
        /// <summary>
        /// Keyed by solar system id, which is the key that row filling and UpdateTradePortTradeInfo
        /// look up.
        /// </summary>
        private Dictionary<int, GuildTradePortExtraInfo> m_cacheGuildTradePortExtraInfoDict;
        /// <summary>
        /// Snapshot of the dictionary keys whose order fixes row order: row i shows the port stored
        /// under key m_cacheGuildTradePortExtraInfoKeys[i].
        /// </summary>
        private List<int> m_cacheGuildTradePortExtraInfoKeys;
        private CommonItemIconUIController m_purchaseOrderCommonItemUICtrl;
        private CommonItemIconUIController m_transportInfoCommonItemUICtrl;
        /// <summary>
        /// Holds the selected port's solar system id (a dictionary key, not a row index); -1 means
        /// nothing is selected.
        /// </summary>
        private int m_curGuildPortIndex = -1;
        /// <summary>
        /// Instance parented under ItemRoot that the pool uses as its prefab, so it must exist
        /// before CreateTradePortListPool runs.
        /// </summary>
        private GameObject m_itemTemplateGo;
        /// <summary>
        /// Must match a pool entry already configured on the EasyObjectPool, because
        /// CreateTradePortListPool looks the pool up by this name.
        /// </summary>
        private const string GuildTradePortListItemPoolName = "GuildTradePortListItem";
        private const string GuildTradePortListItemAssetName = "GuildTradePortListItem";
        [AutoBind("./RightGroup/TitleImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_titleStateCtrl;
        [AutoBind("./LeftGroup/TradePortList/TradePortInfoGroup/CategoryTitle/CornerImage/CountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TradeCountText;
        [AutoBind("./LeftGroup/TradePortList/ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemRoot;
        [AutoBind("./LeftGroup/TradePortList/ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool TradePortListItemPool;
        [AutoBind("./LeftGroup/TradePortList/ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect TradePortListScrollRect;
        [AutoBind("./LeftGroup/TradePortList", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController TradePortListUIStateCtrl;
        [AutoBind("./RightGroup/TransportationGroup/LocationButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx TransportationLocationBtn;
        [AutoBind("./RightGroup/TransportationGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController TransportationGroupCommonUIStateController;
        [AutoBind("./RightGroup/TransportationGroup/NormalGroup/CommonItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TransportInfoCommonItemDummy;
        [AutoBind("./RightGroup/TransportationGroup/NormalGroup/ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TransportInfoItemNameText;
        [AutoBind("./RightGroup/TransportationGroup/NormalGroup/ValueNumberText/MoneyIconBgImage/MoneyIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image TransportInfoMoneyIconImage;
        [AutoBind("./RightGroup/TransportationGroup/NormalGroup/ValueNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TransportInfoSumPriceText;
        [AutoBind("./RightGroup/TransportationGroup/NormalGroup/GoalText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TransportInfoGoalPortNameText;
        [AutoBind("./RightGroup/TransportationGroup/NormalGroup/TransportationText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TransportInfoProgressText;
        [AutoBind("./RightGroup/GoodsPurchaseGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController GoodsGroupCommonUIStateController;
        [AutoBind("./RightGroup/GoodsPurchaseGroup/ButtonGroup/IssueButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx PurchaseOrderIssueButton;
        [AutoBind("./RightGroup/GoodsPurchaseGroup/ButtonGroup/EditorButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx PurchaseOrderEditButton;
        [AutoBind("./RightGroup/GoodsPurchaseGroup/NormalGroup/CommonItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject PurchaseOrderCommonItemDummy;
        [AutoBind("./RightGroup/GoodsPurchaseGroup/NormalGroup/ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PurchaseOrderItemName;
        [AutoBind("./RightGroup/GoodsPurchaseGroup/NormalGroup/ValueNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PurchaseOrderSumPriceText;
        [AutoBind("./RightGroup/GoodsPurchaseGroup/NormalGroup/PurchaseCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PurchaseOrderItemCountText;
        [AutoBind("./RightGroup/TitleImage/ClassText/ClassNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TradePortLevelText;
        [AutoBind("./RightGroup/TitleImage/TitleNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TradePortNameText;
        [AutoBind("./RightGroup/TitleImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image TradePortImage;

        /// <summary>
        /// Raised with the clicked row's solar system id. A click does not change the highlight
        /// here; that happens only through SetTradePortListItemSelected.
        /// </summary>
        public event Action<int> EventOnTradePortListItemClick;

        /// <summary>
        /// Returns a process, without running it, that plays the list's "Show" state when isShow is
        /// true and its "Close" state otherwise.
        /// </summary>
        public UIProcess CreateTradePortListUIProcee(bool isShow)
        {
            UIPlayingEffectInfo uiePlayingInfo = new UIPlayingEffectInfo(this.TradePortListUIStateCtrl, !isShow ? "Close" : "Show", false, false);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { uiePlayingInfo });
        }

        /// <summary>
        /// The pool's size and prefab are set before CreatePools, which then builds poolSize copies
        /// of the template. Each pooled row is initialised and gets its fill and click callbacks
        /// pointed at this controller.
        /// </summary>
        private void CreateTradePortListPool(int poolSize)
        {
            PoolInfo poolInfo = this.TradePortListItemPool.GetPoolInfoByName(GuildTradePortListItemPoolName);
            poolInfo.poolSize = poolSize;
            poolInfo.prefab = this.m_itemTemplateGo;
            this.TradePortListItemPool.CreatePools();
            foreach (PoolObject poolObject in this.TradePortListItemPool.GetObjectPoolByName(GuildTradePortListItemPoolName))
            {
                GuildTradePortListItemUIController tpuItemController = poolObject.GetComponent<GuildTradePortListItemUIController>();
                tpuItemController.Init();
                tpuItemController.RegisterItemNeedFillEvent(new Action<UIControllerBase>(this.OnTradePortItemFill));
                tpuItemController.RegisterItemClickEvent(new Action<UIControllerBase>(this.OnTradePortListItemClick));
            }
        }

        /// <summary>
        /// Returns the first row GameObject that lies inside the scroll view's visible area.
        /// </summary>
        public UnityEngine.GameObject GetFristTradePort()
        {
            return this.TradePortListScrollRect.GetFirstGameObjectInViewRect();
        }

        /// <summary>
        /// Matches by solar system id, and only among cells currently active in the scroll rect. A
        /// port whose row is scrolled out of view yields null.
        /// </summary>
        private GuildTradePortListItemUIController GetTradePortListItemByIndex(int itemIndex)
        {
            List<UnityEngine.GameObject> cbjList = this.TradePortListScrollRect.GetActiveGameObjectListInContext(null);
            foreach (UnityEngine.GameObject cellObj in cbjList)
            {
                GuildTradePortListItemUIController cpc = cellObj.GetComponent<GuildTradePortListItemUIController>();
                if (cpc.GetPortSolarSystemId() == itemIndex)
                {
                    return cpc;
                }
            }
            return null;
        }

        /// <summary>
        /// The "CommonItem" prefab is instantiated twice, once under each dummy, and
        /// CreateAllControllers runs on each copy before its icon controller is read. SetParent
        /// with false keeps each copy's local layout under its new parent. The pool is created last
        /// because it uses the row template built just above.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            UnityEngine.GameObject prefab = base.GetAssetInContainer<UnityEngine.GameObject>("CommonItem");
            UnityEngine.GameObject itemInstance = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(prefab);
            PrefabControllerCreater.CreateAllControllers(itemInstance);
            itemInstance.transform.SetParent(this.PurchaseOrderCommonItemDummy.transform, false);
            this.m_purchaseOrderCommonItemUICtrl = itemInstance.GetComponent<CommonItemIconUIController>();
            itemInstance = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(prefab);
            PrefabControllerCreater.CreateAllControllers(itemInstance);
            itemInstance.transform.SetParent(this.TransportInfoCommonItemDummy.transform, false);
            this.m_transportInfoCommonItemUICtrl = itemInstance.GetComponent<CommonItemIconUIController>();
            UnityEngine.Object itemTemplatePrefab = base.GetAssetInContainer<UnityEngine.GameObject>(GuildTradePortListItemAssetName);
            this.m_itemTemplateGo = UnityEngine.Object.Instantiate<UnityEngine.GameObject>((UnityEngine.GameObject) itemTemplatePrefab);
            PrefabControllerCreater.CreateAllControllers(this.m_itemTemplateGo);
            this.m_itemTemplateGo.transform.SetParent(this.ItemRoot.transform, false);
            this.CreateTradePortListPool(10);
        }

        /// <summary>
        /// Maps the row's index to a key through the snapshot list, then to the port info. Example:
        /// with keys [30001, 30005], row 1 shows 30005 and is highlighted if m_curGuildPortIndex is
        /// 30005. UpdateTradePortExtraInfoList must have run first, because the key list is null
        /// until then.
        /// </summary>
        private void OnTradePortItemFill(UIControllerBase uiCtrl)
        {
            Debug.Log("GuildTradePortInfoUIController:OnTradePortItemFill");
            GuildTradePortListItemUIController guildTradePortItem = uiCtrl as GuildTradePortListItemUIController;
            int index = guildTradePortItem.GetItemIndex();
            int solarSystemId = this.m_cacheGuildTradePortExtraInfoKeys[index];
            guildTradePortItem.UpdateTradePortInfo(this.m_cacheGuildTradePortExtraInfoDict[solarSystemId]);
            // Setting the flag on every fill keeps recycled rows from keeping an older highlight.
            guildTradePortItem.SetIsSelected(this.m_curGuildPortIndex == solarSystemId);
        }

        /// <summary>
        /// Reads the port id from the row and forwards it only if the event has subscribers.
        /// </summary>
        private void OnTradePortListItemClick(UIControllerBase uiCtrl)
        {
            Debug.Log("GuildTradePortInfoUIController:OnTradePortItemClick");
            GuildTradePortListItemUIController guildTradePortItem = uiCtrl as GuildTradePortListItemUIController;
            int solarSystemId = guildTradePortItem.GetPortSolarSystemId();
            if (this.EventOnTradePortListItemClick != null)
            {
                this.EventOnTradePortListItemClick(solarSystemId);
            }
        }

        /// <summary>
        /// Only active cells are cleared. Rows that appear later get the right state from
        /// OnTradePortItemFill.
        /// </summary>
        private void SetAllTradePortListItemUnselected()
        {
            List<UnityEngine.GameObject> cbjList = this.TradePortListScrollRect.GetActiveGameObjectListInContext(null);
            foreach (UnityEngine.GameObject cellObj in cbjList)
            {
                cellObj.GetComponent<GuildTradePortListItemUIController>().SetIsSelected(false);
            }
        }

        /// <summary>
        /// Stores the id, clears every visible highlight, then refills the matching row so that it
        /// derives its selected flag from the stored id. If that row is not visible, nothing more
        /// is redrawn; it is highlighted when it is filled later.
        /// </summary>
        public void SetTradePortListItemSelected(int index)
        {
            this.m_curGuildPortIndex = index;
            this.SetAllTradePortListItemUnselected();
            GuildTradePortListItemUIController guildTradePortItem = this.GetTradePortListItemByIndex(index);
            if (guildTradePortItem != null)
            {
                this.OnTradePortItemFill(guildTradePortItem);
            }
        }

        /// <summary>
        /// A null order switches the group to its "Empty" state. Otherwise the group shows the item
        /// icon, its localised name, the count and the total price.
        /// </summary>
        public void UpdatePurchaseOrderInfo(GuildTradePurchaseInfo guildTradePurchaseInfo)
        {
            if (guildTradePurchaseInfo == null)
            {
                this.GoodsGroupCommonUIStateController.SetToUIStateExtra("Empty", false, true, null);
            }
            else
            {
                this.GoodsGroupCommonUIStateController.SetToUIStateExtra("Normal", false, true, null);
                ConfigDataNormalItemInfo configDataNItmeInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(guildTradePurchaseInfo.m_configId);
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(guildTradePurchaseInfo.m_itemType, configDataNItmeInfo, false, false, this.m_purchaseOrderCommonItemUICtrl, this.m_assetDic, null, false);
                this.PurchaseOrderItemName.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configDataNItmeInfo.NameStrKey);
                // Total equals count times unit price, e.g. 5 items at 120 show "600".
                this.PurchaseOrderSumPriceText.text = (guildTradePurchaseInfo.m_count * guildTradePurchaseInfo.m_price).ToString();
                this.PurchaseOrderItemCountText.text = guildTradePurchaseInfo.m_count.ToString();
            }
        }

        /// <summary>
        /// The dictionary is stored by reference, but its keys are copied at this call, so row
        /// order stays fixed until the method is called again. The default selectedIndex of -1
        /// leaves nothing highlighted.
        /// </summary>
        public void UpdateTradePortExtraInfoList(Dictionary<int, GuildTradePortExtraInfo> guildTradePortExtraInfoDict, Dictionary<string, UnityEngine.Object> assetDic, int selectedIndex = -1)
        {
            this.m_cacheGuildTradePortExtraInfoDict = guildTradePortExtraInfoDict;
            this.m_cacheGuildTradePortExtraInfoKeys = new List<int>(guildTradePortExtraInfoDict.Keys);
            this.m_assetDic = assetDic;
            this.m_curGuildPortIndex = selectedIndex;
            this.TradeCountText.text = guildTradePortExtraInfoDict.Count.ToString();
            // Setting totalCount and then RefillCells(0) rebuilds the list from the first row, and
            // each visible row is drawn through OnTradePortItemFill.
            this.TradePortListScrollRect.totalCount = this.m_cacheGuildTradePortExtraInfoDict.Count;
            this.TradePortListScrollRect.RefillCells(0);
        }

        /// <summary>
        /// A negative index shows the "Invalid" title and leaves the rest untouched. Otherwise
        /// index must be a key of the cached dictionary, or the lookup throws. The name and level
        /// come from the solar system id stored in the found entry, and then both detail groups are
        /// refreshed.
        /// </summary>
        public void UpdateTradePortTradeInfo(int index, GuildTradePurchaseInfo guildTradePurchaseInfo, GuildTradeTransportInfo guildTradeTransportInfo)
        {
            if (index < 0)
            {
                this.m_titleStateCtrl.SetToUIStateExtra("Invalid", true, true, null);
            }
            else
            {
                this.m_titleStateCtrl.SetToUIStateExtra("Valid", true, true, null);
                GuildTradePortExtraInfo guildTradePortExtraInfo = this.m_cacheGuildTradePortExtraInfoDict[index];
                int solarSystemId = guildTradePortExtraInfo.m_solarSystemId;
                this.TradePortNameText.text = TradeUIHelper.GetSolarSystemName(solarSystemId);
                this.TradePortLevelText.text = TradeUIHelper.GetGuildTradePortLevel(solarSystemId).ToString();
                this.UpdatePurchaseOrderInfo(guildTradePurchaseInfo);
                this.UpdateTransportInfo(guildTradeTransportInfo);
            }
        }

        /// <summary>
        /// Follows the same Empty/Normal pattern as UpdatePurchaseOrderInfo. The goal name is taken
        /// from the purchase solar system id, not from the selected port.
        /// </summary>
        public void UpdateTransportInfo(GuildTradeTransportInfo guildTradeTransportInfo)
        {
            if (guildTradeTransportInfo == null)
            {
                this.TransportationGroupCommonUIStateController.SetToUIStateExtra("Empty", false, true, null);
            }
            else
            {
                this.TransportationGroupCommonUIStateController.SetToUIStateExtra("Normal", false, true, null);
                ConfigDataNormalItemInfo configDataNItmeInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(guildTradeTransportInfo.m_configId);
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(guildTradeTransportInfo.m_itemType, configDataNItmeInfo, false, false, this.m_transportInfoCommonItemUICtrl, this.m_assetDic, null, false);
                this.TransportInfoItemNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configDataNItmeInfo.NameStrKey);
                this.TransportInfoSumPriceText.text = (guildTradeTransportInfo.m_count * guildTradeTransportInfo.m_price).ToString();
                this.TransportInfoGoalPortNameText.text = TradeUIHelper.GetTradePortName(guildTradeTransportInfo.m_purchaseSolarSystemId);
                // Shows jump progress as current over total, e.g. 3 of 8 jumps gives "3/8".
                this.TransportInfoProgressText.text = string.Format("{0}/{1}", guildTradeTransportInfo.m_currJumpDist, guildTradeTransportInfo.m_totalJumpDist);
            }
        }
    }
}
