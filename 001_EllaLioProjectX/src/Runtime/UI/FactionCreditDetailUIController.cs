/*
 * The window is wired up once its fields are bound: the level tabs are paired with their credit
 * levels and the contact item pool is built. Each pooled item has its click and fill handlers
 * hooked when the pool creates it. UpdateView stores the faction id, and
 * SetCreditLevelButtonChooseState stores the selected level; a contact click is reported under
 * both before the marks are redrawn. The task is the keeper of each level's choice, so every mark
 * is redrawn from what OnEventGetLittleNpcFlag answers, not from the click itself.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using MarchingBytes;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The faction credit contract window: the faction's credit level and value, its currency,
    /// the rewards reached at the level, the tabs of the credit levels (Neutral to P3; the ones
    /// above the player's level locked) and the pooled list of the level's contacts, one of
    /// which is chosen. The task keeps which contact is chosen for each level; the window asks
    /// it through OnEventGetLittleNpcFlag and tells it a new choice through
    /// OnEventLittleNpcFlagClick.
    /// </summary>
    public class FactionCreditDetailUIController : UIControllerBase
    {
        private const string StateShow = "Show";
        private const string StateClose = "Close";
        private const string StateNormal = "Normal";
        private const string StateChoose = "Choose";
        private const string StateLock = "Lock";
        private const string StateEmpty = "Empty";
        private const string NpcItemPoolName = "FactionCreditNpcInfoMenuItemUIPrefab";

        /// <summary>
        /// The tabs in the order Neutral, P1, P2, P3, matching Grade01 to Grade04; lock and clear
        /// decisions compare these levels by their enum values.
        /// </summary>
        private readonly List<KeyValuePair<FactionCreditLevel, CommonUIStateController>> m_levelTabList = new List<KeyValuePair<FactionCreditLevel, CommonUIStateController>>();
        /// <summary>
        /// Set by UpdateView and sent with every choice query and click, so UpdateView must run
        /// before either; it is 0 until then.
        /// </summary>
        private int m_factionId;
        /// <summary>
        /// The level whose contacts are listed; a contact click is reported under this level, not
        /// under the level of the item itself.
        /// </summary>
        private FactionCreditLevel m_selectedLevel = FactionCreditLevel.FactionCreditLevel_Neutral;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PanelUIState;
        [AutoBind("./FactionFlagGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController FactionFlagGroupState;
        [AutoBind("./FactionFlagGroup/FactionNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text FactionNameText;
        [AutoBind("./CreditGroup/LevelNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CreditLevelNameText;
        [AutoBind("./CreditGroup/CreditValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CreditValueText;
        [AutoBind("./CreditGroup/ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image CreditProgressImage;
        [AutoBind("./CreditGroup/CurrencyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CurrencyText;
        [AutoBind("./CreditGroup/RewardCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text RewardCountText;
        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button BackButton;
        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button CloseButton;
        [AutoBind("./AgreementButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button AgreementButton;
        [AutoBind("./GradeGroup/Grade01Toggle", AutoBindAttribute.InitState.NotInit, false)]
        public Button Grade01Toggle;
        [AutoBind("./GradeGroup/Grade01Toggle", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController Grade01ToggleState;
        [AutoBind("./GradeGroup/Grade02Toggle", AutoBindAttribute.InitState.NotInit, false)]
        public Button Grade02Toggle;
        [AutoBind("./GradeGroup/Grade02Toggle", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController Grade02ToggleState;
        [AutoBind("./GradeGroup/Grade03Toggle", AutoBindAttribute.InitState.NotInit, false)]
        public Button Grade03Toggle;
        [AutoBind("./GradeGroup/Grade03Toggle", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController Grade03ToggleState;
        [AutoBind("./GradeGroup/Grade04Toggle", AutoBindAttribute.InitState.NotInit, false)]
        public Button Grade04Toggle;
        [AutoBind("./GradeGroup/Grade04Toggle", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController Grade04ToggleState;
        [AutoBind("./NpcGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController NpcGroupState;
        [AutoBind("./NpcGroup/ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect LoopScrollView;
        [AutoBind("./NpcGroup/ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool NpcItemPool;
        [AutoBind("./NpcGroup/ItemRoot/FactionCreditNpcInfoMenuItemUIPrefab", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject NpcItemTemplate;
        [AutoBind("./NpcGroup/ShopButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button ShopButton;
        [AutoBind("./NpcGroup/LeaveButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button LeaveButton;
        [AutoBind("./NpcGroup/PlaceTextToStartMap", AutoBindAttribute.InitState.NotInit, false)]
        public Button PlaceTextToStartMap;

        /// <summary>
        /// A contact chosen: the faction, the level of the tab and the contact's index.
        /// </summary>
        public event Action<int, FactionCreditLevel, int> OnEventLittleNpcFlagClick;
        /// <summary>
        /// Asked for the index of the contact chosen for the faction at the level.
        /// </summary>
        public event Func<int, FactionCreditLevel, int> OnEventGetLittleNpcFlag;
        /// <summary>
        /// A contact's list item asks for its fill.
        /// </summary>
        public event Action<UIControllerBase> OnEventNpcInfoMenuItem;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            // Set before the base call so that the base setup runs with the flag already on.
            base.OnBindFiledsCompleted();
            m_levelTabList.Add(new KeyValuePair<FactionCreditLevel, CommonUIStateController>(FactionCreditLevel.FactionCreditLevel_Neutral, Grade01ToggleState));
            m_levelTabList.Add(new KeyValuePair<FactionCreditLevel, CommonUIStateController>(FactionCreditLevel.FactionCreditLevel_P1, Grade02ToggleState));
            m_levelTabList.Add(new KeyValuePair<FactionCreditLevel, CommonUIStateController>(FactionCreditLevel.FactionCreditLevel_P2, Grade03ToggleState));
            m_levelTabList.Add(new KeyValuePair<FactionCreditLevel, CommonUIStateController>(FactionCreditLevel.FactionCreditLevel_P3, Grade04ToggleState));

            // Controllers are created on the template before it becomes the pool's prefab. The
            // created handler is hooked before CreatePools, so objects made by CreatePools already
            // reach OnNpcItemCreated.
            PrefabControllerCreater.CreateAllControllers(NpcItemTemplate);
            PoolInfo poolInfo = NpcItemPool.GetPoolInfoByName(NpcItemPoolName);
            poolInfo.prefab = NpcItemTemplate;
            NpcItemPool.EventOnPoolObjectCreated += OnNpcItemCreated;
            NpcItemPool.CreatePools();
        }

        private void OnNpcItemCreated(string poolName, GameObject go)
        {
            // Runs once per pooled object at creation, not on reuse, so each item gets its click
            // and fill handlers only once.
            var item = go.GetComponent<FactionCreditNpcInfoMenuItemUIController>();
            item.Init(true);
            item.RegisterItemClickEvent(OnNpcItemClick);
            item.RegisterItemNeedFillEvent(OnNpcItemFill);
        }

        public CommonUIStateEffectProcess GetPanelShowOrHideProcess(bool isShow, bool immediateComplete)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(PanelUIState, isShow ? StateShow : StateClose, immediateComplete, true));
        }

        /// <summary>
        /// The level tabs: locked above the player's level, the selected one chosen.
        /// </summary>
        public void InitCreditLevelButtonState(FactionCreditLevel factionLevel, FactionCreditLevel selectedLevel)
        {
            // The arguments are passed in swapped order because the callee takes the selected
            // level first.
            SetCreditLevelButtonChooseState(selectedLevel, factionLevel);
        }

        public void SetCreditLevelButtonChooseState(FactionCreditLevel selectedLevel, FactionCreditLevel factionLevel)
        {
            m_selectedLevel = selectedLevel;
            foreach (var kv in m_levelTabList)
            {
                // Lock wins over Choose. With the player at P1 and Neutral selected: Neutral is
                // Choose, P1 is Normal, P2 and P3 are Lock; selecting P3 at that point still shows
                // it locked.
                string state = kv.Key > factionLevel ? StateLock : (kv.Key == selectedLevel ? StateChoose : StateNormal);
                kv.Value.SetToUIStateExtra(state, false, true);
            }
        }

        /// <summary>
        /// The tabs up to the level back to normal.
        /// </summary>
        public void ClearLevelButtonState(FactionCreditLevel upToLevel, bool immediateComplete)
        {
            foreach (var kv in m_levelTabList)
            {
                // Tabs above the level are left in whatever state they had, Lock included.
                if (kv.Key <= upToLevel)
                {
                    kv.Value.SetToUIStateExtra(StateNormal, immediateComplete, true);
                }
            }
        }

        /// <summary>
        /// The contact list with the count of the level's contacts, from the top.
        /// </summary>
        public void Refill(int npcCount)
        {
            // A count of 0 shows the empty state and leaves no cells; RefillCells(0) lays the list
            // out again from its first item.
            NpcGroupState.SetToUIStateExtra(npcCount > 0 ? StateNormal : StateEmpty, false, true);
            LoopScrollView.totalCount = npcCount;
            LoopScrollView.RefillCells(0);
        }

        /// <summary>
        /// Marks the contact chosen for the level among the items shown.
        /// </summary>
        public void SetChooseFlag(FactionCreditLevel level)
        {
            // With no handler this is 0, so the first contact shows as chosen.
            int chosenIndex = GetChooseFlagItemIndex(level);
            // Only the items active in the scroll view at this moment are marked.
            foreach (var go in LoopScrollView.GetActiveGameObjectListInContext())
            {
                var item = go.GetComponent<FactionCreditNpcInfoMenuItemUIController>();
                if (item != null)
                {
                    item.PanelUIState.SetToUIStateExtra(item.GetItemIndex() == chosenIndex ? StateChoose : StateNormal, false, true);
                }
            }
        }

        /// <summary>
        /// The index of the contact chosen for the level (0 before any choice).
        /// </summary>
        public int GetChooseFlagItemIndex(FactionCreditLevel level)
        {
            // 0 stands for "no choice" as well as for the first contact, so the two cannot be told
            // apart here.
            return OnEventGetLittleNpcFlag != null ? OnEventGetLittleNpcFlag(m_factionId, level) : 0;
        }

        /// <summary>
        /// The faction's name, its credit level and value (the bar from the level's lowest to its
        /// highest value), its currency, and how many of the level's rewards are reached.
        /// </summary>
        public void UpdateView(FactionCreditLevel factionLevel, int factionId, ConfigDataFactionCreditLevelInfo levelInfo,
            float credit, long currency, List<ConfigDataFactionCreditNpcInfo> npcInfoList,
            List<ConfigDataFactionCreditLevelRewardInfo> curLevelRewardList, int enoughRewardCount,
            Dictionary<string, UnityEngine.Object> resDict)
        {
            m_factionId = factionId;
            // An unknown faction id leaves the name empty instead of failing.
            var factionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataFactionInfo(factionId);
            FactionNameText.text = factionInfo == null ? string.Empty
                : GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(factionInfo.NameStrKey);
            // Without level info, the level name and the bar keep whatever they showed before.
            if (levelInfo != null)
            {
                CreditLevelNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(levelInfo.NameStrKey);
                float range = levelInfo.MaxValue - levelInfo.MinValue;
                // With MinValue 100, MaxValue 300 and credit 250, the fill is (250-100)/200 =
                // 0.75; credit below the minimum gives 0. A range of 0 or less fills the bar
                // fully, which also avoids dividing by zero.
                CreditProgressImage.fillAmount = range > 0 ? Mathf.Clamp01((credit - levelInfo.MinValue) / range) : 1f;
            }
            // Up to two decimals, with trailing zeros dropped: 12 shows "12", 12.5 shows "12.5"
            // and 12.345 shows "12.35".
            CreditValueText.text = string.Format("{0:0.##}", credit);
            CurrencyText.text = StringFormatUtil.ConvertCountToUnitString(currency);
            int rewardCount = curLevelRewardList == null ? 0 : curLevelRewardList.Count;
            // The reached count is capped at the total, so 5 reached of 3 rewards shows "3/3"; a
            // null list shows "0/0".
            RewardCountText.text = string.Format("{0}/{1}", Math.Min(enoughRewardCount, rewardCount), rewardCount);
            // This sets the same group state that Refill sets from its count, so whichever of the
            // two runs last decides it.
            NpcGroupState.SetToUIStateExtra(npcInfoList != null && npcInfoList.Count > 0 ? StateNormal : StateEmpty, false, true);
        }

        private void OnNpcItemFill(UIControllerBase ctrl)
        {
            if (OnEventNpcInfoMenuItem != null)
            {
                OnEventNpcInfoMenuItem(ctrl);
            }
        }

        private void OnNpcItemClick(UIControllerBase ctrl)
        {
            // Clicks from controllers that are not contact items are ignored.
            var item = ctrl as FactionCreditNpcInfoMenuItemUIController;
            if (item == null)
            {
                return;
            }
            int index = item.GetItemIndex();
            if (OnEventLittleNpcFlagClick != null)
            {
                // The task is told first, and SetChooseFlag then asks it back, so the mark shows
                // what the task stored; with no click handler, the old choice stays marked.
                OnEventLittleNpcFlagClick(m_factionId, m_selectedLevel, index);
            }
            SetChooseFlag(m_selectedLevel);
        }
    }
}
