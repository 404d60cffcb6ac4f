/*
 * Fills the accepted quest's detail board from a processing quest and a dictionary of preloaded
 * assets keyed by full resource path, and turns clicks on its rows into typed events. At bind time
 * it builds the reward, random reward and hand-in rows from their child prefabs, gives all three
 * one object pool, and wires the loss warning button, so binding must finish before
 * SetSelectedAcceptedQuestInfo is called. That call remembers the real rewards, the random drop
 * and the reward buffs, and the click handlers map a clicked icon back to them: reward icons by
 * index, drop icons by item type, config id and bind flag. UpdateQuestTimer can be called again on
 * its own to refresh the time left, and Clear drops subscribers and the remembered data.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using MarchingBytes;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The quest list's detail board for an accepted quest: name, level, the progress of its
    /// conditions, the time left, the real rewards with their bonus, the random rewards, the
    /// items to hand in, the loss warning and the buttons that act on the quest in its state.
    /// </summary>
    public class QuestDetailInfoForAcceptedQuestUIController : UIControllerBase
    {
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PanelUIStateCtrl;

        [AutoBind("./QuestItem/TargetInfo/Info/TextGroup/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text QuestNameText;
        [AutoBind("./QuestItem/TargetInfo/Info/TextGroup/LevelText", AutoBindAttribute.InitState.NotInit, false)]
        public Text QuestLevelText;
        /// <summary>
        /// The level text's object also carries a state controller, which CharacterUIHelper sets
        /// from the shown level.
        /// </summary>
        [AutoBind("./QuestItem/TargetInfo/Info/TextGroup/LevelText", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_questLevelTextStateCtrl;
        [AutoBind("./QuestItem/TargetInfo/Info/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image QuestIconImage;
        /// <summary>
        /// Kept as a GameObject; its LossWarningButtonUIController is fetched and wired at bind
        /// time.
        /// </summary>
        [AutoBind("./QuestItem/TargetInfo/LossWarningButton", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject LossWarningButton;
        /// <summary>
        /// Only its world position is read, through GetLossWarningWindowDummyPos, so the caller can
        /// place the warning window there.
        /// </summary>
        [AutoBind("./LossWarningWindowDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject LossWarningWindowDummy;

        [AutoBind("./QuestItem/TimeGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject QuestTimeGroup;
        [AutoBind("./QuestItem/TimeGroup/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text QuestTimeText;
        [AutoBind("./QuestItem/TimeGroup/ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image QuestTimeProgressImage;

        /// <summary>
        /// The whole scroll area acts as a button; a tap raises EventOnQuestDetailScrollViewClick.
        /// </summary>
        [AutoBind("./QuestItem/ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DetailScrollViewButton;
        [AutoBind("./QuestItem/ScrollView/Viewport/Detail/MissionDetail/MissionText/DetailText", AutoBindAttribute.InitState.NotInit, false)]
        public Text QuestCompleteCondText;
        [AutoBind("./QuestItem/ScrollView/Viewport/Detail/Reward", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject QuestReward;
        [AutoBind("./QuestItem/ScrollView/Viewport/Detail/ExtraReward", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject QuestRandomReward;
        [AutoBind("./QuestItem/ScrollView/Viewport/Detail/Needs", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject QuestCommitItem;
        [AutoBind("./QuestItem/ScrollView/Viewport/Detail/NeedsTextTitle", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject QuestCommitItemTitleGroup;
        /// <summary>
        /// Set to "Green" or "Red" by SetQuestReward, which also hides it when the bonus is near
        /// zero.
        /// </summary>
        [AutoBind("./QuestItem/ScrollView/Viewport/Detail/Reward/TextTitle/RewardBonus", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController RewardBonusStateCtrl;
        [AutoBind("./QuestItem/ScrollView/Viewport/Detail/Reward/TextTitle/RewardBonus", AutoBindAttribute.InitState.NotInit, false)]
        public Button RewardBonusButton;
        [AutoBind("./QuestItem/ScrollView/Viewport/Detail/Reward/TextTitle/RewardBonus/BonusText", AutoBindAttribute.InitState.NotInit, false)]
        public Text RewardBonusText;

        /// <summary>
        /// Only their visibility is set in this class, by UpdateButtonState.
        /// </summary>
        [AutoBind("./ButtonGroup/StarMapButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx StarMapButton;
        [AutoBind("./ButtonGroup/AbortButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx AbortButton;
        [AutoBind("./ButtonGroup/StrikeButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx StrikeButton;
        [AutoBind("./ButtonGroup/RecoverButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RecoverButton;
        [AutoBind("./ButtonGroup/TraceButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx TraceButton;
        [AutoBind("./ButtonGroup/RetryButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RetryButton;
        [AutoBind("./ButtonGroup/CloseQuestButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseQuestButton;

        /// <summary>
        /// One pool shared by all three reward rows.
        /// </summary>
        [AutoBind("./PoolParent", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool m_easyPool;

        /// <summary>
        /// Filled at bind time from the child objects, not from the inspector.
        /// </summary>
        [HideInInspector]
        public CommonRewardMoneyItemsUIController m_questRewardCtrl;
        [HideInInspector]
        public CommonRewardMoneyItemsUIController m_questRandomRewardCtrl;
        [HideInInspector]
        public CommonRewardMoneyItemsUIController m_questCommitItemCtrl;

        private LossWarningButtonUIController m_lossWarningButtonUICtrl;

        // What the board shows now: the rewards by the index their icons carry, the random drop
        // and the buffs behind the reward bonus.
        private List<QuestRewardInfo> m_currRewardList = new List<QuestRewardInfo>();
        /// <summary>
        /// Null when the quest's random drop id has no config entry; drop icon clicks then map to
        /// nothing.
        /// </summary>
        private ConfigDataItemDropInfo m_currRandomDropInfo;
        /// <summary>
        /// GetQuestVirtualBuff returns this list itself, so a caller holding it sees Clear empty
        /// it, and after the next SetQuestReward it is no longer the board's list.
        /// </summary>
        private List<VirtualBuffDesc> m_currVirtualBuffList = new List<VirtualBuffDesc>();

        public event Action<QuestRewardInfo> EventOnQuestRewardItemClick;
        public event Action<QuestRewardInfo> EventOnQuestRewardItem3DTouch;
        public event Action<ItemDropInfoUIShowItemList> EventOnQuestRandomRewardItemClick;
        public event Action<ItemDropInfoUIShowItemList> EventOnQuestRandomRewardItem3DTouch;
        public event Action<CommonItemIconUIController> EventOnQuestCommitItemClick;
        public event Action<CommonItemIconUIController> EventOnQuestCommitItem3DTouch;
        public event Action EventOnQuestDetailScrollViewClick;
        public event Action<bool> EventOnLossWarningButtonClick;

        /// <summary>
        /// Order matters here: every row must hold the pool before CreatePools runs, and
        /// controllers must be created before they are fetched.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            m_questRewardCtrl = CreateRewardController(QuestReward);
            m_questRewardCtrl.EventOnRewardItemClick += OnRewardItemClick;
            m_questRewardCtrl.EventOnRewardItem3DTouch += OnRewardItem3DTouch;

            m_questRandomRewardCtrl = CreateRewardController(QuestRandomReward);
            m_questRandomRewardCtrl.EventOnRewardItemClick += OnRandomRewardItemClick;
            m_questRandomRewardCtrl.EventOnRewardItem3DTouch += OnRandomRewardItem3DTouch;

            m_questCommitItemCtrl = CreateRewardController(QuestCommitItem);
            m_questCommitItemCtrl.EventOnRewardItemClick += OnCommitItemClick;
            m_questCommitItemCtrl.EventOnRewardItem3DTouch += OnCommitItem3DTouch;

            // The three reward rows share one pool, created once all of them hold it.
            m_easyPool.CreatePools();

            // Creating the prefab's controllers first lets GetComponent find the loss warning
            // controller.
            PrefabControllerCreater.CreateAllControllers(LossWarningButton);
            m_lossWarningButtonUICtrl = LossWarningButton.GetComponent<LossWarningButtonUIController>();
            // The button registers its own events before this board subscribes to its click.
            m_lossWarningButtonUICtrl.RegistAllEvent();
            m_lossWarningButtonUICtrl.EventOnLossWarningButtonClick += OnLossWarningButtonClick;

            SetButtonClickListener(nameof(DetailScrollViewButton), OnDetailScrollViewClick);
        }

        /// <summary>
        /// Creates a row's controllers, then hands it the shared pool; the pools themselves are
        /// created only later.
        /// </summary>
        private CommonRewardMoneyItemsUIController CreateRewardController(GameObject root)
        {
            PrefabControllerCreater.CreateAllControllers(root);
            var ctrl = root.GetComponent<CommonRewardMoneyItemsUIController>();
            ctrl.SetEasyPool(m_easyPool);
            return ctrl;
        }

        public override void Clear()
        {
            // Besides nulling subscribers, the three rows and the remembered reward, drop and buff
            // data are cleared so a stale icon click finds nothing.
            EventOnQuestRewardItemClick = null;
            EventOnQuestRewardItem3DTouch = null;
            EventOnQuestRandomRewardItemClick = null;
            EventOnQuestRandomRewardItem3DTouch = null;
            EventOnQuestCommitItemClick = null;
            EventOnQuestCommitItem3DTouch = null;
            EventOnQuestDetailScrollViewClick = null;
            EventOnLossWarningButtonClick = null;
            m_questRewardCtrl.Clear();
            m_questRandomRewardCtrl.Clear();
            m_questCommitItemCtrl.Clear();
            m_currRewardList.Clear();
            m_currRandomDropInfo = null;
            m_currVirtualBuffList.Clear();
            base.Clear();
        }

        public void SetSelectedAcceptedQuestInfo(LBProcessingQuestBase quest, Dictionary<string, UnityEngine.Object> resDict)
        {
            ConfigDataQuestInfo confQuestInfo = quest.GetConfInfo();
            QuestNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(confQuestInfo.NameStrKey);
            // For a faction quest of level 12 the text reads "<name> Lv.?", while the level state
            // controller below still gets 12.
            int showLevel = QuestUIHelper.GetQuestShowLevelByQuestConf(confQuestInfo, quest.GetLevel());
            // Faction quests show "?" in place of a level number.
            string levelStr = confQuestInfo.QuestType == QuestType.QuestType_Faction ? "?" : showLevel.ToString();
            QuestLevelText.text = string.Format("{0} Lv.{1}", QuestUIHelper.GetFreeSignalQuestSimpleName(confQuestInfo), levelStr);
            CharacterUIHelper.SetTaskLevelState(m_questLevelTextStateCtrl, showLevel);
            // A quest with no icon path, or an icon missing from resDict, leaves the image showing
            // its previous sprite.
            if (!string.IsNullOrEmpty(confQuestInfo.IconResPath))
            {
                // resDict must be keyed by this full path for the lookup below to hit.
                string iconResPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/", confQuestInfo.IconResPath);
                UnityEngine.Object icon;
                if (resDict.TryGetValue(iconResPath, out icon))
                {
                    QuestIconImage.sprite = icon as Sprite;
                }
            }
            QuestCompleteCondText.text = QuestUIHelper.GetProcessingQuestCompCondString(quest);

            // Rewards come before the hand-in row, loss warning, buttons and timer; SetQuestReward
            // also refreshes the buff list that GetQuestVirtualBuff returns.
            SetQuestReward(quest, resDict);
            SetQuestRandomReward(quest, resDict);
            m_questCommitItemCtrl.SetCommitItemInfo(confQuestInfo, QuestCommitItemTitleGroup, resDict);
            m_lossWarningButtonUICtrl.UpdateLossWarningButtonState(confQuestInfo, quest.IsQuestFail());
            UpdateButtonState(quest);
            UpdateQuestTimer(quest);
        }

        /// <summary>
        /// Shows the time left of a quest that must be done in time; a failed quest or one
        /// without a limit hides the timer.
        /// </summary>
        public void UpdateQuestTimer(LBProcessingQuestBase quest)
        {
            if (quest.IsQuestFail() || !QuestUIHelper.IsQuestMustCompleteInTime(quest.GetConfInfo()))
            {
                QuestTimeGroup.SetActive(false);
                return;
            }
            QuestTimeGroup.SetActive(true);
            string leftTime;
            float leftPerc;
            // Only the out values are used; the returned value is ignored.
            QuestUIHelper.IsProcessingQuestTimeout(quest, out leftTime, out leftPerc);
            QuestTimeText.text = leftTime;
            // The fill is clamped, so a share outside 0 to 1 still draws a valid bar.
            QuestTimeProgressImage.fillAmount = Mathf.Clamp01(leftPerc);
        }

        public List<VirtualBuffDesc> GetQuestVirtualBuff()
        {
            return m_currVirtualBuffList;
        }

        /// <summary>
        /// Showing activates the board first, so the caller can tell a shown board by activeSelf.
        /// </summary>
        public CommonUIStateEffectProcess GetAcceptQuestDetailPanelShowOrHideProcess(bool isShow, bool isImmediate)
        {
            if (isShow)
            {
                // Closing leaves the object active; only the "Close" state hides it.
                gameObject.SetActive(true);
            }
            // The fourth argument, true, lets the same state be played again when the board is
            // already in it.
            UIPlayingEffectInfo uiPlayInfo = new UIPlayingEffectInfo(PanelUIStateCtrl, isShow ? "Show" : "Close", isImmediate, true);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, uiPlayInfo);
        }

        public Vector3 GetLossWarningWindowDummyPos()
        {
            return LossWarningWindowDummy.transform.position;
        }

        private void SetQuestReward(LBProcessingQuestBase quest, Dictionary<string, UnityEngine.Object> resDict)
        {
            // The order of this list is the index each reward icon reports, which
            // GetRewardInfoByIcon relies on.
            m_currRewardList = QuestUIHelper.GetAcceptQuestRealReward(quest);
            m_questRewardCtrl.SetQuestRewardInfo(m_currRewardList, resDict);

            var lbQuest = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBQuest();
            // With no quest component on the player context, the buff list is empty and no bonus
            // is shown.
            m_currVirtualBuffList = lbQuest != null ? lbQuest.GetVirtualBuffsInfluenceToAcceptedQuest(quest) : new List<VirtualBuffDesc>();
            float increaseCoefficient = 0f;
            // Example: a SpecialQuest buff with values 0.3, 0.2 and 0.25 adds min(min(0.3, 0.2),
            // 0.25) = 0.2, and a QuestPoolCount buff with 0.1 and 0.15 adds 0.1, for a total of
            // 0.3. Buffs of those types must carry at least three or two values, respectively;
            // other buff types add nothing.
            foreach (VirtualBuffDesc buff in m_currVirtualBuffList)
            {
                switch (buff.m_bufType)
                {
                    case VirtualBufType.SpecialQuest:
                    case VirtualBufType.DailyExtraRewardQuest:
                        // Effect value 2 caps the smaller of values 0 and 1.
                        increaseCoefficient += Math.Min(Math.Min(buff.m_bufEffectValueList[0], buff.m_bufEffectValueList[1]), buff.m_bufEffectValueList[2]);
                        break;
                    case VirtualBufType.QuestPoolCount:
                        increaseCoefficient += Math.Min(buff.m_bufEffectValueList[0], buff.m_bufEffectValueList[1]);
                        break;
                }
            }
            // The 0.01 margin absorbs the float error of the sum.
            if (increaseCoefficient >= 0.01f)
            {
                // A bonus of at least 0.01 is shown in the green state with a "+" before the
                // percentage.
                RewardBonusStateCtrl.gameObject.SetActive(true);
                RewardBonusStateCtrl.SetToUIStateExtra("Green");
                RewardBonusText.text = string.Format("{0}+{1}", StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_RewardBonus), StringFormatUtil.ConvertFloatToPercentageString(increaseCoefficient));
            }
            else if (increaseCoefficient <= -0.01f)
            {
                // A bonus of -0.01 or less is shown in red, and no "+" is added here.
                RewardBonusStateCtrl.gameObject.SetActive(true);
                RewardBonusStateCtrl.SetToUIStateExtra("Red");
                RewardBonusText.text = string.Format("{0}{1}", StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_RewardBonus), StringFormatUtil.ConvertFloatToPercentageString(increaseCoefficient));
            }
            else
            {
                // Anything in between, such as 0.005, hides the bonus.
                RewardBonusStateCtrl.gameObject.SetActive(false);
            }
        }

        private void SetQuestRandomReward(LBProcessingQuestBase quest, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_currRandomDropInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataItemDropInfo(quest.GetRandomDropId());
            // A quest with no drop config hides the whole random reward row.
            QuestRandomReward.SetActive(m_currRandomDropInfo != null);
            if (m_currRandomDropInfo != null)
            {
                m_questRandomRewardCtrl.SetItemDropInfo(m_currRandomDropInfo, true, resDict);
            }
        }

        /// <summary>
        /// A running quest can be struck (or, for a puzzle quest, recovered, for a faction quest
        /// traced) and given up; a failed one can be retried or closed.
        /// </summary>
        private void UpdateButtonState(LBProcessingQuestBase quest)
        {
            // Failed quest: only Retry and Close show. Running puzzle quest: Recover and Abort.
            // Running faction quest: Trace and Abort. Any other running quest: Strike and Abort.
            bool isFail = quest.IsQuestFail();
            bool isPuzzle = quest.IsPuzzleGameQuest();
            bool isFaction = quest.IsFactionQuest();
            StrikeButton.gameObject.SetActive(!isFail && !isPuzzle && !isFaction);
            RecoverButton.gameObject.SetActive(!isFail && isPuzzle);
            TraceButton.gameObject.SetActive(!isFail && isFaction);
            AbortButton.gameObject.SetActive(!isFail);
            RetryButton.gameObject.SetActive(isFail);
            CloseQuestButton.gameObject.SetActive(isFail);
        }

        private QuestRewardInfo GetRewardInfoByIcon(CommonItemIconUIController ctrl)
        {
            int index = ctrl.GetItemIndex();
            // An index outside the current list yields null, so the click is dropped instead of
            // reaching a wrong reward.
            return index >= 0 && index < m_currRewardList.Count ? m_currRewardList[index] : null;
        }

        /// <summary>
        /// The drop entry that an icon of the random reward row shows, found by item type, config
        /// id and bind flag.
        /// </summary>
        private ItemDropInfoUIShowItemList GetDropInfoByIcon(CommonItemIconUIController ctrl)
        {
            // An icon whose data is not an ItemInfo, or a board with no drop, matches nothing.
            ItemInfo item = ctrl.ItemData as ItemInfo;
            if (item == null || m_currRandomDropInfo == null)
            {
                return null;
            }
            foreach (ItemDropInfoUIShowItemList dropItem in m_currRandomDropInfo.UIShowItemList)
            {
                // The first entry matching on all three keys wins; itemIsBind counts as bound when
                // it is not zero.
                if (dropItem.type == item.m_type && dropItem.configId == item.m_configId && (dropItem.itemIsBind != 0) == item.m_isBind)
                {
                    return dropItem;
                }
            }
            return null;
        }

        private void OnRewardItemClick(CommonItemIconUIController ctrl)
        {
            // The event fires only when the icon maps to a current reward and someone subscribed.
            QuestRewardInfo reward = GetRewardInfoByIcon(ctrl);
            if (reward != null && EventOnQuestRewardItemClick != null)
            {
                EventOnQuestRewardItemClick(reward);
            }
        }

        private void OnRewardItem3DTouch(CommonItemIconUIController ctrl)
        {
            QuestRewardInfo reward = GetRewardInfoByIcon(ctrl);
            if (reward != null && EventOnQuestRewardItem3DTouch != null)
            {
                EventOnQuestRewardItem3DTouch(reward);
            }
        }

        private void OnRandomRewardItemClick(CommonItemIconUIController ctrl)
        {
            // The event fires only when a drop entry matches the icon.
            ItemDropInfoUIShowItemList dropItem = GetDropInfoByIcon(ctrl);
            if (dropItem != null && EventOnQuestRandomRewardItemClick != null)
            {
                EventOnQuestRandomRewardItemClick(dropItem);
            }
        }

        private void OnRandomRewardItem3DTouch(CommonItemIconUIController ctrl)
        {
            ItemDropInfoUIShowItemList dropItem = GetDropInfoByIcon(ctrl);
            if (dropItem != null && EventOnQuestRandomRewardItem3DTouch != null)
            {
                EventOnQuestRandomRewardItem3DTouch(dropItem);
            }
        }

        private void OnCommitItemClick(CommonItemIconUIController ctrl)
        {
            // Hand-in icons are forwarded as the icon controller itself, with no lookup.
            if (EventOnQuestCommitItemClick != null)
            {
                EventOnQuestCommitItemClick(ctrl);
            }
        }

        private void OnCommitItem3DTouch(CommonItemIconUIController ctrl)
        {
            if (EventOnQuestCommitItem3DTouch != null)
            {
                EventOnQuestCommitItem3DTouch(ctrl);
            }
        }

        private void OnDetailScrollViewClick(UIControllerBase ctrl)
        {
            // The clicked controller is ignored; subscribers get no argument.
            if (EventOnQuestDetailScrollViewClick != null)
            {
                EventOnQuestDetailScrollViewClick();
            }
        }

        private void OnLossWarningButtonClick(bool isDanger)
        {
            // Passes on the warning button's isDanger flag unchanged.
            if (EventOnLossWarningButtonClick != null)
            {
                EventOnLossWarningButtonClick(isDanger);
            }
        }
    }
}
