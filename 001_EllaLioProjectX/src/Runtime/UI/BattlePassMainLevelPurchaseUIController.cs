/*
 * Drives a popup for buying extra battle-pass levels: a looping scroll list of rewards, a level
 * count, a cost, and add, remove and confirm buttons whose look follows the player's level and
 * money. After binding, a hidden copy of the item prefab becomes the prefab of the scroll view's
 * object pool, and each pooled item gets click and fill callbacks. UpdateView stores the reward
 * list and resource data, then refills the list, and the fill callbacks read both to draw each
 * cell. SetBuyInfoSpecia prices the chosen level count and sets the texts and button states. A
 * click turns the reward into a store item and raises EventOnDropItemClick.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using MarchingBytes;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class BattlePassMainLevelPurchaseUIController : UIControllerBase
    {
        private const int POOL_SIZE = 20;

        protected const string CommonItemName = "CommonItemUIPrefab";

        /// <summary>
        /// Resource lookup passed to the icon helper when a cell is filled; it stays null until
        /// UpdateView has run.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> m_resData;

        private GameObject m_CommonItemTemplateGo;

        /// <summary>
        /// Rewards behind the list cells, looked up by each cell's item index; UpdateView replaces
        /// the list reference rather than copying it.
        /// </summary>
        private List<QuestRewardInfo> m_QuestRewardInfo = new List<QuestRewardInfo>();

        [AutoBind("./TemplateRoot", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform TemplateRoot;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PanelUIState;

        [AutoBind("./CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CancelButton;

        [AutoBind("./ConfirmButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ConfimrGroupUIState;

        [AutoBind("./ConfirmButtonGroup/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ConfirmButton;

        [AutoBind("./ConfirmButtonGroup/RemoveButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RemoveButton;

        /// <summary>
        /// Binds the same object as RemoveButton; this state controller sets its Gray or Normal
        /// look.
        /// </summary>
        [AutoBind("./ConfirmButtonGroup/RemoveButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController RemoveButtonUIState;

        [AutoBind("./ConfirmButtonGroup/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx AddButton;

        /// <summary>
        /// Binds the same object as AddButton, for its Gray or Normal look.
        /// </summary>
        [AutoBind("./ConfirmButtonGroup/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController AddButtonUIState;

        [AutoBind("./BlackImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BGImageButton;

        [AutoBind("./Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect LoopScrollView;

        /// <summary>
        /// The pool sits on the same object as the loop scroll rect.
        /// </summary>
        [AutoBind("./Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool SelfEasyObjectPool;

        [AutoBind("./BuyBgImage/NumberNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text LevelNumberText;

        [AutoBind("./BlackImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BackButton;

        [AutoBind("./ConfirmButtonGroup/ConfirmButton/CostText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CostText;

        [AutoBind("./MedalGroup/NumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NumberText;

        [AutoBind("./MedalGroup/MedalIconGroupTrump", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController MedalGroupUIState;

        /// <summary>
        /// The template must exist before InitEasyPool runs, because the pool takes it as its
        /// prefab.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            this.CreateTemplateItem();
            this.InitEasyPool();
        }

        private void CreateTemplateItem()
        {
            GameObject assetInContainer = base.GetAssetInContainer<GameObject>("CommonItemUIPrefab");
            // The instantiated copy is kept inactive under TemplateRoot, so it never shows itself
            // and only serves as the source for pooled items.
            this.m_CommonItemTemplateGo = UnityEngine.Object.Instantiate<GameObject>(assetInContainer);
            this.m_CommonItemTemplateGo.transform.SetParent(this.TemplateRoot, false);

            this.m_CommonItemTemplateGo.SetActive(false);
            // Controllers are created on the template before the pool receives it.
            PrefabControllerCreater.CreateAllControllers(this.m_CommonItemTemplateGo);
        }

        private void InitEasyPool()
        {
            // The handler is registered before CreatePools, so any items that call makes reach it.
            this.SelfEasyObjectPool.EventOnPoolObjectCreated += new Action<string, GameObject>(this.OnEasyPoolItemCreated);
            PoolInfo poolInfoByName = this.SelfEasyObjectPool.GetPoolInfoByName("CommonItemUIPrefab");
            poolInfoByName.poolSize = 20;
            poolInfoByName.prefab = this.m_CommonItemTemplateGo;
            this.SelfEasyObjectPool.CreatePools();
        }

        /// <summary>
        /// Only items from the reward item pool are set up; items from other pools are ignored.
        /// </summary>
        private void OnEasyPoolItemCreated(string poolName, GameObject item)
        {
            if (poolName == "CommonItemUIPrefab")
            {
                this.OnEasyPoolCommonItemCreated(item);
            }
        }

        /// <summary>
        /// Runs once per pooled object, so handlers are registered once and not on every refill.
        /// </summary>
        private void OnEasyPoolCommonItemCreated(GameObject item)
        {
            CommonItemIconUIController component = item.GetComponent<CommonItemIconUIController>();
            component.Init(true);
            component.RegisterItemClickEvent(new Action<UIControllerBase>(this.OnCommonItemClick));
            component.RegisterItemNeedFillEvent(new Action<UIControllerBase>(this.OnCommonItemFill));
        }

        private void OnCommonItemClick(UIControllerBase ctrl)
        {
            CommonItemIconUIController commonItemIconUIController = ctrl as CommonItemIconUIController;
            int itemIndex = commonItemIconUIController.GetItemIndex();
            // Cells whose index lies past the end of the reward list do nothing.
            if (itemIndex >= this.m_QuestRewardInfo.Count)
            {
                return;
            }
            QuestRewardInfo rewardInfo = this.m_QuestRewardInfo[itemIndex];
            if (this.EventOnDropItemClick != null && ctrl != null)
            {
                // The reward goes out as a store item built by GetFakeLBStoreItem, together with
                // the clicked cell.
                this.EventOnDropItemClick(this.GetFakeLBStoreItem(rewardInfo), commonItemIconUIController);
            }
        }

        private void OnCommonItemFill(UIControllerBase ctrl)
        {
            CommonItemIconUIController commonItemIconUIController = ctrl as CommonItemIconUIController;
            int itemIndex = commonItemIconUIController.GetItemIndex();
            if (itemIndex >= this.m_QuestRewardInfo.Count)
            {
                return;
            }
            // Cells are drawn on demand when the scroll view asks for them, so only visible cells
            // are filled.
            QuestRewardInfo rewardInfo = this.m_QuestRewardInfo[itemIndex];
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(this.GetFakeLBStoreItem(rewardInfo), commonItemIconUIController, this.m_resData, true, false);
        }

        /// <summary>
        /// Maps a reward to a store item. For BindItem, P1 gives the store item type, followed by
        /// P2 and P3. For Currency, a Normal item is made from P3 and then P2, e.g. P2=100, P3=5
        /// gives (Normal, 5, ..., 100). If P3 is 0 the result is null, and it is also null for
        /// every other reward type.
        /// </summary>
        public FakeLBStoreItem GetFakeLBStoreItem(QuestRewardInfo rewardInfo)
        {
            FakeLBStoreItem result = null;
            QuestRewardType rewardType = rewardInfo.RewardType;
            if (rewardType != QuestRewardType.QuestRewardType_Currency)
            {
                if (rewardType == QuestRewardType.QuestRewardType_BindItem)
                {
                    result = new FakeLBStoreItem((StoreItemType)rewardInfo.P1, rewardInfo.P2, false, false, rewardInfo.P3);
                }
            }
            else if (rewardInfo.P3 != 0)
            {
                result = new FakeLBStoreItem(StoreItemType.StoreItemType_Normal, rewardInfo.P3, false, false, rewardInfo.P2);
            }
            return result;
        }

        /// <summary>
        /// Example: server level 10, totalBuyLv 3 and a configured price of 50. LevelNumberText
        /// shows 3 and NumberText shows 10+3+1 = 14. The cost is 50*3 = 150, and the confirm group
        /// is Normal when RealMoney is at least 150, otherwise Black. Add turns Gray once 10+3
        /// reaches LvMax, and Remove is Gray while totalBuyLv is 1 or less.
        /// </summary>
        public void SetBuyInfoSpecia(int totalBuyLv, int LvMax)
        {
            this.LevelNumberText.text = totalBuyLv.ToString();
            this.NumberText.text = (BattlePassMainTask.GetServerBattlePassLevel() + totalBuyLv + 1).ToString();
            int value = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_BattlePassLevelPrice).Value;
            int num = value * totalBuyLv;
            ProjectXPlayerContext projectXPlayerContext = EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            UInt64 currencyByType = projectXPlayerContext.GetLBCharacter().GetCurrencyByType(CurrencyType.CurrencyType_RealMoney);
            this.ConfimrGroupUIState.SetToUIStateExtra((currencyByType >= (ulong)((long)num)) ? "Normal" : "Black", false, true, null);
            this.CostText.text = num.ToString();
            int num2 = BattlePassMainTask.GetServerBattlePassLevel() + totalBuyLv;
            this.AddButtonUIState.SetToUIStateExtra((num2 >= LvMax) ? "Gray" : "Normal", false, true, null);
            this.RemoveButtonUIState.SetToUIStateExtra((totalBuyLv <= 1) ? "Gray" : "Normal", false, true, null);
            this.CostText.text = num.ToString();
            this.ConfimrGroupUIState.SetToUIStateExtra((currencyByType >= (ulong)((long)num)) ? "Normal" : "Black", false, true, null);
        }

        public void UpdateView(List<QuestRewardInfo> questRewardList, int totalBuyLv, Dictionary<string, UnityEngine.Object> resData)
        {
            ProjectXPlayerContext projectXPlayerContext = EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The medal icon shows the Trump look when the player's battle pass is upgraded and
            // the Honor look when it is not.
            this.MedalGroupUIState.SetToUIStateExtra((!projectXPlayerContext.GetLBBattlePass().IsUpgraded()) ? "HonorItem" : "TrumpItem", false, true, null);
            // Both fields are set before the refill, so the fill callbacks it triggers read the
            // new data.
            this.m_QuestRewardInfo = questRewardList;
            this.m_resData = resData;
            // The count is set first so that RefillCells(0) rebuilds the list from the first cell
            // with the new length.
            this.LoopScrollView.totalCount = questRewardList.Count;
            this.LoopScrollView.RefillCells(0);
        }

        public event Action<FakeLBStoreItem, CommonItemIconUIController> EventOnDropItemClick;
    }
}
