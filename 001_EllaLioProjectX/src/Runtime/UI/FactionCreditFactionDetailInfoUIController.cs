/*
 * Fills a faction credit contract panel. On field binding it builds a hidden copy of the common
 * item prefab and gives it to an object pool, whose created items are wired to fill and click
 * callbacks. UpdateView then shows the panel and stores the resource dictionary and item list that
 * those callbacks index into. It then writes either the pending contract's condition, earnings,
 * reward and unlockable item strip, or, once all credit is taken, the completion name and time.
 * The fill and click callbacks read m_NpcAllShopItemList, so UpdateView must run before any cell
 * is filled or clicked.
 */
using MarchingBytes;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class FactionCreditFactionDetailInfoUIController : UIControllerBase
    {

        /// <summary>
        /// Names both the prefab asset fetched from the container and the pool entry in
        /// SelfEasyObjectPool; OnEasyPoolItemCreated compares pool names against it.
        /// </summary>
        protected const string CommonItemName = "CommonItemUIPrefab";

        [AutoBind("./BGImages/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;
        [AutoBind("./BGImages/BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BackButton;
        [AutoBind("./SugnatureGroup/SignButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SignButton;
        /// <summary>
        /// Bound to the same node as SignButton; UpdateView sets the button's look (Normal or Gray)
        /// through this and its interactable flag through SignButton.
        /// </summary>
        [AutoBind("./SugnatureGroup/SignButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SignButtonUIState;
        [AutoBind("./ContractGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SignUIStateCtr;
        [AutoBind("./DetailInfoPanel/Scroll View/Viewport/Content/DescText02/SignTitleText/SignText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DescText02;
        // 资金，威望获取增加
        [AutoBind("./DetailInfoPanel/Scroll View/Viewport/Content/TextGroup/DescText04", AutoBindAttribute.InitState.NotInit, false)]
        public Text DescText04;

        /// <summary>
        /// State controller on the panel root; UpdateView switches it to Show only when it is not
        /// already in that state.
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PanelUIState;

        [AutoBind("./SugnatureGroup/AccomplishText", AutoBindAttribute.InitState.NotInit, false)]
        public Text AccomplishText;
        [AutoBind("./SugnatureGroup/AccomplishText/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TimeText;
        [AutoBind("./ContractGroup/SignGroup/ConditionGroup/ConditionTitleText/ConditionText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ConditionText;
        [AutoBind("./ContractGroup/SignGroup/EarningsGroup/EarningsGroup/EarningsText", AutoBindAttribute.InitState.NotInit, false)]
        public Text EarningsText;
        [AutoBind("./ContractGroup/SignGroup/AwardGroup/ConditionTitleText/Image (1)", AutoBindAttribute.InitState.NotInit, false)]
        public Image FactionImage;
        [AutoBind("./ContractGroup/SignGroup/AwardGroup/ConditionTitleText/ConditionText", AutoBindAttribute.InitState.NotInit, false)]
        public Text AwardText;
        [AutoBind("./TitleImage/ContractTitleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ContractTitleText;
        [AutoBind("./ContractGroup/ContractContentGroup/PlayerText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PlayerText;
        [AutoBind("./ContractGroup/ContractContentGroup/ContractContentText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ContractContentText;

        [AutoBind("./ContractGroup/SignGroup/ExplainGroup/ExplainText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ExplainText;

        [AutoBind("./ContractGroup/SignGroup/UnlockGroup/Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public LoopHorizontalScrollRect LoopScrollView;

        /// <summary>
        /// Bound to the same node as LoopScrollView; InitEasyPool gives its CommonItemName pool the
        /// template instance as prefab.
        /// </summary>
        [AutoBind("./ContractGroup/SignGroup/UnlockGroup/Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool SelfEasyObjectPool;

        /// <summary>
        /// Parent of the inactive template instance, a sibling of the scroll view rather than
        /// inside its content.
        /// </summary>
        [AutoBind("./ContractGroup/SignGroup/UnlockGroup/TemplateRoot", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform TemplateRoot;



        /// <summary>
        /// Inactive scene instance of the common item prefab, used as the pool's prefab.
        /// </summary>
        private GameObject m_CommonItemTemplateGo;
        /// <summary>
        /// Resources passed into UpdateView, used for item icons and the faction sprite lookup.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> m_resData = null;
        /// <summary>
        /// Items shown in the unlock strip; each cell's item index maps straight into this list. It
        /// is null until UpdateView runs.
        /// </summary>
        private List<ConfigDataNpcShopItemInfo> m_NpcAllShopItemList = null;

        /// <summary>
        /// Order matters: the template must exist before InitEasyPool assigns it as the pool prefab
        /// and creates the pools.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            CreateTemplateItem();
            InitEasyPool();
        }

        private void CreateTemplateItem()
        {
            GameObject prefab = this.GetAssetInContainer<GameObject>(CommonItemName);
            // SetParent with false keeps the instance's local layout under TemplateRoot instead of
            // its world position.
            m_CommonItemTemplateGo = UnityEngine.Object.Instantiate(prefab);
            m_CommonItemTemplateGo.transform.SetParent(TemplateRoot, false);
            // Deactivated so the template itself never shows in the panel.
            m_CommonItemTemplateGo.SetActive(false);
            // Attaches controllers to the template before it becomes the pool prefab;
            // OnEasyPoolCommonItemCreated expects each pooled item to carry a
            // CommonItemIconUIController.
            PrefabControllerCreater.CreateAllControllers(m_CommonItemTemplateGo);
        }

        private void InitEasyPool()
        {
            // The handler is attached before CreatePools runs so that any item created by that
            // call reaches it.
            this.SelfEasyObjectPool.EventOnPoolObjectCreated += this.OnEasyPoolItemCreated;
            var poolInfo = this.SelfEasyObjectPool.GetPoolInfoByName(CommonItemName);
            // Points the pool entry at the template instance built in CreateTemplateItem.
            poolInfo.prefab = m_CommonItemTemplateGo;
            this.SelfEasyObjectPool.CreatePools();
        }

        private void OnEasyPoolItemCreated(string poolName, GameObject item)
        {
            // Items from any other pool on the same object are ignored.
            if (poolName == CommonItemName)
            {
                this.OnEasyPoolCommonItemCreated(item);
            }
        }

        private void OnEasyPoolCommonItemCreated(GameObject item)
        {
            // Each pooled item is initialised once and routed to this controller's click and fill
            // handlers.
            CommonItemIconUIController ctrl = item.GetComponent<CommonItemIconUIController>();
            ctrl.Init(true);
            ctrl.RegisterItemClickEvent(this.OnItemClick);
            ctrl.RegisterItemNeedFillEvent(this.OnCommonItemFill);
        }

        private void OnCommonItemFill(UIControllerBase ctrl)
        {
            CommonItemIconUIController item = ctrl as CommonItemIconUIController;
            int itemIndex = item.GetItemIndex();
            // Cells past the end of the current list are left as they are, e.g. a cell at index 5
            // when the list holds 5 items.
            if (itemIndex >= m_NpcAllShopItemList.Count)
            {
                return;
            }
            var npcShopItemInfo = m_NpcAllShopItemList[itemIndex];
            // Builds a display-only store item from the entry's type and config id with a count of
            // 1.
            var storeItem = new FakeLBStoreItem(npcShopItemInfo.Type, npcShopItemInfo.ConfigID, false, false, 1);
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(storeItem, item, m_resData, true, false);
        }

        /// <summary>
        /// Raised with the clicked list entry and its index, and only when there is a subscriber
        /// and the clicked controller is a CommonItemIconUIController.
        /// </summary>
        public event Action<ConfigDataNpcShopItemInfo, int> EventOnDropItemClick;
        protected void OnItemClick(UIControllerBase uCtrl)
        {
            CommonItemIconUIController commonItemUI = uCtrl as CommonItemIconUIController;
            if (EventOnDropItemClick != null && commonItemUI != null)
            {
                EventOnDropItemClick(m_NpcAllShopItemList[commonItemUI.GetItemIndex()], commonItemUI.GetItemIndex());
            }
        }

        /// <summary>
        /// Refreshes the whole panel for one faction. waitedInfoId is the reward level being worked
        /// toward, preWaitedInfoId supplies the factors shown as current gains, and nextInfoId is
        /// read only when creditedAll is true. enoughCon decides whether signing is enabled.
        /// </summary>
        public void UpdateView(int factionId, string stateGroupName,int getedCount,bool creditedAll,bool enoughCon,int waitedInfoId,int preWaitedInfoId,int nextInfoId,List<ConfigDataNpcShopItemInfo> npcWaitedItemInfoList,Dictionary<string, UnityEngine.Object> dict)
        {
            // Show is applied only when the panel has no state or a different one, so repeated
            // refreshes do not set it again.
            if (PanelUIState.GetCurrentUIState() == null ||
                (PanelUIState.GetCurrentUIState() != null && !PanelUIState.GetCurrentUIState().StateName.Equals("Show")))
            {
                PanelUIState.SetToUIStateExtra("Show");
            }

            // Stored before the scroll view is refilled below, so the fill callback sees the new
            // list and resources.
            m_resData = dict;
            m_NpcAllShopItemList = npcWaitedItemInfoList;
            ConfigDataFactionCreditLevelRewardInfo waitInfo = ConfigDataLoader.GetConfigDataFactionCreditLevelRewardInfo(waitedInfoId);
            ConfigDataFactionCreditLevelRewardInfo preWaitInfo = ConfigDataLoader.GetConfigDataFactionCreditLevelRewardInfo(preWaitedInfoId);
            if (!creditedAll)
            {
                // While not everything is credited, the sign button is clickable and
                // normal-coloured only when enoughCon is true; otherwise it is disabled and gray.
                SignUIStateCtr.SetToUIStateExtra("Normal");
                SignButton.interactable = enoughCon;
                SignButtonUIState.SetToUIStateExtra(enoughCon ? "Normal" : "Gray");
            }
            else
            {
                SignUIStateCtr.SetToUIStateExtra("Complete");
            }
            // Counts of zero or below are shown as 0.
            DescText02.text = getedCount > 0 ? getedCount.ToString() : "0";

            //获取进度增加描述信息
            float honorFactor = preWaitInfo.CreditFactor;
            float goldFactor = preWaitInfo.CreditCurrencyFactor;
            // When the previous and current ids match and not everything is credited, the current
            // gains are shown as zero, e.g. ids 3 and 3 with creditedAll false give 0 and 0.
            if(preWaitedInfoId == waitedInfoId && !creditedAll)
            {
                honorFactor = 0;
                goldFactor = 0;
            }
            string honorStr = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionCreditLevelGetAwardHornor), honorFactor);
            string goldStr = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionCreditLevelGetAwardCurrency), goldFactor);
            DescText04.text = $"{honorStr} \n{goldStr} ";

            PlayerText.text = PlayerCtx.GetLBCharacter().GetName();
            // Title and contract body both come from the level being worked toward.
            ContractTitleText.text= GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(waitInfo.NameStrKey);
            ContractContentText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(waitInfo.DescStrKey);
            Debug.Log($"DeatilInfo pre:{preWaitedInfoId} -  Cur:{waitedInfoId} - Next:{nextInfoId}");
            if (!creditedAll)
            {
                // Finds the credit level band that contains the required credit; if there is none,
                // the condition, earnings, reward and item strip are not filled and the method
                // returns.
                ConfigDataFactionCreditLevelInfo fcLvInfo = GetFcLevelByCreditNeed(waitInfo.CreditNeed);
                if(fcLvInfo == null)
                {
                    Debug.LogError(" GetFcLevelByCreditNeed  ERROR: "+waitInfo.CreditNeed);
                    return;
                }
                ConfigDataFactionInfo factionInfo = ConfigDataLoader.GetConfigDataFactionInfo(factionId);
                string factionName = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(factionInfo.NameStrKey);
                string fcLvName = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(fcLvInfo.NameStrKey);

                string faceTileStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionCreditLevelGetAwardInfoTip);
                // The needed credit is shown relative to the start of its band, e.g. CreditNeed
                // 1500 in a band with MinValue 1000 gives 500.
                long needValue = waitInfo.CreditNeed - fcLvInfo.MinValue;
                ConditionText.text = string.Format(faceTileStr, factionName,fcLvName, needValue.ToString());

                ExplainText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(waitInfo.DescStrKey);
                // Earnings show only the increase over the previous level: factors of 0.3 now and
                // 0.2 before show about 0.1. When the ids match, or preWaitInfo is null, the full
                // current factor is shown.
                float honorValue = preWaitInfo != null && preWaitedInfoId != waitedInfoId ? (waitInfo.CreditFactor - preWaitInfo.CreditFactor) : waitInfo.CreditFactor;
                float goldValue = preWaitInfo != null && preWaitedInfoId != waitedInfoId ? (waitInfo.CreditCurrencyFactor - preWaitInfo.CreditCurrencyFactor) : waitInfo.CreditCurrencyFactor;
                honorStr = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionCreditLevelGetAwardHornor), honorValue);
                goldStr = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionCreditLevelGetAwardCurrency), goldValue);
                EarningsText.text = $"{honorStr} \n{goldStr}";

                // Setting totalCount and then calling RefillCells(0) rebuilds the strip from the
                // first cell, with cells filled through OnCommonItemFill.
                this.LoopScrollView.totalCount = npcWaitedItemInfoList.Count;
                this.LoopScrollView.RefillCells(0);
                Debug.Log("UNlockItem:  npcShopItemList  "+npcWaitedItemInfoList.Count);

                // Only the first reward entry matching this faction sets AwardText and the icon;
                // if none matches, both keep their earlier values.
                foreach (CreditRewardItemInfo cInfo in waitInfo.StoreItemList)
                {
                    if(cInfo.FactionId == factionId)
                    {
                        // N0 adds group separators and drops decimals, e.g. 12500 shows as 12,500
                        // in an English culture.
                        AwardText.text = string.Format("{0:N0}", cInfo.Count);
                        ConfigDataFactionInfo fInfo = ConfigDataLoader.GetConfigDataFactionInfo(factionId);
                        string iconSpriteResPath = CommonUIUtil.GetIconSpriteResFullPath(
                           "Assets/GameProject/RuntimeAssets/UI/FunUIImages/FactionCredit/",
                           fInfo.IconResPath);
                        // The sprite is looked up in the passed dictionary by its full resource
                        // path.
                        FactionImage.sprite = CommonUIUtil.GetSpriteFromCache(dict, iconSpriteResPath);
                        break;
                    }
                }
            }
            else
            {
                ConfigDataFactionCreditLevelRewardInfo nextInfo = ConfigDataLoader.GetConfigDataFactionCreditLevelRewardInfo(nextInfoId);
                ExplainText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(nextInfo.DescStrKey);

                // The achieved time comes from the player's per-faction records, keyed by reward
                // info id; nextInfoId must be present, since the dictionary indexer throws
                // otherwise.
                Dictionary<int, FactionCreditLevelRewardInfo> rewInfos = PlayerCtx.GetCharacterFactionDC().GetFactionCreditLevelRewardInfo(factionId);
                FactionCreditLevelRewardInfo dTime = rewInfos[nextInfoId];

                ConfigDataFactionInfo fInfo = ConfigDataLoader.GetConfigDataFactionInfo(factionId);
                AccomplishText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(fInfo.NameStrKey);
                TimeText.text = StringFormatUtil.GetDateStringFromDateTime(dTime.m_achievedTime);
            }
        }

        /// <summary>
        /// Linear scan that returns the first level whose inclusive MinValue to MaxValue range
        /// holds the value, or null when none does, e.g. a 1000 to 1999 band matches both 1000 and
        /// 1999.
        /// </summary>
        ConfigDataFactionCreditLevelInfo GetFcLevelByCreditNeed(long ceditNeed)
        {
            Dictionary<int, ConfigDataFactionCreditLevelInfo> allFactionCreaditlvInfos = ConfigDataLoader.GetAllConfigDataFactionCreditLevelInfo();
            foreach (KeyValuePair<int, ConfigDataFactionCreditLevelInfo> kv in allFactionCreaditlvInfos)
            {
                if(kv.Value.MinValue <= ceditNeed && kv.Value.MaxValue >= ceditNeed)
                {
                    return kv.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// The as cast yields null if the game's player context is of another type.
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
